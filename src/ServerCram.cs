/// <summary>
/// 行動の記録（KPI）
/// </summary>
public static class ServerCram
{
	/// <summary>
	/// ハートを送った記録（a_isAll は一括送信なら 1）
	/// </summary>
	public static void SendGiftITEM(int a_friendCount, int a_sendKind, int a_itemID, int a_isAll)
	{
		JALTAROLog.D(string.Format("Cram SendGiftITEM friends={0} kind={1} item={2} all={3}", a_friendCount, a_sendKind, a_itemID, a_isAll));
	}
}
