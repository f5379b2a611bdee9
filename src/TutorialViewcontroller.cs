/*
 * Runs the shooting tutorial as a state machine on userTrial. Start finds the ball, camera and
 * SSEngine and enters begin; Update waits out the intro, reads shot input while the ball is not
 * shot, and loads the offers scene after the end state. Each TrialSetup method resets the scene
 * for one exercise: ball spot, finger hint, strip, crosses and help text. Shots arrive through the
 * static Shooting.OnPlayerShot event, which HandleOnPlayerShoot grades by height or curve, showing
 * a green or red cross and counting tries in attempts. BallAtRest then uses attempts to repeat the
 * exercise or move on through kickhigh1, kickhigh2, kicklow1, kicklow2 and the end.
 */
using UnityEngine;
using System.Collections;

public class TutorialViewcontroller : MonoBehaviour
{
	#region Members

	/// <summary>
	/// Shots taken in the current exercise; HandleOnPlayerShoot adds one per shot, a passing
	/// straight shot zeroes it, and BallAtRest zeroes it when more than two force the next
	/// exercise.
	/// </summary>
	int attempts;
	UnityEngine.GameObject ball;
	GameObject cam;
	public UITexture downArrow;
	/// <summary>
	/// Found by name in Start or created from Resources when absent; its mySkills.fShotPower sets
	/// the power of every passing straight shot.
	/// </summary>
	UnityEngine.GameObject ssEngine;
	public UITexture finger;
	public UITexture fingerDemo;
	Shooting flick;
	public UITexture greencross;
	public UITexture leftArrow;

	public UITexture rightArrow;
	public UITexture redcross;
	public UITexture strip;
	public GameObject screenFader;

	public AudioClip clap;
	public AudioClip error;

	public GameObject textboxHelp;
	public UILabel ruleText;
	public UILabel helpText;



	public UILabel description;
	public UILabel title;

	bool curvecomplete = false;

	/// <summary>
	/// Default kick used only by onFingerDemoFinished; the shot handler's parameter of the same
	/// name hides this field.
	/// </summary>
	private KickData kickData = new KickData();

	private Trial userTrial;
	/// <summary>
	/// Seconds spent in begin or end; TrialStart and TrialEnd zero it and Update adds
	/// Time.deltaTime.
	/// </summary>
	float trialTimer;

	#endregion Members 

	#region Methods

	// Public Methods

	public void BallAtRest ()
	{

		// Picks the next setup from attempts: above two, it is zeroed and the next exercise
		// starts; one or two repeats the current one; zero, as a passing straight shot leaves it,
		// moves on. For example, one kickhigh2 miss leaves 1 and repeats kickhigh2, while a third
		// miss gives 3 and goes to kicklow1.
		if (userTrial == Trial.kickhigh1) {
			if (attempts > 2) {
				attempts = 0;
				this.TrialSetupKickHigh2 ();
			} else if (attempts > 0) {
				this.TrialSetupKickHigh1 ();
			} else {
				this.TrialSetupKickHigh2 ();
			}
		} else if (userTrial == Trial.kickhigh2) {
			if (attempts > 2) {
				attempts = 0;
				this.TrialSetupKickLow1 ();
			} else if (attempts > 0) {
				this.TrialSetupKickHigh2 ();
			} else {
				this.TrialSetupKickLow1 ();
			}			
		} else if (userTrial == Trial.kicklow1) {
			if (attempts > 2) {
				attempts = 0;
				this.TrialSetupKickLow2 ();
			} else if (attempts > 0) {
				this.TrialSetupKickLow1 ();
			} else {
				this.TrialSetupKickLow2 ();
			}			
		} else if (userTrial == Trial.kicklow2) {
			if (attempts > 2) {
				attempts = 0;
				this.TrialEnd ();
			} else if (attempts > 0) {
				this.TrialSetupKickLow2 ();
			} else {
				TrialEnd ();
			}			
		} else if (userTrial == Trial.curve) {
			if (attempts > 2) {
				attempts = 0;
				this.TrialEnd ();
			} else if (attempts > 0) {
				this.TrialSetupKickCurve ();
			} else {
				TrialEnd ();
			}			
		}
		
		


	}

