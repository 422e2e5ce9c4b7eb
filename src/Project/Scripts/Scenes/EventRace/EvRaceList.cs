/*
 * Shows the event's race plates, fills each one from the schedule and settings tables for the
 * current server time, and handles entering a race. When a plate is pushed, OnPushRacePlate checks
 * hearts. If there are enough, it spends them and plays a heart-lost effect, whose finish callback
 * clears the rental lists, saves and blacks out. If not, it stores the pushed plate and opens
 * either the use-stock dialog or the buy dialog. The use-stock path later retries the entry
 * through GoRace, and Update detects when the buy path's shop closes. Slide tweens gate the back
 * and grade buttons through bSlide.
 */
using UnityEngine;

public class EvRaceList : MonoBehaviour
{
	#region Constant
	// 勝つ５のレースの最大数
	private const int _WINFIVERACE_MAXCOUNT = 1;
	#endregion

	#region Variable (Unity)

	// Inspectorの部品
	public TweenPosition[] tweenPos;
	/// <summary>
	/// Index i must line up with the settings id at the same index from the schedule; Start stops
	/// filling plates if the lengths differ.
	/// </summary>
	public WinFivePlate[] plateArray;
	/// <summary>
	/// Indexed by arrayNo-1 in OnPushRacePlate, where the pushed sprite becomes the heart-lost
	/// effect's move target.
	/// </summary>
	public UISprite[] plateButtonSpriteArray;
	public BoxCollider[]	boxColliderArray;
	/// <summary>
	/// Activated before the heart-lost and heart-get effects so other input is blocked while they
	/// play.
	/// </summary>
	public BoxCollider		fullscreenInputBlocker;
	public UserInfoDraw		userInfoDraw;
	public UIDraggablePanel dragPanel;
	/// <summary>
	/// Not set from the Inspector; both dialogs are created from prefabs in their Setup methods.
	/// </summary>
	RaceUseConfirmationDialog	raceUseConfirmationDialog;
	RaceBuyConfirmationDialog	raceBuyConfirmationDialog;
	public GameObject blackBack;
	public GameObject shopRoot;
	public GameObject purchaseObjectParent;
	public GameObject purchaseObjectPrefab;
	/// <summary>
	/// Instance of purchaseObjectPrefab made by SetupShop; Update watches it being deactivated to
	/// learn the shop closed.
	/// </summary>
	GameObject purchaseObject;

	#endregion

	#region Variable (Can not refer an Unity object)

	/// <summary>
	/// Starts true so back and grade presses are ignored until the slide-in tween calls
	/// SlideinFinish.
	/// </summary>
	bool	bSlide = true;
	Vector3	DialogPosition	= new Vector3(0f, 0f, -50f);
	/// <summary>
	/// 1-based plate number and settings id of a plate pushed without enough hearts, kept so GoRace
	/// can retry it; -1 until one is reserved.
	/// </summary>
	int reservedArrayNo = -1;
	int reservedNId		= -1;

	#endregion

	#region Other


	/// <summary>
	/// Replays the reserved push, so the whole stamina check runs again against the refilled
	/// hearts.
	/// </summary>
	void GoRace()
	{
		// レースに出る
		OnPushRacePlate(reservedArrayNo, reservedNId);
	}


	/// <summary>
	/// Finish callback of the heart-lost effect started in OnPushRacePlate, so it runs only after
	/// hearts were spent and the race ids were set.
	/// </summary>
	void CallHeartLostEffectFinish()
	{
		GameInfo objGameInfo = CommonObject.Instance.GameInformation;
		
		if (objGameInfo == null)
		{
			Assertion.Assert(false);
			return;
		}
		
		// クリア処理
		objGameInfo.CleanRentalUserList();
		objGameInfo.CleanRentalHorseList();
		objGameInfo.CleanRentalAbilityList();
		
		
		// 保存
		CommonObject.Save();

		// 画面を暗転
		CommonObject.BlackOut(1f);
	}


