/*
 * Keeps game state that must last across scenes (the race in progress, chosen horse cards,
 * tutorial progress, rentals, one-day roulette and WIN5 trophy values) and owns the master tables
 * read from binary files. Saved values go through Set methods that call Save, which only raises
 * IsNeedFlush; Serialize turns them into a dictionary, and Load reads them back through
 * Deserialize and then DeserializeHorseCards, which needs the user's card list to be loaded first.
 * LoadBinary fills the tables, and LoadAfterSetup reads the schedule tables, so it must run after
 * LoadBinary. The stored race kind (sceneCheck) and the WIN5 flag pick the settings table, the
 * return scene and the race type name. SetRaceInitData combines that settings table, the race,
 * horse and jockey tables and the entry card into the race engine's start data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲーム情報. シーンをまたいで保持する進行中のレース、選んだカード、チュートリアルの進み具合、マスターテーブルなど.
/// 保存する値はUserInfoのセーブデータに一緒に書き出す.
/// </summary>
public class GameInfo
{
	#region ---------------------------- 定義

	/// <summary>
	/// ホームのミッション(UserInfo.MissionFlagの番号).
	/// </summary>
	public enum ACTIVEMISSION
	{
		/// <summary>
		/// The values have gaps (7 and 11 have no member), so the next mission cannot be found by
		/// adding one to a value.
		/// </summary>
		MISSION_1 = 0,
		MISSION_2 = 1,
		MISSION_3 = 2,
		MISSION_C_CLEAR = 3,
		MISSION_4 = 4,
		MISSION_5 = 5,
		MISSION_6 = 6,
		MISSION_D_CLEAR = 8,
		MISSION_7 = 9,
		MISSION_8 = 10,
		MISSION_E_CLEAR = 12,
	}

	/// <summary>
	/// レースの種類(SceneCheckの値).
	/// </summary>
	public enum SCENE_CHECK
	{
		/// <summary>
		/// Stored as a plain int in sceneCheck. GetRaceSettingsTable, GetRaceSceneName and
		/// GetRaceTypeName switch on it, and ONEDAY_RACE shares the title race tables and list
		/// scene.
		/// </summary>
		NONE = -1,
		HISTORY_RACE = 0,		// 歴史レース
		TITLE_RACE = 1,			// 称号レース
		TEAM_RACE = 2,			// チームレース
		DR_STUDENT_RACE = 3,	// ドリームレース
		EVENT_RACE = 4,			// イベントレース
		ONEDAY_RACE = 5,		// 日替わりレース
		ACTIVE_HISTORY_RACE = 6,	// 現役レースの歴史
	}

	/// <summary>
	/// デバッグレースで飛ばす場面.
	/// </summary>
	public enum RACE_SCENE
	{
		/// <summary>
		/// SKIP_ALL is written into the same int as SCENE_CHECK, because GetRaceSettingsTable
		/// matches sceneCheck against it, so 99 must stay clear of every SCENE_CHECK value.
		/// </summary>
		NORMAL = 0,
		SKIP_ALL = 99,	// レースの前の画面をすべて飛ばす
	}

	/// <summary>
	/// レース結果(RaceResultの値).
	/// </summary>
	public static class ResultType
	{
		/// <summary>
		/// Stored in RaceResult and saved; CleanRaceData puts it back to NONE.
		/// </summary>
		public const int NONE = 0;
		public const int WIN = 1;
		public const int LOSE = 2;
	}

	/// <summary>
	/// サーバーに繋がらないときのガチャのカード選び. テーブルの中からカードIDを選ぶ.
	/// </summary>
	public class MakeshiftCardSelector
	{
		/// <summary>
		/// 選ぶテーブル.
		/// </summary>
		public enum TableType
		{
			/// <summary>
			/// Select treats only Gatsha_0 as the friend table; any other value draws from the
			/// rarities above FRIEND_RARITY_MAX.
			/// </summary>
			Gatsha_0,	// フレンドガチャ
			Gatsha_1,	// レアガチャ
		}

		// フレンドガチャで出るレアリティの上限
		protected const int FRIEND_RARITY_MAX = 2;

		/// <summary>
		/// Select reads the card profile table through this reference on each call, so a table
		/// replaced by LoadCardProfileBinary is picked up without building a new selector.
		/// </summary>
		protected GameInfo gameInfo;

		public MakeshiftCardSelector(GameInfo gameInfo)
		{
			this.gameInfo = gameInfo;
		}

		/// <summary>
		/// カードIDを一枚選ぶ. フレンドガチャは低いレアリティから、レアガチャはそれより上から.
		/// </summary>
		public int Select(TableType type)
		{
			CardProfileTable table = gameInfo.GetCardProfileTable();
			List<int> candidates = new List<int>();
			// Row 0 is never a candidate because the scan starts at 1.
			for (int i = 1; i < table.GetLength(); i++)
			{
				int rarity = table.GetInt(i, CardProfileTable.ValueIntKey.Rarity);
				// Only rows whose usefulness equals Usefulness_Normal can be drawn.
				if (table.GetInt(i, CardProfileTable.ValueIntKey.Usefulness) != CardProfileTable.Usefulness_Normal)
				{
					continue;
				}
				// Compares two booleans so one test serves both tables. With the limit 2, rarity 2
				// passes for the friend table (true == true) and fails for the rare table (false
				// == true); rarity 3 fails for the friend table (true == false) and passes for the
				// rare table (false == false).
				if ((type == TableType.Gatsha_0) == (rarity <= FRIEND_RARITY_MAX))
				{
					candidates.Add(i);
				}
			}
			// When no row qualifies, card ID 1 is returned instead of an empty result.
			if (candidates.Count == 0)
			{
				return 1;
			}
			// The int overload of Random.Range excludes its upper bound, so the index lies in 0 to
			// Count - 1 and each candidate has the same chance.
			return candidates[UnityEngine.Random.Range(0, candidates.Count)];
		}
	}

	/// <summary>
	/// 称号レースのテーブル.
	/// </summary>
	public class TitleRaceData
	{
		/// <summary>
		/// The three tables are created together with the holder, so LoadBinary only has to call
		/// Load on them; the schedule comes from the Share path and the other two from Download.
		/// </summary>
		public TitleSettingsTable TitleSettings = new TitleSettingsTable();
		public TitleManagerTable TitleManager = new TitleManagerTable();
		public TitleScheduleTable TitleSchedule = new TitleScheduleTable();
	}

	/// <summary>
	/// チームレースのテーブル.
	/// </summary>
	public class TeamRaceData
	{
		/// <summary>
		/// Built the same way as the title race tables, with the schedule read from Share and the
		/// rest from Download.
		/// </summary>
		public TeamSettingsTable TeamSettings = new TeamSettingsTable();
		public TeamManagerTable TeamManager = new TeamManagerTable();
		public TeamScheduleTable TeamSchedule = new TeamScheduleTable();
	}

	/// <summary>
	/// ドリームレースのテーブル.
	/// </summary>
	public class DreamRaceData
	{
		/// <summary>
		/// Both dream race tables are read from the Download path.
		/// </summary>
		public DreamSettingsTable DreamSettings = new DreamSettingsTable();
		public DreamManagerTable DreamManager = new DreamManagerTable();
	}

	/// <summary>
	/// 歴史レースのテーブル.
	/// </summary>
	public class HistoryRaceData
	{
		/// <summary>
		/// Both history race tables are read from the Download path; ACTIVE_HISTORY_RACE uses them
		/// as well.
		/// </summary>
		public HistorySettingsTable HistorySettings = new HistorySettingsTable();
		public HistoryManagerTable HistoryManager = new HistoryManagerTable();
	}

	/// <summary>
	/// WIN5のテーブル.
	/// </summary>
	public class WinFiveRaceData
	{
		/// <summary>
		/// Only the schedule is read from Share; settings, messages and rank points come from
		/// Download.
		/// </summary>
		public WinFiveSettingsTable WinFiveSettings = new WinFiveSettingsTable();
		public WinFiveScheduleTable WinFiveSchedule = new WinFiveScheduleTable();
		public WinFiveMessageTable WinFiveMessage = new WinFiveMessageTable();
		public WinFiveRankPointTable WinFiveRankPoint = new WinFiveRankPointTable();
	}

	/// <summary>
	/// カード強化のテーブル.
	/// </summary>
	public class StrangTableData
	{
		/// <summary>
		/// The base experience table is read from the Download path under the name BaseExp.
		/// </summary>
		public BaseExpTable StrangBaseExp = new BaseExpTable();
	}

	// テーブルのパス
	protected const string TablePathDownload = "Table/Download/";
	/// <summary>
	/// Prefix for the card profile, card evolution, card experience and schedule tables; Download
	/// holds the rest.
	/// </summary>
	protected const string TablePathShare = "Table/Share/";

	/// <summary>
	/// 一日の切り替わり(時).
	/// </summary>
	public const int DAY_CHANGE_HOUR = 5;

	#endregion

	#region ---------------------------- セーブキー

	/// <summary>
	/// Serialize writes and Deserialize reads each value under these exact strings, so changing one
	/// means older saves no longer supply that value.
	/// </summary>
	protected const string keyTutorialProgression = "TutorialProgression";
	protected const string keyTutorialHelp = "TutorialHelp";
	protected const string keyRetryCounter = "RetryCounter";
	protected const string keyRacenum = "Racenum";
	protected const string keyRaceMaxCount = "RaceMaxCount";
	protected const string keyRaceID = "raceID";
	protected const string keyDataID = "DataID";
	protected const string keyRaceResult = "RaceResult";
	protected const string keyHisRaceStep = "HisRace_Step";
	protected const string keyHisRacePart = "HisRace_Part";
	protected const string keyHisRacePartStep = "HisRace_Part_Step";
	protected const string keySceneCheck = "SceneCheck";
	protected const string keyGradePoint = "GradePoint";
	protected const string keyDropCardId = "DropCardId";
	protected const string keyFriendHorseCheck = "friendHorseCheck";
	protected const string keyFrendInRace = "FrendInRace";
	protected const string keyGoToOneDayRoulette = "GoToOneDayRoulette";
	protected const string keyOneDayRaceOpen = "OneDayRaceOpen";
	protected const string keyOneDayRouletteHitType = "OneDayRouletteHitType";
	protected const string keyOneDayRouletteBanMen = "OneDayRouletteBanMen";
	protected const string keyOneDayRouletteHitGRCoinNum = "OneDayRouletteHitGRCoinNum";
	protected const string keyPresentData = "PresentData";
	protected const string keyMedalConnectFlag = "MedalConnectFlag";
	protected const string keyMyBestConnectFlag = "MyBestConnectFlag";
	protected const string keySelectUmaban = "SelectUmaban";
	protected const string keySelectHorseID = "SelectHorseID";
	protected const string keyWinFiveRace = "WinFiveRace";
	protected const string keySortType = "SortType";
	protected const string keyFocusHorseCard = "FocusHorseCard";
	protected const string keySelectingHorseCard = "SelectingHorseCard";
	protected const string keyEntryHorseCard = "EntryHorseCard";
	protected const string keyTutorialHorseCard = "TutorialHorseCard";
	protected const string keyHorseRentalUser = "HorseRentalUser";

	#endregion

	#region ---------------------------- プロパティ

	/// <summary>
	/// サーバー時刻.
	/// </summary>
	public LocalTime BaseTime { get; protected set; }
	/// <summary>
	/// 通信のセッションキー.
	/// </summary>
	public string SessionKey { get; protected set; }

	// チュートリアル
	public int TutorialProgression { get; protected set; }
	/// <summary>
	/// 出したヘルプ("0"/"1"をTutorialControllerのヘルプの順に並べた文字列).
	/// </summary>
	public string TutorialHelp { get; protected set; }
	/// <summary>
	/// Saved only as its CardListID and turned back into the user's own card on load.
	/// </summary>
	public UserHorseCard TutorialHorseCard { get; set; }

	// レース
	public int Racenum { get; set; }
	/// <summary>
	/// Holds a ResultType value.
	/// </summary>
	public int RaceResult { get; protected set; }
	/// <summary>
	/// Saved, zeroed by CleanRaceData and put back by RestoreRace.
	/// </summary>
	public int RetryCounter { get; set; }
	/// <summary>
	/// The three history race counters are saved and change only through their Set methods.
	/// </summary>
	public int HisRace_Step { get; protected set; }
	public int HisRace_Part { get; protected set; }
	public int HisRace_Part_Step { get; protected set; }
	public int GradePoint { get; protected set; }
	/// <summary>
	/// Starts at 1 and is not saved.
	/// </summary>
	public float ExpRate { get; set; }
	public int CheckCardRaceData { get; set; }
	public int MyHorseInRace { get; set; }
	/// <summary>
	/// Index of the friend's horse inside EntryHorseCard and SelectingHorseCard, or -1.
	/// SerializeHorseCards writes the whole card for that slot and SwitchToUserCardList leaves that
	/// slot alone.
	/// </summary>
	public int FrendInRace { get; set; }
	/// <summary>
	/// Saved as 1 or 0.
	/// </summary>
	public bool friendHorseCheck { get; set; }
	/// <summary>
	/// Neither quick race value is saved.
	/// </summary>
	public int QuickFrendInRace { get; set; }
	public bool QuickfriendHorseCheck { get; set; }
	public int CardSizeOver { get; set; }
	/// <summary>
	/// Follows reservedDropCardId and is the saved copy of it, so the reservation survives a
	/// reload.
	/// </summary>
	public int DropCardId { get; protected set; }
	public bool bDebugRace { get; set; }
	public bool bDebugRaceTime { get; set; }
	public DateTime DebugRaceTimeData { get; set; }
	public bool bDisableService { get; set; }
	public int TimeCorrection { get; set; }
	public bool isDebugTimeCorrection { get; set; }
	/// <summary>
	/// Set by SetWinFiveConnection and not saved.
	/// </summary>
	public bool bWinFiveConnection { get; protected set; }
	/// <summary>
	/// BasinDiff and FHDiff are set through their own methods and are not saved.
	/// </summary>
	public float BasinDiff { get; protected set; }
	public int FHDiff { get; protected set; }

	// ムチ・アビリティ
	public int UseWhip { get; set; }
	/// <summary>
	/// When true, AutoResetWhip keeps the chosen whip for the next race.
	/// </summary>
	public bool UseWhipContinue { get; set; }
	public bool OpenWhip { get; set; }
	public bool OpenFriendAbility { get; set; }
	/// <summary>
	/// Ability ID borrowed from a friend, or -1; SetRaceInitData places it in the friend slot of
	/// the player's ability array.
	/// </summary>
	public int UseFriendAbility { get; set; }

	// レンタル
	public FriendUserData AbilityRentalUser { get; set; }
	/// <summary>
	/// Saved as a nested dictionary, or an empty one when null; Load rebuilds it only when that
	/// dictionary has entries.
	/// </summary>
	public FriendUserData HorseRentalUser { get; set; }
	/// <summary>
	/// The Set methods store the caller's list itself, and the Clean methods put in a new empty
	/// list rather than clearing the old one.
	/// </summary>
	public List<FriendUserData> RentalUserList { get; protected set; }
	public List<UserHorseCard> RentalHorseList { get; protected set; }
	public List<int> RentalAbilityList { get; protected set; }

	// カード
	public List<UserHorseCard> EntryHorseCard { get; protected set; }
	/// <summary>
	/// Saved slot by slot in the same format as EntryHorseCard.
	/// </summary>
	public List<UserHorseCard> SelectingHorseCard { get; protected set; }
	/// <summary>
	/// Saved only as its CardListID.
	/// </summary>
	public UserHorseCard FocusHorseCard { get; set; }
	public UserHorseCard CardCheckInfo { get; set; }
	public bool NewAbility { get; set; }
	/// <summary>
	/// Built in the constructor with this instance.
	/// </summary>
	public MakeshiftCardSelector CardSelector { get; protected set; }

	// 画面
	public SceneChangeInfo BackSceneInfo { get; set; }
	/// <summary>
	/// These screen values are not saved, except SortType.
	/// </summary>
	public int NextHorseBox { get; set; }
	public int MybestScene { get; set; }
	public string SceneBackHorceinfo { get; set; }
	/// <summary>
	/// Saved.
	/// </summary>
	public int SortType { get; set; }
	public bool TitleIn { get; set; }

	// 一日ルーレット
	public bool GoToOneDayRoulette { get; protected set; }
	public bool OneDayRaceOpen { get; protected set; }
	public int OneDayRouletteHitType { get; protected set; }
	public int OneDayRouletteBanMen { get; protected set; }
	public int OneDayRouletteHitGRCoinNum { get; protected set; }

	// 通信
	public string PresentData { get; protected set; }
	/// <summary>
	/// SetMedalConnectFlag sets this and medalConnectFlag together; Deserialize writes only the
	/// field, which GetMedalConnectFlag returns.
	/// </summary>
	public bool MedalConnectFlag { get; protected set; }
	/// <summary>
	/// Same pairing with myBestConnectFlag as MedalConnectFlag has with its field.
	/// </summary>
	public bool MyBestConnectFlag { get; protected set; }

	// WIN5のトロフィー
	public bool bTrophyPerformance { get; protected set; }
	public int nTrophyPerformanceType { get; protected set; }
	/// <summary>
	/// -1 means no reward is waiting; RequestTrophyReward sends the ID and sets it back to -1.
	/// </summary>
	public int TrophyRewardItemId { get; protected set; }

	// テーブル
	public CardProfileTable CardProfileData { get; protected set; }
	public CardProfileCommentTable CardProfileComment { get; protected set; }
	public CardEvolutionTable CardEvolutionData { get; protected set; }
	public TitleRaceData TitleData { get; protected set; }
	public TeamRaceData TeamData { get; protected set; }
	public DreamRaceData DreamData { get; protected set; }
	public HistoryRaceData HistoryData { get; protected set; }
	public WinFiveRaceData WinFiveData { get; protected set; }
	/// <summary>
	/// Built on demand by GetRaceSettingsTable for SKIP_ALL; SetRaceIDFromDebugRace clears it so
	/// the next lookup builds it for the new ID.
	/// </summary>
	protected DebugSettingsTable debugSettings;
	public StrangTableData StrangData { get; protected set; }

	/// <summary>
	/// ファイルへの書き出しが必要かどうか.
	/// </summary>
	public bool IsNeedFlush { get; protected set; }

	#endregion

	// 進行中のレース
	protected int raceID = -1;
	/// <summary>
	/// Row in the current settings table; -1 means none.
	/// </summary>
	protected int dataID = -1;
	protected int raceMaxCount = 0;
	/// <summary>
	/// Holds a SCENE_CHECK value, or RACE_SCENE.SKIP_ALL for debug races.
	/// </summary>
	protected int sceneCheck = (int)SCENE_CHECK.NONE;
	/// <summary>
	/// Numbered from 1: SetRaceInitData uses umaban - 1 as the gate index, so umaban 1 is gate 0.
	/// </summary>
	protected int selectUmaban = -1;
	/// <summary>
	/// Not saved; GetSelectUmaban prefers it when it is above 0.
	/// </summary>
	protected int selectRaceUmaban = -1;
	/// <summary>
	/// Passed to the race as iMarkHorseNo.
	/// </summary>
	protected int markUmaban = -1;
	protected int selectHorseID = -1;
	protected int raceGroupDist = -1;
	/// <summary>
	/// When true, it decides the settings table, return scene and type name before sceneCheck is
	/// looked at.
	/// </summary>
	protected bool isWinFiveRace = false;
	/// <summary>
	/// Set only from the Yes button of DispForceVictory; SetDebugData reads it.
	/// </summary>
	protected bool isForceVictory = false;
	/// <summary>
	/// Read by ExecuteDropCard; Deserialize restores it from the saved DropCardId.
	/// </summary>
	protected int reservedDropCardId = -1;
	/// <summary>
	/// The private connect flags are what gets saved and restored.
	/// </summary>
	protected bool medalConnectFlag = false;
	protected bool myBestConnectFlag = false;

	// テーブル
	protected CardExtraTable cardExtraTable;
	protected CommonTable commonTable;
	protected CardExpTable cardExpTable;
	protected WinFiveTrophyRewardTable trophyRewardTable;

	/// <summary>
	/// Sets the -1 sentinels and empty lists that Deserialize falls back on for keys missing from
	/// the save data.
	/// </summary>
	public GameInfo()
	{
		BaseTime = new LocalTime();
		SessionKey = string.Empty;
		TutorialHelp = string.Empty;
		// One '0' per reward slot, so every one-time reward starts out not received.
		PresentData = new string('0', GiftItem.PRESENT_DATA_MAX);		// まだ何も受け取っていない
		SceneBackHorceinfo = string.Empty;
		EntryHorseCard = new List<UserHorseCard>();
		SelectingHorseCard = new List<UserHorseCard>();
		RentalUserList = new List<FriendUserData>();
		RentalHorseList = new List<UserHorseCard>();
		RentalAbilityList = new List<int>();
		// The selector reads the card profile table only when Select runs, so creating it before
		// CardProfileData is assigned causes no problem.
		CardSelector = new MakeshiftCardSelector(this);
		CardProfileData = new CardProfileTable();
		FrendInRace = -1;
		QuickFrendInRace = -1;
		MyHorseInRace = -1;
		UseWhip = CommonDefine.WhipType.NONE;
		UseFriendAbility = -1;
		DropCardId = -1;
		ExpRate = 1f;
		OneDayRouletteHitType = -1;
		OneDayRouletteBanMen = -1;
		TrophyRewardItemId = -1;
	}

	#region ---------------------------- セーブ・テーブル

	/// <summary>
	/// 保存する値が変わったことにする. 書き出しはUserInfo.Flush.
	/// </summary>
	public void Save()
	{
		// The Set methods for saved values call this; assigning a public property such as Racenum
		// directly does not raise the flag.
		IsNeedFlush = true;
	}

	/// <summary>
	/// 書き出したので更新フラグを戻す.
	/// </summary>
	public void ResetFlushFlag()
	{
		IsNeedFlush = false;
	}

	/// <summary>
	/// セーブデータから読み込む.
	/// </summary>
	public void Load()
	{
		// When there is no save data, it returns without touching any value or IsNeedFlush.
		DataAccesser root = UserInfo.ReadSaveData();
		if (root == null)
		{
			return;
		}
		// Values are read from the node named GameInfo; when it is missing, the current values
		// stay.
		DataAccesser accesser = root.GetAccesser("GameInfo");
		if (accesser != null)
		{
			Deserialize(accesser);
			// Cards are read after the other values, and need the user's card list loaded first so
			// saved CardListIDs can resolve to those cards.
			DeserializeHorseCards(accesser, GetUserInfo());
		}
		// The values in memory now match the save data, so there is nothing new to write.
		IsNeedFlush = false;
	}

	/// <summary>
	/// セーブデータの辞書を作る.
	/// </summary>
	public Dictionary<string, object> Serialize()
	{
		// Booleans go out as 1 or 0, and card references as CardListID or -1 for null, so every
		// entry is a number, a string, a list or a dictionary.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(keyTutorialProgression, TutorialProgression);
		// The null checks keep the dictionary free of null strings.
		dic.Add(keyTutorialHelp, TutorialHelp ?? string.Empty);
		dic.Add(keyRetryCounter, RetryCounter);
		dic.Add(keyRacenum, Racenum);
		dic.Add(keyRaceMaxCount, raceMaxCount);
		dic.Add(keyRaceID, raceID);
		dic.Add(keyDataID, dataID);
		dic.Add(keyRaceResult, RaceResult);
		dic.Add(keyHisRaceStep, HisRace_Step);
		dic.Add(keyHisRacePart, HisRace_Part);
		dic.Add(keyHisRacePartStep, HisRace_Part_Step);
		dic.Add(keySceneCheck, sceneCheck);
		dic.Add(keyGradePoint, GradePoint);
		dic.Add(keyDropCardId, DropCardId);
		dic.Add(keyFriendHorseCheck, friendHorseCheck ? 1 : 0);
		dic.Add(keyFrendInRace, FrendInRace);
		dic.Add(keyGoToOneDayRoulette, GoToOneDayRoulette ? 1 : 0);
		dic.Add(keyOneDayRaceOpen, OneDayRaceOpen ? 1 : 0);
		dic.Add(keyOneDayRouletteHitType, OneDayRouletteHitType);
		dic.Add(keyOneDayRouletteBanMen, OneDayRouletteBanMen);
		dic.Add(keyOneDayRouletteHitGRCoinNum, OneDayRouletteHitGRCoinNum);
		dic.Add(keyPresentData, PresentData ?? string.Empty);
		dic.Add(keyMedalConnectFlag, medalConnectFlag ? 1 : 0);
		dic.Add(keyMyBestConnectFlag, myBestConnectFlag ? 1 : 0);
		dic.Add(keySelectUmaban, selectUmaban);
		dic.Add(keySelectHorseID, selectHorseID);
		dic.Add(keyWinFiveRace, isWinFiveRace ? 1 : 0);
		dic.Add(keySortType, SortType);
		dic.Add(keyFocusHorseCard, (FocusHorseCard == null) ? -1 : FocusHorseCard.CardListID);
		dic.Add(keySelectingHorseCard, SerializeHorseCards(SelectingHorseCard));
		dic.Add(keyEntryHorseCard, SerializeHorseCards(EntryHorseCard));
		dic.Add(keyTutorialHorseCard, (TutorialHorseCard == null) ? -1 : TutorialHorseCard.CardListID);
		// An empty dictionary stands for no rental user, which the loader recognizes by its child
		// count of 0.
		dic.Add(keyHorseRentalUser, (HorseRentalUser == null) ? new Dictionary<string, object>() : HorseRentalUser.Serialize());
		return dic;
	}

	/// <summary>
	/// セーブデータ(またはデータ引き継ぎの受信データ)から読み込む.
	/// </summary>
	public void Deserialize(DataAccesser accesser)
	{
		// Every lookup passes the current value as the default, so a key that is absent leaves
		// that value unchanged. That lets hand-over data with fewer keys update only what it
		// contains; horse cards are not read here.
		TutorialProgression = accesser.GetInt(keyTutorialProgression, TutorialProgression);
		TutorialHelp = accesser.GetString(keyTutorialHelp, TutorialHelp);
		RetryCounter = accesser.GetInt(keyRetryCounter, RetryCounter);
		Racenum = accesser.GetInt(keyRacenum, Racenum);
		raceMaxCount = accesser.GetInt(keyRaceMaxCount, raceMaxCount);
		raceID = accesser.GetInt(keyRaceID, raceID);
		dataID = accesser.GetInt(keyDataID, dataID);
		RaceResult = accesser.GetInt(keyRaceResult, RaceResult);
		HisRace_Step = accesser.GetInt(keyHisRaceStep, HisRace_Step);
		HisRace_Part = accesser.GetInt(keyHisRacePart, HisRace_Part);
		HisRace_Part_Step = accesser.GetInt(keyHisRacePartStep, HisRace_Part_Step);
		sceneCheck = accesser.GetInt(keySceneCheck, sceneCheck);
		GradePoint = accesser.GetInt(keyGradePoint, GradePoint);
		DropCardId = accesser.GetInt(keyDropCardId, DropCardId);
		// Keeps the drop reservation used by ExecuteDropCard in step with the restored DropCardId.
		reservedDropCardId = DropCardId;
		// Booleans are stored as ints; any nonzero value reads back as true.
		friendHorseCheck = accesser.GetInt(keyFriendHorseCheck, friendHorseCheck ? 1 : 0) != 0;
		FrendInRace = accesser.GetInt(keyFrendInRace, FrendInRace);
		GoToOneDayRoulette = accesser.GetInt(keyGoToOneDayRoulette, GoToOneDayRoulette ? 1 : 0) != 0;
		OneDayRaceOpen = accesser.GetInt(keyOneDayRaceOpen, OneDayRaceOpen ? 1 : 0) != 0;
		OneDayRouletteHitType = accesser.GetInt(keyOneDayRouletteHitType, OneDayRouletteHitType);
		OneDayRouletteBanMen = accesser.GetInt(keyOneDayRouletteBanMen, OneDayRouletteBanMen);
		OneDayRouletteHitGRCoinNum = accesser.GetInt(keyOneDayRouletteHitGRCoinNum, OneDayRouletteHitGRCoinNum);
		PresentData = accesser.GetString(keyPresentData, PresentData);
		medalConnectFlag = accesser.GetInt(keyMedalConnectFlag, medalConnectFlag ? 1 : 0) != 0;
		myBestConnectFlag = accesser.GetInt(keyMyBestConnectFlag, myBestConnectFlag ? 1 : 0) != 0;
		selectUmaban = accesser.GetInt(keySelectUmaban, selectUmaban);
		selectHorseID = accesser.GetInt(keySelectHorseID, selectHorseID);
		isWinFiveRace = accesser.GetInt(keyWinFiveRace, isWinFiveRace ? 1 : 0) != 0;
		SortType = accesser.GetInt(keySortType, SortType);
	}

	/// <summary>
	/// レースの馬の保存形式. 自分の馬は所持カードの番号(CardListID)、フレンドの馬(FrendInRaceの枠)はカードごと.
	/// </summary>
	protected List<object> SerializeHorseCards(List<UserHorseCard> cards)
	{
		// A slot becomes a CardListID, -1 for null, or for the friend slot the whole card. Example
		// with FrendInRace 1 and cards [A, B, null]: [A.CardListID, B.Serialize(), -1].
		List<object> list = new List<object>();
		for (int i = 0; i < cards.Count; i++)
		{
			// The friend's card is not in the user's card list, so an index alone could not bring
			// it back.
			if (i == FrendInRace && cards[i] != null)
			{
				list.Add(cards[i].Serialize());
			}
			else
			{
				list.Add((cards[i] == null) ? -1 : cards[i].CardListID);
			}
		}
		return list;
	}

	/// <summary>
	/// レースの馬を読み込む. 所持カードを読み込んだ後に呼ぶ(自分の馬は所持カードそのものにする).
	/// </summary>
	protected void DeserializeHorseCards(DataAccesser accesser, UserInfo user)
	{
		// A missing key gives -1, which GetUserCard turns into null.
		FocusHorseCard = GetUserCard(user, accesser.GetInt(keyFocusHorseCard, -1));
		TutorialHorseCard = GetUserCard(user, accesser.GetInt(keyTutorialHorseCard, -1));
		// GetAccesser may return null for a missing list; the static overload then leaves the list
		// empty.
		DeserializeHorseCards(accesser.GetAccesser(keySelectingHorseCard), SelectingHorseCard, user);
		DeserializeHorseCards(accesser.GetAccesser(keyEntryHorseCard), EntryHorseCard, user);
		DataAccesser rental = accesser.GetAccesser(keyHorseRentalUser);
		// The rental user is rebuilt only when the saved dictionary has entries; otherwise
		// HorseRentalUser keeps its current value.
		if (rental != null && rental.GetChildCount() > 0)
		{
			HorseRentalUser = new FriendUserData();
			HorseRentalUser.Deserialize(rental);
		}
	}

	/// <summary>
	/// Clears the list and rebuilds it slot by slot; a dictionary entry becomes a new card (the
	/// friend's), and a number becomes the user's own card at that index.
	/// </summary>
	protected static void DeserializeHorseCards(DataAccesser accesser, List<UserHorseCard> cards, UserInfo user)
	{
		cards.Clear();
		// The null check sits in the loop condition, so a missing list yields an empty result
		// rather than an exception.
		for (int i = 0; accesser != null && i < accesser.GetChildCount(); i++)
		{
			IDictionary friendCard = accesser.GetObject(i, null) as IDictionary;
			if (friendCard != null)
			{
				UserHorseCard card = new UserHorseCard();
				card.Deserialize(new DictionaryAccesser(friendCard));
				cards.Add(card);
			}
			else
			{
				// An index outside the card list becomes a null slot instead of being dropped, so
				// later slots and FrendInRace keep their positions.
				cards.Add(GetUserCard(user, accesser.GetInt(i, -1)));
			}
		}
	}

	protected static UserHorseCard GetUserCard(UserInfo user, int cardListId)
	{
		// -1 or any index at or above CardList.Count gives null, and so does a null user.
		return (user != null && 0 <= cardListId && cardListId < user.CardList.Count) ? user.CardList[cardListId] : null;
	}

	/// <summary>
	/// データ引き継ぎの受信データを読み込む.
	/// </summary>
	public void LoadDataTakeOver(DataAccesser accesser)
	{
		// Save raises the flag so the received values are written out; horse cards are not read
		// from the received data.
		Deserialize(accesser);
		Save();
	}

	/// <summary>
	/// バイナリのテーブルを読み込む.
	/// </summary>
	public void LoadBinary()
	{
		// Every table is replaced by a new instance, so references held from an earlier load keep
		// the old data.
		LoadCardProfileBinary();
		CardProfileComment = new CardProfileCommentTable();
		CardProfileComment.Load(TablePathDownload + "CardProfileComment", true);
		CardEvolutionData = new CardEvolutionTable();
		CardEvolutionData.Load(TablePathShare + "CardEvolution", true);
		cardExpTable = new CardExpTable();
		cardExpTable.Load(TablePathShare + "CardExp", true);

		TitleData = new TitleRaceData();
		TitleData.TitleSettings.Load(TablePathDownload + "TitleSettings", true);
		TitleData.TitleManager.Load(TablePathDownload + "TitleManager", true);
		TitleData.TitleSchedule.Load(TablePathShare + "TitleSchedule", true);
		TeamData = new TeamRaceData();
		TeamData.TeamSettings.Load(TablePathDownload + "TeamSettings", true);
		TeamData.TeamManager.Load(TablePathDownload + "TeamManager", true);
		TeamData.TeamSchedule.Load(TablePathShare + "TeamSchedule", true);
		DreamData = new DreamRaceData();
		DreamData.DreamSettings.Load(TablePathDownload + "DreamSettings", true);
		DreamData.DreamManager.Load(TablePathDownload + "DreamManager", true);
		HistoryData = new HistoryRaceData();
		HistoryData.HistorySettings.Load(TablePathDownload + "HistorySettings", true);
		HistoryData.HistoryManager.Load(TablePathDownload + "HistoryManager", true);
		WinFiveData = new WinFiveRaceData();
		WinFiveData.WinFiveSettings.Load(TablePathDownload + "WinFiveSettings", true);
		WinFiveData.WinFiveSchedule.Load(TablePathShare + "WinFiveSchedule", true);
		WinFiveData.WinFiveMessage.Load(TablePathDownload + "WinFiveMessage", true);
		WinFiveData.WinFiveRankPoint.Load(TablePathDownload + "WinFiveRankPoint", true);
		StrangData = new StrangTableData();
		StrangData.StrangBaseExp.Load(TablePathDownload + "BaseExp", true);
	}

	/// <summary>
	/// カードプロフィールテーブルを読み込む.
	/// </summary>
	public void LoadCardProfileBinary()
	{
		// Replaces the instance, which MakeshiftCardSelector picks up on its next Select.
		CardProfileData = new CardProfileTable();
		CardProfileData.Load(TablePathShare + "CardProfile", true);
	}

	/// <summary>
	/// 読み込み後の準備.
	/// </summary>
	public void LoadAfterSetup()
	{
		// Both checks return early while the user or the race tables are missing, so this only has
		// an effect after LoadBinary.
		CheckTitleRaceSchedule();
		CheckTeamRaceSchedule();
	}

	/// <summary>
	/// 共通テーブル.
	/// </summary>
	public CommonTable LoadCommonTable()
	{
		// Loaded once on first use and reused afterward.
		if (commonTable == null)
		{
			commonTable = new CommonTable();
			commonTable.Load(TablePathDownload + "Common", true);
		}
		return commonTable;
	}

	public CardProfileTable GetCardProfileTable()
	{
		return CardProfileData;
	}

	/// <summary>
	/// Loaded once on first use, like the common table.
	/// </summary>
	public CardExtraTable GetCardExtraTable()
	{
		if (cardExtraTable == null)
		{
			cardExtraTable = new CardExtraTable();
			cardExtraTable.Load(TablePathDownload + "CardExtra", true);
		}
		return cardExtraTable;
	}

	/// <summary>
	/// 今のレースの種類のレース設定テーブル.
	/// </summary>
	public RaceSettingsTable GetRaceSettingsTable()
	{
		// The WIN5 flag is checked first, so a WIN5 race uses the WIN5 settings whatever
		// sceneCheck holds.
		if (IsWinFiveRace())
		{
			return WinFiveData == null ? null : WinFiveData.WinFiveSettings;
		}
		switch (sceneCheck)
		{
		case (int)SCENE_CHECK.HISTORY_RACE:
		case (int)SCENE_CHECK.ACTIVE_HISTORY_RACE:
			return HistoryData == null ? null : HistoryData.HistorySettings;
		case (int)SCENE_CHECK.TITLE_RACE:
		// The one-day race uses the title race settings.
		case (int)SCENE_CHECK.ONEDAY_RACE:
			return TitleData == null ? null : TitleData.TitleSettings;
		case (int)SCENE_CHECK.TEAM_RACE:
			return TeamData == null ? null : TeamData.TeamSettings;
		case (int)SCENE_CHECK.DR_STUDENT_RACE:
			return DreamData == null ? null : DreamData.DreamSettings;
		// The debug value 99 stored in sceneCheck selects the debug settings.
		case (int)RACE_SCENE.SKIP_ALL:
			// The debug table is set up with the dataID current when it is first built, and then
			// reused until SetRaceIDFromDebugRace clears it.
			if (debugSettings == null)
			{
				debugSettings = new DebugSettingsTable();
				debugSettings.Setup(dataID);
			}
			return debugSettings;
		}
		// NONE and any unknown value give null, which GetUseStamina turns into 0 and
		// SetRaceInitData into 0 entries.
		return null;
	}

	/// <summary>
	/// 称号レースのスケジュールを確認する. 今のスケジュールが終わっていたら、次のスケジュールへ進める.
	/// </summary>
	public void CheckTitleRaceSchedule()
	{
		// Follows the NextScheduleID chain from the user's stored ID for as long as each schedule
		// has ended. Example: ID 2 has ended and its next, ID 3, has not, so the stored ID becomes
		// 3.
		UserInfo user = GetUserInfo();
		if (user == null || TitleData == null)
		{
			return;
		}
		TitleScheduleTable table = TitleData.TitleSchedule;
		int id = user.TitleRaceScheduleID;
		// The counter caps the steps at the table length, so a loop in the NextScheduleID chain
		// cannot run forever; an ID outside the table also stops the walk and is stored as it is.
		for (int i = 0; i < table.GetLength() && 0 <= id && id < table.GetLength(); i++)
		{
			if (!IsScheduleEnd(table.GetString(id, TitleScheduleTable.ValueStrKey.EndDate), table.GetString(id, TitleScheduleTable.ValueStrKey.EndTime)))
			{
				break;
			}
			id = table.GetInt(id, TitleScheduleTable.ValueIntKey.NextScheduleID);
		}
		// Written back even when it did not change.
		user.TitleRaceScheduleID = id;
	}

	/// <summary>
	/// チームレースのスケジュールを確認する. 今のスケジュールが終わっていたら、次のスケジュールへ進める.
	/// </summary>
	public void CheckTeamRaceSchedule()
	{
		// Same walk as CheckTitleRaceSchedule, over the team race schedule table and the user's
		// team schedule ID.
		UserInfo user = GetUserInfo();
		if (user == null || TeamData == null)
		{
			return;
		}
		TeamScheduleTable table = TeamData.TeamSchedule;
		int id = user.TeamRaceScheduleID;
		for (int i = 0; i < table.GetLength() && 0 <= id && id < table.GetLength(); i++)
		{
			if (!IsScheduleEnd(table.GetString(id, TeamScheduleTable.ValueStrKey.EndDate), table.GetString(id, TeamScheduleTable.ValueStrKey.EndTime)))
			{
				break;
			}
			id = table.GetInt(id, TeamScheduleTable.ValueIntKey.NextScheduleID);
		}
		user.TeamRaceScheduleID = id;
	}

	// スケジュールの終わりを過ぎたかどうか
	protected bool IsScheduleEnd(string endDate, string endTime)
	{
		// Date and time are joined with a space before parsing; text that does not parse counts as
		// not ended, which stops the schedule walk there. The end must lie strictly before server
		// time.
		DateTime end;
		return DateTime.TryParse(endDate + " " + endTime, out end) && end < BaseTime.ServerNow;
	}

	/// <summary>
	/// 今がstartからendの間かどうか.
	/// </summary>
	public static bool IsInside(DateTime now, DateTime start, DateTime end)
	{
		// Half-open range: now equal to start counts as inside, now equal to end does not.
		return start <= now && now < end;
	}

	/// <summary>
	/// カードの次のレベルに必要な経験値.
	/// </summary>
	public int GetNextCardExp(int rarity)
	{
		// Returns 0 while LoadBinary has not run, which InitCardData treats as no value.
		if (cardExpTable == null)
		{
			return 0;
		}
		// Rows start at the lowest rarity, so rarity RARITY_MIN reads row 0.
		return cardExpTable.GetInt(rarity - HorseCardBase.RARITY_MIN, CardExpTable.ValueKey.Exp);
	}

	/// <summary>
	/// カードIDから新しいカードを作る.
	/// </summary>
	public UserHorseCard InitCardData(int cardId)
	{
		// Each profile value replaces the card's starting value only when it is in range, so a
		// missing or invalid column leaves the value from InitializeDaTa.
		UserHorseCard card = new UserHorseCard();
		card.InitializeDaTa(cardId, cardId);
		int rarity = CardProfileData.GetInt(cardId, CardProfileTable.ValueIntKey.Rarity);
		if (HorseCardBase.RARITY_MIN <= rarity)
		{
			card.Rera = rarity;
		}
		int maxLevel = CardProfileData.GetInt(cardId, CardProfileTable.ValueIntKey.MaxLevel);
		if (0 < maxLevel)
		{
			card.MaxLevel = maxLevel;
		}
		int startLevel = CardProfileData.GetInt(cardId, CardProfileTable.ValueIntKey.StartLevel);
		if (HorseCardBase.LEVEL_MIN <= startLevel)
		{
			card.Level = startLevel;
		}
		// Uses the card's rarity after the profile has been applied, so experience follows the
		// card's final rarity.
		int next = GetNextCardExp(card.Rera);
		if (0 < next)
		{
			card.NextLevelPoint = next;
		}
		return card;
	}

	#endregion

	#region ---------------------------- セッション・シーン

	public void SetSessionKey(string key)
	{
		// Null becomes an empty string.
		SessionKey = key ?? string.Empty;
	}

	public int GetSceneCheck()
	{
		return sceneCheck;
	}

	public void SetSceneCheck(int value)
	{
		sceneCheck = value;
		Save();
	}

	/// <summary>
	/// レースの後に戻るシーンの名前.
	/// </summary>
	public string GetRaceSceneName()
	{
		// Checked in order: debug race, then WIN5, then sceneCheck; NONE and any other value lead
		// to RaceMenu.
		if (bDebugRace)
		{
			return "HomeScreen";
		}
		if (IsWinFiveRace())
		{
			return "EvRaceList";
		}
		switch (sceneCheck)
		{
		case (int)SCENE_CHECK.HISTORY_RACE:
		case (int)SCENE_CHECK.ACTIVE_HISTORY_RACE:
			return "HiRaceList";
		case (int)SCENE_CHECK.TITLE_RACE:
		case (int)SCENE_CHECK.ONEDAY_RACE:
			return "TiRaceList";
		case (int)SCENE_CHECK.TEAM_RACE:
			return "TeRaceList";
		case (int)SCENE_CHECK.DR_STUDENT_RACE:
			return "DrRaceList";
		}
		return "RaceMenu";
	}

	/// <summary>
	/// レースの種類の名前.
	/// </summary>
	public string GetRaceTypeName()
	{
		// Unlike the scene switch, the one-day race has its own name here; unknown values give an
		// empty string.
		if (IsWinFiveRace())
		{
			return "WIN5";
		}
		switch (sceneCheck)
		{
		case (int)SCENE_CHECK.HISTORY_RACE:
		case (int)SCENE_CHECK.ACTIVE_HISTORY_RACE:
			return "歴史レース";
		case (int)SCENE_CHECK.TITLE_RACE:
			return "称号レース";
		case (int)SCENE_CHECK.TEAM_RACE:
			return "チームレース";
		case (int)SCENE_CHECK.DR_STUDENT_RACE:
			return "ドリームレース";
		case (int)SCENE_CHECK.ONEDAY_RACE:
			return "日替わりレース";
		}
		return string.Empty;
	}

	/// <summary>
	/// チュートリアルのその段階(キー)を終えたことにする: 進み具合をキーの次へ進める(もう先なら変えない).
	/// </summary>
	public void SetTutorialProgression(int key)
	{
		// Progress never goes back. Example: at 5, key 3 gives max(5, 4) = 5, so nothing changes;
		// key 7 gives 8.
		TutorialProgression = System.Math.Max(TutorialProgression, key + 1);
		Save();
	}

	public void SetTutorialHelp(string value)
	{
		TutorialHelp = value;
		Save();
	}

	/// <summary>
	/// リカバリーの"0"と"1"の文字列でチュートリアルの進み具合を上書きする. 先頭から続く"1"の数が進み具合.
	/// </summary>
	public void SetTutorialFlag(string flag)
	{
		// Counts the '1' characters from the start and stops at the first other character.
		// Example: "1101" gives 2.
		int progression = 0;
		while (progression < flag.Length && flag[progression] == '1')
		{
			progression++;
		}
		TutorialProgression = progression;
		Save();
	}

	/// <summary>
	/// 一回のみの報酬を受け取ったことにする(PresentDataのその番号を"1"にする).
	/// </summary>
	public void SetPresentData(int presentId)
	{
		// PadRight lengthens the string only when it is shorter than presentId + 1. Example: "000"
		// with presentId 5 becomes "000000" and then "000001".
		char[] data = PresentData.PadRight(presentId + 1, '0').ToCharArray();
		data[presentId] = '1';
		PresentData = new string(data);
		Save();
	}

	public bool GetMedalConnectFlag()
	{
		return medalConnectFlag;
	}

	public void SetMedalConnectFlag(bool value)
	{
		// Both the saved field and the public property are set.
		medalConnectFlag = value;
		MedalConnectFlag = value;
		Save();
	}

	public bool GetMyBestConnectFlag()
	{
		return myBestConnectFlag;
	}

	public void SetMyBestConnectFlag(bool value)
	{
		myBestConnectFlag = value;
		MyBestConnectFlag = value;
		Save();
	}

	/// <summary>
	/// 引き継ぎのリカバリーで進行中のレースを消す.
	/// </summary>
	public void CalcRecoveryInheriting(RecoveryConnector.RecoveryInfomation info)
	{
		// Clears the race state in the same way as CalcRecoveryLostData.
		CleanRaceData();
	}

	/// <summary>
	/// リカバリーで進行中のレースを消す.
	/// </summary>
	public void CalcRecoveryLostData(RecoveryConnector.RecoveryInfomation info)
	{
		CleanRaceData();
	}

	#endregion

	#region ---------------------------- レース

	public int GetRaceID()
	{
		return raceID;
	}

	public void SetRaceID(int id)
	{
		// Saved right away, so a restart brings back the same race.
		raceID = id;
		Save();
	}

	public void ClearRaceID()
	{
		raceID = -1;
		Save();
	}

	/// <summary>
	/// デバッグレース: セットしたレースIDをそのままデータIDにする.
	/// </summary>
	public void SetRaceIDFromDebugRace()
	{
		// Call after SetRaceID: the race ID is used as the settings row, and clearing
		// debugSettings makes the next SKIP_ALL lookup build a new table for this ID.
		dataID = raceID;
		bDebugRace = true;
		debugSettings = null;
	}

	public int GetDataID()
	{
		return dataID;
	}

	public void SetRaceDataID(int id)
	{
		// The settings table is chosen from sceneCheck and the WIN5 flag, so set those first. A
		// negative ID is stored but skips Setup.
		dataID = id;
		// レース・馬番などを設定テーブルから取る
		RaceSettingsTable table = GetRaceSettingsTable();
		if (table != null && 0 <= id)
		{
			table.Setup(id);
		}
		Save();
	}

	public void ResetDataID()
	{
		dataID = -1;
		Save();
	}

	public int GetRaceMaxCount()
	{
		return raceMaxCount;
	}

	public void SetRaceMaxCount(int count)
	{
		raceMaxCount = count;
		Save();
	}

	public void SetRaceResult(int result)
	{
		RaceResult = result;
		Save();
	}

	public void SetRaceGroupDist(int dist)
	{
		// Not saved; ReSetRaceGroupDist sets it back to -1.
		raceGroupDist = dist;
	}

	public void ReSetRaceGroupDist()
	{
		raceGroupDist = -1;
	}

	public void SetHisRaceStepData(int value)
	{
		HisRace_Step = value;
		Save();
	}

	public void SetHisRacePartData(int value)
	{
		HisRace_Part = value;
		Save();
	}

	public void SetHisRacePartStepData(int value)
	{
		HisRace_Part_Step = value;
		Save();
	}

	public void SetRideGradePoint(int point)
	{
		GradePoint = point;
		Save();
	}

	/// <summary>
	/// 選んだ馬番. 未選択なら-1.
	/// </summary>
	public int GetSelectUmaban()
	{
		// Prefers the umaban chosen again during the race.
		return GetSelectUmaban(true);
	}

	/// <summary>
	/// 選んだ馬番.
	/// </summary>
	/// <param name="isRace">レース中に選び直した馬番を優先するかどうか.</param>
	public int GetSelectUmaban(bool isRace)
	{
		// Only values above 0 count, so 0 or -1 falls back. Example: with race umaban 3 and
		// selected umaban 5, isRace true gives 3 and false gives 5.
		if (isRace && 0 < selectRaceUmaban)
		{
			return selectRaceUmaban;
		}
		return selectUmaban;
	}

	public void SetSelectUmaban(int umaban)
	{
		selectUmaban = umaban;
		Save();
	}

	public void SetSelectRaceUmaban(int umaban)
	{
		// Not saved, so it is lost across a restart.
		selectRaceUmaban = umaban;
	}

	public int GetMarkUmaban()
	{
		return markUmaban;
	}

	public void SetMarkUmaban(int umaban)
	{
		markUmaban = umaban;
	}

	public int GetSelectHorseID()
	{
		return selectHorseID;
	}

	public void SetSelectHorseID(int id)
	{
		selectHorseID = id;
		Save();
	}

	/// <summary>
	/// 出走するカード(エントリーの先頭). 無ければnull.
	/// </summary>
	public UserHorseCard GetEntryHorseCard()
	{
		// Gives null for an empty list; slot 0 itself may also be null.
		return (EntryHorseCard.Count == 0) ? null : EntryHorseCard[0];
	}

	/// <summary>
	/// 出走するカードの出走回数を増やす.
	/// </summary>
	public void SetEntryHorseCandidacy()
	{
		UserHorseCard card = GetEntryHorseCard();
		if (card != null)
		{
			// The count is raised on the card object in slot 0.
			card.Candidacy++;
			Save();
		}
	}

	/// <summary>
	/// レースに必要なスタミナ.
	/// </summary>
	public int GetUseStamina(int raceTableId)
	{
		RaceSettingsTable table = GetRaceSettingsTable();
		// No settings table for the current race kind gives a cost of 0.
		return (table == null) ? 0 : table.GetUseStamina(raceTableId);
	}

	/// <summary>
	/// 進行中のレースのデータを消す.
	/// </summary>
	public void CleanRaceData()
	{
		// Leaves sceneCheck, the WIN5 flag, the selected umaban, SelectingHorseCard,
		// FocusHorseCard and the drop reservation unchanged.
		Racenum = 0;
		raceMaxCount = 0;
		RaceResult = ResultType.NONE;
		RetryCounter = 0;
		raceID = -1;
		dataID = -1;
		FrendInRace = -1;
		friendHorseCheck = false;
		MyHorseInRace = -1;
		// Clear keeps the same list object.
		EntryHorseCard.Clear();
		Save();
	}

	public bool IsDebugRace()
	{
		return bDebugRace;
	}

	public bool IsWinFiveRace()
	{
		return isWinFiveRace;
	}

	public void SetWinFiveRace(bool value)
	{
		// Saved, because it decides the settings table and return scene after a restart.
		isWinFiveRace = value;
		Save();
	}

	public void SetWinFiveConnection(bool value)
	{
		bWinFiveConnection = value;
	}

	/// <summary>
	/// デバッグ: 次のレースを必ず勝たせるかを聞いてから、指定のシーンへ移る.
	/// </summary>
	/// <param name="value">聞くかどうか. falseなら強制勝利にせずに移る.</param>
	public void DispForceVictory(bool value, string sceneName)
	{
		// Reset first, so the flag is true only after Yes is pressed in this dialog.
		isForceVictory = false;
		if (!value)
		{
			SceneChanger.ChangeScene(sceneName);
			return;
		}
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption yes = new CommonDialogController.DialogButtonOption();
		yes.Text = "はい";
		// Yes closes the dialog, sets the flag, then changes scene.
		yes.OnPushButton += (target, opt) =>
		{
			target.Close();
			isForceVictory = true;
			Debug.Log("force victory : " + sceneName);
			SceneChanger.ChangeScene(sceneName);
			return true;
		};
		option.ButtonOptionList.Add(yes);
		CommonDialogController.DialogButtonOption no = new CommonDialogController.DialogButtonOption();
		no.Text = "いいえ";
		// No closes the dialog and changes scene with the flag still false.
		no.OnPushButton += (target, opt) =>
		{
			target.Close();
			SceneChanger.ChangeScene(sceneName);
			return true;
		};
		option.ButtonOptionList.Add(no);
		// Returns right after the dialog opens; the scene changes only in the button handlers.
		CommonObject.OpenCommonDialog("デバッグ", "強制勝利にしますか？", option);
	}

	public bool IsForceVictory()
	{
		return isForceVictory;
	}

	public void SetBasinDiff(float diff)
	{
		BasinDiff = diff;
	}

	public void SetFHDiff(int diff)
	{
		FHDiff = diff;
	}

	/// <summary>
	/// プレイヤーの経験値を加える.
	/// </summary>
	public void CalcExp(int point, bool doSave)
	{
		// Without a user, nothing is added.
		UserInfo user = GetUserInfo();
		if (user == null)
		{
			return;
		}
		user.AddCurrentExp(point);
		// With doSave false, the experience is added but the user's data is not written.
		if (doSave)
		{
			user.Flush();
		}
	}

	/// <summary>
	/// レース前の控えに戻す.
	/// </summary>
	public void RestoreRace(RaceUserInfo info)
	{
		// Only the retry count is restored from the saved race info.
		RetryCounter = info.RetryCounter;
		Save();
	}

	/// <summary>
	/// レース初期化データを作る: 出走馬(馬・騎手・能力・フリーハンデ)とレース(コース・距離・グレード・天候・馬場).
	/// </summary>
	public void SetRaceInitData(ref CSendToTecmo.RaceInitData data, ref int maxEntry)
	{
		RaceSettingsTable table = GetRaceSettingsTable();
		int id = GetDataID();
		int race = GetRaceID();
		// maxEntry is the smallest of the settings table's entry count, the race table's entry
		// count and the array length, or 0 with no table. Example: 18, 16 and 18 give 16.
		maxEntry = (table == null) ? 0 : Math.Min(Math.Min(table.GetMaxEntry(id), RaceTable.GET_RD_ENTMAX(race)), data.stEntryPlayer.Length);
		// The selected umaban -1 gives -2, which matches no gate, so every horse becomes COM.
		int player = GetSelectUmaban() - 1;
		UserHorseCard card = GetEntryHorseCard();
		// One handicap per gate, used below by gate index.
		FreeHandy[] handy = (maxEntry > 0) ? FreeHandy.CreateFreeHandyArray(maxEntry) : null;
		for (int i = 0; i < maxEntry; i++)
		{
			CRaceInitData.RacePlayerData entry = data.stEntryPlayer[i];
			entry.iGateNo = i;
			entry.eEntryAttribute = (i == player) ? RaceEnum.EntryAttribute.PLAYER : RaceEnum.EntryAttribute.COM;
			// The player's gate runs the entry card's horse; other gates take the horse listed in
			// the settings table for gate number i + 1.
			entry.umaID = (i == player && card != null) ? (int)card.HorseDataTableID : table.GetHorseID(id, i + 1);
			if (i == player && card != null)
			{
				// Copies at most RACE_OWN_ABI_NUM abilities; slots past the card's ability count
				// keep their earlier values.
				for (int n = 0; n < Define.RACE_OWN_ABI_NUM && n < card.AbilityList.Count; n++)
				{
					entry.eAbiIndex[n] = card.AbilityList[n].Id;
				}
			}
			// The friend ability is placed right after the player's own slots, even when there is
			// no entry card.
			if (i == player && UseFriendAbility != -1)
			{
				// フレンドから借りたアビリティはフレンドアビリティの枠へ
				entry.eAbiIndex[Define.RACE_OWN_ABI_NUM] = UseFriendAbility;
			}
			// The jockey is the horse's first listed jockey, and its skill values come from the
			// jockey table.
			entry.jockeyID = HorseTable.GET_JOCKEY1(entry.umaID);
			entry.stJockeySkill.m_usStart = JockeyTable.GET_JD_START(entry.jockeyID);
			entry.stJockeySkill.m_usPositioning = JockeyTable.GET_JD_ICHIDORI(entry.jockeyID);
			entry.stJockeySkill.m_usState = JockeyTable.GET_JD_ORIAI(entry.jockeyID);
			entry.stJockeySkill.m_usPaceJudg = JockeyTable.GET_JD_PACE(entry.jockeyID);
			entry.stHorseAttribute = CreateHorseAttribute(entry.umaID, handy[i]);
		}
		// Gates past maxEntry are marked NONE, so leftovers from an earlier race do not run.
		for (int i = maxEntry; i < data.stEntryPlayer.Length; i++)
		{
			data.stEntryPlayer[i].eEntryAttribute = RaceEnum.EntryAttribute.NONE;
		}
		// Track and distance come from the course, while grade comes from the race.
		int course = RaceTable.GET_RD_CRS_ID(race);
		data.stRaceInfo.eRaceID = race;
		data.stRaceInfo.eCourseID = course;
		data.stRaceInfo.eRaceTrackID = RaceTable.GET_RD_TRACKID(course);
		data.stRaceInfo.eGrade = RaceTable.GET_RD_GRADE(race);
		data.stRaceInfo.usDistance = (ushort)RaceTable.GET_RD_DIST(course);
		data.stRaceInfo.iMarkHorseNo = GetMarkUmaban();
		// Without a settings row, weather and track condition keep whatever the data already held.
		if (table != null && 0 <= id)
		{
			data.stRaceInfo.eWeather = table.GetCurrentWeather(id);
			data.stRaceInfo.eRaceCourseState = table.GetCurrentBabaState(id);
		}
	}

	/// <summary>
	/// 馬テーブルの値から走る馬の属性を作る. 脚質(BaseLeg)の適性を最大にする.
	/// </summary>
	protected HorseAttribute CreateHorseAttribute(int umaID, FreeHandy freeHandy)
	{
		// Each stat is clamped to 0 through PARA_MAX, sex to 0 through 2, and distances to
		// DIST_MIN through DIST_MAX.
		HorseAttribute.InitData init = new HorseAttribute.InitData();
		int foot = HorseTable.GET_FOOT(umaID);
		int max = HorseAttribute.PARA_MAX;
		init.freeHandy = freeHandy;
		init.name = HorseTable.GetHorseName((uint)umaID);
		init.sex = Mathf.Clamp(HorseTable.GET_SEX(umaID), 0, 2);
		init.speed = Mathf.Clamp(HorseTable.GET_MAX_SPD(umaID), 0, max);
		init.tenacity = Mathf.Clamp(HorseTable.GET_GUTS(umaID), 0, max);
		init.dash = Mathf.Clamp(HorseTable.GET_DASH(umaID), 0, max);
		init.accel = Mathf.Clamp(HorseTable.GET_BASE_SPD(umaID), 0, max);
		init.power = Mathf.Clamp(HorseTable.GET_POWER(umaID), 0, max);
		init.fight = Mathf.Clamp(HorseTable.GET_TEMPER(umaID), 0, max);
		init.harmony = Mathf.Clamp(HorseTable.GET_ORIAI(umaID), 0, max);
		init.patience = Mathf.Clamp(HorseTable.GET_RESPONSE(umaID), 0, max);
		init.stability = Mathf.Clamp(HorseTable.GET_NEBARI(umaID), 0, max);
		init.toughness = Mathf.Clamp(HorseTable.GET_TOUGH(umaID), 0, max);
		// Running style 0 to 3 sets that one style to the maximum and reads the other three from
		// the table. Example: foot 2 makes behind the maximum; any other value reads all four.
		init.head = (foot == 0) ? max : Mathf.Clamp(HorseTable.GET_NIGE(umaID), 0, max);
		init.precede = (foot == 1) ? max : Mathf.Clamp(HorseTable.GET_SENKO(umaID), 0, max);
		init.behind = (foot == 2) ? max : Mathf.Clamp(HorseTable.GET_SASHI(umaID), 0, max);
		init.tail = (foot == 3) ? max : Mathf.Clamp(HorseTable.GET_OIKOMI(umaID), 0, max);
		init.turf = Mathf.Clamp(HorseTable.GET_TURF(umaID), 0, max);
		init.dirt = Mathf.Clamp(HorseTable.GET_DIRT(umaID), 0, max);
		init.minDist = Mathf.Clamp(HorseTable.GET_DIST_MIN(umaID), HorseAttribute.DIST_MIN, HorseAttribute.DIST_MAX);
		init.bestDist = Mathf.Clamp(HorseTable.GET_DIST_BEST(umaID), HorseAttribute.DIST_MIN, HorseAttribute.DIST_MAX);
		init.maxDist = Mathf.Clamp(HorseTable.GET_DIST_MAX(umaID), HorseAttribute.DIST_MIN, HorseAttribute.DIST_MAX);
		return new HorseAttribute(init);
	}

	/// <summary>
	/// デバッグ: 強制勝利のときはプレイヤー以外を取消にする.
	/// </summary>
	public void SetDebugData(ref CRaceInitData.RacePlayerData[] players, int maxEntry)
	{
		// Does nothing unless Yes was chosen in DispForceVictory.
		if (!isForceVictory)
		{
			return;
		}
		for (int i = 0; i < maxEntry && i < players.Length; i++)
		{
			// Within maxEntry, every gate except the player's is cancelled, so the player runs
			// alone.
			if (players[i].eEntryAttribute != RaceEnum.EntryAttribute.PLAYER)
			{
				players[i].eEntryAttribute = RaceEnum.EntryAttribute.CANCEL;
			}
		}
	}

	#endregion

	#region ---------------------------- ムチ・アビリティ・レンタル

	/// <summary>
	/// 使うムチを決める. 所持していなければ使わない.
	/// </summary>
	public void CalcWhip()
	{
		UserInfo user = GetUserInfo();
		// No user, no whip chosen or none in stock clears the choice. Example: LOVE chosen with 2
		// in stock leaves 1, and UseWhip stays LOVE.
		if (user == null || UseWhip < 0 || user.GetWhip(UseWhip) <= 0)
		{
			UseWhip = CommonDefine.WhipType.NONE;
			return;
		}
		user.AddWhip(UseWhip, -1);
	}

	/// <summary>
	/// 続けて使う指定が無ければ、ムチの選択を戻す.
	/// </summary>
	public void AutoResetWhip()
	{
		// With the continue option off, the choice is cleared after each race.
		if (!UseWhipContinue)
		{
			UseWhip = CommonDefine.WhipType.NONE;
		}
	}

	public void InitializeFriendAbility()
	{
		// Clears both the borrowed ability and its open flag.
		UseFriendAbility = -1;
		OpenFriendAbility = false;
	}

	/// <summary>
	/// 選んだ馬のアビリティの数.
	/// </summary>
	public int GetHorseAbilityCount()
	{
		UserHorseCard card = GetEntryHorseCard();
		// Counts the abilities of the card in entry slot 0, or gives 0 without one.
		return (card == null) ? 0 : card.AbilityList.Count;
	}

	/// <summary>
	/// 馬データのアビリティ一覧.
	/// </summary>
	public void GetHorseAbilityList(int horseId, ref List<int> list)
	{
		// Reads five ability columns, drops NOTHING and keeps the order. Example: [3, NOTHING, 7,
		// NOTHING, NOTHING] gives [3, 7].
		list.Clear();
		int[] abilities = {
			HorseTable.GET_ABILITY0(horseId), HorseTable.GET_ABILITY1(horseId), HorseTable.GET_ABILITY2(horseId),
			HorseTable.GET_ABILITY3(horseId), HorseTable.GET_ABILITY4(horseId)
		};
		foreach (int ability in abilities)
		{
			if (ability != (int)HorseTable.ABI.NOTHING)
			{
				list.Add(ability);
			}
		}
	}

	public FriendUserData GetAbilityRentalUser()
	{
		return AbilityRentalUser;
	}

	public FriendUserData GetHorseRentalUser()
	{
		return HorseRentalUser;
	}

	public void SetRentalUserList(List<FriendUserData> list)
	{
		// Stores the caller's list itself, so later changes to it show up here.
		RentalUserList = list;
	}

	public void SetRentalHorseList(List<UserHorseCard> list)
	{
		RentalHorseList = list;
	}

	public void SetRentalAbilityList(List<int> list)
	{
		RentalAbilityList = list;
	}

	public bool CheckRentalUserList()
	{
		// Gives false for both a null and an empty list.
		return RentalUserList != null && 0 < RentalUserList.Count;
	}

	public bool CheckRentalHorseList()
	{
		return RentalHorseList != null && 0 < RentalHorseList.Count;
	}

	public bool CheckRentalAbilityList()
	{
		return RentalAbilityList != null && 0 < RentalAbilityList.Count;
	}

	public void CleanRentalUserList()
	{
		// Puts in a new list; a list obtained earlier keeps its contents.
		RentalUserList = new List<FriendUserData>();
	}

	public void CleanRentalHorseList()
	{
		RentalHorseList = new List<UserHorseCard>();
	}

	public void CleanRentalAbilityList()
	{
		RentalAbilityList = new List<int>();
	}

	public void CleanRentalAbilityUser()
	{
		AbilityRentalUser = null;
	}

	#endregion

	#region ---------------------------- カードのドロップ

	/// <summary>
	/// レースで落ちるカードを予約する.
	/// </summary>
	public void ReserveDropCardId(int cardId)
	{
		// Both values change together, so the saved DropCardId can restore the reservation after a
		// reload.
		reservedDropCardId = cardId;
		DropCardId = cardId;
		Save();
	}

	/// <summary>
	/// 予約したカードを報酬に加える.
	/// </summary>
	public void ExecuteDropCard()
	{
		UserInfo user = GetUserInfo();
		// IDs of 0 or less mean nothing is reserved, which covers the -1 from CancelDropCardId.
		if (user == null || reservedDropCardId <= 0)
		{
			return;
		}
		// Builds the card from its profile and adds it to the user's reward storage; the
		// reservation stays until CancelDropCardId.
		user.RemunerationStorage.Add(InitCardData(reservedDropCardId));
		user.Save();
	}

	/// <summary>
	/// 予約を消す.
	/// </summary>
	public void CancelDropCardId()
	{
		reservedDropCardId = -1;
		DropCardId = -1;
		Save();
	}

	/// <summary>
	/// 選択中のカードをユーザーの所持カードに合わせる(カードリストを読み直したとき).
	/// </summary>
	public void SwitchToUserCardList(UserInfo user)
	{
		// Replaces copies with the user's own card objects, so changes reach the card list.
		if (user == null)
		{
			return;
		}
		if (FocusHorseCard != null)
		{
			FocusHorseCard = FindCard(user, FocusHorseCard);
		}
		for (int i = 0; i < EntryHorseCard.Count; i++)
		{
			// The friend slot and null slots are skipped, because those cards are not in the
			// user's card list.
			if (i != FrendInRace && EntryHorseCard[i] != null)
			{
				EntryHorseCard[i] = FindCard(user, EntryHorseCard[i]);
			}
		}
	}

	/// <summary>
	/// 所持カードの番号(CardListID)が指す所持カードそのもの (番号が所持カードにない時は渡したカード)
	/// </summary>
	public static UserHorseCard FindCard(UserInfo user, UserHorseCard card)
	{
		// Looks the card up by CardListID and keeps the given card when that index is outside the
		// list.
		return GetUserCard(user, card.CardListID) ?? card;
	}

	#endregion

	#region ---------------------------- 一日ルーレット

	public void SetOneDayRouletteKeepInfo(int banMen, int hitType, int hitGRCoinNum)
	{
		// Marks the roulette as pending and stores its outcome, all saved.
		GoToOneDayRoulette = true;
		OneDayRouletteBanMen = banMen;
		OneDayRouletteHitType = hitType;
		OneDayRouletteHitGRCoinNum = hitGRCoinNum;
		Save();
	}

	public void SetOneDayRaceKeepInfo(bool open)
	{
		OneDayRaceOpen = open;
		Save();
	}

	public void ResetOneDayRouletteKeepInfo()
	{
		GoToOneDayRoulette = false;
		OneDayRaceOpen = false;
		OneDayRouletteBanMen = -1;
		OneDayRouletteHitType = -1;
		// The coin count goes back to 0 while the type and board go back to -1.
		OneDayRouletteHitGRCoinNum = 0;
		Save();
	}

	#endregion

	#region ---------------------------- WIN5のトロフィー

	/// <summary>
	/// トロフィーの演出を出すかどうか.
	/// </summary>
	public void SetTrophyPerformance(bool value)
	{
		// Not saved.
		bTrophyPerformance = value;
	}

	public void SetTrophyPerformanceType(int type)
	{
		nTrophyPerformanceType = type;
	}

	/// <summary>
	/// トロフィーの報酬をプレゼントとして受け取る.
	/// </summary>
	public void RequestTrophyReward()
	{
		// -1 means there is nothing to send.
		if (TrophyRewardItemId == -1)
		{
			return;
		}
		GiftItem.SendMineGift(TrophyRewardItemId);
		// Cleared after sending, so a reward ID is sent only once.
		TrophyRewardItemId = -1;
	}

	#endregion

	protected static UserInfo GetUserInfo()
	{
		// Gives null while CommonObject has no instance; the callers above return early in that
		// case.
		return (CommonObject.Instance == null) ? null : CommonObject.Instance.TargetUserInfo;
	}
}
