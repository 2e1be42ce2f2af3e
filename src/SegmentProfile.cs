using System.Collections.Generic;

/// <summary>
/// The shop line-up for this user.
/// </summary>
public class SegmentProfile
{
	public List<ShopLimitedTime> ShopItemList = new List<ShopLimitedTime>();
	public WebSale WebSale = new WebSale();
	/// <summary>
	/// The limited-time sale slots for bundle items.
	/// </summary>
	public List<ShopLimitedTime> ShopSetItemList = new List<ShopLimitedTime>();
	/// <summary>
	/// The index of the shop item that is sold as a stage skip.
	/// </summary>
	public int StageSkipShopItemIndex;
}
