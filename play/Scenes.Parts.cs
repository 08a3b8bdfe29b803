// Scene 1's smaller parts, each where its code says it belongs: the high-score line, the black
// background, the rope and pointer parts of the heroes, the Tut Bot's smoke, the fog's sorting layer,
// and the environment's vector tests.
using UnityEngine;

public static partial class Scenes
{
	static void BuildParts(Transform gui, GeneralSounds sounds)
	{
		HighScoreLine line = Kit.Make<HighScoreLine>("HighScoreLine", null, 0, 0, 1f);
		line.generalSoundsRef = sounds;
		line.anim = Kit.Add<Animator>(line.gameObject);
		line.highscoreShine = Kit.Make<SpriteRenderer>("HighscoreShine", line.transform);

		BlackBG black = Kit.Make<BlackBG>("BlackBG", gui, 0, 0, 14f);
		black.blackSprite = Kit.Add<SpriteRenderer>(black.gameObject);
		black.blackActive = true; black.blackOpacity = 0.5f;

		GameObject environment = Kit.Obj("Environment", null, 0, -30f, 5f);
		Kit.Add<TestVectors>(environment);
		Test_Orbiting orbiting = Kit.Make<Test_Orbiting>("Orbiter", environment.transform);
		orbiting.targetObj = environment;
	}

	// The rope drawn from the hand to the weapon, its points held by RopePoint_Clamper; the pointer parts.
	static void HeroParts(GameObject hero, Player_Slinger slinger, Animator anim, GameObject cam)
	{
		Rope rope = Kit.Make<Rope>("Rope", hero.transform);
		Kit.Add<LineRenderer>(rope.gameObject);
		rope.slingRef = slinger;
		rope.handJoint = Kit.Add<FixedJoint>(slinger.ropeHandPos);
		Kit.Add<Rigidbody>(slinger.ropeHandPos);
		rope.linePointObj = Kit.Prefab(Kit.Obj("RopePoint"));
		Kit.Add<RopePoint_Clamper>(rope.linePointObj);
		Kit.Add<HingeJoint>(rope.linePointObj);
		Kit.Add<Rigidbody>(rope.linePointObj);
		PlayerPointer pointer = Kit.Add<PlayerPointer>(hero);
		pointer.playerObj = hero; pointer.camObj = cam; pointer.anim = anim;
		Kit.Add<Player_States>(hero);
	}

	static void TutBotParts(GameObject bot)
	{
		TutBot_Particles smoke = Kit.Add<TutBot_Particles>(bot);
		smoke.smokeLeft = Kit.Make<ParticleSystem>("SmokeLeft", bot.transform, -0.4f, -1f);
		smoke.smokeRight = Kit.Make<ParticleSystem>("SmokeRight", bot.transform, 0.4f, -1f);
		smoke.particlesPerSecond = 10f;
	}
}
