/// <summary>
/// Master data of a wallpaper (visual collection). piceIds are its pieces' accessory numbers.
/// </summary>
public class VisualCollectionData
{
	public int index;
	public int[] piceIds;
}