	/// <summary>
	/// Restarts FireFingerPointer, which hides the finger for a second and replays its tween from
	/// the start.
	/// </summary>
	public void onUpArrowFinished ()
	{
		StartCoroutine ("FireFingerPointer");
	}
	public void TapHelpBoxOff ()
	{
	}
	// Private Methods

	
	void ClearArrows ()
	{
		// Each arrow is parked far off-screen and its TweenPosition disabled, so the tween does
		// not move it back into view.
		rightArrow.transform.position = new Vector3 (-2000, -2000, -2000);
		rightArrow.GetComponent<TweenPosition> ().enabled = false;
		
		leftArrow.transform.position = new Vector3 (-2000, -2000, -2000);
		leftArrow.GetComponent<TweenPosition> ().enabled = false;
		
		downArrow.transform.position = new Vector3 (-2000, -2000, -2000);
		downArrow.GetComponent<TweenPosition> ().enabled = false;
	}

	IEnumerator FireFingerPointer ()
	{
		// The tween's from, to and duration come from the TrialSetup method that started this
		// coroutine.
		finger.transform.position = new Vector3 (-2000, -2000, -2000);
		yield return new WaitForSeconds (1.0f);
		finger.GetComponent<TweenPosition> ().ResetToBeginning ();		
		finger.GetComponent<TweenPosition> ().PlayForward ();
	}

	IEnumerator FingerCurve ()
	{

		float timer = 0.0f;
		// curvecomplete is checked only between sweeps, so a running sweep and its one-second
		// pause finish before the finger is hidden.
		while (!curvecomplete) {
			float angle = 3.0f;
			
			// Steps angle from 3.0 down by 0.1 per frame, about 20 frames, on a 250-unit circle
			// around (250, -300): angle 3.0 puts the finger near (2.5, -265), angle 1.0 near (385,
			// -90), a rising arc left to right.
			while (angle > 1.0f) {
				angle -= 0.1f;
				float x = 250 * Mathf.Cos (angle);
				float y = 250 * Mathf.Sin (angle);
				finger.transform.localPosition = new Vector3 (250 + x, -300 + y, 0);
				timer += Time.deltaTime;
				
				yield return null;
			}
			yield return new WaitForSeconds (1.0f);
			finger.GetComponent<UITexture> ().enabled = true;
		}
		
		finger.GetComponent<UITexture> ().enabled = false;
	}


	IEnumerator FireFingerDemo ()
	{
		// Waits 1.5 s, then enables and replays the demo tween; onFingerDemoFinished parks the
		// finger and kicks the ball.
		yield return new WaitForSeconds (1.5f);
		fingerDemo.GetComponent<TweenPosition> ().enabled = true;
		
		fingerDemo.GetComponent<TweenPosition> ().ResetToBeginning ();
		fingerDemo.GetComponent<TweenPosition> ().PlayForward ();
	}


	public void onFingerDemoFinished ()
	{
		// Kicks with the default kickData field, not with any player shot.
		fingerDemo.transform.position = new Vector3 (-2000, -2000, -2000);
		fingerDemo.GetComponent<TweenPosition> ().enabled = false;
		ball.GetComponent<TutorialBall> ().Kick (kickData);
	}
	
	/// <summary>
	/// Pass feedback: clap sound, green cross with its alpha tween restarted, and the finger hint
	/// hidden; ResetRedCross does the same with the error clip but leaves the finger shown.
	/// </summary>
	void ResetGreenCross ()
	{
		GetComponent<AudioSource> ().PlayOneShot (clap);
		
		greencross.gameObject.SetActive (true);
		greencross.GetComponent<TweenAlpha> ().ResetToBeginning ();
		greencross.GetComponent<TweenAlpha> ().enabled = true;
		finger.GetComponent<UITexture> ().enabled = false;
	}
	
	
	void ResetRedCross ()
	{
		GetComponent<AudioSource> ().PlayOneShot (error);
		
		redcross.gameObject.SetActive (true);
		redcross.GetComponent<TweenAlpha> ().ResetToBeginning ();
		redcross.GetComponent<TweenAlpha> ().enabled = true;
	}
	
	void ClearFurniture ()
	{
		ClearArrows ();
		redcross.gameObject.SetActive (false);
		greencross.gameObject.SetActive (false);
		
		ball.GetComponent<TutorialBall> ().Stop ();
	}

