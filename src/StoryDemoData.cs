/// <summary>
/// Master data for a story demo.
/// </summary>
public class StoryDemoData
{
	public int index;
	public string title;
}
