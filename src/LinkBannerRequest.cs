/// <summary>
/// A request to fetch link banners.
/// </summary>
public class LinkBannerRequest
{
}
