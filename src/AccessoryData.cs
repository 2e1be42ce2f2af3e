/// <summary>
/// アクセサリのマスターデータ。GotID は中身の番号・数（パートナーはパートナー番号、
/// 壁紙とそのピースは壁紙番号、ピースと消費アイテムは一つあたりの数、ブースターは「種類,数」）
/// </summary>
public class AccessoryData
{
	public enum ACCESSORY_TYPE
	{
		PARTNER,
		BOOSTER,
		GEM,
		HEART,
		RB_KEY,
		ERB_KEY,
		WALL_PAPER,
		WALL_PAPER_PIECE,
		GROWUP,
		GROWUP_F,
		GROWUP_PIECE,
		HEART_PIECE,
		TROPHY,
	}

	public int Index;
	public ACCESSORY_TYPE AccessoryType;
	public string GotID;
	/// <summary>
	/// このロードブロックに着いた時にもらえる（0 はなし）
	/// </summary>
	public int RoadBlockLevel;
	/// <summary>
	/// このイベントのアクセサリ（0 はイベントのものではない）
	/// </summary>
	public int EventID;

	public int GetGotIDByNum()
	{
		int num;
		return int.TryParse(GotID, out num) ? num : 0;
	}

	public int GetWallPaperIndex()
	{
		return GetGotIDByNum();
	}

	public int GetCompanionID()
	{
		return GetGotIDByNum();
	}

	public void GetBooster(out Def.BOOSTER_KIND a_kind, out int a_num)
	{
		string[] values = GotID.Split(',');
		a_kind = (Def.BOOSTER_KIND)int.Parse(values[0]);
		a_num = int.Parse(values[1]);
	}
}
