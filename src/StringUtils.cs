/// <summary>
/// 文字列の共通処理
/// </summary>
public static class StringUtils
{
	/// <summary>
	/// 数が 1 でなければ複数形にする（空の語はそのまま）
	/// </summary>
	public static void CheckPlural(int a_quantity, ref string a_word)
	{
		if (a_quantity != 1 && !string.IsNullOrEmpty(a_word) && !a_word.EndsWith("s"))
		{
			a_word += "s";
		}
	}
}
