using System;

/// <summary>
/// Conversions between dates and Unix times.
/// </summary>
public static class DateTimeUtil
{
	/// <summary>
	/// Turns a Unix time in seconds into a date and time, in local time when a_local is true.
	/// </summary>
	public static DateTime UnixTimeStampToDateTime(double a_timestamp, bool a_local)
	{
		DateTime utc = DateTime.UnixEpoch.AddSeconds(a_timestamp);
		return a_local ? utc.ToLocalTime() : utc;
	}

	/// <summary>
	/// The Unix epoch in local time. A fetch time set to this makes the data be fetched again at once.
	/// </summary>
	public static DateTime UnixLocalTimeEpoch
	{
		get { return DateTime.UnixEpoch.ToLocalTime(); }
	}

	public static long LocalDateTimeToUnixTimeStamp(DateTime a_local)
	{
		return (long)(a_local.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
	}

	/// <summary>
	/// Returns the date part only, without the time of day.
	/// </summary>
	public static DateTime GetDate(DateTime a_time)
	{
		return a_time.Date;
	}

	/// <summary>
	/// Returns the number of days between the two dates, ignoring the time of day.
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
