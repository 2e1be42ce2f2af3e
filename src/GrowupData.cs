/// <summary>
/// パートナー育成のマスターデータ
/// </summary>
public class GrowupData
{
	/// <summary>
	/// 一回育てるのに払う育成ピースの数
	/// </summary>
	public int PieceNum;
}
