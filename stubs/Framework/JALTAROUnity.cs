// Stand-in for the maker's native platform layer: what .NET can tell (bit mode, free disk space, paths)
// comes from .NET; the device parts (photo album, clipboard, rotation, MAC address, battery, signal,
// device IDs) answer from memory or from settings; crash ends the program with an error, as a crash would.
using System;
using System.IO;
using UnityEngine;

public static class JALTAROUnity
{
	private static string sClipboard = string.Empty;

	public static bool is64bitPlatform()
	{
		return Environment.Is64BitProcess;
	}

	public static bool is32bitPlatform()
	{
		return !Environment.Is64BitProcess;
	}

	public static long getFreeDiskSpace(string path)
	{
		return new DriveInfo(Path.GetFullPath(path)).AvailableFreeSpace;
	}

	public static string getDataPath()
	{
		return Application.persistentDataPath;
	}

	public static string getTempPath()
	{
		return Path.GetTempPath();
	}

	/// <summary>Ends the program with an error, as a native crash would.</summary>
	public static void crash(int mode)
	{
		Console.Error.WriteLine("native crash (mode " + mode + ")");
		Environment.Exit(134);
	}

	public static bool isAvailableRotation()
	{
		return Environment.GetEnvironmentVariable("DEVICE_ROTATION") != "off";
	}

	public static void setClipboardText(string text)
	{
		sClipboard = text;
	}

	public static string getClipboardText()
	{
		return sClipboard;
	}

	public static string getMacAddress()
	{
		return getDeviceID("MAC_ADDRESS");
	}

	/// <summary>The device's IDs, from the settings DEVICE_name (a fixed dummy value when unset).</summary>
	public static string getDeviceID(string name)
	{
		return Environment.GetEnvironmentVariable("DEVICE_" + name) ?? "00-" + name.ToLowerInvariant();
	}

	/// <summary>Battery level in percent and signal strength in bars: the DEVICE_BATTERY and DEVICE_SIGNAL settings.</summary>
	public static int getBatteryLevel()
	{
		return int.Parse(Environment.GetEnvironmentVariable("DEVICE_BATTERY") ?? "100");
	}

	public static int getSignalStrength()
	{
		return int.Parse(Environment.GetEnvironmentVariable("DEVICE_SIGNAL") ?? "4");
	}

	/// <summary>The album keeps a copy of the file in the PHOTO_ALBUM folder; the callback is told of an error only.</summary>
	public static bool writeToPhotoAlbumAsync(string path, GameObject callbackObject, string callbackMethod)
	{
		string album = Environment.GetEnvironmentVariable("PHOTO_ALBUM") ?? Path.Combine(Application.persistentDataPath, "album");
		Directory.CreateDirectory(album);
		File.Copy(path, Path.Combine(album, Path.GetFileName(path)), true);
		return true;
	}
}
