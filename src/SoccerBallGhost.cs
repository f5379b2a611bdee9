using UnityEngine;
using System;

/// <summary>
/// Hidden ghost ball driven by a SoccerBall ODE. The ODE's y is Unity's z and its z is Unity's y,
/// so every conversion in this class swaps them.
/// </summary>
public class SoccerBallGhost : MonoBehaviour {
	
	public Texture red;
	public Texture alternative;

    SoccerBall soccerBall;

	double density = 1.2;
	double temperature = 294; // Abs. Should be varible but null at the mo.
	double windVx = 0;
	// should be linked
    double windVy = 0;
	
	//Information for the ball from rigidbody of ball.
	double ballMass;
	double radius = 0.11; // Radius in meters?
	double area;
	
	//Values for control of swing.
	double cd = 0.5;
	double omega;
	
	//For actioning the shot at goal.
	GameObject gk;
	Vector3 add = new Vector3(0, 0, 0);
	
	//Power multiplier
	public float mag2Power = 2.0f;
	
	//Information for ghost ball ODE.
	public GhostInfo info;
	
	GameObject ball;

	// Point of the simulated trajectory closest to the goalie.
	public static Vector3 closestPtToGK;

	#region COUNTERS
	DateTime lastNetBackBounce = DateTime.Now;
	DateTime lastRoofBounce = DateTime.Now;
	DateTime lastAction = DateTime.Now;
	DateTime lastNetSideBounce = DateTime.Now;
	DateTime lastClearCurve = DateTime.Now;
	DateTime lastVelocityChange = DateTime.Now;
	#endregion
	
	/// <summary>
	/// The renderer is switched off, so the ghost ball stays invisible.
	/// </summary>
	void Start () {
		
		//For materials to make the ball red or alternative colours.
		GetComponent<Renderer>().enabled = false;
	}
	
	#region Public properties
	
	//Position of GameObject/Ball
	public Vector3 Position {
		get { return this.transform.position; }
		set { this.transform.position = value; }
	}
	//Velocity vector of the ball.
	public Vector3 Velocity {
		get {
			// While kinematic, velocity comes from the ODE with y and z swapped back, and it is
			// zero before any kick. Otherwise it comes from the rigidbody.
			if (GetComponent<Rigidbody>().isKinematic) {
				if (soccerBall == null) {
					return new Vector3();
				} else {
					return new Vector3 (
						(float)soccerBall.GetVx (),
						(float)soccerBall.GetVz (),
						(float)soccerBall.GetVy ()
					);
				}
			} else { return GetComponent<Rigidbody>().velocity; }
		}
	}
	// Raduis of ball
	public double Radius {
		get { return this.radius; }
	}
	// Diameter of the ball
	public float Diameter {
		get { return (float)this.radius * 2f; }
	}
	#endregion

