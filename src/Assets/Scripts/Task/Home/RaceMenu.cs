/*
 * Builds the race menu. Start resets leftover race and reward state, shows the menu entries the
 * user can use, and may open a tutorial dialog. SettTweenstart then stacks the visible entries
 * from the top. Picking an entry calls tweenstart, which records a scene index in GameData and
 * plays every visible entry's tween in reverse. When the last tween finishes, NextScene loads the
 * matching MoveScene name. checkNextScene lets only the first pick go through. Update runs the
 * one-day countdown through SetTime and writes the debug time label.
 */
using UnityEngine;
using System;

public class RaceMenu : MonoBehaviour {
	/// <summary>
	/// Array indexes into RaceMenuObj and UIAnim, from top to bottom. Both arrays need at least
	/// RACE_MENU_OBJ_MAX entries.
	/// </summary>
	private const int RACE_MENU_OBJ_ONEDAY		= 0;
	private const int RACE_MENU_OBJ_HISTORY 	= 1;
	private const int RACE_MENU_OBJ_TITLE 		= 2;
	private const int RACE_MENU_OBJ_TEAM 		= 3;
	private const int RACE_MENU_OBJ_ARIMA 		= 4;
	private const int RACE_MENU_OBJ_WINFIVE		= 5;
	private const int RACE_MENU_OBJ_MAX 		= 6; 
	
	private const int START_POS_Y				= 280;
	private const int MOVE_POS_Y				= 115;
	private GameInfo	GameData;
	private UserInfo	UserData;
	public  GameObject	TargetObject;
	public  GameObject[]	RaceMenuObj;
	public  TweenPosition[]	UIAnim;
	public  GameObject[] HightlightObject;
	public	TutorialScreen tutorialScreen;
	public	UILabel			DreamLabel;
	public  UILabel      TimeText;
	public	UILabel			DebugLabel;
	
	bool checkNextScene;
	bool TimeCheck;
	/// <summary>
	/// Indexed by the value passed to tweenstart, not by the constants above: 0 history, 1 title, 2
	/// team, 3 dream, 4 event, 5 one-day, 6 Arima.
	/// </summary>
	protected string[] MoveScene = new string[]{
		"RaceHorseList",
		"TitleRace",
		"TitleRace",
		"DreamRace",
		"EventRace",
		"TitleRace",
		"RaceHorseList",
		
	};
	
	private string[] DreamName = new string[]{
	"チャレンジレース",
	"スペシャルレース",
	"ドリームレース"
	};
	
	// 初期化
	void Start () {	
		checkNextScene = false;
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		
		GameData.CleanRaceData();
		GameData.ResetOneDayRouletteKeepInfo();
		
		GameData.SetRaceResult(0);
		UserData.ClearCardListRaceData();
		UserData.SetUnderAdvanceRace(-1);
		UserData.RemunerationStorage.Clear();
		UserData.Set_Get_Remuneration_check_Data(false);		
		UserData.Set_HistoryGet_Remuneration_Point_Data(0);
		
		// History always shows. Title and team need mission 3, or all of missions 0, 1 and 2.
		RaceMenuObj[ RACE_MENU_OBJ_HISTORY ].SetActive(true);
		if(UserData.MissionFlagCheck(3) ||
		  (UserData.MissionFlagCheck(0) && UserData.MissionFlagCheck(1) && UserData.MissionFlagCheck(2))) {
			RaceMenuObj[ RACE_MENU_OBJ_TITLE	].SetActive(true);
			RaceMenuObj[ RACE_MENU_OBJ_TEAM		].SetActive(true);
		}
		// 1Dayレース確認
		if(UserData.RouletteBonusList.IsOpenOneDayRace()) {
			// TimeCheck switches on the countdown in SetTime, and NextOneDay requires it.
			TimeCheck = true;
			RaceMenuObj[ RACE_MENU_OBJ_ONEDAY ].SetActive(true);
		}
		if(CheckArimaRace()) {
			RaceMenuObj[ RACE_MENU_OBJ_ARIMA	].SetActive(true);
		}
		// The WinFive entry is shown whenever the array exists, and its WinFive flags are cleared
		// each time the menu opens.
		if(RaceMenuObj != null) {
			GameData.SetWinFiveRace(false);
			GameData.SetWinFiveConnection(false);
			RaceMenuObj[ RACE_MENU_OBJ_WINFIVE	].SetActive(true);
		}
		
		if(!TutorialController.CheckTutorialComplete()) {
				// Each branch sets a HightlightType, and TutorialAnnounce uses it to pick the
				// HightlightObject index and the button collider.
				if(TutorialController.CheckTutorialProgression(TutorialController.RACE_MENU_0)) {
					TutorialAnnounce(TutorialController.RACE_MENU_0, 0);
				}else if(TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_0)) {
					TutorialController.SetTutorialSectionProgress( TutorialController.HOME_0, TutorialController.HISTORY_RACE_LIST_3 );
					TutorialController.SetTutorialProgressionDB();	
					TutorialAnnounce(TutorialController.HORSE_STRENGTH_0, 1);
				}
		}
		
