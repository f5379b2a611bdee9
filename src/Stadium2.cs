/*
 * Sets up a stadium by spawning seven tree prefabs behind the far end and answers the Stadium base
 * class's ball-position queries against this pitch's fixed bounds. Start spawns no goal object.
 * IsOutsidePenaltyArea builds on IsInPlay and splits the pitch at the same z 37 line that
 * IsInPenaltyArea uses.
 */
using UnityEngine;

public class Stadium2 : Stadium
{
	GameObject goal;
	GameObject parkPitch;
	GameObject[] trees = new GameObject[7];

	void Start()
	{
		trees[0] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		// These trees are raised to y 3.5 and spaced 20 units apart from x -60 to 60.
		trees[0].transform.position = new Vector3(0, 3.5f, 165);
		
		trees[1] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
        trees[1].transform.position = new Vector3(-20, 3.5f, 165);
		
		trees[2] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[2].transform.position = new Vector3(20, 3.5f, 165);
		
		trees[3] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[3].transform.position = new Vector3(40, 3.5f, 165);
		
		trees[4] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[4].transform.position = new Vector3(-40, 3.5f, 165);
		
		
		trees[5] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[5].transform.position = new Vector3(60, 3.5f, 165);
		trees[6] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[6].transform.position = new Vector3(-60, 3.5f, 165);
	}
	
	public override bool IsInPlay(Vector3 ballPos)
	{
        // Every bound is strict, so a ball exactly on the far line at z 55.3 or resting at y 0 is
        // out.
        if (ballPos.x > -33.1f && ballPos.x < 33.1f && ballPos.z > 0 && ballPos.z < 55.3f && ballPos.y > 0) {
			return true;
		}
		return false;
	}
	
	public override bool IsInPenaltyArea(Vector3 ballPos)
	{
        if (ballPos.x > -21.9f && ballPos.x < 21.9f && ballPos.z > 37f && ballPos.z < 55.3f) {
			return true;
		}
		return false;
	}
	
	public override bool IsOutsidePenaltyArea(Vector3 ballPos)
	{
        // Only z is compared with the box front, so a ball at x 30 and z 40 counts as neither
        // inside nor outside the penalty area.
        if (IsInPlay(ballPos) && ballPos.z < 37f) {
			return true;
		}
		return false;
	}
}
