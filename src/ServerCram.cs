/// <summary>
/// Records of player actions (KPI).
/// </summary>
public static class ServerCram
{
	/// <summary>
	/// Records that hearts were sent; a_isAll is 1 when they went to everyone at once.
	/// </summary>
	public static void SendGiftITEM(int a_friendCount, int a_sendKind, int a_itemID, int a_isAll)
	{
		JALTAROLog.D(string.Format("Cram SendGiftITEM friends={0} kind={1} item={2} all={3}", a_friendCount, a_sendKind, a_itemID, a_isAll));
	}
}
