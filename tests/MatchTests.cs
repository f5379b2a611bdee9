using System.Globalization;
using SoccerStrikerEngine;
using UnityEngine;
using Xunit;

// The match: the fixture and the clock, a chance taken by a swipe (goal and miss), penalties, and the result.
public class MatchTests
{
	static SSEngine Engine()
	{
		return GameObject.Find("SSEngine").GetComponent<SSEngine>();
	}

	static PlayMatch Match()
	{
		return GameObject.Find("_PlayMatch").GetComponent<PlayMatch>();
	}

	// A career at the first club that offers, as a new player signs one.
	static void StartCareer(HostFixture f)
	{
		f.Run("scene CountryPicker", "frames 1", "call CountryPicker.ISOSelected 1", "scene ContractOffer", "frames 1", "call ContractOffer.onClickSign");
	}

	// Opens the match on a fixture written as the engine writes it, with the player starting or left out and a near empty
	// ground (fewer spectators to run); waits for the screen to fade in and taps the pre-match panel away. speed is the clock speed (0 fastest, 3 a minute in 0.1 s).
	static void Open(HostFixture f, string type, string variety, bool starter, int speed)
	{
		MatchStatus status = Engine().matchStatus;
		status.isStarter = starter;
		status.isSub = false;
		status.isDropped = !starter;
		status.didPlay = starter;
		PlayerPrefs.SetInt("clockSpeedID", speed);
		PlayerPrefs.SetString("PlayMatchParameters", string.Join(";", new string[] {
			"Home FC", "10", "Away Town", "12", "Cup", type, "Final", variety, "0", "0", "", "0", "1", "2", "", "", "False",
			"", "", "", "Cup Final", "0", "Trophies/CUP", "0", "0", "Cup" }));
		f.Run("scene PlayMatch", "frames 30", "swipe 960 300 960 300 20");
	}

	// The swipe that sends the ball from where it lies over the goal line at x, about 1.3 m up: the swipe's line aims it
	// (Shooting halves its sideways part), 66 ms (the quickest) gives its power, and the start's height on the screen its rise, which is
	// found by flying the game's own ball.
	static string SwipeAt(float x)
	{
		StrikerSkills k = Engine().mySkills;
		Vector3 b = GameObject.Find("soccer_ball").transform.position;
		Vector2 d = new Vector2(2f * (x - b.x), 55.15f - b.z);
		d.Normalize();
		Vector2 flat = new Vector2(d.x / 2f, d.y);
		float speed = 2f * k.fShotPower;
		float rise = 0.02f;
		for (; rise < 0.6f; rise += 0.01f) {
			Vector3 v = new Vector3(flat.x, rise * flat.magnitude, flat.y).normalized * speed;
			SoccerBall flight = new SoccerBall(b.x, b.z, b.y, v.x, v.z, v.y, 0, 0.43, 0.038, 1.2, 0.25, 0, 0, 0, 0, 0, 0, 0.11, 294);
			for (int i = 0; i < 400 && flight.GetY() < 55.15; i++) flight.UpdateLocationAndVelocity(0.02);
			if (flight.GetZ() > 1.3) break;
		}
		float top = FlickHelper.CalculateRangeValue(k.shotPowerBottom, k.shotPowerTop, k.maxHeight, k.minMaxHeight, k.fShotPower);
		float y = Screen.height * 0.55f * Mathf.Clamp((top - rise * flat.magnitude) / (top - k.minHeight), 0f, 0.98f);
		float sx = Screen.width / 2 - 300f * d.x;
		return string.Format(CultureInfo.InvariantCulture, "swipe {0} {1} {2} {3} 66", sx, y, sx + 600f * d.x, y + 600f * d.y);
	}

	// A chance now, in the minute the clock shows, near enough to reach the goal in the air: the pass that would bring a
	// through ball on from 30 m needs Unity's physics, so it stays where it starts.
	static void Chance(HostFixture f)
	{
		do f.Run("call _PlayMatch.SetGameEvent generatechance");
		while (GameObject.Find("soccer_ball").transform.position.z < 30f);
	}

	[Fact]
	public void ASwipeAtGoalScoresAndOneWideMisses()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			Open(f, "C", "KO", true, 0);
			Chance(f);
			Assert.True(Match().CanIShoot);
			f.Run(SwipeAt(0f), "frames 120");
			Assert.True(GoalDetection.goalScored);
			Assert.Contains("iScoredLabel: GOAL!", f.Run("show"));
			Assert.Equal(1, Match().MyGoals);

			f.Run("frames 600");
			Chance(f);
			f.Run(SwipeAt(9f), "frames 120");
			Assert.False(GoalDetection.goalScored);
			Assert.True(Ball.outOfPlay, Ball.ballState + " " + GameObject.Find("soccer_ball").transform.position);
			Assert.Equal(1, Match().MyGoals);
		}
	}
}
