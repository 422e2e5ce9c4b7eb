/*
 * Builds the race plate list for the race title screen. Start reads the scene mode from GameInfo
 * (1 title, 2 team, 5 one-day) and counts the scheduled races. For each race it clones CopyObj
 * under OyaObj and fills the clone's SetDataID, label and plate texture, then hides the template
 * and repositions the grid. One-day mode instead picks rows of a limited-time table whose date
 * window contains the current time. Navigation toggles every child tweener once, and the first
 * tweener's finish callback calls NextScene or BackScene.
 */
using UnityEngine;

public class TitleRace : MonoBehaviour {

	UserInfo UserData;
	GameInfo GameData;

	/// <summary>
	/// Plate textures are named 03btn/03006000 followed by 1 + difficulty, so difficulty 0 gives
	/// 03btn/030060001.
	/// </summary>
	private static string PLATE_TEXTURE_ROOT = "03btn/";

	public GameObject TargetObject;
	[SerializeField]public UILabel TitleLabel; //  各ページのタイトル
	[SerializeField]public UILabel RaceLabel; //  各ページのレースラベル

	[SerializeField]public UITexture RaceGrand; // グレード
	[SerializeField]public UISprite ClearIcon;  // クリアフラグ

	public GameObject OyaObj; //親オブジェクト
	public GameObject CopyObj; //子オブジェクト
	[SerializeField]public UIGrid Grid; //グリッド設定

	GameObject[] retObj;

	UITweener[] UIAnim = new UITweener[10];
	bool checkNextScene;

	SetDataID SetData;

	bool Tutorial; //チュートリアルの有無

	AttachmentLabel AttachLabel;