	/// <summary>
	/// Grades shots only for the five exercise states; any other state ignores them. A
	/// straight-shot pass clears the curve, sets power from SSEngine, kicks the ball and zeroes
	/// attempts. Assignments change the parameter, not the hidden field.
	/// </summary>
	void HandleOnPlayerShoot (KickData kickData)
	{
		if (userTrial == Trial.kickhigh1) {
			attempts++;
			// kickhigh1 and kicklow1 pass below heightPC 0.27, so 0.2 passes and 0.27 fails.
			if (kickData.heightPC < 0.27f) {
				kickData.curve = Vector3.zero;
				kickData.power = ssEngine.GetComponent<SSEngine> ().mySkills.fShotPower;
				ball.GetComponent<TutorialBall> ().Kick (kickData);
				finger.GetComponent<UITexture> ().enabled = false;
				ResetGreenCross ();
				ClearArrows ();
				attempts = 0;
			} else {
				ResetRedCross ();
			}
			// Only misses can push attempts past two here; the third miss makes it 3 and
			// BallAtRest moves on at once.
			if (attempts > 2) {
				BallAtRest ();
			}
		} else if (userTrial == Trial.kickhigh2) {
			attempts++;
			// kickhigh2 and kicklow2 pass strictly between 0.35 and 0.65, so 0.5 passes while 0.3
			// and 0.65 fail.
			if (kickData.heightPC > 0.35f && kickData.heightPC < 0.65f) {
				kickData.curve = Vector3.zero;
				kickData.power = ssEngine.GetComponent<SSEngine> ().mySkills.fShotPower;
				ball.GetComponent<TutorialBall> ().Kick (kickData);
				finger.GetComponent<UITexture> ().enabled = false;
				ResetGreenCross ();
				ClearArrows ();
				attempts = 0;
			} else {
				ResetRedCross ();
			}
			if (attempts > 2) {
				BallAtRest ();
			}
		} else if (userTrial == Trial.kicklow1) {
			attempts++;
			if (kickData.heightPC < 0.27f) {
				kickData.curve = Vector3.zero;
				kickData.power = ssEngine.GetComponent<SSEngine> ().mySkills.fShotPower;
				ball.GetComponent<TutorialBall> ().Kick (kickData);
				finger.GetComponent<UITexture> ().enabled = false;
				ResetGreenCross ();
				attempts = 0;
			} else {
				ResetRedCross ();
			}
			if (attempts > 2) {
				BallAtRest ();
			}
		} else if (userTrial == Trial.kicklow2) {
			attempts++;
			if (kickData.heightPC > 0.35f && kickData.heightPC < 0.65) {
				kickData.curve = Vector3.zero;
				kickData.power = ssEngine.GetComponent<SSEngine> ().mySkills.fShotPower;
				ball.GetComponent<TutorialBall> ().Kick (kickData);
				finger.GetComponent<UITexture> ().enabled = false;
				ResetGreenCross ();				
				attempts = 0;
			} else {
				ResetRedCross ();
			}
			if (attempts > 2) {
				BallAtRest ();
			}
		} else if (userTrial == Trial.curve) {
			attempts++;
			// A curve passes above magnitude 0.5; the ball then gets a fixed sideways curve of 4
			// with the received power, and attempts is left as counted rather than zeroed.
			if (kickData.curve.magnitude > 0.5f) {
				kickData.curve = new Vector3 (4.0f, 0, 0);
				ball.GetComponent<TutorialBall> ().Kick (kickData);
				ResetGreenCross ();
				curvecomplete = true;
			} else {
				ResetRedCross ();
			}
			if (attempts > 2) {
				BallAtRest ();
			}
			
			
			
		}
		
		
	}

	
	void Start ()
	{
		// The scene must hold objects named soccer_ball and Main Camera, the latter with a
		// PlayerCamera.
		ball = GameObject.Find ("soccer_ball");
		cam = GameObject.Find ("Main Camera");
		cam.GetComponent<PlayerCamera> ().SetCamera_FacingCenter ();
		ssEngine = GameObject.Find ("SSEngine");
		if (!ssEngine) {
			ssEngine = GameObject.Instantiate (Resources.Load ("Data/SSEngine")) as GameObject;
			// Renaming drops Unity's clone suffix so later lookups of SSEngine by name find this
			// instance.
			ssEngine.name = "SSEngine";
		}
		
		flick = new Shooting ();
		
		TrialStart ();
	}
	
	void TrialStart()
	{
		// Update hides the fader and sets up kickhigh1 after four seconds in begin.
		this.trialTimer = 0;
		this.screenFader.SetActive (true);

		this.userTrial = Trial.begin;
		this.title.text = Localization.Get("YourTrial");
	}

	void TrialEnd()
	{
		// Update switches to loadoffers 2.5 s after this.
		this.trialTimer = 0;
		this.screenFader.SetActive (true);

		this.userTrial = Trial.end;
		this.title.text = Localization.Get("TrialEnd");
	}

