/*
 * Posts a roulette result (grade points and a first-play flag) to roulette.php and turns the reply
 * into a OneDayRouletteReceiveInformation for the caller's Notify delegate. SendRoulette saves its
 * arguments and the delegate in fields before posting, because the reply handler resends from
 * those fields on server code 3, and NotifySessionKey resends from them too. ReceiveRoulette
 * branches on the reply's result code. Code 9 starts a session-key request and waits. Codes 0 and
 * 3 both advance the user's SendNo in the shared CommonObject. Any other outcome notifies with
 * failure and then, unless CommonResultCheck settles it, opens a retry dialog.
 */
using UnityEngine;

public class OneDayRouletteConnector : ConnectorBase
{
    #region 定数
    /// <summary>
    /// Result code for a repeated submission. The handler answers it by advancing SendNo and
    /// resending the same values instead of notifying the caller.
    /// </summary>
    protected const int ERROR_MULTIPLE_COMMIT = 3;		// 多重送信エラー
    #endregion


    #region 変数
    /// <summary>
    /// Copies of the last SendRoulette arguments, kept so the code-3 path and NotifySessionKey can
    /// resend without the caller.
    /// </summary>
    protected int localGradePoint;						// ローカル保存用グレード獲得ポイント
    protected bool localTutorialRoulette;				// ローカル保存用チュートリアルスロットフラグ
    #endregion


    #region プロパティ
    /// <summary>
    /// Set on every SendRoulette call. ReceiveRoulette invokes it on success and on most failures,
    /// but not on the code-9 and code-3 paths, which return before reaching it.
    /// </summary>
    public Notify NotifyEnd { get; protected set; }		// サーバーに送信成功後の通知デリゲート
    #endregion


    #region コンストラクタ
    public OneDayRouletteConnector()
    {
    }
    #endregion


    #region デリゲート
    /// <summary>
    /// サーバーに送信成功後の通知デリゲート
    /// </summary>
    public delegate void Notify(bool success, OneDayRouletteReceiveInformation receiveData);
    #endregion


    #region サーバーに送信
    /// <summary>
    /// サーバーに送信
    /// </summary>
    /// <param name="gradePoint">グレード獲得ポイント</param>
    /// <param name="tutorialRoulette">チュートリアルスロットフラグ</param>
    /// <param name="notify">送信成功後の通知デリゲート</param>
    public void SendRoulette(int gradePoint, bool tutorialRoulette, Notify notify)
    {
		Debug.Log("send roulette");
        localGradePoint = gradePoint;
        localTutorialRoulette = tutorialRoulette;
        NotifyEnd = notify;  // 通知デリゲート

        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        UserInfo userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

        WWWFormWrapper newLogin = new WWWFormWrapper();
		newLogin.Add("e", "m");							// 暗号化フラグ
		newLogin.Add("s", gameInfo.SessionKey);			// セッションキー
		newLogin.Add("m", 1);							// モード
		newLogin.Add("r", localGradePoint);					// グレード獲得ポイント
		newLogin.Add("p", tutorialRoulette ? 1 : 0);		// 初回プレイフラグ
        // SendNo comes from the shared user info. ReceiveRoulette increments it after code 0 or 3,
        // so the resend after code 3 carries a number one higher than this request.
        newLogin.Add("SendNo", userInfo.SendNo.ToString());		// 送信No.

        // The three true arguments fill the slots the other connectors name isSilent, isWait and
        // cryptoFlag. ReceiveRoulette is the reply callback.
        SendHttp("roulette.php", newLogin, ReceiveRoulette, true, true, true);
    }
    #endregion


