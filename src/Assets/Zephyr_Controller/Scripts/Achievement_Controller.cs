/*
 * Runs an achievements screen with two linked reward tracks. SpawnAchievementList creates the
 * entries once. UpdateAchievementList fills each entry from fixed goal and reward tables plus the
 * static GameMananger counters, then rebuilds the star total as the sum of rewards from every
 * claimed stage. A ClaimNN button checks progress through CheckAchievement and bumps that entry's
 * stage counter; a delayed AchievementComplete then saves, and Update counts the displayed total
 * up over several frames. The star total drives a second milestone track, shown by
 * UpdateStarsDisplay and paid out by ClaimStarReward as diamonds or a character unlock.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic; //for the list class to work

public class Achievement_Controller : MonoBehaviour
{
	/// <summary>
	/// Told to recheck its claimable state at the end of every UpdateAchievementList, after
	/// GameMananger.claimableStars has been written.
	/// </summary>
	public GameGUI guiRef;

	/// <summary>
	/// Animator for the star-milestone claim button; ClaimStarReward fires "Click" on every press
	/// and "Complete" only when a milestone is actually paid.
	/// </summary>
	public Animator starClaimAnim;
	public GeneralSounds generalSoundRef;
	/// <summary>
	/// Its sprite is swapped between the two claimBtnSprites to show whether the current star
	/// milestone can be claimed; it is hidden once all milestones are done.
	/// </summary>
	public SpriteRenderer nextRewardClaimBtnRend;
	/// <summary>
	/// Index 0 is shown while the star goal is not yet reached, index 1 once totalStars meets or
	/// passes it.
	/// </summary>
	public Sprite[] claimBtnSprites;

	/// <summary>
	/// Filled in step with spawnedEntriesList by SpawnAchievementEntry, so index N in both lists
	/// refers to the same spawned entry; ClaimNN and CheckAchievement rely on that pairing.
	/// </summary>
	public List<Animator> claimAnims = new List<Animator>();
	/// <summary>
	/// Parent for every spawned entry, so moving this object scrolls the whole list.
	/// </summary>
	public GameObject achievementEntryHolder;

	public TextMesh totalStarsText;
	public TextMesh starsProgressText;
	public TextMesh starsRewardText;
	public GameObject diamondIconObj;
	public GameObject moonGuyIconObj;

	/// <summary>
	/// Slid along local x to show progress toward the current star goal, from 0 up to
	/// totalStarsProgressBarMax.
	/// </summary>
	public GameObject totalStarsXpRevealerObj;
	public GameObject starRewardCointainerObj;

	/// <summary>
	/// Reward of the entry that most recently passed CheckAchievement, handed over to
	/// AchievementComplete, which runs 0.1 seconds later.
	/// </summary>
	int curStarReward = 0;

	/// <summary>
	/// Count of entries to spawn; the ClaimNN methods and the branches in UpdateAchievementList
	/// cover indexes 0 to 17.
	/// </summary>
	public int numberOfAchievements;

	public GameObject achievementObj;
	public List<Achievement_Entry> spawnedEntriesList = new List<Achievement_Entry>();

	/// <summary>
	/// Top scroll bound of the list; also used as the base when computing the bottom bound in
	/// SpawnAchievementList.
	/// </summary>
	float achievementListDefaultPosY = 1;
	/// <summary>
	/// Vertical gap between spawned entries, in world units.
	/// </summary>
	float distBetweenEntries = 2;
	/// <summary>
	/// Running offset below the controller for the next entry; after N spawns it equals N *
	/// distBetweenEntries.
	/// </summary>
	float curEntrySpacing = 0;

	/// <summary>
	/// Fraction of the current star goal reached; it can go above 1 when totalStars exceeds the
	/// goal.
	/// </summary>
	public float curPercentToGoal;

	/// <summary>
	/// Local x of the revealer at 100 percent progress.
	/// </summary>
	float totalStarsProgressBarMax = 4.44f;

	/// <summary>
	/// Star milestones in order; GameMananger.aStageStarsCompleted is the index of the next one to
	/// claim.
	/// </summary>
	float[] starsGoals = new float [] {	90, 285, 575, 1080, 1420, 1875};
	/// <summary>
	/// Payout for the matching milestone in starsGoals; a positive value is added to diamonds, and
	/// 0 unlocks a character instead.
	/// </summary>
	float[] starsRewards = new float [] {	10, 12, 0, 15, 15, 20};

	void UpdateStarsDisplay()
	{
		// Clamped so that indexing stays valid after the last milestone; for example,
		// aStageStarsCompleted = 6 reads stage 5 here, and the completed branch below then
		// overrides the texts.
		int stage = Mathf.Min (GameMananger.aStageStarsCompleted, starsGoals.Length - 1);
		totalStarsText.text = GameMananger.totalStars.ToString("F0");
		// Shows raw stars against the goal, e.g. "120/285" at stage 1.
		starsProgressText.text = GameMananger.totalStars + "/" + starsGoals[stage];
		starsRewardText.text = starsRewards[stage].ToString("F0");
		diamondIconObj.SetActive (true);
		moonGuyIconObj.SetActive (false);

		float curStars = GameMananger.totalStars;
		float curGoal = starsGoals [stage];

		// Example: 45 stars against the 90 goal gives 0.5, placing the revealer at x = 2.22; 100
		// stars would give 4.93, which the branch below clamps back to 4.44.
		curPercentToGoal = curStars / curGoal;
		totalStarsXpRevealerObj.transform.localPosition = new Vector3(curPercentToGoal * totalStarsProgressBarMax, totalStarsXpRevealerObj.transform.localPosition.y, totalStarsXpRevealerObj.transform.localPosition.z);

		// Reaching the goal both caps the bar and switches the button sprite to its claimable
		// look.
		if(curStars >= curGoal)
		{
			totalStarsXpRevealerObj.transform.localPosition = new Vector3(totalStarsProgressBarMax, totalStarsXpRevealerObj.transform.localPosition.y, totalStarsXpRevealerObj.transform.localPosition.z);
			nextRewardClaimBtnRend.sprite = claimBtnSprites[1];
		}
		else
			nextRewardClaimBtnRend.sprite = claimBtnSprites[0];

		// A zero reward marks the character-unlock milestone (index 2, at 575 stars, in these
		// tables), so the count becomes 1 and the icons swap from diamond to character.
		if(starsRewards[stage] == 0)
		{
			starsRewardText.text = "1";
			diamondIconObj.SetActive (false);
			moonGuyIconObj.SetActive (true);
		}

		//completed achievements
		if (GameMananger.aStageStarsCompleted >= starsGoals.Length) 
		{
			// Runs last so it overrides the progress and reward set above once every milestone has
			// been claimed.
			starsProgressText.text = "Complete";
			nextRewardClaimBtnRend.gameObject.SetActive (false);
			starsRewardText.text = string.Empty;
			starRewardCointainerObj.SetActive (false);
			diamondIconObj.SetActive (false);
		}
	}

	/// <summary>
	/// Entry point for opening the list: it spawns entries on first use, sets the scroll bounds,
	/// then refreshes the entries and the star track in that order, so the star display reads the
	/// totalStars that UpdateAchievementList has just rebuilt.
	/// </summary>
	public void SpawnAchievementList()
	{
		// Entries are spawned only while the list is empty, so later calls just refresh the data
		// and do not duplicate objects.
		if(spawnedEntriesList.Count == 0)
		{
			curEntrySpacing = 0;
			spawnedEntriesList.Clear();

			for (int i = 0; i < numberOfAchievements; i++)
			{
				SpawnAchievementEntry(i);
			}
		}

		// Bottom scroll bound grows with list length; with 18 entries the spacing is 36, so max Y
		// = 1 + 36 - 5 = 32 and min Y = 1.
		GameMananger.achievementListMaxY = achievementListDefaultPosY + curEntrySpacing - 5;
		GameMananger.achievementListMinY = achievementListDefaultPosY;
		UpdateAchievementList ();
		UpdateStarsDisplay();
	}

	/// <summary>
	/// Creates one entry below the previous one and records its Achievement_Entry and Animator at
	/// the same list index; myID is not read here, since the index comes from the order of Add
	/// calls.
	/// </summary>
	void SpawnAchievementEntry(int myID) //int value param
	{
		// Entry i lands at the controller's y minus 2 * i, because curEntrySpacing is read before
		// it is increased.
		GameObject entryObj = Instantiate(achievementObj, new Vector3(transform.position.x, transform.position.y - curEntrySpacing, transform.position.z), Quaternion.identity) as GameObject;
		curEntrySpacing += distBetweenEntries;
		spawnedEntriesList.Add(entryObj.GetComponent<Achievement_Entry>());
		claimAnims.Add(entryObj.GetComponent<Animator>());
		// Parenting after creation keeps the world position just set while placing the entry under
		// the scrolling holder.
		entryObj.transform.parent = achievementEntryHolder.transform;
	}

	/// <summary>
	/// Handles the star-milestone button: it pays the current milestone only when totalStars has
	/// reached its goal, then advances to the next milestone and saves.
	/// </summary>
	public void ClaimStarReward()
	{
		starClaimAnim.SetTrigger("Click");

		// Indexes the tables with the raw unclamped stage counter, unlike UpdateStarsDisplay.
		if(GameMananger.totalStars >= starsGoals [GameMananger.aStageStarsCompleted])
		{
			if(starsRewards [GameMananger.aStageStarsCompleted] > 0)
			{
				GameMananger.totalDiamonds += starsRewards [GameMananger.aStageStarsCompleted];
			}
			else if(starsRewards [GameMananger.aStageStarsCompleted] == 0)//unlock Moon Guy character
			{
				// Index 4 of GameMananger.charUnlocks is the slot this zero-reward milestone sets.
				GameMananger.charUnlocks[4] = true;
			}

			generalSoundRef.PlayLevelUpSound();
			starClaimAnim.SetTrigger("Complete");
			// Advanced only after payout, so the next display and the next press both see the
			// following milestone's goal and reward.
			GameMananger.aStageStarsCompleted++;
			UpdateAchievementList();
			UpdateStarsDisplay();
			// Saved after the stage counter and rewards change, so the stored stats include this
			// claim.
			SaveLoad.SaveStats ("ClaimStarReward");
		}
	}

	/// <summary>
	/// Each ClaimNN has the same shape: play the entry's click animation, and only if
	/// CheckAchievement passes, raise that entry's stage counter by one.
	/// </summary>
	public void Claim00()
	{
		claimAnims [0].SetTrigger ("Click");

		if(CheckAchievement(0))
		{
			// Incremented right after CheckAchievement returns, and before the Invoke it scheduled
			// fires, so AchievementComplete's UpdateAchievementList already counts this new stage.
			GameMananger.aStageCompleted00++;
		}
	}

	public void Claim01()
	{
		claimAnims [1].SetTrigger ("Click");

		if(CheckAchievement(1))
		{
			GameMananger.aStageCompleted01++;
		}
	}

	public void Claim02()
	{
		claimAnims [2].SetTrigger ("Click");

		if(CheckAchievement(2))
		{
			GameMananger.aStageCompleted02++;
		}
	}

	public void Claim03()
	{
		claimAnims [3].SetTrigger ("Click");

		if(CheckAchievement(3))
		{
			GameMananger.aStageCompleted03++;
		}
	}

	public void Claim04()
	{
		claimAnims [4].SetTrigger ("Click");

		if(CheckAchievement(4))
		{
			GameMananger.aStageCompleted04++;
		}
	}

	public void Claim05()
	{
		claimAnims [5].SetTrigger ("Click");

		if(CheckAchievement(5))
		{
			GameMananger.aStageCompleted05++;
		}
	}

	public void Claim06()
	{
		claimAnims [6].SetTrigger ("Click");

		if(CheckAchievement(6))
		{
			GameMananger.aStageCompleted06++;
		}
	}

	public void Claim07()
	{
		claimAnims [7].SetTrigger ("Click");

		if(CheckAchievement(7))
		{
			GameMananger.aStageCompleted07++;
		}
	}

	public void Claim08()
	{
		claimAnims [8].SetTrigger ("Click");

		if(CheckAchievement(8))
		{
			GameMananger.aStageCompleted08++;
		}
	}

	public void Claim09()
	{
		claimAnims [9].SetTrigger ("Click");

		if(CheckAchievement(9))
		{
			GameMananger.aStageCompleted09++;
		}
	}

	public void Claim10()
	{
		claimAnims [10].SetTrigger ("Click");

		if(CheckAchievement(10))
		{
			GameMananger.aStageCompleted10++;
		}
	}

	public void Claim11()
	{
		claimAnims [11].SetTrigger ("Click");

		if(CheckAchievement(11))
		{
			GameMananger.aStageCompleted11++;
		}
	}

	public void Claim12()
	{
		claimAnims [12].SetTrigger ("Click");

		if(CheckAchievement(12))
		{
			GameMananger.aStageCompleted12++;
		}
	}

	public void Claim13()
	{
		claimAnims [13].SetTrigger ("Click");

		if(CheckAchievement(13))
		{
			GameMananger.aStageCompleted13++;
		}
	}

	public void Claim14()
	{
		claimAnims [14].SetTrigger ("Click");

		if(CheckAchievement(14))
		{
			GameMananger.aStageCompleted14++;
		}
	}

	public void Claim15()
	{
		claimAnims [15].SetTrigger ("Click");

		if(CheckAchievement(15))
		{
			GameMananger.aStageCompleted15++;
		}
	}

	public void Claim16()
	{
		claimAnims [16].SetTrigger ("Click");

		if(CheckAchievement(16))
		{
			GameMananger.aStageCompleted16++;
		}
	}

	public void Claim17()
	{
		claimAnims [17].SetTrigger ("Click");

		if(CheckAchievement(17))
		{
			GameMananger.aStageCompleted17++;
		}
	}

	/// <summary>
	/// Returns true when the entry's progress has reached its current goal; on success it stores
	/// the reward, plays the completion feedback and schedules AchievementComplete, but it does not
	/// change the stage counter itself.
	/// </summary>
	bool CheckAchievement(int entryIndex)
	{
		bool result = false;
		// Cleared first so a failed check leaves no reward from an earlier claim sitting in
		// curStarReward.
		curStarReward = 0;

		if(spawnedEntriesList[entryIndex].entryProgress >= spawnedEntriesList[entryIndex].entryGoal)
		{
			// rewardAmount is the value UpdateAchievementList set for the stage being claimed.
			curStarReward = spawnedEntriesList[entryIndex].rewardAmount;

			result = true;
			claimAnims [entryIndex].SetTrigger ("Complete");
			generalSoundRef.PlayLevelUpSound ();
			// Delayed by 0.1 seconds so it runs after the calling ClaimNN has incremented the
			// stage counter.
			Invoke("AchievementComplete", 0.1f);
		}
		return result;
	}

	/// <summary>
	/// Working sum of rewards from every claimed stage, rebuilt on each UpdateAchievementList and
	/// then copied into GameMananger.totalStars.
	/// </summary>
	public float tempStars;
	/// <summary>
	/// Working count of entries whose current stage can be claimed now, copied into
	/// GameMananger.claimableStars.
	/// </summary>
	public int claimableStars;

	/// <summary>
	/// While a star gain is pending, raises totalStars a little each frame so the text counts up
	/// instead of jumping.
	/// </summary>
	void Update()
	{
		if(starsBeingAdded)
		{
			// Each frame adds starsToBeAdded * 1.5 * deltaTime, so any gain finishes in about 1 /
			// 1.5 = 0.67 seconds whatever its size; e.g. a gain of 30 grows by about 45 stars per
			// second.
			GameMananger.totalStars += starsToBeAdded * (Time.deltaTime * 1.5f);
			// The last frame usually overshoots, so the total is snapped to the exact target
			// before the animation stops.
			if(GameMananger.totalStars >= starsBeforeAdding + starsToBeAdded)
			{
				GameMananger.totalStars = starsBeforeAdding + starsToBeAdded;
				starsBeingAdded = false;
				// Refreshed once at the end rather than every frame; UpdateAchievementList then
				// rebuilds totalStars from the claimed stages, which gives the same target value.
				UpdateStarsDisplay();
				UpdateAchievementList();
			}
			totalStarsText.text = GameMananger.totalStars.ToString("F0");
		}
	}

	/// <summary>
	/// True from an AchievementComplete until Update reaches the target total.
	/// </summary>
	bool starsBeingAdded;
	/// <summary>
	/// Stars still to be added in the current animation; it accumulates if several claims land
	/// before the animation ends.
	/// </summary>
	float starsToBeAdded;
	/// <summary>
	/// totalStars when the current animation began; the target is this plus starsToBeAdded.
	/// </summary>
	float starsBeforeAdding;
	/// <summary>
	/// Completes a claim scheduled by CheckAchievement: it adds the reward to the animation target,
	/// rebuilds the list and the star track, saves, then rewinds the displayed total so Update can
	/// count up to it.
	/// </summary>
	void AchievementComplete()
	{
		// Only a fresh animation records a new start value; during a running one the start is kept
		// and the new reward just extends the target.
		if(!starsBeingAdded)
		{
			starsBeforeAdding = GameMananger.totalStars;
			starsToBeAdded = 0;
			starsBeingAdded = true;
		}
		starsToBeAdded += curStarReward;
		// Rebuilds totalStars from the now-incremented stage counters, so the displays and the
		// save see the full new total.
		UpdateAchievementList();
		UpdateStarsDisplay();
		SaveLoad.SaveStats ("Achievement_Complete");
		// Rewinds the live total to the start value after saving; e.g. 30 stars plus a reward of 5
		// saves 35, and Update then counts 30 up to 35.
		GameMananger.totalStars = starsBeforeAdding;
	}

	/// <summary>
	/// Rewrites every spawned entry from fixed per-index tables and the matching GameMananger
	/// counters, and along the way rebuilds the star total and the claimable count. Each branch
	/// uses the same steps: set the name, text and progress, derive the current stage from the
	/// completed count, pick that stage's goal and reward, refresh the entry, add the rewards of
	/// the stages already claimed, and count the entry as claimable when its goal is met.
	/// </summary>
	public void UpdateAchievementList()
	{
		// Both sums restart from zero because they are rebuilt from scratch on every call rather
		// than updated incrementally.
		tempStars = 0;
		claimableStars = 0;
		for (int i = 0; i < spawnedEntriesList.Count; i++)
		{
			if (i == 0)
			{
				// Entry 0 tracks total distance; goals and rewards are paired by stage index.
				float[] entryGoals = new float[] { 5000, 25000, 100000, 500000, 1000000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 25, 50 };
				int stagesCompleted = GameMananger.aStageCompleted00;
				spawnedEntriesList [i].entryName = "World Traveler";
				spawnedEntriesList [i].entryDescription = "Travel total distance";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDistance;
				// Stages are shown 1-based; e.g. with 2 stages done this entry is on stage 3,
				// aiming for 100000 for 15 stars.
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				// Once all 5 stages are done the current stage is 6, so the tables are not indexed
				// and the goal and reward keep their previous values.
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				// Sums rewards of the completed stages only; e.g. 2 completed gives 5 + 10 = 15
				// stars from this entry.
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete) 
				{
					// Counts at most one per entry, however far progress is beyond the goal, and
					// skips entries whose allStagesComplete flag is set.
					claimableStars += 1;
				}
			}
			else if (i == 1)
			{
				// Entries 1 to 5 share the same goal and reward tables and differ only in which
				// per-character distance counter they read.
				float[] entryGoals = new float[] { 2000, 5000, 20000, 50000, 100000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted01;
				spawnedEntriesList [i].entryName = "Travel Boy";
				spawnedEntriesList [i].entryDescription = "Travel total distance with Grapple Guy";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDistanceGrappleGuy;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 2)
			{
				float[] entryGoals = new float[] { 2000, 5000, 20000, 50000, 100000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted02;
				spawnedEntriesList [i].entryName = "Maximum Efficiency";
				spawnedEntriesList [i].entryDescription = "Travel total distance with Tut Bot";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDistanceTutBot;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 3)
			{
				float[] entryGoals = new float[] { 2000, 5000, 20000, 50000, 100000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted03;
				spawnedEntriesList [i].entryName = "Fast Travel";
				spawnedEntriesList [i].entryDescription = "Travel total distance with Ryu";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDistanceRyu;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 4)
			{
				float[] entryGoals = new float[] { 2000, 5000, 20000, 50000, 100000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted04;
				spawnedEntriesList [i].entryName = "Frozen Path";
				spawnedEntriesList [i].entryDescription = "Travel total distance with Igor";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDistanceIgor;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 5)
			{
				float[] entryGoals = new float[] { 2000, 5000, 20000, 50000, 100000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted05;
				spawnedEntriesList [i].entryName = "Moon Walk";
				spawnedEntriesList [i].entryDescription = "Travel total distance with Moon Guy";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDistanceMoonGuy;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			// Entry 6 starts a new chain of checks; entries 6 to 9 count hooks, all hooks first
			// and then each color.
			if (i == 6)
			{
				float[] entryGoals = new float[] { 100, 350, 850, 1500, 3000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 25, 50 };
				int stagesCompleted = GameMananger.aStageCompleted06;
				spawnedEntriesList [i].entryName = "I Am So Hooked!";
				spawnedEntriesList [i].entryDescription = "Hook all targets";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalHooks;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 7)
			{
				float[] entryGoals = new float[] { 30, 120, 300, 550, 1000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted07;
				spawnedEntriesList [i].entryName = "Green Light";
				spawnedEntriesList [i].entryDescription = "Hook green targets";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalGreenHooks;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 8)
			{
				float[] entryGoals = new float[] { 30, 120, 300, 550, 1000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted08;
				spawnedEntriesList [i].entryName = "Boys Color";
				spawnedEntriesList [i].entryDescription = "Hook blue targets";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalBlueHooks;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 9)
			{
				float[] entryGoals = new float[] { 30, 120, 300, 550, 1000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted09;
				spawnedEntriesList [i].entryName = "Red is Dead";
				spawnedEntriesList [i].entryDescription = "Hook red targets";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalRedHooks;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 10)
			{
				// Entry 10 counts landings on platforms, with the larger rewards at the top
				// stages.
				float[] entryGoals = new float[] { 15, 50, 150, 300, 500 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 25, 50 };
				int stagesCompleted = GameMananger.aStageCompleted10;
				spawnedEntriesList [i].entryName = "Landlubber";
				spawnedEntriesList [i].entryDescription = "Land on platforms";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalPlatformsLanded;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 11)
			{
				float[] entryGoals = new float[] { 150, 300, 500, 850, 1250 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 25, 50 };
				int stagesCompleted = GameMananger.aStageCompleted11;
				spawnedEntriesList [i].entryName = "Born in the Jungle";
				spawnedEntriesList [i].entryDescription = "Get the highscore";
				spawnedEntriesList [i].entryNumber = i;
				// Progress here is the best score, so a stage can become claimable from a single
				// run.
				spawnedEntriesList [i].entryProgress = GameMananger.highScore;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 12)
			{
				float[] entryGoals = new float[] { 25, 75, 200, 750, 1000 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 25, 50 };
				int stagesCompleted = GameMananger.aStageCompleted12;
				spawnedEntriesList [i].entryName = "Greedy!";
				spawnedEntriesList [i].entryDescription = "Collect coins";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalCoinsFound;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 13)
			{
				float[] entryGoals = new float[] { 10, 20, 30, 40, 50 };
				int[] rewardAmounts = new int[] { 10, 20, 30, 40, 50 };
				int stagesCompleted = GameMananger.aStageCompleted13;
				spawnedEntriesList [i].entryName = "Level Up";
				spawnedEntriesList [i].entryDescription = "Get to the level";
				spawnedEntriesList [i].entryNumber = i;
				// Progress is the player's level itself, with goals at every 10 levels and rewards
				// rising in step.
				spawnedEntriesList [i].entryProgress = GameMananger.playerLevel;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 14)
			{
				// Entry 14 counts revives used; its first goal is only 3.
				float[] entryGoals = new float[] { 3, 10, 25, 50, 100 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted14;
				spawnedEntriesList [i].entryName = "Feign Death";
				spawnedEntriesList [i].entryDescription = "Use Revive";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalRevivesUsed;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 15)
			{
				float[] entryGoals = new float[] { 5, 15, 35, 70, 120 };
				int[] rewardAmounts = new int[] { 5, 10, 15, 20, 25 };
				int stagesCompleted = GameMananger.aStageCompleted15;
				spawnedEntriesList [i].entryName = "Big Boy";
				spawnedEntriesList [i].entryDescription = "Find diamonds";
				spawnedEntriesList [i].entryNumber = i;
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDiamondsFound;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 16)
			{
				float[] entryGoals = new float[] { 1, 2, 3, 4, 5 };
				int[] rewardAmounts = new int[] { 10, 20, 30, 40, 50 };
				int stagesCompleted = GameMananger.aStageCompleted16;
				spawnedEntriesList [i].entryName = "What a Family";
				spawnedEntriesList [i].entryDescription = "Unlock heroes";
				spawnedEntriesList [i].entryNumber = i;
				// Progress is the number of characters owned, so each goal from 1 to 5 is one more
				// character.
				spawnedEntriesList [i].entryProgress = GameMananger.charactersOwned;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
			else if (i == 17)
			{
				float[] entryGoals = new float[] { 2, 5, 10, 20, 30 };
				int[] rewardAmounts = new int[] { 20, 40, 60, 80, 100 };
				int stagesCompleted = GameMananger.aStageCompleted17;
				spawnedEntriesList [i].entryName = "True Loyalty";
				spawnedEntriesList [i].entryDescription = "Complete daily quests";
				spawnedEntriesList [i].entryNumber = i;
				// Entry 17 counts completed daily quests and pays the largest rewards, 20 to 100
				// stars per stage.
				spawnedEntriesList [i].entryProgress = GameMananger.aTotalDailyQuests;
				spawnedEntriesList [i].entryCurStage = stagesCompleted + 1;
				spawnedEntriesList [i].entryMaxStage = entryGoals.Length;
				if (spawnedEntriesList [i].entryCurStage <= spawnedEntriesList [i].entryMaxStage)
				{
					spawnedEntriesList [i].entryGoal = entryGoals [stagesCompleted];
					spawnedEntriesList [i].rewardAmount = rewardAmounts [stagesCompleted];
				}
				spawnedEntriesList [i].SetStats ();
				for (int s = 0; s < spawnedEntriesList [i].entryCurStage - 1; s++)
				{
					tempStars += rewardAmounts [s];
				}
				//check if we increase the number of things to claim
				if (spawnedEntriesList [i].entryProgress >= spawnedEntriesList [i].entryGoal && !spawnedEntriesList [i].allStagesComplete)
				{
					claimableStars += 1;
				}
			}
		}

		//update our total stars count
		GameMananger.totalStars = tempStars;
		// Published after the loop, so the GUI check below sees the count across every entry.
		GameMananger.claimableStars = claimableStars;

		// Called last so it reads the freshly written claimable count.
		guiRef.CheckClaimable();
	}
}
