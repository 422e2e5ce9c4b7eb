/*
 * Fetches banner text for a fixed set of screens from Message.php. SendTelop resets the completion
 * flag and the text list before sending. ReceiveTelop reads one string per key in a fixed order
 * and appends each to the list. Callers poll IsReceiveComplete and then read by index through
 * GetTelopText. The order of dbKeyArray must match ValueKey so that (int)ValueKey.X finds the text
 * for key X.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// テロップの表示情報を取るクラス
/// </summary>
public class TelopConnector : ConnectorBase
{
    #region テロップ取得項目
    /// <summary>
    /// 取得テロップ項目
    /// </summary>
    public enum ValueKey
    {
        /// <summary>
        /// Positions 0 to 26 match dbKeyArray in ReceiveTelop one for one, and Max equals 27, the
        /// entry count. A new value here needs the same key at the same position there.
        /// </summary>
        Common,                             /// 共通
            Home,                           /// ホーム
            MyBest,                         /// 自己ベスト

            Directory,                      /// ディレクトリ

            GRCH,
            NEWS,

            Present,                        /// プレゼント
            HorseBOX,                       /// ##### BOX(カード一覧)
            Strengthening,                  /// 強化
            Evolution,                      /// 進化
            DreamRace,                      /// レース管理

            RaceMenu,
            HorseSelect,                    /// 馬選択
            RaceComment,                    /// レースコメント
            RaceCard,                       /// レースカード
            OrderOfArrival,                 //着順
           
            RideGrade,                      /// 騎乗ランク

            OneDayRoulette,                 //1DAYルーレット
            FriendRequest,                  //フレンド申請

            GachaMenu,                      /// ガチャメニュー

            ShopMenu,                       /// ショップ
            GRCoin,                         /// GRコイン
            HeartRepair,                    /// ハート補充
            CardBoxExtension,               /// カードBOX拡張
            FriendMenu,                     /// フレンド一覧
            FriendInvitation,               /// フレンド招待
            FriendSearch,                   /// フレンド検索



            // 最終 ここは配列のインデックスを取る名前なので、絶対最後にのみ置くこと
        Max,
    }
    #endregion

    /// <summary>
    /// The flag is volatile, so every read sees the latest write from any thread. SendTelop sets it
    /// false and ReceiveTelop sets it true.
    /// </summary>
    volatile bool bConnectionComplete = false;                  /// 受信完了判定フラグ

    /// <summary>
    /// Cleared by SendTelop and filled only from a successful reply, so after a failure it is empty
    /// and every lookup returns an empty string.
    /// </summary>
    System.Collections.Generic.List<string> telopTextList = new System.Collections.Generic.List<string>();

    /// <summary>
    /// テロップの受信処理
    /// </summary>
    /// <param name="result"></param>
    protected ConnectInformation.ConnectResultType ReceiveTelop(ConnectResult result)
    {
        DataAccesser accesser = null;
        if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
        {
            accesser = this.MakeAccesserByte(result);

            if (accesser != null)
            {
                string[] dbKeyArray =
                {
                    "Common",
                    "Home",
                    "MyBest",

                    "Directory",        // ディレクトリ

                    "GRCH",
                    "NEWS",

                    "Present",          // プレゼント
                    "HorseBOX",         // ##### BOX
                    "Strengthening",    // 強化
                    "Evolution",        // 進化
                    "DreamRace",        // レース
                  
                    "RaceMenu",
                    "HorseSelect",      // 馬セレクト
                    "RaceComment",      // レースコメント
                    "RaceCard",         // レースカード
                    "OrderOfArrival",
                    
                    "RideGrade",             //騎乗ランク
                    "OneDayRoulette",        //1DAYルーレット
                    "FriendRequest",         //フレンド申請
                    
                    "GachaMenu",        // ガチャ

                    "ShopMenu",         // ショップ
                    "GRCoin",           // GRコイン
                    "HeartRepair",      // ハート補充
                    "CardBoxExtension", // カードBOX拡張
                    "FriendMenu",       // フレンド
                    "FriendInvitation", // フレンド招待
                    "FriendSearch",     // フレンド検索
                };
                // Each key adds exactly one entry, an empty string when absent, so the list ends
                // up with 27 entries whose indexes line up with ValueKey.
                for( int i = 0 ; i < dbKeyArray.Length ; i++ )
                {
                    string telopBufferText = accesser.GetString(dbKeyArray[i], string.Empty);
                    Debug.Log( "keyArray[ " + i + " ] = " + telopBufferText );

                    telopTextList.Add(telopBufferText);
                }
                
            }
        }

        // Set on success and failure alike, so completion does not mean any text arrived.
        bConnectionComplete = true;

        ConnectInformation.ConnectResultType connectResult = ConnectInformation.ConnectResultType.END;
        CommonResultCheck(accesser, out connectResult);

        return connectResult;
    }

    /// <summary>
    /// テロップ送信
    /// </summary>
    public void SendTelop()
    {
		// Reset before the list is cleared and the request sent, so a poll in between does not
		// report the previous request as done.
		bConnectionComplete = false;
        
        telopTextList.Clear();

        Debug.Log( "send telop");
		WWWFormWrapper form = new WWWFormWrapper();

        form.Add("e", "m");        

        this.SendHttp("Message.php", form, this.ReceiveTelop, false );
    }

    /// <summary>
    /// 通信が終わっているかどうか
    /// </summary>
    /// <returns></returns>
    public bool IsReceiveComplete( )
    {
        return bConnectionComplete;
    }

    /// <summary>
    /// 通常テロップを取得
    /// </summary>
    /// <returns></returns>
    public string GetCommonTelop()
    {
        return GetTelopText((int)ValueKey.Common);
    }

    /// <summary>
    /// 指定テロップを取得
    /// </summary>
    /// <returns></returns>
    public string GetTelopText( int nNum )
    {
        // An index at or past the list length returns an empty string. This covers every index
        // while a fetch is pending or after it failed; with 27 entries, index 27 (Max) also
        // returns empty.
        if( nNum < telopTextList.Count )
        {
            return telopTextList[nNum];
        }
        else
        {
            return string.Empty;
        }
    }
}
