/*
 * Drives whole runs through the Game harness to check what follows a death: the death screen and
 * its level-up reward, the revive popup paid in diamonds or coins, and the XP needed per level.
 * Saved pushes a save past the tutorial with a chosen level, XP and diamond count, and relaunches
 * so the game reads them. Each test then plays command scripts, reads the printed screen dump, and
 * checks static GameMananger fields and PlayerPrefs keys. The last two tests call private
 * DeathMenu and GameMananger members directly, so they can check each reward row without playing
 * up to that level.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeathTests
{
	// From the start screen: run, jump, hook and swing on two hooks, land on a platform past 50 m, run off its end and fall.
	static readonly string[] LongRun = { "wait 1", "tap Play_Btn", "wait 1", "tap 960 300", "wait 0.6", "tap 960 300", "wait 0.3", "tap 960 300",
		"wait 1", "tap 960 300", "wait 0.6", "tap 960 300", "wait 0.9", "tap 960 300", "wait 1.8", "tap 960 300", "wait 1.7" };

	/// <summary>
	/// The edit runs between the two launches inside PastTutorial, so the XP and diamonds it writes
	/// are already on the save when the second launch loads it.
	/// </summary>
	static Game Saved(int level, float xp, float diamonds)
	{
		return new Game().PastTutorial(level, () => {
			PlayerPrefs.SetFloat("playerXp", xp);
			PlayerPrefs.SetFloat("TotalDiamonds", diamonds);
		});
	}

	/// <summary>
	/// Returns the named component of the first scene object with that name, or null when no name
	/// matches. A caller that reads a member of the result then fails with a NullReferenceException
	/// rather than an assertion.
	/// </summary>
	static T Part<T>(string name) where T : Component
	{
		foreach (GameObject g in Engine.SceneObjects()) if (g.name == name) return g.GetComponent<T>();
		return null;
	}

	[Fact]
	public void FallShowsResultsLevelsUpAndPlayStartsANewRun()
	{
		using (Game game = Saved(3, 33f, 0f))
		{
			// The test relies on one tap and a 4.2 s wait being enough for the hero to fall. The
			// closing show puts the screen dump into the returned text.
			string death = game.Play("wait 1", "tap Play_Btn", "wait 1", "tap 960 300", "wait 4.2", "show");
			Assert.Equal("FlashNow", Part<Animator>("DeathFlash").LastState);
			Assert.Contains("[Death Menu] RevealDeath", death);
			// The expected text is built from curScore after the run, formatted with no decimals,
			// so it matches only while nothing changes the score between the dump and this read.
			Assert.Contains("deathCurDist: " + GameMananger.curScore.ToString("F0"), death);
			Assert.Contains("best distance)", death);
			Assert.Contains("levelUpHeaderText: LEVEL UP!", death);
			// Level 3 with 33 XP is expected to reach level 4 on this run, and the menu offers 125
			// coins for it.
			Assert.Contains("levelUpText01: 125", death);
			// The total is read before Accept, so the check is relative and holds whatever cash
			// the save starts with.
			float cash = GameMananger.totalCash;
			game.Play("tap LevelUp_Accept_Btn", "wait 2");
			Assert.Equal(cash + 125f, GameMananger.totalCash);
			Assert.Contains("deathTotalCash: " + GameMananger.totalCash.ToString("F0"), game.Play("tap Play_Btn", "wait 0.8", "show"));
			// A further 1.2 s after Play on the death screen is expected to reload scene 1 and
			// start a new run.
			Assert.Contains("Scene loaded: 1", game.Play("wait 1.2"));
			Assert.Equal(4, PlayerPrefs.GetInt("playerLevel"));
			Assert.True(PlayerPrefs.GetFloat("HighScore") > 10f);
			// The best distance of this run is expected to be saved both as HighScore and under
			// char01Score.
			Assert.Equal(PlayerPrefs.GetFloat("HighScore"), PlayerPrefs.GetFloat("char01Score"));
			Assert.True(PlayerPrefs.GetFloat("aProgressTotalDistance") > 10f);
		}
	}

	[Fact]
	public void ReviveWithDiamondsCountsDownAtTheNearestHookAndTheRunGoesOn()
	{
		// Four diamonds is exactly the diamond price the popup shows. The save sets no coins, so
		// the 500-coin price can't be paid.
		using (Game game = Saved(4, 0f, 4f))
		{
			// LongRun ends in a fall and the revive popup. Tapping the coin button without enough
			// coins shows the refusal in red.
			string popup = game.Play(LongRun) + game.Play("tap Coin_Btn", "show");
			Assert.Contains("[Revive] revealPopup", popup);
			Assert.Contains("diamondPriceText: 4", popup);
			Assert.Contains("coinPriceText: 500", popup);
			Assert.Contains("infoText: Not enough coins!", popup);
			Assert.Equal(Color.red, Part<Revive>("Revive").infoText.color);
			// Paying with diamonds starts a countdown at 3.
			Assert.Contains("countDownText: 3", game.Play("tap Diamond_Btn", "wait 0.1", "show"));
			Player_Controller hero = Part<Revive>("Revive").controlRef;
			// Exact float equality means the hero is moved onto the x of one of the spawner's
			// active hooks, not just near it.
			Assert.Contains(hero.spawnerRef.activeHooks, h => h.transform.position.x == hero.transform.position.x);
			Assert.Contains("countDownText: 2", game.Play("wait 1", "show"));
			Assert.Contains("countDownText: 1", game.Play("wait 1", "show"));
			// About three seconds of countdown plus a margin. The run then goes on, and all 4
			// diamonds are spent: 4 - 4 = 0.
			game.Play("wait 1.6");
			Assert.True(GameMananger.playerAlive);
			Assert.False(GameMananger.menuActive);
			Assert.Equal(0f, PlayerPrefs.GetFloat("TotalDiamonds"));
			Assert.Equal(1f, GameMananger.aTotalRevivesUsed);
		}
	}

	[Fact]
	public void ReviveWithTooFewDiamondsSaysSoAndTimesOutToTheDeathScreen()
	{
		// Three diamonds is one below the price of 4.
		using (Game game = Saved(4, 0f, 3f))
		{
			string popup = game.Play(LongRun) + game.Play("tap Diamond_Btn", "show");
			Assert.Contains("infoText: Not enough diamonds!", popup);
			// With no payment the popup is expected to time out within 2.5 s and reveal the death
			// screen, leaving the diamonds at 3.
			Assert.Contains("[Death Menu] RevealDeath", game.Play("wait 2.5", "show"));
			Assert.Equal(3f, GameMananger.totalDiamonds);
		}
	}

	[Fact]
	public void XpThatExactlyFillsTheBarLevelsUpSavesAndFreesTheButtons()
	{
		// Level 2 needs 22.5 XP (see the SetLevel theory below). The save holds 12.5, and the test
		// expects the 100 m run to add what fills the bar exactly.
		using (Game game = Saved(2, 12.5f, 0f))
		{
			game.Play("wait 1", "tap Play_Btn", "wait 1");
			// The score is set directly and the hero is dropped far below the screen, so the run
			// ends in a fall without any input.
			GameMananger.curScore = 100f;
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			player.position = new Vector3(player.position.x, -15f, 0f);
			Assert.Contains("levelUpHeaderText: LEVEL UP!", game.Play("wait 4", "show"));
			game.Play("tap LevelUp_Accept_Btn", "wait 1");
			Assert.Equal(3, PlayerPrefs.GetInt("playerLevel"));
			// An exact fill leaves no XP to carry over, so the saved XP is 0.
			Assert.Equal(0f, PlayerPrefs.GetFloat("playerXp"));
			// Escape on the death screen must still return to the start screen after the level-up
			// popup has closed.
			Assert.Contains("[Death Menu] RevealStart", game.Play("key Escape", "wait 2", "show"));
		}
	}

	/// <summary>
	/// Each row gives the next level, its coin and diamond reward, and the two reward texts. Levels
	/// 3 and 5 unlock the shop and the upgrades instead of paying, so they show "Unlocked" and no
	/// currency.
	/// </summary>
	[Theory]
	[InlineData(2, 100f, 0f, "100", "")]
	[InlineData(3, 0f, 0f, "Unlocked", "SHOP!")]
	[InlineData(5, 0f, 0f, "Unlocked", "UPGRADES!")]
	[InlineData(7, 175f, 2f, "175", "2")]
	[InlineData(15, 450f, 10f, "450", "10")]
	[InlineData(16, 500f, 0f, "500", "")]
	[InlineData(20, 500f, 10f, "500", "10")]
	public void LevelUpShowsTheNextLevelsRewardAndAcceptAddsIt(int next, float coins, float diamonds, string text01, string text02)
	{
		using (Game game = new Game())
		{
			game.Launch();
			DeathMenu menu = Part<DeathMenu>("Death Menu");
			// The level is set one below, so SetLevelUpInfo describes the reward for reaching
			// next.
			GameMananger.playerLevel = next - 1;
			float cash = GameMananger.totalCash, gems = GameMananger.totalDiamonds;
			// Both methods are private and take no arguments, so they are found with the Instance
			// and NonPublic flags and invoked with null. If one is renamed, GetMethod returns null
			// and Invoke throws.
			typeof(DeathMenu).GetMethod("SetLevelUpInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
			Assert.Equal(text01, menu.levelUpText01.text);
			Assert.Equal(text02, menu.levelUpText02.text);
			// The launch starts at level 1 with both flags false, so only the row that reaches
			// level 3 or 5 sets its flag.
			Assert.Equal(next == 3, GameMananger.shopUnlocked);
			Assert.Equal(next == 5, GameMananger.upgradesUnlocked);
			typeof(DeathMenu).GetMethod("LevelUpAcceptBtn", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
			Assert.Equal(cash + coins, GameMananger.totalCash);
			Assert.Equal(gems + diamonds, GameMananger.totalDiamonds);
		}
	}

	/// <summary>
	/// Each row gives a level and the XP its next level needs. Precision 1 rounds both values to
	/// one decimal place, so for example 174.86 matches any value that rounds to 174.9.
	/// </summary>
	[Theory]
	[InlineData(2, 22.5)]
	[InlineData(8, 174.86)]
	[InlineData(13, 793.71)]
	[InlineData(14, 820.52)]
	[InlineData(15, 850)]
	[InlineData(40, 1000)]
	public void SetLevelGivesTheXpOfTheNextLevel(int level, double nextXp)
	{
		using (Game game = new Game())
		{
			game.Launch();
			// The same level is assigned and passed in, and the last assert checks that SetLevel
			// doesn't change it.
			GameMananger.SetLevel(GameMananger.playerLevel = level);
			Assert.Equal(nextXp, GameMananger.nextLvlExp, 1);
			Assert.Equal(level, GameMananger.playerLevel);
		}
	}
}
