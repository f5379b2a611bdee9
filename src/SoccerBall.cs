using System;
using UnityEngine;

public class SoccerBall : SpinProjectile
{
    private double temperature;

    public SoccerBall(double x0,		// Initial horizontal positition.
                      double y0,		// Initial lateral position.
                      double z0,		// Initial vertical position.
                      double vx0,		// Initial velocity.
                      double vy0,		// Initial velocity.
                      double vz0,		// Initial velocity.
                      double time,		// Initial time
					  double mass,      // Ball Mass.
                      double area,      // Cross-sectinal area of ball.
                      double density,	// Air density.
                      double Cd,		// Drag coefficient.
                      double windVx,	// East-west component of wind velocity.
                      double windVy,	// North-south component of wind velocity.
                      double rx,		// Ball angular velocity component, x direction.
                      double ry,		// Ball angular velocity component, y direction.
                      double rz,		// Ball angular velocity component, z direction.
                      double omega,		// Ball spin r.p.m, omega.
                      double radius,    // Ball radius.
                      double temperature // Air temperature.
                                  )
        : base(x0, y0, z0, vx0, vy0, vz0, time, mass, area, density, Cd, windVx, windVy, rx, ry, rz, omega, radius)
    {
        this.temperature = temperature;
    }

    public double Temperature
    {
        get { return temperature; }
    }

    // Calculate the right hand side of the ODE : d(state)/dt = Right side
    public override double[] GetRightHandSide(double s, double[] q, double[] deltaQ, double ds, double qScale)
    {

        // The state holds pairs in the order vx, x, vy, y, vz, z, so even indices are velocities
        // and odd indices are positions. Every derivative is multiplied by ds, so the caller
        // receives increments rather than rates.
        double[] rhs = new double[6];
        double[] qq = new double[6];

        for (int i = 0; i < 6; i++)
        {
            // The derivative is taken at the trial state q + qScale * deltaQ, which is the state
            // the stepping scheme asks for at each stage.
            qq[i] = q[i] + qScale * deltaQ[i];
        }

        double vx = qq[0];
        double vy = qq[2];
        double vz = qq[4];

        // Drag acts on the velocity relative to the air. The wind has no vertical part.
        double velX = vx - WindVx;
        double velY = vy - WindVy;
        double velZ = vz;

        // The 1e-8 keeps the divisions by vel and vMag finite when the ball is at rest.
        double vel = Math.Sqrt(velX * velX + velY * velY + velZ * velZ) + 1e-8;
        double vMag = Math.Sqrt(vx * vx + vy * vy + vz * vz) + 1e-8;
        double r = Radius;

        double rho = Density;
        // Viscosity, dynamic viscosity of air at temperature T.
        double nu = 0.000001458 * Math.Pow(temperature, 1.5) / (temperature + 110.4);
        // Reynolds number and return coefficient.
        double Re = rho * vMag * 2.0 * r / nu;
        // Cd is taken from the Reynolds number, with a linear blend between 1e5 and 1.35e5. For
        // example, Re 117500 gives 0.47 - 0.25 * 0.5 = 0.345.
        double Cd;
        if (Re < 100000.0) { Cd = 0.47; }
        else if (Re > 135000.0) { Cd = 0.22; }
        else { Cd = 0.47 - 0.25 * (Re - 100000.0) / 35000.0; }

        double area = Area;
        double mass = Mass;
        double tmpq = 0.5 * rho * area * Cd * vel * vel;

        double Wx = -tmpq * velX / vel;
        double Wy = -tmpq * velY / vel;
        double Wz = -tmpq * velZ / vel;

        double omega = Omega;

        double Sx = Rx;
        double Sy = Ry;
        double Sz = Rz;

        // Spin ratio example: r 0.11, omega 10 and speed 20 give S 0.055 and CL of about 0.186.
        // The lift uses ground speed vMag, not the wind-relative vel.
        double S = Math.Abs(r * omega / vMag);

        double CL = 0.385 * Math.Pow(S, 0.25);
        double cfs = 0.5 * rho * area * CL * vMag * vMag;

        // These three lines are the cross product of velocity with the spin axis (Rx, Ry, Rz),
        // scaled by cfs / vMag, so the force grows with the length of that axis vector.
        double mx = (vy * Sz - Sy * vz) * cfs / vMag;
        double my = -(vx * Sz - Sx * vz) * cfs / vMag;
        double mz = (vx * Sy - Sx * vy) * cfs / vMag;

        rhs[0] = ds * (Wx + mx) / mass;
        rhs[1] = ds * vx;
        rhs[2] = ds * (Wy + my) / mass;
        rhs[3] = ds * vy;
        // Only z, the vertical axis, gets gravity.
        rhs[4] = ds * (G + (Wz + mz) / mass);
        rhs[5] = ds * vz;

        return rhs;
    }
}
