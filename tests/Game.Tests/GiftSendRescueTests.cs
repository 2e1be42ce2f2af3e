/*
 * Checks sending hearts to friends and answering friend, road block and stage help requests in
 * GiftDialog. Mailbox reads what GameServer holds for one user id, so each send is checked on the
 * receiving side. OpenGiftBox seeds the server state, starts the game and opens a tab, TabC by
 * default, where requests are listed. Persistence is checked by reloading the player with
 * TestGame.Restart.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class GiftSendRescueTests
{
	/// <summary>The gifts the server stand-in holds for that user.</summary>
	static JsonArray Mailbox(int uuid)
	{
		// A user with no mailbox yields an empty array, so Assert.Empty and Assert.Single need no
		// null check.
		return (JsonArray)GameServer.State["mailboxes"][uuid.ToString()] ?? new JsonArray();
	}

	static GameMain OpenGiftBox(Action<JsonObject> seed = null, string tab = "TabC")
	{
		GameMain game = TestGame.Start(seed);
		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap(tab);
		return game;
	}

	[Fact]
	public void SendingAHeartRemovesTheFriendUntilTheCoolDownEnds()
	{
		GameMain game = OpenGiftBox(tab: "TabB");
		Assert.True(TestGame.Shows("Item0/FriendBoard/NewIcon"));
		TestGame.TapRow("Alice", "ButtonSend");
		Assert.False(TestGame.ShowsRow("Alice"));
		Assert.True(TestGame.ShowsRow("Bob"));
		JsonNode heart = Assert.Single(Mailbox(200001));
		// One heart goes to 200001, sent from the player's own id 100001.
		Assert.Equal(((int)Def.ITEM_CATEGORY.PRESENT_HEART, 1, 100001), ((int)heart["ItemCategory"], (int)heart["Quantity"], (int)heart["FromID"]));
		Assert.Contains("achievement FriendHeart recorded", TestGame.Output.ToString());

		game = TestGame.Restart();
		TestGame.Open<GiftDialog>("GiftDialog");
		TestGame.Tap("TabB");
		Assert.False(TestGame.ShowsRow("Alice") || TestGame.Shows("NewIcon"));
		PlayerSendData sent = game.mPlayer.GetSendData(200001);
		// One minute short of HEART_SEND_FREQ hours the friend is still cooling down, so 2 are
		// sendable. At exactly the limit the friend returns and 3 are sendable.
		sent.LastHeartSendTime = DateTime.Now.AddHours(-Constants.HEART_SEND_FREQ).AddMinutes(1);
		Assert.Equal(2, game.GetHeartSendableFriends().Count);
		sent.LastHeartSendTime = DateTime.Now.AddHours(-Constants.HEART_SEND_FREQ);
		Assert.Equal(3, game.GetHeartSendableFriends().Count);
	}

	[Fact]
	public void AFailedSendShowsTheNoticeAndSendsNothing()
	{
		GameMain game = OpenGiftBox(tab: "TabB");
		// GiveGift fails with 500, so the single send shows the heart error and nothing reaches
		// the mailbox.
		GameServer.SetError("GiveGift", 500);
		TestGame.TapRow("Alice", "ButtonSend");
		Assert.Equal(Localization.Get("Gift_Heart_Error_Desc"), TestGame.Label("ConfirmDialog/Desc"));
		TestGame.Tap("ConfirmDialog/ButtonClose");
		Assert.Empty(Mailbox(200001));
		Assert.Equal(3, game.GetHeartSendableFriends().Count);
		Assert.Equal(GiftDialog.STATE.MAIN, UnityEngine.Object.FindObjectOfType<GiftDialog>().StateStatus);
	}

	[Fact]
	public void SendToAllSendsOneRequestAndThenIsGrey()
	{
		GameMain game = OpenGiftBox(tab: "TabB");
		GameServer.SetError("GiveGift", 500); // only the one GiveGiftAll can deliver
		TestGame.Tap("SendAll");
		// Each of the three friends gets exactly one gift from the one request.
		Assert.All(new[] { 200001, 200002, 200003 }, uuid => Assert.Single(Mailbox(uuid)));
		Assert.False(TestGame.ShowsRow("Bob"));
		// Exactly one log line records the send-all request, for three friends.
		Assert.Single(TestGame.Output.ToString().Split("\n"), line => line.Contains("Cram SendGiftITEM friends=3 kind=14 item=0 all=1"));
		Assert.Empty(game.GetHeartSendableFriends());

		TestGame.Tap("TabA");
		TestGame.Tap("TabB");
		// After the tab reloads, the send-all button is replaced by a grey NoSendAll. Tapping it
		// adds nothing to the mailbox.
		Assert.False(TestGame.Shows("SendAll"));
		Assert.Equal(Color.gray, Scene.FindByPath("NoSendAll").GetComponent<UISprite>().color);
		TestGame.Tap("NoSendAll");
		Assert.Single(Mailbox(200001));
	}

	[Fact]
	public void AnAcceptedFriendIsListedAfterARestart()
	{
		OpenGiftBox();
		TestGame.TapRow("Wants to be your friend!");
		Assert.False(TestGame.ShowsRow("Wants to be your friend!"));
		Player player = TestGame.Restart().mPlayer;
		Assert.Equal("Dave", player.Friends[300001].Data.Name);
		Assert.False(player.Gifts.ContainsKey("R21"));
	}

	[Theory]
	[InlineData(Constants.GAME_FRIEND_MAX, 100, "Friend_Request_Result_Mine_Full")]
	[InlineData(3, 3, "Friend_Request_Result_Full")]
	public void AFullFriendListShowsTheNoticeAndChangesNothing(int friends, int serverMax, string notice)
	{
		GameMain game = OpenGiftBox(state => {
			// Adds friends from 200004 upward until the list holds `friends` entries; the first
			// three come from the default data. In the (3, 3) case nothing is added and the
			// server's cap of 3 is already met.
			for (int uuid = 200004; uuid < 200001 + friends; uuid++)
			{
				state["friends"].AsArray().Add(new JsonObject { ["UUID"] = uuid, ["Name"] = "F" + uuid });
			}
			state["friendMax"] = serverMax;
		});
		TestGame.TapRow("Wants to be your friend!");
		Assert.Equal(Localization.Get(notice), TestGame.Label("LimitFriendDialog/Desc"));
		TestGame.Tap("LimitFriendDialog/CancelButton");
		// The request stays, and neither the server's friend list nor the player's friend list
		// changes.
		Assert.True(TestGame.ShowsRow("Wants to be your friend!"));
		Assert.True(game.mPlayer.Gifts.ContainsKey("R21"));
		Assert.Equal(friends, GameServer.State["friends"].AsArray().Count);
		Assert.Equal(friends, game.mPlayer.Friends.Count);
		Assert.Equal(GiftDialog.STATE.MAIN, UnityEngine.Object.FindObjectOfType<GiftDialog>().StateStatus);
	}

	[Fact]
	public void RefusingDeletesTheRequest()
	{
		OpenGiftBox();
		// The second argument names the button to tap inside that row.
		TestGame.TapRow("Wants to be your friend!", "ButtonORefuse");
		TestGame.TapRow("Needs your help!", "ButtonORefuse");
		Assert.False(TestGame.ShowsRow("Wants to be your friend!") || TestGame.ShowsRow("Needs your help!"));
		Player player = TestGame.Restart().mPlayer;
		Assert.False(player.Gifts.ContainsKey("R21") || player.Gifts.ContainsKey("R23"));
		Assert.Equal(3, GameServer.State["friends"].AsArray().Count);
	}

	[Fact]
	public void ApprovingARoadBlockRequestSendsTheReplyAndDeletesIt()
	{
		GameMain game = OpenGiftBox();
		TestGame.TapRow("Needs a key to pass a road block!");
		JsonNode reply = Assert.Single(Mailbox(200002));
		// The reply to 200002 carries ROADBLOCK_RES with ItemID 10, sent from the player's id
		// 100001.
		Assert.Equal(((int)Def.ITEM_CATEGORY.ROADBLOCK_RES, 10, 100001), ((int)reply["ItemCategory"], (int)reply["ItemID"], (int)reply["FromID"]));
		Assert.False(TestGame.ShowsRow("Needs a key to pass a road block!"));
		Assert.False(game.mPlayer.Gifts.ContainsKey("R22"));
		Assert.Contains("achievement FriendRoadblock recorded", TestGame.Output.ToString());
	}

	[Fact]
	public void AStageHelpRequestCountsDownAndPlayHandsItToTheGame()
	{
		GameMain game = OpenGiftBox();
		Assert.StartsWith("Needs your help!\nTime left: 29 min ", TestGame.Label("Item0/GiftBoard/Message"));
		// ten minutes on
		GiftListItem row = (GiftListItem)UnityEngine.Object.FindObjectOfType<SMVerticalList>().items[0];
		// Moving the expiry ten minutes earlier stands in for elapsed time. One Step then
		// refreshes the label from 29 to 19 minutes.
		row.expired = row.expired.Value.AddMinutes(-10);
		EngineLoop.Step();
		Assert.StartsWith("Needs your help!\nTime left: 19 min ", TestGame.Label("Item0/GiftBoard/Message"));
		TestGame.TapRow("Needs your help!");
		Assert.Contains("closed: stageOpen=False friendHelp=True friendHelpSuccess=False", TestGame.Output.ToString());
		// RemoteID 23 is the help request the game now holds in mFriendHelpGift to play.
		Assert.Equal(23, game.mFriendHelpGift.Data.RemoteID);
	}

	[Fact]
	public void AnExpiredStageHelpRequestIsDeletedWithTheTimeLimitNotice()
	{
		// Backdates the third request past FRIENDHELP_EXPIRED. Its row then shows the result text
		// and has no refuse button.
		GameMain game = OpenGiftBox(state => state["applies"][2]["RemoteTimeEpoch"] = DateTimeOffset.UtcNow.AddMinutes(-Constants.FRIENDHELP_EXPIRED - 1).ToUnixTimeSeconds());
		Assert.False(TestGame.Shows("Item0/GiftBoard/ButtonORefuse"));
		TestGame.TapRow(Localization.Get("FriendHelp_Result01_Desc"));
		Assert.Equal(Localization.Get("FriendHelp_TimeLimit_Desc"), TestGame.Label("FriendHelpExpired/Desc"));
		TestGame.Tap("FriendHelpExpired/ButtonOK");
		Assert.False(TestGame.ShowsRow(Localization.Get("FriendHelp_Result01_Desc")));
		Assert.False(game.mPlayer.Gifts.ContainsKey("R23"));
		Assert.Null(game.mFriendHelpGift);
	}

	[Fact]
	public void AStageHelpResultRecordsTheStageAsCleared()
	{
		OpenGiftBox(tab: "TabA");
		TestGame.TapRow("Your friend came to help!");
		Assert.Contains("closed: stageOpen=False friendHelp=False friendHelpSuccess=True", TestGame.Output.ToString());
		Player player = TestGame.Restart().mPlayer;
		PlayerClearData clear = Assert.Single(player.ClearData);
		// A single clear record for stage 12 of the first series, and ClearedStageNo also becomes
		// 12.
		Assert.Equal((Def.SERIES.SM_FIRST, 12, 12), (clear.Series, clear.StageNo, player.ClearedStageNo));
		Assert.False(player.Gifts.ContainsKey("R13"));
	}
}
