using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// Loads resources. Files are read from the Resources folder next to the executable.
/// </summary>
public static class ResourceManager
{
	/// <summary>
	/// The JSON format for master data, saves and network traffic. Public fields are used as is.
	/// </summary>
	public static JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	private static Dictionary<string, ResImage> mImageDict = new Dictionary<string, ResImage>();

	public static string GetPath(string a_filename)
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", a_filename);
	}

	/// <summary>
	/// Loads an atlas, or returns the cached one if it was already loaded.
	/// </summary>
	public static ResImage LoadImage(string a_key)
	{
		ResImage res;
		if (!mImageDict.TryGetValue(a_key, out res))
		{
			res = new ResImage();
			res.Image = new JALTAROImage(a_key);
			res.LoadState = ResourceInstance.LOADSTATE.DONE;
			mImageDict.Add(a_key, res);
		}
		return res;
	}

	/// <summary>
	/// Loads an atlas asynchronously. A new load's LoadState becomes DONE only on a later frame.
	/// </summary>
	public static ResImage LoadImageAsync(string a_key)
	{
		ResImage res;
		if (!mImageDict.TryGetValue(a_key, out res))
		{
			res = new ResImage();
			res.Image = new JALTAROImage(a_key);
			res.LoadState = ResourceInstance.LOADSTATE.LOADING;
			SingletonMonoBehaviour<GameMain>.Instance.StartCoroutine(FinishLoad(a_key, res));
		}
		return res;
	}

	private static IEnumerator FinishLoad(string a_key, ResImage a_res)
	{
		yield return 0;
		a_res.LoadState = ResourceInstance.LOADSTATE.DONE;
		mImageDict[a_key] = a_res;
	}

	/// <summary>
	/// Opens a binary file and runs the given loader on it to the end before returning.
	/// </summary>
	public static void LoadBinaryFile(string a_filename, Func<JALTAROBinaryReader, IEnumerator> a_onLoad)
	{
		using (FileStream fs = File.OpenRead(GetPath(a_filename)))
		{
			IEnumerator e = a_onLoad(new JALTAROBinaryReader(fs));
			while (e.MoveNext())
			{
			}
		}
	}

	/// <summary>
	/// Reads a master data file in JSON and returns it as a T.
	/// </summary>
	public static T LoadJson<T>(string a_filename)
	{
		return JsonSerializer.Deserialize<T>(File.ReadAllText(GetPath(a_filename)), JsonOptions);
	}

	/// <summary>
	/// Loads a sprite animation. The result is ready at once (LoadState is DONE).
	/// </summary>
	public static ResSsAnimation LoadSsAnimation(string a_key)
	{
		ResSsAnimation res = new ResSsAnimation();
		res.SsAnime = new SsAnimation(a_key);
		res.LoadState = ResourceInstance.LOADSTATE.DONE;
		return res;
	}
}
