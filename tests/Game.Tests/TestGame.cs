using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game as the example does, with a fresh save folder and server, and keeps what it prints.
/// </summary>
public static class TestGame
{
	public static StringWriter Output;

	/// <param name="seed">changes the server's state before the game signs in</param>
	public static GameMain Start(Action<System.Text.Json.Nodes.JsonObject> seed = null)
	{
		// The running game quits (and saves) into its own folder before the new one is set.
		UnityEngine.EngineLoop.Reset();
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
		GameServer.Reset();
		AppStore.AnswerPaid = false;
		if (seed != null)
		{
			seed(GameServer.State);
		}
		return Restart();
	}

	/// <summary>A new scene on the same save folder and server.</summary>
	public static GameMain Restart()
	{
		Output = new StringWriter();
		Console.SetOut(Output);
		return Scene.Start();
	}

	public static T Open<T>(string target, string arg = null) where T : Component
	{
		return (T)Scene.Open(target, arg);
	}

	/// <summary>The debug menu of a new game, on that page when one is named.</summary>
	public static GameMain OpenMenu(string page = null)
	{
		GameMain game = Start();
		Open<DebugDialog>("DebugDialog");
		if (page != null)
		{
			Tap(page);
		}
		return game;
	}

	/// <summary>The newest active label whose first line is this text, or null.</summary>
	static UILabel RowLabel(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel>().LastOrDefault(l => l.text.Split('\n')[0] == text && l.gameObject.activeInHierarchy);
	}

	/// <summary>Taps the button of the list row whose label shows this text.</summary>
	public static void TapRow(string text, string button = "ButtonOK")
	{
		UICamera.Click(RowLabel(text).transform.parent.Find(button).gameObject);
		EngineLoop.Run(0.5f);
	}

	public static bool ShowsRow(string text)
	{
		return RowLabel(text) != null;
	}

	public static void Tap(string path)
	{
		GameObject go = Scene.FindByPath(path);
		if (go == null)
		{
			throw new InvalidOperationException("nothing to tap: " + path + "\n" + Scene.Print());
		}
		Scene.Command("tap " + path);
	}

	public static bool Shows(string path)
	{
		return Scene.FindByPath(path) != null;
	}

	public static string Label(string path)
	{
		return Scene.FindByPath(path).GetComponent<UILabel>().text;
	}
}
