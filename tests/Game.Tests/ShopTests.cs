/*
 * Exercises the store dialog end to end against the test game server. ShopTests checks which items
 * are shown, how the rows are laid out and the gem balance. It edits the served line-up through
 * LineUp and restarts so the store reads the changed rows. ShopCloseAndErrorTests sets a server
 * error or flag before the store opens, then checks which dialog appears and whether its buttons
 * close the store or retry.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Collects every ShopIcon_ button in the scene and parses the number after the nine-character
	/// prefix. The numbers are sorted so the shown set can be compared without depending on scene
	/// order.
	/// </summary>
	static int[] Icons()
	{
		return UnityEngine.Object.FindObjectsOfType<UIButton>().Select(b => b.gameObject.name)
			.Where(n => n.StartsWith("ShopIcon_")).Select(n => int.Parse(n.Substring(9))).OrderBy(i => i).ToArray();
	}

	/// <summary>
	/// Returns the live line-up array from the server state, so edits made through it take effect
	/// once the game is restarted.
	/// </summary>
	static JsonArray LineUp()
	{
		return GameServer.State["segmentProfile"]["ShopItemList"].AsArray();
	}

	[Fact]
	public void StoreOpensWithTheLineUpAndBalance()
	{
		TestGame.Start();
		TestGame.Open<ShopDialog>("ShopDialog");

		// 2: Display 0; 3: sold on the web; 4: out of its window; 5: at its limit.
		Assert.Equal(new[] { 0, 1, 6, 7, 8, 9, 10, 11, 12, 13 }, Icons());
		// Child 1 of each of the top row's first four cells holds its icon, so the row keeps the
		// line-up order 0, 1, 6, 7.
		Assert.Equal(new[] { "ShopIcon_0", "ShopIcon_1", "ShopIcon_6", "ShopIcon_7" },
			Enumerable.Range(0, 4).Select(i => Scene.FindByPath("ListRootTop/SMVerticalList/Contents/Item" + i).transform.GetChild(1).gameObject.name));
		Assert.Equal("store_set_name", Scene.FindByPath("ShopIcon_6/SaleNameIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<UISsSprite>().Count(s => s.IsPlaying));
		Assert.Equal("50", TestGame.Label("GemWindow/GemCount"));
	}

	[Theory]
	[InlineData(11, 55)]
	[InlineData(12, 0)]
	public void ShortLastRowIsShiftedRight(int visible, float x)
	{
		TestGame.Start();
		// First throws if no row has the requested ShopItemID, so a missing item fails the test at
		// once.
		JsonNode Row(int id) => LineUp().First(r => (int)r["ShopItemID"] == id);
		Row(5)["ShopCount"] = 0;
		// Setting row 5's ShopCount to zero raises the visible count from 10 to 11. Also closing
		// row 4's window by making its end time equal its start raises it to 12.
		if (visible == 12)
		{
			// DeepClone is needed because a JsonNode can have only one parent, and assigning the
			// StartTime node itself would throw.
			Row(4)["EndTime"] = Row(4)["StartTime"].DeepClone();
		}
		TestGame.Restart();
		TestGame.Open<ShopDialog>("ShopDialog");
		Assert.Equal(x, Scene.FindByPath("Instruction/down").transform.localPosition.x);
	}
}

public class ShopCloseAndErrorTests
{
	/// <summary>
	/// Runs the setup between start and opening, so errors or flags set there apply to the store's
	/// own requests.
	/// </summary>
	static ShopDialog OpenAfterStart(System.Action setUp)
	{
		TestGame.Start();
		setUp();
		return TestGame.Open<ShopDialog>("ShopDialog");
	}

	[Fact]
	public void CloseButtonAndBackKeySaveAndCloseOnlyFromMain()
	{
		TestGame.Start();
		// The dialog is attached directly to a new object under the camera, so the test holds the
		// instance and can read its state.
		ShopDialog shop = Util.CreateGameObject("ShopDialog", GameObject.Find("Camera")).AddComponent<ShopDialog>();
		bool closed = false;
		shop.SetClosedCallback(() => closed = true);
		EngineLoop.Run(0.3f);
		// A back press made 0.3 seconds after creation doesn't close the store, which has reached
		// MAIN by the end of the next run.
		EngineLoop.PressBack();
		EngineLoop.Run(0.5f);
		Assert.False(closed);
		Assert.Equal(ShopDialog.STATE.MAIN, shop.StateStatus);

		// The back command given in MAIN closes the store and writes player.json to the persistent
		// data path.
		Scene.Command("back");
		Assert.True(closed);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "player.json")));

		TestGame.Open<ShopDialog>("ShopDialog");
		TestGame.Tap("ShopDialog/CancelButton");
		Assert.Contains("closed", TestGame.Output.ToString());
		Assert.False(TestGame.Shows("ShopDialog"));
	}

	[Fact]
	public void EmptyLineUpOrNoUserShowsUnavailableAndOkCloses()
	{
		// The start hook empties the served line-up, so the store shows the unavailable text
		// instead of items.
		TestGame.Start(s => s["segmentProfile"]["ShopItemList"].AsArray().Clear());
		TestGame.Open<ShopDialog>("ShopDialog");
		Assert.Equal(Localization.Get("Store_Desc_Error00"), TestGame.Label("StoreError/Desc"));
		TestGame.Tap("StoreError/ButtonOK");
		Assert.False(TestGame.Shows("ShopDialog"));

		TestGame.Restart();
		// With the user ID set to zero, the store opened through Scene.Open also falls to the
		// error panel.
		SingletonMonoBehaviour<Network>.Instance.UUID = 0;
		Scene.Open("ShopDialog", null);
		Assert.True(TestGame.Shows("StoreError"));
	}

	[Fact]
	public void MaintenanceAtSignInOffersRetryAndAbandon()
	{
		// Retrying while maintenance persists keeps the error dialog open. Clearing the error and
		// retrying loads the icons, and choosing No on a fresh attempt closes the store.
		OpenAfterStart(() => GameServer.SetError("UserAuth", (int)Server.ErrorCode.MAINTENANCE_MODE));
		Assert.Equal(Localization.Get("Network_Maintenance_Desc"), TestGame.Label("ConnectErrorDialog/Desc"));
		TestGame.Tap("ButtonYes");
		EngineLoop.Run(0.5f);
		Assert.True(TestGame.Shows("ConnectErrorDialog"));

		GameServer.SetError("UserAuth", GameServer.OK);
		TestGame.Tap("ButtonYes");
		EngineLoop.Run(0.5f);
		Assert.True(TestGame.Shows("ShopIcon_0"));

		OpenAfterStart(() => GameServer.SetError("UserAuth", (int)Server.ErrorCode.MAINTENANCE_MODE));
		TestGame.Tap("ButtonNo");
		EngineLoop.Run(0.5f);
		Assert.False(TestGame.Shows("ShopDialog"));
	}

	[Fact]
	public void OtherSignInErrorsOfferRetryOnly()
	{
		OpenAfterStart(() => GameServer.SetError("UserAuth", 500));
		Assert.True(TestGame.Shows("ConnectErrorDialog/ButtonOK"));
		Assert.False(TestGame.Shows("ConnectErrorDialog/ButtonNo"));
	}

	[Fact]
	public void TransferredAccountClosesThroughTheAuthErrorCallback()
	{
		OpenAfterStart(() => GameServer.SetTransferred(true));
		EngineLoop.Run(0.5f);
		Assert.Contains("closed: auth error", TestGame.Output.ToString());
		// Carriage returns are removed so that the check for a plain close line holds under either
		// line ending.
		Assert.DoesNotContain("closed\n", TestGame.Output.ToString().Replace("\r", ""));
		Assert.False(TestGame.Shows("ShopDialog"));
	}

	[Fact]
	public void SignInThatFailedWithNoNewRequestClosesAfterTheError()
	{
		GameMain game = TestGame.Start();
		GameServer.SetError("UserAuth", 500);
		game.Network_UserAuth();
		EngineLoop.Run(0.1f);
		ShopDialog shop = Util.CreateGameObject("ShopDialog", GameObject.Find("Camera")).AddComponent<ShopDialog>();
		// Steps one frame at a time until the store is no longer busy; the body always runs at
		// least once.
		do
		{
			EngineLoop.Step();
		} while (shop.GetBusy());
		// A sign-in is still on its way when the store asks for one, so the store starts none.
		game.Network_UserAuth();
		EngineLoop.Run(0.5f);
		TestGame.Tap("StoreError/ButtonOK");
		Assert.False(TestGame.Shows("ShopDialog"));
	}

	[Fact]
	public void FailedBalanceReadShowsTheNetworkError()
	{
		// Unlike the line-up errors below, OK on a failed balance read leaves the store open.
		OpenAfterStart(() => GameServer.SetError("GetGemCount", 500));
		Assert.Equal(Localization.Get("Network_Error_Title"), TestGame.Label("StoreError/Title"));
		TestGame.Tap("StoreError/ButtonOK");
		Assert.True(TestGame.Shows("ShopDialog"));
	}

	[Theory]
	[InlineData(Server.ErrorCode.MAINTENANCE_MODE, "Network_Maintenance_Desc")]
	[InlineData((Server.ErrorCode)500, "Network_Title_Desc")]
	public void LineUpErrorsShowMaintenanceOrConnectDialog(Server.ErrorCode code, string desc)
	{
		// The line-up is fetched again once GET_GAME_INFO_FREQ minutes have passed: here at once.
		OpenAfterStart(() => { GameServer.SetError("GetSegmentProfile", (int)code); GameMain.GET_GAME_INFO_FREQ = 0; });
		// The interval is static, so it is restored right after opening to keep the zero from
		// reaching other tests.
		GameMain.GET_GAME_INFO_FREQ = Constants.GET_GAME_INFO_FREQ;
		Assert.Equal(Localization.Get(desc), TestGame.Label("ConnectErrorDialog/Desc"));
		TestGame.Tap("ButtonNo");
		EngineLoop.Run(0.5f);
		Assert.False(TestGame.Shows("ShopDialog"));
	}

	[Fact]
	public void InitWithABoosterCentresItsItem()
	{
		TestGame.Start();
		TestGame.Open<ShopDialog>("ShopDialog", "4");
		// Booster 4's visible item (9) is the second cell of the middle row.
		Assert.Equal(52.5f, Scene.FindByPath("ListRootMid/SMVerticalList/Contents").transform.localPosition.x);
		// Only the middle row's contents are scrolled to bring the booster's item forward; the top
		// row stays at its start.
		Assert.Equal(0.0f, Scene.FindByPath("ListRootTop/SMVerticalList/Contents").transform.localPosition.x);
	}
}
