/// <summary>
/// ユーザーのオプション設定（options.json に保存する）
/// </summary>
public class Options
{
	public bool BGMEnable = true;
	public bool SEEnable = true;
	public bool ComboCutIn = true;
	public bool UseNotification = true;
	/// <summary>
	/// Facebook のIDと名前（ログインしていなければ空）
	/// </summary>
	public string FbID = string.Empty;
	public string FbName = string.Empty;
}