	// Use this for initialization
	void Start () {
		int RaceTitle = 0; 
		int racingsize = 0;

		int retInt = 0;
		string RidingName = string.Empty;

		checkNextScene = false;

		//チュートリアル初期化
		Tutorial = false;



		// Replaces the preset array with every UITweener under TargetObject; tweenstart toggles
		// all of them and uses element 0 for the finish callback.
		UIAnim = TargetObject.GetComponentsInChildren<UITweener>();

		GameData = CommonObject.Instance.GameInformation;
		UserData = CommonObject.Instance.TargetUserInfo;

		TitleLabel.text = GameData.GetRaceTypeName (); //各ページのタイトル設定





		//称号レース
		if (GameData.GetSceneCheck () == 1) {
			//スケジュールチェック処理
			GameData.CheckTitleRaceSchedule ();
			racingsize = 0;
			// Schedule columns 1 to 10 hold race ids, with -1 marking an empty slot; racingsize
			// counts the filled ones.
			for (int i = 0; i < 10; i++) {
				//スケジュールリストの可変部分
				if (GameData.TitleData.TitleSchedule.GetInt (UserData.GetTitleRaceScheduleID (), (TitleScheduleTable.ValueIntKey)(1 + i)) != -1) {
					racingsize++;
				}
			}
		}

		//チームレース
		if (GameData.GetSceneCheck () == 2) {
			//スケジュールチェック処理
			GameData.CheckTeamRaceSchedule ();
			racingsize = 0;
			for (int i = 0; i < 10; i++) {
				//スケジュールリストの可変部分
				if (GameData.TeamData.TeamSchedule.GetInt (UserData.GetTeamRaceScheduleID (), (TeamScheduleTable.ValueIntKey)(1 + i)) != -1) {
					racingsize++;
				}
			}
		}

		//日替わりレース1Day
		if (GameData.GetSceneCheck () == 5) {
			//任意の日をグリッドに配置する
			OneDayTitleRaceOvject ();
		}

		//生成オブジェクトのリザルトの格納
		retObj = new GameObject[racingsize];


		
		//日替わりレース1Dayモード以外はレースから取得する
		if (GameData.GetSceneCheck () != 5) {
			// One-day mode skips this loop, since its plates come from OneDayTitleRaceOvject. This
			// walks the schedule in order and stops at the first empty slot. Race ids are 1-based,
			// so table lookups use RaceTitle - 1.
			for (int i = 0; i < racingsize; i++) {
				//称号レース
				if (GameData.GetSceneCheck () == 1) {
					//1番目～10番目
					if (1 + i <= 10 && GameData.TitleData.TitleSchedule.GetInt (UserData.GetTitleRaceScheduleID (), (TitleScheduleTable.ValueIntKey)(1 + i)) != -1) {
						RaceTitle = GameData.TitleData.TitleSchedule.GetInt (UserData.GetTitleRaceScheduleID (), (TitleScheduleTable.ValueIntKey)(1 + i));

						RidingName = GameData.TitleData.TitleManager.GetString (RaceTitle - 1); //レース名称
						retInt = 1 + GameData.TitleData.TitleManager.GetDifficulty (RaceTitle - 1); // プレート変更
					} else {
						break;
					}


				}

				//チームレース
				if (GameData.GetSceneCheck () == 2) {
					//1番目～10番目
					if (1 + i <= 10 && GameData.TeamData.TeamSchedule.GetInt (UserData.GetTeamRaceScheduleID (), (TeamScheduleTable.ValueIntKey)(1 + i)) != -1) {
						RaceTitle = GameData.TeamData.TeamSchedule.GetInt (UserData.GetTeamRaceScheduleID (), (TeamScheduleTable.ValueIntKey)(1 + i));
						
						RidingName = GameData.TeamData.TeamManager.GetString (RaceTitle - 1); //レース名称
						retInt = 1 + GameData.TeamData.TeamManager.GetDifficulty (RaceTitle - 1); // プレート変更

					} else {
						break;
					}
				}


				// Each clone is parented to OyaObj at unit scale and receives the race id, name
				// and plate texture for its difficulty.
				retObj [i] = (GameObject)Object.Instantiate (CopyObj,Vector3.right,Quaternion.identity);
				retObj[i].transform.parent = OyaObj.transform;
				retObj[i].transform.localScale = new Vector3(1,1,1);
				
				SetData = retObj[i].GetComponent<SetDataID>();
				SetData.RaceSetDataID(RaceTitle);
				
				//レースタイトル
				AttachLabel = retObj[i].GetComponent<AttachmentLabel> ();
				AttachLabel.SetTextStr (RidingName);

				UITexture t = retObj[i].GetComponentInChildren<UITexture>();
				if (t != null) {
					UITextureUtil.BindTexture (t, PLATE_TEXTURE_ROOT + "03006000"+retInt);
				}
			}

		}



		//複製元のオブジェクトを非表示に
		CopyObj.SetActive (false);
		//オブジェクトの配置設定
		Grid.repositionNow = true;


		//称号レースチュートリアル
		if (GameData.GetSceneCheck () == 1 && TutorialController.CheckTutorialHelp (TutorialController.TITLE_RACE_0)) {
			// Tutorial dialogs open only while TutorialController reports that help as still
			// pending.
			Tutorial = true;
			TutorialAnnounce(TutorialController.TITLE_RACE_0);
		}

		//チームレースチュートリアル
		if (GameData.GetSceneCheck () == 2 && TutorialController.CheckTutorialHelp (TutorialController.TEAM_RACE_0)) {
			Tutorial = true;
			TutorialAnnounce(TutorialController.TEAM_RACE_0);
		}

		//日替わりレース(days1)チュートリアル
		if (GameData.GetSceneCheck () == 5 && TutorialController.CheckTutorialHelp (TutorialController.DAY1_RACE_0)) {
			TutorialAnnounce(TutorialController.DAY1_RACE_0);
		}


	}
	
	// Update is called once per frame
	void Update () {
		
	}




	//アニメーション命令文
	private void NextPage(){
		tweenstart ("NextScene");
	}

	//アニメーション命令文
	private void BackPage(){
		string scene = "BackScene";
		
		tweenstart (scene);
	}
	
	//アニメーション命令文
	private void tweenstart(string name)
	{
		// checkNextScene makes navigation one-shot, so another button press during the transition
		// is ignored.
		if(!checkNextScene)
		{
			checkNextScene = true;
			for (int i = 0; i < UIAnim.Length; i++) {
				UIAnim [i].Toggle ();
			}

			// When the first tweener finishes, NextScene or BackScene is called by name on the
			// object named TitleRaceObject.
			UIAnim[0].eventReceiver = GameObject.Find ("TitleRaceObject");

			UIAnim[0].callWhenFinished = name;
		}
	}

