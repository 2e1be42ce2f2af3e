using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// リソースの読み込み。ファイルは実行ファイルの横の Resources フォルダから読む。
/// </summary>
public static class ResourceManager
{
	/// <summary>
	/// マスターデータ・セーブ・通信の JSON の形式（public なフィールドをそのまま読み書きする）
	/// </summary>
	public static JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	private static Dictionary<string, ResImage> mImageDict = new Dictionary<string, ResImage>();

	public static string GetPath(string a_filename)
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", a_filename);
	}

	/// <summary>
	/// アトラスの読み込み（キャッシュ済みならそれを返す）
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
	/// アトラスの非同期読み込み。読み終わる（LoadState が DONE になる）のは後のフレーム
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
	/// バイナリファイルを読み込み、読み込み処理に渡す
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
	/// JSON のマスターデータを読む
	/// </summary>
	public static T LoadJson<T>(string a_filename)
	{
		return JsonSerializer.Deserialize<T>(File.ReadAllText(GetPath(a_filename)), JsonOptions);
	}

	/// <summary>
	/// SpriteStudio のアニメーションを読む
	/// </summary>
	public static ResSsAnimation LoadSsAnimation(string a_key)
	{
		ResSsAnimation res = new ResSsAnimation();
		res.SsAnime = new SsAnimation(a_key);
		res.LoadState = ResourceInstance.LOADSTATE.DONE;
		return res;
	}
}
