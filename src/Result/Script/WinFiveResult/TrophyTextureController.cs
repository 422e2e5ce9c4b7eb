using UnityEngine;

/// <summary>
/// WIN5のトロフィーの画像.
/// </summary>
public class TrophyTextureController : MonoBehaviour
{
	/// <summary>
	/// トロフィーの種類. 上のものほど大きい値. 0 は未獲得 (戦歴の初期値、WinFiveTrophyReward の 1～4).
	/// </summary>
	public enum TrophyType
	{
		NONE = 0,
		BRONZE = 1,
		SILVER,
		GOLD,
		PLATINUM,
		MAX_TYPE,
	}

	/// <summary>
	/// トロフィーの種類の数.
	/// </summary>
	public const int TROPHY_TYPE_MAX = (int)TrophyType.MAX_TYPE;
}
