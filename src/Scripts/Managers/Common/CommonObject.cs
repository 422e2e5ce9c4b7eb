/*
 * Keeps the shared overlays (common dialog, tutorial dialog, highlight, four kinds of waiting
 * screen and a fade screen) together with the session's user and game data, and exposes them
 * through static methods that forward to protected Impl methods on the singleton instance.
 * Overlays are instantiated lazily from the prefab fields the first time they are needed, then
 * cached in protected fields and placed under the parent returned by GetParent at fixed local z
 * depths. Initialize builds the data objects and attaches the payment, push, FPS and loader
 * components. Each frame, Update checks for a day change and flushes data flagged as dirty. Pause
 * and quit save the data.
 */
using UnityEngine;
using System;

/// <summary>
/// 共通で利用するWindowなどを保持するシーン切り替えの際にも破棄されないオブジェクト.
/// </summary>
public class CommonObject : SingletonMonoBehaviour<CommonObject>
{
    /// <summary>
    /// Local z offsets given to overlays under the parent: dialogs fall back to ZPOS_COMMONDIALOG
    /// or ZPOS_TUTORIALDIALOG when no option is passed, waiting screens always get ZPOS_LOADING and
    /// the fade object gets ZPOS_FADE.
    /// </summary>
    public const float			ZPOS_NORMAL = 0f;
    public const float			ZPOS_LOADING = -55f;
    public const float			ZPOS_COMMONDIALOG = -20f;
    public const float			ZPOS_ERRORDIALOG = -100f;
    public const float			ZPOS_TUTORIALDIALOG = -30f;
    public const float			ZPOS_FADE = -50f;

	/// <summary>
	/// Default durations in seconds used by the parameterless BlackIn and BlackOut.
	/// </summary>
	public const float			BLACK_IN_SECOND		= 1f;
    public const float			BLACK_OUT_SECOND	= 1f;

	// DialogOptionに渡す
	public const float			FONTSIZE_FOR_DIALOG = 30f;
	public const float			FONTSIZE_SMALL = 22f;
	public const float			FONTSIZE_FOR_GATSHA_DETAIL = 30f;
	public const float			FONTSIZE_FOR_ONEDAYROULETTE_RULE = 30f;
	public const float			FONTSIZE_FOR_WINFIVE_RULE = 22f;

	/// <summary>
	/// Layer given to every waiting screen and, by default, to the fade object when it is first
	/// created.
	/// </summary>
	protected const string		defaultLayerName = "Screen";
	
	#region ---------------------------- 外部からアクセス可能なアセット(初期化時にセット)

	/// <summary>
	/// Assetbundle用Webリクエストオブジェクト
	/// </summary>
	public WWWObject		WWWObject;
	/// <summary>
	/// 支払い処理オブジェクト
	/// </summary>
    public PaymentObject	Payment;
	/// <summary>
	/// デバイストークン管理オブジェクト
	/// </summary>
	public PushNotificationObject PushNotification;
	/// <summary>
	/// デバッグウィンドウ
	/// </summary>
	public DebugWindow DebugWindow;
	/// <summary>
	/// アサートウィンドウ
	/// </summary>
	public AssertWindow AssertWindow;

	/// <summary>
	/// 通常のダイアログ
	/// </summary>
	public GameObject CommonDialog;
	/// <summary>
	/// ロード中の表示
	/// </summary>
	public GameObject LoadingPrefab;
	/// <summary>
	/// 待機中の表示
	/// </summary>
	public GameObject WaitingPrefab;
	/// <summary>
	/// フェード(暗転と明転)制御用オブジェクト
	/// </summary>
	public GameObject FadeScreenPrefab;
	/// <summary>
	/// チュートリアルダイアログ
	/// </summary>
	public GameObject TutorialDialog;
	/// <summary>
	/// ハイライト
	/// </summary>
	public GameObject Highlight;
	/// <summary>
	/// 親オブジェクト
	/// </summary>
	public GameObject ParentObject;
	/// <summary>
	/// Menu_Common用アトラスセッター
	/// </summary>
	public GameObject MenuModeAtlasSetterPrefab;

	#endregion

	#region ---------------------------- 実際に各ウィンドウを制御するやつたち

	// ダイアログ関係
	protected CommonDialogController	commonDialogController;
	// チュートリアルダイアログ制御
	protected TutorialDialogController	tutorilaDialogController;
	// ハイライト制御
	protected HighlightController		highlightController;
	// ロードシーンオブジェクト.
	protected GameObject		loadingScreen;
	// ダウンロードシーンオブジェクト.
	protected WaitingScreenController downloadingScreen;
    // 接続中シーンオブジェクト.
    protected WaitingScreenController connectingScreen;
	// レース接続中シーンオブジェクト.
	protected WaitingScreenController raceConnectingScreen;
	// 待機シーンオブジェクト.
	protected WaitingScreenController waitingScreen;
	// 暗転/明転ウィンドウ制御.
	protected FadeScreenController fadeController;
	// FPS計算.
	protected FPSCounter fpsCounter;

	/// <summary>
	/// Menu_Common用アトラスセッター
	/// </summary>
	protected GameObject		menuModeAltasSetter;

	/// <summary>
	/// 朝ボーナス切り替え時間
	/// </summary>
	protected float RouletteBonusResetTime = 5;

	#endregion

	/// <summary>
	/// Replaced wholesale by Initialize, RenewInformation, CreateUser and DownloadEnd, so a
	/// reference kept from before one of those calls no longer reaches the current user.
	/// </summary>
	public UserInfo TargetUserInfo { get; protected set; }          // 現在選ばれているユーザー情報
	
	public LocalTime	ApplicationTime { get; protected set; }		// ローカルでの時間計算.
	   
	/// <summary>
	/// Recreated by RenewInformation, which carries only the session key over from the previous
	/// instance.
	/// </summary>
	public GameInfo GameInformation { get; protected set; }
	
	/// <summary>
	/// Returns the parent for all dialogs and screens, looking up the object named "Anchor" only
	/// while ParentObject is still null. A failed lookup leaves the field null, so the search is
	/// retried on the next call.
	/// </summary>
	protected GameObject GetParent()
	{
		if(ParentObject == null)
		{
			ParentObject = GameObject.Find("Anchor");
		}

		return ParentObject;
	}

