/*
 * Keeps one player's state in memory (level and experience, stamina, currencies, whips, owned
 * cards, a card directory, race and mission flags, and settings) and saves it as one dictionary
 * file under the app's persistent data path. The invite code, secret code and save-format version
 * are also kept in PlayerPrefs. Almost every change goes through Save, which only sets
 * IsNeedFlush; Flush builds the dictionary with Serialize, adds the game info and writes the file,
 * and only does so once CreateUser, Load or LoadDataTakeOver has set IsExistUser. Load goes the
 * other way through ReadSaveData and Deserialize, while LoadDataTakeOver and ApplyRecoveryInfo
 * overwrite fields from transfer or recovery data. LoadBinary supplies the level table; without it
 * NextLvUpExp is 0, IsLevelMax is true and experience never causes a level change.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザー情報. プレイヤーのレベル、スタミナ、コイン、カードなどを持ち、セーブデータとして保存する.
/// セーブデータはMessagePackで Application.persistentDataPath のファイルに書き出す.
/// </summary>
public class UserInfo
{
	#region ---------------------------- 定数

	/// <summary>
	/// セーブデータのファイル名.
	/// </summary>
	public const string SAVE_FILE_NAME = "UserInfo.dat";
	/// <summary>
	/// 現在のセーブデータのバージョン.
	/// </summary>
	public const int SAVE_DATA_VERSION = 1;
	/// <summary>
	/// 所持カード枠の上限.
	/// </summary>
	public const int CARD_LIST_MAX = 200;
	/// <summary>
	/// 所持カード枠の初期値.
	/// </summary>
	public const int CARD_LIST_SIZE_DEFAULT = 30;
	/// <summary>
	/// スタミナの初期値(レベル1の最大値).
	/// </summary>
	public const int STAMINA_DEFAULT = 10;
	/// <summary>
	/// フレンド数の上限の初期値.
	/// </summary>
	public const int FRIEND_MAX_DEFAULT = 20;
	/// <summary>
	/// ドリームレースのカテゴリ数.
	/// </summary>
	public const int DREAM_STEP_CATEGORY_COUNT = 7;
	/// <summary>
	/// ミッションフラグの数.
	/// </summary>
	public const int MISSION_FLAG_NUM = 16;
	/// <summary>
	/// 一日レースのクリアフラグの数.
	/// </summary>
	public const int RACE_ONEDAY_CLEAR_FLAG_NUM = 64;
	/// <summary>
	/// ムチの種類の数.
	/// </summary>
	public const int WHIP_NUM = CommonDefine.WhipType.MAX;
	/// <summary>
	/// WIN5の説明ページ.
	/// </summary>
	public const string WINFIVE_LINK_URL = "http://203.0.113.10/winfive/";

	// PlayerPrefsのキー
	protected const string PrefsKeySaveDataVersion = "SaveDataVersion";
	/// <summary>
	/// These PlayerPrefs keys hold copies of the invite and secret codes outside the save file.
	/// CreateUser and LoadDataTakeOver write them, and GetInviteCodeFromPlayerPrefs and
	/// GetSecretCodeFromPlayerPrefs read them back.
	/// </summary>
	protected const string PrefsKeyInviteCode = "InviteCode";
	protected const string PrefsKeySecretCode = "SecretCode";

	/// <summary>
	/// 称号レースのクリアフラグの数.
	/// </summary>
	public static int RaceTitleClearFlagNum = 64;
	/// <summary>
	/// チームレースのクリアフラグの数.
	/// </summary>
	public static int RaceTeamClearFlagNum = 64;
	/// <summary>
	/// ドリームメダルのフラグの数.
	/// </summary>
	public static int DreamMedalClearFlagNum = 64;

	#endregion

	#region ---------------------------- セーブキー

	/// <summary>
	/// These are the keys of the save dictionary. Serialize and Deserialize must use the same key
	/// for each field, or a saved value is ignored on load and the default is used.
	/// LoadDataTakeOver reads transfer data under these same names.
	/// </summary>
	protected const string keySaveDataVersion = "SaveDataVersion";
	protected const string keyGameInfo = "GameInfo";
	protected const string keyUserName = "UserName";
	protected const string keyInviteCode = "InviteCode";
	protected const string keyTargetInviteCode = "TargetInviteCode";
	protected const string keySecretCode = "SecretCode";
	protected const string keyLevel = "Level";
	protected const string keyCurrentExp = "CurrentExp";
	protected const string keyAddExp = "AddExp";
	protected const string keyStamina = "Stamina";
	protected const string keyStaminaMax = "StaminaMax";
	protected const string keyNextStaminaRecoverDateTime = "NextStaminaRecoverDateTime";
	protected const string keyItemStamina = "Item_Stamina";
	protected const string keyGRCoin = "AppGRCoin";
	protected const string keyFriendPoint = "FriendPoint";
	protected const string keyRareGatshaTicket = "RareGatshaTicket";
	protected const string keyFriendNum = "FriendNum";
	protected const string keyFriendMax = "FriendMax";
	protected const string keyFriendUpdateNum = "FriendUpdateNum";
	protected const string keyWhip = "Whip";
	protected const string keyCardListSize = "CardListSize";
	protected const string keyCardListSizeMax = "CardListSizeMax";
	protected const string keyCardList = "CardList";
	protected const string keyBestCardList = "BestCardList";
	protected const string keyRemunerationStorage = "RemunerationStorage";
	protected const string keyCardDirectory = "CardDirectory";
	protected const string keyMissionFlag = "MissionFlag";
	protected const string keyDreamUserLevel = "JockeyTitleNo";
	protected const string keyDreamStepCategory = "DreamStepCategory";
	protected const string keyDreamRaceStep = "DreamRaceStep";
	protected const string keyDreamClearCategory = "DreamClearCategory";
	protected const string keyUnderAdvanceRace = "UnderAdvanceRace";
	protected const string keyTitleRaceScheduleID = "TitleRaceScheduleID";
	protected const string keyTeamRaceScheduleID = "TeamRaceScheduleID";
	protected const string keyRaceManagerID = "RaceManagerID";
	protected const string keyHistryStepOpening = "HistryStepOpening";
	protected const string keyOneDayRace = "OneDayRace";
	protected const string keyRaceTitleClearFlag = "RaceTitleClearFlag";
	protected const string keyRaceTeamClearFlag = "RaceTeamClearFlag";
	protected const string keyRaceOneDayClearFlag = "RaceOneDayClearFlag";
	protected const string keyGetRemunerationCheck = "Get_Remuneration_check";
	protected const string keyHistoryGetRemunerationPoint = "HistoryGet_Remuneration_Point";
	protected const string keyOrientation = "Orientation";
	protected const string keyPerformanceFlag = "PerformanceFlag";
	protected const string keyPushInfo = "PushInfo";
	protected const string keySoundVolume = "SoundVolume";
	protected const string keyRouletteBonusList = "RouletteBonusList";
	protected const string keyRecord = "WinFiveRecord";
	protected const string keyItemBoxCheckNum = "ItemBoxCheckNum";
	protected const string keyItemBoxUpdateNum = "ItemBoxUpdateNum";
	protected const string keySerialCampain = "SerialCampain";
	protected const string keySendNo = "SendNo";
	protected const string keyBirthday = "Birthday";
	protected const string keyLastCheckTime = "LastCheckTime";
	protected const string keyLastAssetVersionCheckTime = "LastAssetVersionCheckTime";
	protected const string keyRankPoint = "RankPoint";
	protected const string keyTechniquePoint = "TechniquePoint";

	#endregion

	#region ---------------------------- プロパティ

	/// <summary>
	/// SetDefault sets these to empty strings, and Serialize writes a null one as an empty string.
	/// A save file therefore never holds null for them, although CreateUser can store a null in
	/// memory.
	/// </summary>
	public string UserName { get; protected set; }
	public string InviteCode { get; protected set; }
	public string TargetInviteCode { get; protected set; }
	public string SecretCode { get; protected set; }
	/// <summary>
	/// データ引き継ぎで入力したパスワード.
	/// </summary>
	public string InputPassword { get; set; }
	/// <summary>
	/// データ引き継ぎで発行されたパスワード.
	/// </summary>
	public string OutputPassword { get; protected set; }

	/// <summary>
	/// CurrentExp counts only the experience within the current level. AddCurrentExp takes
	/// NextLvUpExp off it at each level-up and puts it back at each level-down.
	/// </summary>
	public int Level { get; protected set; }
	public int CurrentExp { get; protected set; }
	/// <summary>
	/// 最後のレースで獲得した経験値.
	/// </summary>
	public int AddExp { get; set; }

	/// <summary>
	/// The Add methods for these currencies clamp the result at zero. The Update and Set methods
	/// store the value exactly as passed.
	/// </summary>
	public int GRCoin { get; protected set; }
	public int FriendPoint { get; protected set; }
	public int RareGatshaTicket { get; protected set; }
	/// <summary>
	/// スタミナ回復アイテム(ハート)の数.
	/// </summary>
	public int Item_Stamina { get; protected set; }

	/// <summary>
	/// FriendMax starts at FRIEND_MAX_DEFAULT (20). AddFriendMax changes it without any clamp.
	/// </summary>
	public int FriendNum { get; protected set; }
	public int FriendMax { get; protected set; }
	public int FriendUpdateNum { get; protected set; }

	/// <summary>
	/// 所持ムチの数(CommonDefine.WhipTypeの順).
	/// </summary>
	public int[] WhipHolding { get; protected set; }

	/// <summary>
	/// SetCardData refuses a card once CardList.Count reaches CardListSize. Each card's CardListID
	/// is set to its index at insertion. BestCardList always has CATEGORY_MAX entries, null where
	/// no card is set, and after Deserialize its entries point at cards in CardList.
	/// </summary>
	public int CardListSize { get; protected set; }
	public int CardListSizeMax { get; protected set; }
	public List<UserHorseCard> CardList { get; protected set; }
	public List<UserHorseCard> BestCardList { get; protected set; }
	public List<UserHorseCard> RemunerationStorage { get; protected set; }
	/// <summary>
	/// カード図鑑. カードプロフィールテーブルの行ごと.
	/// </summary>
	public List<HorseCardBase> CardDirectory { get; protected set; }

	/// <summary>
	/// Each bit array's length comes from the matching constant or static count. Serialize stores
	/// it through BitArrayUtility.ToUShort, and LoadBitArray turns the stored list of numbers back
	/// into bits.
	/// </summary>
	public BitArray MissionFlag { get; protected set; }
	public BitArray RaceTitleClearFlag { get; protected set; }
	public BitArray RaceTeamClearFlag { get; protected set; }
	public BitArray RaceOneDayClearFlag { get; protected set; }

	/// <summary>
	/// ドリームレースの騎手レベル(称号).
	/// </summary>
	public int DreamUserLevel { get; protected set; }
	/// <summary>
	/// DreamStepCategory and DreamRaceStep are stored and returned as given. No method here checks
	/// them against DREAM_STEP_CATEGORY_COUNT.
	/// </summary>
	public int DreamStepCategory { get; protected set; }
	public int DreamRaceStep { get; protected set; }
	/// <summary>
	/// クリアしたドリームレースのカテゴリ(ビット).
	/// </summary>
	public int DreamClearCategory { get; protected set; }

	/// <summary>
	/// 進行中のレースの種類(SceneCheckの値). 無ければConstantValue.INITIALIZE.
	/// </summary>
	public int UnderAdvanceRace { get; protected set; }
	/// <summary>
	/// These two schedule IDs have public setters, so callers can change them without marking the
	/// data dirty. They reach the file only on a Flush after some other Save.
	/// </summary>
	public int TitleRaceScheduleID { get; set; }
	public int TeamRaceScheduleID { get; set; }
	public int RaceManagerID { get; protected set; }
	public int HistryStepOpening { get; protected set; }
	public int OneDayRace { get; protected set; }

	/// <summary>
	/// The flag is saved as 1 or 0. LoadDataTakeOver resets it to false when the transfer data
	/// lacks the key.
	/// </summary>
	public bool Get_Remuneration_check { get; protected set; }
	public int HistoryGet_Remuneration_Point { get; protected set; }

	/// <summary>
	/// The orientation is saved as its integer enum value, and the default is Portrait.
	/// </summary>
	public ScreenOrientation Orientation { get; protected set; }

	/// <summary>
	/// Both objects are saved as Base64 text of their own byte form. On load the text is decoded
	/// and handed back to their Deserialize methods.
	/// </summary>
	public BonusList RouletteBonusList { get; protected set; }
	public WinFiveRecord Record { get; protected set; }

	/// <summary>
	/// The item box counters, campaign text, send number and birthday are plain stored values, each
	/// set by its own setter that also calls Save.
	/// </summary>
	public int ItemBoxCheckNum { get; protected set; }
	public int ItemBoxUpdateNum { get; protected set; }
	public string SerialCampain { get; protected set; }
	public int SendNo { get; protected set; }
	public string Birthday { get; protected set; }

	/// <summary>
	/// Both times are saved as DateTime ticks. LastAssetVersionCheckTimeOnMemory is not written by
	/// Serialize, so it lasts only for the lifetime of this object.
	/// </summary>
	public DateTime LastCheckTime { get; protected set; }
	public DateTime LastAssetVersionCheckTime { get; set; }
	public DateTime LastAssetVersionCheckTimeOnMemory { get; set; }

	/// <summary>
	/// The rank and technique points are stored as given by SetRankPoint and SetTechniquePoint.
	/// </summary>
	public int RankPoint { get; protected set; }
	public int TechniquePoint { get; protected set; }

	/// <summary>
	/// ユーザーが作られている(またはロードできた)かどうか.
	/// </summary>
	public bool IsExistUser { get; protected set; }

	/// <summary>
	/// ファイルへの書き出しが必要かどうか.
	/// </summary>
	public bool IsNeedFlush { get; protected set; }

	/// <summary>
	/// These read straight through staminaHolder. Deserialize, SetDefault and the restore methods
	/// either replace that holder or change it, and these values follow.
	/// </summary>
	public int Stamina { get { return staminaHolder.current; } }
	public int StaminaMax { get { return staminaHolder.max; } }
	public DateTime NextStaminaRecoverDateTime { get { return staminaHolder.nextRecoverTime; } }

	/// <summary>
	/// 次のレベルまでに必要な経験値.
	/// </summary>
	public int NextLvUpExp { get { return GetLevelUpExp(Level); } }
	/// <summary>
	/// 今のレベルの経験値の最大.
	/// </summary>
	public int ExpMax { get { return NextLvUpExp; } }

	#endregion

	// スタミナ
	protected StaminaHolder staminaHolder = new StaminaHolder(STAMINA_DEFAULT, STAMINA_DEFAULT);
	// ゲーム情報(セーブデータに一緒に書き出す)
	protected GameInfo gameInfo;
	// プレイヤーレベルテーブル
	protected PlayerLevelTable playerLevelTable;

	/// <summary>
	/// The three settings start as true. They are saved as 1 or 0 and read back with 1 as the
	/// default, so a save without the key turns the setting on.
	/// </summary>
	protected bool isPerformance = true;
	protected bool isPushInfo = true;
	protected bool isSoundVolume = true;

	/// <summary>
	/// SetDefault fills every list, array and helper object, so members can be used before Load.
	/// gameInfo stays null until Reset.
	/// </summary>
	public UserInfo()
	{
		SetDefault();
	}

	#region ---------------------------- セーブデータ

	/// <summary>
	/// セーブデータのファイルパス.
	/// </summary>
	public static string GetSaveFilePath()
	{
		// The path always joins the app's persistent data directory with the fixed file name, so
		// there is one save slot per device.
		return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
	}

	/// <summary>
	/// セーブデータがあるかどうか.
	/// </summary>
	/// <param name="saveFile">セーブデータのファイルパス.</param>
	public static bool IsExistSaveData(out string saveFile)
	{
		// saveFile is set even when the file is missing, so callers can use the path either way.
		saveFile = GetSaveFilePath();
		return File.Exists(saveFile);
	}

	/// <summary>
	/// セーブデータのバージョン.
	/// </summary>
	public static int GetSaveDataVersion()
	{
		// When the PlayerPrefs key was never written, the current SAVE_DATA_VERSION (1) is
		// returned.
		return PlayerPrefsUtility.GetInt(PrefsKeySaveDataVersion, SAVE_DATA_VERSION);
	}

	/// <summary>
	/// セーブデータのバージョンを切り替える.
	/// </summary>
	public static void SetSaveDataVersion(int version)
	{
		// PlayerPrefs.Save writes the change to disk now, not at application exit.
		PlayerPrefs.SetInt(PrefsKeySaveDataVersion, version);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// セーブデータを読み込む. 無ければnull.
	/// </summary>
	public static DataAccesser ReadSaveData()
	{
		// A missing file gives null, which Load reports as false with no fields changed.
		string saveFile;
		if (!IsExistSaveData(out saveFile))
		{
			return null;
		}
		try
		{
			MsgPackDeserializer deserializer = new MsgPackDeserializer();
			// The whole file is read and decoded into one dictionary before any field is looked
			// at.
			IDictionary root = deserializer.Deserialize(new DeliveryDataForBytes(File.ReadAllBytes(saveFile)));
			// A root that does not decode to a dictionary is treated like a missing save.
			return (root == null) ? null : new DictionaryAccesser(root);
		}
		catch (Exception e)
		{
			// A read or decode exception is reported through the assertion helper and turned into
			// null, so Load returns false.
			Assertion.AssertMessage(false, "UserInfo ReadSaveData e:" + e.Message);
			return null;
		}
	}

	/// <summary>
	/// 初期値に戻す. ゲーム情報はセーブデータに一緒に書き出す.
	/// </summary>
	public void Reset(GameInfo gameInfo)
	{
		// The stored gameInfo is written into the save by Flush, and GetServerNow takes its clock
		// first.
		this.gameInfo = gameInfo;
		SetDefault();
	}

	/// <summary>
	/// バイナリのテーブルを読み込む.
	/// </summary>
	public void LoadBinary()
	{
		// The level table must be loaded before AddCurrentExp, NextLvUpExp or ApplyRecoveryInfo
		// can compute anything from level data.
		playerLevelTable = new PlayerLevelTable();
		playerLevelTable.Load("Table/Share/PlayerLevel", true);
		// The roulette bonus table is loaded here. LoadAfterSetup may then reset the bonus list
		// from it.
		RouletteBonusList.LoadTable();
	}

	/// <summary>
	/// 読み込み後の準備.
	/// </summary>
	public void LoadAfterSetup()
	{
		// Card flag arrays are first stretched to the current flag counts. If no roulette bonuses
		// exist yet, today's set is created so roulette calls have data.
		UpdateFlagNum();
		if (RouletteBonusList.GetBonusList().Count == 0)
		{
			RouletteBonusList.ResetBonusForDayEnd();
		}
	}

	/// <summary>
	/// ユーザーを作る.
	/// </summary>
	public void CreateUser(string userName, string sid, string hcd, string invitationCode)
	{
		// The in-memory codes keep whatever was passed, including null.
		UserName = userName;
		InviteCode = sid;
		SecretCode = hcd;
		TargetInviteCode = invitationCode;
		// The codes are also copied to PlayerPrefs, with null stored as an empty string, and
		// written to disk at once.
		PlayerPrefs.SetString(PrefsKeyInviteCode, sid ?? string.Empty);
		PlayerPrefs.SetString(PrefsKeySecretCode, hcd ?? string.Empty);
		PlayerPrefs.Save();
		// IsExistUser is set so that Flush will write. IsNeedFlush is set so callers know a write
		// is pending.
		IsExistUser = true;
		IsNeedFlush = true;
	}

	/// <summary>
	/// ユーザー情報を保存する.
	/// </summary>
	public void SaveUserInfo()
	{
		// This marks the data dirty and writes it at once, unlike Save alone.
		Save();
		Flush();
	}

	/// <summary>
	/// 保存するデータが変わったことにする. 書き出しはFlush.
	/// </summary>
	public void Save()
	{
		// This only sets the flag. Nothing reaches disk until Flush runs.
		IsNeedFlush = true;
	}

	/// <summary>
	/// カードを保存する.
	/// </summary>
	public void SaveCard()
	{
		// This is the same as Save: it only marks the data dirty.
		Save();
	}

	/// <summary>
	/// カードリストを保存する.
	/// </summary>
	public void SaveCardList()
	{
		// Like SaveCard, this only marks the data dirty.
		Save();
	}

	/// <summary>
	/// セーブデータをファイルに書き出す.
	/// </summary>
	public void Flush()
	{
		// Before a user exists no file is written, so defaults alone never create a save.
		if (!IsExistUser)
		{
			return;
		}
		// The game info is added under its own key after Serialize. Serialize never uses that key,
		// so Add cannot hit a duplicate.
		Dictionary<string, object> root = Serialize();
		if (gameInfo != null)
		{
			root.Add(keyGameInfo, gameInfo.Serialize());
		}
		try
		{
			MsgPackSerializer serializer = new MsgPackSerializer();
			DeliveryData data;
			serializer.Serialize(root, out data);
			string saveFile = GetSaveFilePath();
			// The directory is created first; if it already exists, this does nothing.
			Directory.CreateDirectory(Path.GetDirectoryName(saveFile));
			File.WriteAllBytes(saveFile, data.bytes);
			// The dirty flag is cleared only after a successful write. After an exception it stays
			// set, so a later Flush writes again.
			IsNeedFlush = false;
		}
		catch (Exception e)
		{
			Assertion.AssertMessage(false, "UserInfo Flush e:" + e.Message);
		}
	}

	/// <summary>
	/// セーブデータを読み込む.
	/// </summary>
	/// <returns>読み込めたかどうか.</returns>
	public bool Load()
	{
		// A missing or unreadable file leaves every field as it was and returns false.
		DataAccesser accesser = ReadSaveData();
		if (accesser == null)
		{
			return false;
		}
		Deserialize(accesser);
		// A loaded file counts as a user and matches the disk, so nothing is pending.
		IsExistUser = true;
		IsNeedFlush = false;
		return true;
	}

	/// <summary>
	/// セーブデータの辞書を作る.
	/// </summary>
	public Dictionary<string, object> Serialize()
	{
		// The dictionary holds only ints, longs, strings, lists and nested dictionaries, which is
		// what the serializer and DictionaryAccesser work with.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(keySaveDataVersion, GetSaveDataVersion());
		dic.Add(keyUserName, UserName ?? string.Empty);
		dic.Add(keyInviteCode, InviteCode ?? string.Empty);
		dic.Add(keyTargetInviteCode, TargetInviteCode ?? string.Empty);
		dic.Add(keySecretCode, SecretCode ?? string.Empty);
		dic.Add(keyLevel, Level);
		dic.Add(keyCurrentExp, CurrentExp);
		dic.Add(keyAddExp, AddExp);
		dic.Add(keyStamina, Stamina);
		dic.Add(keyStaminaMax, StaminaMax);
		// DateTime is stored as a tick count. Deserialize turns it back with new DateTime, and a
		// missing key gives tick 0, which is DateTime.MinValue.
		dic.Add(keyNextStaminaRecoverDateTime, NextStaminaRecoverDateTime.Ticks);
		dic.Add(keyItemStamina, Item_Stamina);
		dic.Add(keyGRCoin, GRCoin);
		dic.Add(keyFriendPoint, FriendPoint);
		dic.Add(keyRareGatshaTicket, RareGatshaTicket);
		dic.Add(keyFriendNum, FriendNum);
		dic.Add(keyFriendMax, FriendMax);
		dic.Add(keyFriendUpdateNum, FriendUpdateNum);
		// The whip counts are boxed into a list in WhipType order. Deserialize reads them back by
		// index.
		dic.Add(keyWhip, new List<object>(Array.ConvertAll(WhipHolding, w => (object)w)));
		dic.Add(keyCardListSize, CardListSize);
		dic.Add(keyCardListSizeMax, CardListSizeMax);
		// Null entries become empty dictionaries, so BestCardList keeps its category positions in
		// the file.
		dic.Add(keyCardList, SerializeCards(CardList));
		dic.Add(keyBestCardList, SerializeCards(BestCardList));
		dic.Add(keyRemunerationStorage, SerializeCards(RemunerationStorage));
		// Every directory entry is written in list order, with its own acquisition state.
		List<object> directory = new List<object>();
		foreach (HorseCardBase card in CardDirectory)
		{
			directory.Add(card.Serialize());
		}
		dic.Add(keyCardDirectory, directory);
		// The flag arrays are stored through BitArrayUtility.ToUShort. LoadBitArray reads each
		// element back as a byte.
		dic.Add(keyMissionFlag, BitArrayUtility.ToUShort(MissionFlag));
		dic.Add(keyRaceTitleClearFlag, BitArrayUtility.ToUShort(RaceTitleClearFlag));
		dic.Add(keyRaceTeamClearFlag, BitArrayUtility.ToUShort(RaceTeamClearFlag));
		dic.Add(keyRaceOneDayClearFlag, BitArrayUtility.ToUShort(RaceOneDayClearFlag));
		dic.Add(keyDreamUserLevel, DreamUserLevel);
		dic.Add(keyDreamStepCategory, DreamStepCategory);
		dic.Add(keyDreamRaceStep, DreamRaceStep);
		dic.Add(keyDreamClearCategory, DreamClearCategory);
		dic.Add(keyUnderAdvanceRace, UnderAdvanceRace);
		dic.Add(keyTitleRaceScheduleID, TitleRaceScheduleID);
		dic.Add(keyTeamRaceScheduleID, TeamRaceScheduleID);
		dic.Add(keyRaceManagerID, RaceManagerID);
		dic.Add(keyHistryStepOpening, HistryStepOpening);
		dic.Add(keyOneDayRace, OneDayRace);
		// Booleans are stored as 1 or 0, and Deserialize treats any nonzero value as true.
		dic.Add(keyGetRemunerationCheck, Get_Remuneration_check ? 1 : 0);
		dic.Add(keyHistoryGetRemunerationPoint, HistoryGet_Remuneration_Point);
		dic.Add(keyOrientation, (int)Orientation);
		dic.Add(keyPerformanceFlag, isPerformance ? 1 : 0);
		dic.Add(keyPushInfo, isPushInfo ? 1 : 0);
		dic.Add(keySoundVolume, isSoundVolume ? 1 : 0);
		// These objects write their own byte form, which is stored here as Base64 text.
		dic.Add(keyRouletteBonusList, Convert.ToBase64String(RouletteBonusList.Serialize()));
		dic.Add(keyRecord, Convert.ToBase64String(Record.Serialize()));
		dic.Add(keyItemBoxCheckNum, ItemBoxCheckNum);
		dic.Add(keyItemBoxUpdateNum, ItemBoxUpdateNum);
		dic.Add(keySerialCampain, SerialCampain ?? string.Empty);
		dic.Add(keySendNo, SendNo);
		dic.Add(keyBirthday, Birthday ?? string.Empty);
		// The check times are stored as ticks, the same way as the stamina recovery time.
		dic.Add(keyLastCheckTime, LastCheckTime.Ticks);
		dic.Add(keyLastAssetVersionCheckTime, LastAssetVersionCheckTime.Ticks);
		dic.Add(keyRankPoint, RankPoint);
		dic.Add(keyTechniquePoint, TechniquePoint);
		return dic;
	}

	/// <summary>
	/// セーブデータの辞書から読み込む.
	/// </summary>
	public void Deserialize(DataAccesser accesser)
	{
		// Every read has a default, so an older save without a key still loads and that field gets
		// its initial value.
		UserName = accesser.GetString(keyUserName, string.Empty);
		InviteCode = accesser.GetString(keyInviteCode, string.Empty);
		TargetInviteCode = accesser.GetString(keyTargetInviteCode, string.Empty);
		SecretCode = accesser.GetString(keySecretCode, string.Empty);
		Level = accesser.GetInt(keyLevel, 1);
		CurrentExp = accesser.GetInt(keyCurrentExp, 0);
		AddExp = accesser.GetInt(keyAddExp, 0);
		// The stamina holder is rebuilt from the saved current and max values, then its next
		// recovery time is set from the saved ticks.
		staminaHolder = new StaminaHolder(accesser.GetInt(keyStamina, STAMINA_DEFAULT), accesser.GetInt(keyStaminaMax, STAMINA_DEFAULT));
		staminaHolder.ChangeRecoverTime(new DateTime(accesser.GetLong(keyNextStaminaRecoverDateTime, 0)));
		Item_Stamina = accesser.GetInt(keyItemStamina, 0);
		GRCoin = accesser.GetInt(keyGRCoin, 0);
		FriendPoint = accesser.GetInt(keyFriendPoint, 0);
		RareGatshaTicket = accesser.GetInt(keyRareGatshaTicket, 0);
		FriendNum = accesser.GetInt(keyFriendNum, 0);
		FriendMax = accesser.GetInt(keyFriendMax, FRIEND_MAX_DEFAULT);
		FriendUpdateNum = accesser.GetInt(keyFriendUpdateNum, 0);
		// WhipHolding keeps its WHIP_NUM length. If the save has fewer entries, the rest become 0,
		// and extra entries are ignored.
		DataAccesser whip = accesser.GetAccesser(keyWhip);
		for (int i = 0; i < WhipHolding.Length; i++)
		{
			WhipHolding[i] = (whip != null && i < whip.GetChildCount()) ? whip.GetInt(i, 0) : 0;
		}
		CardListSize = accesser.GetInt(keyCardListSize, CARD_LIST_SIZE_DEFAULT);
		CardListSizeMax = accesser.GetInt(keyCardListSizeMax, CARD_LIST_MAX);
		// Empty entries are dropped from the owned list, but kept as null in the best-card list so
		// each index still matches its category.
		CardList = DeserializeCards(accesser.GetAccesser(keyCardList), false);
		BestCardList = DeserializeCards(accesser.GetAccesser(keyBestCardList), true);
		// The list is padded to CATEGORY_MAX so that indexing by category is always in range, even
		// for an old or short save.
		while (BestCardList.Count < HorceConstants.CATEGORY_MAX)
		{
			BestCardList.Add(null);
		}
		// マイベストホースは所持カードそのもの(強化で番号が振り直されても同じカードを指す)
		for (int i = 0; i < BestCardList.Count; i++)
		{
			// CardList is already loaded at this point, which the lookup below needs to find
			// matching owned cards.
			if (BestCardList[i] != null)
			{
				BestCardList[i] = GameInfo.FindCard(this, BestCardList[i]);
			}
		}
		// Empty entries in the reward storage are dropped, the same way as in CardList.
		RemunerationStorage = DeserializeCards(accesser.GetAccesser(keyRemunerationStorage), false);
		// The directory is rebuilt from scratch, so entries not in the save are gone until
		// MergeCardDirectory adds them.
		CardDirectory = new List<HorseCardBase>();
		DataAccesser directory = accesser.GetAccesser(keyCardDirectory);
		if (directory != null)
		{
			for (int i = 0; i < directory.GetChildCount(); i++)
			{
				HorseCardBase card = new HorseCardBase();
				card.Deserialize(GetChild(directory, i));
				CardDirectory.Add(card);
			}
		}
		// Each flag array gets its size from the count passed in, no matter how many bytes were
		// stored.
		MissionFlag = LoadBitArray(accesser.GetAccesser(keyMissionFlag), MISSION_FLAG_NUM);
		RaceTitleClearFlag = LoadBitArray(accesser.GetAccesser(keyRaceTitleClearFlag), RaceTitleClearFlagNum);
		RaceTeamClearFlag = LoadBitArray(accesser.GetAccesser(keyRaceTeamClearFlag), RaceTeamClearFlagNum);
		RaceOneDayClearFlag = LoadBitArray(accesser.GetAccesser(keyRaceOneDayClearFlag), RACE_ONEDAY_CLEAR_FLAG_NUM);
		DreamUserLevel = accesser.GetInt(keyDreamUserLevel, 0);
		DreamStepCategory = accesser.GetInt(keyDreamStepCategory, 0);
		DreamRaceStep = accesser.GetInt(keyDreamRaceStep, 0);
		DreamClearCategory = accesser.GetInt(keyDreamClearCategory, 0);
		// With no saved value, there is no race in progress (ConstantValue.INITIALIZE).
		UnderAdvanceRace = accesser.GetInt(keyUnderAdvanceRace, ConstantValue.INITIALIZE);
		TitleRaceScheduleID = accesser.GetInt(keyTitleRaceScheduleID, 0);
		TeamRaceScheduleID = accesser.GetInt(keyTeamRaceScheduleID, 0);
		RaceManagerID = accesser.GetInt(keyRaceManagerID, 0);
		HistryStepOpening = accesser.GetInt(keyHistryStepOpening, 0);
		OneDayRace = accesser.GetInt(keyOneDayRace, 0);
		Get_Remuneration_check = accesser.GetInt(keyGetRemunerationCheck, 0) != 0;
		HistoryGet_Remuneration_Point = accesser.GetInt(keyHistoryGetRemunerationPoint, 0);
		// A missing orientation key falls back to Portrait.
		Orientation = (ScreenOrientation)accesser.GetInt(keyOrientation, (int)ScreenOrientation.Portrait);
		isPerformance = accesser.GetInt(keyPerformanceFlag, 1) != 0;
		isPushInfo = accesser.GetInt(keyPushInfo, 1) != 0;
		isSoundVolume = accesser.GetInt(keySoundVolume, 1) != 0;
		// A missing or empty key leaves the bonus list and the record as they were, which is their
		// default state after SetDefault.
		byte[] bonus = GetBytes(accesser, keyRouletteBonusList);
		if (bonus != null)
		{
			RouletteBonusList.Deserialize(bonus);
		}
		byte[] record = GetBytes(accesser, keyRecord);
		if (record != null)
		{
			Record.Deserialize(record);
		}
		ItemBoxCheckNum = accesser.GetInt(keyItemBoxCheckNum, 0);
		ItemBoxUpdateNum = accesser.GetInt(keyItemBoxUpdateNum, 0);
		SerialCampain = accesser.GetString(keySerialCampain, string.Empty);
		SendNo = accesser.GetInt(keySendNo, 0);
		Birthday = accesser.GetString(keyBirthday, string.Empty);
		// A missing key gives DateTime.MinValue, which counts as a very old check time.
		LastCheckTime = new DateTime(accesser.GetLong(keyLastCheckTime, 0));
		LastAssetVersionCheckTime = new DateTime(accesser.GetLong(keyLastAssetVersionCheckTime, 0));
		RankPoint = accesser.GetInt(keyRankPoint, 0);
		TechniquePoint = accesser.GetInt(keyTechniquePoint, 0);
	}

	/// <summary>
	/// データ引き継ぎの受信データを読み込む.
	/// </summary>
	public void LoadDataTakeOver(DataAccesser accesser)
	{
		// Transfer data stores flags as text of '0' and '1' characters and times as parseable
		// text, not byte lists and ticks. Most reads use the current value as the default, so a
		// key missing from the transfer keeps the local value.
		MissionFlag = LoadBitArrayString(accesser.GetString(keyMissionFlag, string.Empty), MISSION_FLAG_NUM);
		DreamUserLevel = accesser.GetInt(keyDreamUserLevel, DreamUserLevel);
		Level = accesser.GetInt(keyLevel, Level);
		RareGatshaTicket = accesser.GetInt(keyRareGatshaTicket, RareGatshaTicket);
		GRCoin = accesser.GetInt(keyGRCoin, GRCoin);
		FriendPoint = accesser.GetInt(keyFriendPoint, FriendPoint);
		// Stamina is set from the transfer value using the device clock. A parseable recovery time
		// further down replaces the recovery time set here.
		staminaHolder.Set(accesser.GetInt(keyStamina, Stamina), DateTime.Now);
		CurrentExp = accesser.GetInt(keyCurrentExp, CurrentExp);
		CardListSize = accesser.GetInt(keyCardListSize, CardListSize);
		Item_Stamina = accesser.GetInt(keyItemStamina, Item_Stamina);
		// Only the friendship and love whips come across, under their own key names. Other whip
		// types keep their local counts.
		WhipHolding[CommonDefine.WhipType.FRIENDSHIP] = accesser.GetInt("WhipFriend", WhipHolding[CommonDefine.WhipType.FRIENDSHIP]);
		WhipHolding[CommonDefine.WhipType.LOVE] = accesser.GetInt("WhipLove", WhipHolding[CommonDefine.WhipType.LOVE]);
		DreamStepCategory = accesser.GetInt(keyDreamStepCategory, DreamStepCategory);
		DreamRaceStep = accesser.GetInt(keyDreamRaceStep, DreamRaceStep);
		DreamClearCategory = accesser.GetInt(keyDreamClearCategory, DreamClearCategory);
		UnderAdvanceRace = accesser.GetInt(keyUnderAdvanceRace, UnderAdvanceRace);
		TitleRaceScheduleID = accesser.GetInt(keyTitleRaceScheduleID, TitleRaceScheduleID);
		TeamRaceScheduleID = accesser.GetInt(keyTeamRaceScheduleID, TeamRaceScheduleID);
		RaceManagerID = accesser.GetInt(keyRaceManagerID, RaceManagerID);
		HistryStepOpening = accesser.GetInt(keyHistryStepOpening, HistryStepOpening);
		OneDayRace = accesser.GetInt(keyOneDayRace, OneDayRace);
		RaceTitleClearFlag = LoadBitArrayString(accesser.GetString(keyRaceTitleClearFlag, string.Empty), RaceTitleClearFlagNum);
		RaceTeamClearFlag = LoadBitArrayString(accesser.GetString(keyRaceTeamClearFlag, string.Empty), RaceTeamClearFlagNum);
		RaceOneDayClearFlag = LoadBitArrayString(accesser.GetString(keyRaceOneDayClearFlag, string.Empty), RACE_ONEDAY_CLEAR_FLAG_NUM);
		// Unlike most fields here, a missing key resets this flag to false instead of keeping the
		// current value.
		Get_Remuneration_check = accesser.GetInt(keyGetRemunerationCheck, 0) != 0;
		HistoryGet_Remuneration_Point = accesser.GetInt(keyHistoryGetRemunerationPoint, HistoryGet_Remuneration_Point);
		AddExp = accesser.GetInt(keyAddExp, AddExp);
		// 1 maps to Portrait and any other value to LandscapeLeft; for example, 2 gives
		// LandscapeLeft. A missing key gives Portrait.
		Orientation = accesser.GetInt(keyOrientation, 1) == 1 ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
		isPerformance = accesser.GetInt(keyPerformanceFlag, 1) != 0;
		CardListSizeMax = accesser.GetInt(keyCardListSizeMax, CardListSizeMax);
		FriendUpdateNum = accesser.GetInt(keyFriendUpdateNum, FriendUpdateNum);
		TargetInviteCode = accesser.GetString(keyTargetInviteCode, TargetInviteCode);
		SecretCode = accesser.GetString(keySecretCode, SecretCode);
		InviteCode = accesser.GetString(keyInviteCode, InviteCode);
		// The transferred codes replace the PlayerPrefs copies, so later PlayerPrefs lookups
		// return them.
		PlayerPrefs.SetString(PrefsKeyInviteCode, InviteCode);
		PlayerPrefs.SetString(PrefsKeySecretCode, SecretCode);
		ItemBoxCheckNum = accesser.GetInt(keyItemBoxCheckNum, ItemBoxCheckNum);
		ItemBoxUpdateNum = accesser.GetInt(keyItemBoxUpdateNum, ItemBoxUpdateNum);
		SerialCampain = accesser.GetString(keySerialCampain, SerialCampain);
		SendNo = accesser.GetInt(keySendNo, SendNo);
		Birthday = accesser.GetString(keyBirthday, Birthday);
		// A missing key turns these two settings on, instead of keeping their current values.
		isPushInfo = accesser.GetInt(keyPushInfo, 1) != 0;
		isSoundVolume = accesser.GetInt(keySoundVolume, 1) != 0;
		DateTime time;
		// Missing or unparseable text leaves the current recovery time.
		if (DateTime.TryParse(accesser.GetString(keyNextStaminaRecoverDateTime, string.Empty), out time))
		{
			staminaHolder.ChangeRecoverTime(time);
		}
		// The last check time is replaced only when the text parses as a date.
		if (DateTime.TryParse(accesser.GetString(keyLastCheckTime, string.Empty), out time))
		{
			LastCheckTime = time;
		}
		// The data counts as an existing user and is marked dirty. It is written at the next
		// Flush.
		IsExistUser = true;
		Save();
	}

	/// <summary>
	/// This puts every field back to a new player's values and clears both state flags. The
	/// constructor and Reset both depend on it.
	/// </summary>
	protected void SetDefault()
	{
		UserName = string.Empty;
		InviteCode = string.Empty;
		TargetInviteCode = string.Empty;
		SecretCode = string.Empty;
		InputPassword = string.Empty;
		OutputPassword = string.Empty;
		Level = 1;
		CurrentExp = 0;
		AddExp = 0;
		GRCoin = 0;
		FriendPoint = 0;
		RareGatshaTicket = 0;
		Item_Stamina = 0;
		FriendNum = 0;
		FriendMax = FRIEND_MAX_DEFAULT;
		FriendUpdateNum = 0;
		// A new zeroed array of WHIP_NUM counts, so any index from WhipType is in range.
		WhipHolding = new int[WHIP_NUM];
		CardListSize = CARD_LIST_SIZE_DEFAULT;
		CardListSizeMax = CARD_LIST_MAX;
		CardList = new List<UserHorseCard>();
		// CATEGORY_MAX null entries, so MyBestCardSet and AddStartBestCard can index by category
		// right away.
		BestCardList = new List<UserHorseCard>(new UserHorseCard[HorceConstants.CATEGORY_MAX]);
		RemunerationStorage = new List<UserHorseCard>();
		CardDirectory = new List<HorseCardBase>();
		MissionFlag = new BitArray(MISSION_FLAG_NUM);
		RaceTitleClearFlag = new BitArray(RaceTitleClearFlagNum);
		RaceTeamClearFlag = new BitArray(RaceTeamClearFlagNum);
		RaceOneDayClearFlag = new BitArray(RACE_ONEDAY_CLEAR_FLAG_NUM);
		DreamUserLevel = 0;
		DreamStepCategory = 0;
		DreamRaceStep = 0;
		DreamClearCategory = 0;
		UnderAdvanceRace = ConstantValue.INITIALIZE;
		Orientation = ScreenOrientation.Portrait;
		// New bonus and record objects replace any loaded state. LoadBinary loads the bonus table
		// again later.
		RouletteBonusList = new BonusList();
		Record = new WinFiveRecord();
		SerialCampain = string.Empty;
		Birthday = string.Empty;
		// Stamina starts full at STAMINA_DEFAULT (10 of 10).
		staminaHolder = new StaminaHolder(STAMINA_DEFAULT, STAMINA_DEFAULT);
		// A new player's last check time is the current device time.
		LastCheckTime = DateTime.Now;
		IsExistUser = false;
		IsNeedFlush = false;
	}

	/// <summary>
	/// A null card becomes an empty dictionary. DeserializeCards sees an entry with zero children
	/// and treats it as empty.
	/// </summary>
	protected static List<object> SerializeCards(List<UserHorseCard> cards)
	{
		List<object> list = new List<object>();
		foreach (UserHorseCard card in cards)
		{
			list.Add(card == null ? (object)new Dictionary<string, object>() : card.Serialize());
		}
		return list;
	}

	/// <summary>
	/// allowEmpty chooses between keeping empty entries as null (best cards, by category) and
	/// dropping them (owned lists). A null accesser gives an empty list.
	/// </summary>
	protected static List<UserHorseCard> DeserializeCards(DataAccesser accesser, bool allowEmpty)
	{
		List<UserHorseCard> list = new List<UserHorseCard>();
		if (accesser == null)
		{
			return list;
		}
		for (int i = 0; i < accesser.GetChildCount(); i++)
		{
			DataAccesser child = GetChild(accesser, i);
			// Entries that are not dictionaries, or are empty ones, count as empty.
			if (child == null || child.GetChildCount() == 0)
			{
				if (allowEmpty)
				{
					list.Add(null);
				}
				continue;
			}
			UserHorseCard card = new UserHorseCard();
			card.Deserialize(child);
			list.Add(card);
		}
		return list;
	}

	/// <summary>
	/// An element that is not a dictionary gives null, not an exception.
	/// </summary>
	protected static DataAccesser GetChild(DataAccesser accesser, int index)
	{
		IDictionary child = accesser.GetObject(index, null) as IDictionary;
		return (child == null) ? null : new DictionaryAccesser(child);
	}

	/// <summary>
	/// A missing or empty value gives null. Malformed text makes Convert.FromBase64String throw a
	/// FormatException.
	/// </summary>
	protected static byte[] GetBytes(DataAccesser accesser, string key)
	{
		string text = accesser.GetString(key, string.Empty);
		return string.IsNullOrEmpty(text) ? null : Convert.FromBase64String(text);
	}

	/// <summary>
	/// The result always has exactly the requested length. With no stored data, every bit is false.
	/// </summary>
	protected static BitArray LoadBitArray(DataAccesser accesser, int length)
	{
		BitArray bits = new BitArray(length);
		if (accesser != null)
		{
			// Each stored element is cast to a byte, so only its low eight bits count; for
			// example, 0x1FF becomes 0xFF.
			byte[] array = new byte[accesser.GetChildCount()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)accesser.GetInt(i, 0);
			}
			BitArrayUtility.ToBitArray(array, ref bits);
		}
		return bits;
	}

	/// <summary>
	/// The array is as long as the requested length or the text, whichever is greater. For example,
	/// "101" with length 16 gives 16 bits with bits 0 and 2 set. Any character other than '1' is
	/// false.
	/// </summary>
	protected static BitArray LoadBitArrayString(string text, int length)
	{
		BitArray bits = new BitArray(Math.Max(length, text.Length));
		for (int i = 0; i < text.Length; i++)
		{
			bits[i] = text[i] == '1';
		}
		return bits;
	}

	/// <summary>
	/// フラグの数が増えていたら、カードのフラグを伸ばす.
	/// </summary>
	protected void UpdateFlagNum()
	{
		// Each owned card is asked to extend its title, team and dream medal flag arrays to the
		// current counts.
		foreach (UserHorseCard card in CardList)
		{
			card.UpdateRaceTitleFlagNum();
			card.UpdateRaceTeamFlagNum();
			card.UpdateDreamMedalFlagNum();
		}
	}

	#endregion

	#region ---------------------------- 招待コード・引き継ぎ

	/// <summary>
	/// 端末に保存した招待コード.
	/// </summary>
	public string GetInviteCodeFromPlayerPrefs()
	{
		// When PlayerPrefs has no saved value, the in-memory code is returned, or an empty string
		// if that is null.
		return PlayerPrefs.GetString(PrefsKeyInviteCode, InviteCode ?? string.Empty);
	}

	/// <summary>
	/// 端末に保存したシークレットコード.
	/// </summary>
	public string GetSecretCodeFromPlayerPrefs()
	{
		// This works like the invite code lookup, for the secret code.
		return PlayerPrefs.GetString(PrefsKeySecretCode, SecretCode ?? string.Empty);
	}

	/// <summary>
	/// データ引き継ぎのパスワードをセットする.
	/// </summary>
	public void SetOutputPassword(string password)
	{
		// The issued password is kept in memory only. Serialize does not write it.
		OutputPassword = password;
	}

	/// <summary>
	/// リカバリー情報で上書きする.
	/// </summary>
	/// <returns>上書きしたかどうか.</returns>
	public bool CalcRecoveryLostData(RecoveryConnector.RecoveryInfomation info)
	{
		// A null info changes nothing and returns false. Any other info is applied and gives true.
		if (info == null)
		{
			return false;
		}
		ApplyRecoveryInfo(info);
		return true;
	}

	/// <summary>
	/// 引き継ぎのリカバリー情報で上書きする.
	/// </summary>
	public void CalcRecoveryInheriting(RecoveryConnector.RecoveryInfomation info)
	{
		// This applies the same overwrite as CalcRecoveryLostData, but without a result.
		if (info != null)
		{
			ApplyRecoveryInfo(info);
		}
	}

	protected void ApplyRecoveryInfo(RecoveryConnector.RecoveryInfomation info)
	{
		// The level is taken from the recovery info, and the stamina maximum is then rebuilt for
		// that level.
		Level = info.nLevel;
		// スタミナの最大はレベルアップ(AddCurrentExp)と同じく、レベルごとの加算で
		int staminaMax = STAMINA_DEFAULT;
		// The maximum is STAMINA_DEFAULT plus each level's AddStamina value from level 2 up to the
		// lower of Level and the table maximum. For example, level 3 with an addition of 1 per
		// level gives 10 + 1 + 1 = 12. With no table, it stays 10.
		for (int level = 2; playerLevelTable != null && level <= Math.Min(Level, playerLevelTable.GetLevelMax()); level++)
		{
			staminaMax += playerLevelTable.GetInt(level, PlayerLevelTable.ValueKey.AddStamina);
		}
		staminaHolder.SetMax(staminaMax);
		CurrentExp = info.nCurrentExp;
		DreamUserLevel = info.nJockeyTitleNo;
		GRCoin = info.nGRCoin;
		FriendPoint = info.nFriendPoint;
		RareGatshaTicket = info.nRareGatshaTicket;
		Item_Stamina = info.nItem_Stamina;
		if (info.nWhipHolding != null)
		{
			// Only indexes present in both arrays are copied. Other whip counts keep their values.
			for (int i = 0; i < WhipHolding.Length && i < info.nWhipHolding.Length; i++)
			{
				WhipHolding[i] = info.nWhipHolding[i];
			}
		}
		// The slot count is set first, because the SetCardData calls below refuse cards beyond it.
		CardListSize = info.nCardListSize;
		// The owned list is replaced only when the recovery data has cards. SetCardData then gives
		// IDs again from 0 and marks directory entries as acquired.
		if (info.CardList != null && 0 < info.CardList.Count)
		{
			CardList.Clear();
			foreach (UserHorseCard card in info.CardList)
			{
				SetCardData(card);
			}
		}
		Save();
	}

	#endregion

	#region ---------------------------- 経験値・レベル

	/// <summary>
	/// This gives 0 when the table is missing or the level is outside 0 to the table's maximum.
	/// Callers treat 0 as "no further level".
	/// </summary>
	protected int GetLevelUpExp(int level)
	{
		if (playerLevelTable == null || level < 0 || playerLevelTable.GetLevelMax() < level)
		{
			return 0;
		}
		return playerLevelTable.GetInt(level, PlayerLevelTable.ValueKey.LevelupExp);
	}

	/// <summary>
	/// 最大レベルかどうか.
	/// </summary>
	public bool IsLevelMax()
	{
		// This is true with no table, at or above the table's top level, or when the next
		// requirement is 0 or less. That stops the level-up loop in AddCurrentExp.
		return playerLevelTable == null || playerLevelTable.GetLevelMax() <= Level || NextLvUpExp <= 0;
	}

	/// <summary>
	/// 経験値を加える. 次のレベルの経験値に届いたらレベルアップし、スタミナの最大とカード枠が増える.
	/// マイナスならレベルを戻す.
	/// </summary>
	public void AddCurrentExp(int exp)
	{
		// Levels rise while the requirement is met. For example, level 1 with 90 experience and a
		// requirement of 100, adding 30, gives 120; that becomes 20 at level 2, with the level-2
		// stamina and slot bonuses and a full stamina refill.
		CurrentExp += exp;
		while (!IsLevelMax() && NextLvUpExp <= CurrentExp)
		{
			CurrentExp -= NextLvUpExp;
			Level++;
			// Each level-up raises the stamina maximum by that level's AddStamina value and then
			// fills stamina to the new maximum.
			staminaHolder.SetMax(StaminaMax + playerLevelTable.GetInt(Level, PlayerLevelTable.ValueKey.AddStamina));
			staminaHolder.RecoverFull();
			// New slots are capped at CardListSizeMax, so a level-up never goes past the slot
			// limit.
			CardListSize = Math.Min(CardListSize + playerLevelTable.GetInt(Level, PlayerLevelTable.ValueKey.AddCardSlot), CardListSizeMax);
		}
		// Negative experience undoes levels. For example, level 2 with -5 removes the level-2
		// bonuses, drops to level 1 and adds the level-1 requirement of 100, giving 95.
		while (CurrentExp < 0 && 1 < Level)
		{
			staminaHolder.SetMax(StaminaMax - playerLevelTable.GetInt(Level, PlayerLevelTable.ValueKey.AddStamina));
			CardListSize -= playerLevelTable.GetInt(Level, PlayerLevelTable.ValueKey.AddCardSlot);
			Level--;
			CurrentExp += NextLvUpExp;
		}
		// At level 1, any experience left below zero is set to 0.
		CurrentExp = Math.Max(CurrentExp, 0);
		Save();
	}

	/// <summary>
	/// カードが次のレベルに届いたかどうか.
	/// </summary>
	public bool AddCardAcquisitionExp(int currentExp, int nextLevelPoint)
	{
		// This is a plain check: (120, 100) is true, and any nextLevelPoint of 0 or less is false.
		return 0 < nextLevelPoint && nextLevelPoint <= currentExp;
	}

	#endregion

	#region ---------------------------- スタミナ

	/// <summary>
	/// スタミナが足りるかどうか.
	/// </summary>
	public bool StaminaCheck(int useStamina)
	{
		// For example, using 5 with 5 stamina left is allowed.
		return useStamina <= Stamina;
	}

	/// <summary>
	/// レースに出るスタミナを使う.
	/// </summary>
	public void RaceEntryStamina(int useStamina)
	{
		// Consumption uses server time, so the recovery schedule follows the server clock and not
		// the device.
		staminaHolder.Comsume(useStamina, GetServerNow());
		Save();
	}

	/// <summary>
	/// スタミナを回復する.
	/// </summary>
	public void RecoverStamina(int value)
	{
		// Like consumption, recovery is timed from the server clock.
		staminaHolder.Recover(value, GetServerNow());
		Save();
	}

	/// <summary>
	/// スタミナを加える(最大まで).
	/// </summary>
	public void AddStamina(int value)
	{
		staminaHolder.Add(value);
		Save();
	}

	/// <summary>
	/// スタミナの回復時刻を今にする.
	/// </summary>
	public void ResetStaminaRecoverTime()
	{
		// The next recovery time becomes the current server time.
		staminaHolder.ChangeRecoverTime(GetServerNow());
		Save();
	}

	/// <summary>
	/// スタミナが最大まで回復するまでの残り時間("時:分:秒").
	/// </summary>
	public string MaxStaminaRecoverTime()
	{
		TimeSpan rest = TimeSpan.Zero;
		if (!staminaHolder.IsMax())
		{
			// The full-stamina time is the next single recovery plus one RECOVERMINUTE step for
			// each further point. For example, with 7 of 10 stamina, that is the next recovery
			// time plus 2 steps.
			DateTime full = NextStaminaRecoverDateTime.AddMinutes((StaminaMax - Stamina - 1) * StaminaHolder.RECOVERMINUTE);
			// A time already past is shown as zero.
			rest = full - GetServerNow();
			if (rest < TimeSpan.Zero)
			{
				rest = TimeSpan.Zero;
			}
		}
		// Hours are not wrapped at 24; for example, 26 hours 5 minutes 9 seconds shows as
		// "26:05:09".
		return string.Format("{0}:{1:00}:{2:00}", (int)rest.TotalHours, rest.Minutes, rest.Seconds);
	}

	/// <summary>
	/// スタミナ回復アイテム(ハート)を加減する.
	/// </summary>
	public void StaminaMedicineAdd(int value)
	{
		// Adding a negative value never takes the count below zero.
		Item_Stamina = Math.Max(Item_Stamina + value, 0);
		Save();
	}

	/// <summary>
	/// ルーレットのボーナスで消費スタミナを減らす.
	/// </summary>
	public int ApplyStaminaBonus(int useStamina)
	{
		// Without an active heart bonus, the cost is unchanged. For example, a cost of 5 with an
		// effect of 2 gives 3, and with an effect of 8 gives 0.
		Bonus bonus = GetValidBonus(Bonus.BonusType.GetHeart);
		if (bonus == null)
		{
			return useStamina;
		}
		return Math.Max(useStamina - (int)bonus.EffectValue, 0);
	}

	/// <summary>
	/// 控えたスタミナに戻す.
	/// </summary>
	public void RestoreStamina(RaceUserInfo info)
	{
		// The saved recovery time is applied after Set, so it replaces whatever time Set chose.
		staminaHolder.Set(info.Stamina, GetServerNow());
		staminaHolder.ChangeRecoverTime(info.NextStaminaRecoverDateTime);
		Item_Stamina = info.StaminaStock;
		Save();
	}

	/// <summary>
	/// レース前の控えに戻す.
	/// </summary>
	public void RestoreRace(RaceUserInfo info)
	{
		// Level, experience and slots come back from the snapshot, then stamina and heart items
		// are restored from it.
		Level = info.Level;
		CurrentExp = info.CurrentExp;
		CardListSize = info.CardListSize;
		RestoreStamina(info);
	}

	protected DateTime GetServerNow()
	{
		// Time comes from the stored gameInfo first, then the shared game information object, and
		// only then from the device clock.
		if (gameInfo != null)
		{
			return gameInfo.BaseTime.ServerNow;
		}
		if (CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
		{
			return CommonObject.Instance.GameInformation.BaseTime.ServerNow;
		}
		return DateTime.Now;
	}

	#endregion

	#region ---------------------------- コイン・ポイント・アイテム

	public void AddGRCoin(int value)
	{
		// Adding a negative amount never takes coins below zero.
		GRCoin = Math.Max(GRCoin + value, 0);
		Save();
	}

	/// <summary>
	/// サーバーの値でGRコインを上書きする.
	/// </summary>
	public void UpdateGRCoin(int value)
	{
		// The server value is stored as given, without clamping.
		GRCoin = value;
		Save();
	}

	public void AddFriendPoint(int value)
	{
		// Adding a negative amount never takes friend points below zero.
		FriendPoint = Math.Max(FriendPoint + value, 0);
		Save();
	}

	public void SetFriendPoint(int value)
	{
		FriendPoint = value;
		Save();
	}

	public void AddRareGatshaTicket(int value)
	{
		// Adding a negative amount never takes tickets below zero.
		RareGatshaTicket = Math.Max(RareGatshaTicket + value, 0);
		Save();
	}

	public void AddFriendMax(int value)
	{
		// There is no clamp, so a negative value can lower the maximum below FriendNum.
		FriendMax += value;
		Save();
	}

	public void SetFriendMax(int value)
	{
		FriendMax = value;
		Save();
	}

	public void SetFriendNum(int value)
	{
		FriendNum = value;
		Save();
	}

	public void SetFriendUpdateNum(int value)
	{
		FriendUpdateNum = value;
		Save();
	}

	public int GetWhip(int type)
	{
		// type indexes WhipHolding directly, so a value outside 0 to WHIP_NUM - 1 throws an
		// IndexOutOfRangeException.
		return WhipHolding[type];
	}

	public void SetWhip(int type, int value)
	{
		// Negative values are stored as 0.
		WhipHolding[type] = Math.Max(value, 0);
		Save();
	}

	public void AddWhip(int type, int value)
	{
		// Because SetWhip clamps, adding -5 to 3 leaves 0.
		SetWhip(type, WhipHolding[type] + value);
	}

	/// <summary>
	/// 所持ムチをなくす.
	/// </summary>
	public void ResetWhip()
	{
		for (int i = 0; i < WhipHolding.Length; i++)
		{
			WhipHolding[i] = 0;
		}
		Save();
	}

	public void SetItemBoxCheckNum(int value)
	{
		ItemBoxCheckNum = value;
		Save();
	}

	public void SetItemBoxUpdateNum(int value)
	{
		ItemBoxUpdateNum = value;
		Save();
	}

	public void SetSendNo(long value)
	{
		// The value is narrowed from long to int before it is stored.
		SendNo = (int)value;
		Save();
	}

	public void SetUserBirthday(string birthday)
	{
		Birthday = birthday;
		Save();
	}

	/// <summary>
	/// 入力済みのシリアルのキャンペーンコード.
	/// </summary>
	public string[] GetSerialCampain()
	{
		// No campaigns gives null, not an empty array.
		if (string.IsNullOrEmpty(SerialCampain))
		{
			return null;
		}
		// The campaign codes are stored as one comma-separated string; for example, "A,B" gives
		// {"A", "B"}.
		return SerialCampain.Split(',');
	}

	public void SetRankPoint(int value)
	{
		RankPoint = value;
		Save();
	}

	public void SetTechniquePoint(int value)
	{
		TechniquePoint = value;
		Save();
	}

	#endregion

	#region ---------------------------- カード

	/// <summary>
	/// カード枠を増やす(上限まで).
	/// </summary>
	public void AddCardListSize(int value)
	{
		SetCardListSize(CardListSize + value);
	}

	/// <summary>
	/// カード枠をセットする(上限まで).
	/// </summary>
	public void SetCardListSize(int value)
	{
		// The value is clamped into 0 to CardListSizeMax; for example, with a maximum of 200, 230
		// gives 200 and -3 gives 0. Shrinking does not remove cards.
		CardListSize = Math.Min(Math.Max(value, 0), CardListSizeMax);
		Save();
	}

	/// <summary>
	/// カード枠をその数にできるかどうか.
	/// </summary>
	public bool CheckCardListSize(int size)
	{
		// Only the upper limit is checked. A negative size counts as valid here.
		return size <= CardListSizeMax;
	}

	/// <summary>
	/// カードを所持カードに加え、図鑑を入手済みにする.
	/// </summary>
	/// <returns>加えたカード. 枠が一杯ならnull.</returns>
	public UserHorseCard SetCardData(UserHorseCard card)
	{
		return SetCardData(card, false);
	}

	/// <summary>
	/// カードを所持カードに加え、図鑑を入手済みにする.
	/// </summary>
	/// <param name="isSave">すぐに書き出すかどうか.</param>
	/// <returns>加えたカード. 枠が一杯ならnull.</returns>
	public UserHorseCard SetCardData(UserHorseCard card, bool isSave)
	{
		// A null card or a full list gives null, and nothing changes.
		if (card == null || CardListSize <= CardList.Count)
		{
			return null;
		}
		// The ID is the index the card gets in CardList. UmaListSet compares against these IDs.
		card.SetCardListID(CardList.Count);
		CardList.Add(card);
		// This must run after the Add, so the card's ID is set when it is compared with earlier
		// cards.
		UmaListSet(card);
		HorseCardBase directory = GetDirectoryCard(card.CardID);
		// The directory entry is only raised from not-acquired to acquired. Any other state is
		// left alone.
		if (directory != null && directory.CheckGetCard == HorseCardBase.CHECK_NONE)
		{
			directory.CheckGetCard = HorseCardBase.CHECK_GET;
		}
		Save();
		if (isSave)
		{
			// Passing isSave also writes the file at once.
			Flush();
		}
		return card;
	}

	/// <summary>
	/// 所持カードを外す.
	/// </summary>
	public void RemoveCardList(int cardListId)
	{
		// An index out of range fails an assertion and returns without changes.
		if (cardListId < 0 || CardList.Count <= cardListId)
		{
			Assertion.Assert(false);
			return;
		}
		// Any best-card slot that holds this ID is cleared first, so no category keeps the removed
		// card.
		for (int i = 0; i < BestCardList.Count; i++)
		{
			if (BestCardList[i] != null && BestCardList[i].CardListID == cardListId)
			{
				BestCardList[i] = null;
			}
		}
		CardList.RemoveAt(cardListId);
		Save();
	}

	/// <summary>
	/// 並べ直した後のカードの所属をそろえる. 正規チームには馬ごとに一覧で最初のカードが入り、同じ馬の残りは控え(素材).
	/// </summary>
	public UserHorseCard UmaListSet(UserHorseCard card)
	{
		// A card is spare when a card with a lower ID belongs to the same horse. For example, if
		// IDs 0 and 3 share a horse, card 0 stays a team member and card 3 becomes 0.
		bool spare = CardList.Exists(c => c.CardListID < card.CardListID && c.HorseDataTableID == card.HorseDataTableID);
		card.UmaListCard = spare ? 0 : (int)TableConstant.DOHAVE.TEAMMEMBER;
		return card;
	}

	/// <summary>
	/// マイベストホースをセットする.
	/// </summary>
	public void MyBestCardSet(UserHorseCard card, int category)
	{
		// category must be below CATEGORY_MAX, the fixed length of BestCardList.
		BestCardList[category] = card;
		Save();
	}

	/// <summary>
	/// カードのカテゴリのうち、まだマイベストホースが無いものにカードをセットする.
	/// </summary>
	public void AddStartBestCard(UserHorseCard card)
	{
		// The horse's category is a bitmask. The card goes into the first empty slot whose bit is
		// set; for example, with mask 0b0101 and slot 0 filled, it goes into slot 2.
		int category = HorseTable.GET_CATEGORY_TYPE((int)card.HorseDataTableID);
		for (int i = 0; i < BestCardList.Count; i++)
		{
			if (BestCardList[i] == null && ((category >> i) & 1) == 1)
			{
				BestCardList[i] = card;
				Save();
				// Only one slot is filled per call, even when more bits match.
				return;
			}
		}
	}

	/// <summary>
	/// 所持カードのレース用のデータを消す.
	/// </summary>
	public void ClearCardListRaceData()
	{
		foreach (UserHorseCard card in CardList)
		{
			// The race marker is cleared on every owned card.
			card.IsTeamRaceOrDreamRace = false;
		}
		Save();
	}

	/// <summary>
	/// 図鑑のカード. 無ければnull.
	/// </summary>
	public HorseCardBase GetDirectoryCard(int cardId)
	{
		// A linear search by CardID. The first match is returned.
		foreach (HorseCardBase card in CardDirectory)
		{
			if (card.CardID == cardId)
			{
				return card;
			}
		}
		return null;
	}

	/// <summary>
	/// カード図鑑をカードプロフィールテーブルから作る.
	/// </summary>
	public void SetupCardDirectory(GameInfo gameInfo)
	{
		// The existing directory, with its acquisition states, is discarded and rebuilt. Ownership
		// is then taken only from CardList.
		CardDirectory = new List<HorseCardBase>();
		MergeCardDirectory(gameInfo);
	}

	/// <summary>
	/// カードプロフィールテーブルで増えたカードを図鑑に加える.
	/// </summary>
	public void MergeCardDirectory(GameInfo gameInfo)
	{
		CardProfileTable table = gameInfo.GetCardProfileTable();
		// Row 0 is skipped, and each row index is used as the card ID. For example, a table of
		// length 5 gives IDs 1 to 4.
		for (int i = 1; i < table.GetLength(); i++)
		{
			// Entries already present are left alone, so merging keeps their acquisition state.
			if (GetDirectoryCard(i) != null)
			{
				continue;
			}
			HorseCardBase card = new HorseCardBase();
			card.TableDataSet(i);
			// A new entry is marked acquired when any owned card has that ID.
			foreach (UserHorseCard owned in CardList)
			{
				if (owned.CardID == i)
				{
					card.CheckGetCard = HorseCardBase.CHECK_GET;
				}
			}
			CardDirectory.Add(card);
		}
		Save();
	}

	public bool GetTitleFlag(int cardListId, int index)
	{
		// Both indexes must be in range for the list and for the card's flag array, or the access
		// throws.
		return CardList[cardListId].RaceTitleFlag[index];
	}

	public void TitleFlagSet(int cardListId, int index)
	{
		// Flags are only ever set to true here. Nothing in this class clears them.
		CardList[cardListId].RaceTitleFlag[index] = true;
		Save();
	}

	public bool GetTeamFlag(int cardListId, int index)
	{
		return CardList[cardListId].RaceTeamFlag[index];
	}

	public void TeamFlagSet(int cardListId, int index)
	{
		CardList[cardListId].RaceTeamFlag[index] = true;
		Save();
	}

	public bool GetDreamMedalFlag(int cardListId, int index)
	{
		return CardList[cardListId].DreamMedalFlag[index];
	}

	public void DreamMedalFlagSet(int cardListId, int index)
	{
		CardList[cardListId].DreamMedalFlag[index] = true;
		Save();
	}

	#endregion

	#region ---------------------------- レース

	public int GetRaceManagerID()
	{
		return RaceManagerID;
	}

	public void SetRaceManagerID(int id)
	{
		RaceManagerID = id;
		Save();
	}

	public void SetOneDayRace(int value)
	{
		OneDayRace = value;
		Save();
	}

	public void SetUnderAdvanceRace(int value)
	{
		UnderAdvanceRace = value;
		Save();
	}

	public int GetTitleRaceScheduleID()
	{
		return TitleRaceScheduleID;
	}

	public int GetTeamRaceScheduleID()
	{
		return TeamRaceScheduleID;
	}

	public bool GetTitleRaceClearFlag(int index)
	{
		// index must be below RaceTitleClearFlag's length.
		return RaceTitleClearFlag[index];
	}

	public void SetTitleRaceClearFlag(int index)
	{
		RaceTitleClearFlag[index] = true;
		Save();
	}

	public bool GetTeamRaceClearFlag(int index)
	{
		return RaceTeamClearFlag[index];
	}

	public void SetTeamRaceClearFlag(int index)
	{
		RaceTeamClearFlag[index] = true;
		Save();
	}

	/// <summary>
	/// 歴史レースをクリアして、次のステップが開いたかどうか.
	/// </summary>
	public bool CheckHistoryRaceClear()
	{
		// Any positive value means a step has opened.
		return 0 < HistryStepOpening;
	}

	public void Set_Get_Remuneration_check_Data(bool value)
	{
		Get_Remuneration_check = value;
		Save();
	}

	public void Set_HistoryGet_Remuneration_Point_Data(int value)
	{
		HistoryGet_Remuneration_Point = value;
		Save();
	}

	#endregion

	#region ---------------------------- ドリームレース・ミッション

	public void DreamStepCategpry(int category)
	{
		DreamStepCategory = category;
		Save();
	}

	public void SetDreamRaceStep(int step)
	{
		DreamRaceStep = step;
		Save();
	}

	public bool GetDreamClearCategoryFlag(int category)
	{
		// Each category is one bit. For example, category 2 tests mask 4, and negative categories
		// always give false.
		return 0 <= category && (DreamClearCategory & (1 << category)) != 0;
	}

	public void DreamClearCategoryFlagSet(int category)
	{
		// The bit is set without range checks.
		DreamClearCategory |= (1 << category);
		Save();
	}

	/// <summary>
	/// 騎手レベル(称号)を上げる(上限まで). 上がった段階はどの部門もクリアしていない状態から始まる.
	/// </summary>
	public void DreamUserLevelUp(int max)
	{
		// The level rises only while below max. All clear bits are reset for the new level.
		if (DreamUserLevel < max)
		{
			DreamUserLevel++;
			DreamClearCategory = 0;
			Save();
		}
	}

	public bool MissionFlagCheck(int index)
	{
		// index must be below MISSION_FLAG_NUM (16), unless a longer string was loaded through
		// SetMissionFlag.
		return MissionFlag[index];
	}

	public void MissionFlagSet(int index)
	{
		MissionFlag[index] = true;
		Save();
	}

	/// <summary>
	/// "0"と"1"の文字列でミッションフラグを上書きする.
	/// </summary>
	public void SetMissionFlag(string flag)
	{
		// A string longer than 16 gives a longer array, because LoadBitArrayString keeps every
		// character.
		MissionFlag = LoadBitArrayString(flag, MISSION_FLAG_NUM);
		Save();
	}

	#endregion

	#region ---------------------------- ボーナス

	/// <summary>
	/// 有効なルーレットボーナス. 無ければnull.
	/// </summary>
	public Bonus GetValidBonus(Bonus.BonusType type)
	{
		// This passes the request straight to the bonus list.
		return RouletteBonusList.GetValidBonus(type);
	}

	/// <summary>
	/// 今日のルーレットのボーナスが残っているかどうか(まだ当たっていないボーナスがある).
	/// </summary>
	public bool IsExistTodaysRoulette()
	{
		// This is true while any of today's bonuses has not been hit yet.
		return !RouletteBonusList.IsAllHit();
	}

	/// <summary>
	/// 日付が変わったときに、ボーナスを次の機会にリセットする予約をする(ルーレット中).
	/// </summary>
	public void ReservedBonusReset()
	{
		// This marks the bonus list for a reset at its next chance. The reset itself happens in
		// the bonus list.
		RouletteBonusList.SetReservedReset();
		Save();
	}

	/// <summary>
	/// 日付が変わったときに、今日のボーナスをリセットする.
	/// </summary>
	public void ResetTodayBonusList()
	{
		// Today's bonuses are replaced at once.
		RouletteBonusList.ResetBonusForDayEnd();
		Save();
	}

	public void SetLastCheckTime(DateTime time)
	{
		// No Save here, so the new time reaches the file only with a later Flush after another
		// change marks the data dirty.
		LastCheckTime = time;
	}

	#endregion

	#region ---------------------------- 設定

	public bool IsPerformanceFlag()
	{
		return isPerformance;
	}

	public bool IsPushInfo()
	{
		return isPushInfo;
	}

	public bool IsSoundVolume()
	{
		return isSoundVolume;
	}

	public void SetSoundVolume(bool value)
	{
		// The setting is saved as 1 or 0 and read back as true when the key is missing.
		isSoundVolume = value;
		Save();
	}

	/// <summary>
	/// 画面の向きを保存する.
	/// </summary>
	public void SetOrientation(ScreenOrientation orientation)
	{
		// This only records the choice. ChangeDisplayOrientation also applies it to the screen.
		Orientation = orientation;
		Save();
	}

	/// <summary>
	/// 画面の向きを変える.
	/// </summary>
	public void ChangeDisplayOrientation(ScreenOrientation orientation)
	{
		SetOrientation(orientation);
		// The choice is stored first, then applied to the device screen.
		Screen.orientation = orientation;
	}

	#endregion

	public override string ToString()
	{
		// The card figures show the owned count against the current slot count.
		return string.Format("[UserInfo: UserName={0}, Level={1}, CurrentExp={2}, AddExp={3}, Stamina={4}/{5}, Item_Stamina={6}, GRCoin={7}, FriendPoint={8}, RareGatshaTicket={9}, CardList={10}/{11}]",
			UserName, Level, CurrentExp, AddExp, Stamina, StaminaMax, Item_Stamina, GRCoin, FriendPoint, RareGatshaTicket, CardList.Count, CardListSize);
	}
}
