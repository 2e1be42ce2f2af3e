/// <summary>
/// リストの項目の基底
/// </summary>
public class SMVerticalListItem
{
	/// <summary>
	/// リストが毎フレーム呼ぶ（表示の更新）
	/// </summary>
	public virtual void UpdateItem()
	{
	}
}
