/*
 * Requests a one-time key or a session key from the server and hands the result either to a
 * caller's callback or to a pending request that is resent. The public Send methods record the
 * retry target, and SendGetKey records the callback and posts a small form through SendHttp with
 * one of the two receivers. For a session key, the receiver reads a numeric result code. On
 * success codes it pulls the PHPSESSID cookie into the game's shared state and HTTP header. Both
 * receivers end the exchange by returning END.
 */
using UnityEngine;
using System;
/// <summary>
/// セッションキーを取得している
/// </summary>
public class SessionKeyConnector : ConnectorBase
{
    /// <summary>
    /// 通信終了時に呼ぶ処理のデリゲート定義
    /// </summary>
    /// <param name="key"></param>
    public delegate void Notify(string key);

    /// <summary>
    /// 結果を呼ぶ処理
    /// </summary>
    public SessionKeyConnector.Notify NotifyEnd
    {
        get;
        protected set;
    }

    /// <summary>
    /// The request to resend once a key arrives; it is used only when NotifyEnd is null, and the
    /// callback-based overloads clear it so an older target is not resent.
    /// </summary>
    protected ConnectInformation retryConnectInformation;

    #region エラー種類の定義
    /// <summary>
    /// 【主にDB※独自鯖を使用している場合】ID引き継ぎなので、【ゲーム機器機器情報から】データが取得できない && 【DBから】データが取得できないケース :-8
    /// </summary>
    protected const int ERROR_DISAGREEMENT_ON_DB = -8;

    /// <summary>
    /// 【主にDB※独自鯖を使用している場合】ID引き継ぎなので、【ゲーム機器機器情報から】データが取得できるが、【DBから】データが取得できないケース :-7
    /// </summary>
    protected const int ERROR_ADDITIONAL_ERROR_DB_ = -7;

    /// <summary>
    /// 【主にDB※独自鯖を使用している場合】ID引き継ぎではなく ID = -1であり、【ゲーム機器機器情報から】データが取得できないケース :-6
    /// </summary>
    protected const int ERROR_ADDITIONAL_ERROR_NODB_ = -6;

    /// <summary>
    /// 【ゲーム機器機器情報から】データが取得できないケース :-5
    /// </summary>
    protected const int ERROR_ADDTIONAL_ERROR_NOCOOKIE = -5;
    
    /// <summary>
    /// エラー項目 4 DB接続に失敗: -4
    /// </summary>
    protected const int ERROR_FAILTURE_CONNECT_DB = -4;

    /// <summary>
    /// エラー項目 3 DBに何もない: -3
    /// </summary>
     protected const int ERROR_NOTHING_E = -3;

    /// <summary>
    /// エラー項目 2 他に登録がある: -2
    /// </summary>
    protected const int ERROR_MISTAKE_E = -2;

    /// <summary>
    /// エラー項目 1 IDが６桁ではない: -1
    /// </summary>
    protected const int ERROR_ID_IS_NOT_SIX = -1;

    /// <summary>
    /// /作成したセッションキー: 1
    /// </summary>
    protected const int ERROR_CREATE = 1;
    
    /// <summary>
    /// /DBから無かった: 2
    /// </summary>
    protected const int ERROR_CREATE_BECAUSE_NOTHING_IN_DB = 2;

    /// <summary>
    /// /引き継ぎ: 3
    /// </summary>
    protected const int ERROR_CREATE_BECAUSE_TAKEOVER = 3;

    #endregion


    /// <summary>
    /// ワンタイムキー取得
    /// </summary>
    /// <param name="notify">通信終了時に呼ぶ処理</param>
    public void SendGetOneTimeKey(SessionKeyConnector.Notify notify)
    {
        // Cleared so that a target left over from an earlier session-key retry cannot be resent
        // after this one-time-key call.
        retryConnectInformation = null;
        this.SendGetKey("GetOneTimeKey.php",string.Empty,notify, this.ReceiveGetOneTimeKey);
    }

    /// <summary>
    /// セッションキー取得（アクセスの親玉）
    /// </summary>
    /// <param name="notify">通信終了時に呼ぶ処理</param>
    public void SendGetSessionKey(SessionKeyConnector.Notify notify)
    {
        retryConnectInformation = null;
        this.SendGetKey("GetSessionKey.php", CommonObject.Instance.TargetUserInfo.InviteCode, notify, this.ReceiveGetSessionKey);
    }

    /// <summary>
    /// セッションキー取得
    /// </summary>
    /// <param name="connectInformation">取得後に再送する通信情報</param>
    public void SendGetSessionKey(ConnectInformation connectInformation)
    {
        // Passing null as the callback below is what makes the receiver resend this request
        // instead of notifying.
        retryConnectInformation =  connectInformation;
        this.SendGetKey("GetSessionKey.php", CommonObject.Instance.TargetUserInfo.InviteCode, null, this.ReceiveGetSessionKey);
    }

