/*
 * Plays the tutorial from a fresh launch with timed taps and checks speech, guide texts, platform
 * spots and rewards along the way, then that the next Play runs without the bot. Jump builds the
 * script for one jump with fixed waits, and a second test checks that a fall or running past the
 * wall returns the hero to the last platform.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// One fixed screen tap used for every run, jump, shot and let-go in the tutorial.
	/// </summary>
	const string Tap = "tap 960 540";

	// One jump after the bot: tap to run, tap to jump, tap to shoot the hook, tap to let go; then, if
	// given, hold the Gravity Button to come down sooner; then wait for the bot's next jump.
	static string[] Jump(string run, string jump, string swing, string gravity, string after)
	{
		// Jump("0.2", "0.35", "1.2", null, "8.5") gives four taps separated by waits of 0.2, 0.35
		// and 1.2, then a wait of 8.5 and "show".
		List<string> c = new List<string> { Tap, "wait " + run, Tap, "wait " + jump, Tap, "wait " + swing, Tap };
		// The 0.02 wait separates the let-go tap from the start of the hold.
		if (gravity != null) c.AddRange(new[] { "wait 0.02", "hold Gravity Button", "wait " + gravity, "release" });
		c.Add("wait " + after);
		// Ending with "show" makes Play return the screen text the callers search.
		c.Add("show");
		return c.ToArray();
	}

	static Vector3 Hero() { return GameObject.FindGameObjectWithTag("Player").transform.position; }

	[Fact]
	public void TutorialPlaysFromPlayToGoodJobAndTheNextPlayRunsWithoutTheBot()
	{
		using (Game game = new Game())
		{
			// Launch rather than PastTutorial, so the save still starts in the tutorial.
			game.Launch();
			Assert.Contains("SpeechText: Hey there boy.", game.Play("wait 1", "tap Play_Btn", "wait 2.5", "show"));
			Assert.Contains("SpeechText: Let me jump first.", game.Play("wait 2", "show"));
			game.Play("wait 2.5");
			Assert.True(GameMananger.camOnTutBot);
			Assert.InRange(Camera.main.transform.position.x, 5f, 5.58f);

			string guide = game.Play("wait 1", "show");
			Assert.Contains("infoText: Tap to run", guide);
			Assert.DoesNotContain("RevealDeath", guide);
			Assert.Contains("infoText: When jumping: Tap to shoot", game.Play(Tap, "wait 10", "show"));
			// After the first run, the last platform stands at x 9.
			Assert.Equal(9f, GameMananger.prevPlatformPos.x, 2);
			Assert.Contains("infoText: Tap to run", game.Play(Jump("0.2", "0.35", "1.2", null, "8.5")));
			Assert.Contains("infoText: When running: Tap to jump", game.Play(Jump("0.8", "0.35", "0.7", null, "8.1")));
			Assert.Contains("SpeechText: It controls your gravity!", game.Play(Jump("0.35", "0.3", "1.72", null, "7.6")));
			Assert.True(GameMananger.gravityBtn);
			game.Play("wait 12.8");
			game.Play(Jump("0.75", "0.3", "1.2", "0.6", "8.15"));
			// Platform spots checked to two decimals after each jump that also uses gravity.
			Assert.Equal(102.72f, GameMananger.prevPlatformPos.x, 2);
			game.Play(Jump("0.3", "0.3", "0.95", "0.8", "5.4"));
			Assert.Equal(124.65f, GameMananger.prevPlatformPos.x, 2);

			string end = game.Play(Tap, "wait 0.42", Tap, "wait 2", Tap, "wait 6", "show");
			Assert.Contains("[Death Menu] RevealDeath", end);
			Assert.Contains("deathCurDist: GOOD JOB!", end);
			// Finishing clears the Tutorial key and grants at least 100 coins and 5 diamonds, with
			// 10 experience.
			Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
			Assert.True(PlayerPrefs.GetFloat("TotalCash") >= 100f && PlayerPrefs.GetFloat("TotalDiamonds") >= 5f);
			Assert.Equal(10f, GameMananger.playerExp);

			string next = game.Play("tap Play_Btn", "wait 2", "show");
			Assert.Contains("Scene loaded: 1", next);
			Assert.DoesNotContain("TutBot", next);
			Assert.False(GameMananger.tutorial);
		}
	}

	[Fact]
	public void AFallOrRunningPastTheWallPutsHimBackOnTheLastPlatform()
	{
		using (Game game = new Game())
		{
			game.Launch();
			// A long left swipe runs him off the start platform; he is put back at (0, 1.5) with
			// the slide tip showing.
			string fell = game.Play("wait 1", "tap Play_Btn", "wait 8", "swipe left", "wait 1.5", "release", "wait 1.5", "show");
			Assert.Contains("infoText: TIP: Slide to reverse", fell);
			Assert.Equal(0f, Hero().x, 3);
			Assert.Equal(1.5f, Hero().y, 3);

			game.Play("swipe left", "wait 0.5", "release");
			Assert.True(Hero().x < -1f);
			// The static wall target is set straight to -3 while the hero stands left of -1, and
			// 1.1 s later he is back at x 0.
			GameMananger.tutWallTargetPos = -3f;
			game.Play("wait 1.1");
			Assert.Equal(0f, Hero().x, 3);
		}
	}
}
