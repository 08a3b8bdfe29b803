/*
 * Walks the hero carousel, the store packs and the upgrade tree by tapping named buttons, then
 * checks the texts, totals, unlocks and saved keys each purchase leaves. Saved writes the coin and
 * diamond totals, plus any extra keys, into a save past the tutorial before launch. Most checks
 * read text returned by Play with "show" or the static GameMananger totals. One test switches
 * StoreStandIn.AnswerPaid on and restores it in a finally block, so the declined-store test, which
 * sets nothing, sees it off.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	// A save past the tutorial at the given level, with coins, diamonds and any other keys, launched again.
	static Game Saved(Game game, int level, float coins, float diamonds, System.Action more = null)
	{
		// The totals are stored as floats before the optional extra keys, so a caller's action can
		// add to or overwrite them.
		return game.PastTutorial(level, () => {
			PlayerPrefs.SetFloat("TotalCash", coins);
			PlayerPrefs.SetFloat("TotalDiamonds", diamonds);
			if (more != null) more();
		});
	}

	[Fact]
	public void HeroesCarouselBuysRyuWithCoinsAndPlaysHim()
	{
		// The 321 saved for the first hero shows up as its best distance in the carousel.
		using (Game game = Saved(new Game(), 3, 3000, 150, () => PlayerPrefs.SetFloat("char01Score", 321)))
		{
			string shop = game.Play("tap Char_Btn", "wait 1", "show");
			Assert.Contains("shopItemNameText: Grapple Guy", shop);
			Assert.Contains("shopBestDistText: 321", shop);
			Assert.Contains("[purchaseInfoAnim] RevealStats", shop);
			// Tapping both prices and accepting on the hero already owned leaves both totals
			// unchanged.
			game.Play("tap Arrow_Right_Btn", "wait 0.3", "tap Arrow_Left_Btn", "wait 0.3", "tap InfoBar_GoldPrice", "tap Accept_Btn", "wait 0.6", "tap InfoBar_DiamondPrice", "tap Accept_Btn", "wait 0.6");
			Assert.Equal(new[] { 3000f, 150f }, new[] { GameMananger.totalCash, GameMananger.totalDiamonds });
			// Two steps right from the first hero reach Ryu, who is charUnlocks[2] and saved as
			// CharUnlock03.
			string ryu = game.Play("tap Arrow_Right_Btn", "wait 0.3", "tap Arrow_Right_Btn", "wait 0.3", "show");
			Assert.Contains("shopItemNameText: Ryu", ryu);
			Assert.Contains("[purchaseInfoAnim] RevealPrice", ryu);
			Assert.Contains("shopCoinPriceText: 2000", ryu);
			Assert.Contains("shopDiamondPriceText: 100", ryu);

			string confirm = game.Play("tap InfoBar_GoldPrice", "show");
			Assert.Contains("shopConfirmHeaderText: Unlock for", confirm);
			Assert.Contains("shopConfirmText: 2000", confirm);
			// Declining spends nothing, so Ryu stays locked and the selected hero remains 0 after
			// Play_Btn_Shop.
			string unpaid = game.Play("tap Decline_Btn", "wait 0.6", "tap Play_Btn_Shop", "wait 2", "show");
			Assert.Equal(3000f, GameMananger.totalCash);
			Assert.False(GameMananger.charUnlocks[2]);
			Assert.Contains("[Death Menu] RevealShop", unpaid);
			Assert.Equal(0, PlayerPrefs.GetInt("curSelectedChar"));

			string bought = game.Play("tap InfoBar_GoldPrice", "tap Accept_Btn", "wait 0.6", "show");
			// 3000 - 2000 leaves 1000 coins after the accepted purchase.
			Assert.Contains("shopTotalGoldText: 1000", bought);
			Assert.Contains("[purchaseInfoAnim] RevealStats", bought);

			// Playing saves the unlock and the lowered total, and the spawned Ryu carries speed
			// 11, jump 13 and gravity 25.
			game.Play("tap Play_Btn_Shop", "wait 2");
			Assert.Equal(1, PlayerPrefs.GetInt("CharUnlock03"));
			Assert.Equal(1000f, PlayerPrefs.GetFloat("TotalCash"));
			Player_Info ryuInfo = GameObject.Find("Ryu(Clone)").GetComponent<Player_Info>();
			Assert.Equal(new[] { 11f, 13f, 25f }, new[] { ryuInfo.moveSpeed, ryuInfo.jump, ryuInfo.gravity });
		}
	}

	[Fact]
	public void DiamondPackAsksTheStoreWhichAnswersUnpaid()
	{
		using (Game game = Saved(new Game(), 3, 0, 10))
		{
			string shop = game.Play("tap Char_Btn", "wait 1", "tap Diamonds_Btn", "show");
			Assert.Contains("shopItemNameText: 25 Diamonds", shop);
			Assert.Contains("shopItemDollarPriceText: $0.99", shop);
			string confirm = game.Play("tap InfoBar_DollarPrice", "show");
			Assert.Contains("shopConfirmText: $0.99", confirm);
			string answer = game.Play("tap Accept_Btn", "wait 0.6", "show");
			// The store's reply is a failure with PaymentDeclined, and the diamond total stays at
			// 10.
			Assert.Contains("OnPurchaseFailed: FAIL. Product: 'diamonds25', PurchaseFailureReason: PaymentDeclined", answer);
			Assert.DoesNotContain("SUCCESS!", answer);
			Assert.Equal(10f, GameMananger.totalDiamonds);
		}
	}

	[Fact]
	public void CoinPackTradesDiamondsForCoins()
	{
		// 100 coins and 20 diamonds; the second consumable trades 5 diamonds for 75 coins, so 175
		// and 15 remain.
		using (Game game = Saved(new Game(), 3, 100, 20))
		{
			string pack = game.Play("tap Char_Btn", "wait 1", "tap Consumables_Btn", "tap Arrow_Right_Btn", "wait 0.3", "show");
			Assert.Contains("shopItemNameText: 75 Coins", pack);
			Assert.Contains("shopDiamondPriceText: 5", pack);
			string bought = game.Play("tap InfoBar_DiamondPrice", "tap Accept_Btn", "wait 0.6", "show");
			Assert.Contains("shopTotalGoldText: 175", bought);
			Assert.Contains("shopTotalDiamondsText: 15", bought);
		}
	}

	[Fact]
	public void UpgradeIconShowsItsInfoAndCoinsBuyTheFirstRank()
	{
		using (Game game = Saved(new Game(), 5, 3000, 0))
		{
			string icon = game.Play("tap Upgrades_Btn", "wait 0.5", "tap CathEmAll_T1_Btn", "show");
			Assert.Contains("upgradesNameText: Catch 'Em All", icon);
			Assert.Contains("upgradeInfoText: Every [<color=#ffe800>6</color>] coin", icon);
			Assert.Contains("upgradesCurRankText: Rank 1", icon);
			Assert.Contains("upgradesReqLevelText: Level 5", icon);
			Assert.Contains("shopCoinPriceText: 500", icon);
			Assert.Contains("shopDiamondPriceText: 25", icon);
			// A single tap on the coin price buys the rank with no Accept step: 3000 - 500 leaves
			// 2500.
			string bought = game.Play("tap InfoBar_GoldPrice", "show");
			Assert.Contains("upgradesTotalGoldText: 2500", bought);
			game.Play("tap Exit_Btn", "tap Play_Btn", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("Upgrade02"));
			// The count of 6 matches the "Every 6 coin" shown for rank 1.
			Assert.Equal(6f, GameMananger.curCatchEmAllCount);
		}
	}

	[Fact]
	public void PaidStoreAddsEachPackWithSuccessPopup()
	{
		// Set before the game opens; the finally block puts it back so later tests get the
		// declined answer.
		StoreStandIn.AnswerPaid = true;
		try
		{
			using (Game game = Saved(new Game(), 3, 0, 10))
			{
				game.Play("tap Char_Btn", "wait 1", "tap Diamonds_Btn");
				string first = game.Play("tap InfoBar_DollarPrice", "tap Accept_Btn", "show");
				Assert.Contains("levelUpHeaderText: SUCCESS!", first);
				Assert.Contains("levelUpText01: 25", first);
				Assert.Equal(35f, GameMananger.totalDiamonds);
				game.Play("tap LevelUp_Accept_Btn", "wait 0.6", "tap Arrow_Right_Btn", "wait 0.3", "tap InfoBar_DollarPrice", "tap Accept_Btn");
				// Each success popup is dismissed before the next pack: 10 + 25 = 35, then +100 =
				// 135, then +250 = 385.
				Assert.Equal(135f, GameMananger.totalDiamonds);
				game.Play("tap LevelUp_Accept_Btn", "wait 0.6", "tap Arrow_Right_Btn", "wait 0.3", "tap InfoBar_DollarPrice", "tap Accept_Btn");
				Assert.Equal(385f, GameMananger.totalDiamonds);
			}
		}
		finally
		{
			StoreStandIn.AnswerPaid = false;
		}
	}

	[Fact]
	public void TooFewDiamondsAsksToGetMoreAndAcceptOpensTheDiamonds()
	{
		// 5000 coins but only 3 diamonds, below Ryu's 100-diamond price.
		using (Game game = Saved(new Game(), 3, 5000, 3))
		{
			game.Play("tap Char_Btn", "wait 1", "tap Arrow_Right_Btn", "wait 0.3", "tap Arrow_Right_Btn", "wait 0.3");
			Assert.Contains("shopConfirmHeaderText: Get more?", game.Play("tap InfoBar_DiamondPrice", "show"));
			string diamonds = game.Play("tap Accept_Btn", "wait 0.6", "show");
			Assert.Contains("shopItemNameText: 25 Diamonds", diamonds);
			Assert.Contains("[purchaseInfoAnim] RevealDollar", diamonds);

			// The 5-diamond coin pack also costs more than the 3 held, and accepting again leads
			// to the diamond packs.
			game.Play("tap Consumables_Btn", "tap Arrow_Right_Btn", "wait 0.3");
			Assert.Contains("shopConfirmHeaderText: Get more?", game.Play("tap InfoBar_DiamondPrice", "show"));
			Assert.Contains("shopItemNameText: 25 Diamonds", game.Play("tap Accept_Btn", "wait 0.6", "show"));
			Assert.Equal(new[] { 5000f, 3f }, new[] { GameMananger.totalCash, GameMananger.totalDiamonds });
			Assert.False(GameMananger.charUnlocks[2]);

			// Exit from the shop goes back to the start menu.
			Assert.Contains("[Death Menu] RevealStart", game.Play("tap Exit_Btn", "show"));
		}
	}

	[Fact]
	public void PricesAboveTheTotalsBuyNothing()
	{
		using (Game game = Saved(new Game(), 5, 100, 1))
		{
			// With 100 coins, tapping Tut Bot's coin price opens no confirm panel.
			string shop = game.Play("tap Char_Btn", "wait 1", "tap Arrow_Right_Btn", "wait 0.3", "tap InfoBar_GoldPrice", "show");
			Assert.Contains("shopItemNameText: Tut Bot", shop);
			Assert.DoesNotContain("RevealConfirm", shop);
			game.Play("tap Exit_Btn", "tap Upgrades_Btn", "wait 0.5", "tap LuckyStrike_T1_Btn", "tap InfoBar_GoldPrice", "tap InfoBar_DiamondPrice");
			Assert.Equal(0, GameMananger.luckyStrike);
			Assert.Equal(new[] { 100f, 1f }, new[] { GameMananger.totalCash, GameMananger.totalDiamonds });
		}
	}

	[Fact]
	public void UpgradeRanksGoInOrderAndCoinsWaitForTheLevel()
	{
		// Level 10 with 5000 coins and 200 diamonds.
		using (Game game = Saved(new Game(), 10, 5000, 200))
		{
			// Rank 3 marks the unmet level 15 and the unowned rank 2 in red.
			string third = game.Play("tap Upgrades_Btn", "wait 0.5", "tap LuckyStrike_T3_Btn", "show");
			Assert.Contains("upgradesReqLevelText: Level <color=#ff0000>15</color>", third);
			Assert.Contains("upgradesReqRankText: Rank <color=#ff0000>2</color>", third);
			Assert.Contains("[<color=#ffe800>30%</color>]", third);

			// Rank 2 cannot be bought before rank 1, by either price.
			game.Play("tap LuckyStrike_T2_Btn", "tap InfoBar_GoldPrice", "tap InfoBar_DiamondPrice");
			Assert.Equal(0, GameMananger.luckyStrike);
			game.Play("tap LuckyStrike_T1_Btn", "tap InfoBar_GoldPrice");
			Assert.Equal(1, GameMananger.luckyStrike);
			// With rank 1 owned, the rank requirement is no longer shown in red.
			Assert.Contains("upgradesReqRankText: Rank 1", game.Play("tap LuckyStrike_T2_Btn", "show"));
			game.Play("tap InfoBar_DiamondPrice");
			Assert.Equal(2, GameMananger.luckyStrike);
			// Level 10 is still below rank 3's level 15, so the coin price buys nothing.
			game.Play("tap LuckyStrike_T3_Btn", "tap InfoBar_GoldPrice");
			Assert.Equal(2, GameMananger.luckyStrike);
			// Only rank 1 with coins and rank 2 with diamonds spent anything: 500 coins and 75
			// diamonds in all.
			Assert.Equal(new[] { 4500f, 125f }, new[] { GameMananger.totalCash, GameMananger.totalDiamonds });
		}
	}

	[Fact]
	public void CatchEmAllMakesEveryNthCoinWorthTheHeroesOwned()
	{
		// Same upgrade and heroes as RunTests' Catch 'Em All case, set through Saved at level 5.
		using (Game game = Saved(new Game(), 5, 0, 0, () => { PlayerPrefs.SetInt("Upgrade02", 3); PlayerPrefs.SetInt("CharUnlock02", 1); PlayerPrefs.SetInt("CharUnlock03", 1); }))
		{
			game.Play("tap Play_Btn", "wait 1");
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			int picked = 0;
			// Teleports the player onto the first two active coins found among the scene objects,
			// giving each 0.1 s of play.
			foreach (GameObject coin in Engine.SceneObjects())
				if (picked < 2 && coin.activeInHierarchy && coin.tag == "Coin")
				{
					player.position = coin.transform.position;
					game.Play("wait 0.1");
					picked++;
				}
			Assert.Equal(4f, GameMananger.curCash);
		}
	}
}
