/// <summary>
/// フレンドのプロフィール
/// </summary>
public class MyFriendData
{
	public int UUID;
	public string Name;
	/// <summary>
	/// パートナーの番号（SNS の写真を使う時は 10000 + 番号）
	/// </summary>
	public int IconID;
	public int IconLevel;
	public string Fbid;
}
