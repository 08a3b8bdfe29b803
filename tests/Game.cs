// Plays the game as `dotnet run --project play` does: a launch on a save file of the test's own, then
// commands through the host's own code, with what the game printed kept for the test to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	/// <summary>
	/// GetTempFileName creates an empty file. Deleting it lets the first launch find no save and
	/// act as a first launch.
	/// </summary>
	public readonly string SaveFile = Path.GetTempFileName();
	readonly StringBuilder printed = new StringBuilder();

	public Game()
	{
		File.Delete(SaveFile);
		// This variable is shared by the whole process, which is why the assembly turns off
		// parallel tests.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", SaveFile);
		Engine.Output = line => printed.AppendLine(line);
	}

	// A launch (as a new process would have it) on this game's save file.
	public Game Launch(int seed = 1)
	{
		Host.Launch(seed);
		return this;
	}

	// A first launch, its save then set past the tutorial at this level (and by edit), and a second launch.
	public Game PastTutorial(int level, Action edit = null)
	{
		Launch();
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetInt("playerLevel", level);
		if (edit != null) edit();
		return Launch();
	}

	// Runs commands, one a line, and returns what was printed meanwhile (show's lines too).
	public string Play(params string[] commands)
	{
		printed.Clear();
		// Stops at the first command that Host.Run reports as failed; the commands after it are
		// not run.
		foreach (string c in commands) if (!Host.Run(c)) break;
		return printed.ToString();
	}

	public string Screen() { return Play("show"); }

	public void Dispose()
	{
		// Output goes back to the console so later prints don't land in this disposed game's
		// buffer.
		Engine.Output = Console.WriteLine;
		File.Delete(SaveFile);
	}
}
