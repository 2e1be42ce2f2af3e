/// <summary>
/// Master data for a partner.
/// </summary>
public class CompanionData
{
	public int index;
	public string name;
	public string iconName;
}
