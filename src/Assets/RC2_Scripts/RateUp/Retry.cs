/*
 * Runs the retry screen: Start reads game and user data from the CommonObject singleton, builds
 * three dialog prefabs under this object and wires their callbacks, then shows a black backdrop
 * and, when user data exists, the main retry dialog. The main dialog's message depends on whether
 * hearts (stamina) cover the retry cost, whether stock items cover the shortfall, or neither. Yes
 * spends hearts while the dialog's effects play and then reports Retry or GoToRaceShop. No opens
 * one of two reconfirmation dialogs, picked by whether drop cards are stored; these either return
 * to the retry dialog or report ComeAgain or Retire. Results reach raceCore's UI only if raceCore
 * has been assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class Retry : MonoBehaviour
{

#region publicValue

	/// <summary>
	/// Passed as the dialog's zPosition in OpenRetryDialog.
	/// </summary>
	private const float RETRY_TUTORIAL_ZPOS = -150f;	// リタイア系チュートリアルの表示Z座標


	/// <summary>
	/// Outcome handed to the race UI's CloseRetry by GoNextScene.
	/// </summary>
	public enum Result
	{
		Retry,
		Retire,
		GoToRaceShop,
		ComeAgain
	}

	/// <summary>
	/// Optional backdrop; every use skips it when null.
	/// </summary>
	public UIPanel blackBack;

#endregion


#region privateValue

	#region UI

	private RetryDialog retryDialog;
	private RetryReconfirmationDialog retryReconfirmationDialog;
	private RetryReconfirmationDropDialog retryReconfirmationDropDialog;
	#endregion
#endregion

#region accessor

	/// <summary>
	/// Never set in this class; when it is null, GoNextScene reports no result.
	/// </summary>
	public CRaceCore raceCore
	{
		get;
		set;
	}

	/// <summary>
	/// Filled in Start from the singleton; if it is absent, this and userInfo stay null and the
	/// helpers fall back to a heart count of 0 and a cost of 1.
	/// </summary>
	private GameInfo gameInfo
	{
		get;
		set;
	}

	private UserInfo userInfo
	{
		get;
		set;
	}

#endregion

	/// <summary>
	/// Open Retry Dialogs
	/// </summary>
	private void OpenRetryDialog()
	{
		// チュートリアル
		// 2015.02.12 Smartphone用ダイアログに伝えるべき情報が多くなったので
		// もう汎用化して別クラスで情報をツジツマ合わせる事にした
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		// Single close button: it closes the dialog and marks the RACE_RETRY help as completed.
		CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
		buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		buttonOption.Text = "閉じる";
		// 押した時の処理
		buttonOption.OnPushButton += delegate( CommonDialogController target, CommonDialogController.DialogButtonOption opt )
		{
			target.Close();		// 閉じる
			TutorialController.SetTutorialHelpCompletion( TutorialController.RACE_RETRY );
			return true;
		};
		option.ButtonOptionList.Add( buttonOption );

		option.zPosition = RETRY_TUTORIAL_ZPOS;		// リタイア系は後ろに出る
		option.Layer = UnityEngine.LayerMask.NameToLayer( "Object2D" );


		CommonObject.OpenTutorialDialog(TutorialController.RACE_RETRY, 0, false, option);
	}


#region MonoBehaviour

	void Start()
	{
		Debug.Log("retry.Start()");

		if (SingletonMonoBehaviour<CommonObject>.Instance != null)
		{
			this.gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			this.userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}

		// All three dialogs are created before any are shown or updated; the drop dialog's card
		// list is read from userInfo, so userInfo must be assigned first, as above.
		SetupRetryDialog();
		SetupRetryReconfirmationDialog();
		SetupRetryReconfirmationDropDialog();
		ShowBlackBack(true);
		
		// Without user data the retry dialog is never shown explicitly.
		if(userInfo != null)
		{
			UpdateRetryDialogMessage();
			ShowRetryDialog(true);
		}

		// リタイア系チュートリアル表示判定
		if( TutorialController.CheckTutorialHelp( TutorialController.RACE_RETRY ) )
		{
			OpenRetryDialog();
		}
	}
	

	void Update()
	{
	}


	void ShowBlackBack(bool isShow)
	{
		if (this.blackBack != null)
		{
			this.blackBack.gameObject.SetActive(isShow);
		}
	}

	#region dialog
	void ShowRetryDialog(bool isShow)
	{
		Debug.Log("retry.ShowRetryDialog()");

		if (this.retryDialog != null)
		{
			this.retryDialog.Show(isShow);
		}
	}

	void ShowRetryReconfirmationDialog(bool isShow)
	{
		Debug.Log("retry.ShowRetryReconfirmationDialog()");

		if (this.retryReconfirmationDialog != null)
		{
			this.retryReconfirmationDialog.Show(isShow);
		}
	}

	void ShowRetryReconfirmationDropDialog(bool isShow)
	{
		Debug.Log("retry.ShowRetryReconfirmationDropDialog()");

		if (this.retryReconfirmationDropDialog != null)
		{
			this.retryReconfirmationDropDialog.Show(isShow);
		}
	}
	#endregion

	void SetupRetryDialog()
	{
		Debug.Log("retry.SetupRetryDialog()");

		if (this.retryDialog == null)
		{
			this.retryDialog = GameObjectUtility.InstantiateWithComponent<RetryDialog>("Prefab/GameUI/Dialog/RetryDialog");
			this.retryDialog.transform.parent = this.gameObject.transform;
			this.retryDialog.transform.localPosition = Vector3.zero;
			this.retryDialog.transform.localScale = Vector3.one;
		}

		if (this.retryDialog != null)
		{
			// Both counters are captured by the callbacks below and count down the heart effects
			// still to finish.
			const int InWithoutUse = 0;
			int useHeartCount = InWithoutUse;
			const int InWithoutUseStock = 0;
			int useHeartStockCount = InWithoutUseStock;

			this.retryDialog.onClickYesButtonDelegate += delegate{
				switch (this.retryDialog.CurrentMessageID)
				{
					case RetryDialog.MessageID.UseHeart:
					{
						{
							// Stamina stock is recorded before any hearts are spent.
							RaceUserInfo info = RaceUserInfo.GetInstance();
							if (info != null)
							{
								info.RecordStaminaStock();
							}
						}

						// The cost is also the number of heart-lost effects to wait for before the
						// dialog closes.
						useHeartCount = GetConsumptionHeartCount();
						UseHeart(GetConsumptionHeartCount());
					}
						break;

					case RetryDialog.MessageID.UseHeartStock:
					{
						{
							RaceUserInfo info = RaceUserInfo.GetInstance();
							if (info != null)
							{
								info.RecordStaminaStock();
							}
						}

						useHeartCount = GetConsumptionHeartCount();
						// Shortfall taken from stock, e.g. cost 3 and stamina 1 give 2; the stock
						// is turned into stamina here, and the full cost is spent once the
						// heart-get effects finish.
						useHeartStockCount = GetConsumptionHeartCount() - GetHeartCount();
						UseHeartStock(useHeartStockCount);
					}
						break;

					case RetryDialog.MessageID.BuyHeartStock:
					{
						// Only closes; the close callback then routes to the shop.
						ShowRetryDialog(false);
					}
						break;
				}
			};

			this.retryDialog.onClickNoButtonDelegate += delegate{
				ShowRetryDialog(false);
			};
			
			// Runs after a dialog has closed, with the button that closed it; the next scene or
			// dialog is chosen here.
			this.retryDialog.onFinishCloseDialogDelegate += delegate(RetryDialog.ButtonID buttonId){
				switch (buttonId)
				{
					case RetryDialog.ButtonID.Yes:
						{
							ShowBlackBack(false);
							switch (this.retryDialog.CurrentMessageID)
							{
								case RetryDialog.MessageID.UseHeart:
								case RetryDialog.MessageID.UseHeartStock:
								GoNextScene(Retry.Result.Retry);
									break;
								case RetryDialog.MessageID.BuyHeartStock:
								GoNextScene(Retry.Result.GoToRaceShop);
									break;
							}
						}
						break;
					case RetryDialog.ButtonID.No:
						{
							// If drop cards are stored, the dialog that lists them is used instead
							// of the plain one.
							if(0<GetDropCardCount())
							{
								ShowRetryReconfirmationDropDialog(true);
							}
							else{
								ShowRetryReconfirmationDialog(true);
							}
						}
						break;
				}
			};
		
			// The message is refreshed only while buttons are enabled, so a consumption in
			// progress is not overwritten.
			this.retryDialog.OnStartHeartGetEff += delegate(){
				if (this.retryDialog.AllowPushButton)
				{
					UpdateRetryDialogMessage();
				}
			};

			this.retryDialog.OnFinishHeartGetEff += delegate(){
				// Each finished heart-get effect counts down the stock conversion; e.g. with 2
				// stock used, the second effect triggers UseHeart for the full cost.
				if (!this.retryDialog.AllowPushButton && 0 < useHeartStockCount)
				{
					useHeartStockCount--;
					if (useHeartStockCount <= 0)
					{
						UseHeart(GetConsumptionHeartCount());
					}
				}
			};

			// Each finished heart-lost effect counts down useHeartCount; when it reaches 0, the
			// dialog is closed.
			this.retryDialog.OnFinishHeartLostEff += delegate(){
				if (!this.retryDialog.AllowPushButton)
				{
					useHeartCount--;
					if (useHeartCount <= 0)
					{
						ShowRetryDialog(false);
					}
				}
			};
		}

		UpdateRetryDialogMessage();
	}

	/// <summary>
	/// Example: cost 3 and stamina 1 with stock 2 gives 3-1=2, and 2&lt;=2 selects UseHeartStock;
	/// with stock 1 it selects BuyHeartStock. Without user data the message stays UseHeart.
	/// </summary>
	void UpdateRetryDialogMessage()
	{
		if (this.retryDialog != null){
			RetryDialog.MessageID retryDialogMessageId = RetryDialog.MessageID.UseHeart;
			
			if(userInfo != null)
			{
			int consumptionHeart = GetConsumptionHeartCount();
			Debug.Log("[userInfo.Stamina:"+userInfo.Stamina+"]\n"+"[consumptionHeart:"+consumptionHeart+"]\n");
			if (userInfo.StaminaCheck(consumptionHeart))
			{
				retryDialogMessageId = RetryDialog.MessageID.UseHeart;
			}
			else if (consumptionHeart - userInfo.Stamina <= userInfo.Item_Stamina)
			{
				retryDialogMessageId = RetryDialog.MessageID.UseHeartStock;
			}
			else
			{
				retryDialogMessageId = RetryDialog.MessageID.BuyHeartStock;	// no have hearts even stock
			}
			}
			
			this.retryDialog.SetMessage(retryDialogMessageId);
		}
	}

	void SetupRetryReconfirmationDialog()
	{
		if (this.retryReconfirmationDialog == null)
		{
			this.retryReconfirmationDialog = GameObjectUtility.InstantiateWithComponent<RetryReconfirmationDialog>("Prefab/GameUI/Dialog/RetryReconfirmationDialog");
			this.retryReconfirmationDialog.transform.parent = this.gameObject.transform;
			this.retryReconfirmationDialog.transform.localPosition = Vector3.zero;
			this.retryReconfirmationDialog.transform.localScale = Vector3.one;
		}

		Debug.Log("retry.SetupRetryretryReconfirmationDialog()");

		if (this.retryReconfirmationDialog != null)
		{
			this.retryReconfirmationDialog.onClickRetryButtonDelegate += delegate{
				ShowRetryReconfirmationDialog(false);
			};

			this.retryReconfirmationDialog.onClickComeAgainButtonDelegate += delegate{
				ShowRetryReconfirmationDialog(false);
			};

			this.retryReconfirmationDialog.onClickRetireButtonDelegate += delegate{
				ShowRetryReconfirmationDialog(false);
			};
		
			// Retry recomputes the message before reshowing the main dialog, since the heart
			// counts may have changed.
			this.retryReconfirmationDialog.onFinishCloseDialogDelegate += delegate(RetryReconfirmationDialog.ButtonID buttonId){
				switch (buttonId)
				{
					case RetryReconfirmationDialog.ButtonID.Retry:
						{
							UpdateRetryDialogMessage();
							ShowRetryDialog(true);
						}
						break;

					case RetryReconfirmationDialog.ButtonID.ComeAgain:
						{
							ShowBlackBack(false);
							GoNextScene(Retry.Result.ComeAgain);
						}
						break;

					case RetryReconfirmationDialog.ButtonID.Retire:
						{
							ShowBlackBack(false);
							GoNextScene(Retry.Result.Retire);
						}
						break;
				}
			};
		}
	}

	void SetupRetryReconfirmationDropDialog()
	{
		Debug.Log("retry.SetupRetryReconfirmationDropDialog()");

		if (this.retryReconfirmationDropDialog == null)
		{
			this.retryReconfirmationDropDialog = GameObjectUtility.InstantiateWithComponent<RetryReconfirmationDropDialog>("Prefab/GameUI/Dialog/RetryReconfirmationDropDialog");
			this.retryReconfirmationDropDialog.transform.parent = this.gameObject.transform;
			this.retryReconfirmationDropDialog.transform.localPosition = Vector3.zero;
			this.retryReconfirmationDropDialog.transform.localScale = Vector3.one;
		}

		if (this.retryReconfirmationDropDialog != null)
		{
			this.retryReconfirmationDropDialog.onClickRetryButtonDelegate += delegate{
				ShowRetryReconfirmationDropDialog(false);
			};

			this.retryReconfirmationDropDialog.onClickComeAgainButtonDelegate += delegate{
				ShowRetryReconfirmationDropDialog(false);
			};

			this.retryReconfirmationDropDialog.onClickRetireButtonDelegate += delegate{
				ShowRetryReconfirmationDropDialog(false);
			};
		
			// Same routing as the plain reconfirmation dialog.
			this.retryReconfirmationDropDialog.onFinishCloseDialogDelegate += delegate(RetryReconfirmationDropDialog.ButtonID buttonId){
				switch (buttonId)
				{
					case RetryReconfirmationDropDialog.ButtonID.Retry:
						{
							UpdateRetryDialogMessage();
							ShowRetryDialog(true);
						}
						break;

					case RetryReconfirmationDropDialog.ButtonID.ComeAgain:
						{
							ShowBlackBack(false);
							GoNextScene(Retry.Result.ComeAgain);
						}
						break;

					case RetryReconfirmationDropDialog.ButtonID.Retire:
						{
							ShowBlackBack(false);
							GoNextScene(Retry.Result.Retire);
						}
						break;
				}
			};
		}

		if (this.retryReconfirmationDropDialog != null)
		{
		    // The list is cleared first so that cards are not added twice if setup runs again.
		    retryReconfirmationDropDialog.ClearDropCard();

			var cards = GetDropCards();
			if (cards != null)
			{
				foreach (UserHorseCard card in cards)
				{
					retryReconfirmationDropDialog.AddDropCard(card);
				}
			}

			retryReconfirmationDropDialog.SetupDropCards();
		}
	}

	int GetHeartCount()
	{
		int result = 0;

		if (this.userInfo != null)
		{
			result = this.userInfo.Stamina;
		}

		return result;
	}

	int GetHeartStockCount()
	{
		int result = 0;

		if (this.userInfo != null)
		{
			result = this.userInfo.Item_Stamina;
		}

		return result;
	}

	/// <summary>
	/// The cost starts at 1; with user data, it is replaced by the game's stamina cost for the
	/// current data ID when gameInfo exists, and the user's bonus is then applied.
	/// </summary>
	int GetConsumptionHeartCount()
	{
		int result = 1;

		if (this.userInfo != null)
		{
			if (this.gameInfo != null)
			{
				result = this.gameInfo.GetUseStamina(this.gameInfo.GetDataID());
			}

			result = userInfo.ApplyStaminaBonus(result);	
		}

		return result;
	}

	void UseHeart(int count)
	{
		if (this.userInfo != null)
		{
			this.userInfo.RaceEntryStamina(count);
		}
	}

	void UseHeartStock(int count)
	{
		if (this.userInfo != null)
		{
			// Stock is converted: the stock count drops by count and the same amount is added to
			// stamina.
			this.userInfo.StaminaMedicineAdd(-count);
			this.userInfo.RecoverStamina(count);
		}
	}

	/// <summary>
	/// Returns the user's list itself, or null when there is no user data.
	/// </summary>
	List<UserHorseCard> GetDropCards()
	{
		List<UserHorseCard> result = null;

		if(userInfo != null)
		{
			result = userInfo.RemunerationStorage;
		}

		return result;
	}
	int GetDropCardCount()
	{
		int result = 0;

		if(userInfo != null && userInfo.RemunerationStorage != null)
		{
			result = userInfo.RemunerationStorage.Count;		
		}

		return result;
	}
	/// <summary>
	/// Hands the result to the race UI, which decides the next step.
	/// </summary>
	void GoNextScene(Retry.Result result)
	{
		if (this.raceCore != null)
		{
			this.raceCore.GetRaceUI().CloseRetry(result);
		}
	}
#endregion
}
