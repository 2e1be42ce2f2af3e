/// <summary>
/// A dialog that shows a web page.
/// </summary>
public class WebViewDialog : DialogBase
{
}
