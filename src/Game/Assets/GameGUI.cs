/*
 * Lays out and toggles the in-game HUD and menu buttons, keeps score and gold text current, and
 * polls for quest completion. Awake places every button relative to the camera's screen edge,
 * starts the score refresh loop and hides the GUI. Unless a menu is active, it then schedules
 * RevealGUI for 0.8 seconds later, and it starts the quest check. RevealGUI and RemoveGUI switch
 * the animator's GameGUIVisible flag and set which buttons appear from the tutorial state and
 * GameMananger flags. CheckQuestProgress keeps polling until a quest goal is met, then pays the
 * reward and resets the quest timer.
 */
using UnityEngine;
using System.Collections;

public class GameGUI : MonoBehaviour {

	public GeneralSounds generalSoundsRef;
	public DeathMenu deathMenuRef;
	public Achievement_Controller achievementRef;

	//PauseButton relating GUI Icons
	public Animator pauseBtnAnim;

	public Animator gameGUIAnim;
	public Animator questCompleteAnim;
	public InfoMark_Spawner infoMarkRef;

	public GameObject goldScoreBoardObj;
	public GameObject settingsBtnObj;
	public GameObject gravityBtnObj;
	public GameObject controlsBtnObj;
	public GameObject achievementsBtnObj;
	public GameObject instagramBtnObj;
	public GameObject twitterBtnObj;
	public GameObject claimableIconObj;

	public TextMesh claimableText;

	public GameObject achievementMainBtn;
	public GameObject gravityBtn;
	public GameObject leaderboardsBtn;
	public GameObject leaderboardUnlockRays;
	public GameObject achievementsUnlockRays;

	public Animator gravityBtnAnim;

	private SpriteRenderer gravityBtnSprite;
	private BoxCollider gravityBtnCol;


	//The GameObject that will control where the Gold is placed on the
	//sliding gold bar by being its parent object
	public GameObject goldPosController;

	public TextMesh scoreText;
	public TextMesh goldText;

	public TextMesh questCompleteCoinText;
	public TextMesh questCompleteDiamondText;


	// Finger Touching and Gesture Variables
	private Ray ray;
	private RaycastHit hit = new RaycastHit();
	private bool isTouching;
	private string hitName;


	private float goldBarOffsetX = 2f;
	private float settingsBtnOffsetX = 1.5f;
	private float gravityBtnOffsetX = 2f;
	private float controlsBtnOffsetX = 1.2f;
	private float achievementsBtnOffsetX = 3f;
	private float instagramBtnOffsetX = 1.2f;
	private float twitterBtnOffsetX = 2.8f;
	

	private float width;
	private float height;
	private Vector3 worldPoint;
	
