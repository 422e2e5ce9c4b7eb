/*
 * Runs the shop screen's display. On Start it requests shop data from the server, and
 * NotifyGetShopResultData stores the returned product, count, price and comment arrays before
 * ConnectEndStart builds the screen. The screen slides between a main panel, an item sub-panel
 * (heart stock or card BOX slots) and a coin-charge panel. PanelPosition tracks which panel is
 * shown, and MoveFlag blocks input while the tweens run. Item purchases pass through confirmation
 * dialogs to ShopConnector and are applied to UserInfo when the server answers; coin purchases
 * first check this month's spending against the user's age and then hand a PaymentElement to the
 * payment object.
 */
using UnityEngine;
using System;

// ショップ
// 購入や値段の計算はコネクター以降にある
// スクリプト内では表示のみを行っている

public class Shop : MonoBehaviour {
	//-----------------------------------------------------------------
	// 定数
	//-----------------------------------------------------------------

	// 最大購入数
	private const int MAX_ITEM_NUM = 10;	

	// ハートストック追加に必要な初期料金
	private const int STAMINA_PRICE = 1;

	// カードBOX枠拡張に必要な初期料金
	private const int CARDSIZE_PRICE = 2;

	// 商品ID取得
	private const int RESULT_PRODUCT_COIN1 = 0; //1個
	private const int RESULT_PRODUCT_COIN5 = 1; //5個
	private const int RESULT_PRODUCT_COIN15 = 2; //15個
	private const int RESULT_PRODUCT_COIN30 = 3; //30個
	private const int RESULT_PRODUCT_COIN50 = 4; //50個
	
	// ショップデータ取得
	private const int RESULT_GRCOIN_STARTPOS = 0; // GRコインデータ取得
	/// <summary>
	/// countID and priceID share one layout: indexes 0-4 are the coin products, 5-14 are the ten
	/// heart stock options and 15-24 are the ten card BOX options, which gives the 25 slots of
	/// RESULT_SHOP_DATA_NUM.
	/// </summary>
	private const int RESULT_HEARTSTOCK_STARTPOS = 5;	// ハートストックデータ取得
	private const int RESULT_CARDSIZE_STARTPOS = 15; // カード枠データ取得
	
	// How many products there are.
	private const int RESULT_PRODUCT_NUM = 5;

	// コネクターで受け取る購入データの最大数
	private const int RESULT_SHOP_DATA_NUM = 25; // ハート・カードサイズ合計
	/// <summary>
	/// comentID holds three comment ids: index 0 is looked up in the coin comment table, index 1 in
	/// the heart stock table and index 2 for the card BOX texts.
	/// </summary>
	private const int RESULT_SHOP_COMENTDATA_NUM = 3;
	
	//-----------------------------------------------------------------
	// メンバ変数
	//-----------------------------------------------------------------
	
	// ユーザー情報クラス
	private UserInfo UserData = null;
	
	// ゲーム情報クラス
	private GameInfo GameData = null;

	// メインパネルスクリプト
	public TweenPosition MainPanel = null;
	
	// サブパネルスクリプト
	public TweenPosition SubPanel = null;
	
	// GRコインパネルスクリプト
	public TweenPosition PurchaseCoin = null;
	
	// 個数リストの拡縮
	public TweenScale PopScale = null;
	
	// パネルの現在位置
	public int PanelPosition = 0;
	
	// 所持数テキスト
	public UILabel Possession = null;
	
	// GRコイン所持数テキスト
	public UILabel PossessionCoin = null;
	
	// 消費GRコインテキスト
	public UILabel CoinConsumption = null;
	
	// 獲得量テキスト
	public UILabel Acquisition = null;
	
	// 購入個数表示ラベル
	public UILabel ItemNum = null;

	// 演出テキスト
	public UILabel SaleInformation = null;

	// 販売演出テキスト
	public UILabel PurchaseButton = null;

	// メニューラベル
	public UILabel MenuLabel = null;

	// メニュー演出
	public UISprite MenuSprite = null;
	
	// メニュー演出
	public UISprite MenuSmallSprite = null;

	// ハートストック演出
	public UILabel StaminaLabel = null;
	
	// カードBOX演出
	public UILabel CardSizeLabel = null;

	// GRコイン演出
	public UILabel MainPanelGRCoinLabel = null;
	/// <summary>
	/// Main-panel promotion labels for heart stock and card BOX; Set_Sale_Information fills them
	/// from the comment tables.
	/// </summary>
	public UILabel MainPanelHeartLabel = null;
	public UILabel MainPanelCardLabel = null;

	// GRコイン演出
	public UILabel SubPanelGRCoinLabel = null;

	/// <summary>
	/// Set_Sale_Information sets the x end point of these tweens from the length of the matching
	/// label's text.
	/// </summary>
	public TweenPosition MainPanelGRCoinPosition = null;
	public TweenPosition MainPanelHeartPosition = null;
	public TweenPosition MainPanelCardPosition = null;
	
	public TweenPosition SubPanelGRCoinPosition = null;

	// 商品値段
	private string[] productID = new string[RESULT_PRODUCT_NUM];
	/// <summary>
	/// Quantity per slot in the layout above. NotifyGetShopResultData replaces the whole array with
	/// the server's array, so the indexes used here assume the server sends at least 25 entries.
	/// </summary>
	private int[] countID = new int[RESULT_SHOP_DATA_NUM];
	/// <summary>
	/// Price per slot, in GR coins for the item slots; the coin product slots 0-4 pass it on to
	/// BuyGRCoin as the money amount.
	/// </summary>
	private int[] priceID = new int[RESULT_SHOP_DATA_NUM];
	/// <summary>
	/// Server comment ids. A value of 0 at index 1 or 2 keeps the item panel from replacing its
	/// explanation text.
	/// </summary>
	private int[] comentID = new int[RESULT_SHOP_COMENTDATA_NUM];

	// カスタマイズ可能商品を強調するオブジェクト
	public UISprite GoodInformation = null;

	// ハートストックの個数表・GRコインチャージのサブメニューオブジェクト
	public GameObject PopItemList = null;
	
	// ハートストック個数表上の黒枠
	public GameObject colliderObj = null;

	// メインメニューに戻るボタンオブジェクト
	public GameObject BackButtom = null;
	public bool IsValidInnerBack = false;

	// チャージ用個数
	private int AddCoin = 1;
	
	// 購入できる数
	private int BuyItemNum = 0;

	//-----------------------------------------------------------------
	// 個数購入
	//-----------------------------------------------------------------
	// 親
	public GameObject CoinNumObjOya = null;
	// 土台
	public UISprite CoinNumGrond = null;
	// 実体
	public GameObject CoinNumObj = null;
	// グリッド
	public UIGrid Grid = null;
	// オブジェの配列
	private GameObject[] retObj = new GameObject[MAX_ITEM_NUM];
	// 購入数
	private int PurchaseItemNum = 1;
	
	//-----------------------------------------------------------------
	// 有効化するオブジェクトをまとめたもの
	//-----------------------------------------------------------------
	public GameObject MyObjActiveSet = null;
	
	//-----------------------------------------------------------------
	// GRコイン購入画面
	//-----------------------------------------------------------------
	// 親
	public GameObject GRCoinBuyObj = null;
	// 土台
	public GameObject InstantiateGRCoinBuyObj = null;
	// グリッド
	public UIGrid GRCoinGrid = null;
	// オブジェの配列
	private GameObject[] GRCoinObj = new GameObject[RESULT_PRODUCT_NUM];
	// GRコインの総数
	public UILabel GRCoinNum = null;
	
	//-----------------------------------------------------------------
	// 個数購入リストの引き出し用スプライト
	//-----------------------------------------------------------------
	public UISprite PulldownAnim = null;
	/// <summary>
	/// True while the quantity pull-down list is open. Every toggle flips it with XOR, so callers
	/// test it before closing to keep it in step with PopScale.
	/// </summary>
	private bool Pulldown = false;
	
	//-----------------------------------------------------------------
	// 生年月日ダイアログ
	//-----------------------------------------------------------------
	// 入力項目
	public GameObject SetBirthdayDialogObj = null;	// 生年月日入力
	public GameObject SetBirthdayObj = null;		// 年齢確認
	
	// 生年月日入力ページ
	public TweenScale SetBirthdayDialog = null;
	// 年齢確認ページ
	public TweenScale SetBirthday = null;
	
	// ハートストック上限扱い
	private bool StaminaShop = false;
	
	// 重複対策
	private bool MoveFlag = false;
	
	// 生年月日
	private int Year = 0;
	private int Month = 0;
	private int Day = 0;

	// 実費合計
	private int GetMoney = 0;
	/// <summary>
	/// Money total for the pending coin purchase: this month's spending (GetMoney) plus the chosen
	/// product's sale amount. It is fed to the age check and copied into GetMoney after a
	/// successful purchase.
	/// </summary>
	private int BuyMoney = 0;
	
	public TextInputController inputYear = null;
	public TextInputController inputMonth = null;
	public TextInputController inputDay = null;
	
	public WebViewController webView = null ;
	public TweenScale webViewScale = null;
	public GameObject webViewObj = null; 

	/// <summary>
	/// OnPushwebView resets this title to the shop name when it toggles the web view panel.
	/// </summary>
	public UILabel TitleName = null;
	
	// ハートストック数の説明
	public UILabel ItemInformation = null;
	
	// webViewの挙動制御
	private int webViewcheck = 0;

	// 購入モード
	// 購入やコネクター以降にあるため
	// 現在の商品演出の取得・購入可能個数表示
	// ショップデータ送信等
	private enum ShopType {
		/// <summary>
		/// ShopOther means no item panel is chosen, so the per-frame label updates and
		/// PurchaseButtom do nothing item-specific.
		/// </summary>
		ShopOther = 0,			// 未定義
		ShopStamina,			// ハートストック
		ShopCardSize,			// カードBOX枠
	};
	
	// ショップモード
	private ShopType shopType = Shop.ShopType.ShopOther;
	
	
	//-----------------------------------------------------------------
	// ブーストによる値段上昇率
	//-----------------------------------------------------------------
	// ハートストック
	private float staminaBonusRate = 1.0f;
	// カードBOX枠増加
	private float cardSizeBonusRate = 1.0f;
	
