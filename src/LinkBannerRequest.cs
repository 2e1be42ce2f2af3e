/// <summary>
/// リンクバナーの取得要求
/// </summary>
public class LinkBannerRequest
{
}
