using UnityEngine;

public class IntersectionLines {

	/// <summary>
	/// Tests the segment p1-p2 against the segment p3-p4. When they cross, hit gets the crossing
	/// point (x, y, 0) and the result is true; parallel or separate segments give false and leave
	/// hit alone.
	/// </summary>
	public static bool FindIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector3 hit) {
		Vector2 d1 = p2 - p1;
		Vector2 d2 = p4 - p3;
		float denom = d1.x * d2.y - d1.y * d2.x;
		if (Mathf.Abs(denom) < 1e-6f) {
			return false;
		}
		Vector2 d3 = p3 - p1;
		float t = (d3.x * d2.y - d3.y * d2.x) / denom;
		float u = (d3.x * d1.y - d3.y * d1.x) / denom;
		if (t < 0f || t > 1f || u < 0f || u > 1f) {
			return false;
		}
		hit = new Vector3(p1.x + d1.x * t, p1.y + d1.y * t, 0f);
		return true;
	}
}
