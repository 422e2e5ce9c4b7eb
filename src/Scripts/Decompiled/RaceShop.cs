using UnityEngine;

/// <summary>
/// レースのショップ (リトライ用のハートを買う)。CRaceUI がプレハブから作って置き、閉じると消す。
/// </summary>
public class RaceShop : MonoBehaviour
{
	/// <summary>
	/// 中のショップ (ハートストックの購入).
	/// </summary>
	[SerializeField]
	protected Shop shop;

	void Update()
	{
		// ショップが閉じられたら、リトライの確認に戻る
		if (shop != null && shop.MyObjActiveSet != null && !shop.MyObjActiveSet.activeSelf)
		{
			CRaceCore race = CRaceCore.GetInstance();
			if (race != null && race.GetRaceUI() != null)
			{
				race.GetRaceUI().CloseShop();
			}
		}
	}
}
