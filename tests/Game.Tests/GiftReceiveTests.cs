/*
 * Checks receiving gifts in GiftDialog. It covers which tab opens first, granting each gift kind
 * and keeping it across Restart, the heart cap, expiry, gem redemption through the server, and the
 * flags reported on close. OpenReceiveTab lets a test edit the server's gift array before
 * TestGame.Start loads it, then opens the dialog on TabA, the receive tab. Rows are found by their
 * displayed text, so a test that changes a quantity must tap the new text.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class GiftReceiveTests
{
	static GameMain OpenReceiveTab(Action<JsonArray> changeMail = null)
	{
		// The callback edits the state before the game loads it. When changeMail is null, the
		// null-conditional call leaves the gifts untouched.
		GameMain game = TestGame.Start(state => changeMail?.Invoke(state["gifts"].AsArray()));
		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap("TabA");
		return game;
	}

	[Fact]
	public void OpensOnTheTabWithNewMailAndLeavingATabMarksItSeen()
	{
		TestGame.Start();
		GiftDialog gift = TestGame.Open<GiftDialog>("GiftDialog");
		// With unseen mail the dialog opens in RESCUE mode, and TabC is drawn white as the
		// selected tab.
		Assert.Equal(GameMain.GiftUIMode.RESCUE, gift.Mode);
		Assert.Equal(Color.white, Scene.FindByPath("TabC").GetComponent<UISprite>().color);
		Transform badge = Scene.FindByPath("TabA/TabAAttention").transform;
		float low = badge.localPosition.y, high = low;
		// Steps 60 frames and records the highest y the TabA badge reaches. A rise of more than 20
		// units shows that the badge is bouncing.
		for (int i = 0; i < 60; i++)
		{
			EngineLoop.Step();
			high = Math.Max(high, badge.localPosition.y);
		}
		Assert.True(high > low + 20);

		TestGame.Tap("TabA");
		Assert.Equal(GameMain.GiftUIMode.RECEIVE, gift.Mode);
		Assert.True(TestGame.ShowsRow("Level Ups x 2"));
		TestGame.Tap("GiftDialog/CancelButton");

		// After the restart both visited tabs count as seen, so CheckShowGiftDialog returns NONE
		// for each and the dialog opens in SEND mode.
		GameMain game = TestGame.Restart();
		Assert.Equal(GameMain.GiftUIMode.NONE, game.CheckShowGiftDialog(GameMain.GiftUIMode.RESCUE));
		Assert.Equal(GameMain.GiftUIMode.NONE, game.CheckShowGiftDialog(GameMain.GiftUIMode.RECEIVE));
		Assert.Equal(GameMain.GiftUIMode.SEND, TestGame.Open<GiftDialog>("GiftDialog").Mode);
	}

	[Fact]
	public void EachKindOfGiftIsGrantedRemovedAndSaved()
	{
		GameMain game = OpenReceiveTab();
		game.mPlayer.LifeCount = 3;
		// Level ups are added to what the player has; road block keys replace it.
		game.mPlayer.GrowUp = 1;
		game.mPlayer.RoadBlockKey = 9;
		foreach (string row in new[] { "Heart x 1", "Level Ups x 2", "Road Block Keys  5", "Wave Bomb x 2", "Wallpaper x 1", "Partner: Mimi", "Level Seaside 5", "Level Forest 25" })
		{
			// Each row is tapped once and must disappear, meaning the gift was consumed and
			// removed.
			TestGame.TapRow(row);
			Assert.False(TestGame.ShowsRow(row));
		}
		Assert.Equal(GiftDialog.STATE.MAIN, UnityEngine.Object.FindObjectOfType<GiftDialog>().StateStatus);

		Player player = TestGame.Restart().mPlayer;
		// Hearts 3+1=4 and level ups 1+2=3 are added. Road block keys go from 9 to the gift's 5
		// rather than to 14. Wave bombs go to 2.
		Assert.Equal((4, 3, 5, 2), (player.LifeCount, player.GrowUp, player.RoadBlockKey, player.GetBoosterNum(Def.BOOSTER_KIND.WAVE_BOMB)));
		Assert.Equal(new[] { 16, 18, 19, 20, 21, 22, 23 }, player.Data.Accessories.OrderBy(i => i));
		Assert.True(player.IsCompanionUnlock(2));
		player.Data.GetMapData(Def.SERIES.SM_SECOND, out PlayerMapData second);
		Assert.Equal(Player.STAGE_STATUS.UNLOCK, second.StageStatus[Def.GetStageNo(5, 0)]);
		player.Data.GetMapData(Def.SERIES.SM_FIRST, out PlayerMapData first);
		Assert.Equal(25, first.StageStatus.Count);
		Assert.Equal((20, 30), (first.RoadBlockReachLevel, first.NextRoadBlockLevel));
		// Counts the gifts the player still holds that pass CheckCorrectReceiveGiftItem after
		// every row was tapped.
		Assert.Equal(6, player.Gifts.Values.Count(g => game.CheckCorrectReceiveGiftItem(g)));
	}

	[Fact]
	public void ASenderPictureStillLoadingWhenItsRowIsGoneIsDropped()
	{
		GameMain game = TestGame.Start();
		GiftItem gift = new GiftItem(GiftMailType.GIFT);
		// The gift is built in code and put straight into the player's gifts, so its row shows a
		// sender picture.
		gift.Data = new GiftItemData { FromID = 200002, Message = "Bob", IconID = 10002, ItemCategory = (int)Def.ITEM_CATEGORY.CONSUME, ItemKind = (int)Def.CONSUME_ID.SUB_CURRENCY, Quantity = 1 };
		game.mPlayer.Gifts["G1"] = gift;
		TestGame.Open<GiftDialog>("GiftDialog");
		UICamera.Click(Scene.FindByPath("TabA"));
		// 0.2 s lets the sender picture start loading. Switching to TabC then removes the row
		// while the picture is still loading. After a further second no CharaIcon object may be
		// left behind.
		EngineLoop.Run(0.2f);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<UISprite>(), s => s.spriteName == "icon_chara_facebook02");
		UICamera.Click(Scene.FindByPath("TabC"));
		EngineLoop.Run(1.0f);
		Assert.Null(GameObject.Find("CharaIcon"));
	}

	[Fact]
	public void HeartsStopAtTheCapAndTheRestStaysInTheGift()
	{
		// Quantity 3 on the first gift changes its row text to "Hearts x 3". With 4 lives held,
		// the gift keeps 2 of its 3, so one heart was taken to reach MAX_LIFE.
		GameMain game = OpenReceiveTab(mail => mail[0]["Quantity"] = 3);
		game.mPlayer.LifeCount = 4;
		TestGame.TapRow("Hearts x 3");
		Assert.Equal(Constants.MAX_LIFE, game.mPlayer.LifeCount);
		Assert.True(TestGame.Shows("OverHeartDialog"));
		TestGame.Tap("OverHeartDialog/ButtonOK");
		Assert.True(TestGame.ShowsRow("Hearts x 2"));
		Assert.Equal(2, TestGame.Restart().mPlayer.Gifts["R1"].Data.Quantity);
	}

	[Fact]
	public void ExpiredGiftsAreNotListed()
	{
		// Backdates the second gift one day past GIFT_EXPIRED. It drops out of the list while the
		// other gifts remain.
		OpenReceiveTab(mail => mail[1]["RemoteTimeEpoch"] = DateTimeOffset.UtcNow.AddDays(-Constants.GIFT_EXPIRED - 1).ToUnixTimeSeconds());
		Assert.False(TestGame.ShowsRow("Level Ups x 2"));
		Assert.True(TestGame.ShowsRow("Wave Bomb x 2"));
	}

	[Fact]
	public void GemsAreRedeemedOnTheServerAndAFailureKeepsTheGift()
	{
		// The skin gift also has an empty row text; only the gem gift is left with one.
		GameMain game = OpenReceiveTab(mail => mail.RemoveAt(6));
		// A 500 from SubcurrencyCharge makes redemption fail. The generic error is shown and gift
		// R10 stays.
		GameServer.SetError("SubcurrencyCharge", 500);
		TestGame.TapRow("");
		Assert.Equal(Localization.Get("Gift_Generic_Error_Desc"), TestGame.Label("ConfirmDialog/Desc"));
		TestGame.Tap("ConfirmDialog/ButtonClose");
		Assert.True(game.mPlayer.Gifts.ContainsKey("R10"));

		GameServer.SetError("SubcurrencyCharge", GameServer.OK);
		// Switching tabs away and back rebuilds the list, so the row can be tapped again.
		TestGame.Tap("TabC");
		TestGame.Tap("TabA");
		TestGame.TapRow("");
		Assert.False(game.mPlayer.Gifts.ContainsKey("R10"));
		// Both currency balances read 30 after the gems are redeemed.
		Assert.Equal((30, 30), (game.mPlayer.MainDollar, game.mPlayer.SubDollar));
	}

	[Fact]
	public void MailFetchedInOneStartIsReceivedInTheNextAndNotHandedOutAgain()
	{
		OpenReceiveTab(mail => mail.RemoveAt(6));
		// GameServer.Reset is called between starts. The gem gift is still received in the next
		// start, so it had been kept with the player.
		GameServer.Reset();
		GameMain game = TestGame.Restart();
		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap("TabA");
		TestGame.TapRow("");
		Assert.Equal((30, 30, false), (game.mPlayer.MainDollar, game.mPlayer.SubDollar, game.mPlayer.Gifts.ContainsKey("R10")));

		GameServer.Reset();
		game = TestGame.Restart();
		// Rewinding LastGetGiftTime to the epoch makes the next open fetch mail again. The already
		// redeemed gift must not come back, and the balance stays 30.
		game.mPlayer.Data.LastGetGiftTime = DateTimeUtil.UnixLocalTimeEpoch;
		TestGame.Open<GiftDialog>("GiftDialog");
		Assert.False(game.mPlayer.Gifts.ContainsKey("R10"));
		Assert.Equal(30, game.mPlayer.SubDollar);
	}

	[Fact]
	public void CloseReportsWhetherAStageOrPartnerWasReceived()
	{
		OpenReceiveTab();
		Scene.Command("back");
		// Closing without receiving anything reports every flag as false. Receiving a partner sets
		// stageOpen.
		Assert.Contains("closed: stageOpen=False friendHelp=False friendHelpSuccess=False", TestGame.Output.ToString());

		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap("TabA");
		TestGame.TapRow("Partner: Mimi");
		TestGame.Tap("GiftDialog/CancelButton");
		Assert.Contains("closed: stageOpen=True", TestGame.Output.ToString());
	}
}
