// Stand-in for the maker's native platform layer: what .NET can tell (bit mode, free disk space, paths)
// and the MAC address come from .NET; the device parts (photo album, clipboard, rotation, battery, signal,
// device IDs) answer from a folder, from memory or from settings; crash ends the program with an error, as a crash would.
using System;
using System.IO;
using System.Net.NetworkInformation;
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

	/// <summary>This machine's first network card (as a phone without one answers: 02:00:00:00:00:00).</summary>
	public static string getMacAddress()
	{
		foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
		{
			byte[] mac = card.GetPhysicalAddress().GetAddressBytes();
			if (card.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Length == 6)
			{
				return BitConverter.ToString(mac).Replace('-', ':');
			}
		}
		return "02:00:00:00:00:00";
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

	/// <summary>
	/// The album keeps a copy of the file in the PHOTO_ALBUM folder (default: album/ in the save folder).
	/// A failed save is told by name to the callback (with the error), a saved one is not.
	/// </summary>
	public static bool writeToPhotoAlbumAsync(string path, GameObject callbackObject, string callbackMethod)
	{
		try
		{
			string album = Environment.GetEnvironmentVariable("PHOTO_ALBUM") ?? Path.Combine(Application.persistentDataPath, "album");
			Directory.CreateDirectory(album);
			File.Copy(path, Path.Combine(album, Path.GetFileName(path)), true);
		}
		catch (Exception e)
		{
			callbackObject.SendMessage(callbackMethod, e.Message);
		}
		return true;
	}
}
