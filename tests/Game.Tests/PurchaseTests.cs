/*
 * Checks ShopDialog purchases: buying boosters with gems, a per-item limit counted by the server
 * in segmentProfile, too few gems, cancel, server errors, and buying gems through PurchasDialog
 * and AppStore. Every test starts with 50 gems, so expected balances are differences from 50.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	static GameMain OpenStore()
	{
		GameMain game = TestGame.Start();
		TestGame.Open<ShopDialog>("ShopDialog");
		return game;
	}

	[Fact]
	public void BuyingABoosterTakesGemsAndKeepsTheBoosters()
	{
		GameMain game = OpenStore();
		TestGame.Tap("ShopIcon_0");
		// ShopIcon_0 costs 10 gems, so buying it takes 50 down to 40.
		Assert.Equal("Wave Bomb x3\nfor 10 gems", TestGame.Label("BoosterDialog/Desc"));
		TestGame.Tap("ButtonBuy");
		Assert.False(TestGame.Shows("BoosterDialog"));
		Assert.Equal(40, game.mPlayer.Dollar);
		Assert.Equal("40", TestGame.Label("GemWindow/GemCount"));

		game = TestGame.Restart();
		EngineLoop.Run(0.5f);
		// Both the boosters and the balance are read after a restart, so they must have been
		// stored.
		Assert.Equal(3, game.mPlayer.GetBoosterNum(Def.BOOSTER_KIND.WAVE_BOMB));
		Assert.Equal(40, game.mPlayer.Dollar);
	}

	[Fact]
	public void AnItemBoughtUpToItsLimitLeavesTheStore()
	{
		OpenStore();
		// ShopIcon_6 can be bought twice. After the second purchase it leaves the store, and the
		// server's ShopCount for item 6 reads 2.
		for (int i = 0; i < 2; i++)
		{
			Assert.True(TestGame.Shows("ShopIcon_6"));
			TestGame.Tap("ShopIcon_6");
			TestGame.Tap("ButtonBuy");
		}
		Assert.False(TestGame.Shows("ShopIcon_6"));
		Assert.Equal(2, (int)GameServer.State["segmentProfile"]["ShopItemList"].AsArray().First(r => (int)r["ShopItemID"] == 6)["ShopCount"]);
		Assert.True(TestGame.Shows("ShopIcon_0"));
	}

	[Fact]
	public void TooFewGemsIsToldAndChangesNothing()
	{
		GameMain game = OpenStore();
		TestGame.Tap("ShopIcon_13");
		TestGame.Tap("ButtonBuy");
		Assert.Equal(Localization.Get("Store_NotEnough_Desc"), TestGame.Label("BuyErrorDialog/Desc"));
		// After OK the booster dialog stays open, and no gems or boosters change.
		TestGame.Tap("ButtonOK");
		Assert.True(TestGame.Shows("BoosterDialog"));
		Assert.Equal(50, game.mPlayer.Dollar);
		Assert.Equal(0, game.mPlayer.GetBoosterNum(Def.BOOSTER_KIND.TAP_BOMB));
	}

	[Fact]
	public void CancelClosesAndChangesNothing()
	{
		GameMain game = OpenStore();
		TestGame.Tap("ShopIcon_8");
		TestGame.Tap("BoosterDialog/CancelButton");
		Assert.False(TestGame.Shows("BoosterDialog"));
		Assert.Equal(50, game.mPlayer.Dollar);
		TestGame.Tap("ShopIcon_8");
		Assert.True(TestGame.Shows("BoosterDialog"));
	}

	[Fact]
	public void ServerErrorsAreToldOrCloseTheStore()
	{
		GameMain game = OpenStore();
		GameServer.SetError("BuyItem", 500);
		TestGame.Tap("ShopIcon_0");
		TestGame.Tap("ButtonBuy");
		Assert.Equal(Localization.Get("Store_BuyError_Desc"), TestGame.Label("BuyErrorDialog/Desc"));
		TestGame.Tap("ButtonOK");
		Assert.Equal(50, game.mPlayer.Dollar);

		GameServer.SetError("BuyItem", (int)Server.ErrorCode.NOT_AUTHORIZED);
		// The booster dialog is still open from the first attempt, so the buy is tapped again
		// without reopening it. NOT_AUTHORIZED closes the whole store, unlike the generic error,
		// which only shows a notice.
		TestGame.Tap("ButtonBuy");
		EngineLoop.Run(0.5f);
		Assert.False(TestGame.Shows("ShopDialog"));
		Assert.Contains("closed: auth error", TestGame.Output.ToString());
	}

	[Fact]
	public void BuyingGemsEndsUnpaidAndReturnsToTheStore()
	{
		GameMain game = OpenStore();
		TestGame.Tap("button_gem");
		// Opening the gem store from the shop records SHOP as the place to return to.
		Assert.Equal(ServerIAP.BuyGemPlace.SHOP, GameMain.mBuyGemPlace);
		TestGame.Tap("Pack_0");
		// Unless AnswerPaid is set, the app store does not report the pack as paid, so the
		// purchase fails and the balance stays 50.
		Assert.Equal(Localization.Get("Purchase_Failed_Desc"), TestGame.Label("PurchaseResultDialog/Desc"));
		TestGame.Tap("ButtonOK");
		Assert.Equal(50, game.mPlayer.Dollar);

		TestGame.Tap("PurchasDialog/CancelButton");
		Assert.False(TestGame.Shows("PurchasDialog"));
		Assert.Equal(ShopDialog.STATE.MAIN, Object.FindObjectOfType<ShopDialog>().StateStatus);
		TestGame.Tap("ShopIcon_0");
		Assert.True(TestGame.Shows("BoosterDialog"));
	}

	[Fact]
	public void PaidPackIsCreditedByTheServer()
	{
		GameMain game = OpenStore();
		AppStore.AnswerPaid = true;
		TestGame.Tap("button_gem");
		TestGame.Tap("Pack_1");
		Assert.Equal(Localization.Get("Purchase_Done_Desc"), TestGame.Label("PurchaseResultDialog/Desc"));
		// The paid pack raises the balance from 50 to 105. The gem window and the server's mc
		// field are checked as well.
		Assert.Equal(105, game.mPlayer.Dollar);
		Assert.Equal("105", TestGame.Label("PurchasDialog/GemWindow/GemCount"));
		Assert.Equal(85, (int)GameServer.State["user"]["mc"]);
	}
}
