/*
 * Checks single scene parts: printed vector results, the death flash and death platform, the
 * high-score line, info marks with the tutorial stages, the rope and the locked button icons. Find
 * uses First, so a missing name throws InvalidOperationException, and GetComponent returns null
 * when the object lacks that part. Run prepares a save past the tutorial with a given level and
 * high score, then starts a run and waits one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests
{
	static T Find<T>(string name) where T : class
	{
		return Engine.SceneObjects().First(g => g.name == name).GetComponent<T>();
	}

	static Game Run(Game game, int level, float highScore)
	{
		game.PastTutorial(level, () => PlayerPrefs.SetFloat("HighScore", highScore)).Play("tap Play_Btn", "wait 1");
		return game;
	}

	[Fact]
	public void EnvironmentPrintsItsVectorResultsOnStart()
	{
		using (Game game = new Game())
		{
			// Vector results are printed within the first 0.1 s, and the test compares them as
			// formatted text.
			string printed = game.Launch().Play("wait 0.1");
			Assert.Contains("B - A = (-6.0, -11.0, 0.0)", printed);
			Assert.Contains("P position = (5.0, 4.8, 0.0)", printed);
			Assert.Contains("My Pos: (3.0, -30.0, 5.0)", printed);
			Assert.Contains("My Pos: (-0.0, -27.0, 5.0)", printed);
		}
	}

	[Fact]
	public void FallFlashesAndTheDeathPlatformBelowTheGroundReloadsTheLoadingScene()
	{
		using (Game game = Run(new Game(), 1, 0))
		{
			Player_Controller player = Find<Player_Controller>("Grapple Guy(Clone)");
			// One unit below fallLimit is enough to trigger the death flash within one 0.05 s
			// step.
			player.transform.position = new Vector3(player.transform.position.x, player.fallLimit - 1f, 0);
			game.Play("wait 0.05");
			Assert.True(Find<DeathFlash>("DeathFlash").gameObject.activeSelf);
			Assert.Equal("FlashNow", Find<Animator>("DeathFlash").LastState);
			// The flash is expected to turn itself off within 0.6 s.
			game.Play("wait 0.6");
			Assert.False(Find<DeathFlash>("DeathFlash").gameObject.activeSelf);

			DeathPlatform platform = Find<DeathPlatform>("DeathPlatform");
			// The death platform is placed at the hero's x. Touching it loads scene 0.
			Assert.Equal(player.transform.position.x, platform.transform.position.x);
			player.transform.position = platform.transform.position;
			Assert.Contains("Scene loaded: 0", game.Play("wait 0.05"));
		}
	}

	[Fact]
	public void HighScoreLineStandsAtTheBestHiddenAtZeroAndShinesWhenPassed()
	{
		using (Game game = new Game())
		{
			game.Launch();
			// On a new save the high score is 0, so the line is hidden.
			Assert.False(Find<HighScoreLine>("HighScoreLine").gameObject.activeSelf);
			Run(game, 1, 30);
			HighScoreLine line = Find<HighScoreLine>("HighScoreLine");
			Assert.True(line.gameObject.activeSelf);
			// The line stands at a fixed offset plus the 30 m high score, compared to three
			// decimal places.
			Assert.Equal(-8.86f + 30f, line.transform.position.x, 3);
			Assert.False(line.anim.GetBool("NewHighscore"));
			// A score of 31 passes the best of 30. On the next step the shine takes its alpha from
			// myOpacity.
			GameMananger.curScore = 31;
			line.myOpacity = 0.7f;
			game.Play("wait 0.05");
			Assert.True(line.anim.GetBool("NewHighscore"));
			Assert.Equal(0.7f, line.highscoreShine.color.a);
		}
	}

	[Fact]
	public void InfoMarksShowATipAndTheTutorialStagesAndATutorialCoinCompletesIt()
	{
		using (Game game = new Game())
		{
			game.Launch().Play("tap Play_Btn", "wait 1");
			InfoMark_Spawner marks = Find<InfoMark_Spawner>("InfoMark_Spawner");
			// SetTipsInfo places an info object 2.5 units above the player, showing "Tips:" and
			// one tip from the database.
			marks.SetTipsInfo();
			InfoObject tip = Find<InfoObject>("InfoObject(Clone)");
			Assert.Equal("Tips:", tip.commandTextMesh.text);
			Assert.Contains(marks.tipsDatabaseRef.tipsList, t => t.tips == tip.infoTextMesh.text);
			Assert.Equal(marks.playerRef.transform.position.y + 2.5f, tip.transform.position.y, 3);
			marks.CompleteStage01();
			Assert.Contains("mainText: Stage 1 complete!", game.Screen());
			// After stage 1, the first arrow fades to 0.2 of 0.5, so its alpha is 0.1, while the
			// second arrow stays at 0.5.
			Assert.Equal(0.2f * 0.5f, marks.tutorialInfoList[0].arrowSprite.color.a, 3);
			Assert.Equal(0.5f, marks.tutorialInfoList[1].arrowSprite.color.a, 3);
			marks.CompleteStage02();
			marks.CompleteStage03();
			Assert.Contains("mainText: Stage 3 complete!", game.Screen());
			// Moving a tutorial coin onto the player completes the tutorial and sets the progress
			// to 4.
			GameObject coin = Find<Spawner_Player>("Spawner").coinList[0];
			coin.SetActive(true);
			coin.transform.position = marks.playerRef.transform.position;
			Assert.Contains("mainText: Tutorial complete!", game.Play("wait 0.1", "show"));
			Assert.Equal(4, marks.tutorialProgress);
		}
	}

	[Fact]
	public void HeroDrawsItsRopeFromTheHandAndLocksShowTheLevel()
	{
		using (Game game = Run(new Game(), 3, 0))
		{
			Player_Slinger slinger = Find<Player_Slinger>("Grapple Guy(Clone)");
			// The rope line has two points, and the first is the hand position.
			Vector3[] rope = Find<LineRenderer>("Rope").Points;
			Assert.Equal(2, rope.Length);
			Assert.Equal(slinger.ropeHandPos.transform.position, rope[0]);
			// The test expects 20 instantiated rope points that carry a clamper.
			Assert.Equal(20, Find<Rope>("Rope").ropePointInstanciatedList.Count(p => p.GetComponent<RopePoint_Clamper>() != null));
			LockedButtonIcon shop = Find<LockedButtonIcon>("Char_Btn"), upgrades = Find<LockedButtonIcon>("Upgrades_Btn");
			// At level 3 the shop icon shows sprite 0 and the upgrades icon sprite 1. SetStatus(0,
			// true) turns on the unlock rays.
			Assert.Equal(shop.mySprites[0], shop.myRenderer.sprite);
			Assert.Equal(upgrades.mySprites[1], upgrades.myRenderer.sprite);
			Assert.False(upgrades.unlockRays.activeSelf);
			upgrades.SetStatus(0, true);
			Assert.True(upgrades.unlockRays.activeSelf);
		}
	}
}
