/// <summary>
/// ストーリーデモのマスターデータ
/// </summary>
public class StoryDemoData
{
	public int index;
	public string title;
}
