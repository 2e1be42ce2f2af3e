/// <summary>
/// Master data for a shop item.
/// </summary>
public class ShopItemData
{
	public int Index;
	public int BoosterID;
	public int BoosterNum;
	public int GemAmount;
	public int Display;
	public string ShopIconName;
	public bool IsSale;
}
