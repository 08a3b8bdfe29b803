/*
 * Drives the achievements screen through a saved game. Each test writes PlayerPrefs ints through
 * Saved and starts a Game past the tutorial. It then feeds that Game scripted taps, swipes, keys
 * and waits through Play, and checks the text that "show" dumps. The stage counters
 * CurAchievementStageNN, the star stage CurStarStage and the progress totals are the inputs. The
 * outputs checked are TotalDiamonds, TotalStars and the static fields of GameMananger. Every test
 * disposes its Game through a using block.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	// A save past the tutorial with the given ints (stages claimed, totals), read by a second launch.
	static Game Saved(params object[] keysAndValues)
	{
		return new Game().PastTutorial(1, () => {
			// Keys and values alternate, so entry i is a key and entry i + 1 is its value. Every
			// value must be a boxed int, since it is cast with (int) and stored with SetInt.
			for (int i = 0; i < keysAndValues.Length; i += 2) PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
		});
	}

	static float ScreenY(string name)
	{
		return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position).y;
	}

	[Fact]
	public void ClaimedStagesAddStarsThatPayDiamondsAndARunStopsWhileTheScreensAreOpen()
	{
		using (Game game = Saved("playerLevel", 10, "aProgressTotalDistance", 30000, "CurAchievementStage00", 1,
			"CurAchievementStage15", 1, "aProgressDiamondsFound", 5, "CurAchievementStage17", 2, "aProgressDailyQuests", 5))
		{
			string list = game.Play("tap Achievements_Btn", "wait 0.5", "show");
			Assert.Contains("[Death Menu] RevealAchievements", list);
			Assert.Contains("claimableText: 3", list);
			// Four claimed stages (00, 15 and two of 17) already give 70 of the 90 stars this bar
			// shows. The two claims below bring the total to 90.
			Assert.Contains("totalStarsText: 70\nstarsProgressText: 70/90", list);
			Assert.Contains("descriptionText: Travel total distance (2/5)\nprogressText: 30000/25000\nrewardText: 10", list);

			game.Play("tap Claim 0", "wait 0.5");
			// A negative screen y puts Claim 13 below the visible list. The swipe then scrolls it
			// into the 0..Screen.height range checked next.
			Assert.True(ScreenY("Claim 13") < 0);
			game.Play("swipe up", "release", "wait 1.5");
			Assert.InRange(ScreenY("Claim 13"), 0, Screen.height);
			string claimed = game.Play("tap Claim 13", "wait 1", "show");
			Assert.Contains("totalStarsText: 90", claimed);
			Assert.Contains("claimableText: 1", claimed);
			Assert.Contains("descriptionText: Get to the level (2/5)\nprogressText: 10/20\nrewardText: 20", claimed);

			// At 90 stars the star reward pays 10 diamonds and moves CurStarStage to 1. Each
			// tapped claim has advanced its own stage counter by one.
			game.Play("tap Claim Star Reward", "key Escape", "wait 0.5");
			Assert.Equal(10f, PlayerPrefs.GetFloat("TotalDiamonds"));
			Assert.Equal(1, PlayerPrefs.GetInt("CurStarStage"));
			Assert.Equal(2, PlayerPrefs.GetInt("CurAchievementStage00"));
			Assert.Equal(1, PlayerPrefs.GetInt("CurAchievementStage13"));
			Assert.Contains("[Death Menu] RevealStart", game.Screen());

			game.Play("tap Play_Btn", "wait 0.5", "tap 1500 300", "wait 0.5", "tap Icon_Achievements_256_POT");
			// A run's score must hold still while the achievements or controls screen is open, and
			// grow again once that screen closes. Escape also leaves timeScale at 1.
			float score = GameMananger.curScore;
			Assert.Contains("RevealAchievements", game.Play("wait 1", "show"));
			Assert.Equal(score, GameMananger.curScore);
			game.Play("tap Exit_Btn", "wait 0.5", "tap Icon_Characters_256_POT");
			Assert.True(GameMananger.curScore > score);
			score = GameMananger.curScore;
			Assert.Contains("RevealControls", game.Play("wait 1", "show"));
			Assert.Equal(score, GameMananger.curScore);
			game.Play("key Escape", "wait 0.5");
			Assert.Equal(1f, GameMananger.timeScale);
			Assert.True(GameMananger.curScore > score);
		}
	}

	[Fact]
	public void EachStageHasItsOwnGoalAndRewardUntilAllAreComplete()
	{
		using (Game game = Saved("playerLevel", 30, "CurAchievementStage13", 2, "CurAchievementStage00", 5, "aProgressTotalDistance", 2000000))
		{
			string list = game.Play("tap Achievements_Btn", "wait 0.5", "show");
			Assert.Contains("descriptionText: Get to the level (3/5)\nprogressText: 30/30\nrewardText: 30", list);
			Assert.Contains("descriptionText: Travel total distance\nprogressText: Complete\n", list);
			// A stage counter of 5 marks the distance achievement complete, so it shows no
			// progress numbers and has no Claim 0 object.
			Assert.Null(GameObject.Find("Claim 0"));
		}
	}

	[Fact]
	public void StarsAreTheRewardsOfTheClaimedStages()
	{
		using (Game game = Saved("TotalStars", 999, "CurAchievementStage00", 2, "CurAchievementStage13", 1, "CurAchievementStage17", 3))
		{
			game.Play("tap Achievements_Btn", "wait 0.5");
			// The saved TotalStars of 999 is not kept. The total is rebuilt from the 2 + 1 + 3
			// claimed stages, giving six rewards, and is written back as 145.
			Assert.Equal(5 + 10 + 10 + 20 + 40 + 60, GameMananger.totalStars);
			Assert.Equal(145f, PlayerPrefs.GetFloat("TotalStars"));
		}
	}

	[Fact]
	public void ClaimsBeforeTheGoalAreRefused()
	{
		using (Game game = Saved("aProgressGrappleGuyDistance", 1999))
		{
			game.Play("tap Achievements_Btn", "wait 0.5", "tap Claim 1", "tap Claim Star Reward", "wait 0.5");
			// A refused claim changes nothing: no stage counter, star stage, stars or diamonds.
			Assert.Equal(0, PlayerPrefs.GetInt("CurAchievementStage01"));
			Assert.Equal(0, PlayerPrefs.GetInt("CurStarStage"));
			Assert.Equal(0f, GameMananger.totalStars);
			Assert.Equal(0f, PlayerPrefs.GetFloat("TotalDiamonds"));
		}
	}

	[Fact]
	public void TheLastStarRewardIsClaimedAndThenAllAreComplete()
	{
		List<object> save = new List<object> { "CurStarStage", 5 };
		for (int i = 0; i < 18; i++) save.AddRange(new object[] { "CurAchievementStage" + i.ToString("00"), 5 });
		using (Game game = Saved(save.ToArray()))
		{
			// With all 18 stages at 5 and CurStarStage at 5, the last star reward (20 diamonds at
			// 1875 stars) is offered. Claiming it sets the star stage to 6 and the bar to
			// Complete.
			Assert.Contains("/1875\nstarsRewardText: 20", game.Play("tap Achievements_Btn", "wait 0.5", "show"));
			string claimed = game.Play("tap Claim Star Reward", "wait 0.5", "show");
			Assert.Equal(20f, PlayerPrefs.GetFloat("TotalDiamonds"));
			Assert.Equal(6, PlayerPrefs.GetInt("CurStarStage"));
			Assert.Contains("starsProgressText: Complete", claimed);
		}
	}

	[Fact]
	public void TheThirdStarRewardUnlocksMoonGuy()
	{
		using (Game game = Saved("CurStarStage", 2, "CurAchievementStage13", 5, "CurAchievementStage16", 5, "CurAchievementStage17", 5))
		{
			string list = game.Play("tap Achievements_Btn", "wait 0.5", "show");
			Assert.Contains("starsProgressText: 600/575\nstarsRewardText: 1", list);
			game.Play("tap Claim Star Reward", "wait 0.5");
			// The reward of 1 here is a character rather than diamonds. It is index 4 of
			// charUnlocks, saved under the key CharUnlock05, and TotalDiamonds stays at 0.
			Assert.True(GameMananger.charUnlocks[4]);
			Assert.Equal(1, PlayerPrefs.GetInt("CharUnlock05"));
			Assert.Equal(3, PlayerPrefs.GetInt("CurStarStage"));
			Assert.Equal(0f, PlayerPrefs.GetFloat("TotalDiamonds"));
		}
	}
}
