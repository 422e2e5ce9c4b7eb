/*
 * Drives the race exchanges with race.php: a start request (mode "1"), a result request (mode "2",
 * also used for a forced victory) and a retire request (mode "3"), each built from UserInfo,
 * GameInfo and, for results, the in-race RaceUserInfo. CreateInstance makes one static Instance
 * per race, and DeleteInstance clears it when the flow is abandoned. Start responses pass through
 * ReceiveRaceStart to a NotifySuccess step and then a NotifyFinish step. Result and retire
 * responses pass through ReceiveRaceResult, which restores race stats or calls the stored
 * notifyEnd. The flags bSend, bSendResult and bConnectComplete are shared by the send and receive
 * sides to suppress duplicate requests and to report that the start finished, and failures go to
 * ConnectErrorFlow, whose close button counts retries against RETRY_COUNT.
 */
using UnityEngine;
using System.Text;

public class RaceConnector : ConnectorBase
{
    #region デリゲート
    /// <summary>
    /// Success hook for ReceiveRaceStart. When it sets bReturn to true, ReceiveRaceStart returns
    /// its value at once and skips the NotifyFinish step. When it sets bReturn to false, the
    /// returned value is ignored and processing continues.
    /// </summary>
    public delegate ConnectInformation.ConnectResultType NotifySuccess(ConnectResult result, out bool bReturn);
    /// <summary>
    /// Final hook for a start response. It receives the DataAccesser that ReceiveRaceStart built
    /// from the raw bytes.
    /// </summary>
    public delegate void NotifyFinish(DataAccesser accesser);
    public delegate void NotifyEnd();
    /// <summary>
    /// Stored by SendRaceResult and invoked by ReceiveResultInt only when the server's result field
    /// parses to 0.
    /// </summary>
    protected NotifyEnd notifyEnd;
    #endregion

    #region 定数
    /// <summary>
    /// Each press of the error dialog's close button increments nRetryCounter. With this value the
    /// first two presses show the retry dialog, and the third shows the error dialog and abandons
    /// the race.
    /// </summary>
    private const int RETRY_COUNT = 3;              // リトライ数
    #endregion

    #region 変数
    /// <summary>
    /// CreateInstance replaces this with a fresh object each time and DeleteInstance sets it to
    /// null.
    /// </summary>
    public static RaceConnector Instance = null;
    /// <summary>
    /// Cached on every SendRaceStart call, including calls skipped because a start request is still
    /// pending.
    /// </summary>
    private GameInfo RefGameInfo;                   // ゲーム情報
    #endregion

    #region 通信結果
    // 通信が終了したときに出す
    public volatile bool bConnectComplete;
    #endregion

    #region 通信数制御用
    /// <summary>
    /// Set after the start request is handed to SendHttp, and cleared by Reset or by the error
    /// dialog's close button. While it is true, SendRaceStart returns without sending.
    /// </summary>
    public volatile bool bSend;                         // サーバーに問い合わせ中フラグ
    /// <summary>
    /// Set by SendRaceResult, SendRaceForceVictory and SendRaceRetire after they send, and all
    /// three return early while it is true. In this class only Reset clears it.
    /// </summary>
    public volatile bool bSendResult;                   // 結果送信中フラグ                    
    /// <summary>
    /// Reset does not clear this, so the count carries across sends on the same instance. A new
    /// instance from CreateInstance starts at 0.
    /// </summary>
    private int nRetryCounter;                          // リトライカウンター
    #endregion

    /// <summary>
    /// ResultSend 送信実行フラグ
    /// </summary>
    /// <returns></returns>
    public bool IsSendResult()
    {
        return this.bSendResult;
    }

