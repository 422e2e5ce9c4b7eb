/*
 * Sends shop requests to buy.php. SendShopStart asks for the catalogue with m=catalog, and
 * ReceiveShopData unpacks product codes, count and price pairs and comment flags into fixed-size
 * arrays for NotifyDataEnd. SendShopItemBuyStart posts a purchase with m=receipt, and
 * ReceiveShopItemBuyData passes the server's result code to NotifyEnd. These callbacks are not
 * cleared after use, so each fires again for later replies until it is replaced. Both receive
 * handlers end by passing the accesser to CommonResultCheck, whose out value becomes the returned
 * connection result.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// ショップ通信
/// </summary>
public class ShopConnector : ConnectorBase
{
    /// <summary>
    /// 通信終了時に呼ぶ処理のデリゲート定義
    /// </summary>
    /// <param name="result"></param>
    public delegate void Notify(int result);
    /// <summary>
    /// 通信終了時に呼ぶ処理のデリゲート定義2(ショップパラメータ取得)
    /// </summary>
    public delegate void NotifyData(
        int result,         //受信結果
        int monthly,        //各ショップでプリペイドボタン表示判定
        string[] product,   //WEBPayから渡されるProductコードを返す
        int[] count,        //ショップ内容
        int[] price,        //ショップ内容
        int[] coment         //フリーGR１割増中などの広告文言判定用
        );    
    /// <summary>
    /// 結果を呼ぶ処理
    /// </summary>
    public Notify NotifyEnd
    {
        // A Send method given a null notify leaves the earlier callback in place instead of
        // clearing it.
        get;
        protected set;
    }
    /// <summary>
    /// 結果を呼ぶ処理2
    /// </summary>
    public NotifyData NotifyDataEnd
    {
        get;
        protected set;
    }
    /// <summary>
    /// The arrays have fixed sizes, so the callback always gets 5 product codes and 25 counts and
    /// prices, with empty strings or zeros where the reply lacks a key.
    /// </summary>
    private const int RESULT_PRODUCT_NUM = 5;               //取得Productコード個数上限
    private const int RESULT_SHOP_DATA_NUM = 25;            //取得ショップ内容個数上限
    private const int RESULT_SHOP_COMENTDATA_NUM = 3;       //取得ショップ広告文言個数上限
    /// <summary>
    /// These IDs are the key suffixes, so coment[0], [1] and [2] come from coment1, coment6 and
    /// coment16 in that order.
    /// </summary>
    private const int RESULT_SHOP_COMENTID1 = 1;            //広告文言ID1
    private const int RESULT_SHOP_COMENTID2 = 6;            //広告文言ID2
    private const int RESULT_SHOP_COMENTID3 = 16;           //広告文言ID3
    /// <summary>
    /// ショップパラメータ取得の受信処理
    /// </summary>
    /// <param name="result"></param>
    protected ConnectInformation.ConnectResultType ReceiveShopData( ConnectResult result )
    {
        int monthly = 0;                                        //取得月額値
        DataAccesser accesser = null;                           //取得データ格納用
        string[] product = new string[RESULT_PRODUCT_NUM];      //取得Productコード格納用
        int[] count = new int[RESULT_SHOP_DATA_NUM];            //取得ショップ内容格納用
        int[] price = new int[RESULT_SHOP_DATA_NUM];            //取得ショップ内容格納用
        int[] coment = new int[RESULT_SHOP_COMENTDATA_NUM];     //取得広告文言格納用
        int[] comentId = new int[RESULT_SHOP_COMENTDATA_NUM] 
            {RESULT_SHOP_COMENTID1, RESULT_SHOP_COMENTID2, RESULT_SHOP_COMENTID3};
        // If the transfer itself fails, this stays 0, the arrays keep their empty defaults and a
        // null accesser goes to CommonResultCheck.
        int resultParam = 0;                                    //0:成功扱い 1:プリペイド通知 2:ガチャ無料回数0回 3:エラー
        if ( result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
        {
            accesser = this.MakeAccesserByte( result );

            // A missing result key reads as -1, which falls to the last branch and is reported as
            // -1.
            int temp = accesser.GetInt("result", -1);
            // Only 0 and 1 unpack the catalogue. Every other code is passed through unchanged with
            // empty arrays; for example, 2 gives resultParam 2 and monthly 0.
            if (temp == 0 || temp == 1)
            {
                //成功扱い
                //monthlyを読み込んで後続のProductコード入手に移る
                monthly = accesser.GetInt("monthly", 0);
                //Productコードの取得
                for (int i = 0; i < RESULT_PRODUCT_NUM; i++)
                {
                    // Keys run productID1 to productID5, with an empty string when a key is
                    // absent.
                    product[i] = accesser.GetString("productID" + (i + 1), string.Empty);
                }
                //商品内容の取得
                for (int i = 0; i < RESULT_SHOP_DATA_NUM; i++)
                {
                    // Keys run count1/price1 to count25/price25, with 0 when absent.
                    count[i] = accesser.GetInt("count" + (i + 1), 0);
                    price[i] = accesser.GetInt("price" + (i + 1), 0);
                }
                //広告文言の取得
                for (int i = 0; i < RESULT_SHOP_COMENTDATA_NUM; i++)
                {
                    coment[i] = accesser.GetInt("coment" + comentId[i], 0);
                }
                resultParam = temp;
            }
            //エラー扱い
            else if (temp == 2)
            {
                //ガチャ無料回数0回
                resultParam = temp;
            }
            else if (temp == 9)
            {
                resultParam = temp;
            }
            else
            {
                resultParam = temp;
            }
            Debug.Log("[shop] monthly:" + monthly.ToString());
        }

        // Called on failure as well, with whatever defaults the arrays hold.
        if (NotifyDataEnd != null)
        {
            NotifyDataEnd(resultParam,monthly, product, count, price, coment);
        }

        ConnectInformation.ConnectResultType connectResult = ConnectInformation.ConnectResultType.END;

        // The returned result comes from CommonResultCheck, not from the shop result code.
        CommonResultCheck(accesser, out connectResult);

        return connectResult;
    }

    /// <summary>
    /// ショップアイテム購入の受信処理
    /// </summary>
    /// <param name="result"></param>
    protected ConnectInformation.ConnectResultType ReceiveShopItemBuyData(ConnectResult result)
    {       
        //結果
        DataAccesser accesser = null;
        int resultParam = 0;
        if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
        {
            accesser = this.MakeAccesserByte(result);

            // Every branch copies temp unchanged, so the callback gets the server's code as is, or
            // -1 when the key is absent; a failed transfer gives 0.
            int temp = accesser.GetInt("result", -1);
            if (temp == 0)
            {
                resultParam = temp;
            }

            //広告ID不一致
            else if (temp == 1)
            {
                resultParam = temp;
            }

            //納品IDとWEB購入履歴ができていないときなにかする？
            else if (temp == 2)
            {
                resultParam = temp;
            }

            //課金未対応につきスルー
            else if (temp == 5)
            {
                resultParam = temp;
            }

            //ダウンロード中
            else if (temp == 9)
            {
                resultParam = temp;
            }

            else
            {
                resultParam = temp;
            }
        }
        if (NotifyEnd != null)
        {
            NotifyEnd(resultParam);
        }

        ConnectInformation.ConnectResultType connectResult = ConnectInformation.ConnectResultType.END;
        CommonResultCheck(accesser, out connectResult);

        return connectResult;
    }

    /// <summary>
    /// ショップパラメータ取得の送信
    /// </summary>
    public void SendShopStart(UserInfo UserInfo, GameInfo GameInfo, NotifyData notify)
    {
        //結果を格納するのに関数ポインタを利用
        //関数ポインタNULLチェック
        if (notify != null)
        {
            NotifyDataEnd = notify;
        }

        WWWFormWrapper form = new WWWFormWrapper();
        form.Add("m", "catalog");

        //共通フォーム項目
        form.Add("e", "m");
        // Reads SessionKey straight from the GameInfo parameter, not from CommonObject.
        form.Add("s", GameInfo.SessionKey);

        //ショップ取得用フォーム項目
        form.Add("x", "online");

        string osKey = "android";
        osKey = "android";
        form.Add("c", osKey);
        // The local GR coin count goes out as AppGRCoin with both the catalogue request and each
        // purchase.
        form.Add("AppGRCoin", UserInfo.GRCoin);

        this.SendHttp("buy.php", form, this.ReceiveShopData, true);        
    }

    /// <summary>
    /// 誕生日？生年月日の登録送信
    /// </summary>
    public void SendBirthdayStart(UserInfo UserInfo, GameInfo GameInfo, int Year, int Month, int Day, Notify notify)
    {
        if(GameInfo == null)
        {
            Assertion.Assert( false );
            return;
        }
        //結果を格納するのに関数ポインタを利用
        //関数ポインタNULLチェック
        if (notify != null)
        {
            NotifyEnd = notify;
        }

        WWWFormWrapper form = new WWWFormWrapper();

        //共通フォーム項目
        form.Add("e", "m");
        form.Add("s", GameInfo.SessionKey);
    }

    /// <summary>
    /// ショップアイテム購入処理の送信
    /// </summary>
    public void SendShopItemBuyStart(
        UserInfo UserInfo,  GameInfo GameInfo, 
        int    ShopData,    int    GrCoin,      int   ItemNum,
        Notify notify)
    {
        //結果を格納するのに関数ポインタを利用
        //関数ポインタNULLチェック
        if (notify != null)
        {
            NotifyEnd = notify;
        }

        WWWFormWrapper form = new WWWFormWrapper();

        //共通フォーム項目
        form.Add("m", "receipt");
        form.Add("e", "m");
        form.Add("s", GameInfo.SessionKey);

        //固有フォーム項目
        form.Add("pno", ShopData);        // ショップパラメータコード
        form.Add("count", ItemNum);
        form.Add("price", GrCoin);        // 現在では未登録

        // Always sent as empty strings from this method.
        form.Add("pid", string.Empty );        // WEB商品ID
        form.Add("pt", string.Empty );        // 決済保存ID

        // The purchase also reports the current heart stock and card list size.
        form.Add("stock", UserInfo.Item_Stamina);
        form.Add("csize", UserInfo.CardListSize);

        form.Add("AppGRCoin", UserInfo.GRCoin);

		//debug
		if( ShopData <= 5 )
		{
			Debug.Log( "ハート/カード枠購入なので1～5はこないはず・・・・" );
		}

        // ReceiveShopItemBuyData handles the reply and passes its code to NotifyEnd.
        this.SendHttp("buy.php", form, this.ReceiveShopItemBuyData, true);
    }
    
}
