/*
 * Client side of the game server's friend features. Most public Send methods check their
 * arguments, store the caller's callback in a delegate property, build a form whose "m" field
 * picks the server mode, and post it with SendHttp, naming the matching Receive method as the
 * reply handler. SendServerTime posts to a different script. Each Receive method turns the reply
 * into a result code: 0 for success, 1 for a parameter error, 9 for an expired session, other
 * server codes passed through, and -1 when no branch sets it, including a failed HTTP call. It
 * then parses users or horse cards, updates counters on the shared TargetUserInfo where the mode
 * changes them, and invokes the stored callback. The callbacks are shared state: ten request kinds
 * use the one NotifyEnd property, so a later call with a non-null notify replaces the handler that
 * a pending reply will reach.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ConnectResultType = ConnectInformation.ConnectResultType;

/// <summary>
/// 友達関係通信クラス
/// </summary>
public class FriendConnector : ConnectorBase
{
	/// <summary>
	/// 友達一覧に入っているユーザー情報リストをもらう。
	/// </summary>
	/// <param name="result">int result :結果</param>
	/// <param name="userList">List userList :ユーザの個人情報</param>
	/// <param name="pendingList">pendingList :招き中のユーザー情報</param>
	/// <param name="unapprovedList">unapprovedList :承認されていないユーザー情報</param>
	public delegate void NotifyList( int result, List<FriendUserData> userList, List<FriendUserData> pendingList, List<FriendUserData> unapprovedList );
	/// <summary>
	/// Callback for single-list replies. The list is empty on failure and null for the modes that
	/// return no users: count, delete, request, cancel, approval, whip and extend.
	/// </summary>
	public delegate void Notify( int result, List<FriendUserData> userList );
	/// <summary>
	/// Callback for the best-horse reply. On success the list holds one card per slot, seven in
	/// all, with blank cards standing in for empty slots.
	/// </summary>
	public delegate void NotifyBestHorse( int result, List<UserHorseCard> horseList );
	/// <summary>
	/// Callback for the race entry list. The three lists are index-aligned, so entry k of each
	/// describes the same user, horse and first ability.
	/// </summary>
	public delegate void NotifyRaceUserList( int result, List<FriendUserData> userList, List<UserHorseCard> horseCardList, List<int> abilityList );

	/// <summary>ユーザーリスト取得後に実行される関数の定義</summary>
	public NotifyList NotifyListEnd { get; protected set; }

	/// <summary>通信終了後に呼ばれるデリゲート</summary>
	public Notify NotifyEnd { get; protected set; }

	/// <summary>通信終了後に呼ばれるデリゲート:ベストウマ</summary>
	public NotifyBestHorse NotifyBestHorseEnd { get; protected set; }

	/// <summary>通信終了後に呼ばれるデリゲート:サーバー時刻</summary>
	public NotifyServerTime NotifyServerTimeEnd { get; protected set; }
	/// <summary>
	/// Callback for the server-time request. serverTime is the raw svtime string, and it is empty
	/// when the HTTP call failed.
	/// </summary>
	public delegate void NotifyServerTime( int result, string serverTime );

	/// <summary>通信終了後に呼ばれるデリゲート:レース出走馬リスト取得</summary>
	public NotifyRaceUserList NotifyRaceUserListEnd { get; protected set; }

	/// <summary>成功</summary>
	private const int SUCCESS         = 0;
	/// <summary>パラメータエラー</summary>
	private const int PARAMETER_ERROR = 1;
	/// <summary>セッション切れ</summary>
	private const int SESSION_ERROR   = 9;

	/// <summary>
	/// Script that every request in this class posts to, except the server-time request, which uses
	/// its own script.
	/// </summary>
	private const string FRIEND_PHP_FILE = "friend.php";

	/// <summary>
	/// 友達一覧に入っているユーザー情報リストをもらう。
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="notify">通知</param>
	public void SendFriendCatalogStart( GameInfo gameInfo, NotifyList notify )
	{
		// Without GameInfo there is no session key, so the request is dropped after the assertion
		// and no callback is invoked.
		if (gameInfo == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		// A null notify keeps whatever handler an earlier call stored, so the reply may reach that
		// older callback.
		if (notify != null)
		{	// 引数で通知あり
			NotifyListEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "catalog" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		// d is 1 here and 0 in SendFriendListNumStart. Both use catalog mode, and only this
		// handler reads the per-record fields.
		form.Add( "d", "1" );			// 送信するインデックスのタイプ

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendCatalogStart );
	}

	/// <summary>
	/// ユーザー情報受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendCatalogStart( ConnectResult result )
	{
		// All three lists are created up front, so the callback gets empty lists rather than null
		// on an HTTP failure or a non-success result.
		List<FriendUserData> userList        = new List<FriendUserData>();
		List<FriendUserData> pendingList     = new List<FriendUserData>();
		List<FriendUserData> unapprovedList  = new List<FriendUserData>();

		// Stays -1 when the HTTP call failed, and the callback then receives -1.
		int resultGameNo = -1;
		DataAccesser dataAccesser = null;
		// Only an HTTP success is parsed; after that, the server's own result field picks the
		// branch.
		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			dataAccesser = MakeAccesserByte( result );

			// 結果
			int resultNo = dataAccesser.GetInt( "result", -1 );
			if( resultNo == PARAMETER_ERROR )
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if( resultNo == SESSION_ERROR )
			{// セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if( resultNo == SUCCESS )
			{
				// Records use a 1-based key suffix: recordNum 3 means status1 to status3, Name1 to
				// Name3, and so on.
				int recordNumber	= dataAccesser.GetInt( "recordNum"	, 0 );
				int friendNum		= dataAccesser.GetInt( "friendNum"	, 0 );
				int machiNum		= dataAccesser.GetInt( "machiNum"	, 0 );
				Friend.PresentCP	= dataAccesser.GetInt( "eventCP"	, 0 ) == 1 ? true : false; // CPキャンペーン中かどうか
				UserInfo userInfo   = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
				if( userInfo != null )
				{
					// FriendUpdateNum holds friends plus pending entries. With friendNum 4 and
					// machiNum 2, FriendNum becomes 4 and FriendUpdateNum 6, the total that
					// SendFriendListNumStart later compares against.
					userInfo.SetFriendNum( friendNum );
					userInfo.SetFriendUpdateNum( friendNum + machiNum );
				}

				for( int i = 0; i < recordNumber; i++ )
				{
					int status				= dataAccesser.GetInt(		"status"		+ ( i + 1 ), -1 );		// ステータス( 1:保留   2:承認待ち   3:フレンズ   )
					string friendName		= dataAccesser.GetString(	"Name"			+ ( i + 1 ), string.Empty );	// 友達の名前
					string friendID			= dataAccesser.GetString(	"id"			+ ( i + 1 ), string.Empty );	// 友達の招待コード
					int friendLv			= dataAccesser.GetInt(		"lv"			+ ( i + 1 ), 1 );	// 友達の司令レベル
					string friendLast		= dataAccesser.GetString(	"last"			+ ( i + 1 ), string.Empty );	// ログインからの経過時間
					int friendFriend		= dataAccesser.GetInt(		"friend"		+ ( i + 1 ), 0 );	// ユーザーの友達数
					int friendWaku			= dataAccesser.GetInt(		"waku"			+ ( i + 1 ), 0 );	// ユーザーの友達最大数
					int friendWhip			= dataAccesser.GetInt(		"whip"			+ ( i + 1 ), 0 );	// 自分がムチを送った回数
					string friendLastWhip	= dataAccesser.GetString(	"lastwhip"		+ ( i + 1 ), string.Empty );	// ユーザーが最後にムチをもらってからの経過時間
					int friendMedal			= dataAccesser.GetInt(		"medal"			+ ( i + 1 ), 0 );	// ユーザーの取得した賞の数
					// 最大フレンド数は暫定対処として、50固定とする。サーバーからの数値が50を超えていたばあいは50に丸める
					friendWaku				= 50;
					// With the cap at 50, a reported friend count of 63 is stored as 50, and
					// counts up to 50 pass unchanged.
					if( friendFriend > friendWaku )
					{
						friendFriend		= friendWaku;
					}

					// Names arrive as Base64 text of UTF-8 bytes and are decoded here before being
					// stored.
					byte[] bytes			= System.Convert.FromBase64String(friendName);
					friendName				= Encoding.UTF8.GetString(bytes); 

					// Status 3 goes to the friend list with its last-whip value, while statuses 2
					// and 1 store an empty last-whip. Any other status, including the -1 default,
					// is read but not added to any list.
					if( status == 3 )
					{
						if( userList != null )
						{
							userList.Add( new FriendUserData( friendName, friendID, friendLv, friendLast, friendFriend, friendWaku, friendWhip, friendLastWhip, friendMedal ) );
						}
					}
					else if( status == 2 )
					{
						if( unapprovedList != null )
						{
							unapprovedList.Add(new FriendUserData(friendName, friendID, friendLv, friendLast, friendFriend, friendWaku, friendWhip, string.Empty, friendMedal));    // クエリ文を編集するまでは件数は取らない
						}
					}
					else if( status == 1 )
					{
						if( pendingList != null )
						{
							pendingList.Add(new FriendUserData(friendName, friendID, friendLv, friendLast, friendFriend, friendWaku, friendWhip, string.Empty, friendMedal));        // クエリ文を編集するまでは件数は取らない
						}
					}

				}

				resultGameNo = 0;
			}
			else
			{
				resultGameNo = resultNo;
			}
		}

		// The callback runs before CommonResultCheck for every outcome, including a failed HTTP
		// call.
		if( NotifyListEnd != null )
		{
			NotifyListEnd( resultGameNo, userList, pendingList, unapprovedList );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( dataAccesser, out type );

		return type;
	}

	/// <summary>
	/// 友達一覧に入っているユーザー数をもらう。
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="notify">通知</param>
	public void SendFriendListNumStart( GameInfo gameInfo, Notify notify )
	{
		if (gameInfo == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "catalog" );
		form.Add( "e", "m" );
		form.Add( "s", gameInfo.SessionKey );
		// d 0 asks only for counts; the handler reads nothing but friendNum and machiNum.
		form.Add( "d", "0" );

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendListNumStart );
	}

	/// <summary>
	/// 友達一覧数受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendListNumStart( ConnectResult result )
	{
		UserInfo userInfo	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		int resultGameNo	= -1;
		DataAccesser accesser = null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );

			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			// Any non-success reply resets the pending-update counter to 0 before the specific
			// code is handled.
			if( resultNo != SUCCESS )
			{
				userInfo.SetFriendUpdateNum( 0 );
			}
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{// セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == 4)
			{// 獲得できるフレンズ数の最大数オーバー
				// Code 4 sets no result code, so the callback receives -1 rather than 4.
				userInfo.SetFriendUpdateNum( 0 );
			}
			else if (resultNo == SUCCESS)
			{
				int friendNum = accesser.GetInt( "friendNum", 0 );
				int machiNum = accesser.GetInt( "machiNum", 0 );
				// The sound plays only when the server total differs from the stored one. Stored 5
				// with friendNum 4 and machiNum 2 gives 6, so the sound plays and 6 is stored.
				if( userInfo.FriendUpdateNum != friendNum + machiNum )
				{// 更新あり
					GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.INFORMATION, 100, false );
				}
				userInfo.SetFriendUpdateNum( friendNum + machiNum );

				resultGameNo = SUCCESS;
			}
			else
			{
				resultGameNo = resultNo;
			}
		}

		if (NotifyEnd != null)
		{
			// This mode returns no users, so the list argument is null.
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// IDから友達を探す
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="searchID">検索したい相手のID</param>
	/// <param name="notify">通知</param>
	public void SendFriendIdSearchStart( GameInfo gameInfo, string searchID, Notify notify )
	{
		if (gameInfo == null || searchID == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "id" );			// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "id", searchID );	// 検索したい相手のID

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendIdSearchStart );
	}

	/// <summary>
	/// ID検索受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendIdSearchStart( ConnectResult result )
	{
		UserInfo userInfo	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		// Created up front, so the callback always gets a list. It holds at most one user and
		// stays empty unless the match is someone other than the caller.
		List<FriendUserData> friendUserList = new List<FriendUserData>();
		int resultGameNo			= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == 2)
			{// 検索結果がない
				resultGameNo = 2;
			}
			else if (resultNo == SESSION_ERROR)
			{// セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{
				string friendName		= accesser.GetString( "Name"	, string.Empty ); // 友達の名前
				string friendID			= accesser.GetString( "id"		, string.Empty ); // 友達の招待コード
				int    friendLv			= accesser.GetInt(	  "lv"		, 1 ); // 友達の司令レベル
				string friendLast		= accesser.GetString( "last"	, string.Empty ); // ログインからの経過時間
				int    friendFriend		= accesser.GetInt(	  "friend"	, 0 );			// ユーザーの友達数
				int    friendWaku		= accesser.GetInt(	  "waku"	, 0 );		// ユーザーの友達最大数
				int    friendMedal		= accesser.GetInt(	  "medal"	, 0 );		// ユーザーの取得した賞の数
				// 最大フレンド数は暫定対処として、50固定とする。サーバーからの数値が50を超えていたばあいは50に丸める
				friendWaku				= 50;
				if( friendFriend > friendWaku )
				{
					friendFriend		= friendWaku;
				}

				// A search that finds the caller's own invite code still reports success, but with
				// an empty list.
				string userCode			= userInfo.InviteCode;
				if( friendID != userCode )
				{
					// Decoding happens only after the own-code check, so the caller's own record
					// is never decoded.
					byte[] bytes		= System.Convert.FromBase64String(friendName);
					friendName			= Encoding.UTF8.GetString(bytes);
					if (friendUserList != null)
					{
						friendUserList.Add( new FriendUserData( friendName, friendID, friendLv, friendLast, friendFriend, friendWaku, friendMedal ) );
					}
				}

				resultGameNo = resultNo;
			}
			else
			{
				resultGameNo = resultNo;
			}
		}

		if( NotifyEnd != null )
		{
			NotifyEnd( resultGameNo, friendUserList );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// 名前から友達を探す
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="searchName">検索したい相手のユーザー名</param>
	/// <param name="notify">通知</param>
	public void SendFriendNameSearchStart( GameInfo gameInfo, string searchName, Notify notify )
	{
		if (gameInfo == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		// notify was already stored, so a null searchName leaves that callback in place and
		// returns without sending; no callback runs for this call.
		if (searchName == null)
		{
			return;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "name" );			// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "name", searchName );	// 検索したい相手のユーザー名

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendNameSearchStart );
	}

	/// <summary>
	/// 名前で検索受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendNameSearchStart( ConnectResult result )
	{
		UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		List<FriendUserData> friendUserList = new List<FriendUserData>();
		int resultGameNo = -1;
		DataAccesser accesser = null;
		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{// セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{
				// Unlike the catalog, keys here use a 0-based suffix: recordNum 2 reads Name0 and
				// Name1.
				int recordNumber = accesser.GetInt( "recordNum", 0 );
				for (int i = 0; i < recordNumber; i++)
				{
					string friendName	= accesser.GetString(	"Name"	+ i, string.Empty   ); // 友達の名前
					string friendID		= accesser.GetString(	"id"	+ i, string.Empty   ); // 友達の招待コード
					int friendLv		= accesser.GetInt(		"lv"	+ i, 1		       ); // 友達の司令レベル
					string friendLast	= accesser.GetString(	"last"	+ i, string.Empty  ); // ログインからの経過時間
					int friendFriend	= accesser.GetInt(		"friend"+ i, 0		       ); // ユーザーの友達数
					int friendWaku		= accesser.GetInt(		"waku"	+ i, 0		       ); // ユーザーの友達最大数
					int friendMedal		= accesser.GetInt(		"medal"	+ i, 0		       ); // ユーザーの取得した賞の数
					// 最大フレンド数は暫定対処として、50固定とする。サーバーからの数値が50を超えていたばあいは50に丸める
					friendWaku			= 50;
					if( friendFriend > friendWaku )
					{
						friendFriend	= friendWaku;
					}

					// Records whose id matches the caller's invite code are skipped, so the list
					// can be shorter than recordNum.
					string userCode		= userInfo.InviteCode;
					if (friendID != userCode)
					{
						byte[] bytes	= System.Convert.FromBase64String( friendName );
						friendName		= Encoding.UTF8.GetString( bytes );

						if (friendUserList != null)
						{
							friendUserList.Add( new FriendUserData( friendName, friendID, friendLv, friendLast, friendFriend, friendWaku, friendMedal ) );
						}
					}
				}

				// Success is reported even when every record was filtered out, leaving an empty
				// list.
				resultGameNo = SUCCESS;
			}
			else
			{
				resultGameNo = resultNo;
			}
		}

		if (NotifyEnd != null)
		{
			NotifyEnd( resultGameNo, friendUserList );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// おすすめ
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="notify">通知</param>
	public void SendFriendRecommendSearchStart( GameInfo gameInfo, Notify notify )
	{
		if (gameInfo == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "recommend" );			// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendRecommendSearchStart );
	}
	/// <summary>
	/// おすすめのフレンズ受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendRecommendSearchStart( ConnectResult result )
	{
		UserInfo userInfo	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		List<FriendUserData> friendUserList = new List<FriendUserData>();
		int resultGameNo			= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{// セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{
				int recordNumber	= accesser.GetInt( "recordNum", 0 );
				// The caller's invite code is read once before the loop and compared with each
				// record.
				string userCode		= userInfo.InviteCode;
				for (int i = 0; i < recordNumber; i++)
				{
					string friendName	= accesser.GetString(	"Name"	+ i, string.Empty );	// 友達の名前
					string friendID		= accesser.GetString(	"id"	+ i, string.Empty );	// 友達の招待コード
					int friendLv		= accesser.GetInt(		"lv"	+ i, 1 );				// 友達の司令レベル
					string friendLast	= accesser.GetString(	"last"	+ i, string.Empty );	// ログインからの経過時間
					int friendFriend	= accesser.GetInt(		"friend"+ i, 0 );				// ユーザーの友達数
					int friendWaku		= accesser.GetInt(		"waku"	+ i, 0 );				// ユーザーの友達最大数
					int friendMedal		= accesser.GetInt(		"medal"	+ i, 0 );				// ユーザーの取得した賞の数
					// 最大フレンド数は暫定対処として、50固定とする。サーバーからの数値が50を超えていたばあいは50に丸める
					friendWaku			= 50;
					if( friendFriend > friendWaku )
					{
						friendFriend	= friendWaku;
					}

					// Records are dropped before any decoding when they are the caller's own or
					// when the id or the encoded name is empty.
					if( friendID != userCode && friendID != string.Empty && friendName != string.Empty )
					{
						// 別名に半角スペースが入っているとデコードでエラーが出るので除外する
						if( friendName.IndexOf( ' ' ) > 0 )
						{
							// A skipped record adds nothing, so the list can end up shorter than
							// recordNum.
							continue;
						}
						// Base64は4の倍数で繰り上がる
						if (friendName.Length % 4 != 0)
						{
							// Base64 text comes in groups of four characters. A name of length 10
							// fails this test and is skipped instead of reaching FromBase64String,
							// while length 12 passes.
							continue;
						}
						byte[] bytes	= System.Convert.FromBase64String( friendName );
						friendName		= Encoding.UTF8.GetString( bytes );

						if (friendUserList != null)
						{
							friendUserList.Add( new FriendUserData( friendName, friendID, friendLv, friendLast, friendFriend, friendWaku, friendMedal ) );
						}
					}
				}

				// resultNo is SUCCESS in this branch, so the callback receives 0 even when every
				// record was skipped.
				resultGameNo = resultNo;
			}
			else
			{
				resultGameNo = resultNo;
			}
		}

		if( NotifyEnd != null )
		{
			NotifyEnd( resultGameNo, friendUserList );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// 友達削除
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="id">削除したい相手のID</param>
	/// <param name="notify">通知</param>
	public void SendFriendDeleteStart( GameInfo gameInfo, string id, Notify notify )
	{
		if (gameInfo == null || id == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "delete" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "id", id );			// 削除したい相手のID
		// approval 0 is sent with every delete. The approval mode uses the same field with 1 or 0.
		form.Add( "approval", "0" );

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendDeleteStart );
	}

	/// <summary>
	/// 友達削除受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendDeleteStart( ConnectResult result )
	{
		int resultGameNo	= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{   // パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{   // 削除成功
				// フレンド数を減らす
				UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
				if( userInfo != null )
				{
					// On success both counters drop by one. FriendUpdateNum includes friends as
					// well as pending entries, so removing a friend lowers it too.
					userInfo.SetFriendNum( userInfo.FriendNum - 1 );
					userInfo.SetFriendUpdateNum( userInfo.FriendUpdateNum - 1 );
				}
				resultGameNo = resultNo;
			}
		}

		// Server codes other than 0, 1 and 9 have no branch in this handler, so the callback
		// receives -1 for them.
		if (NotifyEnd != null)
		{
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// 友達申請
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="id">申請したい相手のID</param>
	/// <param name="notify">通知</param>
	public void SendFriendRequestStart( GameInfo gameInfo, string id, Notify notify )
	{
		if (gameInfo == null || id == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "friend" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "id", id );			// 申請したい相手のID

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendRequestStart );
	}

	/// <summary>
	/// 友達申請受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendRequestStart( ConnectResult result )
	{
		int resultGameNo	= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{// セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{   // 申請成功
				resultGameNo = SUCCESS;
			}
			else
			{
				resultGameNo = resultNo;
			}
		}

		if (NotifyEnd != null)
		{
			// This mode returns no users, so the list argument is null, as in the other
			// request-state handlers.
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// 友達申請取り下げ
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="id">取り消したい相手のID</param>
	/// <param name="notify">通知</param>
	public void SendFriendRequestCancelStart( GameInfo gameInfo, string id, Notify notify )
	{
		if (gameInfo == null || id == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "cancel" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "id", id );			// 取り消したい相手のID

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendRequestCancelStart );
	}

	/// <summary>
	/// 友達申請取消受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendRequestCancelStart( ConnectResult result )
	{
		int resultGameNo	= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{   // 取消成功
				resultGameNo = SUCCESS;
			}
			else if (resultNo == 2)
			{   // 存在しない。相手が先に承認ボタンを押してしまった
				resultGameNo = 2;
			}
		}

		// Codes other than 0, 1, 2 and 9 leave resultGameNo at -1. Code 2 passes through so the
		// caller can tell a vanished request from an error.
		if (NotifyEnd != null)
		{
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// 友達申請承認
	/// </summary>
	/// <param name="gameInfo">gameInfo</param>
	/// <param name="id">申請してきた相手のID</param>
	/// <param name="approval">受け取った場合は1、断った場合は0</param>
	/// <param name="notify">通知</param>
	public void SendFriendRequestApprovalStart( GameInfo gameInfo, string id, string approval, Notify notify )
	{
		if (gameInfo == null || id == null || approval == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{   // 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "approval" );	// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "id", id );			// 申請してきた相手のID
		form.Add( "approval", approval );	// 受け取った場合は1、断った場合は0

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendRequestApprovalStart );
	}

	/// <summary>
	/// 友達申請承認受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendRequestApprovalStart( ConnectResult result )
	{
		int resultGameNo	= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{   // 申請成功
				// 承認待ちを減らす
				UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
				// Runs on success whether approval was 1 or 0, so a decline lowers the counter
				// just as an accept does.
				userInfo.SetFriendUpdateNum( userInfo.FriendUpdateNum - 1 );
				resultGameNo = SUCCESS;
			}
			else
			{// 失敗
				resultGameNo = resultNo;
			}
		}

		if (NotifyEnd != null)
		{
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// フレンドへムチを送る
	/// </summary>
	/// <param name="gameInfo"></param>
	/// <param name="userInfo"></param>
	/// <param name="id">相手のID</param>
	/// <param name="notify"></param>
	public void SendFriendWhipStart( GameInfo gameInfo, UserInfo userInfo, string id , Notify notify )
	{
		// The UserInfo argument is required because it supplies SendNo for the form.
		if (gameInfo == null || userInfo == null || id == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "whip" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "ReceiveID", id );	// 相手のID
		// SendNo is the local counter sent with each whip. The handler increments it only on
		// success, so a failed send leaves the next request with the same number.
		form.Add( "SendNo", "" + userInfo.SendNo );

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendWhipStart );
	}

	/// <summary>
	/// フレンドへムチを送る受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendWhipStart( ConnectResult result )
	{
		UserInfo userInfo	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		int resultGameNo	= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{   // 送信成功
				// The increment goes to the TargetUserInfo singleton read in this handler, not to
				// the UserInfo passed to the Send method.
				userInfo.SetSendNo( userInfo.SendNo + 1 );
				resultGameNo = SUCCESS;
			}
			else
			{// 失敗
				resultGameNo = resultNo;
			}
		}

		if (NotifyEnd != null)
		{
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// フレンドリスト拡張
	/// </summary>
	/// <param name="gameInfo"></param>
	/// <param name="userInfo"></param>
	/// <param name="notify"></param>
	public void SendFriendExtend( GameInfo gameInfo, UserInfo userInfo, Notify notify )
	{
		if (gameInfo == null || userInfo == null)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "extend" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		// The request sends the change as old and new values: FriendMax 30 and FriendPoint 1200
		// send owaku 30, nwaku 31, oc 1200 and nc 700, a fixed 500 points for one more slot.
		form.Add( "owaku", "" + userInfo.FriendMax );	// フレンド最大数
		form.Add( "nwaku", "" + ( userInfo.FriendMax + 1 ) );	// 新しいフレンド最大数
		form.Add( "oc", "" + userInfo.FriendPoint );	// フレンドポイント
		form.Add( "nc", "" + ( userInfo.FriendPoint - 500 ) );	// 新しいフレンドポイント

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendExtend );
	}

	/// <summary>
	/// フレンドリスト拡張受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendExtend( ConnectResult result )
	{
		UserInfo userInfo	= SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		int resultGameNo	= -1;
		DataAccesser accesser		= null;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{
				// The server returns the resulting values. A missing key reads as -1, and the
				// local value is then kept rather than overwritten.
				int waku = accesser.GetInt( "waku", -1 );
				int point = accesser.GetInt( "c", -1 );
				if (waku != -1)
				{
					userInfo.SetFriendMax( waku );
				}
				if (point != -1)
				{
					userInfo.SetFriendPoint( point );
				}

				resultGameNo = SUCCESS;
			}
			else
			{// 失敗
				resultGameNo = resultNo;
			}
		}

		if (NotifyEnd != null)
		{
			NotifyEnd( resultGameNo, null );
		}

		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// フレンドのベストウマ情報取得
	/// </summary>
	/// <param name="gameInfo"></param>
	/// <param name="userInfo"></param>
	/// <param name="notify"></param>
	public void SendFriendBestHorse( GameInfo gameInfo, UserInfo userInfo, string id, NotifyBestHorse notify )
	{
		// An empty id aborts just like a missing GameInfo or UserInfo, with no request and no
		// callback.
		if (gameInfo == null || userInfo == null || id == string.Empty)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyBestHorseEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "seven" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "id", id );			// ベストウマを取得したいユーザーのID

		SendHttp( FRIEND_PHP_FILE, form, ReceiveFriendBestHorse );
	}

	/// <summary>
	/// フレンドのベストウマ情報受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveFriendBestHorse( ConnectResult result )
	{
		List<UserHorseCard> horseCardList = new List<UserHorseCard>();
		int resultGameNo = -1;
		DataAccesser accesser = null;
		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{
				// ベストウマ カード7枚のIDと能力取得
				for (int i = 1; i <= 7; i++)
				{
					// Slots run from 1 to 7, and the id, lv and ab keys carry the slot number; a
					// missing id reads as -1.
					int id			= accesser.GetInt( "id"	+ i, -1 );
					int level		= accesser.GetInt( "lv"	+ i, -1 );
					string ability	= accesser.GetString( "ab"	+ i, string.Empty );
					List<int> abilityList = new List<int>();
					// ab is a comma-separated list of ability numbers, so "3,5,-1" parses to 3, 5
					// and -1. An empty ab leaves the card's own abilities untouched.
					if( !string.IsNullOrEmpty( ability ) )
					{
						string[] strList = ability.Split( ',' );
						if (strList != null)
						{
							for (int j = 0; j < strList.Length; j++)
							{
								abilityList.Add( int.Parse( strList[j] ) );
							}
						}
					}

					// Every slot adds exactly one card, so a successful reply always yields seven
					// entries in slot order.
					if (id > 0)
					{
						// ユーザーのカードを作る
						UserHorseCard horseCard = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData( id );
						if( horseCard != null )
						{
							// Level and abilities overwrite the values InitCardData built from the
							// card data. -1 entries are dropped, so "3,5,-1" leaves abilities 3
							// and 5.
							horseCard.Level = level;
							// 能力があれば上書きする
							if (abilityList.Count > 0)
							{
								horseCard.AbilityList.Clear();
								for (int j = 0; j < abilityList.Count; j++)
								{
									if (abilityList[j] != -1)
									{
										horseCard.AddAbility( abilityList[j] );
									}
								}
							}

							horseCardList.Add( horseCard );
						}
						else
						{
							// InitCardData returned null for this id, so a blank card keeps the
							// slot count at seven.
							horseCardList.Add( new UserHorseCard() );
						}
					}
					else
					{// IDが-1の場合は、存在していない
						// An id of 0 or -1 also gets a blank card, which holds the slot's position
						// in the list.
						UserHorseCard horseCard = new UserHorseCard();
						horseCardList.Add( horseCard );
					}
				}

				resultGameNo = SUCCESS;
			}
			else
			{// 失敗
				resultGameNo = resultNo;
			}
		}

		if( NotifyBestHorseEnd != null )
		{
			// On failure the list is empty, not seven blanks, because slots are only built inside
			// the success branch.
			NotifyBestHorseEnd( resultGameNo, horseCardList );
		}
        
		ConnectInformation.ConnectResultType type = ConnectInformation.ConnectResultType.END;
		// Http通信の成功判定
		CommonResultCheck( accesser, out type );

		return type;
	}

	/// <summary>
	/// レース出馬馬リスト取得
	/// </summary>
	/// <param name="gameInfo"></param>
	/// <param name="userInfo"></param>
	/// <param name="notify"></param>
	public void SendRaceUserList( GameInfo gameInfo, UserInfo userInfo, string category, NotifyRaceUserList notify )
	{
		if (gameInfo == null || userInfo == null || category == string.Empty)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyRaceUserListEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "ability" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );	// サーバーから受け取ったセッションキー
		form.Add( "cat", category );	// カテゴリ
		// rental is 0 here and 1 in the filtered overload. This overload sends no ability, type or
		// sex filter.
		form.Add( "rental", "0" );
		SendHttp( FRIEND_PHP_FILE, form, ReceiveRaceUserList );
	}

	/// <summary>
	/// 条件を指定してレース出馬馬リスト取得
	/// </summary>
	/// <param name="gameInfo"></param>
	/// <param name="userInfo"></param>
	/// <param name="category"></param>
	/// <param name="ability"></param>
	/// <param name="type"></param>
	/// <param name="sex"></param>
	/// <param name="notify">null OK</param>
	public void SendRaceUserList( GameInfo gameInfo, UserInfo userInfo, 
		string category, int ability, int type, int sex, NotifyRaceUserList notify )
	{
		if (gameInfo == null || userInfo == null || category == string.Empty)
		{	// プラットフォームデータ未初期化
			Assertion.Assert( false );
			return;
		}

		if (notify != null)
		{	// 引数で通知あり
			NotifyRaceUserListEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add( "m", "ability" );		// モード
		form.Add( "e", "m" );			// イベントタイプ
		form.Add( "s", gameInfo.SessionKey );				// サーバーから受け取ったセッションキー
		form.Add( "cat", category );			// カテゴリ
		form.Add( "rental", "1" );
		// For each of ability, type and sex, -1 means no filter and the field is left out of the
		// form. Ability 12, type -1 and sex 2 send id 12 and sex 2 only.
		if (ability != -1)
		{
			form.Add( "id", "" + ability );		// 能力
		}
		if (type != -1)
		{
			form.Add( "type", "" + type );		// 脚質
		}
		if (sex != -1)
		{
			form.Add( "sex", "" + sex );		// 性別
		}
		SendHttp( FRIEND_PHP_FILE, form, ReceiveRaceUserList );
	}

	/// <summary>
	/// レース出馬馬リスト取得受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveRaceUserList( ConnectResult result )
	{
		// The three lists are only ever filled together, so they stay index-aligned for the
		// callback.
		List<FriendUserData>     raceUserList  = new List<FriendUserData>();
		List<UserHorseCard>      raceHorseList = new List<UserHorseCard>();
		List<int>				 abilityList = new List<int>();
		int resultGameNo = -1;
		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			DataAccesser accesser = MakeAccesserByte( result );
			// リザルト
			int resultNo = accesser.GetInt( "result", -1 );
			if (resultNo == PARAMETER_ERROR)
			{// パラメータエラー
				resultGameNo = PARAMETER_ERROR;
			}
			else if (resultNo == SESSION_ERROR)
			{   // セッション切れ
				resultGameNo = SESSION_ERROR;
			}
			else if (resultNo == SUCCESS)
			{
				UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
				int friendNum = accesser.GetInt( "friendNum", 0 );		// ユーザーのフレンド数

				// There are up to ten slots, keyed 1 to 10. Below, the slot index i is compared
				// with friendNum, not the count of entries kept.
				for (int i = 1; i <= 10; i++)
				{
					int id			= accesser.GetInt( "id" + i, -1 );
					int level		= accesser.GetInt( "lv" + i, 0 );
					string abi		= accesser.GetString( "ab" + i, string.Empty );
					string criptId	= accesser.GetString( "u" + i, string.Empty );		// 暗号化された友達ID
					int fieldLevel	= accesser.GetInt( "ul" + i, 1 );					// フィールドレベル
					string last		= accesser.GetString( "la" + i, string.Empty );		// 最終ログイン
					string name		= accesser.GetString( "na" + i, string.Empty );		// 司令名
					int friend		= accesser.GetInt( "f" + i, 0 );					// ユーザーの友達数
					int friendMax	= accesser.GetInt( "fm" + i, 0 );					// ユーザーのフレンド最大数
					int medal		= accesser.GetInt( "medal" + i, 0 );				// ユーザーの取得した賞の数
					/* パラメータに半角スペースが入っているとデコードでエラーが出るので除外する */
					if( name.IndexOf( ' ' ) > 0 )
					{
						// Skipped slots add nothing to any of the three lists.
						continue;
					}
					/* レベルがないときは除外する */
					if (level <= 0)
					{
						// A missing lv reads as 0, so slots without a level are dropped here.
						continue;
					}
					// Contains is not equality: the slot is skipped when u appears anywhere in the
					// caller's invite code. An empty u is contained in every string, so slots
					// without a u value are skipped too.
					if ((userInfo != null) && (userInfo.InviteCode.Contains( criptId ) ) )
					{// 既にログインしているユーザーは除外する
						continue;
					}

					// 最大フレンド数は暫定対処として、50固定とする。サーバーからの数値が50を超えていたばあいは50に丸める
					friendMax					= 50;
					// With the cap at 50, a reported friend count of 63 becomes 50.
					if( friend > friendMax )
					{
						friend = friendMax;
					}

					// 能力リストを作る
					List<int> wkAbilityList = new List<int>();
					if (!string.IsNullOrEmpty( abi ))
					{
						string[] strList = abi.Split( ',' );
						if (strList != null)
						{
							for (int j = 0; j < strList.Length; j++)
							{
								// Each comma-separated ab value becomes one int, so "7,2" yields 7
								// and 2.
								wkAbilityList.Add( int.Parse( strList[j] ) );
							}
						}
					}

					byte[] bytes			= System.Convert.FromBase64String( name );
					name					= Encoding.UTF8.GetString( bytes );
					// ユーザー情報
					FriendUserData userData	= new FriendUserData( name, criptId, fieldLevel, last, friend, friendMax, medal );
					if (userData == null)
					{
						continue;
					}
					// Slots 1 to friendNum are flagged as friends. With friendNum 3, slots 1 to 3
					// are friends and 4 to 10 are not, even if an earlier slot was skipped.
					if( i <= friendNum )
					{
						userData.SetIsFriend( true );
					}
					else
					{
						userData.SetIsFriend( false );
					}

					UserHorseCard horseCard = null;
					// An id of 0 or -1, or an id that InitCardData cannot build, leaves horseCard
					// null, and the check below then drops the whole slot.
					if (id > 0)
					{
						horseCard = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData( id );
						if( horseCard != null )
						{
							horseCard.Level = level;

							// 能力があれば上書きする
							if( wkAbilityList.Count > 0 )
							{
								horseCard.AbilityList.Clear();
								for( int j = 0; j < wkAbilityList.Count; j++ )
								{
									if( wkAbilityList[j] != -1 )
									{
										horseCard.AddAbility( wkAbilityList[j] );
									}
								}
							}
						}
					}

					// An entry is added only when a horse card exists, which keeps the user, card
					// and ability lists the same length.
					if (raceUserList != null && raceHorseList != null && abilityList != null && horseCard != null)
					{
						raceUserList.Add( userData );
						raceHorseList.Add( horseCard );

						// Only the first parsed ability is kept per entry, or -1 when ab was
						// empty; "7,2" adds 7.
						if (wkAbilityList.Count > 0)
						{
							abilityList.Add( wkAbilityList[0] );
						}
						else
						{
							abilityList.Add( -1 );
						}
					}
				}

				resultGameNo = SUCCESS;
			}
			else
			{// 失敗
				resultGameNo = resultNo;
			}
		}

		if( NotifyRaceUserListEnd != null )
		{
			NotifyRaceUserListEnd( resultGameNo, raceUserList, raceHorseList, abilityList );
		}
        
		// No CommonResultCheck follows here: the reply's result type goes unchecked, and END is
		// returned for every outcome.
		return ConnectInformation.ConnectResultType.END;
	}

	/// <summary>
	/// サーバー時間受信
	/// </summary>
	/// <param name="result"></param>
	protected ConnectInformation.ConnectResultType ReceiveServerTime( ConnectResult result )
	{
		int			resultGameNo	= -1;
		string		serverTime		= string.Empty;

		if( result.ResultType == ConnectResultType.HTTP_SUCCESS )
		{
			DataAccesser accesser = MakeAccesserByte( result );
			serverTime	= accesser.GetString( "svtime", string.Empty );	// 日時の取得はタイムゾーンを考慮する為こちらの値を参照する事
			// Any HTTP success counts as result 0, since this handler reads no result field from
			// the reply.
			resultGameNo = 0;
		}

		if( NotifyServerTimeEnd != null )
		{
			NotifyServerTimeEnd( resultGameNo, serverTime );
		}

		return ConnectInformation.ConnectResultType.END;
	}

	/// <summary>
	/// サーバー時間取得
	/// </summary>
	public void SendServerTime( NotifyServerTime notify )
	{
		// A null notify keeps the handler stored by an earlier call, as with the other callbacks.
		if (notify != null)
		{	// 引数で通知あり
			NotifyServerTimeEnd = notify;
		}

		WWWFormWrapper form = new WWWFormWrapper();
		// Only the event type is sent, with no session key, so this request needs no GameInfo.
		form.Add( "e", "m" );			// イベントタイプ

		SendHttp( "GetServerStatus2.php", form, ReceiveServerTime );
	}
}
