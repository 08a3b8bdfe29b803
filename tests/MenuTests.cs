/*
 * Checks the start menu: status bar, locked shop, Play buttons, settings that persist across
 * launches, pause, the back key and the social buttons. Saved prepares a save past the tutorial
 * with 40 coins. Launched records what a launch prints, which Game.Play can't return because it
 * clears its buffer at the start of each call. Menu and Music fetch scene parts by name for direct
 * checks.
 */
using System;
using System.Text;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A save past the tutorial at this level, loaded by a second launch.
	static Game Saved(Game game, int level)
	{
		// The 40 coins are what the status bar is expected to show.
		return game.PastTutorial(level, () => PlayerPrefs.SetFloat("TotalCash", 40f));
	}

	/// <summary>
	/// Wraps Engine.Output to copy each line into a local buffer while still forwarding it to the
	/// previous output, then restores that output after the launch.
	/// </summary>
	static string Launched(Game game)
	{
		StringBuilder lines = new StringBuilder();
		Action<string> output = Engine.Output;
		Engine.Output = line => { lines.AppendLine(line); output(line); };
		game.Launch();
		Engine.Output = output;
		return lines.ToString();
	}

	static DeathMenu Menu() { return GameObject.Find("Death Menu").GetComponent<DeathMenu>(); }
	static AudioSource Music() { return GameObject.Find("GeneralSounds").GetComponent<GeneralSounds>().myAudioSource; }

	[Fact]
	public void FirstLaunchShowsATipAndSavesAndTheNextLaunchUnlocksUpgradesAndCountsHeroes()
	{
		using (Game game = new Game())
		{
			string launch = Launched(game);
			// One of five tips, ending in a period or an exclamation mark, must be printed on the
			// line just before scene 1 loads. The \r? accepts both line endings.
			Assert.Matches("LoadingInfoText: (Use this to increase your gravity|Every hero have different traits|Compare your score with the world|Can you collect all the stars|The 'Super Shiny' upgrade gives you diamonds)[.!]\r?\nScene loaded: 1", launch);
			Assert.Equal(0, PlayerPrefs.GetInt("FirstLoad"));
			Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
			Assert.Equal(1, PlayerPrefs.GetInt("playerLevel"));
			Assert.True(PlayerPrefs.HasKey("questTimer"));
			Assert.False(GameMananger.upgradesUnlocked);
			// Level 5 and the CharUnlock03 key are expected to unlock upgrades and raise the hero
			// count to 2 on the next launch.
			PlayerPrefs.SetInt("playerLevel", 5);
			PlayerPrefs.SetInt("CharUnlock03", 1);

			Assert.Contains("statusBarLevelText: Level: 5", game.Launch().Screen());
			Assert.True(GameMananger.upgradesUnlocked);
			Assert.Equal(2, GameMananger.charactersOwned);
		}
	}

	[Fact]
	public void StartScreenShowsTheStatusAndPlayStartsTheRunButTheLockedShopOpensNothing()
	{
		using (Game game = new Game())
		{
			string start = Saved(game, 2).Play("wait 0.2", "show");
			Assert.Contains("statusBarLevelText: Level: 2", start);
			Assert.Contains("statusBarCoinsText: 40", start);
			// Level 2 with no XP shows 0% of the bar.
			Assert.Contains("xpBarText: 2  (0%)", start);

			// At level 2 the shop is still locked (it unlocks at level 3), so its button leaves
			// the start screen in place.
			string shop = game.Play("tap Char_Btn", "wait 1", "show");
			Assert.Contains("[Death Menu] RevealStart", shop);
			Assert.DoesNotContain("RevealShop", shop);

			string run = game.Play("tap Play_Btn", "wait 1", "show");
			Assert.False(GameMananger.menuActive);
			Assert.Contains("[GameGUI] GameGUIVisible", run);
		}
	}

	[Fact]
	public void StartMenuPlayButtonRevealsTheGui()
	{
		using (Game game = new Game())
		{
			string screen = Saved(game, 1).Play("tap Play_Btn_Start", "wait 1", "show");
			Assert.Contains("[StartMenu] Remove", screen);
			Assert.Contains("[GameGUI] GameGUIVisible", screen);
		}
	}

	[Fact]
	public void SettingsFlipSoundsAndAutoAimAndTheNextLaunchKeepsThem()
	{
		using (Game game = new Game())
		{
			// A fresh save starts with sounds on, so the music is playing.
			game.Launch().Play("wait 0.5");
			Assert.True(Music().isPlaying);
			Assert.Contains("[Death Menu] RevealOptions", game.Play("tap Settings_Btn", "wait 0.5", "show"));
			string off = game.Play("tap Sounds_Btn", "tap AutoAim_Btn", "show");
			DeathMenu menu = Menu();
			Assert.False(GameMananger.sounds);
			Assert.False(GameMananger.autoAim);
			Assert.DoesNotContain("GeneralSounds: playing", off);
			Assert.Contains("soundCheckBox: sprite checkBoxIcons1", off);
			// The test expects checkBoxIcons[1] as the sprite for an unchecked setting, here
			// AutoAim.
			Assert.Same(menu.checkBoxIcons[1], menu.autoAimCheckBox.sprite);
			Assert.Contains("[Death Menu] RevealStart", game.Play("tap Exit_Btn", "wait 0.5", "show"));
			// The settings are expected in the save as 0 once the options screen is left.
			Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
			Assert.Equal(0, PlayerPrefs.GetInt("AutoAim"));

			// The next launch must read both settings back, so the sound box shows the unchecked
			// icon and no music plays.
			game.Launch().Play("wait 0.5");
			menu = Menu();
			Assert.False(GameMananger.sounds);
			Assert.False(GameMananger.autoAim);
			Assert.Same(menu.checkBoxIcons[1], menu.soundCheckBox.sprite);
			Assert.False(Music().isPlaying);
		}
	}

	[Fact]
	public void PauseButtonStopsAndRestartsGameTime()
	{
		using (Game game = new Game())
		{
			// Pausing before the run starts leaves the time scale at 1.
			Saved(game, 1).Play("tap PauseButton");
			Assert.Equal(1f, GameMananger.timeScale);
			// During a run the pause button sets the time scale to 0, and the hero's x stays the
			// same through the next second.
			game.Play("tap Play_Btn", "wait 1", "tap 1400 500", "wait 1", "tap PauseButton");
			Assert.Equal(0f, GameMananger.timeScale);
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			float x = player.position.x;
			game.Play("wait 1");
			Assert.Equal(x, player.position.x);

			game.Play("tap PauseButton", "wait 0.5");
			Assert.Equal(1f, GameMananger.timeScale);
			// Tapping pause again resumes time, and the hero moves on from the same x.
			Assert.True(player.position.x > x);
		}
	}

	[Fact]
	public void BackKeyAsksToQuitAndDeclineReturnsAndAcceptQuits()
	{
		using (Game game = new Game())
		{
			// On a fresh launch, Escape asks whether to quit.
			string ask = game.Launch().Play("key Escape", "wait 0.5", "show");
			Assert.Contains("RevealQuitConfirm", ask);
			Assert.Contains("shopConfirmHeaderText: Quit game?", ask);
			string back = game.Play("tap Decline_Btn", "wait 0.5", "show");
			Assert.DoesNotContain("RevealQuitConfirm", back);
			Assert.Contains("[mainButtonsAnim] RevealButtons", back);

			// Accepting asks the engine to quit, and the status bar is no longer printed.
			string quit = game.Play("key Escape", "wait 0.5", "tap Accept_Btn", "show");
			Assert.Contains("Quit", quit);
			Assert.DoesNotContain("statusBarLevelText", quit);
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void BackKeyOnTheDeathScreenReturnsToTheStartScreen()
	{
		using (Game game = new Game())
		{
			Saved(game, 1).Play("tap Play_Btn", "wait 1");
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			// The hero is moved below the fall line to end the run without input.
			player.position = new Vector3(player.position.x, -11f, 0f);
			Assert.Contains("[Death Menu] RevealDeath", game.Play("wait 2.5", "show"));
			string start = game.Play("key Escape", "wait 2", "show");
			Assert.Contains("[Death Menu] RevealStart", start);
			Assert.DoesNotContain("RevealDeath", start);
		}
	}

	[Fact]
	public void SocialButtonsOpenTheirPagesButHideDuringTheTutorial()
	{
		using (Game game = new Game())
		{
			// On a fresh save the tutorial is on and the button is hidden, so the tap finds
			// nothing. After Saved, both social buttons open their pages.
			Assert.Contains("Nothing to tap named Button_Instagram", game.Launch().Play("tap Button_Instagram"));
			string opened = Saved(game, 1).Play("tap Button_Instagram", "tap Button_Twitter");
			Assert.Contains("URL opened: instagram://user?username=example_studio", opened);
			Assert.Contains("URL opened: twitter://user?user_id=1000000000000000000", opened);
		}
	}
}