	void OnEnable ()
	{
		// OnDisable removes the same handler, so a disabled controller stops receiving shots.
		Shooting.OnPlayerShot += HandleOnPlayerShoot;
	}

	void OnDisable ()
	{
		Shooting.OnPlayerShot -= HandleOnPlayerShoot;
	}


	/// <summary>
	/// First exercise: ball at z 38, finger swipe from y -350 to -150 over 0.4 s, strip at y -250,
	/// help box at (400, -100).
	/// </summary>
	void TrialSetupKickHigh1 ()
	{

		this.userTrial = Trial.kickhigh1;

		ball.transform.position = new Vector3 (0, 0.3f, 38);
		description.text = Localization.Get("HighShots");

		finger.GetComponent<UITexture> ().enabled = true;
		finger.transform.position = new Vector3 (0, -350, 0);
		finger.GetComponent<TweenPosition> ().from = new Vector3 (0, -350, 0);
		finger.GetComponent<TweenPosition> ().to = new Vector3 (0, -150, 0);
		finger.GetComponent<TweenPosition> ().duration = 0.4f;
		this.StartCoroutine ("FireFingerPointer");
		
		ClearArrows ();
		
		strip.enabled = true;
		strip.transform.localPosition = new Vector3 (0, -250, 0);
		strip.GetComponent<TweenColor> ().ResetToBeginning ();
		strip.GetComponent<TweenColor> ().PlayForward ();
		
		redcross.gameObject.SetActive (false);
		greencross.gameObject.SetActive (false);
		ball.GetComponent<TutorialBall> ().Stop ();
	
		textboxHelp.transform.localPosition = new Vector3(400, -100, 0);
		ruleText.text = "#1 " + Localization.Get("TrialRule1");
		helpText.text = Localization.Get("TrialHelp1");


	}

