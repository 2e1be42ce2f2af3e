/// <summary>
/// Web ページを出すダイアログ
/// </summary>
public class WebViewDialog : DialogBase
{
}
