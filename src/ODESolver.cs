/*
 * A system of equations keeps its state array q and independent variable s, and RungeKutta4
 * advances both by one step ds using four calls to the system's right-hand side.
 */
using UnityEngine;

public abstract class ODE {
	
	private int numEqns;
	
	private double[] q;
	private double s;
	
	public ODE(int numEqns) {
		this.numEqns = numEqns;
		q = new double[numEqns];
	}
	
	public int NumEqns {
		get {return numEqns; }
	}
	
	public double S {
		get {return s; }
		set { s = value; }
	}
	
	public double GetQ(int index) {
		return q[index];
	}
	
	public void SetQ(double value, int index) {
		q[index] = value;
	}
	
	public double[] GetAllQ() {
		return q;
	}
	
	public abstract double[] GetRightHandSide(double s, double[] q, double[] deltaQ, double ds, double qScale);
}

public class ODESolver {
	
	public ODESolver() {}

	public static void RungeKutta4(ODE ode, double ds) {
		int i;
		int numEqns = ode.NumEqns;
		double s;

		double[] q;
		double[] k1 = new double[numEqns];
		double[] k2 = new double[numEqns];
		double[] k3 = new double[numEqns];
		double[] k4 = new double[numEqns];

		s = ode.S;
		q = ode.GetAllQ();
		// Stages pass the previous stage's result with a scale of 0, 0.5, 0.5 and 1. The update
		// below adds their weighted mean without multiplying by ds, so each stage must return
		// increments over ds.
		k1 = ode.GetRightHandSide(s, q, q, ds, 0.0);
		k2 = ode.GetRightHandSide(s + 0.5 * ds, q, k1, ds, 0.5);
		k3 = ode.GetRightHandSide(s + 0.5 * ds, q, k2, ds, 0.5);
		k4 = ode.GetRightHandSide(s + ds, q, k3, ds, 1.0);
		ode.S = s + ds;
		
		for (i = 0; i < numEqns; ++i) {
			// GetAllQ returns the ODE's own array, so this += already changes its state, and SetQ
			// writes the same value back.
			q[i] += (k1[i] + 2 * k2[i] + 2 * k3[i] + k4[i]) / 6;
			ode.SetQ(q[i], i);
		}	
	}
}
