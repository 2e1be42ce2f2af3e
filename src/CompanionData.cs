/// <summary>
/// パートナーのマスターデータ
/// </summary>
public class CompanionData
{
	public int index;
	public string name;
	public string iconName;
}
