/*
 * Tunable numbers for an outfield player's shooting, curling, passing, tricks and dribbling speed.
 * Each is exposed as a property whose setter stores any value without a range check.
 */
using UnityEngine;

public class OutfieldPlayerSkills : PlayerSkills {
	
	// shooting and passing
	public enum KickingFoot { RIGHT, LEFT }; // only for outfield players
	
	KickingFoot foot; // which foot is better than another
	/// <summary>
	/// The default shot power of 1000 equals the right foot's maximum, and curve power defaults to
	/// half of that.
	/// </summary>
	float shotPower = 1000.0f;
	float shotCurvePower = 500.0f;
	float runWithBallSpeed = 5.0f;
	float curveMax = 1.0f; // maximum rate of bend when controlling a ball as opposed to shooting
	float passing = 1.0f;
	float tricks = 1.0f;
	/// <summary>
	/// Maximum kick power per foot: the right defaults to 1000 and the left to 200, a fifth of the
	/// right.
	/// </summary>
	float rightKickPowerMax = 1000.0f;
	float leftKickPowerMax = 200.0f;
	
	public OutfieldPlayerSkills() {
		foot = KickingFoot.RIGHT;
	}
	
	public float ShotPower {
		get{ 
			return shotPower;
		}
		set {
			shotPower = value;
		}
	}
	
	public float ShotCurvePower {
		get{ 
			return shotCurvePower;
		}
		set {
			shotCurvePower = value;
		}
	}
	
	public float CurveMax {
		get{ 
			return curveMax;
		}
		set {
			curveMax = value;
		}
	}
	
	public float Passing {
		get{ 
			return passing;
		}
		set {
			passing = value;
		}
	}

	public float RunWithBallSpeed {
		get{ 
			return runWithBallSpeed;
		}
		set {
			runWithBallSpeed = value;
		}
	}
	
	public float Tricks {
		get { 
			return tricks;
		}
		set {
			tricks = value;
		}
	}
	
	public float RightKickPowerMax {
		get {
			return this.rightKickPowerMax;
		}
		set {
			rightKickPowerMax = value;
		}
	}
	
	public float LeftKickPowerMax {
		get {
			return this.leftKickPowerMax;
		}
		set {
			leftKickPowerMax = value;
		}
	}
	
	public KickingFoot Foot {
		get {
			return foot;
		}
		set {
			foot = value;
		}
	}
}
