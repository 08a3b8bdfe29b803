/*
 * Copies the game's lasting state back and forth between the static fields of GameMananger and
 * Unity's PlayerPrefs key-value store. SaveStats writes each field under a fixed string key, and
 * LoadStats reads the same keys back into the same fields. A key renamed or added on one side must
 * change on the other too, or the field reads back as the PlayerPrefs default of 0. Booleans
 * travel as ints, 1 for true and 0 for false, and the quest timer travels as a round-trip date
 * string. SetupSaveFiles wipes the store and seeds it before writing every stat, and LoadStats
 * ends by recomputing quest availability from the saved timer.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds no state of its own: every method is static and reads or writes GameMananger's static
/// fields directly, so the manager's arrays must already exist before any save or load indexes into
/// them.
/// </summary>
public class SaveLoad
{
	//SAVELOAD FUNCTION 
	
	public static void SaveStats(string fromWhere)
	{

		// PlayerPrefs stores a 32-bit float, so whole-number totals such as the high score, cash
		// or diamonds stay exact only up to 16,777,216.
		PlayerPrefs.SetFloat("HighScore", GameMananger.highScore);
		PlayerPrefs.SetFloat("TotalCash", GameMananger.totalCash);
		PlayerPrefs.SetFloat("TotalDiamonds", GameMananger.totalDiamonds);
		PlayerPrefs.SetInt("playerLevel", GameMananger.playerLevel);
		// The key is spelled "playerXp" while the field is playerExp; LoadStats reads the same
		// spelling, and both sides must change together.
		PlayerPrefs.SetFloat("playerXp", GameMananger.playerExp);
		PlayerPrefs.SetInt("curSelectedChar", GameMananger.curSelectedChar);
		PlayerPrefs.SetFloat("PrePostedScore", GameMananger.prePostedScore);

		// PlayerPrefs has no bool type, so each flag is written as 1 for true or 0 for false, and
		// exactly one of the two writes runs per flag.
		if (GameMananger.tutorial == true) { PlayerPrefs.SetInt ("Tutorial", 1); } else if (GameMananger.tutorial == false) { PlayerPrefs.SetInt ("Tutorial", 0); }

		if (GameMananger.firstTimeInShop == true) { PlayerPrefs.SetInt ("FirstTimeInShop", 1); } else if (GameMananger.firstTimeInShop == false) { PlayerPrefs.SetInt ("FirstTimeInShop", 0); }
		if (GameMananger.leaderboardClicked == true) { PlayerPrefs.SetInt ("LeaderboardsClicked", 1); } else if (GameMananger.leaderboardClicked == false) { PlayerPrefs.SetInt ("LeaderboardsClicked", 0); }
		if (GameMananger.achievementClicked == true) { PlayerPrefs.SetInt ("AchievementsClicked", 1); } else if (GameMananger.achievementClicked == false) { PlayerPrefs.SetInt ("AchievementsClicked", 0); }

		//SAVING CHAR SCORES//
		PlayerPrefs.SetFloat("char01Score", GameMananger.bestScores[0]);
		// Slot i is saved under key number i+1, so bestScores[1] becomes "char02Score" and slot 4
		// becomes "char05Score"; the collection needs at least five entries or the index access
		// throws.
		PlayerPrefs.SetFloat("char02Score", GameMananger.bestScores[1]);
		PlayerPrefs.SetFloat("char03Score", GameMananger.bestScores[2]);
		PlayerPrefs.SetFloat("char04Score", GameMananger.bestScores[3]);
		PlayerPrefs.SetFloat("char05Score", GameMananger.bestScores[4]);

		//SAVING UPGRADE LEVELS//
		PlayerPrefs.SetInt("Upgrade01", GameMananger.luckyStrike);
		// Upgrade keys are numbered rather than named: luckyStrike is "Upgrade01", catchEmAll is
		// "Upgrade02" and boosters is "Upgrade03", and LoadStats maps them back in the same order.
		PlayerPrefs.SetInt("Upgrade02", GameMananger.catchEmAll);
		PlayerPrefs.SetInt("Upgrade03", GameMananger.boosters);

		//SAVING GAME SOUNDS ON OFF//
		if (GameMananger.sounds == true) { PlayerPrefs.SetInt ("Sounds", 1); } else if (GameMananger.sounds == false) { PlayerPrefs.SetInt ("Sounds", 0); }
		// These settings use the same 1/0 encoding as the flags above and are read back under
		// identical keys.
		if (GameMananger.autoAim == true) { PlayerPrefs.SetInt ("AutoAim", 1); } else if (GameMananger.autoAim == false) { PlayerPrefs.SetInt ("AutoAim", 0); }
		if (GameMananger.haveRatedGame == true) { PlayerPrefs.SetInt ("RatedGame", 1); } else if (GameMananger.haveRatedGame == false) { PlayerPrefs.SetInt ("RatedGame", 0); }

		//SAVING  CHARACTER UNLOCKS//
		if (GameMananger.charUnlocks[0] == true) { PlayerPrefs.SetInt ("CharUnlock01", 1); } else if (GameMananger.charUnlocks[0] == false) { PlayerPrefs.SetInt ("CharUnlock01", 0); }
		// Unlock flags use the same slot-to-key offset as the scores, so charUnlocks[1] goes to
		// "CharUnlock02", and they likewise need five slots.
		if (GameMananger.charUnlocks[1] == true) { PlayerPrefs.SetInt ("CharUnlock02", 1); } else if (GameMananger.charUnlocks[1] == false) { PlayerPrefs.SetInt ("CharUnlock02", 0); }
		if (GameMananger.charUnlocks[2] == true) { PlayerPrefs.SetInt ("CharUnlock03", 1); } else if (GameMananger.charUnlocks[2] == false) { PlayerPrefs.SetInt ("CharUnlock03", 0); }
		if (GameMananger.charUnlocks[3] == true) { PlayerPrefs.SetInt ("CharUnlock04", 1); } else if (GameMananger.charUnlocks[3] == false) { PlayerPrefs.SetInt ("CharUnlock04", 0); }
		if (GameMananger.charUnlocks[4] == true) { PlayerPrefs.SetInt ("CharUnlock05", 1); } else if (GameMananger.charUnlocks[4] == false) { PlayerPrefs.SetInt ("CharUnlock05", 0); }

		// charUsed has its own "CharUsed" key series with the same offset, so a character's
		// unlocked and used states are stored independently of each other.
		if (GameMananger.charUsed[0] == true) { PlayerPrefs.SetInt ("CharUsed01", 1); } else if (GameMananger.charUsed[0] == false) {PlayerPrefs.SetInt ("CharUsed01", 0); }
		if (GameMananger.charUsed[1] == true) { PlayerPrefs.SetInt ("CharUsed02", 1); } else if (GameMananger.charUsed[1] == false) {PlayerPrefs.SetInt ("CharUsed02", 0); }
		if (GameMananger.charUsed[2] == true) { PlayerPrefs.SetInt ("CharUsed03", 1); } else if (GameMananger.charUsed[2] == false) {PlayerPrefs.SetInt ("CharUsed03", 0); }
		if (GameMananger.charUsed[3] == true) { PlayerPrefs.SetInt ("CharUsed04", 1); } else if (GameMananger.charUsed[3] == false) {PlayerPrefs.SetInt ("CharUsed04", 0); }
		if (GameMananger.charUsed[4] == true) { PlayerPrefs.SetInt ("CharUsed05", 1); } else if (GameMananger.charUsed[4] == false) {PlayerPrefs.SetInt ("CharUsed05", 0); }



		//QUESTS
		PlayerPrefs.SetFloat("CurQuestGoal", GameMananger.curQuestGoal);
		// Quest state is saved as one block; LoadStats reads it back with matching types, an int
		// for the quest id and floats for the goal, progress and rewards.
		PlayerPrefs.SetInt("CurActiveQuest", GameMananger.curQuestId);
		PlayerPrefs.SetFloat("CurQuestProgress", GameMananger.curQuestProgressTotal);
		PlayerPrefs.SetFloat("CurQuestRewardCoins", GameMananger.questRewardCoinsV);
		PlayerPrefs.SetFloat("CurQuestRewardDiamonds", GameMananger.questRewardDiamondsV);
		// The two previous-quest values are only stored and restored here, as floats under
		// "PreQuest01" and "PreQuest02".
		PlayerPrefs.SetFloat("PreQuest01", GameMananger.prevQuest01);
		PlayerPrefs.SetFloat("PreQuest02", GameMananger.prevQuest02);
		// LoadStats reads this flag back and then assigns questAvailable again from the
		// quest-timer comparison, so after a load the timer decides the value.
		if (GameMananger.questAvailable == true) { PlayerPrefs.SetInt ("QuestAvailable", 1); } else if (GameMananger.questAvailable == false) { PlayerPrefs.SetInt ("QuestAvailable", 0); }
		if (GameMananger.questActive == true) { PlayerPrefs.SetInt ("QuestActive", 1); } else if (GameMananger.questActive == false) { PlayerPrefs.SetInt ("QuestActive", 0); }

		//ACHIEVEMENTS
		PlayerPrefs.SetFloat("TotalStars", GameMananger.totalStars);

		// The eighteen stage counters map one-to-one: aStageCompleted00 through aStageCompleted17
		// each go under the key with the same two-digit suffix.
		PlayerPrefs.SetInt("CurAchievementStage00", GameMananger.aStageCompleted00);
		PlayerPrefs.SetInt("CurAchievementStage01", GameMananger.aStageCompleted01);
		PlayerPrefs.SetInt("CurAchievementStage02", GameMananger.aStageCompleted02);
		PlayerPrefs.SetInt("CurAchievementStage03", GameMananger.aStageCompleted03);
		PlayerPrefs.SetInt("CurAchievementStage04", GameMananger.aStageCompleted04);
		PlayerPrefs.SetInt("CurAchievementStage05", GameMananger.aStageCompleted05);
		PlayerPrefs.SetInt("CurAchievementStage06", GameMananger.aStageCompleted06);
		PlayerPrefs.SetInt("CurAchievementStage07", GameMananger.aStageCompleted07);
		PlayerPrefs.SetInt("CurAchievementStage08", GameMananger.aStageCompleted08);
		PlayerPrefs.SetInt("CurAchievementStage09", GameMananger.aStageCompleted09);
		PlayerPrefs.SetInt("CurAchievementStage10", GameMananger.aStageCompleted10);
		PlayerPrefs.SetInt("CurAchievementStage11", GameMananger.aStageCompleted11);
		PlayerPrefs.SetInt("CurAchievementStage12", GameMananger.aStageCompleted12);
		PlayerPrefs.SetInt("CurAchievementStage13", GameMananger.aStageCompleted13);
		PlayerPrefs.SetInt("CurAchievementStage14", GameMananger.aStageCompleted14);
		PlayerPrefs.SetInt("CurAchievementStage15", GameMananger.aStageCompleted15);
		PlayerPrefs.SetInt("CurAchievementStage16", GameMananger.aStageCompleted16);
		PlayerPrefs.SetInt("CurAchievementStage17", GameMananger.aStageCompleted17);
		// The star-achievement stage is kept outside the numbered series, under its own
		// "CurStarStage" key.
		PlayerPrefs.SetInt("CurStarStage", GameMananger.aStageStarsCompleted);

		//PROGRESS

		PlayerPrefs.SetFloat("aProgressTotalDistance", GameMananger.aTotalDistance);
		// Each character's distance total has its own key next to the overall distance, and all of
		// them are stored as floats.
		PlayerPrefs.SetFloat("aProgressGrappleGuyDistance", GameMananger.aTotalDistanceGrappleGuy);
		PlayerPrefs.SetFloat("aProgressTutBotDistance", GameMananger.aTotalDistanceTutBot);
		PlayerPrefs.SetFloat("aProgressRyuDistance", GameMananger.aTotalDistanceRyu);
		PlayerPrefs.SetFloat("aProgressIgorDistance", GameMananger.aTotalDistanceIgor);
		PlayerPrefs.SetFloat("aProgressMoonGuyDistance", GameMananger.aTotalDistanceMoonGuy);

		// Hook, platform and coin counters are stored as floats, so they share the exact-integer
		// limit of 16,777,216.
		PlayerPrefs.SetFloat("aProgressTotalHooks", GameMananger.aTotalHooks);
		PlayerPrefs.SetFloat("aProgressGreenHooks", GameMananger.aTotalGreenHooks);
		PlayerPrefs.SetFloat("aProgressBlueHooks", GameMananger.aTotalBlueHooks);
		PlayerPrefs.SetFloat("aProgressRedHooks", GameMananger.aTotalRedHooks);
		PlayerPrefs.SetFloat("aProgressPlatforms", GameMananger.aTotalPlatformsLanded);
		PlayerPrefs.SetFloat("aProgressCoinsFound", GameMananger.aTotalCoinsFound);

		// Coins spent, revives and diamonds found are cumulative totals that LoadStats restores
		// under the same keys.
		PlayerPrefs.SetFloat("aProgressTotalCoinsSpent", GameMananger.aTotalCoinsSpent);
		PlayerPrefs.SetFloat("aProgressRevives", GameMananger.aTotalRevivesUsed);
		PlayerPrefs.SetFloat("aProgressDiamondsFound", GameMananger.aTotalDiamondsFound);

		PlayerPrefs.SetFloat("aProgressDailyQuests", GameMananger.aTotalDailyQuests);

	}

	/// <summary>
	/// Writes only the first-load marker and leaves every other key untouched, so it can run
	/// without a full SaveStats.
	/// </summary>
	public static void SaveFirstStart()
	{
		PlayerPrefs.SetInt("FirstLoad", GameMananger.firstLoad);
	}

	/// <summary>
	/// Stores the time the next quest becomes available in the round-trip "o" format, which keeps
	/// the DateTimeKind, so the DateTime.TryParse call in LoadStats can read it back.
	/// </summary>
	public static void SaveTimers()
	{
		//QUEST TIMER
		PlayerPrefs.SetString("questTimer", GameMananger.dateTimeQuestAvailable.ToString("o"));
	}

	/// <summary>
	/// Writes 0 straight to "Tutorial" without touching GameMananger.tutorial; a later SaveStats
	/// run while that field is still true writes 1 over it again.
	/// </summary>
	public static void SaveTutorialComplete()
	{
		PlayerPrefs.SetInt("Tutorial", 0);
	}

	/// <summary>
	/// On a fresh install the key is missing, and PlayerPrefs.GetInt then returns 0.
	/// </summary>
	public static void LoadFirstStart()
	{
		GameMananger.firstLoad = PlayerPrefs.GetInt("FirstLoad");
	}

	/// <summary>
	/// Reverses SaveStats key for key and then rebuilds the quest timer; any key that was never
	/// saved reads as 0, or as 0.0 for floats.
	/// </summary>
	public static void LoadStats()
	{
		//LOADING SAVE DATA INTO GAMEMANAGER//
		GameMananger.highScore = PlayerPrefs.GetFloat("HighScore");
		GameMananger.totalCash = PlayerPrefs.GetFloat("TotalCash");
		GameMananger.totalDiamonds = PlayerPrefs.GetFloat("TotalDiamonds");
		GameMananger.playerLevel = PlayerPrefs.GetInt("playerLevel");
		GameMananger.playerExp = PlayerPrefs.GetFloat("playerXp");
		GameMananger.curSelectedChar = PlayerPrefs.GetInt("curSelectedChar");
		GameMananger.prePostedScore = PlayerPrefs.GetFloat("PrePostedScore");

		// Only stored values of 1 and 0 are mapped, so any other int leaves the flag at its
		// current in-memory value; the same holds for every flag loaded below.
		if (PlayerPrefs.GetInt("Tutorial") == 1) { GameMananger.tutorial = true; } else if (PlayerPrefs.GetInt ("Tutorial") == 0) { GameMananger.tutorial = false; }

		if (PlayerPrefs.GetInt("FirstTimeInShop") == 1) { GameMananger.firstTimeInShop = true; } else if (PlayerPrefs.GetInt("FirstTimeInShop") == 0) {GameMananger.firstTimeInShop = false;}
		if (PlayerPrefs.GetInt("LeaderboardsClicked") == 1) { GameMananger.leaderboardClicked = true; } else if (PlayerPrefs.GetInt("LeaderboardsClicked") == 0) {GameMananger.leaderboardClicked = false;}
		if (PlayerPrefs.GetInt("AchievementsClicked") == 1) { GameMananger.achievementClicked = true; } else if (PlayerPrefs.GetInt("AchievementsClicked") == 0) {GameMananger.achievementClicked = false;}

		//LOADING CHARACTER DATA//
		GameMananger.bestScores[0] = PlayerPrefs.GetFloat("char01Score");
		// Loads slot i from key number i+1, mirroring SaveStats, and expects five slots to exist.
		GameMananger.bestScores[1] = PlayerPrefs.GetFloat("char02Score");
		GameMananger.bestScores[2] = PlayerPrefs.GetFloat("char03Score");
		GameMananger.bestScores[3] = PlayerPrefs.GetFloat("char04Score");
		GameMananger.bestScores[4] = PlayerPrefs.GetFloat("char05Score");
		// Upgrade levels come back in the same numbered order they were saved in.
		GameMananger.luckyStrike = PlayerPrefs.GetInt("Upgrade01");
		GameMananger.catchEmAll = PlayerPrefs.GetInt("Upgrade02");
		GameMananger.boosters = PlayerPrefs.GetInt("Upgrade03");

		//LOADINGS SOUNDS ON OFF//
		if (PlayerPrefs.GetInt("Sounds") == 1) { GameMananger.sounds = true; } else if (PlayerPrefs.GetInt("Sounds") == 0) { GameMananger.sounds = false; }
		// Sound, auto-aim and rating flags decode with the same 1/0 rule.
		if (PlayerPrefs.GetInt("AutoAim") == 1) { GameMananger.autoAim = true; } else if (PlayerPrefs.GetInt("AutoAim") == 0) { GameMananger.autoAim = false; }
		if (PlayerPrefs.GetInt("RatedGame") == 1) { GameMananger.haveRatedGame = true; } else if (PlayerPrefs.GetInt("RatedGame") == 0) { GameMananger.haveRatedGame = false; }

		//LOADING CHARACTER UNLOCKS//
		if (PlayerPrefs.GetInt("CharUnlock01") == 1) { GameMananger.charUnlocks[0] = true; } else if (PlayerPrefs.GetInt("CharUnlock01") == 0) { GameMananger.charUnlocks[0] = false; }
		// Unlocks use the same i+1 key offset as the scores.
		if (PlayerPrefs.GetInt("CharUnlock02") == 1) { GameMananger.charUnlocks[1] = true; } else if (PlayerPrefs.GetInt("CharUnlock02") == 0) { GameMananger.charUnlocks[1] = false; }
		if (PlayerPrefs.GetInt("CharUnlock03") == 1) { GameMananger.charUnlocks[2] = true; } else if (PlayerPrefs.GetInt("CharUnlock03") == 0) { GameMananger.charUnlocks[2] = false; }
		if (PlayerPrefs.GetInt("CharUnlock04") == 1) { GameMananger.charUnlocks[3] = true; } else if (PlayerPrefs.GetInt("CharUnlock04") == 0) { GameMananger.charUnlocks[3] = false; }
		if (PlayerPrefs.GetInt("CharUnlock05") == 1) { GameMananger.charUnlocks[4] = true; } else if (PlayerPrefs.GetInt("CharUnlock05") == 0) { GameMananger.charUnlocks[4] = false; }

		if (PlayerPrefs.GetInt("CharUsed01") == 1) { GameMananger.charUsed[0] = true; } else if (PlayerPrefs.GetInt("CharUsed01") == 0) { GameMananger.charUsed[0] = false; }
		if (PlayerPrefs.GetInt("CharUsed02") == 1) { GameMananger.charUsed[1] = true; } else if (PlayerPrefs.GetInt("CharUsed02") == 0) { GameMananger.charUsed[1] = false; }
		if (PlayerPrefs.GetInt("CharUsed03") == 1) { GameMananger.charUsed[2] = true; } else if (PlayerPrefs.GetInt("CharUsed03") == 0) { GameMananger.charUsed[2] = false; }
		if (PlayerPrefs.GetInt("CharUsed04") == 1) { GameMananger.charUsed[3] = true; } else if (PlayerPrefs.GetInt("CharUsed04") == 0) { GameMananger.charUsed[3] = false; }
		if (PlayerPrefs.GetInt("CharUsed05") == 1) { GameMananger.charUsed[4] = true; } else if (PlayerPrefs.GetInt("CharUsed05") == 0) { GameMananger.charUsed[4] = false; }

		//LOADING QUESTS

		GameMananger.curQuestGoal = PlayerPrefs.GetFloat("CurQuestGoal");
		// The quest id is read as an int and the goal, progress and rewards as floats, matching
		// how they were written.
		GameMananger.curQuestId = PlayerPrefs.GetInt("CurActiveQuest");
		GameMananger.curQuestProgressTotal = PlayerPrefs.GetFloat("CurQuestProgress");
		GameMananger.questRewardCoinsV = PlayerPrefs.GetFloat("CurQuestRewardCoins");
		GameMananger.questRewardDiamondsV = PlayerPrefs.GetFloat("CurQuestRewardDiamonds");

		GameMananger.prevQuest01 = PlayerPrefs.GetFloat("PreQuest01");
		GameMananger.prevQuest02 = PlayerPrefs.GetFloat("PreQuest02");

		// The value set here holds only until the timer check at the end of this method assigns
		// questAvailable again.
		if (PlayerPrefs.GetInt("QuestAvailable") == 1) { GameMananger.questAvailable = true; } else if (PlayerPrefs.GetInt("QuestAvailable") == 0 ) { GameMananger.questAvailable = false; }
		if (PlayerPrefs.GetInt("QuestActive") == 1) { GameMananger.questActive = true; } else if (PlayerPrefs.GetInt("QuestActive") == 0 ) { GameMananger.questActive = false; }


		//LOADING ACHIEVEMENTS DATA
		GameMananger.totalStars = PlayerPrefs.GetFloat("TotalStars");

		// Each stage counter comes back under its own two-digit suffix, in the same order as in
		// SaveStats.
		GameMananger.aStageCompleted00 = PlayerPrefs.GetInt("CurAchievementStage00");
		GameMananger.aStageCompleted01 = PlayerPrefs.GetInt("CurAchievementStage01");
		GameMananger.aStageCompleted02 = PlayerPrefs.GetInt("CurAchievementStage02");
		GameMananger.aStageCompleted03 = PlayerPrefs.GetInt("CurAchievementStage03");
		GameMananger.aStageCompleted04 = PlayerPrefs.GetInt("CurAchievementStage04");
		GameMananger.aStageCompleted05 = PlayerPrefs.GetInt("CurAchievementStage05");
		GameMananger.aStageCompleted06 = PlayerPrefs.GetInt("CurAchievementStage06");
		GameMananger.aStageCompleted07 = PlayerPrefs.GetInt("CurAchievementStage07");
		GameMananger.aStageCompleted08 = PlayerPrefs.GetInt("CurAchievementStage08");
		GameMananger.aStageCompleted09 = PlayerPrefs.GetInt("CurAchievementStage09");
		GameMananger.aStageCompleted10 = PlayerPrefs.GetInt("CurAchievementStage10");
		GameMananger.aStageCompleted11 = PlayerPrefs.GetInt("CurAchievementStage11");
		GameMananger.aStageCompleted12 = PlayerPrefs.GetInt("CurAchievementStage12");
		GameMananger.aStageCompleted13 = PlayerPrefs.GetInt("CurAchievementStage13");
		GameMananger.aStageCompleted14 = PlayerPrefs.GetInt("CurAchievementStage14");
		GameMananger.aStageCompleted15 = PlayerPrefs.GetInt("CurAchievementStage15");
		GameMananger.aStageCompleted16 = PlayerPrefs.GetInt("CurAchievementStage16");
		GameMananger.aStageCompleted17 = PlayerPrefs.GetInt("CurAchievementStage17");
		GameMananger.aStageStarsCompleted = PlayerPrefs.GetInt("CurStarStage");

		//LOADING ACHIEVEMENT PROGRESS
		GameMananger.aTotalDistance = PlayerPrefs.GetFloat("aProgressTotalDistance");
		// Per-character distances restore independently, so a missing key resets only that one
		// character's total to 0.
		GameMananger.aTotalDistanceGrappleGuy = PlayerPrefs.GetFloat("aProgressGrappleGuyDistance");
		GameMananger.aTotalDistanceTutBot = PlayerPrefs.GetFloat("aProgressTutBotDistance");
		GameMananger.aTotalDistanceRyu = PlayerPrefs.GetFloat("aProgressRyuDistance");
		GameMananger.aTotalDistanceIgor = PlayerPrefs.GetFloat("aProgressIgorDistance");
		GameMananger.aTotalDistanceMoonGuy = PlayerPrefs.GetFloat("aProgressMoonGuyDistance");

		GameMananger.aTotalHooks = PlayerPrefs.GetFloat("aProgressTotalHooks");
		GameMananger.aTotalGreenHooks = PlayerPrefs.GetFloat("aProgressGreenHooks");
		GameMananger.aTotalBlueHooks = PlayerPrefs.GetFloat("aProgressBlueHooks");
		GameMananger.aTotalRedHooks = PlayerPrefs.GetFloat("aProgressRedHooks");
		GameMananger.aTotalPlatformsLanded = PlayerPrefs.GetFloat("aProgressPlatforms");
		GameMananger.aTotalCoinsFound = PlayerPrefs.GetFloat("aProgressCoinsFound");

		GameMananger.aTotalCoinsSpent = PlayerPrefs.GetFloat("aProgressTotalCoinsSpent");
		GameMananger.aTotalRevivesUsed = PlayerPrefs.GetFloat("aProgressRevives");
		GameMananger.aTotalDiamondsFound = PlayerPrefs.GetFloat("aProgressDiamondsFound");

		// The daily-quest count is the last progress value read before the timer is rebuilt.
		GameMananger.aTotalDailyQuests = PlayerPrefs.GetFloat("aProgressDailyQuests");


		//LOADING TIMERS//
		string questTimer = PlayerPrefs.GetString("questTimer");
		// If the stored text cannot be parsed, TryParse returns false and leaves questTimerConvert
		// at DateTime.MinValue.
		DateTime questTimerConvert;
		DateTime.TryParse(questTimer, out questTimerConvert);

		GameMananger.dateTimeQuestAvailable = questTimerConvert;

		// If the timer was saved ten minutes ahead and the game loads five minutes later, Now is
		// still earlier and no quest is offered; a failed parse compares against MinValue and
		// always offers one.
		if ( DateTime.Now >= GameMananger.dateTimeQuestAvailable)
		{
			GameMananger.questAvailable = true;
		}
		else
		{
			GameMananger.questAvailable = false;
		}


	}

	public static void DeleteAll(string fromWhere)
	{
		// Clears every PlayerPrefs key, including any keys this class never writes.
		PlayerPrefs.DeleteAll();
	}

	//ONLY WHEN INSTALLED//
	
	public static void SetupSaveFiles()
	{
		// The wipe has to come first, because the seeds written next would be erased if the order
		// were reversed.
		DeleteAll("SetupSaveFiles");
		// Seeding the timer with the current time means the first LoadStats sees Now >= timer and
		// offers a quest at once.
		PlayerPrefs.SetString("questTimer", DateTime.Now.ToString("o"));
		PlayerPrefs.SetInt("FirstLoad", GameMananger.firstLoad);
		// Saves whatever GameMananger holds at this moment as the starting state, so its fields
		// must hold their intended defaults before this call.
		SaveStats("SetupSaveFiles");

	}
}