		if(UserData.CheckHistoryRaceClear()) {
		}
		
		
		SettTweenstart();
	}
	
	void Update() {
		SetTime();
		if(Debug.isDebugBuild && DebugLabel != null) {
			// Debug builds only; this shows GameData.DebugRaceTimeData as a date line and a time
			// line.
			DebugLabel.text = "現在設定\n"+GameData.DebugRaceTimeData.ToString("yyyy年MM月dd日") + "\n"+GameData.DebugRaceTimeData.ToString("HH時mm分");
		}
	}
	
	//-------------------------------------------------------------
	// Event処理
	//-------------------------------------------------------------
	// -------------------------------------------
	//　ヒストリーレース画面を開く
	// -------------------------------------------
	void NextHistory() {
		tweenstart(0);
		SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Set_HistoryGet_Remuneration_Point_Data(0);
		// Sort type 9 is set for the next screen.
		GameData.SortType = 9;
	}

	// -------------------------------------------
	//　タイトルレース画面を開く
	// -------------------------------------------
	void NextTitle() {
		tweenstart(1);
	}
	// -------------------------------------------
	//　チームレース画面を開く
	// -------------------------------------------
	void NextTeam() {
		tweenstart(2);
	}
	// -------------------------------------------
	//　ドリームレース画面を開く
	// -------------------------------------------
	void NextDream() {
		tweenstart(3);
	}
	// -------------------------------------------
	//　有馬記念レース画面を開く
	// -------------------------------------------
	void NextArima() {
		tweenstart(6);
	}
	// -------------------------------------------
	//　イベントレース画面を開く
	// -------------------------------------------
	void NextEvent() {
		// Also set again in NextScene once the event scene loads.
		if(GameData != null)GameData.SetWinFiveConnection(true);
		tweenstart(4);
	}
	// -------------------------------------------
	//　1Dayレース画面を開く
	// -------------------------------------------
	void NextOneDay() 
	{
		// The roulette check and TimeCheck both have to hold; SetTime clears TimeCheck when the
		// window ends.
		if(UserData.RouletteBonusList.IsOpenOneDayRace() && TimeCheck == true) {
			tweenstart(5);
		}else {
			CommonObject.OpenCommonDialog(string.Empty, "１Ｄａｙレースは\n終了しております");
		}
	}
	
	void SettTweenstart() {
		int count2=0;
		for(int i=0;i<RACE_MENU_OBJ_MAX;i++) {
			
			if(RaceMenuObj[i].activeSelf) {
				// Visible entries get positions and delays by their order among visible ones.
				// Example: three visible entries get y 280, 165 and 50 and delays 0.05, 0.10 and
				// 0.15. The to.y value copies the new from.y, so the tween moves only along x.
				UIAnim[i].delay = (0.05f+(0.05f*count2)); 				
				UIAnim[i].from = new Vector3(UIAnim[i].from.x,START_POS_Y-(MOVE_POS_Y*count2),UIAnim[i].from.z);
				UIAnim[i].to  = new Vector3(UIAnim[i].to.x,UIAnim[i].from.y,UIAnim[i].to.z);
				count2++;
			}
		}
	}
	// 移動用のメニュー演出
	void tweenstart(int num) {
		// The count of visible entries drives the reversed delays below.
		int count=0;
		for(int i2=0;i2<RACE_MENU_OBJ_MAX;i2++) {
			if(RaceMenuObj[i2].activeSelf){			
				count++;
			}
		}
		if(!checkNextScene) {
			checkNextScene=true;
			checkNextScene=true;
			// オブジェクトが表示しているもの判定
 			for(int i=RACE_MENU_OBJ_MAX-1;i>=0;i--) {
				if(RaceMenuObj[i].activeSelf) {
					// Each delay is mirrored so exit order runs opposite to entry. With three
					// visible entries, delays 0.05, 0.10 and 0.15 become 0.15, 0.10 and 0.05.
					UIAnim[i].delay = (0.05f*count)+ 0.05f  - UIAnim[i].delay;
					UIAnim[i].Toggle();
				}
			}
			GameData.SetSceneCheck(num);
			// The finish callback goes on the top visible entry: one-day if shown, otherwise
			// history. After the mirroring that entry has the longest delay.
			if(RaceMenuObj[RACE_MENU_OBJ_ONEDAY].activeSelf) {
				UIAnim[RACE_MENU_OBJ_ONEDAY].callWhenFinished="NextScene";
			}else {
				UIAnim[RACE_MENU_OBJ_HISTORY].callWhenFinished="NextScene";
			}
		}
	}
	
	void NextScene() {
		if(checkNextScene == true)
		{
			// Uses the index saved by tweenstart, so it depends on tweenstart having run first.
			SceneChanger.ChangeScene(MoveScene[GameData.GetSceneCheck()]);
			if(GameData != null)if(GameData.GetSceneCheck() == 4)GameData.SetWinFiveConnection(true);
		}
	}
	
	// -------------------------------------------
	// チュートリアルをTipsに変更
	// -------------------------------------------
	void TutorialAnnounce(int tutorial_key, int HightlightType) {
		CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption bt = new CommonDialogController.DialogButtonOption();
		bt.Text = "閉じる";
		bt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		bt.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>{
			target.Close();
			
			// Type 0 gets a "bottom" highlight and any other type gets "top".
			string typeString = "top";
			if(HightlightType == 0) {
				typeString = "bottom";
			}
			CommonObject.CreateHightlight(HightlightObject[HightlightType],typeString);
			tutorialScreen.gameObject.SetActive(true);
			tutorialScreen.SetButtonCollide(HightlightType);
			// Progress is saved only when the close button is pressed.
			GameData.SetTutorialProgression(tutorial_key);
			return true;
		};
		dialogOption.ButtonOptionList.Add(bt);
		CommonObject.OpenTutorialDialog(tutorial_key, 0, false, dialogOption);
	}
	private void SetTime()
	{
		if(TimeText != null && TimeCheck)
		{
			// Hours are counted down from 28 and wrap by 24. At server 23:30 this gives hh 5 and
			// mm 29, shown as "あと5:29". At 02:10 it gives 26, wrapped to 2.
			int hh = (int)(28 - SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.BaseTime.ServerNow.TimeOfDay.Hours);
			int mm = (int)(59 - SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.BaseTime.ServerNow.TimeOfDay.Minutes);
			
			if(28-(int)(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.BaseTime.ServerNow.TimeOfDay.Hours) >= 24)
			{
				hh -= 24;
			}
			TimeText.text = "あと" + hh + ":" + string.Format("{0:d2}", mm);
			// At server 05:00 hh is 23 and mm is 59, so the countdown stops and its label hides.
			// It also stops as soon as the one-day race closes.
			if(hh==23 && mm == 59) {
				TimeCheck = false;
				TimeText.enabled = false;
			}
			else if(!UserData.RouletteBonusList.IsOpenOneDayRace()) {
				TimeCheck = false;
				TimeText.enabled = false;
			}
		}
	}
	private bool CheckArimaRace()
	{
		// The Arima entry needs a finished tutorial and a server time inside a fixed window. The
		// start is included and the end is excluded.
		if(TutorialController.CheckTutorialComplete()== true) {
			DateTime mi = new DateTime(2013,12,11,00,00,00);
			DateTime ma = new DateTime(2013,12,24,14,00,00);
			TimeSpan max = ma -mi;
			TimeSpan check = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.BaseTime.ServerNow - mi;
			
			if(check >= TimeSpan.Zero && max > check){
				return true;
			}
		
		}
		return false;
	}

}
