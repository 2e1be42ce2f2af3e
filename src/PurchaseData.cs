/// <summary>
/// Master data for a gem pack (an app store product).
/// </summary>
public class PurchaseData
{
	public string ProductID;
	public int GemAmount;
	public string Price;
}
