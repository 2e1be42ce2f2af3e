// Stand-in for NGUI's Localization: reads Resources/Localization.txt (CSV, KEY,English) and returns the key itself when it is missing.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	private static Dictionary<string, string> sTexts;

	public static string Get(string key)
	{
		if (sTexts == null)
		{
			sTexts = new Dictionary<string, string>();
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
			foreach (string line in File.ReadAllLines(path))
			{
				int comma = line.IndexOf(',');
				if (comma > 0)
				{
					string value = line.Substring(comma + 1);
					if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
					{
						value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
					}
					// The whole rest of the line is one value here, while NGUI's Localization
					// reads further language columns.
					sTexts[line.Substring(0, comma)] = value.Replace("\\n", "\n");
				}
			}
		}
		string text;
		return key != null && sTexts.TryGetValue(key, out text) ? text : key;
	}
}
