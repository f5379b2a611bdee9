/*
 * Builds one stadium variant. On start it spawns a goal at the far end and seven tree prefabs
 * behind it. It answers the Stadium base class's ball-position queries against fixed bounds that
 * share a far line at z 55.4 and split the pitch at z 35. IsOutsidePenaltyArea reuses IsInPlay.
 */
using UnityEngine;

public class Stadium1 : Stadium
{
	GameObject goal;
	/// <summary>
	/// Start fills exactly seven slots, so adding a tree means growing this size as well.
	/// </summary>
	GameObject[] trees = new GameObject[7];

	void Start()
	{
		goal = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/Goal"));
		goal.name = "Goal";
		goal.transform.position = new Vector3(-3.75f, 0, 55.3f);
		
		// Trees stand 20 units apart from x -60 to 60 along z 165, one unit below ground level.
		trees[0] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[0].transform.position = new Vector3(0, -1, 165);
		
		trees[1] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[1].transform.position = new Vector3(-20, -1, 165);
		
		trees[2] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[2].transform.position = new Vector3(20, -1, 165);
		
		trees[3] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[3].transform.position = new Vector3(40, -1, 165);
		
		trees[4] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[4].transform.position = new Vector3(-40, -1, 165);
		
		
		trees[5] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[5].transform.position = new Vector3(60, -1, 165);
		
		trees[6] = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/TreePic"));
		trees[6].transform.position = new Vector3(-60, -1, 165);
	}
	
	public override bool IsInPlay(Vector3 ballPos)
	{
		// Every bound is strict, so a ball resting exactly at y 0 or exactly on the far line at z
		// 55.4 is out.
		if (ballPos.x > -33.3f && ballPos.x < 33.3f && ballPos.z > 0 && ballPos.z < 55.4f && ballPos.y > 0) {
			return true;
		}
		return false;
	}
	
	public override bool IsInPenaltyArea(Vector3 ballPos)
	{
		// Height is not tested, so a ball in the air over the box still counts.
		if (ballPos.x > -24.5f && ballPos.x < 24.5f && ballPos.z > 35f && ballPos.z < 55.4f) {
			return true;
		}
		return false;
	}
	
	public override bool IsOutsidePenaltyArea(Vector3 ballPos)
	{
		// Width is not rechecked against the box, so a ball at (30, 1, 45) is neither inside nor
		// outside the penalty area.
		if (IsInPlay(ballPos) && ballPos.z < 35f) {
			return true;
		}
		return false;
	}
}