	// Reference to the ball , ghost ball at kick off
	GameObject GetBall {
		get { 
			// GameObject.Find runs on every read of this property, including each simulation step.
			ball = GameObject.Find ("soccer_ball");
			if (!ball) {
				D.error ("GhostBallTrigger, no ball!");
				return null;
			}
			
			return ball;
		}
	}
	// Reference to goalie, passed to calculaltions a as end point
	GameObject GK {
		
		get { 
			gk = GameObject.Find ("GK");
			if (!gk) {
				D.error ("GhostBallTrigger, no GK!");
				return null;
			}
			return gk;
		}
	}
	//Ghost balls angular velocity , grabbed from object to hit ground and bounce correctly
	public Vector3 GhostAngularVelocity {
		get { 
			// Only the x component carries spin.
			return new Vector3 ((float)omega, 0, 0);
		}
	}
	// Any added lateral forces (if something other than magnus effect is required)
	public Vector3 GhostCurved {
		get { return add; }
	}
	// Information recorded from calculation
	public GhostInfo Information {
		get { return info; }
	}
	
	
	// kick from real ball, used for tacklin the ball (DEPRECIATED)
	public void Kicked( Vector3 flick, float power,
	                             Vector3 pos,
	                             Rigidbody rigidbody,
	                             float r,
	                             float scale,
	                             float spin,
	                             float rotY
	                             ) {

        // changing ball to rigidbody on collision
        TurnOnKinematic();

        transform.position = pos;

        // the power of the ball from the flick of the player
        double vx0 = (double)(flick.x) * (power * mag2Power);
        // Flick y (up) becomes the ODE's vz, and flick z becomes vy.
        double vy0 = (double)(flick.z) * (power * mag2Power);
        double vz0 = (double)(flick.y) * (power * mag2Power);
		
		double rx = 0.0;
		double ry = 0.0;
		// rotY becomes rz with rx = ry = 0, a vertical spin axis, so the Magnus force is
		// horizontal and scales with rotY.
		double rz = rotY;
		
		// spin of the ball
		omega = (double)(spin) * 2.0 * Mathf.PI;
		
		// parameters for aerodynamics
		density = 1.2; // Abs. Should be variable but null at the mo.
		temperature = 294; // Abs. Should be variable but null at the mo.
		windVx = 0; // North/South wind vector
		windVy = 0; // East/West wind vector
		
		// Rigidbody from kick on ball is replicated into calculation
		ballMass = rigidbody.mass;
        radius = r * scale;
        // Radius 0.11 at scale 1 gives an area of about 0.038 m².
        area = Mathf.PI * radius * radius;
		
		// Extra parameter if needed (not in current calculation)
		cd = 0.25;
		
		// assign the ODE.
		// (x0, y0, z0, vx0, vy0, vz0, time, mass, area, density, Cd, windVx, windVy, rx, ry, rz, omega, radius, temperature)
		soccerBall = new SoccerBall (	transform.position.x,
		                             	transform.position.z,
		                             	transform.position.y, 
		                             	vx0, vy0, vz0, 0.0, 
		                             	ballMass, area, 
		                                density, cd, windVx, windVy, 
		                                rx, ry, rz,
		                                omega, radius, // omega is two times pi (full spin per second)
		                                temperature);
		
	}
	
	
	