	/// <summary>
	/// Remembered so the menu label can be restored when the coin panel closes back to the item
	/// sub-panel (PanelPosition 5 to 6).
	/// </summary>
	private string SelectSubMenuLabel = string.Empty;
	
	// GRコイン購入時エラー
	private int GrCoinChargeMaintenance = 0;
	
	// ハートストック報告不良
	private int RaceListError = 0;
	
	// ダイアログIDの指定
	public string CommonDialogLayerName = string.Empty;
	
	// クリックイベントが来たときに取得する。
	private string BuyData = string.Empty;
	// クリックイベントが来たときに取得する。
	private string ProdactCode = string.Empty;
	// 購入する直前に作る
	private PaymentObject.PaymentElement paymentElement = null;

	// IAPの成否が不定
	public GameObject collisionDisplay = null;
	
	//-----------------------------------------------------------------
	// 運営コメント用
	//-----------------------------------------------------------------
	// ショップ演出用データ（コメント）
	private ShopItemCommentTable ShopItemComment = new ShopItemCommentTable();	// GRコインショップ特別企画
	private ShopHaertStockComentTable ShopHaertStockComent = new ShopHaertStockComentTable();	// ハートストック販売企画
	private ShopCardSizeComentTable ShopCardSizeComent = new ShopCardSizeComentTable();	// カードBOX枠拡張企画

	//-----------------------------------------------------------------
	// ショップイベント読み込み
	//-----------------------------------------------------------------
	// 開催期間チェック
	private LocalTime StartTime = new LocalTime();
	/// <summary>
	/// SaleTime writes the parsed period bounds into these.
	/// </summary>
	private LocalTime EndTime = new LocalTime();
	
	//-----------------------------------------------------------------



	//
	// データ取得後にショップ画面を構築
	//
	void ConnectEndStart()
	{
		// Runs after NotifyGetShopResultData has stored the server arrays. The comment tables must
		// load first, because Set_Sale_Information and the item toggles read them.
		Debug.Log("データ取得後に・・・・");

		// ショップ文言押し出し
		ShopItemComment.Load( "Table/Download/ShopItemComment", true );
		ShopHaertStockComent.Load( "Table/Download/ShopHaertStockComent", true );
		ShopCardSizeComent.Load( "Table/Download/ShopCardSizeComent", true );
		
		// Enables the main panel tween so that the later Toggle calls animate it.
		MainPanel.enabled = true;

		// The quantity rows must exist before either item toggle runs, because SetCoinText_Init
		// indexes every entry of retObj.
		if( CoinNumObj != null && CoinNumObjOya != null )
		{
			// ハートストック追加とか
			CreatCoinNum();
		}
		
		if( InstantiateGRCoinBuyObj != null && GRCoinBuyObj != null )
		{
			// GRコイン購入画面
			SaleCoinSet();
		}

		// When CardSizeOver is 3, the shop opens straight onto the card BOX panel, with the frame
		// and back button shown.
		if( GameData.CardSizeOver == 3  )
		{
			if( colliderObj != null )
			{
				colliderObj.SetActive( true );
			}
			
			if( BackButtom != null )
			{
				BackButtom.SetActive( true );
			}
			
			// カードBOX枠の拡張へ
			OnPushCardSizeToggle();
		}
		else if( Application.loadedLevelName != "Shop" )
		{
			if( BackButtom != null )
			{
				BackButtom.SetActive( true );
			}
			// Marks the overlay mode used outside the Shop scene. With it set, the back button at
			// PanelPosition 6 hides MyObjActiveSet or returns to the saved scene instead of
			// sliding back to the main panel.
			StaminaShop = true;
			// ハートストック購入へ
			OnPushStaminaToggle();
		}

		// ハートストック演出
		StaminaLabel.text = UserData.Item_Stamina + "個";
		
		// カードBOX演出
		CardSizeLabel.text = UserData.CardList.Count + "/" + UserData.CardListSize + "枠";

		// 運営コメント推し出し
		Set_Sale_Information();

		// 説明表示wvebViewを挿入
		SetwebViewObjSize();
	}

	// Use this for initialization
	void Start () {
		// Takes the shared user and game info from CommonObject and resets the panel, quantity and
		// purchase state before requesting shop data. The screen is built later, in the server
		// callback.
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		if( GameData == null && SingletonMonoBehaviour<CommonObject>.Instance != null )
		{
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}
		
		GrCoinChargeMaintenance = 0;
		webViewcheck = 0;
		
		PanelPosition = 0;
		
		shopType = ShopType.ShopOther;
		PurchaseItemNum = 1;
		MoveFlag = false;
		ProdactCode = string.Empty;
		BuyItemNum = 0;
		AddCoin = 1;
		
		RaceListError = 0;
		
		// ショップ開始データを送信
		connectorShopStartData();
	}
	
	// Update is called once per frame
	void Update () {

		// After ErrorBack hid the overlay and set RaceListError, this resends the start request on
		// the first frame the overlay is active again. The label refreshes below then run every
		// frame, so holdings and costs follow purchases without explicit redraws.
		if(RaceListError == 1 && MyObjActiveSet.activeSelf ) 
		{
			RaceListError = 0;
			
			
			// ショップ開始データを送信
			connectorShopStartData();
		}
		
		// 所持数更新
		UpdatePossessionText(shopType);
		
		// 消費GRコイン・獲得数更新
		UpdateCoinCunsumptionAndAcquisitionText(shopType, PurchaseItemNum);

		// 演出文
		UpdateSaleInformation(shopType);
	}
	
	// ハートストック
	private void OnPushStaminaToggle(){
		
		// MoveFlag stays set until OnPushCallWhenFinishedSub clears it when the main panel
		// finishes sliding out, so repeated taps during the animation are ignored.
		if( MoveFlag == false )
		{	
			MoveFlag = true;
			shopType = ShopType.ShopStamina;
			
			// 所持ハートストック数更新
			UpdatePossessionText(shopType);
			
			// 消費GRコイン・獲得数更新
			UpdateCoinCunsumptionAndAcquisitionText(shopType, 1/* 1つめのボタンに対応*/);
			// The labels show the cost and gain for the first quantity row until the user picks
			// another from the list.
			PurchaseButton.text = "追加";
			SelectSubMenuLabel = "ストック追加";
			if( GoodInformation != null )
			{
				GoodInformation.spriteName = "170010003";
			}
			// Skipped when the server sent comment id 0 for heart stock.
			if( ItemInformation != null && comentID[1] != 0)
			{
				ItemInformation.text = ShopHaertStockComent.GetString( comentID[1] );
			}
			MenuLabel.text = SelectSubMenuLabel;
			
			// From PanelPosition 0 this slides the main panel out and queues the sub-panel;
			// SetCoinText_Init then decides which quantity rows are affordable and fit under the
			// cap.
			OnPushToggle();
			// 購入できる最大数確定
			SetCoinText_Init(1);
		}
	}
	
	// カードBOX枠の拡張
	private void OnPushCardSizeToggle(){
		// Same sequence as the heart stock toggle, but it sets the card BOX mode and type 2 for
		// the row filter.
		if( MoveFlag == false )
		{
			MoveFlag = true;
			
			shopType = ShopType.ShopCardSize;
			
			// カードBOX枠更新
			UpdatePossessionText(shopType);
			
			// 消費GRコイン・獲得数更新
			UpdateCoinCunsumptionAndAcquisitionText(shopType, 1/* 1つめのボタンに対応*/);
			PurchaseButton.text = "拡張";
			SelectSubMenuLabel = "BOX枠拡張";
			if( GoodInformation != null )
			{
				GoodInformation.spriteName = "170010004";
			}
			if( ItemInformation != null && comentID[2] != 0)
			{
				ItemInformation.text = ShopHaertStockComent.GetString( comentID[2] );
			}
			MenuLabel.text = SelectSubMenuLabel;

			OnPushToggle();
			// 購入できる最大数確定
			SetCoinText_Init(2);
			
		}
	}
	/// <summary>
	/// Clears the double-tap guard; the tween finish callbacks that bring a new panel in call it.
	/// </summary>
	private void MoveFlagReet()
	{
		MoveFlag = false;
	}

	
	/// <summary>
	/// Moves between panels according to PanelPosition: 0 main, 6 item sub-panel, 3 coin panel
	/// reached from main, 5 coin panel reached from the sub-panel. 2 and 4 are set by the coin
	/// buttons just before calling. Each branch toggles the outgoing panel and sets
	/// callWhenFinished so the incoming panel slides in after it.
	/// </summary>
	private void OnPushToggle(){
		// Main to item sub-panel: once the main tween ends, OnPushCallWhenFinishedSub brings the
		// sub-panel in and clears MoveFlag.
		if( PanelPosition == 0 )
		{
			MainPanel.Toggle();
			MainPanel.callWhenFinished = "OnPushCallWhenFinishedSub";
			SubPanel.callWhenFinished = string.Empty;
			PanelPosition = 6;
			MenuSmallSprite.gameObject.SetActive( true );
			MenuSprite.gameObject.SetActive( false );
			BackButtom.gameObject.SetActive( true );
		}
		else if( PanelPosition == 1 )
		{
			// In card-overflow mode the sub-panel stays put and only the heart stock text is
			// refreshed.
			if( GameData.CardSizeOver != 3 )
			{
				SubPanel.Toggle();
				SubPanel.callWhenFinished = "OnPushCallWhenFinishedMain";
				MainPanel.callWhenFinished = string.Empty;
				PanelPosition = 0;
			}
			else
			{
				Possession.text = "ハートストック：" + UserData.Item_Stamina + "/99個";
			}
			
			if( PossessionCoin != null )
			{
				PossessionCoin.text = "GRコイン：" + UserData.GRCoin + "枚";
			}
		}
		else if( PanelPosition == 2 )
		{
			// Main to coin panel, with the coin total refreshed before it slides in.
			MainPanel.Toggle();
			MainPanel.callWhenFinished = "OnPushCallWhenFinishedCoin";
			PurchaseCoin.callWhenFinished = string.Empty;
			PanelPosition = 3;
			MenuLabel.text = "GRコインチャージ";

			if( GRCoinNum != null )
			{
				GRCoinNum.text = "GRコイン：" + UserData.GRCoin + "枚";
			}
			MenuSmallSprite.gameObject.SetActive( false );
			MenuSprite.gameObject.SetActive( true );
			BackButtom.gameObject.SetActive( true );
		}
		else if( PanelPosition == 3 )
		{
			// Coin panel back to main; the back button is hidden because main is the top level.
			PurchaseCoin.Toggle();
			PurchaseCoin.callWhenFinished = "OnPushCallWhenFinishedMain";
			MainPanel.callWhenFinished = string.Empty;
			PanelPosition = 0;
			MenuLabel.text = "アイテム選択";
			MenuSmallSprite.gameObject.SetActive( true );
			MenuSprite.gameObject.SetActive( false );
			BackButtom.gameObject.SetActive( false );
		}
		else if( PanelPosition == 4 )
		{
			// Sub-panel to coin panel, reached through OnGRCoinButton.
			SubPanel.Toggle();
			SubPanel.callWhenFinished = "OnPushCallWhenFinishedCoin";
			PurchaseCoin.callWhenFinished = string.Empty;
			PanelPosition = 5;
			MenuLabel.text = "GRコインチャージ";

			if( GRCoinNum != null )
			{
				GRCoinNum.text = "GRコイン：" + UserData.GRCoin + "枚";
			}
			MenuSmallSprite.gameObject.SetActive( false );
			MenuSprite.gameObject.SetActive( true );
			BackButtom.gameObject.SetActive( true );
		}
		else if( PanelPosition == 5 )
		{
			// Coin panel back to the item sub-panel, restoring the item menu label saved in
			// SelectSubMenuLabel.
			PurchaseCoin.Toggle();
			PurchaseCoin.callWhenFinished = "OnPushCallWhenFinishedSub";
			SubPanel.callWhenFinished = string.Empty;
			PanelPosition = 6;

			MenuLabel.text = SelectSubMenuLabel;
			MenuSmallSprite.gameObject.SetActive( true );
			MenuSprite.gameObject.SetActive( false );
			BackButtom.gameObject.SetActive( true );
		}
		else if( PanelPosition == 6 )
		{
			// Sub-panel back to main.
			SubPanel.Toggle();
			SubPanel.callWhenFinished = "OnPushCallWhenFinishedMain";
			MainPanel.callWhenFinished = string.Empty;
			PanelPosition = 0;
			MenuLabel.text = "アイテム選択";
			MenuSmallSprite.gameObject.SetActive( true );
			MenuSprite.gameObject.SetActive( false );
			BackButtom.gameObject.SetActive( false );
		}
		
		// Any panel change closes an open quantity list so that Pulldown and PopScale stay
		// matched.
		if( Pulldown == true )
		{
			PopUpListCloses();
		}
	}

