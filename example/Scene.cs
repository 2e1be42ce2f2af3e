/*
 * Stands in for the engine around the game. Start builds the scene's fixed objects and lets them
 * run for half a second. Open creates one object or dialog under GameMain or Camera and wires its
 * callbacks to print what they receive. Command turns each typed line into a tap, a back press, a
 * wait, a screen dump or a new open. Time passes only through EngineLoop.Run, so frame-driven work
 * such as building and opening happens inside these calls. FindByPath and Print both read the live
 * objects through FindObjectsOfType<Transform>.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds what the scene would hold, opens a target, and carries out the typed commands.
/// </summary>
public static class Scene
{
	/// <summary>A new scene with the game's root object, the camera and the objects found by name, run until the game has started.</summary>
	public static GameMain Start()
	{
		// Reset runs before any object is made, because AddComponent registers each new behaviour
		// with EngineLoop at once.
		EngineLoop.Reset();
		GameMain game = new GameObject("GameMain").AddComponent<GameMain>();
		new GameObject("Camera").AddComponent<Camera>();
		new GameObject("GameStateManager").AddComponent<GameStateManager>();
		new GameObject("DebugButton");
		EngineLoop.Run(0.5f);
		return game;
	}

	/// <summary>Opens the target the way the game's callers do; callbacks print what they receive.</summary>
	public static Component Open(string target, string arg)
	{
		// Effects and Attention hang under the root object, and every dialog hangs under the
		// camera object.
		GameObject root = GameObject.Find("GameMain");
		GameObject camera = GameObject.Find("Camera");
		Component opened = null;
		switch (target)
		{
		case "Effect":
			// Effect has no default name, so without one it prints the usage and opens nothing.
			if (arg == null)
			{
				Console.WriteLine(Program.Usage);
				return null;
			}
			EffectManager effects = Util.CreateGameObject("EffectManager", root).AddComponent<EffectManager>();
			EngineLoop.Step();
			effects.LoadEffectData("effect.bin");
			effects.AddEffect(arg);
			opened = effects;
			break;
		case "Attention":
			Attention attention = Util.CreateGameObject("AttentionRoot", root).AddComponent<Attention>();
			attention.Init(1.0f, 10, new Vector3(0, 100, 0), ResourceManager.LoadImage("HUD").Image, "icon_attention");
			opened = attention;
			break;
		case "ShopDialog":
			ShopDialog shop = Util.CreateGameObject("ShopDialog", camera).AddComponent<ShopDialog>();
			// Without a BOOSTER_ID the shop opens with 0. A value that is not a number makes
			// int.Parse throw a FormatException.
			shop.Init(false, arg == null ? 0 : int.Parse(arg));
			shop.SetClosedCallback(() => Console.WriteLine("closed"));
			shop.SetAuthErrorClosedCallback(() => Console.WriteLine("closed: auth error"));
			opened = shop;
			break;
		case "SelectOptionDialog":
			SelectOptionDialog option = Util.CreateGameObject("SelectOptionDialog", camera).AddComponent<SelectOptionDialog>();
			option.Init(Localization.Get("Option_Title"), string.Empty, SelectOptionDialog.OPTION_DIALOG_STYLE.OPTION_ICON);
			option.SetClosedCallback(item => Console.WriteLine("closed: " + item));
			opened = option;
			break;
		case "EventEntranceDialog":
			EventEntranceDialog entrance = Util.CreateGameObject("EventEntranceDialog", camera).AddComponent<EventEntranceDialog>();
			entrance.SetClosedCallback(() => Console.WriteLine("closed"));
			entrance.SetEventCallback(id => Console.WriteLine("event: " + id));
			opened = entrance;
			break;
		case "SeriesNoticeDialog":
			SeriesNoticeDialog notice = Util.CreateGameObject("SeriesNoticeDialog", camera).AddComponent<SeriesNoticeDialog>();
			// Without SERIES the notice uses SM_FIRST. Otherwise the text must match a Def.SERIES
			// member name with the same case, or Enum.Parse throws.
			notice.Init(arg == null ? Def.SERIES.SM_FIRST : Enum.Parse<Def.SERIES>(arg));
			notice.SetCallback((item, series) => Console.WriteLine("closed: " + item + " " + series));
			opened = notice;
			break;
		case "GiftDialog":
			GiftDialog gift = Util.CreateGameObject("GiftDialog", camera).AddComponent<GiftDialog>();
			gift.SetClosedCallback((stageOpen, friendHelp, friendHelpSuccess) => Console.WriteLine("closed: stageOpen=" + stageOpen + " friendHelp=" + friendHelp + " friendHelpSuccess=" + friendHelpSuccess));
			opened = gift;
			break;
		case "DebugDialog":
			DebugDialog debug = Util.CreateGameObject("DebugDialog", camera).AddComponent<DebugDialog>();
			debug.SetClosedCallback(item => Console.WriteLine("closed: " + item));
			opened = debug;
			break;
		default:
			// An unknown target opens nothing and returns null, which makes Main exit with code 1.
			Console.WriteLine("unknown target: " + target);
			return null;
		}
		// Only a target that was created gets this second of frames, so its build and opening run
		// before the prompt comes back.
		EngineLoop.Run(1.0f);
		return opened;
	}

	/// <summary>Carries out one typed command; false on quit.</summary>
	public static bool Command(string line)
	{
		// Splits once into the command and the rest, so "open ShopDialog 3" gives "open" and
		// "ShopDialog 3", and open splits the rest again.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
		case "tap":
			GameObject go = FindByPath(words.Length > 1 ? words[1] : "");
			if (go == null)
			{
				Console.WriteLine("nothing to tap: " + (words.Length > 1 ? words[1] : ""));
				return true;
			}
			// Each tap and each back press is followed by half a second of frames. Open runs its
			// own second, and wait runs exactly the time given.
			UICamera.Click(go);
			EngineLoop.Run(0.5f);
			break;
		case "open":
			string[] target = (words.Length > 1 ? words[1] : "").Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (target.Length == 0)
			{
				Console.WriteLine(Program.Usage);
				return true;
			}
			// The opened object is not kept here, so a failed open only prints its message and the
			// loop goes on.
			Open(target[0], target.Length > 1 ? target[1] : null);
			break;
		case "back":
			EngineLoop.PressBack();
			EngineLoop.Run(0.5f);
			break;
		case "wait":
			// Seconds are read with the invariant culture, so "0.5" means half a second whatever
			// the system locale.
			EngineLoop.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "screen":
			Console.Write(Print());
			break;
		case "quit":
			// Only quit returns false, which ends the loop in Main.
			return false;
		default:
			Console.WriteLine("commands: tap NAME | tap PARENT/NAME | open TARGET [NAME] | back | wait SECONDS | screen | quit");
			break;
		}
		return true;
	}

	/// <summary>The newest active object of that name, or that child of PARENT (a longer path names more ancestors).</summary>
	public static GameObject FindByPath(string path)
	{
		// Parts are matched from the last one upward through the parents. For example,
		// "Dialog/ButtonOK" needs an object named ButtonOK whose parent is named Dialog.
		string[] parts = path.Split('/');
		// Objects come back in creation order, so LastOrDefault picks the newest match, and a
		// freshly opened dialog wins over older ones with the same names.
		return AllObjects().LastOrDefault(go => go.activeInHierarchy && Matches(go.transform, parts, parts.Length - 1));
	}

	private static bool Matches(Transform t, string[] parts, int i)
	{
		// An i below zero means every part has matched. A path with more parts than the object has
		// ancestors fails when t reaches null. Ancestors above the first part are not checked, so
		// that part need not be a root.
		return i < 0 || (t != null && t.gameObject.name == parts[i] && Matches(t.parent, parts, i - 1));
	}

	/// <summary>The live objects as a tree, each with its widgets.</summary>
	public static string Print()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Only root objects start a tree, and their children are printed through the recursion.
		foreach (GameObject go in AllObjects().Where(o => o.transform.parent == null))
		{
			Print(go, 0, sb);
		}
		foreach (string box in GUI.Drawn)
		{
			// Lines after the first are indented by eight spaces, the width of "[IMGUI] ", so a
			// multi-line box stays aligned under its tag.
			sb.Append("[IMGUI] ").Append(box.TrimEnd().Replace("\n", "\n        ")).Append('\n');
		}
		return sb.ToString();
	}

	private static void Print(GameObject go, int indent, System.Text.StringBuilder sb)
	{
		sb.Append(new string(' ', indent * 2)).Append(go.name);
		// "(hidden)" reflects only the object's own flag, so children of a hidden object are
		// printed without it.
		if (!go.activeSelf)
		{
			sb.Append(" (hidden)");
		}
		UIWidget widget = go.GetComponent<UIWidget>();
		// At most one widget detail is shown, tested in this order, and a plain UIWidget gets
		// none.
		if (widget is UISprite sprite)
		{
			sb.Append(" sprite=").Append(sprite.spriteName);
		}
		else if (widget is UILabel label)
		{
			sb.Append(" label=\"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
		}
		else if (widget is UITexture texture && texture.mainTexture != null)
		{
			sb.Append(" texture=").Append(texture.mainTexture.width).Append('x').Append(texture.mainTexture.height);
		}
		else if (widget is UISsSprite anime && anime.Animation != null)
		{
			sb.Append(" anime=").Append(anime.Animation.name).Append(anime.IsPlaying ? " playing" : "");
		}
		// The color is shown only when it is not white, and alpha is ignored. For example, a
		// widget tinted orange prints color=(1,0.5,0).
		if (widget != null && (widget.color.r != 1 || widget.color.g != 1 || widget.color.b != 1))
		{
			sb.Append(string.Format(" color=({0:0.##},{1:0.##},{2:0.##})", widget.color.r, widget.color.g, widget.color.b));
		}
		Vector3 pos = go.transform.localPosition;
		// The position is printed for every widget. For other objects it is printed only when x or
		// y is off the parent's origin, and a z offset alone does not count.
		if (widget != null || pos.x != 0 || pos.y != 0)
		{
			sb.Append(" pos=").Append(pos);
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			sb.Append(" disabled");
		}
		sb.Append('\n');
		for (int i = 0; i < go.transform.childCount; i++)
		{
			Print(go.transform.GetChild(i).gameObject, indent + 1, sb);
		}
	}

	private static GameObject[] AllObjects()
	{
		// Every GameObject has a Transform, so this lists all objects, inactive ones included.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
	}
}
