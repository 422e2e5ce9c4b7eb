/*
 * Builds and runs the home screen. Start pulls the shared user and game state from the
 * CommonObject singleton and handles the early exits first: the return to the one-day roulette,
 * the tutorial suspension check and resuming a race. It then fills in team counts, the mission
 * panel, dream race locks and medals, and runs the tutorial dialogs if the tutorial is not done.
 * Menu buttons go through NextScene, which starts the two tweens, stores the target in SceneName
 * and lets the LeftPos finish callback call SceneChang. Tutorial dialogs share
 * HomeTutorialProgression as a page counter and chain through button callbacks. Server requests
 * chain the same way: notice, then rental points, then item box count, then friend count.
 */
using UnityEngine;
using System;

/// <summary>
/// A MonoBehaviour, so Unity calls Awake before Start. The public fields are scene references and
/// must be set before Start indexes them.
/// </summary>
public class HomeScreen : MonoBehaviour
{
	/// <summary>
	/// Step added to a tutorial page index to get the next page. TutorialLastAnnounce uses it both
	/// to look ahead and to advance.
	/// </summary>
	private const int TUTORIAL_NEXT_COUNT = 1; //! チュートリアルの「次へ」進行数
	/// <summary>
	/// Page index the TutorialLastAnnounce counter must pass before horse-specific pages start. It
	/// is also the page stride per horse: with 3 and a step of 1, the horse blocks begin at 4, 7
	/// and 10, and the shared ending begins at (3+1)*3+1 = 13.
	/// </summary>
	private const int TUTORIAL_START_CHECK = 3; //! チュートリアルスタートチェック進行度

	/// <summary>
	/// Button index passed to tutorialScreen.SetButtonCollide when the first home tutorial
	/// finishes. The stamina tutorial passes 1 instead.
	/// </summary>
	private const int TUTORIAL_HOME_NEXT_BUTTON = 0;

	/// <summary>
	/// DreamRace entries below this index are always activated. Entries at this index or above
	/// appear only when the user's dream level and the advance value allow them.
	/// </summary>
	private const int DREAMRACE_UNLOCK_LEVEL = 4; //! 常に表示するドリームレースの数

	/// <summary>
	/// Recorded with SetSceneCheck before entering DreamRace. ReturnRace compares UnderAdvanceRace
	/// against it to send a finished dream race back to DreamRace.
	/// </summary>
	private const int DREAMRACE_INDEX = 3; //! ドリームレースのレース番号

	/// <summary>
	/// Cached in Start. ReturnRace fetches both again if they are still null.
	/// </summary>
	private UserInfo UserData = null;
	private GameInfo GameData = null;
	/// <summary>
	/// Target of the pending scene change. NextScene sets it, and SceneChang reads it once the
	/// tween ends.
	/// </summary>
	private string SceneName = null;
    /// <summary>
    /// The two tweens that move the panels out. NextScene treats a disabled RightPos as "no
    /// transition running".
    /// </summary>
    public TweenPosition LeftPos = null;
	public TweenPosition RightPos = null;
	public UILabel CardNum = null;
	public UILabel Mission = null;
	/// <summary>
	/// Indexed by category from SPRINT to CLASSIC. SetHomeMyTeam stores the texture returned by
	/// SetSpriteCardImage back into each slot.
	/// </summary>
	public UITexture[] HorceTexture = null;
	/// <summary>
	/// Indexed by category, like HorceTexture, so it needs a slot for every category up to CLASSIC.
	/// </summary>
	public UILabel[] CategoryHorseNum = new UILabel[8];
	public UISprite[] MissonMedal = new UISprite[8];
	/// <summary>
	/// Indexed by dream level. Only the current level's label is enabled, showing "cleared/7".
	/// </summary>
	public UILabel[] CategoryClearNum = new UILabel[8];
	/// <summary>
	/// Indexed by DreamLevel SPLIT, SPECIAL and EVOLUTION. A lock is hidden once the user has
	/// passed that tier and its mission group is cleared.
	/// </summary>
	public UISprite[] LockSprite = new UISprite[3];
	/// <summary>
	/// Start walks this array and indexes MissonMedal with the same index. MissonMedal therefore
	/// needs an entry for every index below DreamUserLevel.
	/// </summary>
	public GameObject[] DreamRace = null;
	public GameObject MissionDataObj = null;
	/// <summary>
	/// One panel per mission group: 1 for missions 1-3, 2 for 4-6, 3 for 7-8. Start activates only
	/// the panel of the first uncleared group.
	/// </summary>
	public GameObject MissionData1 = null;
	public GameObject MissionData2 = null;
	public GameObject MissionData3 = null;
	public UISprite[] MissionData1_Check = null;
	public UISprite[] MissionData2_Check = null;
	public UISprite[] MissionData3_Check = null;

	/// <summary>
	/// Indexed by HightLight.HIGH values to pick the object each tutorial page highlights.
	/// </summary>
	public GameObject[] HightlightObject = null;
	public TutorialScreen tutorialScreen = null;

	/// <summary>
	/// Page counter for the home tutorial dialogs. Start sets it to 0 before entering any tutorial
	/// branch, and each dialog callback moves it forward to choose the next page.
	/// </summary>
	private int HomeTutorialProgression = 0;
	/// <summary>
	/// Set once the user confirms skipping the tutorial. NotifyTutorialCard and its retry button
	/// read it to choose between the normal and the skip request.
	/// </summary>
	private bool SkipFlag = false;
	//! ミッション文
	private string[] MIssionText = new string[] {
	"チーム結成！", "本当の戦いはこれからだ！", "現役最強馬に挑め！", "三冠馬登場！",
	"伝説の名馬に挑め！",  "舞台は世界へ！", "世界の壁をぶち破れ！", "そして真の伝説へ", ""};
	//! Sceneの移動先シーンの配列
	protected string[] MoveScene = new string[] {
	"HiRaceList", "TiRaceList", "TeRaceList", "DrRaceList", "EvRaceList", "TiRaceList", "HiRaceList" };

	//! 共通データクラス
	private CommonTable CommonData = null;
    
	/// <summary>
	/// Runs before Start. When trophy performance is off and a reward item id is pending (not -1),
	/// it requests the trophy reward. Each null check stops it if the singleton or its game info is
	/// missing.
	/// </summary>
	private void Awake()
	{
		CommonObject common = SingletonMonoBehaviour<CommonObject>.Instance;
		if (common != null)
		{
			if(common.GameInformation != null)
			{
				GameInfo gameinfo = common.GameInformation;
				if (!gameinfo.bTrophyPerformance)
				{
					if (gameinfo.TrophyRewardItemId != -1)
					{
						gameinfo.RequestTrophyReward();
					}
				}
			}
		}
	}

