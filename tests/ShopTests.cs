using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	// A save past the tutorial at the given level, with coins and diamonds, launched again.
	static Game Saved(Game game, int level, float coins, float diamonds)
	{
		game.Launch();
		PlayerPrefs.SetInt("Tutorial", 0);
		PlayerPrefs.SetInt("playerLevel", level);
		PlayerPrefs.SetFloat("TotalCash", coins);
		PlayerPrefs.SetFloat("TotalDiamonds", diamonds);
		game.Launch();
		return game;
	}

	[Fact]
	public void HeroesCarouselBuysRyuWithCoinsAndPlaysHim()
	{
		using (Game game = Saved(new Game(), 3, 3000, 150))
		{
			string shop = game.Play("tap Char_Btn", "wait 1", "show");
			Assert.Contains("shopItemNameText: Grapple Guy", shop);
			Assert.Contains("[purchaseInfoAnim] RevealStats", shop);
			string ryu = game.Play("tap Arrow_Right_Btn", "wait 0.3", "tap Arrow_Right_Btn", "wait 0.3", "show");
			Assert.Contains("shopItemNameText: Ryu", ryu);
			Assert.Contains("[purchaseInfoAnim] RevealPrice", ryu);
			Assert.Contains("shopCoinPriceText: 2000", ryu);
			Assert.Contains("shopDiamondPriceText: 100", ryu);

			string confirm = game.Play("tap InfoBar_GoldPrice", "show");
			Assert.Contains("shopConfirmHeaderText: Unlock for", confirm);
			Assert.Contains("shopConfirmText: 2000", confirm);
			game.Play("tap Decline_Btn", "wait 0.6");
			Assert.Equal(3000f, GameMananger.totalCash);
			Assert.False(GameMananger.charUnlocks[2]);

			string bought = game.Play("tap InfoBar_GoldPrice", "tap Accept_Btn", "wait 0.6", "show");
			Assert.Contains("shopTotalGoldText: 1000", bought);
			Assert.Contains("[purchaseInfoAnim] RevealStats", bought);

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
			Assert.Contains("OnPurchaseFailed: FAIL. Product: 'diamonds25', PurchaseFailureReason: PaymentDeclined", answer);
			Assert.DoesNotContain("SUCCESS!", answer);
			Assert.Equal(10f, GameMananger.totalDiamonds);
		}
	}

	[Fact]
	public void CoinPackTradesDiamondsForCoins()
	{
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
			string bought = game.Play("tap InfoBar_GoldPrice", "show");
			Assert.Contains("upgradesTotalGoldText: 2500", bought);
			game.Play("tap Exit_Btn", "tap Play_Btn", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("Upgrade02"));
			Assert.Equal(6f, GameMananger.curCatchEmAllCount);
		}
	}
}
