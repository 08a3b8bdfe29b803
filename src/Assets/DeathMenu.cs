/*
 * Runs every menu screen of the game: start, death results, shop, upgrades, settings,
 * leaderboards, achievements, the pause-style controls view and the quit and purchase confirm
 * boxes. A set of screen flags, cleared together by ResetScreens and set one at a time by the
 * Activate methods, decides which buttons Update will react to. Touch input works in two steps:
 * while a finger is down a raycast marks the button under it and stores its name in hitName, and
 * on release that stored name is dispatched to the matching action. After a run,
 * ActivateDeathScreen moves the run's cash into the totals, StartCountUp animates the score and
 * cash, and AddXp fills the XP bar and drives the level-up popup. Most progress values live in
 * static GameMananger fields that this class reads, changes and saves through SaveLoad.
 */
using UnityEngine;
using System.Collections;

public class DeathMenu : MonoBehaviour
{
	public Achievement_Controller achievementRef;
	public GeneralSounds generalSoundsRef;
	public Revive reviveRef;
	public DeathWall deathWallRef;
	public TutorialGuide tutGuideRef;
	public ShopItems_List shopItemRef;
	public GameGUI gameGuiRef;

	//ANIMATORS
	public Animator deathMenuAnim;
	public Animator mainButtonsAnim;
	public Animator playBtn;
	public Animator shopBtn;
	public Animator optionsBtn;
	public Animator settingsBtn;
	public Animator leaderboardsBtn;
	public Animator achievementsMainBtn;
	public Animator spinBtn;
	public Animator soundBtn;
	public Animator autoAimBtn;
	public Animator exitBtn;
	public Animator[] luckyStrikeBtns;
	public Animator[] catchEmAllBtns;
	public Animator[] boostersBtns;
	public Animator upgradeBtn;
	public Animator statusbarAnim;
	public Animator levelUpAnim;
	public Animator arrowLeftAnim;
	public Animator arrowRightAnim;
	public Animator purchaseInfoAnim;
	public Animator playBtnShop;
	public Animator categoryCharBtn;
	public Animator categoryDiamondBtn;
	public Animator categoryConsumeBtn;
	public Animator infoBarGoldBtn;
	public Animator infoBarDiamondBtn;
	public Animator infoBarDollarBtn;
	public Animator acceptBtn;
	public Animator declineBtn;
	public Animator levelPopUpBoxAnim;
	public Animator levelUpAcceptBtn;
	public Animator selectorGuideAnim;

	public GameObject xpBarMask;
	public GameObject unlockRays;

	public DeathFlash deathFlashRef;
	public GameObject deathFlashObj;
	public GameObject shopBubbleObj;

	public GameObject achievementsEntryListObj;
	public LoginManager loginManagerRef;
	public LeaderboardScore leaderboardRef;
	public GameObject leaderboardEntryListObj;
	public bool leaderboardsScreenActive = false;
	/// <summary>
	/// Current vertical scroll velocity for the leaderboard and achievement lists, in local units
	/// per second; Update clamps it to plus or minus scrollSpeedMax and reduces it by
	/// scrollSpeedBreakSpeed per second once the finger stops moving.
	/// </summary>
	private float scrollSpeedV;
	private float scrollSpeedMax = 35;
	private float scrollSpeedBreakSpeed = 15;
	private bool isScrolling;

	//SHOP
	public TextMesh shopInfoText;
	public TextMesh shopBestDistText;
	public TextMesh shopCoinPriceText;
	public TextMesh shopDiamondPriceText;

	public TextMesh shopPlayerLevelText;
	public TextMesh shopTotalGoldText;
	public TextMesh shopTotalDiamondsText;
	public TextMesh shopItemNameText;
	public TextMesh shopItemDollarPriceText;
	public TextMesh shopConfirmText;
	public TextMesh shopConfirmHeaderText;
	public GameObject shopCategorySelector;
	public GameObject shopConfirmCoinIcon;
	public GameObject shopConfirmDiamondIcon;
	public GameObject shopPaymentSelector;
	public SpriteRenderer confirmBlackBG;
	public float confirmBlackOpacity;
	private bool confirmBoxActive = false;
	private bool askingForDiamonds = false;
	private int confirmWithPriceType = 0; // 0=none, 1=coin, 2=diamond

	//UPGRADES
	public TextMesh upgradesPlayerLevelText;
	public TextMesh upgradesTotalGoldText;
	public TextMesh upgradesTotalDiamondsText;
	public TextMesh upgradesNameText;
	public TextMesh upgradesCurRankText;
	public TextMesh upgradesReqRankText;
	public TextMesh upgradesReqLevelText;
	public TextMesh upgradesRequiresText;
	public TextMesh levelUpText01;
	public TextMesh levelUpText02;
	public TextMesh levelUpHeaderText;
	public GameObject levelUpCoinIcon;
	public GameObject levelUpDiamondIcon;
	/// <summary>
	/// Level-up bonus that SetLevelUpInfo prepares and LevelUpAcceptBtn pays out into the totals
	/// when the popup is accepted.
	/// </summary>
	private float coinsToBeAdded;
	private float diamondsToBeAdded;

	/// <summary>
	/// Chooses which handler the shared popup's accept button runs: true routes to
	/// PurchaseSuccessAcceptBtn, false to LevelUpAcceptBtn; ActivateDeathScreen clears it and
	/// InfoBarDollarBtn sets it.
	/// </summary>
	private bool lastMenuWasShop = false;


	//SOUND
	public AudioSource audioSource;
	public AudioClip buttonClickSound;
	public float buttonClickSoundVolume;
	/// <summary>
	/// Limits the click sound to one play per touch; cleared again when the touch ends.
	/// </summary>
	private bool buttonSoundPlayed = false;

	//UPGARDE SYSTEM STUFF
	public Sprite[] luckyStrikeIconsUnlocked;
	public Sprite[] luckyStrikeIconsLocked;
	public SpriteRenderer[] luckyStrikeIcons;
	public Sprite[] catchEmAllIconsUnlocked;
	public Sprite[] catchEmAllIconsLocked;
	public SpriteRenderer[] catchEmAllIcons;
	public Sprite[] boostersIconsUnlocked;
	public Sprite[] boostersIconsLocked;
	public SpriteRenderer[] boostersIcons;
	public Sprite[] upgradeIconsUnlocked;
	public Sprite[] upgradeIconsLocked;
	public GameObject upgradesSelectIcon;
	public TextMesh upgradeRequirementText;
	public TextMesh upgradePriceText;
	public TextMesh upgradeInfoText;
	public TextMesh upgradeErrorText;
	public GameObject upgradeCoinIcon;

	string curSelectedUpgradeName = "Upgrades";
	string curSelectedErrorText = string.Empty;
	private bool errorTextActive = false;
	private float errorTimer;
	/// <summary>
	/// Zero means no upgrade is selected, which makes SetUpgradesInfoText show the placeholder
	/// prompt instead of an upgrade's details.
	/// </summary>
	private int curSelectedUpgradeId = 0;
	private int curSelectedTier;
	private float curSelectedPrice;
	private int curSelectedLevelRequirement;
	private string curSelectedInfoText;
	private int curSelectedType;
	private bool upgradeOwned = false;
	private bool readyToUpgrade = false;

	//OPTIONS
	public SpriteRenderer soundCheckBox;
	public SpriteRenderer autoAimCheckBox;
	public Sprite[] checkBoxIcons;

	//DEATH SCREEN
	public TextMesh deathHighScoreText;
	public TextMesh deathCurDist;
	public TextMesh deathTotalCash;
	public TextMesh deathTotalDiamonds;
	public TextMesh deathCurDiamonds;
	public TextMesh deathCurCash;
	public TextMesh deathCurCashExtra;

	//START SCREEN
	public bool startScreenActive = true;

	//START GUI SCREEN
	public TextMesh statusBarLevelText;
	public TextMesh statusBarCoinsText;
	public TextMesh xpBarText;
	bool statusBarUpdateActive;
	/// <summary>
	/// Displayed values that count toward the real GameMananger numbers frame by frame; the text
	/// fields in Update show these, not the real values.
	/// </summary>
	float curCashDisplay;
	float curDiamondsDisplay;
	float curScoreDisplay;
	float curTotalCashDisplay;
	float curTotalDiamondsDisplay;
	float curHighScoreDisplay;
	/// <summary>
	/// Totals before this run's earnings are added; the differences give the amount the totals
	/// display must climb during the count-up.
	/// </summary>
	float preTotalCash;
	float totalCashDifference;
	float preTotalDiamonds;
	float totalDiamondsDifference;
	bool countingUpCurScore = false;
	bool countingUpCurCash = false;
	bool countingUpTotalCash = false;
	bool countingUpXp = false;
	float xpToNextLevel;
	/// <summary>
	/// XP still to be added after the current level is filled; AddXp passes it to a fresh AddXp
	/// call after the level-up.
	/// </summary>
	float restXp;
	float xpAmountToAdd;
	float xpTarget;
	/// <summary>
	/// Multiplier on the XP fill speed; it starts at 2 and falls toward a floor of 0.2 so the bar
	/// moves fast at first and then slows down.
	/// </summary>
	float xpCountSpeedDecreaser;
	bool xpSpeedCount = false;
	/// <summary>
	/// Blocks new button coroutines and the Escape handler while a multi-step transition or XP
	/// count is running.
	/// </summary>
	public bool btnClickWaiting = false;
	/// <summary>
	/// Held true while the level-up or purchase popup is shown; AddXp and PurchaseSuccessPopup poll
	/// it and resume once an accept handler clears it.
	/// </summary>
	bool levelUpWaitForAcceptBtn = false;

	//SCREEN RELATED BOOLS
	private bool deathScreenActive = false;
	private bool optionsScreenActive = false;
	private bool statisticsScreenActive = false;
	private bool upgradesScreenActive = false;
	private bool shopScreenActive = false;
	private bool settingsScreenActive = false;
	private bool controlsScreenActive = false;
	private bool achievementScreenActive = false;
	private bool quitPopupActive = false;

	//TOUCH RELATED VARIABLES
	private bool isTouching = false;

	/// <summary>
	/// Kept as fields so the release step of a touch can still read the last raycast result, for
	/// example the tag of the tapped upgrade icon.
	/// </summary>
	private Ray ray = new Ray ();
	private RaycastHit hit = new RaycastHit ();
	/// <summary>
	/// Name of the button last found under the finger; empty means nothing is pressed and a release
	/// then does nothing.
	/// </summary>
	private string hitName = string.Empty;

	void AcceptQuitBtn()
	{
		Application.Quit ();
	}

	void DeclineQuitBtn()
	{
		ActivateStartScreen ();
	}

	/// <summary>
	/// Reuses the purchase confirm box with price type 0, so no currency icon appears;
	/// quitPopupActive makes its Accept and Decline buttons call the quit handlers instead of the
	/// purchase handlers.
	/// </summary>
	void ActivateQuitPopup()
	{
		ResetScreens ();
		deathMenuAnim.SetBool ("RevealQuitConfirm", true);
		quitPopupActive = true;
		mainButtonsAnim.SetBool ("RevealButtons", false);
		SetConfirmBoxText (string.Empty, "Quit game?", 0);
	}

	/// <summary>
	/// Takes the Animator from this GameObject, shows the tutorial guide only during the tutorial,
	/// syncs the checkbox sprites with the saved settings, and opens the start screen when the
	/// start menu has not been used yet.
	/// </summary>
	void Awake ()
	{
		deathMenuAnim = gameObject.GetComponent<Animator> ();
		if (GameMananger.tutorial == true) 
		{
			tutGuideRef.gameObject.SetActive (true);
		} 
		else if (GameMananger.tutorial == false) {
			tutGuideRef.gameObject.SetActive (false);
		}
		ValidateCheckBoxes ();
		// Invoke looks the method up by its string name, so renaming SetStaturBar silently stops
		// this call; the 0.1 s delay lets the status bar fill after the other objects have
		// started.
		Invoke ("SetStaturBar", 0.1f);
		if (GameMananger.startMenuUsed == false) {
			ActivateStartScreen ();
		}
	}

	/// <summary>
	/// Escape key handler: on the start screen it asks to quit; on the death screen it finishes the
	/// counting and hides the results before going back to the start screen; on the controls or
	/// achievements view during a live run it resumes play; otherwise, with no living player and no
	/// tutorial, it goes to the start screen.
	/// </summary>
	IEnumerator ClickBackBtn()
	{
		if (startScreenActive == true) 
		{
			ActivateQuitPopup ();
		}
		else if (deathScreenActive == true && GameMananger.tutorial == false) {
			btnClickWaiting = true;
			// When there is run cash left, CountCash starts moving it into the totals, and the 0.5
			// s wait lets part of that animation play before the screen changes.
			if (CountCash () == true) {
				yield return new WaitForSeconds (0.5f);
			}
			if (countingUpXp == true) {
				xpSpeedCount = true;
			}
			// Polls every 0.1 s until xpSpeedCount is false again before hiding the results.
			while (xpSpeedCount == true) {
				yield return new WaitForSeconds (0.1f);
			}
			deathMenuAnim.SetBool ("RevealDeath", false);
			mainButtonsAnim.SetBool ("RevealButtons", false);
			// Waits 0.9 s for the hide animations before switching screens, and only then releases
			// the button lock.
			yield return new WaitForSeconds (0.9f);
			ResetPurchaseAnimBooleans ();
			ResetScreens ();
			ActivateStartScreen ();
			btnClickWaiting = false;
		} else if (controlsScreenActive == true && GameMananger.playerAlive == true) {
			DeactivateControlsScreen ();
		} else if (achievementScreenActive == true && GameMananger.playerAlive == true) {
			DeactivateAchievementsScreen ();
		} else if (GameMananger.tutorial == false && GameMananger.playerAlive == false) {
			ResetPurchaseAnimBooleans ();
			ActivateStartScreen ();
		}

	}


