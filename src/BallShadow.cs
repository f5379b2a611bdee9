/*
 * Keeps a blob-shadow object one unit above the object named soccer_ball and switches it on at
 * start; Ball.PassNew turns it on again for each scripted pass.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {
	Vector3 offset;
	GameObject ball;
	// Use this for initialization
	void Start () {
		offset = new Vector3(0,1,0);
		ball = GameObject.Find("soccer_ball");
		SwitchShadows();
	}
	public void SwitchShadows() {
		BlobShadowsOn();
	}
	
	public void BlobShadowsOn() {
		gameObject.SetActive(true);	
	}
	public void BlobShadowsOff() {
		gameObject.SetActive(false);	
	}
	void BlobShadowsOnRPC(string empty) {
		if (ball) {
			ball.SendMessage("CastShadowsOff");			
		}
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if (enabled) {
			transform.position = ball.transform.position + offset;			
		}
	}
}