    /// <summary>
    /// インスタンスがあるかどうか
    /// </summary>
    /// <returns>インスタンス</returns>
    public static RaceConnector GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Reset
    /// </summary>
    private void Reset()
    {
        // Clears the three request flags only; nRetryCounter and notifyEnd keep their values.
        bConnectComplete = false;
        bSend = false;
        bSendResult = false;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RaceConnector()
    {
        // パラメータ初期化
        Reset();
    }

    /// <summary>
    /// レースコネクタの生成
    /// </summary>
    /// <returns>生成に成功した場合はレースコネクターのオブジェクトの参照を返します。失敗した場合はnull</returns>
    public static RaceConnector CreateInstance()
    {
        GameInfo gameInfo = null;

        // No connector can be built without the shared CommonObject and its GameInformation, so
        // this asserts and returns null.
        if ( ( SingletonMonoBehaviour<CommonObject>.Instance == null ) || ( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null ) )
        {
            Assertion.Assert( false );
            return null;
        }

        gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

        // レースシーンチェックマップがデバッグ用だったら通信を行わない
        if ( gameInfo.IsDebugRace() )
        {
            // Debug races get no connector at all, so callers must handle the null result.
            return null;
        }

        // Any existing connector is discarded first, so the branch below always creates a new
        // object.
        if ( Instance != null )
        {
            Instance = null;
        }

        if ( Instance == null )
        {
            // Win-five races get a WinFiveRaceConnector; all other races get this base class.
            if ( gameInfo.IsWinFiveRace() )
            {
                Instance = new WinFiveRaceConnector();
            }
            else
            {
                Instance = new RaceConnector();
            }
        }

        Instance.Reset();

        return Instance;
    }

    public static void DeleteInstance()
    {
        Instance = null;
    }

    /// <summary>
    /// Abandons the race flow. With Jump true it also switches scene before clearing the static
    /// Instance; with Jump false it only clears it. The target is the entry list (EvHorseList for
    /// win-five, Candidacy otherwise) when this is race 0 and the tutorial is incomplete. Every
    /// other case goes to WhipSelect, including when GameInformation is unavailable.
    /// </summary>
    private void SuspendProcess( bool Jump )
    {
        GameInfo gameInfo = null;

        if ( (SingletonMonoBehaviour<CommonObject>.Instance != null) && ( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null ) )
        {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        if ( ( gameInfo != null ) && ( gameInfo.Racenum == 0 ) && ( TutorialController.CheckTutorialComplete() == false ) )
        {
            if( Jump ) 
            {
                // The menu atlas setter is created before each scene change away from the race.
                CommonObject.CreateMenuModeAtlasSetter();
                if ( gameInfo.IsWinFiveRace() )
                {
                    SceneChanger.ChangeScene( "EvHorseList" );  //チュートリアル第一場の場合は対戦馬一覧に戻る。
                }
                else
                {
                    SceneChanger.ChangeScene( "Candidacy" );  //チュートリアル第一場の場合は出走表に戻る。
                }
            }
            DeleteInstance();
        }
        else
        {
            if( Jump ) 
            {
                CommonObject.CreateMenuModeAtlasSetter();
                // チュートリアル第一場でない場合はハブ画面に戻る
                SceneChanger.ChangeScene( "WhipSelect" ); // ハブ画面へ戻る
            }
            DeleteInstance();
        }
    }

    /// <summary>
    /// Switches to portrait only when the user's saved orientation is LandscapeLeft. Any other
    /// saved value, or a missing CommonObject or TargetUserInfo, leaves the orientation unchanged.
    /// </summary>
    protected void SetScreenPortrait()
    {
        UserInfo userInfo = null;

        if ( ( SingletonMonoBehaviour<CommonObject>.Instance != null ) && ( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null ) )
        {
            userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
            if ( userInfo.Orientation == ScreenOrientation.LandscapeLeft )
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
        }
    }

    /// <summary>
    /// エラー時の処理
    /// </summary>
    /// <param name="result">通信したデータ</param>
    /// <param name="accesser">解析用データ</param>
    protected ConnectInformation.ConnectResultType ConnectErrorFlow( ConnectResult result, DataAccesser accesser )
    {
        // Fades in and closes the connecting screen first. If CommonResultCheck handles the
        // response, the instance is cleared without a scene change, stamina is restored, portrait
        // is set, and that result type is returned. Otherwise an error dialog opens and ret is
        // returned at once; ret stays END unless CommonResultCheck changed it. The choice between
        // retry and abort is made later, when the close button is pressed.
        CommonObject.BlackIn( 1.0f );
        CommonObject.CloseRaceConnectingScreen();

        ConnectInformation.ConnectResultType ret = ConnectInformation.ConnectResultType.END;

        if ( CommonResultCheck( accesser, out ret ) )
        {
            // リーク対策
            SuspendProcess( false );

            // スタミナの復活
            RaceUserInfo racerUserInfo = RaceUserInfo.GetInstance();
            if( racerUserInfo != null )
            {
                racerUserInfo.RestoreStamina();
            }

            SetScreenPortrait();

            return ret;
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

        {
            CommonDialogController.DialogButtonOption optYes = new CommonDialogController.DialogButtonOption();
            optYes.Text = "閉じる";
            optYes.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
            optYes.OnPushButton +=
                (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
                {
                    target.Close();

                    // With bSend cleared, SendRaceStart accepts a new start request from the retry
                    // path.
                    bSend = false; // 通信中フラグオフ
                    nRetryCounter++;

                    // リトライ数が三回になっていたレースを中止
                    if ( RETRY_COUNT <= nRetryCounter )
                    {
                        ShowErrorDialog( result );
                        SuspendProcess( true );
                    }
                    else // リトライ
                    {
                        ShowRetryDialog( result );
                    }
                    return true;
                };
            option.ButtonOptionList.Add( optYes );
        }

        {
            // エラー原因の表示
            // デバッグ画面に出すため外すことはない
            int resultCode = accesser.GetInt("result", -1);
            // A missing result field appears as -1 in the dialog text.
            CommonObject.OpenCommonDialog( "通信エラー", "race.php result:" + resultCode.ToString(), option );
        }

        return ret;
    }

    /// <summary>
    /// レースの通信結果 初めの成功した場合のみ
    /// </summary>
    /// <param name="result">通信結果</param>
    /// <param name="bReturn">戻り値（呼び出し元で処理を終える場合はtrueが返る）</param>
    /// <returns>戻り値</returns>
    private ConnectInformation.ConnectResultType ReceiveRaceStartSuccess( ConnectResult result, out bool bReturn )
    {
        DataAccesser accesser = null;

        accesser = MakeAccesserByte( result );

        // MakeAccesserByte parses the bytes again here. If parsing fails, bReturn is set to false,
        // so ReceiveRaceStart moves on to its finish step with the accesser it built itself.
        if ( accesser == null )
        {
            bReturn = false;
            return ConnectInformation.ConnectResultType.END;
        }

        int resultCode = accesser.GetInt( "result", -1 );

        // Result 9 starts a session key request with the same ConnectInformation and returns END
        // with bReturn true, which stops further processing of this response.
        if ( resultCode == 9 ) // セッションの変更
        {
            // セッションキー更新デバッグ出力
            Debug.LogWarning("get session key start");

            SessionKeyConnector connect = new SessionKeyConnector();
            connect.SendGetSessionKey( result.TargetConnectInformation );
            bReturn = true;
            return ConnectInformation.ConnectResultType.END;
        }
        else if ( resultCode == 0 ) // 成功
        {
            // エラー処理
            string errorMessage = accesser.GetString( "e", string.Empty );

            if ( !string.IsNullOrEmpty( errorMessage ) )
            {
                Debug.Log( "ReceiveRaceStart result error = " + errorMessage );
            }

            // A missing card field defaults to -1, and any negative ID is treated as an error.
            int dropCardId = accesser.GetInt( "c", -1 );

            if ( dropCardId < 0 )
            {
                Debug.Log( "ReceiveRaceStart result dropCardId = " + dropCardId );
                bReturn = true;
                return ConnectErrorFlow( result, accesser );
            }

            if ( ( SingletonMonoBehaviour<CommonObject>.Instance != null ) && ( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null ) )
            {
                // The card is only reserved here. SendRaceResult executes it on a first-place
                // finish, and SendRaceStart, SendRaceResult and GetRaceRetireForm cancel the
                // reservation.
                SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.ReserveDropCardId( dropCardId );
            }

            Debug.Log( "ReceiveRaceStart : dropCardId = " + dropCardId );
            Debug.Log( "ReceiveRaceStart result : error = " + errorMessage );
        }
        else // 失敗
        {
            // Any other result code, including -1 for a missing field, goes to the error flow and
            // ends processing.
            bReturn = true;
            return ConnectErrorFlow( result, accesser );
        }

        // caller上書き変数
        bReturn = false;
        // Result 0 with a valid card reaches this point with bReturn false, so ReceiveRaceStart
        // continues to ReceiveRaceStartFinish.
        return ConnectInformation.ConnectResultType.END;
    }

    /// <summary>
    /// Runs after a successful start response. It asserts and stops if CommonObject,
    /// GameInformation or the accesser is missing.
    /// </summary>
    private void ReceiveRaceStartFinish( DataAccesser accesser )
    {
        if ( ( SingletonMonoBehaviour<CommonObject>.Instance == null ) || ( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null )
            || accesser == null )
        {
            Assertion.Assert( false );
            return;
        }

        // チュートリアルだったらここでやる01
        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

        // On race 0, when TutorialController reports progression at HISTORY_CANDIDACY_0, that
        // history is marked complete once the start succeeds.
        if ( ( gameInfo != null ) && ( gameInfo.Racenum == 0 ) && ( TutorialController.CheckTutorialProgression( TutorialController.HISTORY_CANDIDACY_0 ) ) )
        {
            TutorialController.SetTutorialCompletion( TutorialController.HISTORY_CANDIDACY_0 );
        }

        // レンタルリストを削除する
        if( gameInfo != null )
        {
            // The rental user, horse and ability lists are cleared no matter what
            // CommonResultCheck decides below.
            gameInfo.CleanRentalUserList();
            gameInfo.CleanRentalHorseList();
            gameInfo.CleanRentalAbilityList();
        }

        ConnectInformation.ConnectResultType ret = ConnectInformation.ConnectResultType.END;

        // bConnectComplete becomes true only when CommonResultCheck returns false. When it returns
        // true, stamina is restored and portrait is set instead, and the flag stays false.
        if( CommonResultCheck( accesser, out ret ) )
        {
            // スタミナの復活
            RaceUserInfo racerUserInfo = RaceUserInfo.GetInstance();
            if( racerUserInfo != null )
            {
                racerUserInfo.RestoreStamina();
            }

            SetScreenPortrait();
        }
        else
        {
            bConnectComplete = true;
        }
    }

    /// <summary>
    /// Shared receive path. An effective result goes to notifySuccess; unless that hook sets
    /// bReturn, the parsed accesser is passed to notifyFinish and END is returned. Any other result
    /// type goes to ConnectErrorFlow. Derived classes can pass their own hooks through this
    /// overload.
    /// </summary>
    protected ConnectInformation.ConnectResultType ReceiveRaceStart( ConnectResult result, NotifySuccess notifySuccess, NotifyFinish notifyFinish )
    {
        if( !string.IsNullOrEmpty( result.ResultText ) )
        {
            Debug.Log( "ReceiveRaceStart result.ResultText : " + result.ResultText );
        }

        // Parsed once here and used for notifyFinish or for the error flow.
        DataAccesser accesser = MakeAccesserByte( result );

        if ( result.ResultType == ConnectResult.ResultTypeEnum.EFFECTIVE_RESULT )
        {
            if ( notifySuccess != null )
            {
                bool bReturnVal = false;
                ConnectInformation.ConnectResultType ret = notifySuccess( result, out bReturnVal );

                if ( bReturnVal )
                {
                    return ret;
                }
            }
        }
        else
        {
            Debug.Log( "ReceiveRaceStart result.ResultType  = " + result.ResultType.ToString() );
            return ConnectErrorFlow( result, accesser );
        }

        if ( notifyFinish != null )
        {
            notifyFinish( accesser );
        }

        return ConnectInformation.ConnectResultType.END;
    }

    public virtual ConnectInformation.ConnectResultType ReceiveRaceStart( ConnectResult result )
    {
        // This default wiring is the callback SendRaceStart registers with SendHttp.
        return ReceiveRaceStart( result, ReceiveRaceStartSuccess, ReceiveRaceStartFinish );
    }

    /// <summary>
    /// A value of 0 fires notifyEnd if one was stored; any other parsed value opens the error
    /// dialog. Derived classes can override this mapping.
    /// </summary>
    protected virtual void ReceiveResultInt( ConnectResult result, int resultInt )
    {
        if ( resultInt == 0 )
        {
            if( null != notifyEnd ) notifyEnd();
            return;
        }

        ShowErrorDialog( result );
    }

    /// <summary>
    /// Opens the retry dialog and returns WAIT when the result type is not effective or the bytes
    /// cannot be parsed. When CommonResultCheck handles the response, the race stats in
    /// RaceUserInfo are copied back into both the shared UserInfo and GameInfo, portrait is set,
    /// and that result type is returned.
    /// </summary>
    protected ConnectInformation.ConnectResultType ReceiveRaceResultBase( ConnectResult result )
    {
        ConnectInformation.ConnectResultType ret = ConnectInformation.ConnectResultType.END;

        if ( result.ResultType == ConnectResult.ResultTypeEnum.EFFECTIVE_RESULT )
        {
            DataAccesser accesser = MakeAccesserByte( result );

            if ( accesser == null )
            {
                ShowRetryDialog( result );
                return ConnectInformation.ConnectResultType.WAIT;
            }
            
            // Read before CommonResultCheck so the numeric fallback below can use it.
            string resultStr = accesser.GetString("result",string.Empty);
            
            if( CommonResultCheck( accesser, out ret ) )
            {
                RaceUserInfo userInfo = RaceUserInfo.GetInstance();
                if( (userInfo != null) && (SingletonMonoBehaviour<CommonObject>.Instance != null) )
                {
                    GameInfo targetInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

                    UserInfo universalUserInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
                    if( universalUserInfo != null ) 
                    {
                        universalUserInfo.RestoreRace( userInfo );
                    }
                    if( targetInfo != null ) 
                    {
                        targetInfo.RestoreRace( userInfo );
                    }
                }

                SetScreenPortrait();

                return ret;
            }
            // For example, result "0" calls notifyEnd and "3" shows the error dialog. An empty or
            // non-numeric string does neither and returns ret as CommonResultCheck left it.
            if( !string.IsNullOrEmpty( resultStr ) )
            {
                int resultInt = 0;
                if( int.TryParse( resultStr, out resultInt ) ) 
                {
                    ReceiveResultInt( result, resultInt );
                }
            }

        }
        else
        {
            ShowRetryDialog( result );
            return ConnectInformation.ConnectResultType.WAIT;
        }

        return ret;
    }

    protected virtual ConnectInformation.ConnectResultType ReceiveRaceResult( ConnectResult result )
    {
        // Callback for both SendRaceResult and SendRaceRetire. It logs the raw text and passes the
        // result to ReceiveRaceResultBase.
        if( !string.IsNullOrEmpty( result.ResultText ) )
        {
            Debug.Log( "ReceiveRaceResult result.ResultText : " + result.ResultText );
        }

        ConnectInformation.ConnectResultType ret = ReceiveRaceResultBase( result );

        return ret;
    }

    /// <summary>
    /// レースのスタート通信に必要なフォームの取得
    /// </summary>
    /// <param name="userInfo">ユーザー情報</param>
    /// <param name="gameInfo">ゲーム情報</param>
    /// <returns>レースのスタート通信に必要なフォーム</returns>
    protected WWWFormWrapper GetRaceStartForm( UserInfo userInfo, GameInfo gameInfo )
    {
        WWWFormWrapper newRace = new WWWFormWrapper();

        // Header fields shared by all three requests. "m" is "1" for start, "2" in
        // GetRaceResultForm and "3" in GetRaceRetireForm.
        newRace.Add( "e", "m" );
        newRace.Add( "s", gameInfo.SessionKey );
        newRace.Add( "m", "1" );

        int abilityID = gameInfo.UseFriendAbility;
        newRace.Add( "a", string.Empty + abilityID );

        FriendUserData abilityFriend = gameInfo.GetAbilityRentalUser();
        if( abilityFriend != null ) 
        {
            if( abilityFriend.BestCardList != null )
            {
                int abilityListCount = abilityFriend.BestCardList.Count;
                // The int overload excludes the upper bound, so with 4 best cards the index runs
                // from 0 to 3. One card is picked at random for each request.
                int longestRandomNo = UnityEngine.Random.Range( 0, abilityListCount );

                newRace.Add( "af", abilityFriend.FriendId );
                newRace.Add( "ano", string.Empty + abilityFriend.BestCardList[ longestRandomNo ] );                
            }
            else
            {
                // The same -1 pair is sent when the friend exists but has no best card list.
                newRace.Add( "af", "-1" );
                newRace.Add( "ano", "-1" );
            }
        }
        else 
        {
            newRace.Add( "af", "-1" );
            newRace.Add( "ano", "-1" );  //no ability friend
        }


        FriendUserData friend = gameInfo.GetHorseRentalUser();
        if( friend == null ) 
        {
            newRace.Add( "hno", "-1" );
            newRace.Add( "hf", "-1" );  //no support freind
        }
        else if( ( gameInfo.FrendInRace != -1 ) && ( gameInfo.FrendInRace == gameInfo.Racenum ) )
        {
            // The friend horse is sent only when FrendInRace is set and equals the current race
            // number. For example, FrendInRace 2 with Racenum 2 sends the card ID of
            // EntryHorseCard[2], while Racenum 1 sends -1 for both fields.
            UserHorseCard friendCard = gameInfo.EntryHorseCard[ gameInfo.FrendInRace ];

            newRace.Add( "hno", string.Empty + friendCard.CardID );
            newRace.Add( "hf", friend.FriendId );
        }
        else
        {
            newRace.Add( "hno", "-1" );
            newRace.Add( "hf", "-1" );  //no support freind
        }

        int whipId = gameInfo.UseWhip;
        newRace.Add( "i", string.Empty + whipId );

        // Level, stamina, card list size and experience come straight from UserInfo here.
        // GetRaceResultForm instead prefers the in-race RaceUserInfo.
        int userLevel = userInfo.Level;
        newRace.Add( "l", string.Empty + userLevel );

        int staminaValue = userInfo.Stamina;
        newRace.Add( "h", string.Empty + staminaValue );

        int cardListSize = userInfo.CardListSize;
        newRace.Add( "b", string.Empty + cardListSize );

        int exp = userInfo.CurrentExp;
        newRace.Add( "x", string.Empty + exp );

        return newRace;
    }

    /// <summary>
    /// レース開始通信
    /// </summary>
    /// <param name="userInfo">ユーザー情報</param> 
    /// <param name="gameInfo">ゲーム情報</param>
    public virtual void SendRaceStart( UserInfo userInfo, GameInfo gameInfo )
    {
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }

        // 更新するためにキャッシュ
        this.RefGameInfo = gameInfo;

        // レース開始通信中
        if ( bSend )
        {
            return;
        }

        // ドロップカードID予約をキャンセル
        gameInfo.CancelDropCardId();

        // The drop card reservation was cancelled just above, so any new reservation can only come
        // from this request's response.
        WWWFormWrapper newRace = GetRaceStartForm( userInfo, gameInfo);
        string raceName = RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() );
        newRace.Add( "t", raceName );

        UserHorseCard playerCard = gameInfo.GetEntryHorseCard();
        newRace.Add("c", string.Empty + playerCard.CardID);

        int raceNumber = gameInfo.Racenum;
        newRace.Add( "n", string.Empty + raceNumber ); // レースナンバー

        RaceSettingsTable settingsTable = gameInfo.GetRaceSettingsTable();
        int prizeMoney = 0;
        // Without a settings table the prize is sent as 0.
        if( settingsTable != null )
        {
            prizeMoney = settingsTable.GetPrize( gameInfo.GetDataID() );
        }
        newRace.Add( "g", string.Empty + prizeMoney );

        string raceSceneCheck = gameInfo.GetSceneCheck().ToString();
        newRace.Add("racemode", raceSceneCheck);

        // レース開始フラグ
        bConnectComplete = false;

        // ReceiveRaceStart is registered as the callback, and bSend is set only after the request
        // has been passed to SendHttp.
        SendHttp( "race.php", newRace, ReceiveRaceStart,false );

        // 送信中
        bSend = true;
    }

    protected WWWFormWrapper GetRaceResultForm( UserInfo userInfo, GameInfo gameInfo )
    {
        // Each stat is taken from UserInfo and replaced by the RaceUserInfo value when an in-race
        // instance exists.
        RaceUserInfo raceUserInfo = RaceUserInfo.GetInstance();

        WWWFormWrapper newRaceResult = new WWWFormWrapper();
        newRaceResult.Add( "e", "m" );
        newRaceResult.Add( "s", gameInfo.SessionKey );
        newRaceResult.Add( "m", "2" );

        int userLevel = userInfo.Level;
         if( raceUserInfo != null ) 
        {
            userLevel = raceUserInfo.Level;
        }
        newRaceResult.Add( "l", string.Empty + userLevel );

        int userStamina = userInfo.Stamina;
        if( raceUserInfo != null ) 
        {
            userStamina = raceUserInfo.Stamina;
        }
        newRaceResult.Add( "h", string.Empty + userStamina );

        int userCardSize = userInfo.CardListSize;
        if( raceUserInfo != null ) 
        {
            userCardSize = raceUserInfo.CardListSize;
        }
        newRaceResult.Add( "b", string.Empty + userCardSize );

        int userExp = userInfo.CurrentExp;
        if( raceUserInfo != null ) 
        {
            userExp = raceUserInfo.CurrentExp;
        }
        newRaceResult.Add( "x", string.Empty + userExp );

        int abilityID = gameInfo.UseFriendAbility;
        newRaceResult.Add("a", string.Empty + abilityID);

        FriendUserData abilityFriend = gameInfo.GetAbilityRentalUser();
        if( abilityFriend != null ) 
        {
            if( abilityFriend.BestCardList != null )
            {
                int abilityListCount = abilityFriend.BestCardList.Count;
                int longestRandomNo = UnityEngine.Random.Range( 0, abilityListCount );

                newRaceResult.Add( "af", abilityFriend.FriendId );
                newRaceResult.Add( "ano", string.Empty + abilityFriend.BestCardList[ longestRandomNo ] );
            }
            else
            {
                newRaceResult.Add( "af", "-1" );
                newRaceResult.Add( "ano", "-1" );
            }
        }
        else 
        {
            newRaceResult.Add( "af", "-1" );
            newRaceResult.Add( "ano", "-1" );
        }

        FriendUserData friend = gameInfo.GetHorseRentalUser();
        if( friend == null ) 
        {
            newRaceResult.Add( "hno", "-1" );
            newRaceResult.Add( "hf", "-1" );  //no support freind
        }
        else if( ( gameInfo.FrendInRace != -1 ) && ( gameInfo.FrendInRace == gameInfo.Racenum ) )
        {
            UserHorseCard friendCard = gameInfo.EntryHorseCard[ gameInfo.FrendInRace ];

            newRaceResult.Add( "hf", friend.FriendId );
            newRaceResult.Add( "hno", string.Empty + friendCard.CardID );
        }
        else
        {
            newRaceResult.Add( "hf", "-1" );  //no support freind
            newRaceResult.Add( "hno", "-1" );
        }

        int itemStamina = userInfo.Item_Stamina;
        if( raceUserInfo != null ) 
        {
            // When RaceUserInfo exists, the value stored in PlayerPrefs under
            // Item_Item_StaminaRestore is used, with UserInfo.Item_Stamina passed as the default.
            itemStamina = PlayerPrefsUtility.GetInt( "Item_Item_StaminaRestore", itemStamina );
        }
        newRaceResult.Add( "hs", itemStamina.ToString() );

        // The current SendNo is sent and then incremented, so each built form uses one number. For
        // example, SendNo 5 is sent and UserInfo then holds 6, before SendHttp is called.
        newRaceResult.Add("SendNo", userInfo.SendNo.ToString());       //送信No.
        userInfo.SetSendNo(userInfo.SendNo+1);

        return newRaceResult;
    }

    /// <summary>
    /// レース終了通信
    /// </summary>
    /// <param name="userInfo">ユーザー情報</param> 
    /// <param name="gameInfo">ゲーム情報</param>
    /// <param name="notifyFunc">レース終了後処理</param>
    public virtual void SendRaceResult( UserInfo userInfo, GameInfo gameInfo, NotifyEnd notifyFunc )
    {
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }

        // レースリザルト送信中
        if ( bSendResult )
        {
            return;
        }

        // Stored for ReceiveResultInt, which calls it when the server's result is 0.
        notifyEnd = notifyFunc;

        WWWFormWrapper newRaceResult = GetRaceResultForm( userInfo, gameInfo );

        string raceName = RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() ); // レース名
        newRaceResult.Add( "t", raceName );

        // The rank is looked up for the player ID in CRsRaceInitData and sent as "j".
        CRsRaceInitData intData = CRsRaceInitData.Instance();
        int id = intData.GetPlayerID();
        int rank = intData.GetResultRank( id ); // 結果
        newRaceResult.Add( "j", string.Empty + rank );

        // 1着ならドロップカードIDを実行
        if ( rank == 0 )
        {
            // The reserved card is executed and the reservation is then cleared.
            gameInfo.ExecuteDropCard();
            gameInfo.CancelDropCardId();
        }

        int raceNumber = gameInfo.Racenum;
        newRaceResult.Add( "n", string.Empty + raceNumber ); // レースナンバー

        // One is subtracted from the selected horse number before the grade lookup, so horse
        // number 3 gives 2.
        int selectHorseNum = gameInfo.GetSelectUmaban() - 1;
        int gradePoint = CRideGrading.GetTotalGradePoint( selectHorseNum );
        newRaceResult.Add( "r", string.Empty + gradePoint );    // グレードポイント

        // レースモード
        string raceSceneCheck = gameInfo.GetSceneCheck().ToString();
        newRaceResult.Add( "racemode", raceSceneCheck );

        // レース結果
        SendHttp( "race.php", newRaceResult, ReceiveRaceResult, true );

        // 送信中
        bSendResult = true;
    }

