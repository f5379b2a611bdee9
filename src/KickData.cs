/*
 * Plain container for one kick: direction, power, curve and spin vectors, two percentage values
 * and a millisecond count. Constructors that omit the last three leave them at zero.
 */
using UnityEngine;

public class KickData {
	
	public Vector3 direction;
	public float power;
	public Vector3 curve;
	public Vector3 rotation;
	public float heightPC;
	public float widthPC;
	public float millis;
	
	public KickData () {
		direction = new Vector3(0,0,0);
		power = 0;
		curve = new Vector3(0,0,0);
		rotation = new Vector3(0,0,0);
		heightPC = 0;
		widthPC = 0;
		millis = 0;
	}
	
	public KickData (Vector3 dir, float pwr, Vector3 cur, Vector3 rot) {
		direction = dir;
		power = pwr;
		curve = cur;
		rotation = rot;
		heightPC = 0;
		widthPC = 0;
		millis = 0;
	}
	
	public KickData (Vector3 dir, float pwr, Vector3 cur, Vector3 rot, float htpc, float widthpc, int ms) {
		direction = dir;
		power = pwr;
		curve = cur;
		rotation = rot;
		heightPC = htpc;
		widthPC = widthpc;
		// The int millisecond argument is stored in a float field.
		millis = ms;
	}
}
