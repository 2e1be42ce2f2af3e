// Stand-in for the maker's shared framework log: it prints. BIJLog is the same log under its older name.
global using BIJLog = JALTAROLog;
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

	public static void I(string message)
	{
		Console.WriteLine("[I] " + message);
	}

	public static void W(string message, Exception e = null)
	{
		Console.WriteLine("[W] " + message + (e == null ? "" : " " + e.Message));
	}
}
