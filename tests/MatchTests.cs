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

	// Opens the match on a fixture written as the engine writes it, with the player starting or left out; waits for the
	// screen to fade in and taps the pre-match panel away. speed is the clock speed (0 fastest, 3 a minute in 0.1 s).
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
			"", "", "", "Cup Final", "0", "Trophies/CUP", "0", "50", "Cup" }));
		f.Run("scene PlayMatch", "frames 30", "swipe 960 300 960 300 20");
	}

	// The swipe that sends the ball from where it lies to (x, about 1.3 m) on the goal line: the swipe's line aims it (Shooting
	// halves its sideways part), 100 ms gives its power and the start's height on the screen its rise.
	static string SwipeAt(float x)
	{
		StrikerSkills k = Engine().mySkills;
		Vector3 b = GameObject.Find("soccer_ball").transform.position;
		float dx = x - b.x, dz = 55.5f - b.z, dist = (float)System.Math.Sqrt(dx * dx + dz * dz);
		Vector2 d = new Vector2(2f * dx, dz);
		d.Normalize();
		float speed = 2f * (k.fShotPowerMin + (k.fShotPower - k.fShotPowerMin) * 0.7f);
		float t = dist / (0.7f * speed);
		float rise = (1.0f + 4.9f * t * t) / dist * (float)System.Math.Sqrt(d.x * d.x / 4f + d.y * d.y);
		float top = FlickHelper.CalculateRangeValue(k.shotPowerBottom, k.shotPowerTop, k.maxHeight, k.minMaxHeight, k.fShotPower);
		float y = Mathf.Max(0f, Screen.height * 0.55f * (top - rise) / (top - k.minHeight));
		float sx = Screen.width / 2 - 300f * d.x;
		return string.Format(CultureInfo.InvariantCulture, "swipe {0} {1} {2} {3} 100", sx, y, sx + 600f * d.x, y + 600f * d.y);
	}

	[Fact]
	public void ASwipeAtGoalScoresAndOneWideMisses()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			Open(f, "C", "KO", true, 0);
			f.Run("call _PlayMatch.SetGameEvent generatechance");
			Assert.True(Match().CanIShoot);
			f.Run(SwipeAt(0f), "frames 120");
			Assert.True(GoalDetection.goalScored);
			Assert.Contains("iScoredLabel: GOAL!", f.Run("show"));
			Assert.Equal(1, Match().MyGoals);

			f.Run("frames 600", "call _PlayMatch.SetGameEvent generatechance");
			f.Run(SwipeAt(9f), "frames 120");
			Assert.False(GoalDetection.goalScored);
			Assert.Equal(Ball.BallStates.OUT_OF_PLAY, Ball.ballState);
			Assert.Equal(1, Match().MyGoals);
		}
	}
}