	// kick from real ball, used for saving and defending goal.	
	public void SimulateKick( Vector3 flick, float power,
	                         Vector3 pos,
	                         Rigidbody rigidbody,
	                         float r,
	                         float scale,
	                         float spin,
	                         float rotY
	                         ){

        // movement to kinematic (no gravity)
        TurnOnKinematic();

        // replicate actual ball
        transform.position = pos;

        // power of any kick (uses flick position)
        double vx0 = (double)(flick.x) * (power * mag2Power);
        double vy0 = (double)(flick.z) * (power * mag2Power);
        double vz0 = (double)(flick.y) * (power * mag2Power);
		
		double rx = 0.0;
		double ry = 0.0;
		double rz = rotY;
		
		// spin of the ball
		omega = (double)(spin) * 2.0 * Mathf.PI;
		
		// as above
		density = 1.2; // Abs. Should be varible but null at the mo.
		temperature = 294; // Abs. Should be varible but null at the mo.
		windVx = 0; // North/South wind vector
		windVy = 0; // East/West wind vector
		
		// information recorded from rigidbody and associated transforn GameObjects
		ballMass = rigidbody.mass;
        radius = r * scale;
        area = Mathf.PI * radius * radius;
		
		// extra parameter we can use if cd varibale is neccessary (not in calcs)
		cd = 0.25;
		
		// calculation starts at transform position and the power provided
		// (x0, y0, z0, vx0, vy0, vz0, time, mass, area, density, Cd, windVx, windVy, rx, ry, rz, omega, radius, temperature)
		soccerBall = new SoccerBall (	transform.position.x,
		                             	transform.position.z,
		                             	transform.position.y, 
		                             	vx0, vy0, vz0, 0.0, 
		                             	ballMass, area, 
		                                density, cd, windVx, windVy, 
		                                rx, ry, rz,
		                                omega, radius, // omega is two times pi (full spin per second)
		                                temperature);
		
		// counters for loops, and start at a high number for the goalie (can be recorder better but used for testing)
		float closestDist = 999999f; // initialise dist for goalie
		// counter is shared by both loops, so the limit of 400 in the second loop counts steps
		// from both loops together.
		int counter = 0;
		float time = 0;
		
		// two variable to record any bounces the ball takes (can be used to replace whatever game we require)
		Vector3 pos1At = new Vector3(); // first point ball is at on space/time coord
		Vector3 pos2At = new Vector3(); // second point ball is at space/time coord
		
		// aditional variable for curve, if cd is changed based on spin. (maybe can be roleed into initial kick code)
		add = new Vector3(0, 0, 0);
		
		// for loop for ODE (start at pitch end)
		do {
			
			// start the counter and time for the ball
			// Time.deltaTime is approx seconds change per second (different from Time.fixedDeltaTime)
			counter++;
			time += Time.fixedDeltaTime;
			
			// start the rigidbody approximation (must constantly update as space/time updates)
			soccerBall.UpdateLocationAndVelocity (Time.fixedDeltaTime);
			// DrawBall must follow each update, because the loop test and the distance to the
			// goalie read the transform.
			DrawBall ();
			
			// distance of ball to the GK, minimum distance
			float dist = Vector3.Distance (GK.transform.position, transform.position);
			// closestDist starts huge so the first step always records a point. It keeps the
			// minimum across both loops.
			if (dist < closestDist) { 
				closestDist = dist; 
				closestPtToGK = transform.position;
			}

            // Loop ends when the ball reaches the goalie's line or after 200 steps
            // (prevents unhandled pitch end from taking infinite time for calculation).
		} while (this.transform.position.z < GK.transform.position.z && counter < 200);
		
		// Start bools for information.
		bool ok1 = false;
		bool ok2 = false;
		
		// value of counter, for whether max value is reached and hence calculation has oversteened.
		if (counter < 200) {
			// ok1 is true only if the goalie's z was passed within 200 steps. pos1At takes the
			// ball's x and y, with z snapped onto the goalie's line.
			ok1 = true;
			// pos1At used for informaion and default position for when goalies has made a save.
			pos1At = new Vector3 (transform.position.x, transform.position.y, GK.transform.position.z);
			
		} else { D.error(counter.ToString()); }
		
		// if ball doesnt get to pitch ends, it stays on the ground.
		if (pos1At.y < 0.3f) { pos1At = new Vector3 (pos1At.x, 0.3f, pos1At.z); }
		// pos2At is still zero at this point, so this only sets its height to 0.3. It is set again
		// after the second loop.
		if (pos2At.y < 0.3f) { pos2At = new Vector3 (pos2At.x, 0.3f, pos2At.z); }
		

		// restart time and counter for ODE calculation
		do {
			
			// same as above without 10m constraint.
			counter++;
			time += Time.fixedDeltaTime;
			
			soccerBall.UpdateLocationAndVelocity (Time.fixedDeltaTime);
			DrawBall ();
			
			float dist = Vector3.Distance (GK.transform.position, transform.position);
			if (dist < closestDist) {
				closestDist = dist;
				
				// closestPtToGK is where the goalie stands
				closestPtToGK = transform.position;
			}

        } while (this.transform.position.z < 55 && counter < 400);

		if (counter < 400) {
			// ok2 is true only if z = 55 was passed before the combined count reached 400.
			ok2 = true; pos2At = transform.position;
		}
		// The 0.3 floor keeps recorded points above the ground.
		if (pos2At.y < 0.3f) { pos2At = new Vector3 (pos2At.x, 0.3f, pos2At.z); }
		
		
		
		// position of ball
		transform.position = pos1At;

		// distance of ball to goal/calculation ends and speed of ball recorded for information
		float calc = Vector3.Distance (GetBall.transform.position, this.transform.position) / new Vector3((float)vx0, (float)vz0, (float)vy0).magnitude;

		// calc is the distance from the real ball to pos1At divided by the kick speed, for example
		// 11 m at 22 m/s gives 0.5. A zero kick speed gives Infinity or NaN.
		info = new GhostInfo(ok1, ok2, pos1At, pos2At, time, closestPtToGK, closestDist, counter, calc);
		info.DisplayInfo();


    }

	
	
	/// <summary>
	/// The ODE's (x, y, z) maps to Unity's (x, z, y).
	/// </summary>
	void DrawBall() {
        // placement of rigidbody ball to calculation output
        this.transform.position = new Vector3 (
            (float)soccerBall.GetX (),
            (float)soccerBall.GetZ (),
            (float)soccerBall.GetY ()
		);
	}
	
	
	/// <summary>
	/// The ball advances only with an ODE present, in kinematic mode, and with no player in
	/// possession.
	/// </summary>
	public void UpdateGhostBall(float fixedTime) {
		// drop ball (for when taking penalties) could be fixed with Unity rigidbody when gravity is dropped
		if (soccerBall != null && GetComponent<Rigidbody>().isKinematic && !Player.inPossession) {
			// update calculation using unity time
			soccerBall.UpdateLocationAndVelocity (fixedTime);
			Vector3 pos;
			// On any exception the ODE restarts at rest at its origin, while the transform keeps
			// its position for this frame.
			try {
				// place ball in new position based on calculation
				pos = new Vector3 (
					(float)soccerBall.GetX (),
					(float)soccerBall.GetZ (),
					(float)soccerBall.GetY ()
				);
			} catch { // sometimes velocities go to infinity and it breaks
				soccerBall = new SoccerBall (0, 0, 0, 0, 0, 0, 0, ballMass, area, density, cd, windVx, windVy, 0, 0, 0, 0, radius, temperature);
				
				pos = new Vector3 (
					this.transform.position.x,
					this.transform.position.y,
					this.transform.position.z
				);
			}
			this.transform.position = pos;
		}
	}
	