	//! 初期
	void Start()
	{
		// Number of dream categories cleared, from SPRINT to CLASSIC. It is shown as "n/7" on the
		// current dream level's label.
		int iTotalFlag = 0;
		// itemID and bMissionFlg pick the gift notice. The C, D and E checks run in order and each
		// overwrites itemID, so the last cleared group wins. For example, C and D cleared but not
		// E gives itemID 1.
		int itemID = 0;

		bool bMissionFlg = false;
		//!個々のマネージャーを取ってくる
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		//! ホームに遷移したら使用されているはず
		GameData.NextHorseBox = (int)TableConstant.HorseBoxCategory.BOX_SPRINT;
		SceneName = string.Empty;
		// Read later for DreamRaceAdvanceValue and SubCategoryUserLv.
		CommonData = GameData.LoadCommonTable();

		// ダウンロード中画面消し.
		CommonObject.CloseDownloadingScreen();
		//! 画面明け
		CommonObject.BlackIn();

		//! 1日1回ルーレットからの復帰
		if (GameData != null && GameData.GoToOneDayRoulette)
		{
			// Coming back to the roulette is only expected after a win. The assertion reports any
			// other result, but the scene still changes.
			if (GameData.RaceResult != ConstantValue.WIN)
			{
				Assertion.Assert(false);
			}
			SceneChanger.ChangeScene("OneDayRoulette");
			// TitleIn is cleared on every return path, so the title-only checks run once per entry
			// from the title.
			GameData.TitleIn = false;
			return;
		}

		//! タイトルからの移動だったらみない
		if (GameData.TitleIn)
		{
			//! チュートリアル中断解除チェック
			if (!TutorialController.CheckTutorialSuspension())
			{
				// If the suspension check returns false, Start stops here and nothing else on the
				// screen is set up.
				GameData.TitleIn = false;
				return;
			}
			//!参照型をコードで短くするために変数に格納
			if (!GameData.GetMedalConnectFlag())
			{
				// Starts the medal request. Its callback, NotifyJokeyMedal, then starts the MyBest
				// request. Clearing TitleIn here makes the MyBest block below skip, so MyBest is
				// not requested twice.
				UserRegistrationConnector userRegCon = new UserRegistrationConnector();
				if (userRegCon != null)
				{
					Debug.Log("ジョッキメーダル通信開始");
					// 通信開始
					userRegCon.SendJockeyMedalStart(UserData, GameData, NotifyJokeyMedal);//通信成功した場合NotifyJokeyMedalに飛ぶ.

					GameData.TitleIn = false;
				}
			}
			// Reached with TitleIn still set only when the medal flag was already set. MyBest is
			// then sent directly and its flag is set right away.
			if (!GameData.GetMyBestConnectFlag() && GameData.TitleIn)
			{
				UserRegistrationConnector userRegCon = new UserRegistrationConnector();
				if (userRegCon != null)
				{
					Debug.Log("MyBest通信開始");
					// 通信開始
					userRegCon.SendUserBestHorseStart(UserData, GameData, null);
					GameData.SetMyBestConnectFlag(true);

					GameData.TitleIn = false;
				}
			}
		}

		//! チュートリアルが終了していた場合に、レース開始後かチェック
		if (TutorialController.CheckTutorialComplete() && 
		    ReturnRace())// 帰ってきた場合は処理を強制終了する
		{
			// ReturnRace has already changed scene, so building the home UI is skipped.
			GameData.TitleIn = false;
			return;
		}

		//! タイトルからの移動の属性?
		GameData.TitleIn = false;

		//! ベストホースがなければチームから選ぶ
		if (UserData.BestCardList.Count <= 0)
		{
			// With no best cards, a best list is built from the team before SetHomeMyTeam reads
			// it.
			StartBestHorse();
		}
		SetHomeMyTeam();

		// The label stays hidden while mission flags are checked and set, and is shown again after
		// all three groups are checked.
		Mission.enabled = false;
		// 進行ルーレット
		if(UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_C_CLEAR))
		{
			itemID = 0;
			bMissionFlg = true;
		}
		else
		{
			// Group C is marked cleared once missions 1, 2 and 3 are all flagged. Group D needs 4,
			// 5 and 6, and group E needs 7 and 8. Marking a group also selects its gift notice.
			if ( UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_1)
			  && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_2)
			  && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_3))
			{
				UserData.MissionFlagSet((int)GameInfo.ACTIVEMISSION.MISSION_C_CLEAR);
				bMissionFlg = true;
				itemID = 0;
			}
		}
		if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_D_CLEAR))
		{
			itemID = 1;
			bMissionFlg = true;
		}
		else
		{
			if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_4)
			 && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_5)
			 && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_6))
			{
				UserData.MissionFlagSet((int)GameInfo.ACTIVEMISSION.MISSION_D_CLEAR);
				bMissionFlg = true;
				itemID = 1;
			}
		}
		if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_E_CLEAR))
		{
			itemID = 2;
			bMissionFlg = true;
		}
		else
		{
			if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_7)
			     && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_8))
			{
				UserData.MissionFlagSet((int)GameInfo.ACTIVEMISSION.MISSION_E_CLEAR);
				bMissionFlg = true;
				itemID = 2;
			}
		}
		Mission.enabled = true;

		//! ドリームレースの進行状況に合わせて処理を行う
		//! ドリーム７部門勝利チェック
		for (int Loop = (int)TableConstant.SystemCategory.SPRINT; Loop <= (int)TableConstant.SystemCategory.CLASSIC; Loop++)
		{
			// Counts the cleared categories. The counter label is only shown while this count is
			// below MAX_CATEGORY.
			if (UserData.GetDreamClearCategoryFlag(Loop))
			{
				iTotalFlag++;
			}
		}

		// Shows the panel and text of the first uncleared group. For example, with C cleared and D
		// not, the second panel and text 1 are shown, and the counter only if DreamUserLevel
		// equals DREAM_SPECIAL.
		if (!UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_C_CLEAR))
		{
			//! ドリームレース見出し文
			MissionDataFirst();
			Mission.text = MIssionText[0];
			if ((iTotalFlag < (int)TableConstant.SystemCategory.MAX_CATEGORY) && UserData.DreamUserLevel == (int)TableConstant.DreamLevel.DREAM_SPLIT)
			{
				CategoryClearNum[(int)TableConstant.DreamLevel.DREAM_SPLIT].enabled = true;
				CategoryClearNum[(int)TableConstant.DreamLevel.DREAM_SPLIT].text = iTotalFlag + "/7";
			}
		}
		else if (!UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_D_CLEAR))
		{
			//! ドリームレース見出し文
			MissionDataSecond();
			Mission.text = MIssionText[1];
			if ( (iTotalFlag < (int)TableConstant.SystemCategory.MAX_CATEGORY)
			  && (UserData.DreamUserLevel == (int)TableConstant.DreamLevel.DREAM_SPECIAL) )
			{
				CategoryClearNum[(int)TableConstant.DreamLevel.DREAM_SPECIAL].enabled = true;
				CategoryClearNum[(int)TableConstant.DreamLevel.DREAM_SPECIAL].text = iTotalFlag + "/7";
			}
		}
		else if (!UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_E_CLEAR))
		{
			//! ドリームレース見出し文
			MissionDataThird();
			Mission.text = MIssionText[2];
			if ((iTotalFlag < (int)TableConstant.SystemCategory.MAX_CATEGORY) 
			 && (UserData.DreamUserLevel == (int)TableConstant.DreamLevel.DREAM_EVOLUTION))
			{
				CategoryClearNum[(int)TableConstant.DreamLevel.DREAM_EVOLUTION].enabled = true;
				CategoryClearNum[(int)TableConstant.DreamLevel.DREAM_EVOLUTION].text = iTotalFlag + "/7";
			}
		}
		else
		{
			// With all groups cleared, the text is indexed by dream level while the level is below
			// the advance value; otherwise it is empty.
			if (UserData.DreamUserLevel < CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue))
			{
				Mission.text = MIssionText[(int)UserData.DreamUserLevel];
			}
			else
			{
				Mission.text = string.Empty;
			}
			if (iTotalFlag < (int)TableConstant.SystemCategory.MAX_CATEGORY)
			{
				// Here the dream level indexes CategoryClearNum directly, so the array needs a
				// slot for each level reached.
				CategoryClearNum[UserData.DreamUserLevel].enabled = true;
				CategoryClearNum[UserData.DreamUserLevel].text = iTotalFlag + "/7";
			}
		}

		// A tier's lock sprite is hidden only when both hold: the user's dream level is above that
		// tier and the matching mission group is cleared.
		if (UserData.DreamUserLevel > (int)TableConstant.DreamLevel.DREAM_SPLIT
		 && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_C_CLEAR))
		{
			LockSprite[(int)TableConstant.DreamLevel.DREAM_SPLIT].enabled = false;
		}
		if (UserData.DreamUserLevel > (int)TableConstant.DreamLevel.DREAM_SPECIAL
		 && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_D_CLEAR))
		{
			LockSprite[(int)TableConstant.DreamLevel.DREAM_SPECIAL].enabled = false;
		}
		if (UserData.DreamUserLevel > (int)TableConstant.DreamLevel.DREAM_EVOLUTION
		 && UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_E_CLEAR))
		{
			LockSprite[(int)TableConstant.DreamLevel.DREAM_EVOLUTION].enabled = false;
		}

		for (int i = 0; i < DreamRace.Length; i++)
		{
			// Example with DreamUserLevel 5, an advance value of 6 and 7 entries: indices 0-3 are
			// always shown, 4 and 5 pass both checks, and 6 fails i <= 5. Medals are set for
			// indices 0-4, named jky_medal_01 to jky_medal_05.
			if (i < DREAMRACE_UNLOCK_LEVEL)
			{
				//! 開催前のレースは表示させる
				DreamRace[i].SetActive(true);
			}
			//! 開催時はユーザーレベルに合わせて表示
			else
			{
				if (i <= UserData.DreamUserLevel && i < CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue))
				{
					DreamRace[i].SetActive(true);
				}
			}

			//! 記録している数まで参加済みマークを付ける
			if(UserData.DreamUserLevel > i)
			{
				MissonMedal[i].enabled = true;
				MissonMedal[i].spriteName = "jky_medal_0" + (i + 1);
			}
		}

		// Starts the home BGM at volume 100.
		GRSPSoundPlayer.PlayBGM(GRSPSoundPlayer.BGM.GSP_HOME, 100);

		//! チュートリアルが終了していない場合
		if (!TutorialController.CheckTutorialComplete())
		{
			//! チュートリアル初回
			if (TutorialController.CheckTutorialProgression(TutorialController.HOME_0))
			{
				//!チュートリアル開始時に自分のベスト馬を見れるようにするために
				//! ベスト馬のメンバーの中身を保存してしまっているみたいなのでクリアするようにする
				//! また表示されないので、後でスタートベストで表示させるようにする
				StartBestHorse();
				// The counter starts at 0, so HomeTutorialAnnounce opens page 0 and leaves the
				// counter at 1.
				HomeTutorialProgression = 0;
				HomeTutorialAnnounce(TutorialController.HOME_0);
			}
			//! 体力チュートリアル開始時
			else if (TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_0_1))
			{
				// The stamina tutorial is a single page shown at page 0.
				HomeTutorialProgression = 0;
				HomeCheckTutorialSTRENGTH();
			}
			//! チュートリアル終盤
			else if (TutorialController.CheckTutorialProgression(TutorialController.HOME_1, TutorialController.HOSE_DATA_0))
			{
				HomeTutorialProgression = 0;//! ここまで開始位置を０にしておかないと次のチュートリアル進行度作れない
				TutorialLastAnnounce(TutorialController.HOME_1);
			}
		}
		//! トロフィー演出OFFの時にお知らせの画面をださない
		if (!GameData.bTrophyPerformance)
		{
			//! トロフィー下部のお知らせ演出
			if (bMissionFlg)
			{
				//! お知らせデータの通信を行う
				GiftItem.MissionRequirement(itemID, new GiftItem.OnNotifyClose(NoticeData));
			}
			else
			{
				// When a mission group was cleared, the notice chain starts only after the gift
				// notice closes, because NoticeData is passed as its close callback. Otherwise it
				// starts here. The whole chain is skipped while trophy performance is on.
				NoticeData();
			}
			
		}
	}

	/// <summary>
	/// First link of the request chain. NotifyNoticeDate starts the next request.
	/// </summary>
	private void NoticeData()
	{
		//! お知らせ新着通信
		NoticeConnector NoticeCon = new NoticeConnector();
		if (NoticeCon != null)
		{
			Debug.Log("お知らせ新着通信開始");
			NoticeCon.SendNoticeDate(NotifyNoticeDate, ConnectorBase.CommonCheckFlag.JUMP);
		}
	}
	//! 毎フレーム
	void Update()
	{
	}

	//! ボタンを押したときに移動を処理
	private void TweenPos()
	{
		// Toggle reverses each tween. The RightPos.enabled check in NextScene stops a second
		// toggle while the first is still playing.
		LeftPos.Toggle();
		RightPos.Toggle();
	}

	//! Sceneの移動先を登録している
	private void NextScene(string str, int category)
	{
		// Acts only while RightPos is idle, so taps during the transition are ignored. The scene
		// change itself waits until LeftPos finishes and calls SceneChang by name.
		if (RightPos.enabled == false)
		{
			TweenPos();
			SceneName = str;
			LeftPos.callWhenFinished = "SceneChang";
			// The target screen reads this to know which horse box category to open.
			GameData.NextHorseBox = category;

			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CHANGE, 100, false);
		}
	}

	//! 移動先のシーンに移動さす
	private void SceneChang()
	{
		// Called by method name through LeftPos.callWhenFinished, so renaming it breaks scene
		// changes.
		SceneChanger.ChangeScene(SceneName);
	}

