/*
 * Base for the goal net colliders: finds the netting and the ball by name on first use and tells
 * the netting to ripple when the ball hits.
 */
using UnityEngine;
using System;

public class NetCollider : MonoBehaviour {
		
	protected GameObject net;
	
	protected GameObject ball;

	public AudioClip nethit;
		
	private	DateTime lastNetBulge = DateTime.Now;

	void Start () {
		nethit = Resources.Load("Sounds/net") as AudioClip;
	}
		
	protected  GameObject GetNet {
		get {
			// Unity's overloaded null check also treats a destroyed object as false, so a
			// destroyed netting is looked up again by name.
			if(!net) {	
				net = GameObject.Find("netting");
			}
			return net;
		}
		set {
			net = value;
		}
	}
	
	protected  GameObject GetBall {
		get {
			if(!ball) {
				ball = GameObject.Find("soccer_ball");
			}
			return ball;
		}
		set {
			ball = value;
		}
	}
	
	// not kinematic yet here
	private void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "Ball") {
						
			// Limits ripple messages to one per second per collider. lastNetBulge is set when the
			// component is constructed, so hits in its first second are ignored.
			if((DateTime.Now.Subtract(lastNetBulge)).TotalSeconds > 1) {
				GetNet.SendMessage("NetHitQuick");
				lastNetBulge = DateTime.Now;
			}
		}
	}
}
