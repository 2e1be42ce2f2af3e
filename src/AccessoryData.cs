/// <summary>
/// Accessory master data. GotID is the partner number for a partner, the wallpaper number for a
/// wallpaper or its piece, the per-item amount for pieces and consumables, "kind,num" for boosters.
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
	/// The roadblock level at which this accessory is given, or 0 if no roadblock gives it.
	/// </summary>
	public int RoadBlockLevel;
	/// <summary>
	/// The event this accessory belongs to, or 0 if it is not an event accessory.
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