	/// <summary>
	/// レースがクリックされたとき
	/// </summary>
	void OnPushRacePlate(int arrayNo, int nId)
	{
		// arrayNo is 1-based (plates are initialized with i + 1) and nId is a settings-table row
		// id.
		GameInfo		gameInfo = null;
		UserInfo		userInfo = null;

		if (null != CommonObject.Instance)
		{
			if (null != CommonObject.Instance.GameInformation)
			{
				gameInfo = CommonObject.Instance.GameInformation;
			}
			if (null != CommonObject.Instance.TargetUserInfo)
			{
				userInfo = CommonObject.Instance.TargetUserInfo;
			}
		}

		WinFiveSettingsTable winFiveSettings = null;

		if (gameInfo == null || gameInfo.WinFiveData == null || gameInfo.WinFiveData.WinFiveSettings == null)
		{
			// これを勝つ５の設定をする前に呼ぶと、ここで引っかかる
			Assertion.AssertMessage(false, "EvRaceList.cs OnPushRacePlate Error!!");
			return;
		}

		// arrayNo is 1-based, so arrayNo 3 checks index 2 and needs at least three plates.
		if (arrayNo-1 < 0 || plateArray.Length <= arrayNo-1)
		{
			// これを勝つ５の設定をする前に呼ぶと、ここで引っかかる
			Assertion.AssertMessage(false, "EvRaceList.cs OnPushRacePlate Error!!");
			return;
		}

		if (arrayNo-1 < 0 || plateButtonSpriteArray.Length <= arrayNo-1)
		{
			// これを勝つ５の設定をする前に呼ぶと、ここで引っかかる
			Assertion.AssertMessage(false, "EvRaceList.cs OnPushRacePlate Error!!");
			return;
		}

		// nId must be a row of the settings table, from 0 to GetLength() - 1.
		if (nId < 0 || gameInfo.WinFiveData.WinFiveSettings.GetLength() <= nId )
		{
			// これを勝つ５の設定をする前に呼ぶと、ここで引っかかる
			Assertion.AssertMessage(false, "EvRaceList.cs OnPushRacePlate Error!!");
			return;
		}

		winFiveSettings = gameInfo.WinFiveData.WinFiveSettings;
		gameInfo.SetRaceMaxCount(_WINFIVERACE_MAXCOUNT);

		// Cost is a base of 1 adjusted by the user's stamina bonus.
		int heartCount = GetConsumptionHeartCount();
		if (userInfo.StaminaCheck(heartCount))
		{
			// レースに出るフラグを立てる
			gameInfo.SetWinFiveRace(true);

			// レース配列指定
			gameInfo.Racenum = arrayNo-1;
			if (gameInfo.Racenum < 0)
			{
				Assertion.AssertMessage(false, "OnPushRacePlate gameInfo.Racenum : " + gameInfo.Racenum.ToString() + " Error!!");
			}

			// レースIDセット
			gameInfo.SetRaceDataID(nId);

			/// ハートを消費する
			userInfo.RaceEntryStamina(heartCount);

			// Moves the pushed button's sprite from under the drag panel to the panel's parent
			// before handing it to the effect.
			plateButtonSpriteArray[arrayNo-1].gameObject.transform.parent = dragPanel.gameObject.transform.parent.transform;
			userInfoDraw.HeartLostEffMoveSet(plateButtonSpriteArray[arrayNo-1].gameObject);
			BlockFullScreenInput();
			// Entry is finished in CallHeartLostEffectFinish once the effect ends.
			userInfoDraw.HeartLostEffDelegateSet("EvHorseList", new UserInfoDraw.LostEffectFinishDelegate(CallHeartLostEffectFinish));

			userInfoDraw.GoRaceHeartLostEff();
		}
		else
		{
			// The 1-based arrayNo is stored unchanged because GoRace passes it straight back into
			// this method.
			ShowBlackBack(true);
			this.reservedArrayNo = arrayNo;
			this.reservedNId = nId;
			
			// Shortfall is cost minus current hearts; e.g. cost 2 and 0 hearts gives 2, so 2 or
			// more stock items open the use dialog and 1 opens the buy dialog.
			if (heartCount - userInfo.Stamina <= userInfo.Item_Stamina)
			{
				ShowRaceUseConfirmationDialog(true);
			}
			else
			{
				ShowRaceBuyConfirmationDialog(true);
			}
		}
	}

	/// <summary>
	/// スライド処理
	/// </summary>
	/// <param name="bForward"></param>
	void PlayTweenPos(bool bForward)
	{
		// Every non-null tween is played in the given direction; bSlide is raised so buttons stay
		// blocked until a finish method runs.
		if (tweenPos != null)
		{
			for (int i = 0; i < tweenPos.Length; i++)
			{
				if (tweenPos[i] != null)
				{
					tweenPos[i].Play(bForward);
				}
			}
		}


		bSlide = true;
	}

