// The main generic player script. All other player types are derived from this script.

using UnityEngine;

/// <summary>
/// PlayOneShot in Footstep needs an AudioSource on this object, so Unity adds one when the script
/// is attached.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Player : MonoBehaviour {
	
	// ==================
	// Public variables
	// ==================
	// A flag used to keep track of whether an AI player is in possession of the ball
	public static bool inPossession = false;
	
	// ====================
	// Protected variables
	// ====================
	protected CharacterController controller;			// reference to controller component
	/// <summary>
	/// Found by name in Awake, so it stays null if no object called "_PlayMatch" exists in the
	/// scene.
	/// </summary>
	protected GameObject playmatch;						// reference to generic football match controller that all controllers hang off of
	protected GameObject ball;							// reference to primary game ball
	protected GameObject stadium;						// reference to the base game stadium		
	protected AudioClip footstep;						// footstep sound during navigation

	// A flag used to keep track of whether player has kicked their ball away
	public static bool kickedAway = false;
	
	// Reference to dynamically generated game object playerWayPoint
	protected GameObject playerWayPoint = null;
	
	// Variable to handle special case where player reflexes at corner flag
	protected float reflexesTimer;

	
	/// <summary>
	/// The base class never reads this, so it is there for derived classes.
	/// </summary>
	protected float yPos = 0.25f;
	
	// Used to compute limit on vertical movements
	protected float minZ = 0f;
	protected float maxZ = 0f;
	

	
	/// <summary>
	/// Awake runs before OnEnable and Start, so the footstep clip is loaded before any derived
	/// class can play it.
	/// </summary>
	private void Awake()
	{
		playmatch = GameObject.Find("_PlayMatch");
		
		// The as-cast yields null when the resource is missing or is not an AudioClip, and the
		// next line then throws.
		footstep = Resources.Load("Sounds/footstep_edited") as AudioClip;
		footstep.name = "footstep";
	}
	
	/// <summary>
	/// The clip is played with PlayOneShot, so footsteps that come close together overlap instead
	/// of cutting each other off.
	/// </summary>
	public void Footstep()
	{
		this.GetComponent<AudioSource>().PlayOneShot(footstep);	
	}
		
	

	// load waypoint prefab into Resources folder, and reposition wp to allow javascript to further refine the sprinting vector
	public virtual void LoadWayPoint()
	{
	}
	
	// Generic ball accessor that can be used by any derived class
	protected GameObject GetBall
	{
		// The ball is looked up lazily and cached; while no "soccer_ball" exists each get repeats
		// the scene search and returns null.
		get
		{
			if(ball == null)
			{
				ball = GameObject.Find("soccer_ball");
			}
	
			return ball;
		}
		// Assigning null makes the next get search the scene again.
		set
		{
			ball = value;
		}
	}
	
	// Generic CharacterController accessor that can be used by any derived class
	protected CharacterController GetCharacterController
	{
		// The controller is cached on first use; it stays null if no CharacterController is on
		// this object.
		get
		{
			if(controller == null)
			{
				controller = GetComponent<CharacterController>();
			}
	
			return controller;
		}
		set
		{
			controller = value;
		}
	}
	
	// Generic Stadium accessor that can be used by any derived class
	protected GameObject Stadium
	{
		// The stadium is cached on first use; while "Stadium" is absent each get searches the
		// scene again.
		get
		{
			if(stadium == null)
			{
				stadium = GameObject.Find("Stadium");
			}
			
			return stadium;
		}
		set
		{
			stadium = value;
		}
	}
	
	/// <summary>
	/// These flags are static, so resetting them from any player clears them for every player.
	/// </summary>
	public virtual void ResetShotParameters()
	{
		kickedAway = false;
		inPossession = false;
	}
		
	public virtual void ChanceSidePassL2R()
	{
	}
	public virtual void ChanceSidePassR2L()
	{
	}
	public virtual void ChancePenaltyAwarded()
	{
	}
	public virtual void ThruBall_LeftSide()
	{
	}
	public virtual void ThruBall_RightSide()
	{
	}
	public virtual void Cutback_R2L()
	{
	}
	public virtual void Cutback_L2R()
	{
	}
	
	public virtual void Diagonal_L2R()
	{
	}
	public virtual void Diagonal_R2L()
	{
	}
	public virtual void Cross_L2R()
	{
	}
	public virtual void Cross_R2L()
	{

	}
	public virtual void DropDownLeft()
	{
	}
	public virtual void DropDownRight()
	{

	}
	public virtual void RunStateMachine()
	{
	}
	

	// =====================
	// PROTECTED FUNCTIONS
	// =====================
	// This function is called when the player is standing, and needs to twist/turn in place, and orient him in the direction of the target vector
	// This official version can be invoked from derived shot classes/states	
	// WARNING: targetDir MUST ALREADY BE NORMALIZED BEFORE CALLING TwistInPlace() -- THIS ASSUMPTION IS BEING MADE!!!
	protected void TwistInPlace (Vector3 targetDir, float twistSpeed)
	{
				
		// With y dropped the player only turns about the vertical axis; a straight up or down
		// target leaves a zero vector.
		targetDir = new Vector3(targetDir.x, 0, targetDir.z);					// truncate the y component of the vector
		// The turn is capped by frame time: twistSpeed 4 at 60 fps allows about 0.067 radians per
		// frame.
		float step = ((twistSpeed) * Time.deltaTime);							// compute maximum rotation allowed on this frame		
		// A max magnitude delta of 0 leaves the result with the length of transform.forward.
		Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0f);	// compute target rotation self.transform.forward is this player's current orientation vector
		transform.rotation = Quaternion.LookRotation(newDir);		 			// apply the rotation to the player		
	}
	
		
	// This function is ONLY used during moments of standing slo-mo and when player isn't engaged in a skill move
	// or when player is standing still waiting for a pass to come, etc., and needs to be oriented towards an opponent player or the ball	
	public void OrientPlayerToPosition (Vector3 target, float turnSpeed)
	{		
		// If the target is straight above or below, dir becomes zero after the y is dropped, and
		// LookRotation gets a zero vector.
		Vector3 dir = target - transform.position;										// compute vector describing direction opponent is from player		
		dir = new Vector3(dir.x, 0, dir.z);												// truncate the y component of the vector		
		float step = ((turnSpeed) * Time.deltaTime);										// compute maximum rotation allowed on this frame
		Vector3 newDir = Vector3.RotateTowards(transform.forward, dir, step, 0f);		// compute target rotation, self.transform.forward is this player's current orientation vector
		Debug.DrawRay(transform.position, newDir, Color.red);							// debug for drawing the orientation vector with a debug.drawray		
		transform.rotation = Quaternion.LookRotation(newDir);							// apply the rotation to the player		
	}
	
	
	// OnEnable processeses any delegates you may have registered to listen for
	private void OnEnable()
	{
		// Handlers are bound on enable and removed on disable, so a disabled or destroyed player
		// gets no events from these static sources.
		TouchWayPoint.OnNewTouchWayPoint += HandleOnNewTouchWayPoint;
		Ball.OnPlayerShoots += HandleOnPlayerShoots;
	}
	
	// OnDisable unregisters any delegates you may be listening for
	private void OnDisable()
	{
		TouchWayPoint.OnNewTouchWayPoint -= HandleOnNewTouchWayPoint;
		Ball.OnPlayerShoots -= HandleOnPlayerShoots;
	}
	

	// dummy HandleOnNewTouchWayPoint() used if you don't care to listen for this event...
	public virtual void HandleOnNewTouchWayPoint(Vector3 pos)
	{
	}
	
	// dummy HandleOnPlayerShoots() used if you don't care to listen for this event...
	public virtual void HandleOnPlayerShoots()
	{
	}
	
	
	// NOTE: this version with the speed qualitifer is used by ChaserDefender when it needs to sprint in pursuit of the play
	// of the ball coming its way in case the current defender is the chosen one whose responsibility it is to
	// take the ball
	public virtual void OrientPlayerToPosition (Vector3 target, float turnSpeed, float runSpeed)
	{
		
	}	
	
}
