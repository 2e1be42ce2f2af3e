// Stand-in for the maker's shared framework log: it writes to the Unity log (Debug), which prints. BIJLog is the same log under its older name.
global using BIJLog = JALTAROLog;
using System;
using UnityEngine;

public static class JALTAROLog
{
	public static void D(string message)
	{
		Debug.Log("[D] " + message);
	}

	public static void E(string message)
	{
		Debug.LogError("[E] " + message);
	}

	public static void I(string message)
	{
		Debug.Log("[I] " + message);
	}

	public static void W(string message, Exception e = null)
	{
		Debug.LogWarning("[W] " + message + (e == null ? "" : " " + e.Message));
	}
}