    /// <summary>
    /// セッションキー送信
    /// </summary>
    /// <param name="phpname"></param>
    /// <param name="inviteCode"></param>
    /// <param name="notify">通信終了時に呼ぶ処理</param>
    /// <param name="receiver"></param>
    protected void SendGetKey( string phpname, string inviteCode, SessionKeyConnector.Notify notify ,ConnectInformation.OnReceiveReturnType receiver)
    {
        // Overwritten on every send, so only the callback from the most recent request is invoked.
        NotifyEnd = notify;
        
        WWWFormWrapper form = new WWWFormWrapper();

        form.Add("e", "m");
        // An empty invite code leaves "id" out of the form instead of sending an empty value.
        if ( string.IsNullOrEmpty(inviteCode) == false)
        {
            form.Add("id", inviteCode);
        }

        this.SendHttp(phpname, form, receiver, false);
    }
    
   /// <summary>
   /// ワンタイムキーの受信処理
   /// </summary>
   /// <param name="result"></param>
    protected ConnectInformation.ConnectResultType ReceiveGetOneTimeKey( ConnectResult result)
    {
        bool bComp = false;

        string oneTimeKey = string.Empty;
        // On any other result type oneTimeKey stays empty, and the callback below still runs with
        // that empty string.
        if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
        {
            DataAccesser accesser = this.MakeAccesserByte(result);
            oneTimeKey = accesser.GetString("OneTime", string.Empty);
            Debug.Log("key:" + (string.IsNullOrEmpty(oneTimeKey) ? "(none)" : "***"));
            bComp = true;
        }

        // The callback takes precedence, so a retry happens only when no callback was given.
        if (NotifyEnd != null)
        {
            NotifyEnd(oneTimeKey);
        }
        else if( retryConnectInformation != null)
        {
            SendRetry(retryConnectInformation);
        }

        return ConnectInformation.ConnectResultType.END;
    }

    /// <summary>
    /// セッションキーの受信処理
    /// </summary>
    /// <param name="result"></param>
    protected ConnectInformation.ConnectResultType ReceiveGetSessionKey(ConnectResult result)
    {
        Debug.Log("result:" + result.ResultText);

        string resultString = string.Empty;
        if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
        {
            DataAccesser accesser = this.MakeAccesserByte(result);
            resultString = accesser.GetString("result", string.Empty);
            int nResult = 0;
            // Non-numeric text maps to -100, which matches no case and falls to default.
            if(int.TryParse(resultString, out nResult) == false)
            {
                nResult = -100;
            }
            Debug.Log("result:"+resultString);
            switch( nResult )
            {
                // Code 3 resends the request that produced this reply and returns at once, so
                // neither NotifyEnd nor retryConnectInformation is used for it.
                case ERROR_CREATE_BECAUSE_TAKEOVER:
                    this.SendRetry(result.TargetConnectInformation);
                    return ConnectInformation.ConnectResultType.END;

                case ERROR_CREATE:
                case ERROR_CREATE_BECAUSE_NOTHING_IN_DB:
                // Codes 1, 2 and 0 all go through cookie extraction; negative error codes skip it
                // but are still passed to the callback below as text.
                case 0:
                    // ヘッダーのCookieを取得
                    string[] cookieValueArray = result.GetCookieValueArray();
                    foreach( string cookieStr in cookieValueArray)
                    {
                        
                        // For example, "PHPSESSID=abc" splits into ["PHPSESSID", "abc"], so
                        // codeSet[1] is the session id.
                        string[] codeSet = cookieStr.Split('=');
                        Debug.Log("cookie:" + codeSet[0]);
                        // Split always returns at least one element, so the log line above can
                        // read codeSet[0]; the length check guards the codeSet[1] reads.
                        if ( codeSet != null && codeSet.Length >= 2 &&  codeSet[0].Equals("PHPSESSID") )
                        {
                            // サーバーに接続するのに必要なIDをゲームで使えるようにする
                            if(GameUtility.IsExistCommonInstance())
                            {
                                GameInfo gameInfo = CommonObject.Instance.GameInformation;
                                gameInfo.SetSessionKey(codeSet[1]);
                                // Stores the whole Cookie value from the reply, not just the
                                // PHPSESSID pair, so later requests send every cookie the server
                                // set.
                                CommonObject.Instance.WWWObject.SetHeader("Cookie", result.Cookie);
                            }
                            Debug.Log("key:" + (string.IsNullOrEmpty(codeSet[1]) ? "(none)" : "***"));
                            // Leaves the foreach after the first PHPSESSID match; the break after
                            // the loop then leaves the switch.
                            break;
                        }
                    }
                    break;

                default:
                    break;
            
            }
        }

        
        // Receives the raw result text, for example "-3" or "1", or an empty string when the
        // request did not succeed.
        if (NotifyEnd != null)
        {
            NotifyEnd(resultString);
        }
        else if (retryConnectInformation != null)
        {
            SendRetry(retryConnectInformation);
        }

        return ConnectInformation.ConnectResultType.END;
    }
}
