/// <summary>
/// マップ（コース）の設定
/// </summary>
public class SMMapSetting
{
	/// <summary>
	/// 公開されている一番先のステージ
	/// </summary>
	public int AvailableMaxLevel;
}
