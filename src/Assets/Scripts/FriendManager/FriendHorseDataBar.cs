/*
 * Shows one friend horse offered for a race and lends it on tap. SetFriendHorseData stores the
 * card and fills in image, name, level, rarity sprite and owner name. It also shows a turf or dirt
 * strength that FreeHandy computes from the card alone. SetFriendUserData stores the owner
 * separately. OnClick writes both into GameInfo at the FrendInRace slot, so the owner must be set
 * first for HorseRentalUser to be filled.
 */
using UnityEngine;

/// <summary>
/// レースで借りるフレンド馬の一行 (馬の画像・名前・レベル・レア度・強さ、持ち主の名前).
/// </summary>
public class FriendHorseDataBar : MonoBehaviour
{
	// ダートのカテゴリー (FriendListHorse.CATEGORY_TYPE_DIRT)
	private const int CATEGORY_TYPE_DIRT = 5;

	// 馬画像
	public UITexture HorseImage;

	// 馬の名前
	public UILabel HorseName;
	public UISprite HorseRarity;

	// レベル表示
	public UILabel HorseLevel;

	// 強さ (レースが芝なら芝、ダートならダート)
	public UILabel tuyosa;

	// 持ち主の名前
	public UILabel OwnerName;

	// 馬の持ち主
	protected FriendUserData friendUserData;

	// 表示している馬
	protected UserHorseCard horseCard;

	/// <summary>
	/// フレンド馬を表示する
	/// </summary>
	/// <param name="sortType">並び替えの種類 (今は使わない)</param>
	/// <param name="raceCategory">レースのカテゴリー</param>
	public void SetFriendHorseData(UserHorseCard horseData, int sortType, string userName, int raceCategory)
	{
		if (horseData == null)
		{
			Assertion.Assert(false);
			return;
		}
		horseCard = horseData;

		if (HorseImage != null)
		{
			// The returned texture replaces the field, so later calls use whatever
			// SetSpriteCardImage gives back.
			HorseImage = HorceCardTexture.SetSpriteCardImage(HorseImage, horseData.ImageFileNo);
		}
		if (HorseName != null)
		{
			HorseName.text = HorseTable.GetHorseName(horseData.HorseDataTableID);
		}
		if (HorseLevel != null)
		{
			HorseLevel.text = "Lv." + horseData.Level;
		}
		if (HorseRarity != null)
		{
			HorseRarity.spriteName = "04003000" + horseData.Rera;
		}
		if (tuyosa != null)
		{
			FreeHandy freeHandy = new FreeHandy(new FreeHandy.InitData() { userHorseCard = horseData });
			if (raceCategory == CATEGORY_TYPE_DIRT)
			{
				// Dirt races show getBaseStrength(false); every other category shows the turf
				// value.
				tuyosa.text = "ダ " + freeHandy.getBaseStrength(false);
			}
			else
			{
				tuyosa.text = "芝 " + freeHandy.getBaseStrength(true);
			}
		}
		if (OwnerName != null)
		{
			OwnerName.text = userName;
		}
	}

	/// <summary>
	/// 馬の持ち主を覚える
	/// </summary>
	public void SetFriendUserData(FriendUserData data)
	{
		friendUserData = data;
	}

	/// <summary>
	/// タップ: この馬を借りて、レースのフレンド馬の枠 (GameInfo.FrendInRace) に入れる
	/// </summary>
	protected void OnClick()
	{
		GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		// Beeps and changes nothing when no card is shown or FrendInRace is not a valid index into
		// SelectingHorseCard, for example -1 or a value equal to its Count.
		if (horseCard == null || gameInfo.FrendInRace < 0 || gameInfo.SelectingHorseCard.Count <= gameInfo.FrendInRace)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP);
			return;
		}
		gameInfo.SelectingHorseCard[gameInfo.FrendInRace] = horseCard;
		// Set together with the horse, so a tap before SetFriendUserData stores a null owner.
		gameInfo.HorseRentalUser = friendUserData;
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE);
	}
}
