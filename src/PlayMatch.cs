#define DEBUG_LEVEL_ERROR

using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using SoccerStrikerEngine;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// Every sound in this class goes through GetComponent&lt;AudioSource&gt;(), so the component must
/// be present; the attribute makes Unity add one when this script is attached.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlayMatch : MonoBehaviour
{
	// Delegates for messaging crowd etc.
	public delegate void GoalIScored();
	/// <summary>
	/// Static, so listeners subscribe without a reference to this object. Raised through
	/// CrowdCheerGoal and TeamGoal, which check for null first, so a goal with no subscribers
	/// raises nothing.
	/// </summary>
	public static event GoalIScored OnGoalIScored;
	
	public delegate void CloseMiss();
	/// <summary>
	/// Raised by WoodworkHit when the player's side is at home or on neutral ground.
	/// </summary>
	public static event CloseMiss OnCloseMiss;
	
	public delegate void Bounce();
	/// <summary>
	/// Raised only after a won final, together with the Confetti coroutine.
	/// </summary>
	public static event Bounce OnBounce;
	public delegate void Ripple();
	/// <summary>
	/// Raised in place of the cheer events when the player's side is away: for the player's goals,
	/// team goals and woodwork hits.
	/// </summary>
	public static event Ripple OnRipple;
	public delegate void ClapTeam();
	public static event ClapTeam OnClapTeam;
	
	
	public delegate void StandIdle();
	/// <summary>
	/// Raised when the pre-match card is dismissed and again by ChanceCompleted after every chance.
	/// </summary>
	public static event StandIdle OnStandIdle;
	
	#region UI Components
	[Header("UI Components")]
	public UISprite			homeKit;
	public UISprite			awayKit;	
	public UILabel			homeTeamLabel;
	public UILabel			awayTeamLabel;
	public UILabel			homeTeamScoreLabel;
	public UILabel			awayTeamScoreLabel;
	public UILabel 			homeAgg;
	public UILabel 			awayAgg;
	public UILabel			homePensLabel;
	public UILabel			awayPensLabel;
    public UILabel			timeLabel;
    public UILabel			matchDescription;
	
	public GameObject	prematchInfo;
	public UILabel		prematchName;
	public UILabel		prematchSubType;
	public UILabel		prematchTeams;
	
	public GameObject resumeButton;
	public GameObject speedButton;
	public GameObject helpButton;
	public UILabel		speedButtonText;
	public GameObject goalCardButton;
	
	public UILabel ht;
	public UILabel ft;
	public UILabel et;
	public UILabel htET;
	public UILabel highHelp;
	public UILabel lowHelp;
	public UILabel helpButtonLabel;
	public UITexture gradient;
	public GameObject injuredicon;
	public UILabel injuredLabel;
	public UILabel penshootout;
    public UILabel penaltyAwarded;
    public GameObject subonicon;
	public UILabel subonLabel;
	public GameObject subofficon;
	public UILabel suboffLabel;
	public UILabel champions;
	public UISprite refereeCard;
	public UILabel numberOfYellows;
	public UITexture playingStatus;
	public UISprite card;
	public GameObject pauseBtn;
	public GameObject screenshotBtn;
	public UITexture[] 	goalIcons;
	public GameObject 	proPanel;
	public GameObject 	fb;
	public GameObject 	twitter;
	public GameObject screenFader;
	public GameObject bioObj;
	public UILabel gestureLabel;
	public UITexture[] userTouchPoints;
	public UILabel iScoredLabel;
	
	public GameObject xpGO;
	public UISprite xpStar;
	public UILabel xpTitle;
	public UILabel xpDesc;
	
	#endregion UI Components
	
	/// <summary>
	/// Index into every per-speed array below and into returnToMenuDelay. It stays in 0..3, is
	/// cycled by onClickSpeed and restored from PlayerPrefs in Awake, and starts at 0 when nothing
	/// is stored.
	/// </summary>
	private int clockSpeedID;
	/// <summary>
	/// Button text for each speed; index 0 has the most arrows and pairs with the fastest settings
	/// in the arrays below.
	/// </summary>
	private string[] clockSpeedText = { ">>>>", ">>>", ">>", ">" };
	
	/// <summary>
	/// Seconds per match minute. A negative entry makes GetNextEvent skip empty minutes inside one
	/// frame, so at speeds 0 and 1 the clock jumps straight to the next scheduled entry. At 0.1 s a
	/// 90-minute match with no entries takes about 9 seconds.
	/// </summary>
	private float[] clockTickTime = { -0.1f, -0.1f, 0.1f, 0.1f };
	/// <summary>
	/// Only speed 3 shows the half-time banner, for 1.5 s. With a negative value the halftime case
	/// goes straight to its wait state, which ends on its first frame, and the extra-time banners
	/// are skipped.
	/// </summary>
	private float[] halfTimeTimer = { -0.1f, -0.1f, -0.1f,   1.5f };
	/// <summary>
	/// How long a team or opposition goal holds the state machine. Only positive entries (speeds 1
	/// and 3) also play the short goal sound and raise the crowd events in SearchForNextEvent; a
	/// negative entry lets the celebration end on its first frame.
	/// </summary>
	private float[] otherGoalTimer = {-0.1f, 1.5f, -0.1f, 1.5f  };
	/// <summary>
	/// Seconds the card, injury and substitution banners stay up, longer at slower speeds.
	/// </summary>
	private float[] interruptionTimer = {2.0f, 2.5f, 3.0f, 4.0f  };
	
	/// <summary>
	/// Colour-flash durations for teammate and opposition goals; 0 at the fastest speed.
	/// </summary>
	private float[] goalFlashDuration = { 0.0f, 1.0f, 2.0f, 2.0f };
	/// <summary>
	/// Flash duration for the player's own goals, the same at every speed; the label-finished
	/// handlers also reset the tweens to this value.
	/// </summary>
	private float[] goalFlashDurationMyGoal = { 2.5f, 2.5f, 2.5f, 2.5f };
	
	/// <summary>
	/// Found by name in Awake; GetEngine reads its SSEngine component and sends the player to the
	/// main menu when it is missing.
	/// </summary>
	private GameObject ssEngine;
	
	private GameObject GK;
	private GameObject DEF;
	private GameObject DEF2;
	private GameObject stadium;
	private GameObject myAvatar;
	private GameObject ball;
	private GameObject shadow;
	private GameObject cam;
	
	private AudioClip penaltyWhistle;
	private AudioClip fullTimeWhistle;
	private AudioClip injuredwhistle;
	private AudioClip missLarge;
	private AudioClip missMedium;
	private AudioClip missSmall;
	private AudioClip missVerySmall;
	private AudioClip missTiny;
	private AudioClip wearegoingup;
	private AudioClip eurochant;
	private AudioClip eurochant1;
	private AudioClip eurochant2;
	private AudioClip eurochant3;
	private AudioClip ole;
	private AudioClip goalClip;
	private AudioClip ambienceClip;
	private AudioClip ambienceChanceClip;
	private AudioClip missClip;
	private AudioClip goal1secClip;

	private string oppClub 						= string.Empty;
	private bool injury 						= false;
	
	/// <summary>
	/// Crowd size passed to the stadium. A neutral venue uses a fixed 100 instead, and a cup match
	/// with 100 or more gets two defenders in LoadAssets.
	/// </summary>
	private int attendance 						= 50;
	private int oppStrength 					= 0;
	private int letin 							= 0;
	/// <summary>
	/// First-leg results from p[8] and p[9], used for the aggregate labels, the sharing text and
	/// the two-leg tie rule in MatchEnd.
	/// </summary>
	private int letinLeg1 						= 0;
	private int oppPens	= 0;
	
	private int yellowCards					= 0;
	private bool yellowCardIssued 				= false;
	private bool redCardIssued					= false;
	
	private int goals							= 0;
	private int goalsLeg1						= 0;
	
	/// <summary>
	/// Denominators on the shootout labels: the opponent is shown as having taken five kicks and
	/// the player's side four, until a scored kick or a level finish adds one.
	/// </summary>
	int oppPensTaken							= 5;
	private string oppkit 						= string.Empty;
	private string oppCountryISO				= string.Empty;
	private int mySoundStrength					= 0;
	/// <summary>
	/// Goal-sound strengths per side and the ambience band, derived from the venue in
	/// GetMatchDetails.
	/// </summary>
	private int oppSoundStrength					= 0;
	private int ambienceStrength					= 0;
	private int myStrength 						= 0;
	private int actualMyStrength				= 0;
	private string myClub 						= string.Empty;
	private int pens							= 0;
	int pensTaken 								= 4;
	private string mykit 						= string.Empty;
	private string myCountryISO					= string.Empty;
	private int mykitId							= 0;
	private int oppkitId						= 0;
	private bool promotionGame					= false;
	
	private int minuteSub						= 0;
	private int difficulty						= 0;
	
	private int myGoals							= 0;
	private int myPens							= 0;
	private int myPensTaken						= 0;
	private int myShots							= 0;
	private int mins							= 0;
	/// <summary>
	/// Set by GenerateChance when the chance is a penalty; MyGoals and ShotTaken read it to count
	/// penalties outside a shootout.
	/// </summary>
	private bool penalty						= false;
	private int match_time						= 0;
	private int chances							= 0;
	
	private string socialMessageInfo 			= string.Empty;
	private int eventID							= 0;
	private string matchName 					= string.Empty;
	private string matchSubType 				= string.Empty;
	private string matchType					= string.Empty;
	private string matchVariety					= string.Empty;
	private string trophyPrefab					= string.Empty;
	private int venue							= 0;
	private string matchDesc 					= string.Empty;
	private string matchAbbv 					= string.Empty;
	/// <summary>
	/// Current period bounds: 1..91 for normal time, switched to 91..121 by MatchEnd when a
	/// knockout tie is level. MatchTime never moves the clock past periodEnd.
	/// </summary>
	private int periodStart						= 1;
	private int periodEnd						= 91;
	private string homeTeam						= string.Empty;
	private string awayTeam						= string.Empty;
	private bool fulltime						= false;
	/// <summary>
	/// pso marks the shootout as started, psoTaken is set once the player's kick is shot, and
	/// psoOver lets MatchEnd finish the match.
	/// </summary>
	private bool pso							= false;
	private bool psoTaken						= false;
	private bool psoOver						= false;
	
	/// <summary>
	/// The scheduled lists hold subon, cautioned, sentoff, teamscore, generatechance,
	/// oppositionscore, halftime, extratime and ethalftime entries; the other kinds are set
	/// directly on gameEvent by the handlers and by MatchEnd.
	/// </summary>
	public enum gameEvents
	{
		search = 1,
		generatechance,
		chance,
		oppositionscore,
		teamscore,
		iscored,
		clocktick,
		wait,
		subon,
		subonwait,
		suboff,
		suboffwait,
		gameover,
		halftime,
		halftimewait,
		extratime,
		extratimewait,
		ethalftime,
		ethalftimewait,
		pso,
		psowait,
		injury,
		injurywait,
		cautioned,
		sentoff,
		cautionwait,
		sentoffwait,
		returntomenu,
		vibrateStarXP,
		celebrateXP
	}
	
	/// <summary>
	/// Current state. search means the next Update asks SearchForNextEvent for work; any other
	/// value is handled by ActionGameEvent.
	/// </summary>
	private gameEvents gameEvent				= gameEvents.search;
	private float clocktickTimer				= 0.0f;
	private float teamGoalTimer					= 0.0f;
	private float oppositionGoalTimer			= 0.0f;
	private float iScoredGoalTimer				= 0.0f;
	private bool gameQuit						= false;
	/// <summary>
	/// Parallel lists: index i of listEventTimes is the minute for entry i of listGameEvents.
	/// Entries are added and removed in pairs so the indexes stay aligned, and the lists are kept
	/// in insertion order, not time order.
	/// </summary>
	private List<gameEvents> listGameEvents 	= new List<gameEvents>();
	private List<int> listEventTimes 			= new List<int>();
	private bool	loop						= true;
	
	private DateTime lastTick;
	private DateTime lastMissPlay				= DateTime.Now;
	private GUIContent 	flagHmTx;
	private GUIContent 	flagAwTx;	
	private Texture myKitTex;
	private Texture oppKitTex;
	
	private GameObject textMatchInfo;
	private GameObject trophy;
	
	private GameObject musicObj;

	int playershoots = 0;
	int chancesOffered = 0;
	
	/// <summary>
	/// Seconds since full time, counted in Update.
	/// </summary>
	float exittimer = 0.0f;
	
	private bool onPitch;
	
	private GameObject effect;

	float finalCelebrationWait = 0.0f;
	
	/// <summary>
	/// Seconds after full time before the result is processed; set to 999 after a won final, far
	/// longer than the usual 30.
	/// </summary>
	private float exitDelay = 0.0f;
	private float celebrateXPTimer = 0.0f;
	/// <summary>
	/// True while the pre-match card is up; Update waits for a touch or click, and GoalCardTouched
	/// refuses requests until it clears.
	/// </summary>
	private bool preMatchVisibility = true;
	
	/// <summary>
	/// Guards ProcessResult so the engine records the match once even though Update keeps reaching
	/// that code.
	/// </summary>
	bool resultProcessed = false;
	
	private float subOnTimer;
	private float subOffTimer;
	private float injuryTimer;
	private float cautionTimer;
	private float htTimer;
	private float etTimer;
	private float ethtTimer;
	/// <summary>
	/// Same 30 s at every speed, indexed like the other per-speed arrays.
	/// </summary>
	private float[] returnToMenuDelay = { 30.0f, 30.0f, 30.0f, 30.0f };
	private float volume;
	
	/// <summary>
	/// Builds the scene in a fixed order: match parameters first, because LoadAssets needs the
	/// venue, strengths, kits and trophy path, and the ball must exist before First is called on
	/// it.
	/// </summary>
	void Awake() 
	{
		ssEngine = GameObject.Find("SSEngine");

		screenFader.SetActive(true);
		screenFader.GetComponent<Fader>().NewGame();
		bioObj.SetActive(false);
		
		// Must run before LoadAssets, since venue, strengths, kits, trophy path and match type all
		// come from here.
		GetMatchDetails();
		
		GK = null;
		DEF = null;
		DEF2 = null;

		cam = GameObject.Find("Main Camera");
		if (!cam)
		{
			D.error("Attack, no camera!");
		}
		
		myAvatar = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/Striker")));
		myAvatar.AddComponent<MyStriker>();
		
		penaltyWhistle = Resources.Load("Sounds/penaltywhistle") as AudioClip;
		fullTimeWhistle = Resources.Load("Sounds/whistle") as AudioClip;
		injuredwhistle = Resources.Load("Sounds/whistle_injured") as AudioClip;

		GetComponent<AudioSource>().loop = true;
		// Creates the ball, shadow, stadium, crowd and opponents, then schedules the match; the
		// ball used a few lines below comes from here.
		LoadAssets();
		preMatchVisibility = true;
		cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
		ball.GetComponent<Ball>().First();
		
		resumeButton.gameObject.SetActive(false);
		speedButton.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(false);
		
		// A stored speed carries over between matches; otherwise clockSpeedID keeps its default of
		// 0.
		if (PlayerPrefs.HasKey("clockSpeedID"))
		{
			clockSpeedID = PlayerPrefs.GetInt("clockSpeedID");
		}
		
		speedButtonText.text = clockSpeedText[clockSpeedID];
		
		ShowHelp();
		screenshotBtn.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Pauses the music for the match; the same Music object is told MatchPlayed on quitting and
	/// after full time.
	/// </summary>
	void Start()
	{
		GetMusicObj.Pause();
	}
	
 	/// <summary>
 	/// Finds the object named Music on first use and caches it.
 	/// </summary>
 	Music GetMusicObj
 	{
 		get
 		{
 			if (musicObj == null)
 			{
 				musicObj = GameObject.Find("Music");
 			}
 			return musicObj.GetComponent<Music>();
 		}
 	}
	
	/// <summary>
	/// Counts the player's shots through the ball's static event while this object is enabled;
	/// OnDisable removes the handler so the static event stops calling into this object.
	/// </summary>
	void OnEnable()
	{
		Ball.OnPlayerShoots += HandleOnPlayerShoots;
	}
	
	void OnDisable()
	{
		Ball.OnPlayerShoots -= HandleOnPlayerShoots;
	}
	
	void HandleOnPlayerShoots ()
	{
		playershoots++;
	}
	
	/// <summary>
	/// Reads the set-up from the PlayMatchParameters preference, a semicolon-separated list indexed
	/// as in the comments below, plus p[20] to p[25] for the abbreviation, event id, trophy prefab,
	/// yellow cards, attendance and the sharing prefix.
	/// </summary>
	private void GetMatchDetails()
	{
		// Runs only before the clock has started, while match_time is still 0.
		if (match_time == 0)
		{
			string param = string.Empty;
			
			if (PlayerPrefs.HasKey("PlayMatchParameters"))
			{
				param = PlayerPrefs.GetString("PlayMatchParameters");
			}
			else
			{
				Quit();
			}
			string[] p = param.Split(new char[] { ';' });
			
			// p[0] myClub
			// p[1] myStrength
			// p[2] oppClub
			// p[3] oppStrength
			// p[4] matchName
			// p[5] matchType
			// p[6] matchSubType
			// p[7] matchVariety
			// p[8] homeGoals
			// p[9] homeLetIn
			// p[11] venue
			// p[12] mykitId
			// p[13] oppkitId
			// p[14] myCountryISO
			// p[15] oppCountryISO
			// p[16] promotionGame
			
			myStrength = Int32.Parse(p[1]);
			// Int32.Parse and bool.Parse throw on a malformed field, and indexing throws on a
			// string with too few fields.
			oppStrength = Int32.Parse(p[3]);
			matchName = p[4];
			matchType = p[5];
			matchSubType = p[6];
			matchVariety = p[7];
			goalsLeg1 = Int32.Parse(p[8]);
			letinLeg1 = Int32.Parse(p[9]);
			// Difficulty starts as the opponent's strength; LoadAssets raises it when defenders
			// are added.
			difficulty = oppStrength;
			venue = Int32.Parse(p[11]);
			mykitId = Int32.Parse(p[12]);
			oppkitId = Int32.Parse(p[13]);
			// Kit ids index Helper.kits to get the sprite names used on the scoreboard.
			mykit = Helper.kits[Int32.Parse(p[12])];
			oppkit = Helper.kits[Int32.Parse(p[13])];
			myCountryISO = p[14];
			oppCountryISO = p[15];
			promotionGame = bool.Parse(p[16]);
			matchAbbv = p[20];
			eventID = Int32.Parse(p[21]);
			trophyPrefab = p[22];
			yellowCards = Int32.Parse(p[23]);
			
			// Country codes are wrapped in brackets for the pre-match teams line; empty ones stay
			// empty.
			if (myCountryISO != string.Empty)
			{
				myCountryISO = "(" + myCountryISO + ")";
			}
			if (oppCountryISO != string.Empty)
			{
				oppCountryISO = "(" + oppCountryISO + ")";
			}
			attendance = Int32.Parse(p[24]);
			socialMessageInfo = "FCS " + p[25];
			
			// At home the crowd ambience follows the player's side and the opposition goal sound
			// is halved; away is the mirror image. Example: home with strengths 12 and 9 gives
			// ambience 12, own sound 12 and opposition sound 4 by integer division.
			if (venue == 0) // home
			{
				ambienceStrength = myStrength;
				mySoundStrength = myStrength;
				oppSoundStrength = oppStrength / 2;
			}
			else if (venue == 1) // away
			{
				ambienceStrength = oppStrength;
				mySoundStrength = myStrength / 2;
				oppSoundStrength = oppStrength;
			}
			else // neutral
			{
				// Neutral ground leaves ambienceStrength at 0, so PlayAmbienceSound picks its
				// lowest band.
				mySoundStrength = 20;
				oppSoundStrength = 20;
			}
			
			// These setters also write the scoreboard: names are cut to 14 characters and placed
			// by venue, the zero additions draw 0-0, and MatchTime = 0 sets the clock label to 0.
			Club = p[0];
			Opponent = p[2];
			Scored = 0;
			Conceded = 0;
			MatchTime = 0;
		}
	}
	
	/// <summary>
	/// Cheaper crowd used on low quality settings and when TurnOffDynamicCrowd is called.
	/// </summary>
	private void LoadStaticCrowd()
	{
		stadium.GetComponentInChildren<Stadium>().PopulateCrowdStatic(attendance);
	}
	private void LoadBudgetCrowd()
	{
		if (venue == 2)
		{
			stadium.GetComponentInChildren<Stadium>().PopulateCrowdBudget(100);
		}
		else
		{
			stadium.GetComponentInChildren<Stadium>().PopulateCrowdBudget(attendance);
		}
	}
	
	/// <summary>
	/// Full crowd: the real attendance at home or away, a fixed 100 on neutral ground, with the
	/// flare flag from LightFlares.
	/// </summary>
	private void LoadCrowd()
	{
		if (venue < 2)
		{
			stadium.GetComponentInChildren<Stadium>().PopulateCrowd(attendance, venue, mykitId, oppkitId, LightFlares());
		}
		else
		{
			stadium.GetComponentInChildren<Stadium>().PopulateCrowd(100, venue, mykitId, oppkitId, LightFlares());
		}
	}
	
	private void LoadLowResGK()
	{
		GK = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/GKM1")));
		GK.name = "GK";
	}
	
	/// <summary>
	/// Range(0,2) returns 0 or 1, so each keeper prefab has an even chance.
	/// </summary>
	private void LoadRandomGK()
	{
		if (UnityEngine.Random.Range(0,2) == 0)
		{
			GK = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/GKM1")));
		}
		else
		{
			GK = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/GKM2")));
		}
		GK.name = "GK";
	}
	
	/// <summary>
	/// Builds the scene and sets the opposition. The number of defenders, level, is the higher of a
	/// value from opponent strength and one from the competition, capped at 2, and difficulty
	/// follows the level.
	/// </summary>
	private void LoadAssets()
	{
		try
		{
			// A missing or invalid trophy path throws on Instantiate or the cast, and the
			// invisible trophy is used instead so later trophy calls still have an object.
			trophy = (GameObject)(Instantiate(Resources.Load(trophyPrefab)));
		}
		catch (Exception e)
		{
			D.error(e.ToString());
			trophy = (GameObject)(Instantiate(Resources.Load("Trophies/InvisibleTrophy")));
		}
		
		trophy.name = "Trophy";
		Vector3 sc = trophy.transform.localScale;
		// Tripled in size and placed at z 39; MatchEnd shows it after a won final and Update hides
		// it when the pre-match card closes.
		trophy.transform.localScale = new Vector3(sc.x * 3, sc.y * 3, sc.z * 3);
		trophy.transform.position = new Vector3(0.0f, 0.2f, 32.0f + 7.0f);

  		shadow = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/BallBlobShadow"));
  		shadow.name = "BallBlobShadow";
  		
  		ball = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/soccer_ball")));
		ball.name = "soccer_ball";
		
		if (Debug.isDebugBuild)
        {
			Debug.Log("PM, processor count = " + SystemInfo.processorCount + " , shadows = " + SystemInfo.supportsShadows);
        }
		if (venue < 2)
		{
			stadium = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/Stadium4")));
			stadium.name = "Stadium";
			stadium.GetComponentInChildren<Stadium4>().SetVenue(venue);
		}
		else
		{
			stadium = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/Stadium3")));
			stadium.name = "Stadium";
		}
		
		// Quality levels 0 and 1 get the static crowd and only the first keeper model.
		if (QualitySettings.GetQualityLevel() < 2)
  		{
  			LoadStaticCrowd();
  			LoadLowResGK();
  		}
  		else
  		{
  			LoadCrowd();
  			LoadRandomGK();
  		}
		
		// Strength level: 15 or more gives 2, 8 to 14 gives 1, below 8 gives 0.
		int level = 0;
		
		if (oppStrength >= 15)
		{
			level = 2;
		}
		else if (oppStrength >= 8)
		{
			level = 1;
		}
		
		// Competition level from the career's confederation, country and league and from the match
		// type; the first matching case sets it.
		int defLevel = 0;
		
		if (matchType == "L")
		{
			if (GetEngine.myCareer.conf[0] == 1) //uefa
			{
				if (GetEngine.myCareer.country[0] < WorldLeagues.uefaMilk) // clock UEFA leagues
				{
					if (GetEngine.myCareer.league[0] == 0)
					{
						defLevel = 2;
					}
					else if (GetEngine.myCareer.league[0] == 1)
					{
						defLevel = 1;
					}				
				}
				else // non clock UEFA leagues
				{
					if (GetEngine.myCareer.league[0] == 0)
					{
						defLevel = 1;
					}
				}
			}
			else if (GetEngine.myCareer.conf[0] == 2) // concaf
			{
				if (GetEngine.myCareer.country[0] < 2)
				{
					if (GetEngine.myCareer.league[0] == 0)
					{
						defLevel = 2;
					}
				}
				else
				{
					if (GetEngine.myCareer.league[0] == 0)
					{
						defLevel = 1;
					}
				}
			}
		}
		else if (matchType == "CL")
		{
			if (GetEngine.myCareer.conf[0] == 1)
			{
				defLevel = 2;
			}
			else
			{
				defLevel = 1;
			}
		}
		else if (matchType == "EL")
		{
			defLevel = 1;
		}
		else if (matchType == "WC")
		{
			defLevel = 2;
		}
		else if (matchType == "IC")
		{
			defLevel = 2;
		}
		else if (matchType == "C")
		{
			if (attendance >= 100)
			{
				defLevel = 2;
			}
		}
		
		// Example: opponent strength 10 in a CL match with conf 1 gives max(2, 1) = 2, so both
		// defenders are created and difficulty becomes 20; the same opponent in a cup match with
		// attendance 50 gives level 1, one defender and difficulty max(16, 10) = 16.
		level = Mathf.Max(defLevel, level);
		level = Mathf.Min(2, level);

		if (level > 0)
		{
			DEF = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/PlayerM1")));
			DEF.name = "DEF";
			DEF.GetComponent<Defender>().SetKitColours(oppkitId);
			if (level > 1)
			{
				DEF2 = (GameObject)(Instantiate(Resources.Load("Prefabs/PlayMatch/Player2M1")));
				DEF2.name = "DEF2";
				DEF2.GetComponent<Defender2>().SetKitColours(oppkitId);
			}
		}
		
		if (level == 2)
		{
			difficulty = 20;
		}
		else if (level == 1)
		{
			difficulty = Mathf.Max(16, difficulty);
		}
		
		// Skills are set only after difficulty is final; the keeper also receives the career's
		// all-time games and goals.
		GK.GetComponent<GoalkeeperAI>().SetSkills(difficulty, GetEngine.allTime.AllTimeGames, GetEngine.allTime.AllTimeGoals);
		if (DEF)
		{
			DEF.GetComponent<Defender>().SetSkills(difficulty);
		}
		if (DEF2)
		{
			DEF2.GetComponent<Defender2>().SetSkills(difficulty);
		}
		
		// The assigned text is replaced by the setter, which writes the match abbreviation for
		// known types to the label.
		MatchDescription = "do";
		UISetup();
		// UISetup zeroes every score and penalty counter and fixes which side is home before
		// GenerateMatchEvents fills the event lists.
		GenerateMatchEvents();
		
		// The status texture and its size reflect starter, substitute, dropped or ineligible; the
		// wait handlers swap it when the player comes on, is substituted, injured or sent off.
		if (GetEngine.matchStatus.isStarter)
		{
			 this.playingStatus.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/playing") as Texture;	
			playingStatus.width = 100;
			playingStatus.height = 140;
		}
		else if (GetEngine.matchStatus.isSub)
		{
			this.playingStatus.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/bib") as Texture;
			playingStatus.width = 120;
			playingStatus.height = 140;
			
		}
		else if (GetEngine.matchStatus.isDropped)
		{
			this.playingStatus.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/dropped") as Texture;	
			playingStatus.width = 150;
			playingStatus.height = 150;
		}
		else if (GetEngine.matchStatus.isIneligible)
		{
			this.playingStatus.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/injured") as Texture;	
			playingStatus.width = 150;
			playingStatus.height = 150;
		}
		
		BounceTest();
		PreMatchCrowdChant ();
	}

	/// <summary>
	/// Switches a running match to the static crowd; any exception is logged instead of stopping
	/// the match.
	/// </summary>
	public void TurnOffDynamicCrowd()
	{
		try {
		stadium.GetComponentInChildren<Stadium>().TurnOffDynamicCrowd();
		LoadStaticCrowd();
	} catch (System.Exception e) {
		Debug.LogError (e);
	}
	}
	public bool isPenaltyShootout {
 		get
 		{
 			return pso;
 		}
 		set
 		{
 			pso = value;
 		}
 }
	
	/// <summary>
	/// True for CL and EL matches; this is the flag handed to PopulateCrowd.
	/// </summary>
	bool LightFlares()
	{
		if ((matchType == "CL") || (matchType == "EL"))
		{
			return true;
		}
		return false;
	}
	
	private void BounceTest ()
	{
	}

	/// <summary>
	/// Picks the pre-match sound. Looping is on, so the chosen clip repeats until Update replaces
	/// it with ambience when the pre-match card is dismissed.
	/// </summary>
	void PreMatchCrowdChant ()
	{
		GetComponent<AudioSource>().loop = true;

		if ((matchType == "CL") || (matchType == "EL"))
		{
			// 0, 1 or 2, giving each of the three chants an equal chance.
			int c = UnityEngine.Random.Range(0, 3);
			if (c == 0)
			{
				eurochant1 = Resources.Load("Sounds/eurochant1") as AudioClip;
				GetComponent<AudioSource>().clip = eurochant1;
			}
			else if (c == 1)
			{
				eurochant2 = Resources.Load("Sounds/Marseille") as AudioClip;
				GetComponent<AudioSource>().clip = eurochant2;
			}
			else 
			{
				eurochant3 = Resources.Load("Sounds/eurochantveryquick") as AudioClip;
				GetComponent<AudioSource>().clip = eurochant3;
				
			}
			GetComponent<AudioSource>().Play();
		}
		else if (promotionGame && matchType == "L")
		{
			// The promotion chant plays only at home; away promotion games fall back to ambience.
			if (venue == 0)
			{
				wearegoingup = Resources.Load("Sounds/we_are_going_up") as AudioClip;
				GetComponent<AudioSource>().clip = wearegoingup;
				GetComponent<AudioSource>().Play();
			}
			else
			{
				PlayAmbienceSound();
			}
		}
		else
		{
			PlayAmbienceSound();
		}
	}
	
	/// <summary>
	/// Schedules normal time. The score comes from Helper.GenerateResult; the player's team gets
	/// myPossGoals automatic goals and the player gets chances to add goals by hand. Each entry
	/// gets a random minute and is appended unsorted.
	/// </summary>
	public void GenerateMatchEvents()
	{
		int homeG = 0;
		int awayG = 0;
		int myPossGoals = 0;
		
		// homeG is used as the player's team's goals and awayG as the opposition's whatever the
		// venue, since myStrength is passed first.
		Helper.GenerateResult(myStrength,   oppStrength, ref homeG, ref awayG);									
		int startPeriod = 0;
		int endPeriod = 0;

		if (GetEngine.matchStatus.isStarter)
		{
			onPitch = true;
			goalCardButton.SetActive(false);
			
			startPeriod = periodStart;
			endPeriod = periodEnd;
			myPossGoals = 0;
			chances = 0;
			
			// Automatic team goals for a starter, using Range's exclusive upper bound: losing
			// gives 0..homeG, drawn gives homeG-1..homeG but not below 0, winning gives
			// awayG..homeG. Example: a 3-1 result gives 1, 2 or 3.
			if (homeG < awayG)
			{
				myPossGoals = UnityEngine.Random.Range(0, homeG + 1);
			}
			else if (homeG == awayG)
			{
				myPossGoals = UnityEngine.Random.Range(Mathf.Max(0, homeG-1), homeG + 1);
			}
			else
			{
				myPossGoals = UnityEngine.Random.Range(awayG, homeG + 1);
			}
			
			// Cumulative odds for the number of chances: a roll of 0..25 gives 1, 26..60 gives 2,
			// 61..85 gives 3, 86..94 gives 4, 95..99 gives 5 and 100 gives 6. Example: a roll of
			// 70 gives 3.
			int[] chanceLevels = { 25, 60, 85, 94, 99, 100 };
			int[] chanceNos = { 1, 2, 3, 4, 5, 6 };
			int r = UnityEngine.Random.Range(0, 101);
			for (int index = 0; index < chanceNos.Length; index++)
			{
				if (r <= chanceLevels[index])
				{
					chances = chanceNos[index];
					break;
				}
			}
			
			// Already ahead on automatic goals alone: at most 3 chances.
			if (myPossGoals > awayG)
			{
				chances = Mathf.Min(3, chances);
			}
			
			// Players with 3 or fewer career goals get at least 3 chances; this runs after the
			// cap, so it takes precedence.
			if (GetEngine.allTime.AllTimeGoals <= 3)
			{
				chances = Mathf.Max(chances, 3);
			}
			
			homePensLabel.text = string.Empty;
			awayPensLabel.text = string.Empty;
		}
  		else if (GetEngine.matchStatus.isSub)
  		{
			onPitch = false;
			goalCardButton.SetActive(false);
			
  			// A substitute comes on between minutes 46 and 85; chances are only scheduled after
  			// that minute, and automatic team goals equal the opposition's goals.
  			minuteSub = UnityEngine.Random.Range(0, 40) + 46;
 			listEventTimes.Add(minuteSub);
 			listGameEvents.Add(gameEvents.subon);
  			
  			startPeriod = minuteSub;
			endPeriod = periodEnd;
			myPossGoals = awayG;
			
			// 1 or 2 chances for a substitute.
			chances = 1 + UnityEngine.Random.Range(0, 2);
			homePensLabel.text = string.Empty;
			awayPensLabel.text = string.Empty;
  		}
  		else if (GetEngine.matchStatus.isDropped)
		{
			onPitch = false;
			goalCardButton.SetActive(false);
			myPossGoals = awayG;
			chances = 0;
		}
		
		// A failed discipline test books the player: Range(0,5) > 0 is true four times in five,
		// giving a yellow, otherwise a red. The card minute lies from startPeriod + 1 to endPeriod
		// inclusive.
		if (GetEngine.matchStatus.isStarter || GetEngine.matchStatus.isSub)
		{
			if (GetEngine.mySkills.TestDiscipline(GetEngine.myCareer.seasonLeaguePlayed.Count))
			{
				if (UnityEngine.Random.Range(0,5) > 0)
				{
					yellowCardIssued = true;
					
					int cTime = UnityEngine.Random.Range(startPeriod + 1, endPeriod+ 1);
					listEventTimes.Add(cTime);
					listGameEvents.Add(gameEvents.cautioned);
				}
				else
				{
					redCardIssued = true;
					
					int cTime = UnityEngine.Random.Range(startPeriod + 1, endPeriod+ 1);
					listEventTimes.Add(cTime);
					listGameEvents.Add(gameEvents.sentoff);
				}
			}
		}
  		
		// Team goals fall in minutes 1..90 of the whole match, even for a substitute; opposition
		// goals below use the same range.
		for (int i = 0; i < myPossGoals; i++)
		{
			int sTime = UnityEngine.Random.Range(periodStart, periodEnd);
			listEventTimes.Add(sTime);
			listGameEvents.Add(gameEvents.teamscore);
		}
		
		// Chances fall from startPeriod + 1 to endPeriod - 1, so 2..90 for a starter.
		for (int i = 0; i < chances; i++)
		{
			int cTime = UnityEngine.Random.Range(startPeriod + 1, endPeriod);
			listEventTimes.Add(cTime);
			listGameEvents.Add(gameEvents.generatechance);
		}
			
		for (int i = 0; i < awayG; i++)
		{
			int oTime = UnityEngine.Random.Range(periodStart, periodEnd);
			listEventTimes.Add(oTime);
			listGameEvents.Add(gameEvents.oppositionscore);
		}
		
		// Half time is a scheduled entry at 45. Knockout matches also get entries at 91 and 105,
		// which only fire if MatchEnd opens extra time; otherwise the clock stops at 91 and full
		// time is declared first.
		listEventTimes.Add(45);
		listGameEvents.Add(gameEvents.halftime);
		
		if (matchVariety == "KO")
		{
			listEventTimes.Add(91);
			listGameEvents.Add(gameEvents.extratime);
			listEventTimes.Add(105);
			listGameEvents.Add(gameEvents.ethalftime);
		}
	}
	
	/// <summary>
	/// Resets all score, penalty and shootout counters and lays out the scoreboard. The player's
	/// side is home for venue 0 and 2 and away for venue 1, and its name, score, aggregate and
	/// penalty labels are yellow against white for the opponent.
	/// </summary>
	public void UISetup()
	{
		pso = false;
		psoTaken = false;
		psoOver = false;
		
		oppPens = 0;
		pens = 0;
		letin = 0;
		goals = 0;
		myGoals = 0;
		myPens = 0;
		myPensTaken = 0;
		match_time = 0;

		if ((venue == 0) || (venue == 2))
		{
			homeTeam = Club;
			awayTeam = Opponent;
			homeKit.GetComponent<UISprite>().spriteName = mykit;
			awayKit.GetComponent<UISprite>().spriteName = oppkit;
			
			this.homeTeamLabel.color = Color.yellow;
			this.homeTeamScoreLabel.color = Color.yellow;
			this.homeAgg.color = Color.yellow;
            this.homePensLabel.color = Color.yellow;
			this.awayTeamLabel.color = Color.white;
			this.awayTeamScoreLabel.color = Color.white;
			this.awayAgg.color = Color.white;
			this.awayPensLabel.color = Color.white;
		}
		else if (venue == 1)
		{
			homeTeam = Opponent;
			awayTeam = Club;
			homeKit.GetComponent<UISprite>().spriteName = oppkit;
			awayKit.GetComponent<UISprite>().spriteName = mykit;
			
			this.homeTeamLabel.color = Color.white;
			this.homeTeamScoreLabel.color = Color.white;
			this.homeAgg.color = Color.white;
			this.homePensLabel.color = Color.white;
			this.awayTeamLabel.color = Color.yellow;
			this.awayTeamScoreLabel.color = Color.yellow;
			this.awayAgg.color = Color.yellow;
			this.awayPensLabel.color = Color.yellow;
		}
		
		prematchName.text = matchName;

		prematchSubType.text = MatchSubType;
		// Country tags follow the same home/away order as the names.
		if ((venue == 0) || (venue == 2))
		{
			prematchTeams.text = this.myCountryISO + " " + homeTeam + " v " + awayTeam + " " + this.oppCountryISO;
		}
		else
		{
			prematchTeams.text = this.oppCountryISO + " " + homeTeam + " v " + awayTeam + " " + this.myCountryISO;
		}
	}
	
	/// <summary>
	/// Called every frame from Update, sometimes twice. At periodEnd of a knockout match a level
	/// tie opens extra time, and a level tie after extra time starts the shootout; otherwise full
	/// time is declared. The local fulltime is what is returned, while the field of the same name
	/// makes the end-of-match actions run once.
	/// </summary>
	public bool MatchEnd()
	{
		bool fulltime = false;
		int totalAway 	= 0;
		int totalHome 	= 0;
		bool drawn = false;
		
		if (matchVariety == "KO")
		{
			if (match_time == periodEnd)
			{
				if (periodStart == 1)
				{
					if (matchType == "CL" || matchType == "EL")
					{
						if (venue <= 1)
						{
							// Two-legged CL or EL tie on home or away ground: totalHome and
							// totalAway add goals conceded and scored over both legs. Level only
							// when the totals match and leg-1 goals conceded equal goals scored
							// now. Example: leg 1 lost 1-2, this match won 2-1: 3-3 and 2 == 2, so
							// extra time. Leg 1 lost 0-1, this match won 2-1: 2-2 but 1 != 2, so
							// full time.
							totalHome = letinLeg1 + letin;
							totalAway = goalsLeg1 + goals;
							
							if (totalHome == totalAway && letinLeg1 == goals)
							{
								drawn = true;
							}
						}
						else
						{
							// Neutral ground compares this match's score only, as the other
							// knockout types do below.
							if (Scored == Conceded)
							{
								drawn = true;
							}
						}
					}
					else
					{
						if (Scored == Conceded)
						{
							drawn = true;
						}
					}

					// Widening the period lets MatchTime advance again, so the entries at 91 and
					// 105 can fire.
					if (drawn)
					{
						periodStart = 91;
						periodEnd = 121;
					}
					else
					{
						fulltime = true;
					}
				}
				else if (periodStart == 91)
				{
					if (matchType == "CL" || matchType == "EL")
					{
						if (venue <= 1)
						{
							totalHome = letinLeg1 + letin;
							totalAway = goalsLeg1 + goals;
							
							if (totalHome == totalAway && letinLeg1 == goals)
							{
								drawn = true;
							}
						}
						else
						{
							if (Scored == Conceded)
							{
								drawn = true;
							}
						}
					}
					else
					{
						if (Scored == Conceded)
						{
							drawn = true;
						}
					}
					
					if (drawn)
					{
						// Shootout start, run once. The opponent is given 2 to 4 goals from 5
						// kicks and the player's side the same number from 4, so the player's own
						// kick, forced to a penalty by GenerateChance, decides it. Example:
						// opponent 3/5 and player's side 3/4; a scored kick makes it 4/5.
						if (!pso)
						{
							pso = true;
							gameEvent = gameEvents.generatechance;
							
							OpponentPenalties = UnityEngine.Random.Range(0, 3) + 2;
							oppPensTaken = 5;
							
							Penalties = oppPens;
							pensTaken = 4;

							penshootout.text = Localization.Get("PenaltyShootOut");
							penshootout.GetComponent<TweenAlpha>().enabled = true;
							
							GetComponent<AudioSource>().PlayOneShot(penaltyWhistle);
						}
						else
						{
							// Once the kick is over (psoOver is set by ChanceCompleted, or by
							// MatchTime after a shot) the match ends. A level count means the kick
							// missed, so the opponent gets one more goal and the player's kick
							// count rises by one, and the final count is never level.
							if (psoOver)
							{
								fulltime = true;
								
								if (Penalties == OpponentPenalties)
								{
									OpponentPenalties = 1;
									pensTaken += 1;
								}
							}
						}
					}
					else
					{
						fulltime = true;
					}
				}
			}
		}
		else
		{
			// Other match varieties end as soon as the clock reaches periodEnd, 91.
			if (match_time == periodEnd)
			{
				fulltime = true;
			}
		}
		
		if (fulltime)
		{
			timeLabel.text = Localization.Get("FT");
			
			// The field makes these actions run once; later calls only rewrite the FT label and
			// return true.
			if (!this.fulltime)
			{
				this.fulltime = true;
				
				// A won final, including one won on penalties, shows the trophy and champions text
				// and sets a 999 s exit delay. The subtype is compared against the localized word
				// for Final.
				if (matchVariety == "KO" && matchSubType == Localization.Get("Final"))
				{
					if (Scored > Conceded || (Scored == Conceded && Penalties > OpponentPenalties))
					{
						trophy.SetActive(true);
						Pause();
						champions.text = Localization.Get("Champions") + " !";
				    	cam.SendMessage("SetCamera_FacingCenter");
						gameEvent = gameEvents.returntomenu;
						exitDelay = 999.0f;
						
			            if (OnBounce != null) 
	    	            {
	        	            OnBounce();
	            	    }
	            	    
	            	    StartCoroutine("Confetti");
					}
					else
					{
						ft.text = Localization.Get("FullTime");
					 	Pause();
						GetComponent<AudioSource>().PlayOneShot(fullTimeWhistle);
 						gameEvent = gameEvents.returntomenu;
 						exitDelay = returnToMenuDelay[clockSpeedID];
					}
				}
				else
				{
					ft.text = Localization.Get("FullTime");
				 	Pause();
					GetComponent<AudioSource>().PlayOneShot(fullTimeWhistle);
 					gameEvent = gameEvents.returntomenu;
 					exitDelay = returnToMenuDelay[clockSpeedID];
				}
			}
		}
		return fulltime;
	}
	
	/// <summary>
	/// Celebration after a won final: every 4.7 s it spawns the effect prefab at (0, 2.7, 39),
	/// plays the chant at half volume for the first ten rounds, then calls
	/// PlayChanceAmbienceSound(100) once. loop stays true, so it keeps going until the scene
	/// changes.
	/// </summary>
	IEnumerator Confetti()
	{
		ole = Resources.Load("Sounds/ole") as AudioClip;
		
		int times = 10;
		
		do
    	{
    		finalCelebrationWait += Time.deltaTime;
    		
			GameObject effect = Instantiate(Resources.Load("Prefabs/PlayMatch/HappyNewYear"), new Vector3(0.0f, 2.7f, 39.0f), Quaternion.identity) as GameObject;
				
			effect.transform.position = new Vector3(0.0f, 2.7f, 39.0f);
			
			if (times > 0)
			{
				GetComponent<AudioSource>().PlayOneShot(ole, 0.5f);
			}
			else if (times == 0)
			{
				PlayChanceAmbienceSound(100);
			}
		
     		yield return new WaitForSeconds(4.7f);
     		
     		times--;
    	}while (loop);
	}
	
	/// <summary>
	/// Team goals. Assigning adds the value rather than replacing it, so Scored = 1 adds one goal.
	/// The player's side's score label is chosen by venue, then the aggregate labels are refreshed.
	/// </summary>
	public int Scored 
	{
		get
		{
			return goals;
		}
		set
		{
			goals += value;
			
			if (venue == 1)
			{
				awayTeamScoreLabel.text = goals.ToString();
				awayTeamScoreLabel.color = Color.yellow;
			}
			else
			{
				homeTeamScoreLabel.text = goals.ToString();
				homeTeamScoreLabel.color = Color.yellow;
			}
			Aggregate();
		}
	}
	
	/// <summary>
	/// Goals against, added the same way as Scored; the opponent's label is the home one only when
	/// the player's side is away.
	/// </summary>
	public int Conceded 
	{
		get
		{
			return letin;
		}
		set
		{
			letin += value;
			
			if (venue == 1)
			{
				homeTeamScoreLabel.text = letin.ToString();
				homeTeamScoreLabel.color = Color.white;
			}
			else
			{
				awayTeamScoreLabel.text = letin.ToString();
				awayTeamScoreLabel.color = Color.white;
			}
			Aggregate();
		}
	}
	
	/// <summary>
	/// Stores the player's club name cut to 14 characters, for example a 16-character name loses
	/// its last two, and writes it to the home label, or the away label when venue is 1.
	/// </summary>
	public string Club 
	{
		get
		{
			return myClub;
		}
		set
		{
			myClub = value;
			if (myClub.Length > 14)
			{
				myClub = myClub.Substring(0, 14);
			}
			if (venue == 1)
			{
				awayTeamLabel.GetComponent<UILabel>().text = myClub;
			}
			else
			{
				homeTeamLabel.GetComponent<UILabel>().text = myClub;
			}
		}
	}
	
	/// <summary>
	/// Bracketed aggregates appear only for knockout CL and EL matches on home or away ground;
	/// every other case clears both labels. Example: at home, leg 1 scored 2 and now scored 1, so
	/// the home label reads (3).
	/// </summary>
	public void Aggregate()
	{
 		if (matchVariety == "KO" && matchType != "L")
		{
			if (matchType == "CL" || matchType == "EL")
			{
				if (venue <= 1)
				{
					if (venue == 1)
					{
						homeAgg.GetComponent<UILabel>().text = "(" + (letin + letinLeg1).ToString() + ")";
						awayAgg.GetComponent<UILabel>().text = "(" + (goals + goalsLeg1).ToString() + ")";
					}
					else
					{
						homeAgg.GetComponent<UILabel>().text = "(" + (goals + goalsLeg1).ToString() + ")";
						awayAgg.GetComponent<UILabel>().text = "(" + (letin + letinLeg1).ToString() + ")";
					}
				}
				else
				{
					homeAgg.GetComponent<UILabel>().text = string.Empty;
					awayAgg.GetComponent<UILabel>().text = string.Empty;
				}
			}
			else
			{
				homeAgg.GetComponent<UILabel>().text = string.Empty;
				awayAgg.GetComponent<UILabel>().text = string.Empty;
			}
		}
		else
		{
			homeAgg.GetComponent<UILabel>().text = string.Empty;
			awayAgg.GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	/// <summary>
	/// Same 14-character cut as Club, on the opposite label; it also refreshes the aggregates.
	/// </summary>
	public string Opponent 
	{
		get
		{
			return oppClub;
		}
		set
		{
			oppClub = value;
			if (oppClub.Length > 14)
			{
				oppClub = oppClub.Substring(0, 14);
			}
			if (venue == 1)
			{
				homeTeamLabel.GetComponent<UILabel>().text = oppClub;
			}
			else
			{
				awayTeamLabel.GetComponent<UILabel>().text = oppClub;
			}
			Aggregate();
		}
	}
	
	/// <summary>
	/// Builds the sharing text: prefix, match description and the score in home-away order, with
	/// the two-leg aggregate for knockout CL and EL. A league variety outside CL and EL replaces
	/// that with a shorter line without the description. AET is added past minute 100, then the
	/// shootout score, then the player's goals and shots.
	/// </summary>
	public string GetSocialMediaMessage()
	{
		string msg = string.Empty;
		
		if (venue == 0 || venue == 2)
		{
			msg = socialMessageInfo + " " + matchDescription.text + ": " + 
					Club + " " + Scored + "-" + Conceded + " " + Opponent;
		}
		else
		{
			msg = socialMessageInfo + " " + matchDescription.text + ": " + 
					Opponent + " " + Conceded + "-" + Scored + " " + Club;
		}
		
		if (matchVariety == "KO" && matchType != "L")
		{
			if (matchType == "CL" || matchType == "EL")
			{
				if (venue <= 1)
				{
					if (venue == 1)
					{
						msg += " " + Localization.Get("Agg") + " " + (letin + letinLeg1) + "-" + (goals + goalsLeg1);
					}
					else
					{
						msg += " " + Localization.Get("Agg") + " " + (goals + goalsLeg1) + "-" + (letin + letinLeg1);
					}
				}
			}
		}
		
		if (matchVariety == "L" && matchType != "CL" && matchType != "EL")
		{
			if (venue == 0 || venue == 2)
			{
				msg = socialMessageInfo + ": " + Club + " " + Scored + "-" + 
						Conceded + " " + Opponent;
			}
			else
			{
				msg = socialMessageInfo + ": " + Opponent + " " + Conceded + "-" + 
						Scored + " " + Club;
			}
		}
		
		if (match_time > 100)
		{
			msg += " AET ";
		}
		
		if (pso)
		{
			msg += "P" + Penalties + "-" + OpponentPenalties;
		}
		
		msg += " / " + Localization.Get("MyGoals") + " " + MyGoals + " " + Localization.Get("Shots") + " " + myShots;
		
		return msg;
	}
 	
	/// <summary>
	/// Ignores the assigned value: the six known match types show the abbreviation from p[20] and
	/// any other type shows ?; the label is updated either way.
	/// </summary>
	public string MatchDescription 
	{
		get
		{
			return matchDesc;
		}
		set
		{
			matchDesc = value;
			
			if (matchType == "WC" )
			{
				matchDesc = matchAbbv;
			}
			else if (matchType == "IC" )
			{
				matchDesc = matchAbbv;
			}
			else if (matchType == "EL" )
			{
				matchDesc = matchAbbv;
			}
			else if (matchType == "CL" )
			{
				matchDesc = matchAbbv;
			}
			else if (matchType == "C" )
			{
				matchDesc = matchAbbv;
			}
			else if (matchType == "L")
			{
				matchDesc = matchAbbv;
			}
			else
			{
				matchDesc = "?";
			}
			
			matchDescription.text = matchDesc;
		}
	}
	
	/// <summary>
	/// Handles a goal by the player. Outside a shootout it adds a personal goal, which also adds a
	/// team goal through MyGoals, and lights the next goal icon while icons remain; in a shootout
	/// it counts the kick and the penalty. The state moves to iscored so the celebration timer
	/// runs.
	/// </summary>
	public void IScored() 
	{
		PlayGoalSound(mySoundStrength);
		
		if (!pso)
		{
			MyGoals = 1;
			if (MyGoals <= goalIcons.Length)
			{
				goalIcons[MyGoals-1].GetComponent<UITexture>().enabled = true;
			}
			
		}
		else
		{
			 pensTaken++;
			Penalties = 1;
		}
		
		// The crowd event for a cheer fires only when the crowd backs the player's side; away, the
		// ripple event is raised instead.
		if (venue == 0 || venue == 2)
		{
			CrowdCheerGoal();
		}
		else
		{
			if (OnRipple != null)
    		{
        		OnRipple();
    		}
		}
		
		gameEvent = gameEvents.iscored;
		
		iScoredGoalTimer = 0.0f;
		if (venue == 1)
		{
			awayTeamLabel.GetComponent<TweenColor>().from = Color.red;
			awayTeamLabel.GetComponent<TweenColor>().to = Color.yellow;
			awayTeamLabel.GetComponent<TweenColor>().enabled = true;
			awayTeamLabel.GetComponent<TweenColor>().duration = goalFlashDurationMyGoal[clockSpeedID];
			awayTeamLabel.GetComponent<TweenColor>().PlayForward();
		}
		else
		{
			homeTeamLabel.GetComponent<TweenColor>().from = Color.red;
			homeTeamLabel.GetComponent<TweenColor>().to = Color.yellow;
			homeTeamLabel.GetComponent<TweenColor>().enabled = true;
			homeTeamLabel.GetComponent<TweenColor>().duration = goalFlashDurationMyGoal[clockSpeedID];
			homeTeamLabel.GetComponent<TweenColor>().PlayForward();
		}
		
		iScoredLabel.text = Localization.Get("GoalScored");
		
		// Achievements are checked on exact values, so each unlock call happens on the goal that
		// brings the match total to 1, 2 or 3, or when the career total reads exactly 100.
		if (PlayGameServices.isSignedIn())
		{
			if (MyGoals == 1)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_1", true);
			}
			if (MyGoals == 2)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_2", true);
			}
			if (MyGoals == 3)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_3", true);
			}
			if (GetEngine.myCareer.TotalCareerGoals() == 100)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_4", true);
			}
		}
	}
	
	/// <summary>
	/// Adds to the player's goals and always adds one team goal, whatever value is assigned. A
	/// penalty goal outside a shootout also counts toward myPens; &amp; on two bools evaluates both
	/// sides and gives the same result as &amp;&amp;.
	/// </summary>
	public int MyGoals
	{
		get
		{
			return myGoals;
		}
		set
		{
			myGoals += value;
			Scored = 1;
			
			if (penalty & !pso)
			{
				myPens += 1;
			}
		}
	}
	
	public string MatchSubType 
	{
		get
		{
			return matchSubType;
		}
		set
		{
			matchSubType = value;
		}
	}
	
	/// <summary>
	/// Each call first lets PSOTaken close a shootout whose kick was taken, then advances the
	/// clock, never past periodEnd. The label shows minutes below periodEnd only, and mins counts
	/// minutes only while onPitch. Example: a substitute coming on at 70 adds one for each minute
	/// 71 to 90, 20 in all.
	/// </summary>
	public int MatchTime 
	{
		get
		{
			return match_time;
		}
		set
		{
			PSOTaken();
			
			if (match_time < periodEnd)
			{
				match_time += value;
				if (match_time < periodEnd)
				{
					timeLabel.text = match_time.ToString();
				
					if (onPitch)
					{
						mins += value;
					}
				}
				
				this.goalCardButton.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Marks the shootout as over once the player's kick has been taken, so MatchEnd can end the
	/// match.
	/// </summary>
	private void PSOTaken()
	{
		if (pso && psoTaken)
		{
			psoOver = true;
		}
	}
	
	/// <summary>
	/// Holds the teamscore state until the timer reaches threshold; SearchForNextEvent zeroes the
	/// timer only when the current speed allows a celebration.
	/// </summary>
	private void TeamGoalCelebration(float threshold) 
	{
		teamGoalTimer += Time.deltaTime;
		
		if (teamGoalTimer < threshold)
		{
			return;
		}
		
		gameEvent = gameEvents.search;
	}
	
	/// <summary>
	/// Waits for the ball's goal timer, then either shows the star award panel and moves to
	/// vibrateStarXP, or goes back to search.
	/// </summary>
	private void IScoredGoalCelebration(float threshold) 
	{
		iScoredGoalTimer += Time.deltaTime;
		
		if (iScoredGoalTimer < threshold)
		{
			return;
		}
		
		
		
		if (GetEngine.xpBrain.AwardStar())
		{
			xpGO.SetActive(true);
			xpTitle.text = Localization.Get("LevelUpHeader");
			xpDesc.text = Localization.Get("Level" + GetEngine.xpBrain.CountStars.ToString());
			xpStar.spriteName = GetEngine.xpBrain.GetAwardedSpritename();
			gameEvent = gameEvents.vibrateStarXP;
			celebrateXPTimer = 0.0f;
			
			
		}
		else
		{
			gameEvent = gameEvents.search;
		}
	}
	
	/// <summary>
	/// Waits a fixed 5 s, then spawns one effect chosen by the awarded sprite name (bronze, silver,
	/// anything else) and moves to celebrateXP, which waits its threshold and returns to search.
	/// </summary>
	private void VibrateStar(float threshold) 
	{
		celebrateXPTimer += Time.deltaTime;
		
		if (celebrateXPTimer < 5.0f)
		{
			return;
		}
		
		celebrateXPTimer = 0.0f;
		gameEvent = gameEvents.celebrateXP;
		
		if (xpStar.spriteName == "bronzestar")
		{
			GameObject effect = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/ChaosExplosion"), new Vector3(0.0f, 2.5f, 36.0f), Quaternion.identity);
			effect.transform.position = new Vector3(0.0f, 2.5f, 36.0f);
		}
		else if (xpStar.spriteName == "silverstar")
		{
			GameObject effect = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/FireExplosionBase"), new Vector3(0.0f, 2.5f, 36.0f), Quaternion.identity);
			effect.transform.position = new Vector3(0.0f, 2.5f, 36.0f);
		}
		else
		{
			GameObject effect = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/lightningBoltBase"), new Vector3(0.0f, 2.5f, 36.0f), Quaternion.identity);
			effect.transform.position = new Vector3(0.0f, 2.5f, 36.0f);
		}
		xpGO.SetActive(false);
	}
	
	private void CelebrateXP(float threshold) 
	{
		celebrateXPTimer += Time.deltaTime;
		
		if (celebrateXPTimer < threshold)
		{
			return;
		}
		xpGO.SetActive(false);	
		gameEvent = gameEvents.search;
	}
	
	/// <summary>
	/// Same pattern as TeamGoalCelebration for the oppositionscore state.
	/// </summary>
	private void OppositionGoalCelebration(float threshold) 
	{
		oppositionGoalTimer += Time.deltaTime;
		
		if (oppositionGoalTimer < threshold)
		{
			return;
		}
		
		gameEvent = gameEvents.search;
	}
	
	/// <summary>
	/// Holds clocktick for threshold seconds of frame time, one match minute at the current speed,
	/// then hands back to search.
	/// </summary>
	private void ClockTick(float threshold) 
	{
		clocktickTimer += Time.deltaTime;

		if (clocktickTimer > threshold)
		{
			clocktickTimer = 0f;

 			SetGameEvent(gameEvents.search);
		}
	}
	
	/// <summary>
	/// Public so other components can force a state; ChanceCompleted and the wait handlers use the
	/// same path.
	/// </summary>
	public void SetGameEvent(gameEvents ev)
	{
		gameEvent = ev;
	}

	/// <summary>
	/// Opponent's shootout goals; assigning adds. Labels change only during a shootout, on the home
	/// side when the player's side is away.
	/// </summary>
	public int OpponentPenalties
	{
		get
		{
			return oppPens;
		}
		set
		{
			 oppPens += value ;
			if (pso)
			{
				if (venue == 1)
				{
					homePensLabel.text = Localization.Get("Pens") + " " + oppPens + "/" + oppPensTaken;
				}
				else
				{
					awayPensLabel.text = Localization.Get("Pens") + " " + oppPens + "/" + oppPensTaken;
				}
			}
		}
	}
	
	/// <summary>
	/// Player's side's shootout goals, added like OpponentPenalties and written to the home label
	/// for venue 0 and 2.
	/// </summary>
	public int Penalties
	{
		get
		{
			return pens;
		}
		set
		{
			pens += value;
			if (pso)
			{	
				if ((venue == 0) || (venue == 2))
				{
					homePensLabel.text = Localization.Get("Pens") + " " + pens + "/" + pensTaken;
				}
				else
				{
					awayPensLabel.text = Localization.Get("Pens") + " " + pens + "/" + pensTaken;
				}
			}
		}
	}
	
	public int MyPenalties
	{
		get
		{
			return myPens;
		}
	}
	
	public GameObject MyAvatar
	{
		get
		{
			return myAvatar;
		}
	}
	
	/// <summary>
	/// Goal roar by strength band: up to 3, 8, 13, 18, and above. Each band loads only when
	/// goalClip is empty, so the clip loaded by the first call is the one played by later calls.
	/// </summary>
	private void PlayGoalSound(int strength)
	{
		if (strength <= 3) {
			if (!goalClip) {
				goalClip = Resources.Load ("Sounds/goal_tiny") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goalClip);
		} else if (strength <= 8) {
			if (!goalClip) {
				goalClip = Resources.Load ("Sounds/goal_verysmall") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goalClip);
		} else if (strength <= 13) {
			if (!goalClip) {
				goalClip = Resources.Load ("Sounds/goal_small") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goalClip);
		} else if (strength <= 18) {
			if (!goalClip) {
				goalClip = Resources.Load ("Sounds/goal_medium") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goalClip);
		} else {
			if (!goalClip) {
				goalClip = Resources.Load ("Sounds/goal_large") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goalClip);
		}
		
	}
	
	/// <summary>
	/// Same bands for the shorter roar used for automatic goals; its cache, goal1secClip, is
	/// separate from goalClip.
	/// </summary>
	private void PlayGoal1SecondSound(int strength)
	{
		if (strength <= 3) {
			if (!goal1secClip) {
				goal1secClip = Resources.Load ("Sounds/goal_tiny_1sec") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goal1secClip);
		} else if (strength <= 8) {
			if (!goal1secClip) {
				goal1secClip = Resources.Load ("Sounds/goal_verysmall_1sec") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goal1secClip);
		} else if (strength <= 13) {
			if (!goal1secClip) {
				goal1secClip = Resources.Load ("Sounds/goal_small_1sec") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goal1secClip);
		} else if (strength <= 18) {
			if (!goal1secClip) {
				goal1secClip = Resources.Load ("Sounds/goal_medium_1sec") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goal1secClip);
		} else {
			if (!goal1secClip) {
				goal1secClip = Resources.Load ("Sounds/goal_large") as AudioClip;
			}
			GetComponent<AudioSource>().PlayOneShot (goal1secClip);
		}
		
	}
	
	/// <summary>
	/// Looping background by ambienceStrength: up to 5, up to 10, above. Cached in ambienceClip on
	/// first use, in the same way as the goal clips.
	/// </summary>
	public void PlayAmbienceSound()
	{
		if (ambienceStrength <= 5) {
			if (!ambienceClip) {
				ambienceClip = Resources.Load ("Sounds/ambience_1") as AudioClip;
			}
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = ambienceClip;
			GetComponent<AudioSource>().Play();
		} else if (ambienceStrength <= 10) {
			if (!ambienceClip) {
				ambienceClip = Resources.Load ("Sounds/ambience_2") as AudioClip;
			}
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = ambienceClip;
			GetComponent<AudioSource>().Play();
		} else {
			if (!ambienceClip) {
				ambienceClip = Resources.Load ("Sounds/ambience_3") as AudioClip;
			}
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = ambienceClip;
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Pauses only the audio source; Time.timeScale is left alone, so the match keeps running.
	/// </summary>
	public void Pause()
	{
		GetComponent<AudioSource>().Pause();
	}

	public void Resume()
	{
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Crowd sound for a live chance, chosen by band and cached like the others; it replaces the
	/// current clip until ChanceCompleted restores ambience.
	/// </summary>
	private void PlayChanceAmbienceSound(int strength)
	{
		if (strength <= 5)
		{
			if (!ambienceChanceClip)
			{
				ambienceChanceClip = Resources.Load("Sounds/ambience_3") as AudioClip;
			}
			GetComponent<AudioSource>().clip = ambienceChanceClip;
		}
		else if (strength <= 10)
		{
			if (!ambienceChanceClip)
			{
				ambienceChanceClip = Resources.Load("Sounds/ambience_4") as AudioClip;
			}
			GetComponent<AudioSource>().clip = ambienceChanceClip;
		}
		else
		{
			if (!ambienceChanceClip)
			{
				ambienceChanceClip = Resources.Load("Sounds/ambience_5") as AudioClip;
			}
			GetComponent<AudioSource>().clip = ambienceChanceClip;
		}
		GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Looks up the engine on every call. When SSEngine was not found in Awake it loads the main
	/// menu and returns null.
	/// </summary>
	SSEngine GetEngine
	{
		get
		{
			if (!ssEngine)
			{
				SceneManager.LoadScene("MainMenu");
				return null;
			}
			return ssEngine.GetComponent<SSEngine>();
		}
 	}
 	
 	/// <summary>
 	/// Reports the finished match once. The engine gets a rating, then the result with goals,
 	/// shots, penalties, minutes played, injury and card data, and the game is saved. A summary is
 	/// stored in the MatchResult preference as description;score club;score opponent;[Penalties
 	/// x-y;]Goals n, Shots m.
 	/// </summary>
 	private void ProcessResult()
 	{
 		if (resultProcessed)
 		{
 			for (int i = 0; i < 500; i++)
 			{
 				Debug.LogError(" Result already processed");
 			}
 			
 			return;
 		}
 		
 		GetEngine.MatchRating(MyGoals, myShots, this.oppStrength, this.chancesOffered);
 		
 		// Injury is only tested for a player who played and received no card.
 		if (GetEngine.matchStatus.didPlay && !redCardIssued && !yellowCardIssued)
 		{
 			injury = GetEngine.mySkills.TestInjury(GetEngine.myCareer.seasonLeaguePlayed.Count);
 		}
 		int yc = 0;
 		int rc = 0;
 		
 		if (yellowCardIssued)
 		{
 			yc = 1;
 		}
 		else if (redCardIssued)
 		{
 			// A red card draws its ban from this table, so a one-match ban is twice as likely as
 			// two or three.
 			int[] suspensionLength = { 1, 1, 2, 3 };
			rc = suspensionLength[UnityEngine.Random.Range(0, suspensionLength.Length)];
 		}
 		
 		// Update checks guiTeam1 afterwards: the Results scene loads only when the list has
 		// entries.
 		SSEngine.guiTeam1.Clear();
		SSEngine.guiTeam2.Clear();
		SSEngine.guiResult.Clear();
 		
 		GetEngine.ProcessResult(eventID, matchType, Scored, Conceded, pens, oppPens, MyGoals, myShots, myPens, myPensTaken, mins, injury, yc, rc, oppStrength);
		GetEngine.SaveGameData(SSEngine.automatic);
		
		resultProcessed = true;
		
		string rslt = string.Empty;
		
		rslt = MatchDescription + ";";
		rslt = rslt + (Scored + " " + HelperFunctions.TrimText(Club, 14) + ";" + Conceded + " " + HelperFunctions.TrimText(Opponent, 14) + ";");
		
		if (pso)
		{
			rslt = rslt + ("Penalties " + Penalties + "-" + OpponentPenalties + ";");
		}
		
		rslt = rslt + ("Goals " + MyGoals.ToString() + ", Shots " + myShots.ToString());
		
		PlayerPrefs.SetString("MatchResult", rslt);
 	}
 	
 	/// <summary>
 	/// Callback that logs the error when one is given, otherwise the result.
 	/// </summary>
 	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			D.error( error );
		}
		else
		{
			Utils.logObject("Completion handler = " + result);
		}
	}

	void completionHandlerDateTime( DateTime? dt )
	{
		D.error( "complHandler dt = " + dt );
	}
	

	
	/// <summary>
	/// Post or bar hit: the near-miss event when the crowd backs the player's side, the ripple
	/// event otherwise, then the miss sound after a short delay.
	/// </summary>
	public void WoodworkHit()
	{
		if (venue == 0 || venue == 2)
		{
			if (OnCloseMiss != null) 
	    	{
	        	OnCloseMiss();
			}
		}
		else
		{
			if (OnRipple != null) 
	    	{
	       		OnRipple();
			}
		}
		
        StartCoroutine("PlayMissSound");
	}
	
	/// <summary>
	/// Waits 0.2 s so a goal can set GoalDetection.goalScored and cancel the sound, and plays at
	/// most one miss sound per second. Bands follow actualMyStrength with the same limits as the
	/// goal sounds.
	/// </summary>
	public IEnumerator PlayMissSound()
	{
		yield return new WaitForSeconds(0.2f);
		if (GoalDetection.goalScored)
		{
			yield break;
		}
		
		TimeSpan diff = DateTime.Now - lastMissPlay;
		if (diff.TotalSeconds > 1)
		{
			lastMissPlay = DateTime.Now;
			if (actualMyStrength <= 3)
			{
				if (!missTiny)
				{
					missTiny = Resources.Load("Sounds/miss_tiny") as AudioClip;
				}
				GetComponent<AudioSource>().PlayOneShot(missTiny);
			}
			else if (actualMyStrength <= 8)
			{
				if (!missVerySmall)
				{
					missVerySmall = Resources.Load("Sounds/miss_verysmall") as AudioClip;
				}
				GetComponent<AudioSource>().PlayOneShot(missVerySmall);
			}
			else if (actualMyStrength <= 13)
			{
				if (!missSmall)
				{
					missSmall = Resources.Load("Sounds/miss_small") as AudioClip;
				}
				GetComponent<AudioSource>().PlayOneShot(missSmall);
			}
			else if (actualMyStrength <= 18)
			{
				if (!missMedium)
				{
					missMedium = Resources.Load("Sounds/miss_medium") as AudioClip;
				}
				GetComponent<AudioSource>().PlayOneShot(missMedium);
			}
			else
			{
				if (!missLarge)
				{
					missLarge = Resources.Load("Sounds/miss_large") as AudioClip;
				}
				GetComponent<AudioSource>().PlayOneShot(missLarge);
			}
		}
	}
	
	/// <summary>
	/// Cleans up after every chance: ambience back, shootout closed, actors rested, camera centred,
	/// goal message cleared. An XP state already running is left in place so VibrateStar and
	/// CelebrateXP finish it; any other state returns to search.
	/// </summary>
	public void ChanceCompleted()
	{
		PlayAmbienceSound();
		
		if (pso)
		{
			psoOver = true;
		}
		
        if (OnStandIdle != null)
        {
            OnStandIdle();
        }
		
		if (gameEvent != gameEvents.vibrateStarXP && gameEvent != gameEvents.celebrateXP)
		{
			gameEvent = gameEvents.search;
		}
		ball.GetComponent<Ball>().Rest();
		GK.GetComponent<GoalkeeperAI>().Rest();
		if (DEF)
		{
			DEF.GetComponent<Defender>().Rest();
		}
		if (DEF2)
		{
			DEF2.GetComponent<Defender2>().Rest();
		}
    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();

 		iScoredLabel.text = string.Empty;
		screenFader.GetComponent<Fader>().Blacken();
	}
	
	/// <summary>
	/// Called when the player shoots: in a shootout it only marks the kick as taken; otherwise it
	/// counts a shot and, for a penalty, a penalty attempt.
	/// </summary>
	public void ShotTaken()
	{
		if (pso)
		{
			psoTaken = true;
		} 
		else
		{
			myShots += 1;
		}
		
		if (!pso && penalty)
		{
			 myPensTaken++;
		}
	}
	
	/// <summary>
	/// Shooting is allowed only while a chance is live, and only once in a shootout.
	/// </summary>
	public bool CanIShoot
	{
		get
		{
			if (pso && psoTaken)
			{
				return false;
			}
			
			if (gameEvent != gameEvents.chance)
			{
				return false;
			}
			
			return true;
		}
	}
	
	/// <summary>
	/// Sets up one chance. A roll of 0..26 picks the move and 6 is the penalty, so one chance in 27
	/// is a penalty in open play; in a shootout the roll is forced to 6. Ball, keeper and any
	/// defenders present get the matching call so they all play the same move.
	/// </summary>
	private void GenerateChance()
	{
	    shadow.GetComponent<BallShadow>().BlobShadowsOn();
	    PlayChanceAmbienceSound(mySoundStrength);
		gameEvent = gameEvents.chance;
		int r = UnityEngine.Random.Range(0, 27);
		
    	chancesOffered++;

		if (pso)
		{
			r = 6;
		}
		
		penalty = r == 6;
		if (r == 6)
		{
			if (!pso)
			{
				penaltyAwarded.text = Localization.Get("PenaltyAwarded");
				penaltyAwarded.GetComponent<TweenAlpha>().enabled = true;
			}
		}

		// Rolls map to moves: 0-2 side pass left to right, 3-5 right to left, 7-8 and 9-10 through
		// balls, 11-13 and 14-16 cutbacks, 17-19 and 20-22 diagonals, 23-24 and 25-26 crosses.
		switch (r)
		{
		case 0:
		case 1:
		case 2:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().SidePassL2R_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().ChanceSidePassL2R();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().ChanceSidePassL2R();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().ChanceSidePassL2R();
			}
			break;
		case 3:
		case 4:
		case 5:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().SidePassR2L_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().ChanceSidePassR2L();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().ChanceSidePassR2L();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().ChanceSidePassR2L();
			}
			break;
		case 6:
			GetComponent<AudioSource>().PlayOneShot(penaltyWhistle);
	    	cam.GetComponent<PlayerCamera>().SetCameraPenalty();
			ball.GetComponent<Ball>().PenaltyAwarded();
			GK.GetComponent<GoalkeeperAI>().ChancePenaltyAwarded();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().ChancePenaltyAwarded();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().ChancePenaltyAwarded();
			}
			break;
		case 7:
		case 8:
	   		cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().ThruBall_LeftSide_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().ThruBall_LeftSide();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().ThruBall_LeftSide();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().ThruBall_LeftSide();
			}
			break;
		case 9:
		case 10:
	   		cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().ThruBall_RightSide_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().ThruBall_RightSide();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().ThruBall_RightSide();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().ThruBall_RightSide();
			}
			break;
		case 11:
		case 12:
		case 13:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().Cutback_R2L_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().Cutback_R2L();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().Cutback_R2L();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().Cutback_R2L();
			}
			break;
		case 14:
		case 15:
		case 16:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().Cutback_L2R_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().Cutback_L2R();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().Cutback_L2R();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().Cutback_L2R();
			}
			break;
		case 17:
		case 18:
		case 19:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().Diagonal_L2R_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().Diagonal_L2R();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().Diagonal_L2R();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().Diagonal_L2R();
			}
			break;
		case 20:
		case 21:
		case 22:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().Diagonal_R2L_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().Diagonal_R2L();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().Diagonal_R2L();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().Diagonal_R2L();
			}
			break;
		case 23:
		case 24:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().Cross_L2R_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().Cross_L2R();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().Cross_L2R();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().Cross_L2R();
			}
			break;
		case 25:
		case 26:
	    	cam.GetComponent<PlayerCamera>().SetCamera_FacingCenter();
			ball.GetComponent<Ball>().Cross_R2L_FacingCamera();
			GK.GetComponent<GoalkeeperAI>().Cross_R2L();
			
			if (DEF)
			{
				DEF.GetComponent<Defender>().Cross_R2L();
			}
			
			if (DEF2)
			{
				DEF2.GetComponent<Defender2>().Cross_R2L();
			}
			break;
		}	
		// The chance state holds until ChanceCompleted moves on; ActionGameEvent does nothing
		// while it is set.
		gameEvent = gameEvents.chance;
	}
	
	/// <summary>
	/// Shows the get-ready banner; the subon case has already put the player on the pitch and plays
	/// the whistle after this call.
	/// </summary>
	private void SubstituteOn()
	{
		subonicon.SetActive(true);
		subonLabel.text = Localization.Get("GetReadyToPlay");
		gameEvent = gameEvents.subonwait;
	}
	
	/// <summary>
	/// After the banner time, swaps the status texture to playing and resumes the schedule.
	/// </summary>
	public void SubstituteOnWait(float duration)
	{
		subOnTimer += Time.deltaTime;
		if (subOnTimer < duration)
		{
			return;
		}
		
 		this.playingStatus.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/playing") as Texture;	
 		playingStatus.width = 100;
		playingStatus.height = 140;
		
		subonicon.SetActive(false);
		SetGameEvent(gameEvents.search);
	}
	
	private void SubstituteOff()
	{
		suboffLabel.text = Localization.Get("YouAreSubstituted");
		subofficon.SetActive(true);
		gameEvent = gameEvents.suboffwait;
	}
	
	/// <summary>
	/// Once the player has left, each remaining chance entry becomes an automatic team goal at the
	/// same minute, so the team can still score them.
	/// </summary>
	public void SubstituteOffWait(float duration)
	{
		subOffTimer += Time.deltaTime;
		if (subOffTimer < duration)
		{
			return;
		}
		
		for (int i = 0; i < listGameEvents.Count; i++)
		{
 			if (listGameEvents[i] == gameEvents.generatechance)
 			{
 				listGameEvents[i] = gameEvents.teamscore;
 			}
		}
		
		this.playingStatus.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/subbed") as Texture;	
 		playingStatus.width = 100;
		playingStatus.height = 140;
		
		SetGameEvent(gameEvents.search);
	}
	
	/// <summary>
	/// Whistle and injury banner; InjuryWait finishes the interruption.
	/// </summary>
	private void InjurySustained()
	{
		GetComponent<AudioSource>().PlayOneShot(injuredwhistle);
		injuredLabel.text = Localization.Get("YouAreInjured");
		injuredicon.SetActive(true);
		gameEvent = gameEvents.injurywait;
	}
	
	private void Cautioned()
	{
		GetComponent<AudioSource>().PlayOneShot(penaltyWhistle);	
		this.refereeCard.spriteName = "yellowcard";
 		gameEvent = gameEvents.cautionwait;
	}
	
	private void SentOff()
	{
		GetComponent<AudioSource>().PlayOneShot(injuredwhistle);				
		this.refereeCard.spriteName = "redcard";
		gameEvent = gameEvents.sentoffwait;
	}
	
	/// <summary>
	/// Same conversion of remaining chances into team goals as after a substitution, then the
	/// injured status texture.
	/// </summary>
	public void InjuryWait(float duration)
	{
		injuryTimer += Time.deltaTime;
		if (injuryTimer < duration)
		{
			return;
		}
		
		for (int i = 0; i < listGameEvents.Count; i++)
		{
 			if (listGameEvents[i] == gameEvents.generatechance)
 			{
 				listGameEvents[i] = gameEvents.teamscore;
 			}
		}
		
		injuredicon.SetActive(false);
		
		this.playingStatus.GetComponent<UITexture>().mainTexture 	= Resources.Load("Textures/injured") as Texture;	
 		playingStatus.width = 150;
		playingStatus.height = 150;
		
		SetGameEvent(gameEvents.search);
	}
	
	/// <summary>
	/// After the wait, hides the referee card and shows the yellow card on the small card sprite.
	/// </summary>
	public void CautionWait(float duration)
	{
		cautionTimer += Time.deltaTime;
		if (cautionTimer < duration)
		{
			return;
		}
		this.refereeCard.gameObject.SetActive(false);
		this.card.spriteName = "yellowcard";
		this.numberOfYellows.text = string.Empty;
		SetGameEvent(gameEvents.search);
	}
	
	/// <summary>
	/// Shares cautionTimer with CautionWait. After the wait the red card moves to the small card
	/// sprite, remaining chances become team goals and the status texture is hidden.
	/// </summary>
	public void SentOffWait(float duration)
	{
		cautionTimer += Time.deltaTime;
		if (cautionTimer < duration)
		{
			return;
		}
		
		for (int i = 0; i < listGameEvents.Count; i++)
		{
 			if (listGameEvents[i] == gameEvents.generatechance)
 			{
 				listGameEvents[i] = gameEvents.teamscore;
 			}
		}
										
		this.refereeCard.spriteName = "invisible";
		this.card.spriteName = "redcard";
		SetGameEvent(gameEvents.search);
		
		this.playingStatus.GetComponent<UITexture>().mainTexture 	= Resources.Load("Textures/invisible") as Texture;	
	}
	
	/// <summary>
	/// Shows the half-time banner; HalfTimeWait clears it after halfTimeTimer seconds at the
	/// current speed.
	/// </summary>
	private void HalfTime()
	{
		ht.text = Localization.Get("HalfTime");
		ht.GetComponent<TweenAlpha>().enabled = true;
		ht.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
		gameEvent = gameEvents.halftimewait;
	}
	
	public void HalfTimeWait(float duration)
	{
		htTimer += Time.deltaTime;
		if (htTimer < duration)
		{
			return;
		}
	
		ht.text = string.Empty;
		ht.GetComponent<TweenAlpha>().enabled = false;
		ht.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
		gameEvent = gameEvents.search;
	}
	
	private void ExtraTime()
	{
		et.text = Localization.Get("ExtraTime");
		et.GetComponent<TweenAlpha>().enabled = true;
		et.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
		gameEvent = gameEvents.extratimewait;
	}
	
	/// <summary>
	/// Schedules extra time when the entry at 91 fires. Each side draws 0 to 2, and the player's
	/// team's share is split so automatic goals plus chances always make 2. Example: homeG 1 gives
	/// one automatic team goal and one chance. Off the pitch the chances become team goals. All
	/// minutes fall in 91..120.
	/// </summary>
	private void ExtraTimeMatchEvents()
	{
		if (matchVariety == "KO")
		{
			int myG = 0;
			int awayG = UnityEngine.Random.Range(0, 3);
			int homeG = UnityEngine.Random.Range(0, 3);
			myG = 2 - homeG;

			for (int i = 0; i < myG; i++)
			{
				int sTime = UnityEngine.Random.Range(0, 30) + 91;
				listEventTimes.Add(sTime);
				listGameEvents.Add(gameEvents.teamscore);
			}
		
			for (int i = 0; i < homeG; i++)
			{
				int cTime = UnityEngine.Random.Range(0, 30) + 91;
				listEventTimes.Add(cTime);
				
				if (onPitch)
				{
					listGameEvents.Add(gameEvents.generatechance);
				}
				else
				{
					listGameEvents.Add(gameEvents.teamscore);
				}
			}
			
			for (int i = 0; i < awayG; i++)
			{
				int oTime = UnityEngine.Random.Range(0, 30) + 91;
				listEventTimes.Add(oTime);
				listGameEvents.Add(gameEvents.oppositionscore);
			}
		}
	}
	
	public void ExtraTimeWait(float duration)
	{
		etTimer += Time.deltaTime;
		if (etTimer < duration)
		{
			return;
		}
	
		et.text = string.Empty;
		et.GetComponent<TweenAlpha>().enabled = false;
		et.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
		SetGameEvent(gameEvents.search);
	}
	
	private void HTExtraTime()
	{
		htET.text = Localization.Get("HalfTime");
		htET.GetComponent<TweenAlpha>().enabled = true;
		htET.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
		gameEvent = gameEvents.ethalftimewait;
	}
	
	public void HTExtraTimeWait(float duration)
	{
		ethtTimer += Time.deltaTime;
		if (ethtTimer < duration)
		{
			return;
		}
	
		htET.text = string.Empty;
		htET.GetComponent<TweenAlpha>().enabled = false;
		htET.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
		SetGameEvent(gameEvents.search);
		
	}
	
	/// <summary>
	/// Freezes the game: timeScale 0 makes Update return at once, and the volume is saved and
	/// zeroed until ResumeMatch restores it.
	/// </summary>
	public void PauseMatch()
	{
		Time.timeScale = 0.0f;
		this.pauseBtn.SetActive(false);
		volume = GetComponent<AudioSource>().volume;
		GetComponent<AudioSource>().Pause();
		GetComponent<AudioSource>().volume = 0.0f;
		resumeButton.gameObject.SetActive(true);
		speedButton.gameObject.SetActive(true);
		helpButton.gameObject.SetActive(true);
		Pause();
	}
	
	public void ResumeMatch()
	{
		Time.timeScale = 1.0f;
		this.pauseBtn.SetActive(true);
		GetComponent<AudioSource>().volume = volume;
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Play();
		}
		resumeButton.gameObject.SetActive(false);
		speedButton.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(false);
		Resume();
	}
	
	/// <summary>
	/// Flips the stored ShowHelp value between 0 and 1, a missing key becoming 1, and reapplies it.
	/// </summary>
	public void HelpToggle()
	{
		if (!PlayerPrefs.HasKey("ShowHelp"))
		{
			PlayerPrefs.SetInt("ShowHelp", 1);
		}
		else
		{
			if(PlayerPrefs.GetInt("ShowHelp") == 0)
			{
				PlayerPrefs.SetInt("ShowHelp", 1);
			}
			else
			{
				PlayerPrefs.SetInt("ShowHelp", 0);
			}
		}
		ShowHelp();
	}
	
	/// <summary>
	/// Shows or hides the help overlay from the stored value; a missing key shows it and stores 1.
	/// </summary>
	private void ShowHelp()
	{
		if (PlayerPrefs.HasKey("ShowHelp"))
		{
			if (PlayerPrefs.GetInt("ShowHelp") == 0)
			{
				gradient.enabled = false;
				lowHelp.enabled = false;
				highHelp.enabled = false;
				helpButtonLabel.text = Localization.Get("ShowHelp");
			}
			else if (PlayerPrefs.GetInt("ShowHelp") == 1)
			{
				gradient.enabled = true;
				lowHelp.enabled = true;
				highHelp.enabled = true;
				helpButtonLabel.text = Localization.Get("NoHelp");
			}
		}
		else
		{
			gradient.enabled = true;
			lowHelp.enabled = true;
			highHelp.enabled = true;
			helpButtonLabel.text = Localization.Get("NoHelp");
			PlayerPrefs.SetInt("ShowHelp", 1);
		}
	}
	
	/// <summary>
	/// Cycles the speed 0, 1, 2, 3, 0 and stores it; every timer lookup uses it at once, and later
	/// matches start with it.
	/// </summary>
	public void onClickSpeed()
	{
		clockSpeedID += 1;
		
		if (clockSpeedID >= clockTickTime.Length)
		{
			clockSpeedID = 0;
		}
		
		PlayerPrefs.SetInt("clockSpeedID", clockSpeedID);
		
		speedButton.GetComponentInChildren<UILabel>().text = clockSpeedText[clockSpeedID];
	}
	
	/// <summary>
	/// Tells the music object the match is over and returns to the main menu without processing a
	/// result.
	/// </summary>
	public void Quit()
	{
		GetMusicObj.MatchPlayed();
		SceneManager.LoadScene("MainMenu");
	}

	/// <summary>
	/// Fetches the next state. With a positive tick time one empty minute is taken and ClockTick
	/// waits it out; with a negative one, empty minutes are skipped in a loop until an entry is due
	/// or the clock reaches periodEnd. Example: at speed 0 on minute 10 with the next entry at 30,
	/// one frame moves the clock 20 minutes.
	/// </summary>
	private void GetNextEvent(TimeSpan interval)
	{
		
		while(true)
		{
			gameEvent = SearchForNextEvent();
			if (gameEvent == gameEvents.clocktick)
			{
				if (clockTickTime[clockSpeedID] > 0)
				{
					clocktickTimer = 0.0f;
					break;
				}
				else
				{
					// At periodEnd MatchTime no longer advances, so the loop stops here and
					// MatchEnd acts on the next frame.
					if (match_time < periodEnd)
					{
						continue;
					}			
					
					clocktickTimer = 0.0f;
					break;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs the handler for the current state. Entry states such as cautioned or halftime act once
	/// and move to their wait state; chance and returntomenu wait for outside calls.
	/// </summary>
	private void ActionGameEvent(TimeSpan interval)
	{	
		switch (gameEvent)
		{
		case gameEvents.chance:
			break;
		case gameEvents.generatechance:
			GenerateChance();
			break;
		case gameEvents.iscored:
			IScoredGoalCelebration(ball.GetComponent<Ball>().GoalTimerThreshold);
			break;
		case gameEvents.vibrateStarXP:
			VibrateStar(5.0f);
			break;
		case gameEvents.celebrateXP:
			CelebrateXP(4.0f);
			break;
		case gameEvents.oppositionscore:
			OppositionGoalCelebration(otherGoalTimer[clockSpeedID]);
			break;
		case gameEvents.teamscore:
			TeamGoalCelebration(otherGoalTimer[clockSpeedID]);
			break;
		// The banner shows the player's yellow card count including this one.
		case gameEvents.cautioned:
			this.goalCardButton.SetActive(false);
			this.numberOfYellows.text = (yellowCards + 1).ToString();
			Cautioned();
			break;
		case gameEvents.sentoff:
			// Leaving the pitch stops mins counting and makes GoalCardTouched refuse requests.
			onPitch = false;
			this.goalCardButton.SetActive(false);
			SentOff();
			break;
		case gameEvents.cautionwait:
			CautionWait(interruptionTimer[clockSpeedID]);
			break;
		case gameEvents.sentoffwait:
			SentOffWait(interruptionTimer[clockSpeedID]);
			break;
		case gameEvents.injury:
			onPitch = false;
			this.goalCardButton.SetActive(false);
			InjurySustained();
			break;
		case gameEvents.injurywait:
			InjuryWait(interruptionTimer[clockSpeedID]);
			break;
		case gameEvents.suboff:
			onPitch = false;
			this.goalCardButton.SetActive(false);
			SubstituteOff();
			break;
		case gameEvents.suboffwait:
			SubstituteOffWait(interruptionTimer[clockSpeedID]);
			break;
		case gameEvents.subon:
			onPitch = true;
			this.goalCardButton.SetActive(false);
			SubstituteOn();
			GetComponent<AudioSource>().PlayOneShot(penaltyWhistle);
			break;
		case gameEvents.subonwait:
			SubstituteOnWait(interruptionTimer[clockSpeedID]);
			break;
		// A negative half-time duration skips the banner; the wait state then ends on its first
		// frame.
		case gameEvents.halftime:
			if (halfTimeTimer[clockSpeedID] > 0.0f)
			{
				HalfTime();
			}
			else
			{
				gameEvent = gameEvents.halftimewait;
			}
			break;
		case gameEvents.halftimewait:
			HalfTimeWait(halfTimeTimer[clockSpeedID]);
			break;
		case gameEvents.extratime:
			// Extra-time entries are scheduled before the banner decision, so they exist at every
			// speed.
			ExtraTimeMatchEvents();
			if (halfTimeTimer[clockSpeedID] > 0.0f)
			{
				ExtraTime();
			}
			else
			{
				gameEvent = gameEvents.search;
			}
			break;
		case gameEvents.extratimewait:
			ExtraTimeWait(halfTimeTimer[clockSpeedID]);
			break;
		case gameEvents.ethalftime:
			if (halfTimeTimer[clockSpeedID] > 0.0f)
			{
				HTExtraTime();
			}
			else
			{
				gameEvent = gameEvents.search;
			}
			break;
		case gameEvents.ethalftimewait:
			HTExtraTimeWait(halfTimeTimer[clockSpeedID]);
			break;
		case gameEvents.clocktick:
			ClockTick(clockTickTime[clockSpeedID]);
			break;
		case gameEvents.wait:
			SetGameEvent(gameEvents.search);
			break;
		case gameEvents.returntomenu:
			break;
		}
	}

    /// <summary>
    /// Lets both the one-second and exitDelay checks in Update pass on the next frame.
    /// </summary>
    public void onClickReturnToMM()
    {
        exittimer = 999999.0f;
    }
 
	/// <summary>
	/// Called when the name's colour tween ends; restores the resting colours, yellow for the
	/// player's side and white for the opponent.
	/// </summary>
	public void HomeTeamLabelFinished()
	{
		homeTeamLabel.GetComponent<TweenColor>().enabled = false;
		homeTeamLabel.GetComponent<TweenColor>().ResetToBeginning();
		homeTeamLabel.GetComponent<TweenColor>().duration = goalFlashDurationMyGoal[clockSpeedID];
		if (venue == 1)
		{
			homeTeamLabel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			homeTeamLabel.color = Color.white;
		}
		else
		{
			homeTeamLabel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			homeTeamLabel.color = Color.yellow;
		}
	}
	
	public void AwayTeamLabelFinished()
	{
		awayTeamLabel.GetComponent<TweenColor>().enabled = false;
		awayTeamLabel.GetComponent<TweenColor>().ResetToBeginning();
		awayTeamLabel.GetComponent<TweenColor>().duration = goalFlashDurationMyGoal[clockSpeedID];
		if (venue == 1)
		{
			awayTeamLabel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			awayTeamLabel.color = Color.yellow;
		}
		else
		{
			awayTeamLabel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			awayTeamLabel.color = Color.white;
		}
	}
	
	/// <summary>
	/// Shows the player's touch trail. All markers are first moved to -2000, then up to as many as
	/// there are markers are placed relative to the first touch's x and 400 units lower.
	/// touchPoints must hold at least one entry because touchPoints[0] is read before the loop.
	/// </summary>
	public void LoadTPs(List<Shooting.TouchPointData> touchPoints)
	{
		int i = 0;
		

		for (i = 0; i < userTouchPoints.Length; i++)
		{
			userTouchPoints[i].transform.position = new Vector3(-2000.0f, -2000.0f, 0.0f);
		}
		
		float rx = -(touchPoints[0].touchPoint.x);
		
		for (i = 0; i < Mathf.Min(userTouchPoints.Length, touchPoints.Count); i++)
		{
			userTouchPoints[i].transform.localPosition = new Vector3(rx + touchPoints[i].touchPoint.x, touchPoints[i].touchPoint.y - 400.0f, 0.0f);
			userTouchPoints[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			userTouchPoints[i].GetComponent<TouchPoint>().Fade();
		}
	}

	/// <summary>
	/// CrowdCheerGoal and TeamGoal raise the same event.
	/// </summary>
	void CrowdCheerGoal()
	{
        if (OnGoalIScored != null) 
	    {
	        OnGoalIScored();
    	}
	}
	
	void TeamGoal()
	{
        if (OnGoalIScored != null) 
	    {
	        OnGoalIScored();
    	}
	}
	
	/// <summary>
	/// Takes the first entry due at the current minute, by list order, and removes both halves.
	/// Several entries for one minute run one after another, since the clock only advances when
	/// nothing is due. Team and opposition goals are scored here immediately; sound, crowd event
	/// and celebration timer start only when the speed allows a celebration. With nothing due, one
	/// minute passes and clocktick is returned.
	/// </summary>
	public gameEvents SearchForNextEvent()
	{
		bool foundEvent = false;
		for (int i = 0; i < listEventTimes.Count; i++)
		{
			if (match_time == listEventTimes[i])
			{
				gameEvent = listGameEvents[i];
				
				listEventTimes.RemoveAt(i);
				listGameEvents.RemoveAt(i);

				foundEvent = true;
				break;
			}
		}
		
		if (gameEvent == gameEvents.teamscore)
		{
			Scored = 1;
			
			// Home and neutral crowds cheer team goals; away, the ripple event is raised instead.
			if (otherGoalTimer[clockSpeedID] > 0)
			{
				if (venue == 0 || venue == 2)
				{
						TeamGoal();
				}
				else
				{
					if (OnRipple != null)
    				{
        				OnRipple();
    				}
				}
				teamGoalTimer = 0.0f;
				PlayGoal1SecondSound(mySoundStrength);
			}
			
						
			if (venue == 1)
			{
				awayTeamLabel.GetComponent<TweenColor>().from = Color.red;
				awayTeamLabel.GetComponent<TweenColor>().to = Color.yellow;
				awayTeamLabel.GetComponent<TweenColor>().enabled = true;
				awayTeamLabel.GetComponent<TweenColor>().duration = goalFlashDuration[clockSpeedID];
				awayTeamLabel.GetComponent<TweenColor>().PlayForward();
			}
			else
			{
				homeTeamLabel.GetComponent<TweenColor>().from = Color.red;
				homeTeamLabel.GetComponent<TweenColor>().to = Color.yellow;
				homeTeamLabel.GetComponent<TweenColor>().enabled = true;
				homeTeamLabel.GetComponent<TweenColor>().duration = goalFlashDuration[clockSpeedID];
				homeTeamLabel.GetComponent<TweenColor>().PlayForward();
			}
		}
		else if (gameEvent == gameEvents.oppositionscore)
		{
			Conceded = 1;
			
			if (otherGoalTimer[clockSpeedID] > 0)
			{
				// The cheer event fires for an opposition goal only away from home, where the
				// crowd backs the opponent.
				if (venue == 1)
				{
					TeamGoal();
				}
				PlayGoal1SecondSound(oppSoundStrength);
				oppositionGoalTimer = 0.0f;
			}
			
			if (venue == 1)
			{
				homeTeamLabel.GetComponent<TweenColor>().from = Color.red;
				homeTeamLabel.GetComponent<TweenColor>().to = Color.white;
				homeTeamLabel.GetComponent<TweenColor>().enabled = true;
				homeTeamLabel.GetComponent<TweenColor>().duration = goalFlashDuration[clockSpeedID];
				homeTeamLabel.GetComponent<TweenColor>().PlayForward();
			}
			else
			{
				awayTeamLabel.GetComponent<TweenColor>().from = Color.red;
				awayTeamLabel.GetComponent<TweenColor>().to = Color.white;
				awayTeamLabel.GetComponent<TweenColor>().enabled = true;
				awayTeamLabel.GetComponent<TweenColor>().duration = goalFlashDuration[clockSpeedID];
				awayTeamLabel.GetComponent<TweenColor>().PlayForward();
			}
		}

		if (!foundEvent)
		{
			MatchTime = 1;
			gameEvent = gameEvents.clocktick;
		}

		return gameEvent;
	}
	
	private void ResetGoalCard()
	{
		goalCardButton.SetActive(true);
	}
	
	/// <summary>
	/// Player-requested chance: accepted after the pre-match card, while on the pitch and not past
	/// periodEnd. It is scheduled at the current minute, so the next search picks it up before the
	/// clock moves.
	/// </summary>
	public void GoalCardTouched()
	{
		if (preMatchVisibility)
		{
			return;
		}
		
		if (!onPitch)
		{
			return;
		}
		
		int mt = MatchTime;
		if (mt > periodEnd)
		{
			return;
		}

		goalCardButton.SetActive(false);
	
		goalCardButton.GetComponent<UIButton>().enabled = false;
		goalCardButton.GetComponent<UIButton>().enabled = true;
		
		listEventTimes.Add(mt);
		listGameEvents.Add(gameEvents.generatechance);
	}
	
    /// <summary>
    /// Per-frame driver with three phases: waiting for the tap that dismisses the pre-match card,
    /// running the state machine, and the full-time countdown. Nothing runs while the game is
    /// paused or the screen fader is in a transition.
    /// </summary>
    void Update() 
	{
        // PauseMatch sets timeScale to 0, so everything below is skipped while paused.
        if (Time.timeScale < 0.3f)
        {
            return;
        }

		if (screenFader.GetComponent<Fader>().amITransitioning)
		{
			return;
		}
		
		DateTime now = DateTime.Now;
		TimeSpan interval = now - lastTick;
		lastTick = now;

		// Any touch or left click dismisses the card, hides the trophy and swaps the pre-match
		// chant for ambience.
		if (preMatchVisibility)
		{
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
			{
				preMatchVisibility = false;
				trophy.SetActive(false);
				NGUITools.SetActive(this.prematchInfo.gameObject, false);
	            if (OnStandIdle != null)
	            {
	                OnStandIdle();
	            }
				PlayAmbienceSound();
			}
		}
		else if (!MatchEnd() && !this.preMatchVisibility)
		{
			if (!gameQuit)
			{
				// search asks for new work; every other state is handed to its handler.
				if (gameEvent == gameEvents.search)
				{
				   	GetNextEvent(interval);
				}
				else
				{
					ActionGameEvent(interval);
				}
			}
		}
        else if (MatchEnd())
        {
			// Once full time is reached, the end panel shows straight away. Results are processed
			// only after exitDelay has passed, or once onClickReturnToMM sets exittimer
			// past it.
			exittimer += Time.deltaTime;

 			pauseBtn.SetActive(false);
 			proPanel.SetActive(true);
			fb.SetActive(false);
			twitter.SetActive(false);
			// For the first second only the panels change; after it the music object is told on
			// every frame until the scene changes.
			if (exittimer < 1)
			{
				return;
			}
			
			GetMusicObj.MatchPlayed();
			
			// exitDelay is 30 s at every speed, or 999 s after a won final.
			if (exittimer < exitDelay)
			{
				return;
			}
						
			ft.text = Localization.Get("PleaseWait") + "...";
			// resultProcessed keeps this to one engine report even if this frame is reached again
			// before the scene changes.
			ProcessResult();
			// The Results scene loads only when the engine's guiTeam1 list has entries; otherwise
			// the main menu.
			if (SSEngine.guiTeam1.Count > 0)
			{
				SceneManager.LoadScene("Results");
			}
			else
			{
				SceneManager.LoadScene("MainMenu");
			}
		}
	}
}
