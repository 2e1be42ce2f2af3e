using System.Collections.Generic;

/// <summary>
/// サーバーのイベント日程
/// </summary>
public class EventProfile
{
	public List<SeasonEventSettings> SeasonEventList = new List<SeasonEventSettings>();
}
