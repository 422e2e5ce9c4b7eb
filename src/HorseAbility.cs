using System.Collections.Generic;

/// <summary>
/// 馬カードのアビリティ. 経験値が最大になると進化できる.
/// </summary>
public class HorseAbility
{
	/// <summary>
	/// 進化に必要な経験値.
	/// </summary>
	public const int EXP_MAX = 100;

	protected const string keyId = "Id";
	protected const string keyExp = "Exp";

	/// <summary>
	/// レースで獲得した、アビリティに加える経験値.
	/// </summary>
	public static int AddExp = 0;

	/// <summary>
	/// アビリティID(HorseTable.ABI).
	/// </summary>
	public int Id { get; protected set; }

	/// <summary>
	/// 経験値.
	/// </summary>
	public int Exp { get; protected set; }

	/// <summary>
	/// 経験値の最大.
	/// </summary>
	public int ExpMax { get { return EXP_MAX; } }

	public HorseAbility(int id)
	{
		Id = id;
		Exp = 0;
	}

	/// <summary>
	/// 経験値を加える. 最大を超えない.
	/// </summary>
	public void CalcExp(int add)
	{
		// Clamps to 0..ExpMax, so a negative add never drops below zero; e.g. Exp 90 plus 25 gives
		// 100, and Exp 10 minus 30 gives 0.
		Exp = System.Math.Min(System.Math.Max(Exp + add, 0), ExpMax);
	}

	/// <summary>
	/// 進化できるかどうか(経験値が最大).
	/// </summary>
	public bool IsEvolution()
	{
		// Only Deserialize can leave Exp above ExpMax, since it does not clamp.
		return ExpMax <= Exp;
	}

	/// <summary>
	/// 進化先のアビリティにする. 経験値は0から.
	/// </summary>
	public void SetupEvolution(int evolutionId)
	{
		Id = evolutionId;
		Exp = 0;
	}

	public Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(keyId, Id);
		dic.Add(keyExp, Exp);
		return dic;
	}

	public void Deserialize(DataAccesser accesser, int index)
	{
		Id = accesser.GetInt(index, keyId, -1);
		Exp = accesser.GetInt(index, keyExp, 0);
	}
}
