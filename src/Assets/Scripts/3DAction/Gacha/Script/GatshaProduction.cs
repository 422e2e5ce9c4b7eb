using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャの演出シーン. ガチャ画面が引いたカードと演出の種類をセットしてから、このシーンへ移る.
/// </summary>
public class GatshaProduction : MonoBehaviour
{
	/// <summary>
	/// 演出の種類.
	/// </summary>
	public enum RareType
	{
		Normal,			// 通常
		RareBlue,		// レア(青)
		RareRed,		// レア(赤)
		EventYellow,	// イベント(黄)
	}

	/// <summary>
	/// 引いたカード.
	/// </summary>
	public static List<UserHorseCard> CardList = new List<UserHorseCard>();

	/// <summary>
	/// 演出の種類.
	/// </summary>
	public static RareType GachaRareType = RareType.Normal;
}
