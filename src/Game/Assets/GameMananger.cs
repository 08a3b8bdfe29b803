using UnityEngine;
using System.Linq;
using System;

using Facebook.MiniJSON;
using Facebook.Unity;

using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;

/// <summary>
/// Holds static game state. It is not a component, so values survive scene loads and change only
/// through assignment.
/// </summary>
public class GameMananger {
	

	//Purchasing
	//used as placeholders for when
	//the player refrences the buy button on
	//the Buy/Upgrade screen to see what price
	//and the consumable/diamond type
	public static float curSelectedCoinPrice;
	public static float curSelectedDiamondPrice;
	public static float curSelectedDollarPrice;
	public static string curSelectedItemName;

	public static Vector3 prevPlatformPos;

	public static float leaderboardListMinY;
	public static float leaderboardListMaxY;
	public static float achievementListMinY;
	public static float achievementListMaxY;

	public static string fbToken;

	public static float prePostedScore;

	public static float tutWallTargetPos;

	public static float timeCompletedQuest;
	public static float timeToNextQuest;
	public static float questRewardCoinsV;
	public static float questRewardDiamondsV;
	public static int curQuestId;
	public static float curQuestGoal;
	public static float curQuestProgress;
	public static float curQuestProgressTotal;
	public static DateTime dateTimeWhenQuestWasFinished;
	public static DateTime dateTimeQuestAvailable;


	//All Time achievement values
	public static float totalStars;

	public static float aTotalDistance;
	public static float aTotalDistanceGrappleGuy;
	public static float aTotalDistanceTutBot;
	public static float aTotalDistanceRyu;
	public static float aTotalDistanceIgor;
	public static float aTotalDistanceMoonGuy;

	public static float aTotalHooks;
	public static float aTotalGreenHooks;
	public static float aTotalBlueHooks;
	public static float aTotalRedHooks;

	public static float aTotalPlatformsLanded;

	public static float aTotalCoinsFound;
	public static float aTotalCoinsSpent;

	public static float aTotalRevivesUsed;

	public static float aTotalDiamondsFound;

	public static float aTotalDailyQuests;

	public static int aStageCompleted00;
	public static int aStageCompleted01;
	public static int aStageCompleted02;
	public static int aStageCompleted03;
	public static int aStageCompleted04;

	public static int aStageCompleted05;
	public static int aStageCompleted06;
	public static int aStageCompleted07;
	public static int aStageCompleted08;
	public static int aStageCompleted09;

	public static int aStageCompleted10;
	public static int aStageCompleted11;
	public static int aStageCompleted12;
	public static int aStageCompleted13;
	public static int aStageCompleted14;

	public static int aStageCompleted15;
	public static int aStageCompleted16;
	public static int aStageCompleted17;

	public static int aStageStarsCompleted;

	public static int claimableStars;


	//Global game references for during the play session

	//Current distance
	public static float highScore = 0;
	public static float curScore = 0;
	//Current cash the player is holding
	public static float curCash = 0;
	//Current cash the player has picked up but has not
	//banked until they end the level
	public static float curCashPickedUp = 0;

	public static float curDiamonds = 0;

	//Current amount of coins the player has access to
	public static float curCoinsPickedUp = 0;

	//Cash the player has won from playing the game
	//and is divided between ones the player lost my collecting
	//against good judgement and can be used to buy upgrades
	//and such
	public static float totalCash = 0;
	public static float totalDiamonds = 0;

	public static float totalCashV = 0;
	public static float totalDiamondsV = 0;

	//Current value of selected Character. Red guy is 0
	public static int curSelectedChar = 0;
	public static int prevSelectedChar = 0;

	//Number of hook shots the player has made this session
	public static int curHookId = 0;
	public static float curGreenHooks = 0;
	public static float curBlueHooks = 0;
	public static float curRedHooks = 0;
	public static float curPlatformsLandedOn = 0;

	//As the player gets to tell platform
	//Platform spawner references the next position and picks the appropriate sprite
	//Types of platforms are plain, gold, and Diamond
	public static int curSelectedDiamondsId = 0;

	public static int curSelectedConsumableId = 0;

	public static float curCatchEmAllCount = 0;

	//Variable for the Shop scene to communicate which category the player is
	//on when clicking "UPGRADES"
	public static int curShopCategory = 2;

	public static bool reviveUsed = false;

	public static bool waitingForReviveCountDown = false;

	public static bool deathWallWaiting = false;

	public static bool playerJustTapped = false;

	public static bool justGotNewHighscore = false;

