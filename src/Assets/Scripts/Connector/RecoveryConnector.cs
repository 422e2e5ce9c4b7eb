/*
 * Runs two requests against recovery.php that differ in their m field: "1" for
 * SendRecoveryLostData and "2" for SendRecovery. Each Send method stores its callback in
 * NotifyEnd, builds a form from the session key and codes read from PlayerPrefs, and passes the
 * matching receive handler to SendHttp. A receive handler applies the reply only when the result
 * field parses to 0. It then calls NotifyEnd once with the raw result string and clears it. Both
 * paths read and change the TargetUserInfo and GameInformation held by CommonObject.Instance.
 * RecoveryInfomation holds the values taken from the reply and is rebuilt from defaults on every
 * load.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 通信クラス.リカバリーのやつ
/// </summary>
public class RecoveryConnector : ConnectorBase
{
    /// <summary>
    /// 通信終了時に呼ぶ処理のデリゲート定義
    /// </summary>
    /// <param name="key"></param>
    public delegate void Notify(string key);
    
    /// <summary>
    /// 結果情報
    /// </summary>
    public RecoveryInfomation RecoveryInfo = new RecoveryInfomation();

    /// <summary>
    /// 結果を呼ぶ処理
    /// </summary>
    public Notify NotifyEnd
    {
        // Each Send method sets this and the receive handler clears it after one call, so a
        // callback fires at most once per reply; a second Send before the reply arrives replaces
        // the pending callback.
        get;
        protected set;
    }
	
    /// <summary>
    /// RecoveryLostDataのフォームセット
    /// </summary>
    /// <param name="form"></param>
    protected void SetupCommonForm(ref WWWFormWrapper form)
    {        
        // Appends the player's current local values after the identity fields already in the form.
        // If the singleton or either info object is missing, it returns at once and the request
        // goes out with only the identity fields.
        UserInfo user = null;
        GameInfo gameInfo = null;
        if(CommonObject.Instance == null || CommonObject.Instance.TargetUserInfo == null || CommonObject.Instance.GameInformation == null)
        {
            return;
        }

        user = CommonObject.Instance.TargetUserInfo;
        gameInfo = CommonObject.Instance.GameInformation;
        
        
        //共通パラメータ
        form.Add("JockeyTitleNo",user.DreamUserLevel.ToString());
        form.Add("Level", user.Level.ToString());
        form.Add("CurrentExp", user.CurrentExp.ToString());
        form.Add("CurrentStamina", user.Stamina.ToString());
        form.Add("MaxStamina", user.StaminaMax.ToString());
        // Index 0 of WhipHolding is sent as FriendWhip and index 1 as LoveWhip, so the array needs
        // at least two entries; any further entries are not sent.
        string[] whipKeyS = { "FriendWhip", "LoveWhip" };
        for (int whip = 0; whip < whipKeyS.Length; whip++)
        {
            form.Add(whipKeyS[whip], user.WhipHolding[whip].ToString());
        }
        form.Add("HaertStock", user.Item_Stamina.ToString());
        form.Add("FriendPoint", user.FriendPoint.ToString());
        form.Add("GachaTicket", user.RareGatshaTicket.ToString());
        form.Add("CardSize", user.CardListSize);
        form.Add("CardListCount", user.CardList.Count.ToString());
        form.Add("AppGRCoin", user.GRCoin.ToString());
    }

    /// <summary>
    /// リカバリーロストデータを用いて、最新の情報に引き算する
    /// </summary>
    protected void CalcRecoveryLostData()
    {
        // Applies RecoveryInfo first to the game info and then to the user. When the user-side
        // calculation returns true, stamina is topped up by StaminaMax and its recovery timer is
        // restarted. Everything is then saved once through CommonObject.Save.
        UserInfo user = null;
        GameInfo gameInfo = null;
        // Checked before any change is made, so neither the game half nor the user half is ever
        // applied on its own.
        if ( CommonObject.Instance == null || CommonObject.Instance.GameInformation == null || CommonObject.Instance.TargetUserInfo == null)
        {
            return;
        }
        
        gameInfo = CommonObject.Instance.GameInformation;
        gameInfo.CalcRecoveryLostData(RecoveryInfo);

        user = CommonObject.Instance.TargetUserInfo;
        if(user.CalcRecoveryLostData(RecoveryInfo))
        {
            // Runs only when the user's calculation returned true, and adds a whole StaminaMax
            // amount rather than setting a value.
            user.AddStamina(user.StaminaMax);
            user.ResetStaminaRecoverTime();          
           
        }

        // Saved once, after both halves are applied.
        CommonObject.Save();
       
    }

    /// <summary>
    /// Recoveryの受信処理
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    protected ConnectInformation.ConnectResultType ReceiveRecoveryLostData(ConnectResult result)
    {
        Debug.Log("resultText:"+result.ResultText);

        string resultStr = string.Empty;        
        // A failed transfer or an empty body skips parsing, so resultStr stays empty and the
        // callback receives an empty string.
        if ( result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED &&  string.IsNullOrEmpty( result.ResultText ) == false)
        {
            DataAccesser accesser = this.MakeAccesserByte(result);
            resultStr = accesser.GetString("result", string.Empty);
            int resultInt = 0;

            Debug.Log("resultIntString:" + resultStr);

            // Data is applied only when result parses to exactly 0. For example, "0" loads and
            // applies the data, while "1" or a non-numeric value skip it; the raw string still
            // reaches the callback either way.
            if ( string.IsNullOrEmpty(resultStr) == false && int.TryParse(resultStr, out resultInt) == true && resultInt == 0)
            {
                RecoveryInfo.LoadRecoveryInfo(accesser);

                CalcRecoveryLostData();
            }
        }
        
        string nextSceneConnectString = string.Empty;

        // Reached on every path, success or failure, and cleared after the call so a later reply
        // cannot fire the same callback again.
        if(NotifyEnd != null)
        {
            NotifyEnd( resultStr );
            NotifyEnd = null;            
        }
        
        return ConnectInformation.ConnectResultType.END;        
    }

    /// <summary>
    /// RecoveryLostDataの送信
    /// </summary>
    public void SendRecoveryLostData(Notify notify)
    {
        // Stored before the send so the receive handler can find it when the reply comes back.
        NotifyEnd = notify;

        WWWFormWrapper form = new WWWFormWrapper();

        form.Add("e", "m");

        string sessionKey = string.Empty;

        // A missing singleton or an empty session key still sends the s field, with an empty
        // value.
        if ( CommonObject.Instance != null && CommonObject.Instance.GameInformation != null && string.IsNullOrEmpty( CommonObject.Instance.GameInformation.SessionKey )  == false)
        {
            sessionKey = CommonObject.Instance.GameInformation.SessionKey;
        }
        form.Add("s", sessionKey);

        // Only this value and the extra nid field and player values separate this request from
        // SendRecovery, which sends "2" to the same script.
        form.Add("m", "1");

        string oid = string.Empty;
        if ( CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null )
        {
            oid = CommonObject.Instance.TargetUserInfo.GetInviteCodeFromPlayerPrefs();
        }
        form.Add("oid", oid );

        string natureID = string.Empty;
        if ( CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null )
        {
            natureID = CommonObject.Instance.TargetUserInfo.GetInviteCodeFromPlayerPrefs();
        }
        form.Add("nid", natureID );

        string secretID = string.Empty;
        if ( CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null )
        {
            secretID = CommonObject.Instance.TargetUserInfo.GetSecretCodeFromPlayerPrefs();
        }
        form.Add("secret", secretID);

        // The player's local values go in last, after the identity fields.
        SetupCommonForm(ref form);

        this.SendHttp("recovery.php",form, this.ReceiveRecoveryLostData, true);        
    }

    /// <summary>
    /// チュートリアルフラグの読み込み
    /// </summary>
    /// <param name="accesser"></param>
    public static void LoadTutorialFlag(DataAccesser accesser)
    {
        // An absent or empty TutorialFlag leaves the stored flag unchanged, and so does a missing
        // singleton or GameInformation.
        string tutorialFlag = accesser.GetString("TutorialFlag", string.Empty);
        Debug.Log("RecoveryConnector.cs tutorialFlag = " + tutorialFlag);

        if (string.IsNullOrEmpty(tutorialFlag) == false && CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
        {
            CommonObject.Instance.GameInformation.SetTutorialFlag(tutorialFlag);
        }
    }

    /// <summary>
    /// ミッションフラグの読み込み
    /// </summary>
    /// <param name="accesser"></param>
    public static void LoadMissionFlag(DataAccesser accesser)
    {
        // Same rule as LoadTutorialFlag, but the flag is stored on the user info instead of the
        // game info.
        string missionFlag = accesser.GetString("MissionFlag", string.Empty);
        Debug.Log("RecoveryConnector.cs missionFlag = " + missionFlag);

        if (string.IsNullOrEmpty(missionFlag) == false && CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
        {
            CommonObject.Instance.TargetUserInfo.SetMissionFlag(missionFlag);
        }
    }

    /// <summary>
    /// カードリストの読み込み
    /// </summary>
    /// <param name="accesser"></param>
    protected void LoadCardList(DataAccesser accesser)
    {
        // Called from ReceiveRecovery. Initialize resets every field to its default, and only
        // CardSize and the card IDs are read back, so afterwards only nCardListSize and CardList
        // reflect the reply.
        if (RecoveryInfo == null)
        {
            Assertion.AssertMessage(false, "RecoverConnector.cs LoadCardList RecoveryInfo == null Error!!");
            return;
        }

        RecoveryInfo.Initialize();

        // Falls back to the default of 50 set by Initialize when CardSize is absent.
        RecoveryInfo.nCardListSize = accesser.GetInt("CardSize", RecoveryInfo.nCardListSize);

        List<int> cardIDList = new List<int>();

        int cardIndex = 1;
        int cardID = -1;
        // Reads card1, card2 and so on until the first missing key. A gap ends the list: if card3
        // is absent, card4 and later are ignored. An ID of -1 cannot be told apart from a missing
        // key.
        while (true)
        {
            cardID = accesser.GetInt("card" + cardIndex, -1);

            if (cardID == -1)
            {
                break;
            }

            cardIDList.Add(cardID);

            cardIndex++;
        }

        GameInfo gameInfo = null;
        if (CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
        {
            gameInfo = CommonObject.Instance.GameInformation;
        }

        // Without GameInformation the IDs are read but no cards are added, so CardList stays
        // empty.
        if (gameInfo != null)
        {
            for (int loop = 0; loop < cardIDList.Count; loop++)
            {
                RecoveryInfo.CardList.Add(gameInfo.InitCardData(cardIDList[loop]));
            }
        }

        // The list is copied to an array, sorted with RareComparer in DOWNER mode, and written
        // back into the same list object.
        if (0 < RecoveryInfo.CardList.Count)
        {
            UserHorseCard[] sortArray = RecoveryInfo.CardList.ToArray();
            // ソート
            UserHorseCard.RareComparer sortOrder = new UserHorseCard.RareComparer();
            sortOrder.SetCompareType(UserHorseCard.RareComparer.CompareType.DOWNER);
            Array.Sort(sortArray, sortOrder);
            RecoveryInfo.CardList.Clear();
            RecoveryInfo.CardList.AddRange(sortArray);
        }
        Debug.Log("Recovery.cs LoadCardList : " + RecoveryInfo.ToString());

        // Unlike CalcRecoveryLostData, this applies only the user-side calculation, ignores its
        // return value, gives no stamina refill and saves only the user.
        if (CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
        {
            CommonObject.Instance.TargetUserInfo.CalcRecoveryLostData(RecoveryInfo);
            CommonObject.Instance.TargetUserInfo.Save();
        }
    }

    /// <summary>
    /// リカバリーの受信処理
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    protected ConnectInformation.ConnectResultType ReceiveRecovery(ConnectResult result)
    {
        Debug.Log("result:" + result.ResultText);

        string resultStr = string.Empty;
        if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED && string.IsNullOrEmpty(result.ResultText) == false)
        {
            DataAccesser accesser = this.MakeAccesserByte(result);
            resultStr = accesser.GetString("result", string.Empty);
            int resultInt = 0;

            // Same gate as ReceiveRecoveryLostData. On result 0 it loads the tutorial flag, then
            // the mission flag, then the card list, in that order.
            if (string.IsNullOrEmpty(resultStr) == false && int.TryParse(resultStr, out resultInt) == true && resultInt == 0)
            {
                LoadTutorialFlag(accesser);
                LoadMissionFlag(accesser);
                LoadCardList(accesser);
            }
        }

        string nextSceneConnectString = string.Empty;

        // Called on every outcome and then cleared, as in ReceiveRecoveryLostData.
        if (NotifyEnd != null)
        {
            NotifyEnd(resultStr);
            NotifyEnd = null;
        }

        return ConnectInformation.ConnectResultType.END;
    }

    /// <summary>
    /// リカバリーの送信
    /// </summary>
    public void SendRecovery(Notify notify)
    {
        // Sends only s, m, oid and secret. There is no nid and no call to SetupCommonForm, so the
        // server gets none of the local player values.
        NotifyEnd = notify;

        WWWFormWrapper form = new WWWFormWrapper();

        form.Add("e", "m");

        string sessionKey = string.Empty;

        if (CommonObject.Instance != null && CommonObject.Instance.GameInformation != null && string.IsNullOrEmpty(CommonObject.Instance.GameInformation.SessionKey) == false)
        {
            sessionKey = CommonObject.Instance.GameInformation.SessionKey;
        }
        form.Add("s", sessionKey);

        form.Add("m", "2");

        string oid = string.Empty;
        if (CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
        {
            oid = CommonObject.Instance.TargetUserInfo.GetInviteCodeFromPlayerPrefs();
        }
        form.Add("oid", oid);

        string secretID = string.Empty;
        if (CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null)
        {
            secretID = CommonObject.Instance.TargetUserInfo.GetSecretCodeFromPlayerPrefs();
        }
        form.Add("secret", secretID);

        this.SendHttp("recovery.php", form, this.ReceiveRecovery, true);
    }

    /// <summary>
    /// リカバリー情報
    /// </summary>
    public class RecoveryInfomation
    {
        public int nCurrentExp
        {
            get;
            set;
        }
        public int nJockeyTitleNo
        {
            get;
            set;
        }
        public int nLevel
        {
            get;
            set;
        }
        public int nGRCoin
        {
            get;
            set;
        }
        public int nFriendPoint
        {
            get;
            set;
        }
        public int nRareGatshaTicket
        {
            get;
            set;
        }
        public int nItem_Stamina
        {
            get;
            set;
        }
        /// <summary>
        /// Initialize gives this three slots, but LoadRecoveryInfo fills only slot 0 from
        /// FriendWhip and slot 1 from LoveWhip.
        /// </summary>
        public int[] nWhipHolding
        {
            get;
            set;
        }
        public int nCardListSize
        {
            get;
            set;
        }
        public List<UserHorseCard> CardList
        {
            get;
            set;
        }    

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecoveryInfomation()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化関数
        /// </summary>
        public void Initialize()
        {
            // Defaults are level 1, a card list size of 50, every counter 0, a new three-slot whip
            // array and a new empty card list. The old list object is replaced rather than
            // cleared.
            nJockeyTitleNo = 0;
            nCurrentExp = 0;
            nLevel = 1;
            nGRCoin = 0;
            nFriendPoint = 0;
            nRareGatshaTicket = 0;
            nItem_Stamina = 0;

            nWhipHolding = new int[3];
            nCardListSize = 50;
            CardList = new List<UserHorseCard>();
        }        

        /// <summary>
        /// デバッグ用文字出力
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string resultString = string.Empty;
            resultString += "nCurrentExp = " + nCurrentExp + "\n";
            resultString += "nJockeyTitleNo = " + nJockeyTitleNo + "\n";
            resultString += "nLevel = " + nLevel + "\n";
            resultString += "nGRCoin = " + nGRCoin + "\n";
            resultString += "nFriendPoint = " + nFriendPoint + "\n";
            resultString += "nRareGatshaTicket = " + nRareGatshaTicket + "\n";
            resultString += "nItem_Stamina = " + nItem_Stamina + "\n";

            // Only whip slots 0 and 1 are printed; null cards are skipped in the card ID list.
            resultString += "nWhipHolding Friend = " + nWhipHolding[0] + "\n";
            resultString += "nWhipHolding Love = " + nWhipHolding[1] + "\n";

            resultString += "nCardListSize = " + nCardListSize + "\n";

            resultString += "CardList(\n";
            for(int cnt = 0 ; cnt < CardList.Count ; cnt++)
            {
                if(CardList[cnt] == null)
                {
                    continue;
                }
                resultString += string.Empty + CardList[cnt].CardID + ",";
            }
            resultString += ")\n";

            return resultString;
        }

        /// <summary>
        /// RecoveryInfoの初期化
        /// </summary>
        /// <param name="accesser"></param>
        public void LoadRecoveryInfo( DataAccesser accesser)
        {
            // A null accesser leaves every field at its previous value.
            if(accesser == null)
            {
                Debug.LogWarning("RecoveryConnector.cs LoadRecoveryInfo accesser == null");
                return;
            }
            
            // Reset first so that any key missing from the reply takes the Initialize default
            // instead of the previous load's value.
            Initialize();

            nJockeyTitleNo = accesser.GetInt( "JockeyTitleNo", nJockeyTitleNo);
            nCurrentExp = accesser.GetInt("CurrentExp", nCurrentExp);
            nLevel = accesser.GetInt("Level", nLevel);
            // The coin total is GRCoin plus GRCoinFree, each 0 when absent; for example 100 and 20
            // give nGRCoin = 120.
            int grCoin = 0;
            grCoin += accesser.GetInt("GRCoin", 0);
            grCoin += accesser.GetInt("GRCoinFree", 0);
            nGRCoin = grCoin;
            nFriendPoint = accesser.GetInt("FriendPoint", nFriendPoint);
            nRareGatshaTicket = accesser.GetInt("GachaTicket", nRareGatshaTicket);
            // Heart stock is summed the same way, from HaertStock and StaminaStock.
            int stamina = accesser.GetInt("HaertStock", 0);
            stamina += accesser.GetInt("StaminaStock", 0);
            nItem_Stamina = stamina;

            if (nWhipHolding != null)
            {
                int friendWhipHolding = accesser.GetInt("FriendWhip", 0);
                int loveWhipHolding = accesser.GetInt("LoveWhip", 0);
                nWhipHolding[0] = friendWhipHolding;
                nWhipHolding[1] = loveWhipHolding;
            }

            nCardListSize = accesser.GetInt("CardSize", nCardListSize);

            List<int> cardIDList = new List<int>();

            int cardIndex = 1;
            int cardID = -1;
            // Same card1, card2 and so on scan as LoadCardList, stopping at the first missing key.
            while(true)
            {
                cardID = accesser.GetInt("card"+cardIndex, -1);

                if(cardID == -1)
                {
                    break;
                }

                cardIDList.Add(cardID);

                cardIndex++;
            }

            GameInfo gameInfo = null;
            if(CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
            {
                gameInfo = CommonObject.Instance.GameInformation;
            }
            
            if(gameInfo != null)
            {
                for (int loop = 0; loop < cardIDList.Count; loop++)
                {
                    CardList.Add(gameInfo.InitCardData(cardIDList[loop]));
                }
            }

            // Sorted rarest-first with the same DOWNER comparer as LoadCardList.
            if (0 < CardList.Count)
            {
                UserHorseCard[] sortArray = CardList.ToArray();
                // ソート
                UserHorseCard.RareComparer sortOrder = new UserHorseCard.RareComparer();
                sortOrder.SetCompareType(UserHorseCard.RareComparer.CompareType.DOWNER);
                Array.Sort(sortArray, sortOrder);
                CardList.Clear();
                CardList.AddRange(sortArray);
            }
            Debug.Log("Recovery.cs LoadRecoveryInfo : "+ToString());
        }
    }
}            
