/*
 * Requests the best horses of the friend shown by friendData. When FriendConnector reports
 * RESULT_NO_ERROR, the list is handed to the bars index by index. Any other result, or a null
 * list, leaves the bars as they were.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドのマイベストホース一覧 (カテゴリーごとに一頭).
/// </summary>
public class FriendHorseList : MonoBehaviour
{
	// 表示するフレンド (このバーが持つデータの馬を出す)
	public FriendDataBar friendData;

	// 表示中のシーン
	public FriendData.FRIEND_DATA_SCENE sceneType;

	// カテゴリーごとの馬の行 (HorceConstants.CATEGORY_xxx の順)
	public MyBestHorseDataBar[] horseBarArray;

	/// <summary>
	/// フレンドのベスト馬を表示し直す
	/// </summary>
	public void BestHorseListUpdate()
	{
		if (friendData == null || friendData.UserData == null || horseBarArray == null)
		{
			Assertion.Assert(false);
			return;
		}

		// 表示するフレンドのベスト馬をサーバーから受け取る
		FriendConnector connector = new FriendConnector();
		connector.SendFriendBestHorse(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation,
			SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo, friendData.UserData.FriendId, NotifyBestHorse);
	}

	/// <summary>
	/// 受け取ったベスト馬をカテゴリーごとの行に出す (カードのない枠は空にする)
	/// </summary>
	protected void NotifyBestHorse(int result, List<UserHorseCard> horseList)
	{
		if (result != ConnectorBase.RESULT_NO_ERROR || horseList == null)
		{
			return;
		}

		for (int i = 0; i < horseBarArray.Length; i++)
		{
			if (horseBarArray[i] == null)
			{
				continue;
			}
			UserHorseCard card = null;
			// Reply entry i fills bar i. A missing entry or a CardID of 0 or less passes null, so
			// a 3-entry reply leaves bars 3 and up empty.
			if (i < horseList.Count && 0 < horseList[i].CardID)
			{
				card = horseList[i];
			}
			horseBarArray[i].SetMyBestHorseData(card, i);
		}
	}
}
