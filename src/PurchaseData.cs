/// <summary>
/// ジェムのパック（アプリストアの商品）のマスターデータ
/// </summary>
public class PurchaseData
{
	public string ProductID;
	public int GemAmount;
	public string Price;
}
