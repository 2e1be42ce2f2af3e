/// <summary>
/// 定数
/// </summary>
public class Constants
{
	/// <summary>
	/// ブースターを持てる上限
	/// </summary>
	public const int HAVE_LIMIT_SD = 99;
	/// <summary>
	/// 受け取ったギフトの期限（日）
	/// </summary>
	public const int GIFT_EXPIRED = 30;
	/// <summary>
	/// フレンド申請の期限（日）
	/// </summary>
	public const int GIFT_EXPIRED_FRIEND_REQ_FREQ = 7;
	/// <summary>
	/// フレンドヘルプ依頼の期限（分）
	/// </summary>
	public const int FRIENDHELP_EXPIRED = 30;
	/// <summary>
	/// フレンドの上限
	/// </summary>
	public const int GAME_FRIEND_MAX = 50;
	/// <summary>
	/// 同じフレンドに次のハートを送れるまで（時間）
	/// </summary>
	public const int HEART_SEND_FREQ = 24;
	/// <summary>
	/// ライフの上限
	/// </summary>
	public const int MAX_LIFE = 5;
	/// <summary>
	/// パートナーのレベルの上限
	/// </summary>
	public const int MAX_CHARA_LEVEL = 10;
	/// <summary>
	/// ゲーム情報を取り直す間隔（分）の初期値
	/// </summary>
	public const int GET_GAME_INFO_FREQ = 60;
}
