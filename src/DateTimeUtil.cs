using System;

/// <summary>
/// 日時の変換
/// </summary>
public static class DateTimeUtil
{
	/// <summary>
	/// Unix 時刻（秒）を日時にする。a_local が真ならローカル時刻
	/// </summary>
	public static DateTime UnixTimeStampToDateTime(double a_timestamp, bool a_local)
	{
		DateTime utc = DateTime.UnixEpoch.AddSeconds(a_timestamp);
		return a_local ? utc.ToLocalTime() : utc;
	}
}
