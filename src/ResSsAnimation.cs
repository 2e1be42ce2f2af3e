/// <summary>
/// SpriteStudio のアニメーションリソース
/// </summary>
public class ResSsAnimation : ResourceInstance
{
	public SsAnimation SsAnime;
}
