// Stand-in for the maker's shared framework log: it prints.
using System;

public static class JALTAROLog
{
	public static void D(string message)
	{
		Console.WriteLine("[D] " + message);
	}

	public static void E(string message)
	{
		Console.WriteLine("[E] " + message);
	}
}