	/// <summary>
	/// スライド処理の終了処理追加
	/// </summary>
	void SetCallFinish(string funcName)
	{
		// Only the first non-null tween gets the method name, so the finish method is triggered
		// once, not once per tween.
		if (tweenPos != null)
		{
			for (int i = 0; i < tweenPos.Length; i++)
			{
				// [0]のオブジェクトだけでいい、処理を待ちたい
				if (tweenPos[i] == null)
				{
					continue;
				}

				tweenPos[i].callWhenFinished = funcName;
				break;
			}
		}
	}


	// Use this for initialization
	void Start()
	{
		if(null == CommonObject.Instance || CommonObject.Instance.GameInformation == null || CommonObject.Instance.GameInformation.WinFiveData == null || CommonObject.Instance.GameInformation.WinFiveData.WinFiveSettings == null)
		{
			Assertion.Assert(false);
			return;
		}
	
		// スライドイン
		PlayTweenPos(true);
		// SlideinFinish clears bSlide and enables the buttons.
		SetCallFinish("SlideinFinish");

		// 追加でﾌﾟﾚｰﾄにレース情報を設定する
		UserInfo		userInfo = CommonObject.Instance.TargetUserInfo;
		GameInfo		gameInfo = CommonObject.Instance.GameInformation;
		WinFiveRecord	winFive = userInfo.Record;
		WinFiveScheduleTable	winFiveSchedules = gameInfo.WinFiveData.WinFiveSchedule;
		WinFiveSettingsTable	winFiveSettings  = gameInfo.WinFiveData.WinFiveSettings;

		//----------初期化----------

		int[] arraySettingsID = null;
		// The debug time is used once and its flag cleared, so the next visit uses server time
		// again.
		System.DateTime nowDateTime = gameInfo.BaseTime.ServerNow;
		if(Debug.isDebugBuild && gameInfo.bDebugRaceTime == true)
		{
			nowDateTime = gameInfo.DebugRaceTimeData;
			
			gameInfo.bDebugRaceTime = false;
		}

		// One settings id per plate; a negative id means no race for that plate.
		arraySettingsID = winFiveSchedules.GetSettingID(nowDateTime);

		winFive.weekRecord.groupId = winFiveSchedules.GetGroupID(nowDateTime);

		// ﾚｰｽをﾌﾟﾚｰﾄに当てはめる
		if (plateArray != null && arraySettingsID != null)
		{
			// Returning here also skips the dialog setup, shop setup and fade-in below.
			if (plateArray.Length != arraySettingsID.Length)
			{
				// 配列の長さが違っている
				Assertion.AssertMessage(false, "plateArray.Length != nArray.Length Error!!");
				return;
			}

			int raceCount = 0;
			// Counts hidden plates; null plates are skipped and not counted.
			int cntIgnuraceMax = 0;
			int arraynumber = 0;

			// レース数だけループ
			for (int i = 0; i < plateArray.Length; i++)
			{
				if (plateArray[i] == null)
				{
					continue;
				}

				if (arraySettingsID[i] < 0)
				{
					// 登録させない
					cntIgnuraceMax ++;
					plateArray[i].gameObject.SetActive(false);
				}
				else
				{
					// 遮蔽物消すために配列通りにすると1からはじまるようにする
					arraynumber = i + 1;
					plateArray[i].win5RaceNumber.text = arraynumber.ToString() + "R";
					plateArray[i].raceNumber.text = winFiveSettings.GetRaceNumberDisp(arraySettingsID[i]);				// 1R
					plateArray[i].raceName.text	  = winFiveSettings.GetRaceName(arraySettingsID[i]);					// レース名
					plateArray[i].raceGrade.text  = winFiveSettings.GetRaceCGrade(arraySettingsID[i]);					// G3

					raceCount = winFiveSettings.GetMaxEntry(arraySettingsID[i]);
					plateArray[i].horseSize.text  = raceCount.ToString() + "頭";
					
					plateArray[i].raceConditions.text = winFiveSettings.GetRaceConditionText(arraySettingsID[i]);		// 2歳
					
					// The plate calls OnPushRacePlate with its number and settings id when pushed.
					plateArray[i].Initialize(new WinFivePlate.GoRaceCallback(this.OnPushRacePlate), arraynumber, arraySettingsID[i]);
					
					plateArray[i].gameObject.SetActive(true);
				}
			}

			// 開催していないレースの表示
			if (arraySettingsID.Length <= cntIgnuraceMax)
			{
				CommonDialogController.DialogOption opt;
				opt = new CommonDialogController.DialogOption();
				{
					CommonDialogController.DialogButtonOption[] tmpOptionArray = new CommonDialogController.DialogButtonOption[] {
						new CommonDialogController.DialogButtonOption() { 
							ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE,
							Text = "閉じる",
							OnPushButton = (CommonDialogController target, CommonDialogController.DialogButtonOption buttonOption) => {
								target.Close();

								gameInfo.SetWinFiveConnection(true);
								SceneChanger.ChangeScene("EventRace");
								return true;
							}
						},
					};
					
					for (int i = 0; i < tmpOptionArray.Length; ++i) {
						opt.ButtonOptionList.Add(tmpOptionArray[i]);
					}
				}
				
				CommonObject.OpenCommonDialog(string.Empty, "有効なレースが存在しません。", opt);
			}
		}
		
		// Dialogs and shop are built here so the shortage paths of OnPushRacePlate and Update can
		// show them.
		SetupRaceUseConfirmationDialog();
		SetupRaceBuyConfirmationDialog();
		SetupShop();
		
		if(CommonObject.IsOpenFade())
		{
			CommonObject.BlackIn();
		}

		if(dragPanel != null)
		{
			dragPanel.repositionClipping = true;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Runs once per shop close: purchaseObject was deactivated while shopRoot is still shown,
		// and shopRoot is hidden at once. If hearts are still short, the matching dialog reopens;
		// otherwise nothing happens until a plate is pushed again.
		if(purchaseObject != null && purchaseObject.activeSelf == false && shopRoot != null && shopRoot.activeSelf == true)
		{
			shopRoot.SetActive(false);
			
			int heartCount = GetHeartCount();
			int needHeartCount = GetConsumptionHeartCount();
			if(heartCount < needHeartCount)
			{
				int heartStockCount = GetHeartStockCount();
				if(needHeartCount - heartCount <= heartStockCount)
				{
					ShowBlackBack(true);
					ShowRaceUseConfirmationDialog(true);
				}
				else
				{
					ShowBlackBack(true);
					ShowRaceBuyConfirmationDialog(true);
				}
			}
		}
	}

	void BlockFullScreenInput()
	{
		if(fullscreenInputBlocker != null)
		{
			fullscreenInputBlocker.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Yes and No only hide the dialog; the choice is acted on in the close-finish delegate after
	/// the dialog is gone.
	/// </summary>
	void SetupRaceUseConfirmationDialog()
	{
		if(raceUseConfirmationDialog == null)
		{
			raceUseConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceUseConfirmationDialog>("Prefab/GameUI/Dialog/RaceUseConfirmationDialog");
			raceUseConfirmationDialog.transform.parent = userInfoDraw.transform;
			raceUseConfirmationDialog.transform.localPosition = DialogPosition;
			raceUseConfirmationDialog.transform.localScale = Vector3.one;
		}

		if(raceUseConfirmationDialog != null)
		{
			raceUseConfirmationDialog.onClickYesButtonDelegate += delegate(){
				
				ShowRaceUseConfirmationDialog(false);
			};

			raceUseConfirmationDialog.onClickNoButtonDelegate += delegate(){
					
				ShowRaceUseConfirmationDialog(false);
			};
			
			raceUseConfirmationDialog.onFinishOpenDialogDelegate += delegate() {
				/*	ダイアログが透明化したタイミングの処理
				 */
			};
			raceUseConfirmationDialog.onFinishCloseDialogDelegate += delegate(RaceUseConfirmationDialog.ButtonID buttonId) {
				/*	ダイアログが削除されるタイミングの処理
				 */
				
				ShowBlackBack(false);

				switch(buttonId)
				{
				case RaceUseConfirmationDialog.ButtonID.Yes:
					
					// ハート回復してあげるストック値を記憶しておく
					RaceUserInfo userInfo = RaceUserInfo.CreateInstance();
					if(userInfo != null)
					{
						userInfo.RecordStaminaStock();
					}
					
					// Stock to use is cost minus current hearts; cost 3 with 1 heart uses 2. At
					// zero or below, hearts already cover the cost and the race starts directly.
					int lostStockCount = GetConsumptionHeartCount() - GetHeartCount();
					if(0 < lostStockCount)
					{
						// ハート回復エフェクト再生
						if(userInfoDraw != null)
						{
							BlockFullScreenInput();
							// Registered before UseHeartStock, so GoRace runs when the heart-get
							// effect ends.
							userInfoDraw.AddDelegate_OnFinishHeartGetEff(delegate(){
								
								GoRace();
							});
						}
						
						UseHeartStock(lostStockCount);
					}
					else
					{
						GoRace();
					}
					break;
				case RaceUseConfirmationDialog.ButtonID.No:
					break;
				}
			};
		}
	}
	
	/// <summary>
	/// Same layout as the use dialog, but Yes opens the shop instead of using stock.
	/// </summary>
	void SetupRaceBuyConfirmationDialog()
	{
		if(raceBuyConfirmationDialog == null)
		{
			raceBuyConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceBuyConfirmationDialog>("Prefab/GameUI/Dialog/RaceBuyConfirmationDialog");
			raceBuyConfirmationDialog.transform.parent = userInfoDraw.transform;
			raceBuyConfirmationDialog.transform.localPosition = DialogPosition;
			raceBuyConfirmationDialog.transform.localScale = Vector3.one;
		}

		
		if(raceBuyConfirmationDialog != null)
		{
			raceBuyConfirmationDialog.onClickYesButtonDelegate += delegate(){
				
				ShowRaceBuyConfirmationDialog(false);
			};
			
			raceBuyConfirmationDialog.onClickNoButtonDelegate += delegate(){
				
				ShowRaceBuyConfirmationDialog(false);
			};
			
			raceBuyConfirmationDialog.onFinishCloseDialogDelegate += delegate(RaceBuyConfirmationDialog.ButtonID buttonId) {
				/*	ダイアログが削除されるタイミングの処理
				 */
				
				ShowBlackBack(false);

				switch(buttonId)
				{
				case RaceBuyConfirmationDialog.ButtonID.Yes:
					ShowShop(true);
					break;
				case RaceBuyConfirmationDialog.ButtonID.No:
					break;
				}
			};
		}
	}
	
	void SetupShop()
	{
		// Created inactive under purchaseObjectParent; ShowShop activates it together with
		// shopRoot.
		purchaseObject = GameObjectUtility.Instantiate(purchaseObjectPrefab);
		purchaseObject.transform.parent = purchaseObjectParent.transform;
		purchaseObject.transform.localScale = Vector3.one;
		purchaseObject.transform.localPosition = new Vector3(0, 0, -20);
		
		purchaseObject.SetActive(false);
	}
		
	void ShowRaceUseConfirmationDialog(bool isShow)
	{
		if(raceUseConfirmationDialog != null)
		{
			raceUseConfirmationDialog.Show(isShow);
		}
	}
	
	void ShowRaceBuyConfirmationDialog(bool isShow)
	{
		if(raceBuyConfirmationDialog != null)
		{
			raceBuyConfirmationDialog.Show(isShow);
		}
	}
	
	void ShowBlackBack(bool isShow)
	{
		if(blackBack != null)
		{
			blackBack.gameObject.SetActive(isShow);
		}
	}
	
	void ShowShop(bool isShow)
	{
		if(purchaseObject != null)
		{
			purchaseObject.SetActive(isShow);
		}
		if(shopRoot != null)
		{
			shopRoot.SetActive(isShow);
		}
	}

	/// <summary>
	/// Called by name through SetCallFinish after the slide-in.
	/// </summary>
	void SlideinFinish()
	{
		bSlide = false;
	}

	/// <summary>
	/// Called by name after the slide-out started by the back or grade button.
	/// </summary>
	void SlideoutFinish()
	{
		SceneChanger.ChangeScene("EventRace");
	}



	/// <summary>
	/// ボタンが押されたとき(等級ボタン)
	/// </summary>
	void PushGradeButton()
	{
		// Behaves the same as PushBackButton: slide out, then reload the EventRace scene.
		if (bSlide)
		{
			// スライド中はボタン反応させない
			return;
		}

		// スライドアウト
		PlayTweenPos(false);
		SetCallFinish("SlideoutFinish");
	}

	/// <summary>
	/// ボタンが押されたとき(NetKeibaボタン)
	/// </summary>
	void PushNetkeibaButton()
	{
		string url = string.Empty;

		// The confirmation dialog opens only when the link is set; "はい" closes it and opens the
		// link in the external browser.
		if (string.IsNullOrEmpty(UserInfo.WINFIVE_LINK_URL) == false)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE, 100, false);

			CommonDialogController.DialogOption opt;
			opt = new CommonDialogController.DialogOption();
			{
				CommonDialogController.DialogButtonOption[] tmpOptionArray = new CommonDialogController.DialogButtonOption[] {
					new CommonDialogController.DialogButtonOption() {
						ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE,
						Text = "はい",
						OnPushButton = (CommonDialogController target, CommonDialogController.DialogButtonOption buttonOption) => {
							target.Close();

							Application.OpenURL(UserInfo.WINFIVE_LINK_URL);
							return true;
						},
					},
					new CommonDialogController.DialogButtonOption() {
						ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE,
						Text = "いいえ",
						OnPushButton = (CommonDialogController target, CommonDialogController.DialogButtonOption buttonOption) => {
							target.Close();

							return true;
						},
					},
				};
				
				for (int i = 0; i < tmpOptionArray.Length; ++i) {
					opt.ButtonOptionList.Add(tmpOptionArray[i]);
				}
			}

			CommonObject.OpenCommonDialog("確認", "アプリを中断して\n外部サイトに接続します。\nよろしいですか？", opt);
		}
	}

	/// <summary>
	/// ボタンが押されたとき(戻るボタン)
	/// </summary>
	void PushBackButton()
	{
		if (bSlide)
		{
			// スライド中はボタン反応させない
			return;
		}

		// スライドアウト
		PlayTweenPos(false);
		SetCallFinish("SlideoutFinish");
	}

	/// <summary>
	/// ボタンが押されたとき(ルールボタン)
	/// </summary>
	void PushRuleButton()
	{
		if(null == CommonObject.Instance || CommonObject.Instance.GameInformation == null || CommonObject.Instance.GameInformation.WinFiveData == null || CommonObject.Instance.GameInformation.WinFiveData.WinFiveMessage == null)
		{
			Assertion.Assert(false);
			return;
		}
		GameInfo				gameInfo = CommonObject.Instance.GameInformation;
		WinFiveMessageTable		winFiveMessage	 = gameInfo.WinFiveData.WinFiveMessage;

		string text = winFiveMessage.GetRuleText();
		// Rule text is shown at a fixed font size of 22.
		float fontSize = 22f;

		CommonDialogController.DialogOption opt;
		opt = new CommonDialogController.DialogOption();
		opt.contextTextFontSize = fontSize;
		CommonObject.OpenCommonDialog(string.Empty, text, opt);
	}

	/// <summary>
	/// Returns 0 when no user is available.
	/// </summary>
	int GetHeartCount()
	{
		// ハート所持数を取得する
		UserInfo userInfo = null;
		if(CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
		{
			userInfo = CommonObject.Instance.TargetUserInfo;
		}
		int userHeartCount = 0;
		if(userInfo != null)
		{
			userHeartCount = userInfo.Stamina;
		}
		
		return userHeartCount;
	}
	
	/// <summary>
	/// Number of stamina items in stock, 0 when no user is available.
	/// </summary>
	int GetHeartStockCount()
	{
		// ハートの道具の数を取得する
		UserInfo userInfo = null;
		if(CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
		{
			userInfo = CommonObject.Instance.TargetUserInfo;
		}
		int heartStockCount = 0;
		if(userInfo != null)
		{
			heartStockCount = userInfo.Item_Stamina;
		}
		return heartStockCount;
	}
	
	int GetConsumptionHeartCount()
	{
		// 消費するハート数を取得する
		UserInfo userInfo = null;
		if(CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
		{
			userInfo = CommonObject.Instance.TargetUserInfo;
		}
		// Defaults to 1 when no user is available; otherwise the base cost of 1 goes through
		// ApplyStaminaBonus.
		int needHeartCount = 1;
		if(userInfo != null)
		{
			// ハートの消費数を別途抽出する必要あり
			int nConsumptionStamina = 1;
			needHeartCount = userInfo.ApplyStaminaBonus(nConsumptionStamina);
		}
		return needHeartCount;
	}
	
	/// <summary>
	/// Moves count from item stock to stamina: stock drops by count, hearts rise by count.
	/// </summary>
	void UseHeartStock(int count)
	{
		UserInfo userInfo = null;
		if (CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
		{
			userInfo = CommonObject.Instance.TargetUserInfo;
		}
		if(userInfo != null)
		{
			userInfo.StaminaMedicineAdd(-count);		// ストック数を減らす
			userInfo.RecoverStamina(count);				// スタミナを回復する
		}
	}
	
	#endregion
}
