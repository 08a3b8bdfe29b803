// The start: does the host's part of Unity. It registers the two scenes, loads scene 0 and plays
// frames from commands typed on standard input (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The spot where a finger stays down between commands, or null when none is down; "hold" and
	/// "swipe" set it, "release" clears it, and Frames reads it every frame.
	/// </summary>
	static Vector2? held;
	/// <summary>
	/// False until the first frame of a hold has sent its Began touch; after that, later frames
	/// send Stationary or Moved instead.
	/// </summary>
	static bool heldStarted;
	/// <summary>
	/// How far a held finger moves each frame: zero for "hold", a direction times 20 pixels for
	/// "swipe".
	/// </summary>
	static Vector2 swipeDelta;
	/// <summary>
	/// Unit vectors for the four words "swipe" accepts; any other word falls through to the
	/// unknown-command message.
	/// </summary>
	static readonly Dictionary<string, Vector2> Directions = new Dictionary<string, Vector2> {
		{ "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) }, { "up", new Vector2(0, 1) }, { "down", new Vector2(0, -1) } };

	public static void Main(string[] args)
	{
		int seed = Environment.TickCount;
		// "--seed N" replaces the tick-count seed, and the last one given wins; a trailing
		// "--seed" with no value is ignored because the loop needs a following argument.
		for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		Launch(seed);
		string line;
		// Commands run until standard input ends or Run returns false, either for "quit" or
		// because the game asked to quit.
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}

	// A new launch: the game's static values as a fresh process has them, the save read again, Random
	// seeded, scene 0 loaded (its screen shown once) and played until the game scene stands.
	public static void Launch(int seed)
	{
		// Statics are reset before the save is reloaded and scenes registered, so nothing from a
		// previous launch's run leaks into the new one.
		FreshStatics();
		PlayerPrefs.Reload();
		UnityEngine.Random.InitState(seed);
		held = null;
		Engine.RegisterScene(0, Scenes.BuildLoading);
		Engine.RegisterScene(1, Scenes.BuildGame);
		Engine.Start(0);
		Show();
		// At most 30 frames are played; if scene 0 has not switched to scene 1 by then, Launch
		// returns anyway and commands play from scene 0.
		for (int i = 0; i < 30 && Engine.LoadedLevel == 0; i++) Frame(null);
	}

	/// <summary>
	/// Each static field with the value it had at the first launch.
	/// </summary>
	static List<KeyValuePair<FieldInfo, object>> initialStatics;
	static void FreshStatics()
	{
		// The first call only records values; every later call writes them back.
		if (initialStatics == null)
		{
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			List<Type> types = new List<Type>(typeof(GameMananger).Assembly.GetTypes());
			// Types with no namespace or in a UnityEngine namespace are left out, so the engine's
			// own state is not rewound.
			foreach (Type t in typeof(Engine).Assembly.GetTypes()) if (t.Namespace != null && !t.Namespace.StartsWith("UnityEngine")) types.Add(t);
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> s in initialStatics) s.Key.SetValue(null, Copy(s.Value));
	}
	/// <summary>
	/// Arrays are cloned when recorded and again when restored, so writes into a restored array
	/// never reach the snapshot; any other reference is put back as the same object.
	/// </summary>
	static object Copy(object v) { return v is Array a ? a.Clone() : v; }

	// Runs one command; false when the program should end.
	public static bool Run(string line)
	{
		// Runs of spaces count as one separator, so "tap   Play_Btn" works, and a blank line does
		// nothing.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "tap":
				Vector2 at = Spot(w);
				Frame(new Touch { position = at, phase = TouchPhase.Began });
				// A tap is two frames at one spot: Began, then Ended.
				Frame(new Touch { position = at, phase = TouchPhase.Ended });
				break;
			case "hold":
				// A new hold replaces any finger already held without sending Ended for it.
				held = Spot(w); heldStarted = false; swipeDelta = Vector2.zero;
				Frames(1);
				break;
			case "swipe":
				Vector2 d;
				if (w.Length < 2 || !Directions.TryGetValue(w[1], out d)) goto default;
				// A swipe starts at the screen centre and plays six frames: Began, then five Moved
				// frames of 20 pixels each, so "swipe right" ends 100 pixels right of centre
				// unless clamped; the finger stays down until "release".
				held = new Vector2(Screen.width / 2, Screen.height / 2); heldStarted = false; swipeDelta = d * 20f;
				Frames(6);
				break;
			case "release":
				// Ended is sent at the last held spot, which after a swipe is where the movement
				// stopped.
				if (held.HasValue) { Vector2 p = held.Value; held = null; Frame(new Touch { position = p, phase = TouchPhase.Ended }); }
				break;
			case "key":
				KeyCode key;
				if (w.Length < 2 || !Enum.TryParse(w[1], out key)) goto default;
				Input.PressKey(key);
				Frames(1);
				break;
			case "wait":
				float seconds;
				if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) goto default;
				// Time is counted at 60 frames per second: "wait 0.5" plays 30 frames, and a
				// negative or tiny time plays none.
				Frames((int)Math.Round(seconds * 60f));
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Engine.Output("Unknown command: " + line);
				break;
		}
		// Even after a valid command, a quit asked for by the game ends the loop.
		return !Engine.QuitRequested;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++)
		{
			if (!held.HasValue) { Frame(null); continue; }
			Touch t = new Touch { position = held.Value, phase = heldStarted ? TouchPhase.Stationary : TouchPhase.Began };
			// A moved spot is clamped and written back to held, so the next frame moves on from
			// there; deltaPosition still reports the full 20 pixels when clamping cut the step
			// short.
			if (heldStarted && swipeDelta != Vector2.zero) { t.phase = TouchPhase.Moved; t.deltaPosition = swipeDelta; t.position = OnScreen(held.Value + swipeDelta); held = t.position; }
			heldStarted = true;
			Frame(t);
		}
	}

	// A finger stays on the screen.
	static Vector2 OnScreen(Vector2 p) { return new Vector2(Math.Max(1f, Math.Min(Screen.width - 1f, p.x)), Math.Max(1f, Math.Min(Screen.height - 1f, p.y))); }

	static void Frame(Touch? touch)
	{
		// A frame with no touch clears the touches, so a tap's Ended is seen for exactly one
		// frame.
		if (touch.HasValue) Input.SetTouches(touch.Value); else Input.SetTouches();
		Engine.Step();
	}

	// The screen spot of a named object's collider (or the pixel x y given).
	static Vector2 Spot(string[] w)
	{
		float x, y;
		// Exactly two numbers are taken as a pixel spot; anything else is joined back into a name,
		// so "tap Gravity Button" finds the object named "Gravity Button".
		if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return new Vector2(x, y);
		string name = string.Join(" ", w, 1, w.Length - 1);
		// The first active object with that name and a BoxCollider wins; its collider centre goes
		// from local space to world space to screen pixels through the main camera.
		foreach (GameObject g in Engine.SceneObjects())
			if (g.name == name && g.activeInHierarchy && g.GetComponent<BoxCollider>() != null)
				return Camera.main.WorldToScreenPoint(g.transform.TransformPoint(g.GetComponent<BoxCollider>().center));
		Engine.Output("Nothing to tap named " + name);
		// An unknown name gives a point well off the screen, so the frames still run but touch
		// nothing.
		return new Vector2(-1000, -1000);
	}

	// The renderer stand-in: what the screen holds.
	public static void Show()
	{
		// One object can print several lines: its text, its true animator bools and last state,
		// its sprite and its playing clip.
		foreach (GameObject g in Engine.SceneObjects())
		{
			if (!g.activeInHierarchy) continue;
			TextMesh t = g.GetComponent<TextMesh>();
			if (t != null && !string.IsNullOrEmpty(t.text)) Engine.Output(g.name + ": " + t.text.Replace("\n", " / "));
			Animator a = g.GetComponent<Animator>();
			if (a != null)
			{
				string bools = string.Join(",", a.TrueBools());
				if (bools.Length > 0 || a.LastState != null) Engine.Output("[" + g.name + "] " + bools + (a.LastState != null ? " state " + a.LastState : ""));
			}
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			if (r != null && r.sprite != null) Engine.Output(g.name + ": sprite " + r.sprite.name);
			AudioSource sound = g.GetComponent<AudioSource>();
			if (sound != null && sound.isPlaying) Engine.Output(g.name + ": playing " + (sound.clip != null ? sound.clip.name : ""));
		}
	}
}
