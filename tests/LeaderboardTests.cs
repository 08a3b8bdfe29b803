/*
 * Tests the leaderboard against a board file of tab-separated name, score and hero lines, found
 * through the path in GAMESPARKS_FILE. Each test gets its own Game and board path. Dispose clears
 * both environment variables so a later test doesn't inherit the user or the board. LaunchAs
 * writes the save keys that decide what gets posted and relaunches as the given user.
 * OpenLeaderboard taps through to the board and returns the screen dump, and Rows builds the text
 * the dump is expected to contain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LeaderboardTests : IDisposable
{
	readonly string board = Path.GetTempFileName();
	readonly Game game = new Game();

	public LeaderboardTests()
	{
		// GetTempFileName creates an empty file. Deleting it makes a missing board the starting
		// state, which the tests check with File.Exists.
		File.Delete(board);
		Environment.SetEnvironmentVariable("GAMESPARKS_FILE", board);
	}

	public void Dispose()
	{
		game.Dispose();
		File.Delete(board);
		Environment.SetEnvironmentVariable("GAMESPARKS_FILE", null);
		Environment.SetEnvironmentVariable("FB_USER", null);
	}

	// A launch as this Facebook user, on a save past the tutorial with this high score made by this hero.
	void LaunchAs(string user, float highScore, int hero, float prePosted = 0f)
	{
		// Only the first call launches to create the save, so a second LaunchAs in the same test
		// edits and reuses that save.
		if (!File.Exists(game.SaveFile)) game.Launch();
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetFloat("HighScore", highScore);
		PlayerPrefs.SetFloat("PrePostedScore", prePosted);
		// Writes char01Score to char05Score, with hero as a zero-based index. For example, hero 2
		// gives char03Score the full high score and the other four half of it, so only one hero
		// holds the best score.
		for (int i = 0; i < 5; i++) PlayerPrefs.SetFloat("char0" + (i + 1) + "Score", i == hero ? highScore : highScore / 2f);
		Environment.SetEnvironmentVariable("FB_USER", user);
		game.Launch();
	}

	string OpenLeaderboard() { return game.Play("wait 0.2", "tap Leaderboards_Btn", "wait 1", "show"); }

	// The board's rows from name, score and hero triples: texts, hero icon and the crowns of ranks 1-3.
	static string Rows(params string[] rows)
	{
		List<string> lines = new List<string>();
		// Steps three strings at a time, with rank counting from 1. Ranks 1 to 3 also get
		// crownSprites0 to crownSprites2, so Rows("A", "1", "0") gives one row with crown 0.
		for (int i = 0, rank = 1; i < rows.Length; i += 3, rank++)
			lines.Add("entryName: " + rows[i] + "\nentryScore: " + rows[i + 1] + "\nentryRank: " + rank + ".\ncurCharIcon: sprite charIcons" + rows[i + 2]
				+ (rank <= 3 ? "\ncrownRend: sprite crownSprites" + (rank - 1) : ""));
		return string.Join("\n", lines);
	}

	[Fact]
	public void TwoLaunchesAsTwoPlayersShareTheBoard()
	{
		File.WriteAllText(board, "Carol\t300\t4\nDave\t90\t0\n");
		LaunchAs("Alice", 250, 2);
		OpenLeaderboard();
		LaunchAs("Bob", 180, 1);
		string screen = OpenLeaderboard();
		Assert.Contains("[Death Menu] RevealLeaderboards", screen);
		// The second user's 180 ranks third, behind the seeded 300 and the first user's 250, which
		// was posted on the first open.
		Assert.Contains("myRankText: 3.\nmyScoreText: 180", screen);
		Assert.Contains(Rows("Carol", "300", "4", "Alice", "250", "2", "Bob", "180", "1", "Dave", "90", "0"), screen);
		// Four rows are shown but only three crowns.
		Assert.Equal(3, screen.Split("crownRend: sprite").Length - 1);

		Transform list = GameObject.Find("Leaderboard").GetComponent<LeaderboardScore>().parentObj.transform;
		float top = list.localPosition.y;
		// Swiping up and releasing is expected to move the list up.
		game.Play("swipe up", "release", "wait 0.5");
		Assert.True(list.localPosition.y > top);

		File.AppendAllText(board, "Eve\t500\t3\n");
		// An entry added to the file after the board opened must appear once the menu is left and
		// the keys are pressed, pushing this user from rank 3 to rank 4.
		screen = game.Play("tap Exit_Btn", "key T", "key E", "wait 0.5", "show");
		Assert.Contains("[Death Menu] RevealStart", screen);
		Assert.Contains("myRankText: 4.", screen);
		Assert.Contains(Rows("Eve", "500", "3", "Carol", "300", "4"), screen);
	}

	[Fact]
	public void TheHeroOfTheBestScoreIsPostedWithTheHighScore()
	{
		LaunchAs("Alice", 420, 3);
		OpenLeaderboard();
		// The posted line carries the hero index whose score equals the high score, and
		// PrePostedScore is raised to 420.
		Assert.Equal("Alice\t420\t3", File.ReadAllText(board).Trim());
		Assert.Equal(420f, PlayerPrefs.GetFloat("PrePostedScore"));
	}

	[Fact]
	public void NoPostWhenTheHighScoreIsNotAboveThePostedOne()
	{
		// A high score equal to the posted one triggers no post, so no board file is created. The
		// rank then comes from the user's own entry alone.
		LaunchAs("Alice", 200, 0, 200);
		string screen = OpenLeaderboard();
		Assert.False(File.Exists(board));
		Assert.Contains("myRankText: 1.\nmyScoreText: 200", screen);
		// Pressing P writes the entry anyway.
		game.Play("key P", "wait 0.5");
		Assert.Equal("Alice\t200\t0", File.ReadAllText(board).Trim());
	}

	[Fact]
	public void LongNamesAreCutAfter22Letters()
	{
		// The seeded 25-character name is shown whole, while the 29-character login name is cut to
		// its first 22 characters plus an ellipsis.
		File.WriteAllText(board, "Twenty-five letters long!\t100\t0\n");
		LaunchAs("Bartholomew Montgomery-Smythe", 250, 0);
		string screen = OpenLeaderboard();
		Assert.Contains(Rows("Bartholomew Montgomery...", "250", "0", "Twenty-five letters long!", "100", "0"), screen);
	}

	[Fact]
	public void CancelledLoginSaysInternetErrorAndGoesBackToTheStartScreen()
	{
		// An empty user name makes the login fail.
		LaunchAs("", 250, 0);
		string screen = game.Play("wait 0.2", "tap Leaderboards_Btn", "wait 0.5", "show");
		Assert.Contains("loadingText: Internet error.", screen);
		Assert.Contains("[Death Menu] RevealStart", screen);
		Assert.False(File.Exists(board));
		// Pressing E after the failure must not throw, and the entry is marked as received, so
		// nothing waits on it.
		Assert.DoesNotContain("Exception", game.Play("key E", "wait 0.2"));
		Assert.True(GameMananger.myEntryRecievd);
	}
}
