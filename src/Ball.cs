/*
 * Drives a soccer ball through one "chance" at a time with a static state machine (ballState,
 * prevBallState) that other classes can read. A scripted pass method or PenaltyAwarded starts a
 * chance, Kick turns a player's kick into SHOT, and Update advances per-state timers until
 * SHOT_ENDED. There EndOfChance parks the ball and PlayMatch.ChanceCompleted is called. Ball
 * motion is handed to SoccerBallGhost components: the ball's own, stepped in FixedUpdate, plus two
 * ghost copies made in Awake that preview the kick's path. Every state change records the previous
 * state first, except the NOT_VISIBLE return in Update.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
		/// <summary>
		/// States handled by the switch in Update; REST does nothing there, and SHOT_ENDED resets
		/// the ball and ends the chance.
		/// </summary>
		public enum BallStates {
			REST,
			PENALTY,
			CHANCE,
			SHOT,
			GOAL,
			DEAD_BALL,
			OUT_OF_PLAY,
			NOT_VISIBLE,
			SHOT_ENDED,
			TEST

		}
		public enum ballEvents {
				none,
				lowdrive,				
				shot,				
				riser,				
				penalty,
				goal,
				hitbar,
				hitpost,
				outofplay,
				sidepass,
				thruball,
				slider,
				cross
		}


		public static float kickPower;
		/// <summary>
		/// Grace period in seconds after a kick or StartNewChance: until kickTimer passes it,
		/// HitPitch ignores bounces and the SHOT branch of Update skips its dead-ball and in-play
		/// checks.
		/// </summary>
		public static float minKickTime = 0.05f;
		/// <summary>
		/// Seconds since the last kick, advanced only in the SHOT state; BallHitObject sets it
		/// straight to minKickTime.
		/// </summary>
		public static float kickTimer = 0;
		// this will record the end point of the ball trajectory
		// for the pitch shader to use..
		public static Vector2 endPoint = new Vector2();
		/// <summary>
		/// Per-state timers, each zeroed when its state is entered and again in StartNewChance.
		/// </summary>
		private float outOfPlayTimer = 0;
		private float notVisibleTimer = 0;
		private float goalTimer = 0;
		private float chanceTimer = 0;
		private GameObject stadium;
		private KickData kickData = new KickData();

		private int bounces = 0;
		public static float ballHeightDelta = 0;
		public static bool ballWasVisible = false; // the ball has to be visible before we determine the ball as off screen
		public static bool isPenalty = false;
		public static bool outOfPlay = false;

		
		/// <summary>
		/// Static, so every Ball instance and outside code share one state; change it through the
		/// methods here so prevBallState stays in step.
		/// </summary>
		public static BallStates ballState = BallStates.REST;
		public static BallStates prevBallState = BallStates.REST;

		private GameObject playmatch;
		private GameObject ghost;
		private GameObject ghost2;
		private GameObject shadow;
		private GameObject gk;
		private GameObject _playmatch;
		private GameObject trail;
		private AudioClip kickBall;
		private AudioClip swipe;
		private AudioClip whistle;
		public static System.DateTime lastKick = System.DateTime.Now;
		// thresholds
		private float deadBallThreshold = 3.5f;
		private float outOfPlayThreshold = 2.0f;
		private float goalTimerThreshold = 10.0f;
		private float notVisibleThreshold = 2.0f;
		/// <summary>
		/// Speed below which a ball that is also low to the ground counts as stopped.
		/// </summary>
		private float deadBallVelocity = 0.75f;
		private float deadBallTimer = 0;
		// used to record when ball is going to cross 
		// midfield line for ball 2
		public static float ball2GhostTimer = 0;		
		public static Vector3 lastBallPos = new Vector3();
		public RaycastHit hit;
		/// <summary>
		/// Seconds a new chance runs before the visibility, dead-ball and in-play checks start,
		/// giving a launched ball one second before it can be judged dead or out of play.
		/// </summary>
		private float minChanceThreshold = 1;
	
		public delegate void PlayerShoots();
		/// <summary>
		/// Raised from Kick after the ghosts are set up and before the state becomes SHOT.
		/// </summary>
		public static event PlayerShoots OnPlayerShoots;
		// Use this for initialization
		void Awake () {
			playmatch = GameObject.Find("_PlayMatch");
			// Two separate instances of one prefab: ghost simulates each kick's path, and ghost2
			// marks a point from it (in Kick) or a pass end point (in CalculateShotEndPoint).
			ghost = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/soccer_ball_ghost"));
			ghost.name = "soccer_ball_ghost";
			ghost2 = (GameObject)Instantiate(Resources.Load("Prefabs/PlayMatch/soccer_ball_ghost"));
			ghost2.name = "soccer_ball_ghost2";
			shadow = GameObject.Find("BallBlobShadow");
			if (!shadow) D.error("Ball, no shadow blob!");
			kickBall = Resources.Load("Sounds/kick") as AudioClip;
			if (!kickBall) D.error("Ball, no kick!");
			swipe = Resources.Load("Sounds/swipe") as AudioClip;
			if (!swipe) D.error("Ball, no swipe!");
			whistle = Resources.Load("Sounds/endofchance") as AudioClip;
			if (!whistle) D.error("Ball, no whistle!");
			trail = GameObject.Find("Trail");
			
			if (trail) {
				// Parented so the trail follows the ball.
				trail.transform.parent = transform;
			}
			CastShadowsOff();			
		}
		
		// Use this for initialization
		void Start () {
			_playmatch = GameObject.Find("_PlayMatch");
			if (!_playmatch) D.error("Ball, no playmatch!");
		}
		
		private GameObject Goalkeeper {
				get {
					// Unity's overloaded bool test means Find runs again if the cached object was
					// destroyed, not only when it was never set.
					if (!gk) {
							gk = GameObject.Find("GK");
					}
					return gk;
				}
				set {
					gk = value;
				}
		}

		/// <summary>
		/// Seconds the GOAL state lasts before the chance ends; 10 by default.
		/// </summary>
		public float GoalTimerThreshold {
				get { return goalTimerThreshold;}
				set { goalTimerThreshold = value;}
		}
		public Vector3 BallPosition {
			get {
				return transform.position;
			}
			set {
				transform.position = value;

			}
		}

		public void Rest() {
			RecordPreviousBallState();
			ballState = BallStates.REST;
		}

		private void RecordPreviousBallState() { 
			prevBallState = ballState;
		}
		public void Kick(KickData kick) {
				// Each guard drops the kick with no side effects: nothing happens while dead
				// before being seen, out of play, mid-shot, after a goal, while a player has the
				// ball or after it was kicked away, or while a shot is off screen.
				if (!ballWasVisible && ballState==BallStates.DEAD_BALL) {
					return;
				}
				if (!IsInPlay()) {
					return;
				}
				if (ballState==BallStates.OUT_OF_PLAY) {
					return;
				}
				if (ballState==BallStates.SHOT) {
					return;
				}
				if (ballState==BallStates.GOAL) {
					return;
				}
				if (GoalDetection.goalScored) {
					return;
				}
				if (Player.inPossession) {
						return;
				}
				if (Player.kickedAway) {
						return;
				}
				if (ballState==BallStates.NOT_VISIBLE && prevBallState==BallStates.SHOT) {
					return;
				}
				
				this.kickData = kick;
				// The ghost must simulate first because its Information is read just below to
				// place ghost2; the ball's own SoccerBallGhost gets the same direction, power,
				// curve and spin.
				ghost.GetComponent<SoccerBallGhost>().SimulateKick(this.kickData.direction, this.kickData.power, transform.position, GetComponent<Rigidbody>(), GetComponent<SphereCollider>().radius, transform.localScale.x, kickData.curve.x, kickData.rotation.y);									  
				GetComponent<SoccerBallGhost>().Kicked(this.kickData.direction, this.kickData.power, transform.position, GetComponent<Rigidbody>(), GetComponent<SphereCollider>().radius, transform.localScale.x, kickData.curve.x, this.kickData.rotation.y);
				SoccerBallGhost.GhostInfo ghostInfo = ghost.GetComponent<SoccerBallGhost>().Information;
				ghost2.GetComponent<SoccerBallGhost>().SetPosition = ghostInfo.GetGhost2;
				if (OnPlayerShoots!=null) {
						OnPlayerShoots();
				}
				RecordPreviousBallState();
				// Entering SHOT with kickTimer at zero restarts the grace period that Update and
				// HitPitch wait on.
				ballState = BallStates.SHOT;
				kickTimer  = 0;
				GetComponent<AudioSource>().PlayOneShot(kickBall, 0.1f);	
				FlickHelper.CalculateRangeValue(0f, 30f, 0f, 1f, GetComponent<SoccerBallGhost>().Velocity.magnitude);
				ball2GhostTimer = 0;
				playmatch.GetComponent<PlayMatch>().ShotTaken();						
		}
		
		/// <summary>
		/// Redirects the ball through its SoccerBallGhost without touching state, timers or ghosts;
		/// the optional kick sound maps speed in the 0–30 range onto 0–0.5 volume.
		/// </summary>
		public void Deflected(KickData deflect, bool playSound) {
			GetComponent<SoccerBallGhost>().Kicked(deflect.direction, deflect.power, transform.position, GetComponent<Rigidbody>(), GetComponent<SphereCollider>().radius, transform.localScale.x, deflect.curve.x, deflect.rotation.y);
			if (playSound) {
				GetComponent<AudioSource>().PlayOneShot(kickBall, FlickHelper.CalculateRangeValue(0f, 30f, 0f, 0.5f, GetComponent<SoccerBallGhost>().Velocity.magnitude));				
			}			
		}
		/// <summary>
		/// Walks from the ball's ground position (x, z) in steps of dir until z reaches 56, at most
		/// 1001 steps. Example: from (20, 38.5) with dir (−1, 0.5) it takes 35 steps and ends at
		/// (−15, 56). When dir.y is zero or negative, z never rises and only the step cap stops it.
		/// ghost2 is moved to the result at height 0.3.
		/// </summary>
		Vector2 CalculateShotEndPoint(Vector2 dir) {
				Vector2 p = new Vector2(dir.x, dir.y);
				Vector2 p2 = new Vector2(transform.position.x, transform.position.z);
				float counter = 0;
				do {
						counter++;
						p2+=p;
						if (counter>1000) break;
				} while (p2.y<56);
			
				ghost2.GetComponent<SoccerBallGhost>().SetPosition = new Vector3(p2.x, 0.3f, p2.y);
				return p2;
		}
		public void  HitPitch () {
				// Time scale is restored on every call, before any of the early returns.
				Time.timeScale = 1;
				// Bounces within the grace period after a kick are ignored entirely, curve
				// included.
				if (kickTimer < minKickTime) {
						return;
				}
				// Once past the grace period, any touch of the pitch removes curve, even when the
				// bounce itself is not counted below.
				GetComponent<SoccerBallGhost>().ClearCurve();
				if (outOfPlay) {
					return;
				}
				if (GoalDetection.goalScored) {
					return;
				}
				if (ballState==BallStates.GOAL) {
					return;
				}
				bounces++;
		}

		/// <summary>
		/// Pushes with Unity's default ForceMode.Force and briefly sets the AudioSource volume to
		/// 0.5 for the sound, restoring it afterwards.
		/// </summary>
		void Pass(Vector3 passDir, float power) {
				shadow.GetComponent<BallShadow>().BlobShadowsOn();
				GetComponent<Rigidbody>().AddForce(passDir*power);				
				var volume = GetComponent<AudioSource>().volume;
				GetComponent<AudioSource>().volume = 0.5f;
				GetComponent<AudioSource>().PlayOneShot(kickBall, 0.5f);
				endPoint = CalculateShotEndPoint(new Vector2(passDir.x, passDir.z));
				GetComponent<AudioSource>().volume = volume;				
		}
		/// <summary>
		/// Impulse version used by every scripted pass below; it also shows the blob shadow and
		/// stores endPoint for the pitch shader.
		/// </summary>
		void PassNew(Vector3 passDir, float power) {
				shadow.GetComponent<BallShadow>().BlobShadowsOn();
			GetComponent<Rigidbody>().AddForce(passDir*power, ForceMode.Impulse);			
			
			GetComponent<AudioSource>().PlayOneShot(kickBall, 0.5f);
				endPoint = CalculateShotEndPoint(new Vector2(passDir.x, passDir.z));				
		}				
		/// <summary>
		/// Rolls the ball from x = 30 toward −x with a small random sideways drift and 10–20 force,
		/// without starting a chance or changing state.
		/// </summary>
		public void First() {
				BallPosition = new Vector3(30f, 0.3f, 0);
				Vector3 p = new Vector3(-1, 0, Random.Range(-0.1f, 0.1f));
				p.Normalize();
				float t = Random.Range(10f, 20f);
				GetComponent<Rigidbody>().AddForce(p*t);				
		}
		/// <summary>
		/// Scripted passes share one pattern: StartNewChance stops the ball and enters CHANCE, then
		/// the ball is placed. A flat direction is normalised and its y replaced by a random lift,
		/// so the impulse vector is slightly longer than one: flat (−0.9988, 0, 0.0499) with lift
		/// 0.2 has length about 1.02, times 8.75–9.75 power.
		/// </summary>
		public void SidePassR2L_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(20f, 0.3f, 38.5f);
				Vector3 p = new Vector3(-1, 0, Random.Range(-0.1f, 0.1f));
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.25f), p.z);
				float t = 8.75f + Random.Range(0, 1f);
				PassNew(p, t);
		}
		public void SidePassL2R_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(-20f, 0.3f, 38.5f);
				Vector3 p = new Vector3(1, 0, Random.Range(-0.1f, 0.1f));
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.25f), p.z);
				float t = 8.75f + Random.Range(0, 1f);
				PassNew(p, t);
		}
		public void ThruBall_LeftSide_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(-1f + Random.Range(-0.5f, 0.5f), 0.3f, 25f);
				Vector3 p = new Vector3(Random.Range(-0.2f, 0.2f), 0, 1);
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.2f), p.z);
				float t = 7.5f + Random.Range(0, 1f);
				PassNew(p, t);
		}
		public void ThruBall_RightSide_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(1f + Random.Range(-0.5f, 0.5f), 0.3f, 25f);
				Vector3 p = new Vector3(Random.Range(-0.2f, 0.2f), 0, 1);
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.2f), p.z);
				float t = 7.5f + Random.Range(0, 1f);
				PassNew(p, t);				
		}
		/// <summary>
		/// Aim comes from a random target with x in −3.5..3.5 and z in 38..42; the height
		/// difference is dropped before normalising, so only the horizontal aim counts, then 0–0.3
		/// lift is added.
		/// </summary>
		public void Cutback_R2L_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(15f, 0.3f, 50f + Random.Range(0f, 5f));
				Vector3 target = new Vector3(Random.Range(-3.5f, 3.5f), 0.3f, 38f + Random.Range(0f, 4f));
				Vector3 p = target-BallPosition;
				p = new Vector3(p.x, 0, p.z);
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.3f), p.z);
				float t = 8.0f+Random.Range(0, 1f);
				PassNew(p, t);				
		}
		public void Cutback_L2R_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(-15f, 0.3f, 50f + Random.Range(0f, 5f));
				Vector3 target = new Vector3(Random.Range(-3.5f, 3.5f), 0.3f, 38f + Random.Range(0f, 4f));
				Vector3 p = target-BallPosition;
				p = new Vector3(p.x, 0, p.z);
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.3f), p.z);
				float t = 8.0f+Random.Range(0, 1f);
				PassNew(p, t);
		}		
		
		/// <summary>
		/// Not flattened first, so the 0.3 drop to the target is part of the normalised length, and
		/// x and z come out marginally shorter once y is replaced.
		/// </summary>
		public void Diagonal_L2R_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(-7f + Random.Range(0f, 2f), 0.3f, 35f);
				Vector3 target = new Vector3(10f, 0, 40f + Random.Range(2f, 4f));
				Vector3 p = target-BallPosition;
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0.05f), p.z);
				float t = 6.0f+Random.Range(0, 1f);
				PassNew(p, t);
		}	
		public void Diagonal_R2L_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(7f - Random.Range(0f, 2f), 0.3f, 35f);
				Vector3 target = new Vector3(-10, 0, (37f + Random.Range(2f, 4f)));
				Vector3 p = target-BallPosition;
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0f, 0f), p.z);
				float t = 6.0f+Random.Range(0, 1f);
				PassNew(p, t);
		}	
		/// <summary>
		/// Crosses use the highest lift here, 0.4–0.5.
		/// </summary>
		public void Cross_L2R_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(-15f, 0.3f, 50f + Random.Range(0f, 5f));
				Vector3 target = new Vector3(Random.Range(0f, 3f), 0.3f, 39f + Random.Range(0f, 2f));
				Vector3 p = target-BallPosition;
				p = new Vector3(p.x, 0, p.z);
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0.4f, 0.5f), p.z);
				float t = 7.0f+Random.Range(0, 1f);
				PassNew(p, t);				
		}
		public void Cross_R2L_FacingCamera() {
				StartNewChance();
				BallPosition = new Vector3(15f, 0.3f, 50f + Random.Range(0f, 5f));
				Vector3 target = new Vector3(Random.Range(-3f, 0), 0, 39f + Random.Range(0f, 2f));
				Vector3 p = target-BallPosition;
				p = new Vector3(p.x, 0.3f, p.z);
				p.Normalize();
				p = new Vector3(p.x, Random.Range(0.4f, 0.5f), p.z);
				float t = 7.0f+Random.Range(0, 1f);
				PassNew(p, t);
		}			
		/// <summary>
		/// Order matters: StartNewChance clears isPenalty, so DeadBall takes its non-penalty
		/// branch; only then is the state set to PENALTY, with DEAD_BALL left as prevBallState.
		/// </summary>
		public void PenaltyAwarded() {
			StartNewChance();
			GetComponent<SoccerBallGhost>().TurnOnGravity();
			BallPosition = Stadium.GetComponentInChildren<Stadium>().PenaltySpot();
			DeadBall();
			RecordPreviousBallState();
			ballState = BallStates.PENALTY;
			isPenalty = true;
		}
	
		/// <summary>
		/// Zeroes linear velocity and resets rotation to identity, then stops the SoccerBallGhost
		/// too.
		/// </summary>
		public void StopBall() {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().rotation = new Quaternion(0,0,0,1);
			GetComponent<SoccerBallGhost>().DeadBall();			
		}
		public void CastShadowsOff() {
			if (GetComponent<Renderer>()) {
				GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			}
		}
		public void CastShadowsOn() {
			if (GetComponent<Renderer>()) {
				GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			}
		}

		private GameObject Stadium {
			get {
				if (!stadium) {
					stadium = GameObject.Find("Stadium");
				}
				return stadium;
			}
			set {
				stadium = GameObject.Find("Stadium");
			}
		}

		/// <summary>
		/// Once a goal is flagged the ball always counts as in play, so CheckIsInPlay raises no
		/// OUT_OF_PLAY; otherwise it is in play inside the pitch or the penalty area, as judged by
		/// the Stadium component.
		/// </summary>
		public bool IsInPlay() {
			if (GoalDetection.goalScored) {
				return true;
			}
			if (Stadium.GetComponentInChildren<Stadium>().IsInPlay(transform.position)||
				Stadium.GetComponentInChildren<Stadium>().IsInPenaltyArea(transform.position)) {
				return true;
			}
			return false;
		}
		private bool IsOutsidePenaltyArea() {
			return Stadium.GetComponent<Stadium>().IsOutsidePenaltyArea(transform.position);
		}


		private void FixedUpdate() {
			// The ghost is stepped every physics tick in every state; only the visual spin below
			// depends on state.
			GetComponent<SoccerBallGhost>().UpdateGhostBall(Time.fixedDeltaTime);
			switch (ballState) {
			case BallStates.CHANCE:
			case BallStates.SHOT:
			case BallStates.GOAL:
				// Visual spin only: degrees per tick come from the ball's forward x and z, scaled
				// by rigidbody speed.
				if (GetComponent<SoccerBallGhost>().Velocity.magnitude>1f && !Player.inPossession) {
					// rotating ball	
					transform.Rotate(GetComponent<Rigidbody>().transform.forward.x*GetComponent<Rigidbody>().velocity.magnitude,0, GetComponent<Rigidbody>().transform.forward.z*GetComponent<Rigidbody>().velocity.magnitude);					
					
				}
				break;
			}	
		}
		
		public void GoalScored() {
			RecordPreviousBallState();
			ballState = BallStates.GOAL;
			goalTimer = 0;
		}
		/// <summary>
		/// Resets every per-chance flag and timer; ballWasVisible goes false, so a ball that starts
		/// off screen cannot be sent to NOT_VISIBLE until it has been seen.
		/// </summary>
		public void StartNewChance() {
			GetComponent<Renderer>().enabled = true;
			StopBall();
			RecordPreviousBallState();
			ballState = BallStates.CHANCE;
			ballWasVisible = false;
			deadBallTimer = 0;						
			kickTimer = 0;
			chanceTimer = 0;
			outOfPlayTimer = 0;
			goalTimer = 0;
			notVisibleTimer = 0;
			// Also clears GoalDetection's global flag and Player.kickedAway, both of which block
			// Kick.
			GoalDetection.goalScored = false;
			bounces = 0;
			ball2GhostTimer = 0;
			isPenalty = false;
			outOfPlay = false;
			Player.kickedAway = false;
		}
		/// <summary>
		/// Returns the ball to (0, 0.3, 25) in REST with the ghost moved to match; since REST does
		/// nothing in Update, this runs once per chance.
		/// </summary>
		public void EndOfChance() {
			StopBall();
			BallPosition = new Vector3(0, 0.3f, 25);
			RecordPreviousBallState();
			ballState = BallStates.REST;
			ghost.GetComponent<SoccerBallGhost>().SetPosition = transform.position;			
			Time.timeScale = 1f;			
			GetComponent<SoccerBallGhost>().StopBall();
			GetComponent<SoccerBallGhost>().TurnOnGravity();
		}
		private void CheckBallVisible() {
				// isVisible is true while any camera renders the ball, which in the editor
				// includes the Scene view.
				if (GetComponent<Renderer>().isVisible) {
						ballWasVisible = true;
				}
				// prevBallState keeps the state the ball vanished in, so Update can return to it
				// when the ball reappears.
				if (!GetComponent<Renderer>().isVisible && ballWasVisible) {
					RecordPreviousBallState();
					ballState = BallStates.NOT_VISIBLE;
					notVisibleTimer = 0;
				}
		}
		/// <summary>
		/// Puts the ball back in CHANCE after contact and sets kickTimer to minKickTime so the next
		/// pitch hit counts at once; chanceTimer keeps running.
		/// </summary>
		public void BallHitObject() {
			RecordPreviousBallState();
			ballState = BallStates.CHANCE;
			kickTimer = Ball.minKickTime;
			GetComponent<SoccerBallGhost>().ClearCurve();
		}
		private void CheckIsInPlay() {
			if (!IsInPlay()) {
				outOfPlayTimer = 0;
				RecordPreviousBallState();
				ballState = BallStates.OUT_OF_PLAY;
				outOfPlay = true;
				// No whistle when GoalDetection treats the position as a goal.
				if (!GoalDetection.isGoal(transform.position)) {
					GetComponent<AudioSource>().PlayOneShot(whistle, 0.5f);
					
				}
			}
			else if (transform.position.y<-5f) {
				RecordPreviousBallState();
				ballState = BallStates.SHOT_ENDED;
			}
		}
		
		private void DeadBall() {
				RecordPreviousBallState();
				ballState = BallStates.DEAD_BALL;
				deadBallTimer = 0;
				// A penalty ball already off screen ends the chance at once; otherwise the penalty
				// flag is cleared.
				if (isPenalty && !GetComponent<Renderer>().isVisible) {
					ShotEnded();
				} else {
					isPenalty = false;
				}
		}
		
		public void DisplayBall2GhostTimer() {
		}
		public void ShotEnded() {
			RecordPreviousBallState();
			ballState = BallStates.SHOT_ENDED;			
		}

		void Update () {
				// A near-zero time scale freezes the state machine and all its timers.
				if (Time.timeScale<0.05f) return;
				switch (ballState) {
				case BallStates.REST:
					break;
				case BallStates.PENALTY:
					BallPosition = Stadium.GetComponentInChildren<Stadium>().PenaltySpot();
					CheckBallVisible();
					break;
				// After the first second, checks run in order: visibility, then dead ball (ghost
				// speed under 0.75 and height under 0.5), then in-play. Each can change state, and
				// the last one to do so in a frame wins, e.g. OUT_OF_PLAY overrides DEAD_BALL.
				case BallStates.CHANCE:
					chanceTimer += Time.deltaTime;
					if (chanceTimer>minChanceThreshold) {
						CheckBallVisible();
						if (chanceTimer>minChanceThreshold) {
							// has ball gone dead?
							if (GetComponent<SoccerBallGhost>().Velocity.magnitude < deadBallVelocity && !GetComponent<Rigidbody>().isKinematic) {
								if (transform.position.y<0.5f) {
									DeadBall();
								}
							}
						}
						CheckIsInPlay();
					}
					if (chanceTimer>30) {
						ShotEnded();
					}
					break;
				// Unlike CHANCE, this tests the Rigidbody's speed rather than the ghost's, against
				// a 0.4 height.
				case BallStates.SHOT:
					ball2GhostTimer+=Time.deltaTime;
					kickTimer += Time.deltaTime;
					if (kickTimer > minKickTime) {
						CheckBallVisible();
						if (kickTimer > minKickTime) {
							// has ball gone dead?
							if (GetComponent<Rigidbody>().velocity.magnitude<deadBallVelocity && !GetComponent<Rigidbody>().isKinematic) {
								if (transform.position.y<0.4f) {
									DeadBall();
								}
							}
						} 
						CheckIsInPlay();
					}
					if (kickTimer > 30) {
						ShotEnded();
					}
					break;
				case BallStates.DEAD_BALL:
					deadBallTimer += Time.deltaTime;
					if (deadBallTimer > deadBallThreshold) {
						ShotEnded();
					}
					break;
				case BallStates.NOT_VISIBLE:
					if (GetComponent<Renderer>().isVisible) {
						// Back to the state the ball went out of sight in, set without
						// RecordPreviousBallState.
						ballState = prevBallState;
					}
					// Counting continues even on the frame the ball reappears; the timer is zeroed
					// on each new entry.
					notVisibleTimer += Time.deltaTime;
					if (notVisibleTimer > notVisibleThreshold) {
						ShotEnded();
					}
					CheckIsInPlay();
					break;
				case BallStates.OUT_OF_PLAY:
					outOfPlayTimer += Time.deltaTime;
					if (outOfPlayTimer > outOfPlayThreshold) {
						ShotEnded();
					}
					break;
				case BallStates.GOAL:
					goalTimer += Time.deltaTime;
					if (goalTimer > goalTimerThreshold) {
						ShotEnded();
					}
					break;
				// EndOfChance switches to REST before PlayMatch is told, so this branch runs once.
				case BallStates.SHOT_ENDED:
					EndOfChance();
					playmatch.GetComponent<PlayMatch>().ChanceCompleted();
					break;
				}		
		}					
}
