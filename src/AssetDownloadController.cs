/*
 * Downloads, caches and loads asset bundles, then prepares game and user data, as a state machine
 * that stateUpdater advances from Update every frame. The main path runs StartAssetDownload, which
 * stores the target scene and callback statically and switches to the "Download" scene, where
 * Start calls StartDownload. That flow fetches the asset table, unpacks it in StateLoadAssetTable
 * and compares it in StateCheckAsset with the version list saved in PlayerPrefs. It then loads
 * cached bundles, downloads the rest and saves the updated list. StateEndProcess then loads data
 * and chains session key, pending receipts and push registration before the notify callback
 * receives the next scene name. Stage and banner flows start from their own methods and end by
 * setting IsCompleteDownload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using State;

/// <summary>
/// Each public Start method hands a fresh first state to stateUpdater; states move on with setNext,
/// mostly from connector callbacks, and a state that calls setNext(null) ends the flow.
/// </summary>
public class AssetDownloadController : MonoBehaviour
{
	//アセットファイル情報テーブル名
	protected const string bannerTableName = "BannerAssetTable.unity3d";						//バナーファイル情報テーブル名
	/// <summary>
	/// Server-side file name of the bundle that holds the asset table; it is fetched before any
	/// other asset in the main flow.
	/// </summary>
	protected const string assetTableName = "AssetTable.unity3d";								//ファイル情報テーブル名
	/// <summary>
	/// Asset name loaded out of the table bundle by StateLoadAssetTable to get the raw table bytes.
	/// </summary>
	protected const string assetTablePath = "AssetTable/asset";									//ファイル情報テーブル内ファイルパス
	/// <summary>
	/// PlayerPrefs key under which LoadVersionTableFromFile and SaveVersionTableToFile keep the
	/// local version list shared by the main and stage flows.
	/// </summary>
	public const string assetTableLocalDataKey = "AssetDownloadController_LocalData";
	protected const string bannerTablePath = "BannerAssetTable/banner";							//バナーファイル情報テーブル内ファイルパス
	protected const string bannerTableLocalDataKey = "BannerDownloadController_LocalData";

	//ダウンロード情報種別
	protected enum DownloadType
	{
		/// <summary>
		/// The values are compared as ints against VersionInfo.type. StateCheckAsset skips
		/// STAGE_DOWNLOAD and DOWNLOAD_LOAD_BEFORE_RACE entries, queues DOWNLOADONLY_NOLOAD entries
		/// for the no-cache download, and treats any other value as NORMAL_DOWNLOAD.
		/// </summary>
		NORMAL_DOWNLOAD = 0,																	//通常
		STAGE_DOWNLOAD,																			//ステージデータ
		DOWNLOADONLY_NOLOAD,																	//ダウンロードしてキャッシュに保存のみ（一括で実行する時用）
		DOWNLOAD_LOAD_BEFORE_RACE,																//レース前に最後にダウンロード
	};

	//ダウンロード先情報
	protected class VersionInfo
	{
		/// <summary>
		/// One row of a version list, keyed by file name. An empty address means no fetch has been
		/// recorded for this version, so the entry is treated as needing a download.
		/// </summary>
		public VersionInfo( string name, int ver, string addressValue, int typeValue )
		{
			filename = name;
			version = ver;
			address = addressValue;
			type = typeValue;
		}

		/// <summary>
		/// After construction, this is how code outside VersionInfo changes a field. Fetch
		/// callbacks pass the URL from the ConnectResult, which is then persisted with the list.
		/// </summary>
		public void SetAddress( string url )
		{
			address = url;
		}

		//プロパティ
		public string filename {
			get;
			protected set;
		}
		public int version {
			get;
			protected set;
		}
		public string address {
			get;
			protected set;
		}
		public int type {
			get;
			protected set;
		}
	};

	//状態
	protected AssetBundleConnector connector = new AssetBundleConnector();
	/// <summary>
	/// Holds the running state for this controller. Update forwards to it every frame, so a state's
	/// update only runs while this component is active.
	/// </summary>
	protected StateUpdater<AssetDownloadController> stateUpdater = new StateUpdater<AssetDownloadController>();

	//ダウンロード完了通知用delegate
	public delegate void NotifyResult( string nextSceneName );
	//ダウンロードステージ通知用delegate
	public delegate void NotifyResultByStage();

	//シーンチェンジ用
	protected static string NextSceneNameStatic = string.Empty;
	/// <summary>
	/// Static so the scene name and callback set before SceneChanger.ChangeScene can still be read
	/// by Start after the "Download" scene loads. Start clears both once used.
	/// </summary>
	protected static NotifyResult notifyStatic = null;

	/// <summary>
	/// Default used when StartDownload is called directly rather than through StartAssetDownload.
	/// </summary>
	protected string NextSceneName = "HomeScreen";
	protected NotifyResult notify;
	/// <summary>
	/// Chooses what EndPrepareLoad does: either load user and game data and run the session key,
	/// receipt and push chain, or notify straight away.
	/// </summary>
	protected bool isLoadWhenEnd;

	//ダウンロードが完了したかどうか
	public bool IsCompleteDownload {
		get;
		protected set;
	}

	//=====================================================================================
	// 静的メソッド
	//=====================================================================================
	//最初のアセットバンドルダウンロード用
	public static void StartAssetDownload( string sceneName, NotifyResult notifyMethod = null )
	{
		// Only records the request. The actual download starts in Start of the controller in the
		// "Download" scene.
		NextSceneNameStatic = sceneName;
		notifyStatic = notifyMethod;
		SceneChanger.ChangeScene(sceneName:"Download");
	}

	//=====================================================================================
	// パブリック関数
	//=====================================================================================
	//=====================================================================================
	// 初期化
	//=====================================================================================
	private void Start()
	{
		// An empty static name means no request is pending, so the controller stays idle until one
		// of the public Start methods is called.
		if(!string.IsNullOrEmpty(NextSceneNameStatic)){
			NextSceneName = NextSceneNameStatic;
			// Cleared right away so another Start cannot pick up the same request a second time.
			NextSceneNameStatic = string.Empty;
			string identify;
			// Whether save data exists decides isLoadWhenEnd. The identifier returned by
			// IsExistSaveData is not used here.
			StartDownload( notifyStatic, UserInfo.IsExistSaveData( out identify ) );
			notifyStatic = null;
		}
	}
	//=====================================================================================
	// 毎フレーム処理
	// 変更結果、いかなるStateにも所属せず、stateUpdaterのみでState管理することに変更！
	//=====================================================================================
	private void Update ()
	{
		// This is the only place the state machine ticks. States that wait on callbacks leave
		// their update empty or inherited.
		stateUpdater.update (this);
	}

	//=====================================================================================
	// ダウンロード開始
	// 汎用
	//=====================================================================================
	public void StartDownload( NotifyResult notifymethod, bool isLoadWhenEndValue )
	{
		// The order matters: the callback and flag are stored before loaded bundles and tables are
		// cleared, and only then does the table download state begin.
		IsCompleteDownload = false;
		notify = notifymethod;
		isLoadWhenEnd = isLoadWhenEndValue;
		ClearResourceBeforeLoad();
		stateUpdater.initialize( new StateDownloadAssetTable() );
	}
	//=====================================================================================
	// ダウンロード開始
	// ステージ用
	//=====================================================================================
	public void StartStageDownload( string identify )
	{
		Debug.Log ("StartStageDownload[" + identify + "]");
		// Forwards to StartStageLoad, which sets IsCompleteDownload back to false and enters
		// StateLoadStage.
		IsCompleteDownload = true;
		StartStageLoad(identify);
	}
	//=====================================================================================
	// ステージのロードのみ
	//=====================================================================================
	public void StartStageLoad( string identify )
	{
		IsCompleteDownload = false;
		// Replaces whatever state is running with the stage-only load path; it does not clear
		// other resources first.
		stateUpdater.initialize( new StateLoadStage( identify ) );
	}
	//=====================================================================================
	// バナーダウンロード開始
	//=====================================================================================
	public void StartBannerDownload()
	{
		IsCompleteDownload = false;
		stateUpdater.initialize( new StateDownloadBannerTable() );
	}
	//=====================================================================================
	// バナーのダウンロード中断
	//=====================================================================================
	public void AbortBannerDownload()
	{
		// Aborts the shared connection object on CommonObject, whichever request is currently
		// using it.
		SingletonMonoBehaviour<CommonObject>.Instance.WWWObject.AbortConnect ();
	}
	//=====================================================================================
	// アセットファイルバージョン番号取得
	//=====================================================================================
	public void StartGetAssetTableVersion( AssetBundleConnector.NotifyVersion notifyVersion )
	{
		// Asks for the server version of the asset table, with the result delivered through
		// notifyVersion.
		connector.SendGetAssetFileVersion( assetTableName, notifyVersion );
	}
	//=====================================================================================
	// アセットファイルテーブル（アセットの名前とバージョンを含んだテーブル）ダウンロード
	//=====================================================================================
	public void StartDownloadAssetTable( int targetVersion, AssetBundleConnector.NotifyData notify )
	{
		// Fetches the table to local storage. StateDownloadAssetTable passes 0 as targetVersion.
		connector.SendGetAssetFilePathToLocal( assetTableName, targetVersion, notify, ConnectorBase.CommonCheckFlag.JUMP );
	}
	//=====================================================================================
	// アセットファイル
	//=====================================================================================
	public void StartAssetFile( string filename, int targetVersion, AssetBundleConnector.NotifyData notify, ConnectorBase.CommonCheckFlag checkFlag )
	{
		// Fetches a named file to local storage. The banner table is requested through this
		// method.
		connector.SendGetAssetFilePathToLocal( filename, targetVersion, notify, checkFlag );
	}
	//=====================================================================================
	// アセットバンドル
	//=====================================================================================
	public void StartAssetBundle( string filename, int targetVersion, AssetBundleConnector.NotifyData notify, ConnectorBase.CommonCheckFlag checkFlag )
	{
		// Fetches a named bundle into the cache. StateCheckAsset uses it for entries with no
		// cached copy, and StateDownloadBanner for entries with no address.
		connector.SendGetAssetFilePathToCache( filename, targetVersion, notify, checkFlag );
	}
	//=====================================================================================
	// アセットバンドル（URL指定）
	//=====================================================================================
	public void StartAssetBundleByURL( string url, string filename, int targetVersion, AssetBundleConnector.NotifyData notify, ConnectorBase.CommonCheckFlag checkFlag )
	{
		// Loads a bundle from a known URL. The connector's result carries the final URL, which
		// callers record with SetAddress.
		connector.SendGetAssetFileToCache( url, filename, targetVersion, notify, checkFlag );
	}
	//=====================================================================================
	// アセットバンドル メモリ操作しない
	//=====================================================================================
	public void StartAssetBundleNoCache( string filename, int targetVersion, AssetBundleConnector.NotifyData notify, ConnectorBase.CommonCheckFlag checkFlag )
	{
			// Makes the same connector call as StartAssetFile. It is used for DOWNLOADONLY_NOLOAD
			// entries and for stage re-downloads.
			connector.SendGetAssetFilePathToLocal( filename, targetVersion, notify, checkFlag );
	}
	//=====================================================================================
	// ステージ単一ダウンロード終了
	//=====================================================================================
	public void EndStageDownload()
	{
		// Called from StateEndStageProcess; it only marks the flow complete.
		Debug.Log ("endstagedownload");
		IsCompleteDownload = true;
	}
	public void EndBannerDownload()
	{
		Debug.Log ("endbannerdownload");
		IsCompleteDownload = true;
	}
	/// <summary>
	/// Set by the two loader coroutines and read by IsSetupComplete. EndAllDownload resets both
	/// before starting the coroutines.
	/// </summary>
	private volatile bool bCoroutineLoadGameInfo;
	private volatile bool bCoroutineLoadUserInfo;

	IEnumerator CoroutineLoadGameInfo()
	{
		// LoadBinary runs before the first yield, so in Unity the flag is already set by the time
		// StartCoroutine returns.
		if( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null ) 
			SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.LoadBinary();

		bCoroutineLoadGameInfo = true;
		yield return null;
	}
	IEnumerator CoroutineLoadUserInfo()
	{
		if( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null ) 
			SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.LoadBinary();

		bCoroutineLoadUserInfo = true;
		yield return null;
	}

	public bool IsSetupComplete()
	{
		// True only after both loader coroutines have run their load step. StateEndProcess polls
		// this before calling EndPrepareLoad.
		if( bCoroutineLoadGameInfo && bCoroutineLoadUserInfo ) return true;
		return false;
	}
	//=====================================================================================
	// ダウンロード終了
	//=====================================================================================
	public void EndAllDownload()
	{
		// Runs on entering StateEndProcess: it marks completion, loads card profiles, starts both
		// binary loaders and then sets up atlases.
		Debug.Log ("endalldownload");
		IsCompleteDownload = true;
		if( SingletonMonoBehaviour<CommonObject>.Instance != null ){
			if( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null ) 
				SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.LoadCardProfileBinary();
		}
		// Both flags must be cleared before StartCoroutine, because each coroutine sets its flag
		// synchronously; clearing them afterwards would leave IsSetupComplete false for good.
		bCoroutineLoadGameInfo = false;
		bCoroutineLoadUserInfo = false;
		// The coroutines are started by method name, so the string has to match the method name
		// exactly.
		StartCoroutine ("CoroutineLoadGameInfo");
		Debug.Log ("call StartCoroutine CoroutineLoadStage");
		StartCoroutine ("CoroutineLoadUserInfo");
		Debug.Log ("call StartCoroutine CoroutineLoadStage");

		// The atlas is loaded only when CommonObject's GameObject carries an AtlasSetter, and the
		// menu mode atlas setter is created only in that case.
		AtlasSetter atlasSetter = SingletonMonoBehaviour<CommonObject>.Instance.gameObject.GetComponent<AtlasSetter> ();
		if( atlasSetter != null ){
			atlasSetter.Load();
			CommonObject.CreateMenuModeAtlasSetter();
		}
	}

	public void EndPrepareLoad()
	{
		// With save data, each object runs Load before LoadAfterSetup, and the user's card list is
		// linked to game information only when both objects exist. The chain then continues
		// asynchronously through the session key request.
		if (isLoadWhenEnd) {
			if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null) {
				SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Load ();
				SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.LoadAfterSetup ();
			}
			if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null) {
				SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.Load ();
				SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.LoadAfterSetup ();
			}
			if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null) {
				SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.SwitchToUserCardList (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo); 
			}

			// Runs whenever isLoadWhenEnd is set, including when either object was null above.
			SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MergeCardDirectory( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation );

			SingletonMonoBehaviour<CommonObject>.Instance.CheckDayChange ();

			SessionKeyConnector sessionKeyConnector = new SessionKeyConnector ();
			// EndReceiveSessionKey continues the chain. Notify is not called until the push step
			// finishes.
			sessionKeyConnector.SendGetSessionKey (EndReceiveSessionKey);
		} else {
			// Without save data, nothing is loaded and the callback gets the next scene name right
			// away.
			Notify (NextSceneName);
		}
		// Runs in both branches: the check time held in memory is copied to the stored property.
		SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.LastAssetVersionCheckTime = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.LastAssetVersionCheckTimeOnMemory;
	}

	/// <summary>
	/// The result string is not inspected. The receipt step runs first; if receipts are still
	/// unsent, the push step waits for EndNoSendReceiptProcess, so it starts exactly once on either
	/// path.
	/// </summary>
	protected void EndReceiveSessionKey( string result )
	{
		Debug.Log ("EndReceiveSessionKey");
		bool isExecuteNext = true;
		PaymentObject paymentObject = SingletonMonoBehaviour<CommonObject>.Instance.Payment;
		if( paymentObject != null ){
			paymentObject.ResumeReceipt();
			if (paymentObject.IsExistNoSendReceipt () ) {
				Debug.Log ("ExistNoSendReceipt");
				isExecuteNext = false;
				paymentObject.StartSendReceipt (EndNoSendReceiptProcess);
			}
		}

		if (isExecuteNext) {
			StartSendPushNotificationKey ();
		}
	}

	/// <summary>
	/// A true return from RegisterPushBySetting means EndReceivePushNotificationKey will later
	/// deliver the notification; on false, notification happens here.
	/// </summary>
	protected void StartSendPushNotificationKey()
	{
		Debug.Log ("StartSendPushNotificationKey");
		bool isExecuteNext = true;
		if (SingletonMonoBehaviour<CommonObject>.Instance.RegisterPushBySetting(EndReceivePushNotificationKey)) {
			isExecuteNext = false;
		}
		if( isExecuteNext ) {
			Notify (NextSceneName);
		}
	}

	protected void EndReceivePushNotificationKey()
	{
		Notify (NextSceneName);
	}

	/// <summary>
	/// The success flag is not checked. The returned coin count is applied and the chain moves on
	/// to the push step.
	/// </summary>
	protected void EndNoSendReceiptProcess( bool success, int coin )
	{
		Debug.Log ("add grcoin: coin");
		SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.UpdateGRCoin( coin );
		StartSendPushNotificationKey ();
	}
	//=====================================================================================
	// 通知処理
	//=====================================================================================
	public void Notify( string nextSceneName )
	{
		// With no callback set, the flow simply ends after a warning. The table error path calls
		// this with an empty scene name.
		if (notify == null) {
			Debug.LogWarning ("notify method is null. ok?");
			return;
		}
		notify (nextSceneName);
	}

	//=====================================================================================
	// リソースロード前クリア
	//=====================================================================================
	protected void ClearResourceBeforeLoad()
	{
		// Unloads every asset bundle and resets the singleton tables, so data built from earlier
		// bundles is dropped and rebuilt from the new download.
		ResourceLoader.ClearAllAssetBundle();
		HorseTable.ResetInstance();
		JockeyTable.ResetInstance();
		KeibajyoTable.ResetInstance();
		CourseTable.ResetInstance();
		RaceTable.ResetInstance();
		FreeHandy.ResetInstance();
	}

	//=====================================================================================
	// ローカルアセット情報ロード
	// 注意：現在セーブ方式はレガシー手法
	//=====================================================================================
	protected static List<VersionInfo> LoadVersionTableFromFile( string dataKey )
	{
		// Reads MessagePack bytes from PlayerPrefs into a map of file name to string fields.
		// Missing or empty data gives an empty list, and any exception in this block raises an
		// assertion and also gives an empty list.
		Dictionary<string, object> loadedDictionary = null;
		try
		{
			DeliveryDataForBytes deliveryData = new DeliveryDataForBytes( PlayerPrefsUtility.GetBinary( dataKey ) );
			MsgPackDeserializer deserializer = new MsgPackDeserializer();

			if( deliveryData.bytes != null && deliveryData.bytes.Length > 0 ){
				loadedDictionary = deserializer.Deserialize( deliveryData ) as Dictionary<string, object>;
			}
		}
		catch (System.Exception e)
		{
			Assertion.AssertMessage( false, "e:" + e.Message);
		}

		List<VersionInfo> localVersionInfoList = new List<VersionInfo>();
		if( loadedDictionary != null ){
			foreach( KeyValuePair<string, object> objpair in loadedDictionary ){
				Dictionary<string, object> descript = objpair.Value as Dictionary<string, object>;
				if( descript != null ){
					int version = 0;
					// A value that is not a string becomes null, and TryParse fails on it, giving
					// 0. For example, a stored "version" of "7" gives 7, while a missing value or
					// a non-numeric value gives 0.
					if (!int.TryParse( descript[ "version" ] as string, out version ) ) {
						version = 0;
					}
					int type = 0;
					if (!int.TryParse( descript[ "type" ] as string, out type ) ) {
						type = 0;
					}
					VersionInfo info = new VersionInfo( objpair.Key, version, descript[ "address" ] as string, type );
					localVersionInfoList.Add( info );
				}
			}
		}

		// Never returns null, only a possibly empty list.
		return localVersionInfoList;
	}

	//=====================================================================================
	// ローカルアセット情報セーブ
	//=====================================================================================
	protected static void SaveVersionTableToFile( List<VersionInfo> versionList, string dataKey )
	{
		// Each entry is stored as file name mapped to string values for version, address and type,
		// matching what LoadVersionTableFromFile parses. A duplicate file name makes
		// Dictionary.Add throw, and a null list overwrites the key with an empty map.
		Dictionary<string, object> saveDictionary = new Dictionary<string, object>();

		if( versionList != null ){
			for( int i = 0; i < versionList.Count; i++ ){
				Dictionary<string, string> innerDictionary = new Dictionary<string, string>();
				VersionInfo versionInfo = versionList [i];
				innerDictionary.Add( "version", versionInfo.version.ToString() );
				innerDictionary.Add( "address", versionInfo.address );
				innerDictionary.Add( "type", versionInfo.type.ToString() );
				saveDictionary.Add( versionInfo.filename, innerDictionary );
			}
		}

		DeliveryData deliveryData = null;
		MsgPackSerializer msgpackSerializer = new MsgPackSerializer();
		msgpackSerializer.Serialize( saveDictionary, out deliveryData );
		PlayerPrefsUtility.SetBinary( dataKey, deliveryData.bytes );
	}

	//=====================================================================================
	// ファイル情報から必要なバージョン情報リスト作成
	//=====================================================================================
	protected static List<VersionInfo> GetTargetVersionInfo( AssetTable serverTable, List<VersionInfo> localList )
	{
		// Builds the list to keep for this run from the server table. Local entries whose name is
		// not in the server table are left out, which RemoveIfDisusedAsset relies on.
		List<VersionInfo> targetList = new List<VersionInfo>();

		List<AssetTable.Element> serverElements = serverTable.elements;
		for( int i = 0; i < serverElements.Count; i++ ){
			AssetTable.Element element = serverElements[ i ];

			//ダミーまたは名前がないものは退避リソースなのでスキップ
			if (string.IsNullOrEmpty (element.name) || element.name.Equals ("dummy")) {
				continue;
			}
		
			// With no local list, every entry gets an empty address and type 0, so every entry
			// counts as not yet fetched.
			if( localList == null ){
				VersionInfo versionInfo = new VersionInfo( element.name, element.version, string.Empty, 0 );
				targetList.Add( versionInfo );
			}else{
				// Only the first local entry with the same name is considered. For example, if the
				// server has v5 type 0 and the local list has v5 type 0, the local address is kept
				// and no fetch is needed; if the local list has v4, the address becomes empty and
				// the file is queued for download.
				bool isExistLocalData = true;
				for( int j = 0; j < localList.Count; j++ ){
					VersionInfo localInfo = localList[ j ];
					if( element.name.Equals( localInfo.filename ) ){
						if (element.version == localInfo.version && element.type == localInfo.type) {
							isExistLocalData = false;
							VersionInfo versionInfo = new VersionInfo( element.name, element.version, localInfo.address, element.type );
							targetList.Add( versionInfo );
						}
						break;
					}
				}
				if( isExistLocalData ){
					VersionInfo versionInfo = new VersionInfo( element.name, element.version, string.Empty, element.type );
					targetList.Add( versionInfo );
				}
			}
		}

		return targetList;
	}

	//=====================================================================================
	// リストから除外されたリソースに対してアセットバンドルをアンロード（実ファイルはそのままで）
	//=====================================================================================
	protected static void RemoveIfDisusedAsset( List<VersionInfo> usedList, List<VersionInfo> localList )
	{
		// Checks each local entry against the used list by file name and removes those absent from
		// it. Entries whose version changed are still in the used list and are not removed here.
		if (localList != null ) {
			foreach( VersionInfo versionInfo in localList ){
				VersionInfo localInfo = versionInfo;
				VersionInfo info = usedList.Find( (VersionInfo obj) =>{ return localInfo.filename.Equals( obj.filename ); } );
				if( info == null ){
					ResourceLoader.RemoveAssetFile( localInfo.filename );
				}
			}
		}
	}

	//=====================================================================================
	// StateDownloadAssetTable
	// #63206対処用  StateVersionCheckからバージョン番号取得処理だけ分離
	// #63471対処用 テーブルのbyte[]なし末尾NULLをなくしたので、StateLoadAsetTableでの状態遷移になった
	//=====================================================================================
	protected class StateDownloadAssetTable : State<AssetDownloadController>
	{
		/// <summary>
		/// First state of the main flow. It fetches the table bundle and hands its bytes to
		/// StateLoadAssetTable.
		/// </summary>
		protected AssetDownloadController controller;
		protected int downloadedTableVersion;

		public override void enter (AssetDownloadController context) {
			Debug.Log ("start download assetversiontable");
			// The connecting screen stays open until the table callback arrives.
			CommonObject.OpenConnectingScreen();
			controller = context;
			controller.StartDownloadAssetTable( 0, new AssetBundleConnector.NotifyData( EndDownloadAssetTable ) );
		}
		protected void EndDownloadAssetTable( bool existError, ConnectResult result )
		{
			CommonObject.CloseConnectingScreen();
			Debug.Log ("end download assetversiontable:" + existError + " " + downloadedTableVersion );
			// On error, the callback gets an empty scene name and no next state is set, so the
			// machine stays in this state.
			if (existError) {
				//致命的エラー発生
				controller.Notify(string.Empty);
			} else {
				CommonObject.OpenWaitingScreen();
				setNext ( new StateLoadAssetTable( result.ResultByte, GetNextState, assetTablePath ) );
			}
		}
		
		State<AssetDownloadController> GetNextState( byte[] result ) 
		{
			return new StateCheckAsset( result ); 
		}
	}


	//=====================================================================================
	// StateLoadAssetTable
	// テーブル用
	//=====================================================================================
	protected class StateLoadAssetTable : State<AssetDownloadController>
	{
		/// <summary>
		/// Lets one table loader serve both the asset and banner flows: the caller supplies the
		/// state that consumes the table bytes.
		/// </summary>
		public delegate State<AssetDownloadController> DelegateGetNextState( byte[] result );
		private AssetBundleCreateRequest request;
		private DelegateGetNextState nextStateMethod;
		private string assetTableName;

		public StateLoadAssetTable( byte[] bytes, DelegateGetNextState method, string tablePath )
		{
			// Starts building the bundle from memory as soon as the state is constructed; update
			// then polls the request.
			request = AssetBundle.CreateFromMemory( bytes );
			if( method == null ){
				Debug.LogError( "delegate is null" );
			}
			nextStateMethod = method;
			assetTableName = tablePath;
		}
		public override void update (AssetDownloadController context)
		{
			// Once the request is done, the table TextAsset is read and the bundle is unloaded
			// with false, which releases the bundle but keeps the loaded asset usable while its
			// bytes go to the next state.
			if( request.isDone ){
				TextAsset tableAsset = ( TextAsset )request.assetBundle.Load( assetTableName );
				request.assetBundle.Unload( false );
				setNext ( nextStateMethod( tableAsset.bytes ) );
			}
		}
	}

	//=====================================================================================
	// StateCheckAsset
	//=====================================================================================
	protected class StateCheckAsset : State<AssetDownloadController>
	{
		protected AssetDownloadController controller;
		protected int currentTargetIndex;
		protected List<VersionInfo> targetVersionInfoList;
		protected VersionInfo currentVersionInfo;
		protected AssetTable serverTable;
		/// <summary>
		/// Three work lists: bundles to download into the cache, files to fetch with the no-cache
		/// call, and bundles whose recorded URL is already cached and only need loading.
		/// </summary>
		protected Queue<VersionInfo> targetDownloadInfoQueue = new Queue<VersionInfo>();
		protected Queue<VersionInfo> targetNoCacheDownloadInfoQueue = new Queue<VersionInfo>();
		protected Queue<VersionInfo> targetLoadingInfoQueue = new Queue<VersionInfo>();

		/// <summary>
		/// Leaves serverTable null. StateDownloadStage builds through this constructor and replaces
		/// enter, so it never reads the table.
		/// </summary>
		public StateCheckAsset()
		{
			serverTable = null;
		}
		public StateCheckAsset( byte[] bytes )
		{
			serverTable = new AssetTable("Asset");
			serverTable.LoadFromByte( bytes );
		}
		
		/// <summary>
		/// Compares the table with the saved list, removes files no longer listed, sorts entries
		/// into the queues by type and recorded address, and starts with the loading queue.
		/// </summary>
		public override void enter (AssetDownloadController context) {
			controller = context;
			List<VersionInfo> localList = LoadVersionTableFromFile( assetTableLocalDataKey );
			targetVersionInfoList = GetTargetVersionInfo( serverTable, localList );
			RemoveIfDisusedAsset( targetVersionInfoList, localList );

			targetDownloadInfoQueue.Clear();
			targetNoCacheDownloadInfoQueue.Clear();
			if (targetVersionInfoList != null) {
				foreach (VersionInfo versionInfo in targetVersionInfoList) {
					switch (versionInfo.type) {
					case ( int )DownloadType.STAGE_DOWNLOAD:
					case ( int )DownloadType.DOWNLOAD_LOAD_BEFORE_RACE:
						break;
					case ( int )DownloadType.DOWNLOADONLY_NOLOAD:
						if (string.IsNullOrEmpty (versionInfo.address)) {
							targetNoCacheDownloadInfoQueue.Enqueue ( versionInfo );
						}
						break;
					default:
						if (string.IsNullOrEmpty (versionInfo.address)) {
							targetDownloadInfoQueue.Enqueue (versionInfo);
						} else if (Caching.IsVersionCached (versionInfo.address, versionInfo.version)) {
							targetLoadingInfoQueue.Enqueue (versionInfo);
						} else {
							targetDownloadInfoQueue.Enqueue (versionInfo);
						}
						break;
					}
				}
			}
			StartLoading();
		}

		protected bool IsExistsNextLoading()
		{
			if (targetLoadingInfoQueue == null)
				return false;
			return targetLoadingInfoQueue.Count > 0 ;
		}
		protected bool IsExistsNextDownload()
		{
			if (targetDownloadInfoQueue == null)
				return false;
			return targetDownloadInfoQueue.Count > 0;
		}
		protected bool IsExistsNextNoCacheDownload()
		{
			if (targetNoCacheDownloadInfoQueue == null)
				return false;
			return targetNoCacheDownloadInfoQueue.Count > 0;
		}

		//ロード中にURLがリダイレクトされて古いままになる問題がさらに発生するかもしれないのでチェックする
		protected bool StartNextLoading()
		{
			if (IsExistsNextLoading ()) {
				VersionInfo versionInfo = targetLoadingInfoQueue.Dequeue ();
				currentVersionInfo = versionInfo;
				controller.StartAssetBundleByURL (versionInfo.address, versionInfo.filename, versionInfo.version, new AssetBundleConnector.NotifyData (EndLoadingAssetBundle), ConnectorBase.CommonCheckFlag.JUMP);
				return true;
			}
			return false;
		}
		/// <summary>
		/// existsError is not consulted. The result URL is recorded, and when the loading queue is
		/// empty the download phase begins.
		/// </summary>
		protected void EndLoadingAssetBundle( bool existsError, ConnectResult result )
		{
			if (currentVersionInfo != null) {
				currentVersionInfo.SetAddress (result.TargetConnectInformation.url);
			}
			if (!StartNextLoading()) {
				StartDownload();
			}
		}
		protected bool StartNextDownload()
		{
			if (IsExistsNextDownload ()) {
				VersionInfo versionInfo = targetDownloadInfoQueue.Dequeue ();
				currentVersionInfo = versionInfo;
				controller.StartAssetBundle (versionInfo.filename, versionInfo.version, new AssetBundleConnector.NotifyData (EndDownloadAssetBundle), ConnectorBase.CommonCheckFlag.JUMP);
				return true;
			}
			if (IsExistsNextNoCacheDownload ()) {
				VersionInfo versionInfo = targetNoCacheDownloadInfoQueue.Dequeue ();
				currentVersionInfo = versionInfo;
				controller.StartAssetBundleNoCache (versionInfo.filename, versionInfo.version, new AssetBundleConnector.NotifyData (EndDownloadAssetBundle), ConnectorBase.CommonCheckFlag.JUMP);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Each finished download moves the progress count forward and records the result URL. When
		/// both download queues are empty, the state ends.
		/// </summary>
		protected void EndDownloadAssetBundle( bool existsError, ConnectResult result )
		{
			if (currentVersionInfo != null) {
				currentVersionInfo.SetAddress (result.TargetConnectInformation.url);
			}
			CommonObject.AddCurrentDownloadNum();
			if (!StartNextDownload()) {
				EndState ();
			}
		}
		protected void StartLoading()
		{
			if (StartNextLoading ()) {
			} else {
				StartDownload ();
			}
		}
		protected void StartDownload()
		{
			if (IsExistsNextDownload () ||IsExistsNextNoCacheDownload() ) {
				CommonObject.CloseWaitingScreen();
				CommonObject.OpenDownloadingScreen();
				// The maximum counts both download queues before any is dequeued; for example, 3
				// normal and 2 no-cache entries give SetDownloadMax(5).
				int downloadCnt = targetDownloadInfoQueue == null ? 0 : targetDownloadInfoQueue.Count;
				downloadCnt += targetNoCacheDownloadInfoQueue == null ? 0 : targetNoCacheDownloadInfoQueue.Count;
				CommonObject.SetDownloadMax( downloadCnt );
				if (StartNextDownload ()) {
				}else{
					EndState();
				}
			} else {
				EndState ();
			}
		}
		protected void EndState()
		{
			CommonObject.CloseConnectingScreen();
			CommonObject.CloseDownloadingScreen();
			CommonObject.OpenWaitingScreen();
			// The whole target list is saved, with the URLs set by the callbacks. On the next run,
			// GetTargetVersionInfo keeps those addresses, while stage-type entries with a new
			// version are saved with an empty address.
			SaveVersionTableToFile( targetVersionInfoList, assetTableLocalDataKey );
			setNext(new StateEndProcess());
		}
	}

	//=====================================================================================
	// StateDownloadStage
	// ステージだけダウンロード
	//=====================================================================================
	protected class StateDownloadStage : StateCheckAsset
	{
		private string identify;
		private List<VersionInfo> localVersionInfoList;

		public StateDownloadStage( string identifyValue )
		{
			identify = identifyValue;
		}

		/// <summary>
		/// Looks for the first local entry whose name contains "Stage_" plus the identifier and
		/// ".unity3d". It drops that bundle from ResourceLoader and fetches it into the cache with
		/// its own connector, and with no match it ends the stage flow.
		/// </summary>
		public override void enter (AssetDownloadController context) {
			string targetFilename = "Stage_" + identify;
			localVersionInfoList = LoadVersionTableFromFile( assetTableLocalDataKey );
			currentVersionInfo = localVersionInfoList.Find( ( VersionInfo obj) => { if( obj.filename.Contains( targetFilename + ".unity3d") ){ return true; } return false;} );
			if (currentVersionInfo != null) {
				ResourceLoader.ClearAssetBundle( targetFilename );
				AssetBundleConnector connector = new AssetBundleConnector();
				connector.SendGetAssetFilePathToCache( currentVersionInfo.filename, currentVersionInfo.version, Receive, ConnectorBase.CommonCheckFlag.JUMP );
			} else {
				setNext(new StateEndStageProcess());
			}
		}
		public override void update (AssetDownloadController context) {}
		public override void exit (AssetDownloadController context) {}

		/// <summary>
		/// Records the URL and saves the local list only when a result is present, and moves to the
		/// end state either way.
		/// </summary>
		protected void Receive( bool existsError, ConnectResult result )
		{
			if (currentVersionInfo != null && result != null) {
				currentVersionInfo.SetAddress( result.TargetConnectInformation.url );
				SaveVersionTableToFile( localVersionInfoList, assetTableLocalDataKey );
			}
			setNext( new StateEndStageProcess() );
		}
	}

	//=====================================================================================
	// StateLoadStage
	// ステージだけ読み込み
	//=====================================================================================
	protected class StateLoadStage : State<AssetDownloadController>
	{
		private string identify;
		private List<VersionInfo> localVersionInfoList;

		protected AssetDownloadController controller;
		protected VersionInfo currentVersionInfo;

		public StateLoadStage( string identifyValue )
		{
			identify = identifyValue;
		}

		/// <summary>
		/// Takes the entry whose name exactly matches and whose type is DOWNLOAD_LOAD_BEFORE_RACE
		/// or DOWNLOADONLY_NOLOAD. The loop does not stop early, so the last match wins.
		/// </summary>
		public override void enter (AssetDownloadController context) {
			controller = context;
			string targetFilename = "Stage_" + identify;
			localVersionInfoList = LoadVersionTableFromFile( assetTableLocalDataKey );

			bool isFound = false;
			if( localVersionInfoList != null ) {
				foreach (VersionInfo versionInfo in localVersionInfoList) {
					if (versionInfo.filename.Equals (targetFilename + ".unity3d")) {
						switch (versionInfo.type) {
						case (int)DownloadType.DOWNLOAD_LOAD_BEFORE_RACE:
						case (int)DownloadType.DOWNLOADONLY_NOLOAD:
							currentVersionInfo = versionInfo;
							isFound = true;
							break;
						}
					}
				}
			}

			if (isFound) {
				bool isRetryDownload = false;
				// An empty address means this version was never fetched, so the file is downloaded
				// before loading is tried.
				if (currentVersionInfo != null && string.IsNullOrEmpty (currentVersionInfo.address)) {
					isRetryDownload = true;
				} else {
					// A true return means an async load has started and Notify will decide what
					// follows; false falls through to a re-download.
					if (ResourceLoader.LoadAssetFileAsync (targetFilename + ".unity3d", new ResourceLoader.NotifyAssetBundleLoadEnd (Notify))) {
						return;
					} else if (currentVersionInfo != null) {
						isRetryDownload = true;
					}
				}
				if (isRetryDownload) {
					controller.StartAssetBundleNoCache (currentVersionInfo.filename, currentVersionInfo.version, new AssetBundleConnector.NotifyData (EndDownloadAssetBundle), ConnectorBase.CommonCheckFlag.NOJUMP);
					return;
				}
			}
			setNext(new StateEndStageProcess());
		}
		public override void update (AssetDownloadController context) {}
		public override void exit (AssetDownloadController context) {}

		/// <summary>
		/// On a failed load, currentVersionInfo decides between ending and downloading again.
		/// EndDownloadAssetBundle clears it after a successful fetch, so each failure path
		/// downloads at most once more.
		/// </summary>
		protected void Notify( bool result, string bundleName )
		{
			if( result ) {
				setNext(new StateEndStageProcess());
			} else {
				Debug.LogWarning( "[not found stage asset]" );
				if( currentVersionInfo == null ){
					Debug.Log( "[move next to StateEndStageProcess]" );
					setNext(new StateEndStageProcess());
				}else{
					Debug.Log( "[re-download stage]" + currentVersionInfo.filename );
					controller.StartAssetBundleNoCache( currentVersionInfo.filename, currentVersionInfo.version, new AssetBundleConnector.NotifyData( EndDownloadAssetBundle ), ConnectorBase.CommonCheckFlag.NOJUMP );
				}
			}
		}
		protected void EndDownloadAssetBundle( bool existsError, ConnectResult result )
		{
			// The URL is recorded and saved only after a fetch without error and a load that
			// started. Clearing currentVersionInfo afterwards makes a later failed Notify end the
			// flow rather than retry.
			if( !existsError && ResourceLoader.LoadAssetFileAsync( currentVersionInfo.filename, new ResourceLoader.NotifyAssetBundleLoadEnd( Notify ) ) ){
				currentVersionInfo.SetAddress( result.TargetConnectInformation.url );
				SaveVersionTableToFile( localVersionInfoList, assetTableLocalDataKey );
				currentVersionInfo = null;
				return;
			}
			//ステージ読み込みに失敗した場合は単純にステージ処理を終了する
			setNext(new StateEndStageProcess());
		}
	}


	//=====================================================================================
	// バナーダウンロード途中、中断される可能性を考慮して、控え用に実装する
	// StateDownloadBannerTable
	//=====================================================================================
	protected class StateDownloadBannerTable : State<AssetDownloadController>
	{
		public override void enter (AssetDownloadController context) {
			Debug.Log ("start download bannerversiontable");
			// Fetches the banner table with the NOJUMP flag. Receive branches on the result type
			// instead of on existsError.
			context.StartAssetFile( bannerTableName, 0, new AssetBundleConnector.NotifyData( Receive ), ConnectorBase.CommonCheckFlag.NOJUMP );
		}
		public override void update (AssetDownloadController context) {}
		public override void exit (AssetDownloadController context) {}

		protected void Receive( bool existsError, ConnectResult result )
		{
			switch (result.ResultType)
			{
				// Only a JUMP result carries on to unpacking the table. Any other result ends the
				// banner flow without downloading banners.
				case ConnectResult.ResultTypeCode.JUMP:
					// 継続処理
					setNext ( new StateLoadAssetTable( result.ResultByte, GetNextState, bannerTablePath ) );
					break;
				default:
					// バナー処理終了
					setNext ( new StateEndBannerProcess() );
					break;
			}
		}

		/// <summary>
		/// Once the banner table bundle is unpacked, its bytes build the banner download state.
		/// </summary>
		State<AssetDownloadController> GetNextState( byte[] result ) 
		{
			return new StateDownloadBanner( result );
		}
	}


	//=====================================================================================
	// バナーダウンロード途中、中断される可能性を考慮して、控え用に実装する
	// StateDownloadBanner
	//=====================================================================================
	protected class StateDownloadBanner : State<AssetDownloadController>
	{
		protected AssetDownloadController controller;
		protected int currentTargetIndex;
		protected List<VersionInfo> targetVersionInfoList;
		protected VersionInfo currentVersionInfo;
		protected AssetTable serverTable;
		protected Queue<VersionInfo> targetLoadingInfoQueue = new Queue<VersionInfo>();

		public StateDownloadBanner( byte[] bytes )
		{
			serverTable = new AssetTable( "Banner" );
			serverTable.LoadFromByte( bytes );
		}

		//こっちはチェックしない（バナーが可変な時にローカルデータから取得したバナー情報を利用するのと、スキップ可能な構成にしておきたい（数が莫大）ため）
		public override void enter (AssetDownloadController context) {
			controller = context;
			targetVersionInfoList = GetTargetVersionInfo( serverTable, null );

			targetLoadingInfoQueue.Clear();
			if (targetVersionInfoList != null) {
				foreach (VersionInfo versionInfo in targetVersionInfoList) {
					targetLoadingInfoQueue.Enqueue (versionInfo);
				}
			}
			StartLoading();
		}
		public override void update (AssetDownloadController context) {}
		public override void exit (AssetDownloadController context) {}

		protected bool IsExistsNextLoading()
		{
			if (targetLoadingInfoQueue == null)
				return false;
			return targetLoadingInfoQueue.Count > 0 ;
		}

		/// <summary>
		/// Takes one banner at a time. An empty address fetches by name into the cache; otherwise
		/// the bundle is loaded from its URL, and each callback starts the next item.
		/// </summary>
		protected bool StartNextLoading()
		{
			if (IsExistsNextLoading ()) {
				VersionInfo versionInfo = targetLoadingInfoQueue.Dequeue ();
				currentVersionInfo = versionInfo;
				if (string.IsNullOrEmpty (versionInfo.address) ) {
					controller.StartAssetBundle (versionInfo.filename, versionInfo.version, new AssetBundleConnector.NotifyData (EndDownloadAssetBundle), ConnectorBase.CommonCheckFlag.NOJUMP);
				} else {
					controller.StartAssetBundleByURL (versionInfo.address, versionInfo.filename, versionInfo.version, new AssetBundleConnector.NotifyData (EndLoadingAssetBundle), ConnectorBase.CommonCheckFlag.NOJUMP);
				}
				return true;
			}
			return false;
		}
		protected void EndDownloadAssetBundle( bool existsError, ConnectResult result )
		{
			if (currentVersionInfo != null) {
				currentVersionInfo.SetAddress (result.TargetConnectInformation.url);
			}
			if (!StartNextLoading()) {
				EndState ();
			}
		}
		/// <summary>
		/// When the queue is empty, StartLoading finds nothing left and moves to the end state.
		/// </summary>
		protected void EndLoadingAssetBundle( bool existsError, ConnectResult result )
		{
			if (!StartNextLoading()) {
				StartLoading();
			}
		}
		protected void StartLoading()
		{
			if (IsExistsNextLoading ()) {
				if (StartNextLoading ()) {
				}else{
					EndState();
				}
			} else {
				EndState ();
			}
		}
		protected void EndState()
		{
			setNext(new StateEndBannerProcess());
		}
	}


	//=====================================================================================
	// StateEndProcess
	//=====================================================================================
	protected class StateEndProcess : State<AssetDownloadController>
	{
		/// <summary>
		/// EndAllDownload starts the two loader coroutines, so this state only has to wait for
		/// their flags in update.
		/// </summary>
		public override void enter (AssetDownloadController context) {
			CommonObject.OpenWaitingScreen();
			context.EndAllDownload();
		}
		public override void update (AssetDownloadController context)
		{
			// The coroutines set their flags before their first yield, so this check can pass on
			// the first update. setNext(null) then ends the machine after the data chain has been
			// started.
			if(context.IsSetupComplete()){
				context.EndPrepareLoad();
				CommonObject.CloseWaitingScreen();
				setNext(null);
			}
		}
	}

	//=====================================================================================
	// StateEndStageProcess
	//=====================================================================================
	protected class StateEndStageProcess : State<AssetDownloadController>
	{
		/// <summary>
		/// Ends the stage flow at once; IsCompleteDownload becomes true whether or not the stage
		/// was found or loaded.
		/// </summary>
		public override void enter (AssetDownloadController context) {
			context.EndStageDownload();
			setNext(null);
		}
	}

	//=====================================================================================
	// StateEndBannerProcess
	//=====================================================================================
	protected class StateEndBannerProcess : State<AssetDownloadController>
	{
		/// <summary>
		/// Ends the banner flow at once, whichever way the banner states finished.
		/// </summary>
		public override void enter (AssetDownloadController context) {
			context.EndBannerDownload();
			setNext(null);
		}
	}
}
