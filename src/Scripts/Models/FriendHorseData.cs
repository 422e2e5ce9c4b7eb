using System;
using UnityEngine;

/// <summary>
/// 友達のホースデータ
/// </summary>
public class FriendHorseData
{
	/// <summary>
	/// 種族.
	/// </summary>
	public ushort ImageFile { get; set; }

	/// <summary>
	/// 馬名.
	/// </summary>
	public string HorseName { get; protected set; }

	/// <summary>
	///  レア度.
	/// </summary>
	public int Rera { get; set; }

	/// <summary>
	/// レベル.
	/// </summary>
	public int Level { get; set; }
	
	/// <summary>
	/// インスタンスを生成する.
	/// </summary>
	public FriendHorseData()
	{
	}
	
	/// <summary>
	/// 初期化する.
	/// </summary>
	public virtual void Initialize()
	{
		ImageFile = (ushort)UnityEngine.Random.Range((int)1, (int)5);
		HorseName = "テストホース";
		Rera = 1;
		Level = 1;
	}
	
	/// <summary>
	/// デバッグ用のテストデータを生成する.
	/// </summary>
	public virtual void DebugDataCreate()
    {
        ImageFile = (ushort)UnityEngine.Random.Range((int)1, (int)5);
        HorseName = "テストホース" + UnityEngine.Random.Range(1, 15);
        Rera = UnityEngine.Random.Range(1, 6);
        Level = UnityEngine.Random.Range(1, 30);
    }
}