	// attempt to make ball drop to ground if it hits net, collision bounce
	public void DeadBall(){
		if (soccerBall != null) {
			// The ball keeps its horizontal position, is set to height 0.3, and has its velocity
			// and spin zeroed. With no ODE yet it starts at the origin.
			soccerBall = new SoccerBall (soccerBall.GetX (), soccerBall.GetY(), 0.3, 
			                             0.0, 0.0, 0, 0, ballMass, area, 
			                             density, cd, windVx, windVy, 
			                             0.0, 0.0, 0, 
			                             0.0, radius, temperature);
		} else {
			soccerBall = new SoccerBall (0, 0, 0.3, 
			                             0.0, 0.0, 0, 0, ballMass, area, 
			                             density, cd, windVx, windVy, 
			                             0.0, 0.0, 0, 
			                             0.0, radius, temperature);
		}
	}
	
	// (DEPRECIATED) was atempt to place values needed in calculation here for streamlining, was causing redundant errors
	public void PassParameters(){
	}
	
	// Lift off (initial position of ball upon transition to rigidbody)
	public void TurnOnGravity(){
		GetComponent<SphereCollider>().isTrigger = false;
		// The velocity must be read before isKinematic turns false, because the getter reads the
		// ODE only while kinematic.
		Vector3 velocity = this.Velocity;
		GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = velocity;
	}
	
	// from player dribble to ODE (initial position of ODE on transition)
	public void TurnOnKinematic(){
		// While kinematic the collider is a trigger, so contacts are handled by the bounce
		// methods, not by Unity physics.
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<SphereCollider>().isTrigger = true;
	}
	
	// bounce collision position and velocity changes on collision
	public void PitchBounce() {
		if (soccerBall == null) { return; }
		// The vertical component is reversed and all components keep 80%, so vz -10 becomes +8.
		soccerBall.SetQ (soccerBall.GetVx() * 0.8, 0);
		soccerBall.SetQ (soccerBall.GetVy() * 0.8, 2);
		soccerBall.SetQ (-soccerBall.GetVz() * 0.8, 4);
	}

    public void StandBounce()
    {
        if (soccerBall == null) { return; }
        // The same reversal as the pitch, but keeping only 20%.
        soccerBall.SetQ(soccerBall.GetVx() * 0.2, 0);
        soccerBall.SetQ(soccerBall.GetVy() * 0.2, 2);
        soccerBall.SetQ(-soccerBall.GetVz() * 0.2, 4);
    }

	// post collision position and velocity changes.
	public void NetBackBounce() {
		if (soccerBall == null) { 
			return; 
		}
		
		// These are wall-clock debounces. A bounce needs 100 ms since the last bar, post or push
		// action and since its own last bounce, so repeated trigger contacts count once.
		TimeSpan ts1 = DateTime.Now - lastAction;
		TimeSpan ts2 = DateTime.Now - lastNetBackBounce;
		
		if (ts1.TotalMilliseconds > 100 && ts2.TotalMilliseconds > 100) {
			
			// post collision position and velocity changes.
			lastNetBackBounce = DateTime.Now;
			
			soccerBall.SetQ (soccerBall.GetVx() * 0.2, 0);
			// The ODE y, Unity's depth, is reversed and keeps 5%. The vertical component is
			// halved.
			soccerBall.SetQ (-soccerBall.GetVy() * 0.05, 2);
			soccerBall.SetQ (soccerBall.GetVz() * 0.5, 4);
		}
	}
	
	// post collision position and velocity changes.
	public void NetRoofBounce() {
		if (soccerBall == null) { 
			return; 
		}
		TimeSpan ts1 = DateTime.Now - lastAction;
		TimeSpan ts2 = DateTime.Now - lastRoofBounce;
		
		if (ts1.TotalMilliseconds > 100 && ts2.TotalMilliseconds > 100) {
			lastRoofBounce = DateTime.Now;
			
			// Only the vertical component is reversed, with no speed loss.
			soccerBall.SetQ (soccerBall.GetVx(), 0);
			soccerBall.SetQ (soccerBall.GetVy(), 2);
			soccerBall.SetQ (-soccerBall.GetVz(), 4);
		}
	}
	