	/// <summary>
	/// Like TrialSetupKickHigh1 but ball at z 46, a swipe from (100, -50) to (100, 200) over 0.5 s
	/// and the strip centred.
	/// </summary>
	void TrialSetupKickHigh2 ()
	{
		
		this.userTrial = Trial.kickhigh2;
		
		ball.transform.position = new Vector3 (0, 0.3f, 46);		
		description.text = Localization.Get("LowShots");
		

		
		finger.GetComponent<UITexture> ().enabled = true;
		finger.transform.position = new Vector3 (100, -50, 0);
		finger.GetComponent<TweenPosition> ().from = new Vector3 (100, -50, 0);
		finger.GetComponent<TweenPosition> ().to = new Vector3 (100, 200, 0);
		finger.GetComponent<TweenPosition> ().duration = 0.5f;
		this.StartCoroutine ("FireFingerPointer");
		
		ClearArrows ();
		
		strip.enabled = true;
		strip.transform.localPosition = new Vector3 (0, 0, 0);
		strip.GetComponent<TweenColor> ().ResetToBeginning ();
		strip.GetComponent<TweenColor> ().PlayForward ();
		
		redcross.gameObject.SetActive (false);
		greencross.gameObject.SetActive (false);
		ball.GetComponent<TutorialBall> ().Stop ();
		
		textboxHelp.transform.localPosition = new Vector3(400, 0, 0);
		ruleText.text = "#1 " + Localization.Get("TrialRule1");
		helpText.text = Localization.Get("TrialHelp2");
		
	}

	
	/// <summary>
	/// Reuses the kickhigh1 swipe and strip with the ball at z 46 and rule #2 text.
	/// </summary>
	void TrialSetupKickLow1 ()
	{
		
		this.userTrial = Trial.kicklow1;

		ball.transform.position = new Vector3 (0, 0.3f, 46);
		description.text = Localization.Get("HighShots");
		

		
		finger.GetComponent<UITexture> ().enabled = true;
		finger.transform.position = new Vector3 (0, -350, 0);
		finger.GetComponent<TweenPosition> ().from = new Vector3 (0, -350, 0);
		finger.GetComponent<TweenPosition> ().to = new Vector3 (0, -150, 0);
		finger.GetComponent<TweenPosition> ().duration = 0.4f;
		this.StartCoroutine ("FireFingerPointer");
		
		ClearArrows ();
		
		strip.enabled = true;
		strip.transform.localPosition = new Vector3 (0, -250, 0);
		strip.GetComponent<TweenColor> ().ResetToBeginning ();
		strip.GetComponent<TweenColor> ().PlayForward ();
		
		ClearArrows ();
		
		redcross.gameObject.SetActive (false);
		greencross.gameObject.SetActive (false);
		ball.GetComponent<TutorialBall> ().Stop ();
		
		textboxHelp.transform.localPosition = new Vector3(-300, 0, 0);
		ruleText.text = "#2 " + Localization.Get("TrialRule2");
		helpText.text = Localization.Get("TrialHelp1");
		
		
	}
	
	
	/// <summary>
	/// Reuses the kickhigh2 swipe and centred strip with the ball at z 38 and rule #2 text.
	/// </summary>
	void TrialSetupKickLow2 ()
	{
		
		this.userTrial = Trial.kicklow2;
		
		ball.transform.position = new Vector3 (0, 0.3f, 38);
		description.text = Localization.Get("LowShots");
		
		finger.GetComponent<UITexture> ().enabled = true;
		finger.transform.position = new Vector3 (100, -50, 0);
		finger.GetComponent<TweenPosition> ().from = new Vector3 (100, -50, 0);
		finger.GetComponent<TweenPosition> ().to = new Vector3 (100, 200, 0);
		finger.GetComponent<TweenPosition> ().duration = 0.5f;
		this.StartCoroutine ("FireFingerPointer");
		
		ClearArrows ();
		
		strip.enabled = true;
		strip.transform.localPosition = new Vector3 (0, 0, 0);
		strip.GetComponent<TweenColor> ().ResetToBeginning ();
		strip.GetComponent<TweenColor> ().PlayForward ();
		
		redcross.gameObject.SetActive (false);
		greencross.gameObject.SetActive (false);
		ball.GetComponent<TutorialBall> ().Stop ();
		
		
		textboxHelp.transform.localPosition = new Vector3(-300, -100, 0);
		ruleText.text = "#2 " + Localization.Get("TrialRule2");
		helpText.text = Localization.Get("TrialHelp2");
		
		
	}
	
	
	/// <summary>
	/// Clears curvecomplete so FingerCurve loops, and destroys the finger's TweenPosition so only
	/// the coroutine moves it; FireFingerPointer and the other setups read that component.
	/// </summary>
	void TrialSetupKickCurve ()
	{
		
		this.userTrial = Trial.curve;

		curvecomplete = false;
		ball.transform.position = new Vector3 (0, 0.3f, 38);		
		description.text = "Curving";

		strip.enabled = false;
		
		finger.GetComponent<UITexture> ().enabled = true;
		
		Destroy (finger.GetComponent<TweenPosition> ());
		
		redcross.gameObject.SetActive (false);
		greencross.gameObject.SetActive (false);
		ball.GetComponent<TutorialBall> ().Stop ();
		
		ClearArrows ();
		
		this.StartCoroutine ("FingerCurve");

		textboxHelp.transform.localPosition = new Vector3(-400, -100, 0);
		ruleText.text = "#3 Curving the ball";
		helpText.text = "Draw a curve line to shoot";
		
		
	}



	void Update ()
	{
		// begin and end count time, loadoffers changes scene, and every exercise state reads shot
		// input.
		switch (userTrial) {

		case Trial.begin:			
			this.trialTimer += Time.deltaTime;

			// After four seconds the fader goes, kickhigh1 is set up and the title cleared.
			if (this.trialTimer > 4) {
				this.screenFader.SetActive (false);
				this.TrialSetupKickHigh1();
				this.title.text = string.Empty;
	
			}

			break;

		case Trial.end:
			this.trialTimer += Time.deltaTime;			
			if (this.trialTimer > 2.5f) {
				this.userTrial = Trial.loadoffers;
			}
			break;

		case Trial.loadoffers:
			// Requested on every frame this state lasts, until the scene is replaced.
			UnityEngine.SceneManagement.SceneManager.LoadScene("TransferOffersSummary");
			break;

		default:
			// isShot gates input so no new shot is read while the ball is shot.
			if (!ball.GetComponent<TutorialBall> ().isShot) {
				flick.ShotInput ();
			}
			break;
		}


	}
	#endregion Methods 





	#region Enums

	/// <summary>
	/// Members with no case in Update fall to its default branch and read shot input.
	/// </summary>
	enum Trial
	{
		begin,
		demokickhigh1,
		demokickhigh2,
		demokickhigh3,
		demokicklow1,
		demokicklow2,
		demokicklow3,
		kicklow1,
		kicklow2,
		kicklow3,
		kickhigh1,
		kickhigh2,
		kickhigh3,
		kickhigh,
		kickmed,
		kicklow,
		kickhighpower,
		kickmedpower,
		kicklowpower,
		curve,
		end,
		loadoffers
	}

	#endregion Enums
}