	void Awake () {

		// Replaces any Animator assigned in the inspector with the one on this object.
		gameGUIAnim = gameObject.GetComponent <Animator> ();

		// Renderer and collider are cached so SetGravityBtnDisplay can hide the button without
		// deactivating its GameObject.
		gravityBtnSprite = gravityBtn.GetComponentInChildren <SpriteRenderer>();
		gravityBtnCol = gravityBtn.GetComponent <BoxCollider> ();


		width = Screen.width;
		height = Screen.height;
		// worldPoint.x is the world x of the screen's right edge. Right-side items sit at that
		// edge minus 4 and their offset; left-side items are mirrored as -(worldPoint.x - 4) plus
		// their offset. If worldPoint.x is 10, the gold bar goes to 10-4-2 = 4 and the settings
		// button to -6+1.5 = -4.5.
		worldPoint = Camera.main.ScreenToWorldPoint (new Vector3 (width, height, Camera.main.nearClipPlane));
		// Unlike the other buttons, the gold board's y is fixed at 6.25.
		goldScoreBoardObj.transform.localPosition = new Vector3 (worldPoint.x - 4 - goldBarOffsetX, 6.25f, goldScoreBoardObj.transform.localPosition.z);
		settingsBtnObj.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + settingsBtnOffsetX, settingsBtnObj.transform.localPosition.y, settingsBtnObj.transform.localPosition.z);
		gravityBtn.transform.localPosition = new Vector3 (worldPoint.x - 4 - gravityBtnOffsetX, gravityBtn.transform.localPosition.y, gravityBtn.transform.localPosition.z);
		// Leaderboards and the main achievements button reuse settingsBtnOffsetX, so they share
		// the settings button's column.
		leaderboardsBtn.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + settingsBtnOffsetX, leaderboardsBtn.transform.localPosition.y, leaderboardsBtn.transform.localPosition.z);
		achievementMainBtn.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + settingsBtnOffsetX, achievementMainBtn.transform.localPosition.y, achievementMainBtn.transform.localPosition.z);
		controlsBtnObj.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + controlsBtnOffsetX, controlsBtnObj.transform.localPosition.y, controlsBtnObj.transform.localPosition.z);
		achievementsBtnObj.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + achievementsBtnOffsetX, achievementsBtnObj.transform.localPosition.y, achievementsBtnObj.transform.localPosition.z);
		instagramBtnObj.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + instagramBtnOffsetX, instagramBtnObj.transform.localPosition.y, instagramBtnObj.transform.localPosition.z);
		twitterBtnObj.transform.localPosition = new Vector3 (-(worldPoint.x - 4) + twitterBtnOffsetX, twitterBtnObj.transform.localPosition.y, twitterBtnObj.transform.localPosition.z);


		// ScoringUpdate restarts itself, so the text keeps refreshing until this object's
		// coroutines stop.
		StartCoroutine (ScoringUpdate ());

		// The GUI starts hidden, and the Invoke below reveals it only when no menu is active.
		RemoveGUI ();

		if (!GameMananger.menuActive) {
			Invoke ("RevealGUI", 0.8f);
		}

		StartCoroutine (CheckQuestProgress (1f));
	}

	IEnumerator ScoringUpdate () {

		scoreText.text = GameMananger.curScore.ToString ("F0");
		goldText.text = GameMananger.curCash.ToString ("F0");

		// The font shrinks as the gold count grows: 2500 gets 90, and 150000 gets 65.
		if (GameMananger.curCash < 1000) {
			goldText.fontSize = 100;
		} else if (GameMananger.curCash < 10000) {
			goldText.fontSize = 90;
		} else if (GameMananger.curCash < 100000) {
			goldText.fontSize = 80;
		} else if (GameMananger.curCash >= 100000) {
			goldText.fontSize = 65;
		}

		yield return new WaitForSeconds (0.1f);

		// Each pass starts a new coroutine rather than looping. Stopping one handle does not stop
		// the chain; it ends only when the GameObject is deactivated or destroyed.
		StartCoroutine (ScoringUpdate ());
	}


	public void RevealGUI () {

		// The social and claimable icons are hidden every time the gameplay GUI is revealed.
		instagramBtnObj.SetActive (false);
		twitterBtnObj.SetActive (false);
		claimableIconObj.SetActive (false);

		gameGUIAnim.SetBool ("GameGUIVisible", true);

		// In the tutorial, the gravity button shows only after it has been unlocked. Outside the
		// tutorial it always shows.
		if (GameMananger.tutorial) {
			if (!GameMananger.gravityBtn) {
				SetGravityBtnDisplay (false);
			} else if (GameMananger.gravityBtn) {
				SetGravityBtnDisplay (true);
			}

			achievementsBtnObj.SetActive (false);
		} else if (!GameMananger.tutorial) {
			SetGravityBtnDisplay (true);

			achievementsBtnObj.SetActive (true);
		}
	}

	public void RemoveGUI () {

		// Hiding the gameplay HUD also brings up the menu-side buttons: settings always, and
		// leaderboards and achievements outside the tutorial.
		gameGUIAnim.SetBool ("GameGUIVisible", false);

		SetGravityBtnDisplay(false);

		settingsBtnObj.SetActive (true);

		if (!GameMananger.tutorial) {
			
			leaderboardsBtn.SetActive (true);
			achievementMainBtn.SetActive (true);

			achievementRef.SpawnAchievementList();


			// Leaderboard rays need all three: not yet clicked, level 5 or higher, and a new
			// highscore this run.
			if (!GameMananger.leaderboardClicked && GameMananger.playerLevel >= 5 && GameMananger.justGotNewHighscore) {
				leaderboardUnlockRays.SetActive(true);
			}  else {
				leaderboardUnlockRays.SetActive(false);
			}

			// Achievement rays appear until the achievements button is clicked, once at least one
			// daily quest has been completed.
			if (!GameMananger.achievementClicked && !GameMananger.tutorial && GameMananger.aTotalDailyQuests > 0) {
				achievementsUnlockRays.SetActive (true);
			} else {
				achievementsUnlockRays.SetActive (false);
			}

			// While the start screen is active, the social buttons are left in their current
			// state.
			if (!deathMenuRef.startScreenActive) {
				instagramBtnObj.SetActive (false);
				twitterBtnObj.SetActive (false);
			}

		} else if (GameMananger.tutorial) {
			leaderboardsBtn.SetActive(false);
			achievementMainBtn.SetActive (false);

			instagramBtnObj.SetActive (false);
			twitterBtnObj.SetActive (false);
		}
	}

	public void CheckClaimable () {

		// A negative count matches neither branch, so the icon keeps its current state.
		if (GameMananger.claimableStars > 0) {
			claimableIconObj.SetActive (true);
			claimableText.text = GameMananger.claimableStars.ToString ("F0");
		} else if (GameMananger.claimableStars == 0) {
			claimableIconObj.SetActive (false);
		}
	}

	public void RemoveAllGUI () {
		// Playing the idle state first snaps the animator back at once, instead of waiting for a
		// transition from the flag change.
		gameGUIAnim.Play ("GameGUI_Idle");

		gameGUIAnim.SetBool ("GameGUIVisible", false);

		instagramBtnObj.SetActive (false);
		twitterBtnObj.SetActive (false);

		settingsBtnObj.SetActive (false);

		leaderboardsBtn.SetActive (false);
		achievementMainBtn.SetActive (false);
	}

	private void ResetAllButtons () {
		pauseBtnAnim.SetBool ("Click", false);
		hitName = string.Empty;
	}

	/// <summary>
	/// Renderer and collider switch together, so a hidden button cannot be tapped.
	/// </summary>
	private void SetGravityBtnDisplay (bool shown) {
		if (shown) {
			gravityBtnSprite.enabled = true;
			gravityBtnCol.enabled = true;
		} else if (!shown) {
			gravityBtnSprite.enabled = false;
			gravityBtnCol.enabled = false;
		}
	}
	/// <summary>
	/// Setting GameMananger.gravityBtn keeps the button visible in later tutorial RevealGUI calls.
	/// </summary>
	public void UnlockGravityBtn () {

		SetGravityBtnDisplay (true);
		GameMananger.gravityBtn = true;
		gravityBtnAnim.Play ("UnlockGravityBtn_Anim");
		generalSoundsRef.PlayUnlockSound ();
	}

	private void PauseButton () {

		Time.timeScale = 0;
	}

	/// <summary>
	/// waitTime applies only to the first check. Later polls pass 0 and rely on the one-second wait
	/// in the else branch.
	/// </summary>
	public IEnumerator CheckQuestProgress (float waitTime) {
		
		yield return new WaitForSeconds (waitTime);

		GameMananger.UpdateQuestProgress ();

		// The goal must be met while a quest is active and no menu is open. For example, goal 500
		// and progress 520 completes the quest.
		if (GameMananger.curQuestProgress >= GameMananger.curQuestGoal && GameMananger.questActive && !GameMananger.menuActive) {

			generalSoundsRef.PlayLevelUpSound ();

			questCompleteDiamondText.text = GameMananger.questRewardDiamondsV.ToString ("F0");
			questCompleteCoinText.text = GameMananger.questRewardCoinsV.ToString ("F0");

			// Rewards are added straight to the saved totals, not to the run's counts.
			GameMananger.totalCash += GameMananger.questRewardCoinsV;
			GameMananger.totalDiamonds += GameMananger.questRewardDiamondsV;

			questCompleteAnim.Play ("QuestComplete_Reveal");

			GameMananger.questActive = false;
			GameMananger.questAvailable = false;
			GameMananger.questJustComplete = true;

			// SetQuestTimer zeroes progress and goal, schedules the next quest questInterval hours
			// from now and saves the timers.
			GameMananger.SetQuestTimer ();

			GameMananger.aTotalDailyQuests += 1;

			// questJustComplete stays true for two seconds. Polling does not restart after a
			// completion.
			yield return new WaitForSeconds (2f);

			GameMananger.questJustComplete = false;

		} else {
			// With the quest not yet complete, it waits one second and starts a fresh check with
			// no initial delay.
			yield return new WaitForSeconds (1f);

			StartCoroutine (CheckQuestProgress (0f));
		}
		
	}
}