	// post collision position and velocity changes.	
	public void PushDown()
	{
		if (soccerBall == null) { 
			return; 
		}
		TimeSpan ts = DateTime.Now - lastAction;
		if (ts.TotalMilliseconds > 100) {
			// Updating lastAction also blocks the net bounces for 100 ms. It subtracts 3 from the
			// ODE vy, which is Unity's z.
			lastAction = DateTime.Now;
			soccerBall.SetQ (soccerBall.GetVx(), 0);
			soccerBall.SetQ (soccerBall.GetVy() + -3.0, 2);
			soccerBall.SetQ (soccerBall.GetVz(), 4);
		}
	}
	
	// post collision position and velocity changes.
	public void NetSideBounce()
	{
		if (soccerBall == null) { 
			return; 
		}
		TimeSpan ts1 = DateTime.Now - lastAction;
		TimeSpan ts2 = DateTime.Now - lastNetSideBounce;
		
		if (ts1.TotalMilliseconds > 100 && ts2.TotalMilliseconds > 100) {
			
			lastNetSideBounce = DateTime.Now;
			
			// x is reversed and keeps 10%.
			soccerBall.SetQ (soccerBall.GetVx() * -0.1, 0);
			soccerBall.SetQ (soccerBall.GetVy() * 0.2, 2);
			soccerBall.SetQ (soccerBall.GetVz() * 0.5, 4);
		}
	}
	
	// post collision position and velocity changes.
	public void BarBounce()
	{
		if (soccerBall == null) { 
			return; 
		}
		
		// chance distribution of bounces
		lastAction = DateTime.Now;
		float[] divisions = { 180, 170, 160, 150, 140, 130, 120, 110, 100, 
			90, 
			80, 70, 60, 50, 40}; 
		// The angle is 40 to 180 in steps of 10 with a random sign. The integer Random.Range
		// excludes its upper bound, so every entry can be picked.
		float angle = divisions[UnityEngine.Random.Range(0, divisions.Length)];
		float[] d = {-1, 1};
		angle *= d[UnityEngine.Random.Range(0, d.Length)];
		
		// The rotation is about Unity's x, tilting the flight up or down. Velocity is in Unity
		// axes, so y and z are swapped back below.
		Vector3 deflected = Quaternion.Euler(angle, 0, 0) * Velocity;
		
		double x0 = deflected.x;
		double y0 = deflected.z;
		double z0 = deflected.y;

        // post collision bounce
        double vx0 = x0 * 0.7;
		double vy0 = y0 * 0.7;
		double vz0 = z0 * 0.7;

        // Velocity positions.
        soccerBall.SetQ(vx0, 0);
		soccerBall.SetQ(vy0, 2);
		soccerBall.SetQ(vz0, 4);
    }
	
	// post collision position and velocity changes.
	public void PostBounce()
	{
		if (soccerBall == null) { 
			return; 
		}
		
		lastAction = DateTime.Now;
		float[] divisions = { 180, 170, 160, 150, 140, 130, 120, 110, 100, 
			90, 
			80, 70, 60, 50
		}; 
		float angle = divisions[UnityEngine.Random.Range(0, divisions.Length)];
		float[] d = {-1, 1};
		angle *= d[UnityEngine.Random.Range(0, d.Length)];
		
		// The rotation is about Unity's y, turning the flight sideways. This list stops at 50.
		Vector3 deflected = Quaternion.Euler(0, angle, 0) * Velocity;
		
        // post collision bounce
		double vx0 = deflected.x * 0.7;
		double vy0 = deflected.z * 0.7;
		double vz0 = deflected.y * 0.7;

        // velocity positions
		soccerBall.SetQ(vx0, 0);
		soccerBall.SetQ(vy0, 2);
		soccerBall.SetQ(vz0, 4);
    }
	
	// alternative, no bounce, all belong 30mph hits for defender remove post, for testings
	public void StopBall(){

        // approximation of stopping ball
        if (GetComponent<Rigidbody>().isKinematic)
        {
            // The ODE velocity becomes 0.3 upward with no horizontal motion.
            soccerBall.SetQ(0, 0);
            soccerBall.SetQ(0, 2);
            soccerBall.SetQ(0.3, 4);
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().rotation = new Quaternion(0, 0, 0, 1);
        }
	}

