/*
 * Uploads pending purchase receipts to buy.php one at a time and reports completion through the
 * PaymentInformation they came from. The public SendReceipt takes the first element from that
 * information and the protected overload posts it. On success, ReceiveReceipt removes and saves
 * that element, then either posts the next element or calls CallComplete with the coin count from
 * the last reply. A failed reply leaves the element in place and opens a retry dialog.
 */
using UnityEngine;

public class PaymentConnector : ConnectorBase
{
    #region プロパティ
    public Notify NotifyEnd { get; protected set; }         // サーバーに送信成功後の通知デリゲート
    #endregion


    #region コンストラクタ
    public PaymentConnector()
    {
    }
    #endregion


    #region デリゲート
    /// <summary>
    /// サーバーに送信成功後の通知デリゲート
    /// </summary>
    public delegate void Notify(int coin);
    #endregion


    #region 変数
    private PaymentObject.PaymentInformation currentInformation;
    private PaymentObject.PaymentElement currentPaymentElement;
    #endregion


    #region 処理
    /// <summary>
    /// 送信
    /// </summary>
    /// <param name="information">送信対象</param>
    public void SendReceipt(PaymentObject.PaymentInformation information)
    {
        // currentInformation is set here and never cleared in this class, so only the first call
        // on an instance starts sending; later calls do nothing.
        if (currentInformation == null)
        {
            currentInformation = information;

            PaymentObject.PaymentElement element = information.Get();
            if (element == null)
            {
                // Nothing is pending: report completion at once with zero coins and send no
                // request.
                information.CallComplete(true, 0);
            }
            else
            {
                SendReceipt(element);
            }
        }
    }

    /// <summary>
    /// 送信
    /// </summary>
    /// <param name="information">送信対象</param>
    protected void SendReceipt(PaymentObject.PaymentElement information)
    {
        currentPaymentElement = information;

        WWWFormWrapper newLogin = new WWWFormWrapper();
        newLogin.Add("m", "receipt");
        newLogin.Add("e", "m");
        newLogin.Add("s", SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.SessionKey);

        newLogin.Add("pno", currentPaymentElement.ItemNumber);
        newLogin.Add("count", currentPaymentElement.Count);
        newLogin.Add("price", currentPaymentElement.Price);
        newLogin.Add("pid", currentPaymentElement.ProductID);
        // The client's current coin count is sent along with the purchase.
        newLogin.Add("AppGRCoin", SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.GRCoin);

        string payload = string.Empty;
        string purchaseData = string.Empty;
        try
        {
            // The receipt string is read as length:data:payload. For example, "5:abcde:xyz" gives
            // payloadStart 1 and data "abcde"; the character at 7 is ':', so payload is "xyz".
            string iosReceipt = currentPaymentElement.Receipt;
            int payloadStart = iosReceipt.IndexOf(":");
            string purchaseDataLength = iosReceipt.Substring(0, payloadStart);
            int purchaseDataLengthInt = int.Parse(purchaseDataLength);
            purchaseData = iosReceipt.Substring(payloadStart + 1, purchaseDataLengthInt);
            // If the character after the data is not ':', payload stays empty. If the data runs to
            // the end of the string, as in "3:abc", this index throws.
            if (iosReceipt[payloadStart + 1 + purchaseDataLengthInt] == ':')
            {
                payload = iosReceipt.Substring(payloadStart + 1 + purchaseDataLengthInt + 1);
            }
        }
        catch(System.Exception ex)
        {
            // Any parse failure (no colon, a non-numeric length, a string too short) sends both
            // fields empty rather than stopping the upload.
            Debug.LogException(ex);
            purchaseData = string.Empty;
            payload = string.Empty;
        }

        newLogin.Add("pt", payload);
        newLogin.Add("sig", purchaseData);

        bool isSilent = true;
        bool isWait = true;
        bool cryptoFlag = true;
        SendHttp("buy.php", newLogin, ReceiveReceipt, isSilent, isWait, cryptoFlag);
    }
    #endregion


    #region 受け取り処理
    /// <summary>
    /// 受け取り処理
    /// </summary>
    /// <returns>通信続行を行うか</returns>
    protected ConnectInformation.ConnectResultType ReceiveReceipt(ConnectResult result)
    {
        Debug.Log("result:" + result.ResultText);

        bool success = false;
        int coin = 0;
        if (result.ResultType == ConnectResult.ResultTypeEnum.EFFECTIVE_RESULT)
        {
            DataAccesser accesser = MakeAccesserByte(result);
            int returnResultCode = accesser.GetInt("result", -1);
            if (returnResultCode != 0)
            {
                string message = accesser.GetString("message", string.Empty);
                Debug.Log("receive receipt:" + message);
            }

            // ゴールド取得
            coin = accesser.GetInt("GRCoin", 0);
            success = (returnResultCode == 0);
        }

        if (success)
        {
            currentInformation.Remove(currentPaymentElement);
            currentInformation.Save();

            // Move on to the next pending element. The coin count passed on completion comes from
            // the final reply only.
            currentPaymentElement = currentInformation.Get();
            if (currentPaymentElement == null)
            {
                currentInformation.CallComplete(true, coin);
            }
            else
            {
                SendReceipt(currentPaymentElement);
            }
        }
        else
        {
            // The element stays in the list and the connection waits.
            ShowRetryDialog(result);
            return ConnectInformation.ConnectResultType.WAIT;
        }

        return ConnectInformation.ConnectResultType.END;
    }

    #endregion
}
