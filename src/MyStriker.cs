/*
 * Striker player that spawns at a given spot, reads shot input each frame while the match allows
 * shooting, and tracks a shared state value. Start must run before Update, since Update calls into
 * the Shooting object that Start creates.
 */
using UnityEngine;

public class MyStriker : Player {
	
	// attached to the Striker game object
	
	public enum PlayerStates { none,
		idle,
		pause,
		run_to_ball,
		run_with_ball,
		shoot,
		goal,
		penalty,
		trick,
		control_ball,
		out_of_play
	};
	
	/// <summary>
	/// Static, so every MyStriker shares one state. It starts at none, the enum's zero value.
	/// </summary>
	public static PlayerStates stateOfPlayer = 0;
	
	protected OutfieldPlayerSkills skills;
	private Shooting flick;
	
	// Use this for initialization
	void Start () {
		skills = new OutfieldPlayerSkills();
		flick = new Shooting();
		this.name = "Striker";
	}
	
	public void Start1v1(Vector3 startPos) {
		ResetShotParameters();
		transform.position = startPos;
		stateOfPlayer = PlayerStates.idle;
		// Turns the player to face the point (0, 0, 55) on the ground.
		transform.LookAt(new Vector3(0.0f, 0.0f, 55.0f));
	}
	
	public override void ResetShotParameters() {
	}
	
	// keep player within field quadrilateral
	protected bool IsInPlay() {
		// Bounds are strict on every side: x between -37.5 and 37.5, z between -5 and 56, and y
		// above 0. A position exactly on an edge, or at y = 0, counts as out.
		if(transform.position.x > -37.5f) {
			if(transform.position.x < 37.5) {
				if(transform.position.z > -5.0f) {
					if(transform.position.z < 56.0f) {
						if(transform.position.y > 0.0f) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}	
	
	protected bool IsInPenaltyArea()
	{
		// The box is x between -20 and 20 and z between 38.7 and 56, all strict. Unlike IsInPlay,
		// height is not checked.
		if(transform.position.x > -20.0f) {
			if(transform.position.x < 20.0f) {
				if(transform.position.z > 38.7f) {
					if(transform.position.z < 56.0f) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	private void OutOfPlay() {
		stateOfPlayer = PlayerStates.out_of_play;
	}
	
	// Update is called once per frame
	void Update () {
		// playmatch comes from the Player base. Shot input is read only on frames where PlayMatch
		// reports CanIShoot.
		if(playmatch.GetComponent<PlayMatch>().CanIShoot) {
			flick.ShotInput();
		}
		
		switch(stateOfPlayer) {
		    case PlayerStates.idle:
				break;
		
		    case PlayerStates.run_to_ball:
				break;
			
			case PlayerStates.shoot:
				break;
			
		    case PlayerStates.run_with_ball:
				break;
			
			case PlayerStates.out_of_play:
				break;
			
		    default:  // no case is satisfied
				break;
	    }
	}
}
