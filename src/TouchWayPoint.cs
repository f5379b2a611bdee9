/*
 * Holds a static event that hands a position to any subscribers.
 */
using UnityEngine;

public class TouchWayPoint {
	public delegate void NewTouchWayPoint(Vector3 pos);
	public static event NewTouchWayPoint OnNewTouchWayPoint;
}