	/// <summary>
    /// 共通エラーダイアログを出す.
    /// </summary>
    /// <param name="context">表示する内容</param>
    /// <returns>ダイアログが出せたかどうか</returns>
	public static bool OpenCommonDialog(string title, string context)
    {
        // Reaches the singleton through Instance with no null check, so the CommonObject must
        // already exist when this is called.
        return SingletonMonoBehaviour<CommonObject>.Instance.OpenCommonDialogImpl(title, context, null);
    }

	/// <summary>
    /// 共通エラーダイアログを出す.
    /// </summary>
    /// <param name="context">表示する内容</param>
    /// <param name="option">ダイアログのオプション</param>
    /// <returns>ダイアログが出せたかどうか</returns>
	public static bool OpenCommonDialog(string title, string context, CommonDialogController.DialogOption option)
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.OpenCommonDialogImpl(title, context, option);
    }

	/// <summary>
    /// 共通エラーダイアログを出す.
    /// </summary>
    /// <param name="context">表示する内容</param>
    /// <returns>ダイアログが出せたかどうか</returns>
	public static bool OpenCommonDialog(string context)
    {
        // Passes string.Empty rather than null as the title.
        return SingletonMonoBehaviour<CommonObject>.Instance.OpenCommonDialogImpl(string.Empty, context, null);
    }

	/// <summary>
    /// 共通エラーダイアログを出す.
    /// </summary>
    /// <param name="context">表示する内容</param>
    /// <param name="option">ダイアログのオプション</param>
    /// <returns>ダイアログが出せたかどうか</returns>
	public static bool OpenCommonDialog(string context, CommonDialogController.DialogOption option)
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.OpenCommonDialogImpl(string.Empty, context, option);
    }

    /// <summary>
    /// 共通エラーダイアログを出す.
    /// </summary>
    /// <param name="context">表示する内容</param>
    /// <param name="option">ダイアログのオプション</param>
    /// <returns>ダイアログが出せたかどうか</returns>
	protected bool OpenCommonDialogImpl(string title, string context, CommonDialogController.DialogOption option)
    {

        // The dialog controller is created once and then reused for every later dialog, because
        // Close does not clear this field.
        if(commonDialogController == null)
        {
            commonDialogController = GameObjectUtility.InstantiateWithComponent<CommonDialogController>(CommonDialog);
        }

        if(commonDialogController != null)
        {
			GameObject parent = GetParent();
			// If no parent is found, the controller stays created but unopened and false is
			// returned. The next call reuses the same instance.
			if(parent != null)
			{
            	commonDialogController.Open(title, context, option);
				commonDialogController.transform.parent = parent.transform;

				// An option's zPosition overrides the default depth, so callers can stack a dialog
				// above or below other overlays.
				commonDialogController.transform.localPosition = new Vector3(0.0f, 0.0f, option==null ? ZPOS_COMMONDIALOG : option.zPosition);

                return true;
			}
        }

        return false;
    }

    /// <summary>
    /// 共通ダイアログを開いているかどうかを取得する
    /// </summary>
    /// <returns>開いているかどうか</returns>
    public static bool IsOpenCommonDialog()
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.IsOpenCommonDialogImpl();
    }

    /// <summary>
    /// 共通ダイアログを開いているかどうかを取得する実得処理
    /// </summary>
    /// <returns>開いているかどうか</returns>
    protected bool IsOpenCommonDialogImpl()
    {
        // Uses activeSelf, so the result reflects only the dialog object's own active flag and not
        // its parents'. It is false if no dialog was ever created.
        return (commonDialogController == null) ? false : commonDialogController.gameObject.activeSelf;
    }

	/// <summary>
    /// チュートリアルダイアログを出す.
    /// </summary>
    /// <param name="title">タイトル名</param>
	/// <param name="context">出す内容</param>
    /// <param name="check">チェック状態</param>
    /// <returns>ダイアログが出せたかどうか</returns>
    public static bool OpenTutorialDialog(string title, string context, bool check)
    {
		return SingletonMonoBehaviour<CommonObject>.Instance.OpenTutorialDialogImpl(title, context, check, (CommonDialogController.DialogOption) null);
    }

	/// <summary>
    /// チュートリアルダイアログを出す.
    /// </summary>
    /// <param name="title">タイトル名</param>
  	/// <param name="context">出す内容</param>
    /// <param name="check">チェック状態</param>
    /// <returns>ダイアログが出せたかどうか</returns>
    public static bool OpenTutorialDialog(string title, string context, bool check, CommonDialogController.DialogOption option)
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.OpenTutorialDialogImpl(title, context, check, option);
    }

	/// <summary>
    /// チュートリアルダイアログを出す.
    /// </summary>
    /// <param name="context">出す内容</param>
    /// <param name="check">チェック状態</param>
    /// <returns>ダイアログが出せたかどうか</returns>
    protected bool OpenTutorialDialogImpl(string title, string context, bool check, CommonDialogController.DialogOption option)
    {
        if(tutorilaDialogController == null)
        {
            tutorilaDialogController = GameObjectUtility.InstantiateWithComponent<TutorialDialogController>(TutorialDialog);
        }

        if(tutorilaDialogController != null)
        {
			GameObject parent = GetParent();
			if(parent != null)
			{
				// This text-based variant opens the dialog first and reparents it afterwards. The
				// key-based variant below uses the opposite order.
				tutorilaDialogController.TutorialDialogOpen(title, context, option, check);				
            	tutorilaDialogController.transform.parent = parent.transform;
				tutorilaDialogController.transform.localPosition = new Vector3(0.0f, 0.0f, option==null ? ZPOS_TUTORIALDIALOG : option.zPosition);				

                return true;
			}
        }

        return false;
    }

	/// <summary>
    /// チュートリアルダイアログを出す.
    /// </summary>
    /// <param name="context">出す内容</param>
    /// <param name="check">チェック状態</param>
    /// <returns>ダイアログが出せたかどうか</returns>
    public static bool OpenTutorialDialog(int tutorial_key, int progression, bool check, CommonDialogController.DialogOption option)
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.OpenTutorialDialogImpl(tutorial_key, progression, check, option);
    }

	/// <summary>
    /// チュートリアルダイアログを出す.
    /// </summary>
    /// <param name="context">出す内容</param>
    /// <param name="check">チェック状態</param>
    /// <returns>ダイアログが出せたかどうか</returns>
    protected bool OpenTutorialDialogImpl(int tutorial_key, int progression, bool check, CommonDialogController.DialogOption option)
    {
        if(tutorilaDialogController == null)
        {
            tutorilaDialogController = GameObjectUtility.InstantiateWithComponent<TutorialDialogController>(TutorialDialog);
        }

        if(tutorilaDialogController != null)
        {
			GameObject parent = GetParent();
			if(parent != null)
			{
				// チュートリアル開いて、破棄するのも変なので、親をセットしてから開始
            	tutorilaDialogController.transform.parent = parent.transform;
				tutorilaDialogController.transform.localPosition = new Vector3(0.0f, 0.0f, option==null ? ZPOS_TUTORIALDIALOG : option.zPosition);
				// The key and progression are passed through unchanged; their meaning lies inside
				// TutorialDialogController.
				tutorilaDialogController.TutorialDialogOpen(tutorial_key, progression, option, check);
				
                return true;
			}
        }

        return false;
    }

    /// <summary>
    /// チュートリアルダイアログを開いているかどうかを取得する
    /// </summary>
    /// <returns>開いているかどうか</returns>
    public static bool IsOpenTutorialDialog()
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.IsOpenTutorialDialogImpl();
    }

    /// <summary>
    /// チュートリアルダイアログを開いているかどうかを取得する実得処理
    /// </summary>
    /// <returns>開いているかどうか</returns>
    protected bool IsOpenTutorialDialogImpl()
    {
        // False until the tutorial dialog has been created once; afterwards it follows the dialog
        // object's own active flag.
        return (tutorilaDialogController == null) ? false : tutorilaDialogController.gameObject.activeSelf;
    }

	/// <summary>
	/// ハイライトを生成する.
	/// </summary>
	/// <param name="title">ハイライト化するオブジェクト</param>
	/// <returns>ハイライトを作成できたかどうか</returns>
	public static bool CreateHightlight(GameObject obj, string arrow)
	{
		return SingletonMonoBehaviour<CommonObject>.Instance.CreateHightlightImpl(obj, arrow);
	}
	
	/// <summary>
	/// ハイライトを生成する.
	/// </summary>
	/// <param name="title">ハイライト化するオブジェクト</param>
	/// <returns>ハイライトを作成できたかどうか</returns>
	protected bool CreateHightlightImpl(GameObject obj, string arrow)
	{
        if(highlightController == null)
        {
            highlightController = GameObjectUtility.InstantiateWithComponent<HighlightController>(Highlight);
        }

        if(highlightController != null)
        {
			// obj must be non-null; the highlight is laid out from its transform.
			Transform transform = obj.transform;
			if(transform != null)
			{
				// ハイライトをオンにしたときに、親をセットしてから開始.
				highlightController.gameObject.SetActive(true);
				// The highlight becomes a sibling of the target, so the local x and y copied below
				// line up with the target inside the same parent space.
				highlightController.transform.parent = transform.parent;

				// The z is fixed at -10 whatever the target's z is.
				highlightController.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -10.0f);
				// Scale is reset on every call because one highlight instance is reused for every
				// target.
				highlightController.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				highlightController.SetSize(obj);

				// The match is exact and case-sensitive: "top" shows only the top arrow, "bottom"
				// shows only the bottom one, and any other value, null included, hides both.
				if(arrow == "top")
				{
					highlightController.TopArrow.gameObject.SetActive(true);
					highlightController.BottomArrow.gameObject.SetActive(false);
				}
				else if(arrow == "bottom")
				{
					highlightController.TopArrow.gameObject.SetActive(false);
					highlightController.BottomArrow.gameObject.SetActive(true);
				}
				else
				{
					highlightController.TopArrow.gameObject.SetActive(false);
					highlightController.BottomArrow.gameObject.SetActive(false);
				}

				return true;
			}
        }

        return false;
	}

	/// <summary>
	/// ハイライトを消す.
	/// </summary>
	public static void HideHightlight()
	{
		SingletonMonoBehaviour<CommonObject>.Instance.HideHightlightImpl();
	}
	
	/// <summary>
	/// ハイライトを消す.
	/// </summary>
	protected void HideHightlightImpl()
	{
        if(highlightController != null)
        {
			// Only deactivated, not destroyed, so CreateHightlight can reactivate and reposition
			// the same instance.
			highlightController.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// チュートリアルのチェックマークを取得する.
	/// </summary>
	/// <returns>チェックマークを付けたかどうか</returns>
    public static bool GetTutorialCheck()
    {
        return SingletonMonoBehaviour<CommonObject>.Instance.GetTutorialCheckImpl();
    }

    /// <summary>
	/// チュートリアルのチェックマークを取得する.
	/// </summary>
	/// <returns>チェックマークを付けたかどうか</returns>
	protected bool GetTutorialCheckImpl()
    {
        // Returns false when the tutorial dialog was never created, so this cannot tell
        // "unchecked" apart from "no dialog".
        if(tutorilaDialogController != null)
		{
			return tutorilaDialogController.GetCheck();
		}

		return false;
    }
	
	/// <summary>
	/// 待機シーンを開く.
	/// </summary>
	public static void OpenWaitingScreen()
	{
        // All four Open and Close pairs share one implementation and differ only in the
        // ScreenType, which selects one of four cached slots.
        SingletonMonoBehaviour<CommonObject>.Instance.OpenWaitingScreenImpl(WaitingScreenController.ScreenType.Waiting);
	}

    /// <summary>
    /// 接続中シーンを開く.
    /// </summary>
    public static void OpenConnectingScreen()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.OpenWaitingScreenImpl(WaitingScreenController.ScreenType.Connecting);
    }

	/// <summary>
	/// レース接続中シーンを開く.
	/// </summary>
	public static void OpenRaceConnectingScreen()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.OpenWaitingScreenImpl(WaitingScreenController.ScreenType.RaceConnecting);
    }
	
	/// <summary>
	/// ダウンロード中シーンを開く.
	/// </summary>
	public static void OpenDownloadingScreen()
	{
        SingletonMonoBehaviour<CommonObject>.Instance.OpenWaitingScreenImpl(WaitingScreenController.ScreenType.DataDownload);
	}
	
	/// <summary>
	/// 待機シーンを閉じる.
	/// </summary>
	public static void CloseWaitingScreen()
	{
        SingletonMonoBehaviour<CommonObject>.Instance.CloseWaitingScreenImpl(WaitingScreenController.ScreenType.Waiting);
	}
    
    /// <summary>
    /// 接続中シーンを閉じる.
    /// </summary>
    public static void CloseConnectingScreen()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.CloseWaitingScreenImpl(WaitingScreenController.ScreenType.Connecting);
    }
    
	/// <summary>
	/// レース接続中シーンを閉じる.
	/// </summary>
	public static void CloseRaceConnectingScreen()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.CloseWaitingScreenImpl(WaitingScreenController.ScreenType.RaceConnecting);
    }
	
	/// <summary>
	/// ダウンロード中シーンを閉じる.
	/// </summary>
	public static void CloseDownloadingScreen()
	{
        SingletonMonoBehaviour<CommonObject>.Instance.CloseWaitingScreenImpl(WaitingScreenController.ScreenType.DataDownload);
	}
	
	/// <summary>
	/// ダウンロードが完了したときにプロキシメソッドを返す.
	/// </summary>
	/// <returns>プロキシデリゲート、ダウロードしているわけではない場合はnull</returns>
	public static ConnectInformation.NotifyProgress GetDownloadProgressMethod()
	{
        return SingletonMonoBehaviour<CommonObject>.Instance.GetDownloadProgressMethodImpl();
	}
	
	/// <summary>
	/// ダウンロードのアセットバンドルの数をセットする
	/// </summary>
	/// <param name="downloadNum"></param>
	public static void SetDownloadMax(int downloadNum)
	{
		SingletonMonoBehaviour<CommonObject>.Instance.SetDownloadMaxImpl(downloadNum);
	}
	
	/// <summary>
	/// ダウンロードが完了したときに、現在完了したアセットの個数を増やす
	/// </summary>
	public static void AddCurrentDownloadNum()
	{
		SingletonMonoBehaviour<CommonObject>.Instance.AddCurrentDownloadNumImpl();
	}
	
	/// <summary>
	/// Opens the waiting screen for one type. An instance already stored in that type's slot is
	/// reused, so opening the same type twice does not create a second screen.
	/// </summary>
	protected void OpenWaitingScreenImpl(WaitingScreenController.ScreenType screenType)
	{
        WaitingScreenController waiting = GetWaitingScreen(screenType);
		if(waiting == null)
		{
			waiting = GameObjectUtility.InstantiateWithComponent<WaitingScreenController>(WaitingPrefab);
		}
		
		if(waiting != null)
		{
            // The layer is set on every open, including on a reused instance.
            GameObjectUtility.SetLayer(waiting.gameObject, defaultLayerName);
            
			GameObject parent = GetParent();
			// Without a parent, the screen is still opened and stored but keeps its instantiated
			// transform.
			if(parent != null)
			{
				waiting.transform.parent = parent.transform;
				waiting.transform.localPosition = new Vector3(0.0f, 0.0f, ZPOS_LOADING);
				waiting.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
				
			waiting.Open(screenType);
		}

        // Stores the instance in the type's slot so CloseWaitingScreenImpl and the download
        // methods can find it again.
        SetWaitingScreen(screenType, waiting);
	}

    /// <summary>
    /// Closes and destroys the screen for one type and clears its slot. Nothing happens if that
    /// type is not open.
    /// </summary>
    protected void CloseWaitingScreenImpl(WaitingScreenController.ScreenType screenType)
    {
        WaitingScreenController controller = GetWaitingScreen(screenType);
        if(controller != null)
        {
            controller.Close();
            UnityEngine.Object.Destroy(controller.gameObject);
            SetWaitingScreen(screenType, null);
        }
    }

    /// <summary>
    /// Maps a ScreenType to its slot field. Any type outside the four listed gives null.
    /// </summary>
    protected WaitingScreenController GetWaitingScreen(WaitingScreenController.ScreenType screenType)
    {
        switch(screenType)
        {
            case WaitingScreenController.ScreenType.Connecting:
                return connectingScreen;
            case WaitingScreenController.ScreenType.RaceConnecting:
                return raceConnectingScreen;
            case WaitingScreenController.ScreenType.DataDownload:
                return downloadingScreen;
            case WaitingScreenController.ScreenType.Waiting:
                return waitingScreen;
            default:
                return null;
        }
    }

    /// <summary>
    /// Counterpart of GetWaitingScreen; a type outside the four listed is not stored anywhere.
    /// </summary>
    protected void SetWaitingScreen(WaitingScreenController.ScreenType screenType, WaitingScreenController controller)
    {
        switch(screenType)
        {
            case WaitingScreenController.ScreenType.Connecting:
                connectingScreen = controller;
                break;
            case WaitingScreenController.ScreenType.RaceConnecting:
                raceConnectingScreen = controller;
                break;
            case WaitingScreenController.ScreenType.DataDownload:
                downloadingScreen = controller;
                break;
            case WaitingScreenController.ScreenType.Waiting:
                waitingScreen = controller;
                break;
        }
    }
	
	/// <summary>
	/// Download progress works only while the DataDownload screen is open. Before
	/// OpenDownloadingScreen or after CloseDownloadingScreen, this returns null.
	/// </summary>
	protected ConnectInformation.NotifyProgress GetDownloadProgressMethodImpl()
	{
		if(downloadingScreen != null)
		{
			return downloadingScreen.GetDownloadProgressMethod();
		}
		
		return null;
	}
	
	/// <summary>
	/// Ignored unless the download screen is open, so OpenDownloadingScreen must be called before
	/// the maximum is set.
	/// </summary>
	protected void SetDownloadMaxImpl(int downloadNum)
	{
		if(downloadingScreen != null)
		{
			downloadingScreen.SetDownloadMax(downloadNum);
		}
	}
	
	/// <summary>
	/// Also ignored when no download screen exists, so completions counted before it opens are
	/// lost.
	/// </summary>
	protected void AddCurrentDownloadNumImpl()
	{
		if(downloadingScreen != null)
		{
			downloadingScreen.AddDownloadNum();
		}
	}
	   
    /// <summary>
    /// 暗転する.
    /// </summary>
    public static void BlackOut()
    {
        // Fades over BLACK_OUT_SECOND on the default "Screen" layer.
        BlackOut(BLACK_OUT_SECOND, defaultLayerName);
    }

    /// <summary>
    /// 暗転する.
    ///  指定した時間(秒)で暗転
    /// </summary>
    public static void BlackOut(float duration)
    {
        BlackOut(duration, defaultLayerName);
    }

    /// <summary>
    /// 暗転する.
    /// 指定した時間(秒)で暗転
    /// </summary>
    protected static void BlackOut(float duration, string layerName)
    {
        
        // The fade entry points check Instance, so they do nothing instead of failing when no
        // CommonObject exists.
        if( SingletonMonoBehaviour<CommonObject>.Instance != null )
        {
            SingletonMonoBehaviour<CommonObject>.Instance.OpenFadeScreenImpl(duration, layerName);
        }
    }
    
    /// <summary>
    /// 明転する.
    /// </summary>
    public static void BlackIn()
    {
        BlackIn(BLACK_IN_SECOND);
    }

    /// <summary>
    /// 明転する.
    /// 指定した時間(秒)で明転する.
    /// </summary>
    public static void BlackIn(float duration)
    {
        BlackIn(duration, defaultLayerName);
    }

    /// <summary>
    /// 明転する.
    /// 指定した時間(秒)で明転する.
    /// </summary>
    protected static void BlackIn(float duration, string layerName)
    {
        if( SingletonMonoBehaviour<CommonObject>.Instance != null )
        {
            SingletonMonoBehaviour<CommonObject>.Instance.CloseFadeScreenImpl(duration, layerName);
        }
    }

    /// <summary>
    /// フェード中かどうかを調べる.
    /// </summary>
    /// <returns>フェード中かどうか</returns>
    public static bool IsChangingFadeAlpha()
    {
        if( SingletonMonoBehaviour<CommonObject>.Instance == null ) return false;

        return SingletonMonoBehaviour<CommonObject>.Instance.IsChangingFadeAlphaImpl();
    }

    /// <summary>
    /// 暗転中かどうかを調べる.
    /// </summary>
    /// <returns>暗転中かどうか</returns>
    public static bool IsOpenFade()
    {
        if( SingletonMonoBehaviour<CommonObject>.Instance == null ) return false;

        return SingletonMonoBehaviour<CommonObject>.Instance.IsOpenFadeImpl();
    }

    /// <summary>
    /// 暗転中かどうかを調べる.
    /// </summary>
    /// <returns>暗転中かどうか</returns>
    protected bool IsOpenFadeImpl()
    {
        // True for as long as a fade object exists. After BlackOut this stays true until BlackIn's
        // completion callback destroys the object.
        return (fadeController != null);
    }

    /// <summary>
    /// フェード中かどうかを調べる.
    /// </summary>
    /// <returns>フェード中かどうか</returns>
    protected bool IsChangingFadeAlphaImpl()
    {
        // False when no fade object exists. Otherwise the fade controller decides.
        return (fadeController == null) ? false : fadeController.IsChangingAlpha();
    }

    protected void OpenFadeScreenImpl(float duration, string layerName)
    {
        // Runs the fade from 0 to 1 with no callback, so the fade object stays alive after the
        // fade-out.
        InitializeFadeScreen(0.0f,  1.0f, duration, null, layerName);
    }

    protected void CloseFadeScreenImpl(float duration, string layerName)
    {
        // Runs the fade from 1 to 0 and passes ClearFadeScreenVariable as the notify callback,
        // which destroys the fade object and clears the field when the controller invokes it.
        InitializeFadeScreen(1.0f,  0.0f, duration, ClearFadeScreenVariable, layerName);
    }

    protected void InitializeFadeScreen(float from, float to, float duration, FadeScreenController.OnNotify notify, string layerName)
    {
        if(fadeController == null )
        {
            // The fade object is created only when none exists. A BlackIn or BlackOut issued
            // during a fade re-initializes the same controller.
            fadeController = GameObjectUtility.InstantiateWithComponent<FadeScreenController>(FadeScreenPrefab);
            // The layer is applied only on creation, so the layerName of a later call is ignored
            // while the object still exists.
            GameObjectUtility.SetLayer(fadeController.gameObject, layerName);
            
			GameObject parent = GetParent();
			if(parent != null)
			{
            	fadeController.transform.parent = parent.transform;
				fadeController.transform.localPosition = new Vector3(0.0f, 0.0f, ZPOS_FADE);
				// Scaled to 1280 by 1280 in the parent's local space, a fixed size for the fade
				// object.
				fadeController.transform.localScale = new Vector3(1280.0f, 1280.0f, 1.0f);
			}
        }

        if(fadeController != null )
        {
            // Each call restarts the controller with new endpoints, duration and callback,
            // replacing any fade that is in progress.
            fadeController.Initialize(from, to, duration, notify);
        }
    }
    
    /// <summary>
    /// Destroys the fade object and nulls the field, so the next fade creates a fresh instance and
    /// IsOpenFade turns false.
    /// </summary>
    protected void ClearFadeScreenVariable()
    {
        if(fadeController != null )
        {
            UnityEngine.Object.DestroyObject(fadeController.gameObject);
            fadeController = null;
        }
    }
    
	/// <summary>
	/// 全てのスクリーンを閉じる.
	/// </summary>
	public static void CloseAllScreen()
    {
        if(SingletonMonoBehaviour<CommonObject>.Instance != null)
        {
            SingletonMonoBehaviour<CommonObject>.Instance.CloseAllScreenImpl();
        }
    }
	
	protected void CloseAllScreenImpl()
	{
        CloseWaitingScreenImpl(WaitingScreenController.ScreenType.RaceConnecting);
        CloseWaitingScreenImpl(WaitingScreenController.ScreenType.Connecting);
        CloseWaitingScreenImpl(WaitingScreenController.ScreenType.DataDownload);
        CloseWaitingScreenImpl(WaitingScreenController.ScreenType.Waiting);
        
        // Destroys the fade object at once, without a fade-in.
        ClearFadeScreenVariable();

		HideHightlightImpl();
		
		// The dialogs are only closed, not destroyed. Their controllers stay cached for reuse.
		if(commonDialogController != null)
		{
			commonDialogController.Close();
		}
		if(tutorilaDialogController != null)
		{
			tutorilaDialogController.Close();
		}
	}

	/// <summary>
	/// デバイストークン管理への登録
	/// 設定の切り替わりに合わせて登録・解除
	/// </summary>
	public bool RegisterPushBySetting(PushNotificationObject.SendInformation.Notify notify)
	{
		// Registers the notify target when the user's push setting is on and unregisters it
		// otherwise. It returns true only when the push object and the user info both exist and
		// one of the two calls was made.
		PushNotificationObject push = PushNotification;
		if(push != null && TargetUserInfo != null)
		{
			if(TargetUserInfo.IsPushInfo())
			{
				push.RegisterKey(notify);
			}
			else
			{
				push.UnregisterKey(notify);
			}

			return true;
		}

		return false;
	}

    /// <summary>
    /// FPSを取得する.
    /// </summary>
    /// <returns>現在のFPS</returns>
    public static float GetFPS()
    {
        if(SingletonMonoBehaviour<CommonObject>.Instance != null)
        {
            return SingletonMonoBehaviour<CommonObject>.Instance.GetFPSImpl();
        }

        return 0.0f;
    }

    /// <summary>
    /// FPSを取得する.
    /// </summary>
    /// <returns>現在のFPS</returns>
    protected float GetFPSImpl()
    {
        // Returns 0 when no FPSCounter was attached, as GetFPS does when there is no instance.
        return (fpsCounter == null) ? 0.0f : fpsCounter.GetFPS();
    }

	/// <summary>
	/// Menu_Common用アトラスセッターを生成.
	/// </summary>
	public static void CreateMenuModeAtlasSetter()
	{
		// Creates the atlas setter only once, and only when the prefab is assigned. While one
		// exists, repeated calls do nothing.
		if(SingletonMonoBehaviour<CommonObject>.Instance != null && 
			SingletonMonoBehaviour<CommonObject>.Instance.menuModeAltasSetter == null && 
			SingletonMonoBehaviour<CommonObject>.Instance.MenuModeAtlasSetterPrefab != null)
		{
			SingletonMonoBehaviour<CommonObject>.Instance.menuModeAltasSetter = GameObjectUtility.Instantiate(SingletonMonoBehaviour<CommonObject>.Instance.MenuModeAtlasSetterPrefab);
			// Parented to this object rather than to the UI anchor.
			SingletonMonoBehaviour<CommonObject>.Instance.menuModeAltasSetter.transform.parent = SingletonMonoBehaviour<CommonObject>.Instance.transform;
		}
	}

	/// <summary>
	/// Menu_Common用アトラスセッターを破棄
	/// </summary>
	public static void DestroyMenuModeAtlasSetter()
	{
		if(SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.menuModeAltasSetter != null)
		{
			GameObject cacheObj = SingletonMonoBehaviour<CommonObject>.Instance.menuModeAltasSetter;
			// The field is cleared before the destroy call, so CreateMenuModeAtlasSetter can make
			// a new instance straight away, even if the old object is still being destroyed.
			SingletonMonoBehaviour<CommonObject>.Instance.menuModeAltasSetter = null;
			UnityEngine.Object.DestroyObject(cacheObj);
		}
	}
    
    #region ---------------------------- シーンにかかわらず保持しておくデータの保存周りのメソッド

	/// <summary>
	/// セーブ
	/// </summary>
	public static void Save()
    {
        // CheckSave saves and flushes only when a user exists. The Flush below then runs for any
        // non-null TargetUserInfo, so an existing user is flushed twice.
        if(SingletonMonoBehaviour<CommonObject>.Instance != null)
        {
			SingletonMonoBehaviour<CommonObject>.Instance.CheckSave();
            if(SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null )
            {
                SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Flush();
            }
        }
    }

	/// <summary>
	/// ユーザーデータの保存.
	/// </summary>
	public static void SaveUserData()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.SaveUserDataImpl();
    }
    
	/// <summary>
	/// ユーザーデータの保存処理.
	/// </summary>
	protected void SaveUserDataImpl()
    {
        // No null check; this relies on Initialize having created TargetUserInfo.
        TargetUserInfo.Save();
    }
	
	/// <summary>
	/// ユーザーデータのロード.
	/// </summary>
	public static void LoadUserData()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.LoadUserDataImpl();
    }
    
	/// <summary>
	/// ユーザーデータのロード処理
	/// </summary>
	protected void LoadUserDataImpl()
    {
        // Same precondition as SaveUserDataImpl. The bool returned by Load is discarded here,
        // unlike in LoadUser.
        TargetUserInfo.Load();
    }

    /// <summary>
	/// 情報を更新する.
	/// </summary>
	public static void RenewInformation()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.RenewInformationImpl();
    }

    /// <summary>
    /// 情報を更新する.
    /// </summary>
    protected void RenewInformationImpl()
    {
		// Captures the session key before the GameInfo is replaced, using "" when there was no
		// GameInfo yet.
		string saved_sessionKey = (GameInformation ==null)? "" : GameInformation.SessionKey;

        GameInformation = new GameInfo();
        TargetUserInfo = new UserInfo();
		
		if(GameInformation!=null)
		{
			// The new GameInfo gets the old session key back, so the session survives the reset of
			// all other user and game data.
			GameInformation.SetSessionKey(saved_sessionKey);
		}

		Debug.Log("renew information");
    }

	/// <summary>
	/// ユーザー情報を初期化する.
	/// </summary>
	public static void ResetAllData()
    {
        SingletonMonoBehaviour<CommonObject>.Instance.ResetAllDataImpl();
    }
	
	/// <summary>
	/// ユーザー情報を初期化する.
	/// </summary>
	protected void ResetAllDataImpl()
    {
		// Wipes all local state: the user save file if present, every PlayerPrefs entry and the
		// base URL. It then rebuilds fresh info objects, which still carry the old session key
		// over.
		string saveFile;
		if(UserInfo.IsExistSaveData(out saveFile))
		{
			System.IO.File.Delete(saveFile);
		}
		PlayerPrefs.DeleteAll();
		ConnectorBase.ResetBaseURL();
		RenewInformationImpl();
    }

    /// <summary>
    /// ユーザーを作成する
    /// </summary>
    /// <param name="userName">ユーザー名</param>
    public void CreateUser(string userName, string sid, string hcd, string invitationCode )
    {
        // Replaces any current user with a new UserInfo. The steps below run in a fixed order:
        // reset against GameInformation, load binary data, set up after loading, create the user,
        // set up the card directory, then save.
        TargetUserInfo = new UserInfo();

        if( TargetUserInfo != null )
        {
            TargetUserInfo.Reset(GameInformation);

            TargetUserInfo.LoadBinary();

            TargetUserInfo.LoadAfterSetup();

            TargetUserInfo.CreateUser(userName, sid, hcd, invitationCode);

            TargetUserInfo.SetupCardDirectory(GameInformation);

            TargetUserInfo.SaveUserInfo();
        }
    }
    
    /// <summary>
    /// ユーザーをロードする
    /// </summary>
    public bool LoadUser()
    {
        // GameInformation is loaded, and the card directory merged, only after the user load
        // succeeds. On failure, GameInformation is left as it was.
        bool ret = TargetUserInfo.Load();

        if(ret)
        {
            GameInformation.Load();

            TargetUserInfo.MergeCardDirectory(GameInformation);
        }

        return ret;
    }

    /// <summary>
    /// APIバージョンが上がった場合のリセット処理.
    /// </summary>
    protected void CheckSoftReset()
    {
    }

	/// <summary>
	/// 日付の切り替わりを判定し、ボーナスをリセットする.
	/// </summary>
	public void CheckDayChange()
	{
		// Runs every frame from Update. It needs a user and a GameInfo, and compares the server
		// time with the last stored check time.
		bool isExistUser = IsExistUser();
		if (isExistUser)
		{
			if( GameInformation == null ) return;

			System.DateTime now = GameInformation.BaseTime.ServerNow;
			
			System.DateTime lastTime = TargetUserInfo.LastCheckTime;
			
			bool isDiffDay = false;

			// 切り替え時間は任意値のため、その分ずらして日付が変わっているかを判定する
			System.DateTime nowR = now.AddHours(-RouletteBonusResetTime);
			// Both times are shifted back by RouletteBonusResetTime hours, 5 by default, so the
			// day boundary falls at 05:00 instead of midnight.
			System.DateTime lastTimeR = lastTime.AddHours(-RouletteBonusResetTime);

			// Example: last check at 04:30 on the 10th is shifted to 23:30 on the 9th, and now at
			// 05:10 on the 10th is shifted to 00:10 on the 10th. The Day values are 9 and 10, so a
			// reset happens. A check at 05:10 and another at 04:50 the next morning both shift
			// onto the same Day.
			isDiffDay = (nowR.Day != lastTimeR.Day);
			
			// The check time is overwritten on every call, so the next frame compares against this
			// one, and a day change triggers at most one reset.
			TargetUserInfo.SetLastCheckTime(now);
			
			if (isDiffDay)
			{
				// Inside the OneDayRoulette scene, the reset is only reserved instead of clearing
				// today's bonus list at once.
				if(Application.loadedLevelName.Equals("OneDayRoulette"))
				{
					TargetUserInfo.ReservedBonusReset();
				}
				else
				{
					TargetUserInfo.ResetTodayBonusList();
				}
			}
		}
	}
	
	/// <summary>
	/// 更新フラグがONになっているかをチェックし、ファイル保存を行う.
	/// </summary>
	protected void CheckFlush()
	{
		// Flushes when either the user info or the game info is marked as needing a flush. The
		// flush is done through TargetUserInfo, and afterwards the GameInfo's flag is cleared.
		bool isExistUser = IsExistUser();
		if (isExistUser)
		{
			bool isRenewal = false;
			
			if(TargetUserInfo != null && TargetUserInfo.IsNeedFlush)
			{
				isRenewal = true;
			}
			else if(GameInformation != null && GameInformation.IsNeedFlush)
			{
				isRenewal = true;
			}
			
			// A dirty GameInfo is written only when TargetUserInfo exists, because the flush goes
			// through it.
			if(isRenewal && TargetUserInfo != null)
			{
				TargetUserInfo.Flush();
				
				if(GameInformation != null)
				{
					GameInformation.ResetFlushFlag();
				}
			}
		}
	}
	
	/// <summary>
	/// ユーザーが存在する場合、データ保存を行う.
	/// </summary>
	protected void CheckSave()
	{
		// Saves the user info, then the game info, then flushes the user info, and only when
		// IsExistUser is true.
		bool isExistUser = IsExistUser();
		if (isExistUser)
		{
			// UserInfo
			if(TargetUserInfo != null)
			{
				TargetUserInfo.Save();
			}

			// GameInfo
			if(GameInformation != null)
			{
				GameInformation.Save();
			}

			if(TargetUserInfo != null)
			{
				TargetUserInfo.Flush();
			}
		}
	}

    /// <summary>
    /// セーブ・ロード等を考慮し、ユーザーが作られているかどうかチェックする.
    /// </summary>
    protected bool IsExistUser()
	{
		// False when TargetUserInfo is null. Otherwise the UserInfo's own IsExistUser flag
		// decides.
		bool isExist = false;

		if(TargetUserInfo != null)
        {
			isExist = TargetUserInfo.IsExistUser;
		}

        return isExist;
	}

    /// <summary>
    /// 初期化する.
    /// </summary>
    protected override void Initialize()
    {
        // Caps rendering at 30 frames per second.
        Application.targetFrameRate=30;
		
		const int SECOND     = 1;
		const int MINUTE     = SECOND * 60; /* 60秒 */
		const int HOUR       = MINUTE * 60; /* 60分 */
		const int DAY        = HOUR   * 24; /* 24時間 */
		
        // 1 * 60 * 60 * 24 * 10 = 864000 seconds, which keeps cached asset bundles for ten days.
        Caching.expirationDelay = DAY * 10;	// 10日保持

        // シーンにかかわらず保存したい情報を作成
        ApplicationTime       = new LocalTime();
        // GameInfo is created before UserInfo because Reset takes it as an argument.
        GameInformation       = new GameInfo();

        TargetUserInfo        = new UserInfo();
        TargetUserInfo.Reset(GameInformation);
        
        // Loaded from the Resources-style path "Prefab/WWWObject" and parented under this object
        // so it lives as long as this object does.
        WWWObject             = GameObjectUtility.InstantiateWithComponent<WWWObject>("Prefab/WWWObject");

        if( WWWObject != null )
        {
            WWWObject.name = "WWWObject";
			WWWObject.transform.parent = this.gameObject.transform; // 自身の子に
        }

        // Get-or-add, so an already attached component is reused rather than duplicated.
        ResourceLoader loader = this.gameObject.GetComponent<ResourceLoader>();
        if(loader == null)
        {
            loader = this.gameObject.AddComponent<ResourceLoader>();
        }
		
		fpsCounter = this.gameObject.GetComponent<FPSCounter>();
        if(fpsCounter == null)
        {
            fpsCounter = this.gameObject.AddComponent<FPSCounter>();
        }
       
        // Added unconditionally, unlike the get-or-add components around it.
        this.gameObject.AddComponent<ReceiptSender>();
        Payment = this.gameObject.GetComponent<PaymentObject>();
        if(Payment == null)
        {
            Payment = this.gameObject.AddComponent<PaymentObject>();

            if(Payment == null )
            {
                Assertion.AssertMessage(false, "Payment = null Error!!");
            }
            else
            {
                // Configured only on the branch that adds the component, so a PaymentObject
                // already present on the object keeps its own send target.
                Payment.SendGameObject = gameObject;
                Payment.SendMethodName = "SendReceipt";
            }
        }

		// Push setup mirrors the payment setup: the sender component is always added, and the
		// PushNotificationObject is added and pointed at "SendRegistrationID" only when it is
		// missing.
		gameObject.AddComponent<RegistrationIDSender>();
		PushNotification = this.gameObject.GetComponent<PushNotificationObject>();
        if(PushNotification == null)
        {
			PushNotification = this.gameObject.AddComponent<PushNotificationObject>();

            if(PushNotification == null )
            {
                Assertion.AssertMessage(false, "PushNotification = null Error!!");
            }
            else
            {
				PushNotification.TargetObject = gameObject;
				PushNotification.TargetMethod = "SendRegistrationID";
            }
		}
        
        // Debugモードのみのオブジェクト
        if(UnityEngine.Debug.isDebugBuild == true)
        {
            // The debug and assert windows are created only in debug builds, so DebugWindow and
            // AssertWindow stay null otherwise.
            GameObject childObj = new GameObject("DebugWindow");
            if(childObj != null )
            {
                childObj.gameObject.transform.parent = this.gameObject.transform;
                DebugWindow = childObj.gameObject.AddComponent<DebugWindow>();
                DebugWindow.AddMenuItem(new DebugMenuItemForUserInfo());
                DebugWindow.AddMenuItem(new DebugMenuItemForGameInfo());
                DebugWindow.AddMenuItem(new DebugItemForConnect());
                DebugWindow.AddMenuItem(new DebugMenuItemForSaveVersion());
                DebugWindow.AddMenuItem(new DebugMenuItemForCard());
                DebugWindow.AddMenuItem(new DebugMenuItemForDebugRace());
                DebugWindow.AddMenuItem(new DebugMenuItemForReset());
                DebugWindow.AddMenuItem(new DebugMenuTutorial());
                DebugWindow.AddMenuItem(new DebugMenuRaceTime());
                DebugWindow.AddMenuItem(new DebugMenuHomeMission());
				DebugWindow.AddMenuItem(new DebugMenuItemForSound());
                DebugWindow.AddMenuItem(new DebugMenuItemForServerInfo());
                DebugWindow.AddMenuItem(new DebugMenuItemForPresentBox());
            }

            GameObject assertObject = new GameObject("AssertWindow");
            if(assertObject != null )
            {
                assertObject.gameObject.transform.parent = this.gameObject.transform;
                AssertWindow = assertObject.gameObject.AddComponent<AssertWindow>();
            }
        }
    }
    
    void Update()
    {
        // 現在実行中のAPIバージョンが実行してた時のことを考えて、ここで何かしらの処理をすることができる.
        CheckSoftReset();
		
		// Runs before CheckFlush, so bonus resets and the new check time from this frame can be
		// flushed in the same frame.
		CheckDayChange();
		
        // 負荷が常にかかる場合は、Tickなどを作ってカウンターで実行させること.
        CheckFlush();
    }

	/// <summary>
	/// Unity標準コールバック メソッド
	/// ポーズされた時
	/// </summary>
	/// <param name="pauseState">
	/// A <see cref="System.Boolean"/>
	/// </param>
    void OnApplicationPause(bool pauseState)
	{
		// Going to the background saves the data. Returning checks for a save file instead.
		if(pauseState)
		{
			Save();
		}
		else
		{
			string saveFile;
			// With no save file on resume, control jumps to the Title scene. The scene name check
			// keeps the Title scene from being reloaded onto itself.
			if(! UserInfo.IsExistSaveData(out saveFile) )
			{
				Debug.LogWarning("jump to Title scene, because userinfo is null or no saveData.");
				if( !Application.loadedLevelName.Equals("Title") )
				{
					SceneChanger.ChangeScene("Title");
				}
			}
		}
	}
	
	/// <summary>
	/// ダウンロード完了時に情報を読み直し、次のシーンへ切り替える.
	/// </summary>
	public void DownloadEnd(string nextScene)
	{
		// 情報を更新する.
		TargetUserInfo = new UserInfo();
		// The user is rebuilt from scratch against the current GameInformation before anything is
		// read from the downloaded data.
		TargetUserInfo.Reset(GameInformation);
		TargetUserInfo.LoadBinary();

        GameInformation.LoadBinary();

        // LoadUser also loads GameInformation and merges the card directory, which must happen
        // before the two LoadAfterSetup calls below.
        LoadUser();
		
		TargetUserInfo.LoadAfterSetup();

        GameInformation.LoadAfterSetup();
		
		// The scene changes only after all reloading is done.
		SceneChanger.ChangeScene(nextScene);
	}

    /// <summary>
    /// アプリケーション終了直前に呼ばれる
    /// </summary>
    void OnApplicationQuit()
    {
        // Uses the same path as a pause, so quitting writes the same data.
        Save();
    }
    
    #endregion
}
