/// <summary>
/// 課金・通貨のサーバー API
/// </summary>
public static class ServerIAP
{
	/// <summary>
	/// ジェム購入に入った場所
	/// </summary>
	public enum BuyGemPlace
	{
		NONE,
		SHOP,
		ITEM_SHOP,
	}
}
