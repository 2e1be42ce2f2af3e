/// <summary>
/// The player's progress in one event, kept per course.
/// </summary>
public class PlayerEventData
{
	public const int COURSE_MAX = 4;

	public int CourseID;
	public PlayerMapData[] CourseData = new PlayerMapData[COURSE_MAX];

	public PlayerEventData()
	{
		for (int i = 0; i < COURSE_MAX; i++)
		{
			CourseData[i] = new PlayerMapData();
		}
	}
}
