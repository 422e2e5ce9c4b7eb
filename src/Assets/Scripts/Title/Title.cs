/*
 * Title flow driven by UI callbacks and connector callbacks. A new player (no save data) goes from
 * the agreement to server status, name entry, user creation, session key, asset download and
 * starter cards, then HomeScreen. A returning player goes from tap to loading the user, then
 * session key and download. Recovery and data take-over each get a session key, run their own
 * connectors, and on success join the same StartDownload path. The notice timestamp lives
 * separately in PlayerPrefs as a yyyyMMddHHmmss string.
 */
using System;
using UnityEngine;

/// <summary>
/// タイトル画面.
/// 新規プレイヤーは利用規約に同意し、名前(と招待コード)を入力してユーザーを作成する.
/// 既存プレイヤーはタップで開始する. どちらもアセットのダウンロードを経てホーム画面へ進む.
/// アカウント復旧とデータ引き継ぎもここから行う.
/// お知らせページの確認日時も扱う.
/// </summary>
public class Title : MonoBehaviour
{
	private const string KEY_NOTICE_PAGE_DATETIME = "Title_NoticePageDateTime";
	private const string DATETIME_FORMAT = "yyyyMMddHHmmss";
	private const string NEXT_SCENE = "HomeScreen";

	/// <summary>
	/// 利用規約ダイアログ
	/// </summary>
	public GameObject AgreementDialog;
	/// <summary>
	/// 利用規約の本文
	/// </summary>
	public UILabel AgreementLabel;
	/// <summary>
	/// 名前入力ダイアログ
	/// </summary>
	public InputDialog NameInputDialog;
	/// <summary>
	/// タップで開始
	/// </summary>
	public GameObject TapToStart;
	/// <summary>
	/// 入力エラーなどのメッセージ
	/// </summary>
	public UILabel MessageLabel;

	protected string userName = string.Empty;
	protected string invitationCode = string.Empty;
	protected bool isRecoveryUserCreated = false;

	/// <summary>
	/// 確認済みのお知らせの更新日時（未確認は DateTime.MinValue）
	/// </summary>
	public static DateTime NoticePageCheckDateTime
	{
		get
		{
			DateTime dateTime;
			// A missing or malformed stored value fails the exact parse and reads as MinValue,
			// meaning no notice has been checked.
			if (DateTime.TryParseExact(PlayerPrefs.GetString(KEY_NOTICE_PAGE_DATETIME, string.Empty), DATETIME_FORMAT, null, System.Globalization.DateTimeStyles.None, out dateTime))
			{
				return dateTime;
			}
			return DateTime.MinValue;
		}
	}

	/// <summary>
	/// お知らせの更新日時を確認済みとして保存
	/// </summary>
	public static void SetNoticePageUpdateDateTime(DateTime dateTime)
	{
		// The format keeps whole seconds only, so a value read back can be up to a second earlier
		// than the one saved.
		PlayerPrefs.SetString(KEY_NOTICE_PAGE_DATETIME, dateTime.ToString(DATETIME_FORMAT));
		PlayerPrefs.Save();
	}

	private void Start()
	{
		string saveFile;
		// Whether save data exists decides the path: tap-to-start for returning players, the
		// agreement dialog for new ones.
		bool isNewPlayer = !UserInfo.IsExistSaveData(out saveFile);
		TapToStart.SetActive(!isNewPlayer);
		AgreementDialog.SetActive(isNewPlayer);
		NameInputDialog.gameObject.SetActive(false);
		if (isNewPlayer)
		{
			UserAgreementTable agreement = new UserAgreementTable();
			agreement.Load("Table/Application/" + UserAgreementTable.NameTable, true);
			AgreementLabel.text = agreement.GetString(0);
		}
	}

	/// <summary>
	/// 利用規約に同意した
	/// </summary>
	private void OnAgree()
	{
		AgreementDialog.SetActive(false);
		// 審査中の版では招待コードの欄を出さないので、サーバーの版を受け取ってから名前入力へ
		new ServerStatusConnector().SendServerStatus(ShowNameInputDialog);
	}

