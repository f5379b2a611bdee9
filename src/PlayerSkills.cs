using UnityEngine;

public class PlayerSkills
{	
	public string name;
		
	private float speed;
	private float direction;
	private float t;
	
	
	// jogSpeed is a tunable with an editor as enacted in Trainers-Wedding scene
	private float jogSpeed = 2f;	
	
	// runSpeed is a tunable with an editor as enacted in Trainers-Wedding scene
	private float runSpeed = 6f;
	
	// strafe speed is a tunable with an editor as enacted in Trainers-Wedding scene
	private float strafeSpeed = 2f;

	// twist sppeed is a tunable with an editor as enacted in Trainers-Wedding scene
	private float twistSpeed = 4f;
	
	
	// Default balanced ctor for average jog, run, strafe, twistspeeds of all AI players
	public PlayerSkills()
	{
		jogSpeed = 1.0f;
		runSpeed = 1.0f;
		strafeSpeed = 1.0f;
		twistSpeed = 1.0f;
	}
	
	public virtual void Print()
	{}
	
	public float StrafeSpeed
	{
		set
		{
			strafeSpeed = value;	
		}
		get
		{
			return strafeSpeed;
		}
	}

	public float TwistSpeed
	{
		set
		{
			twistSpeed = value;	
		}
		get
		{
			return twistSpeed;
		}
	}
	
	
	
	public void Accelerate(float deltaTime)
	{
		t += deltaTime;
		
		// t is never reset, so once it reaches 1 Accelerate keeps Speed at full.
		if (t > 1.0f)
		{
			t = 1.0f;
		}
		
		
		// Ease-in curve: Speed equals t squared, so t = 0.5 gives 0.25 and t = 1 gives 1.
		Speed = (0.0f) * (1.0f - t * t) + (1.0f) * t * t;
	}

	
	// Used to pass in adjustable jogSpeed 
	public float JogSpeed
	{
		set { jogSpeed = value;}
		get { return jogSpeed; }
	}	
	
	// Used to pass in adjustable runSpeed
	public float RunSpeed
	{
		set { runSpeed = value;}
		get { return runSpeed;}
	}
	
	public float Speed
	{
		set
		{
			speed = value;
			
			// Speed is clamped to the range 0 to 1.
			if (speed < 0f) speed = 0.0f;
			if (speed > (1.0f)) speed = 1.0f;
		}
		
		get{return speed;}
	}
	
	public float Direction
	{
		set{direction = value;}
		get{return direction;}
	}
}
