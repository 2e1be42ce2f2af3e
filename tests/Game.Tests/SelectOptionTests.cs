/*
 * Checks SelectOptionDialog. The four toggle buttons flip fields of game.mOptions and their own
 * sprites. Options are written to options.json under persistentDataPath only when something
 * changed and the dialog closes. Each close path reports its choice in the output. Sprite reads a
 * button's sprite name, and Saved checks only that the file exists.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectOptionTests
{
	/// <summary>
	/// Tap order matters: BGM is toggled before SE is turned off, and the single-sound assertion
	/// relies on that.
	/// </summary>
	static readonly string[] Toggles = { "ButtonBgm", "ButtonSe", "ButtonCombo", "ButtonNotification" };

	static string Sprite(string path)
	{
		return Scene.FindByPath(path).GetComponent<UISprite>().spriteName;
	}

	static bool Saved()
	{
		return File.Exists(Path.Combine(Application.persistentDataPath, "options.json"));
	}

	[Fact]
	public void EachToggleFlipsItsOptionAndArtAndSeOffIsSilent()
	{
		GameMain game = TestGame.Start();
		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		foreach (string button in Toggles)
		{
			TestGame.Tap(button);
		}
		Assert.Equal(new[] { "button_music_OFF", "button_sound_OFF", "button_combo_OFF", "button_notice_OFF" }, Toggles.Select(Sprite));
		Assert.False(game.mOptions.BGMEnable || game.mOptions.SEEnable || game.mOptions.ComboCutIn || game.mOptions.UseNotification);
		Scene.Command("back");
		// Only the BGM tap, made while SE was still on, is heard.
		Assert.Single(TestGame.Output.ToString().Split("PlaySe SE_POSITIVE").Skip(1));
		Assert.DoesNotContain("SE_NEGATIVE", TestGame.Output.ToString());
	}

	[Fact]
	public void AChangeIsSavedOnCloseAndKeptAfterRestartNothingElseIs()
	{
		TestGame.Start();
		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		Scene.Command("back");
		// Closing with no change writes no file.
		Assert.False(Saved());

		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		TestGame.Tap("ButtonCombo");
		// A toggle alone does not save. Closing through ButtonHelp writes the file.
		Assert.False(Saved());
		TestGame.Tap("ButtonHelp");
		Assert.True(Saved());

		// After the restart the saved combo setting is loaded, and BGM keeps its default ON.
		Assert.False(TestGame.Restart().mOptions.ComboCutIn);
		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		Assert.Equal("button_combo_OFF", Sprite("ButtonCombo"));
		Assert.Equal("button_music_ON", Sprite("ButtonBgm"));
	}

	[Theory]
	[InlineData("tap ButtonHelp", "HELP")]
	[InlineData("tap ButtonTerms", "EULA")]
	[InlineData("tap ButtonPrivacy", "PRIVACY")]
	[InlineData("tap CancelButton", "MAP")]
	[InlineData("back", "MAP")]
	public void ButtonsAndBackCloseAndReportTheirChoice(string command, string choice)
	{
		TestGame.Start();
		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		Scene.Command(command);
		Assert.Contains("closed: " + choice, TestGame.Output.ToString());
		Assert.False(TestGame.Shows("SelectOptionDialog"));
	}

	[Fact]
	public void PrivacyOptionsIsDisabledWithoutAnOptOutURL()
	{
		TestGame.Start();
		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		// The button is grey and does nothing while mOptOutURL is unset. Once the server has an
		// opt-out URL and the game restarts, tapping it closes the dialog with PRIVACY_OPTION.
		Assert.Equal(Color.gray, Scene.FindByPath("ButtonPrivacyOption").GetComponent<UISprite>().color);
		TestGame.Tap("ButtonPrivacyOption");
		Assert.True(TestGame.Shows("SelectOptionDialog"));
		Assert.DoesNotContain("closed", TestGame.Output.ToString());

		GameServer.State["gameProfile"]["mGDPRSetting"]["mOptOutURL"] = "https://example.com/optout";
		TestGame.Restart();
		TestGame.Open<SelectOptionDialog>("SelectOptionDialog");
		TestGame.Tap("ButtonPrivacyOption");
		Assert.Contains("closed: PRIVACY_OPTION", TestGame.Output.ToString());
	}
}