	public static bool haveRatedGame = false;

	public static bool justLoggedIn = true;

	//status of player being dead in a game session
	//used cut of events while player is dying
	public static bool playerAlive = true;

	//Game is starting
	public static bool menuActive = true;

	//Track when the player has clicked start menu
	public static bool startMenuUsed = false;

	public static bool tutWaitForPlayer = true;

	public static bool camOnTutBot = false;
	public static int camOnTutBotIndex = 0;

	public static float timeScale = 1.0f;

	public static float coinValue = 1f;

	public static float diamondValue = 1f;

	public static bool achievementClicked = false;
	public static bool leaderboardClicked = false;

	public static bool facebookLoggedIn = false;

	public static bool myEntryRecievd = false;

	public static bool myScorePosted = false;

	public static bool enteredAchievementsFromLive = false;

	public static bool playerSpawned = false;

	public static bool removeRopeOnCrash = false;

	//Is player in the tutorial level or not
	public static bool tutorial = true;
	public static bool tutorialJustCompleted = false;

	//Used to determine of the player is opening the shop
	//from game or is coming from the save/reset
	//Used to determine of the upgrade shop or consumable
	//should be loaded when the player presses
	//settings in game
	public static bool firstTimeInShop = true;
	public static bool autoAim = true;

	//Is Sound active
	public static bool sounds = true;

	//Should the game save the game version in a player's PlayerPrefs
	//if missing an int or is the number 0, this value should
	//warrent the game to create a new Player Prefs for a new User
	//Make sure their game is updated before doing calcs on stats and such
	public static int firstLoad = 1;

	public static bool gravityBtn = false;

	public static bool shopUnlocked = false;
	public static bool upgradesUnlocked = false;

	/// <summary>
	/// Hours between finishing a quest and the next one becoming available.
	/// </summary>
	public static int questInterval = 12;
	public static bool questAvailable = true;
	public static bool questActive = false;
	public static bool questJustComplete = false;

	public static float questRewardCoins = 100;
	public static float questRewardDiamonds = 2;

	public static float prevQuest01 = -1;
	public static float prevQuest02 = -1;

	//Mostly Tracked Throughout
	//#1
	public static int gamesPlayed = 0;

	//#2
	public static int totalJumps = 0;

	//#3
	public static int totalWallCrash = 0;

	//#4
	public static int totalHooked = 0;

	//#5
	public static int totalCoinsCollected = 0;
	
	//#6 
	public static int totalCoinsSpent = 0;

	//#7
	public static int totalDistance = 0;

	//#8
	public static int totalHooksDestroyed = 0;

	//#9
	public static float[] bestScores = new float [5];

	//#10
	//Character status - Locked or Unlocked
	//It starts with only, Red Hook Kid unlocked, so the first bool is true
	public static bool[] charUnlocks = new bool [5] {true, false, false, false, false};
	/// <summary>
	/// Indexed by character id; only index 0 starts unlocked, matching charUnlocks.
	/// </summary>
	public static bool[] charUsed = new bool [5] {true, false, false, false, false};

	public static int playerLevelMax = 50;
	public static int playerLevel = 1;

	public static float charactersOwned = 0;

	public static float playerExp = 0;
	public static float playerTotalExp = 0;
	public static float nextLvlExp = 15;

	public static float[] diamondValues = new float [3] {25f, 100f, 250f};
	public static float tierOneDiamondsValue = 25;
	public static float tierTwoDiamondsValue = 100;
	public static float tierThreeDiamondsValue = 250;


	//Coin Values
	public static float[] coinValues = new float [5] {15, 75, 150, 375, 750};

	//Upgrades, starting state is 0
	//Lucky Strikes +Value over 3 levels
	public static int luckyStrike = 0;

	//Catch Em All reduce to 1 in X over 3 levels
	public static int catchEmAll = 0;

	//Boosters starting state is 0
	//Boosters +Chance over 3 levels
	public static int boosters = 0;

	//Actual Bonuses
	public static float[] luckyStrikeEffect = new float [4] {0f, 10f, 20f, 30f};
	/// <summary>
	/// Effect arrays are indexed by upgrade level 0 to 3. ResetPlayer reads
	/// catchEmAllEffect[catchEmAll], so catchEmAll must stay in 0..3.
	/// </summary>
	public static float[] catchEmAllEffect = new float [4] {0f, 6f, 4f, 2f};
	public static float[] boostersEffect = new float [4] {0f, 5f, 10f, 15f};