	//-----------------------------------------------------------------
	// トグル挙動
	//-----------------------------------------------------------------
	// メインパネル上がる直前
	private void OnPushCallWhenFinishedMain(){
		// Brings the main panel back in once the outgoing panel's tween finishes; MoveFlag is not
		// touched here.
		MainPanel.Toggle();
	}
	
	// サブパネル上がる直前
	private void OnPushCallWhenFinishedSub(){
		// Brings the sub-panel in and releases the double-tap guard set by the item toggles.
		MoveFlagReet();
		SubPanel.enabled = true;
		SubPanel.Toggle();
	}
	
	// コインパネル上がる直前
	private void OnPushCallWhenFinishedCoin(){
		MoveFlagReet();
		PurchaseCoin.enabled = true;
		PurchaseCoin.Toggle();
	}
	
	//-----------------------------------------------------------------
	// 購入挙動
	//-----------------------------------------------------------------
	private void PurchaseButtom(){
		// Sends the single purchase button to the handler for the current item mode; in ShopOther
		// mode the tap does nothing.
		if(shopType == ShopType.ShopStamina){
			OnPushStamina();
		}
		else if(shopType == ShopType.ShopCardSize){
			OnPushCardSize();
		}
	}
	
	//-----------------------------------------------------------------
	// 課金額と年齢の吟味
	//-----------------------------------------------------------------
	private void FeeCollection(int Money)
	{
		// Purchases whose monthly total stays at 5000 or below go straight to confirmation.
		// Example: 4800 already spent plus a 240 product gives 5040, which needs the age check. A
		// stored birthday is checked now; without one, the birthday input page opens and the check
		// continues from its confirmation.
		if( Money > 5000 )
		{
			// 生年月日の確認
			if( UserData.Birthday != string.Empty )
			{
				// 年齢の判定
				if( !CheckMonthMoney( Money ) )
				{
					// Opens the page telling the user the amount exceeds the limit for their age.
					SetBirthday.enabled = true;
					SetBirthday.Toggle();
					SetBirthdayObj.SetActive( true );
				}else{
					SetDialog(BuyData);
				}
			}
			else
			{
				// Opens birthday input; the flow continues in OnPushSetBirthdayDialog.
				SetBirthdayDialogObj.SetActive( true );
				SetBirthdayDialog.Toggle();
				SetBirthdayDialog.enabled = true;
			}
		}
		else
		{
			// GRコイン購入確認ダイアログ
			SetDialog(BuyData);
		}
	}

	//-----------------------------------------------------------------
	// 生年月日ダイアログ
	//-----------------------------------------------------------------
	// ページを閉じる
	// 生年月日ダイアログ
	private void OnpushBirthdayDialogClose()
	{
		// Hides the birthday input page without buying anything.
		SetBirthdayDialogObj.SetActive( false );
		SetBirthdayDialog.Toggle();
	}

	// 生年月日を読み込む
	private void OnPushSetBirthdayDialog()
	{
		// Empty fields fall back to year 1970, month 1 and day 1, so only filled-in fields can
		// fail the zero check below.
		if( inputYear.text != string.Empty )
		{
			Year = Int32.Parse( inputYear.text );
		}
		else
		{
			Year = 1970;
		}
		
		if( inputMonth.text != string.Empty )
		{
			Month = Int32.Parse( inputMonth.text );
		}
		else
		{
			Month = 1;
		}
		
		if( inputDay.text != string.Empty )
		{
			Day = Int32.Parse( inputDay.text );
		}
		else
		{
			Day = 1;
		}
		
		// The input page is toggled away before validation, and both outcomes below open the next
		// dialog from here.
		SetBirthdayDialog.Toggle();
		bool error = false;
		// A zero in any field is an error. Otherwise the year must lie between 100 years before
		// the server year and the server year, the month at most 12, and the day within the
		// month's length.
		if( Year == 0 || Month == 0 || Day == 0 )
		{
			error = true;
		}else{
			
			if( 
				Year > GameData.BaseTime.ServerNow.Year //今日より未来を含め
				|| Year < GameData.BaseTime.ServerNow.Year - 100 //現在から100年前まで
				)
			{
				error = true;
			}
			
			if( Month > 12 )
			{
				error = true;
			}
			
			// February allows 29 days when the year is divisible by 4, otherwise 28. Example:
			// month 2, day 29 fails for year 2001 but passes for year 2000.
			if( Month == 2 )
			{
				if( Year % 4 == 0 )
				{
					if( Day > 29 )
					{
						error = true;
					}
				}
				else
				{
					if( Day > 28 )
					{
						error = true;
					}
				}
			}
			else if( 
				Month == 4 || Month == 6 || 
				Month == 9 || Month == 11
			)
			{
				if( Day > 30 )
				{
					error = true;
				}
			}
			else
			{
				if( Day > 31 )
				{
					error = true;
				}
			}
			
		}
		
		// The input object is hidden in both cases; the error dialog's OK shows it again.
		SetBirthdayDialogObj.SetActive( false );
		
		if( error == true )
		{
			// エラー
			BirthdayErrDialog();
		}
		else
		{
			// 生年月日確認
			BirthdayDialog();
		}
	}
	
	
	//-----------------------------------------------------------------
	// 年齢確認ダイアログ
	//-----------------------------------------------------------------
	// ページを閉じる
	private void BirthdayDialogClose()
	{
		// Closes the age-limit page; nothing is bought.
		SetBirthday.Toggle();
		SetBirthdayObj.SetActive( false );
	}


	//-----------------------------------------------------------------
	// 生年月日ダイアログ
	//-----------------------------------------------------------------
	// 生年月日入力ミスダイアログ
	private void BirthdayErrDialog()
	{
		// The OK button closes the error dialog and reopens the input page so the user can try
		// again.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			
			SetBirthdayDialogObj.SetActive( true );
			SetBirthdayDialog.Toggle();
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog( "エラー", "もう一度入力してください。", optionDialog );	
	}
	
