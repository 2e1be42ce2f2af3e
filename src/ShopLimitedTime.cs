/// <summary>
/// A sale slot: shop item ID, sale period in Unix time, purchase limit and purchase count.
/// </summary>
public class ShopLimitedTime
{
	public int ShopItemID;
	public long StartTime;
	public long EndTime;
	public int ShopItemLimit;
	public int ShopCount;
}
