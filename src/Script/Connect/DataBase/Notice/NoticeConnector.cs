/*
 * Asks GetOshiraseDate.php for the latest notice timestamp. The reply handler compares it with the
 * last time the notice page was checked, plays a sound if it is newer and records it. It then
 * reports the result code to NotifyEnd.
 */
using UnityEngine;
using System;

public class NoticeConnector : ConnectorBase {
	//定数
	private const int	NO_ERROR					= 0;								// エラーなし
	private const int	PARAM_ERROR 				= 4;								// パラメータ不正
	private const int	INVITATION_ERROR			= 6;								// 招待失敗
	
	// 定義.
	public delegate void Notify( int result );
	
	public Notify NotifyEnd{ get; protected set; }

	///////////////////////////////////////////////////////////////////////
	// お知らせ日付
	///////////////////////////////////////////////////////////////////////
	protected ConnectInformation.ConnectResultType ReceiveNoticeDate( ConnectResult result )
	{
		
		DataAccesser accesser = null;
		
		// This stays 0 on transport failure, so the callback then receives 0, the same value as
		// success.
		int rt = 0;

		if( result.ResultType == ConnectResult.ResultTypeEnum.SUCCESS ) {

			//受信したXMLからデータを取得
			accesser = this.MakeAccesserByte( result );
			int resultCode = accesser.GetInt( "result", -1 );
			if( resultCode == NO_ERROR ) { 									// エラーなし
				string dateTimeStr = accesser.GetString( "datetime", string.Empty );
				if( dateTimeStr != string.Empty ) {
					// "yyyyMMddHHmmss"
					string dateTime = dateTimeStr; 
					string format = "yyyyMMddHHmmss";
					// The timestamp must match the format exactly. ParseExact throws on any other
					// layout, and a null provider means the current culture.
					DateTime adminDateTime = DateTime.ParseExact( dateTime, format, null );

					UserInfo targetUser = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;
					if( targetUser != null ) {
						// The sound plays only for a strictly newer timestamp, but the timestamp
						// is recorded either way.
						if( Title.NoticePageCheckDateTime < adminDateTime ) {
							GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.INFORMATION, 100, false );	// お知らせに更新があれば効果音を流す。
						}
						Title.SetNoticePageUpdateDateTime( adminDateTime);
					}
				}
			}
			else {
				rt = resultCode;
			}
		}
		
		if( NotifyEnd != null ) {
			NotifyEnd( rt );
		}

		ConnectInformation.ConnectResultType conclusion;
		
		// The conclusion is returned directly; the check flag comes from the connection
		// information that was given to SendHttp.
		CommonResultCheck( accesser, out conclusion , result.TargetConnectInformation.checkFlag );
		
		return conclusion;
		
	}

	public void SendNoticeDate( Notify notify , CommonCheckFlag checkFlag )
	{
		// Noticeの保存
		if( notify != null ) {
			this.NotifyEnd 									= notify;
		}
		
		// パラメータ格納
		WWWFormWrapper wwwForm 								= new WWWFormWrapper();
		wwwForm.Add( "e", "m" );

		this.SendHttp( "GetOshiraseDate.php", wwwForm, ReceiveNoticeDate, false, true, true , checkFlag );
	}

}
