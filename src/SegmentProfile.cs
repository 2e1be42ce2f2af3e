using System.Collections.Generic;

/// <summary>
/// ユーザーごとのショップの品ぞろえ
/// </summary>
public class SegmentProfile
{
	public List<ShopLimitedTime> ShopItemList = new List<ShopLimitedTime>();
	public WebSale WebSale = new WebSale();
	/// <summary>
	/// セット商品の期間限定の販売枠
	/// </summary>
	public List<ShopLimitedTime> ShopSetItemList = new List<ShopLimitedTime>();
	/// <summary>
	/// ステージスキップとして売るショップアイテム
	/// </summary>
	public int StageSkipShopItemIndex;
}
