/// <summary>
/// 壁紙（ビジュアルコレクション）のマスターデータ。piceIds はピースのアクセサリ番号
/// </summary>
public class VisualCollectionData
{
	public int index;
	public int[] piceIds;
}
