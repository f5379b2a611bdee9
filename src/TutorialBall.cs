using UnityEngine;

/// <summary>
/// The tutorial's ball. A kick flies as the match ball's does: SoccerBallGhost.Kicked seeds the
/// SoccerBall ODE and FixedUpdate steps it. Once the ball is past the goal line, back down on the
/// pitch or nearly stopped, it waits restThreshold seconds and tells the tutorial BallAtRest, once
/// per kick. isShot stays true until Stop, so no swipe is read in between.
/// </summary>
public class TutorialBall : MonoBehaviour {

	public bool isShot = false;

	private const float goalLine = 55.0f;
	private const float groundHeight = 0.3f;
	private float deadBallVelocity = 0.75f;
	private float restThreshold = 2.0f;
	private float restTimer = 0;
	private bool flightOver = false;
	private bool atRest = false;
	private TutorialViewcontroller tutorial;

	void Start () {
		tutorial = (TutorialViewcontroller)FindObjectOfType(typeof(TutorialViewcontroller));
		if (!tutorial) D.error("TutorialBall, no tutorial!");
	}

	public void Kick(KickData kick) {
		GetComponent<SoccerBallGhost>().Kicked(kick.direction, kick.power, transform.position, GetComponent<Rigidbody>(), GetComponent<SphereCollider>().radius, transform.localScale.x, kick.curve.x, kick.rotation.y);
		isShot = true;
		flightOver = false;
		atRest = false;
		restTimer = 0;
	}

	/// <summary>
	/// Holds the ball where the trial has placed it and lets the next swipe be read.
	/// </summary>
	public void Stop() {
		GetComponent<SoccerBallGhost>().DeadBall();
		GetComponent<SoccerBallGhost>().TurnOnGravity();
		isShot = false;
	}

	public void ClearCurve() {
		GetComponent<SoccerBallGhost>().ClearCurve();
	}

	void FixedUpdate() {
		GetComponent<SoccerBallGhost>().UpdateGhostBall(Time.fixedDeltaTime);
	}

	void Update() {
		if (!isShot || atRest) {
			return;
		}
		Vector3 velocity = GetComponent<SoccerBallGhost>().Velocity;
		if (transform.position.z > goalLine || (transform.position.y < groundHeight && velocity.y < 0) || velocity.magnitude < deadBallVelocity) {
			flightOver = true;
		}
		if (flightOver) {
			restTimer += Time.deltaTime;
			if (restTimer > restThreshold) {
				atRest = true;
				tutorial.BallAtRest();
			}
		}
	}
}
