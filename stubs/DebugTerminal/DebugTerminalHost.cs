// Stand-in for the debug terminal host (a PC tool the device connects to): it accepts the session and,
// after a short run, answers success, or failure when the DEBUG_TERMINAL setting is "fail".
using System;

public class DebugTerminalHost
{
	/// <summary>Frames a session runs before the host answers.</summary>
	public const int RUN_FRAMES = 10;

	private int mFrames;

	public bool Connect()
	{
		return Environment.GetEnvironmentVariable("DEBUG_TERMINAL") != "offline";
	}

	/// <summary>One step of the session; true once the host has answered.</summary>
	public bool Step()
	{
		return ++mFrames >= RUN_FRAMES;
	}

	public bool Succeeded
	{
		get { return Environment.GetEnvironmentVariable("DEBUG_TERMINAL") != "fail"; }
	}
}
