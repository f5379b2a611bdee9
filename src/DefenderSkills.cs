using UnityEngine;

public class DefenderSkills : PlayerSkills {

	public int ability;
	private float angleAccuracy = 0f;
	private float rushRange = 0f;
	private float reflexes = 0f;
	private float proximity = 0f;

	public float AngleAccuracy {
		get { return angleAccuracy; }
		set { angleAccuracy = value; }
	}

	public float RushRange {
		get { return rushRange; }
		set { rushRange = value; }
	}

	/// <summary>
	/// Seconds the defender waits before reacting to the ball.
	/// </summary>
	public float Reflexes {
		get { return reflexes; }
		set { reflexes = value; }
	}

	public float Proximity {
		get { return proximity; }
		set { proximity = value; }
	}

	/// <summary>
	/// Maps difficulty to ability 5..8 as for the goalkeeper.
	/// </summary>
	public void SetAbility(int difficulty) {
		if (difficulty <= 5) {
			ability = 5;
		} else if (difficulty <= 10) {
			ability = 6;
		} else if (difficulty <= 15) {
			ability = 7;
		} else {
			ability = 8;
		}
	}

	/// <summary>
	/// Fails one time in ability.
	/// </summary>
	public bool TestAbility() {
		return Random.Range(0, ability) != 0;
	}
}
