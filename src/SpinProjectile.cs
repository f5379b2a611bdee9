using UnityEngine;

/// <summary>
/// A spinning ball in flight, integrated as an ODE. The state holds pairs in the order vx, x, vy,
/// y, vz, z, where z is the vertical axis; subclasses give the forces through GetRightHandSide.
/// </summary>
public abstract class SpinProjectile : ODE {

	private const double gravity = -9.81;

	private double mass;
	private double area;
	private double density;
	private double windVx;
	private double windVy;
	private double rx;
	private double ry;
	private double rz;
	private double omega;
	private double radius;

	/// <summary>
	/// Cd is taken but not kept: SoccerBall works out its own drag coefficient from the Reynolds
	/// number at each step.
	/// </summary>
	public SpinProjectile(double x0, double y0, double z0, double vx0, double vy0, double vz0, double time,
	                      double mass, double area, double density, double Cd, double windVx, double windVy,
	                      double rx, double ry, double rz, double omega, double radius) : base(6) {
		this.mass = mass;
		this.area = area;
		this.density = density;
		this.windVx = windVx;
		this.windVy = windVy;
		this.rx = rx;
		this.ry = ry;
		this.rz = rz;
		this.omega = omega;
		this.radius = radius;
		S = time;
		SetQ(vx0, 0);
		SetQ(x0, 1);
		SetQ(vy0, 2);
		SetQ(y0, 3);
		SetQ(vz0, 4);
		SetQ(z0, 5);
	}

	public double Mass {
		get { return mass; }
	}

	public double Area {
		get { return area; }
	}

	public double Density {
		get { return density; }
	}

	public double WindVx {
		get { return windVx; }
	}

	public double WindVy {
		get { return windVy; }
	}

	public double Rx {
		get { return rx; }
	}

	public double Ry {
		get { return ry; }
	}

	public double Rz {
		get { return rz; }
	}

	public double Omega {
		get { return omega; }
	}

	public double Radius {
		get { return radius; }
	}

	/// <summary>
	/// Acceleration of gravity along z, negative because z points up.
	/// </summary>
	public double G {
		get { return gravity; }
	}

	public double GetVx() {
		return GetQ(0);
	}

	public double GetX() {
		return GetQ(1);
	}

	public double GetVy() {
		return GetQ(2);
	}

	public double GetY() {
		return GetQ(3);
	}

	public double GetVz() {
		return GetQ(4);
	}

	public double GetZ() {
		return GetQ(5);
	}

	/// <summary>
	/// Advances position and velocity by dt seconds with one fourth-order Runge-Kutta step.
	/// </summary>
	public void UpdateLocationAndVelocity(double dt) {
		ODESolver.RungeKutta4(this, dt);
	}
}
