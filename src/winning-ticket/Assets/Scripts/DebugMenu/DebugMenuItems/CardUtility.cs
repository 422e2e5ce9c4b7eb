/*
 * Reads cards from the current user's card list or best-card list by index. It returns null for a
 * negative or too large index or a missing list.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのカードの取得.
/// </summary>
public static class CardUtility
{
	/// <summary>
	/// 所持カードのindex番目. 範囲外ならnull.
	/// </summary>
	public static UserHorseCard GetCardList(int index)
	{
		return GetAt(SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.CardList, index);
	}

	/// <summary>
	/// ベストホースのindex番目. 範囲外ならnull.
	/// </summary>
	public static UserHorseCard GetBestCardList(int index)
	{
		return GetAt(SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.BestCardList, index);
	}

	static UserHorseCard GetAt(System.Collections.Generic.List<UserHorseCard> list, int index)
	{
		if (list == null || index < 0 || list.Count <= index)
		{
			return null;
		}
		return list[index];
	}
}
