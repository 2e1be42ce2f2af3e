/// <summary>
/// A list's layout: columns and view size in portrait and in landscape, whether it has a scroll
/// bar, the cell spacing and the bottom margin.
/// </summary>
public class SMVerticalListInfo
{
	public int PortraitColumns;
	public float PortraitWidth;
	public float PortraitHeight;
	public int LandscapeColumns;
	public float LandscapeWidth;
	public float LandscapeHeight;
	public int ScrollBar;
	public int CellSize;
	public int BottomMargin;

	public SMVerticalListInfo(int a_portraitColumns, float a_portraitWidth, float a_portraitHeight, int a_landscapeColumns, float a_landscapeWidth, float a_landscapeHeight, int a_scrollBar, int a_cellSize, int a_bottomMargin)
	{
		PortraitColumns = a_portraitColumns;
		PortraitWidth = a_portraitWidth;
		PortraitHeight = a_portraitHeight;
		LandscapeColumns = a_landscapeColumns;
		LandscapeWidth = a_landscapeWidth;
		LandscapeHeight = a_landscapeHeight;
		ScrollBar = a_scrollBar;
		CellSize = a_cellSize;
		BottomMargin = a_bottomMargin;
	}
}
