/*
 * Holds a goalkeeper's tunable numbers on top of PlayerSkills and turns a difficulty level into
 * two random pass/fail checks. SetAbility must run before TestAbility or TestPositioning, since
 * both read the ints it sets.
 */
using UnityEngine;

public class GoalkeeperSkills : PlayerSkills {
	
	public int ability;
	public int handling;
	public int positioning;
	private float diveVelocityMax = 1.0f;
	private float diveDistanceMax = 1.0f;
	public float vertical;
	private float angleAccuracy = 0.1f;
	private float strafePenalty = 0.5f;
	private float rushRange = 1.0f;
	
	/// <summary>
	/// Field initializers run before this body, so a new instance has dive, angle, strafe and rush
	/// values of zero until a setter changes them.
	/// </summary>
	public GoalkeeperSkills()
	{
		diveVelocityMax = 0f;
		diveDistanceMax = 0f;
		angleAccuracy = 0f;
		strafePenalty = 0f;
		rushRange = 0f;
	}
	
	public override void Print() {
		base.Print();
	}

	public float DiveVelocityMax {
		get {
			return this.diveVelocityMax;
		}
		set {
			diveVelocityMax = value;
		}
	}

	public float DiveDistanceMax {
		get {
			return this.diveDistanceMax;
		}
		set {
			diveDistanceMax = value;
		}
	}
	
	public float Vertical {
		get {
			return this.vertical;
		}
		set {
			vertical = value;
		}
	}
	
	public float AngleAccuracy {
		get {
			return this.angleAccuracy;
		}
		set {
			angleAccuracy = value;
		}
	}
	
	public float StrafePenalty {
		get {
			return this.strafePenalty;
		}
		set {
			strafePenalty = value;
		}
	}
	
	/// <summary>
	/// Difficulty maps to ability in bands: up to 5 gives 5, 6 to 10 gives 6, 11 to 15 gives 7,
	/// anything higher gives 8. Positioning takes the raw difficulty.
	/// </summary>
	public void SetAbility(int difficulty) {
		positioning = difficulty;
		if(difficulty <= 5) {
			ability = 5;
		} else if(difficulty <= 10) {
			ability = 6;
		} else if(difficulty <= 15) {
			ability = 7;
		} else {
			ability = 8;
		}
	}
	
	public bool TestAbility() {
		// Random.Range with ints excludes the max, so i runs from 0 to ability-1 and the check
		// fails with chance 1/ability, e.g. 1 in 7 at ability 7.
		int i = Random.Range(0, ability);
		if(i == 0) { // fail
			return false;
		} else {
			return true;
		}
	}
	
	public bool TestPositioning() {
		// Same odds as TestAbility but scaled by the raw difficulty. A positioning of 1 makes
		// Range(0, 1) return 0 every time, so the check always fails.
		int i = Random.Range(0, positioning);
		if(i == 0) { // fail
			return false;
		} else {
			return true;
		}
	}
	
	public float RushRange {
		get {
			return this.rushRange;
		}
		set {
			rushRange = value;
		}
	}

}
