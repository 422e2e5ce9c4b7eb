/*
 * Posts the push registration ID and the user's push setting to User.php. If the server accepts,
 * the ID is saved locally. The SendInformation given to SendRegistrationID is kept in a field so
 * ReceiveRegistrationID can read its ID and its notify callback.
 */
using UnityEngine;

/// <summary>
/// プッシュ通知用コネクタ
/// </summary>
public class PushNotificationConnector : ConnectorBase
{
    #region 変数
    protected PushNotificationObject.SendInformation currentSendInformation;
    #endregion


    #region コンストラクタ
    public PushNotificationConnector()
    {
    }
    #endregion


    #region サーバーに送信
    /// <summary>
    /// 送信
    /// </summary>
    /// <param name="information">送信情報</param>
    public void SendRegistrationID(PushNotificationObject.SendInformation information)
    {
        currentSendInformation = information;

        WWWFormWrapper newLogin = new WWWFormWrapper();
        newLogin.Add("m", 9);		// モード 9:プッシュ通知
        newLogin.Add("e", "m");		// 暗号化フラグ
        newLogin.Add("s", SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.SessionKey);		// セッションキー
        // With null information an empty ID is sent, and the reply handler then neither saves nor
        // notifies.
        newLogin.Add("f", currentSendInformation == null ? string.Empty : currentSendInformation.registrationID);		// レジストレーションID
        newLogin.Add("p", SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.IsPushInfo() ? 1 : 0);		        // プッシュ設定

        bool isSilent = true;
        // Unlike the roulette and payment connectors, this request passes false for isWait.
        bool isWait = false;
        bool cryptoFlag = true;
        SendHttp("User.php", newLogin, ReceiveRegistrationID, isSilent, isWait, cryptoFlag);
    }
    #endregion


    #region サーバーからの応答
    protected ConnectInformation.ConnectResultType ReceiveRegistrationID(ConnectResult result)
    {
        Debug.Log("result:" + result.ResultText);

        if (result.ResultType == ConnectResult.ResultTypeEnum.EFFECTIVE_RESULT)
        {
            DataAccesser accesser = MakeAccesserByte(result);
            int resultCode = accesser.GetInt("result", -1);
            if (resultCode == 0)
            {
                if (currentSendInformation != null)
                {
                    // レジストレーションIDを保存する
                    SingletonMonoBehaviour<CommonObject>.Instance.PushNotification.SaveRegistrationID(currentSendInformation.registrationID);
                }

                Debug.Log("receive ok");
            }
            else
            {
                Debug.Log("receive error:" + resultCode);
            }
        }

        // The callback runs whatever the outcome, including error codes and non-effective replies.
        // The handler returns END on every path, so failures get no retry dialog.
        if (currentSendInformation != null && currentSendInformation.notify != null)
        {
            // デリゲートの呼び出し
            currentSendInformation.notify();
        }

        return ConnectInformation.ConnectResultType.END;
    }
    #endregion
}
