using UnityEngine;

/// <summary>
/// レースのショップ (リトライ用のハートを買う)。CRaceUI がプレハブから作って置き、閉じると消す。
/// </summary>
public class RaceShop : MonoBehaviour
{
}
