/*
 * Copies the user's name, level, friend count as count/max, friend points and invite code into the
 * panel labels. A null user only triggers the assertion, and labels that are not assigned are
 * skipped.
 */
using UnityEngine;

/// <summary>
/// フレンド画面の自分の情報 (名前・レベル・フレンド数・フレンドポイント・招待ID).
/// </summary>
public class FriendInfoPanel : MonoBehaviour
{
	public UILabel UserNameLabel;
	public UILabel LevelLabel;
	public UILabel FriendNumLabel;
	public UILabel FriendPointLabel;
	public UILabel InviteCodeLabel;

	/// <summary>
	/// ユーザーの情報を表示する
	/// </summary>
	public void SetInfoPanel(UserInfo userData)
	{
		if (userData == null)
		{
			Assertion.Assert(false);
			return;
		}

		if (UserNameLabel != null)
		{
			UserNameLabel.text = userData.UserName;
		}
		if (LevelLabel != null)
		{
			LevelLabel.text = "Lv." + userData.Level;
		}
		if (FriendNumLabel != null)
		{
			// For example, 12 friends with a limit of 30 shows "12/30".
			FriendNumLabel.text = userData.FriendNum + "/" + userData.FriendMax;
		}
		if (FriendPointLabel != null)
		{
			FriendPointLabel.text = userData.FriendPoint.ToString();
		}
		if (InviteCodeLabel != null)
		{
			InviteCodeLabel.text = userData.InviteCode;
		}
	}
}
