/*
 * Posts user data to the user script in one of five modes. Every request is built by MakeForm with
 * the mode and session key, and sent by Send, which also stores the callback. Plain registrations
 * are answered by ReceiveResult, which reads only "result". The rental request uses
 * ReceiveRentalPoint, which on RESULT_NO_ERROR also adds the returned friend points to the current
 * user. Both receivers finish in End, which calls back with the code (-1 on a failed request) and
 * lets CommonResultCheck decide the conclusion.
 */
using UnityEngine;

/// <summary>
/// ユーザー情報の登録（ジョッキーメダル、マイベスト、いる画面、レンタル記録）
/// </summary>
public class UserRegistrationConnector : ConnectorBase
{
	// 接続先
	protected const string USER_PHP_FILE = "User.php";

	// モード
	protected const int MODE_JOCKEY_MEDAL = 1;
	protected const int MODE_BEST_HORSE = 2;
	protected const int MODE_MENU_CHANGES = 3;
	protected const int MODE_RENTAL_POINT = 4;
	protected const int MODE_DEBUG_BEST_HORSE = 5;

	// マイベストの枠数
	protected const int BEST_HORSE_NUM = 7;

	/// <summary>
	/// 通信終了時に呼ぶ処理（サーバーの result、通信失敗は -1）
	/// </summary>
	public delegate void Notify(int result);

	/// <summary>
	/// Overwritten by each Send, with null for the debug request. It is read only when a reply
	/// arrives, so a request sent before an earlier one returns replaces that earlier callback.
	/// </summary>
	public Notify NotifyEnd { get; protected set; }

	/// <summary>
	/// ジョッキーメダル（称号番号）を登録
	/// </summary>
	public void SendJockeyMedalStart(UserInfo userInfo, GameInfo gameInfo, Notify notify = null)
	{
		WWWFormWrapper form = MakeForm(gameInfo, MODE_JOCKEY_MEDAL);
		form.Add("medal", (int)userInfo.DreamUserLevel);
		Send(form, notify, ReceiveResult);
	}

	/// <summary>
	/// マイベストの馬を登録
	/// </summary>
	public void SendUserBestHorseStart(UserInfo userInfo, GameInfo gameInfo, Notify notify)
	{
		WWWFormWrapper form = MakeForm(gameInfo, MODE_BEST_HORSE);
		// Slot keys start at 1, and null slots are skipped, leaving gaps. For example, a null
		// second slot sends id1, lv1, id3, lv3 and so on. At most BEST_HORSE_NUM (7) slots are
		// sent even if the list is longer.
		for (int i = 0; i < BEST_HORSE_NUM && i < userInfo.BestCardList.Count; ++i)
		{
			if (userInfo.BestCardList[i] != null)
			{
				form.Add("id" + (i + 1), userInfo.BestCardList[i].CardID);
				form.Add("lv" + (i + 1), userInfo.BestCardList[i].Level);
			}
		}
		// 所持カード（捨てる、強化、進化の後のカードBOXをサーバーに合わせる）
		for (int i = 0; i < userInfo.CardList.Count; ++i)
		{
			// Every owned card is sent as card1..cardN in list order, with no upper limit.
			form.Add("card" + (i + 1), userInfo.CardList[i].CardID);
		}
		Send(form, notify, ReceiveResult);
	}

	/// <summary>
	/// いる画面を登録
	/// </summary>
	public void SendMenuChangesStart(GameInfo gameInfo, string sceneName, Notify notify)
	{
		WWWFormWrapper form = MakeForm(gameInfo, MODE_MENU_CHANGES);
		form.Add("scene", sceneName);
		Send(form, notify, ReceiveResult);
	}

	/// <summary>
	/// 馬を貸した記録を受け取り、フレンドポイントを加える
	/// </summary>
	public void SendRentalPointStart(GameInfo gameInfo, Notify notify)
	{
		WWWFormWrapper form = MakeForm(gameInfo, MODE_RENTAL_POINT);
		Send(form, notify, ReceiveRentalPoint);
	}

	/// <summary>
	/// デバッグ: マイベストの馬と能力を直接登録
	/// </summary>
	public void SendDebugBestHorseStart(int[] cards, int[] abilities)
	{
		// Uses the shared CommonObject game info instead of a parameter, and sends without a
		// callback.
		WWWFormWrapper form = MakeForm(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation, MODE_DEBUG_BEST_HORSE);
		for (int i = 0; i < cards.Length; ++i)
		{
			form.Add("id" + (i + 1), cards[i]);
			// abilities is read with the same index, so it needs at least as many entries as
			// cards.
			form.Add("ab" + (i + 1), abilities[i]);
		}
		Send(form, null, ReceiveResult);
	}

	//------------------------------------------------------------------------------

	protected WWWFormWrapper MakeForm(GameInfo gameInfo, int mode)
	{
		WWWFormWrapper form = new WWWFormWrapper();
		form.Add("m", mode);
		form.Add("e", "m");
		form.Add("s", gameInfo.SessionKey);
		return form;
	}

	protected void Send(WWWFormWrapper form, Notify notify, ConnectInformation.OnReceiveReturnType receiver)
	{
		NotifyEnd = notify;
		this.SendHttp(USER_PHP_FILE, form, receiver, false, true, true, CommonCheckFlag.JUMP);
	}

	protected ConnectInformation.ConnectResultType ReceiveResult(ConnectResult result)
	{
		DataAccesser accesser = null;
		int resultCode = -1;
		if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
		{
			accesser = this.MakeAccesserByte(result);
			resultCode = accesser.GetInt("result", -1);
		}
		return End(accesser, resultCode);
	}

	protected ConnectInformation.ConnectResultType ReceiveRentalPoint(ConnectResult result)
	{
		DataAccesser accesser = null;
		int resultCode = -1;
		if (result.ResultType == ConnectInformation.ConnectResultType.SUCCEEDED)
		{
			accesser = this.MakeAccesserByte(result);
			resultCode = accesser.GetInt("result", -1);
			if (resultCode == RESULT_NO_ERROR)
			{
				// FriendPoint defaults to 0, so a reply without it adds no points.
				int point = accesser.GetInt("FriendPoint", 0);
				Debug.Log("rental:" + accesser.GetInt("rental", 0) + " point:" + point);
				SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.AddFriendPoint(point);
			}
		}
		return End(accesser, resultCode);
	}

	/// <summary>
	/// The callback runs before CommonResultCheck, so it receives the result code whatever
	/// conclusion the check then sets.
	/// </summary>
	protected ConnectInformation.ConnectResultType End(DataAccesser accesser, int resultCode)
	{
		if (NotifyEnd != null)
		{
			NotifyEnd(resultCode);
		}
		ConnectInformation.ConnectResultType conclusion = ConnectInformation.ConnectResultType.END;
		CommonResultCheck(accesser, out conclusion);
		return conclusion;
	}
}
