using UnityEngine;

/// <summary>
/// On the ball. Watches where the ball goes after each physics step and counts a goal when it
/// crosses the goal line (z 55, the posts at x ±3.75) wholly between the posts and under the bar
/// (2.7). A goal sets goalScored, which StartNewChance clears, and tells Ball and PlayMatch once.
/// </summary>
public class GoalDetection : MonoBehaviour {

	public static bool goalScored = false;

	private const float goalLine = 55.0f;
	private const float postX = 3.75f;
	private const float barY = 2.7f;
	private const float ballRadius = 0.11f;

	private Vector3 lastPos;
	private GameObject playmatch;

	void Start() {
		playmatch = GameObject.Find("_PlayMatch");
		if (!playmatch) {
			D.error("GoalDetection, no playmatch!");
		}
		lastPos = transform.position;
	}

	/// <summary>
	/// True for a ball wholly over the goal line inside the goal frame.
	/// </summary>
	public static bool isGoal(Vector3 pos) {
		return pos.z > goalLine + ballRadius && InGoalMouth(pos);
	}

	/// <summary>
	/// Between the posts and under the bar, and above the pitch: a ball that has sunk through the
	/// turf, where no bounce stops it here, does not count.
	/// </summary>
	private static bool InGoalMouth(Vector3 pos) {
		return Mathf.Abs(pos.x) < postX - ballRadius && pos.y < barY - ballRadius && pos.y > 0f;
	}

	/// <summary>
	/// Runs after Ball.FixedUpdate has moved the ball. The point where the ball crossed the line is
	/// taken between its last and its new position, so a fast ball that passes the line and the
	/// stadium's baseline in one step still counts, and one that goes wide and curls behind the
	/// goal does not.
	/// </summary>
	void FixedUpdate() {
		Vector3 pos = transform.position;
		float line = goalLine + ballRadius;
		if (!goalScored && Ball.ballState != Ball.BallStates.REST && lastPos.z <= line && pos.z > line) {
			Vector3 crossing = lastPos + (pos - lastPos) * ((line - lastPos.z) / (pos.z - lastPos.z));
			if (InGoalMouth(crossing)) {
				goalScored = true;
				GetComponent<Ball>().GoalScored();
				playmatch.GetComponent<PlayMatch>().IScored();
			}
		}
		lastPos = pos;
	}
}
