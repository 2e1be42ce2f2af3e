/// <summary>
/// The booster master data.
/// </summary>
public class BoosterData
{
	public int index;
	public string name;
	public string iconBuy;
}
