using System.Globalization;
using System.IO;
using SoccerStrikerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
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

	// Opens the match on a cup fixture written as the engine writes it (venue 0 home, 1 away), with the player starting or
	// left out and a near empty ground (fewer spectators to run); waits for the screen to fade in and taps the pre-match
	// panel away. speed is the clock speed: 0 runs empty minutes at once, 3 takes 0.1 s a minute.
	static void Open(HostFixture f, string variety, int venue, int oppStrength, bool starter, int speed)
	{
		MatchStatus status = Engine().matchStatus;
		status.isStarter = starter;
		status.isSub = false;
		status.isDropped = !starter;
		status.didPlay = starter;
		PlayerPrefs.SetInt("clockSpeedID", speed);
		PlayerPrefs.SetString("PlayMatchParameters", string.Join(";", new string[] {
			"Home FC", "10", "Away Town", oppStrength.ToString(), "Cup", "C", "Semi-final", variety, "0", "0", "", venue.ToString(),
			"1", "2", "", "", "False", "", "", "", "Cup SF", "0", "Trophies/CUP", "0", "0", "Cup" }));
		f.Run("scene PlayMatch", "frames 30", "swipe 960 300 960 300 20");
	}

	// Runs the clock ten frames at a time until the screen shows text.
	static string Until(HostFixture f, string text)
	{
		string shown = "";
		for (int i = 0; i < 300 && !shown.Contains(text); i++) shown = f.Run("frames 10", "show");
		return shown;
	}

	// The swipe that sends the ball from where it lies over the goal line at x, about 1.6 m up: the swipe's line aims it
	// (Shooting halves its sideways part), its speed the power (any swipe quicker than 66 ms has the most), and the start's
	// height on the screen its rise, which is found by flying the game's own ball.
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
			if (flight.GetZ() > 1.6) break;
		}
		float top = FlickHelper.CalculateRangeValue(k.shotPowerBottom, k.shotPowerTop, k.maxHeight, k.minMaxHeight, k.fShotPower);
		float y = Screen.height * 0.55f * Mathf.Clamp((top - rise * flat.magnitude) / (top - k.minHeight), 0f, 0.98f);
		float sx = Screen.width / 2 - 300f * d.x;
		return string.Format(CultureInfo.InvariantCulture, "swipe {0} {1} {2} {3} 12", sx, y, sx + 600f * d.x, y + 600f * d.y);
	}

	// How far the ball just kicked turns aside from its line: its sideways move over frames 10 to 20, less the one its
	// heading over the first ten frames gives.
	static float Curl(HostFixture f)
	{
		Transform ball = GameObject.Find("soccer_ball").transform;
		Vector3 a = ball.position;
		f.Run("frames 10");
		Vector3 b = ball.position;
		f.Run("frames 10");
		return ball.position.x - b.x - (b.x - a.x) * (ball.position.z - b.z) / (b.z - a.z);
	}

	// A chance now, in the minute the clock shows, near enough to reach the goal in the air: the pass that would bring a
	// through ball on from 30 m needs Unity's physics, so it stays where it starts.
	static void Chance(HostFixture f)
	{
		do f.Run("call _PlayMatch.SetGameEvent generatechance");
		while (GameObject.Find("soccer_ball").transform.position.z < 30f);
	}

	[Fact]
	public void TheMatchOpensOnItsFixtureAndALevelCupTieGoesToExtraTime()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			// Away from home, left out: the team's simulated goals are as many as the opponent's, so it is level at 90.
			Open(f, "KO", 1, 12, false, 3);
			string shown = f.Run("show");
			Assert.Contains("homeTeamLabel: Away Town", shown);
			Assert.Contains("awayTeamLabel: Home FC", shown);
			Assert.Contains("matchDescription: Cup SF", shown);
			Assert.DoesNotContain("prematchTeams", shown);

			shown = Until(f, "ht: Half time");
			Assert.Contains("timeLabel: 45", shown);
			shown = Until(f, "et: Extra time");
			Assert.Contains("timeLabel: 90", shown);
			Assert.Equal(Match().Scored, Match().Conceded);
			string home = shown.Substring(shown.IndexOf("homeTeamScoreLabel: ")).Split('\n')[0];
			Assert.Equal(home.Replace("home", "away"), shown.Substring(shown.IndexOf("awayTeamScoreLabel: ")).Split('\n')[0]);
			// The paused match's speed button, at the slowest speed, moves on to the quickest.
			Assert.Contains("_PlayMatch/speedButton/speedButtonText: >>>>", f.Run("call _PlayMatch.PauseMatch", "call _PlayMatch.onClickSpeed", "show"));
		}
	}

	[Fact]
	public void ASwipeAtGoalScoresAndOneWideMisses()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			// A strong opponent brings both defenders.
			Open(f, "KO", 0, 16, true, 0);
			Chance(f);
			Assert.True(Match().CanIShoot);
			// The pass brings the ball into view; out of sight for a moment, it leaves the chance open.
			Renderer look = GameObject.Find("soccer_ball").GetComponent<Renderer>();
			Ball.BallStates chance = Ball.ballState;
			look.transform.position = new Vector3(0f, 0.3f, 40f);
			f.Run("frames 60");
			look.enabled = false;
			f.Run("frames 1");
			Assert.Equal(Ball.BallStates.NOT_VISIBLE, Ball.ballState);
			look.enabled = true;
			f.Run("frames 1");
			Assert.Equal(chance, Ball.ballState);
			Vector3 def = GameObject.Find("DEF").transform.position, def2 = GameObject.Find("DEF2").transform.position;
			f.Run(SwipeAt(0f));
			// The keeper goes where the ghost ball says the shot will pass him, and the defenders go for the ball.
			Assert.NotEqual(GoalkeeperAI.GKState.IDLE, GoalkeeperAI.stateOfGK);
			Transform ball = GameObject.Find("soccer_ball").transform, wayPoint = (GameObject.Find("GKM1(Clone)WayPoint") ?? GameObject.Find("GKM2(Clone)WayPoint")).transform;
			// The ghost flew the same kick, one physics step at a time, to the first step that reached the keeper's line.
			int steps = 0;
			do f.Run("frames 1");
			while (++steps < 100 && ball.position.z < wayPoint.position.z);
			Assert.Equal(wayPoint.position.x, ball.position.x, 2);
			Assert.NotEqual(def, GameObject.Find("DEF").transform.position);
			Assert.NotEqual(def2, GameObject.Find("DEF2").transform.position);

			f.Run("frames 100");
			Assert.True(GoalDetection.goalScored);
			Assert.Contains("iScoredLabel: GOAL!", f.Run("show"));
			Assert.Equal(1, Match().MyGoals);

			f.Run("frames 600");
			Chance(f);
			f.Run(SwipeAt(9f));
			Assert.Equal(0f, Curl(f), 2);
			f.Run("frames 100");
			Assert.False(GoalDetection.goalScored);
			Assert.True(Ball.outOfPlay, Ball.ballState + " " + GameObject.Find("soccer_ball").transform.position);
			Assert.Equal(1, Match().MyGoals);
		}
	}

	[Fact]
	public void ASwipeBentOnItsWayCurlsTheShot()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			Open(f, "L", 0, 5, true, 0);
			Chance(f);
			// It bends to the right, and so does the ball.
			f.Run("swipe 1108 226 813 748 12 900 400");
			float curl = Curl(f);
			Assert.InRange(curl, 0.1f, 2f);
			// Two swipes that set off alike, the second bent more: it curls more.
			f.Run("call soccer_ball.ShotEnded");
			Chance(f);
			f.Run("swipe 960 200 1160 760 12 960 460");
			curl = Curl(f);
			f.Run("call soccer_ball.ShotEnded");
			Chance(f);
			f.Run("swipe 960 200 1250 700 12 960 460");
			float more = Curl(f);
			Assert.True(more > curl * 1.05f, more + " " + curl);
			// Started at the top of the height band, with the ball on the grass, the shot is struck flat and does not curl.
			f.Run("call soccer_ball.ShotEnded");
			do Chance(f);
			while (Ball.ballState == Ball.BallStates.PENALTY);
			Transform ball = GameObject.Find("soccer_ball").transform;
			ball.position = new Vector3(ball.position.x, 0.11f, ball.position.z);
			f.Run("swipe 960 600 1200 1070 12 960 800");
			Assert.Equal(0f, Curl(f), 2);
			Assert.True(ball.position.y < 0.11f, "ball at " + ball.position);
		}
	}

	[Fact]
	public void APenaltyInPlayCountsAndALevelTieEndsInAShootOut()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			Open(f, "KO", 0, 12, true, 0);
			// One chance in 27 is a penalty.
			for (int i = 0; i < 400 && GameObject.Find("soccer_ball").transform.position.z != 43.9f; i++) f.Run("call _PlayMatch.SetGameEvent generatechance");
			Assert.Contains("penaltyAwarded: Penalty!", f.Run("show"));
			f.Run(SwipeAt(1.5f), "frames 100");
			Assert.Equal(1, Match().MyGoals);
			Assert.Equal(1, Match().MyPenalties);
			// A later chance in the same match is no penalty.
			f.Run("call soccer_ball.ShotEnded");
			do Chance(f);
			while (Ball.ballState == Ball.BallStates.PENALTY);
			f.Run(SwipeAt(0f), "frames 100");
			Assert.Equal(2, Match().MyGoals);
			Assert.Equal(1, Match().MyPenalties);

			// Left out of a tie that is level after extra time, the player still takes the last kick of the shoot-out.
			for (int i = 0; i < 60 && !Match().isPenaltyShootout; i++) {
				Open(f, "KO", 0, 12, false, 0);
				f.Run("frames 40");
			}
			Assert.True(Match().isPenaltyShootout);
			Assert.True(Match().CanIShoot);
			int scored = Match().Penalties;
			Assert.Contains("homePensLabel: Pens " + scored + "/4", f.Run("show"));
			f.Run(SwipeAt(-1.5f), "frames 600");
			string shown = Until(f, "ft: Full time");
			Assert.Contains("homePensLabel: Pens " + (scored + 1) + "/5", shown);
			Assert.Equal(0, Match().MyGoals);
			Assert.NotEqual(Match().Penalties, Match().OpponentPenalties);
		}
	}

	// The saved game: every .dat file, in a fixed order.
	static string Saves(HostFixture f)
	{
		string[] files = Directory.GetFiles(f.DataPath, "*.dat");
		System.Array.Sort(files);
		return string.Join("\n", System.Array.ConvertAll(files, File.ReadAllText));
	}

	[Fact]
	public void TheEndOfTheMatchRecordsTheResultSavesItAndOpensTheResults()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			f.Run("call SSEngine.PlayNextFixture", "frames 30", "swipe 960 300 960 300 20");
			bool played = Engine().matchStatus.didPlay;
			string saved = Saves(f);
			int goals = 0;
			for (int i = 0; i < 300 && SceneManager.GetActiveScene().name == "PlayMatch"; i++) {
				goals = Match().MyGoals;
				if (Match().CanIShoot) f.Run(SwipeAt(0f));
				if (f.Run("frames 50", "show").Contains("ft: Full time")) f.Run("call _PlayMatch.onClickReturnToMM");
			}
			Assert.Contains(SceneManager.GetActiveScene().name, new string[] { "Results", "MainMenu" });
			Assert.Contains("Goals " + goals + ", Shots ", PlayerPrefs.GetString("MatchResult"));
			Assert.Equal(played ? goals : 0, Engine().myCareer.TotalCareerGoals());
			Assert.NotEqual(saved, Saves(f)); // saved with the match played
		}
	}

	// A chance not taken ends after 30 s with the ball at rest. A crowd figure stepping through its seven frames, five
	// seconds each, goes round them again.
	[Fact]
	public void AChanceNotTakenEndsWithTheBallAtRestAndAFigureGoesRoundItsFrames()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			Open(f, "L", 0, 5, true, 3);
			Chance(f);
			for (int i = 0; i < 2000 && Match().CanIShoot; i++) f.Run("frames 1");
			Assert.Equal(Vector3.zero, GameObject.Find("soccer_ball").GetComponent<Rigidbody>().velocity);

			// Left out, at a speed with no crowd reactions: nothing moves the crowd before the match is over.
			Open(f, "L", 0, 5, false, 2);
			((Spectator2D)Object.FindObjectOfType(typeof(Spectator2D))).SetQuadSequence();
			Assert.DoesNotContain("Exception", f.Run("frames 1800"));
		}
	}

	// The goal line is crossed where the ball passes it between two steps: wholly over, inside the posts, under the bar.
	[Fact]
	public void AGoalIsTheWholeBallOverTheLineBetweenThePostsAndUnderTheBar()
	{
		using (HostFixture f = new HostFixture()) {
			StartCareer(f);
			Open(f, "L", 0, 5, true, 0);
			Chance(f);
			f.Run("call GK.Rest");
			Transform ball = GameObject.Find("soccer_ball").transform;
			// On the line, not wholly over it; then wide of the post, curling in behind the goal; then over the bar.
			Vector3[] misses = { new Vector3(0f, 1f, 54.9f), new Vector3(0f, 1f, 55.05f), new Vector3(4.5f, 1f, 54.9f), new Vector3(2.5f, 1f, 56f),
				new Vector3(0f, 2.65f, 54.9f), new Vector3(0f, 2.65f, 55.5f) };
			foreach (Vector3 p in misses) {
				ball.position = p;
				f.Run("frames 1");
			}
			Assert.False(GoalDetection.goalScored);
			ball.position = new Vector3(3.5f, 0.3f, 55f);
			f.Run("frames 1");
			ball.position = new Vector3(3.5f, 0.3f, 55.5f);
			f.Run("frames 1");
			Assert.True(GoalDetection.goalScored);
			Assert.Equal(Ball.BallStates.GOAL, Ball.ballState);
			Assert.Equal(1, Match().MyGoals);
			// Once only.
			ball.position = new Vector3(0f, 1f, 54f);
			f.Run("frames 1");
			ball.position = new Vector3(0f, 1f, 56f);
			f.Run("frames 1");
			Assert.Equal(1, Match().MyGoals);
		}
	}

	// The ball's flight: drag slows it, and spin about the upright axis curls it to the side the kick's rotation gives.
	[Fact]
	public void SpinCurlsTheBallAndTheAirSlowsIt()
	{
		SoccerBall plain = Kick(0), curled = Kick(4);
		Assert.Equal(0, plain.GetX(), 3);
		Assert.InRange(curled.GetX(), 0.3, 2);
		Assert.InRange(plain.GetVy(), 20, 29);
		Assert.InRange(plain.GetZ(), 0.5, 1.8);
	}

	// 30 m/s along the pitch, 10 degrees up, from the penalty spot to the goal line; spin in turns a second.
	static SoccerBall Kick(double spin)
	{
		double a = 10 * System.Math.PI / 180;
		SoccerBall b = new SoccerBall(0, 43.9, 0.27, 0, 30 * System.Math.Cos(a), 30 * System.Math.Sin(a), 0, 0.43, 0.038, 1.2, 0.25, 0, 0,
			0, 0, 1, spin * 2 * System.Math.PI, 0.11, 294);
		while (b.GetY() < 55) b.UpdateLocationAndVelocity(0.02);
		return b;
	}
}