    /// <summary>
    /// 強制優勝通信
    /// </summary>
    /// <param name="userInfo">ユーザー情報</param> 
    /// <param name="gameInfo">ゲーム情報</param>
    public virtual void SendRaceForceVictory( UserInfo userInfo, GameInfo gameInfo )
    {
        // Sends a result form with rank fixed at 0, so the reserved drop card is always executed.
        // notifyEnd is not changed.
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }

        // レースリザルト送信中
        if ( bSendResult )
        {
            return;
        }

        WWWFormWrapper newRaceResult = GetRaceResultForm( userInfo, gameInfo );

        string raceName = RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() ); // レース名
        newRaceResult.Add( "t", raceName );

        int raceNumber = gameInfo.Racenum;
        newRaceResult.Add( "n", string.Empty + raceNumber ); // レースナンバー

        int selectHorseNum = gameInfo.GetSelectUmaban() - 1;
        int gradePoint = CRideGrading.GetTotalGradePoint( selectHorseNum );
        newRaceResult.Add( "r", gradePoint.ToString() );    // グレードポイント

        int rank = 0; // 結果
        newRaceResult.Add( "j", string.Empty + rank );

        // 1着ならドロップカードIDを実行
        if ( rank == 0 )
        {
            gameInfo.ExecuteDropCard();
            gameInfo.CancelDropCardId();
        }

        // レースモード
        string raceSceneCheck = gameInfo.GetSceneCheck().ToString();
        // No receive method of this class is passed to SendHttp below.
        newRaceResult.Add( "racemode", raceSceneCheck );

        // レース結果
        SendHttp( "race.php", newRaceResult, false, true );

        // 送信中
        bSendResult = true;
    }

    /// <summary>
    /// Builds the retire form (mode "3"). Building it also cancels any reserved drop card.
    /// </summary>
    protected WWWFormWrapper GetRaceRetireForm( UserInfo userInfo, GameInfo gameInfo )
    {
        WWWFormWrapper newRaceRetire = new WWWFormWrapper();

        newRaceRetire.Add( "e", "m" );
        newRaceRetire.Add( "s", gameInfo.SessionKey );
        newRaceRetire.Add( "m", "3" );

        int itemStamina = userInfo.Item_Stamina;
        RaceUserInfo racerUserInfo = RaceUserInfo.GetInstance();
        if( racerUserInfo != null )
        {
            itemStamina = PlayerPrefsUtility.GetInt( "Item_Item_StaminaRestore", itemStamina );
        }
        newRaceRetire.Add( "hs", itemStamina.ToString() );

        gameInfo.CancelDropCardId();

        return newRaceRetire;
    }

    /// <summary>
    /// レースリタイヤ通信
    /// </summary>
    /// <param name="userInfo">ユーザー情報</param> 
    /// <param name="gameInfo">ゲーム情報</param>
    public virtual void SendRaceRetire( UserInfo userInfo, GameInfo gameInfo )
    {
        if ( ( userInfo == null ) || ( gameInfo == null ) )
        {
            Assertion.Assert( false );
            return;
        }

        // レースリザルト送信中
        if ( bSendResult )
        {
            // Retire shares bSendResult with the result sends, so on the same instance a retire
            // after a result or forced-victory send is dropped.
            return;
        }

        WWWFormWrapper newRaceRetire = GetRaceRetireForm( userInfo, gameInfo );

        string raceName = string.Empty;
        // A race ID of -1 sends an empty title instead of casting -1 to uint for the lookup.
        if( gameInfo.GetRaceID() != -1 ) 
        {
            raceName = RaceTable.GetRaceTitleNameInRace( (uint)gameInfo.GetRaceID() );
        }
        newRaceRetire.Add( "t", raceName );

        int raceNumber = gameInfo.Racenum;
        newRaceRetire.Add( "n", string.Empty + raceNumber ); // レースナンバー

        // Responses go through ReceiveRaceResult, the same path used for race results.
        string raceSceneCheck = gameInfo.GetSceneCheck().ToString();
        newRaceRetire.Add( "racemode", raceSceneCheck );

        SendHttp( "race.php", newRaceRetire, ReceiveRaceResult, true );

        // 送信中
        bSendResult = true;
    }
}
