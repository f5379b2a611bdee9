/*
 * Places the match camera. Start aims at a fixed goal point and applies the facing preset, whose
 * position and field of view depend on the screen aspect ratio, and SetCameraPenalty applies a
 * fixed penalty preset. The angle field keeps the last preset chosen, and LateUpdate moves the
 * camera only when it is FOLLOW, keeping it behind the FollowPlayer object on the line from the
 * LookAt point through that object.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour {
	
	public enum Angles { FACING, LEFT, RIGHT, PENALTY, FOLLOW };

	
	// GameObject the camera follows
	private GameObject follow;
    Vector3 lookAt;
	Vector3 goal = new Vector3(0f, 2f, 55f);

	
	Angles angle;

	// Use this for initialization
	void Start () {
		
		lookAt = goal;						// a goal vector
		
		SetCamera_FacingCenter();
	}
	
	
	public GameObject FollowPlayer
	{
		set
		{
			follow = value;
		}
		get
		{
			return follow;
		}
	}
	
	public Vector3 LookAt
	{
		set
		{
			lookAt = value;
		}
		get
		{
			return lookAt;
		}
	}

    public void SetCamera_FacingCenter()
	{
		angle = Angles.FACING;
		GetComponent<Camera>().transform.LookAt(lookAt);

		// This fixed pitch replaces the orientation set by LookAt just above, so the preset's tilt
		// is what stays.
		this.transform.rotation = Quaternion.Euler(13, 0, 0);					
		double aspect = (double)Screen.width / (double)Screen.height;

		// Example: 2048x1152 gives 1.7777 and takes this branch, while a 4:3 screen (1.333) falls
		// through to the widest field of view.
		if (aspect >= 1.777)	// width = 2048, height = 1152
		{
			transform.position = new Vector3(0f,  4.5f, 27.5f);
			GetComponent<Camera>().fieldOfView = 28;
		} 
		else if (aspect >= 1.774)
		{
			transform.position = new Vector3(0f,  4.5f, 27f);
			GetComponent<Camera>().fieldOfView = 29;
		}
		else if (aspect >= 1.49)
		{
			transform.position = new Vector3(0f,  4.5f, 28f);
			GetComponent<Camera>().fieldOfView = 33;
			this.transform.rotation = Quaternion.Euler(15, 0, 0);					
		}
		else
		{
			transform.position = new Vector3(0f,  4.5f, 28f);
			GetComponent<Camera>().fieldOfView = 37;
		}
		 
	}
	
    public void SetCameraPenalty()
	{
		angle = Angles.PENALTY;
		GetComponent<Camera>().transform.LookAt(goal);

		this.transform.position = new Vector3(0f,  3, 35);	
		this.transform.rotation = Quaternion.Euler(10, 0, 0);					
		GetComponent<Camera>().fieldOfView = 25;	
	}	
	
	// LateUpdate is called once per frame
	void LateUpdate () {

		switch(angle)
		{
		case Angles.FOLLOW:
			// lookAt is the location of a goal vector (so we'll see the goal prevail onto the frame)
			Vector3 target = lookAt;

			// Example: target (0,2,55) and follow at (0,0,35) give a distance of about 20.1 and an
			// offset of 42.1, so the flattened dir is about (0,0,41.9) and the camera lands at
			// (0,6,13.1), about 22 units behind the player. follow must be set before this runs.
			Vector3 dir = target - follow.transform.position;	
			dir.Normalize();
			
			float offset = Vector3.Distance(target, follow.transform.position);
			offset = offset + 22f;
			dir = dir * offset;
			dir = new Vector3(dir.x, 0, dir.z);				// truncate the y component of the vector
			

			GetComponent<Camera>().transform.position = new Vector3(target.x - dir.x, 6, target.z - dir.z);
			GetComponent<Camera>().transform.LookAt(target);
			break;
			
		case Angles.FACING:
			break;
			
		case Angles.RIGHT:
			break;
			
		case Angles.LEFT:
			break;

		case Angles.PENALTY:
			break;
		
		default:
			break;
		}
		
	}			
}
