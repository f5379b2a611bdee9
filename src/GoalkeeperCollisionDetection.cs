using UnityEngine;
using System;

// for GK hands - each one has one of these script's attached to it
public class GoalkeeperCollisionDetection : MonoBehaviour {
	
	private GameObject ball;
	
	/// <summary>
	/// Shared by every hand instance, so one touch locks out both hands for the next 100 ms.
	/// </summary>
	public static DateTime lastTriggerTime;
	
	// Use this for initialization
	void Start () {
		lastTriggerTime = DateTime.Now;
	}
	
	private GameObject BallObj {
		get {
			if(!ball) {
				BallObj = GameObject.Find ("soccer_ball");
			}
			return ball;
		}
		set {
			ball = value;
		}
	}
	
	private void OnTriggerEnter(Collider col) {
		TimeSpan ts = DateTime.Now.Subtract(lastTriggerTime);
		// Debounce: a second trigger within 100 ms of the last touch is ignored, so one ball
		// contact is not reported twice.
		if(ts.TotalMilliseconds < 100) {
			return;
		}
		if(col.gameObject.tag == "Ball") {
			
			// for this to work - gk's trigger needs to be kinematic
			if (col.GetComponent<Rigidbody>().isKinematic) {
			
				// velocity is last known
				Player.kickedAway = false;
				// A kinematic ball has no rigidbody velocity, so the speed comes from the ghost's
				// last computed velocity.
				BallObj.GetComponent<SoccerBallGhost>().ClearCurve();
				Vector3 velocity = BallObj.GetComponent<SoccerBallGhost>().Velocity;
				float velMagnitude = velocity.magnitude;
				transform.root.GetComponent<GoalkeeperAI>().GKTouchedBall(velocity, velMagnitude, transform.tag);

				lastTriggerTime = DateTime.Now;

			} else {
			
				Player.kickedAway = false;
				BallObj.GetComponent<SoccerBallGhost>().ClearCurve();
				// Non-kinematic ball: the physics velocity is passed straight through.
				transform.root.GetComponent<GoalkeeperAI>().GKTouchedBall(col.GetComponent<Rigidbody>().velocity, col.GetComponent<Rigidbody>().velocity.magnitude, transform.tag);
	
				lastTriggerTime = DateTime.Now;
			
			}
		}
	}
	
	private void OnCollisionEnter(Collision obj) {
		if(obj.gameObject.tag == "Ball") {
			D.error ("Ball hit GK");
		}
	}
}
