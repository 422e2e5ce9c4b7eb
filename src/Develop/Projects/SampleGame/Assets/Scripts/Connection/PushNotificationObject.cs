/*
 * Wraps platform push registration. RegisterKey and UnregisterKey bundle an ID with a completion
 * callback and hand it by SendMessage to TargetMethod on TargetObject. Without a TargetObject the
 * callback runs at once and nothing is sent. SaveRegistrationID stores the ID that UnregisterKey
 * later reports.
 */
using UnityEngine;

/// <summary>
/// プッシュ通知の登録.
/// 端末をプッシュサービスに登録・解除し、レジストレーションIDを TargetObject の TargetMethod へ渡してサーバーに送らせる.
/// </summary>
public class PushNotificationObject : MonoBehaviour
{
	// 送信済みレジストレーションIDの保存キー
	protected const string SAVE_KEY = "PushNotificationObject_RegistrationID";

	/// <summary>
	/// サーバーへ送る情報
	/// </summary>
	public class SendInformation
	{
		public delegate void Notify();

		public string registrationID { get; protected set; }
		public Notify notify { get; protected set; }

		public SendInformation(string id, Notify notifyMethod)
		{
			registrationID = id;
			notify = notifyMethod;
		}
	}

	// IDの送信役
	public GameObject TargetObject { get; set; }
	public string TargetMethod { get; set; }

	/// <summary>
	/// 登録してIDを送る
	/// </summary>
	public void RegisterKey(SendInformation.Notify notify)
	{
		Send(new SendInformation(Platform.PushService.Register(), notify));
	}

	/// <summary>
	/// 登録を解除し、そのことを送る
	/// </summary>
	public void UnregisterKey(SendInformation.Notify notify)
	{
		// Read before Unregister, so the last saved ID, or an empty string if none was saved, is
		// what gets reported.
		string id = PlayerPrefs.GetString(SAVE_KEY, string.Empty);
		Platform.PushService.Unregister();
		Send(new SendInformation(id, notify));
	}

	/// <summary>
	/// サーバーが受け取ったIDを保存する
	/// </summary>
	public void SaveRegistrationID(string id)
	{
		PlayerPrefs.SetString(SAVE_KEY, id);
		PlayerPrefs.Save();
	}

	protected void Send(SendInformation information)
	{
		if (TargetObject != null)
		{
			// notify is not called here; the receiver gets it inside information.
			TargetObject.SendMessage(TargetMethod, information);
		}
		else if (information.notify != null)
		{
			information.notify();
		}
	}
}
