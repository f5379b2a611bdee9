/*
 * Builds a row of trophy objects for the competitions the player's career can view and turns taps
 * on them into scene loads. Awake spawns each trophy from a prefab, names it IC, WC, CL, EL, LGE
 * or CUP and steps it to the right. Update turns a completed touch into a TouchPoint assignment,
 * which raycasts from the camera and dispatches on the name of the object hit. The Load methods
 * store the chosen competition in PlayerPrefs and load its scene, or show an OK message when the
 * view is not available.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompetitionMenu : MonoBehaviour {
	GameObject ssEngine;
	GameObject cam;
	GameObject WC;
	GameObject IC;
	GameObject CL;
	GameObject EL;
	GameObject LGE;
	GameObject CUP;
	GameObject tabletop;
	GameObject goPro;
	GameObject alert;
	public GameObject proLicense;
	GameObject userMsg;
	bool buttonSelected;
	/// <summary>
	/// Each placed trophy takes start, and then start advances by add. For the first five trophies
	/// the x positions are -1.05, -0.40, 0.25, 0.90 and 1.55.
	/// </summary>
	Vector3 start = new Vector3(-1.05f,0,0);
	Vector3 add = new Vector3(0.65f, 0,0);
	float scale = 1.0f;
	bool began;


	// Use this for initialization
	void Awake()
	{

		// Have we launched the SSEngine?
		ssEngine = GameObject.Find("SSEngine");
		// Without a running SSEngine there is no career data to read, so the menu returns to
		// MainMenu and spawns nothing.
		if (!ssEngine) {
			// Send us back to main menu
			SceneManager.LoadScene ("MainMenu");	
		} else {
			
			// Which show should we display first?
			if (GetEngine.CurrentSeason == 0 || GetEngine.CurrentSeason == 1 || GetEngine.CurrentSeason == 4 || GetEngine.CurrentSeason == 5 || GetEngine.CurrentSeason == 8 || GetEngine.CurrentSeason == 9 || GetEngine.CurrentSeason == 12 || GetEngine.CurrentSeason == 13 || GetEngine.CurrentSeason == 16 || GetEngine.CurrentSeason == 17) {
				

				// This branch runs only for CurrentSeason 0, 1, 4, 5, 8, 9, 12, 13, 16 or 17. The
				// loop stops at the first intercontinental entry whose qualifying includes the
				// player's international id, so at most one IC trophy appears.
				for (int i = 0; i < GetEngine.interContinental.GetLength(0); i++) {
					if (GetEngine.interContinental[i].InCompetitionQualifying(GetEngine.myCareer.MyInternationalID())) {
						IC = (GameObject) Instantiate(Resources.Load(GetEngine.interContinental[i].prefab));
					
						IC.transform.position = start;
						IC.name = "IC";
						IC.transform.localScale = new Vector3(IC.transform.localScale.x * scale, IC.transform.localScale.y * scale, IC.transform.localScale.z * scale);
						start+=add;
						break;
					}
				}
				
				
				
			} else if (GetEngine.interContinental[6].InCompetitionQualifying(GetEngine.myCareer.MyInternationalID())) {
				// In every other season only entry 6 is checked, and it uses the fixed Trophies/WC
				// prefab.
				WC = (GameObject) Instantiate(Resources.Load("Trophies/WC"));
				WC.transform.position = start;
				WC.transform.localScale = new Vector3(WC.transform.localScale.x * scale, WC.transform.localScale.y * scale, WC.transform.localScale.z * scale);
				WC.name = "WC";
				start+=add;
			}
			
			// Transform the CL and EL

			bool foundComp = false;
			// Unlike the IC loop, this loop has no break. Every CL entry whose qualifying holds
			// the player's team spawns its own trophy and shifts start.
			for (int i = 0; i < GetEngine.cl.GetLength(0); i++) {
				
				
				if (GetEngine.cl[i].TournamentType == "CL" && GetEngine.cl[i].InQualifying(GetEngine.myCareer.teamID[0])) {
					CL = (GameObject) Instantiate(Resources.Load(GetEngine.cl[i].prefab));
					CL.transform.position = start;
					CL.name = "CL";
					CL.transform.localScale = new Vector3(CL.transform.localScale.x * scale, CL.transform.localScale.y * scale, CL.transform.localScale.z * scale);
					start+=add;
					foundComp = true;
				}
				
			}
			
			if (!foundComp) {
				// try table
				for (int i = 0; i < GetEngine.cl.GetLength(0); i++) {
					
					
					if (GetEngine.cl[i].TournamentType == "CL" && GetEngine.cl[i].InTable(GetEngine.myCareer.teamID[0])) {
						CL = (GameObject) Instantiate(Resources.Load(GetEngine.cl[i].prefab));
						CL.transform.position = start;
						CL.name = "CL";
						CL.transform.localScale = new Vector3(CL.transform.localScale.x * scale, CL.transform.localScale.y * scale, CL.transform.localScale.z * scale);
						start+=add;
						foundComp = true;
					}
					
				}
				
			}
			
			for (int i = 0; i < GetEngine.cl.GetLength(0); i++) {
				if (GetEngine.cl[i].TournamentType == "EL" && GetEngine.cl[i].InQualifying(GetEngine.myCareer.teamID[0])) {
					EL = (GameObject) Instantiate(Resources.Load(GetEngine.cl[i].prefab));
					// EL trophies keep the current x but sit lower, at y = -0.25.
					EL.transform.position = new Vector3(start.x, -0.25f, start.z);
					EL.transform.localScale = new Vector3(EL.transform.localScale.x * scale, EL.transform.localScale.y * scale, EL.transform.localScale.z * scale);
					EL.name = "EL";
					start+=add;
					foundComp = true;
				}
				
			}
			
			// foundComp is shared with the CL searches. This EL table search and the fallback
			// below are skipped once any earlier CL search or the EL qualifying search has
			// matched.
			if (!foundComp) {
				// try table
				for (int i = 0; i < GetEngine.cl.GetLength(0); i++) {
					
					
					if (GetEngine.cl[i].TournamentType == "EL" && GetEngine.cl[i].InTable(GetEngine.myCareer.teamID[0])) {
						CL = (GameObject) Instantiate(Resources.Load(GetEngine.cl[i].prefab));
						CL.transform.position = start;
						CL.transform.localScale = new Vector3(CL.transform.localScale.x * scale, CL.transform.localScale.y * scale, CL.transform.localScale.z * scale);
						// It is named EL, so a tap on it goes to LoadEL even though the CL field
						// holds it.
						CL.name = "EL";
						start+=add;
						foundComp = true;
					}
					
				}

				
				
			}
			
			
			// When nothing matched, the cl entry at the career's first conf value is shown. This
			// means at least one CL or EL trophy is always placed.
			if (!foundComp) {
				// create the next available
				CL = (GameObject) Instantiate(Resources.Load(GetEngine.cl[GetEngine.myCareer.conf[0]].prefab));
				CL.transform.position = start;
				CL.name = "CL";
				CL.transform.localScale = new Vector3(CL.transform.localScale.x * scale, CL.transform.localScale.y * scale, CL.transform.localScale.z * scale);
				start+=add;
			}
			
			
			
			// Transform the league cup
			
			int lidx = GetEngine.myCareer.league[0];
			// The league trophy prefab comes from SSEngine.leaguePrefabs at the career's first
			// league index. The cup trophy always comes last in the row.
			LGE = (GameObject) Instantiate(Resources.Load (  SSEngine.leaguePrefabs [lidx] ));
			LGE.transform.position = start;
			LGE.transform.localScale = new Vector3(LGE.transform.localScale.x * scale, LGE.transform.localScale.y * scale, LGE.transform.localScale.z * scale);
			LGE.name = "LGE";	
			start+=add;
			
			
			
			CUP = (GameObject) Instantiate(Resources.Load("Trophies/CUP"));
			CUP.transform.position = start; 
			CUP.transform.localScale = new Vector3(CUP.transform.localScale.x * scale, CUP.transform.localScale.y * scale, CUP.transform.localScale.z * scale);
			CUP.name = "CUP";
			start+=add;
		}
		
	}

	public void LoadGoPro() {
		if (!GetEngine.proLicense.hasProLicense) {
			
			
			// if already loaded, ignore.
			GameObject proAsk = GameObject.Find ("proLicenseAsk");
			// Looking the banner up by name stops a second copy from being created when this is
			// called again. With a pro license nothing happens.
			if (!proAsk) {
				goPro = (GameObject) Instantiate(Resources.Load ( "Prefabs/IAP/proBannerViewcontroller" ));
				goPro.name = "proLicenseAsk";
			} else { // control already exists, do nothing
				
			}
		} else {
			
			
			
		}
		
	}
	void LoadLeague() {
		
		// Save variables in load dialog
		PlayerPrefs.SetInt("ConfedPicker",GetEngine.myCareer.conf[0]);
		PlayerPrefs.SetInt("CountryPicker",GetEngine.myCareer.country[0]);
		PlayerPrefs.SetInt("LeaguePicker",GetEngine.myCareer.league[0]);
		PlayerPrefs.SetInt("TeamIdPicker",GetEngine.myCareer.teamID[0]);
		PlayerPrefs.SetInt ("viaCompetitionMenu", 1);

		SceneManager.LoadScene("LeagueTable");
	}

	void LoadCup() {
		
		int conf = GetEngine.myCareer.conf[0];
		int country = GetEngine.myCareer.country[0];

		if (GetEngine.worldLeagues.CupDrawMade()) {
			SceneManager.LoadScene("Cup");
		} else {  // display message
			MessageBox (Localization.Get( GetEngine.worldLeagues.cupName[conf][country]) , Localization.Get("DrawNotMade"), "Textures/invisible");
			
		}
		
		
		
	}

	void MessageBox( string header, string msg, string pic ) {
		alert  = (GameObject) Instantiate(Resources.Load (  "Prefabs/Messages/OKButton" )); 
		// The alert is given this menu and the name onClickLoadGoPro as its sender and cancel
		// method, so that method is linked only by this string.
		alert.GetComponent<OKButtonViewController>().DisplayMessage( header, msg, pic, this, "onClickLoadGoPro" );
		alert.name = "OKButton";
	}
	
	public void onClickLoadGoPro() {
		proLicense.SetActive (true);
		proLicense.GetComponent<proLicenseViewController> ().Brighten ();	
	}

	void LoadWC() {
	
		LoadInternational (6);
	}
	
	void LoadIC() {
		LoadInternational (GetEngine.myCareer.myConfederation);
	}

	void LoadInternational( int conf ) {

		bool isKO = false;
		bool isT = false;
		bool isQ = false;
		
		
		// Nothing can be viewed until the first qualifying fixture slot is above -1. After that
		// the views are tried in order: knockout, tournament table, qualifying table. A pro
		// license opens the first two even when the player's id is not in them. The qualifying
		// view only needs drawn teams.
		if (GetEngine.interContinental[conf].fixturesQ [0] [0] [0] > -1) {
			if (GetEngine.interContinental[conf].koTeams [0] [0] > 0) {
				if (GetEngine.interContinental[conf].InCompetitionKO (GetEngine.myCareer.MyInternationalID ()) || GetEngine.proLicense.hasProLicense)
					isKO = true;
			}
			if (GetEngine.interContinental[conf].teamsT [0] [0] > 0) {
				if (GetEngine.interContinental[conf].InCompetitionTournament (GetEngine.myCareer.MyInternationalID ()) || GetEngine.proLicense.hasProLicense)
					isT = true;
			}
			if (GetEngine.interContinental[conf].teamsQ [0] [0] > 0) {
				isQ = true;	
			}
		}
		
		// The knockout and table views write both the tournament and the qualifying keys. The
		// qualifying view writes only its own keys.
		if (isKO) {
			PlayerPrefs.SetInt ("ICView", conf);
			PlayerPrefs.SetInt ("ICViewLeagueT", GetEngine.interContinental[conf].myLeagueTournament);
			PlayerPrefs.SetInt ("ICViewIntIDT", GetEngine.myCareer.MyInternationalID ());
			
			PlayerPrefs.SetInt ("ICView", conf);
			PlayerPrefs.SetInt ("ICViewLeagueQ", GetEngine.interContinental[conf].myLeagueQualifying);
			PlayerPrefs.SetInt ("ICViewIntIDQ", GetEngine.myCareer.MyInternationalID ());
			
			
			
			SceneManager.LoadScene ("ICTournamentKO");
		} else   if (isT) {
			PlayerPrefs.SetInt ("ICView", conf);
			PlayerPrefs.SetInt ("ICViewLeagueT", GetEngine.interContinental[conf].myLeagueTournament);
			PlayerPrefs.SetInt ("ICViewIntIDT", GetEngine.myCareer.MyInternationalID ());
			
			PlayerPrefs.SetInt ("ICView", conf);
			PlayerPrefs.SetInt ("ICViewLeagueQ", GetEngine.interContinental[conf].myLeagueQualifying);
			PlayerPrefs.SetInt ("ICViewIntIDQ", GetEngine.myCareer.MyInternationalID ());
			
			
			
			SceneManager.LoadScene ("ICTournamentTable");
		} else  if (isQ) {
			PlayerPrefs.SetInt ("ICView", conf);
			PlayerPrefs.SetInt ("ICViewLeagueQ", GetEngine.interContinental[conf].myLeagueQualifying);
			PlayerPrefs.SetInt ("ICViewIntIDQ", GetEngine.myCareer.MyInternationalID ());
			SceneManager.LoadScene ("ICQualifierTable");	
		} else { 
			MessageBox (GetEngine.interContinental[conf].tournamentNameQ, Localization.Get("DrawNotMade"), "Textures/invisible");
		}
		
	}
	
	void LoadCL() {
		int conf = GetEngine.myCareer.conf[0];
		LoadCLEL (conf);
		
	}
	
	
	void LoadEL() {
		// EL views always use cl entry 6. CL views use the entry at the career's first conf value.
		int conf = 6;
		LoadCLEL( conf );
		
		
	}
	
	void LoadCLEL( int id ) {
		
		bool isKO = false;
		bool isT = false;
		bool isQ = false;
		
		
		// The whole check depends on cl entry 1 having qualifying teams, whatever id is asked for.
		// When that slot is empty the method does nothing and shows no message.
		if (GetEngine.cl[1].qTeams [0] [0] > 0) { // if the second tourney hasnt been made it means the qualifiers havent been drawn
			
			if (GetEngine.cl[id].koTeams [0] [0] > 0 && GetEngine.cl[id].InKO(GetEngine.myCareer.teamID[0]))
				isKO = true;
			if (GetEngine.cl[id].teamsT [0] [0] > 0 && GetEngine.cl[id].InTable(GetEngine.myCareer.teamID[0]))
				isT = true;
			if (GetEngine.cl[1].qTeams [0] [0] > 0 && GetEngine.cl[id].InQualifying(GetEngine.myCareer.teamID[0]))
				isQ = true;
			
			// Priority is knockout, then table, then qualifiers. Each needs its stage drawn and
			// either membership or a pro license; otherwise the CLNotAllowed message is shown.
			if (GetEngine.cl[id].koTeams [0] [0] > 0 && (isKO || GetEngine.proLicense.hasProLicense)) {
				PlayerPrefs.SetInt ("viewCL", id);
				SceneManager.LoadScene ("CLKO");
			} else if (GetEngine.cl[id].teamsT [0] [0] > 0 && (isT || GetEngine.proLicense.hasProLicense)) {
				PlayerPrefs.SetInt ("viewCL", id);
				SceneManager.LoadScene ("CLTable");
			} else if (GetEngine.cl[id].qTeams != null && GetEngine.cl[id].qTeams[0][0] > 0 && (isQ || GetEngine.proLicense.hasProLicense)) {
				PlayerPrefs.SetInt ("viewCL", id);
				SceneManager.LoadScene ("CLQuals");
			} else MessageBox (GetEngine.cl[id].TournamentName, Localization.Get("CLNotAllowed"), "Textures/invisible");
			
			
		}
		
	}
	
	
	
	SSEngine GetEngine
	{
		get
		{
			if (!ssEngine)
			{
				ssEngine = GameObject.Find("SSEngine");
			}
			return ssEngine.GetComponent<SSEngine>();
		}
	}
	public GameObject Cam
	{
		get
		{
			if (!cam)
			{
				cam = GameObject.Find("Main Camera");
			}
			return cam;
		}
		set
		{
			// The setter ignores the assigned value. It looks up an object named Camera and logs
			// an error if none exists, while the getter lazily finds Main Camera.
			cam = GameObject.Find("Camera");
			if (!cam) {
				D.error ("no camera!");	
			}
		}
	}

	bool UserMessage {

		get {

			// True while an object named ProPanel exists. TouchPoint uses this to ignore taps
			// during that time.
			GameObject panel = GameObject.Find ("ProPanel");
			if (panel)
				return true;
			else return false;

		}
	}

	public Vector3 TouchPoint
	{
		get
		{
			return transform.position;
		}
		set
		{
			
			// Taps are dropped once a navigation button has set buttonSelected, so a scene load
			// already started is not followed by a second one.
			if ( buttonSelected )
				return;
			
			if (UserMessage)
				return;

			Vector2 pos = (Vector2) value;
			
			// The touch position is a screen point. A ray from the camera through it picks the
			// first collider hit, and only the six trophy names react.
			Ray ray = Cam.GetComponent<Camera>().ScreenPointToRay(new Vector3(pos.x, pos.y, 0));
			
			// Draw debug ray
			Debug.DrawRay (ray.origin, ray.direction * 20, Color.yellow,5);
			
			// Cast the Ray and see what we find
			RaycastHit hit;
			if(Physics.Raycast(ray.origin, ray.direction, out hit))
			{
				if (hit.transform.name == "IC")
				{
					LoadIC ();
				} else if (hit.transform.name == "WC")
				{
					LoadWC ();
				} else if (hit.transform.name == "CL")
				{
					LoadCL ();
				} else if (hit.transform.name == "EL")
				{
					LoadEL ();
				} else if (hit.transform.name == "LGE")
				{
					LoadLeague ();
				} else if (hit.transform.name == "CUP")
				{
					LoadCup ();
				}
			} 
		}
	}

	public void BackBtn() {
		
		buttonSelected = true;
		SceneManager.LoadScene("MainMenu");

	}
	
	public void Home() {
		
		buttonSelected = true;

		SceneManager.LoadScene("MainMenu");
	}
	
	public void IntFriendlyTapped() {
		
		buttonSelected = true;
		PlayerPrefs.SetString ("PreviousMenu", SceneManager.GetActiveScene().name);
		SceneManager.LoadScene("IntFriendly");
		
	}
	
	void Update () {

		if ( Input.touchCount > 0 ) {

			Touch touch = Input.touches [0];
			
			// A tap counts only when the first touch ends after a Began phase was seen. began is
			// cleared once no fingers remain, so a touch already in progress when the scene opened
			// is ignored.
			if ( Input.GetTouch(0).phase == TouchPhase.Began ) {
				began = true;
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Moved ) {
				
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Stationary ) {
				
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Ended) {

				if (began)
					TouchPoint = touch.position;
			}		
		}
		else {
			began = false;
		}
		
		// Escape, which Unity also reports for the Android back button, returns to MainMenu.
		bool endCall = Input.GetKeyDown (KeyCode.Escape);
		if (endCall ) {
			BackBtn ();
			
		}	
	}
	
}
