using System.Collections.Generic;

/// <summary>
/// ステージのデータ（星の点数）。読み込んだものはキャッシュする
/// </summary>
public class SMStageData
{
	private static Dictionary<int, SMStageData> mCache = new Dictionary<int, SMStageData>();

	public int BronzeScore;
	public int SilverScore;
	public int GoldScore;

	/// <summary>
	/// ステージのデータ（マスターデータ StageData.json、無いステージは null）
	/// </summary>
	public static SMStageData Load(int a_stageNo)
	{
		SMStageData data;
		if (!mCache.TryGetValue(a_stageNo, out data))
		{
			ResourceManager.LoadJson<Dictionary<int, SMStageData>>("StageData.json").TryGetValue(a_stageNo, out data);
			mCache[a_stageNo] = data;
		}
		return data;
	}

	public static void ClearCache()
	{
		mCache.Clear();
	}
}