	// for penalties, approximation of ball trajectory into kickability area.
	public void ClearCurve(){
		if (soccerBall == null) { 
			return; 
		}
		TimeSpan ts = DateTime.Now - lastClearCurve;
		
		// The ODE is rebuilt at the transform with the same velocity but zero spin, spin axis and
		// time, which ends the curve. This happens only while kinematic, at most once per 100 ms.
		if (ts.TotalMilliseconds > 100) {
			lastClearCurve = DateTime.Now;
			// give any proper information from past game play
			if (GetComponent<Rigidbody>().isKinematic) {
				soccerBall = new SoccerBall (this.transform.position.x, 
				                             this.transform.position.z, 
				                             this.transform.position.y, 
				                             soccerBall.GetVx(),
				                             soccerBall.GetVy(),
				                             soccerBall.GetVz(),
				                             0, 
				                             ballMass, area, 
				                             density, cd, windVx, windVy, 
				                             0, 0, 0,
				                             0, radius,
				                             temperature);
			}
		}
	}

	// slows the ball down, at most once every 500 ms
	public void HalfVelocity() {
		TimeSpan ts = DateTime.Now - lastVelocityChange;
		
		// The ball keeps 60%, so 20 m/s becomes 12.
		if (ts.TotalMilliseconds > 500) {
			lastVelocityChange = DateTime.Now;
			// give any proper information from past game play
			soccerBall.SetQ (soccerBall.GetVx() * 0.6, 0);
			soccerBall.SetQ (soccerBall.GetVy() * 0.6, 2);
			soccerBall.SetQ (soccerBall.GetVz() * 0.6, 4);
		}
	}


	// standing timer, Resume testing for kick and miss. (DEPRECIATED)
	public bool LowVelocity {
		get {
			if (GetComponent<Rigidbody>().isKinematic) {
				// Both modes use the same threshold of 25 on speed.
				if (Velocity.magnitude < 25f) {
					return true;
				} else {
					return false;
				}
			} else {
				if (GetComponent<Rigidbody>().velocity.magnitude < 25f) {
					return true;
				} else {
					return false; 
				}
			}
		}
	}
	
	
	// Set Material of ghost ball 
	// eg. red, or alternative colours
	public void SetMaterial() { this.GetComponent<Renderer>().material.mainTexture = this.red; }
	
	
	// set position of ball
	public Vector3 SetPosition { 
		get { return this.transform.position; } 
		set { this.transform.position = value; } 
	}

    // Information recorded from calculations about ball trajectory and purpose
    public struct GhostInfo {
		
        //two bools for whether ball past goalie and past 35m after that.
		public bool ok1;
		public bool ok2;
		
        // two vectors to record where ball is at variable points (---) at the moment.
		public Vector3 pos1At;
		public Vector3 pos2At;
		
        // time recorded for ball simulation
		public float simTime;
		
        // distance of kick off ball to calculation end point
		public float calcTime;
		
        // position of ball relative to goalie (saves, blocks etc)
        public Vector3 closestPtToGK;
		
        // distance ball is to goalies closest point (custom physics off ball to make saves easier).
		public float closestDist;
		
		// counter for how many loops of calculation has incurred (500ms, 200=50ms each)
		public int counter;
		
		// constructor
		public GhostInfo(bool ok1, bool ok2, Vector3 pos1At, Vector3 pos2At, float simTime, Vector3 closestPtToGK, float closestDist, int counter, float calcTime) {
			this.ok1 = ok1;
			this.ok2 = ok2;
			this.pos1At = pos1At;
			this.pos2At = pos2At;
			this.simTime = simTime;
			this.calcTime = calcTime;
			this.closestPtToGK = closestPtToGK;
			this.closestDist = closestDist;
			this.counter = counter;
		}
		
		public void DisplayInfo() {
		}
		
		// Ball trajectory 1 after either wall or GK (depp this, not currently used
		public Vector3 GetGhost2 {
			get { return this.pos2At; }
		}
		
		// simulation time for ODE campaign (depreciated) 
		public float GetSimTime {
			get { return this.simTime; }
		}
		
		// length of ball trajectory End to start (depreciated)
		public float GetCalcTime {
			get { return this.calcTime; }
		}
	}
}
