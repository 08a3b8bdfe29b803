// Scene 1's level: the spawner, the five heroes, platforms, hooks, coins, diamonds, the wood sign,
// backgrounds, the Tut Bot and the tutorial boxes, the info marks and the other world parts.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Reads the character database through menu.shopItemRef.charDatabaseRef, so BuildMenus must
	/// have set both before this runs.
	/// </summary>
	static void BuildLevel(Camera cam, DeathMenu menu, GameGUI gameGui, GeneralSounds sounds, Score score, BackgroundRender bg)
	{
		GameObject spawnerObj = Kit.Obj("Spawner");
		Spawner_Player spawner = Kit.Add<Spawner_Player>(spawnerObj);
		SpawnCharacters spawnChars = Kit.Add<SpawnCharacters>(spawnerObj);
		Character_Database database = menu.shopItemRef.charDatabaseRef;
		spawner.databaseRef = database; spawner.gameGuiRef = gameGui;
		spawner.spawnTrigger = Kit.Obj("SpawnTrigger");

		// Info marks, tips and the popup text.
		InfoMark_Spawner infoMarks = Kit.Make<InfoMark_Spawner>("InfoMark_Spawner");
		infoMarks.deathMenuRef = menu; infoMarks.spawnerRef = spawner;
		infoMarks.tipsDatabaseRef = Kit.Make<Tips_Database>("Tips_Database");
		// Fill runs before the Animator is added, so the popup's children exist first; it sits on
		// the camera at (0, 4, 5).
		PopupText popup = Kit.Fill(Kit.Make<PopupText>("PopupText", cam.transform, 0, 4, 5));
		popup.anim = Kit.Add<Animator>(popup.gameObject);
		infoMarks.popupRef = popup; spawner.pupupRef = popup;
		infoMarks.infoObj = Kit.Prefab(Kit.Obj("InfoObject"));
		Kit.Fill(Kit.Add<InfoObject>(infoMarks.infoObj));
		for (int i = 0; i < 4; i++)
		{
			// Four tutorial infos stand in the world at x 0, 20, 40 and 60, height 6;
			// tutorialInfoList is not null because Kit.Add gives empty lists.
			InfoObject info = Kit.Fill(Kit.Make<InfoObject>("TutorialInfo" + (i + 1), null, 20f * i, 6f));
			infoMarks.tutorialInfoList.Add(info);
		}
		spawner.infoMarkRef = infoMarks;
		gameGui.infoMarkRef = infoMarks;

		// World prefabs.
		spawner.coinObj = Pickup("Coin");
		spawner.diamondObj = Pickup("Diamond");
		spawner.hookTypes = new GameObject[3];
		// Hook prefabs for types 0, 1 and 2, stored at the matching index.
		for (int i = 0; i < 3; i++) spawner.hookTypes[i] = Hook(i);
		spawner.groundPlatformObj = Kit.Prefab(Kit.Obj("GroundPlatform"));
		// One ground strip 2000 units wide, tagged Platform.
		Kit.Box(spawner.groundPlatformObj, 2000f, 2f, false, "Platform");
		// Well below the ground that catches a fall, DeathPlatform loads scene 0 if the player reaches it.
		DeathPlatform deathPlatform = Kit.Make<DeathPlatform>("DeathPlatform", spawner.groundPlatformObj.transform, 0, -20f);
		// A trigger, so reaching it reports an overlap instead of standing on it.
		Kit.Box(deathPlatform.gameObject, 200f, 2f, true);
		spawner.arrowDownObj = Kit.Prefab(Kit.Obj("ArrowDown"));
		Kit.Add<SpriteRenderer>(spawner.arrowDownObj);
		spawner.signObj = WoodSign();
		// An empty child of the spawner object, which needs no components.
		spawner.coinPosAssigner = Kit.Obj("CoinPosAssigner", spawnerObj.transform);
		spawner.tutBotChar = TutBot(menu);
		// Trigger boxes of different sizes; each built by TutorialBox with one allowed hit.
		spawner.releaseBoxObj = TutorialBox("ReleaseBox", 2f, 4f);
		spawner.jumpBoxObj = TutorialBox("JumpBox", 1f, 2f);
		spawner.shootBoxObj = TutorialBox("ShootBox", 0.5f, 4f);
		spawner.gravityIncreaseBoxObj = TutorialBox("GravityIncreaseBox", 1f, 4f);
		spawner.gravityNormalBoxObj = TutorialBox("GravityNormalBox", 1f, 4f);
		spawner.completeTutorialBoxObj = TutorialBox("CompleteTutorialBox", 1f, 4f);

		GameObject startPlatform = Platform("StartPlatform", 10f, DeSpawner.objType.StartPlatform);
		// Renamed so the start platform's trigger can be told apart from the other platforms'
		// "PlatformTrigger" children.
		startPlatform.GetComponent<DeSpawner>().platformTrigger.name = "PlatformTrigger_Start";
		GameObject[] platforms = new GameObject[5];
		float[] widths = { 6f, 4f, 6f, 7f, 8f };
		// Each platform's width comes from the same index: Platform1 is 6 wide, Platform2 is 4, up
		// to Platform5 at 8.
		for (int i = 0; i < 5; i++) platforms[i] = Platform("Platform" + (i + 1), widths[i], DeSpawner.objType.Platform);
		GameObject[] backgrounds = new GameObject[3];
		// Each background gets an ExtendRight child 20 units to its right.
		for (int i = 0; i < 3; i++) { backgrounds[i] = Kit.Prefab(Kit.Obj("Background" + (i + 1))); Kit.Obj("ExtendRight", backgrounds[i].transform, 20f, 0, 0); Kit.Add<SpriteRenderer>(backgrounds[i]); }
		GameObject[] foregrounds = new GameObject[3];
		for (int i = 0; i < 3; i++) { foregrounds[i] = Kit.Prefab(Kit.Obj("Foreground" + (i + 1))); Kit.Add<SpriteRenderer>(foregrounds[i]); }
		GameObject bgFog = Kit.Prefab(Kit.Obj("BgFog"));
		Kit.Add<SpriteRenderer>(bgFog);
		GameObject frontFog = Kit.Prefab(Kit.Obj("FrontFog"));
		Kit.Add<MeshRenderer>(frontFog);
		SortingLayer fogLayer = Kit.Add<SortingLayer>(frontFog);
		// The front fog draws on the "Foreground" sorting layer at order 5.
		fogLayer.sortingLayerName = "Foreground"; fogLayer.sortingOrder = 5;
		GameObject backgroundTexture = Kit.Prefab(Kit.Obj("BackgroundTexture"));
		Kit.Add<SpriteRenderer>(backgroundTexture);

		// The five heroes, in Character_Database's order.
		string[] heroes = { "Grapple Guy", "Tut Bot", "Ryu", "Igor", "Moon Guy" };
		spawnChars.allCharacters = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Player_Info info = Hero(heroes[i]);
			// Every hero gets the same platform, background, foreground and fog prefabs, not
			// copies of its own.
			info.startPlatform = startPlatform; info.platforms = platforms; info.backgroundsObjs = backgrounds; info.foregroundObjs = foregrounds;
			info.backgroundTexture = backgroundTexture; info.bgFog = bgFog; info.frontFog = frontFog;
			spawnChars.allCharacters[i] = info.gameObject;
		}
		spawnChars.deathMenuRef = menu; spawnChars.databaseRef = database; spawnChars.bgRef = bg; spawnChars.camObj = cam.gameObject;
		// The gravity button's Animator comes from the GUI built in BuildMenus.
		spawnChars.infoMarkRef = infoMarks; spawnChars.gravityBtnAnim = gameGui.gravityBtnAnim;

	}

	static GameObject Pickup(string kind)
	{
		// The kind is both the prefab name and its tag; "Coin" builds a coin and every other kind
		// builds a diamond.
		GameObject g = Kit.Prefab(Kit.Obj(kind));
		Kit.Box(g, 1f, 1f, true, kind);
		Kit.Add<Animator>(g);
		if (kind == "Coin")
		{
			Coin c = Kit.Fill(Kit.Add<Coin>(g));
			// Fill has to run first: it gives myTextMesh a child object, and the text Animator
			// goes on that child.
			c.anim = g.GetComponent<Animator>(); c.textAnim = Kit.Add<Animator>(c.myTextMesh.gameObject); c.audioSource = Kit.Add<AudioSource>(g);
			c.coinValue = 1f; c.coinPickupSoundVolume = 0.5f;
		}
		else
		{
			Diamond d = Kit.Fill(Kit.Add<Diamond>(g));
			d.anim = g.GetComponent<Animator>(); d.textAnim = Kit.Add<Animator>(d.myTextMesh.gameObject); d.audioSource = Kit.Add<AudioSource>(g);
			d.diamondValue = 1f; d.diamondPickupSoundVolume = 0.5f;
		}
		return g;
	}

	static GameObject Hook(int type)
	{
		// Named Hook1 to Hook3; lifeTime falls with type, 5, 4 and 3 seconds.
		GameObject g = Kit.Prefab(Kit.Obj("Hook" + (type + 1)));
		Hooks h = Kit.Add<Hooks>(g);
		h.hookCol = Kit.Box(g, 1f, 1f, false, "Hook");
		h.anim = Kit.Add<Animator>(g);
		h.audioSource = Kit.Add<AudioSource>(g);
		h.hookType = type; h.lifeTime = 5f - type;
		// Fill comes after the collider, Animator and AudioSource are set, because it fills only
		// fields that are still empty; lineAnim is one it creates, and it starts hidden.
		Kit.Fill(h);
		h.lineAnim.gameObject.SetActive(false);
		DeSpawner d = Kit.Add<DeSpawner>(g);
		d.myType = DeSpawner.objType.Hook;
		return g;
	}

	static GameObject Platform(string name, float width, DeSpawner.objType type)
	{
		GameObject g = Kit.Prefab(Kit.Obj(name));
		Kit.Box(g, width, 1f, false, "Platform");
		Kit.Add<SpriteRenderer>(g);
		// The platform box is 1 high, so its top is at 0.5; a 0.25-high trigger centred at 0.625
		// covers 0.5 to 0.75, a thin strip on the top surface.
		GameObject trigger = Kit.Obj("PlatformTrigger", g.transform, 0, 0.625f);
		Kit.Box(trigger, width, 0.25f, true, "PlatformTrigger");
		// On the Ignore Raycast layer, the trigger does not stop raycasts aimed at the platform.
		trigger.layer = Physics.IgnoreRaycastLayer;
		DeSpawner d = Kit.Add<DeSpawner>(g);
		d.myType = type; d.platformTrigger = trigger;
		return g;
	}

	static GameObject WoodSign()
	{
		GameObject g = Kit.Prefab(Kit.Obj("WoodSign"));
		Kit.Box(g, 1.5f, 2f, false, "Button");
		// Two attention sprites are made; rateUsBtn comes from Fill, is moved 3 units up, gets its
		// own tappable box and is renamed from the field name.
		Sign s = Kit.Fill(Kit.Add<Sign>(g), "attentionSprites:2");
		s.woodSignAnim = Kit.Add<Animator>(g);
		s.rateUsBtn.transform.localPosition = new Vector3(0, 3f, 0);
		Kit.Box(s.rateUsBtn, 1.5f, 1f, false, "Button");
		s.rateUsBtn.name = "RateUs_Btn";
		return g;
	}

	static GameObject TutorialBox(string name, float w, float h)
	{
		GameObject g = Kit.Prefab(Kit.Obj(name));
		Kit.Box(g, w, h, true);
		// Raycasts pass through the box; only overlaps with it count.
		g.layer = Physics.IgnoreRaycastLayer;
		TutorialReleaseBox box = Kit.Add<TutorialReleaseBox>(g);
		box.maxHits = 1;
		return g;
	}

	static void RaySpots(GameObject g)
	{
		// Four empty children at the object's origin; TutBot collects whatever children exist when
		// this runs.
		foreach (string spot in new[] { "RaySpot_UpLeft", "RaySpot_UpRight", "RaySpot_DownLeft", "RaySpot_DownRight" }) Kit.Obj(spot, g.transform);
	}

	static GameObject Weapon(string name)
	{
		GameObject w = Kit.Prefab(Kit.Obj(name));
		// A small trigger on the Ignore Raycast layer; RopePoint sits a quarter unit toward the
		// camera.
		Kit.Box(w, 0.5f, 0.5f, true);
		w.layer = Physics.IgnoreRaycastLayer;
		Kit.Obj("RopePoint", w.transform, 0, 0, -0.25f);
		Kit.Add<MeshRenderer>(w);
		return w;
	}

	static Player_Info Hero(string name)
	{
		GameObject g = Kit.Prefab(Kit.Obj(name));
		// Every hero prefab is tagged Player and gets a 1 by 2 solid box.
		g.tag = "Player";
		BoxCollider col = Kit.Box(g, 1f, 2f);
		RaySpots(g);
		Player_Controller control = Kit.Add<Player_Controller>(g);
		Player_Info info = Kit.Add<Player_Info>(g);
		Player_Slinger slinger = Kit.Add<Player_Slinger>(g);
		Player_Buttons buttons = Kit.Add<Player_Buttons>(g);
		Collisions collisions = Kit.Add<Collisions>(g);
		Player_Pickup pickup = Kit.Add<Player_Pickup>(g);
		Kit.Add<LineRenderer>(g);
		control.anim = Kit.Add<Animator>(g);
		control.audioSource = Kit.Add<AudioSource>(g);
		control.trailRend = Kit.Make<TrailRenderer>("Trail", g.transform);
		control.playerCollider = col; control.collisionsRef = collisions;
		control.ropeLength = 5f; control.rotGravity = 10f; control.fallingRotSpeed = 200f; control.moveSpeedStart = 2f; control.runAccelerationSpeed = 0.5f;
		control.pointerOnPlayerObj = Kit.Prefab(Kit.Obj("PlayerPointer", null, 0, 0f, -7f));
		Kit.Make<TextMesh>("PointerText", control.pointerOnPlayerObj.transform);
		// Info's references and weapon are set before Kit.Fill(info), so Fill leaves them and
		// fills only the fields still empty.
		info.infoRef = info; info.slingRef = slinger; info.controlRef = control; info.collisionsRef = collisions;
		info.weaponObj = Weapon(name + " Weapon");
		Kit.Fill(info);
		info.jumpSoundVolume = 0.5f; info.crashSoundVolume = 0.5f; info.landingSoundVolume = 0.5f; info.shootSoundVolume = 0.5f;
		info.frontSpeedOffset = 2f; info.bgSpeedOffset = 2f; info.frontSpawnMinY = -5f; info.frontSpawnMaxY = 5f;
		slinger.infoRef = info; slinger.controlRef = control;
		slinger.handPos = Kit.Obj("HandPos", g.transform, 0.5f, 0.3f);
		slinger.ropeHandPos = Kit.Obj("RopeHandPos", g.transform, 0.5f, 0.3f);
		// The slinger's hit sound is a new blank clip, not one made by Fill.
		slinger.hookHitSound = new AudioClip();
		collisions.playerObj = g; collisions.playerControllerRef = control; collisions.infoRef = info;
		pickup.controlRef = control;
		// The camera is looked up by its MainCamera tag at build time, so it must carry that tag
		// before the heroes are built.
		HeroParts(g, slinger, control.anim, GameObject.FindGameObjectWithTag("MainCamera"));
		return info;
	}

	static GameObject TutBot(DeathMenu menu)
	{
		GameObject root = Kit.Prefab(Kit.Obj("TutBot"));
		Kit.Box(root, 1f, 2f);
		Tutorial_Controller bot = Kit.Add<Tutorial_Controller>(root);
		Tutorial_Trigger trigger = Kit.Add<Tutorial_Trigger>(root);
		trigger.tutControlRef = bot;
		bot.playerObj = root;
		RaySpots(root);
		// Right after RaySpots the root has only the four ray spots as children, so the list gets
		// exactly those; moving this below the later Obj and Make calls would add more.
		foreach (Transform spot in root.transform) bot.rayPosList.Add(spot.gameObject);
		bot.audioSource = Kit.Add<AudioSource>(root);
		bot.lineRend = Kit.Add<LineRenderer>(root);
		bot.trailRend = Kit.Make<TrailRenderer>("Trail", root.transform);
		bot.playerAnim = Kit.Add<Animator>(root);
		bot.weaponSpot = Kit.Obj("WeaponSpot", root.transform, 0.5f, 0.3f);
		bot.slingObjPrefab = Weapon("TutBot Weapon");
		// The bot's own ground strip is 400 wide, separate from the spawner's 2000-wide ground.
		bot.groundPlatform = Kit.Prefab(Kit.Obj("TutGroundPlatform"));
		Kit.Box(bot.groundPlatform, 400f, 2f, false, "Platform");
		bot.arrowDownObj = Kit.Prefab(Kit.Obj("TutArrowDown"));
		bot.tutorialWallObj = Kit.Prefab(Kit.Obj("TutorialWall"));
		bot.speechBubbleAnim = Kit.Make<Animator>("SpeechBubble", root.transform, 0, 2.5f);
		bot.speechBubbleText = Kit.Make<TextMesh>("SpeechText", bot.speechBubbleAnim.transform);
		// The bot's movement numbers: sling speed 60, move 7, jump 13.5, gravity 23 times a
		// multiplier of 6, rotation gravity 10.
		bot.slingSpeed = 60f; bot.moveSpeed = 7f; bot.jumpSpeed = 13.5f; bot.gravity = 23f; bot.gravityMultiplier = 6f; bot.rotationGravity = 10f;
		bot.jumpSoundVolume = 0.5f; bot.landingSoundVolume = 0.5f; bot.shootSoundVolume = 0.5f;
		TutBotParts(root);
		return root;
	}
}
