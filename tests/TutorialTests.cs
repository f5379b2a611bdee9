using UnityEngine;
using Xunit;

public class TutorialTests
{
	// A swipe starting low (heightPC < 0.27) passes trial 1; one starting at mid-height misses the band of trial 2.
	const string Pass1 = "swipe 960 100 960 700 100", MidSwipe = "swipe 960 500 960 900 100";

	static Vector3 BallPosition() { return GameObject.Find("soccer_ball").transform.position; }

	[Fact]
	public void PassGivesGreenCrossAndFliesTheBallThenMissGivesRedCross()
	{
		using (HostFixture f = new HostFixture()) {
			Assert.Contains("Tutorial/title: Your trial", f.Run("scene Tutorial", "show"));
			string shown = f.Run("frames 200", "show");
			Assert.Contains("ruleText: #1 A high shot, then a low one.", shown);
			Assert.Contains("helpText: Swipe from the ball towards the goal.", shown);

			shown = f.Run(Pass1, "frames 20", "show");
			Assert.Contains("Tutorial/greencross", shown);
			Assert.True(BallPosition().z > 45 && BallPosition().y > 0.3f, "ball at " + BallPosition());
			Assert.True(GameObject.Find("soccer_ball").GetComponent<TutorialBall>().isShot);

			// Once the ball is in, the next trial places it again and reads swipes: a mid-height start misses its band.
			shown = f.Run("frames 130", "show");
			Assert.Contains("description: Start your swipe halfway up the screen for low shots.", shown);
			Assert.Equal(46f, BallPosition().z);
			shown = f.Run(Pass1, "show");
			Assert.Contains("Tutorial/redcross", shown);
			Assert.DoesNotContain("Tutorial/greencross", shown);
			Assert.Equal(46f, BallPosition().z);
		}
	}

	[Fact]
	public void ThreeMissesMoveOnAndTheLastTrialOpensTransferOffers()
	{
		using (HostFixture f = new HostFixture()) {
			f.Run("scene Tutorial", "frames 200", MidSwipe, MidSwipe, MidSwipe);
			Assert.Contains("description: Start your swipe halfway up the screen for low shots.", f.Run("show"));
			f.Run(Pass1, Pass1, Pass1, MidSwipe, MidSwipe, MidSwipe);
			Assert.Contains("ruleText: #2 Again: a high shot, then a low one.", f.Run("show"));
			string shown = f.Run(Pass1, Pass1, Pass1, "show");
			Assert.Contains("title: Trial over", shown);
			Assert.Contains("scene: TransferOffersSummary", f.Run("frames 130", "show"));
		}
	}

	// Opened with no engine, the tutorial makes its own (the shot power comes from it); no swipe is read while the ball flies.
	[Fact]
	public void StandaloneTrialMakesItsEngineAndReadsNoSwipeWhileTheBallFlies()
	{
		using (HostFixture f = new HostFixture()) {
			Object.Destroy(GameObject.Find("SSEngine"));
			f.Run("frames 1");
			Assert.Null(GameObject.Find("SSEngine"));
			f.Run("scene Tutorial", "frames 200");
			Assert.NotNull(GameObject.Find("SSEngine").GetComponent<SSEngine>());
			Assert.Contains("Tutorial/greencross", f.Run(Pass1, "show"));
			Assert.DoesNotContain("Tutorial/redcross", f.Run(MidSwipe, "show"));
		}
	}
}
