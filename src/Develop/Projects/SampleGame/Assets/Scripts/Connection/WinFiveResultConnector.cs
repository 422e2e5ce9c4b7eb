/*
 * Requests WIN5 results from winfive.php with the session key. On success it updates the user's
 * WIN5 service flag and passes the parsed response to the stored callback. ReceiveResult returns
 * WAIT while the connection carries on, through the retry dialog or a new session key for the same
 * connection information, and END otherwise.
 */
using UnityEngine;

/// <summary>
/// WIN5 の成績（今週のレース、月ごと、年ごと）を取る
/// </summary>
public class WinFiveResultConnector : ConnectorBase
{
    protected const string WINFIVE_PHP_FILE = "winfive.php";

    /// <summary>
    /// 受け取った成績を渡す処理
    /// </summary>
    public delegate void NotifyFinish( DataAccesser accesser );

    protected NotifyFinish notifyFinish;

    /// <summary>
    /// コネクタの生成（共通オブジェクトが無ければ null）
    /// </summary>
    public static WinFiveResultConnector CreateInstance()
    {
        if ( ( SingletonMonoBehaviour<CommonObject>.Instance == null ) || ( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null ) )
        {
            // Asserts and returns null, so callers must check for null before SendRequestResult,
            // which reads GameInformation.SessionKey.
            Assertion.Assert( false );
            return null;
        }
        return new WinFiveResultConnector();
    }

    public void SendRequestResult( NotifyFinish notify )
    {
        // Stored on the instance, so a second request on the same connector replaces the callback.
        notifyFinish = notify;

        WWWFormWrapper form = new WWWFormWrapper();
        form.Add( "m", "result" );
        form.Add( "e", "m" );
        form.Add( "s", SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.SessionKey );

        SendHttp( WINFIVE_PHP_FILE, form, ReceiveResult, true, true, true, CommonCheckFlag.JUMP );
    }

    protected ConnectInformation.ConnectResultType ReceiveResult( ConnectResult result )
    {
        if ( result.ResultType != ConnectInformation.ConnectResultType.SUCCEEDED )
        {
            ShowRetryDialog( result );
            return ConnectInformation.ConnectResultType.WAIT;
        }

        DataAccesser accesser = MakeAccesserByte( result );
        int resultCode = accesser.GetInt( "result", -1 );
        // Session expiry is handled before CommonResultCheck, so ERROR_SESSION never reaches the
        // generic checks.
        if ( resultCode == ERROR_SESSION )
        {
            SessionKeyConnector keyConnector = new SessionKeyConnector();
            keyConnector.SendGetSessionKey( result.TargetConnectInformation );
            return ConnectInformation.ConnectResultType.WAIT;
        }

        ConnectInformation.ConnectResultType conclusion;
        if ( CommonResultCheck( accesser, out conclusion ) )
        {
            return conclusion;
        }
        // Other error codes end with a dialog, and the callback is not called.
        if ( resultCode != ERROR_NONE )
        {
            ShowErrorDialog( result, null, resultCode.ToString() );
            return ConnectInformation.ConnectResultType.END;
        }

        // 配信状態: 今の週のレースの締切前ならサービス中、週が無いか締切後なら終了
        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        // If any of these is missing, the service update is skipped, but the callback still runs.
        if ( userInfo != null && userInfo.Record != null && gameInfo.WinFiveData != null )
        {
            // Judged against server time, not device time.
            bool raceTime = gameInfo.WinFiveData.WinFiveSchedule.IsRaceTime( gameInfo.BaseTime.ServerNow );
            userInfo.Record.SetService( raceTime ? WinFiveRecord.Service.WithIn : WinFiveRecord.Service.WithOut );
        }

        if ( notifyFinish != null )
        {
            notifyFinish( accesser );
        }
        return ConnectInformation.ConnectResultType.END;
    }
}
