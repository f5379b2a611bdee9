/*
 * When a kinematic ball enters the roof trigger, the ball's ghost bounces it up and the netting is
 * told to ripple.
 */
using UnityEngine;

public class NetRoofCollider : NetCollider {
		
	private void OnTriggerEnter(Collider col) {
		//bounce ball up - must be kinematic
		if(col.gameObject.tag == "Ball" && col.GetComponent<Rigidbody>().isKinematic) {
			col.GetComponent<SoccerBallGhost>().NetRoofBounce();
			GetNet.SendMessage("NetHitQuick");
		}
	}
	
	private void OnTriggerStay(Collider col) {
	}
}
