/*
 * Sets up a stadium that moves its own object to x -4.25 and spawns a goal on the far line at z
 * 55. It answers the Stadium base class's pitch queries against bounds that accept a ball exactly
 * on that line.
 */
using UnityEngine;

public class Stadium5 : Stadium
{
	GameObject goal;

	void Start()
	{
		transform.position = new Vector3(-4.25f, 0, 0);

		goal = (GameObject) Object.Instantiate(Resources.Load("Prefabs/PlayMatch/Goal"));
		goal.name = "Goal";
		goal.transform.position = new Vector3(-3.75f, 0, 55f);
	}

	public override bool IsInPlay(Vector3 ballPos)
	{
		if (ballPos.x > -36.5 && ballPos.x < 36.5f && ballPos.z > 0 && ballPos.z <= 55 && ballPos.y > 0) {
			return true;
		}
		return false;
	}

	public override bool IsInPenaltyArea(Vector3 ballPos)
	{
		if (ballPos.x > -21.75f && ballPos.x < 21.75f && ballPos.z > 37.5f && ballPos.z <= 55) {
			return true;
		}
		return false;
	}

	public override bool IsOutsidePenaltyArea(Vector3 ballPos)
	{
		if (IsInPlay(ballPos) && ballPos.z < 37.5f) {
			return true;
		}
		return false;
	}
}
