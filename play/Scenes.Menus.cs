// Scene 1's menus and GUI: the death/start menu with its shop, upgrades, settings, achievements and
// leaderboards screens, the in-run GUI, the revive popup and the start menu. All are camera children.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A grid button with an Animator; it returns the Animator because the menu fields hold
	/// Animators.
	/// </summary>
	static Animator Btn(string name, Transform gui, int col, int row, string tag = "Button")
	{
		return Kit.Add<Animator>(Kit.Button(name, gui, col, row, tag));
	}

	/// <summary>
	/// Every object here is a child of the camera transform; the returned menu's shopItemRef and
	/// its database are what BuildLevel reads next.
	/// </summary>
	static DeathMenu BuildMenus(Transform gui, GeneralSounds sounds)
	{
		// The GameGUI object is made first but gets its components further down, after the menu
		// exists.
		GameObject gameGuiObj = Kit.Obj("GameGUI", gui);
		GameObject menuObj = Kit.Obj("Death Menu", gui);
		Kit.Add<Animator>(menuObj);
		DeathMenu menu = Kit.Add<DeathMenu>(menuObj);
		menu.generalSoundsRef = sounds;
		// Grid cell to camera space: col 2, row 7 gives x = (2.5 / 12 × 2 − 1) × 17.78 ≈ −10.37
		// and y = (7.5 / 8 × 2 − 1) × 10 = 8.75, at depth 5.
		menu.playBtn = Btn("Play_Btn", gui, 2, 7);
		menu.shopBtn = Btn("Char_Btn", gui, 3, 7);
		menu.optionsBtn = Btn("Upgrades_Btn", gui, 4, 7);
		menu.spinBtn = Btn("Spin_Btn", gui, 5, 7);
		menu.exitBtn = Btn("Exit_Btn", gui, 6, 7);
		menu.levelUpAcceptBtn = Btn("LevelUp_Accept_Btn", gui, 7, 7);
		menu.acceptBtn = Btn("Accept_Btn", gui, 8, 7);
		menu.declineBtn = Btn("Decline_Btn", gui, 9, 7);
		menu.soundBtn = Btn("Sounds_Btn", gui, 2, 6);
		menu.autoAimBtn = Btn("AutoAim_Btn", gui, 3, 6);
		menu.upgradeBtn = Btn("Upgrade_Btn", gui, 4, 6);
		menu.infoBarGoldBtn = Btn("InfoBar_GoldPrice", gui, 5, 6);
		menu.infoBarDiamondBtn = Btn("InfoBar_DiamondPrice", gui, 6, 6);
		menu.infoBarDollarBtn = Btn("InfoBar_DollarPrice", gui, 7, 6);
		menu.arrowLeftAnim = Btn("Arrow_Left_Btn", gui, 8, 6);
		menu.arrowRightAnim = Btn("Arrow_Right_Btn", gui, 9, 6);
		menu.playBtnShop = Btn("Play_Btn_Shop", gui, 8, 5);
		menu.categoryCharBtn = Btn("Characters_Btn", gui, 9, 5);
		menu.categoryDiamondBtn = Btn("Diamonds_Btn", gui, 5, 4);
		menu.categoryConsumeBtn = Btn("Consumables_Btn", gui, 6, 4);
		menu.settingsBtn = Btn("Settings_Btn", gui, 1, 7);
		menu.leaderboardsBtn = Btn("Leaderboards_Btn", gui, 1, 6);
		menu.achievementsMainBtn = Btn("Achievements_Btn", gui, 1, 5);
		string[] upgradeNames = { "LuckyStrike", "CathEmAll", "Boosters" };
		string[] upgradeTitles = { "Lucky Strike", "Catch 'Em All", "Super Shiny" };
		Animator[][] upgradeBtns = { new Animator[3], new Animator[3], new Animator[3] };
		SpriteRenderer[][] upgradeIcons = { new SpriteRenderer[3], new SpriteRenderer[3], new SpriteRenderer[3] };
		for (int type = 0; type < 3; type++)
			for (int tier = 0; tier < 3; tier++)
			{
				// For type 1, tier 0: column 5, row 5, id 4, name "CathEmAll_T1_Btn"; the ids run
				// 1 to 9 over the nine buttons.
				Animator b = Btn(upgradeNames[type] + "_T" + (tier + 1) + "_Btn", gui, 2 + tier + (type == 1 ? 3 : 0), type == 2 ? 4 : 5, "UpgradeIcon");
				Button_Upgrades up = Kit.Add<Button_Upgrades>(b.gameObject);
				up.upgradeType = type + 1; up.tier = tier + 1; up.id = type * 3 + tier + 1; up.upgradeName = upgradeTitles[type];
				upgradeBtns[type][tier] = b;
				upgradeIcons[type][tier] = Kit.Add<SpriteRenderer>(b.gameObject);
			}
		// The button and icon arrays are set before Fill, so Fill sees them as non-empty and
		// leaves them.
		menu.luckyStrikeBtns = upgradeBtns[0]; menu.catchEmAllBtns = upgradeBtns[1]; menu.boostersBtns = upgradeBtns[2];
		menu.luckyStrikeIcons = upgradeIcons[0]; menu.catchEmAllIcons = upgradeIcons[1]; menu.boostersIcons = upgradeIcons[2];
		// Each "field:N" gives the array size Fill makes: three per icon set, two check-box icons.
		Kit.Fill(menu, "luckyStrikeIconsUnlocked:3", "luckyStrikeIconsLocked:3", "catchEmAllIconsUnlocked:3", "catchEmAllIconsLocked:3",
			"boostersIconsUnlocked:3", "boostersIconsLocked:3", "upgradeIconsUnlocked:3", "upgradeIconsLocked:3", "checkBoxIcons:2");
		// purchaseInfoAnim exists only after Fill, so these calls must come after it.
		menu.purchaseInfoAnim.Reveals(menu.infoBarGoldBtn.GetComponent<Collider>(), "RevealPrice");
		menu.purchaseInfoAnim.Reveals(menu.infoBarDiamondBtn.GetComponent<Collider>(), "RevealPrice", "RevealDiamondsOnly");
		menu.purchaseInfoAnim.Reveals(menu.infoBarDollarBtn.GetComponent<Collider>(), "RevealDollar");
		menu.purchaseInfoAnim.Reveals(menu.playBtnShop.GetComponent<Collider>(), "RevealStats");
		menu.xpBarMask.transform.localPosition = new Vector3(1, 0, 0);
		// AddComponent directly, not Kit.Add, so this renderer's fields get no serializer
		// defaults.
		menu.selectorGuideAnim.gameObject.AddComponent<SpriteRenderer>();
		menu.soundCheckBox.transform.SetParentLocal(menu.soundBtn.transform);
		// The check boxes are moved under their buttons so they follow them.
		menu.autoAimCheckBox.transform.SetParentLocal(menu.autoAimBtn.transform);
		menu.confirmBlackOpacity = 0.6f;
		menu.buttonClickSoundVolume = 0.5f;
		menu.audioSource = Kit.Add<AudioSource>(menuObj);
		menu.deathFlashRef = Kit.Fill(Kit.Make<DeathFlash>("DeathFlash", gui, 0, 0, 3));
		menu.deathFlashRef.anim = Kit.Add<Animator>(menu.deathFlashRef.gameObject);
		menu.deathFlashObj = menu.deathFlashRef.gameObject;
		// The death flash starts hidden.
		menu.deathFlashObj.SetActive(false);

		// Tutorial guide.
		menu.tutGuideRef = Kit.Fill(Kit.Make<TutorialGuide>("TutorialGuide", gui, 0, 3, 5));
		menu.tutGuideRef.tutorialGuideAnim = Kit.Add<Animator>(menu.tutGuideRef.gameObject);

		// In-run GUI.
		Animator gameGuiAnim = Kit.Add<Animator>(gameGuiObj);
		GameGUI gameGui = Kit.Add<GameGUI>(gameGuiObj);
		gameGui.generalSoundsRef = sounds; gameGui.deathMenuRef = menu;
		// The in-run GUI reuses the menu's settings, leaderboards and achievements button objects,
		// not new ones.
		gameGui.settingsBtnObj = menu.settingsBtn.gameObject;
		gameGui.leaderboardsBtn = menu.leaderboardsBtn.gameObject;
		gameGui.achievementMainBtn = menu.achievementsMainBtn.gameObject;
		gameGui.controlsBtnObj = Kit.Button("Icon_Characters_256_POT", gui, 0, 4);
		gameGui.achievementsBtnObj = Kit.Button("Icon_Achievements_256_POT", gui, 1, 2);
		gameGui.instagramBtnObj = Kit.Button("Button_Instagram", gui, 0, 1);
		gameGui.twitterBtnObj = Kit.Button("Button_Twitter", gui, 1, 0);
		gameGui.gravityBtn = Kit.Button("Gravity Button", gui, 10, 0);
		// Both fields hold the same object.
		gameGui.gravityBtnObj = gameGui.gravityBtn;
		gameGui.gravityBtnAnim = Kit.Add<Animator>(gameGui.gravityBtn);
		Kit.Make<SpriteRenderer>("GravityIcon", gameGui.gravityBtn.transform);
		gameGui.pauseBtnAnim = Btn("PauseButton", gui, 11, 7);
		Menu_Button pause = Kit.Add<Menu_Button>(gameGui.pauseBtnAnim.gameObject);
		pause.pauseButton = gameGui.pauseBtnAnim;
		gameGuiAnim.Reveals(pause.GetComponent<Collider>(), "GameGUIVisible");
		// Fill comes after the fields above are set, so only the remaining empty fields get child
		// objects; the text placing after it works on those children.
		Kit.Fill(gameGui);
		gameGui.claimableText.transform.SetParentLocal(gameGui.claimableIconObj.transform);
		gameGui.scoreText.transform.localPosition = new Vector3(0, 8, 5);
		gameGui.goldText.transform.localPosition = new Vector3(8, 8, 5);
		menu.gameGuiRef = gameGui;
		Button_Controlls controls = Kit.Make<Button_Controlls>("Controls", gui);
		controls.deathMenuRef = menu;

		// Locked Shop and Upgrades buttons.
		string[] lockNames = { "Shop", "Upgrades" };
		// Paired by index: Char_Btn is the locked "Shop" and Upgrades_Btn the locked "Upgrades";
		// each icon gets two sprites and hides its unlock rays.
		Animator[] lockBtns = { menu.shopBtn, menu.optionsBtn };
		for (int i = 0; i < 2; i++)
		{
			LockedButtonIcon icon = Kit.Fill(Kit.Add<LockedButtonIcon>(lockBtns[i].gameObject), "mySprites:2");
			icon.myName = lockNames[i];
			icon.unlockRays.SetActive(false);
		}

		// Settings, shop and purchaser.
		Purchaser purchaser = Kit.Make<Purchaser>("Purchaser", gui);
		purchaser.deathMenuRef = menu;
		ShopItems_List shop = Kit.Fill(Kit.Make<ShopItems_List>("ShopItems", gui, 0, 0, 6));
		shop.purchaseRef = purchaser; shop.generalSoundsRef = sounds;
		menu.shopItemRef = shop;
		Character_Database database = Kit.Make<Character_Database>("Character_Database", gui);
		// Shop and database point at each other; BuildLevel reaches the database through
		// menu.shopItemRef.
		database.shopItemsList = shop; shop.charDatabaseRef = database;
		string[] heroes = { "Grapple Guy", "Tut Bot", "Ryu", "Igor", "Moon Guy" };
		shop.charList = new ShopItem[5];
		// The hero names repeat the order of the list in BuildLevel; characters get a buy amount
		// of 0.
		for (int i = 0; i < 5; i++) shop.charList[i] = ShopEntry(heroes[i], true, 0);
		float[] diamondPacks = { 25, 100, 250 }, dollars = { 0.99f, 2.99f, 4.99f };
		shop.diamondsList = new ShopItem[3];
		// For i = 1: "100 Diamonds", buying 100, id 1, price 2.99 dollars.
		for (int i = 0; i < 3; i++) { shop.diamondsList[i] = ShopEntry(diamondPacks[i] + " Diamonds", false, diamondPacks[i]); shop.diamondsList[i].myId = i; shop.diamondsList[i].myDollarPrice = dollars[i]; }
		float[] coinPacks = { 15, 75, 150, 375, 750 }, coinPackPrices = { 1, 5, 10, 25, 50 };
		shop.consumeList = new ShopItem[5];
		// For i = 3: "375 Coins", id 3, costing 25 diamonds.
		for (int i = 0; i < 5; i++) { shop.consumeList[i] = ShopEntry(coinPacks[i] + " Coins", false, coinPacks[i]); shop.consumeList[i].myId = i; shop.consumeList[i].myDiamondPrice = coinPackPrices[i]; }

		// Achievements.
		Achievement_Controller achievements = Kit.Fill(Kit.Make<Achievement_Controller>("Achievements", gui, 12, 7, 6), "claimBtnSprites:2");
		achievements.guiRef = gameGui; achievements.generalSoundRef = sounds;
		achievements.starClaimAnim = Kit.Add<Animator>(achievements.starClaimAnim.gameObject);
		achievements.nextRewardClaimBtnRend = Kit.Add<SpriteRenderer>(Kit.Button("Claim Star Reward", gui, 7, 4));
		// The count of achievements is set here rather than taken from any list.
		achievements.numberOfAchievements = 18;
		achievements.achievementEntryHolder.transform.localPosition = new Vector3(0, 1f, 0);
		achievements.achievementObj = AchievementEntryPrefab();
		menu.achievementRef = achievements; gameGui.achievementRef = achievements;
		// The menu and the achievement controller share one entry holder object.
		menu.achievementsEntryListObj = achievements.achievementEntryHolder;

		// Leaderboards.
		LoginManager login = Kit.Fill(Kit.Make<LoginManager>("LoginManager", gui));
		login.deathMenuRef = menu;
		login.loadingText.transform.SetParentLocal(login.loadingObj.transform);
		// The loading text goes under the loading object, which starts hidden.
		login.loadingObj.SetActive(false);
		menu.loginManagerRef = login;
		// Five character icons, the same count as the hero lists.
		LeaderboardScore board = Kit.Fill(Kit.Make<LeaderboardScore>("Leaderboard", gui, 0, 0, 6), "charIcons:5");
		board.entryObj = LeaderboardEntryPrefab();
		menu.leaderboardRef = board;
		menu.leaderboardEntryListObj = board.parentObj;

		// Revive popup: its Animator's clip calls the countdown methods (animation events).
		Revive revive = Kit.Make<Revive>("Revive", gui);
		revive.reviveAnim = Kit.Add<Animator>(revive.gameObject);
		// All events belong to the "reviveNow" clip and are added in this order: two at 0 seconds,
		// a number change at 1 and 2, and the stop at 3.
		revive.reviveAnim.AddEvent("reviveNow", 0f, "ResetCountDownNumber");
		revive.reviveAnim.AddEvent("reviveNow", 0f, "ReviveNow");
		revive.reviveAnim.AddEvent("reviveNow", 1f, "ChangeCountDownNumber");
		revive.reviveAnim.AddEvent("reviveNow", 2f, "ChangeCountDownNumber");
		revive.reviveAnim.AddEvent("reviveNow", 3f, "StopWaitingForCountDown");
		// Fill comes after reviveAnim is set, so it is not replaced.
		Kit.Fill(revive);
		revive.subtractAnim = Kit.Add<Animator>(revive.subtractAnim.gameObject);
		revive.opacityControllerRef = Kit.Make<Revive_OpacityController>("OpacityController", revive.transform);
		Kit.Button("Diamond_Btn", gui, 8, 4);
		// These two buttons are held by no field here; they exist in the scene as tappable objects
		// tagged Button.
		Kit.Button("Coin_Btn", gui, 9, 4);
		menu.reviveRef = revive;

		// The start menu: a first screen in front of the GUI.
		StartMenu start = Kit.Make<StartMenu>("StartMenu", gui);
		Kit.Add<Animator>(start.gameObject);
		start.gameGuiRef = gameGui;
		// The start menu's buttons sit on row 3, below the death menu's rows.
		start.playBtn = Btn("Play_Btn_Start", gui, 2, 3);
		start.charBtn = Btn("Char_Btn_Start", gui, 3, 3);
		start.optionsBtn = Btn("Options_Btn_Start", gui, 4, 3);
		return menu;
	}

	static ShopItem ShopEntry(string name, bool hero, float amount)
	{
		GameObject g = Kit.Prefab(Kit.Obj(name));
		Kit.Add<Animator>(g);
		// Each shop item is its own prefab with three materials; its size swaps between 1.2 and
		// 0.8 and it moves between x −12 and 12.
		ShopItem item = Kit.Fill(Kit.Add<ShopItem>(g), "materials:3");
		item.myName = name; item.thisIsACharacter = hero; item.buyAmount = amount;
		item.scaleBig = 1.2f; item.scaleSmall = 0.8f; item.maxPosX = 12f; item.minPosX = -12f;
		return item;
	}

	static GameObject AchievementEntryPrefab()
	{
		GameObject g = Kit.Prefab(Kit.Obj("AchievementEntry"));
		Kit.Add<Animator>(g);
		Achievement_Entry entry = Kit.Fill(Kit.Add<Achievement_Entry>(g), "claimButtonSprites:2");
		// claimButton comes from Fill; it is moved 2 units right and given a tappable box and a
		// SpriteRenderer.
		entry.claimButton.transform.localPosition = new Vector3(2f, 0, 0);
		Kit.Box(entry.claimButton, 1.6f, 1.6f, false, "Button");
		entry.claimButtonRend = Kit.Add<SpriteRenderer>(entry.claimButton);
		return g;
	}

	static GameObject LeaderboardEntryPrefab()
	{
		GameObject g = Kit.Prefab(Kit.Obj("LeaderboardEntry"));
		// Five character icons and three crown sprites for each leaderboard row.
		Kit.Fill(Kit.Add<LeaderboardEntry>(g), "charIcons:5", "crownSprites:3");
		return g;
	}
}
