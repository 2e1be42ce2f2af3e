/*
 * Starts the scene, opens the target named on the command line, and passes each typed line to
 * Scene.Command until quit, end of input or a quit from the game, then stops the engine loop. A
 * missing or unknown target ends with exit code 1 and no command loop.
 */
using System;

/// <summary>
/// The start: dotnet run --project example -- TARGET [NAME], then typed commands on standard input.
/// </summary>
public static class Program
{
	public const string Usage = "usage: TARGET [NAME]   targets: Effect NAME, Attention, ShopDialog [BOOSTER_ID], SelectOptionDialog, EventEntranceDialog, SeriesNoticeDialog [SERIES], GiftDialog, DebugDialog";

	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine(Usage);
			return 1;
		}
		Scene.Start();
		if (Scene.Open(args[0], args.Length > 1 ? args[1] : null) == null)
		{
			return 1;
		}
		Console.WriteLine("opened " + args[0] + "; commands: tap NAME | tap PARENT/NAME | open TARGET [NAME] | back | wait SECONDS | screen | quit");
		string line;
		while (!UnityEngine.Application.QuitRequested && (line = Console.ReadLine()) != null && Scene.Command(line))
		{
		}
		if (UnityEngine.Application.QuitRequested)
		{
			Console.WriteLine("the game quit");
		}
		UnityEngine.EngineLoop.Quit();
		return 0;
	}
}
