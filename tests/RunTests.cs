/*
 * Drives the endless run by scripted input and checks what the controls, the level, the death wall
 * and the pickups leave in scene objects and static GameMananger fields. Each test opens a Game
 * through Endless, which writes save integers before launch and taps Play, and disposes it when
 * its using block ends. Player, Spawner and Put find scene objects and move them. Fly and Coins
 * build on those helpers to place the player or coins straight where a case needs them instead of
 * steering there by input.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// The endless run's controls, its level and its pickups.
public class RunTests
{
	/// <summary>
	/// One fixed screen tap used for every run, jump, hook shot and let-go; which of these it does
	/// depends on the player's state when it lands, as the first test's sequence shows.
	/// </summary>
	const string Air = "tap 1200 500";

	// A save past the tutorial (with the given "key=value" entries), launched, Play tapped.
	static Game Endless(params string[] save)
	{
		// The 1 fills the same slot that ShopTests.Saved fills with its level. Each entry is split
		// at '=' into a key and an int value, so "HighScore=5" stores 5 under HighScore; a value
		// that is not an integer makes int.Parse throw.
		Game game = new Game().PastTutorial(1, () => {
			foreach (string s in save) PlayerPrefs.SetInt(s.Split('=')[0], int.Parse(s.Split('=')[1]));
		});
		// Every test in this class starts from here, two seconds after Play was tapped.
		game.Play("tap Play_Btn", "wait 2");
		return game;
	}

	/// <summary>
	/// Looked up again on each call, so it returns whichever object carries the Player tag at that
	/// moment.
	/// </summary>
	static Player_Controller Player() { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Controller>(); }
	static Spawner_Player Spawner() { return GameObject.Find("Spawner").GetComponent<Spawner_Player>(); }
	/// <summary>
	/// Sets the position outright with z forced to 0, so the object jumps there without crossing
	/// the space in between.
	/// </summary>
	static void Put(Component c, float x, float y) { c.transform.position = new Vector3(x, y, 0); }

	[Fact]
	public void TapsRunJumpHookSwingAndLetGoWhileTheScoreCountsTheDistance()
	{
		using (Game game = Endless("HighScore=5"))
		{
			Player_Controller p = Player();
			// A left swipe held 0.3 s carries the runner past x -2.5, and the release leaves him
			// standing with no horizontal speed.
			game.Play("swipe left", "wait 0.3", "release", "wait 0.2");
			Assert.True(p.transform.position.x < -2.5f && p.moveAmount.x == 0f);
			// The screen is taken while the button is still held, before the release.
			Assert.Contains("[CameraMan] Gravity", game.Play("hold Gravity Button", "wait 0.2", "show", "release"));

			// The first tap sets the run speed to 10.
			game.Play(Air, "wait 0.5");
			Assert.Equal(10f, p.moveAmount.x);
			// The second tap jumps, and the third shoots the hook that he is swinging on 0.6 s
			// later.
			game.Play(Air, "wait 0.3", Air, "wait 0.6");
			Assert.Equal(Player_Info.States.Swinging, p.infoRef.curState);
			Assert.Equal(Player_Slinger.SlingStates.Hooked, p.slingRef.curSlingState);
			// After 0.5 s more on the hook, a tap lets go and he is in the air again.
			game.Play("wait 0.5", Air, "wait 0.1");
			Assert.Equal(Player_Info.States.InAir, p.infoRef.curState);

			string screen = game.Screen();
			Assert.Contains("[HighScoreLine] NewHighscore", screen);
			// Takes the text after "scoreText: " up to the line end; the invariant culture reads
			// '.' as the decimal point, so "scoreText: 17.3" gives 17.3.
			float score = float.Parse(screen.Split("scoreText: ")[1].Split('\n')[0], CultureInfo.InvariantCulture);
			// Because the save held a high score of 5, passing it shows the NewHighscore line.
			Assert.True(score > 15f && Camera.main.transform.position.x > 10f);
		}
	}

	[Fact]
	public void LevelSpawnsAheadAtTheTriggerScrollsTheBackgroundsAndHooksExplodeAndComeBack()
	{
		using (Game game = Endless())
		{
			Player_Controller p = Player();
			Spawner_Player spawner = Spawner();
			// Snapshot of spawner, backdrops and camera before the run, so the later checks
			// compare movement rather than absolute spots.
			Transform bg = GameObject.Find("Background1(Clone)").transform, fg = GameObject.Find("Foreground1(Clone)").transform;
			float next = spawner.transform.position.x, bgX = bg.position.x, fgX = fg.position.x, camX = Camera.main.transform.position.x;
			game.Play(Air, "wait 0.6");
			Assert.True(spawner.transform.position.x > next && spawner.spawnTrigger.transform.position.x > p.transform.position.x);
			float cam = Camera.main.transform.position.x - camX;
			// The background must move right by more than 0.3 of the camera's travel while the
			// foreground moves left; for a camera shift of 10 the background has to gain more than
			// 3.
			Assert.True(bg.position.x - bgX > 0.3f * cam && fg.position.x < fgX);

			// Run, jump, hook, then hang on the hook for 1.5 s until it starts to blink.
			game.Play(Air, "wait 0.3", Air, "wait 1.5");
			Hooks hook = p.slingRef.curHook.GetComponent<Hooks>();
			Assert.Equal("HookBlink_Anim", hook.anim.LastState);
			game.Play("wait 4");
			// Four seconds later the hook is dead with its collider off and its line exploded, and
			// the player has dropped off it.
			Assert.True(hook.isDead && !hook.hookCol.enabled && hook.lineAnim.LastState == "Explode");
			Assert.Equal(Player_Info.States.InAir, p.infoRef.curState);
			game.Play("wait 2");
			// Two more seconds bring the same hook back with its collider enabled.
			Assert.True(!hook.isDead && hook.hookCol.enabled);
		}
	}

	// n free coins set down on the start platform in the runner's way.
	static void Coins(int n, float x)
	{
		// Only inactive pooled coins are considered, and the short-circuit means n is decremented
		// only for them; with n = 2 the first two inactive coins are switched on, each given
		// GameMananger.coinValue and set at (x, 1.5). If fewer coins are free, fewer are placed.
		foreach (GameObject c in Spawner().coinList)
			if (!c.activeSelf && n-- > 0) { c.SetActive(true); c.GetComponent<Coin>().SpawnCoin(GameMananger.coinValue); Put(c.transform, x, 1.5f); }
	}

	[Fact]
	public void PickupsAddCoinsDiamondsAndLandedPlatforms()
	{
		using (Game game = Endless())
		{
			Player_Controller p = Player();
			// A coin at x 0 and a diamond at x 1, both at height 1.5 where the runner passes.
			Coins(1, 0f);
			GameObject diamond = Spawner().diamondList[0];
			diamond.SetActive(true);
			diamond.GetComponent<Diamond>().SpawnDiamond(1f);
			Put(diamond.transform, 1f, 1.5f);
			string screen = game.Play(Air, "wait 0.5", "show");
			Assert.Contains("goldText: 1", screen);
			Assert.Equal(1f, GameMananger.curDiamonds);
			// Splitting on the popup text yields one more piece than there are matches, so length
			// minus one counts two "+1" popups, one for the coin and one for the diamond.
			Assert.Equal(2, screen.Split("myTextMesh: +1").Length - 1);

			GameObject platform = GameObject.Find("InfoMark_Spawner").GetComponent<InfoMark_Spawner>().firstPlatformRef;
			// Set in the air with no speed before being moved, so he falls onto the first platform
			// from height 4.
			p.ChangeStateToInAir();
			p.ResetMoveAmount();
			Put(p, platform.transform.position.x, 4f);
			game.Play("wait 1");
			Assert.Equal(Player_Info.States.Grounded, p.infoRef.curState);
			Assert.Equal(1f, GameMananger.curPlatformsLandedOn);
		}
	}

	[Fact]
	public void CatchEmAllMultipliesEveryNthCoinByHeroesOwnedAndLuckyStrikeDoublesSome()
	{
		// Catch 'Em All at rank 3 with heroes two and three unlocked; the four coins are asserted
		// to come to 8 cash.
		using (Game game = Endless("Upgrade02=3", "CharUnlock02=1", "CharUnlock03=1"))
		{
			Coins(4, 1f);
			game.Play(Air, "wait 0.5");
			Assert.Equal(8f, GameMananger.curCash);
		}
		// Lucky Strike at rank 3: the cash can vary, so only a range is asserted while the pickup
		// count of 12 stays exact.
		using (Game game = Endless("Upgrade01=3"))
		{
			Coins(12, 1f);
			game.Play(Air, "wait 0.5");
			Assert.Equal(12f, GameMananger.curCoinsPickedUp);
			Assert.InRange(GameMananger.curCash, 13f, 23f);
		}
	}

	// The player dropped in the air at (x, y) with a speed, played for a moment.
	static Player_Controller Fly(Game game, float x, float y, float vx, float vy, string wait)
	{
		Player_Controller p = Player();
		// State first, then position, then speed, then one stretch of play; the given speed
		// applies as a flight from the placed spot.
		p.ChangeStateToInAir();
		Put(p, x, y);
		p.moveAmount = new Vector2(vx, vy);
		game.Play(wait);
		return p;
	}

	[Fact]
	public void CollisionsLandOnTopBounceOffTheSideAndStopAtTheUnderside()
	{
		using (Game game = Endless())
		{
			Animator camera = GameObject.Find("CameraMan").GetComponent<Animator>();
			// Dropped at (0, 4) with no speed, he lands on the start platform and stands at height
			// 1.5 to two decimals.
			Player_Controller p = Fly(game, 0f, 4f, 0f, 0f, "wait 1");
			Assert.Equal(Player_Info.States.Grounded, p.infoRef.curState);
			Assert.Equal(1.5f, p.transform.position.y, 2);

			// Flying right at 10 into the platform's side from (-6, -1), he bounces back at about
			// -5, half the speed reversed, stays left of -5.4, and the camera shakes.
			p = Fly(game, -6f, -1f, 10f, 0f, "wait 0.1");
			Assert.Equal(Player_Info.States.InAir, p.infoRef.curState);
			Assert.Equal(-5f, p.moveAmount.x, 1);
			Assert.True(p.transform.position.x < -5.4f);
			Assert.Equal("Camera_Shake02", camera.LastState);

			// Rising at 12 from under the platform, he is stopped below -1.45 and starts falling.
			p = Fly(game, 0f, -3.5f, 0f, 12f, "wait 0.3");
			Assert.True(p.transform.position.y < -1.45f && p.moveAmount.y < 0f);

			// A grounded player put at height 50 with nothing under him is in the air again within
			// 0.1 s.
			p.ChangeStateToGrounded();
			Put(p, 0f, 50f);
			game.Play("wait 0.1");
			Assert.Equal(Player_Info.States.InAir, p.infoRef.curState);
		}
	}

	/// <summary>
	/// Rows give auto aim, the offsets of two hooks from the player, and the index expected. Row
	/// one: behind at 2, ahead at 4, 4 - 2 = 2 is at most 3, so the one ahead wins; row two: 6 - 2
	/// = 4, so the one behind wins; row three: ahead at 8, behind at 1, so the nearer one behind
	/// wins; row four, auto aim off, takes the touched hook.
	/// </summary>
	[Theory]
	[InlineData(true, -2f, 4f, 1)]
	[InlineData(true, -2f, 6f, 0)]
	[InlineData(true, 8f, -1f, 1)]
	[InlineData(false, -2f, 6f, 1)]
	public void AutoAimTakesTheNearestHookBehindUnlessTheOneAheadIsAtMostThreeFartherAndOffItAimsAtTheTouch(bool autoAim, float first, float second, int chosen)
	{
		using (Game game = Endless("AutoAim=" + (autoAim ? 1 : 0)))
		{
			List<Hooks> hooks = Spawner().activeHooks;
			float x = Camera.main.transform.position.x + 2f;
			// Every hook is parked 100 ahead first so only the two placed hooks can be chosen.
			foreach (Hooks h in hooks) Put(h, x + 100f, -2f);
			Put(hooks[0], x + first, -2f);
			Put(hooks[1], x + second, -2f);
			Player_Controller p = Fly(game, x, -2f, 0f, 0f, "wait 0.02");
			// The tap always lands on hooks[1]'s screen spot, so rows expecting index 0 show that
			// auto aim ignored the touch.
			Vector3 touch = Camera.main.WorldToScreenPoint(hooks[1].transform.position);
			game.Play("tap " + touch.x.ToString(CultureInfo.InvariantCulture) + " " + touch.y.ToString(CultureInfo.InvariantCulture), "wait 0.3");
			Assert.Equal(hooks[chosen].gameObject, p.slingRef.curHook);
		}
	}

	// One frame with a finger held at one spot and a second finger touching down at another.
	static void SecondFinger(Vector2 held, Vector2 began)
	{
		// The held finger stays Stationary while the other Begins, and Engine.Step runs exactly
		// one frame with both.
		Input.SetTouches(new Touch { position = held, phase = TouchPhase.Stationary }, new Touch { position = began, phase = TouchPhase.Began });
		Engine.Step();
	}

	/// <summary>
	/// WorldToScreenPoint returns a Vector3; the conversion to Vector2 drops its depth.
	/// </summary>
	static Vector2 ScreenSpot(Component c) { return Camera.main.WorldToScreenPoint(c.transform.position); }

	[Fact]
	public void ASecondFingerPressesTheGravityButtonOrAimsTheHookWhereItTouches()
	{
		using (Game game = Endless("AutoAim=0"))
		{
			List<Hooks> hooks = Spawner().activeHooks;
			float x = Camera.main.transform.position.x + 2f;
			foreach (Hooks h in hooks) Put(h, x + 100f, -2f);
			Put(hooks[0], x - 3f, -2f);
			Put(hooks[1], x + 3f, -2f);
			Player_Controller p = Fly(game, x, -2f, 0f, 0f, "wait 0.02");
			Vector2 button = ScreenSpot(GameObject.Find("Gravity Button").GetComponent<BoxCollider>());
			// A finger held on one hook while a second finger presses the Gravity Button clicks
			// the button, and the sling stays Ready with no hook shot.
			SecondFinger(ScreenSpot(hooks[0]), button);
			string screen = game.Screen();
			Assert.Contains("[Gravity Button] Click", screen);
			Assert.Contains("[CameraMan] Gravity", screen);
			Assert.Equal(Player_Slinger.SlingStates.Ready, p.slingRef.curSlingState);
			// Roles swapped: the button is held and the second finger touches hooks[1], and with
			// auto aim off that touched hook is the one taken.
			SecondFinger(button, ScreenSpot(hooks[1]));
			game.Play("wait 0.3");
			Assert.Equal(hooks[1].gameObject, p.slingRef.curHook);
		}
	}

	[Fact]
	public void DeathWallReddensAsItNearsSpeedsUpEvery100mAndBouncesThePlayer()
	{
		using (Game game = Endless())
		{
			DeathWall wall = GameObject.Find("DeathWall").GetComponent<DeathWall>();
			// Alpha of the red overlay before the wall has had time to close in.
			float red = wall.deathWallRedRend.color.a;
			game.Play("wait 2");
			Assert.True(wall.deathWallRedRend.color.a > red);

			// At x 110, past the 100 m mark, the wall's speed reads 2.
			Player_Controller p = Fly(game, 110f, 8f, 0f, 0f, "wait 0.5");
			Assert.Equal(2f, wall.curSpeed);
			// Set 1.1 behind the player, the wall throws him forward faster than 10 and halts
			// itself; a second later it moves at 2 again.
			Put(wall, p.transform.position.x - 1.1f, 1.5f);
			game.Play("wait 0.1");
			Assert.True(p.moveAmount.x > 10f && wall.curSpeed == 0f);
			game.Play("wait 1");
			Assert.Equal(2f, wall.curSpeed);
		}
	}

	[Fact]
	public void SpawnerAlternatesHooksAndPlatformsRecyclesThemAndShinesOneDiamondAfter100m()
	{
		using (Game game = Endless("Upgrade03=3"))
		{
			SortedDictionary<float, char> level = new SortedDictionary<float, char>();
			int clones = 0;
			// Moves the player ahead in steps of 12 up to 600 and lets the spawner react for 0.05
			// s after each.
			for (int x = 12; x <= 600; x += 12)
			{
				Fly(game, x, 8f, 0f, 0f, "wait 0.05");
				// Reset on each step, so after the loop it holds the count from the last scan
				// only.
				clones = 0;
				foreach (GameObject g in Engine.SceneObjects())
				{
					// Platform-tagged objects count only if their name starts with "Platform",
					// which leaves other objects carrying that tag out.
					bool hook = g.tag == "Hook", platform = g.tag == "Platform" && g.name.StartsWith("Platform");
					if (!hook && !platform) continue;
					clones++;
					// Inactive pooled objects count toward the pool size but not toward the level
					// layout.
					if (!g.activeSelf) continue;
					// Every active piece must lie less than 25 behind the player; older pieces
					// must have been recycled.
					Assert.True(g.transform.position.x > x - 25f);
					// Keyed by x, so the sorted values read left to right; a second piece at the
					// same x overwrites the first.
					level[g.transform.position.x] = hook ? 'H' : 'P';
				}
			}
			string kinds = string.Concat(level.Values);
			// Over 40 pieces seen, hook ids past 24, and a pool of 34 objects that never grows.
			Assert.True(kinds.Length > 40 && GameMananger.curHookId > 24 && clones == 34);
			Assert.DoesNotContain("PP", kinds);
			Assert.DoesNotContain("HHHH", kinds);
			// Exactly one diamond is active, and it lies past x 98.
			GameObject diamond = Assert.Single(Spawner().diamondList.FindAll(d => d.activeSelf));
			Assert.True(diamond.transform.position.x > 98f);
		}
	}
}
