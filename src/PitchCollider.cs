/*
 * Reacts to the ball touching the pitch. It plays a bounce sound scaled by ball speed unless a
 * player has the ball, switches the ball's ghost to gravity, and times how long the ball stays in
 * physical contact. The trigger handlers cover the kinematic ball and the collision handlers cover
 * the physics ball.
 */
using UnityEngine;
using System;

public class PitchCollider : MonoBehaviour {

	public AudioClip hitPitch;
	public AudioClip hitStands;
	
	private GameObject theBall;
		
	public	DateTime timeStamp;

	/// <summary>
	/// Seconds of continuous contact with the ball. It is reset to 0 on each new collision and
	/// grows each frame by Time.deltaTime while contact lasts.
	/// </summary>
	float collStay;
	
	// Use this for initialization
	void Start () {
		timeStamp = DateTime.Now;
	}
	
	private GameObject GetBall {
		get {
			if(!theBall) {
				theBall = GameObject.Find("soccer_ball");
			}
			return theBall;
		}
		set {
			theBall = value;
		}
	}
	
	// ball is kinematic at this stage, so no physics at present
	private void OnTriggerEnter(Collider trig) {		
		if(trig.gameObject.tag == "Ball" && trig.GetComponent<Rigidbody>().isKinematic) {
			Player.kickedAway = false;
		
			// this won't play if animator has kicked the ball away
			if(!Player.inPossession) {
				// Speed is capped at 30 before being mapped from the 0 to 30 range into a volume
				// of at most 0.5.
				GetComponent<AudioSource>().PlayOneShot(hitPitch, FlickHelper.CalculateRangeValue(0.0f, 30.0f, 0.0f, 0.5f, Mathf.Min(30.0f, trig.GetComponent<SoccerBallGhost>().Velocity.magnitude)));
			}
			GetBall.GetComponent<SoccerBallGhost>().TurnOnGravity();
		
		}
	}
	
	// hardly ever used
	private void OnTriggerStay(Collider trig) {
		// Gravity is switched on here only once Ball.kickTimer exceeds Ball.minKickTime.
		if(trig.gameObject.tag == "Ball" && trig.gameObject.GetComponent<Rigidbody>().isKinematic && Ball.kickTimer > Ball.minKickTime) {
			
			GetBall.GetComponent<SoccerBallGhost>().TurnOnGravity();
		}
		
	}
	
	private void OnCollisionEnter(Collision theObject) {
				
		if(theObject.gameObject.tag == "Ball") {
			collStay = 0.0f;
			
			GetBall.GetComponent<Ball>().HitPitch();

			// Collision.rigidbody is the ball's body. Unlike the trigger path, this speed is not
			// capped and maps to a volume range up to 1.0.
			float speed = theObject.rigidbody.velocity.magnitude;
			if(!Player.inPossession) {
				GetComponent<AudioSource>().PlayOneShot(hitPitch, FlickHelper.CalculateRangeValue(0.0f, 30.0f, 0.0f, 1.0f, speed));
			}
		
			// Records the time of the last bounce in a public field that other code can read.
			timeStamp = DateTime.Now;
		}
	}

	private void OnCollisionStay(Collision theObject) {
		if(theObject.gameObject.tag == "Ball") {
			collStay += Time.deltaTime;
		}
	}
	
	private void OnCollisionExit(Collision col) {
	}
}
