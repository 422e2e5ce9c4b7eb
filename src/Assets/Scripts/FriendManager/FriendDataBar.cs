/*
 * Shows one friend row and remembers what was shown so a tap can act on it. Both SetFriendUserData
 * overloads first run SetUserData, which stores the friend and scene and fills in name and level.
 * One overload then prints the stored last-login text; the other turns it into elapsed time
 * against an estimated current server time. In the race-ability scene, OnClick puts this friend
 * and rentalAbilityId into the shared GameInfo; in other scenes it fills FriendData's static
 * fields for the friend data screen.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// フレンド一覧の一行 (フレンドの名前・レベル・最終ログイン).
/// レース用の一覧では、借りられるアビリティも表示する.
/// </summary>
public class FriendDataBar : MonoBehaviour
{
	// 最終ログイン日時の書式
	private const string LAST_LOGIN_FORMAT = "yyyy/MM/dd HH:mm:ss";

	// ユーザー名
	public UILabel UserNameLabel;

	// レベル
	public UILabel LevelLabel;

	// 最終ログイン
	public UILabel LastLoginLabel;

	// 借りられるアビリティ
	public UILabel AbilityLabel;

	// 行の背景 (偶数行・奇数行で交互に出す)
	public GameObject[] BarPanelArray;

	// 表示中のフレンド
	public FriendUserData UserData { get; protected set; }

	// 表示中のシーン
	protected Friend.FRIEND_SCENE sceneType;

	// 借りられるアビリティのID
	protected int rentalAbilityId = -1;

	/// <summary>
	/// 行の背景を切り替える (番号の背景だけを出す)
	/// </summary>
	public void SetFriendBarPanel(int index)
	{
		if (BarPanelArray == null)
		{
			return;
		}
		for (int i = 0; i < BarPanelArray.Length; i++)
		{
			if (BarPanelArray[i] != null)
			{
				// Only the background whose index matches stays active, so an index outside the
				// array hides all of them.
				BarPanelArray[i].SetActive(i == index);
			}
		}
	}

	/// <summary>
	/// フレンドのデータを表示する (最終ログインは日時のまま)
	/// </summary>
	public void SetFriendUserData(FriendUserData data, Friend.FRIEND_SCENE scene)
	{
		if (!SetUserData(data, scene))
		{
			return;
		}
		if (LastLoginLabel != null)
		{
			LastLoginLabel.text = data.LastLogin;
		}
	}

	/// <summary>
	/// フレンドのデータを表示する (最終ログインはサーバー時間から見た経過時間)
	/// </summary>
	/// <param name="serverTime">取得したサーバー時間</param>
	/// <param name="getServerTime">サーバー時間を取得した端末の時刻</param>
	public void SetFriendUserData(FriendUserData data, Friend.FRIEND_SCENE scene, DateTime serverTime, DateTime getServerTime)
	{
		if (!SetUserData(data, scene))
		{
			return;
		}
		if (LastLoginLabel != null)
		{
			DateTime lastLogin;
			// Text not exactly in the yyyy/MM/dd HH:mm:ss form falls back to the raw string.
			if (DateTime.TryParseExact(data.LastLogin, LAST_LOGIN_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastLogin))
			{
				// 今のサーバー時間 = 取得したサーバー時間 + 取得してからの経過
				DateTime serverNow = serverTime + (DateTime.Now - getServerTime);
				// Suppose the server time was 12:00 when the device read 11:50, and the device now
				// reads 11:55. The estimated server time is then 12:05, so a 10:05 login shows
				// "2時間前".
				LastLoginLabel.text = GetElapsedText(serverNow - lastLogin);
			}
			else
			{
				LastLoginLabel.text = data.LastLogin;
			}
		}
	}

	/// <summary>
	/// 行を押した処理 (フレンドデータ画面に出すフレンドと戻り先を渡す)
	/// レース用の一覧では、このフレンドのアビリティを借りて出走する (選択枠をこの行へ)
	/// </summary>
	void OnClick()
	{
		if (UserData == null)
		{
			return;
		}
		if (sceneType == Friend.FRIEND_SCENE.FRIEND_RACE_ABILITY)
		{
			GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			// Stored even when it is still -1 because SetRentalFriendAbility was never called.
			gameInfo.UseFriendAbility = rentalAbilityId;
			gameInfo.AbilityRentalUser = UserData;
			AbilityFriendManager.TargetGameObject = gameObject;
			return;
		}
		FriendData.UserData = UserData;
		FriendData.FriendId = UserData.FriendId;
		// From the friend main list the back scene is empty; from any other scene the currently
		// loaded level name is kept as the place to return to.
		FriendData.BackScene = sceneType == Friend.FRIEND_SCENE.FRIEND_MAIN ? string.Empty : Application.loadedLevelName;
	}

	/// <summary>
	/// 借りられるアビリティを表示する
	/// </summary>
	public void SetRentalFriendAbility(int abilityId)
	{
		rentalAbilityId = abilityId;
		if (AbilityLabel == null)
		{
			return;
		}
		CAbility.AbilityData abilityData = CAbility.getAbiData((HorseTable.ABI)abilityId);
		// abilityId is cast directly to HorseTable.ABI, and when no data is found the label is
		// cleared.
		AbilityLabel.text = abilityData == null ? string.Empty : abilityData.name;
	}

	// 名前とレベルを表示し、データを覚える
	private bool SetUserData(FriendUserData data, Friend.FRIEND_SCENE scene)
	{
		if (data == null)
		{
			Assertion.Assert(false);
			return false;
		}
		UserData = data;
		sceneType = scene;

		if (UserNameLabel != null)
		{
			UserNameLabel.text = data.UserName;
		}
		if (LevelLabel != null)
		{
			LevelLabel.text = "Lv." + data.Level;
		}
		return true;
	}

	// 最終ログインからの経過を「○日前」「○時間前」「○分前」にする
	private static string GetElapsedText(TimeSpan elapsed)
	{
		if (elapsed.TotalDays >= 1.0)
		{
			return (int)elapsed.TotalDays + "日前";
		}
		if (elapsed.TotalHours >= 1.0)
		{
			return (int)elapsed.TotalHours + "時間前";
		}
		// Values are truncated, so 1.9 days shows "1日前". Under an hour shows whole minutes, and a
		// negative span (a login later than the estimated server time) shows "0分前".
		return Math.Max(0, (int)elapsed.TotalMinutes) + "分前";
	}
}
