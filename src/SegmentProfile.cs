using System.Collections.Generic;

/// <summary>
/// ユーザーごとのショップの品ぞろえ
/// </summary>
public class SegmentProfile
{
	public List<ShopLimitedTime> ShopItemList = new List<ShopLimitedTime>();
	public WebSale WebSale = new WebSale();
}