// ボタン関数
#region NextMenu関数
	/// NextMenu関数
	/// @{
	//! ボタンを押したときに移動さす
	private void nextSprint()
	{
		// Each box button differs only in the HorseBoxCategory it passes, which NextScene stores
		// in GameData.NextHorseBox.
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_SPRINT);
	}

	private void nextDirtSprint()
	{
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_SD);
	}

	private void nextMile()
	{
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_MILE);
	}

	private void nextDistance()
	{
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_DISTANCE);
	}

	private void nextDirt()
	{
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_DT);
	}

	private void nextDistaff()
	{
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_DISTAFF);
	}

	private void nextClassic()
	{
		NextScene("HorseBoxList", (int)TableConstant.HorseBoxCategory.BOX_CLASSIC);
	}

	private void nextPictorialBook()
	{
		// Screens that don't use a box category pass sprint as a default value.
		NextScene("MyBestHorse", (int)TableConstant.HorseBoxCategory.BOX_SPRINT);
	}

	private void nextGallopCh()
	{
		NextScene("GallopCh", (int)TableConstant.HorseBoxCategory.BOX_SPRINT);
	}

	//! ニュース表示
	private void nextNotice()
	{
		// Opens the notice page through WebBrowserConnector; the scene does not change.
		WebBrowserConnector web = new WebBrowserConnector();
		if (web != null)
		{
			web.OpenNoticeWeb();
		}
	}

	//! データをけす
	private void CleanData()
	{
		// -1 in UnderAdvanceRace means no race is in progress, and only then is race data cleared.
		if (UserData.UnderAdvanceRace == -1)
		{
			GameData.CleanRaceData();
		}
	}
	//! 各ミッションの表示
	private void MissionDataFirst()
	{
		// Shows group 1's panel and one check mark per flagged mission. The array must have three
		// entries; a null entry is skipped.
		MissionData1.SetActive(true);
		if(UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_1] && MissionData1_Check[0] != null)
		{
			MissionData1_Check[0].enabled = true;
		}
		if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_2] && MissionData1_Check[1] != null)
		{
			MissionData1_Check[1].enabled = true;
		}
		if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_3] && MissionData1_Check[2] != null)
		{
			MissionData1_Check[2].enabled = true;
		}
	}
	private void MissionDataSecond()
	{
		// Same as the first panel, for missions 4-6.
		MissionData2.SetActive(true);
			if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_4] && MissionData2_Check[0] != null)
		{
			MissionData2_Check[0].enabled = true;
		}
		if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_5] && MissionData2_Check[1] != null)
		{
			MissionData2_Check[1].enabled = true;
		}
		if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_6] && MissionData2_Check[2] != null)
		{
			MissionData2_Check[2].enabled = true;
		}
	}
	private void MissionDataThird()
	{
		// Same pattern, but group 3 has only missions 7 and 8, so two check slots.
		MissionData3.SetActive(true);
		if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_7] && MissionData3_Check[0] != null)
		{
			MissionData3_Check[0].enabled = true;
		}
		if (UserData.MissionFlag[(int)GameInfo.ACTIVEMISSION.MISSION_8] && MissionData3_Check[1] != null)
		{
			MissionData3_Check[1].enabled = true;
		}
	}

	//! ドリームレース移動
	private void DreamRaceChange()
	{
		//! ドリームレース出走中
		if (UserData.UnderAdvanceRace != -1)
		{
			// A race is in progress whenever UnderAdvanceRace is not -1. The dialog then blocks
			// entry and no data is cleared.
			RaceCheckDialog();
		}
		else
		{
			// Race data is cleared, the BGM fades out over 0.2 and DREAMRACE_INDEX is recorded
			// before NextScene, so DreamRace starts with no leftover race.
			GameData.CleanRaceData();
			//! BGM停止
			GRSPSoundPlayer.StopBGM(0.2f);
			//! 直前にいた画面を保存しておく
			GameData.SetSceneCheck(DREAMRACE_INDEX);
			NextScene("DreamRace", (int)TableConstant.HorseBoxCategory.BOX_DREAM);
		}
	}
	//! うんドリームレース移動
	private void DreamRaceBlock()
	{
		// The base dream race opens only once mission group C is cleared; otherwise a beep plays.
		// The later tiers follow the same steps.
		if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_C_CLEAR))
		{
			//! ドリームレース出走中
			if (UserData.UnderAdvanceRace != -1)
			{
				RaceCheckDialog();
			}
			else
			{
				GameData.CleanRaceData();
				//! BGM停止
				GRSPSoundPlayer.StopBGM(0.2f);
				//! 直前にいた画面を保存しておく
				GameData.SetSceneCheck(DREAMRACE_INDEX);
				NextScene("DreamRace", (int)TableConstant.HorseBoxCategory.BOX_DREAM);
			}
		}
		else
		{
			//! 選択できないというSE
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP, 100, false);
		}
	}
	//! スペシャルドリームレース移動
	private void DreamRaceSpecial()
	{
		// Gated on group D instead of C.
		if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_D_CLEAR))
		{
			//! ドリームレース出走中
			if (UserData.UnderAdvanceRace != -1)
			{
				RaceCheckDialog();
			}
			else
			{
				GameData.CleanRaceData();
				//! BGM停止
				GRSPSoundPlayer.StopBGM(0.2f);
				//! 直前にいた画面を保存しておく
				GameData.SetSceneCheck(DREAMRACE_INDEX);
				NextScene("DreamRace", (int)TableConstant.HorseBoxCategory.BOX_DREAM);
			}
		}
		else
		{
			//! 選択できないというSE
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP, 100, false);
		}
	}
	//! ドリームエボリュージョン移動
	private void DreamRaceDream()
	{
		// Gated on group E, and the BGM fades over 0.5 instead of 0.2.
		if (UserData.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_E_CLEAR))
		{
			//! ドリームレース出走中
			if (UserData.UnderAdvanceRace != -1)
			{
				RaceCheckDialog();
			}
			else
			{
				GameData.CleanRaceData();
				//! BGM停止
				GRSPSoundPlayer.StopBGM(0.5f);
				//! 直前にいた画面を保存しておく
				GameData.SetSceneCheck(DREAMRACE_INDEX);
				NextScene("DreamRace", (int)TableConstant.HorseBoxCategory.BOX_DREAM);
			}
		}
		else
		{
			//! 選択できないというSE
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP, 100, false);
		}
	}

	/// <summary>
	/// Plays the decide sound and shows a one-button notice that another race is in progress. OK
	/// just closes the dialog.
	/// </summary>
	private void RaceCheckDialog()
	{
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);

		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();
			return true;
		};

		btn_opt.Text = "OK";
		option.ButtonOptionList.Add(btn_opt);
		CommonObject.OpenCommonDialog("他のレースに出走中のため\n選択できません。", option);
	}

	//! チュートリアル表示
	private void HomeTutorialAnnounce(int tutorial_key)
	{
		// Trace from Start: page 0 opens and the counter goes to 1. "Next" at 1 reopens the same
		// option on page 1, keeping this callback, and the counter goes to 2. The next press at 2
		// hands HOME_0 over to HomeCheckTutorialStart. Any other key closes and marks HOME_1 and
		// TUTORIAL complete.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();
	
		btn_opt.Text = "次へ";
		btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			if(HomeTutorialProgression == 1)
			{
				// Reusing option keeps this callback attached for the next press.
				CommonObject.OpenTutorialDialog(tutorial_key, HomeTutorialProgression, false, option);
				HomeTutorialProgression++;
			}
			else
			{
				//! チュートリアルが初回または、再チュートリアル中にチュートリアルを完了したとき
				if (tutorial_key == TutorialController.HOME_0)
				{
					HomeCheckTutorialStart();
				}
				//! チュートリアルが残り少な過ぎる場合
				else
				{
					target.Close();

					//! ホーム０で進行度がなかっらた
					if (TutorialController.SetTutorialCompletion(TutorialController.HOME_1))
					{
						// TUTORIAL is marked complete only when marking HOME_1 succeeds, so the
						// tutorial-end event is sent at most along that path.
						TutorialController.SetTutorialCompletion(TutorialController.TUTORIAL);

						//Tutorial終了
						try
						{
							GrandPlugin.doEvent("YOUR_APP_ID",
								"YOUR_APP_KEY",
								"tutorialend",
							SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.InviteCode);
						}
						catch (Exception e)
						{
							Assertion.AssertMessage(false, " HomeScreen.cs HomeTutorialAnnounce GrandPlugin e:" + e.Message);
						}
					}
				}
			}
			return true;
		};
		option.ButtonOptionList.Add(btn_opt);

		CommonObject.OpenTutorialDialog(tutorial_key, HomeTutorialProgression, false, option);
		HomeTutorialProgression++;
	}

	//! チュートリアル開始確認
	private void HomeCheckTutorialStart()
	{
		// Opens with the counter at 2. "Yes" moves it to 3 and shows HomeCheckTutorialAfter on
		// page 3. "No" moves it to 4 and shows the skip confirmation on page 4.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

		btn_opt.Text = "はい";
		btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			HomeTutorialProgression++;
			HomeCheckTutorialAfter();

			return true;
		};
		option.ButtonOptionList.Add(btn_opt);

		CommonDialogController.DialogButtonOption btn_opt_next = new CommonDialogController.DialogButtonOption();

		btn_opt_next.Text = "いいえ";
		btn_opt_next.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt_next.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			// Jumps over page 3, so the skip question is shown on page 4.
			HomeTutorialProgression += 2;
			HomeCheckTutorialSkip();
			return true;
		}; 
		option.ButtonOptionList.Add(btn_opt_next);

		CommonObject.OpenTutorialDialog(TutorialController.HOME_0, HomeTutorialProgression, false, option);
	}

	//! チュートリアルスキップ開始確認
	private void HomeCheckTutorialSkip()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

		btn_opt.Text = "はい";
		btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			// The flag is set before the request, so NotifyTutorialCard and its retry take the
			// skip path.
			SkipFlag = true;
			target.Close();
			GameInfo GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			if (GameData != null)
			{
				TutorialConnector TutorialCon = new TutorialConnector();
				if (TutorialCon != null)
				{
					TutorialCon.SendTutorialSkipCardStart(GameData, NotifyTutorialCard);
				}
			}
			return true;
		};
		option.ButtonOptionList.Add(btn_opt);

		CommonDialogController.DialogButtonOption btn_opt_next = new CommonDialogController.DialogButtonOption();

		btn_opt_next.Text = "いいえ";
		btn_opt_next.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt_next.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			// Back to 2 so the start question reopens on its own page.
			HomeTutorialProgression = 2;
			HomeCheckTutorialStart();
			return true;
		};
		option.ButtonOptionList.Add(btn_opt_next);

		CommonObject.OpenTutorialDialog(TutorialController.HOME_0, HomeTutorialProgression, false, option);
	}

	//!ここからホームにきた場合の表示
	//! チュートリアル開始確認
	private void HomeCheckTutorialAfter()
	{
		// Shows the page given by the counter; closing it finishes the first tutorial only on page
		// 3. After a skip, NotifyTutorialCard calls this at 5, so closing it there sets no
		// completion.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

		btn_opt.Text = "閉じる";
		btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();
			//! チュートリアル完了フラグをセットする
			if (HomeTutorialProgression == 3)
			{
				// Only the first successful completion turns on the highlight and the tutorial
				// overlay with the home next button.
				if (TutorialController.SetTutorialCompletion(TutorialController.HOME_0))
				{
					//! チュートリアルハイライトオン
					CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.RIGHT], "top");
					tutorialScreen.gameObject.SetActive(true);
					tutorialScreen.SetButtonCollide(TUTORIAL_HOME_NEXT_BUTTON);
				}
			}
			return true;
		};
		option.ButtonOptionList.Add(btn_opt);
		CommonObject.OpenTutorialDialog(TutorialController.HOME_0, HomeTutorialProgression, false, option);
	}

	//! チュートリアルホーム画面２
	private void TutorialLastAnnounce(int tutorial_key)
	{
		// StringData is the page shown; HomeTutorialProgression counts the horse-specific steps.
		// The button reads "next" while page StringData+1 has a title, and "close" once it
		// doesn't.
		string leftbottom = "閉じる";
		int StringData = HomeTutorialProgression;
		// An empty title for the next page means the current page is the last one.
		string GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, StringData + TUTORIAL_NEXT_COUNT);
		bool nextPage = false;

		if (GetTutorialText != string.Empty)
		{
			leftbottom = "次へ";
			nextPage = true;
		}

		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

		btn_opt.Text = leftbottom;
		btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			if (nextPage)
			{
				//! チュートリアル画面２に進行度を進める
				StringData += TUTORIAL_NEXT_COUNT;
				// Pages 1-3 simply step on. Page 4 onward, for up to three presses, jumps into a
				// per-horse block at 4, 7 or 10, plus the step count. Example, second name:
				// 4→3+1+3+0=7, then 8, then 9.
				if (StringData > TUTORIAL_START_CHECK && HomeTutorialProgression < 3)
				{
					if (HomeTutorialProgression == 0)
					{
						CommonObject.HideHightlight();
					}
					//! チュートル時の馬名を表示
					string HorseName = HorseTable.GetHorseName(GameData.TutorialHorseCard.HorseDataTableID);
					//! オルフェーヴル
					if (HorseName.Equals("オルフェーヴル"))
					{
						// First name's block: pages 4, 5, 6. The texture highlight appears on its
						// second page.
						StringData = TUTORIAL_START_CHECK + TUTORIAL_NEXT_COUNT + HomeTutorialProgression;
						if (HomeTutorialProgression == 1)
						{
							CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.HORSE_TEXTURE], "bottom");
						}
					}
					//! ディープインパクト
					if (HorseName.Equals("ディープインパクト"))
					{
						// Second name's block: pages 7, 8, 9.
						StringData = TUTORIAL_START_CHECK + TUTORIAL_NEXT_COUNT + TUTORIAL_START_CHECK + HomeTutorialProgression;
						if (HomeTutorialProgression == 1)
						{
							CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.CATEGORY_STRENGTH], "bottom");
						}
					}
					//! ナリタブライアン
					if (HorseName.Equals("ナリタブライアン"))
					{
						// Third name's block: pages 10, 11, 12.
						StringData = TUTORIAL_START_CHECK + TUTORIAL_NEXT_COUNT + TUTORIAL_START_CHECK * 2 + HomeTutorialProgression;
						if (HomeTutorialProgression == 1)
						{
							CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.CATEGORY_STRENGTH], "bottom");
						}
					}
					HomeTutorialProgression++;
				}
				else if (HomeTutorialProgression == 3)
				{
					// After the three horse pages every horse joins the shared ending at (3+1)*3+1
					// = 13. Pages then step on until no next title is found.
					HomeTutorialProgression++;
					//! 最後の用意
					StringData = ((TUTORIAL_START_CHECK + TUTORIAL_NEXT_COUNT) * TUTORIAL_START_CHECK ) + TUTORIAL_NEXT_COUNT;
					CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.CATEGORY_STRENGTH], "bottom");
				}
				//! ハイライト再設置
				if (StringData == 1)
				{
					// Pages 1 and 2 put the highlight on the ranking and MyBest objects.
					CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.RANKING], "top");
				}
				if (StringData == 2)
				{
					CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.MYBEST], "top");
				}

				// Looks ahead again after the jump, so the last page shows "close".
				GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, StringData + TUTORIAL_NEXT_COUNT);
				if (GetTutorialText == string.Empty)
				{
					// Changes the first button of the reused option, so the reopened dialog shows
					// the new label.
					option.ButtonOptionList[0].Text = "閉じる";
					nextPage = false;
				}
				CommonObject.OpenTutorialDialog(tutorial_key, StringData, false, option);
			}
			else
			{
				//! チュートリアル開始
				CommonObject.HideHightlight();
				// On the last page, closing starts the normal tutorial card request;
				// NotifyTutorialCard handles the result.
				target.Close();

				GameInfo GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
				if (GameData != null)
				{
					TutorialConnector TutorialCon = new TutorialConnector();
					if (TutorialCon != null)
					{
						TutorialCon.SendTutorialCardStart(GameData, NotifyTutorialCard);
					}
				}
			}
			return true;
		};
		option.ButtonOptionList.Add(btn_opt);
		CommonObject.OpenTutorialDialog(tutorial_key, StringData, false, option);
	}
	//! 体力レース開始時にチュートリアル
	private void HomeCheckTutorialSTRENGTH()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

		btn_opt.Text = "閉じる";
		btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		btn_opt.OnPushButton +=
			(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();
			//! 体力レース表示
			CommonObject.CreateHightlight(HightlightObject[(int)HightLight.HIGH.CATEGORY_STRENGTH_BUTTON], "bottom");
			tutorialScreen.gameObject.SetActive(true);
			tutorialScreen.SetButtonCollide(1);
			GameData.SetTutorialProgression(TutorialController.HORSE_STRENGTH_0_1);
			
			return true;
		};
		option.ButtonOptionList.Add(btn_opt);
		CommonObject.OpenTutorialDialog(TutorialController.HORSE_STRENGTH_0_1, HomeTutorialProgression, false, option);
	}

	//! ミッションLock中にButton押したときの表示
	private void AnLockDialog(string DialogStr)
	{
		// Opens a common dialog with a fixed title and the given message.
		CommonObject.OpenCommonDialog("ミッション", DialogStr);
	}

	// データリセット
	private void DebugReset()
	{
		// Does nothing outside a debug build. "Yes" resets all data and goes to Title; "no" just
		// closes.
		if (Debug.isDebugBuild)
		{
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
			CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

			btn_opt.Text = "はい";
			btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
			btn_opt.OnPushButton +=
				(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				CommonObject.ResetAllData();
				SceneChanger.ChangeScene("Title");

				return true;
			};
			option.ButtonOptionList.Add(btn_opt);

			CommonDialogController.DialogButtonOption btn_opt_next = new CommonDialogController.DialogButtonOption();

			btn_opt_next.Text = "いいえ";
			btn_opt_next.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
			btn_opt_next.OnPushButton +=
				(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();

				return true;
			};
			option.ButtonOptionList.Add(btn_opt_next);

			CommonObject.OpenCommonDialog("[EEA01B]【チェック用】[-]", "データリセットをおこないます。\nよろしいですか？", option);
		}
	}

	//! ホーム画面の馬名・各カテゴリー馬名・カード数の反映
	private void SetHomeMyTeam()
	{
		//! ホーム画面入っているかチェック
		if (!Application.loadedLevelName.Equals("HomeScreen"))
		{
			// Also reached from NotifyResult, a request callback. This check stops it updating UI
			// fields once another scene is loaded.
			Assertion.Assert(false);
			return;
		}

		// First pass: counts every card whose UmaListCard marks it as a team member.
		int CardTotal = 0;
		//! カードの枚数分がループ
		//! 持ち馬の枚数を取る
		for (int j = 0; j < UserData.CardList.Count; j++)
		{
			//! 正規チームに入っている場合
			if ((int)TableConstant.DOHAVE.TEAMMEMBER == UserData.CardList[j].UmaListCard)
			{
				CardTotal++;
			}
		}
		//! チームの頭数を表示
		if (CardNum != null)
		{
			CardNum.text = CardTotal + "頭";
		}
		//! カテゴリーの枚数チェック
		for (int i = (int)TableConstant.SystemCategory.SPRINT; i <= (int)TableConstant.SystemCategory.CLASSIC; i++)
		{
			// Per category: a card counts if bit i of its category type is set. For example, type
			// 5 has bits 0 and 2 set. Otherwise it counts if the user level allows sub-categories
			// and the sub-category check passes.
			CardTotal = 0;
			for (int j = 0; j < UserData.CardList.Count; j++)
			{
				//! 正規チームに入っている場合
				if ((int)TableConstant.DOHAVE.TEAMMEMBER == UserData.CardList[j].UmaListCard)
				{
					//! カテゴリータイプの取得
					int CategoryType = HorseTable.GET_CATEGORY_TYPE((int)UserData.CardList[j].HorseDataTableID);
					//! カテゴリー表示チェック
					if (((CategoryType >> i) & 1) == 1)
					{
						//! 馬エントリーカウント
						CardTotal++;
					}
					else if (UserData.Level >= CommonData.GetInt(CommonTable.ValueKey.SubCategoryUserLv))
					{
						//! 分類性格チェック
						if (HorseTable.GET_CATEGORY_TYPE_SUB(i, (int)UserData.CardList[j].HorseDataTableID))
						{
							//! 馬エントリーカウント
							CardTotal++;
						}
					}
				}
			}
			//! カテゴリーがあるかつベストメンバーに入っていかチェック
			if (CardTotal > 0 && UserData.BestCardList.Count > 0)
			{
				// A texture shows only when the category has members and a best card exists in
				// that slot. BestCardList is indexed by category, which StartBestHorse's padding
				// makes valid.
				if (HorceTexture[i] != null  && UserData.BestCardList[i] != null)
				{
					HorceTexture[i].enabled = true;
					//! 表示
					HorceTexture[i] = HorceCardTexture.SetSpriteCardImage(
						HorceTexture[i], UserData.BestCardList[i].ImageFileNo, HorceCardTexture.SPRITE_SIZE.SMALL, 150f,
						100f, false);
				}
				else
				{
					HorceTexture[i].enabled = false;
				}
			}
			//! エントリーできていない馬がいる
			else
			{
				HorceTexture[i].enabled = false;
			}
			//! カテゴリーの頭数を表示
			if (CategoryHorseNum[i] != null)
			{
				CategoryHorseNum[i].text = CardTotal + "頭";
			}
		}
	}
