using System.Collections.Generic;

/// <summary>
/// The client-side settings of events in session (master data EventData.json, keyed by event ID).
/// </summary>
public class EventData
{
	public Dictionary<int, SMSeasonEventSetting> InSessionEventList = new Dictionary<int, SMSeasonEventSetting>();
}
