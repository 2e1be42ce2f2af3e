using System.Collections.Generic;

/// <summary>
/// A stage's data (the star scores). Stages that have been loaded are cached.
/// </summary>
public class SMStageData
{
	private static Dictionary<int, SMStageData> mCache = new Dictionary<int, SMStageData>();

	public int BronzeScore;
	public int SilverScore;
	public int GoldScore;

	/// <summary>
	/// Returns the stage's data from the StageData.json master data, or null for a missing stage.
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