#endregion

	/// <summary>
	/// Rebuilds the best list: clears it, adds MAX_CATEGORY null slots so it can be indexed by
	/// category, lets AddStartBestCard place each owned card, then saves. An empty card list leaves
	/// all slots null.
	/// </summary>
	private void StartBestHorse()
	{
		if (UserData != null)
		{
			UserData.BestCardList.Clear();
			//! リスト７行に空の初期値をいれる
			// init fist hors card
			for (int i = 0; i < (int)TableConstant.SystemCategory.MAX_CATEGORY; i++)
			{
				UserData.BestCardList.Add(null);
			}
			//! ユーザー最初に保存したチームから最初の持ちカードを取る
			for (int i = 0; i < UserData.CardList.Count; i++)
			{
				//! ベストカードのカテゴリーになる
				UserData.AddStartBestCard(UserData.CardList[i]);
			}

			//! 実行結果に対応して保存している
			// save
			UserData.SaveCard();
		}
	}

	//! チュートリアル通信結果
	void NotifyTutorialCard(int result)
	{
		// Both success codes take this path. The normal path marks HOME_1 and TUTORIAL complete.
		// The skip path marks the skip, resets the whip count, advances the counter and shows
		// HomeCheckTutorialAfter. Both paths then upload the best horses.
		if(result == ConnectorBase.RESULT_NO_ERROR || result == ConnectorBase.RESULT_REPAIR)
		{
			//! チュートリアルが成功した場合、進行度を変更し、ベストホースを無駄に更新しない
			StartBestHorse();
			if (!SkipFlag)
			{
				if (TutorialController.SetTutorialCompletion(TutorialController.HOME_1))
				{
					TutorialController.SetTutorialCompletion(TutorialController.TUTORIAL);
					//Tutorial終了
					try
					{
						GrandPlugin.doEvent("YOUR_APP_ID",
							"YOUR_APP_KEY",
							"tutorialend",
						SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.InviteCode);
					}
					catch (Exception e)
					{
						Assertion.AssertMessage(false, " HomeScreen.cs NotifyTutorialCard:1 GrandPlugin e:" + e.Message);
					}
				}
			}
			//! チュートリアルスキップ時の成功時
			else
			{
				//! チュートリアルスキップフラグをつける
				TutorialController.SetTutorialSkipCompletion();
				//! 鞭の数を元に戻しておく（最初に挿してるので＋１しておく）
				if (UserData != null)
				{
					UserData.ResetWhip();
				}
				//Tutorial終了
				try
				{
					GrandPlugin.doEvent("YOUR_APP_ID",
						"YOUR_APP_KEY",
						"tutorialskip",
						SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.InviteCode);
				}
				catch (Exception e)
				{
					Assertion.AssertMessage(false, " HomeScreen.cs NotifyTutorialCard:2 GrandPlugin e:" + e.Message);
				}
				//! チュートリアル成功時のみのホーム１に対応する処理
				HomeTutorialProgression++;
				// The counter moves from 4 to 5, so the closing page follows the skip pages.
				HomeCheckTutorialAfter();
			}
			// The best-horse upload runs after either path; NotifyResult refreshes the team view
			// when it returns.
			UserRegistrationConnector UserRegCon = new UserRegistrationConnector();
			if (UserRegCon != null)
			{
				// 通信開始
				UserRegCon.SendUserBestHorseStart(UserData, GameData, NotifyResult);
			}
			else
			{
				SetHomeMyTeam();
			}
		}
		else
		{
			// On failure: "retry" resends the same kind of request as chosen by SkipFlag, "to
			// title" leaves. The result code is shown in the message.
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
			CommonDialogController.DialogButtonOption btn_opt = new CommonDialogController.DialogButtonOption();

			btn_opt.Text = "リトライ";
			btn_opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
			btn_opt.OnPushButton +=
				(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				GameInfo GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
				if (GameData != null)
				{
					TutorialConnector TutorialCon = new TutorialConnector();
					if (TutorialCon != null)
					{
						if (!SkipFlag)
						{
							TutorialCon.SendTutorialCardStart(GameData, NotifyTutorialCard);
						}
						else
						{
							TutorialCon.SendTutorialSkipCardStart(GameData, NotifyTutorialCard);
						}
					}
				}
				return true;
			};
			option.ButtonOptionList.Add(btn_opt);

			CommonDialogController.DialogButtonOption btn_opt_next = new CommonDialogController.DialogButtonOption();

			btn_opt_next.Text = "タイトルへ";
			btn_opt_next.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
			btn_opt_next.OnPushButton +=
				(CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				SceneChanger.ChangeScene("Title");

				return true;
			};
			option.ButtonOptionList.Add(btn_opt_next);

			CommonObject.OpenCommonDialog("通信に失敗しました。\n通信環境の良い場所で\n再度お試し下さい。\n[Error:" + result
				+ "(home)]", option);
		}
	}

	//! ユーザー情報通信結果
	void NotifyResult(int result)
	{
		// Runs whatever the result: stores tutorial progression, then redraws the team view.
		TutorialController.SetTutorialProgressionDB();
		SetHomeMyTeam();
	}

	//! お知らせ通信結果
	private void NotifyNoticeDate(int result)
	{
		// The result is ignored; this only starts the rental point request, the second link of the
		// chain.
		GameInfo GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		//! レンタル記録数取得
		UserRegistrationConnector RentalCon = new UserRegistrationConnector();
		if (RentalCon != null)
		{
			Debug.Log("レンタルポイント通信開始");
			//! お知らせ数だけ通信取ってくる
			RentalCon.SendRentalPointStart(GameData, NotifyRentalPoint);
		}
	}

	//! レンタル記録数取得処理
	private void NotifyRentalPoint(int result)
	{
		// Third link: requests the count of unclaimed items.
		GameInfo GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		//! ギフト未取得数取
		ItemBoxConnector ItemCon = new ItemBoxConnector();
		if (ItemCon != null)
		{
			Debug.Log("プレゼント数取得開始");
			ItemCon.SendItemBoxRecordNum(GameData, NotifyItemBoxRecordNum);
		}
	}

	//! ギフト未取得数取得通信結果
	private void NotifyItemBoxRecordNum(int result)
	{
		// Last link: the friend count request is sent with no callback, so the chain ends here.
		GameInfo GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		//! フレンド数取得
		FriendConnector FriendCon = new FriendConnector();
		if (FriendCon != null)
		{
			Debug.Log("フレンド数取得開始");
			FriendCon.SendFriendListNumStart(GameData, null);
		}
	}

	//! ドリマ達成
	private void NotifyJokeyMedal(int result)
	{
		// The medal flag is set only on success, so a failed request is sent again the next time
		// home opens from the title. The MyBest request is then sent if not yet done.
		GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		if (result == ConnectorBase.RESULT_NO_ERROR)
		{
			if (gameInfo != null)
			{
				gameInfo.SetMedalConnectFlag(true);
			}
		}

		if (!GameData.GetMyBestConnectFlag())
		{
			UserRegistrationConnector userRegCon = new UserRegistrationConnector();
			if (userRegCon != null)
			{
				Debug.Log("MyBest通信開始");
				// 通信開始
				userRegCon.SendUserBestHorseStart(UserData, GameData, null);
				if (gameInfo != null)
				{
					gameInfo.SetMyBestConnectFlag(true);
				}
			}
		}
	}

	//! レースで死んだときレース成績見せる復活
	private bool ReturnRace()
	{
		// Returns true after changing scene, so Start stops. A win with empty storage in the dream
		// race goes back to DreamRace. Other wins, the last race of the count, or a loss go to
		// MoveScene[UnderAdvanceRace]; for example, 2 gives TeRaceList. INITIALIZE means no race
		// to return to.
		if (UserData == null)
		{
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}
		if (GameData == null)
		{
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}
		//! 毎週レース回数最終かつレースクリア
		if (GameData.RaceResult == ConstantValue.WIN || GameData.Racenum == GameData.GetRaceMaxCount())
		{
			if (UserData.RemunerationStorage != null)
			{
				//! ドリームレース特別のみ獲得済み条件をつける
				if (GameData.RaceResult == ConstantValue.WIN
				    && UserData.RemunerationStorage.Count == 0
				    && UserData.UnderAdvanceRace == DREAMRACE_INDEX)
				{
					// Example: a dream race (index 3) is won with storage emptied. The scene check
					// is set to 3 and DreamRace reopens instead of DrRaceList.
					GameData.SetSceneCheck(UserData.UnderAdvanceRace);
					SceneChanger.ChangeScene("DreamRace");

					return true;
				}
				else
				{
					//! この場合獲得ランクがEXの場合かつもうＥＸランクの獲得品があった場合
					//! ドリームカテゴリーじゃないはづ
					if (UserData.UnderAdvanceRace != ConstantValue.INITIALIZE)
					{						
						GameData.SetSceneCheck(UserData.UnderAdvanceRace);
						//! ボーダー移動後前にいた場所に戻す
						SceneChanger.ChangeScene(MoveScene[UserData.UnderAdvanceRace]);

						return true;
					}
				}
			}
		}
		else if(GameData.RaceResult == ConstantValue.LOSE)
		{
			//! 既に秘伝か真っ黒ラインになったときはLOSEが入るのでLOSE時に移動するように修正
			if (UserData.UnderAdvanceRace != ConstantValue.INITIALIZE)
			{ 
				GameData.SetSceneCheck(UserData.UnderAdvanceRace);
				//! ボーダー移動後前にいた場所に戻す
				SceneChanger.ChangeScene(MoveScene[UserData.UnderAdvanceRace]);
				
				return true;
			}
		}
		// No race result to resume, so Start goes on to build the home screen.
		return false;
	}
}
