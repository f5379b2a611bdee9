/*
 * Shows the player's honours as a row of prefabs laid out along x, with the camera moved along
 * that row to the selected honour and its name shown in a label. Start asks the engine to build
 * the honour lists, then instantiates one object per title. NextHonour and taps on an honour shift
 * the camera by the spacing times the index difference. The spawned names double as the keys that
 * tap selection matches raycast hits against, and Escape or the buttons load other scenes.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class TrophyCabinet : MonoBehaviour {
	private GameObject ssEngine;
	private GameObject cam;
	private GameObject[] honours;
	private int viewhonour = 0;
	public UILabel honourName;
	private bool began;

	/// <summary>
	/// Left x of the first honour. Start adds add to it after each object, so honour n sits at x =
	/// -2 + 0.65n; for example, the third (n = 2) sits at -0.7.
	/// </summary>
	private Vector3 start = new Vector3(-2f,0f,0f);
	private Vector3 add = new Vector3(0.65f, 0f, 0f);
	private DateTime then = DateTime.Now;
	
	// Use this for initialization
	void Start () {
		ssEngine = GameObject.Find ("SSEngine");
		if(!ssEngine)
		{
			D.error("MM, no SSEngine!"); 
		}
	
		//get all the awards and award dates sorted out.
		GetEngine.myHonours.PrintHonours(GetEngine.clubs, GetEngine.internationalTeams);

		// The count comes from guiHonourTitle, but guiPrefab and guiHonourTeam are read at the
		// same indices, so they need at least as many entries.
		honours = new GameObject[Honours.guiHonourTitle.Count];
		for(int count = 0;count < honours.GetLength(0);count++)
		{
			honours[count] = Instantiate(Resources.Load(Honours.guiPrefab[count])) as GameObject;
			// This title-plus-team name is both the label text and the key TouchPoint compares hit
			// object names against.
			honours[count].name = Honours.guiHonourTitle[count] + "("+Honours.guiHonourTeam[count] +")";

			// Only x and z come from start, so each prefab keeps its own y.
			honours[count].transform.position = new Vector3(start.x, honours[count].transform.position.y, start.z);
			start = start + add;
		}

		if(honours.GetLength(0) > 0)
		{
			honourName.text = honours[viewhonour].name;
		}
	}

	public SSEngine GetEngine			{get {return ssEngine.GetComponent <SSEngine >();}}
	public GameObject Cam				
	{ 	get
		{
			if(!cam)
			{
				cam = GameObject.Find ("Main Camera");
			}
			return cam;
		}
		set
		{
			cam = GameObject.Find ("Main Camera");
			if(!cam)
			{
				D.error("no camera!");
			}
		}
	}

	public void BackBtn()
	{
		SceneManager.LoadScene("CareerMenu", LoadSceneMode.Single);
	}

	public void Home()
	{
		SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
	}

	public Vector3 TouchPoint
	{
		get{ return this.transform.position;}
		set {
			Vector2 pos = (Vector2) value;
			
			Ray ray = Cam.GetComponent<Camera>().ScreenPointToRay(new Vector3(pos.x, pos.y, 0f));
			
			Debug.DrawRay (ray.origin, ray.direction * 20, Color.yellow);
			
			RaycastHit hit;
			
			if (Physics.Raycast (ray.origin, ray.direction, out hit)) {
				for(int count = 0; count < Honours.guiHonourTitle.Count;count++)
				{
					if(hit.transform.name == honours[count].name)
					{
						// The camera moves by the index difference rather than to an absolute
						// spot; going from honour 1 to honour 4 moves it 3 × 0.65 = 1.95 along x.
						Cam.transform.position = Cam.transform.position + (add*((float)count-viewhonour));
						viewhonour = count;
						honourName.text = honours[viewhonour].name;
						break;
					}
				}	
			}
		}
	}

	public void NextHonour()
	{
		TimeSpan s = DateTime.Now - then;
		// Calls within 500 ms of the last step are ignored, so a quick repeat advances only once;
		// with no honours there is nothing to step to.
		if(s.TotalMilliseconds > 500 && honours.Length > 0)
		{
			int lastgui = viewhonour;
			viewhonour++;

			// Wrapping from the last honour to 0 makes the difference negative, which slides the
			// camera back to the first honour.
			if(viewhonour >= Honours.guiHonourTitle.Count)
			{
				viewhonour = 0;
			}
			Cam.transform.position = Cam.transform.position + (add*((float)viewhonour-lastgui));
			honourName.text = honours[viewhonour].name;
			then = DateTime.Now;
		}
	}

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			// A tap counts only when Began was seen before Ended during one continuous touch,
			// because began is cleared whenever no finger is down.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				began=true;
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// Construct a ray from the current touch coordinates
				
				if(began == true)
				{
					TouchPoint = ((Vector3)touch.position);
				}
				
			}
		}
		else{ //not touched so we should WAIT and see if we have too.	
			began = false;
		}
		
		//WP8 Dev
		bool KeyEsc = Input.GetKeyDown(KeyCode.Escape);
		if(KeyEsc)
		{
			SceneManager.LoadScene("CareerMenu", LoadSceneMode.Single);
		}
	}
}