	private void ShowNameInputDialog()
	{
		NameInputDialog.gameObject.SetActive(true);
	}

	/// <summary>
	/// 名前の入力欄から
	/// </summary>
	private void OnSubmitName(string text)
	{
		// Trimming turns a name of only spaces into an empty string, which OnDecideName rejects;
		// null is treated as empty.
		userName = (text ?? string.Empty).Trim();
	}

	/// <summary>
	/// 招待コードの入力欄から
	/// </summary>
	private void OnSubmitInvitationCode(string text)
	{
		invitationCode = (text ?? string.Empty).Trim();
	}

	/// <summary>
	/// 名前入力のOK. 空の名前は受け付けない.
	/// </summary>
	private void OnDecideName()
	{
		if (string.IsNullOrEmpty(userName))
		{
			MessageLabel.text = "名前を入力してください";
			return;
		}
		if (ApplicationSettings.IsPendingVersion())
		{
			// Any typed invitation code is dropped when ApplicationSettings reports the pending
			// version.
			invitationCode = string.Empty;
		}
		CommonObject common = SingletonMonoBehaviour<CommonObject>.Instance;
		// 名前入力の前に受け取ったサーバーステータスのアセット日時は、作るユーザーのもの
		DateTime assetCheckTime = common.TargetUserInfo.LastAssetVersionCheckTimeOnMemory;
		// The arguments are the trimmed name, a fresh six-digit code, a 32-hex-digit GUID without
		// dashes, and the invitation code.
		common.CreateUser(userName, NewCode(6), Guid.NewGuid().ToString("N"), invitationCode);
		common.TargetUserInfo.LastAssetVersionCheckTimeOnMemory = assetCheckTime;
		NameInputDialog.gameObject.SetActive(false);
		new SessionKeyConnector().SendGetSessionKey(EndReceiveSessionKeyNewPlayer);
	}

	protected void EndReceiveSessionKeyNewPlayer(string result)
	{
		SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.TitleIn = true;
		AssetDownloadController.StartAssetDownload(NEXT_SCENE, EndDownloadNewPlayer);
	}

	/// <summary>
	/// 新規プレイヤーのダウンロード後: チュートリアル開始カード(最初の行)の3枚を正規チームとして持たせて保存し、ホームへ
	/// </summary>
	protected static void EndDownloadNewPlayer(string nextScene)
	{
		CommonObject common = SingletonMonoBehaviour<CommonObject>.Instance;
		TutorialStartCardTable startCard = new TutorialStartCardTable();
		// If the starter table fails to load, no cards are granted and nothing is saved, but
		// DownloadEnd still runs.
		if (startCard.Load("Table/Download/" + TutorialStartCardTable.NameTable, true))
		{
			// Covers every ValueKey from CardProfileNo01 through CardProfileNo03 inclusive, so
			// those keys must stay contiguous in the enum.
			for (TutorialStartCardTable.ValueKey key = TutorialStartCardTable.ValueKey.CardProfileNo01; key <= TutorialStartCardTable.ValueKey.CardProfileNo03; key++)
			{
				UserHorseCard card = common.TargetUserInfo.SetCardData(common.GameInformation.InitCardData(startCard.GetInt(key)));
				card.UmaListCard = (int)TableConstant.DOHAVE.TEAMMEMBER;
			}
			common.TargetUserInfo.SaveUserInfo();
		}
		common.DownloadEnd(nextScene);
	}

	/// <summary>
	/// 既存プレイヤーのタップで開始. セーブデータの招待コードでセッションキーを取る
	/// </summary>
	private void OnTapStart()
	{
		SingletonMonoBehaviour<CommonObject>.Instance.LoadUser();
		StartDownload();
	}

