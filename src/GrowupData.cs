/// <summary>
/// Master data for growing partners.
/// </summary>
public class GrowupData
{
	/// <summary>
	/// The number of growth pieces paid for one level-up.
	/// </summary>
	public int PieceNum;
}
