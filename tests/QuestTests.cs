/*
 * Tests quests taken from the wood sign: picking a quest, completing it for coins and diamonds,
 * goals that grow with the level, progress in total versus in one run, the timer to the next quest
 * and the rating prompt. TapSign writes every quest key to the save, relaunches, starts a run and
 * taps the sign, returning what the sign shows. Some tests then set GameMananger fields directly
 * to finish a quest or end the timer without waiting.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class QuestTests
{
	// A save past the tutorial, with the given values, launched again; then Play and a tap on the sign.
	static string TapSign(Game game, int level, int available, int active, int quest, float goal, float progress, double timerHours, int rated = 0)
	{
		game.PastTutorial(level, () => {
			PlayerPrefs.SetInt("QuestAvailable", available);
			PlayerPrefs.SetInt("QuestActive", active);
			PlayerPrefs.SetInt("CurActiveQuest", quest);
			PlayerPrefs.SetFloat("PreQuest01", quest);
			PlayerPrefs.SetFloat("CurQuestGoal", goal);
			PlayerPrefs.SetFloat("CurQuestProgress", progress);
			PlayerPrefs.SetFloat("CurQuestRewardCoins", 100f);
			PlayerPrefs.SetFloat("CurQuestRewardDiamonds", 2f);
			// DateTime.ToString uses the current culture, so the first test writes the timer in
			// one culture and reads it back in another.
			PlayerPrefs.SetString("questTimer", DateTime.Now.AddHours(timerHours).ToString());
			PlayerPrefs.SetInt("RatedGame", rated);
		});
		// The waits let the run start and the sign open before the screen dump.
		return game.Play("wait 1", "tap Play_Btn", "wait 1", "tap WoodSign(Clone)", "wait 1", "show");
	}

	[Fact]
	public void SignGivesAQuestThatTheRunCompletesForCoinsDiamondsAndATimerThatAChangeOfCultureKeeps()
	{
		// The culture is restored in finally so later tests keep it. Tests run one at a time, as
		// set in Game.cs.
		CultureInfo culture = CultureInfo.CurrentCulture;
		using (Game game = new Game())
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
			// With the quest available, none active and the timer an hour past, tapping the sign
			// gives quest 5 with a goal of 100.
			string sign = TapSign(game, 1, 1, 0, -1, 0f, 0f, -1);
			Assert.Contains("speechText: Travel 100 meters  / this run", sign);
			Assert.Equal(1, PlayerPrefs.GetInt("QuestActive"));
			Assert.Equal(5, PlayerPrefs.GetInt("CurActiveQuest"));
			Assert.Equal(100f, PlayerPrefs.GetFloat("CurQuestGoal"));

			// Setting the score to the goal completes the quest within 3 s. Starting from zero,
			// that pays exactly 100 coins and 2 diamonds, and the sign switches to a countdown
			// starting at 11:59.
			GameMananger.curScore = 100f;
			string run = game.Play("wait 3", "show");
			Assert.Contains("[questCompleteAnim]  state QuestComplete_Reveal", run);
			Assert.Contains("questCompleteCoinText: 100", run);
			Assert.Contains("questCompleteDiamondText: 2", run);
			Assert.Contains("speechText: 11:59:", run);
			Assert.Equal(100f, GameMananger.totalCash);
			Assert.Equal(2f, GameMananger.totalDiamonds);
			Assert.False(GameMananger.questAvailable || GameMananger.questActive);
			// DateTime.Parse under ko-KR must read the string the game wrote, and the timer must
			// lie within the 12 hours ahead.
			TimeSpan left = DateTime.Parse(PlayerPrefs.GetString("questTimer")) - DateTime.Now;
			Assert.InRange(left.TotalHours, 11.99, 12.0);

			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			game.Launch();
			// After relaunching under en-US the saved timer must still parse. The lower bound of
			// 11.98 allows for the time the test takes.
			Assert.InRange((GameMananger.dateTimeQuestAvailable - DateTime.Now).TotalHours, 11.98, 12.0);
			Assert.False(GameMananger.questAvailable);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void QuestCompletedJustBeforeDeathCountsTheRunOnce()
	{
		using (Game game = new Game())
		{
			TapSign(game, 1, 1, 0, -1, 0f, 0f, -1);
			GameMananger.curScore = 100f;
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			game.Play("wait 1");
			// The quest completes at 100 before the death. The run's distance is expected to be
			// added once, so the total equals curScore exactly.
			Assert.True(GameMananger.questJustComplete);
			player.position = new Vector3(player.position.x, -15f, 0f);
			Assert.Contains("[Death Menu] RevealDeath", game.Play("wait 4", "show"));
			Assert.Equal(GameMananger.curScore, GameMananger.aTotalDistance);
			Assert.Equal(GameMananger.curScore, PlayerPrefs.GetFloat("aProgressTotalDistance"));
		}
	}

	[Theory]
	[InlineData(5, 0, "Pick up 0/20 coins  / in total.")]
	[InlineData(6, 2, "Land on 0/30 platforms  / in total.")]
	[InlineData(10, 5, "Travel 200 meters  / this run")]
	[InlineData(11, 1, "Pick up 20 coins  / this run.")]
	[InlineData(11, 3, "Land on 10 platforms  / this run.")]
	public void QuestGoalScalesWithTheLevel(int level, int quest, string text)
	{
		using (Game game = new Game())
			Assert.Contains("speechText: " + text, TapSign(game, level, 1, 1, quest, 1000f, 0f, -1));
	}

	[Theory]
	[InlineData(4, 500f, 490f, true)]
	[InlineData(5, 100f, 90f, false)]
	public void InTotalProgressAddsTheSavedProgressAndThisRunProgressDoesNot(int quest, float goal, float saved, bool completes)
	{
		using (Game game = new Game())
		{
			TapSign(game, 1, 1, 1, quest, goal, saved, -1);
			GameMananger.curScore = 12f;
			game.Play("wait 1.5");
			Assert.Equal(!completes, GameMananger.questActive);
			Assert.Equal(completes ? 100f : 0f, GameMananger.totalCash);
		}
	}

	[Fact]
	public void InTotalProgressIsKeptAfterDeathAndShownOnTheNextTap()
	{
		using (Game game = new Game())
		{
			// Quest 4 shows the saved 40 of 500. After a short run and a fall, the saved progress
			// must have grown, and the next tap must show it with no decimals.
			Assert.Contains("speechText: Travel 40/500 meters", TapSign(game, 1, 1, 1, 4, 500f, 40f, -1));
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			game.Play("tap 1500 500", "wait 1");
			player.position = new Vector3(player.position.x, -15f, 0f);
			game.Play("wait 1");
			Assert.True(PlayerPrefs.GetFloat("CurQuestProgress") > 40f);
			string next = game.Play("wait 2", "tap Play_Btn", "wait 3", "tap WoodSign(Clone)", "wait 1", "show");
			Assert.Contains("speechText: Travel " + PlayerPrefs.GetFloat("CurQuestProgress").ToString("F0") + "/500 meters", next);
		}
	}

	[Fact]
	public void TimerCountsDownAndThenANewScaledQuestIsAvailable()
	{
		using (Game game = new Game())
		{
			// Level 11, no quest available, timer 12 hours ahead and rated already, so the sign
			// shows the countdown and not the rating prompt.
			string sign = TapSign(game, 11, 0, 0, 5, 0f, 0f, 12, 1);
			Assert.Contains("speechHeaderText: Next quest in:", sign);
			Assert.Contains("speechText: 11:59:5", sign);
			// Ending the timer now puts the sign back to idle. The next tap gives a quest other
			// than 5, records 5 in prevQuest02, and scales the reward to 400 coins and 2 diamonds.
			GameMananger.dateTimeQuestAvailable = DateTime.Now;
			Assert.Contains("state WoodSign_Idle", game.Play("wait 1.1", "show"));
			Assert.Contains("speechHeaderText: Quest", game.Play("tap WoodSign(Clone)", "wait 1", "show"));
			Assert.NotEqual(5, GameMananger.curQuestId);
			Assert.Equal(5f, GameMananger.prevQuest02);
			Assert.Equal(400f, PlayerPrefs.GetFloat("CurQuestRewardCoins"));
			Assert.Equal(2f, PlayerPrefs.GetFloat("CurQuestRewardDiamonds"));
		}
	}

	[Theory]
	[InlineData(-1, 1, true)]
	[InlineData(1, 1, false)]
	[InlineData(1, 0, false)]
	public void QuestIsAvailableOnLoadOnceTheTimerHasPassed(double timerHours, int savedAvailable, bool available)
	{
		using (Game game = new Game())
		{
			game.Launch();
			PlayerPrefs.SetInt("QuestAvailable", savedAvailable);
			PlayerPrefs.SetString("questTimer", DateTime.Now.AddHours(timerHours).ToString());
			game.Launch();
			Assert.Equal(available, GameMananger.questAvailable);
		}
	}

	[Theory]
	[InlineData(5, 0, true)]
	[InlineData(4, 0, false)]
	[InlineData(5, 1, false)]
	public void SignAsksForARatingFromLevelFiveUntilRated(int level, int rated, bool asks)
	{
		using (Game game = new Game())
		{
			string sign = TapSign(game, level, 0, 0, 5, 0f, 0f, 12, rated);
			Assert.Contains(asks ? "speechHeaderText: Like the game?" : "speechHeaderText: Next quest in:", sign);
			GameMananger.dateTimeQuestAvailable = DateTime.Now;
			Assert.Contains("state WoodSign_Idle", game.Play("wait 1.1", "show"));
			string tap = game.Play("tap RateUs_Btn", "wait 1");
			Assert.Equal(asks, tap.Contains("URL opened: https://play.google.com/store/apps/details?id=com.CalneLor.GrappleGuy"));
			Assert.Equal(asks ? 1 : rated, PlayerPrefs.GetInt("RatedGame"));
		}
	}
}
