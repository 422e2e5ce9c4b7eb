/*
 * Runs the gacha menu screen. It fetches gacha status from the server and fills the price, count
 * and balance labels from downloaded tables and the current user. It also animates switching
 * between the friend, rare and event pages, and runs a confirm, request and deduct cycle for each
 * draw. A small state machine drives start-up: a card-overflow check first, then a status request
 * whose reply feeds SetupGatshaMenu when that state exits, then an optional tutorial dialog. A
 * draw button passes through ExecuteCheckPremiumDialog or ExecuteCheckDialog, and StartConnection
 * sends the request. A non-empty card list deducts the cost locally and hands over to
 * StateChangeToProductionScene, which fades out and loads the production scene. The nested
 * GatshaType classes hold each payment method's unit price, unit count and balance rules, which
 * labels, dialogs and requests all read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Start builds the payment types and tables and seeds the state updater. Update then ticks that
/// updater every frame, so the screen's flow advances one state step per frame.
/// </summary>
public class Gatsha : MonoBehaviour
{
	/// <summary>
	/// Upper bound passed as maxCount to GetMaxGatshableCount by every "most" button and count
	/// label, so a multi-draw never asks for more than 10 cards.
	/// </summary>
	protected const int MAX_GATSHACOUNT = 10;
	
	/// <summary>
	/// Font size given to the lineup and rate dialogs opened by the Action...LineupRate handlers.
	/// </summary>
	public float ContextFontSize = 30.0f;
	
	/// <summary>
	/// Disabled by OpenGatshaPage on every page switch and re-enabled, with clipping repositioned,
	/// by ActionEndScroll.
	/// </summary>
	public UIDraggablePanel DraggablePanel;
	
	public UserInfoDraw TargetUserInfoController;
	
	/// <summary>
	/// Every label writer below checks its label for null before setting text, so an unassigned
	/// label in the scene is skipped rather than failing.
	/// </summary>
	public UILabel TargetFriendPointUILabel = null;
	
	public UILabel TargetFriendGatshaCountUILabel = null;
	
	/// <summary>
	/// Moved vertically by UpdatePremiumTicket so it sits lower while the premium ticket row is
	/// visible.
	/// </summary>
	public GameObject TargetGatshaTicketPointUIRoot;
	
	public UILabel TargetGatshaTicketPointUILabel = null;
	
	public UILabel TargetGRNormalGatshaSingleCountUILabel = null;
	
	public UILabel TargetGRNormalGatshaCountUILabel = null;
	
	public UILabel TargetEventFriendPointUILabel = null;
	
	public UILabel TargetEventTicketUILabel = null;
	
	/// <summary>
	/// Shown only while the premium ticket count is above zero.
	/// </summary>
	public GameObject TargetPremiumTicketUIRoot;
	
	public UILabel TargetPremiumTicketUILabel = null;
	
	public UILabel TargetEventFriendGatshaCountUILabel = null;
	
	public UILabel TargetEventGRCoinSingleCountUILabel = null;
	
	public UILabel TargetEventGRCoinMostCountUILabel = null;
	
	public UILabel TargetEventTicketSingleCountUILabel = null;
	
	public UILabel TargetEventTicketMostCountUILabel = null;
	
	public UILabel TargetGRNormalGatshaPriceUILabel = null;
	
	public UILabel TargetFriendGatshaPriceUILabel = null;
	
	public UILabel TargetEventGatshaFriendPointPriceUILabel = null;
	
	public UILabel TargetEventGatshaGRCoinPriceUILabel = null;
	
	public UILabel TargetEventGatshaTicketPriceUILabel = null;
	
	public UILabel TargetGRNormalGatshaSaleWordUILabel = null;
	
	public UILabel TargetGREventGatshaSaleWordUILabel = null;
	
	/// <summary>
	/// Each page and tab root is expected to carry a GatshaPlateInOutController; OpenGatshaPage
	/// leaves a root untouched when that component is missing.
	/// </summary>
	public GameObject FriendGatshaPageRoot;
	
	public GameObject RareGatshaPageRoot;
	
	public GameObject EventGatshaPageRoot;
	
	/// <summary>
	/// These three panels are shown per payment method and stacked top-down by
	/// UpdateEventGatshaPanel.
	/// </summary>
	public GameObject EventGatshaFriendPointPanelRoot;
	
	public GameObject EventGatshaGRCoinPanelRoot;
	
	public GameObject EventGatshaTicketPanelRoot;
	
	/// <summary>
	/// The friend tab button slides in while the rare page is open, and the rare tab button while
	/// the friend page is open, so each page shows the tab for the other.
	/// </summary>
	public GameObject FriendGatshaTabButtonRoot;
	
	public GameObject RareGatshaTabButtonRoot;
	
	public GameObject EventGatshaTabButtonRoot;
	
	/// <summary>
	/// These two tabs appear only while the event page is open and slide out when leaving it.
	/// </summary>
	public GameObject FriendGatshaTabButtonRootForEvent;
	
	public GameObject RareGatshaTabButtonRootForEvent;
	
	/// <summary>
	/// Active only while the user has a valid time-sale bonus for the rare gacha.
	/// </summary>
	public GameObject SaleObjectRoot;
	
	/// <summary>
	/// Initialized, filled with horse IDs and started in SetupGatshaMenu; OpenGatshaPage enables
	/// each one only while its own page is open.
	/// </summary>
	public GatshaPickupCardsController rarePickupCardsController;
	
	public GatshaPickupCardsController eventPickupCardsController;
	
	/// <summary>
	/// Raised when a draw is confirmed and lowered when a request returns no cards or a dialog is
	/// backed out of, so taps cannot start a second draw mid-request.
	/// </summary>
	public GameObject FullScreenInputBlocker;
	
	
	/// <summary>
	/// Filled by SetupGatshaMenu from the detail tables and shown verbatim by the matching
	/// lineup-rate handler; they stay empty until the status reply arrives.
	/// </summary>
	protected string detailMessageForNormal = string.Empty;
	
	protected string detailMessageForRare = string.Empty;
	
	protected string detailMessageForEvent = string.Empty;
	
	/// <summary>
	/// Null until SetupGatshaMenu runs, which replaces a null reply with a default status;
	/// OpenGatshaPage still guards against null because a tab can be pressed earlier.
	/// </summary>
	protected GatshaConnector.GatshaStatus gatshaInformation = null;
	
	/// <summary>
	/// Holds three entries sized by PointType.NUM: friend at 0, rare at 1 and the event container
	/// at 2. Code indexes it with PointType.FriendPoint, PointType.GRCoin and Type.GREVENT, which
	/// carry those same numbers.
	/// </summary>
	protected GatshaType[] gatshaTypeArray = new GatshaType[(int)GatshaEventType.PointType.NUM];
	
	/// <summary>
	/// Kept outside gatshaTypeArray; its ticket count comes from the status reply, not from
	/// UserInfo.
	/// </summary>
	protected GatshaPremiumTicketType premiumGatshaType = null;
	
	/// <summary>
	/// Ticked from Update; each state receives this component as context and calls back into it.
	/// </summary>
	protected State.StateUpdater<Gatsha> updater = new State.StateUpdater<Gatsha>();
	
	/// <summary>
	/// All seven tables below are loaded once in Start and read again on every SetupGatshaMenu
	/// call.
	/// </summary>
	protected GatshaCardListTable cardListTable = new GatshaCardListTable(GatshaCardListTable.GatshaType.Normal);
	
	protected GatshaCardListTable eventCardListTable = new GatshaCardListTable(GatshaCardListTable.GatshaType.Event);
	
	protected GatshaFriendDetailTable friendDetailTable = new GatshaFriendDetailTable();
	
	protected GatshaPayDetailTable payDetailTable = new GatshaPayDetailTable (GatshaPayDetailTable.GatshaType.Normal);
	
	protected GatshaPayDetailTable eventDetailTable = new GatshaPayDetailTable (GatshaPayDetailTable.GatshaType.Event);
	
	protected GatshaPriceTable priceTable = new GatshaPriceTable();
	
	protected GatshaEventPriceTable eventPriceTable = new GatshaEventPriceTable();
	
	/// <summary>
	/// True while a page-out animation started by OpenGatshaPage is still running; further page
	/// switches are ignored until StartOutDelegate clears it.
	/// </summary>
	protected bool isLockGatshaOpen = false;
	
	/// <summary>
	/// Static so it survives the trip to the production scene and back. OnFinishTweenAlpha sets it,
	/// and StateShowCardOverDialog reads and clears it when this screen starts again.
	/// </summary>
	public static bool DoCheckCardListCount = false;
	
	
	/// <summary>
	/// Page identifiers; GREVENT's value 2 doubles as the index of the event container in
	/// gatshaTypeArray.
	/// </summary>
	protected enum Type
	{
		FRIEND = 0,
		
		GRNORMAL,
		
		GREVENT,
		
		NUM
	}
	
	/// <summary>
	/// Page opened the first time, and the fallback when the remembered page is the event page but
	/// no event gacha exists.
	/// </summary>
	protected static readonly Type InitialOpenPage = Type.GRNORMAL;
	
	/// <summary>
	/// Static, so the page the user last chose is reopened when the screen is entered again.
	/// </summary>
	protected static Type lastOpenPage = InitialOpenPage;
	
	//	------------------------------------------------------------
	
	#region 初期化
	private void Start()
	{
		
		// Passed as usableTicket, so the rare type may pay with rare gacha tickets before coins.
		bool CampaignCheck = true;
		// Passed as isEvent, so the friend and rare types report FriendGatsha and RareGatsha and
		// StartConnection routes them to the non-event requests.
		bool tutorialCheck = false;
		// The types keep this reference and read balances from it live, so later changes to the
		// user show up without rebuilding them.
		UserInfo info = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		gatshaTypeArray[0] = new GatshaFriendType(info, tutorialCheck);

		gatshaTypeArray[1] = new GatshaRareType(info, CampaignCheck, tutorialCheck);

		gatshaTypeArray[2] = new GatshaEventType(info);
		
		premiumGatshaType = new GatshaPremiumTicketType(info);
		
		// Every table is loaded with strict checking on.
		bool strictCheck = true;
		cardListTable.Load("Table/Download/GachaCardList", strictCheck);
		eventCardListTable.Load("Table/Download/GachaEventCardList", strictCheck);
		friendDetailTable.Load("Table/Download/GachaFriendDetail", strictCheck);
		payDetailTable.Load("Table/Download/GachaPayDetail", strictCheck);
		eventDetailTable.Load("Table/Download/GachaEventDetail", strictCheck);
		priceTable.Load("Table/Share/GachaPrice", strictCheck);
		eventPriceTable.Load("Table/Share/GachaEventPrice", strictCheck);

		// Start-up chain: check for card overflow, then, if that check does not stop the chain,
		// request gacha status. The status state's exit builds the menu, and its reply hands over
		// to the tutorial state.
		updater.initialize(new StateShowCardOverDialog(
			new StateGetGatshaInformation()));

		// コレクション報酬 - 馬
		GiftItem.HorseCollectionRequirement(null);

		// The blocker may have been left active in the scene, so input starts unblocked.
		SetFullScreenInputBlock(false);
		return;
	}
	
	private void Update()
	{
		// The friend-point label is rewritten every frame after the state step, so it tracks any
		// change to the user's friend points.
		updater.update(this);
		
		UpdateFriendPoint();
		
		return;
	}
	#endregion
	
	#region 通信
	#region チュートリアルの開始の有無
	/// <summary>
	/// True when the tutorial help for the gacha screen still needs to be shown.
	/// </summary>
	public bool IsNeedOpenTutorialDialog()
	{
		return TutorialController.CheckTutorialHelp(TutorialController.GACHA_0);
	}
	#endregion チュートリアルの開始

	#region チュートリアルダイアログ
	/// <summary>
	/// Last state of the start-up chain: it opens the tutorial dialog when needed, sets no next
	/// state and so does not run again.
	/// </summary>
	protected class StateTutorialDialog :
	State.State<Gatsha>
	{
		public override void enter(Gatsha context)
		{
			if (context.IsNeedOpenTutorialDialog())
			{
				context.OpenTutorialDialog();
			}

			setNext(null);

			return;
		}
	}

	/// <summary>
	/// Builds a dialog with a single close button. Pressing it closes the dialog and marks the
	/// gacha tutorial complete, but only when CommonObject.GetTutorialCheck() returns true.
	/// </summary>
	protected void OpenTutorialDialog()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		
		CommonDialogController.DialogButtonOption optCloseButton = new CommonDialogController.DialogButtonOption();
		optCloseButton.Text = "閉じる";
		optCloseButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		
		optCloseButton.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();

			if ( CommonObject.GetTutorialCheck() ){
				TutorialController.SetTutorialHelpCompletion(TutorialController.GACHA_0);
			}
			return true;
		};

		option.ButtonOptionList.Add(optCloseButton);
		
		CommonObject.OpenTutorialDialog(TutorialController.GACHA_0, 0, true, option);
	}

	#endregion
	#region ガチャメニューの設定
	/// <summary>
	/// Called from StateGetGatshaInformation.exit with the server reply. The order matters: unit
	/// prices and counts must be pushed into the payment types before the page opens and
	/// UpdateButtonCount reads them, and the event ticket count must be set before
	/// UpdateEventTicket displays it.
	/// </summary>
	public void SetupGatshaMenu(GatshaConnector.GatshaStatus status)
	{
		gatshaInformation = status;
		if (gatshaInformation == null)
		{
			gatshaInformation = new GatshaConnector.GatshaStatus();
		}

		
		// Example: the user last left on GREVENT, but existEventGatsha is now false, so the rare
		// page (InitialOpenPage) opens instead.
		Type openTabType = lastOpenPage;
		if (false == gatshaInformation.existEventGatsha && lastOpenPage == Type.GREVENT)
		{
			openTabType = InitialOpenPage;
		}

		#region ピックアップカードロード
		
		// The pickup controllers are reset before their ID lists are replaced, and StartShowCard
		// runs only after both lists are set.
		rarePickupCardsController.Initialize();
		eventPickupCardsController.Initialize();
		int[] IDList = null;
		// A running pay campaign switches the rare pickup to the campaign horse list; the event
		// pickup below follows eventCampaign the same way.
		if (gatshaInformation.payCampaign)
		{
			IDList = cardListTable.GetCampaignHorseIDs();
		}
		else
		{
			IDList = cardListTable.GetNormalHorseIDs();
		}
		rarePickupCardsController.SetCardIDList(IDList);
		
		IDList = null;
		if (gatshaInformation.eventCampaign)
		{
			IDList = eventCardListTable.GetCampaignHorseIDs();
		}
		else
		{
			IDList = eventCardListTable.GetNormalHorseIDs();
		}
		eventPickupCardsController.SetCardIDList(IDList);
		#endregion
		#region 表示テキストのロード
		// The sale words come from the detail tables by group ID, using the campaign text when
		// that gacha's campaign flag is on.
		if (null != TargetGRNormalGatshaSaleWordUILabel)
		{
			if (gatshaInformation.payCampaign)
			{
				TargetGRNormalGatshaSaleWordUILabel.text = payDetailTable.GetCampaignMessage(gatshaInformation.payGroupID);
			}
			else
			{
				TargetGRNormalGatshaSaleWordUILabel.text = payDetailTable.GetNormalMessage(gatshaInformation.payGroupID);
			}
		}

		if (null != TargetGREventGatshaSaleWordUILabel)
		{
			if (gatshaInformation.eventCampaign)
			{
				TargetGREventGatshaSaleWordUILabel.text = eventDetailTable.GetCampaignMessage(gatshaInformation.eventGroupID);
			}
			else
			{
				TargetGREventGatshaSaleWordUILabel.text = eventDetailTable.GetNormalMessage(gatshaInformation.eventGroupID);
			}
		}
		
		if (gatshaInformation.payCampaign)
		{
			detailMessageForRare = payDetailTable.GetCampaignDetail(gatshaInformation.payGroupID);
		}
		else
		{
			detailMessageForRare = payDetailTable.GetNormalDetail(gatshaInformation.payGroupID);
		}
		
		if (gatshaInformation.friendCampaign)
		{
			detailMessageForNormal = friendDetailTable.GetCampaignDetail(gatshaInformation.friendGroupID);
		}
		else
		{
			detailMessageForNormal = friendDetailTable.GetNormalDetail(gatshaInformation.friendGroupID);
		}

		// When no event gacha exists the event detail is left as it was, which is empty on first
		// entry.
		if (gatshaInformation.existEventGatsha )
		{
			if (gatshaInformation.eventCampaign)
			{
				detailMessageForEvent = eventDetailTable.GetCampaignDetail(gatshaInformation.eventGroupID);
			}
			else
			{
				detailMessageForEvent = eventDetailTable.GetNormalDetail(gatshaInformation.eventGroupID);
			}
		}
		#endregion
		
		#region イベント専用ガチャ関連の表示切替
		if (null != EventGatshaTabButtonRoot)
		{
			EventGatshaTabButtonRoot.SetActive (gatshaInformation.existEventGatsha);
		}
		#endregion
		#region 出現カードのセット
		rarePickupCardsController.StartShowCard();
		eventPickupCardsController.StartShowCard();
		#endregion
		
		#region ガチャボタンの表示
		
		// The initial values below are placeholders: C# requires GetCountAndPoint to assign its
		// out arguments, so they are overwritten before use; the unit names are replaced from the
		// types further down.
		int normalUnitPoint = 0;
		int normalUnitCount = 0;
		
		int rareUnitPoint = 0;
		int rareUnitCount = 0;
		
		int eventFriendPoint_unitPoint = MAX_GATSHACOUNT;
		int eventFriendPoint_unitCount = 1;
		
		int eventGRCoin_unitPoint = MAX_GATSHACOUNT;
		int eventGRCoin_unitCount = 1;
		
		int eventTicket_unitPoint = 1;
		int eventTicket_unitCount = 1;
		
		string normalPoint = "PT";
		string rarePoint = "枚";

		string eventFriendName = "PT";
		string eventGRCoinName = "枚";
		string eventTicketName = "枚";
		
		// A time sale counts as active whenever the user holds a valid rare time-sale bonus; the
		// same flag also selects the event price rows below.
		Bonus timeSaleBonus = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.GetValidBonus(Bonus.BonusType.TimeSaleRareGatsha);
		bool isTimeSaleRare = (timeSaleBonus != null);
		
		if (SaleObjectRoot != null)
		{
			SaleObjectRoot.SetActive (isTimeSaleRare);
		}
		
		// The friend price lookup always passes false, so only rare and event prices follow the
		// time sale.
		priceTable.GetCountAndPoint(GatshaPriceTable.Kind.Rare, out rareUnitCount, out rareUnitPoint, isTimeSaleRare);
		priceTable.GetCountAndPoint(GatshaPriceTable.Kind.Friend, out normalUnitCount, out normalUnitPoint, false);

		eventPriceTable.GetCountAndPoint(GatshaEventPriceTable.Kind.FriendPoint, out eventFriendPoint_unitCount, out eventFriendPoint_unitPoint, isTimeSaleRare);
		eventPriceTable.GetCountAndPoint(GatshaEventPriceTable.Kind.GRCoin, out eventGRCoin_unitCount, out eventGRCoin_unitPoint, isTimeSaleRare);
		eventPriceTable.GetCountAndPoint(GatshaEventPriceTable.Kind.Ticket, out eventTicket_unitCount, out eventTicket_unitPoint, isTimeSaleRare);

		// Friend prices go to index 0 and rare prices to index 1, which is reached through
		// PointType.GRCoin.
		gatshaTypeArray[0].SetUnitPoint(normalUnitPoint);
		gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin].SetUnitPoint(rareUnitPoint);
		
		gatshaTypeArray[0].SetUnitCount(normalUnitCount);
		gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin].SetUnitCount(rareUnitCount);
		
		normalPoint = gatshaTypeArray[0].GetPointUnitName();
		rarePoint = gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin].GetPointUnitName();
		
		// The as-cast yields null if slot 2 ever holds another type, and every event block below
		// is then skipped.
		GatshaEventType eventType = gatshaTypeArray[(int)Type.GREVENT] as GatshaEventType;
		if (eventType != null)
		{
			GatshaType friendPoint = eventType.GetGatshaType(GatshaEventType.PointType.FriendPoint);
			if (friendPoint != null)
			{
				friendPoint.SetUnitPoint(eventFriendPoint_unitPoint);
				friendPoint.SetUnitCount(eventFriendPoint_unitCount);
				eventFriendName = friendPoint.GetPointUnitName();
			}
			
			GatshaType grCoin = eventType.GetGatshaType(GatshaEventType.PointType.GRCoin);
			if (grCoin != null)
			{
				grCoin.SetUnitPoint(eventGRCoin_unitPoint);
				grCoin.SetUnitCount(eventGRCoin_unitCount);
				eventGRCoinName = grCoin.GetPointUnitName();
			}
			
			GatshaType ticket = eventType.GetGatshaType(GatshaEventType.PointType.Ticket);
			if (ticket != null)
			{
				// Only an event ticket type accepts a ticket count; the count from the reply is
				// clamped to at least zero by SetTicketCount.
				GatshaEventTicketType ticket2 = ticket as GatshaEventTicketType;
				if (ticket2 != null)
				{
					ticket2.SetUnitPoint(eventTicket_unitPoint);
					ticket2.SetUnitCount(eventTicket_unitCount);
					ticket2.SetTicketCount(gatshaInformation.eventGatshaTicket);
					eventTicketName = ticket2.GetPointUnitName();
				}
			}
		}
		
		// A premium draw costs one ticket for one card; the balance comes from the status reply.
		if (premiumGatshaType != null)
		{
			premiumGatshaType.SetUnitPoint(1);
			premiumGatshaType.SetUnitCount(1);
			premiumGatshaType.SetTicketCount(gatshaInformation.premiumGatshaTicket);
		}

		// ガチャをひくボタン下の値段表示
		if (null != TargetFriendGatshaPriceUILabel)
		{
			// Example: a unit count of 1, a unit point of 200 and the unit "PT" produce "1回200PT".
			TargetFriendGatshaPriceUILabel.text = string.Format("{0}回{1}{2}", normalUnitCount, normalUnitPoint,normalPoint);
		}
		if (null != TargetGRNormalGatshaPriceUILabel)
		{
			TargetGRNormalGatshaPriceUILabel.text = string.Format("{0}回GRコイン{1}{2}", rareUnitCount, rareUnitPoint,rarePoint);
		}
		if (null != TargetEventGatshaFriendPointPriceUILabel)
		{
			TargetEventGatshaFriendPointPriceUILabel.text = string.Format("{0}回{1}{2}",eventFriendPoint_unitCount, eventFriendPoint_unitPoint,eventFriendName);
		}
		if (null != TargetEventGatshaGRCoinPriceUILabel)
		{
			TargetEventGatshaGRCoinPriceUILabel.text = string.Format("{0}回\nGRコイン{1}{2}", eventGRCoin_unitCount, eventGRCoin_unitPoint, eventGRCoinName);
		}
		if (null != TargetEventGatshaTicketPriceUILabel)
		{
			TargetEventGatshaTicketPriceUILabel.text = string.Format("{0}回{1}{2}", eventTicket_unitCount, eventTicket_unitPoint, eventTicketName);
		}
		
		#endregion
		
		// Panels are positioned before the page opens, and the labels are refreshed last, once
		// every type holds its prices and balances.
		UpdateEventGatshaPanel(gatshaInformation);

		OpenGatshaPage(openTabType);
		
		UpdateFriendPoint();
		UpdateGatshaTicket();
		UpdateEventTicket();
		UpdatePremiumTicket();
		UpdateButtonCount();
		
		return;
	}
	#endregion
	
	#endregion
	#region 表示更新
	
	/// <summary>
	/// Refreshes the whole user info header, which includes the GR coin balance, after a coin or
	/// ticket draw.
	/// </summary>
	protected void UpdateGRCoin()
	{
		if (null != TargetUserInfoController)
		{
			TargetUserInfoController.UpdateAllElement();
		}
	}
	
	/// <summary>
	/// Writes the same friend-point text to both the normal and the event labels; a missing
	/// CommonObject singleton shows 0.
	/// </summary>
	protected void UpdateFriendPoint()
	{
		int point = (SingletonMonoBehaviour<CommonObject>.Instance == null) ? 0 : SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.FriendPoint;
		if (null != TargetFriendPointUILabel)
		{
			TargetFriendPointUILabel.text = string.Format("{0}{1}", point, gatshaTypeArray[(int)GatshaEventType.PointType.FriendPoint].GetPointUnitName());
		}
		if (null != TargetEventFriendPointUILabel)
		{
			TargetEventFriendPointUILabel.text = string.Format("{0}{1}", point, gatshaTypeArray[(int)GatshaEventType.PointType.FriendPoint].GetPointUnitName());
		}
		
		return;
	}
	
	/// <summary>
	/// Shows the user's rare gacha ticket count with an empty unit suffix.
	/// </summary>
	protected void UpdateGatshaTicket()
	{
		int ticket = (SingletonMonoBehaviour<CommonObject>.Instance == null) ? 0 : SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.RareGatshaTicket;
		if (null != TargetGatshaTicketPointUILabel)
		{
			TargetGatshaTicketPointUILabel.text = string.Format("{0}{1}", ticket, "");
		}
		
		return;
	}
	
	/// <summary>
	/// Reads the event ticket count held in the event ticket type, which is set from the status
	/// reply and lowered locally after each draw, rather than a UserInfo field.
	/// </summary>
	protected void UpdateEventTicket()
	{
		int count = 0;
		string unit = "枚";
		GatshaEventType eventType = gatshaTypeArray[(int)Type.GREVENT] as GatshaEventType;
		if (eventType != null)
		{
			GatshaEventTicketType ticket = eventType.GetGatshaType(GatshaEventType.PointType.Ticket) as GatshaEventTicketType;
			if (ticket != null)
			{
				count = ticket.GetTicketCount();
				unit = ticket.GetPointUnitName();
			}
		}
		
		if (null != TargetEventTicketUILabel)
		{
			TargetEventTicketUILabel.text = string.Format("{0}{1}", count, unit);
		}

		return;
	}
	
	/// <summary>
	/// The premium row appears only when count &gt; 0, and the rare ticket row moves 24 units lower
	/// (-542 instead of -518) so the two do not overlap.
	/// </summary>
	protected void UpdatePremiumTicket()
	{
		int count = 0;
		if (premiumGatshaType != null)
		{
			count = premiumGatshaType.GetTicketCount();
		}
		
		if (null != TargetPremiumTicketUILabel)
		{
			TargetPremiumTicketUILabel.text = string.Format("{0}{1}", count, "");
		}
		
		if (null != TargetPremiumTicketUIRoot)
		{
			TargetPremiumTicketUIRoot.SetActive (count > 0);
		}
		
		if (null != TargetGatshaTicketPointUIRoot)
		{
			if (count > 0)
			{
				TargetGatshaTicketPointUIRoot.transform.localPosition = new Vector3 (80.0f, -542.0f, 0.0f);
			}
			else
			{
				TargetGatshaTicketPointUIRoot.transform.localPosition = new Vector3 (80.0f, -518.0f, 0.0f);
			}
		}
		
		return;
	}
	
	/// <summary>
	/// Each "most" label shows GetMaxGatshableCount capped at MAX_GATSHACOUNT, and each single
	/// label shows GetUnitCount. Example: 75 friend points at 10 points each gives "7回引く" on the
	/// friend button.
	/// </summary>
	protected void UpdateButtonCount()
	{
		if (null != TargetFriendGatshaCountUILabel)
		{
			int count = gatshaTypeArray[(int)GatshaEventType.PointType.FriendPoint].GetMaxGatshableCount(MAX_GATSHACOUNT);
			
			TargetFriendGatshaCountUILabel.text = string.Format("{0}回引く", count);
		}
		
		if (null != TargetGRNormalGatshaSingleCountUILabel)
		{
			int count = gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin].GetUnitCount();
			
			TargetGRNormalGatshaSingleCountUILabel.text = string.Format("{0}回引く", count);
		}
		
		if (null != TargetGRNormalGatshaCountUILabel)
		{
			int count = gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin].GetMaxGatshableCount(MAX_GATSHACOUNT);
			
			TargetGRNormalGatshaCountUILabel.text = string.Format("{0}回引く", count);
		}
		
		GatshaEventType eventType = gatshaTypeArray[(int)Type.GREVENT] as GatshaEventType;
		if (eventType != null)
		{
			if (null != TargetEventFriendGatshaCountUILabel)
			{
				GatshaType friendPoint = eventType.GetGatshaType(GatshaEventType.PointType.FriendPoint);
				if (friendPoint != null)
				{
					int count = friendPoint.GetMaxGatshableCount(MAX_GATSHACOUNT);
					TargetEventFriendGatshaCountUILabel.text = string.Format("{0}回引く", count);
				}
			}
			
			if (null != TargetEventGRCoinSingleCountUILabel)
			{
				GatshaType grCoin = eventType.GetGatshaType(GatshaEventType.PointType.GRCoin);
				if (grCoin != null)
				{
					int count = grCoin.GetUnitCount();
					TargetEventGRCoinSingleCountUILabel.text = string.Format("{0}回引く", count);
				}
			}
			
			if (null != TargetEventGRCoinMostCountUILabel)
			{
				GatshaType grCoin = eventType.GetGatshaType(GatshaEventType.PointType.GRCoin);
				if (grCoin != null)
				{
					int count = grCoin.GetMaxGatshableCount(MAX_GATSHACOUNT);
					TargetEventGRCoinMostCountUILabel.text = string.Format("{0}回引く", count);
				}
			}
			
			if (null != TargetEventTicketSingleCountUILabel)
			{
				GatshaType ticket = eventType.GetGatshaType(GatshaEventType.PointType.Ticket);
				if (ticket != null)
				{
					int count = ticket.GetUnitCount();
					TargetEventTicketSingleCountUILabel.text = string.Format("{0}回引く", count);
				}
			}

			if (null != TargetEventTicketMostCountUILabel)
			{
				GatshaType ticket = eventType.GetGatshaType(GatshaEventType.PointType.Ticket);
				if (ticket != null)
				{
					int count = ticket.GetMaxGatshableCount(MAX_GATSHACOUNT);
					TargetEventTicketMostCountUILabel.text = string.Format("{0}回引く", count);
				}
			}
		}
	}
	
	/// <summary>
	/// Enabled panels are packed top-down in the order friend point, GR coin, ticket, taking the
	/// next free slot of 200 units each. Example: with friend off and coin and ticket on, the coin
	/// panel sits at -323 and the ticket panel at -523.
	/// </summary>
	protected void UpdateEventGatshaPanel(GatshaConnector.GatshaStatus status)
	{
		bool isFriend	= status.payForEventByFriendPoint;
		bool isCoin		= status.payForEventByGRCoin;
		bool isTicket	= status.payForEventByTicket;

		Vector3[]positions = {
			new Vector3 (  0.0f, -323.0f,  0.0f),
			new Vector3 (  0.0f, -523.0f,  0.0f),
			new Vector3 (  0.0f, -723.0f,  0.0f)
		};

		int index = 0;
		
		if (null != EventGatshaFriendPointPanelRoot)
		{
			EventGatshaFriendPointPanelRoot.SetActive(isFriend);
			if (isFriend) {
				EventGatshaFriendPointPanelRoot.transform.localPosition = positions[index];
				++index;
			}
		}

		if (null != EventGatshaGRCoinPanelRoot)
		{
			EventGatshaGRCoinPanelRoot.SetActive(isCoin);
			if (isCoin) {
				EventGatshaGRCoinPanelRoot.transform.localPosition = positions[index];
				++index;
			}
		}

		if (null != EventGatshaTicketPanelRoot)
		{
			EventGatshaTicketPanelRoot.SetActive(isTicket);
			if (isTicket) {
				EventGatshaTicketPanelRoot.transform.localPosition = positions[index];
				++index;
			}
		}
		
		return;
	}
	#endregion
	
	#region ガチャページの切り替え
	
	/// <summary>
	/// Passed as the end callback of the page-out animation to unlock OpenGatshaPage once the
	/// animation finishes.
	/// </summary>
	protected void StartOutDelegate()
	{
		isLockGatshaOpen = false;
	}
	
	/// <summary>
	/// Slides the requested page and its tab buttons in, and the previously open ones out. Only the
	/// first StartOut that accepts the end callback receives it; after that the local is set to
	/// null, so exactly one finishing animation unlocks page switching. If no out animation took
	/// the callback, isLockGatshaOpen stays false.
	/// </summary>
	protected void OpenGatshaPage(Type gatshaType)
	{
		if (isLockGatshaOpen)
		{
			return;
		}
		
		GatshaPlateInOutController.OnEndOut endDelegate = StartOutDelegate;
		
		#region ガチャページ本体
		bool IsUseEventGatsha = (gatshaInformation == null) ? false : gatshaInformation.existEventGatsha;

		bool isOpenFriendPage = (gatshaType == Type.FRIEND);
		bool isOpenNormalPage = (gatshaType == Type.GRNORMAL);
		// The event page opens only when event gacha exists, so a GREVENT request without it opens
		// no page but still slides out the last one.
		bool isOpenEventPage  = IsUseEventGatsha && (gatshaType == Type.GREVENT);
		
		if (null != FriendGatshaPageRoot)
		{
			GatshaPlateInOutController gatshaInOut = FriendGatshaPageRoot.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenFriendPage)
				{
					FriendGatshaPageRoot.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (lastOpenPage == Type.FRIEND)
				{
					// Pages slide out only when they were the last page open, so inactive pages
					// are not animated again.
					if (gatshaInOut.StartOut(endDelegate))
					{
						endDelegate = null;
					}
				}
			}
		}
		
		if (null != FriendGatshaTabButtonRoot)
		{
			GatshaPlateInOutController gatshaInOut = FriendGatshaTabButtonRoot.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenNormalPage)
				{
					FriendGatshaTabButtonRoot.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (gatshaInOut.StartOut(endDelegate))
				{
					endDelegate = null;
				}
			}
			
			TweenScale alphaTween = FriendGatshaTabButtonRoot.GetComponentInChildren<TweenScale>();
			if (null != alphaTween)
			{
				// The tab's scale tween is switched off whenever an event gacha exists.
				alphaTween.enabled = !IsUseEventGatsha;
			}
		}
		
		
		if (null != RareGatshaPageRoot)
		{
			GatshaPlateInOutController gatshaInOut = RareGatshaPageRoot.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenNormalPage)
				{
					RareGatshaPageRoot.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (lastOpenPage == Type.GRNORMAL)
				{
					if (gatshaInOut.StartOut(endDelegate))
					{
						endDelegate = null;
					}
				}
			}
			
			if (null != rarePickupCardsController)
			{
				rarePickupCardsController.enabled = isOpenNormalPage;
			}
		}
		
		if (null != RareGatshaTabButtonRoot)
		{
			GatshaPlateInOutController gatshaInOut = RareGatshaTabButtonRoot.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenFriendPage)
				{
					RareGatshaTabButtonRoot.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (gatshaInOut.StartOut(endDelegate))
				{
					endDelegate = null;
				}
			}
			
			TweenScale alphaTween = RareGatshaTabButtonRoot.GetComponentInChildren<TweenScale>();
			if (null != alphaTween)
			{
				alphaTween.enabled = !IsUseEventGatsha; 
			}
		}
		
		
		if (null != EventGatshaPageRoot)
		{
			GatshaPlateInOutController gatshaInOut = EventGatshaPageRoot.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenEventPage)
				{
					EventGatshaPageRoot.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (lastOpenPage == Type.GREVENT)
				{
					if (gatshaInOut.StartOut(endDelegate))
					{
						endDelegate = null;
					}
				}
			}
			
			if (null != eventPickupCardsController)
			{
				eventPickupCardsController.enabled = isOpenEventPage;
			}
		}
		
		if (null != EventGatshaTabButtonRoot)
		{
			if (IsUseEventGatsha)
			{
				GatshaPlateInOutController gatshaInOut = EventGatshaTabButtonRoot.GetComponent<GatshaPlateInOutController>();
				if (null != gatshaInOut)
				{
					if (isOpenEventPage)
					{
						// The event tab slides out while the event page is open and slides back in
						// when switching to the friend or rare page; without event gacha it is
						// simply hidden.
						if (gatshaInOut.StartOut(endDelegate))
						{
							endDelegate = null;
						}
					}
					else if (isOpenFriendPage || isOpenNormalPage)
					{
						//	イベントガチャ以外へ
						EventGatshaTabButtonRoot.SetActive(true);
						gatshaInOut.StartIn();
					}
				}
			}
			else
			{
				EventGatshaTabButtonRoot.SetActive(false);
			}
		}
		
		if (null != FriendGatshaTabButtonRootForEvent)
		{
			GatshaPlateInOutController gatshaInOut = FriendGatshaTabButtonRootForEvent.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenEventPage)
				{
					FriendGatshaTabButtonRootForEvent.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (lastOpenPage == Type.GREVENT)
				{
					if (gatshaInOut.StartOut(endDelegate))
					{
						endDelegate = null;
					}
				}
			}
		}
		
		if (null != RareGatshaTabButtonRootForEvent)
		{
			GatshaPlateInOutController gatshaInOut = RareGatshaTabButtonRootForEvent.GetComponent<GatshaPlateInOutController>();
			if (null != gatshaInOut)
			{
				if (isOpenEventPage)
				{
					RareGatshaTabButtonRootForEvent.SetActive(true);
					gatshaInOut.StartIn();
				}
				else if (lastOpenPage == Type.GREVENT)
				{
					if (gatshaInOut.StartOut(endDelegate))
					{
						endDelegate = null;
					}
				}
			}
		}
		#endregion
		
		if (null != DraggablePanel)
		{
			DraggablePanel.enabled = false;
		}
		
		// Locks further switches only when an out animation holds the callback that will release
		// the lock.
		isLockGatshaOpen = ( endDelegate == null );
		
		// Recorded after all roots are handled, because the checks above compare against the page
		// that was open before this call.
		lastOpenPage = gatshaType;
		
		return;
	}
	#endregion
	#region ガチャロジック
	#region カード表示
	/// <summary>
	/// Only the rare pickup controller is affected; it is hidden before leaving for the production
	/// scene and shown again by OnEndDirection.
	/// </summary>
	protected void SetVisibleForCardInfoRightSide(bool visibleInfo)
	{
		if (null != rarePickupCardsController)
		{
			rarePickupCardsController.SetVisibleForCardInfoRightSide(visibleInfo);
		}
		return;
	}
	
	#endregion
	
	#region シーン遷移
	
	/// <summary>
	/// Called once the black-out fade ends. It loads the production scene and sets the static flag,
	/// so the card-overflow check runs when this screen is entered again.
	/// </summary>
	public void OnFinishTweenAlpha()
	{
		SetVisibleForCardInfoRightSide(false);
		
		SceneChanger.ChangeScene("GatshaProduction");
		DoCheckCardListCount = true;
		
		return;
	}
	#endregion
	#endregion
	
	#region 状態管理
	/// <summary>
	/// First state on entry. When returning from the production scene with more cards than
	/// CardListSize, it opens the card-over dialog and sets no next state, so the status request
	/// and menu setup do not run; otherwise it hands over to the state it wraps.
	/// </summary>
	protected class StateShowCardOverDialog :
	State.State<Gatsha>
	{
		protected State.State<Gatsha> nextState;
		
		public StateShowCardOverDialog(State.State<Gatsha> next)
		{
			nextState = next;
			return;
		}
		
		public override void enter(Gatsha context)
		{
			
			bool isChageNext = true;
			
			if (Gatsha.DoCheckCardListCount)
			{
				UserInfo info = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
				
				if (info.CardList.Count > info.CardListSize)
				{
					GameUtility.OpenCardOverDialog(new GatshaSceneChangeInfo(), true);
					
					setNext(null);
					isChageNext = false;
				}
				
				// Cleared whether or not the dialog opened, so the check runs once per return from
				// production.
				Gatsha.DoCheckCardListCount = false;
			}
			if (isChageNext)
			{
				setNext(nextState);
			}
			
			return;
		}
	}
	
	/// <summary>
	/// Requests gacha status on entry. The reply is stored and the next state is set, and the
	/// stored reply is applied in exit, so SetupGatshaMenu runs only after a reply has arrived.
	/// </summary>
	protected class StateGetGatshaInformation :
	State.State<Gatsha>
	{
		private GatshaConnector.GatshaStatus information = null;
		
		public override void enter(Gatsha context)
		{
			GatshaConnector connector = new GatshaConnector();
			// Asynchronous; Receive is the completion callback and may run frames later.
			connector.SendGatshaStatus(Receive);
			
			return;
		}
		
		protected void Receive(GatshaConnector.GatshaStatus status)
		{
			information = status;
			
			setNext(new StateTutorialDialog());
			return;
		}
		
		/// <summary>
		/// information may still be null here; SetupGatshaMenu substitutes a default status in that
		/// case.
		/// </summary>
		public override void exit(Gatsha context)
		{
			context.SetupGatshaMenu(information);
			
			return;
		}
	}
	#region ガチャの情報
	//	通常ガチャの情報のクラス
	protected abstract class GatshaType
	{
		/// <summary>
		/// Shared with the whole screen, so balance checks and deductions act on the live user
		/// data.
		/// </summary>
		protected UserInfo targetUserInfo;
		
		/// <summary>
		/// Number of cards one paid unit yields, set from the price tables; the rare type divides
		/// by it, so it is expected to be non-zero.
		/// </summary>
		protected int oneUnitCount = 1;
		
		/// <summary>
		/// The unit and point names below are the fixed strings that the subclasses return for
		/// labels and dialogs.
		/// </summary>
		protected readonly string UnitName_FriendPoint		= "PT";
		protected readonly string UnitName_GRCoin			= "枚";	//	 ☆リテラル
		protected readonly string UnitName_Ticket			= "枚";
		protected readonly string UnitName_PremiumTicket	= "枚";
		
		protected readonly string PointName_FriendPoint		= "フレンドポイント";			//	 ☆リテラル
		protected readonly string PointName_GRCoin			= "GRコイン";			//	 ☆リテラル GameInformation.CoinName
		protected readonly string PointName_Ticket			= "イベントチケット";
		protected readonly string PointName_PremiumTicket	= "プレミアムチケット";
		
		public enum Type
		{
			FriendGatsha = 0,
			RareGatsha,
			EventGatsha,
			PremiumGatsha
		}
		
		public GatshaType(UserInfo userInfo)
		{
			targetUserInfo = userInfo;
			
			return;
		}
		
		public abstract int GetMaxGatshableCount(int maxCount);
		
		public abstract Type GetGatshaType();
		
		public abstract string GetPointName();
		
		public abstract int GetUnitPoint();
		public virtual int GetUnitCount()
		{
			return oneUnitCount;
		}
		
		public abstract void SetUnitPoint(int point);
		public virtual void SetUnitCount(int count)
		{
			oneUnitCount = count;
			
			return;
		}
		
		public abstract string GetPointUnitName();
		
		public abstract int GetComsumePoint(int gatshaCount);
		
		public abstract void ComsumePoint(int gatshaCount);
		
		
		/// <summary>
		/// Number of whole units the balance covers, capped at maxCount; a unit price of 0 means
		/// unlimited and returns maxCount. Example: 23 points at 5 per unit with a cap of 10 gives
		/// min(4, 10) = 4.
		/// </summary>
		protected virtual int GetMaxCount(int currentPoint, int unitPoint, int maxCount)
		{
			if ( unitPoint==0 ){
				return maxCount;
			}
			return Mathf.Min(currentPoint /unitPoint, maxCount);
		}
		
	}
	
	//	フレンドガチャ
	protected class GatshaFriendType : GatshaType
	{
		/// <summary>
		/// When true, the type reports EventGatsha, so StartConnection sends an event request paid
		/// with friend points.
		/// </summary>
		protected bool isEvent;
		/// <summary>
		/// Default replaced by SetUnitPoint from the price tables in SetupGatshaMenu.
		/// </summary>
		protected int unitPoint = 10;
		public GatshaFriendType (UserInfo userInfo, bool isEventValue) : base(userInfo)
		{
			isEvent = isEventValue;
		}
		
		public override Type GetGatshaType()
		{
			return (isEvent ? Type.EventGatsha : Type.FriendGatsha);
		}

		/// <summary>
		/// Counts single draws against friend points; the unit count is not used here.
		/// </summary>
		public override int GetMaxGatshableCount(int maxCount)
		{
			return GetMaxCount(targetUserInfo.FriendPoint, unitPoint, maxCount);
		}

		public override string GetPointName()
		{
			return PointName_FriendPoint;
		}

		public override int GetUnitPoint()
		{
			return unitPoint;
		}

		public override void SetUnitPoint(int point)
		{
			unitPoint = point;
			
			return;
		}

		public override string GetPointUnitName()
		{
			return UnitName_FriendPoint;
		}

		/// <summary>
		/// The cost is gatshaCount times the unit price, e.g. 10 draws at 10 points each costs 100.
		/// </summary>
		public override int GetComsumePoint(int gatshaCount)
		{
			int comsumePoint = gatshaCount * unitPoint;
			
			return comsumePoint;
		}

		public override void ComsumePoint(int gatshaCount)
		{
			int comsumePoint = GetComsumePoint(gatshaCount);
			targetUserInfo.AddFriendPoint(-comsumePoint);
			
			return;
		}
	}
	
	protected class GatshaRareType : GatshaType
	{
		/// <summary>
		/// isEvent selects event routing; isUseTicket lets rare gacha tickets be spent before
		/// coins.
		/// </summary>
		protected readonly bool isEvent;
		protected readonly bool isUseTicket;
		
		protected int unitPoint = 5;
		public GatshaRareType (UserInfo userInfo, bool usableTicket, bool isEventValue) : base(userInfo)
		{
			isUseTicket	= usableTicket;
			isEvent		= isEventValue;
		}
		
		public override Type GetGatshaType()
		{
			return (isEvent ? Type.EventGatsha : Type.RareGatsha);
		}

		/// <summary>
		/// With tickets available, the count is limited by tickets alone. Otherwise coins buy whole
		/// units of oneUnitCount cards. Example: 23 coins at 5 per unit, oneUnitCount 10, cap 10:
		/// GetMaxCount(23, 5, 1) = 1 unit, times 10 gives 10 draws. With oneUnitCount 1 the same
		/// coins give 4 draws.
		/// </summary>
		public override int GetMaxGatshableCount(int maxCount)
		{
			if (isUseTicket && GetRareTicket() > 0)
			{
				return Mathf.Min(GetRareTicket(),maxCount);
			}
			return Mathf.Min(GetMaxCount(targetUserInfo.GRCoin, unitPoint, maxCount/oneUnitCount)*oneUnitCount, maxCount);
		}

		public override string GetPointName()
		{
			
			return PointName_GRCoin;
		}

		public override int GetUnitPoint()
		{
			return unitPoint;
		}
		
		/// <summary>
		/// Holding any ticket forces single draws, matching the ticket branch of
		/// GetMaxGatshableCount.
		/// </summary>
		public override int GetUnitCount()
		{
			if (isUseTicket && GetRareTicket() > 0)
			{
				return 1;
			}
			return oneUnitCount;
		}

		public override void SetUnitPoint(int point)
		{
			unitPoint = point;
			
			return;
		}

		public override string GetPointUnitName()
		{
			return UnitName_GRCoin;
		}
		
		/// <summary>
		/// Returns how many tickets a draw uses. Example: 10 draws with 3 tickets leaves 7
		/// uncovered, so 3 are used; with 15 tickets the uncovered part clamps to 0 and all 10 are
		/// used. Without ticket use the result is 0.
		/// </summary>
		public int GetComsumeTicket(int gatshaCount)
		{
			int ticket = (isUseTicket) ? gatshaCount - GetRareTicket() : gatshaCount;
			ticket = Mathf.Max(ticket, 0);
			int nonBreakdown = gatshaCount - ticket;
			
			return nonBreakdown;
		}

		/// <summary>
		/// Coins are charged only for draws not covered by tickets, in whole units. Example: 7
		/// uncovered draws, oneUnitCount 1 and 5 coins per unit cost 35.
		/// </summary>
		public override int GetComsumePoint(int gatshaCount)
		{
			int comsumePoint = (isUseTicket) ? gatshaCount - GetRareTicket() : gatshaCount;
			comsumePoint	 = Mathf.Max (comsumePoint, 0);
			comsumePoint	 = (comsumePoint/oneUnitCount) * unitPoint;
			
			
			return comsumePoint;
		}
		
		/// <summary>
		/// Deducts coins and tickets locally from the same counts sent with the request.
		/// </summary>
		public override void ComsumePoint(int gatshaCount)
		{
			int ticket = GetComsumeTicket(gatshaCount);
			int comsumePoint = GetComsumePoint(gatshaCount);
			
			targetUserInfo.AddGRCoin(-comsumePoint);
			targetUserInfo.AddRareGatshaTicket(-ticket);
			
			return;
		}
		
		protected int GetRareTicket ()
		{
			return targetUserInfo.RareGatshaTicket;
		}
	}
	
	/// <summary>
	/// Container for the three event payment methods; its own pricing members throw, so callers
	/// must fetch a concrete type through GetGatshaType(PointType).
	/// </summary>
	protected class GatshaEventType : GatshaType
	{
		public enum PointType
		{
			FriendPoint = 0,
			GRCoin,
			Ticket,
			
			NUM
		}
		
		protected GatshaType[] gatshaTypeByPoint;
		public GatshaEventType (UserInfo userInfo) : base(userInfo)
		{
			bool isEvent = true;
			gatshaTypeByPoint = new GatshaType[(int)GatshaEventType.PointType.NUM];
			gatshaTypeByPoint[(int)GatshaEventType.PointType.FriendPoint] = new GatshaFriendType(userInfo, isEvent);
			// The event coin type never uses tickets, so event coin draws are paid in coins only.
			gatshaTypeByPoint[(int)GatshaEventType.PointType.GRCoin] = new GatshaRareType(userInfo, false, isEvent);
			gatshaTypeByPoint[(int)GatshaEventType.PointType.Ticket] = new GatshaEventTicketType(userInfo);
		}
		
		/// <summary>
		/// NUM or any out-of-range value logs an error and returns null, which the callers check
		/// for.
		/// </summary>
		public GatshaType GetGatshaType(PointType pointType)
		{
			switch (pointType)
			{
			case GatshaEventType.PointType.FriendPoint:
			case GatshaEventType.PointType.GRCoin:
			case GatshaEventType.PointType.Ticket:
				return gatshaTypeByPoint[(int)pointType];
			
			default:
				Debug.LogError(" no implement type:");
				break;
			}
			
			return null;
		}
		
		public override Type GetGatshaType()
		{
			return Type.EventGatsha;
		}

		public override int GetMaxGatshableCount(int maxCount)
		{
			throw new System.NotSupportedException ();
		}

		public override string GetPointName()
		{
			throw new System.NotSupportedException ();
		}
		public override int GetUnitPoint()
		{
			throw new System.NotSupportedException ();
		}
		public override int GetUnitCount()
		{
			throw new System.NotSupportedException ();
		}

		public override void SetUnitPoint(int point)
		{
			throw new System.NotSupportedException ();
		}
		
		public override string GetPointUnitName()
		{
			throw new System.NotSupportedException ();
		}
		
		public int GetComsumeTicket(int gatshaCount)
		{
			throw new System.NotSupportedException ();
		}
		
		public override int GetComsumePoint(int gatshaCount)
		{
			throw new System.NotSupportedException ();
		}

		public override void ComsumePoint(int gatshaCount)
		{
			throw new System.NotSupportedException ();
		}
	}
	
	protected class GatshaEventTicketType : GatshaType
	{
		/// <summary>
		/// Event ticket balance held here rather than in UserInfo; it is set from the status reply
		/// and lowered after draws.
		/// </summary>
		protected int ticketCount;
		protected int unitPoint = 1;
		public GatshaEventTicketType (UserInfo userInfo) : base(userInfo)
		{
		}
		
		public override Type GetGatshaType()
		{
			return Type.EventGatsha;
		}
		
		public int GetTicketCount ()
		{
			return ticketCount;
		}
		
		public void SetTicketCount (int point)
		{
			// Negative input is clamped to 0.
			ticketCount = Mathf.Max(0,point);
		}

		public override int GetMaxGatshableCount(int maxCount)
		{
			// With one ticket per draw, the count is the ticket balance capped at maxCount, e.g. 3
			// tickets with a cap of 10 allow 3 draws.
			return GetMaxCount(GetTicketCount(), unitPoint, maxCount);
		}

		public override string GetPointName()
		{
			
			return PointName_Ticket;
		}

		public override int GetUnitPoint()
		{
			return unitPoint;
		}
		
		public override int GetUnitCount()
		{
			return oneUnitCount;
		}

		public override void SetUnitPoint(int point)
		{
			unitPoint = point;
			
			return;
		}

		public override string GetPointUnitName()
		{
			return UnitName_Ticket;
		}

		/// <summary>
		/// Tickets used are the draw count limited by the balance.
		/// </summary>
		public int GetComsumeTicket(int gatshaCount)
		{
			int ticket = Mathf.Min(gatshaCount, GetTicketCount());
			
			return ticket;
		}

		public override int GetComsumePoint(int gatshaCount)
		{
			//	Ticket は GRCoin を消費しない
			return 0;
		}
		
		/// <summary>
		/// Lowers the local balance without going below zero, e.g. 3 tickets minus 5 draws leaves
		/// 0.
		/// </summary>
		public override void ComsumePoint(int gatshaCount)
		{
			SetTicketCount (GetTicketCount() - gatshaCount);
			
			return;
		}
	}
	
	protected class GatshaPremiumTicketType : GatshaType
	{
		/// <summary>
		/// Premium ticket balance from the status reply; one ticket buys one card, as set in
		/// SetupGatshaMenu.
		/// </summary>
		protected int ticketCount;
		protected int unitPoint = 1;
		public GatshaPremiumTicketType (UserInfo userInfo) : base(userInfo)
		{
		}
		
		public override Type GetGatshaType()
		{
			return Type.PremiumGatsha;
		}
		
		public int GetTicketCount ()
		{
			return ticketCount;
		}
		
		public void SetTicketCount (int point)
		{
			ticketCount = Mathf.Max(0,point);
		}
		
		public override int GetMaxGatshableCount(int maxCount)
		{
			return GetMaxCount(GetTicketCount(), unitPoint, maxCount);
		}
		
		public override string GetPointName()
		{
			
			return PointName_PremiumTicket;
		}
		
		public override int GetUnitPoint()
		{
			return unitPoint;
		}
		
		public override int GetUnitCount()
		{
			return oneUnitCount;
		}
		
		public override void SetUnitPoint(int point)
		{
			unitPoint = point;
			
			return;
		}
		
		public override string GetPointUnitName()
		{
			return UnitName_PremiumTicket;
		}
		
		public int GetComsumeTicket(int gatshaCount)
		{
			int ticket = Mathf.Min(gatshaCount, GetTicketCount());
			
			return ticket;
		}
		
		public override int GetComsumePoint(int gatshaCount)
		{
			//	Ticket は GRCoin を消費しない
			return 0;
		}
		
		public override void ComsumePoint(int gatshaCount)
		{
			SetTicketCount (GetTicketCount() - gatshaCount);
			
			return;
		}
	}
	#endregion
	#endregion

	// 引くボタンのアクション
	#region 各ガチャを引く
	
	public void ActionTabFriend()
	{
		// The three tab handlers only switch pages; a call during a running out animation is
		// ignored by the lock.
		OpenGatshaPage(Type.FRIEND);
	}
	
	public void ActionTabGR()
	{
		OpenGatshaPage(Type.GRNORMAL);
	}
	
	public void ActionTabEvent()
	{
		OpenGatshaPage(Type.GREVENT);
	}
	
	public void ActionFriendGatshaOne()
	{
		// A single friend draw asks for one card, and the "most" variant for up to
		// MAX_GATSHACOUNT; the actual count is trimmed to the balance in ExecuteCheckDialog.
		ExecuteCheckDialog(gatshaTypeArray[0], 1);
	}
	
	public void ActionFriendGatshaMost()
	{
		ExecuteCheckDialog(gatshaTypeArray[0], MAX_GATSHACOUNT);
	}
	
	public void ActionGRGatshaOne()
	{
		// Index 1 is the rare type. A premium ticket offer is tried first, and the normal confirm
		// dialog opens only when no offer was shown.
		GatshaType grType = gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin];

		if (!ExecuteCheckPremiumDialog(grType, grType.GetUnitCount()))
		{
			ExecuteCheckDialog(grType, grType.GetUnitCount());
		}
	}
	
	public void ActionGRGatshaMost()
	{
		GatshaType grType = gatshaTypeArray[(int)GatshaEventType.PointType.GRCoin];
		
		if (!ExecuteCheckPremiumDialog(grType, MAX_GATSHACOUNT))
		{
			ExecuteCheckDialog(grType, MAX_GATSHACOUNT);
		}
	}
	
	/// <summary>
	/// isOne asks for one unit of the chosen event payment type, otherwise up to MAX_GATSHACOUNT.
	/// </summary>
	protected void ActionEventGatsha(GatshaEventType.PointType pointType, bool isOne)
	{
		GatshaEventType eventType = gatshaTypeArray[(int)Type.GREVENT] as GatshaEventType;
		if (eventType == null)
		{
			Debug.LogError("no implement [GatshaEventType]");
			return;
		}
		GatshaType type = eventType.GetGatshaType(pointType);
		if (type != null)
		{
			ExecuteCheckDialog(type, isOne ? type.GetUnitCount() : MAX_GATSHACOUNT);
		}
	}
	
	public void ActionEventGatshaOneByFriendPoint()
	{
		ActionEventGatsha(GatshaEventType.PointType.FriendPoint, true);
	}
	
	public void ActionEventGatshaMostByFriendPoint()
	{
		ActionEventGatsha(GatshaEventType.PointType.FriendPoint, false);
	}
	
	public void ActionEventGatshaOneByGRCoin()
	{
		ActionEventGatsha(GatshaEventType.PointType.GRCoin, true);
	}
	
	public void ActionEventGatshaMostByGRCoin()
	{
		ActionEventGatsha(GatshaEventType.PointType.GRCoin, false);
	}
	
	public void ActionEventGatshaOneByTicket()
	{
		ActionEventGatsha(GatshaEventType.PointType.Ticket, true);
	}
	
	public void ActionEventGatshaMostByTicket()
	{
		ActionEventGatsha(GatshaEventType.PointType.Ticket, false);
	}
	
	/// <summary>
	/// Shows the detail text prepared by SetupGatshaMenu, which is empty until the status has
	/// arrived.
	/// </summary>
	public void ActionFriendGatshaLineupRate()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.contextTextFontSize = ContextFontSize;
		
		CommonObject.OpenCommonDialog(string.Empty, detailMessageForNormal, option);
	}
	
	public void ActionGRGatshaLineupRate()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.contextTextFontSize = ContextFontSize;
		
		CommonObject.OpenCommonDialog(string.Empty, detailMessageForRare, option);
	}
	
	public void ActionEventGatshaLineupRate()
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		option.contextTextFontSize = ContextFontSize;
		
		CommonObject.OpenCommonDialog(string.Empty, detailMessageForEvent, option);
	}
	
	/// <summary>
	/// Restores dragging after a page switch has disabled the panel.
	/// </summary>
	public void ActionEndScroll()
	{
		if (null != DraggablePanel)
		{
			DraggablePanel.enabled = true;
			DraggablePanel.repositionClipping = true;
		}
	}
	#endregion
	
	#region ダイアログ
	/// <summary>
	/// Returns true when it has opened the premium offer dialog, so the caller skips its own
	/// dialog. "Yes" draws premium cards unless they would overflow the card list; "No" falls
	/// through to the normal confirm dialog for the original type and count.
	/// </summary>
	protected bool ExecuteCheckPremiumDialog(GatshaType gatshaType, int maxCount)
	{
		GatshaPremiumTicketType targetPremiumType = premiumGatshaType;
		int ticketCount = (targetPremiumType == null) ? 0 : targetPremiumType.GetTicketCount();
		// With one ticket per card and a cap of 1, this is 1 whenever at least one premium ticket
		// is held and 0 otherwise.
		int premiumGatshaCount = (targetPremiumType == null) ? 0 : targetPremiumType.GetMaxGatshableCount(1);
		
		if (premiumGatshaCount > 0)
		{
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
			
			CommonDialogController.DialogButtonOption optNext = new CommonDialogController.DialogButtonOption();
			optNext.Text = "はい";
			optNext.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();

				// The overflow check runs when the button is pressed, so it uses the card count at
				// that moment.
				if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.CardList.Count + premiumGatshaCount > SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.CardListSize)
				{
					GameUtility.OpenCardOverDialog(new GatshaSceneChangeInfo(), false);
				}
				else
				{
					this.StartConnection(targetPremiumType, premiumGatshaCount);
				}
				return true;
			};
		
			option.ButtonOptionList.Add(optNext);
			
			CommonDialogController.DialogButtonOption optBack = new CommonDialogController.DialogButtonOption();
			optBack.Text = "いいえ";
			optBack.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				ExecuteCheckDialog(gatshaType, maxCount);
				return true;
			};
		
			option.ButtonOptionList.Add(optBack);			
			option.OnNotifyClose += () => 
			{
			};
			
			string pointName = targetPremiumType.GetPointName();
			string pointString = targetPremiumType.GetPointUnitName();
			 
			CommonObject.OpenCommonDialog(string.Format("{0}を\n{1}{2}所持しています\n\n{3}を\n{4}{5}使いますか？", pointName, ticketCount, pointString, pointName, premiumGatshaCount, pointString), option);
			
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Trims the request to what the balance allows, refuses when the cards would exceed
	/// CardListSize, and otherwise opens a confirm dialog. When no draw is affordable it opens a
	/// shortage dialog instead, which offers the shop for rare draws.
	/// </summary>
	protected void ExecuteCheckDialog(GatshaType gatshaType, int maxCount)
	{
		int gatshaCount = gatshaType.GetMaxGatshableCount(maxCount);
		
		// Example: 95 cards held, a size of 100 and 10 draws gives 105 > 100, so the card-over
		// dialog opens and no request is sent.
		if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.CardList.Count + gatshaCount > SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.CardListSize)
		{
			SetFullScreenInputBlock(false);
			GameUtility.OpenCardOverDialog(new GatshaSceneChangeInfo(), false);
		}
		else
		{
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
			
			if (gatshaCount > 0)
			{
				CommonDialogController.DialogButtonOption optNext = new CommonDialogController.DialogButtonOption();
				optNext.Text = "はい";
				optNext.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
				{
					SetFullScreenInputBlock(true);
					target.Close();
					// The count captured here is the trimmed count shown in the dialog, and it is
					// also used for the request and the local deduction.
					this.StartConnection(gatshaType, gatshaCount);
					return true;
				};
			
				option.ButtonOptionList.Add(optNext);
				
				CommonDialogController.DialogButtonOption optBack = new CommonDialogController.DialogButtonOption();
				optBack.Text = "いいえ";
				optBack.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
				{
					SetFullScreenInputBlock(false);
					target.Close();
					return true;
				};
			
				option.ButtonOptionList.Add(optBack);
				option.OnNotifyClose += () => 
				{
				};
				
				string point = gatshaType.GetPointName();
				string unit = gatshaType.GetPointUnitName();
				
				bool isSwitchPoint = true;
				
				// A rare draw that uses tickets gets its own wording, which lists both the coins
				// and the tickets spent.
				if (gatshaType is GatshaRareType)
				{
					GatshaRareType gatsha = gatshaType as GatshaRareType;
					int ticket = gatsha.GetComsumeTicket(gatshaCount);
					
					if (ticket > 0)
					{
						isSwitchPoint = false;
						// Example: 3 draws, all covered by tickets, show 0 coins and 3 tickets;
						// only uncovered draws are priced in coins.
						CommonObject.OpenCommonDialog(string.Format("{0}を{1}{2}\nレアガチャチケットを{4}枚で\nガチャを{3}回します。\nよろしいですか？", 
							point, (gatshaCount-ticket)*gatshaType.GetUnitPoint(), unit, gatshaCount, ticket), option);
					}
				}
				
				if (isSwitchPoint)
				{
					// The cost shown is draws divided by unit count times unit price. Example: 10
					// draws, unit count 10 and 50 coins per unit show 50.
					CommonObject.OpenCommonDialog(string.Format("{0}を\n{1}{2}消費して\nガチャを{3}回します。\nよろしいですか？", 
						point, gatshaCount/gatshaType.GetUnitCount()*gatshaType.GetUnitPoint(), unit, gatshaCount), option);
				}
			}
			else
			{
				if (gatshaType is GatshaRareType)
				{
					CommonDialogController.DialogButtonOption optNext = new CommonDialogController.DialogButtonOption();
					optNext.Text = "ショップ" ;
					optNext.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
					{
						SetFullScreenInputBlock(true);
						target.Close();

						SceneChanger.ChangeScene("Shop");

						return true;
					};
				
					option.ButtonOptionList.Add(optNext);
					
					CommonDialogController.DialogButtonOption optBack = new CommonDialogController.DialogButtonOption();
					optBack.Text = "戻る";
					optBack.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
					{
						SetFullScreenInputBlock(false);
						target.Close();
						return true;
					};
				
					option.ButtonOptionList.Add(optBack);
					
					CommonObject.OpenCommonDialog(string.Format("{0}が\n足りません。", gatshaType.GetPointName()), option);
				}
				else
				{
					SetFullScreenInputBlock(false);
					// The shortage dialog for non-rare types has no buttons added.
					CommonObject.OpenCommonDialog(string.Format("{0}が\n足りません。", gatshaType.GetPointName()), option);
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Maps the payment type to a server request. Event friend, coin and ticket types all report
	/// EventGatsha, so that case tells them apart by subclass to choose the pay type. Each reply
	/// with at least one card builds the cards and starts the production; an empty or null reply
	/// only lowers the input blocker.
	/// </summary>
	protected void StartConnection(GatshaType gatshaType, int gatshaCount)
	{
		GatshaConnector connector = new GatshaConnector();
		GatshaType.Type type = gatshaType.GetGatshaType();
		
		switch (type)
		{
		case GatshaType.Type.FriendGatsha:
			connector.SendFriendGatsha(
				(List<int>cardIDList) =>
					{
						// The callback captures gatshaType and gatshaCount, so the local deduction
						// later matches what was sent.
						if (null != cardIDList && cardIDList.Count>0)
						{
							SetupGatshaProduction(gatshaType, createCard(cardIDList));
							StartGatshaDirection(gatshaType, gatshaCount);
						}
						else
						{
							SetFullScreenInputBlock(false);
						}
						return;
					}, 
				gatshaType.GetComsumePoint(gatshaCount),
				gatshaCount);
			break;
			
		case GatshaType.Type.RareGatsha:
			connector.SendRareGatsha(
				(List<int>cardIDList) =>
					{
						if (null != cardIDList && cardIDList.Count>0)
						{
							SetupGatshaProduction(gatshaType, createCard(cardIDList));
							StartGatshaDirection(gatshaType, gatshaCount);
						}
						else
						{
							SetFullScreenInputBlock(false);
						}
						return;
					},
				gatshaType.GetComsumePoint(gatshaCount),
				gatshaCount);
			break;
		
		case GatshaType.Type.PremiumGatsha:
			GatshaPremiumTicketType premiumTicket = gatshaType as GatshaPremiumTicketType;
			if (premiumTicket != null)
			{
				connector.SendPremiumGatsha(
					(List<int>cardIDList) =>
						{
							if (null != cardIDList && cardIDList.Count>0)
							{
								SetupGatshaProduction(gatshaType, createCard(cardIDList));
								StartGatshaDirection(gatshaType, gatshaCount);
							}
							else
							{
								SetFullScreenInputBlock(false);
							}
							return;
						},
					premiumTicket.GetComsumeTicket(gatshaCount),
					gatshaCount);
			}
			break;
			
		case GatshaType.Type.EventGatsha:
			
			GatshaConnector.EventPayType payType;
			if (gatshaType is GatshaFriendType)
			{
				payType = GatshaConnector.EventPayType.FriendPoint;
				connector.SendEventGatsha(
					(List<int>cardIDList) =>
						{
							if (null != cardIDList && cardIDList.Count>0)
							{
								SetupGatshaProduction(gatshaType, createCard(cardIDList));
								StartGatshaDirection(gatshaType, gatshaCount);
							}
							else
							{
								SetFullScreenInputBlock(false);
							}
							return;
						}, 
					gatshaType.GetComsumePoint(gatshaCount),
					gatshaCount,
					payType);
				
			}
			else if (gatshaType is GatshaEventTicketType)
			{
				GatshaEventTicketType ticket = gatshaType as GatshaEventTicketType;
				if (ticket != null)
				{
					payType = GatshaConnector.EventPayType.Ticket;
			
					connector.SendEventGatsha(
						(List<int>cardIDList) =>
							{
								if (null != cardIDList && cardIDList.Count>0)
								{
									SetupGatshaProduction(gatshaType, createCard(cardIDList));
									StartGatshaDirection(gatshaType, gatshaCount);
								}
								else
								{
									SetFullScreenInputBlock(false);
								}
								return;
							},
						ticket.GetComsumeTicket(gatshaCount),
						gatshaCount,
						payType);
				}
			}
			else if (gatshaType is GatshaRareType)
			{
				payType = GatshaConnector.EventPayType.GRCoin;
			
				connector.SendEventGatsha(
					(List<int>cardIDList) =>
						{
							if (null != cardIDList && cardIDList.Count>0)
							{
								SetupGatshaProduction(gatshaType, createCard(cardIDList));
								StartGatshaDirection(gatshaType, gatshaCount);
							}
							else
							{
								SetFullScreenInputBlock(false);
							}
							return;
						},
					gatshaType.GetComsumePoint(gatshaCount),
					gatshaCount,
					payType);
			}
			break;
		
		default:
			Debug.LogError("invalid type");
			break;
		}
		
		return;
	}
	
	/// <summary>
	/// Builds a card for each returned horse ID, registers it through SetCardData, skips any card
	/// that call returns as null, then saves the card list once after the loop.
	/// </summary>
	protected List<UserHorseCard> createCard (List<int> cardIDList)
	{
		List<UserHorseCard> cardList = new List<UserHorseCard>();
		
		for (int i = 0; i < cardIDList.Count; ++i)
		{
			int horseID = cardIDList[i];
			UserHorseCard card = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(horseID);
			card = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.SetCardData(card);
			if (card != null)
			{
				cardList.Add(card);
			}
		}
		
		SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.SaveCardList();
		
		return cardList;
	}
	
	/// <summary>
	/// Picks gatshaCount horse IDs from the local card selector, using one table for friend types
	/// and another for all other types, then registers and saves them like createCard.
	/// </summary>
	protected List<UserHorseCard> createDummyCard (GatshaType gatshaType, int gatshaCount)
	{
		int count = gatshaCount;
		int rare = 1;
		
		List<UserHorseCard> cardList = new List<UserHorseCard>();
		
		GameInfo.MakeshiftCardSelector.TableType type = (gatshaType is GatshaFriendType) ? GameInfo.MakeshiftCardSelector.TableType.Gatsha_0 : GameInfo.MakeshiftCardSelector.TableType.Gatsha_1;
		
		for (int i = 0; i < count; ++i)
		{
			int horseID = (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.CardSelector.Select(type));
			UserHorseCard card = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(horseID);
			card = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.SetCardData(card);
			if (card != null)
			{
				cardList.Add(card);
				
				if (rare < card.Rera)
				{
					rare = card.Rera;
				}
			}
		}
		
		SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.SaveCardList();
		return cardList;
	}
	
	/// <summary>
	/// Deducts the cost locally only after the server has returned cards, refreshes the balance
	/// label for that payment type and the button counts, then replaces the state chain with the
	/// fade to the production scene.
	/// </summary>
	protected void StartGatshaDirection (GatshaType gatshaType, int gatshaCount)
	{

		gatshaType.ComsumePoint (gatshaCount);
		
		if (gatshaType is GatshaFriendType)
		{
			UpdateFriendPoint();
		}
		else if (gatshaType is GatshaEventTicketType)
		{
			UpdateEventTicket();
		}
		else if (gatshaType is GatshaPremiumTicketType)
		{
			UpdatePremiumTicket();
		}
		else
		{
			UpdateGatshaTicket();
			UpdateGRCoin();
		}
		
		UpdateButtonCount();
		updater.initialize(new StateChangeToProductionScene());
	}

	/// <summary>
	/// Copies the cards into GatshaProduction's shared list and picks the production style from the
	/// gacha type and the highest rarity drawn; maxRera starts at 1, so an empty list counts as
	/// rarity 1.
	/// </summary>
	protected void SetupGatshaProduction (GatshaType gatshaType, List<UserHorseCard> cardList)
	{
		GatshaProduction.CardList.Clear ();
		GatshaProduction.CardList.AddRange (cardList);

		int maxRera = 1;

		for (int i = 0; i < cardList.Count; ++i)
		{
			UserHorseCard card = cardList[i];
			if (maxRera < card.Rera)
			{
				maxRera = card.Rera;
			}
		}

		GatshaType.Type type = gatshaType.GetGatshaType();
		switch (type)
		{
		case GatshaType.Type.FriendGatsha:
			GatshaProduction.GachaRareType = GatshaProduction.RareType.Normal;
			break;

		case GatshaType.Type.RareGatsha:
			if (5 <= maxRera)
			{
				// Random.Range with int arguments returns 1 to 99, so values 51 to 99 (49 of 99)
				// choose red and the rest blue.
				if (Random.Range(1, 100) > 50)
				{
					GatshaProduction.GachaRareType = GatshaProduction.RareType.RareRed;
				}
				else
				{
					GatshaProduction.GachaRareType = GatshaProduction.RareType.RareBlue;
				}
			}
			else
			{
				GatshaProduction.GachaRareType = GatshaProduction.RareType.RareBlue;
			}
			break;

		case GatshaType.Type.EventGatsha:
			GatshaProduction.GachaRareType = GatshaProduction.RareType.EventYellow;
			break;
			
		case GatshaType.Type.PremiumGatsha:
			GatshaProduction.GachaRareType = GatshaProduction.RareType.RareRed;
			break;
		
		default:
			Debug.LogError("invalid type");
			break;
		}
	}

	/// <summary>
	/// Shows the pickup card info again and opens the card-over dialog when the list already
	/// exceeds its size.
	/// </summary>
	protected void OnEndDirection()
	{
		SetVisibleForCardInfoRightSide(true);
		
		UserInfo info = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		
		//	演出終了時にチェック
		if (info.CardList.Count > info.CardListSize)
		{
			GameUtility.OpenCardOverDialog(new GatshaSceneChangeInfo(), true);
		}
	}

	/// <summary>
	/// Does nothing when no blocker object is assigned.
	/// </summary>
	protected void SetFullScreenInputBlock (bool isBlock)
	{
		if (null != FullScreenInputBlocker)
		{
			FullScreenInputBlocker.SetActive (isBlock);
		}
	}
	
	/// <summary>
	/// Starts a black-out fade on entry and polls it each frame; when the fade stops,
	/// OnFinishTweenAlpha loads the production scene and no next state is set.
	/// </summary>
	protected class StateChangeToProductionScene :
	State.State<Gatsha>
	{
		public override void enter(Gatsha context)
		{
			CommonObject.BlackOut();
			return;
		}

		public override void update(Gatsha context)
		{
			if (!CommonObject.IsChangingFadeAlpha())
			{
				context.OnFinishTweenAlpha();
				
				setNext(null);
			}
			
			return;
		}
	}
}
