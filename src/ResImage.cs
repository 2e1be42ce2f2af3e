/// <summary>
/// 画像（アトラス）リソース
/// </summary>
public class ResImage : ResourceInstance
{
	public JALTAROImage Image;
}
