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

	/// <summary>
	/// ローカル時刻で表した Unix 時刻の起点（取得時刻をこれにすると、すぐに取り直す）
	/// </summary>
	public static DateTime UnitLocalTimeEpoch
	{
		get { return DateTime.UnixEpoch.ToLocalTime(); }
	}

	public static long LoacalDateTimeToUnixTimeStamp(DateTime a_local)
	{
		return (long)(a_local.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
	}

	/// <summary>
	/// 日付だけにする
	/// </summary>
	public static DateTime GetDate(DateTime a_time)
	{
		return a_time.Date;
	}

	/// <summary>
	/// 2 つの日時の間の日数（日付の差）
	/// </summary>
	public static long BetweenDays0(DateTime a_from, DateTime a_to)
	{
		return (long)(a_to.Date - a_from.Date).TotalDays;
	}

	public static double DateTimeToUnixTimeStamp(DateTime a_time)
	{
		return (a_time.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
	}
}
