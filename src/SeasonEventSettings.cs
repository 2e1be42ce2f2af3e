/// <summary>
/// サーバー側のイベント一つ（開始・終了は Unix 時刻の秒）
/// </summary>
public class SeasonEventSettings
{
	public int EventID;
	public long StartTime;
	public long EndTime;
	/// <summary>
	/// 遊び方のページ
	/// </summary>
	public int HelpID;
	public string HelpURL;
}