	/// <summary>
	/// Each frame while a menu is up: Escape handling, the death-screen texts and XP bar, touch
	/// press and release handling, and the score, cash and total count-ups; list scrolling runs
	/// outside the menuActive check.
	/// </summary>
	void Update ()
	{
		if (GameMananger.menuActive == true) {
			// The btnClickWaiting guard keeps a second back press from starting another
			// ClickBackBtn while one is still in progress.
			if (Input.GetKeyDown (KeyCode.Escape) && btnClickWaiting == false) {
				StartCoroutine (ClickBackBtn ());
			}

			if (confirmBoxActive == true) {
				// Copies confirmBlackOpacity into the overlay's alpha every frame, so the dark
				// background follows whatever value that field currently holds.
				confirmBlackBG.color = new Color (confirmBlackBG.color.r, confirmBlackBG.color.g, confirmBlackBG.color.b, confirmBlackOpacity);
			}

			// During the tutorial the distance field shows a fixed message and the best field
			// shows 0 instead of counted values.
			if (GameMananger.tutorial == false) {
				deathCurDist.text = curScoreDisplay.ToString ("F0");
				deathHighScoreText.text = curHighScoreDisplay.ToString ("F0");
			} else if (GameMananger.tutorial == true) {
				deathCurDist.text = "GOOD JOB!";
				deathHighScoreText.text = "0";
			}
		
			// Bar fill is the XP fraction times 5.44 units, plus a 1 unit offset: with 50 of 200
			// XP, 0.25 × 5.44 = 1.36, so the mask sits at x = 2.36 and the text reads the level
			// followed by "(25%)".
			float xpX = 5.44f * (GameMananger.playerExp / GameMananger.nextLvlExp);

			xpBarMask.transform.localPosition = new Vector3 (xpX + 1, xpBarMask.transform.localPosition.y, xpBarMask.transform.localPosition.z);
			string xpPercentText = ((GameMananger.playerExp / GameMananger.nextLvlExp) * 100).ToString ("F0") + "%)";

			// At the level cap the percentage is replaced by "max)", keeping the closing bracket
			// that the line below leaves out.
			if (GameMananger.playerLevel == GameMananger.playerLevelMax) {
				xpPercentText = "max)";
			} 

			xpBarText.text = GameMananger.playerLevel + "  (" + xpPercentText;


			deathCurCash.text = curCashDisplay.ToString ("F0");
			deathCurDiamonds.text = curDiamondsDisplay.ToString ("F0");
		
			deathTotalCash.text = curTotalCashDisplay.ToString ("F0");
			deathTotalDiamonds.text = curTotalDiamondsDisplay.ToString ("F0");
			// Font size steps down as the number gains digits so it fits its box: under 10000 it
			// is 100, up to 99999 it is 90, up to 999999 it is 80, and so on; 250000 gives 80.
			if(curTotalCashDisplay < 10000)
			{
				deathTotalCash.fontSize = 100;
			}
			else if (curTotalCashDisplay >= 10000 && curTotalCashDisplay < 100000) 
			{
				deathTotalCash.fontSize = 90;
			}
			else if (curTotalCashDisplay >= 100000 && curTotalCashDisplay < 1000000) 
			{
				deathTotalCash.fontSize = 80;
			}
			else if (curTotalCashDisplay >= 1000000 && curTotalCashDisplay < 10000000) 
			{
				deathTotalCash.fontSize = 70;
			}
			else if (curTotalCashDisplay >= 10000000) 
			{
				deathTotalCash.fontSize = 55;
			}

			if(curCashDisplay < 10000)
			{
				deathCurCash.fontSize = 100;
			}
			else if (curCashDisplay >= 10000 && curCashDisplay < 100000) 
			{
				deathCurCash.fontSize = 90;
			}
			else if (curCashDisplay >= 100000 && curCashDisplay < 1000000) 
			{
				deathCurCash.fontSize = 80;
			}
			else if (curCashDisplay >= 1000000 && curCashDisplay < 10000000) 
			{
				deathCurCash.fontSize = 70;
			}
			else if (curCashDisplay >= 1000000) 
			{
				deathCurCash.fontSize = 55;
			}






			// Hides the upgrade error text once the game clock passes errorTimer.
			if(errorTextActive == true)
			{
				if(Time.time > errorTimer)
				{
					errorTextActive = false;
					upgradeErrorText.gameObject.SetActive(false);
				}
			}
			// Only the touch phase is read here; the touch position used for the raycast below
			// comes from Input.mousePosition.
			foreach (Touch touch in Input.touches) 
			{
				
				if (touch.phase == TouchPhase.Began) 
				{
					isTouching = true;
				}
				// On release, the action is taken from hitName, which the raycast step set on an
				// earlier frame while the finger was down; if the finger slid off every button,
				// hitName was already cleared and nothing runs.
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
				{
					isTouching = false;
					buttonSoundPlayed = false;

					//CHECK TO SEE IF A BUTTON HAS BEEN PRESSED
					
					if (hitName == "Play_Btn" && btnClickWaiting == false) {
						StartCoroutine (PlayBtn ());
					} else if (hitName == "Char_Btn" && btnClickWaiting == false) {
						StartCoroutine (ShopBtn ());
					} else if (hitName == "Upgrades_Btn" && btnClickWaiting == false) {
						StartCoroutine (UpgradesBtn ());
					} else if (hitName == "Settings_Btn" && btnClickWaiting == false) {
						StartCoroutine (SettingsBtn ());
					} else if (hitName == "Leaderboards_Btn" && btnClickWaiting == false && leaderboardsScreenActive == false) {
						StartCoroutine (LeaderboardsBtn ());
					} else if (hitName == "Achievements_Btn" && btnClickWaiting == false && achievementScreenActive == false) {
						StartCoroutine (AchievementsMainBtn ());
					} else if (hitName == "Spin_Btn") {
						SpinBtn ();
					} else if (hitName == "Exit_Btn") {
						ExitBtn ();
					} else if (hitName == "LevelUp_Accept_Btn") {
						if (lastMenuWasShop == true) {
							PurchaseSuccessAcceptBtn ();
						} else if (lastMenuWasShop == false) {
							LevelUpAcceptBtn ();
						}
					} else if (hitName == "Button_Instagram") {
						InstagramButton ();
					} else if (hitName == "Button_Twitter") {
						TwitterButton ();
					} else if (settingsScreenActive == true) {
						if (hitName == "Sounds_Btn") {
							SoundsBtn ();
						} else if (hitName == "AutoAim_Btn") {
							AutoAimBtn ();
						}
					} else if (upgradesScreenActive == true) {
						// Upgrade icons are matched by tag, read from the stored RaycastHit,
						// rather than by name, so every icon goes to one handler that reads its
						// data from the hit object.
						if (hit.transform.tag == "UpgradeIcon") {
							UpgradeIcon ();
						} else if (hitName == "InfoBar_GoldPrice") {
							InfoBarGoldBtn ();
						} else if (hitName == "InfoBar_DiamondPrice") {
							InfoBarDiamondBtn ();
						}
					} else if (shopScreenActive == true) {
						if (hitName == "Arrow_Left_Btn") {
							shopItemRef.ArrowLeftClick ();
							SetShopItemDisplay ();
							// First shop visit: while the character with index 1 is shown in the
							// characters category, the guide highlight is moved onto the diamond
							// price button, and any other character hides it.
							if(GameMananger.firstTimeInShop == true)
							{
								if(GameMananger.curSelectedChar == 1 && GameMananger.curShopCategory == 2)
								{
									selectorGuideAnim.gameObject.SetActive(true);
									selectorGuideAnim.Play("Wide_Idle");
									selectorGuideAnim.gameObject.transform.parent = infoBarDiamondBtn.gameObject.transform;
									selectorGuideAnim.gameObject.transform.localPosition = new Vector3(0f,0f,-0.2f);
									selectorGuideAnim.gameObject.transform.localScale = new Vector3(2.7f,2.7f,2.7f);
									selectorGuideAnim.gameObject.GetComponent<SpriteRenderer>().sortingOrder = -1;
								}
								else if(GameMananger.curSelectedChar != 1)
								{
									selectorGuideAnim.gameObject.SetActive(false);
								}
							}
						} else if (hitName == "Arrow_Right_Btn") {
							shopItemRef.ArrowRightClick ();
							SetShopItemDisplay ();
							if(GameMananger.firstTimeInShop == true && GameMananger.curShopCategory == 2)
							{
								if(GameMananger.curSelectedChar == 1)
								{
										selectorGuideAnim.gameObject.SetActive(true);
										selectorGuideAnim.Play("Wide_Idle");
										selectorGuideAnim.gameObject.transform.parent = infoBarDiamondBtn.gameObject.transform;
										selectorGuideAnim.gameObject.transform.localPosition = new Vector3(0f,0f,-0.2f);
										selectorGuideAnim.gameObject.transform.localScale = new Vector3(2.7f,2.7f,2.7f);
										selectorGuideAnim.gameObject.GetComponent<SpriteRenderer>().sortingOrder = -1;
								}
								else if(GameMananger.curSelectedChar != 1)
								{
									selectorGuideAnim.gameObject.SetActive(false);
								}
							}
						} else if (hitName == "Play_Btn_Shop") {
							StartCoroutine (PlayBtn ());
						} else if (hitName == "Characters_Btn") {
							CategoryCharBtn ();
						} else if (hitName == "Consumables_Btn") {
							CategoryConsumeBtn ();
						} else if (hitName == "Diamonds_Btn") {
							CategoryDiamondsBtn ();
						} else if (hitName == "InfoBar_GoldPrice") {
							InfoBarGoldBtn ();
						} else if (hitName == "InfoBar_DiamondPrice") {
							InfoBarDiamondBtn ();
						} else if (hitName == "InfoBar_DollarPrice") {
							InfoBarDollarBtn ();
						}
					} else if (achievementScreenActive == true) {
						if (hitName == "Claim Star Reward") {
							achievementRef.ClaimStarReward ();
						} else if (hitName == "Claim 0") {
							achievementRef.Claim00 ();
						} else if (hitName == "Claim 1") {
							achievementRef.Claim01 ();
						} else if (hitName == "Claim 2") {
							achievementRef.Claim02 ();
						} else if (hitName == "Claim 3") {
							achievementRef.Claim03 ();
						} else if (hitName == "Claim 4") {
							achievementRef.Claim04 ();
						} else if (hitName == "Claim 5") {
							achievementRef.Claim05 ();
						} else if (hitName == "Claim 6") {
							achievementRef.Claim06 ();
						} else if (hitName == "Claim 7") {
							achievementRef.Claim07 ();
						} else if (hitName == "Claim 8") {
							achievementRef.Claim08 ();
						} else if (hitName == "Claim 9") {
							achievementRef.Claim09 ();
						} else if (hitName == "Claim 10") {
							achievementRef.Claim10 ();
						} else if (hitName == "Claim 11") {
							achievementRef.Claim11 ();
						} else if (hitName == "Claim 12") {
							achievementRef.Claim12 ();
						} else if (hitName == "Claim 13") {
							achievementRef.Claim13 ();
						} else if (hitName == "Claim 14") {
							achievementRef.Claim14 ();
						} else if (hitName == "Claim 15") {
							achievementRef.Claim15 ();
						} else if (hitName == "Claim 16") {
							achievementRef.Claim16 ();
						} else if (hitName == "Claim 17") {
							achievementRef.Claim17 ();
						}


					} else if (confirmBoxActive == true) {
						if (hitName == "Accept_Btn") {
							AcceptBtn ();
						} else if (hitName == "Decline_Btn") {
							DeclineBtn ();
						}

					}else if (quitPopupActive == true) {
						if (hitName == "Accept_Btn") {
							AcceptQuitBtn ();
						} else if (hitName == "Decline_Btn") {
							DeclineQuitBtn ();
						}
					}
					// Clears every pressed animation and hitName, so the next touch starts with
					// nothing selected.
					ResetAllButtons ();
				}
			}
			// Raycasts up to 20 units each frame while a finger is down; the button under it plays
			// its pressed animation and its name goes into hitName, and each match first releases
			// every other button.
			if (isTouching == true) 
			{
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 20f)) {
					if (hit.transform.name == "Play_Btn") {
						ResetAllButtons ();
						playBtn.SetBool ("Click", true);
					
						hitName = hit.transform.name;
					} else if (hit.transform.name == "Char_Btn") {
						ResetAllButtons ();
						shopBtn.SetBool ("Click", true);

						hitName = hit.transform.name;
					}else if (hit.transform.name == "Upgrades_Btn") {
						ResetAllButtons ();
						optionsBtn.SetBool ("Click", true);
	
						hitName = hit.transform.name;
					}else if (hit.transform.name == "Settings_Btn") {
						ResetAllButtons ();
						settingsBtn.SetBool ("Click", true);
				
						hitName = hit.transform.name;
					}else if (hit.transform.name == "Leaderboards_Btn") {
						ResetAllButtons ();
						leaderboardsBtn.SetBool ("Click", true);
				
						hitName = hit.transform.name;
					}else if (hit.transform.name == "Achievements_Btn") {
						ResetAllButtons ();
						achievementsMainBtn.SetBool ("Click", true);
					
						hitName = hit.transform.name;
					} else if (hit.transform.name == "Spin_Btn") {
						ResetAllButtons ();
						spinBtn.SetBool ("Click", true);
					
						hitName = hit.transform.name;
					}else if (hit.transform.name == "Exit_Btn") {
						ResetAllButtons ();
						exitBtn.SetBool ("Click", true);
					
						hitName = hit.transform.name;
					}else if (hit.transform.name == "LevelUp_Accept_Btn") {
						ResetAllButtons ();
						levelUpAcceptBtn.SetBool ("Click", true);
					
						hitName = hit.transform.name;
					}else if (hit.transform.name == "Button_Instagram") {
			
						hitName = hit.transform.name;
					}else if (hit.transform.name == "Button_Twitter") {
			
						hitName = hit.transform.name;
					}
					
					// Buttons of the open screen are checked after the main ones; a later match
					// here overrides hitName set above in the same frame.
					if(settingsScreenActive == true)	//OPTIONS SCREEN
					{
						if (hit.transform.name == "Sounds_Btn") {
							ResetAllButtons ();
							soundBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "AutoAim_Btn") {
							ResetAllButtons ();
							autoAimBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} 
					}
						
					else if(upgradesScreenActive == true)	//UPGRADES SCREEN
					{
						if (hit.transform.name == "Upgrade_Btn") {
							ResetAllButtons ();
							upgradeBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "LuckyStrike_T1_Btn") {
							ResetAllButtons ();
							luckyStrikeBtns [0].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "LuckyStrike_T2_Btn") {
							ResetAllButtons ();
							luckyStrikeBtns [1].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "LuckyStrike_T3_Btn") {
							ResetAllButtons ();
							luckyStrikeBtns [2].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "CathEmAll_T1_Btn") {
							ResetAllButtons ();
							catchEmAllBtns [0].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "CathEmAll_T2_Btn") {
							ResetAllButtons ();
							catchEmAllBtns [1].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "CathEmAll_T3_Btn") {
							ResetAllButtons ();
							catchEmAllBtns [2].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "Boosters_T1_Btn") {
							ResetAllButtons ();
							boostersBtns [0].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "Boosters_T2_Btn") {
							ResetAllButtons ();
							boostersBtns [1].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "Boosters_T3_Btn") {
							ResetAllButtons ();
							boostersBtns [2].SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "InfoBar_GoldPrice") {
							ResetAllButtons ();
							infoBarGoldBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "InfoBar_DiamondPrice") {
							ResetAllButtons ();
							infoBarDiamondBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}

					} else if(shopScreenActive == true)	//SHOP SCREEN
					{
						if (hit.transform.name == "Arrow_Left_Btn") {
							ResetAllButtons ();
							arrowLeftAnim.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "Arrow_Right_Btn") {
							ResetAllButtons ();
							arrowRightAnim.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "Play_Btn_Shop") {
							ResetAllButtons ();
							playBtnShop.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "Characters_Btn") {
							ResetAllButtons ();
							categoryCharBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "Consumables_Btn") {
							ResetAllButtons ();
							categoryConsumeBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "Diamonds_Btn") {
							ResetAllButtons ();
							categoryDiamondBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "InfoBar_GoldPrice") {
							ResetAllButtons ();
							infoBarGoldBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}else if (hit.transform.name == "InfoBar_DiamondPrice") {
							ResetAllButtons ();
							infoBarDiamondBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						}  else if (hit.transform.name == "InfoBar_DollarPrice") 
						{
							ResetAllButtons ();
							infoBarDollarBtn.SetBool ("Click", true);
							
							hitName = hit.transform.name;
						}
					} else if (achievementScreenActive == true) {
						// Only names starting with "Claim" are recorded; the claim buttons have no
						// pressed animation.
						if (hit.transform.name.Substring (0, 5) == "Claim") {
							hitName = hit.transform.name;
					}
										
					} else if (confirmBoxActive == true || quitPopupActive == true) {
						if (hit.transform.name == "Accept_Btn") {
							ResetAllButtons ();
							acceptBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} else if (hit.transform.name == "Decline_Btn") {
							ResetAllButtons ();
							declineBtn.SetBool ("Click", true);
						
							hitName = hit.transform.name;
						} 
					} 
					// Plays the click once per touch, only when sound is on and the finger is over
					// a recognised button.
					if(GameMananger.sounds == true && hitName != string.Empty && buttonSoundPlayed == false)
					{
						audioSource.PlayOneShot(buttonClickSound,buttonClickSoundVolume);
						buttonSoundPlayed = true;
					}
				}
				else 
				{
					// Raycast hit nothing, so all pressed states and hitName are cleared.
					ResetAllButtons ();
	
				}

			}
			// Rises by 1.5 × the target per second, so it reaches the target in about 0.67 s
			// whatever the target's size, then snaps to it.
			if (countingUpCurScore == true) {

				curScoreDisplay += (GameMananger.curScore * 1.5f) * Time.deltaTime;
				if (curScoreDisplay >= GameMananger.curScore) {
					curScoreDisplay = GameMananger.curScore;
					countingUpCurScore = false;
					// The high score is updated only once the counter finishes, which is why
					// ActivateDeathScreen still compares against the old high score when it pays
					// the best-distance bonus.
					if (GameMananger.curScore > GameMananger.highScore && GameMananger.tutorial == false) {
						GameMananger.highScore = GameMananger.curScore;
						curHighScoreDisplay = GameMananger.highScore;
						GameMananger.justGotNewHighscore = true;
					}
					// Per-character best distance, indexed by the selected character and kept
					// outside the tutorial check.
					if(GameMananger.curScore > GameMananger.bestScores[GameMananger.curSelectedChar])
					{
						GameMananger.bestScores[GameMananger.curSelectedChar] = GameMananger.curScore;
					}
				}
			}
			if (countingUpCurCash == true) {

				curCashDisplay += (GameMananger.curCash * 1.5f) * Time.deltaTime;
				if (curCashDisplay >= GameMananger.curCash) {
					curCashDisplay = GameMananger.curCash;
					countingUpCurCash = false;
				}
			}
			// Moves run earnings into the totals display: the totals rise by 1.5 × the earned
			// difference per second while the run counters fall at the same rate, so both finish
			// in about 0.67 s.
			if (countingUpTotalCash == true) {
			
					curTotalCashDisplay += (totalCashDifference * 1.5f) * Time.deltaTime;
					curCashDisplay -= (GameMananger.curCash * 1.5f) * Time.deltaTime;
					curTotalDiamondsDisplay += (totalDiamondsDifference * 1.5f) * Time.deltaTime;
					curDiamondsDisplay -= (GameMananger.curDiamonds * 1.5f) * Time.deltaTime;

					// Stops when either side reaches its end, then snaps all four values so
					// rounding over frames leaves no small remainder.
					if (curTotalCashDisplay >= GameMananger.totalCash || curCashDisplay <= 0) {
						curTotalCashDisplay = GameMananger.totalCash;
						curTotalDiamondsDisplay = GameMananger.totalDiamonds;
						curCashDisplay = 0;
						curDiamondsDisplay = 0;
						countingUpTotalCash = false;
					}
			}
		}
		// Inertial scrolling for the leaderboard and achievement lists; it runs even when
		// menuActive is false.
		if(leaderboardsScreenActive == true || achievementScreenActive == true)
		{
			// With no finger moving, speed moves toward zero by 15 units per second and is set to
			// zero once within 0.5; a speed of 20 stops after about 1.3 s.
			if(isScrolling == false && scrollSpeedV != 0)
			{
				if(scrollSpeedV < 0)
				{
					scrollSpeedV += scrollSpeedBreakSpeed * Time.deltaTime;
				}
				else if(scrollSpeedV > 0)
				{
					scrollSpeedV -= scrollSpeedBreakSpeed * Time.deltaTime;
				}
				if(Mathf.Abs (scrollSpeedV) <= 0.5f)
				{
					scrollSpeedV = 0;
				}
			}
			// A moving touch with more than 0.5 pixels of vertical travel sets the speed directly
			// to that frame's delta, clamped to ±35; any other phase, stationary included, marks
			// scrolling as stopped so the speed decays.
			foreach (Touch touch in Input.touches) 
			{
				if (touch.phase == TouchPhase.Moved) 
				{
					if(Mathf.Abs(touch.deltaPosition.y) > 0.5f)
					{
						isScrolling = true;
						scrollSpeedV = touch.deltaPosition.y;
						if(scrollSpeedV > scrollSpeedMax)
						{
							scrollSpeedV = scrollSpeedMax;
						}
						else if(scrollSpeedV < -scrollSpeedMax)
						{
							scrollSpeedV = -scrollSpeedMax;
						}
					}
				}
				else
				{
					isScrolling = false;
				}
			}
			if(leaderboardsScreenActive == true)
			{
				// Moves the list by speed × frame time and clamps its local y into the
				// GameMananger limits for that list.
				leaderboardEntryListObj.transform.localPosition += new Vector3(0,scrollSpeedV,0) * Time.deltaTime;
				if(leaderboardEntryListObj.transform.localPosition.y > GameMananger.leaderboardListMaxY)
				{
					leaderboardEntryListObj.transform.localPosition = new Vector3
						(leaderboardEntryListObj.transform.localPosition.x,GameMananger.leaderboardListMaxY,leaderboardEntryListObj.transform.localPosition.z);
				}
				else if(leaderboardEntryListObj.transform.localPosition.y < GameMananger.leaderboardListMinY)
				{
					leaderboardEntryListObj.transform.localPosition = new Vector3
						(leaderboardEntryListObj.transform.localPosition.x,GameMananger.leaderboardListMinY,leaderboardEntryListObj.transform.localPosition.z);
				}
			}
			else if(achievementScreenActive == true)
			{
				achievementsEntryListObj.transform.localPosition += new Vector3(0,scrollSpeedV,0) * Time.deltaTime;
				if(achievementsEntryListObj.transform.localPosition.y > GameMananger.achievementListMaxY)
				{
					achievementsEntryListObj.transform.localPosition = new Vector3
						(achievementsEntryListObj.transform.localPosition.x,GameMananger.achievementListMaxY,achievementsEntryListObj.transform.localPosition.z);
				}
				else if(achievementsEntryListObj.transform.localPosition.y < GameMananger.achievementListMinY)
				{
					achievementsEntryListObj.transform.localPosition = new Vector3
						(achievementsEntryListObj.transform.localPosition.x,GameMananger.achievementListMinY,achievementsEntryListObj.transform.localPosition.z);
				}
			}
		}
	}

	/// <summary>
	/// Clears the Click flag on every button animator and empties hitName; called before each new
	/// press so only one button shows as pressed, and after every release.
	/// </summary>
	void ResetAllButtons ()
	{
		playBtn.SetBool ("Click", false);
		spinBtn.SetBool ("Click", false);
		optionsBtn.SetBool ("Click", false);
		shopBtn.SetBool ("Click", false);
		soundBtn.SetBool ("Click", false);
		autoAimBtn.SetBool ("Click", false);
		upgradeBtn.SetBool ("Click", false);
		luckyStrikeBtns [0].SetBool ("Click", false);
		luckyStrikeBtns [1].SetBool ("Click", false);
		luckyStrikeBtns [2].SetBool ("Click", false);
		boostersBtns [0].SetBool ("Click", false);
		boostersBtns [1].SetBool ("Click", false);
		boostersBtns [2].SetBool ("Click", false);
		catchEmAllBtns [0].SetBool ("Click", false);
		catchEmAllBtns [1].SetBool ("Click", false);
		catchEmAllBtns [2].SetBool ("Click", false);
		arrowRightAnim.SetBool ("Click", false);
		arrowLeftAnim.SetBool ("Click", false);
		playBtnShop.SetBool ("Click", false);
		categoryCharBtn.SetBool ("Click", false);
		categoryDiamondBtn.SetBool ("Click", false);
		categoryConsumeBtn.SetBool ("Click", false);
		infoBarDollarBtn.SetBool ("Click", false);
		infoBarGoldBtn.SetBool ("Click", false);
		infoBarDiamondBtn.SetBool ("Click", false);
		acceptBtn.SetBool ("Click", false);
		declineBtn.SetBool ("Click", false);
		levelUpAcceptBtn.SetBool ("Click", false);
		settingsBtn.SetBool ("Click", false);
		leaderboardsBtn.SetBool ("Click", false);
		achievementsMainBtn.SetBool ("Click", false);

		hitName = string.Empty;
	}

	/// <summary>
	/// Starts the cash transfer count-up in Update and plays the coin counting sound.
	/// </summary>
	void CountTotalCash ()
	{
		generalSoundsRef.PlayCoinCountSound ();
		countingUpTotalCash = true;
	}

	/// <summary>
	/// Entry point when a run ends: checks quest progress, switches to menu music, shows the
	/// results panel, adds the run's cash and diamonds to the totals, and adds the run's numbers to
	/// the lifetime statistics before saving.
	/// </summary>
	public IEnumerator ActivateDeathScreen ()
	{
		// Started before anything else so quest progress is checked while the death screen is
		// being built.
		StartCoroutine (gameGuiRef.CheckQuestProgress (0));
		lastMenuWasShop = false;
		generalSoundsRef.StartMenuMusic ();
		// Tutorial runs are topped up to at least 100 cash and 5 diamonds.
		if (GameMananger.tutorial == true) {
			if(GameMananger.curCash < 100)
			{
				GameMananger.curCash = 100;
			}
			if(GameMananger.curDiamonds < 5)
			{
				GameMananger.curDiamonds = 5;
			}			
		}
		// While a quest-complete display is running, waits 2.1 s and starts itself over; the yield
		// break ends this call, so only the call that reaches the else branch adds the statistics
		// below.
		if (GameMananger.questJustComplete == true) {
			yield return new WaitForSeconds (2.1f);
			StartCoroutine (ActivateDeathScreen ());
			yield break;
		}
		else {
			gameGuiRef.RemoveGUI ();
			GameMananger.menuActive = true;
			ResetScreens ();
			deathScreenActive = true;
			ResetAnimationBooleans ();
			deathMenuAnim.SetBool ("RevealDeath", true);
			// A new best distance pays the gain as extra cash: best 800 and run 1000 add 200 to
			// the run cash and show "(+200 best distance)".
			if (GameMananger.curScore > GameMananger.highScore && GameMananger.tutorial == false) {
				float extraCash = GameMananger.curScore - GameMananger.highScore;
				GameMananger.curCash += extraCash;
				deathCurCashExtra.text = "(+" + extraCash.ToString ("F0") + " best distance)";
			}
			// The old totals are kept in the V fields and in preTotal before the run is added, so
			// the display can start from the old value and climb to the new one.
			GameMananger.totalCashV = GameMananger.totalCash;
			GameMananger.totalDiamondsV = GameMananger.totalDiamonds;
			preTotalCash = GameMananger.totalCash;
			preTotalDiamonds = GameMananger.totalDiamonds;
			GameMananger.totalCash += GameMananger.curCash;
			GameMananger.totalDiamonds += GameMananger.curDiamonds;

			// The difference equals this run's cash and diamonds, bonus included; Update's
			// transfer count uses it as its rate.
			totalCashDifference = GameMananger.totalCash - preTotalCash;
			totalDiamondsDifference = GameMananger.totalDiamonds - preTotalDiamonds;
			curTotalCashDisplay = GameMananger.totalCashV;
			curTotalDiamondsDisplay = GameMananger.totalDiamondsV;
			curDiamondsDisplay = GameMananger.curDiamonds;
			curCashDisplay = GameMananger.curCash;
			curHighScoreDisplay = GameMananger.highScore;
			// Invoke is looked up by string name; the 0.5 s delay lets the reveal animation start
			// before the numbers count.
			Invoke ("StartCountUp", 0.5f);

		}
		//ACHIEVEMENT RELATED STUFF ON DEATH
		GameMananger.aTotalDistance += GameMananger.curScore;
		// Distance per character is kept for indexes 0 to 4; any other index adds only to the
		// overall total above.
		if (GameMananger.curSelectedChar == 0) {
			GameMananger.aTotalDistanceGrappleGuy += GameMananger.curScore;
		} else if (GameMananger.curSelectedChar == 1) {
			GameMananger.aTotalDistanceTutBot += GameMananger.curScore;
		} else if (GameMananger.curSelectedChar == 2) {
			GameMananger.aTotalDistanceRyu += GameMananger.curScore;
		} else if (GameMananger.curSelectedChar == 3) {
			GameMananger.aTotalDistanceIgor += GameMananger.curScore;
		} else if (GameMananger.curSelectedChar == 4) {
			GameMananger.aTotalDistanceMoonGuy += GameMananger.curScore;
		}
		GameMananger.aTotalGreenHooks += GameMananger.curGreenHooks;
		GameMananger.aTotalBlueHooks += GameMananger.curBlueHooks;
		GameMananger.aTotalRedHooks += GameMananger.curRedHooks;
		GameMananger.aTotalHooks += GameMananger.curGreenHooks + GameMananger.curBlueHooks + GameMananger.curRedHooks;
		GameMananger.aTotalPlatformsLanded += GameMananger.curPlatformsLandedOn;
		GameMananger.aTotalCoinsFound += GameMananger.curCoinsPickedUp;
		// Diamonds are added to the found total only when the run produced some.
		if(GameMananger.curDiamonds > 0)
		{
			GameMananger.aTotalDiamondsFound += GameMananger.curDiamonds;
		}
		// Saves the updated totals and statistics at the end of this call.
		SaveLoad.SaveStats ("DeathScreen activated");
	}

	/// <summary>
	/// Refreshes the status bar, makes the start screen the only active screen, plays its reveal,
	/// shows the social buttons and brings the main buttons in.
	/// </summary>
	public void ActivateStartScreen ()
	{
		SetStaturBar ();
		GameMananger.menuActive = true;
		ResetScreens ();
		startScreenActive = true;
		ResetAnimationBooleans ();
		deathMenuAnim.SetBool ("RevealStart", true);
		gameGuiRef.instagramBtnObj.SetActive (true);
		gameGuiRef.twitterBtnObj.SetActive (true);
		RevealMainButtons ();
	}


	/// <summary>
	/// Opens the controls view over a live run and pauses it by setting GameMananger.timeScale to
	/// 0; unlike the other screens it leaves the other screen flags as they are.
	/// </summary>
	public void ActivateControlsScreen ()
	{
		GameMananger.menuActive = true;
		controlsScreenActive = true;
		GameMananger.timeScale = 0;
		ResetAnimationBooleans ();
		deathMenuAnim.SetBool ("RevealControls", true);
	}

	/// <summary>
	/// Closes the controls view, resumes play with timeScale 1, and turns menuActive off so Update
	/// stops handling menu input.
	/// </summary>
	void DeactivateControlsScreen ()
	{
		GameMananger.menuActive = false;
		ResetScreens ();

		GameMananger.timeScale = 1;
		ResetAnimationBooleans ();
	}

	/// <summary>
	/// Opens the upgrades screen with no upgrade selected, fills the placeholder text and status
	/// values, hides the in-game GUI and saves.
	/// </summary>
	public void ActivateUpgradeScreen ()
	{
		GameMananger.menuActive = true;
		ResetScreens ();
		upgradesScreenActive = true;
		ResetAnimationBooleans ();

		upgradesSelectIcon.SetActive (false);
		// Resetting the selection to 0 before SetUpgradesInfoText makes it show the generic prompt
		// and hide the price and rank fields.
		curSelectedUpgradeId = 0;
		SetUpgradesInfoText ();
		SetUpgradesStatusText ();
		deathMenuAnim.SetBool ("RevealUpgrades", true);
		gameGuiRef.RemoveAllGUI ();
		SaveLoad.SaveStats ("UpgradeScreen");
	}

	/// <summary>
	/// Opens the settings screen, hides the main buttons and saves.
	/// </summary>
	public void ActivateSettingsScreen ()
	{
		GameMananger.menuActive = true;
		ResetScreens ();
		settingsScreenActive = true;
		ResetAnimationBooleans ();
		deathMenuAnim.SetBool ("RevealOptions", true);
		mainButtonsAnim.SetBool ("RevealButtons", false);
		SaveLoad.SaveStats ("SettingsScreen");
	}

	/// <summary>
	/// Opens the achievements list; spawning the list before the reveal lets the entries be in
	/// place when the panel slides in.
	/// </summary>
	public void ActivateAchievementsScreen ()
	{
		GameMananger.achievementClicked = true;
		GameMananger.menuActive = true;
		ResetScreens ();
		ResetAnimationBooleans ();
		// Pauses the game only when the list was opened during a live run; from the menus there is
		// nothing to pause.
		if (GameMananger.enteredAchievementsFromLive == true) {
			GameMananger.timeScale = 0;
		}
		mainButtonsAnim.SetBool ("RevealButtons", false);
		achievementScreenActive = true;
		achievementRef.SpawnAchievementList ();
		deathMenuAnim.SetBool ("RevealAchievements", true);
		SaveLoad.SaveStats ("AchievementsScreen");
	}

	/// <summary>
	/// Coroutine that opens the shop: resets the screens, fills the currency status and category
	/// selector, spawns the items of the saved category, and fills the item panel 0.9 s later.
	/// </summary>
	IEnumerator ActivateShopScreen ()
	{
		// On the first shop visit in the characters category, the guide highlight is parked on the
		// right arrow.
		if(GameMananger.firstTimeInShop == true && GameMananger.curShopCategory == 2)
		{
			selectorGuideAnim.gameObject.SetActive(true);
			selectorGuideAnim.Play("Square_Idle");
			selectorGuideAnim.gameObject.transform.parent = arrowRightAnim.gameObject.transform;
			selectorGuideAnim.gameObject.transform.localPosition = new Vector3(0f,0f,-0.2f);
			selectorGuideAnim.gameObject.transform.localScale = new Vector3(2.7f,2.7f,2.7f);
			selectorGuideAnim.gameObject.GetComponent<SpriteRenderer>().sortingOrder = -1;
		}
		GameMananger.menuActive = true;
		ResetScreens ();
		ResetAnimationBooleans ();
		shopScreenActive = true;
		SetShopStatusText ();
		SetCategorySelector ();
		gameGuiRef.RemoveAllGUI ();
		deathMenuAnim.SetBool ("RevealShop", true);
		// Category codes used throughout: 2 characters, 0 diamond packs, 1 consumables.
		if (GameMananger.curShopCategory == 2) {
			shopItemRef.SpawnCharItems();
		}
		else if (GameMananger.curShopCategory == 0) {
			shopItemRef.SpawnDiamondItems();
		}
		else if (GameMananger.curShopCategory == 1) {
			shopItemRef.SpawnConsumableItems();
		}
		// The item panel is filled after the spawn and reveal have had 0.9 s.
		yield return new WaitForSeconds (0.9f);
		SetShopItemDisplay ();
	}

	/// <summary>
	/// Returns to the live run if the list was opened from play, resuming time; otherwise goes back
	/// to the start screen.
	/// </summary>
	public void DeactivateAchievementsScreen ()
	{
		if (GameMananger.enteredAchievementsFromLive == true) {
			GameMananger.menuActive = false;
			ResetScreens ();
			ResetAnimationBooleans ();
			GameMananger.timeScale = 1;
		} else {
			ActivateStartScreen ();
		}
	}

	void SetShopStatusText ()
	{
		shopPlayerLevelText.text = GameMananger.playerLevel.ToString ("F0");
		shopTotalGoldText.text = GameMananger.totalCash.ToString ("F0");
		shopTotalDiamondsText.text = GameMananger.totalDiamonds.ToString ("F0");
	}

	/// <summary>
	/// Writes the level and currency totals on the upgrades screen, then swaps in the unlocked icon
	/// for every tier the player owns, so progress loaded from a save is shown.
	/// </summary>
	void SetUpgradesStatusText ()
	{
		upgradesPlayerLevelText.text = GameMananger.playerLevel.ToString ("F0");
		upgradesTotalGoldText.text = GameMananger.totalCash.ToString ("F0");
		upgradesTotalDiamondsText.text = GameMananger.totalDiamonds.ToString ("F0");


		//ACTIVATE UPGRADE ICONS, IN CASE OF LOADED PROGRESS
		for(int i = 0; i < luckyStrikeIconsLocked.Length; i++)
		{
			// Tier index i is owned when the upgrade level is above i: with luckyStrike at 2,
			// icons 0 and 1 get unlocked sprites.
			if(GameMananger.luckyStrike > i)
			{
				luckyStrikeIcons[i].sprite = luckyStrikeIconsUnlocked[i];

			}
		}
		for(int i = 0; i < catchEmAllIconsUnlocked.Length; i++)
		{
			if(GameMananger.catchEmAll > i)
			{
				catchEmAllIcons[i].sprite = catchEmAllIconsUnlocked[i];
				
			}
		}
		for(int i = 0; i < boostersIconsUnlocked.Length; i++)
		{
			if(GameMananger.boosters > i)
			{
				boostersIcons[i].sprite = boostersIconsUnlocked[i];
				
			}
		}
	}

	/// <summary>
	/// Turns off every screen flag; each Activate method calls it before setting its own flag so
	/// only one screen reacts to input.
	/// </summary>
	public void ResetScreens ()
	{
		startScreenActive = false;
		deathScreenActive = false;
		optionsScreenActive = false;
		statisticsScreenActive = false;
		upgradesScreenActive = false;
		shopScreenActive = false;
		settingsScreenActive = false;
		leaderboardsScreenActive = false;
		controlsScreenActive = false;
		achievementScreenActive = false;
		quitPopupActive = false;
	}

	/// <summary>
	/// Turns off every panel reveal flag on the menu animator so the next reveal starts from a
	/// clean state; the confirm box and the main buttons use separate flags and are not touched
	/// here.
	/// </summary>
	void ResetAnimationBooleans ()
	{
		deathMenuAnim.SetBool ("RevealOptions", false);
		deathMenuAnim.SetBool ("RevealStart", false);
		deathMenuAnim.SetBool ("RevealDeath", false);
		deathMenuAnim.SetBool ("RevealUpgrades", false);
		deathMenuAnim.SetBool ("RevealShop", false);
		deathMenuAnim.SetBool ("RevealLeaderboards", false);
		
		deathMenuAnim.SetBool ("RevealControls", false);
		deathMenuAnim.SetBool ("RevealAchievements", false);
		deathMenuAnim.SetBool ("RevealQuitConfirm", false);
	}

	/// <summary>
	/// Writes the level and the rounded cash total into the status bar; it is also called through
	/// Invoke by its string name.
	/// </summary>
	void SetStaturBar ()
	{
		statusBarLevelText.text = "Level: " + GameMananger.playerLevel;
		statusBarCoinsText.text = GameMananger.totalCash.ToString ("F0");
	}

	/// <summary>
	/// Takes myPrice off the cash total over about one second, refreshing the status bar each
	/// frame: with 1000 cash and a price of 300, the total falls at 300 per second and is set to
	/// exactly 700 at the end.
	/// </summary>
	IEnumerator CountGoldStatusBar (float myPrice)
	{
		statusBarUpdateActive = true;
		float targetCash = GameMananger.totalCash - myPrice;
		while (statusBarUpdateActive == true) {
			GameMananger.totalCash -= myPrice * Time.deltaTime;
			if (GameMananger.totalCash <= targetCash) {
				GameMananger.totalCash = targetCash;
				statusBarUpdateActive = false;
			}
			yield return new WaitForEndOfFrame ();
			SetStaturBar ();
		}
	}

	/// <summary>
	/// Starts the score and cash count-ups in Update and the XP fill; called through Invoke by
	/// name.
	/// </summary>
	void StartCountUp ()
	{
		countingUpCurScore = true;
		countingUpCurCash = true;
		if (GameMananger.tutorial == false) {
			// Run XP is coins picked up plus a tenth of the distance: 40 coins and 1200 distance
			// give 160 XP; a tutorial run always gives 10.
			StartCoroutine (AddXp (GameMananger.curCoinsPickedUp + (GameMananger.curScore / 10)));
		}
		else if (GameMananger.tutorial == true) 
		{
			StartCoroutine (AddXp (10));
		}
		// Clears xpSpeedCount, which the button handlers poll before leaving the death screen.
		xpSpeedCount = false;
		SaveLoad.SaveStats ("StartCountUp");
	}

	/// <summary>
	/// Starts a run from the start screen, death screen or shop; the last two wait for counting and
	/// hide animations, save, reset the player and reload scene index 1.
	/// </summary>
	IEnumerator PlayBtn ()
	{
		gameGuiRef.RemoveAllGUI ();
		// Music fades out when leaving the results screen; from the other screens the action music
		// starts at once.
		if(deathScreenActive == true)
		{
			StartCoroutine(generalSoundsRef.FadeMusicOut());
		}
		else if(deathScreenActive == false)
		{
			generalSoundsRef.StartActionMusic();
		}
		// From the start screen with no living player, the level is reloaded after 0.5 s; with a
		// player already alive, only the in-game GUI comes back and play continues.
		if (startScreenActive == true) {
			GameMananger.ResetPlayer ();
			deathMenuAnim.SetBool ("RevealStart", false);
			mainButtonsAnim.SetBool ("RevealButtons", false);
			startScreenActive = false;
			GameMananger.startMenuUsed = true;
			// A living player means the scene is already in play, so no reload is needed.
			if (GameMananger.playerAlive == false) {
				yield return new WaitForSeconds (0.5f);
				Application.LoadLevel (1);
			} else if (GameMananger.playerAlive == true) {
				gameGuiRef.RevealGUI ();
			}
			// A finished tutorial switches tutorial mode off, saves and reloads into a normal run;
			// an unfinished one lets the tutorial continue.
			if (GameMananger.tutorialJustCompleted == true) {
				GameMananger.tutorial = false;
				SaveLoad.SaveStats ("Play Btn: via startScreen");
				deathScreenActive = false;
				GameMananger.ResetPlayer ();
				Application.LoadLevel (1);
			} else if (GameMananger.tutorial == true) {
				GameMananger.tutWaitForPlayer = false;
			}
		} else if (deathScreenActive == true) {
			// Same wait sequence as the Escape handler: start the cash transfer if any, wait for
			// xpSpeedCount, hide the panels, then wait 0.9 s before loading.
			btnClickWaiting = true;
			if (CountCash() == true) {
				yield return new WaitForSeconds (0.5f);
			}
			if (countingUpXp == true) {
				xpSpeedCount = true;
			}
			while (xpSpeedCount == true) {
				yield return new WaitForSeconds (0.1f);
			}
			deathMenuAnim.SetBool ("RevealDeath", false);
			mainButtonsAnim.SetBool ("RevealButtons", false);
			yield return new WaitForSeconds (0.9f);
			if (GameMananger.tutorial == true) {
				GameMananger.tutorial = false;
			}
			btnClickWaiting = false;
			SaveLoad.SaveStats ("Play Btn: via deathScreen");
			deathScreenActive = false;
			GameMananger.ResetPlayer ();
			Application.LoadLevel (1);
		} else if (shopScreenActive == true) {
			// Hides the item panel, then the shop, in two short waits before saving and reloading.
			GameMananger.startMenuUsed = true;
			// The selection is read before ResetPlayer and written back after it, into both the
			// current and previous character, so the reloaded run uses the character shown in the
			// shop.
			int curSelectedChar = GameMananger.curSelectedChar;
			purchaseInfoAnim.SetBool ("RevealStats", false);
			purchaseInfoAnim.SetBool ("RevealPrice", false);
			yield return new WaitForSeconds (0.3f);
			deathMenuAnim.SetBool ("RevealShop", false);
			yield return new WaitForSeconds (0.4f);
			SaveLoad.SaveStats ("Play Btn: via shopScreen");
			shopScreenActive = false;
			GameMananger.ResetPlayer ();
			GameMananger.curSelectedChar = curSelectedChar;
			GameMananger.prevSelectedChar = curSelectedChar;
			Application.LoadLevel (1);
		}
	}

	void SpinBtn ()
	{

	}

	/// <summary>
	/// Opens the shop only once it is unlocked; from the death screen the cash transfer is started
	/// first so the totals shown in the shop are up to date.
	/// </summary>
	IEnumerator ShopBtn ()
	{
		if (GameMananger.shopUnlocked == true) {
			if (deathScreenActive == true) {
				btnClickWaiting = true;
				if (countingUpXp == true) {
					xpSpeedCount = true;
				}
				if (CountCash () == true) {
					yield return new WaitForSeconds (0.5f);
				}
			}
			btnClickWaiting = false;
			mainButtonsAnim.SetBool ("RevealButtons", false);
			StartCoroutine (ActivateShopScreen ());
			// Clears the unlock highlight on the shop button once the shop has been opened.
			shopBtn.gameObject.GetComponent<LockedButtonIcon>().SetUnlockRays(false);
		}
	}

	/// <summary>
	/// Same sequence as ShopBtn for the upgrades screen, gated on upgradesUnlocked.
	/// </summary>
	IEnumerator UpgradesBtn ()
	{
		if (GameMananger.upgradesUnlocked == true) {
			if (deathScreenActive == true) {
				btnClickWaiting = true;
				if (countingUpXp == true) {
					xpSpeedCount = true;
				}
				if (CountCash () == true) {
					yield return new WaitForSeconds (0.5f);
				}
			}
			btnClickWaiting = false;
			mainButtonsAnim.SetBool ("RevealButtons", false);
			ActivateUpgradeScreen ();
			optionsBtn.gameObject.GetComponent<LockedButtonIcon>().SetUnlockRays(false);
		}
	}

	/// <summary>
	/// Opens the achievements list from the menus after finishing any death-screen counting.
	/// </summary>
	IEnumerator AchievementsMainBtn ()
	{
		if (GameMananger.menuActive == true) {
			if (deathScreenActive == true) {
				btnClickWaiting = true;
				if (countingUpXp == true) {
					xpSpeedCount = true;
				}
				if (CountCash () == true) {
					yield return new WaitForSeconds (0.5f);
				}
			}
			btnClickWaiting = false;
			// Marking the list as opened from the menus makes the exit go back to the start screen
			// instead of resuming play.
			GameMananger.enteredAchievementsFromLive = false;
			ActivateAchievementsScreen ();
		}
	}

	/// <summary>
	/// Opens settings after finishing any death-screen counting.
	/// </summary>
	IEnumerator SettingsBtn ()
	{
		if (GameMananger.menuActive == true) {
			if (deathScreenActive == true) {
				btnClickWaiting = true;
				if (countingUpXp == true) {
					xpSpeedCount = true;
				}
				if (CountCash () == true) {
					yield return new WaitForSeconds (0.5f);
				}
			}
			btnClickWaiting = false;
			ActivateSettingsScreen ();
		}
	}

	/// <summary>
	/// Signs in, posts the high score if it beat the last posted one, fetches the player's own
	/// entry and then the board, and only then reveals the leaderboard screen.
	/// </summary>
	IEnumerator LeaderboardsBtn ()
	{
		if (GameMananger.menuActive == true) {
			if (deathScreenActive == true) {
				btnClickWaiting = true;
				if (countingUpXp == true) {
					xpSpeedCount = true;
				}
				if (CountCash () == true) {
					yield return new WaitForSeconds (0.5f);
				}
			}
			btnClickWaiting = false;
		}
		// The steps below run even when menuActive is false; they save, hide all screens and the
		// in-game GUI, and lock input until the sign-in finishes.
		GameMananger.leaderboardClicked = true;
		SaveLoad.SaveStats ("LeaderboardsBtn");
		gameGuiRef.RemoveGUI ();
		GameMananger.facebookLoggedIn = false;
		btnClickWaiting = true;
		ResetScreens ();
		ResetAnimationBooleans ();
		ResetPurchaseAnimBooleans ();
		mainButtonsAnim.SetBool ("RevealButtons", false);
		// Sign-in runs elsewhere; this coroutine polls every 0.5 s until login reports success and
		// btnClickWaiting has been cleared.
		loginManagerRef.FacebookLogin ();
		while (GameMananger.facebookLoggedIn == false || btnClickWaiting == true) {
			yield return new WaitForSeconds (0.5f);
		}

		if (GameMananger.facebookLoggedIn == true ) {
			// Posts only when the high score has grown since the last post, then polls every 0.1 s
			// until the post is confirmed.
			if (GameMananger.highScore > GameMananger.prePostedScore) {
				GameMananger.myScorePosted = false;
				leaderboardRef.PostScores ();
				while (GameMananger.myScorePosted == false) {
					yield return new WaitForSeconds (0.1f);
				}
			}
			// Polls every 0.1 s until the player's own entry has been received before asking for
			// the full board.
			leaderboardRef.GetMyEntry ();
			GameMananger.myEntryRecievd = false;
			while (GameMananger.myEntryRecievd == false) {
				yield return new WaitForSeconds (0.1f);
			}
			// One frame after asking for the board, the screen is revealed with input unlocked.
			leaderboardRef.GetLeaderboard ();
			yield return new WaitForEndOfFrame ();
			ResetScreens ();
			GameMananger.menuActive = true;
			leaderboardsScreenActive = true;
			btnClickWaiting = false;
			ResetAnimationBooleans ();
			deathMenuAnim.SetBool ("RevealLeaderboards", true);
			GameMananger.leaderboardClicked = true;
			SaveLoad.SaveStats ("Leaderboards");

		} 

	}

	/// <summary>
	/// Closes the open screen and saves: most screens go back to the start screen, while controls
	/// and achievements use their own close methods, which may return to the live run.
	/// </summary>
	void ExitBtn ()
	{
		if (settingsScreenActive == true) {
			ActivateStartScreen ();
			statusbarAnim.SetBool ("RevealStatus", false);
		} else if (upgradesScreenActive == true) {
			ActivateStartScreen ();
			statusbarAnim.SetBool ("RevealStatus", false);
			purchaseInfoAnim.SetBool ("RevealPrice", false);
		} else if (shopScreenActive == true) {
			ResetPurchaseAnimBooleans ();
			ActivateStartScreen ();
			shopBubbleObj.SetActive(false);
			// Leaving the shop by Exit restores the previous character, so browsing does not
			// change the one used in play; only PlayBtn from the shop keeps the browsed choice.
			GameMananger.curSelectedChar = GameMananger.prevSelectedChar;
			if(GameMananger.firstTimeInShop == true)
			{
				GameMananger.firstTimeInShop = false;
				selectorGuideAnim.gameObject.SetActive(false);
				SaveLoad.SaveStats ("ExitBtn - ShopScreen");
			}

		} else if(leaderboardsScreenActive == true){
			ActivateStartScreen ();
			statusbarAnim.SetBool ("RevealStatus", false);
			purchaseInfoAnim.SetBool ("RevealPrice", false);
		} else if (controlsScreenActive == true) {
			DeactivateControlsScreen ();
		} else if (achievementScreenActive == true) {
			DeactivateAchievementsScreen ();
		}
		// Saves on every exit, even when no screen flag matched.
		SaveLoad.SaveStats ("ExitBtn");

	}

	/// <summary>
	/// Flips auto-aim and refreshes its checkbox.
	/// </summary>
	void AutoAimBtn ()
	{
		GameMananger.autoAim = !GameMananger.autoAim;
		ValidateCheckBoxes ();
	}

	/// <summary>
	/// Flips sound and stops or restarts the music to match, then refreshes the checkbox.
	/// </summary>
	void SoundsBtn ()
	{
		GameMananger.sounds = !GameMananger.sounds;
		if (GameMananger.sounds == false) {
			generalSoundsRef.TurnOffMusic ();
		} else if (GameMananger.sounds == true) {
			generalSoundsRef.PlayMusic ();
		}
		ValidateCheckBoxes ();
	}

	/// <summary>
	/// Reads the tapped icon's Button_Upgrades data into the selection fields and fills the price
	/// panel, rank and level requirement texts and the selection frame; unmet requirements and
	/// unaffordable prices are shown in red.
	/// </summary>
	void UpgradeIcon ()
	{
		purchaseInfoAnim.SetBool ("RevealPrice", true);
		Button_Upgrades upgradeInstance = hit.transform.gameObject.GetComponent<Button_Upgrades> ();
		curSelectedUpgradeName = upgradeInstance.upgradeName;
		curSelectedUpgradeId = upgradeInstance.id;
		curSelectedTier = upgradeInstance.tier;
		curSelectedLevelRequirement = upgradeInstance.levelRequirement;
		curSelectedInfoText = upgradeInstance.upgradeInfo;
		curSelectedType = upgradeInstance.upgradeType;
		GameMananger.curSelectedCoinPrice = upgradeInstance.price;
		GameMananger.curSelectedDiamondPrice = upgradeInstance.diamondPrice;
		shopCoinPriceText.text = upgradeInstance.price.ToString ("F0");
		shopDiamondPriceText.text = upgradeInstance.diamondPrice.ToString ("F0");

		upgradesReqLevelText.gameObject.SetActive (true);
		upgradesCurRankText.gameObject.SetActive (true);
		upgradesRequiresText.gameObject.SetActive (true);
		// Tier 1 has no previous rank to require, so the rank requirement line is hidden.
		if (curSelectedTier == 1) {
			upgradesReqRankText.gameObject.SetActive (false);
		} else {
			upgradesReqRankText.gameObject.SetActive (true);
		}
		upgradesReqLevelText.text = "Level " + curSelectedLevelRequirement;
		upgradesReqRankText.text = "Rank " + (curSelectedTier - 1);
		upgradesCurRankText.text = "Rank " + curSelectedTier;

		// A level requirement above the player's level is coloured red through rich text.
		if (curSelectedLevelRequirement > GameMananger.playerLevel) {
			upgradesReqLevelText.text = "Level <color=#ff0000>" + curSelectedLevelRequirement + "</color>";
		}
		// Type 1 is lucky strike, 2 catch-em-all, 3 boosters; a tier the player already owns hides
		// the price panel.
		if (curSelectedType == 1) {
			if (curSelectedTier <= GameMananger.luckyStrike) {
				purchaseInfoAnim.SetBool ("RevealPrice", false);
			}
			// Red rank requirement when the tier is more than one above the owned level: owning
			// level 1 and tapping tier 3 gives 3 > 2, so "Rank 2" turns red.
			if (curSelectedTier > GameMananger.luckyStrike + 1) {
				upgradesReqRankText.text = "Rank <color=#ff0000>" + (curSelectedTier - 1) + "</color>";
			}
		} else if (curSelectedType == 2) {
			if (curSelectedTier <= GameMananger.catchEmAll) {
				purchaseInfoAnim.SetBool ("RevealPrice", false);
			}
			if (curSelectedTier > GameMananger.catchEmAll + 1) {
				upgradesReqRankText.text = "Rank <color=#ff0000>" + (curSelectedTier - 1) + "</color>";
			}
		} else if (curSelectedType == 3) {
			if (curSelectedTier <= GameMananger.boosters) {
				purchaseInfoAnim.SetBool ("RevealPrice", false);
			}
			if (curSelectedTier > GameMananger.boosters + 1) {
				upgradesReqRankText.text = "Rank <color=#ff0000>" + (curSelectedTier - 1) + "</color>";
			}
		}
		// Price colours: white when the total covers the price, red otherwise.
		if (GameMananger.curSelectedCoinPrice <= GameMananger.totalCash) {
			shopCoinPriceText.color = Color.white;
		} else {
			shopCoinPriceText.color = Color.red;
		}
		if (GameMananger.curSelectedDiamondPrice <= GameMananger.totalDiamonds) {
			shopDiamondPriceText.color = Color.white;
		} else {
			shopDiamondPriceText.color = Color.red;
		}
		upgradesSelectIcon.SetActive (true);
		// Places the selection frame on the tapped icon, 0.1 units further along z.
		upgradesSelectIcon.transform.position = new Vector3 (upgradeInstance.transform.position.x, upgradeInstance.transform.position.y, upgradeInstance.transform.position.z + 0.1f);
		SetUpgradesInfoText ();
	}

	/// <summary>
	/// Builds the info line with the middle part in the highlight colour and shows the selected
	/// upgrade's name as the title.
	/// </summary>
	void SetUpgradesInfoTextDisplay (string part01, string part02, string part03)
	{
		upgradeInfoText.text = part01 + "<color=#ffe800>" + part02 + "</color>" + part03;
		upgradesNameText.text = curSelectedUpgradeName;
	}

	/// <summary>
	/// With nothing selected it resets the panel to the prompt; otherwise it describes the selected
	/// upgrade using the effect value for its tier.
	/// </summary>
	void SetUpgradesInfoText ()
	{
		// The placeholder branch also resets the name and error text and hides the coin icon and
		// every requirement field.
		if (curSelectedUpgradeId == 0) {
			shopCoinPriceText.text = "N/A";
			shopDiamondPriceText.text = "N/A";
			curSelectedUpgradeName = "Upgrades";
			purchaseInfoAnim.SetBool ("RevealPrice", false);
			upgradesReqLevelText.gameObject.SetActive (false);
			upgradesCurRankText.gameObject.SetActive (false);
			upgradesRequiresText.gameObject.SetActive (false);
			upgradesReqRankText.gameObject.SetActive (false);
			SetUpgradesInfoTextDisplay ("Click on an ", "upgrade", " to \nget more info.");
			curSelectedErrorText = string.Empty;
			upgradeCoinIcon.SetActive (false);
		} else if (curSelectedType == 1) {
			string part01 = "Gives you a [";
			// The effect arrays are indexed by tier number, so each must hold an entry at every
			// tier index the icons use.
			string part02 = GameMananger.luckyStrikeEffect [curSelectedTier] + "%";   
			string part03 = "] chance to \nget double coins on pick up.";
			SetUpgradesInfoTextDisplay (part01,part02,part03);
		} else if (curSelectedType == 2) {
			string part01 = "Every [";
			string part02 = GameMananger.catchEmAllEffect [curSelectedTier] + string.Empty; 
			string part03 = "] coin you pick up \nhave a value equal to the \namount of heroes you own.";
			SetUpgradesInfoTextDisplay (part01,part02,part03);
			
		} else if (curSelectedType == 3) {
			string part01 = "Gives you a [";
			string part02 = GameMananger.boostersEffect [curSelectedTier] + "%";   
			string part03 = "] chance to \nfind one diamond each run.";
			SetUpgradesInfoTextDisplay (part01,part02,part03);
		}
	}

	/// <summary>
	/// Category buttons store the category code, respawn the items, move the selector and refresh
	/// the item panel.
	/// </summary>
	void CategoryCharBtn ()
	{
		GameMananger.curShopCategory = 2;
		shopItemRef.SpawnCharItems ();
		SetCategorySelector ();
		SetShopItemDisplay ();

	}

	void CategoryConsumeBtn ()
	{
		GameMananger.curShopCategory = 1;

		shopItemRef.SpawnConsumableItems ();
		SetCategorySelector ();
		SetShopItemDisplay ();
		// The first-visit guide only applies to the characters category, so other categories hide
		// it.
		selectorGuideAnim.gameObject.SetActive(false);

	}

	void CategoryDiamondsBtn ()
	{
		GameMananger.curShopCategory = 0;

		shopItemRef.SpawnDiamondItems ();
		SetCategorySelector ();
		SetShopItemDisplay ();
		selectorGuideAnim.gameObject.SetActive(false);

	}

	/// <summary>
	/// Moves the selector frame onto the button of the current category, keeping its own z.
	/// </summary>
	void SetCategorySelector ()
	{
		if (GameMananger.curShopCategory == 2) {
			shopCategorySelector.transform.position = new Vector3 (categoryCharBtn.transform.position.x, categoryCharBtn.transform.position.y, shopCategorySelector.transform.position.z);
		} else if (GameMananger.curShopCategory == 0) {
			shopCategorySelector.transform.position = new Vector3 (categoryDiamondBtn.transform.position.x, categoryDiamondBtn.transform.position.y, shopCategorySelector.transform.position.z);
		} else if (GameMananger.curShopCategory == 1) {
			shopCategorySelector.transform.position = new Vector3 (categoryConsumeBtn.transform.position.x, categoryConsumeBtn.transform.position.y, shopCategorySelector.transform.position.z);
		}
	}

	/// <summary>
	/// Raises the owned upgrade level by one and hides the price panel; the caller takes the
	/// payment.
	/// </summary>
	void UpgradeLuckyStrike ()
	{
		GameMananger.luckyStrike++;
		purchaseInfoAnim.SetBool ("RevealPrice", false);
	}

	void UpgradeCatchEmAll ()
	{
		GameMananger.catchEmAll++;
		purchaseInfoAnim.SetBool ("RevealPrice", false);

	}

	void UpgradeBoosters ()
	{
		GameMananger.boosters++;
		purchaseInfoAnim.SetBool ("RevealPrice", false);
	}

	/// <summary>
	/// In the shop, opens the confirm box for a coin purchase when the total covers the price; on
	/// the upgrades screen it buys the selected tier with coins at once.
	/// </summary>
	void InfoBarGoldBtn ()
	{
		if (shopScreenActive == true) {
			// An unaffordable coin price does nothing here, unlike the diamond button, which
			// offers to buy more.
			if (GameMananger.curSelectedCoinPrice <= GameMananger.totalCash) {
				deathMenuAnim.SetBool ("RevealConfirm", true);
				confirmBoxActive = true;
				shopScreenActive = false;
				SetConfirmBoxText (GameMananger.curSelectedCoinPrice.ToString (), "Unlock for", 1);
				shopPaymentSelector.SetActive (true);
				shopPaymentSelector.transform.position = new Vector3 (infoBarGoldBtn.gameObject.transform.position.x, infoBarGoldBtn.gameObject.transform.position.y, shopPaymentSelector.transform.position.z);
				confirmWithPriceType = 1;
			}
		} else if (upgradesScreenActive == true) {
			// An upgrade is bought only when cash suffices, the player's level meets the
			// requirement and the tier is the next one: with catchEmAll at 1, tier 2 is bought and
			// the level becomes 2, while tier 3 is ignored.
			if (GameMananger.curSelectedCoinPrice <= GameMananger.totalCash) {
				if (GameMananger.playerLevel >= curSelectedLevelRequirement) {
					if (curSelectedType == 1)      //SelectedType = 1: Lucky strike
					{
						if (GameMananger.luckyStrike == curSelectedTier - 1) {
							UpgradeLuckyStrike ();
							GameMananger.totalCash -= GameMananger.curSelectedCoinPrice;
						}
					} else if (curSelectedType == 2)      //SelectedType = 2: CatchEmAll
					{
						if (GameMananger.catchEmAll == curSelectedTier - 1) {
							UpgradeCatchEmAll ();
							GameMananger.totalCash -= GameMananger.curSelectedCoinPrice;
						}
					} else if (curSelectedType == 3)      //SelectedType = 3: Boosters
					{
						if (GameMananger.boosters == curSelectedTier - 1) {
							UpgradeBoosters ();
							GameMananger.totalCash -= GameMananger.curSelectedCoinPrice;
						}
					}	
					// Refreshes totals and icons whenever the level requirement is met, whether or
					// not a purchase happened.
					SetUpgradesStatusText ();
				}
			}	
		}
	}

	/// <summary>
	/// In the shop, always opens the confirm box for diamonds, showing the price if affordable or
	/// asking to buy more; on the upgrades screen it buys the next tier with diamonds.
	/// </summary>
	void InfoBarDiamondBtn ()
	{
		if (shopScreenActive == true) {
			// First-visit guide for the character with index 1: the highlight moves onto the
			// confirm box's accept button.
			if (GameMananger.firstTimeInShop == true && GameMananger.curSelectedChar == 1) {
				selectorGuideAnim.gameObject.SetActive (true);
				selectorGuideAnim.Play ("Square_Idle");
				selectorGuideAnim.gameObject.transform.parent = acceptBtn.gameObject.transform;
				selectorGuideAnim.gameObject.transform.localPosition = new Vector3 (0f, 0f, 0f);
				selectorGuideAnim.gameObject.transform.localScale = new Vector3 (2.7f, 2.7f, 2.7f);
				selectorGuideAnim.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 0;
			}
			deathMenuAnim.SetBool ("RevealConfirm", true);
			askingForDiamonds = true;
			confirmBoxActive = true;
			shopScreenActive = false;
			shopPaymentSelector.transform.position = new Vector3 (infoBarDiamondBtn.gameObject.transform.position.x, infoBarDiamondBtn.gameObject.transform.position.y, shopPaymentSelector.transform.position.z);
			shopPaymentSelector.SetActive (true);
			confirmWithPriceType = 2;
			// Header and icon positions differ between the price layout and the shorter "Get
			// more?" layout.
			if (GameMananger.curSelectedDiamondPrice <= GameMananger.totalDiamonds) {
				SetConfirmBoxText (GameMananger.curSelectedDiamondPrice.ToString (), "Unlock for", 2);
				shopConfirmHeaderText.gameObject.transform.localPosition = new Vector3 (shopConfirmHeaderText.gameObject.transform.localPosition.x, 1.42f, shopConfirmHeaderText.gameObject.transform.localPosition.z);
				shopConfirmDiamondIcon.transform.localPosition = new Vector3 (-0.7f, 0.8f, shopConfirmDiamondIcon.transform.localPosition.z);
			} else {
				// askingForDiamonds is already set, so AcceptBtn will switch to the diamond packs
				// instead of buying.
				SetConfirmBoxText (string.Empty, "Get more?", 2);
				shopConfirmDiamondIcon.transform.localPosition = new Vector3 (0, 0.8f, shopConfirmDiamondIcon.transform.localPosition.z);
				shopConfirmHeaderText.gameObject.transform.localPosition = new Vector3 (shopConfirmHeaderText.gameObject.transform.localPosition.x, 1.5f, shopConfirmHeaderText.gameObject.transform.localPosition.z);
			}
		} else if (upgradesScreenActive == true) {
			// Same next-tier rule as the coin button, paid in diamonds; there is no level
			// requirement check here.
			if (GameMananger.curSelectedDiamondPrice <= GameMananger.totalDiamonds) {
				if (curSelectedType == 1)      //SelectedType = 1: Lucky strike
				{
					if (GameMananger.luckyStrike == curSelectedTier - 1) {
						UpgradeLuckyStrike ();
						GameMananger.totalDiamonds -= GameMananger.curSelectedDiamondPrice;
					}
				} else if (curSelectedType == 2)      //SelectedType = 2: CatchEmAll
				{
					if (GameMananger.catchEmAll == curSelectedTier - 1) {
						UpgradeCatchEmAll ();
						GameMananger.totalDiamonds -= GameMananger.curSelectedDiamondPrice;
					}
				} else if (curSelectedType == 3)      //SelectedType = 3: Boosters
				{
					if (GameMananger.boosters == curSelectedTier - 1) {
						UpgradeBoosters ();
						GameMananger.totalDiamonds -= GameMananger.curSelectedDiamondPrice;
					}
				}
				SetUpgradesStatusText ();
			}
		}
	}

	/// <summary>
	/// Opens the confirm box for a real-money price; lastMenuWasShop routes the later popup accept
	/// to the purchase handler.
	/// </summary>
	void InfoBarDollarBtn ()
	{
		lastMenuWasShop = true;
		deathMenuAnim.SetBool ("RevealConfirm", true);
		confirmBoxActive = true;
		shopScreenActive = false;
		SetConfirmBoxText (GameMananger.curSelectedDollarPrice.ToString (), "Buy for", 3);
		shopPaymentSelector.SetActive (true);
		shopPaymentSelector.transform.position = new Vector3 (infoBarDollarBtn.gameObject.transform.position.x, infoBarDollarBtn.gameObject.transform.position.y, shopPaymentSelector.transform.position.z);
	}

	/// <summary>
	/// Fills the confirm box. Price types: 0 none, 1 coin, 2 diamond, 3 dollar with a "$" prefix;
	/// both icons are hidden first and the text is shifted right by 0.62 only when an icon sits
	/// beside it.
	/// </summary>
	void SetConfirmBoxText (string myPrice, string myHeader, int myPriceType)
	{
		string dollarSign = string.Empty;
		shopConfirmCoinIcon.SetActive (false);
		shopConfirmDiamondIcon.SetActive (false);
		if (myPriceType == 1) {
			shopConfirmCoinIcon.SetActive (true);
			shopConfirmText.transform.localPosition = new Vector3 (0.62f, shopConfirmText.transform.localPosition.y, shopConfirmText.transform.localPosition.z);
		} else if (myPriceType == 2) {
			shopConfirmDiamondIcon.SetActive (true);
			shopConfirmText.transform.localPosition = new Vector3 (0.62f, shopConfirmText.transform.localPosition.y, shopConfirmText.transform.localPosition.z);
		} else if (myPriceType == 3) {
			dollarSign = "$";
			shopConfirmText.transform.localPosition = new Vector3 (0f, shopConfirmText.transform.localPosition.y, shopConfirmText.transform.localPosition.z);
		} else if (myPriceType == 0) {
			shopConfirmText.transform.localPosition = new Vector3 (0f, shopConfirmText.transform.localPosition.y, shopConfirmText.transform.localPosition.z);
		}
		shopConfirmHeaderText.text = myHeader;
		shopConfirmText.text = dollarSign + myPrice;
	}
	
	/// <summary>
	/// Hides the confirm box, returns to the shop, and completes the purchase for the current
	/// category using the stored price type.
	/// </summary>
	void AcceptBtn ()
	{
		deathMenuAnim.SetBool ("RevealConfirm", false);
		// The box flags are cleared 0.5 s later through Invoke by name, after the close animation;
		// confirmWithPriceType stays valid for the unlock calls below.
		Invoke ("ConfirmBoxActiveFalse", 0.5f);
		shopScreenActive = true;
		// A diamond shortfall switches to the diamond packs; the category then becomes 0 with
		// askingForDiamonds still true, so the pack purchase branch below is skipped.
		if (askingForDiamonds == true && GameMananger.totalDiamonds < GameMananger.curSelectedDiamondPrice) {
			CategoryDiamondsBtn ();
		}
		if (GameMananger.curShopCategory == 2) {
			shopItemRef.UnlockCharacter (confirmWithPriceType);
			SetShopStatusText ();
			SetShopItemDisplay ();
			if(GameMananger.firstTimeInShop == true)
			{
				selectorGuideAnim.gameObject.SetActive(false);
				GameMananger.firstTimeInShop = false;
			}
		} else if (GameMananger.curShopCategory == 0 && askingForDiamonds == false) {
			// Diamond pack ids are passed one higher than the stored selection index.
			shopItemRef.UnlockDiamonds(GameMananger.curSelectedDiamondsId + 1);
			SetShopStatusText ();
			SetShopItemDisplay ();

		} else if (GameMananger.curShopCategory == 1) {
			shopItemRef.UnlockCoins (GameMananger.curSelectedConsumableId);
			SetShopStatusText ();
			SetShopItemDisplay ();
		}

		askingForDiamonds = false;
	}

	void DeclineBtn ()
	{
		deathMenuAnim.SetBool ("RevealConfirm", false);
		Invoke ("ConfirmBoxActiveFalse", 0.5f);
		shopScreenActive = true;
		askingForDiamonds = false;
	}

	/// <summary>
	/// Delayed close of the confirm box: clears the flag, hides the payment selector and resets the
	/// price type to none.
	/// </summary>
	void ConfirmBoxActiveFalse ()
	{
		confirmBoxActive = false;
		shopPaymentSelector.SetActive (false);
		confirmWithPriceType = 0;
	}

	void InstagramButton ()
	{
		Application.OpenURL ("instagram://user?username=example_studio");
	}

	void TwitterButton ()
	{
		Application.OpenURL ("twitter://user?user_id=1000000000000000000");
	}

	/// <summary>
	/// Starts the cash transfer only when the run earned cash; callers use the result to decide
	/// whether to wait 0.5 s for it.
	/// </summary>
	bool CountCash ()
	{
		if (GameMananger.curCash > 0) {
			CountTotalCash ();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sprite 0 of checkBoxIcons marks an enabled setting and sprite 1 a disabled one.
	/// </summary>
	void ValidateCheckBoxes ()
	{
		if (GameMananger.sounds == true) {
			soundCheckBox.sprite = checkBoxIcons [0];
		} else if (GameMananger.sounds == false) {
			soundCheckBox.sprite = checkBoxIcons [1];
		}

		if (GameMananger.autoAim == true) {
			autoAimCheckBox.sprite = checkBoxIcons [0];
		} else if (GameMananger.autoAim == false) {
			autoAimCheckBox.sprite = checkBoxIcons [1];
		}
	}

	/// <summary>
	/// Fills the XP bar for one level at a time: it adds XP up to the next level, shows the
	/// level-up popup and waits for accept, then calls itself with the leftover; at the level cap
	/// it only zeroes XP and brings the buttons back.
	/// </summary>
	IEnumerator AddXp (float myXP)
	{
		if (GameMananger.playerLevel < GameMananger.playerLevelMax) {
			// Locks the menu buttons for the whole fill; every exit path below unlocks them and
			// reveals the main buttons.
			btnClickWaiting = true;
			yield return new WaitForSeconds (0.5f);
			xpCountSpeedDecreaser = 2;
			float lowestDecrese = 0.2f;
			restXp = myXP;
			// Splits the XP at the level boundary: with 150 of 200 XP and 80 to add, 50 fills this
			// level up to 200 and 30 is kept in restXp for the next call.
			xpToNextLevel = GameMananger.nextLvlExp - GameMananger.playerExp;
			if (restXp >= xpToNextLevel) {
				xpAmountToAdd = xpToNextLevel;
				xpTarget = GameMananger.nextLvlExp;
				restXp -= xpToNextLevel;
			} else if (restXp < xpToNextLevel) {
				xpAmountToAdd = restXp;
				xpTarget = GameMananger.playerExp + restXp;
				restXp = 0;
			}
			countingUpXp = true;		// This loop counts up the xp bar in end of death flow
			while (countingUpXp == true) {
				yield return new WaitForEndOfFrame ();
				// Fill rate is the amount to add times the speed multiplier per second; the
				// multiplier drops by 2 per second down to 0.2, and XP is snapped to the target
				// when reached.
				GameMananger.playerExp += (xpAmountToAdd * Time.deltaTime) * xpCountSpeedDecreaser;
				if (xpCountSpeedDecreaser > lowestDecrese) {
					xpCountSpeedDecreaser -= 2f * Time.deltaTime;
				} else if (xpCountSpeedDecreaser <= lowestDecrese) {
					xpCountSpeedDecreaser = lowestDecrese;
				}
				if (GameMananger.playerExp >= xpTarget) {
					countingUpXp = false;
					GameMananger.playerExp = xpTarget;
				}
			}if (GameMananger.playerExp >= GameMananger.nextLvlExp) {		//This if statment levels up the player when the xp bar reaches the end
				// Hitting the level boundary shows the popup and pauses here until
				// LevelUpAcceptBtn clears the wait flag.
				levelPopUpBoxAnim.SetBool ("RevealLevelUp", true);
				generalSoundsRef.PlayLevelUpSound ();
				// The death screen flag is turned off while the popup is up; LevelUpAcceptBtn
				// turns it back on.
				deathScreenActive = false;
				levelUpWaitForAcceptBtn = true;
				SetLevelUpInfo ();
				while (levelUpWaitForAcceptBtn == true) {
					yield return new WaitForSeconds (0.1f);
				}
				// The assignment inside the argument raises playerLevel by one before SetLevel
				// receives the new value.
				GameMananger.SetLevel (GameMananger.playerLevel = GameMananger.playerLevel + 1);
				GameMananger.playerExp = 0;
				// Leftover XP starts a fresh AddXp for the next level, which again locks the
				// buttons and waits 0.5 s.
				if (restXp > 0) {
					StartCoroutine (AddXp (restXp));
				} else if (restXp <= 0) {
					btnClickWaiting = false;
					RevealMainButtons ();
					SaveLoad.SaveStats ("XP counting finished");
				}
								
			} else {
				btnClickWaiting = false;
				RevealMainButtons ();
				SaveLoad.SaveStats ("XP counting finished");
				// A tutorial run that ends without a level-up also records the tutorial as
				// complete.
				if(GameMananger.tutorial == true)
				{
					SaveLoad.SaveTutorialComplete();
				}
			}

		}  else if (GameMananger.playerLevel >= GameMananger.playerLevelMax) {
			// At the cap, XP is zeroed so the bar stays empty and the text shows "max".
			GameMananger.playerExp = 0;
			btnClickWaiting = false;
			RevealMainButtons ();
			SaveLoad.SaveStats ("XP counting: Max level");
		}	
	}

	/// <summary>
	/// Brings the main buttons in and hides the in-game GUI.
	/// </summary>
	void RevealMainButtons ()
	{
		mainButtonsAnim.SetBool ("RevealButtons", true);
		gameGuiRef.RemoveGUI ();
	}

	/// <summary>
	/// Closes the level-up popup, resumes AddXp, and pays the bonus prepared by SetLevelUpInfo:
	/// reaching level 7 adds 175 coins and 2 diamonds to both the totals and their displays.
	/// </summary>
	void LevelUpAcceptBtn ()
	{
		levelUpAnim.SetBool ("Reveal", false);
		levelPopUpBoxAnim.SetBool ("RevealLevelUp", false);
		deathScreenActive = true;
		levelUpWaitForAcceptBtn = false;
		//CHECK TO SEE IF ANY COINS OR DIAMONDS SHOULD BE ADDED SUCH AS 'levelbonuses'
		if (coinsToBeAdded > 0) {
			// The payout is then reset to zero so it cannot be paid twice.
			GameMananger.totalCash += coinsToBeAdded;
		}
		if (diamondsToBeAdded > 0) {
			GameMananger.totalDiamonds += diamondsToBeAdded;
		}
		curTotalCashDisplay += coinsToBeAdded;
		curTotalDiamondsDisplay += diamondsToBeAdded;
		coinsToBeAdded = 0;
		diamondsToBeAdded = 0;
		SetShopStatusText ();
	}

	/// <summary>
	/// Closes the popup after a shop purchase and returns to the shop, which also lets
	/// PurchaseSuccessPopup finish.
	/// </summary>
	void PurchaseSuccessAcceptBtn ()
	{
		levelUpAnim.SetBool ("Reveal", false);
		levelPopUpBoxAnim.SetBool ("RevealLevelUp", false);
		shopScreenActive = true;
		levelUpWaitForAcceptBtn = false;
	}


	/// <summary>
	/// Fills the popup for the level about to be reached (playerLevel + 1, as the level is raised
	/// only after accept) or, when the shop is open, for a bought diamond pack; it sets the payout
	/// fields and picks one of three layouts.
	/// </summary>
	void SetLevelUpInfo ()
	{
		bool  hasCoins = false;
		bool hasDiamonds = false;
		string coinText = string.Empty;
		string diamondText = string.Empty;
		string headerText = "LEVEL UP!";
		float curDiamondValue = 0; 
		levelUpCoinIcon.SetActive (false);
		levelUpDiamondIcon.SetActive (false);
		levelUpText01.gameObject.SetActive (false);
		levelUpText02.gameObject.SetActive (false);
		coinsToBeAdded = 0;
		diamondsToBeAdded = 0;

		// The shop case is checked first; PurchaseSuccessPopup calls this before ResetScreens so
		// the shop flag is still set here.
		if (shopScreenActive == true) {
			curDiamondValue = GameMananger.diamondValues [GameMananger.curSelectedDiamondsId];
			coinText = curDiamondValue.ToString ("F0");
			hasDiamonds = true;
			diamondsToBeAdded = curDiamondValue;
			headerText = "SUCCESS!";
			SetShopStatusText ();
		} else if (GameMananger.playerLevel + 1 == 2) {
			// Reward table: levels 3 and 5 unlock the shop and upgrades with no payout, levels 7,
			// 10, 13 and 15 add diamonds to the coins, and the others pay coins only.
			hasCoins = true;
			coinText = "100";
			coinsToBeAdded = 100;
		} else if (GameMananger.playerLevel + 1 == 3) {
			// Unlock levels put the message in the two text lines and mark the button as unlocked;
			// no icons are shown.
			coinText = "Unlocked";
			diamondText = "SHOP!";
			shopBtn.gameObject.GetComponent<LockedButtonIcon>().SetStatus(0,true);
		} else if (GameMananger.playerLevel + 1 == 4) {
			hasCoins = true;
			coinText = "125";
			coinsToBeAdded = 125;
		} else if (GameMananger.playerLevel + 1 == 5) {
			coinText = "Unlocked";
			diamondText = "UPGRADES!";
			optionsBtn.gameObject.GetComponent<LockedButtonIcon>().SetStatus(0,true);
		} else if (GameMananger.playerLevel + 1 == 6) {
			hasCoins = true;
			coinText = "150";
			coinsToBeAdded = 150;
		} else if (GameMananger.playerLevel + 1 == 7) {
			hasCoins = true;
			coinText = "175";
			hasDiamonds = true;
			diamondText = "2";
			coinsToBeAdded = 175;
			diamondsToBeAdded = 2;
		} else if (GameMananger.playerLevel + 1 == 8) {
			hasCoins = true;
			coinText = "200";
			coinsToBeAdded = 200;
		} else if (GameMananger.playerLevel + 1 == 9) {
			hasCoins = true;
			coinText = "225";
			coinsToBeAdded = 225;
		} else if (GameMananger.playerLevel + 1 == 10) {
			hasCoins = true;
			coinText = "250";
			hasDiamonds = true;
			diamondText = "3";
			coinsToBeAdded = 250;
			diamondsToBeAdded = 3;
		} else if (GameMananger.playerLevel + 1 == 11) {
			hasCoins = true;
			coinText = "275";
			coinsToBeAdded = 275;
		} else if (GameMananger.playerLevel + 1 == 12) {
			hasCoins = true;
			coinText = "300";
			coinsToBeAdded = 300;
		} else if (GameMananger.playerLevel + 1 == 13) {
			hasCoins = true;
			coinText = "350";
			hasDiamonds = true;
			diamondText = "5";
			coinsToBeAdded = 350;
			diamondsToBeAdded = 5;
		} else if (GameMananger.playerLevel + 1 == 14) {
			hasCoins = true;
			coinText = "400";
			coinsToBeAdded = 400;
		} else if (GameMananger.playerLevel + 1 == 15) {
			hasCoins = true;
			coinText = "450";
			hasDiamonds = true;
			diamondText = "10";
			coinsToBeAdded = 450;
			diamondsToBeAdded = 10;
		}else if (GameMananger.playerLevel + 1 > 15) {
			hasCoins = true;
			coinText = "500";
			coinsToBeAdded = 500;
			// Past level 15 every level pays 500 coins, and levels 20, 25 and so on up to 50 add
			// 10 diamonds; reaching 30 gives 500 coins and 10 diamonds.
			int[] diamondLevels = new int[]{ 20, 25, 30, 35, 40, 45, 50 };
			for (int i = 0; i < diamondLevels.Length; i++) {
				if (GameMananger.playerLevel + 1 == diamondLevels [i]) {
					hasDiamonds = true;
					diamondText = "10";
					diamondsToBeAdded = 10;
					break;
				}
			}
		}
		levelUpHeaderText.text = headerText;
		// Two rewards: both lines at scale 0.28, coins on the upper row and diamonds below, each
		// with its icon.
		if (hasCoins == true && hasDiamonds == true) {
			levelUpText01.color = Color.white;
			levelUpText02.color = Color.white;
			levelUpText01.text = coinText;
			levelUpText02.text = diamondText;
			levelUpText01.gameObject.transform.localScale = new Vector3 (0.28f, 0.28f, 0.28f);
			levelUpText02.gameObject.transform.localScale = new Vector3 (0.28f, 0.28f, 0.28f);
			levelUpText01.transform.localPosition = new Vector3 (0.5f, 0.94f, levelUpText01.transform.localPosition.z);
			levelUpText02.transform.localPosition = new Vector3 (0.5f, -0.33f, levelUpText02.transform.localPosition.z);
			levelUpCoinIcon.transform.localPosition = new Vector3 (-1.5f, 1.1f, levelUpCoinIcon.transform.localPosition.z);
			levelUpDiamondIcon.transform.localPosition = new Vector3 (-1.5f, -0.1f, levelUpCoinIcon.transform.localPosition.z);
			levelUpCoinIcon.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			levelUpDiamondIcon.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			levelUpCoinIcon.SetActive (true);
			levelUpDiamondIcon.SetActive (true);
			levelUpText01.gameObject.SetActive (true);
			levelUpText02.gameObject.SetActive (true);
			
		} else if (hasCoins == true || hasDiamonds == true) {
			// One reward: a single large line at scale 0.35 with its icon.
			if (hasCoins == true) {
				levelUpText01.text = coinText;
				levelUpCoinIcon.SetActive (true);
			} else if (hasDiamonds == true) {
				levelUpText02.text = diamondText;
				levelUpDiamondIcon.SetActive (true);
			}
			levelUpText01.text = coinText;
			levelUpText02.text = diamondText;
			levelUpText01.gameObject.SetActive (true);
			levelUpText01.color = Color.white;
			levelUpText01.gameObject.transform.localScale = new Vector3 (0.35f, 0.35f, 0.35f);
			levelUpText01.transform.localPosition = new Vector3 (0.7f, 0.37f, levelUpText01.transform.localPosition.z);
			levelUpText02.transform.localPosition = new Vector3 (0.7f, 0.18f, levelUpText02.transform.localPosition.z);
			levelUpCoinIcon.transform.localPosition = new Vector3 (-1.6f, 0.59f, levelUpCoinIcon.transform.localPosition.z);
			levelUpDiamondIcon.transform.localScale = new Vector3 (0.65f, 0.65f, 0.65f);
			levelUpCoinIcon.transform.localScale = new Vector3 (0.65f, 0.65f, 0.65f);
			// The diamond icon moves further left as the shop pack value gains digits: under 100
			// it sits at -1.07, under 1000 at -1.3, and from 1000 at -1.59; a 500 pack gives -1.3.
			// With no pack value it stays at 0.65.
			var diamondIconX = 0.65f;
			if(curDiamondValue > 0 && curDiamondValue < 100)
			{
				diamondIconX = -1.07f;
			}			
			else if(curDiamondValue >= 100 && curDiamondValue < 1000)
			{
				diamondIconX = -1.3f;
			}
			else if(curDiamondValue >= 1000)
			{
				diamondIconX = -1.59f;
			}
			levelUpDiamondIcon.transform.localPosition = new Vector3 (diamondIconX, 0.68f, levelUpCoinIcon.transform.localPosition.z);
		} else if (hasCoins == false && hasDiamonds == false) {
			// No reward: two text lines only, the first small and white, the second larger.
			levelUpText01.gameObject.transform.localScale = new Vector3 (0.18f, 0.18f, 0.18f);
			levelUpText01.transform.localPosition = new Vector3 (0, 1.14f, levelUpText01.transform.localPosition.z);
			levelUpText01.color = Color.white;
			levelUpText02.gameObject.transform.localScale = new Vector3 (0.32f, 0.32f, 0.32f);
			levelUpText02.transform.localPosition = new Vector3 (0, -0.11f, levelUpText02.transform.localPosition.z);
			// Same yellow as the highlight in the upgrade info text.
			levelUpText02.color = new Color (1f, 232f / 255f, 0f);
			levelUpText01.gameObject.SetActive (true);
			levelUpText02.gameObject.SetActive (true);
			levelUpText01.text = coinText;
			levelUpText02.text = diamondText;
				

				
		}



	}
	/// <summary>
	/// Fills the shop's item panel for the current category and selection: stats for owned
	/// characters, prices for ones for sale, a dollar price for diamond packs, a diamond price for
	/// consumables, plus price colours and the item name.
	/// </summary>
	public void SetShopItemDisplay ()
	{
		ResetPurchaseAnimBooleans ();
		shopBubbleObj.SetActive (false);
		if (GameMananger.curShopCategory == 2) {
			// Owned characters show their best distance, and the unlock rays while the character
			// has not been used yet.
			if (GameMananger.charUnlocks [GameMananger.curSelectedChar] == true) {
				purchaseInfoAnim.SetBool ("RevealStats", true);
				shopBestDistText.text = GameMananger.bestScores [GameMananger.curSelectedChar].ToString ("F0");
				if (GameMananger.charUsed [GameMananger.curSelectedChar] == false) {
					unlockRays.SetActive (true);
				}else {
					unlockRays.SetActive (false);
				}
			} else if (GameMananger.charUnlocks [GameMananger.curSelectedChar] == false) {
				// The character with index 4 is not for sale, so an info line replaces the prices.
				if(GameMananger.curSelectedChar == 4)
				{
					purchaseInfoAnim.SetBool ("RevealInfo", true);
					shopInfoText.text = "Unlocked with stars";
				}
				else
				{
					purchaseInfoAnim.SetBool ("RevealPrice", true);
					shopCoinPriceText.text = GameMananger.curSelectedCoinPrice.ToString ("F0");
					shopDiamondPriceText.text = GameMananger.curSelectedDiamondPrice.ToString ("F0");
					// A price of 0 is shown as "Free".
					if (GameMananger.curSelectedCoinPrice == 0) {
						shopCoinPriceText.text = "Free";
					}
					if (GameMananger.curSelectedDiamondPrice == 0) {
						shopDiamondPriceText.text = "Free";
					}
					// The character with index 1 also shows the speech bubble and puts the guide
					// highlight on the diamond price.
					if(GameMananger.curSelectedChar == 1)
					{
						shopBubbleObj.SetActive (true);
						selectorGuideAnim.gameObject.SetActive (true);
						selectorGuideAnim.Play ("Wide_Idle");
						selectorGuideAnim.gameObject.transform.parent = infoBarDiamondBtn.gameObject.transform;
						selectorGuideAnim.gameObject.transform.localPosition = new Vector3 (0, 0, -0.2f);
						selectorGuideAnim.gameObject.transform.localScale = new Vector3 (2.7f, 2.7f, 2.7f);
						selectorGuideAnim.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -1;
					}
				}

				unlockRays.SetActive (false);
			}
		} else if (GameMananger.curShopCategory == 0) {
			purchaseInfoAnim.SetBool ("RevealDollar", true);
			shopItemDollarPriceText.text = "$" + GameMananger.curSelectedDollarPrice;
			unlockRays.SetActive (false);
		} else if (GameMananger.curShopCategory == 1) {
			purchaseInfoAnim.SetBool ("RevealDiamondsOnly", true);
			shopDiamondPriceText.text = GameMananger.curSelectedDiamondPrice.ToString ("F0");
			unlockRays.SetActive (false);
		}
		// Price colours: white when the total covers the price, red otherwise, computed from the
		// prices of the current selection.
		if (GameMananger.totalCash >= GameMananger.curSelectedCoinPrice) {
			shopCoinPriceText.color = Color.white;
		} else if (GameMananger.totalCash < GameMananger.curSelectedCoinPrice) {
			shopCoinPriceText.color = Color.red;
		}
		if (GameMananger.totalDiamonds >= GameMananger.curSelectedDiamondPrice) {
			shopDiamondPriceText.color = Color.white;
		} else if (GameMananger.totalDiamonds < GameMananger.curSelectedDiamondPrice) {
			shopDiamondPriceText.color = Color.red;
		}

		shopItemNameText.text = GameMananger.curSelectedItemName;
	}

	/// <summary>
	/// Turns off every item panel variant so only the one set next is shown.
	/// </summary>
	void ResetPurchaseAnimBooleans ()
	{
		purchaseInfoAnim.SetBool ("RevealStats", false);
		purchaseInfoAnim.SetBool ("RevealPrice", false);
		purchaseInfoAnim.SetBool ("RevealDollar", false);
		purchaseInfoAnim.SetBool ("RevealDiamondsOnly", false);
		purchaseInfoAnim.SetBool ("RevealInfo", false);
	}

	/// <summary>
	/// Shows the popup in purchase-success mode and waits, polling every 0.1 s, until
	/// PurchaseSuccessAcceptBtn clears the wait flag.
	/// </summary>
	public IEnumerator PurchaseSuccessPopup ()
	{
		levelPopUpBoxAnim.SetBool ("RevealLevelUp", true);
		levelUpWaitForAcceptBtn = true;
		// SetLevelUpInfo must run before ResetScreens, because it reads the shop flag to choose
		// the purchase layout.
		SetLevelUpInfo ();
		ResetScreens ();
		while (levelUpWaitForAcceptBtn == true) {
			yield return new WaitForSeconds (0.1f);
		}
	}
}
