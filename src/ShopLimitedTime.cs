/// <summary>
/// 販売枠（ショップアイテムID、販売期間の Unix 時刻、購入上限、購入回数）
/// </summary>
public class ShopLimitedTime
{
	public int ShopItemID;
	public long StartTime;
	public long EndTime;
	public int ShopItemLimit;
	public int ShopCount;
}
