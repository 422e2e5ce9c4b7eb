/*
 * Requests gacha status and gacha draws from roulette.php and turns the replies into callbacks.
 * SendGatshaStatus posts the session key and coin balance, and ReceiveGatshaStatus builds a
 * GatshaStatus that it passes to NotifyEndStatus. Each Send*Gatsha method fills the
 * variant-specific "g", "p" and "t" fields, then hands off to SendGatshaImpl. SendGatshaImpl adds
 * the shared fields, stores the callback in NotifyEnd and routes the reply to ReceiveGatsha, which
 * collects card IDs. In both handlers, result code 9 starts a session-key request and returns WAIT
 * without invoking the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GatshaConnector : ConnectorBase {
	//新しいエラー分類用のエラーコード
	protected const int	ERROR_MAINTENANCE			= 99;								// メンテナンス中

	public delegate void Notify( List< int >cardIDList );
	public delegate void NotifyStatus( GatshaStatus status );

	public NotifyStatus NotifyEndStatus{ get; protected set; }
	public Notify NotifyEnd{ get; protected set; }
	/// <summary>
	/// A read-only snapshot for callers, because its setters are protected. It is filled once from
	/// the parsed status reply.
	/// </summary>
	public class GatshaStatus
	{
		public int friendGroupID{ get; protected set; }
		public bool friendCampaign{ get; protected set; }
		public int payGroupID{ get; protected set; }
		public bool payCampaign{ get; protected set; }

		public bool existEventGatsha{ get; protected set; }
		public int eventGroupID{ get; protected set; }
		public bool eventCampaign{ get; protected set; }
		public int eventGatshaTicket{ get; protected set; }
		public int premiumGatshaTicket{ get; protected set; }


		public bool payForEventByGRCoin{ get; protected set; }
		public bool payForEventByFriendPoint{ get; protected set; }
		public bool payForEventByTicket{ get; protected set; }

		/// <summary>
		/// Used when there is no reply data: group IDs are -1, there are no campaigns and tickets
		/// are zero. The three payForEvent flags keep the bool default of false.
		/// </summary>
		public GatshaStatus()
		{
			friendGroupID = -1;
			friendCampaign = false;
			payGroupID = -1;
			payCampaign = false;

			existEventGatsha = false;
			eventGroupID = -1;
			eventCampaign = false;
			eventGatshaTicket = 0;
			premiumGatshaTicket = 0;
		}

		public GatshaStatus( int friendGroup, int friendCampaignValue, int payGroup, int payCampaignValue,
		                    bool existEvent, int eventGroup, int eventCampaignValue, int eventTicket, int premiumTicket, string eventUseString )
		{
			friendGroupID = friendGroup;
			// A campaign flag is true only for exactly 1, so a value of 2 gives false.
			friendCampaign = ( friendCampaignValue == 1 );
			payGroupID = payGroup;
			payCampaign = ( payCampaignValue == 1 );
			existEventGatsha = existEvent;
			eventGroupID = eventGroup;
			eventCampaign = ( eventCampaignValue == 1 );
			eventGatshaTicket = eventTicket;
			premiumGatshaTicket = premiumTicket;

			payForEventByGRCoin = false;
			payForEventByFriendPoint = false;
			payForEventByTicket = false;
			// The string is split on dots, so "pay.ticket" sets the GRCoin and ticket flags. Empty
			// segments such as those in "pay..friend" and unknown tokens are skipped. A null or
			// empty string leaves all three flags false.
			if( !string.IsNullOrEmpty( eventUseString ) )
			{
				string[] useList = eventUseString.Split( '.' );
				for( int i = 0; i < useList.Length; i++ )
				{
					if( string.IsNullOrEmpty( useList[ i ] ) ){ continue; }
					if( useList[ i ].Equals( "pay" ) ){
						payForEventByGRCoin = true;
					}else if( useList[ i ].Equals( "friend" ) ){
						payForEventByFriendPoint = true;
					}else if( useList[ i ].Equals( "ticket" ) ){
						payForEventByTicket = true;
					}
				}
			}
		}

		public override string ToString ()
		{
			return string.Format ("[GatshaStatus: friendGroupID={0}, friendCampaign={1}, payGroupID={2}, payCampaign={3}, existEventGatsha={4}, eventGroupID={5}, eventCampaign={6}, eventGatshaTicket={7}, premiumGatshaTicket={8}, payForEventByGRCoin={9}, payForEventByFriendPoint={10}, payForEventByTicket={11}]", friendGroupID, friendCampaign, payGroupID, payCampaign, existEventGatsha, eventGroupID, eventCampaign, eventGatshaTicket, premiumGatshaTicket, payForEventByGRCoin, payForEventByFriendPoint, payForEventByTicket);
		}
	}

	public void SendGatshaStatus( NotifyStatus notify )
	{
		NotifyEndStatus = notify;

		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "m", 6 );
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", SingletonMonoBehaviour< CommonObject >.Instance.GameInformation.SessionKey );
		wwwForm.Add( "AppGRCoin", SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo.GRCoin );

		// The reply is handled by ReceiveGatshaStatus; NotifyEndStatus must already be stored at
		// this point.
		this.SendHttp( "roulette.php", wwwForm, ReceiveGatshaStatus, true, true, true );
	}

	protected ConnectInformation.ConnectResultType ReceiveGatshaStatus( ConnectResult result )
	{
		// ローカルにログを吐く
		Debug.Log("result:" + result.ResultText);

		ConnectInformation.ConnectResultType conclusion;

		// パースに成功したか失敗したかの結果.
		bool resultFlag = false;
		DataAccesser accesser = null;
		GatshaStatus status = null;

		if (result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS)
		{
			// The accesser is built only on transport success. Otherwise it stays null when it
			// reaches CommonResultCheck.
			accesser = this.MakeAccesserByte(result);
			int resultCode = accesser.GetInt("result", -1);
			if (resultCode == 0){ // 成功
				resultFlag = true;

				int friendGroup = -1;
				int friendCampaign = -1;
				int payGroup = -1;
				int payCampaign = -1;
				int eventGatIndex = -1;
				int campaignEvent = -1;
				int existCampaign = -1;
				int eventTicket = 0;
				int premiumTicket = 0;
				string eventUse = string.Empty;

				// Missing keys fall back to -1 for group IDs and to 0 for campaign values and
				// tickets.
				friendGroup = accesser.GetInt("friend_cg", -1);
				friendCampaign = accesser.GetInt("friend_cp", 0);
				payGroup = accesser.GetInt("pay_cg", -1);
				payCampaign = accesser.GetInt("pay_cp", 0);
				eventGatIndex = accesser.GetInt("event_cg", -1);
				campaignEvent = accesser.GetInt("event_cp", 0);
				// Any nonzero event_cp counts as an existing event gacha. With event_cp = 2,
				// existEventGatsha becomes true but eventCampaign is false, because only 1 sets
				// that flag.
				existCampaign = ( campaignEvent != 0 ) ? 1 : 0;
				eventUse = accesser.GetString("event_use", string.Empty);
				eventTicket = accesser.GetInt ("event_ticket", 0);
				premiumTicket = accesser.GetInt ("premium_ticket", 0);

				// 解析
				status = new GatshaStatus( friendGroup, friendCampaign, payGroup, payCampaign,
				                          existCampaign == 1, eventGatIndex, campaignEvent , eventTicket, premiumTicket, eventUse);

				Debug.Log("GatshaStatus:" + status.ToString());
			}else if(resultCode == 9){ // セッションキー発行失敗
				SessionKeyConnector keyConnector = new SessionKeyConnector();
				keyConnector.SendGetSessionKey( result.TargetConnectInformation );
				return ConnectInformation.ConnectResultType.WAIT;
			}
		}

		// The callback runs only after a parsed success, and before the common result check below.
		if (resultFlag && (this.NotifyEndStatus != null)){
			this.NotifyEndStatus(status);
		}

		if(CommonResultCheck(accesser, out conclusion )){ // 戻り値のresultのチェック
			return conclusion;
		}

		// Reached on transport failure, or on a nonzero code that CommonResultCheck did not
		// conclude; the retry dialog is shown and WAIT is returned.
		if (!resultFlag) {
			this.ShowRetryDialog (result);
			return ConnectInformation.ConnectResultType.WAIT;
		} else {
			return ConnectInformation.ConnectResultType.END;
		}
	}

	/*
 	レアガチャ
 	*/
	public void SendRareGatsha( Notify notify, int point, int count )
	{
		UserInfo userInfo = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;

		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "m", 2 );
		wwwForm.Add( "p", point );
		// The ticket count sent is capped by the draw count: with 3 tickets and count 10, "t" is
		// 3.
		wwwForm.Add( "t", Mathf.Min( userInfo.RareGatshaTicket, count ));
		wwwForm.Add( "g", "pay" );

		this.SendGatshaImpl(wwwForm, notify, count);

	}

	/*
	フレンドガチャ
	*/
	public void SendFriendGatsha( Notify notify, int point, int count )
	{
		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "m", 2 );
		wwwForm.Add( "p", point );
		wwwForm.Add( "t", 0 );
		wwwForm.Add( "g", "friend" );

		this.SendGatshaImpl(wwwForm, notify, count);
	}

	public enum EventPayType : int { //int型じゃないといけない
		GRCoin = 0,
		FriendPoint = 1,
		Ticket = 2,
	}

	/*
	イベントガチャ
	 */
	public void SendEventGatsha( Notify notify, int point, int count, EventPayType payType )
	{
		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "m", 2 );

		int paidPoint = 0;
		int eventTicket = 0;
		// Ticket payment sends point as "t" with "p" = 0, while the other types do the reverse. A
		// value outside the enum adds no "g" and sends both fields as 0.
		switch ( payType ) {
			case EventPayType.FriendPoint:
				wwwForm.Add( "g", "eventfriend" );
				paidPoint = point;
				break;
			case EventPayType.GRCoin:
				wwwForm.Add( "g", "eventpay" );
				paidPoint = point;
				break;
			case EventPayType.Ticket:
				wwwForm.Add( "g", "eventticket" );
				eventTicket = point;
				break;
		}
		wwwForm.Add( "p", paidPoint );
		wwwForm.Add( "t", eventTicket );

		this.SendGatshaImpl(wwwForm, notify, count);
	}

	public void SendPremiumGatsha(Notify notify, int point, int count){
		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "m", 2 );
		// Premium draws send point as the ticket field "t", never as "p".
		wwwForm.Add( "p", 0 );
		wwwForm.Add( "t", point );
		wwwForm.Add( "g", "premiumticket" );
		
		this.SendGatshaImpl(wwwForm, notify, count);
	}

	protected void SendGatshaImpl( WWWFormWrapper form, Notify notify, int count )
	{
		this.NotifyEnd = notify;

		GameInfo gameInfo = SingletonMonoBehaviour< CommonObject >.Instance.GameInformation;
		UserInfo userInfo = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;

		// These shared fields are added after the variant fields, so every draw request carries
		// the session key, the count and the three balances.
		form.Add( "e", "m" );
		form.Add( "s", gameInfo.SessionKey );
		form.Add( "c", count );
		form.Add( "FriendPoint", userInfo.FriendPoint );
		form.Add( "GachaTicket", userInfo.RareGatshaTicket );
		form.Add( "AppGRCoin", userInfo.GRCoin );

		this.SendHttp( "roulette.php", form, ReceiveGatsha, true, true, true );
	}

	protected ConnectInformation.ConnectResultType ReceiveGatsha( ConnectResult result )
	{
		// ローカルにログを吐く
		Debug.Log( "result:" + result.ResultText );

		// The callback gets this list, which stays empty unless result code 0 is parsed.
		List< int > creditCardList = new List< int >();

		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS )
		{
			//受信したXMLからデータを取得
			bool resultFlag = false;
			int resultCode = -2;
			DataAccesser accesser = this.MakeAccesserByte( result );
			// If the accesser is null, resultCode stays -2 and resultFlag stays false, so the
			// error dialog shows "-2".
			if(accesser != null){
				resultCode = accesser.GetInt( "result", -1 );
				if( resultCode == 9){ // セッションキー発行失敗
					SessionKeyConnector keyConnector = new SessionKeyConnector();
					keyConnector.SendGetSessionKey( result.TargetConnectInformation );
					return ConnectInformation.ConnectResultType.WAIT;
				}

				// Maintenance is marked handled: the callback still receives an empty list, and
				// the maintenance dialog is shown below.
				if( resultCode == GatshaConnector.ERROR_MAINTENANCE){ // メンテナンス中
					resultFlag = true;
				}

				if( resultCode == 0 ) // 成功
				{
					creditCardList.Clear();
					// The loop reads keys c1 through c10 and skips the -1 fallback for missing
					// keys. If c1, c2 and c5 are present, the list holds those three IDs in that
					// order.
					for( int i = 0; i < 10; ++i )
					{
						string index = string.Format( "{0}", i+1 );
						int cardId = accesser.GetInt( "c"+index, -1 );
						if( cardId != -1 ){
							creditCardList.Add( cardId );
						}
					}

					resultFlag = true;
				}
			}

			// The callback is invoked on every transport success except code 9, including error
			// codes with an empty list, and before any dialog opens.
			if( NotifyEnd != null ){
				NotifyEnd( creditCardList );
			}

			// 処理を失敗したならリトライ画面を表示
			// 結果コードに応じて処理を変える分岐.
			if
			( resultFlag == true )
			{
				if	( resultCode == GatshaConnector.ERROR_MAINTENANCE ){

					CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
					dialogOption.zPosition = -100f;

					CommonDialogController.DialogButtonOption dialogButtonOption = new CommonDialogController.DialogButtonOption();
					dialogButtonOption.Text = "閉じる";
					// The button only closes the dialog; returning true comes from the handler's
					// delegate signature.
					dialogButtonOption.OnPushButton += 
						(CommonDialogController target, CommonDialogController.DialogButtonOption opt) => 
					{
						target.Close();
						return true;
					};
					
					dialogOption.ButtonOptionList.Add( dialogButtonOption );
					
					string serverMessage = "サーバメンテナンス中です";

					CommonObject.OpenCommonDialog( null, serverMessage, dialogOption );
				}
			}
			else
			{
				// The raw result code becomes the dialog text. END is still returned afterward.
				ShowErrorDialog( result , null , string.Format("{0}", resultCode ) );
			}
		}else{
			// 処理を失敗したならリトライ画面を表示

			ShowRetryDialog( result );

			// On transport failure NotifyEnd is never called, and WAIT keeps the connection open
			// for the retry.
			return ConnectInformation.ConnectResultType.WAIT;
		}


		// ConnectInformation.ConnectResultType.WAITは戻り値で使用しているので、
		// 変数は作成していない.
		return ConnectInformation.ConnectResultType.END;
	}

}
