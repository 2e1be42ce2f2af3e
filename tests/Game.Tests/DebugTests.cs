/*
 * Walks the debug menu's cheat, tuning, puzzle, partner and story pages through TestGame taps,
 * checking the player data, Def tunables and flags that each row sets. Page buttons switch pages
 * and tint the active one gray. DebugDialogParam rows are also tested alone for their step, range
 * and changed state. Tests that change static tunables put them back, so later tests start from
 * the defaults.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
	static Color Tint(string path)
	{
		// The active page button is tinted gray and the others black.
		return Scene.FindByPath(path).GetComponent<UISprite>().color;
	}

	[Fact]
	public void OpensOnTheCheatPageAndEachButtonSwitchesPages()
	{
		TestGame.OpenMenu();
		Assert.True(TestGame.Shows("Page0/ClearLevel"));
		Assert.Equal(Color.gray, Tint("PageButton_0"));
		TestGame.Tap("PageButton_12");
		Assert.False(TestGame.Shows("Page0"));
		Assert.True(TestGame.Shows("Page12/ShopAdd_ItemNumber"));
		Assert.Equal((Color.gray, Color.black), (Tint("PageButton_12"), Tint("PageButton_0")));
		// The back command closes the menu as a cancel, which is logged as "closed: CANCEL".
		Scene.Command("back");
		Assert.Contains("closed: CANCEL", TestGame.Output.ToString());
		Assert.False(TestGame.Shows("DebugDialog"));
	}

	[Fact]
	public void ClearLevelClearsUpToTheLevelWithOrWithoutSubLevels()
	{
		GameMain game = TestGame.OpenMenu();
		// Three Plus taps clear stages 1 to 3 and their sub-levels 10001 to 10003, and stage 4
		// becomes the playable max.
		for (int i = 0; i < 3; i++)
		{
			TestGame.Tap("ClearLevel/Plus");
		}
		TestGame.Tap("DebugDialog/CancelButton");
		game.mPlayer.Data.GetMapData(Def.SERIES.SM_FIRST, out PlayerMapData map);
		Assert.Equal(new[] { 1, 2, 3, 10001, 10002, 10003 }, map.StageStatus.Keys.OrderBy(k => k));
		Assert.Equal(Def.GetStageNo(4, 0), game.mPlayer.PlayableMaxLevel);

		TestGame.Open<DebugDialog>("DebugDialog");
		Assert.Equal("3", TestGame.Label("ClearLevel/Value"));
		// With ClearSub toggled, FastPlus moves the level from 3 to 13 and clears main stages
		// only, so stage 4's sub-level stays uncleared.
		TestGame.Tap("ClearSub/Toggle");
		TestGame.Tap("ClearLevel/FastPlus");
		TestGame.Tap("DebugDialog/CancelButton");
		game.mPlayer.Data.GetMapData(Def.SERIES.SM_FIRST, out map);
		Assert.Equal(13, map.StageStatus.Count(k => k.Key < 10000));
		Assert.False(map.StageStatus.ContainsKey(Def.GetStageNo(4, 1)));
	}

	[Fact]
	public void LivesSliderAndTheResetsAndStateSwitches()
	{
		GameMain game = TestGame.OpenMenu();
		// Two Minus steps leave three lives.
		TestGame.Tap("DebugLife/Minus");
		TestGame.Tap("DebugLife/Minus");
		Assert.Equal(3, game.mPlayer.LifeCount);

		TestGame.Tap("MoveToTitle/Button");
		TestGame.Tap("ButtonYes");
		Assert.Equal(GameStateManager.GAME_STATE.TITLE, Object.FindObjectOfType<GameStateManager>().CurrentState);

		// GrowUp is set to 7 so the wipe can be seen; a full clear needs Yes, zeroes GrowUp, keeps
		// the UUID, empties the server friend list and asks the app to quit.
		game.mPlayer.GrowUp = 7;
		int uuid = game.mPlayer.UUID;
		TestGame.Tap("ClearCompleteData/Button");
		Assert.False(Application.QuitRequested);
		TestGame.Tap("ButtonYes");
		Assert.True(Application.QuitRequested);
		Assert.Equal((0, uuid), (game.mPlayer.GrowUp, game.mPlayer.UUID));
		Assert.Empty(GameServer.State["friends"].AsArray());

		game = TestGame.OpenMenu();
		game.mPlayer.GrowUp = 7;
		// ClearData does nothing on No; after Yes the zero shows once the game restarts.
		TestGame.Tap("ClearData/Button");
		TestGame.Tap("ButtonNo");
		Assert.Equal(7, game.mPlayer.GrowUp);
		TestGame.Tap("ClearData/Button");
		TestGame.Tap("ButtonYes");
		Assert.Equal(0, TestGame.Restart().mPlayer.GrowUp);
	}

	[Fact]
	public void TunablesFlagsAndTimeScaleAreSetAtOnce()
	{
		GameMain game = TestGame.OpenMenu("PageButton_1");
		// Def values are static, so each one is put back after its tap.
		float gravity = Def.GRAVITY;
		TestGame.Tap("Gravity/Plus");
		Assert.Equal(gravity + 1, Def.GRAVITY);
		Def.GRAVITY = gravity;

		TestGame.Tap("PageButton_5");
		TestGame.Tap("Puzzle_00/Minus");
		Assert.Equal(99, Def.TILE_GENERATE_RATIO[0]);
		Def.TILE_GENERATE_RATIO[0] = 100;
		TestGame.Tap("Puzzle_ColorModify/Toggle");
		Assert.True(game.mDebugColorModifyMode);
		TestGame.Tap("Puzzle_TimeScale/Plus");
		// A time-scale step to 1.5 makes each frame's deltaTime 1.5 frames long.
		Assert.Equal(EngineLoop.FRAME * 1.5f, Time.deltaTime, 4);
	}

	[Fact]
	public void PuzzlePageShowsTheStageAndForcesForOneFrame()
	{
		GameMain game = TestGame.OpenMenu("PageButton_6");
		// With no stage or puzzle loaded, the page shows a gold score of 0 and hides the moves and
		// score controls.
		Assert.Equal("0", TestGame.Label("GoldScore/Value"));
		Assert.False(TestGame.Shows("DebugForceMoves"));
		Assert.False(TestGame.Shows("GoldScore/Plus"));

		game.mCurrentStage = SMStageData.Load(1);
		PuzzleManager puzzle = new GameObject("PuzzleManager").AddComponent<PuzzleManager>();
		puzzle.mMoves = 20;
		TestGame.Tap("PageButton_0");
		TestGame.Tap("PageButton_6");
		Assert.Equal("6000", TestGame.Label("GoldScore/Value"));
		// Clicks through UICamera take effect on the next Step; Star2 forces a score of 3000, and
		// both forces are cleared one frame after ForceWin.
		UICamera.Click(Scene.FindByPath("DebugStar2/Button"));
		EngineLoop.Step();
		Assert.Equal(3000, game.mDebugForceScore);
		UICamera.Click(Scene.FindByPath("DebugForceWin/Button"));
		EngineLoop.Step();
		Assert.True(game.mDebugForceWin);
		EngineLoop.Step();
		Assert.Equal((-1, false), (game.mDebugForceScore, game.mDebugForceWin));
		// Minus on the forced-moves row lowers the live puzzle's moves from 20 to 19.
		TestGame.Tap("DebugForceMoves/Minus");
		Assert.Equal(19, puzzle.mMoves);
	}

	[Fact]
	public void PartnerPageUnlocksLevelsAndSpawnsTheEffects()
	{
		GameMain game = TestGame.OpenMenu("PageButton_7");
		// Partner 1 is selected, unlocked and raised to level 2; the reset clears its XP but keeps
		// the level.
		TestGame.Tap("SelectPartner/Plus");
		TestGame.Tap("SelectPartnerUnlock/Toggle");
		TestGame.Tap("SelectPartnerLvl/Plus");
		Assert.True(game.mPlayer.IsCompanionUnlock(1));
		Assert.Equal(2, game.mPlayer.GetCompanionLevel(1));
		game.mPlayer.CompanionXP[1] = 50;
		TestGame.Tap("SelectPartnerReset/Toggle");
		Assert.Equal((0, 2), (game.mPlayer.CompanionXP[1], game.mPlayer.GetCompanionLevel(1)));
		Assert.Equal(("2", "OFF"), (TestGame.Label("SelectPartnerLvl/Value"), TestGame.Label("AllPartnerUnlock2/Value")));
		// The unlock label follows the selected partner: partner 2 shows OFF and partner 1 shows
		// ON again.
		TestGame.Tap("SelectPartner/Plus");
		Assert.Equal("OFF", TestGame.Label("SelectPartnerUnlock/Value"));
		TestGame.Tap("SelectPartner/Minus");
		Assert.Equal("ON", TestGame.Label("SelectPartnerUnlock/Value"));

		TestGame.Tap("AllPartnerUnlock2/Toggle");
		Assert.All(game.mCompanionData, c => Assert.Equal(Constants.MAX_CHARA_LEVEL, game.mPlayer.GetCompanionLevel(c.index)));
		TestGame.Tap("AllWallpaperUnlock/Toggle");
		Assert.Subset(game.mPlayer.Data.Accessories.ToHashSet(), new[] { 19, 20, 21 }.ToHashSet());

		// One MakeCount step gives two effects, both playing half a second later.
		TestGame.Tap("MakeCount/Plus");
		TestGame.Tap("EffectPlay/Toggle");
		EngineLoop.Run(0.5f);
		Assert.Equal(2, Object.FindObjectsOfType<UISsSprite>().Count(e => e.name.StartsWith("DebugEffect") && e.IsPlaying));
	}

	[Fact]
	public void StoriesAreCompletedAndLockedAndStaySoAfterARestart()
	{
		GameMain game = TestGame.OpenMenu("PageButton_13");
		TestGame.Tap("StoryDemoID/Plus");
		TestGame.Tap("StoryDemoUnlock/Toggle");
		Assert.Equal(new[] { 1 }, game.mPlayer.CompletedStories);
		Assert.Equal("Unlocked", Object.FindObjectsOfType<UILabel>().Last(l => l.name == "DemoName").text);
		// Unlocking all gives three completed stories, and they remain after a restart.
		TestGame.Tap("StoryDemoAllUnlock/Toggle");
		Assert.Equal(3, TestGame.Restart().mPlayer.CompletedStories.Count);

		game = TestGame.Restart();
		TestGame.Open<DebugDialog>("DebugDialog");
		TestGame.Tap("PageButton_13");
		TestGame.Tap("StoryDemoAllLock/Toggle");
		Assert.Empty(game.mPlayer.CompletedStories);
	}

	[Fact]
	public void RowsMoveByTheirStepWithinTheirRangeAndStayChangedUntilProcessed()
	{
		TestGame.Start();
		DebugDialogParam row = new GameObject("Row").AddComponent<DebugDialogParam>();
		// Starting at 2 with step 1, two Plus taps stop at 3, the upper bound; after DoProcess a
		// Plus at the bound changes nothing, and FastMinus by 10 clamps to 0.
		row.Init("Row", 2, 1, 0, 3, 10);
		row.OnPlusPushed(null);
		row.OnPlusPushed(null);
		Assert.Equal(3, row.mParamValue);
		Assert.True(row.IsChanged);
		row.DoProcess();
		row.OnPlusPushed(null);
		Assert.False(row.IsChanged);
		row.OnFastMinusPushed(null);
		Assert.Equal(0, row.mParamValue);
		// After SetRange, Minus leaves the value at 5.
		row.SetRange(5, 0.5f, 5, 6);
		row.OnMinusPushed(null);
		Assert.Equal(5, row.mParamValue);

		DebugDialogParam button = new GameObject("Button").AddComponent<DebugDialogParam>();
		// A button row reports its push only once: CheckPushed is true the first time and false
		// after that, while IsChanged stays true.
		button.Init("Button", 0f);
		button.OnButtonPushed(null);
		Assert.True(button.CheckPushed());
		Assert.False(button.CheckPushed());
		Assert.True(button.IsChanged);
	}
}
