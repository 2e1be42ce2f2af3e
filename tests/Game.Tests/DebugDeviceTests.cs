/*
 * Drives the debug menu's event, map, device and diagnostic pages through the TestGame helpers:
 * each test taps named rows, then checks the game's profiles, player data, labels and dialogs.
 * Season events are picked from a list and their end times are set in minutes from now.
 * Maintenance mode, achievements, SNS tools and diagnostics are checked the same way, and the
 * crash button runs in a child process. Tests that change static settings such as
 * GET_GAME_INFO_FREQ set them back before they end, so later tests see the defaults.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugDeviceTests
{
	static long Now(double minutes = 0)
	{
		// Unix seconds for the local clock shifted by the given minutes, cut to whole seconds;
		// ranges like Now(20) - 2 to Now(20) allow for time passing between the tap and this call.
		return (long)DateTimeUtil.DateTimeToUnixTimeStamp(DateTime.Now.AddMinutes(minutes));
	}

	[Fact]
	public void SeasonEventIsPickedFromTheEventListAndClearedWithItsEndTime()
	{
		GameMain game = TestGame.OpenMenu("PageButton_8");
		TestGame.Tap("SeasonEvent/Plus");
		SeasonEventSettings ev = game.mEventProfile.SeasonEventList[0];
		Assert.Equal((1, 3), (ev.EventID, game.mEventProfile.SeasonEventList.Count));
		Assert.Equal("https://promo.example/howto/puzzle/event01/event01.html", ev.HelpURL);
		TestGame.Tap("SeasonEventTime/Plus");
		Assert.Contains("=\n", TestGame.Label("SeasonEventTime/Desc"));

		// Two Minus taps step back to no event, which empties the list and puts GET_GAME_INFO_FREQ
		// back to its constant.
		TestGame.Tap("SeasonEvent/Minus");
		TestGame.Tap("SeasonEvent/Minus");
		Assert.Empty(game.mEventProfile.SeasonEventList);
		Assert.Equal(Constants.GET_GAME_INFO_FREQ, GameMain.GET_GAME_INFO_FREQ);
		Assert.Equal("Event Ends In (min)", TestGame.Label("SeasonEventTime/Desc"));

		// With the minutes back at zero, Plus adds event 0 with help 0 and a default span of one
		// day, 86400 s give or take a second.
		TestGame.Tap("SeasonEventTime/Minus");
		TestGame.Tap("SeasonEvent/Plus");
		ev = Assert.Single(game.mEventProfile.SeasonEventList);
		Assert.Equal((0, 1), (ev.EventID, ev.HelpID));
		Assert.InRange(ev.EndTime - ev.StartTime, 86399, 86401);
	}

	[Fact]
	public void EndTimeFollowsTheMinutesAndPullsAFutureStartToNow()
	{
		GameMain game = TestGame.OpenMenu("PageButton_8");
		SeasonEventSettings ev = game.mEventProfile.SeasonEventList[0];
		// The start is set an hour ahead; two Plus taps set the end 20 minutes from now (10
		// minutes a step), pull the start back to now and set the refresh interval to the same 20.
		ev.StartTime = Now(60);
		TestGame.Tap("SeasonEventTime/Plus");
		TestGame.Tap("SeasonEventTime/Plus");
		Assert.InRange(ev.EndTime, Now(20) - 2, Now(20));
		Assert.InRange(ev.StartTime, Now() - 2, Now());
		Assert.Equal(20, GameMain.GET_GAME_INFO_FREQ);
		// The interval is static and outlives this test, so it is restored here.
		GameMain.GET_GAME_INFO_FREQ = Constants.GET_GAME_INFO_FREQ;
	}

	[Fact]
	public void EventResetRemovesTheEventsDataAndAccessories()
	{
		GameMain game = TestGame.OpenMenu("PageButton_8");
		game.mPlayer.Data.SetMapData(1, new PlayerEventData());
		game.mAccessoryData[11].EventID = 1;
		game.mPlayer.UnlockAccessory(11);
		game.mDebugForceStarNum = 7;
		// With no event selected the reset leaves event 1's data alone; it only acts once Plus has
		// selected event 1.
		TestGame.Tap("SeasonEventReset/Toggle");
		Assert.True(game.mPlayer.Data.EventData.ContainsKey(1));
		TestGame.Tap("SeasonEvent/Plus");
		TestGame.Tap("SeasonEventReset/Toggle");
		// The reset drops event 1's map data, locks accessory 11 again because its EventID is 1,
		// and zeroes the forced star count.
		Assert.Equal((false, false, 0), (game.mPlayer.Data.EventData.ContainsKey(1), game.mPlayer.IsAccessoryUnlock(11), game.mDebugForceStarNum));
		Assert.Equal("EventID=1\nData Reset!!", TestGame.Label("ConfirmDialog/Desc"));
		TestGame.Tap("ButtonOK");
		Assert.False(TestGame.Shows("ConfirmDialog"));
	}

	[Fact]
	public void MapPageShowsMaxLevelCollectsKeysAndSetsItsFlags()
	{
		GameMain game = TestGame.Start();
		// Clearing up to stage 3 of the first map makes 3 the local max level that the page shows.
		GameMain.DebugCheatStageClear(0, Def.GetStageNo(3, 0), false);
		TestGame.Open<DebugDialog>("DebugDialog");
		TestGame.Tap("PageButton_8");
		Assert.Equal(("Max Level first", "3"), (TestGame.Label("LocalMaxLevel/Desc"), TestGame.Label("LocalMaxLevel/Value")));
		TestGame.Tap("CollectKeys/Toggle");
		Assert.True(game.mPlayer.IsAccessoryUnlock(22));
		Assert.Equal("AccessoryID=\nBOOSTER:22\n", TestGame.Label("ConfirmDialog/Desc"));
		TestGame.Tap("ButtonOK");
		TestGame.Tap("AllStray/Toggle");
		Assert.True(game.AllStray);

		int code = -1;
		// Maintenance mode makes any Post answer with the MAINTENANCE_MODE code; the second tap
		// turns it off and the same call returns 0. EngineLoop.Run gives the reply time to arrive.
		TestGame.Tap("MaintenanceMode/Toggle");
		Network.Post("GetGemCount", null, (c, a) => code = c);
		EngineLoop.Run(0.1f);
		Assert.Equal((1, (int)Server.ErrorCode.MAINTENANCE_MODE), (game.mGameProfile.MaintenanceMode, code));
		TestGame.Tap("MaintenanceMode/Toggle");
		Network.Post("GetGemCount", null, (c, a) => code = c);
		EngineLoop.Run(0.1f);
		Assert.Equal((0, 0), (game.mGameProfile.MaintenanceMode, code));

		// NextNotice and SelectSeries each close the dialog after setting their flag, so the menu
		// is opened again between them.
		TestGame.Tap("NextNotice/Toggle");
		Assert.False(TestGame.Shows("DebugDialog"));
		TestGame.Open<DebugDialog>("DebugDialog");
		TestGame.Tap("PageButton_8");
		TestGame.Tap("SelectSeries/Toggle");
		Assert.False(TestGame.Shows("DebugDialog"));
		Assert.Equal((true, true), (game.mNextSeasonNotice, game.mSelectSeries));
	}

	[Fact]
	public void OnAnEventStarMapTheStarsAreForcedUpToTheNextRoadBlock()
	{
		GameMain game = TestGame.Start();
		game.mPlayer.Data.CurrentSeries = Def.SERIES.SM_EV;
		// The menu is built by hand so that SetGameState can give it an event star map before it
		// starts.
		DebugDialog menu = Util.CreateGameObject("DebugDialog", GameObject.Find("Camera")).AddComponent<DebugDialog>();
		menu.SetGameState(new GameStateEventStar(30, 5, new[] { 10, 20 }));
		EngineLoop.Run(1);
		TestGame.Tap("PageButton_8");
		Assert.False(TestGame.Shows("SeasonEvent"));
		// Plus raises the forced stars from 5 to 6, and NextStarNum jumps to 10, the first road
		// block above 6.
		TestGame.Tap("StarNum/Plus");
		Assert.Equal(6, game.mDebugForceStarNum);
		TestGame.Tap("NextStarNum/Toggle");
		Assert.Equal((10, "10"), (game.mDebugForceStarNum, TestGame.Label("StarNum/Value")));
	}

	[Fact]
	public void AchievementsAreClearedTheDebugButtonHidesAndShowsAndTheTerminalReports()
	{
		GameMain game = TestGame.OpenMenu("PageButton_4");
		game.AchievementPartnerUnlock();
		Assert.True(SocialManager.Instance[SNS.GooglePlayGameServices].Achievements.ContainsKey("PartnerUnlock"));
		TestGame.Tap("ClearAchievements/Button");
		Assert.Contains("Achivements All Reset : result=0", TestGame.Output.ToString());
		Assert.Empty(SocialManager.Instance[SNS.GooglePlayGameServices].Achievements);
		// CheatTempOFF toggles the debug button: the first tap hides it and the second shows it
		// again.
		TestGame.Tap("CheatTempOFF/Button");
		Assert.False(TestGame.Shows("DebugButton"));
		TestGame.Tap("CheatTempOFF/Button");
		Assert.True(TestGame.Shows("DebugButton"));

		// DEBUG_TERMINAL picks the terminal's outcome: unset means success, "fail" means failure,
		// and "offline" shows no dialog. The variable is process-wide, so it is cleared afterward.
		foreach (string setting in new[] { null, "fail" })
		{
			Environment.SetEnvironmentVariable("DEBUG_TERMINAL", setting);
			TestGame.Tap("DebugTerminal/Button");
			EngineLoop.Run(0.5f);
			Assert.Equal(setting == null ? "The terminal finished successfully." : "The terminal failed.", TestGame.Label("ConfirmDialog/Desc"));
			TestGame.Tap("ButtonOK");
		}
		Environment.SetEnvironmentVariable("DEBUG_TERMINAL", "offline");
		TestGame.Tap("DebugTerminal/Button");
		Environment.SetEnvironmentVariable("DEBUG_TERMINAL", null);
		Assert.False(TestGame.Shows("ConfirmDialog"));
	}

	[Fact]
	public void SnsPageOpensPostAndInviteTakesScreenshotsAndReadsTheDevice()
	{
		TestGame.OpenMenu("PageButton_10");
		foreach (string dialog in new[] { "Post", "Invite" })
		{
			TestGame.Tap(dialog.ToUpper() + "/Button");
			TestGame.Tap(dialog + "Dialog/CancelButton");
			Assert.False(TestGame.Shows(dialog + "Dialog"));
		}
		TestGame.Tap("SCREEN_SHOT/Button");
		string shot = UnityEngine.Object.FindObjectOfType<ScreenShotDialog>().Path;
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
		// The screenshot preview texture is as wide as the screen.
		Assert.Equal(Screen.width, Scene.FindByPath("ScreenShotDialog/ScreenShot").GetComponent<UITexture>().mainTexture.width);
		TestGame.Tap("ScreenShotDialog/CancelButton");

		string album = Path.Combine(Application.persistentDataPath, "album");
		TestGame.Tap("SCREEN_SHOT_TO_ALBUM/Button");
		Assert.Single(Directory.GetFiles(album));
		TestGame.Tap("PageButton_11");
		TestGame.Tap("PageButton_10");
		// With PHOTO_ALBUM pointing at the saved file, the second save shows an
		// OnWriteToPhotoAlbum message; the variable is cleared at once.
		Environment.SetEnvironmentVariable("PHOTO_ALBUM", Directory.GetFiles(album)[0]);
		TestGame.Tap("SCREEN_SHOT_TO_ALBUM/Button");
		Environment.SetEnvironmentVariable("PHOTO_ALBUM", null);
		Assert.Contains("OnWriteToPhotoAlbum: ", TestGame.Label("ConfirmDialog/Desc"));
		TestGame.Tap("ButtonOK");

		TestGame.Tap("SET_CLIPBOARD/Button");
		Assert.StartsWith("copy_to_clipboard_#", JALTAROUnity.getClipboardText());
		TestGame.Tap("GET_CLIPBOARD/Button");
		Assert.Equal(JALTAROUnity.getClipboardText(), TestGame.Label("ConfirmDialog/Desc"));
		TestGame.Tap("ButtonClose");
		TestGame.Tap("MACADDRESS/Button");
		Assert.Equal("MAC ADDRESS:\n" + JALTAROUnity.getMacAddress(), TestGame.Label("ConfirmDialog/Desc"));
		Assert.Equal("1", TestGame.Label("ROTATION/Value"));
	}

	[Fact]
	public void DiagnosticPageShowsTheMachineAndTogglesTheMonitor()
	{
		TestGame.OpenMenu("PageButton_11");
		Assert.Equal(Environment.Is64BitProcess ? "64" : "32", TestGame.Label("Diagnostic_BitMode/Value"));
		TestGame.Tap("Diagnostic_FreeDiskSize/Button");
		Assert.Matches(@"^\d+\.\d{3}MB$", TestGame.Label("Diagnostic_FreeDiskSize/Desc"));
		TestGame.Tap("Diagnostic_DebugONOFF/Button");
		TestGame.Tap("Diagnostic_UsedMemory/Button");
		TestGame.Tap("Diagnostic_BatteryPower/Button");
		Assert.Equal(("1", "1"), (TestGame.Label("Diagnostic_DebugONOFF/Value"), TestGame.Label("Diagnostic_BatteryPower/Value")));
		// With the monitor on, exactly one overlay text is drawn, holding memory use and a battery
		// level of 100%; turning it off blanks both labels and stops drawing.
		Assert.Matches(@"^DebugMonitor\nMemory: [\d.]+MB\nBattery: 100%$", GUI.Drawn.Single());
		TestGame.Tap("Diagnostic_DebugONOFF/Button");
		Assert.Equal(("", ""), (TestGame.Label("Diagnostic_DebugONOFF/Value"), TestGame.Label("Diagnostic_UsedMemory/Value")));
		Assert.Empty(GUI.Drawn);
	}

	[Fact]
	public void CrashButtonEndsTheProgramWithAnErrorAfterTheReportInfo()
	{
		// The example runs in its own process so the crash ends that process and not the test
		// host; a fresh save folder keeps it apart from other runs.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll DebugDialog") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.Environment["GAME_SAVE_DIR"] = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
		using Process example = Process.Start(start);
		// Commands go in on standard input, one per line; closing the stream tells the child that
		// no more commands follow.
		example.StandardInput.Write("tap PageButton_11\ntap Diagnostic_Crash/Button\n");
		example.StandardInput.Close();
		// Standard output is drained in the background so the child cannot block on a full pipe
		// while standard error is read to the end.
		example.StandardOutput.ReadToEndAsync();
		string error = example.StandardError.ReadToEnd();
		example.WaitForExit();
		Assert.Equal(134, example.ExitCode);
		// Standard error must hold exactly the report line followed by the native crash line.
		Assert.Equal("crash report info: At Exiting\nnative crash (mode 0)\n", error);
	}
}