    #region サーバーからの応答
    protected ConnectInformation.ConnectResultType ReceiveRoulette(ConnectResult result)
    {
		Debug.Log("result:"+result.ResultText);
		ConnectInformation.ConnectResultType returnValue;               // return値
        bool sucess = false;                                            // 受信成功フラグ
        OneDayRouletteReceiveInformation receiveData = null;            // 受け渡しデータ
        DataAccesser receiveAccesser = null;                            // 解析用クラス
        // Text for the retry dialog. It stays "-2" when the reply is not an effective result, and
        // becomes "-1" when the reply is effective but yields no accesser. Otherwise it is the
        // server's code, e.g. "5" for result 5.
        string errorText = "-2";                                        // エラー記号
        if( result.ResultType == ConnectResult.ResultTypeEnum.EFFECTIVE_RESULT )
        {
			int resultCode = -1;
            receiveAccesser = MakeAccesserByte( result );
            if( null != receiveAccesser )
            {
                resultCode = receiveAccesser.GetInt("result", -1);
                // セッションキーの変更
                if (resultCode == 9)
                {
                    // Code 9: fetch a new session key for the same connection and return WAIT
                    // without notifying the caller.
                    SessionKeyConnector newSession = new SessionKeyConnector();
                    newSession.SendGetSessionKey( result.TargetConnectInformation );
					Debug.Log("send sessionkey");
                    return returnValue = ConnectInformation.ConnectResultType.WAIT;
                }

                if( resultCode == 0 )
                {
                    sucess = true;

                    UserInfo targetInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
                    // SendNo advances only when the server answers 0 or 3; the failure paths below
                    // leave it unchanged.
                    targetInfo.SetSendNo( targetInfo.SendNo + 1 );

                    receiveData = new OneDayRouletteReceiveInformation(receiveAccesser);
					Debug.Log("receiveData:"+receiveData);
                }
                else if(resultCode ==  ERROR_MULTIPLE_COMMIT)
                {
                    // 多重送信
                    UserInfo targetInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
                    targetInfo.SetSendNo( targetInfo.SendNo + 1 );

                    // Resend with the saved values and the new SendNo, then end this connection.
                    // The caller hears only from the resend's reply.
                    SendRoulette(localGradePoint, localTutorialRoulette, NotifyEnd);

					Debug.Log("send multiple commit");
                    return returnValue = ConnectInformation.ConnectResultType.END;
                }
            }
            errorText = resultCode.ToString();            
        }

        // This is reached on success and on every failure except codes 9 and 3. On failure the
        // delegate therefore runs with success false and null data before any retry dialog
        // appears.
        if(NotifyEnd != null)
        {
            NotifyEnd(sucess, receiveData);
        }

        // CommonResultCheck gets the parsed accesser, which is null if the reply was not effective
        // or could not be parsed. It may settle the return value itself, which skips the retry
        // dialog.
        if( CommonResultCheck( receiveAccesser, out returnValue ))
        {
            return returnValue;
        }

        if (sucess == false)
        {
            // Failure path: the dialog gets errorText and the connection is left waiting.
            ShowRetryDialog( result, errorText );
            return returnValue = ConnectInformation.ConnectResultType.WAIT;
        }

        return returnValue = ConnectInformation.ConnectResultType.END;
    }


    /// <summary>
    /// セッションキー更新
    /// </summary>
    protected void NotifySessionKey(string result)
    {
		Debug.Log("receive sessionkey");
        // Resends with the saved grade points, flag and delegate. The session key and SendNo are
        // read fresh inside SendRoulette.
        SendRoulette(localGradePoint, localTutorialRoulette, NotifyEnd);
    }
    #endregion


    /// <summary>
    /// ルーレット受信データ
    /// </summary>
    public class OneDayRouletteReceiveInformation
    {
        #region コンストラクタ
        public OneDayRouletteReceiveInformation( DataAccesser accesser )
        {
            // Each field falls back to -1 when its key is absent, except Race1Day, which falls
            // back to 0.
            ItemType = accesser.GetInt( "ItemType", -1 );
            GroupID = accesser.GetInt( "GroupID", -1 );
            BanMen = accesser.GetInt( "BanMen", -1 );

            // Indexes 1 to 7 match ItemType1Rank to ItemType7Rank. Index 0 is never read from the
            // reply and stays 0.
            ItemTypeRank = new int[ 8 ];  // アイテム種別+1
            if( ItemTypeRank != null )
            {
                ItemTypeRank[ 1 ] = accesser.GetInt( "ItemType1Rank", -1 );
                ItemTypeRank[ 2 ] = accesser.GetInt( "ItemType2Rank", -1 );
                ItemTypeRank[ 3 ] = accesser.GetInt( "ItemType3Rank", -1 );
                ItemTypeRank[ 4 ] = accesser.GetInt( "ItemType4Rank", -1 );
                ItemTypeRank[ 5 ] = accesser.GetInt( "ItemType5Rank", -1 );
                ItemTypeRank[ 6 ] = accesser.GetInt( "ItemType6Rank", -1 );
                ItemTypeRank[ 7 ] = accesser.GetInt( "ItemType7Rank", -1 );
            }
			Race1Day = accesser.GetInt( "Race1Day", 0);

            HitGRCoinNum = accesser.GetInt( "GRCoin", -1 );
        }
        #endregion


        #region ToString
        public override string ToString()
        {
            string message = string.Format( "ItemType:{0}  GroupID:{1} BanMen:{2} OneDayRace{3}", this.ItemType, this.GroupID, this.BanMen,this.Race1Day );
            message += "\n(";
            // Prints all eight slots, including index 0, with a trailing comma, e.g.
            // "(0,2,-1,...,)".
            for( int i = 0; i < ItemTypeRank.Length; ++i )
            {
                message += this.ItemTypeRank[i].ToString() + ",";
            }
            message += ")";

            return message;
        }
        #endregion


        #region プロパティ
        /// <summary>
        /// アイテム種別
        /// </summary>
        public int ItemType { get; protected set; }

        /// <summary>
        /// アイテムグループID
        /// </summary>
        public int GroupID { get; protected set; }

        /// <summary>
        /// 番目
        /// </summary>
        public int BanMen { get; protected set; }

        /// <summary>
        /// 初回ルーレットが行われたか
        /// </summary>
        public int Race1Day { get; protected set; }

        /// <summary>
        /// 当選したゴールドコインの枚数
        /// </summary>
        public int HitGRCoinNum { get; protected set; }

        /// <summary>
        /// アイテム種別ランク
        /// </summary>
        public int[] ItemTypeRank { get; protected set; }
        #endregion
    }
}