	/// <summary>
	/// アカウント復旧. セーブデータが無ければ端末に残った招待コードとシークレットコードのユーザーとして、セッションキーを取ってから
	/// </summary>
	private void OnRecovery()
	{
		CommonObject common = SingletonMonoBehaviour<CommonObject>.Instance;
		// When LoadUser returns false, a user is built from the codes kept in PlayerPrefs and
		// flagged so that EndRecovery can delete its save on failure.
		isRecoveryUserCreated = !common.LoadUser();
		if (isRecoveryUserCreated)
		{
			// userName and invitationCode stay empty here unless the name dialog set them.
			common.CreateUser(userName, common.TargetUserInfo.GetInviteCodeFromPlayerPrefs(), common.TargetUserInfo.GetSecretCodeFromPlayerPrefs(), invitationCode);
		}
		// 復旧したカードはカードテーブル(アプリ同梱のShare)から、レベルのスタミナ最大もレベルテーブルから作るので、先に読んでおく
		common.GameInformation.LoadBinary();
		common.TargetUserInfo.LoadBinary();
		new SessionKeyConnector().SendGetSessionKey(SendRecovery);
	}

	private void SendRecovery(string result)
	{
		new RecoveryConnector().SendRecovery(SendRecoveryLostData);
	}

	/// <summary>
	/// フラグとカードが戻ったら、レベル・コイン・ハートストックなどのアカウントの値を取る
	/// </summary>
	private void SendRecoveryLostData(string result)
	{
		// "0" means success; any other result skips the lost-data request and reaches EndRecovery
		// as a failure.
		if (result != "0")
		{
			EndRecovery(result);
			return;
		}
		new RecoveryConnector().SendRecoveryLostData(EndRecovery);
	}

	/// <summary>
	/// 復旧できたら、復旧したデータでダウンロードへ
	/// </summary>
	private void EndRecovery(string result)
	{
		if (result != "0")
		{
			MessageLabel.text = "recovery: " + result;
			// 復旧のために作ったユーザーはセーブデータに残さない(タイトルからやり直せる)
			string saveFile;
			if (isRecoveryUserCreated && UserInfo.IsExistSaveData(out saveFile))
			{
				// Only the save of a user created in OnRecovery is deleted; an existing player's
				// save is kept.
				System.IO.File.Delete(saveFile);
			}
			return;
		}
		CommonObject.Save();
		StartDownload();
	}

	/// <summary>
	/// データ引き継ぎ. 入力したパスワードで、セッションキーを取ってから
	/// </summary>
	private void OnDataTakeOver(string text)
	{
		CommonObject common = SingletonMonoBehaviour<CommonObject>.Instance;
		common.LoadUser();
		common.TargetUserInfo.InputPassword = (text ?? string.Empty).Trim();
		// 引き継いだカードもカードテーブルから、レベルのスタミナ最大もレベルテーブルから作るので、先に読んでおく
		common.GameInformation.LoadBinary();
		common.TargetUserInfo.LoadBinary();
		new SessionKeyConnector().SendGetSessionKey(SendDataTakeOver);
	}

	private void SendDataTakeOver(string result)
	{
		// Success goes to StartDownload, which requests another session key before downloading;
		// failure only shows a message.
		new DataTakeOverConnector().SendLoadData(StartDownload, EndDataTakeOverError);
	}

	private void EndDataTakeOverError()
	{
		MessageLabel.text = "data take-over failed";
	}

	/// <summary>
	/// セッションキーを取得してからアセットのダウンロードへ進む
	/// </summary>
	protected void StartDownload()
	{
		new SessionKeyConnector().SendGetSessionKey(EndReceiveSessionKey);
	}

	protected void EndReceiveSessionKey(string result)
	{
		SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.TitleIn = true;
		// Unlike the new-player path, the download ends straight in DownloadEnd, and no starter
		// cards are granted.
		AssetDownloadController.StartAssetDownload(NEXT_SCENE, SingletonMonoBehaviour<CommonObject>.Instance.DownloadEnd);
	}

	protected static string NewCode(int length)
	{
		System.Random random = new System.Random();
		char[] code = new char[length];
		for (int i = 0; i < length; i++)
		{
			// Each character is a decimal digit from '0' to '9'.
			code[i] = (char)('0' + random.Next(10));
		}
		return new string(code);
	}
}
