/// <summary>
/// 定数
/// </summary>
public class Constants
{
	/// <summary>
	/// ブースターを持てる上限
	/// </summary>
	public const int HAVE_LIMIT_SD = 99;
}
