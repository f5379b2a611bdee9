using UnityEngine;

public class NetBackCollider : NetCollider {
	
	// at the back of the goal, so you can see ball go into net
	// edit collider so it doubles in size in z direction

	private void OnTriggerEnter(Collider col) {
		//bounce ball back - must be kinematic
		if(col.gameObject.tag == "Ball" && col.GetComponent<Rigidbody>().isKinematic) {
			// Only a kinematic ball is bounced by the ghost; a physics ball is left to the
			// collider.
			col.GetComponent<SoccerBallGhost>().NetBackBounce();
			
			// NetHitQuick rate-limits itself, so repeated entries do not restart the ripple.
			GetNet.SendMessage("NetHitQuick");
			
		}
	}
	
	private void OnCollisionEnter(Collision col) {
		// clear any curve now in case the ball gets stuck behind the net
		// this is very rare
		if(GetBall.GetComponent<TutorialBall>() != null) {
			// A tutorial ball is checked first, so it wins when both components are present.
			GetBall.GetComponent<TutorialBall>().ClearCurve();
		} else if(GetBall.GetComponent<SoccerBallGhost>() != null) {
			GetBall.GetComponent<SoccerBallGhost>().ClearCurve();
		} 
	}
}
