/// <summary>
/// マップのロードブロック
/// </summary>
public class SMRoadBlockSetting
{
	public int mStageNo;
	public int RoadBlockID;
	/// <summary>
	/// ロードブロックのステージ番号（Def.GetStageNo の形）
	/// </summary>
	public int RoadBlockLevel;
}