	// 生年月日ダイアログダイアログ
	private void BirthdayDialog()
	{
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "はい";
        okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			 target.Close();
			 
			// Stores the birthday as "year/month/day" so that CheckMonthMoney can parse it with
			// DateTime.TryParse, then reruns the age check on the pending BuyMoney.
			UserData.SetUserBirthday( Year + "/" + Month + "/" + Day );
			
			// 年齢の判定
			if( !CheckMonthMoney( BuyMoney ) )
			{
				// Over the limit for this age: the age-limit page is shown instead of the purchase
				// confirmation.
				SetBirthday.enabled = true;
				SetBirthdayObj.SetActive( true );
			}else{
				SetDialog(BuyData);
			}
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		CommonDialogController.DialogButtonOption noOption = new CommonDialogController.DialogButtonOption();
		noOption.Text = "いいえ";
		// "No" returns to the input page with the entered values kept.
		noOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			
			SetBirthdayDialogObj.SetActive( true );
			SetBirthdayDialog.Toggle();
			return true;
		};
		optionDialog.ButtonOptionList.Add(noOption);
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog(
			"あなたの生年月日は\n" +
			Year + "年" + Month + "月" + Day + "日" +
			"\nでよろしいですか？", optionDialog
		);
	}

	//-----------------------------------------------------------------
	// コインチャージボタン
	// プロダクトコードを作る
	//-----------------------------------------------------------------
	private void OnPush1Coin(){
		
		// 追加するチャージ数
		AddCoin = 1;
		
		// ボーナスチャージデータ
		int plusCoin = 0;
		
		// Reads the first coin row built by SaleCoinSet: its price label for the confirmation
		// text, the sale amount from GetSaleMoneyData and the product code.
		BuyData = "GRコイン１枚を\n" + GRCoinObj[0].gameObject.GetComponent<BuyGRCoin>().Money.text + "で購入しますか？";

		// 販売価格
		plusCoin = GRCoinObj[0].gameObject.GetComponent<BuyGRCoin>().GetSaleMoneyData();

		ProdactCode = GRCoinObj[0].gameObject.GetComponent<BuyGRCoin>().ProdactID;
		
		// Adds this purchase to the month's spending so that the age limit is checked against the
		// total after buying.
		BuyMoney = GetMoney + plusCoin;
		
		// FeeCollection only opens dialogs, so the PaymentElement built next already exists when
		// the user presses "yes" and SetDialog reads it.
		FeeCollection( BuyMoney );
		
		// パラメーターをセットする。
		paymentElement = new PaymentObject.PaymentElement(1, ProdactCode, AddCoin, plusCoin);
	}
	
	/// <summary>
	/// Same as the first coin handler, for the second row; AddCoin 5 later selects the matching
	/// analytics event id.
	/// </summary>
	private void OnPush5Coin(){
		
		// 追加するチャージ数
		AddCoin = 5;

				// ボーナスチャージデータ
		int plusCoin = 0;
		
		BuyData = "GRコイン５枚を\n" + GRCoinObj[1].gameObject.GetComponent<BuyGRCoin>().Money.text + "で購入しますか？";

		// 販売価格
		plusCoin = GRCoinObj[1].gameObject.GetComponent<BuyGRCoin>().GetSaleMoneyData();

		ProdactCode = GRCoinObj[1].gameObject.GetComponent<BuyGRCoin>().ProdactID;
		
		BuyMoney = GetMoney + plusCoin;
		
		FeeCollection( BuyMoney );
		
		// パラメーターをセットする。
		paymentElement = new PaymentObject.PaymentElement(2, ProdactCode, AddCoin, plusCoin);
	}
	/// <summary>
	/// Third row, with product index 3 passed to PaymentElement.
	/// </summary>
	private void OnPush15Coin(){
		
		// 追加するチャージ数
		AddCoin = 15;

				// ボーナスチャージデータ
		int plusCoin = 0;
		
		BuyData = "GRコイン１５枚を\n" + GRCoinObj[2].gameObject.GetComponent<BuyGRCoin>().Money.text + "で購入しますか？";

		// 販売価格
		plusCoin = GRCoinObj[2].gameObject.GetComponent<BuyGRCoin>().GetSaleMoneyData();

		ProdactCode = GRCoinObj[2].gameObject.GetComponent<BuyGRCoin>().ProdactID;
		
		BuyMoney = GetMoney + plusCoin;
		
		FeeCollection( BuyMoney );
		
		// パラメーターをセットする。
		paymentElement = new PaymentObject.PaymentElement(3, ProdactCode, AddCoin, plusCoin);

	}
	/// <summary>
	/// Fourth row, with product index 4.
	/// </summary>
	private void OnPush30Coin(){
		
		// 追加するチャージ数
		AddCoin = 30;

				// ボーナスチャージデータ
		int plusCoin = 0;
		
		BuyData = "GRコイン３０枚を\n" + GRCoinObj[3].gameObject.GetComponent<BuyGRCoin>().Money.text + "で購入しますか？";

		// 販売価格
		plusCoin = GRCoinObj[3].gameObject.GetComponent<BuyGRCoin>().GetSaleMoneyData();

		ProdactCode = GRCoinObj[3].gameObject.GetComponent<BuyGRCoin>().ProdactID;
		
		BuyMoney = GetMoney + plusCoin;
		
		FeeCollection( BuyMoney );
		
		// パラメーターをセットする。
		paymentElement = new PaymentObject.PaymentElement(4, ProdactCode, AddCoin, plusCoin);
	}
	/// <summary>
	/// Fifth row, with product index 5.
	/// </summary>
	private void OnPush50Coin(){
		
		// 追加するチャージ数
		AddCoin = 50;
		
		// ボーナスチャージデータ
		int plusCoin = 0;

		BuyData = "GRコイン５０枚を\n" + GRCoinObj[4].gameObject.GetComponent<BuyGRCoin>().Money.text + "で購入しますか？";

		// 販売価格
		plusCoin = GRCoinObj[4].gameObject.GetComponent<BuyGRCoin>().GetSaleMoneyData();

		ProdactCode = GRCoinObj[4].gameObject.GetComponent<BuyGRCoin>().ProdactID;
		
		BuyMoney = GetMoney + plusCoin;
		
		FeeCollection( BuyMoney );

		// パラメーターをセットする。
		paymentElement = new PaymentObject.PaymentElement(5, ProdactCode, AddCoin, plusCoin);
	}


	//-----------------------------------------------------------------
	// GRコイン課金　IAP処理
	//-----------------------------------------------------------------

	// タッチ無効表示の切り替え
	void SetTouchDisplay( bool bTouch )
	{
		// Passing false shows collisionDisplay to block touches while a store purchase is in
		// progress; true hides it again.
		if( collisionDisplay != null )
		{
			if( bTouch )
			{
				collisionDisplay.SetActive( false );
			}
			else
			{
				collisionDisplay.SetActive( true );
			}
		}
	}
	
	// GRコイン購入確認ダイアログ
	private void SetDialog(string str)
	{
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "はい";
        okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			 target.Close();
			// Starts the store purchase with the element prepared by the coin handler; the result
			// arrives in BuyGRCoinResult, or in BuyCancelResult on cancel.
			SingletonMonoBehaviour<CommonObject>.Instance.Payment.StartBuyProduct(paymentElement, BuyGRCoinResult, BuyCancelResult);
			// Cleared after handing it off, so a second confirmation needs a new coin button press
			// to build a new element.
			paymentElement = null;
			SetTouchDisplay(false);
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		CommonDialogController.DialogButtonOption noOption = new CommonDialogController.DialogButtonOption();
		noOption.Text = "いいえ";
		noOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			return true;
		};
		optionDialog.ButtonOptionList.Add(noOption);
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog
		(
			"GRコイン購入確認",
			str, optionDialog
		);
		
	}
	
	/// <summary>
	/// On success the returned coin value goes to UserData.UpdateGRCoin before the completion
	/// dialog; on failure a failure dialog opens. Both dialogs lift the touch block when closed.
	/// </summary>
	private void BuyGRCoinResult( bool Result, int grCoin )
	{
		if (Result)
		{
			UserData.UpdateGRCoin(grCoin);
			
			// 購入確認
			PurchaseEndDialog();
		}
		else
		{
			// 購入失敗
			GrCoinBuyEndMissDialog();
		}
	}

	/// <summary>
	/// Cancelling only lifts the touch block; GetMoney stays unchanged.
	/// </summary>
	private void BuyCancelResult()
	{
		SetTouchDisplay( true );
	}

	//-----------------------------------------------------------------
	// 課金額と誕生日から購入可能か判断する
	//-----------------------------------------------------------------
	private bool CheckMonthMoney( int Money )
	{
		// Works out the user's age from the stored birthday and the server clock and tests Money
		// against age bands.
		LocalTime userbirthday = new LocalTime();
		
		System.DateTime dataTime;
		// When the birthday does not parse or the common instance is missing, userbirthday keeps
		// its newly constructed value.
		if(GameUtility.IsExistCommonInstance() && DateTime.TryParse(UserData.Birthday, out dataTime) == true)
		{
		    userbirthday.Reset(dataTime);
		}
		
		// Year difference minus one if this year's birthday has not come yet. Example: a
		// difference of 16 with a birthday month of 8 and a current month of 5 gives age 15.
		int age = GameData.BaseTime.ServerNow.Year - userbirthday.ServerNow.Year;
		
		if( GameData.BaseTime.ServerNow.Month < userbirthday.ServerNow.Month )
		{
			age--;
		}
		else if(
			GameData.BaseTime.ServerNow.Month == userbirthday.ServerNow.Month
			&& GameData.BaseTime.ServerNow.Day < userbirthday.ServerNow.Day
		)
		{
			age--;
		}
		
		// 年齢別の課金上限
		if( age <= 15 )
		{
			// Up to 15 years old the limit is 5000, from 16 to 19 it is 20000, and from 20 on
			// there is no limit here.
			if( Money > 5000 )
			{
				return false;
			}
		}
		else if( age <= 19 && Money > 20000 )
		{
			return false;
		}
		
		return true;
	}
	
	
	//-----------------------------------------------------------------
	// 購入確認ダイアログ
	//-----------------------------------------------------------------
	private void PurchaseEndDialog()
	{
		// Shown after a successful store purchase; the coin total label is refreshed before the
		// dialog opens.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			target.Close();
			
			SetTouchDisplay( true );
			// Slides the coin panel back out, to main from position 3 or to the sub-panel from
			// position 5.
			OnPushToggle();
	
			// グランドプラス解析用のイベントを投げる。
			string cid = string.Empty;
			
			// Maps the purchased amount to an event id; any other AddCoin value sends no event.
			switch(AddCoin)
			{
			case 1:
				cid = "grcoin01";
				break;
			case 5:
				cid = "grcoin02";
				break;
			case 15:
				cid = "grcoin03";
				break;
			case 30:
				cid = "grcoin04";
				break;
			case 50:
				cid = "grcoin05";
				break;
			}
			
			if (!string.IsNullOrEmpty(cid))
			{
				// A failing plugin call is reported through an assertion instead of stopping the
				// rest of the OK handler.
				try
				{
					GrandPlugin.doEvent(
						"YOUR_GRAND_APP_ID",
						"YOUR_GRAND_APP_KEY",
						cid,
						SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.InviteCode
					);
				}
				catch(Exception e)
				{
					Assertion.AssertMessage(
						false,
						"Shop.cs PurchaseEndDialog GrandPlugin e:" + e.Message
					);
				}
			}

			// Rebuilds the quantity rows, because the larger coin balance may make more of them
			// affordable.
			if( shopType == ShopType.ShopStamina )
			{
				SetCoinText_Init(1);
			}
			else if( shopType == ShopType.ShopCardSize )
			{
				SetCoinText_Init(2);
			}
			// Carries the confirmed amount into the month total, so the next purchase's age check
			// includes it.
			GetMoney = BuyMoney;
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}
		
		// The coin label is updated before the dialog opens so that it already shows the new
		// balance.
		if( GRCoinNum != null )
		{
			GRCoinNum.text = "GRコイン：" + UserData.GRCoin + "枚";
		}

		CommonObject.OpenCommonDialog
		(
			"購入が完了しました。",
			optionDialog
		);
	}
	
	//-----------------------------------------------------------------
	// 購入失敗確認ダイアログ
	//-----------------------------------------------------------------
	private void GrCoinBuyEndMissDialog()
	{
		// Failure path: only lifts the touch block, leaving GetMoney and the panels as they were.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			target.Close();
			
			SetTouchDisplay( true );
			
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}
		
		if( GRCoinNum != null )
		{
			GRCoinNum.text = "GRコイン：" + UserData.GRCoin + "枚";
		}

		CommonObject.OpenCommonDialog
		(
			"購入することができませんでした。",
			optionDialog
		);
	}
	
	//-----------------------------------------------------------------
	// GRコインチャージ
	//-----------------------------------------------------------------
	private void OnPushCoin()
	{
		// When the server flagged coin sales as stopped, a notice opens instead of the coin panel.
		// Position 2 makes OnPushToggle slide main out to the coin panel.
		if( GrCoinChargeMaintenance == 0 )
		{
			if( MoveFlag == false )
			{	
				MoveFlag = true;
				PanelPosition = 2;
				OnPushToggle();
			}
		}
		else
		{
			// エラー「ショップメンテナンス中」って出す
			ShopGRCoinMaintDialog();
		}
	}
	
	/// <summary>
	/// Closes the quantity list, rejects a stock already at 99 or a purchase that would go past 99,
	/// then checks the GR coin balance before asking for confirmation.
	/// </summary>
	private void OnPushStamina(){
		if( Pulldown == true )
		{
			PopUpListCloses();
		}
		
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}
		
		// ハートストック数が上限の場合
		if( UserData.Item_Stamina == 99 )
		{
			// エラー「ハートがいっぱいです」って出す感じ
			CommonObject.OpenCommonDialog( "ハートストックが一杯のため\nこれ以上増やせません。", optionDialog );
		}
		else if( 99 < UserData.Item_Stamina + countID[RESULT_HEARTSTOCK_STARTPOS+(PurchaseItemNum-1)] )
		{
			// エラー「ハートがオーバーを起こします」
			CommonObject.OpenCommonDialog( "ハートストック所持限界を\nオーバーしてしまいます。", optionDialog );
		}
		else
		{
			// The price is fixed when the dialog opens and captured by the "yes" handler below.
			int priceGRCoin = GetNumGRCoinsFromStamina(PurchaseItemNum);
			//購入判断
			if( UserData.GRCoin >= priceGRCoin )
			{
				CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
				okOption.Text = "はい";
				okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
					target.Close();
					// Sends the price, the quantity for the chosen row and the shop data id
					// 5+PurchaseItemNum (6 to 15 for rows 1 to 10); the answer comes back in
					// NotifyItemBuyResult.
					connectorItemBuyData(priceGRCoin, countID[RESULT_HEARTSTOCK_STARTPOS+(PurchaseItemNum-1)], 5+PurchaseItemNum);
					return true;
				};
				optionDialog.ButtonOptionList.Add(okOption);
				
				CommonDialogController.DialogButtonOption noOption = new CommonDialogController.DialogButtonOption();
				noOption.Text = "いいえ";
				noOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
					target.Close();
					return true;
				};
				optionDialog.ButtonOptionList.Add(noOption);
				
				
				
				// Example: PurchaseItemNum 3 reads countID[7] as the heart stock amount to add.
				string str = "GRコインを"+priceGRCoin+"枚消費して\nハートストックを"+countID[RESULT_HEARTSTOCK_STARTPOS+(PurchaseItemNum-1)]+"個追加します。よろしいですか？";
				CommonObject.OpenCommonDialog( str, optionDialog );
			
			}
			else
			{
				CommonObject.OpenCommonDialog( "GRコインが足りません。", optionDialog );
			}
		}
	}

		// ハートストック追加完了
	private void OnPushHEART_RACE_GO()
	{
		// After a heart stock purchase the close button leaves the shop when it runs as an overlay
		// outside the Shop scene.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption closeOption = new CommonDialogController.DialogButtonOption();
		closeOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		closeOption.Text = "閉じる";
		closeOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			target.Close();
			
			// ショップ通常モード場合ショップを閉じる
			if( Application.loadedLevelName != "Shop" )
			{
				// At PanelPosition 6, OnPushBackButtom hides the overlay or returns to the saved
				// scene.
				OnPushBackButtom();
			}
			return true;
		};
		
		optionDialog.BottomButtonOption = closeOption;
		
		CommonObject.OpenCommonDialog( "ハートストックを\n追加しました。", optionDialog );
	}
	
	// カードBOX枠拡張
	private void OnPushCardSize(){
		
		// Card BOX counterpart of OnPushStamina: the cap check asks UserData.CheckCardListSize
		// about the size after adding the chosen row's slot count.
		if( Pulldown == true )
		{
			PopUpListCloses();
		}
		
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}
		string str = string.Empty;
		
		// カードリスト最大サイズを超えてしまう場合
		if( UserData.CheckCardListSize(UserData.CardListSize + countID[RESULT_CARDSIZE_STARTPOS+(PurchaseItemNum-1)]) == false )
		{
			// Shows the current and maximum slot counts so the user can see why the purchase is
			// refused.
			str = "カードBOX枠が上限を超えてしまいます。\n\n" +
				  "現在のカードBOX枠:"+UserData.CardListSize + "\n" +
				  "最大カードBOX枠:" +UserInfo.CARD_LIST_MAX;
			CommonObject.OpenCommonDialog( str, optionDialog );
		}
		else
		{
			// The price is captured when the dialog opens, as in the heart stock flow.
			int priceGRCoin = GetNumGRCoinsFromCardSize(PurchaseItemNum);
			//購入判断
			if( UserData.GRCoin >= priceGRCoin )
			{
				CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
				okOption.Text = "はい";
				okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
					target.Close();
					// The shop data id here is 15+PurchaseItemNum, giving 16 to 25 for rows 1 to
					// 10.
					connectorItemBuyData(priceGRCoin, countID[RESULT_CARDSIZE_STARTPOS+(PurchaseItemNum-1)], RESULT_CARDSIZE_STARTPOS+PurchaseItemNum);
					return true;
				};
				optionDialog.ButtonOptionList.Add(okOption);
				
				CommonDialogController.DialogButtonOption noOption = new CommonDialogController.DialogButtonOption();
				noOption.Text = "いいえ";
				noOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
					target.Close();
					return true;
				};
				optionDialog.ButtonOptionList.Add(noOption);
				
				str = "GRコインを"+priceGRCoin+"枚消費してカードBOX枠を"+countID[RESULT_CARDSIZE_STARTPOS+(PurchaseItemNum-1)]+"枠拡張します。\nよろしいですか？" + "\n\n" +
				  "現在のカード枠:"+UserData.CardListSize + "\n" +
				  "最大カードBOX枠:" +UserInfo.CARD_LIST_MAX;
				CommonObject.OpenCommonDialog( str, optionDialog );
			
			}
			else
			{
				CommonObject.OpenCommonDialog( "GRコインが足りません。", optionDialog );
			}
		}
	}

	/// <summary>
	/// Completion dialog for a card BOX purchase.
	/// </summary>
	private void OnPushSIZE_OVER_SHOP()
	{
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();

		CommonDialogController.DialogButtonOption closeOption = new CommonDialogController.DialogButtonOption();
		closeOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		closeOption.Text = "閉じる";
		closeOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt) {
			target.Close();
			
			// カードサイズオーバー以下か場合ショップを閉じる
			if( UserData.CardList.Count <= UserData.CardListSize
				&& GameData.CardSizeOver == 3
			)
			{
				// In card-overflow mode the shop is left once all cards fit, which at
				// PanelPosition 6 changes to the race scene or the saved scene.
				OnPushBackButtom();
			}
			
			return true;
		};
		
		optionDialog.BottomButtonOption = closeOption;
		
		CommonObject.OpenCommonDialog( "カードBOX枠を拡張しました。", optionDialog );
	}
	
	/// <summary>
	/// Same as OnPushCoin, but starts from position 4 so that the coin panel replaces the item
	/// sub-panel rather than the main panel.
	/// </summary>
	private void OnGRCoinButton(){
		
		if( GrCoinChargeMaintenance == 0 )
		{
			if( MoveFlag == false )
			{	
				MoveFlag = true;
				PanelPosition = 4;
				OnPushToggle();
				
			}
		}
		else
		{
			// エラー「ショップメンテナンス中」って出す
			ShopGRCoinMaintDialog();
		}
	}
	
	//-----------------------------------------------------------------
	// リストの引き出しアニメーション
	//-----------------------------------------------------------------
	private void PulldownAnimSet()
	{
		// Points the pull-down arrow and sets its tween direction to match the new Pulldown state.
		if( PulldownAnim != null )
		{
			// リストが閉じているとき
			if( Pulldown == false )
			{
				// Closed list: the arrow tween bobs from y 9 down to y 2.
				PulldownAnim.transform.localRotation = Quaternion.identity;
				PulldownAnim.GetComponent<TweenPosition>().from = new Vector3(-18,9,0);
				PulldownAnim.GetComponent<TweenPosition>().to = new Vector3(-18,2,0);
			}
			// リストが開いているとき
			else
			{
				// Open list: the arrow is rotated and its tween is reversed.
				PulldownAnim.transform.localRotation = new Quaternion( 0,0,180,0 );
				PulldownAnim.GetComponent<TweenPosition>().from = new Vector3(-18,2,0);
				PulldownAnim.GetComponent<TweenPosition>().to = new Vector3(-18,9,0);
			}
		}
	}
	//-----------------------------------------------------------------
	// 個数リストの開閉
	//-----------------------------------------------------------------
	private void PopUpListOpen()
	{
		// Opens or closes the quantity list only when at least one row is purchasable; otherwise
		// it plays the refusal sound.
		bool flag = true;
		
		// 購入可能な上限がない場合メニューを表示しない
		if( BuyItemNum != 0 )
		{
			// XOR with true flips the flag, so the same button both opens and closes the list.
			Pulldown ^= flag;
			
			PulldownAnimSet();
		
			PopScale.enabled = true;
			PopScale.Toggle();
			GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.DECIDE, 100, false ) ;
		}
		else
		{
			// BuyItemNum is 0 when SetCoinText_Init hid every row.
			GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.BEEP, 100, false ) ;
		}
	}
	
	private void PopUpListCloses()
	{
		// Flips Pulldown unconditionally, so callers check that the list is open first or the flag
		// will disagree with PopScale.
		bool flag = true;
		Pulldown ^= flag;
		
			PulldownAnimSet();
		
			PopScale.enabled = true;
			PopScale.Toggle();
	}
	
	//-----------------------------------------------------------------
	// 購入可能数変与
	//-----------------------------------------------------------------
	private void OnChangeItemNum(int num, string str){
		// Picking a row closes the list (flipping Pulldown) and stores the chosen 1-based quantity
		// row.
		bool flag = true;
		Pulldown ^= flag;
		
		PulldownAnimSet();
		
		// PurchaseItemNum picks slot START+num-1 for price and count: row 4 of the card list reads
		// index 18.
		PurchaseItemNum = num;
		PopScale.Toggle();
	}
	
	/// <summary>
	/// Wired by name through UIButtonMessage in CreatCoinNum: row i+1 calls OnChangeItemNum_(i+1).
	/// </summary>
	private void OnChangeItemNum_1(){
		OnChangeItemNum(1, "1");
	}
	private void OnChangeItemNum_2(){
		OnChangeItemNum(2, "2");
	}
	private void OnChangeItemNum_3(){
		OnChangeItemNum(3, "3");
	}
	private void OnChangeItemNum_4(){
		OnChangeItemNum(4, "4");
	}
	private void OnChangeItemNum_5(){
		OnChangeItemNum(5, "5");
	}
	private void OnChangeItemNum_6(){
		OnChangeItemNum(6, "6");
	}
	private void OnChangeItemNum_7(){
		OnChangeItemNum(7, "7");
	}
	private void OnChangeItemNum_8(){
		OnChangeItemNum(8, "8");
	}
	private void OnChangeItemNum_9(){
		OnChangeItemNum(9, "9");
	}
	private void OnChangeItemNum_10(){
		OnChangeItemNum(10, "10");
	}
	
	//-----------------------------------------------------------------
	// 表記用ページのオープン
	//-----------------------------------------------------------------
	public void OnPushwebView()
	{
		// Acts only while webViewcheck is 1, then sets it to 2, so repeated presses do not toggle
		// the panel again.
		if( webViewScale != null && webViewcheck == 1 )
		{
			webViewcheck = 2;
			webViewScale.Toggle();
			
			// メニューラベル（文字表示）の変更
			if( TitleName != null )
			{
				TitleName.text = "ショップ";
			}
		}
	}

	//-----------------------------------------------------------------
	// 利用規約
	//-----------------------------------------------------------------
	public void OnPushAgreement()
	{
		// Opens the terms page through WebBrowserConnector.
		WebBrowserConnector webBrowserConnector = new WebBrowserConnector();
        if ( webBrowserConnector != null )
        {
            webBrowserConnector.OpenAosctWeb();    
        }
	}

	//-----------------------------------------------------------------
	// プライバシーポリシー
	//-----------------------------------------------------------------
	private void OnPushPersonal()
	{
			WebBrowserConnector webBrowserConnector = new WebBrowserConnector();
            if ( webBrowserConnector != null )
            {
                webBrowserConnector.OpenPrivacyWeb();    
            }
	}

	//-----------------------------------------------------------------
	// 前のページに戻る
	//-----------------------------------------------------------------
	private void OnPushBackButtom()
	{
		
		// With no saved scene, the back button at PanelPosition 6 goes to the race scene in
		// card-overflow mode and hides the overlay in stamina mode; other cases step back through
		// OnPushToggle.
		Debug.Log(PanelPosition);
		if( GameData.BackSceneInfo == null )
		{
			// Card-overflow mode leaves straight to the race scene because the shop was entered in
			// place of it.
			if( GameData.CardSizeOver == 3 && PanelPosition == 6 )
			{
				SceneChanger.ChangeScene(GameData.GetRaceSceneName());
			}
			else if( StaminaShop == true && PanelPosition == 6 )
			{
				// Overlay mode: hiding the parent object closes the whole shop without a scene
				// change.
				MyObjActiveSet.SetActive(false);
			}
			else
			{
				OnPushToggle();
			}
		}
		else
		{
			// With a saved scene, leaving from the item sub-panel in either special mode returns
			// to it.
			if( StaminaShop ==  true && PanelPosition == 6 )
			{
				//元のシーンが保存されているかどうかで状態を変える
				GameData.BackSceneInfo.ChangeScene();
			}
			else if( GameData.CardSizeOver == 3 && PanelPosition == 6)
			{
				GameData.BackSceneInfo.ChangeScene();
			}
			else
			{
				OnPushToggle();
			}
		}
	}

	
	
	//-----------------------------------------------------------------
	// GRコイン消費数取得
	//-----------------------------------------------------------------
	private int GetNumGRCoinsFromStamina(int num)
	{
		// The price for quantity row num comes from the heart stock block of priceID: num 1 reads
		// index 5.
		int budget = 0;
		budget = priceID[RESULT_HEARTSTOCK_STARTPOS + (num-1)];
		// The cast truncates toward zero, so adding 0.5 rounds non-negative results half up: price
		// 3 at rate 1.5 gives 4.5+0.5 = 5.0, so 5 coins.
		return (int)(budget * STAMINA_PRICE * staminaBonusRate + 0.5f);
	}

	private int GetNumGRCoinsFromCardSize(int num)
	{
		int budget = 0;
		budget = priceID[RESULT_CARDSIZE_STARTPOS + (num-1)];
		// Same rounding without the STAMINA_PRICE factor; with rate 1.0 the result equals priceID.
		return (int)(budget * cardSizeBonusRate + 0.5f);
	}
	
	// ショップの種類および購入アイテムから所持数表示を変更
	private void UpdatePossessionText(ShopType type)
	{
		// Heart stock shows the count against the 99 cap; card BOX shows cards held against
		// current slots. ShopOther changes neither.
		if(type == ShopType.ShopStamina){
			Possession.text = "ハートストック：" + UserData.Item_Stamina + "/99個";
		}else if(type == ShopType.ShopCardSize){
			Possession.text = "カードBOX枠：" + UserData.CardList.Count + "/" + UserData.CardListSize + "枠";
		}
		
		if( PossessionCoin != null )
		{
			PossessionCoin.text = "GRコイン：" + UserData.GRCoin + "枚";
		}
		
	}
	
	// ショップの種類および購入アイテムから消費GRコイン・獲得数表示変更
	private void UpdateCoinCunsumptionAndAcquisitionText(ShopType type, int numItems)
	{
		// numItems is a 1-based row, mapped into the heart stock or card block of countID for the
		// gain text.
		if(type == ShopType.ShopStamina){
			CoinConsumption.text = GetNumGRCoinsFromStamina(numItems) + "枚";
			Acquisition.text = countID[RESULT_HEARTSTOCK_STARTPOS + (numItems-1)] + "個";
		}else if(type == ShopType.ShopCardSize){
			CoinConsumption.text = GetNumGRCoinsFromCardSize(numItems) + "枚";
			Acquisition.text = countID[RESULT_CARDSIZE_STARTPOS + (numItems-1)] + "枠";
		}
	}
	
	// ショップの種類および購入アイテムから演出表示を変更
	private void UpdateSaleInformation(ShopType type)
	{
		// Sets the current mode's price rate back to 1.0 and hides the sale text; Update calls
		// this every frame, so the rates read by the price functions are 1.0 from the first frame
		// onward.
		if(type == ShopType.ShopStamina){
			staminaBonusRate = 1.0f;
		}else if(type == ShopType.ShopCardSize){
			cardSizeBonusRate = 1.0f;
		}
		
		if( SaleInformation != null )
		{
			SaleInformation.enabled = false;
		}
		
	}

	//-----------------------------------------------------------------
	// ハートストック追加
	//-----------------------------------------------------------------
	private void CreatCoinNum()
	{
		// Builds MAX_ITEM_NUM quantity rows from the template under CoinNumObjOya.
		// SetCoinText_Init later rewrites their labels and visibility for the chosen item.
		for(int i = 0; i< MAX_ITEM_NUM; i++)
		{
			retObj[i] = (GameObject)Instantiate(CoinNumObj, Vector3.right, Quaternion.identity);
			retObj[i].transform.parent = CoinNumObjOya.transform;
			retObj[i].transform.localScale = new Vector3(1,1,1);
			retObj[i].transform.localPosition = new Vector3(0,0,0);
			// Each row sends its own handler name, which gives the row its quantity index.
			retObj[i].gameObject.GetComponent<UIButtonMessage>().functionName = "OnChangeItemNum_" + (i+1);
			retObj[i].gameObject.GetComponentInChildren<UILabel>().text = "GRコイン"+(i+1) + "枚";
		}
		// The template is hidden after cloning so the grid lays out only the ten rows.
		CoinNumObj.SetActive( false );
		Grid.repositionNow = true;
	}
	
	//ハートストック・カードBOX枠の初期化
	//購入可能数の調整
	private void SetCoinText_Init(int type)
	{
		// Shows a quantity row only when its price is affordable and its amount fits under the
		// cap, counting visible rows into n for the list height and BuyItemNum. Type 1 is heart
		// stock, type 2 card BOX.
		int n = 0;
		
		for(int i = 0; i< MAX_ITEM_NUM; i++)
		{
			// Rows start visible each time, so a row hidden on an earlier call can reappear after
			// a balance or holding change.
			retObj[i].SetActive(true);
			
			if( type == 1 )
			{

				// 所持GRコインで購入できるか
				if( UserData.GRCoin < priceID[RESULT_HEARTSTOCK_STARTPOS + i] )
				{
					retObj[i].SetActive(false);
					continue;
				}
				else
				{
					// An unaffordable row skips this, so its label keeps its previous text while
					// hidden.
					retObj[i].gameObject.GetComponentInChildren<UILabel>().text = "" + (countID[RESULT_HEARTSTOCK_STARTPOS + i])+"個";
				}
				
				
				// 最大ハートストック計算
				if( 99 - UserData.Item_Stamina <=  countID[RESULT_HEARTSTOCK_STARTPOS + i] )
				{
					// Hidden when the row would reach or pass the 99 cap: with 95 held, a row of 4
					// is hidden because 99-95 <= 4.
					retObj[i].SetActive(false);
					continue;
				}
				else
				{
					n++;
				}
			}
			else if( type == 2 )
			{

				// 所持GRコインで購入できるか
				if( UserData.GRCoin < priceID[RESULT_CARDSIZE_STARTPOS + i] ) 
				{
					// Compares the raw price, without the bonus rate used when buying.
					retObj[i].SetActive(false);
					continue;
				}
				else
				{
					retObj[i].gameObject.GetComponentInChildren<UILabel>().text = "" + (countID[RESULT_CARDSIZE_STARTPOS + i])+"枠";
				}
				
				
				// 最大所持カード計算
				if( UserInfo.CARD_LIST_MAX - UserData.CardListSize <= i )
				{
					// This compares the free slot count with the row index: 3 free slots leave
					// rows 0-2 visible.
					retObj[i].SetActive(false);
					continue;
				}
				else
				{
					n++;
				}
			}
			
		}
		
		// コインを区分けする土台の大きさをさす
		if( CoinNumGrond != null )
		{
			// The list backing grows by 52 units per visible row: 3 rows give a height of 156, and
			// a full list stops at 520.
			if(n < MAX_ITEM_NUM)
			{
				
				CoinNumGrond.transform.localScale = new Vector3(CoinNumGrond.transform.localScale.x, 52 * n, CoinNumGrond.transform.localScale.z);
			}
			else
			{
				CoinNumGrond.transform.localScale = new Vector3(CoinNumGrond.transform.localScale.x, 52 * 10, CoinNumGrond.transform.localScale.z);
			}
		}
		
		// Resets the list to its start position before the grid re-lays out the visible rows.
		PopItemList.transform.localPosition = new Vector3(0.0f, -15.0f, 0.0f);
		// PopUpListOpen reads this to refuse opening an empty list.
		BuyItemNum = n;
		Grid.repositionNow = true;
	}
	
	//-----------------------------------------------------------------
	// GRコイン追加文言推し出し
	//-----------------------------------------------------------------
	private void Set_Sale_Information()
	{
		// 商品宣伝情報変更送り
		if( MainPanelGRCoinLabel != null && MainPanelGRCoinPosition != null )
		{
			// Loads the coin promotion text for comentID[0]; the x end point is then set from the
			// text length.
			MainPanelGRCoinLabel.text = ShopItemComment.GetString( comentID[0] );
			// Longer text scrolls further left: 20 characters at x scale 24 give -210-480 = -690.
			MainPanelGRCoinPosition.to = new Vector3(-210.0f - (MainPanelGRCoinLabel.text.Length * MainPanelGRCoinLabel.transform.localScale.x), MainPanelGRCoinPosition.to.y,MainPanelGRCoinPosition.to.z);
		}
		
		// 商品宣伝情報変更送り
		if( MainPanelHeartLabel != null && MainPanelHeartPosition != null )
		{
			MainPanelHeartLabel.text = ShopHaertStockComent.GetString( comentID[1] );
			MainPanelHeartPosition.to = new Vector3(-210.0f - (MainPanelHeartLabel.text.Length * MainPanelHeartLabel.transform.localScale.x), MainPanelHeartPosition.to.y,MainPanelHeartPosition.to.z);
		}
		
		// 商品宣伝情報変更送り
		if( MainPanelCardLabel != null && MainPanelCardPosition != null )
		{
			MainPanelCardLabel.text = ShopCardSizeComent.GetString( comentID[2] );
			MainPanelCardPosition.to = new Vector3(-210.0f - (MainPanelCardLabel.text.Length * MainPanelCardLabel.transform.localScale.x), MainPanelCardPosition.to.y,MainPanelCardPosition.to.z);
		}
		
		// 商品宣伝情報変更送り
		if( SubPanelGRCoinLabel != null && SubPanelGRCoinPosition != null )
		{
			SubPanelGRCoinLabel.text = ShopItemComment.GetString( comentID[0] );
			SubPanelGRCoinPosition.to = new Vector3(-210.0f - (SubPanelGRCoinLabel.text.Length * SubPanelGRCoinLabel.transform.localScale.x), SubPanelGRCoinPosition.to.y,SubPanelGRCoinPosition.to.z);
		}
	}

	
	//-----------------------------------------------------------------
	// GRコインショップ	コインチャージ
	//-----------------------------------------------------------------
	
	//オブジェの作成
	private void CreatGRCoinObject(){
		// Creates the five coin rows under GRCoinBuyObj and asks the grid to re-layout, without
		// giving them product data.
		for(int i=0; i<RESULT_PRODUCT_NUM; i++)
		{
			GRCoinObj[i] = (GameObject)Instantiate(InstantiateGRCoinBuyObj, Vector3.right, Quaternion.identity);
			GRCoinObj[i].transform.parent = GRCoinBuyObj.transform;
			GRCoinObj[i].transform.localScale = new Vector3(1,1,1);
			GRCoinObj[i].transform.localPosition = new Vector3(0,0,0);
		}
		GRCoinGrid.repositionNow = true;
	}
	
	private void SaleCoinSet()
	{
		// Builds the five coin product rows from server slots 0-4, so it has to run after
		// NotifyGetShopResultData has replaced the arrays.
		int priceCoin = 0;
		int priceMoney = 0;
		string priceProduct = string.Empty;

		// Order matches rows 0-4, so each instantiated row sends the handler that reads GRCoinObj
		// at its own index.
		string[] Action = new string[RESULT_PRODUCT_NUM] {"OnPush1Coin","OnPush5Coin","OnPush15Coin","OnPush30Coin","OnPush50Coin"};
		
		for(int i=0; i<RESULT_PRODUCT_NUM; i++)
		{
			// プロダクト情報
			priceCoin = countID[i];
			priceMoney = priceID[i];
			priceProduct = productID[i];
			
			GRCoinObj[i] = (GameObject)Instantiate(InstantiateGRCoinBuyObj, Vector3.right, Quaternion.identity);
			GRCoinObj[i].transform.parent = GRCoinBuyObj.transform;
			GRCoinObj[i].transform.localScale = new Vector3(1,1,1);
			GRCoinObj[i].transform.localPosition = new Vector3(0,0,0);
			// BuyGRCoin keeps the amount, price, handler name and product code that the
			// OnPush…Coin handlers read back.
			GRCoinObj[i].gameObject.GetComponent<BuyGRCoin>().SetBuyCoinData(priceCoin, priceMoney, Action[i], priceProduct);
		}
		// The template is hidden so that only the five product rows are laid out.
		InstantiateGRCoinBuyObj.SetActive( false );
		GRCoinGrid.repositionNow = true;
	}


	//-----------------------
	//セール期間チェック
	//-----------------------
	private void SaleTime(string StartTimeStr, string EndTimeStr)
	{
		// Writes the sale start and end into StartTime and EndTime when each string parses; a
		// string that fails to parse leaves its bound unchanged.
		if(GameUtility.IsExistCommonInstance() == true)
		{
			System.DateTime dataTime;
			if(DateTime.TryParse(StartTimeStr, out dataTime) == true)
			{
			    StartTime.Reset(dataTime);
			}
			// Resets the out value before the second parse.
			dataTime = new DateTime();
			if(DateTime.TryParse(EndTimeStr, out dataTime) == true)
			{
			    EndTime.Reset(dataTime);
			}
		}
	}
	
	
	//-----------------------------------------------------------------
	// サーバーとの通信
	//-----------------------------------------------------------------
	
	//-----------------------------------------------------------------
	// 共通
	//-----------------------------------------------------------------
	// ショップのアイテム購入データを送信
	private void connectorItemBuyData(int GrCoin, int BuyItemNum, int shopDataId)
	{
		// データがリセットされている場合があった
		if( GameData == null || UserData == null )
		{
			// Reloads the shared info if either reference is null before sending.
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}
		if( GameData != null )
		{
			// Sends the purchase to the server; NotifyItemBuyResult applies it locally only when
			// the result is 0 or 1.
			ShopConnector connector = new ShopConnector();
			if ( connector != null )
			{
				// アイテム購入データを送信
				connector.SendShopItemBuyStart(UserData, GameData, shopDataId, GrCoin, BuyItemNum, new ShopConnector.Notify( this.NotifyItemBuyResult ));
			}
		}
	}
	
	// ショップ開始データを送信
	private void connectorShopStartData()
	{
		// Start request: the reply in NotifyGetShopResultData carries this month's spending and
		// all shop arrays.
		if( GameData == null || UserData == null )
		{
			GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}
		if( GameData != null )
		{
			ShopConnector connector = new ShopConnector();
			if ( connector != null )
			{
				// ショップ開始データを送信
				connector.SendShopStart(UserData, GameData, new ShopConnector.NotifyData( this.NotifyGetShopResultData ));
			}
		}
	}
	
	// 配信データの呼び出し
	// どの企画が実施されているか
	private void NotifyGetShopResultData(int result, int monthly, string[] product, int[] count, int[] price, int[] coment)
	{
		// Result 1 still builds the shop with the received data but sets GrCoinChargeMaintenance,
		// so both coin buttons show the suspended-sales notice.
		if( result == 1 )
		{
			// GRコイン販売停止中
			GrCoinChargeMaintenance = 1;
			// The server arrays replace the local defaults, and their layout is what every
			// START+index lookup depends on.
			GetMoney = monthly;
			productID = product;
			countID = count;
			priceID = price;
			comentID = coment;
			
			Debug.Log("データ取得完了");
			
			ConnectEndStart();
		}
		else if( result == 2 )
		{
			// Results 2 and other nonzero codes end in dialogs whose OK runs ErrorBack, so the
			// shop is left without being built.
			ShopconnectorErrorMaintDialog();
		}
		else if( result != 0 )
		{
			ShopconnectorErrorDialog();
		}
		else
		{
			// 今月の課金額
			GetMoney = monthly;
			// 商品情報取得 Sale1-Sale5
			productID = product;

			// GRコイン数取得
			countID = count;
		
			// GRコイン値段取得
			priceID = price;
			
			// コメント文言
			comentID = coment;
			
			Debug.Log("データ取得完了");
			
			
			ConnectEndStart();
			
		}
	}
	
	//-----------------------
	// ダイアログ系
	//-----------------------
	
	// メンテナンスエラーダイアログ
	private void ShopconnectorErrorMaintDialog()
	{
		// Maintenance notice; OK leaves the shop through ErrorBack.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			
			// 戻す処理
			ErrorBack();
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog( "現在メンテナンス中です", optionDialog );
	}
	
	
	
	// 通信ができないエラーダイアログ
	private void ShopconnectorErrorDialog()
	{
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			
			// 戻す処理
			ErrorBack();
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog( "通信に失敗しました。通信環境の良い場所で\n再度お試し下さい。", optionDialog );
	}
	
	// HSとカードBOX枠　購入時に通信できない
	private void ShopconnectorItemBuyErrorDialog()
	{
		// Communication failure during an item purchase: only a notice, and no holdings or coins
		// change.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog( "通信エラー", "通信に失敗しました。通信環境の良い場所で再度お試し下さい", optionDialog );
	}
	
	// ハートストックもしくはカードBOX枠　購入時に
	// 所持上限を超えていた場合このダイアログが表示される

	private void ShopconnectorItemNumOverDialog()
	{
		// Server result 5: repeats the cap message for the current mode. The card version shows
		// the current and maximum slot counts.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}
		string str = string.Empty;
		
		// ハートストック数が上限の場合
		if( shopType == ShopType.ShopStamina )
		{
			CommonObject.OpenCommonDialog( "ハートストック所持限界を\nオーバーしてしまいます。", optionDialog );
		}
		else if( shopType == ShopType.ShopCardSize )
		{
			str = "カードBOX枠が上限を超えてしまいます。\n\n" +
				  "現在のカードBOX枠:"+UserData.CardListSize + "\n" +
				  "最大カードBOX枠:" +UserInfo.CARD_LIST_MAX;
			CommonObject.OpenCommonDialog( str, optionDialog );
		}
	}

	// GRコイン販売停止ダイアログ
	private void ShopGRCoinMaintDialog()
	{
		// Notice for suspended coin sales; the user stays on the current panel.
		CommonDialogController.DialogOption optionDialog = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
		okOption.Text = "OK";
		okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt){
			target.Close();
			
			return true;
		};
		optionDialog.ButtonOptionList.Add(okOption);
		
		if( string.IsNullOrEmpty( CommonDialogLayerName ) == false )
		{
		    optionDialog.Layer = LayerMask.NameToLayer( CommonDialogLayerName );
		}

		CommonObject.OpenCommonDialog( "現在GRコインは\n販売しておりません。", optionDialog );
	}

	//-----------------------
	// 処理系
	//-----------------------
	
	// HSとカードBOX枠購入時のサーバーが返した値
	private void NotifyItemBuyResult(int result)
	{
		// 0 and 1 both deliver the item, 2 means maintenance, 5 means over the cap, and any other
		// code is a communication error.
		if( result == 1 )
		{
			SetItemBuyData();
		}
		else if( result == 2 )
		{
			ShopconnectorErrorMaintDialog();
		}
		else if( result == 5 )
		{
			ShopconnectorItemNumOverDialog();
		}
		else if( result != 0 )
		{
			ShopconnectorItemBuyErrorDialog();
		}
		else
		{
			// 所持GRコイン削除
			// ハートストック
			SetItemBuyData();
		}
	}
	
	// 商品を渡す処理
	private void SetItemBuyData()
	{
		// Applies a confirmed item purchase locally: deducts the rounded coin price, adds the
		// item, refreshes the rows and opens the completion dialog.
		int budget = 0;
		
		// ショップがどの機能か
		if( shopType == ShopType.ShopStamina )
		{
			// Recomputes the price from the current PurchaseItemNum, which the list handlers set
			// before the purchase.
			budget = GetNumGRCoinsFromStamina(PurchaseItemNum);
			
			// 会員情報に購入処理
			UserData.AddGRCoin(-budget);
			UserData.StaminaMedicineAdd(countID[RESULT_HEARTSTOCK_STARTPOS+(PurchaseItemNum-1)]);
			
			//二重購入対策
			if( 99 - UserData.Item_Stamina < countID[RESULT_HEARTSTOCK_STARTPOS+(PurchaseItemNum-1)] 
				|| 99 - UserData.Item_Stamina > UserData.GRCoin
			)
			{
				// 購入できる数を1に
				PurchaseItemNum = 1;
			}
			
			// Rows are rebuilt because both the balance and the remaining room changed.
			// PurchaseItemNum drops back to 1 just above when the room left is smaller than the
			// chosen amount or larger than the coin balance.
			SetCoinText_Init(1);
			
			// Updates the main-panel heart stock figure alongside the row rebuild.
			StaminaLabel.text = UserData.Item_Stamina+"個";

			OnPushHEART_RACE_GO();
		}
		else if( shopType == ShopType.ShopCardSize )
		{
			// Card counterpart: the reset above uses twice the free slot count as its coin test.
			budget = GetNumGRCoinsFromCardSize(PurchaseItemNum);
			
			// 会員情報に購入処理
			UserData.AddGRCoin(-budget);
			// The main-panel slot label is refreshed right after the slot count changes.
			UserData.AddCardListSize(countID[RESULT_CARDSIZE_STARTPOS+(PurchaseItemNum-1)]);
			CardSizeLabel.text = UserData.CardList.Count + "/" + UserData.CardListSize + "枠";

			//二重購入対策
			if( UserInfo.CARD_LIST_MAX - UserData.CardListSize <= countID[RESULT_CARDSIZE_STARTPOS+(PurchaseItemNum-1)] 
				|| (UserInfo.CARD_LIST_MAX - UserData.CardListSize) * 2 > UserData.GRCoin
			)
			{
				// 購入できる数を1に
				PurchaseItemNum = 1;
			}
			
			// Rebuilds the card rows for the new slot count and balance before showing the
			// completion dialog.
			SetCoinText_Init(2);

			OnPushSIZE_OVER_SHOP();
		}
	}
	
	// カードサイズオーバー救済措置後に
	// エラーが出た時の処理
	private void ErrorBack()
	{
		// Card-overflow mode and the Shop scene go back one scene; otherwise a saved scene is
		// restored. With neither, the overlay is hidden and RaceListError is set so that Update
		// resends the start request when it is shown again.
		if( GameData.CardSizeOver == 3 )
		{
			SceneChanger.BackScene( false );
		}
		// Shopシーンから呼ばれたときの処理
		else if( Application.loadedLevelName == "Shop" )
		{
			SceneChanger.BackScene( false );
		}
		else if( GameData.BackSceneInfo != null)
		{
			GameData.BackSceneInfo.ChangeScene();
		}
		else
		{
			// 戻る宣言で非表示
			MyObjActiveSet.SetActive(false);
			
			// レース前の再送信させる
			RaceListError = 1;
		}
	}
	
	//-----------------------------------------------------------------
	// webView表示オブジェサイズ
	//-----------------------------------------------------------------
	private void SetwebViewObjSize()
	{
		// Sets the web view height from the screen resolution. Example: at 720x1280, b is 1,
		// upperY is 372 and the remaining height is 908, so lowerY is 908.
		if( webViewObj != null )
		{
			// DM-DPIParser用
			float UpperSize = 372.0f;
			float LowerSize = 908.0f;

			// 解像度
			Vector2 bgConfigLimitSize = new Vector2( 720, 1280 );
			Vector2 screenLimitSize = new Vector2( 720, 1280 );
			float upperY = 0;
			float lowerY = 0;

			// 解像度のデータを強制書き込み
			screenLimitSize.Set((float)Screen.width, (float)Screen.height );
			
			// b is the aspect-ratio factor times the height scale: at 1080x1920 it is 1 x 1.5 =
			// 1.5.
			float b = screenLimitSize.x / (bgConfigLimitSize.x * (screenLimitSize.y / bgConfigLimitSize.y));
			b *= screenLimitSize.y / bgConfigLimitSize.y;
			
			// At 1080x1920 the upper area is 558, which leaves 1362 below it.
			upperY = UpperSize * b;
			float upperSizeDiff = bgConfigLimitSize.y - UpperSize;
			float lowerSizeDiff = screenLimitSize.y - upperY ;

			
			// The lower area is rescaled back to the 1280 reference: at 1080x1920, 908/908 x 1362
			// / 1 x (1280/1920) gives 908, the same as at 720x1280.
			lowerY = LowerSize / upperSizeDiff * lowerSizeDiff / (screenLimitSize.x / bgConfigLimitSize.x / (screenLimitSize.y / bgConfigLimitSize.y)) * ( bgConfigLimitSize.y / screenLimitSize.y );
			
			// webViewの縦サイズを指定
			webViewObj.transform.localScale = new Vector3(webViewObj.transform.localScale.x, lowerY, 1);

		}
	}
}
