// The two scenes of the game, built in code as the Unity editor's scene files would hold them:
// scene 0 (loading) and scene 1 (the game). Values the scripts leave to the scene are plain ones.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public static void BuildLoading()
	{
		Camera cam = Kit.Make<Camera>("Main Camera", null, 0, 0, -10);
		// Scripts that read Camera.main find this camera only through this tag. In the stubbed
		// engine, Camera.main looks for an active object tagged "MainCamera".
		cam.tag = "MainCamera";
		Kit.Make<ThisLoadsFirst>("ThisLoadsFirst");
		LoadingScreen loading = Kit.Make<LoadingScreen>("LoadingScreen");
		// The array length, the names list and the loop bound are all five. A name added to icons
		// needs both counts raised with it.
		loading.iconObjects = new GameObject[5];
		string[] icons = { "Icon_Gravity", "Icon_Heroes", "Icon_Leaderboards", "Icon_Stars", "Icon_SuperShiny" };
		for (int i = 0; i < 5; i++) { loading.iconObjects[i] = Kit.Prefab(Kit.Obj(icons[i])); Kit.Add<SpriteRenderer>(loading.iconObjects[i]); }
		loading.infoText = Kit.Make<TextMesh>("LoadingInfoText", loading.transform);
	}

	public static void BuildGame()
	{
		// Camera, with the GUI as its children so taps reach it.
		Camera cam = Kit.Make<Camera>("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.orthographicSize = Kit.HalfHeight;
		// Everything given gui as its parent below hangs off the camera's transform, so it keeps
		// its place on screen as the camera moves.
		Transform gui = cam.transform;
		GameObject backdrop = Kit.Obj("Backdrop", gui, 0, 0, 15);
		Kit.Box(backdrop, Kit.HalfWidth * 2f, Kit.HalfHeight * 2f);
		FollowCam follow = Kit.Add<FollowCam>(cam.gameObject);
		follow.camOffsetX = 6f; follow.camSpeed = 1f;
		Kit.Add<AudioSource>(cam.gameObject);
		Kit.Make<Animator>("CameraMan", gui);

		GeneralSounds sounds = Kit.Fill(Kit.Make<GeneralSounds>("GeneralSounds", gui));
		sounds.myAudioSource = Kit.Add<AudioSource>(sounds.gameObject);
		sounds.myAudioSource.volume = 0f;
		sounds.menuMusicVolume = 0.5f; sounds.actionMusicVolume = 0.5f; sounds.fadeTime = 0.5f; sounds.fadeInTime = 0.5f; sounds.fadeOutTime = 0.5f;

		// BuildMenus has to run before the level is built. From here on, the GameGUI used is the
		// one the death menu holds, not a newly made one.
		DeathMenu menu = BuildMenus(gui, sounds);
		GameGUI gameGui = menu.gameGuiRef;

		Score score = Kit.Make<Score>("Score");
		DeathWall wall = Kit.Make<DeathWall>("DeathWall");
		Kit.Box(wall.gameObject, 1f, 60f, true, "DeathWall");
		wall.followCamRef = follow;
		wall.deathWallRedObj = Kit.Obj("DeathWallRed", gui, 0, 0, 5);
		wall.deathWallRedRend = Kit.Add<SpriteRenderer>(wall.deathWallRedObj);
		wall.startSpeed = 1.5f; wall.maxOffset = 25f; wall.shortStopTime = 1f; wall.hitPower = 15f; wall.distBetweenRedAndWall = 10f; wall.speedIncreaseInterval = 100f;
		menu.deathWallRef = wall;

		BackgroundRender bg = Kit.Make<BackgroundRender>("BackgroundRender");
		// FollowCam and BackgroundRender each hold a reference to the other, and both links are
		// made here by hand.
		bg.followCamRef = follow; follow.bgRendRef = bg;
		bg.bgSpeedOffset = 0.5f; bg.bgStartOffsetX = -10f; bg.bgSpawnOffsetMin = 20f; bg.bgSpawnOffsetMax = 25f; bg.bgDespawnOffsetX = 40f;
		bg.frontSpawnOffsetMinX = 20f; bg.frontSpawnOffsetMaxX = 30f; bg.frontStartSpawnOffsetMin = 5f; bg.frontStartSpawnOffsetMax = 15f; bg.frontDespawnOffsetX = 40f;
		bg.extendRight = Kit.Obj("ExtendRight", bg.transform);

		// BuildLevel is given the objects made above, so it must come after them. BuildParts runs
		// last and adds the high-score line, the black background under gui, and the environment.
		BuildLevel(cam, menu, gameGui, sounds, score, bg);
		BuildParts(gui, sounds);
	}
}
