/// <summary>
/// A resource that holds a sprite animation.
/// </summary>
public class ResSsAnimation : ResourceInstance
{
	public SsAnimation SsAnime;
}
