/// <summary>
/// An image (atlas) resource.
/// </summary>
public class ResImage : ResourceInstance
{
	public JALTAROImage Image;
}
