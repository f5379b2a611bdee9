using UnityEngine;

/// <summary>
/// Small curve helpers for the shot input, sounds, skills and crowd movement.
/// </summary>
public class FlickHelper {

	/// <summary>
	/// Maps x from the range inA..inB onto outA..outB in a straight line, without clamping. The
	/// ranges may run either way, e.g. (275, 66, 0, 1, 66) gives 1.
	/// </summary>
	public static float CalculateRangeValue(float inA, float inB, float outA, float outB, float x) {
		if (inA == inB) {
			return outA;
		}
		return outA + (outB - outA) * (x - inA) / (inB - inA);
	}

	/// <summary>
	/// Ease-in from a to b: t 0 gives a, t 0.5 gives a quarter of the way, t 1 gives b.
	/// </summary>
	public static float Quadratic(float a, float b, float t) {
		return a + (b - a) * t * t;
	}

	/// <summary>
	/// Ease-in and ease-out from a to b, flat at both ends.
	/// </summary>
	public static float Hermite(float a, float b, float t) {
		return a + (b - a) * t * t * (3.0f - 2.0f * t);
	}

	/// <summary>
	/// A height that bounces with falling size as t runs from 0 to 1; period sets how fast.
	/// Between about 0.58 and 0.73 with period 6.28 it makes one hop that starts and ends near 0.
	/// </summary>
	public static float Bounce(float t, float period) {
		return Mathf.Abs(Mathf.Sin(period * (t + 1f) * (t + 1f)) * (1f - t));
	}
}
