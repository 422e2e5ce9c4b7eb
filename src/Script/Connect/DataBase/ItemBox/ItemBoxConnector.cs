/*
 * Sends item-box (present) and serial-code requests to the server and turns the replies into
 * user-state updates and callbacks. Each public Send method stores the caller's delegate in one of
 * three properties, builds a form with the session key and a mode value, and posts it through
 * SendHttp with a matching Receive handler. Each handler parses the reply with MakeAccesserByte,
 * maps the "result" code into rt, updates the shared UserInfo taken from CommonObject, calls the
 * stored delegate, and then lets CommonResultCheck decide the returned connection outcome. Item
 * grants go through AddPresentItem, which routes each item type to a UserInfo mutator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Transport, reply parsing and the shared result check come from ConnectorBase through SendHttp,
/// MakeAccesserByte and CommonResultCheck.
/// </summary>
public class ItemBoxConnector : ConnectorBase {
	//定数
	private const int	SUCCESS					= 0;								// 受信成功
	private const int	PARAM_ERROR 			= 1;								// パラメータ不正
	private const int	SESSION_ERROR			= 9;								// セッションエラー
	
	/// <summary>
	/// The receive loops read ItemTypeID0 through ItemTypeID12, so this bound sets how many type
	/// slots each reply is scanned for.
	/// </summary>
	private const int	ITEM_TYPE_ID_MAX		= 13;								// ItemTypeIDの最大個数
	
	#region ItemBox

	// 定義.
	public delegate void Notify( int result );
	public delegate void NotifyPresentList( int result, List< PresentBar.PresentData > list );
	public delegate void NotifyItemIdList( int result, int recordNum );
	
	/// <summary>
	/// Shared by the count, single-receive, send-present and serial-code requests; a new request of
	/// any of these replaces the stored delegate, and a null notify keeps the previous one.
	/// </summary>
	public Notify NotifyEnd{ get; protected set; }
	public NotifyPresentList NotifyListEnd{ get; protected set; }
	public NotifyItemIdList NotifyItemIdListEnd{ get; protected set; }

	/// <summary>
	/// Handles the catalog reply sent with d=1: stores recordNum in UserInfo as the item-box count,
	/// reads each record's fields, and enriches each entry from GiftItemTable by item ID. The
	/// callback gets rt and the list, which stays empty unless the reply succeeded.
	/// </summary>
	protected ConnectInformation.ConnectResultType ReceiveItemBoxList( ConnectResult result )
	{
		//自身のUserInfo
		UserInfo userInfo 								= SingletonMonoBehaviour < CommonObject > .Instance.TargetUserInfo;
		
		// 受信できたデータ
		List< PresentBar.PresentData > presentList 		= new List< PresentBar.PresentData >();
		
		// Stays null when the transport failed, and is passed to CommonResultCheck in that state.
		DataAccesser accesser 							= null;
		// -1 marks that no result code was mapped, for example after a transport failure.
		int rt 											= -1;
		
		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {
			//受信したXMLからデータを取得
			accesser                                    = this.MakeAccesserByte( result );
			int resultCode                              = accesser.GetInt( "result", -1 );
			if( resultCode == PARAM_ERROR ) {				// パラメータ不正
				rt 										= PARAM_ERROR;
			}
			else if( resultCode == SESSION_ERROR ) {		// セッションキー発行失敗
			}
			else if( resultCode == SUCCESS ) {				// 成功
				// アイテムボックス数
				int recordNum 							= accesser.GetInt( "recordNum", 0 );
				userInfo.SetItemBoxUpdateNum( recordNum );

				bool isDebug 							= true;

				// The table is loaded once per reply, before the loop, so every record is looked
				// up in the same table.
				GiftItemTable giftItemTable = new GiftItemTable();
				giftItemTable.Load( "Table/Share/GiftItem", isDebug );

				// プレゼントリスト
				for( int i = 0; i < recordNum; ++i ) {
					// Keys are 1-based: record i=0 reads SendID1, UserName1, ItemID1 and so on; a
					// missing key yields an empty string or -1.
					string SendId 						= accesser.GetString( "SendID" + ( i + 1 ), string.Empty );
					string UserName						= accesser.GetString( "UserName" + ( i + 1 ), string.Empty );
					string ReceiveID     				= accesser.GetString( "ReceiveID" + ( i + 1 ), string.Empty );
					int SendNo                          = accesser.GetInt( "SendNo" + ( i + 1 ), -1 );
					int ItemId    					    = accesser.GetInt( "ItemID" + ( i + 1 ), -1 );
					
					string Expiration                   = accesser.GetString( "Distribution" + ( i + 1 ), string.Empty );

					string Distribution                 = accesser.GetString( "Expiration" + ( i + 1 ), string.Empty );
					// Only the date part is kept: dashes become slashes and everything after the
					// first space is dropped, so "A-B-C t" becomes "A/B/C". Split always returns
					// at least one element, so dateList[0] exists.
					if( Distribution != string.Empty ) {
						Distribution                    = Distribution.Replace( "-", "/" );
						string[] dateList 				= Distribution.Split( ' ' );
						if( dateList != null && dateList.Length >= 1 ) {
							Distribution 				= dateList[ 0 ];
						}
					}

					// プレゼントデータ加工
					if( presentList != null ) {
						PresentBar.PresentData presentData    = new PresentBar.PresentData( SendId, UserName, ReceiveID, SendNo, ItemId, Expiration );
						// The item type, value, title and text all come from the gift table keyed
						// by ItemId, not from the reply.
						presentData.SetPresentData( string.Empty, giftItemTable.GetItemTypeID( ItemId ), ItemId, giftItemTable.GetItemValue( ItemId ), giftItemTable.GetTitle( ItemId ), giftItemTable.GetText( ItemId ), Distribution );
						presentList.Add( presentData );
					}
				}
				// Success is reported even when recordNum is 0, in which case the callback gets an
				// empty list.
				rt 										= SUCCESS;
			}
			else {
				// Unrecognised codes are passed through unchanged so the callback can tell them
				// apart.
				rt 										= resultCode;
			}
		}
		
		// The callback runs before CommonResultCheck, so it sees rt before the connection outcome
		// is decided.
		if( NotifyListEnd != null ) {
			NotifyListEnd( rt, presentList );
		}
		
		ConnectInformation.ConnectResultType conclusion     = ConnectInformation.ConnectResultType.END;
		CommonResultCheck( accesser, out conclusion );

		return conclusion;
	}
	
	/// <summary>
	/// Handles the catalog reply sent with d=0, which carries only the item-box count, and plays a
	/// notification sound when the count differs from the stored one.
	/// </summary>
	protected ConnectInformation.ConnectResultType ReceiveItemBoxRecordNum( ConnectResult result )
	{
		//自身のUserInfo
		UserInfo userInfo   = SingletonMonoBehaviour < CommonObject > .Instance.TargetUserInfo;

		DataAccesser accesser 							= null;
		int rt 											= -1;
		
		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {
			//受信したXMLからデータを取得
			accesser                                    = this.MakeAccesserByte( result );
			int resultCode                              = accesser.GetInt( "result", -1 );
			// The previous count is captured and the stored count reset to 0 before the code is
			// checked, so any non-success reply leaves the stored count at 0.
			int prevNum                                 = userInfo.ItemBoxUpdateNum;
			userInfo.SetItemBoxUpdateNum(0);
			if( resultCode == PARAM_ERROR ) {				// パラメータ不正
				rt 										= PARAM_ERROR;
			}
			else if( resultCode == SESSION_ERROR ) {		// セッションキー発行失敗
				rt 										= SESSION_ERROR;
			}
			else if( resultCode == SUCCESS ) {				// 成功
				// アイテムボックス数
				int recordNum 							= accesser.GetInt( "recordNum", 0 );

				// Any change plays the sound: stored 3 and received 5 plays it, stored 3 and
				// received 3 does not. After a failed poll has reset the count to 0, the next
				// nonzero reply plays it again.
				if( prevNum != recordNum ) {
					GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.INFORMATION, 100, false );	// アイテムボックスに通知があれば効果音を流す。
				}
				userInfo.SetItemBoxUpdateNum( recordNum );
				Debug.Log( "アイテムボックス数 = " + recordNum );
				
				rt 										= SUCCESS;
			}
			else {
				rt 										= resultCode;
			}
		}
		
		if( NotifyEnd != null ) {
			NotifyEnd( rt );
		}
		
		ConnectInformation.ConnectResultType conclusion     = ConnectInformation.ConnectResultType.END;
		CommonResultCheck( accesser, out conclusion );
		
		return conclusion;
	}
	
	/// <summary>
	/// Handles a single "get" reply and applies every granted item to UserInfo through
	/// AddPresentItem before calling NotifyEnd.
	/// </summary>
	protected ConnectInformation.ConnectResultType ReceiveItemBoxReceive( ConnectResult result )
	{
		int rt 											= -1;
		DataAccesser accesser 							= null;
		
		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {
			//受信したXMLからデータを取得
			accesser                          = this.MakeAccesserByte( result );
			int resultCode                    = accesser.GetInt( "result", -1 );
			if( resultCode == PARAM_ERROR )  {      				// パラメータ不正
				rt 										= PARAM_ERROR;
			}
			else if( resultCode == SESSION_ERROR ) {				// セッションキー発行失敗
				rt 										= SESSION_ERROR;
			}
			else if( resultCode == SUCCESS ) {						// 成功
				// receive atention
				for( int i = 0; i < ITEM_TYPE_ID_MAX; ++i ) {
					string ItemTypeStr                  = accesser.GetString( "ItemTypeID" + i, string.Empty );
					if( ItemTypeStr == string.Empty ) {
						continue;
					}

					// For example "1.500" gives RecNum 1 and ItemValue 500.
					string[] itemValueStr               = ItemTypeStr.Split( '.' );
					if( itemValueStr == null ) {
						continue;
					}
					int RecNum                          = 0;
					int ItemValue                       = 0;
					if( itemValueStr[ 0 ] != string.Empty ) {
						RecNum                          = int.Parse( itemValueStr[ 0 ] );					// アイテム個数
					}
					if( itemValueStr[ 1 ] != string.Empty ) {
						ItemValue                       = int.Parse( itemValueStr[ 1 ] );					// アイテムの値
					}

					// 馬カードだったら足りない
					if( i == 0 ) {
						if( RecNum > 0 ) {
							for( int j=0; j < itemValueStr.Length - 1; ++j ) {
								AddPresentItem( i, int.Parse( itemValueStr[ 1 + j ] ) );
							}
						}
					}
					else {
						// Other types add ItemValue once whenever RecNum is positive: "3.50" adds
						// 50 a single time, not three times.
						if( RecNum > 0 ) {
							// UserInfoに追加.
							AddPresentItem( i, ItemValue );
						}
					}
				}
				rt 										= SUCCESS;
			}
			else {
				rt 										= resultCode;
			}
		}
		
		if( NotifyEnd != null ) {
			NotifyEnd( rt );
		}
		
		ConnectInformation.ConnectResultType conclusion     = ConnectInformation.ConnectResultType.END;
		CommonResultCheck( accesser, out conclusion );
		
		return conclusion;
	}
	
	/// <summary>
	/// Handles the "all" reply with the same per-type parsing as the single receive, and also sums
	/// RecNum across all types for the callback.
	/// </summary>
	protected ConnectInformation.ConnectResultType ReceiveItemBoxReceiveAll( ConnectResult result )
	{
		int rt 											= -1;
		int totalNum 									= 0;
		DataAccesser accesser 							= null;
		
		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {
			//受信したXMLからデータを取得
			accesser                          = this.MakeAccesserByte( result );
			int resultCode                    = accesser.GetInt( "result", -1 );
			if( resultCode == PARAM_ERROR )  {      				// パラメータ不正
				rt 										= PARAM_ERROR;
			}
			else if( resultCode == SESSION_ERROR ) {				// セッションキー発行失敗
				rt 										= SESSION_ERROR;
			}
			else if( resultCode == SUCCESS ) {						// 成功
				// receive atention
				for( int i = 0; i < ITEM_TYPE_ID_MAX; ++i ) {
					string ItemTypeStr                  = accesser.GetString( "ItemTypeID" + i, string.Empty );
					if( ItemTypeStr == string.Empty ) {
						continue;
					}
					
					string[] itemValueStr               = ItemTypeStr.Split( '.' );
					if( itemValueStr == null ) {
						continue;
					}
					int RecNum                          = 0;
					int ItemValue                       = 0;
					if( itemValueStr[ 0 ] != string.Empty ) {
						RecNum                          = int.Parse( itemValueStr[ 0 ] );					// アイテム個数
					}
					if( itemValueStr[ 1 ] != string.Empty ) {
						ItemValue                       = int.Parse( itemValueStr[ 1 ] );					// アイテムの値
					}
					
					// 馬カードだったら足りない
					if( i == 0 ) {
						if( RecNum > 0 ) {
							// For example ItemTypeID0 "2.101.102" and ItemTypeID7 "1.50" give
							// totalNum 3.
							totalNum 					+= RecNum;
							for( int j=0; j < itemValueStr.Length - 1; ++j ) {
								AddPresentItem( i, int.Parse( itemValueStr[ 1 + j ] ) );	
							}
						}
					}
					else {
						if( RecNum > 0 ) {
							// UserInfoに追加.
							AddPresentItem( i, ItemValue );
							totalNum 					+= RecNum;
						}
					}
				}
				rt 										= SUCCESS;
			}
			else {
				rt 										= resultCode;
			}
		}
		
		// totalNum stays 0 on any failure, so the callback receives 0 with a non-success rt.
		if( NotifyItemIdListEnd != null ) {
			NotifyItemIdListEnd( rt, totalNum );
		}
		
		ConnectInformation.ConnectResultType conclusion     = ConnectInformation.ConnectResultType.END;
		CommonResultCheck( accesser, out conclusion );
		
		return conclusion;
	}

	/// <summary>
	/// Handles the reply to a present sent by this user. It maps codes 0 to 4 and 9 into rt without
	/// changing UserInfo; any other code leaves rt at -1.
	/// </summary>
	protected ConnectInformation.ConnectResultType ReceiveItemPresent( ConnectResult result )
	{
		DataAccesser accesser 							= null;
		int rt 											= -1;
		
		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {
			//受信したXMLからデータを取得
			accesser                                    = this.MakeAccesserByte( result );
			int resultCode                              = accesser.GetInt( "result", -1 );
			if( resultCode == PARAM_ERROR ) {				// パラメータが不正
				rt 										= PARAM_ERROR;
			}
			else if( resultCode == 2 ) {					// 送受信No差異
				rt 										= 2;
			}
			else if( resultCode == 3 ) {					// 贈る個数が足りない
				rt 										= 3;
			}
			else if( resultCode == 4 ) {					// 送れない商品
				rt 										= 4;
			}
			else if( resultCode == SESSION_ERROR ) {		// セッションキー発行失敗
				rt 										= SESSION_ERROR;
			}
			else if( resultCode == 0 ) {					// 成功
				rt 										= 0;
			}
		}
		
		if( NotifyEnd != null ) {
			NotifyEnd( rt );
		}
		
		ConnectInformation.ConnectResultType conclusion     = ConnectInformation.ConnectResultType.END;
		CommonResultCheck( accesser, out conclusion );
		
		return conclusion;
	}

	/// <summary>
	/// Handles the serial-code reply; on success and on code 2 it advances UserInfo.SendNo, which
	/// SendSerialCode sends with the next request.
	/// </summary>
	protected ConnectInformation.ConnectResultType ReceiveSerialCode( ConnectResult result )
	{
		//自身のUserInfo
		UserInfo userInfo                               = SingletonMonoBehaviour < CommonObject > .Instance.TargetUserInfo;
		int rt 											= -1;
		DataAccesser accesser 							= null;
		
		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {
			//受信したXMLからデータを取得
			accesser                                    = this.MakeAccesserByte( result );
			int resultCode                              = accesser.GetInt( "result", -1 );
			if( resultCode == PARAM_ERROR ) {				// パラメータ不正
				rt 										= PARAM_ERROR;
			}
			else if( resultCode == 2 ) {					// 送受信No差異
				// Code 2 also advances the number, so a retry sends SendNo+1 rather than the value
				// that was just refused.
				if( userInfo != null ) {
					userInfo.SetSendNo( userInfo.SendNo + 1 );	// 送受信Noプラス1
				}
				rt 										= 2;
			}
			else if( resultCode == 3 ) {					// シリアル必須
				rt 										= 3;
			}
			else if( resultCode == 4 ) {					// このシリアルコードは存在しません
				rt 										= 4;
			}
			else if( resultCode == SESSION_ERROR ) {		// セッションキー発行失敗
				rt 										= SESSION_ERROR;
			}
			else if( resultCode == 0 ) {                    // 成功
				if( userInfo != null ) {
					userInfo.SetSendNo( userInfo.SendNo + 1 );	// 送受信Noプラス1
				}
				rt 										= 0;
			}
		}
		
		if( NotifyEnd != null ) {
			NotifyEnd( rt );
		}
		
		ConnectInformation.ConnectResultType conclusion     = ConnectInformation.ConnectResultType.END;
		CommonResultCheck( accesser, out conclusion );
		
		return conclusion;
	}

	/// <summary>
	/// Requests the full present list (d=1); the reply goes to ReceiveItemBoxList and then to the
	/// given list callback.
	/// </summary>
	public void SendItemBoxList( GameInfo gameInfo, NotifyPresentList notify )
	{
		// With no gameInfo the method asserts and returns without sending, so the callback is
		// neither stored nor called.
		if( gameInfo == null ) {
			Assertion.Assert( false );
			return;
		}
		// Noticeの保存
		if( notify != null ) {
			this.NotifyListEnd 							= notify;
		}
		
		// パラメータ格納
		WWWFormWrapper wwwForm 							= new WWWFormWrapper();
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", gameInfo.SessionKey );
		wwwForm.Add( "m", "catalog" );
		wwwForm.Add( "d", "1" );

		this.SendHttp( "present.php", wwwForm, ReceiveItemBoxList, true );
	}

	/// <summary>
	/// Requests only the item-box count (d=0); the reply goes to ReceiveItemBoxRecordNum.
	/// </summary>
	public void SendItemBoxRecordNum( GameInfo gameInfo, Notify notify )
	{
		// Noticeの保存
		if( notify != null ) {
			this.NotifyEnd 								= notify;
		}
		
		// パラメータ格納
		WWWFormWrapper wwwForm 							= new WWWFormWrapper();
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", gameInfo.SessionKey );
		wwwForm.Add( "m", "catalog" );
		wwwForm.Add( "d", "0" );

		this.SendHttp( "present.php", wwwForm, ReceiveItemBoxRecordNum, true );
	}

	/// <summary>
	/// Asks the server to hand over one present identified by sender ID, send number and item ID;
	/// the reply goes to ReceiveItemBoxReceive.
	/// </summary>
	public void SendItemBoxReceive( GameInfo gameInfo, string SendId, int SendNo, int ItemId, Notify notify )
	{
		if( gameInfo == null ) {
			Assertion.Assert( false );
			return;
		}
		// Noticeの保存
		if( notify != null ) {
			this.NotifyEnd                  			= notify;
		}

		// パラメータ格納
		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", gameInfo.SessionKey );
		wwwForm.Add( "m", "get" );
		wwwForm.Add( "SendID", SendId );
		// The numbers are sent as decimal strings made by concatenation with an empty string.
		wwwForm.Add( "SendNo", string.Empty + SendNo );
		wwwForm.Add( "ItemID", string.Empty + ItemId );
		
		this.SendHttp( "present.php", wwwForm, ReceiveItemBoxReceive, true );
	}
	
	/// <summary>
	/// Asks for every present at once with mode "all"; the reply goes to ReceiveItemBoxReceiveAll,
	/// which reports the total item count.
	/// </summary>
	public void SendItemBoxReceiveAll( GameInfo gameInfo, NotifyItemIdList notify )
	{
		if( gameInfo == null ) {
			Assertion.Assert( false );
			return;
		}
		// Noticeの保存
		if( notify != null ) {
			this.NotifyItemIdListEnd                  	= notify;
		}
		
		// パラメータ格納
		WWWFormWrapper wwwForm = new WWWFormWrapper();
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", gameInfo.SessionKey );
		wwwForm.Add( "m", "all" );
		
		this.SendHttp( "present.php", wwwForm, ReceiveItemBoxReceiveAll, true );
	}

	/// <summary>
	/// Sends mode "self" with the item ID and Countid as SendNo; the reply goes to
	/// ReceiveItemPresent.
	/// </summary>
	public void SendItemPresentStart( GameInfo gameInfo, long Countid, int itemId, Notify notify )
	{
		if( gameInfo == null ) {
			Assertion.Assert( false );
			return;
		}
		// Noticeの保存
		if( notify != null ) {
			this.NotifyEnd                  			= notify;
		}
		
		// パラメータ格納
		WWWFormWrapper wwwForm 							= new WWWFormWrapper();
		wwwForm.Add( "m", "self" );
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", gameInfo.SessionKey );
		wwwForm.Add( "ItemID", itemId );
		wwwForm.Add( "SendNo", string.Empty + Countid );
		
		this.SendHttp( "present.php", wwwForm, ReceiveItemPresent, true );
	}
	
	/// <summary>
	/// Both gameInfo and userInfo are required, because the request carries userInfo.SendNo
	/// alongside the campaign value cp and the code.
	/// </summary>
	public void SendSerialCode( GameInfo gameInfo, UserInfo userInfo, string cp, string code, Notify notify )
	{
		if( gameInfo == null || userInfo == null ) {
			Assertion.Assert( false );
			return;
		}
		// Noticeの保存
		if( notify != null ) {
			this.NotifyEnd 								= notify;
		}
		
		// パラメータ格納
		WWWFormWrapper wwwForm 							= new WWWFormWrapper();
		wwwForm.Add( "m", "serial" );
		wwwForm.Add( "e", "m" );
		wwwForm.Add( "s", gameInfo.SessionKey );
		wwwForm.Add( "SendNo", userInfo.SendNo.ToString() );
		wwwForm.Add( "cp", cp );
		wwwForm.Add( "c", code );

		// Serial codes go to option.php, unlike the item-box requests, which all use present.php.
		this.SendHttp( "option.php", wwwForm, ReceiveSerialCode, true );
	}







	// プレゼントアイテムをUserInfoに反映する.
	private void AddPresentItem( int typeId, int itemValue )
	{
		// 不正なら、追加しない.
		if( typeId < 0 || typeId > ITEM_TYPE_ID_MAX ) {
			// Negative type IDs are dropped without effect.
			return;
		}
		
		// Negative values are dropped too, so a -1 default read from a reply never reaches
		// UserInfo.
		if( itemValue < 0 ) {
			return;
		}
		
		// Both singletons are read on every call; if either is missing, nothing is added.
		UserInfo userInfo    = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;
		GameInfo gameInfo    = SingletonMonoBehaviour< CommonObject >.Instance.GameInformation;
		if( userInfo == null || gameInfo == null ) {
			return;
		}
		
		// The type ID selects the UserInfo mutator. Types 1 and 10 both add whips, with 0 and 1 as
		// the first argument, and type 0 turns the value into a horse card.
		switch( typeId ) {
		// get_item
		case 1 :			// おまけ(鞭)
			userInfo.AddWhip( 0, itemValue );
			break;
		case 2 :			// おまけ(薬)
			break;
		case 3 :			// おまけ(金)
			break;
		case 4 :			// カード枠拡張
			userInfo.AddCardListSize( itemValue );
			break;
		case 5 :			// フレンド枠拡張
			userInfo.AddFriendMax( itemValue );
			break;
		case 6 :			// スタミナ増加薬
			userInfo.StaminaMedicineAdd( itemValue );
			break;
		case 7 :			// GRコイン
			userInfo.AddGRCoin( itemValue );
			break;
		case 8 :			// ガチャチケット
			userInfo.AddRareGatshaTicket( itemValue );
			break;
		case 9 :			// フレンドポイント
			userInfo.AddFriendPoint( itemValue );
			break;
		case 0 :            // 通常競走馬
			//馬カードIDからカードデータを作成する
			UserHorseCard card = gameInfo.InitCardData( itemValue );
			if( card != null ) {
				//作成したカードをもらった事にする(コチラは作成済みカードなのでセットし直す)
				userInfo.SetCardData( card, true );
			}
			break;
		case 10 :           // 鞭(100) アイテムボックスからはない
			userInfo.AddWhip( 1, itemValue );
			break;
			
		case 11 :           // プレミアムチケット
			// ガチャチケットとかが用意されたら、送受信開始時点で扱いを追加する.
			UnityEngine.Debug.Log( "premium");
			break;
		case 12 :           // イベントガチャチケット
			// ガチャチケットとかが用意されたら、送受信開始時点で扱いを追加する.
			UnityEngine.Debug.Log( "event");
			break;
		}
	}

	#endregion
	


}
