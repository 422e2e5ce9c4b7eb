/*
 * Registers the tutorial horse card with the server, in either the completed or the skipped mode,
 * and adds the returned card to the user's cards on success. Both public methods go through Send,
 * which stores the callback and posts the mode and session key. ReceiveTutorialCard reads "result"
 * and "c", calls back with the code, and then lets CommonResultCheck set the conclusion returned
 * to the queue.
 */
using UnityEngine;

/// <summary>
/// チュートリアルで貰う馬カードの登録（最後まで進めた場合とスキップした場合）
/// </summary>
public class TutorialConnector : ConnectorBase
{
	protected const string TUTORIAL_PHP_FILE = "tutorial.php";

	protected const int MODE_CARD = 1;
	protected const int MODE_SKIP_CARD = 2;

	/// <summary>
	/// 通信終了時に呼ぶ処理（RESULT_NO_ERROR: 登録、RESULT_REPAIR: 登録済み、通信失敗は -1）
	/// </summary>
	public delegate void Notify(int result);

	/// <summary>
	/// Replaced by every Send and read when the reply arrives, so only the most recent caller is
	/// notified.
	/// </summary>
	public Notify NotifyEnd { get; protected set; }

	public void SendTutorialCardStart(GameInfo gameInfo, Notify notify)
	{
		Send(gameInfo, MODE_CARD, notify);
	}

	public void SendTutorialSkipCardStart(GameInfo gameInfo, Notify notify)
	{
		Send(gameInfo, MODE_SKIP_CARD, notify);
	}

	protected void Send(GameInfo gameInfo, int mode, Notify notify)
	{
		NotifyEnd = notify;

		WWWFormWrapper form = new WWWFormWrapper();
		form.Add("m", mode);
		form.Add("e", "m");
		form.Add("s", gameInfo.SessionKey);

		this.SendHttp(TUTORIAL_PHP_FILE, form, ReceiveTutorialCard, false, true, true, CommonCheckFlag.JUMP);
	}

	protected ConnectInformation.ConnectResultType ReceiveTutorialCard(ConnectResult result)
	{
		DataAccesser accesser = null;
		int resultCode = -1;
		if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
		{
			accesser = this.MakeAccesserByte(result);
			resultCode = accesser.GetInt("result", -1);
			int cardId = accesser.GetInt("c", -1);
			Debug.Log("tutorial card:" + cardId);
			// 新しく貰ったカードを所持カードに加えて保存（登録済みなら既に持っている）
			if (resultCode == RESULT_NO_ERROR && 0 <= cardId)
			{
				// A card id below 0 (missing "c") skips this step even when the result is
				// RESULT_NO_ERROR.
				CommonObject.Instance.TargetUserInfo.SetCardData(CommonObject.Instance.GameInformation.InitCardData(cardId), true);
			}
		}

		if (NotifyEnd != null)
		{
			NotifyEnd(resultCode);
		}
		ConnectInformation.ConnectResultType conclusion = ConnectInformation.ConnectResultType.END;
		CommonResultCheck(accesser, out conclusion);
		return conclusion;
	}
}
