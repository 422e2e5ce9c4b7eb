/*
 * Holds one race entry's id and one-day flag on a list item; TitleRace sets them while building
 * the list. When the item is pushed, the values are copied to the target user.
 */
using UnityEngine;

public class SetDataID : MonoBehaviour {
	
	public int DataId;
	public int OneDay;
	public UILabel ClearLabel;
	public UISprite ClearSprite;

	//周回タイマー
	public UILabel TimeLabel;
	private int DayHours;
	private int DayMinutes;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Id is 1-based, so flag lookups use Id - 1. The clear label shows the title-race flag in mode
	/// 1 and the team-race flag in mode 2. OneDay 0 marks a regular race.
	/// </summary>
	public void RaceSetDataID(int Id){
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		GameInfo gameData = CommonObject.Instance.GameInformation;

		//称号レース
		if (gameData.GetSceneCheck () == 1) {
			//クリアフラグ
			ClearLabel.enabled = userData.GetTitleRaceClearFlag (Id - 1);
		}
		//チームレース
		if (gameData.GetSceneCheck () == 2) {
			//クリアフラグ
			ClearLabel.enabled = userData.GetTeamRaceClearFlag (Id - 1);
		}

		OneDay = 0;

		//候補Id
		DataId = Id;

	}

	/// <summary>
	/// Hands the stored id and one-day flag to the target user; whatever opens the next scene reads
	/// them there.
	/// </summary>
	void PushSetDataId(){
		UserInfo userData = CommonObject.Instance.TargetUserInfo;

		userData.SetRaceManagerID (this.DataId);
		userData.SetOneDayRace (this.OneDay);
	}

	public void OneDayRaceSetDataID(int Id){
		UserInfo userData = CommonObject.Instance.TargetUserInfo;
		GameInfo gameData = CommonObject.Instance.GameInformation;
		
		//周回タイマー
		if (TimeLabel == true) {
			TimeLabel.enabled = true;	
			// Counts down to 04:59. At 10:15 the label gives 28 - 10 = 18 hours and 59 - 15 = 44
			// minutes; at 02:30, 26 hours wraps to 2, giving 2:29.
			DayHours = 28 - gameData.BaseTime.Now.TimeOfDay.Hours;
			DayMinutes = 59 - gameData.BaseTime.Now.TimeOfDay.Minutes;
			
			if (DayHours >= 24) {
				DayHours -= 24;	
			}	
		}

		//日替わりレース1Dayモード
		if (gameData.GetSceneCheck () == 5) {
			//任意のオブジェクトを非表示にする
			ClearLabel.enabled = false;
		}

		OneDay = 1;

		//候補Id
		DataId = Id;
	}
	// Update is called once per frame
	void Update () {
		//周回タイマー
		if(TimeLabel == true &&  OneDay == 1){
			// Recomputed every frame for one-day entries so the label keeps counting down.
			DayHours = 28 - CommonObject.Instance.GameInformation.BaseTime.Now.TimeOfDay.Hours;
			DayMinutes = 59 - CommonObject.Instance.GameInformation.BaseTime.Now.TimeOfDay.Minutes;

			if (DayHours >= 24) {
				DayHours -= 24;	

			}
			TimeLabel.text = (DayHours + ":" + DayMinutes);
			
		}	
	}
}
