/*
 * Builds the dream race status page and, after a race, runs the dialog chain for the cleared
 * category. Start reads the shared game, user and common data. When a race result is pending, it
 * calls CheckDreamRaceClear, places a marker and a cloned jockey medal, and then builds one
 * stacked panel per dream step, from the shown step down to 0, each holding a subtitle, a
 * foundation and seven shield clones. DialogData, JkGetDialogData, RankUpDialogData and
 * DreamRaceHelp run as a chain of OK handlers that ends in TutorialAnnounce or a direct commit.
 * That commit sets the category flag, may level the user up and clears the race data. The fields
 * CheckDreamLv, DreamStepUpCheck, MissionCheck and ClearCategory are set once during Start and
 * steer every later step of the chain.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 夢競馬ステータス
/// 夢競馬ステータスを表示するページです
/// </summary>
public class DreamRace : MonoBehaviour
{
	// ゲームデータ
	private GameInfo GameData = null;
	// ユーザーデータ
	private UserInfo UserData = null;
	
	// 表題オブジェクト 
	public UILabel MainTitle = null;
	// スクロールできるパネル
	public UIPanel ScrollPanel = null;
	// 整列オブジェクト
	public GameObject Align = null;
	// 土台の親オブジェクト
	public GameObject FoundationObjectoya = null;
	// 土台のオブジェクトコピー
	public GameObject FoundationObjectcopy = null;
	// 称号盾のオブジェクトコピー
	public GameObject CommendationShieldcopy = null;
	// 夢称号のオブジェクトコピー
	public GameObject DreamObjectcopy = null;
	// 副題の親オブジェクト
	public GameObject SubTitleObjectoya = null;
	// 副題のオブジェクトオブジェクトコピー
	public GameObject SubTitleObjectcopy = null;
	
	/// <summary>
	/// 称号盾のステータス
	/// 土台の位置
	/// </summary>
	protected int[] CommendationShieldposX = {-260,-95,70,235,-260,-95,70};
	
	/// <summary>
	/// 称号盾のステータス
	/// 土台の位置
	/// </summary>
	protected int[] CommendationShieldposY = { 79, 79, 79, 79, -77, -77, -77 };

	// 称号盾のステータス保存用
	private CommendationShield CommendationShield = null;

	// 夢称号チェック
	private int DreamStepUpCheck = 0;
	// メダル獲得状態
	private int MedalGetCheck = 0;
	// ミッション状態
	private int MissionCheck = 0;
	// クリア状態
	private int ClearCategory = 0;

	//夢競馬の名称
	protected static string[] DreamMainName = {"ルーキーチャレンジ","チャレンジレース","スペシャルレース","ドリームレース","ワールドスペシャル","ワールドドリーム","ジャパンレジェンド","ワールドレジェンド"};

	/// <summary>
	/// 選択されていると表示されるオブジェクトの座標
	/// </summary>
	Vector3 TagetPos;
	/// <summary>
	/// 選択されている称号と同じ座標にある称号の差し替えに使うオブジェクト
	/// </summary>
	public GameObject TagetObj = null;
	/// <summary>
	/// 選択されている称号と同じ座標にある称号の差し替えに使うアイコン
	/// </summary>
	public UISprite TagetSprite = null;

	/// <summary>
	/// 選択されている称号と同じ座標にある称号に付くエフェクト
	/// </summary>
	public CardFlashController MedalFlash = null;
	/// <summary>
	/// 選択されているジョッキーメダルのエフェクト
	/// </summary>
	public CardFlashController JkMedalFlash = null;
	/// <summary>
	/// エフェクトに使うオブジェクト
	/// </summary>
	public GameObject FlashObj = null;
	/// <summary>
	/// クリック制御用の当たり判定
	/// </summary>
	public BoxCollider Noclick = null;
	/// <summary>
	/// JKメダルを格納する親オブジェクト
	/// </summary>
	public GameObject ObjTransformParent = null;

	/// <summary>
	/// ジョッキーメダルオブジェクト
	/// </summary>
	GameObject JkMedal = null;
	/// <summary>
	/// ジョッキーメダルに使うオブジェクト(ジョッキー用)
	/// </summary>
	public UISprite JkMedalSp = null;
	/// <summary>
	/// 背景スプライト
	/// </summary>
	public UISprite SpriteBG;
	// 共通テーブル
	private CommonTable CommonData = null;
	/// <summary>
	/// 現在プレイヤーが挑戦している夢競馬のレベル
	/// </summary>
	private int CheckDreamLv = 0;
	
	/// <summary>
	/// ページの初期化
	/// </summary>
	void Start()
	{
		//土台の生成と設定
		try
		{
			// Highest step whose panel is built; the loop below counts down from this value to 0,
			// so the panel for the highest step is created first, at the top.
			int DreamStepValue = 0;
			this.GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			this.UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
			// Must load before the clamp below, which reads DreamRaceAdvanceValue from this table.
			CommonData = GameData.LoadCommonTable();
			if(SpriteBG != null)
			{
				SpriteBG.spriteName = "020010002";
			}
			// These counters are reset before CheckDreamRaceClear runs, because it increments
			// ClearCategory and only ever sets the other flags to 1.
			DreamStepUpCheck = 0;
			MissionCheck = 0;
			MedalGetCheck = 0;
			ClearCategory = 0;
			NextTutorialProgression = 0;
			List<GameObject> commendationShieldWork = new List<GameObject>();
			List<GameObject> foundationObjectoyaWork = new List<GameObject>();
			List<GameObject> foundationObjectcopyWork = new List<GameObject>();
			List<GameObject> subTitleObjectcopyWork = new List<GameObject>();
			// Starting y of the first panel. After each panel except step 0, both values become
			// SubTitleObjectPosy - 500. Example with DreamStepValue 2: step 2 uses 183/185, step 1
			// uses -315/-315, and step 0 uses -815/-815.
			float Foundationposy = 183;
			float SubTitleObjectPosy = 185;
			GRSPSoundPlayer.PlayBGMFade(GRSPSoundPlayer.BGM.GSP_DREAMRACE,100, 1.0f);

			// Working copy of the user's level; CheckDreamRaceClear may raise it by one, so the
			// page and later dialogs can run one step above the saved level.
			CheckDreamLv = UserData.DreamUserLevel;
			// 称号盾のステータス作成
			if(GameData.RaceResult == 1 && UserData.UnderAdvanceRace != -1)
			{
				// 夢競技の達成状態をチェック
				CheckDreamRaceClear();
				// Stored rewards are cleared and the cards saved only after the clear check has
				// read the user data.
				UserData.RemunerationStorage.Clear();
				UserData.Set_Get_Remuneration_check_Data(false);
				UserData.SaveCard();
				// DreamStepCategory indexes both position arrays, so it must be 0..6 here;
				// anything else stops Start before any panel is built.
				if (UserData.DreamStepCategory < 0 || CommendationShieldposX.Length <= UserData.DreamStepCategory || CommendationShieldposY.Length <= UserData.DreamStepCategory)
				{
					Assertion.Assert(false);
					return;
				}
				// Same x/y as the matching shield, shifted by the top panel's Foundationposy.
				// Example: category 4 gives (-260, -77 + 183 = 106, 0).
				TagetPos = new Vector3(CommendationShieldposX[UserData.DreamStepCategory], CommendationShieldposY[UserData.DreamStepCategory] + Foundationposy, 0);
				if(TagetObj != null)
				{
					Noclick.enabled = true;
					TagetObj.SetActive(true);
					TagetObj.transform.localPosition = TagetPos; 
					// Medal sprite is chosen from DreamRaceStep + 1; step 0 gives "jky_medal_01".
					TagetSprite.spriteName = "jky_medal_0" + (UserData.DreamRaceStep + 1);
					// The clone is taken after the sprite is set, so it shows the same medal; it
					// stays hidden unless CheckDreamRaceClear recorded a step-up.
					JkMedal = Instantiate(TagetObj, Vector3.right, Quaternion.identity) as GameObject;
					JkMedal.transform.parent = ObjTransformParent.transform;
					JkMedal.transform.localScale = new Vector3(1,1,1);
					if (DreamStepUpCheck != 1)
					{
						JkMedal.SetActive(false);
					}
					TagetSprite.transform.localPosition = new Vector3(-4, 16, -10);
				}
			}
			else
			{
				// With no pending result, the category is set to -1, so the shield match at the
				// inner loop never succeeds and no marker is attached.
				GameData.SetRaceResult(0);
				UserData.RemunerationStorage.Clear();
				UserData.DreamStepCategpry(-1);
				UserData.SetUnderAdvanceRace(-1);
			}

			DreamStepValue = CheckDreamLv;
			// Caps the shown step at DreamRaceAdvanceValue - 1. Example: an advance value of 8 and
			// CheckDreamLv 9 gives 7.
			if (DreamStepValue > CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue) - 1)
			{
				DreamStepValue = CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue) - 1;
			}
			else if (!UserData.MissionFlagCheck(3) && UserData.MissionFlagCheck(2))
			{
				DreamStepValue = CheckDreamLv - 1;
			}
			else if (!UserData.MissionFlagCheck(8) && UserData.MissionFlagCheck(6))
			{
				DreamStepValue = CheckDreamLv - 1;
			}
			else if (!UserData.MissionFlagCheck(12) && UserData.MissionFlagCheck(10))
			{
				DreamStepValue = CheckDreamLv - 1;
			}
			// Keeps the loop start at 0 or more, e.g. CheckDreamLv 0 taking one of the branches
			// above would otherwise give -1 and build no panel.
			DreamStepValue = System.Math.Max(DreamStepValue, 0);

			for (int CheckDreamStep = DreamStepValue; CheckDreamStep >= 0; CheckDreamStep--)
			{
				//副題を表示するパネルの表示用オブジェクトを生成
				GameObject SubTitleObjectcopy = Instantiate(this.SubTitleObjectcopy, Vector3.right, Quaternion.identity) as GameObject;
				SubTitleObjectcopy.transform.parent = this.SubTitleObjectoya.transform;
				SubTitleObjectcopy.transform.localScale = new Vector3(1, 1, 1);
				SubTitleObjectcopy.transform.localPosition = new Vector3(0, SubTitleObjectPosy, 0);
				SubTitleObjectcopy.name = "SubTitlePanel";
				// The CommendationShield field is reused as a scratch reference for each clone's
				// component; after Start it refers to the last shield built.
				CommendationShield = SubTitleObjectcopy.GetComponent<CommendationShield>();
				CommendationShield.SetSubTitlestring(CheckDreamStep);
				subTitleObjectcopyWork.Add(SubTitleObjectcopy);

				//土台を表示するパネルの表示用オブジェクトを生成
				GameObject FoundationObjectcopy = Instantiate(this.FoundationObjectcopy, Vector3.right, Quaternion.identity) as GameObject;
				FoundationObjectcopy.transform.parent = this.FoundationObjectoya.transform;
				FoundationObjectcopy.transform.localScale = new Vector3(1, 1, 1);
				FoundationObjectcopy.transform.localPosition = new Vector3(0, Foundationposy, 0);
				FoundationObjectcopy.name = "ChallengeSpecialGround";
				CommendationShield = FoundationObjectcopy.GetComponent<CommendationShield>();
				CommendationShield.SpriteDataEnabled(CheckDreamStep);
				foundationObjectcopyWork.Add(FoundationObjectcopy);
				
				// 作った称号盾を指定されている座標に指定されている称号になるように配置させる
				// 称号盾の表示用オブジェクトを生成
				for ( int i = 0 ; i < 7 ; i++ )
				{
					GameObject CommendationShieldcopy = Instantiate(this.CommendationShieldcopy, Vector3.right, Quaternion.identity) as GameObject;
					CommendationShieldcopy.transform.parent = FoundationObjectcopy.transform;
					CommendationShieldcopy.transform.localScale = new Vector3(1, 1, 1);
					// Lets a shorter position array skip a shield instead of throwing; with seven
					// entries every index passes.
					if (CommendationShieldposX.Length <= i || CommendationShieldposY.Length <= i)
					{
						Assertion.Assert(false);
						continue;
					}
					
					CommendationShieldcopy.transform.localPosition = new Vector3(CommendationShieldposX[i], CommendationShieldposY[i], -2);
					CommendationShieldcopy.name = "CommendationShield";
					CommendationShield = CommendationShieldcopy.GetComponent<CommendationShield>();
					CommendationShield.Set_CommendationShield_Object(i, CheckDreamStep);
					//表題の繰り返しが称号盾のステータスと合致している
					if (UserData.DreamStepCategory == i
					    && UserData.DreamRaceStep == CheckDreamStep)
					{
						if (GameData.RaceResult == 1)
						{
							// Reparents the marker into the matching shield so it follows that
							// shield's panel.
							TagetObj.transform.parent = CommendationShieldcopy.transform;
							// Clears the medal tween's finish callback name.
							JkMedal.GetComponent<TweenPosition>().callWhenFinished = string.Empty;
						}
					}
					else if (CommendationShield.MedalCheck() && DreamStepValue <= UserData.DreamUserLevel)
					{
						CommendationShield.StartMedalFlash();
					}
					commendationShieldWork.Add(CommendationShieldcopy);
				}

				// Step 0 is the last panel, so no further offset is needed after it.
				if ( CheckDreamStep > 0 )
				{
					Foundationposy = SubTitleObjectPosy - 500;
					SubTitleObjectPosy = SubTitleObjectPosy - 500;
				}
			}
			
			// *****************************************			
			// ページタイトルの変更
			// *****************************************
			if (MainTitle != null)
			{
				// DreamMainName has eight entries, so DreamStepValue must be 0..7 to title the
				// page.
				if (DreamStepValue < 0 || DreamMainName.Length <= DreamStepValue)
				{
					Assertion.Assert(false);
					return;
				}
				MainTitle.text = DreamMainName[DreamStepValue];
			}
		}
		catch (System.Exception ex)
		{
			// Any exception in Start is reported through an assertion and not rethrown, so the
			// page may stay partly built.
			Assertion.AssertMessage(false, "DreamRace.cs Start Exception:" + ex.Message);
		}
	}

	/// <summary>
	/// Static lookup of a step name; out-of-range input such as -1 or 8 asserts and returns an
	/// empty string.
	/// </summary>
	public static string GetDreamRaceName(int refIndex)
	{
		if (refIndex < 0 || DreamMainName.Length <= refIndex)
		{
			Assertion.Assert(false);
			return string.Empty;
		}
		return DreamMainName[refIndex];
	}

	void Update()
	{
	}

	/// <summary>
	/// Raises the click event.
	/// </summary>
	private void BackPage()
	{
		// The BGM fades out over 0.5 s before the scene switches to the home screen.
		GRSPSoundPlayer.StopBGM( 0.5f );
		SceneChanger.ChangeScene("HomeScreen");
	}

	/// <summary>
	/// 夢競技の達成状態のチェック処理
	/// </summary>
	private void CheckDreamRaceClear()
	{
		try
		{
			// Category just raced that is not yet flagged as cleared; the flag itself is only set
			// later in DreamRaceHelp or TutorialAnnounce, so this key lets the count include the
			// pending clear. It applies only when the raced step is at or above the user's level.
			int ClearCategoryKey = -1;
			if ( UserData.DreamUserLevel <= UserData.DreamRaceStep  && 
			    !UserData.GetDreamClearCategoryFlag(UserData.DreamStepCategory)  )
			{
				ClearCategoryKey = UserData.DreamStepCategory;
				MedalGetCheck = 1;
			}
			// Counts cleared categories. Example: flags set for 0..5 and category 6 just cleared
			// gives 7; a category that is both flagged and the key is counted once.
			for ( int CheckKey = 0 ; CheckKey < 7 ; CheckKey++ )
			{
				if ( UserData.GetDreamClearCategoryFlag(CheckKey) )
				{
					ClearCategory++;
				}
				else if ( ClearCategoryKey == CheckKey )
				{
					ClearCategory++;
				}
			}
			
			//7部門クリアして、なおかつ夢クリアしていない状態でページに来たら
			if ( ClearCategory == 7)
			{
				// Levels 0, 1 and 2 step up only once each, guarded by mission flags 2, 6 and 10.
				// MissionCheck becomes 1 only when that level's earlier mission flags are already
				// set. Levels 3..7 always step up with MissionCheck 1.
				if (UserData.DreamUserLevel == 0)
				{
					if (!SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(2))
					{
						SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(2);
						try
						{
							// Failure of this event call is only reported, so the level increment
							// below still happens.
							GrandPlugin.doEvent("YOUR_APP_KEY", "YOUR_APP_SECRET", "clearrookiechallenge", SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.InviteCode);
						}
						catch (System.Exception ex)
						{
							Assertion.AssertMessage(false, " DreamRace.cs GrandPlugin e:" + ex.Message);
						}
						CheckDreamLv++;
						DreamStepUpCheck = 1;
						if ( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(0) &&
						   	SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(1) )
						{
							SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(3);
							MissionCheck = 1;
						}
					}
				}
				else if (UserData.DreamUserLevel == 1)
				{
					if (!SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(6))
					{
						SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(6);
						CheckDreamLv++;
						DreamStepUpCheck = 1;
						if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(4) &&
						    SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(5))
						{
							SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(8);
							MissionCheck = 1;
						}
					}
				}
				else if (UserData.DreamUserLevel == 2)
				{
					if (!SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(10))
					{
						SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(10);
						CheckDreamLv++;
						DreamStepUpCheck = 1;
						if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(9))
						{
							SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(12);
							MissionCheck = 1;
						}
					}
				}
				else if (UserData.DreamUserLevel <= 7)
				{
					CheckDreamLv++;
					DreamStepUpCheck = 1;
					MissionCheck = 1;
				}
			}
		}
		catch (System.Exception ex)
		{
			Assertion.AssertMessage(false, "DreamRace.cs CheckDreamRaceClear Exception:" + ex.Message);
		}
	}
	
	/// <summary>
	/// Dialog data.
	/// </summary>
	private void DialogData()
	{
		try
		{
			// The step whose category name is shown. After a step-up CheckDreamLv is already one
			// higher, so 1 is subtracted. The name index is category + step * 7, e.g. category 3
			// at step 1 gives 10.
			int GraphicsThreshold = 0;
			string ShowText = string.Empty;
			// Re-enables clicks that were blocked while the marker was shown.
			Noclick.enabled = false;

			GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.GSP_DREAMRACE_UNLOCK, 100, false );
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
			CommonDialogController.DialogButtonOption popButton;
			popButton = new CommonDialogController.DialogButtonOption();
			popButton.Text = "OK";
			popButton.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				// A step-up first shows the medal dialog; otherwise the chain goes straight to
				// help for the current level.
				if (DreamStepUpCheck == 1)
				{
					JkGetDialogData();
				}
				else
				{
					DreamRaceHelp(CheckDreamLv);
				}
				return true;
			};
			option.ButtonOptionList.Add(popButton);
			GraphicsThreshold = CheckDreamLv;
			if (DreamStepUpCheck == 1)
			{
				GraphicsThreshold = CheckDreamLv - 1;
			}
			ShowText = "「" +  GameData.DreamData.DreamManager.GetString(UserData.DreamStepCategory + GraphicsThreshold * 7) + "」をクリアしました！";
			
			CommonObject.OpenCommonDialog(ShowText, option);
		}
		catch (System.Exception ex)
		{
			Assertion.AssertMessage(false, "DreamRace.cs DialogData Exception:" + ex.Message);
		}
	}
	
	/// <summary>
	/// oNFrameのタイミングで呼ぶと称号盾の前にアニメーションが表示される
	/// </summary>
	private void SetMedalEffect()
	{
		if (MedalFlash != null)
		{
			MedalFlash = null;
		}
		// Both effects are rebuilt on each call: one on the marker and one on the cloned medal.
		MedalFlash = createFlashEffect(TagetObj);
		if (JkMedalFlash != null)
		{
			JkMedalFlash = null;
		}
		JkMedalFlash = createFlashEffectMedal(JkMedal);
	}

	/// <summary>
	/// どの称号にエフェクトを表示するのかを指定したり、表示する位置を指定したりしているメソッド
	/// </summary>
	/// <returns>The flash effect.</returns>
	/// <param name="Taget">引数（オブジェクト）</param>
	protected CardFlashController createFlashEffect(GameObject Taget)
	{
		// Returns null when no CardFlashController comes back, and that null is stored by
		// SetMedalEffect. The offset (-5,16) matches the marker's sprite area.
		CardFlashController Flash = GameObjectUtility.InstantiateWithComponent<CardFlashController>(FlashObj);
		if(Flash != null)
		{
			Flash.gameObject.transform.parent = Taget.transform;
			Flash.gameObject.transform.localPosition = new Vector3(-5,16,-20);
			Flash.gameObject.transform.localScale = new Vector3(1, 1, 1);
			Flash.StartAnimation();
			Flash.Loop = true;
			Flash.reCalc = true;
		}
		return Flash;
	}
	
	protected CardFlashController createFlashEffectMedal(GameObject Taget)
	{
		CardFlashController Flash = GameObjectUtility.InstantiateWithComponent<CardFlashController>(FlashObj);
		if(Flash != null)
		{
			Flash.gameObject.transform.parent = Taget.transform;
			// Centred on the medal, unlike the shield effect's offset.
			Flash.gameObject.transform.localPosition = new Vector3(0,0,-20);
			Flash.gameObject.transform.localScale = new Vector3(1, 1, 1);
			Flash.StartAnimation();
			Flash.Loop = true;
			Flash.reCalc = true;
		}
		return Flash;
	}

	/// <summary>
	/// ジョッキーメダル獲得ダイアログのメソット
	/// </summary>
	private void JkGetDialogData()
	{
		// Nine names indexed by CheckDreamLv after its increment, e.g. clearing level 0 gives
		// CheckDreamLv 1 and the second name.
		string[] GetJkMedalList = {
			"ルーキー",
			"チャレンジャー",
			"エースジョッキー",
			"スペシャリスト",
			"リーディングジョッキー",
			"ギャロップレーサー",
			"ワールドスペシャリスト",
			"アルティメットヒーロー",
			"レジェンドレーサー"
		};
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption popButton;
		popButton = new CommonDialogController.DialogButtonOption();
		popButton.Text = "OK";
		popButton.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();
			// A rank-up dialog is shown only while the new level is still below the advance value
			// and missions were completed; otherwise the clear reward for the level just cleared
			// (CheckDreamLv - 1) is requested, with NotifyDialog as its callback.
			if (CheckDreamLv < CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue) && MissionCheck == 1)
			{
				RankUpDialogData();
			}
			else if (CheckDreamLv - 1 < CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue))
			{
				GiftItem.DreamClearRequirement(CheckDreamLv - 1, NotifyDialog);
			}

			return true;
		};
		option.ButtonOptionList.Add(popButton);
		string ShowText = "「" + GetJkMedalList[CheckDreamLv] + "」を獲得しました！";
		CommonObject.OpenCommonDialog(ShowText, option);
	}

	/// <summary>
	/// 夢競馬のランクアップダイアログのメソッド
	/// </summary>
	private void RankUpDialogData()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption popButton;
		popButton = new CommonDialogController.DialogButtonOption();
		popButton.Text = "OK";
		popButton.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();
			// Same reward request as the medal dialog's fallback, reached after the rank-up
			// notice.
			GiftItem.DreamClearRequirement(CheckDreamLv - 1, NotifyDialog);
			return true;
		};
		option.ButtonOptionList.Add(popButton);
		string ShowText = "ワンランク上の\nドリームレースが\n開放されました！";
		CommonObject.OpenCommonDialog(ShowText, option);
	}

	/// <summary>
	/// ダイアログの閉じるボタンが押された時のメソッド
	/// </summary>
	private void NotifyDialog()
	{
		// CheckDreamLv was raised on step-up, so subtracting 1 passes the level that was just
		// cleared.
		DreamRaceHelp(CheckDreamLv - 1);
	}

	/// <summary>
	/// Page index shared by TutorialAnnounce's dialog across button presses; only Start resets it.
	/// </summary>
	private int NextTutorialProgression = 0;

	/// <summary>
	/// 夢競馬のヘルプを呼び出すメソッド
	/// </summary>
	/// <param name="dreamLv"></param>
	private void DreamRaceHelp(int dreamLv)
	{
		//夢ステージの開放時ヘルプ表示用配列初期化
		int[] arrayDreamOpenTutorial = {
			TutorialController.DREAM_RACE_1_1,
			TutorialController.DREAM_RACE_2_1,
			TutorialController.DREAM_RACE_3_1,
			TutorialController.DREAM_RACE_4_1,
			TutorialController.DREAM_RACE_5_1,
			TutorialController.DREAM_RACE_6_1,
			TutorialController.DREAM_RACE_7_1,
			TutorialController.DREAM_RACE_8_1
		};

		//一つ目の盾をクリアしたタイミングで出現するヘルプ表示用配列初期化
		int[] arraySpecialTutorial = {
			TutorialController.DREAM_RACE_1_3,
			TutorialController.DREAM_RACE_2_2,
			TutorialController.DREAM_RACE_3_2,
			TutorialController.DREAM_RACE_4_2,
			TutorialController.DREAM_RACE_5_2,
			TutorialController.DREAM_RACE_6_2,
			TutorialController.DREAM_RACE_7_2,
			TutorialController.DREAM_RACE_8_2
		};

		//全部クリアした時のヘルプ表示用配列初期化
		int[] arrayDreamCrearTutorial = {
			TutorialController.DREAM_RACE_1_4,
			TutorialController.DREAM_RACE_2_3,
			TutorialController.DREAM_RACE_3_3,
			TutorialController.DREAM_RACE_4_3,
			TutorialController.DREAM_RACE_5_3,
			TutorialController.DREAM_RACE_6_3,
			TutorialController.DREAM_RACE_7_3,
			TutorialController.DREAM_RACE_8_3
		};

		//判定用
		bool isTutorial = false;

		//クリアレベルがドリームレベルより低ければヘルプを表示し終わるまで処理をしない
		if(dreamLv < CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue))
		{
			// Help appears at 1, 4, 6 and 7 cleared categories, and only if that help has not been
			// completed; the 4-category help uses DREAM_RACE_1_2 at every level.
			if (ClearCategory == 1)
			{
				//最初の称号クリア時ヘルプをチェック
				if (TutorialController.CheckTutorialHelp(arrayDreamOpenTutorial[dreamLv]))
				{
					isTutorial = true;

					//最初に称号をクリアした際に開放されたことを教えるヘルプを表示
					TutorialAnnounce(arrayDreamOpenTutorial[dreamLv]);
				}
			}
			else if(ClearCategory == 4)
			{
				//4つ目のレースをクリアすると盾のありかを教えるヘルプを表示する
				if (TutorialController.CheckTutorialHelp(TutorialController.DREAM_RACE_1_2))
				{
					isTutorial = true;

					//盾のありかを教えるヘルプを表示
					TutorialAnnounce(TutorialController.DREAM_RACE_1_2);
				}
			}
			else if (ClearCategory == 6)
			{
				if (TutorialController.CheckTutorialHelp(arraySpecialTutorial[dreamLv]))
				{
					isTutorial = true;

					//ヘルプを表示
					TutorialAnnounce(arraySpecialTutorial[dreamLv]);
				}
			}
			else if (ClearCategory == 7)
			{
				if (TutorialController.CheckTutorialHelp(arrayDreamCrearTutorial[dreamLv]))
				{
					isTutorial = true;

					//全部クリアした時のヘルプを表示
					TutorialAnnounce(arrayDreamCrearTutorial[dreamLv]);
				}
			}

			//ヘルプが無ければレースに戻る
			if (isTutorial != true)
			{
				UserData.DreamClearCategoryFlagSet(UserData.DreamStepCategory);
				if (ClearCategory == UserInfo.DREAM_STEP_CATEGORY_COUNT)
				{
					// Leveling up and notifying the server happen only when every category is
					// cleared.
					UserData.DreamUserLevelUp(CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue));
					//ジョッキーメダルの開始をサーバーへ通知する
					ConnectJoley();
				}
				GameData.SetRaceResult(0);
				GameData.CleanRaceData();
				UserData.ClearCardListRaceData();
				UserData.SetUnderAdvanceRace(-1);
				GameData.SetSceneCheck(3);
			}
		}

		//ドリームレベルがドリームレースアドバンスアドバンスバリュー以上の時
		else
		{
			// At or above the advance value no help is shown and the clear is committed
			// immediately.
			UserData.DreamClearCategoryFlagSet(UserData.DreamStepCategory);
			if (ClearCategory == 7)
			{
				UserData.DreamUserLevelUp(CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue));

				//ジョッキーメダルの開始をサーバーへ通知する
				ConnectJoley();
			}
			GameData.SetRaceResult(0);
			GameData.CleanRaceData();
			UserData.ClearCardListRaceData();
			UserData.SetUnderAdvanceRace(-1);
			GameData.SetSceneCheck(3);
		}
	}

	/// <summary>
	/// ヘルプの呼び出しを行うメソッド
	/// </summary>
	/// <param name="tutorial_key">TutorialController.csのint型で設定した値を入れてヘルプに送り、ヘルプ文言を呼び出す</param>
	private void TutorialAnnounce(int tutorial_key)
	{
		//ボタンのテキストを設定する初期化
		string buttonText = "閉じる";

		//ヘルプの文言を設定
		string GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, NextTutorialProgression + 1);

		//ヘルプが終了したかどうかの確認
		bool nextPage = false;
		if(GetTutorialText != string.Empty)
		{
			buttonText = "次へ";
			nextPage = true;
		}

		//ヘルプのダイアログを呼び出し処理
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption popButton;
		popButton = new CommonDialogController.DialogButtonOption();
		popButton.Text = buttonText;
		popButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		popButton.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			if(nextPage)
			{
				// Advances the page and looks ahead again; when nothing follows, the same button
				// is relabelled to close. The dialog is reopened with the same option, so this
				// handler serves every page.
				NextTutorialProgression++;
				GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, NextTutorialProgression + 1);
				if(GetTutorialText == string.Empty)
				{
					option.ButtonOptionList[0].Text = "閉じる";
					nextPage = false;
				}
				CommonObject.OpenTutorialDialog(tutorial_key, NextTutorialProgression, false, option);
			}
			else
			{
				// Last page: the help is marked complete, then the same commit as in DreamRaceHelp
				// runs.
				target.Close ();
				TutorialController.SetTutorialHelpCompletion(tutorial_key);
				UserData.DreamClearCategoryFlagSet (UserData.DreamStepCategory );
				if ( ClearCategory == 7 )
				{
					UserData.DreamUserLevelUp(CommonData.GetInt(CommonTable.ValueKey.DreamRaceAdvanceValue));
					//ジョッキーメダルの開始をサーバーへ通知する
					ConnectJoley();
				}
				GameData.SetRaceResult(0);
				GameData.CleanRaceData();
				UserData.ClearCardListRaceData();
				UserData.SetUnderAdvanceRace(-1);
				GameData.SetSceneCheck(3);
			}
			return true;
		};
		option.ButtonOptionList.Add(popButton);
	
		CommonObject.OpenTutorialDialog(tutorial_key, NextTutorialProgression, false, option);
	}

	/// <summary>
	/// ジョッキーメダルの開始をサーバーへ送信するメソッド
	/// </summary>
	private void ConnectJoley()
	{
		// The jockey medal start is sent only when both the game and user data are loaded.
		if( (GameData != null ) && (UserData != null ) )
		{
			UserRegistrationConnector connector = new UserRegistrationConnector();
			if( connector != null )
			{
				connector.SendJockeyMedalStart( UserData, GameData );
			}
		}
	}
}
