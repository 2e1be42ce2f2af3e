/*
 * Drives the debug menu's gift, server, IAP and shop pages against the fake GameServer. Its State
 * JSON is edited directly to set up replies and read back to check what the taps sent. AddOffer
 * builds a timed shop offer through the SHOP page for both shop tests, and tests that change
 * static intervals set them back before they end.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class DebugServerTests
{
	static void Taps(string path, int count)
	{
		for (int i = 0; i < count; i++)
		{
			TestGame.Tap(path);
		}
	}

	/// <summary>On the SHOP page: an offer of shop item N (the Nth item) for ten minutes per step, limit 1.</summary>
	static GameMain AddOffer(int item, int steps)
	{
		GameMain game = TestGame.OpenMenu("PageButton_12");
		// item + 1 taps land on ShopItemID item, as the check for item 4 shows, so the row starts
		// one below zero.
		Taps("ShopAdd_ItemNumber/Plus", item + 1);
		Taps("ShopTime/Plus", steps);
		TestGame.Tap("ShopLimit/Plus");
		TestGame.Tap("ShopAdd_ItemData/Button");
		return game;
	}

	[Fact]
	public void GiftPageShowsTheIdsEndsCooldownsFetchesAgainAndSetsTheBirthday()
	{
		GameMain game = TestGame.OpenMenu("PageButton_2");
		Assert.Equal("Birthday : NOT ENTRY", TestGame.Label("SetBirthday/Desc"));
		TestGame.Tap("ShowUDID/Toggle");
		Assert.Equal("UDID=00-publish_id\nUnityID=00-unity_id\nUniqueID=00-auth_id", TestGame.Label("ShowUDIDDialog/Desc"));
		TestGame.Tap("ShowUDIDDialog/ButtonOK");

		// Both the player's last-sent time and friend 200001's request time are set to now, so the
		// clear has something to undo; it puts both back to the local Unix epoch.
		game.mPlayer.Data.LastSentFriendHelpTime = game.mPlayer.GetSendData(200001).LastFriendHelpRequestTime = DateTime.Now;
		TestGame.Tap("ClearFriendHelp/Toggle");
		Assert.Equal((DateTimeUtil.UnixLocalTimeEpoch, DateTimeUtil.UnixLocalTimeEpoch), (game.mPlayer.Data.LastSentFriendHelpTime, game.mPlayer.SendInfo[200001].LastFriendHelpRequestTime));

		// The server gains a gift and a friend request and loses a friend; ResetGetTime fetches
		// again at once, so the player holds gifts R98 and R99 and two friends.
		GameServer.State["gifts"].AsArray().Add(JsonNode.Parse("{\"RemoteID\":98,\"ItemCategory\":1,\"ItemKind\":1,\"Quantity\":1}"));
		GameServer.State["applies"].AsArray().Add(JsonNode.Parse("{\"RemoteID\":99,\"FromID\":300001,\"ItemCategory\":7}"));
		GameServer.State["friends"].AsArray().RemoveAt(0);
		TestGame.Tap("ResetGetTime/Toggle");
		Assert.True(game.mPlayer.Gifts.ContainsKey("R98") && game.mPlayer.Gifts.ContainsKey("R99"));
		Assert.Equal(2, game.mPlayer.Friends.Count);

		// One Year step and one fast Day step give 20010111, which the dialog sends to the server;
		// the label shows it after the page is reopened.
		TestGame.Tap("SetBirthday/Toggle");
		TestGame.Tap("Year/Plus");
		TestGame.Tap("Day/FastPlus");
		TestGame.Tap("InputBirthdayDialog/ButtonOK");
		Assert.Equal("20010111", (string)GameServer.State["user"]["birthday"]);
		TestGame.Tap("PageButton_0");
		TestGame.Tap("PageButton_2");
		Assert.Equal("Birthday : 20010111", TestGame.Label("SetBirthday/Desc"));
	}

	[Fact]
	public void AddGemGrantsFreeGemsOnTheServerOrSaysFailed()
	{
		TestGame.OpenMenu("PageButton_2");
		TestGame.Tap("AddGem10/Toggle");
		Assert.Equal(("SUCCESS", Localization.Get("Debug_AddGem_Success")), (TestGame.Label("ConfirmAddGem/Title"), TestGame.Label("ConfirmAddGem/Desc")));
		TestGame.Tap("ConfirmAddGem/ButtonOK");
		TestGame.Tap("AddGem100/Toggle");
		// After 10 and 100 gems the server's free count is 130, so it started at 20.
		Assert.Equal(130, (int)GameServer.State["user"]["sc"]);
		TestGame.Tap("ConfirmAddGem/ButtonOK");

		// With the charge call failing with status 500, the dialog says FAILED and the server
		// count stays 130.
		GameServer.SetError("DebugSubcurrencyCharge", 500);
		TestGame.Tap("AddGem10/Toggle");
		Assert.Equal(("FAILED", Localization.Get("Debug_AddGem_Failed")), (TestGame.Label("ConfirmAddGem/Title"), TestGame.Label("ConfirmAddGem/Desc")));
		Assert.Equal(130, (int)GameServer.State["user"]["sc"]);
	}

	[Fact]
	public void ServerPageSetsEachIntervalAndClearsCacheSnsAndRequests()
	{
		GameMain game = TestGame.OpenMenu("PageButton_3");
		// Each public static GET_ field has an interval row of the same name; there are ten, each
		// Plus adds one, and all are lowered by one again at the end.
		System.Reflection.FieldInfo[] intervals = typeof(GameMain).GetFields().Where(f => f.Name.StartsWith("GET_")).ToArray();
		Assert.Equal(10, intervals.Length);
		foreach (System.Reflection.FieldInfo interval in intervals)
		{
			int minutes = (int)interval.GetValue(null);
			TestGame.Tap(interval.Name + "/Plus");
			Assert.Equal(minutes + 1, (int)interval.GetValue(null));
		}

		// The cached gold score is edited to 1; after ClearCache a fresh Load gives 6000 again.
		SMStageData.Load(1).GoldScore = 1;
		game.mPlayer.ApplyFriends[300001] = new MyFriend();
		TestGame.Tap("ClearCache/Button");
		TestGame.Tap("ClearSNS/Button");
		TestGame.Tap("ClearApply/Button");
		Assert.Equal(6000, SMStageData.Load(1).GoldScore);
		Assert.Contains("SNS Data Clear Cache!!", TestGame.Output.ToString());
		Assert.Empty(game.mPlayer.ApplyFriends);
		TestGame.Tap("PageButton_0");
		Array.ForEach(intervals, f => f.SetValue(null, (int)f.GetValue(null) - 1));
	}

	[Fact]
	public void ServerIapCommandsAndWallpapersAreLoggedInTheOverlayWhileLogIsOn()
	{
		TestGame.OpenMenu("PageButton_9");
		TestGame.Tap("RUN/Button");
		Assert.Empty(GUI.Drawn);
		TestGame.Tap("LOG/Button");
		// Eight steps through the command list each run one command: seven answer through
		// ServerIAP_OnResult(0), and the eighth is the Charge_Check call.
		for (int i = 0; i < 8; i++)
		{
			TestGame.Tap("COMMANDS/Plus");
			TestGame.Tap("RUN/Button");
		}
		// The two wallpaper requests log indexes 0 and 1; the second gives an empty file name.
		TestGame.Tap("IMAGENUM/Plus");
		TestGame.Tap("WALLPAPER/Button");
		TestGame.Tap("IMAGENUM/Plus");
		TestGame.Tap("IMAGENUM/Plus");
		TestGame.Tap("WALLPAPER/Button");
		string log = Assert.Single(GUI.Drawn);
		Assert.Contains("8)Charge_Check API result=True", log);
		Assert.Equal(7, log.Split("ServerIAP_OnResult(0)").Length - 1);
		Assert.Contains("\"sc\": 20", log);
		Assert.Contains("ServerIAP_OnGetWallPaper(0) = wallpapers/wallpaper_001.png", log);
		Assert.Contains("ServerIAP_OnGetWallPaper(1) = \n", log.Replace("\r", ""));
		// One of the commands sets the server birthday to ten years before today.
		Assert.Equal(DateTime.Now.AddYears(-10).ToString("yyyyMMdd"), (string)GameServer.State["user"]["birthday"]);
		TestGame.Tap("PageButton_0");
		TestGame.Tap("PageButton_9");
		// Reopening the page turns logging off and clears the overlay.
		Assert.Equal("", TestGame.Label("LOG/Value"));
		Assert.Empty(GUI.Drawn);

		TestGame.Tap("MC/Button");
		TestGame.Tap("ButtonBuy");
		Assert.Equal("NOT PAID: gem_pack_10", TestGame.Label("Debug_ServerIAP_PurchaseDialog/Result"));
		Assert.Equal(30, (int)GameServer.State["user"]["mc"]);
	}

	[Fact]
	public void ShopPageAddsAnOfferToTheStoreRemovesTimedOffersAndSetsTheStageSkipItem()
	{
		GameMain game = AddOffer(4, 1);
		TestGame.Tap("StageSkipAdd_IDNumber/Plus");
		TestGame.Tap("StageSkipAdd/Button");
		// One step on the StageSkip row sets the stage-skip shop index to 25.
		Assert.Equal(25, game.SegmentProfile.StageSkipShopItemIndex);
		TestGame.Tap("DebugDialog/CancelButton");
		Scene.Command("open ShopDialog");
		Assert.True(TestGame.Shows("ShopIcon_4"));

		TestGame.Tap("ShopDialog/CancelButton");
		TestGame.Open<DebugDialog>("DebugDialog");
		TestGame.Tap("PageButton_12");
		// ShopSub empties the set items and zeroes every offer's end time.
		TestGame.Tap("ShopSub_ItemData/Button");
		Assert.Empty(game.SegmentProfile.ShopSetItemList);
		Assert.All(game.SegmentProfile.ShopItemList, o => Assert.Equal(0, o.EndTime));
		GameMain.GET_GAME_INFO_FREQ = Constants.GET_GAME_INFO_FREQ;
	}

	[Fact]
	public void TheOfferEndsAfterItsMinutesAndTheLineUpIsFetchedAgainThen()
	{
		GameMain game = AddOffer(4, 2);
		ShopLimitedTime offer = game.SegmentProfile.ShopItemList.Last();
		Assert.Equal((4, 1), (offer.ShopItemID, offer.ShopItemLimit));
		// Two time steps make the offer last 20 minutes (1200 s, with 5 s slack for the time since
		// the tap), and the game-info interval follows to 20.
		Assert.InRange(offer.EndTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 20 * 60 - 5, 20 * 60);
		Assert.Equal(20, GameMain.GET_GAME_INFO_FREQ);

		// An offer that has ended hides its icon but stays in the list until the next fetch.
		offer.EndTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		TestGame.Tap("DebugDialog/CancelButton");
		TestGame.Open<ShopDialog>("ShopDialog");
		Assert.False(TestGame.Shows("ShopIcon_4"));
		Assert.Contains(offer, game.SegmentProfile.ShopItemList);

		// GET_GAME_INFO_FREQ minutes later the server's line-up replaces the offer.
		GameMain.GET_GAME_INFO_FREQ = 0;
		TestGame.Tap("ShopDialog/CancelButton");
		TestGame.Open<ShopDialog>("ShopDialog");
		// Restored at once, so the zero interval covers only this one reopen.
		GameMain.GET_GAME_INFO_FREQ = Constants.GET_GAME_INFO_FREQ;
		Assert.DoesNotContain(offer, game.SegmentProfile.ShopItemList);
		// The line-up fetched again holds 14 items.
		Assert.Equal(14, game.SegmentProfile.ShopItemList.Count);
	}
}
