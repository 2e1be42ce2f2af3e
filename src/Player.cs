using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// プレイヤーのセーブデータ
/// </summary>
public class Player
{
	/// <summary>
	/// 有償ジェム
	/// </summary>
	public int MainDollar;
	/// <summary>
	/// 無償ジェム
	/// </summary>
	public int SubDollar;
	/// <summary>
	/// 買ったブースターの数
	/// </summary>
	public Dictionary<Def.BOOSTER_KIND, int> BoosterNum = new Dictionary<Def.BOOSTER_KIND, int>();

	/// <summary>
	/// 所持ジェムの合計
	/// </summary>
	[JsonIgnore]
	public int Dollar
	{
		get { return MainDollar + SubDollar; }
	}

	public void SetDollar(int a_amount, bool a_isMain)
	{
		if (a_isMain)
		{
			MainDollar = a_amount;
		}
		else
		{
			SubDollar = a_amount;
		}
	}

	/// <summary>
	/// 購入上限に達していなければ買える（上限 0 は無制限）
	/// </summary>
	public bool IsEnablePurchaseItem(int a_shopItemID, int a_limit, int a_count)
	{
		return a_limit <= 0 || a_count < a_limit;
	}

	public int GetBoosterNum(Def.BOOSTER_KIND a_kind)
	{
		int num;
		BoosterNum.TryGetValue(a_kind, out num);
		return num;
	}

	public void AddBoosterNum(Def.BOOSTER_KIND a_kind, int a_num)
	{
		BoosterNum[a_kind] = System.Math.Min(GetBoosterNum(a_kind) + a_num, Constants.HAVE_LIMIT_SD);
	}
}
