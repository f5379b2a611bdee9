using UnityEngine;

public class GoalkeeperControl : MonoBehaviour {
	public Transform hand_bone;
	
	private Animator anim;
	
	private GameObject cam;
	
	public float shotTimer;
		
	private Ray ray;     // Declare two variables. One will reference the touch position, the other a raycast
	
	// Use this for initialization
	void Start () {		
		cam = GameObject.Find("Main Camera");
		anim = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		// i'm using touches and not pc inputs like the rest of my game - couldn't be bothered to change it now
		if (Input.touchCount > 0) // First, check if there is any touch input
		{
		    // Only the first finger steers the keeper; extra touches are ignored.
		    Touch t = Input.touches[0];
		
	        // Handle finger movements based on touch phase.
			if (t.phase == TouchPhase.Began) {
				// Converts the touch's world hit point into keeper space; after normalising, x
				// lies in -1..1 and drives strafe direction and strength.
				Vector3 localHit = transform.InverseTransformPoint(GetHitPoint(t.position));
				localHit.Normalize();
					
				anim.SetFloat("Strafe", localHit.x);
			} 
			// Determine if the touch is a moving touch
			else if (t.phase == TouchPhase.Moved) {
				
				Vector3 localHit = transform.InverseTransformPoint(GetHitPoint(t.position));
				localHit.Normalize();
				
				anim.SetFloat("Strafe", localHit.x);

			} else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				// Lifting the finger, or losing the touch, stops strafing.
				anim.SetFloat("Strafe", 0.0f);
			}
		}
	
	}
		
	public void PlayerHasShot() {
		shotTimer = 0;
	}	
	
	// Get a 3D vector in world space from screen touch postion
	private Vector3 GetHitPoint(Vector2 touch) {
		ray = cam.GetComponent<Camera>().ScreenPointToRay(new Vector3(touch.x, touch.y, 0));
		RaycastHit hit;
		// If the ray hits nothing, hit.point stays at its default (zero) and the keeper strafes
		// toward the world origin.
		Physics.Raycast(ray.origin, ray.direction, out hit);
		return hit.point;
	}	
	
	public void Start1v1() {
		// goalkeeper in live play		
		transform.position = new Vector3(0.0f, 0.2f, 50.0f);
	}
	
	public void Reset() {
	}
}