	//スタートボタン押下処理
	private void NextScene(){
		//称号レース
		if (GameData.GetSceneCheck () == 1) {
			SceneChanger.ChangeScene("TiRaceList");
		}

		//チームレース
		if (GameData.GetSceneCheck () == 2) {
			SceneChanger.ChangeScene("TeRaceList");
		}

		//日替わりレース1Dayモード
		if (GameData.GetSceneCheck () == 5) {
			SceneChanger.ChangeScene("TiRaceList");
		}

		// The WinFive check runs after the mode checks, so a WinFive race also requests
		// EvRaceList.
		if (GameData.IsWinFiveRace ()) {
			SceneChanger.ChangeScene ("EvRaceList");
		}

	}

	
	//バックボタン数と処理
	private void BackScene(){
		SceneChanger.ChangeScene("RaceMenu");
	}
	
	
	//条件外で戻る
	private void ExceptionBack(){
		SceneChanger.ChangeScene("HorseBoxList");
	}

	//チュートリアル関数
	private void TutorialAnnounce(int tutorial_key)
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption ();
		CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption ();
		btn.Text = "閉じる";
		btn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		// The help is marked complete on close only when CommonObject.GetTutorialCheck allows it.
		btn.OnPushButton = delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			target.Close ();
			//チュートリアル管理呼び出し
			if (CommonObject.GetTutorialCheck ()) {
				TutorialController.SetTutorialHelpCompletion (tutorial_key);
			}
			return true;
		};
		option.ButtonOptionList.Add (btn);
		CommonObject.OpenTutorialDialog (tutorial_key, 0, true, option);
	}



	//日替わりレース1Dayモードオプション
	private void OneDayTitleRaceOvject(){
		GameObject[] retObj;

		bool flag = false;
		string name = string.Empty;

		// The limited-time table is loaded on each call. Row i gives a name through GetString(i),
		// start and end dates in columns 1 and 2, and a difficulty.
		TitleManagerLimitedTimeTable OneDayData = new TitleManagerLimitedTimeTable ();
		OneDayData.Load ("Table/Download/TitleManagerLimitedTime", true); //ファイル読み込み
		
		string startget = string.Empty;
		string endget = string.Empty;

		//配列の初期化
		retObj = new GameObject[OneDayData.Getelements ()];
		
		//days1の日時を取得する
		System.DateTime dt1, dt2;
		for (int i = 0; i < OneDayData.Getelements (); i++) {
			flag = false;
			
			//取得する 時間は５時と指定されているので
			//日時取得をDateTimeのParseで取得する
			//一定の時間でファイルを読み込む
			startget = OneDayData.GetString (i,1) + " 05:00:00";
			endget = OneDayData.GetString (i,2) + " 04:59:59";
			
			dt1 = System.DateTime.Parse (startget);
			dt2 = System.DateTime.Parse (endget);
			
			
			//デバック環境と分けている
			//デバック用
			if (Debug.isDebugBuild) {
				if (dt1 <= GameData.DebugRaceTimeData && GameData.DebugRaceTimeData <= dt2)
					flag = true;
			}
			//実働用
			else {
				//サーバー時間を取ってくる
				if (dt1 <= GameData.BaseTime.ServerNow && GameData.BaseTime.ServerNow <= dt2)
					flag = true;
			}

			if (flag) {
				
				//名前の取得
				name = OneDayData.GetString (i);
				
				// Clones are stored at the row index and receive that 0-based row index as their
				// id; OneDayRaceSetDataID also sets OneDay to 1.
				retObj [i] = (GameObject)Object.Instantiate (CopyObj, Vector3.right, Quaternion.identity);
				retObj [i].transform.parent = OyaObj.transform;
				retObj [i].transform.localScale = new Vector3 (1, 1, 1);
				
				SetData = retObj [i].GetComponent<SetDataID> ();
				
				SetData.OneDayRaceSetDataID (i);
				
				//レースタイトル
				AttachLabel = retObj [i].GetComponent<AttachmentLabel> ();
				AttachLabel.SetTextStr (name);
				
				UITexture t = retObj[i].GetComponentInChildren<UITexture>();
				if (t != null) {
					int retInt = 1 + OneDayData.GetDifficulty (i); // プレート変更
					UITextureUtil.BindTexture (t, PLATE_TEXTURE_ROOT + "03006000"+retInt);
				}
			}
		}
		
	}
	
}
