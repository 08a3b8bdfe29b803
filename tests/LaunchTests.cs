/*
 * Checks launching: a first launch on an empty save writes the first-load and tutorial flags, and
 * a second launch shows edited save keys. It also checks that malformed commands print an error
 * without stopping the script.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchShowsStartScreenAndSecondLaunchLoadsTheSave()
	{
		using (Game game = new Game())
		{
			string first = game.Launch().Screen();
			Assert.Contains("statusBarLevelText: Level: 1", first);
			Assert.Equal(0, PlayerPrefs.GetInt("FirstLoad"));
			Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
			PlayerPrefs.SetInt("playerLevel", 3);
			PlayerPrefs.SetFloat("TotalCash", 250f);

			string second = game.Launch().Screen();
			Assert.Contains("statusBarLevelText: Level: 3", second);
			Assert.Contains("statusBarCoinsText: 250", second);
			Assert.True(GameMananger.shopUnlocked);
		}
	}

	[Fact]
	public void MistypedCommandsAreReportedAndThePlayGoesOn()
	{
		using (Game game = new Game())
		{
			string printed = game.Launch().Play("swipe", "key Escpe", "key", "wait", "key Escape", "wait 1", "show");
			// The first four commands are malformed. The split count minus one gives the number of
			// error lines, and the later Escape still opens the quit prompt.
			Assert.Equal(4, printed.Split("Unknown command:").Length - 1);
			Assert.Contains("shopConfirmHeaderText: Quit game?", printed);
		}
	}
}
