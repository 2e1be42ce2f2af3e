/// <summary>
/// Shared string helpers.
/// </summary>
public static class StringUtils
{
	/// <summary>
	/// Adds an "s" to a_word unless a_quantity is 1. Empty words and words ending in s stay as is.
	/// </summary>
	public static void CheckPlural(int a_quantity, ref string a_word)
	{
		if (a_quantity != 1 && !string.IsNullOrEmpty(a_word) && !a_word.EndsWith("s"))
		{
			a_word += "s";
		}
	}
}