	//Upgrade prices
	//Lucky Strike Prices
	public static float[] luckyStrikePrice = new float [3] {500f, 1500f, 3000f};
	//Cath Em All Prices
	public static float[] cathEmAllUpgradePrice = new float [3] {500f, 1000f, 2500f};
	//Booster Prices
	public static float[] boostersUpgradePrice = new float [3] {500f, 1000f, 2000f};


	/// <summary>
	/// Uses local time, so with questInterval 12 a quest finished at hour 9 becomes available at
	/// hour 21. It also clears goal and progress, then saves the timers.
	/// </summary>
	public static void SetQuestTimer () {
		dateTimeWhenQuestWasFinished = System.DateTime.Now; 
		dateTimeQuestAvailable = dateTimeWhenQuestWasFinished.AddHours (questInterval);

		curQuestProgress = 0;
		curQuestGoal = 0;
		curQuestProgressTotal = 0;

		SaveLoad.SaveTimers ();
	}


	public static void ResetPlayer () {

		// The tutorial leaves menuActive unchanged.
		if (!tutorial) {
			menuActive = false;
		}

		//Current cash the player is holding
		curCash = 0;
		curCashPickedUp = 0;

		curDiamonds = 0;

		//Current amount of coins the player has access to
		curCoinsPickedUp = 0;

		//Start Score for the current run
		curScore = 0;

		//Reset Swing Count for New Run
		curHookId = 0;

		//Reset Number of Platforms Landed on
		curPlatformsLandedOn = 0;

		//Reset the numbers that show at the end of the game from earnings
		totalCashV = 0;
		totalDiamondsV = 0;

		// The count restarts at the current upgrade's value; level 2 gives 4.
		curCatchEmAllCount = catchEmAllEffect [catchEmAll];

		reviveUsed = false;

		curGreenHooks = 0;
		curBlueHooks = 0;
		curRedHooks = 0;

		justGotNewHighscore = false;

		// Progress restarts from the carried total, so cumulative quests keep earlier runs'
		// progress.
		curQuestProgress = curQuestProgressTotal;

		charactersOwned = 0;
		// Recounted from charUnlocks on every reset rather than kept incrementally.
		for (int ii = 0; ii < charUnlocks.Length; ii ++) {
			if (charUnlocks [ii]) {
				charactersOwned += 1;
			}
		}

		// Saves after every reset, so a new run persists immediately.
		SaveLoad.SaveStats ("ResetPlayer");
	}
		
	/// <summary>
	/// Decay factor is picked from the old playerLevel, which is only set to myLevel at the end.
	/// From level 1 to 2 this gives 10 × 1.5² = 22.5. From level 8 to 9 it gives 10 × 1.43⁹ ≈ 250.
	/// </summary>
	public static void SetLevel (int myLevel) {



		//Set the next value based off of current level in relation to the next
		float myStat = 1.5f;

		//Once player has reached level 8, change the decay.
		if (playerLevel >= 8) {
			myStat = 1.43f;
		}

		if (playerLevel == 13) {
			myStat = 1.4f;
		}

		if (playerLevel == 14) {
			myStat = 1.37f;
		}

		// From level 15 the requirement is a flat 850, and 1000 from level 40.
		if (playerLevel < 15) {
			nextLvlExp = (10) * Mathf.Pow (myStat, myLevel);
		} else if (playerLevel >= 15) {
			nextLvlExp = 850;
			if (playerLevel >= 40) {
				nextLvlExp = 1000;
			}
		}

		playerLevel = myLevel;
	}

	/// <summary>
	/// Ids 0, 2 and 4 add this run to the carried total, while 1, 3 and 5 count only this run. Any
	/// other id leaves progress unchanged.
	/// </summary>
	public static void UpdateQuestProgress () {

		if (curQuestId == 0) {
			curQuestProgress = curCashPickedUp + curQuestProgressTotal;
		} else if (curQuestId == 1){
			curQuestProgress = curCashPickedUp;
		}

		if (curQuestId == 2) {
			curQuestProgress = curPlatformsLandedOn + curQuestProgressTotal;
		} else if (curQuestId == 3) {
			curQuestProgress = curPlatformsLandedOn;
		}

		if (curQuestId == 4) {
			curQuestProgress = curScore + curQuestProgressTotal;
		} else if (curQuestId == 5) {
			curQuestProgress = curScore;
		}

	}

	/// <summary>
	/// Snapshots progress so the next ResetPlayer and UpdateQuestProgress build on it.
	/// </summary>
	public static void SetQuestProgressTotal () {
		curQuestProgressTotal = curQuestProgress;
	}
}
