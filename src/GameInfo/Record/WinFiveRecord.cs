/*
 * Keeps the player's WIN5 history and the current delivery state, and turns both into msgpack
 * bytes and back. WinFiveRecord owns one WeekRecord (five RaceRecords by default, each with
 * eighteen HorseRecords and a two-slot trophy buffer), twelve MonthRecords and one YearRecord.
 * These are filled from dot-separated strings through the SetInfomation, SetUmaban, SetRank and
 * SetPoint methods, then totalled by Calculation. Serialize flattens every level into nested
 * string-keyed dictionaries, with list items under a key plus index and a count key, and
 * Deserialize rebuilds them through DataAccesser with a default for each missing key. Deserialize
 * only refills containers that already exist, so InitializeRecord must have run first, either from
 * the constructor or from ResetRecord.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 履歴データ
/// </summary>
public class WinFiveRecord
{
    /// <summary>
    /// 現状のサービスの状態
    /// </summary>
    public enum Service : int
    {
        /// <summary>
        /// Serialize stores these values as ints, so reordering or inserting members changes what
        /// saved data maps to; WithOut is also the fallback when the saved key is missing.
        /// </summary>
        WithOut,    /// サービスなし
        Mainte,     /// サーバーメンテ中
        WithIn,     /// サービス中
        OldVersion, /// 古いバージョン
    }

    /// <summary>
    /// SetService writes this field under syncObject, and IsServiceWithIn and IsOldVersion read it
    /// under the same lock; OpenDialog, Serialize and Deserialize use the field directly without
    /// taking the lock.
    /// </summary>
    public volatile Service service;
    /// <summary>
    /// Private per-instance lock object, used only around reads and writes of service.
    /// </summary>
    private object syncObject = new object();

    /// <summary>
    /// The parameterless OpenDialog picks one of these from service: Mainte gives Wait, OldVersion
    /// gives OldVersion, and every other state, WithIn included, gives Exit.
    /// </summary>
    public enum Dialog
    {
        Exit,
        OldVersion,
        Wait,
    }

    /// <summary>
    /// Starts in the WithOut state with default week, month and year records, so Deserialize can be
    /// called right after construction.
    /// </summary>
    public WinFiveRecord()
    {
        Initialize();
    }

    /// <summary>
    /// Top-level dictionary keys. The list keys get the item index appended, so the third month
    /// record is stored under keyMonthList2, next to a keyMonthListNumber count.
    /// </summary>
    private static string keyService = "keyService";
    private static string keyWeekRecord = "keyWeekRecord";
    private static string keyMonthListNumber = "keyMonthListNumber";
    private static string keyMonthList = "keyMonthList";
    private static string keyYearListNumber = "keyYearListNumber";
    private static string keyYearList = "keyYearList";

    /// <summary>
    /// Null after ReleaseRecord until InitializeRecord runs again; while it is null, Serialize
    /// omits it and Deserialize skips it.
    /// </summary>
    public WeekRecord weekRecord
    {
        get;
        protected set;
    }

    /// <summary>
    /// Holds twelve entries after InitializeRecord, but Deserialize resizes it to the stored count,
    /// so callers must not assume twelve.
    /// </summary>
    public List<MonthRecord> monthList
    {
        get;
        protected set;
    }

    /// <summary>
    /// Holds one entry after InitializeRecord; Deserialize replaces it with as many entries as the
    /// stored count, which may be zero.
    /// </summary>
    public List<YearRecord> yearList
    {
        get;
        protected set;
    }

    /// <summary>
    /// Returns null for a null or empty string, so callers can skip parsing with a single null
    /// check. Otherwise it splits on '.' and keeps empty fields, so "1..3" gives three entries with
    /// an empty middle one.
    /// </summary>
    public static string[] Split(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            return str.Split('.');
        }
        else
        {
            return null;
        }
    }

    private void Initialize()
    {
        // While the state is WithOut, the parameterless OpenDialog shows the Exit message until a
        // SetService call changes it.
        SetService(Service.WithOut);

        InitializeRecord();
    }

    /// <summary>
    /// Builds the default shape: one WeekRecord, twelve fresh MonthRecords and one YearRecord, all
    /// with zero counts.
    /// </summary>
    private void InitializeRecord()
    {
        weekRecord = new WeekRecord();
        monthList = new List<MonthRecord>(12);
        monthList.Clear();
        for (int i = 0; i < 12; ++i)
        {
            monthList.Add(new MonthRecord());
        }
        yearList = new List<YearRecord>(1);
        yearList.Clear();
        yearList.Add(new YearRecord());
    }

    public void SetService(Service service)
    {
        lock (syncObject)
        {
            this.service = service;
        }
    }

    /// <summary>
    /// Returns true only for WithIn; Mainte, WithOut and OldVersion all give false.
    /// </summary>
    public bool IsServiceWithIn()
    {
        lock (syncObject)
        {
            if (service == Service.WithIn)
            {
                return true;
            }

            return false;
        }
    }

    public bool IsOldVersion()
    {
        lock (syncObject)
        {
            if (service == Service.OldVersion)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// ダイアログを表示 : 配信の状態に基づいて
    /// </summary>
    public void OpenDialog()
    {
        // Exit is the starting choice and is kept for every state not tested below.
        Dialog type = Dialog.Exit;
        if (service == Service.Mainte)
        {
            type = Dialog.Wait;
        }
        else if (service == Service.OldVersion)
        {
            type = Dialog.OldVersion;
        }

        OpenDialog(type);
    }

    /// <summary>
    /// ダイアログを表示
    /// </summary>
    /// <param name="dialogType"></param>
    protected void OpenDialog(Dialog dialogType)
    {
        // The dialog gets a single button. Its handler closes the dialog passed to it as target
        // and returns true.
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        option.zPosition = -100.0f;
        CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
        buttonOption.Text = "閉じる";
        buttonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            return true;
        };
        option.ButtonOptionList.Add(buttonOption);

        // The font size is 26 here and again in every case below, so every dialog type ends up
        // with the same size.
        float size = 26.0f;
        option.contextTextFontSize = size;

        // This maintenance message survives only when dialogType matches no case, which also
        // triggers the assertion in the default branch.
        string message = "サーバメンテナンス中です";
        switch (dialogType)
        {
            case Dialog.Exit:
                size = 26.0f;
                option.contextTextFontSize = size;
                message = "WIN5レースは終了しました。\n次回の配信をお待ちください。";
                break;
            case Dialog.OldVersion:
                size = 26.0f;
                option.contextTextFontSize = size;
                message = "最新のWIN5レースが開始しています。";
                break;
            case Dialog.Wait:
                size = 26.0f;
                option.contextTextFontSize = size;
                message = "配信まで今しばらくお待ちください。";
                break;
            default:
                Assertion.Assert(false); break;
        }

        // No title is passed. The message and the option, with its close button, go to the shared
        // dialog opener.
        CommonObject.OpenCommonDialog(null, message, option);
    }

    /// <summary>
    /// 履歴の情報をリリースする
    /// </summary>
    public void ReleaseRecord()
    {
        // Drops every record and both lists. Until InitializeRecord runs again, Serialize writes
        // only the service value and Deserialize restores only service.
        weekRecord = null;

        if (monthList != null)
        {
            for (int i = 0; i < monthList.Count; ++i)
            {
                monthList[i] = null;
            }
            monthList.Clear();
            monthList = null;
        }

        if (yearList != null)
        {
            for (int i = 0; i < yearList.Count; ++i)
            {
                yearList[i] = null;
            }
            yearList.Clear();
            yearList = null;
        }
    }

    /// <summary>
    /// データのリセット
    /// </summary>
    public void ResetRecord()
    {
        // Releases first so the old objects are no longer referenced, then rebuilds the default
        // twelve months and one year. The service state is left as it was.
        ReleaseRecord();

        InitializeRecord();
    }

    public byte[] Serialize()
    {
        /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
        Dictionary<string, object> diccionary = new Dictionary<string, object>();

        // Written as an int so that Deserialize can cast it back to the enum.
        diccionary.Add(keyService, (int)service);
        if (weekRecord != null)
        {
            diccionary.Add(keyWeekRecord, weekRecord.Serialize());
        }
        if (monthList != null)
        {
            // The count is written alongside the items because Deserialize reads it to learn how
            // many index-suffixed keys to look up.
            diccionary.Add(keyMonthListNumber, monthList.Count);
            for (int i = 0; i < monthList.Count; ++i)
            {
                diccionary.Add(keyMonthList + i.ToString(), monthList[i].Serialize());
            }
        }
        if (yearList != null)
        {
            diccionary.Add(keyYearListNumber, yearList.Count);
            for (int i = 0; i < yearList.Count; ++i)
            {
                diccionary.Add(keyYearList + i.ToString(), yearList[i].Serialize());
            }
        }

        // The nested dictionaries returned by each record's Serialize are packed into one msgpack
        // buffer, and only its bytes are returned.
        MsgPackSerializer ser = new MsgPackSerializer();
        DeliveryData outData = null;
        ser.Serialize(diccionary, out outData);

        return outData.bytes;
    }

    /// <summary>
    /// Overwrites service and refills only the containers that currently exist, so after
    /// ReleaseRecord the week, month and year parts of data are ignored. Any exception, such as one
    /// from malformed bytes, is caught and reported through an assertion. This can leave the record
    /// partly updated, for example with service set but the lists unchanged.
    /// </summary>
    public void Deserialize(byte[] data)
    {
        /// データ配列をdiccionaryにデシリアライズして、必要なデータを取り出す
        try
        {
            MsgPackDeserializer des = new MsgPackDeserializer();

            DeliveryDataForBytes reqData = new DeliveryDataForBytes(data);

            IDictionary diccionary = des.Deserialize(reqData);

            DataAccesser accesser = new DictionaryAccesser(diccionary);

            // A missing key falls back to WithOut. The int is cast without a range check, so an
            // out-of-range number stays as an undefined enum value.
            service = (Service)accesser.GetInt(keyService, (int)Service.WithOut);
            // The existing WeekRecord is filled in place rather than replaced, and it is left
            // untouched when GetAccesser gives null for the week key.
            if (weekRecord != null)
            {
                DataAccesser weekRecordAccesser = accesser.GetAccesser(keyWeekRecord);
                if (weekRecordAccesser != null)
                {
                    weekRecord.Deserialize(weekRecordAccesser);
                }
            }

            if (monthList != null)
            {
                // A missing count gives zero, which leaves monthList empty rather than at its
                // twelve defaults. An index whose accessor is null still gets a default
                // MonthRecord, so the list length always equals the stored count.
                int number = accesser.GetInt(keyMonthListNumber, 0);
                monthList.Clear();
                for (int i = 0; i < number; ++i)
                {
                    MonthRecord monthRecord = new MonthRecord();
                    DataAccesser monthListAccesser = accesser.GetAccesser(keyMonthList + i.ToString());
                    if (monthListAccesser != null)
                    {
                        monthRecord.Deserialize(monthListAccesser);
                    }

                    monthList.Add(monthRecord);
                }
            }

            if (yearList != null)
            {
                // Follows the same rules as the month list: the stored count sets the length, and
                // entries with no accessor become default YearRecords.
                int number = accesser.GetInt(keyYearListNumber, 0);
                yearList.Clear();
                for (int i = 0; i < number; ++i)
                {
                    YearRecord yearRecord = new YearRecord();
                    DataAccesser yearListAccesser = accesser.GetAccesser(keyYearList + i.ToString());
                    if (yearListAccesser != null)
                    {
                        yearRecord.Deserialize(yearListAccesser);
                    }
                    yearList.Add(yearRecord);
                }
            }
        }
        catch (Exception e)
        {
            Assertion.AssertMessage(false, "BonusList.cs Deserialize e:" + e);
        }
    }

    /// <summary>
    /// Base for every level of history. It holds the race count, win count and point total, and
    /// each subclass extends its keys by calling base.Serialize and base.Deserialize first.
    /// </summary>
    public class Record
    {
        public Record()
        {
            RaceNumber = 0;
            WinNumber = 0;
            Point = 0;
        }
        private static string keyRaceNumber = "keyRaceNumber";
        private static string keyWinNumber = "keyWinNumber";
        private static string keyPoint = "keyPoint";

        public int RaceNumber
        {
            get;
            protected set;
        }

        public int WinNumber
        {
            get;
            protected set;
        }

        public int Point
        {
            get;
            protected set;
        }

        /// <summary>
        /// Clamps at zero, so SetPoint(-5) stores 0. SetInfomation and Deserialize assign Point
        /// directly and bypass this clamp.
        /// </summary>
        public void SetPoint(int point)
        {
            Point = point;
            Point = Math.Max(Point, 0);
        }

        /// <summary>
        /// Returns a fresh dictionary on each call, and subclasses add their own keys to it. Their
        /// key names must not repeat these three: a repeat makes Add throw, and the catch then
        /// keeps only the keys added so far.
        /// </summary>
        public virtual Dictionary<string, object> Serialize()
        {
            /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
            Dictionary<string, object> diccionary = new Dictionary<string, object>();

            try
            {
                diccionary.Add(keyRaceNumber, RaceNumber);
                diccionary.Add(keyWinNumber, WinNumber);
                diccionary.Add(keyPoint, Point);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }

            return diccionary;
        }

        /// <summary>
        /// A missing key resets its value to 0 rather than keeping the current one.
        /// </summary>
        public virtual void Deserialize(DataAccesser accesser)
        {
            try
            {
                RaceNumber = accesser.GetInt(keyRaceNumber, 0);
                WinNumber = accesser.GetInt(keyWinNumber, 0);
                Point = accesser.GetInt(keyPoint, 0);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }
        }
    }

    /// <summary>
    /// 履歴情報 : 今週
    /// </summary>
    public class WeekRecord : Record
    {
        /// <summary>
        /// The constructor fills this with five RaceRecords; Deserialize replaces the array with
        /// one sized by the stored count.
        /// </summary>
        public RaceRecord[] raceRecords;
        /// <summary>
        /// Saved and restored together with the record.
        /// </summary>
        public string header = string.Empty;
        /// <summary>
        /// Serialize and Deserialize do not touch groupId, so it keeps whatever value it has in
        /// memory.
        /// </summary>
        public int groupId = -1;

        /// <summary>
        /// Default number of races for a new week.
        /// </summary>
        private static int WINFIVE_RACE_MAX = 5;
        private static string keyRaceRecordNumber = "keyRaceRecordNumber";
        private static string keyRaceRecord = "keyRaceRecord";
        private static string keyHeader = "keyHeader";

        /// <summary>
        /// raceRecords has no initializer and is always null when the constructor runs, so this
        /// check always passes and every slot gets a fresh RaceRecord.
        /// </summary>
        public WeekRecord()
        {
            if (raceRecords == null)
            {
                raceRecords = new RaceRecord[WINFIVE_RACE_MAX];
                for (int i = 0; i < WINFIVE_RACE_MAX; ++i)
                {
                    raceRecords[i] = new RaceRecord();
                }
            }
        }

        /// <summary>
        /// Copies each race's reserved trophy into its shown slot, skipping null entries.
        /// </summary>
        public void SwapTrophy()
        {
            if (raceRecords != null)
            {
                for (int i = 0; i < raceRecords.Length; ++i)
                {
                    if (raceRecords[i] == null)
                    {
                        continue;
                    }
                    raceRecords[i].SwapTrophy();
                }
            }
        }

        /// <summary>
        /// 各レースの合計を再計算する
        /// </summary>
        public void Calculation()
        {
            // Only RaceNumber and WinNumber are totalled; Point keeps whatever was set before.
            // Every raceRecords entry must be non-null here. For example, races with RaceNumber 3
            // and 2 and WinNumber 1 and 0 give totals of 5 and 1.
            RaceNumber = 0;
            WinNumber = 0;

            for (int i = 0; i < raceRecords.Length; ++i)
            {
                RaceNumber += raceRecords[i].RaceNumber;
                WinNumber += raceRecords[i].WinNumber;
            }
        }

        public override Dictionary<string, object> Serialize()
        {
            /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
            Dictionary<string, object> diccionary = base.Serialize();

            try
            {
                if (raceRecords != null)
                {
                    // Writes the count first, then each race dictionary under keyRaceRecord plus
                    // its index.
                    diccionary.Add(keyRaceRecordNumber, raceRecords.Length);
                    for (int i = 0; i < raceRecords.Length; ++i)
                    {
                        diccionary.Add(keyRaceRecord + i.ToString(), raceRecords[i].Serialize());
                    }
                }

                diccionary.Add(keyHeader, header);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }

            return diccionary;
        }

        public override void Deserialize(DataAccesser accesser)
        {
            try
            {
                base.Deserialize(accesser);

                // The array is rebuilt only when one already exists, which the constructor
                // ensures. Each slot gets a fresh RaceRecord, filled only when its accessor is
                // non-null.
                if (raceRecords != null)
                {
                    int number = accesser.GetInt(keyRaceRecordNumber, 18);

                    raceRecords = new RaceRecord[number];
                    for (int i = 0; i < raceRecords.Length; ++i)
                    {
                        raceRecords[i] = new RaceRecord();
                        DataAccesser raceRecordAccesser = accesser.GetAccesser(keyRaceRecord + i.ToString());
                        if (raceRecordAccesser != null)
                        {
                            raceRecords[i].Deserialize(raceRecordAccesser);
                        }
                    }
                }

                // A missing header becomes an empty string.
                header = accesser.GetString(keyHeader, string.Empty);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }
        }

        /// <summary>
        /// One race of the week. It holds per-horse records, horse-number slots, and a two-slot
        /// trophy buffer: slot 0 is the trophy read by GetTrophyType, and slot 1 is a reserved
        /// value that SwapTrophy copies into slot 0.
        /// </summary>
        public class RaceRecord : Record
        {
            /// <summary>
            /// 各項目のインデックスは、そのままバッファに連番で格納されている
            /// </summary>
            private const int DATE = 0;             /// 日付
            /// <summary>
            /// These are positions in the dot-separated string read by SetInfomation, so that
            /// string needs at least five fields; with fewer, the indexing throws.
            /// </summary>
            private const int RACE_NUMBER = 1;      /// 参加レースの総数
            private const int WIN_NUMBER = 2;       /// 当選レースの総数
            private const int JP = 3;               /// 今レースで獲得したJP数
            private const int TROPHY = 4;           /// 今レースで獲得したトロフィーの獲得情報

            /// <summary>
            /// Umaban and horseRecords both get eighteen slots here, but Deserialize can resize
            /// them from stored counts. The null checks that follow each new always pass.
            /// </summary>
            public RaceRecord()
            {
                Umaban = new int[18];
                horseRecords = new HorseRecord[18];
                if (horseRecords != null)
                {
                    for (int j = 0; j < horseRecords.Length; ++j)
                    {
                        horseRecords[j] = new HorseRecord();
                    }
                }

                TrophyTypes = new int[BUFFER_MAX];
                if (TrophyTypes != null)
                {
                    for (int j = 0; j < TrophyTypes.Length; ++j)
                    {
                        TrophyTypes[j] = 0;
                    }
                }

                // -1 marks that SetUmaban has read no race id yet and that Calculation has
                // computed no next-trophy target yet.
                RaceId = -1;
                NextTrophyPoint = -1;
            }

            /// <summary>
            /// Indexes into TrophyTypes: BUFFER_DEFAULT is the slot read by GetTrophyType,
            /// BUFFER_RESERVE is the slot written by SetReserveTrophy, and BUFFER_MAX is the buffer
            /// length.
            /// </summary>
            private static int BUFFER_DEFAULT = 0;
            private static int BUFFER_RESERVE = 1;
            private static int BUFFER_MAX = 2;

            private static string keyHorseRecordNumber = "keyHorseRecordNumber";
            private static string keyHorseRecord = "keyHorseRecord";
            private static string keyTrophyTypes = "keyTrophyTypes";
            private static string keyRaceId = "keyRaceId";
            private static string keyUmabanNumber = "keyUmabanNumber";
            private static string keyUmaban = "keyUmaban";
            private static string keyNextTrophyPoint = "keyNextTrophyPoint";

            /// <summary>
            /// SetRank and SetPoint index this array by field position in their input strings.
            /// </summary>
            public HorseRecord[] horseRecords;
            /// <summary>
            /// Filled by SetUmaban; slots it does not reach hold -1 after it runs.
            /// </summary>
            public int[] Umaban;
            public int[] TrophyTypes;

            public int RaceId
            {
                get;
                protected set;
            }

            public int NextTrophyPoint
            {
                get;
                protected set;
            }

            /// <summary>
            /// Treats trophy values as ordered, so holding a higher one counts as holding every
            /// lower one, and NONE never counts. Either slot can satisfy the check: with slot 0 at
            /// 2 and slot 1 at 3, a type of 3 that is not NONE fails the first test and passes the
            /// second.
            /// </summary>
            public bool IsTrophyHaved(int nTrophyType)
            {
                if (nTrophyType == (int)TrophyTextureController.TrophyType.NONE)
                {
                    return false;
                }

                if (nTrophyType <= TrophyTypes[BUFFER_DEFAULT])
                {
                    return true;
                }

                // 最終結果の場合は取得状態をみる
                if (nTrophyType <= TrophyTypes[BUFFER_RESERVE])
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// 各馬の獲得Pの合計を再計算する
            /// </summary>
            public void Calculation(int raceNumber)
            {
                // Point is rebuilt as the sum of all horse points, replacing any value set by
                // SetInfomation or Deserialize.
                Point = 0;
                if (horseRecords != null)
                {
                    for (int i = 0; i < horseRecords.Length; ++i)
                    {
                        Point += horseRecords[i].Point;
                    }
                }

                Debug.Log("RaceRecord Point : " + Point);

                // If the settings chain is missing, the method asserts and returns with Point
                // already updated but NextTrophyPoint unchanged. NextTrophyPoint is also unchanged
                // when the common table is null.
                if (CommonObject.Instance == null ||
                    CommonObject.Instance.GameInformation == null ||
                    CommonObject.Instance.GameInformation.WinFiveData == null ||
                    CommonObject.Instance.GameInformation.WinFiveData.WinFiveSettings == null)
                {
                    Assertion.Assert(false);
                    return;
                }

                GameInfo gameInfo = CommonObject.Instance.GameInformation;
                WinFiveSettingsTable table = gameInfo.WinFiveData.WinFiveSettings;
                WinFiveCommonTable common = table.GetCommonTable();

                // 次のトロフィー利用のために、獲得Pをセットしておく
                if (common != null)
                {
                    // 直近のトロフィーが何かを調べて、
                    // 10.payoutConfigの値を見て次のトロフィーを獲得するためのPがいくつか調べておく
                    // 	・直近のトロフィーが取得していない場合は、ブロンズを算出する
                    // 　・すでにプラチナを取得している場合は、必要ポイントは-1にする

                    int nextTrophyIndex = 2 + TrophyTypes[BUFFER_RESERVE];

                    // The next target is looked up with an index 2 above the reserved trophy
                    // value. Once that index passes MAX_TYPE there is no further target, and -1 is
                    // stored.
                    if (nextTrophyIndex <= (int)TrophyTextureController.TrophyType.MAX_TYPE)
                    {
                        // The setting ids for the current server time are indexed by raceNumber,
                        // so raceNumber must fall within that array.
                        int[] id = gameInfo.WinFiveData.WinFiveSchedule.GetSettingID(gameInfo.BaseTime.ServerNow);
                        // Reads the threshold stored under the computed index cast to ValueIntKey,
                        // subtracts the points already earned and floors the result at zero. For
                        // example, a threshold of 500 with Point 320 leaves 180, while Point 600
                        // gives 0.
                        NextTrophyPoint = common.GetInt(id[raceNumber], (WinFiveCommonTable.ValueIntKey)nextTrophyIndex);
                        NextTrophyPoint -= Point;
                        NextTrophyPoint = System.Math.Max(NextTrophyPoint, 0);
                    }
                    else
                    {
                        NextTrophyPoint = -1;
                    }
                }
            }

            public int GetTrophyType()
            {
                return TrophyTypes[BUFFER_DEFAULT];
            }

            public void SwapTrophy()
            {
                TrophyTypes[BUFFER_DEFAULT] = TrophyTypes[BUFFER_RESERVE];
            }

            public void SetReserveTrophy(int trophyType)
            {
                TrophyTypes[BUFFER_RESERVE] = trophyType;
            }

            /// <summary>
            /// True when the shown and reserved trophies match, which is the state right after
            /// SwapTrophy.
            /// </summary>
            public bool IsEqualsTrophy()
            {
                if (TrophyTypes[BUFFER_DEFAULT] != TrophyTypes[BUFFER_RESERVE])
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// 日付、レース総数、獲得数、Jp数、トロフィー情報を設定する
            /// </summary>
            /// <param name="str"></param>
            public void SetInfomation(string str, bool bPerformance)
            {
                // A null or empty string changes nothing. Fields that fail to parse keep their old
                // values, and the date field is only logged. For "d.10.3.250.2" the result is
                // RaceNumber 10, WinNumber 3, Point 250 and reserved trophy 2; Point is assigned
                // without SetPoint's zero clamp.
                string[] strArray = Split(str);
                if (strArray != null)
                {
                    Debug.Log("date:" + strArray[DATE]);

					// num is reused for every field; each property is assigned only inside its own
					// TryParse success branch.
					int num = 0;
					if (int.TryParse(strArray[RACE_NUMBER], out num))
					{
						RaceNumber = num;
					}
					if (int.TryParse(strArray[WIN_NUMBER], out num))
					{
						WinNumber = num;
					}
					if (int.TryParse(strArray[JP], out num))
					{
						Point = num;
					}
					if (int.TryParse(strArray[TROPHY], out num))
					{
						SetReserveTrophy(num);
						// With bPerformance false, the new trophy is shown at once. With it true,
						// slot 0 keeps the previous trophy until a later SwapTrophy, and
						// IsEqualsTrophy reports the pending difference.
						if (bPerformance == false)
						{
							SwapTrophy();
						}
					}
                }
            }

            /// <summary>
            /// Resets every horse-number slot to -1, then reads the first field as RaceId and packs
            /// the remaining parseable fields into Umaban from index 0. Bad fields are skipped
            /// without leaving gaps, so "7.3.x.12" gives RaceId 7 and Umaban 3, 12, with the rest
            /// at -1. The string must not hold more parseable numbers after the id than Umaban has
            /// slots.
            /// </summary>
            public void SetUmaban(string str)
            {
                // まずは、Umabanを初期化
                for (int k = 0; k < Umaban.Length; ++k)
                {
                    Umaban[k] = -1;
                }

                string[] strArray = Split(str);
                if (strArray != null)
                {
                    int num = 0;
                    int i = 0;
                    // 先頭は参加レースのRACE_ID
                    if (int.TryParse(strArray[i], out num))
                    {
                        RaceId = num;
                        // If the first field does not parse, RaceId keeps its old value and i
                        // stays 0; the loop then retries that field, fails again and skips it.
                        ++i;
                    }

                    int j = 0;
                    for (; i < strArray.Length; ++i)
                    {
                        if (int.TryParse(strArray[i], out num))
                        {
                            Umaban[j] = num;
                            ++j;
                        }
                    }
                }
            }

            /// <summary>
            /// Unlike SetUmaban, each field goes to the horse at the same position, so an
            /// unparseable field leaves a gap instead of shifting later values. The string must not
            /// have more fields than horseRecords has entries.
            /// </summary>
            public void SetRank(string str)
            {
                string[] strArray = Split(str);
                if (strArray != null)
                {
                    int i = 0;
                    int num = 0;
                    for (; i < strArray.Length; ++i)
                    {
                        if (!int.TryParse(strArray[i], out num))
                        {
                            continue;
                        }
                        horseRecords[i].SetBestRankFromConnection(num);
                    }
                }
            }

            /// <summary>
            /// Sets each horse's point by field position, clamped at zero by HorseRecord.SetPoint.
            /// This string overload does not touch the race's own Point, which Calculation rebuilds
            /// from these values.
            /// </summary>
            public void SetPoint(string str)
            {
                string[] strArray = Split(str);
                if (strArray != null)
                {
                    int i = 0;
                    int num = 0;
                    for (; i < strArray.Length; ++i)
                    {
                        if (!int.TryParse(strArray[i], out num))
                        {
                            continue;
                        }
                        horseRecords[i].SetPoint(num);
                    }
                }
            }

            /// <summary>
            /// 指定馬を変更した場合の期待値を返す
            /// </summary>
            /// <param name="nHorseNo"></param>
            /// <param name="nPoint"></param>
            /// <returns></returns>
            public int CalculationPoint(int nHorseNo, int nPoint)
            {
				Debug.Log("Calculation Point:" + Point);
                // Sums every horse's point, using nPoint for horse nHorseNo only when it is
                // higher, and changes no stored value. With points 100 and 50, nHorseNo 1 and
                // nPoint 80 give 180, while nPoint 30 gives 150. An nHorseNo outside the array
                // never equals i, so the plain total is returned.
                int nPointCalc = 0;
                for (int i = 0; i < horseRecords.Length; ++i)
                {
                    // 選択馬の期待値が現状を上回っている場合は加算した値が現在の期待値となってしまうため
                    // その状態で加算すると2重カウントとなる。
                    if (nHorseNo == i && horseRecords[nHorseNo].Point < nPoint)
                    {
                        nPointCalc += nPoint;
						Debug.Log("nHorseNo:" + nHorseNo + ", nPoint:" + nPoint + ", horseRecords.Point:" + horseRecords[nHorseNo].Point);
                    }
                    else
                    {
                        nPointCalc += horseRecords[i].Point;
						Debug.Log("horseRecords[ " + i + " ].Point:" + horseRecords[i].Point);
                    }
                }

                return nPointCalc;
            }

            public override Dictionary<string, object> Serialize()
            {
                /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
                Dictionary<string, object> diccionary = base.Serialize();

                try
                {
                    if (horseRecords != null)
                    {
                        // The horse count is stored so Deserialize can size the array. TrophyTypes
                        // below gets no count key because Deserialize always reads BUFFER_MAX
                        // entries.
                        diccionary.Add(keyHorseRecordNumber, horseRecords.Length);
                        for (int i = 0; i < horseRecords.Length; ++i)
                        {
                            diccionary.Add(keyHorseRecord + i.ToString(), horseRecords[i].Serialize());
                        }
                    }

                    if (TrophyTypes != null)
                    {
                        for (int i = 0; i < TrophyTypes.Length; ++i)
                        {
                            diccionary.Add(keyTrophyTypes + i.ToString(), TrophyTypes[i]);
                        }
                    }

                    diccionary.Add(keyRaceId, RaceId);

                    if (Umaban != null)
                    {
                        // Umaban gets a count key because its length is taken from the data on
                        // load.
                        diccionary.Add(keyUmabanNumber, Umaban.Length);
                        for (int i = 0; i < Umaban.Length; ++i)
                        {
                            diccionary.Add(keyUmaban + i.ToString(), Umaban[i]);
                        }
                    }

                    diccionary.Add(keyNextTrophyPoint, NextTrophyPoint);
                }
                catch (Exception e)
                {
                    Assertion.AssertMessage(false, "Exception e:" + e.Message);
                }

                return diccionary;
            }

            public override void Deserialize(DataAccesser accesser)
            {
                try
                {
                    base.Deserialize(accesser);

                    // The stored horse count decides the new array length. Each slot starts fresh
                    // and is filled only when its accessor is non-null.
                    int number = accesser.GetInt(keyHorseRecordNumber, 18);
                    horseRecords = new HorseRecord[number];
                    for (int i = 0; i < horseRecords.Length; ++i)
                    {
                        horseRecords[i] = new HorseRecord();
                        DataAccesser horseRecordAccesser = accesser.GetAccesser(keyHorseRecord + i.ToString());
                        if (horseRecordAccesser != null)
                        {
                            horseRecords[i].Deserialize(horseRecordAccesser);
                        }
                    }

                    // Always two slots; a missing key becomes NONE.
                    TrophyTypes = new int[BUFFER_MAX];
                    for (int i = 0; i < TrophyTypes.Length; ++i)
                    {
                        TrophyTypes[i] = accesser.GetInt(keyTrophyTypes + i.ToString(), (int)TrophyTextureController.TrophyType.NONE);
                    }

                    RaceId = accesser.GetInt(keyRaceId, -1);

                    // A missing count yields an empty Umaban array.
                    int Umabannumber = accesser.GetInt(keyUmabanNumber, 0);
                    Umaban = new int[Umabannumber];
                    for (int i = 0; i < Umabannumber; ++i)
                    {
                        Umaban[i] = accesser.GetInt(keyUmaban + i.ToString(), -1);
                    }

                    // A missing value falls back to -1, the same marker the constructor uses.
                    NextTrophyPoint = accesser.GetInt(keyNextTrophyPoint, -1);
                }
                catch (Exception e)
                {
                    Assertion.AssertMessage(false, "Exception e:" + e.Message);
                }
            }
 
            /// <summary>
            /// Point total and best finishing position for one horse in a race. Its SetPoint and
            /// AddPoint never leave Point below zero.
            /// </summary>
            public class HorseRecord
            {
                public HorseRecord()
                {
                    Point = 0;
                    BestRank = 0;
                }

                private static string keyPoint = "keyPoint";
                private static string keyBestRank = "keyBestRank";

                public int Point
                {
                    get;
                    protected set;
                }

                public int BestRank
                {
                    get;
                    protected set;
                }

                public void SetPoint(int point)
                {
                    Point = point;
                    Point = Math.Max(Point, 0);
                }

                /// <summary>
                /// Adds, then clamps: a Point of 30 followed by AddPoint(-50) ends at 0.
                /// </summary>
                public void AddPoint(int point)
                {
                    Point += point;
                    Point = Math.Max(Point, 0);
                }

                /// <summary>
                /// Stores the value as received, without the +1 shift or the best-only comparison
                /// that SetBestRank applies.
                /// </summary>
                public void SetBestRankFromConnection(int rank)
                {
                    BestRank = rank;
                }

                /// <summary>
                /// With BestRank 0 and rank 2, the result is 3. A later rank 4 gives 5, which is
                /// not below 3, so 3 stays; rank 0 then gives 1 and replaces it.
                /// </summary>
                public void SetBestRank(int rank)
                {
                    // ベスト着順の初期値対応
                    // ベスト着順の初期値は0で、着順の結果は0が最初の値なので、
                    // ベスト着順はインクリメントした値をもつ。
                    // また着順の値は後ろから大きくなっていく。（数字が小さいほうが、着順が良い馬）
                    if (BestRank == 0)
                    {
                        // ベスト着順を記録していない場合は、記録
                        BestRank = rank + 1;
                    }
                    else if (rank + 1 < BestRank)
                    {
                        // ベスト着順を記録しており、値が以前のベストの情報を更新している場合のみ記録
                        BestRank = rank + 1;
                    }
                }

                /// <summary>
                /// Each horse gets its own dictionary, so its keyPoint does not clash with the
                /// race-level keyPoint.
                /// </summary>
                public virtual Dictionary<string, object> Serialize()
                {
                    /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
                    Dictionary<string, object> diccionary = new Dictionary<string, object>();

                    try
                    {
                        diccionary.Add(keyPoint, Point);
                        diccionary.Add(keyBestRank, BestRank);
                    }
                    catch (Exception e)
                    {
                        Assertion.AssertMessage(false, "Exception e:" + e.Message);
                    }

                    return diccionary;
                }

                public virtual void Deserialize(DataAccesser accesser)
                {
                    try
                    {
                        // Missing keys reset to 0, and Point read here bypasses the zero clamp.
                        Point = accesser.GetInt(keyPoint, 0);
                        BestRank = accesser.GetInt(keyBestRank, 0);

                    }
                    catch (Exception e)
                    {
                        Assertion.AssertMessage(false, "Exception e:" + e.Message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 履歴情報 : 累積情報
    /// </summary>
    public class AccumulationRecord : Record
    {
        /// <summary>
        /// Field positions in the string read by SetInfomation, which therefore needs at least
        /// eight fields. The four trophy positions feed SetHoldNumber.
        /// </summary>
        protected enum DataOrder
        {
            RACE_NUMBER = 0,      /// 参加レースの総数
            WIN_NUMBER = 1,       /// 当選レースの総数
            JP = 2,               /// 今レースで獲得したJP数
            RANK = 3,             /// ランク
            BRONZE_TROPHY = 4,    /// 今レースで獲得したブロンズトロフィーの総数
            SILVER_TROPHY = 5,    /// 今レースで獲得したシルバートロフィーの総数
            GOLD_TROPHY = 6,      /// 今レースで獲得したゴールドトロフィーの総数
            PLATINUM_TROPHY = 7,  /// 今レースで獲得したプラチナシルバートロフィーの総数
        }

        public AccumulationRecord()
        {
            title = string.Empty;
            // Rank -1 marks that no rank has been read; Deserialize uses the same default.
            Rank = -1;

            // trophyHoldNumber has no initializer, so this check always passes and the array gets
            // TROPHY_TYPE_MAX zeroed counts.
            if (trophyHoldNumber == null)
            {
                trophyHoldNumber = new int[(int)TrophyTextureController.TROPHY_TYPE_MAX];
            }
        }

        private static string keyTitle = "keyTitle";
        private static string keyRank = "keyRank";
        private static string keyTrophyHoldNumber = "keyTrophyHoldNumber";
        private static string keyTrophyHold = "keyTrophyHold";

        /// <summary>
        /// Deserialize replaces this array with one sized by the stored count, which is empty when
        /// the key is missing.
        /// </summary>
        private int[] trophyHoldNumber;

        public string title
        {
            get;
            protected set;
        }

        public int Rank
        {
            get;
            protected set;
        }

        //現在の週から見ても有効なデータかチェック
        public virtual bool IsValid()
        {
            // The base record never counts as current; MonthRecord and YearRecord override this to
            // compare against the server clock.
            return false;
        }

        public void SetHoldNumber(TrophyTextureController.TrophyType type, int num)
        {
            // Types below zero, or at MAX_TYPE and above, assert and are ignored. A valid type is
            // used as the array index through its int value.
            if (type < 0 || TrophyTextureController.TrophyType.MAX_TYPE <= type)
            {
                Assertion.Assert(false);
                return;
            }
            trophyHoldNumber[(int)type] = num;
        }

        /// <summary>
        /// Returns the internal array itself, so a caller that writes into it changes this record
        /// and what the next Serialize saves.
        /// </summary>
        public int[] GetHoldNumber()
        {
            return trophyHoldNumber;
        }

        public void SetTitle(string title)
        {
            this.title = title;
        }

        public void SetRank(int rank)
        {
            this.Rank = rank;
        }

        /// <summary>
        /// 今週:グループRACE参加レース数、WIN5当選数、獲得Pの情報
        /// 月、年:レース参加数、WIN5当選数、獲得P、ランクの情報
        /// を設定
        /// </summary>
        /// <param name="str"></param>
        public virtual void SetInfomation(string str)
        {
            // A null or empty string changes nothing, fields that fail to parse keep their old
            // values, and Point is assigned without the zero clamp. Unlike
            // RaceRecord.SetInfomation, this string has no date field, so the race count sits at
            // position 0.
            string[] strArray = Split(str);
            if (strArray != null)
            {
                int num = 0;
                if (int.TryParse(strArray[(int)DataOrder.RACE_NUMBER], out num))
                {
                    RaceNumber = num;
                }
                if (int.TryParse(strArray[(int)DataOrder.WIN_NUMBER], out num))
                {
                    WinNumber = num;
                }
                if (int.TryParse(strArray[(int)DataOrder.JP], out num))
                {
                    Point = num;
                }
                if (int.TryParse(strArray[(int)DataOrder.RANK], out num))
                {
                    Rank = num;
                }
                if (int.TryParse(strArray[(int)DataOrder.BRONZE_TROPHY], out num))
                {
                    SetHoldNumber(TrophyTextureController.TrophyType.BRONZE, num);
                }
                if (int.TryParse(strArray[(int)DataOrder.SILVER_TROPHY], out num))
                {
                    SetHoldNumber(TrophyTextureController.TrophyType.SILVER, num);
                }
                if (int.TryParse(strArray[(int)DataOrder.GOLD_TROPHY], out num))
                {
                    SetHoldNumber(TrophyTextureController.TrophyType.GOLD, num);
                }
                if (int.TryParse(strArray[(int)DataOrder.PLATINUM_TROPHY], out num))
                {
                    SetHoldNumber(TrophyTextureController.TrophyType.PLATINUM, num);
                }
            }
        }

        public override Dictionary<string, object> Serialize()
        {
            /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
            Dictionary<string, object> diccionary = base.Serialize();

            try
            {
                diccionary.Add(keyTitle, title);
                diccionary.Add(keyRank, Rank);

                // The array length is stored so the load can size the array before reading the
                // indexed entries.
                diccionary.Add(keyTrophyHoldNumber, trophyHoldNumber.Length);
                for (int i = 0; i < trophyHoldNumber.Length; ++i)
                {
                    diccionary.Add(keyTrophyHold + i.ToString(), trophyHoldNumber[i]);
                }
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }

            return diccionary;
        }

        public override void Deserialize(DataAccesser accesser)
        {
            try
            {
                base.Deserialize(accesser);
                // A missing title becomes empty, and a missing rank becomes -1.
                title = accesser.GetString(keyTitle, string.Empty);

                Rank = accesser.GetInt(keyRank, -1);

                int number = accesser.GetInt(keyTrophyHoldNumber, 0);
                trophyHoldNumber = new int[number];
                for (int i = 0; i < trophyHoldNumber.Length; ++i)
                {
                    trophyHoldNumber[i] = accesser.GetInt(keyTrophyHold + i.ToString(), 0);
                }
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }
        }
    }

    /// <summary>
    /// 月間情報
    /// </summary>
    public class MonthRecord : AccumulationRecord
    {
        /// <summary>
        /// Year and Month start at 0, which cannot equal the server's year, so a fresh record is
        /// not valid.
        /// </summary>
        public MonthRecord()
        {
            Month = 0;
            Year = 0;
        }

        /// <summary>
        /// These keys go into the same dictionary as the AccumulationRecord and Record keys, so
        /// their strings must differ from those.
        /// </summary>
        protected static string keyYear = "keyYear";
        protected static string keyMonth = "keyMonth";

        public int Month
        {
            get;
            protected set;
        }

        public int Year
        {
            get;
            protected set;
        }

        //現在の週から見ても有効なデータかチェック
        public override bool IsValid()
        {
            // Reads the server clock through the shared CommonObject chain without null checks, so
            // calling this before that chain exists throws. A record for the same month in a
            // different year is not valid.
            DateTime serverNow = CommonObject.Instance.GameInformation.BaseTime.ServerNow;
            //有効かどうかで章を点けるかはずれるかを判断する
            //そのために　月、年　とそれぞれ　内容が分かれているのでこの形にさせてもらった
            if (Year == serverNow.Year && Month == serverNow.Month)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void SetYear(int y)
        {
            Year = y;
        }

        public void SetMonth(int m)
        {
            Month = m;
        }

        /// <summary>
        /// Adds nothing to the base parsing; Year and Month come only from SetYear, SetMonth or
        /// Deserialize.
        /// </summary>
        public override void SetInfomation(string str)
        {
            base.SetInfomation(str);
        }

        public override Dictionary<string, object> Serialize()
        {
            /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
            Dictionary<string, object> diccionary = base.Serialize();

            try
            {
                diccionary.Add(keyMonth, Month);
                diccionary.Add(keyYear, Year);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }

            return diccionary;
        }

        public override void Deserialize(DataAccesser accesser)
        {
            try
            {
                base.Deserialize(accesser);
                // A missing month or year becomes 0, which makes IsValid return false.
                Month = accesser.GetInt(keyMonth, 0);
                Year = accesser.GetInt(keyYear, 0);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }
        }
    }

    /// <summary>
    /// 年間情報
    /// </summary>
    public class YearRecord : AccumulationRecord
    {
        public YearRecord()
        {
            Year = 0;
        }

        protected static string keyYear = "keyYear";

        public int Year
        {
            get;
            protected set;
        }

        //現在の週から見ても有効なデータかチェック
        public override bool IsValid()
        {
            // Compares only the year, so any month of the current server year counts. The clock
            // access is unguarded, as in MonthRecord.IsValid.
            DateTime serverNow = CommonObject.Instance.GameInformation.BaseTime.ServerNow;

            //有効かどうかで章を点けるかはずれるかを判断する
            //そのために　月、年　とそれぞれ　内容が分かれているのでこの形にさせてもらった
            if (Year == serverNow.Year)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Parsing is left entirely to the base; Year is set only by SetYear or Deserialize.
        /// </summary>
        public override void SetInfomation(string str)
        {
            base.SetInfomation(str);
        }

        public void SetYear(int y)
        {
            Year = y;
        }

        public override Dictionary<string, object> Serialize()
        {
            /// diccionaryに登録してmsgpackでシリアライズして、配列として出力
            Dictionary<string, object> diccionary = base.Serialize();

            try
            {
                diccionary.Add(keyYear, Year);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }

            return diccionary;
        }

        public override void Deserialize(DataAccesser accesser)
        {
            try
            {
                base.Deserialize(accesser);
                // A missing year becomes 0, which never matches the server year.
                Year = accesser.GetInt(keyYear, 0);
            }
            catch (Exception e)
            {
                Assertion.AssertMessage(false, "Exception e:" + e.Message);
            }
        }
    }
}
