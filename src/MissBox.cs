using UnityEngine;

// this detects hits on posts and bar

public class MissBox : MonoBehaviour {
	
	// on my prefab is collider of size
	//	(0.3, 4, -2.5)
	// and position
	// top of bar (0, 2.7, 0)
	// right hand post (-2.5, 0.2 - left from the player perspective, wider number is more to right), 0)
	// left hand post (2.5, 0.2, 0)
	// this is on MissBox game object in $MatchObjects
	
	private Collider boxCollider;
	
	private GameObject _playmatch;
		
	// Use this for initialization
	void Start () {
		boxCollider = GetComponent<BoxCollider>();
		if(!boxCollider) {
			D.error ("GoalDet, no box collider!");
		}
		
		_playmatch = GameObject.Find("_PlayMatch");
		if(!_playmatch) {
			D.error ("no _playmatch!");
		}
	}

	private void OnTriggerEnter(Collider obj) {
		
		// need to ensure the cubes dont follow the ball, but smash into the wood-work
		if(obj.gameObject.CompareTag("Ball")) {			
			// The woodwork hit is reported before the ball is slowed, on every ball entry.
			_playmatch.GetComponent<PlayMatch>().WoodworkHit();
			
			// A kinematic ball is moved by its ghost, so the ghost halves its own velocity; a
			// physics ball keeps 80% of its speed.
			if(obj.GetComponent<Rigidbody>().isKinematic) {
				obj.GetComponent<SoccerBallGhost>().HalfVelocity();
				
			} else {
				Vector3 velocity = obj.GetComponent<Rigidbody>().velocity;
				velocity *= 0.8f;
				obj.GetComponent<Rigidbody>().velocity = velocity;
			
			}
		}
	}
	
	private void OnTriggerExit(Collider col) {		
	}
}
