/// <summary>
/// The record of a stage cleared in an event.
/// </summary>
public class PlayerEventClearData : PlayerClearData
{
	public int EventID;
	public short CourseNo;

	public PlayerEventClearData(int a_eventID, short a_courseNo)
	{
		EventID = a_eventID;
		CourseNo = a_courseNo;
	}
}
