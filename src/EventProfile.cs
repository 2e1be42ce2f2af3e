using System.Collections.Generic;

/// <summary>
/// The event schedule from the server.
/// </summary>
public class EventProfile
{
	public List<SeasonEventSettings> SeasonEventList = new List<SeasonEventSettings>();
}
