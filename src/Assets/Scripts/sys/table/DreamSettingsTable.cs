/*
 * Loads the dream-race settings table into one Element per record, and builds a race card from a
 * chosen record. Store walks the 71 column names in keyArray in order and sorts each column into
 * the int, float or string array of an Element. As a result, the ValueIntKey, ValueFloatKey and
 * ValueStrKey indices follow column order, with the other two kinds skipped. Setup sizes
 * raceElementArray for the listed horses plus the player's horse, places the player in a random
 * slot, and deals the listed horses into the remaining slots at random. GetHorseID and GetFH read
 * raceElementArray rather than the records, so they need Setup to have run first.
 */
using UnityEngine;

/// <summary>
/// 夢レース
/// DreamSettings.txt解析クラス.
/// </summary>
public class DreamSettingsTable : RaceSettingsTable
{
    /// <summary>
    /// One slot per gate number, at index umaban - 1. It is created by CreateRaceElementArray in
    /// Setup and filled there with the player's horse and the listed horses.
    /// </summary>
    protected RaceElement[] raceElementArray;                       // 実際に使う配列
    /// <summary>
    /// レコード要素クラス.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Each array is sized by its key enum's Max: 49 ints, 19 floats and 3 strings. Together
        /// these equal the 71 columns in keyArray, and Store fills them in column order.
        /// </summary>
        public int[] valueIntArray = new int[(int)ValueIntKey.Max];
        public float[] valueFloatArray = new float[(int)ValueFloatKey.Max];
        public string[] valueStrArray = new string[(int)ValueStrKey.Max];

		/// <summary>
		/// Gate number of the player's horse for this record. It stays -1 until Store draws one,
		/// and Setup draws it again for the record it sets up.
		/// </summary>
		public int Umaban = -1;
		public int horseId = -1;

        /// <summary>
        /// Column names in file order. Store indexes this array with LocalValueKey values, so an
        /// entry inserted here shifts every later column. It then needs matching changes in
        /// LocalValueKey and in the ValueIntKey, ValueFloatKey or ValueStrKey enum for its type.
        /// </summary>
        public static string[] keyArray =
        {
            "MasterID",
            "RaceDataID",
            "RaceName",
            "STEP",
            "DifficultyFH",
            "CommentID",
            "Race_BGM_Filename",
            "GoalAfter_BGM_Filename",
            "ExpRate",
            "DegreeOfFatigue",
            "BabaState",
            "Weather",
            "Category",
            "Sex",
            "Foot",
            "Ability",
            "PrizeID",
            "HorseID01",    // FHと相関係
            "Odds01",
            "FH01",
            "HorseID02",    // FHと相関係
            "Odds02",
            "FH02",
            "HorseID03",    // FHと相関係
            "Odds03",
            "FH03",
            "HorseID04",    // FHと相関係
            "Odds04",
            "FH04",
            "HorseID05",    // FHと相関係
            "Odds05",
            "FH05",
            "HorseID06",    // FHと相関係
            "Odds06",
            "FH06",
            "HorseID07",    // FHと相関係
            "Odds07",
            "FH07",
            "HorseID08",    // FHと相関係
            "Odds08",
            "FH08",
            "HorseID09",    // FHと相関係
            "Odds09",
            "FH09",
            "HorseID10",    // FHと相関係
            "Odds10",
            "FH10",
            "HorseID11",    // FHと相関係
            "Odds11",
            "FH11",
            "HorseID12",    // FHと相関係
            "Odds12",
            "FH12",
            "HorseID13",    // FHと相関係
            "Odds13",
            "FH13",
            "HorseID14",    // FHと相関係
            "Odds14",
            "FH14",
            "HorseID15",    // FHと相関係
            "Odds15",
            "FH15",
            "HorseID16",    // FHと相関係
            "Odds16",
            "FH16",
            "HorseID17",    // FHと相関係
            "Odds17",
            "FH17",
            "HorseID18",    // FHと相関係
            "Odds18",
            "FH18"
        };


        /// <summary>
        /// 解放.
        /// </summary>
        public void Release()
        {
            // After this the Element cannot be read, because the record getters index these arrays
            // directly.
            valueIntArray = null;
            valueFloatArray = null;
            valueStrArray = null;
        }
    }

    /// <summary>
    /// Indices into valueFloatArray: ExpRate, then Odds01 to Odds18. This is the same order the
    /// float columns take in keyArray, since Store fills float slots one after another.
    /// </summary>
    public enum ValueFloatKey
    {
        ExpRate = 0,        //経験値倍率。１０倍で表現（＝１０００を返した場合は、１００倍）マイナス値=不正値.
        Odds01,
        Odds02,
        Odds03,
        Odds04,
        Odds05,
        Odds06,
        Odds07,
        Odds08,
        Odds09,
        Odds10,
        Odds11,
        Odds12,
        Odds13,
        Odds14,
        Odds15,
        Odds16,
        Odds17,
        Odds18,
        Max,
    }

    /// <summary>
    /// Column positions within keyArray, used only while loading. localHorseID01 = 17 and the
    /// entries after it step through the HorseID, Odds and FH triplets, so KEY_MAX comes out at 71,
    /// the length of keyArray.
    /// </summary>
    private enum LocalValueKey
    {
        KEY_START = 0,
        localMasterID = 0,
        localRaceDataID = 1,
        localRaceName = 2,
        localSTEP = 3,
        localDifficultyFH = 4,
        localCommentID = 5,
        localRace_BGM_Filename = 6,
        localGoalAfter_BGM_Filename = 7,
        localExpRate = 8,
        localDegreeOfFatigue = 9,
        localBabaState = 10,
        localWeather = 11,
        localCategory = 12,
        localSex = 13,
        localFoot = 14,
        localAbility = 15,
        localPrizeID = 16,
        localHorseID01 = 17,    // FHと相関係
		localOdds01,
        localFH01,
        localHorseID02,    // FHと相関係
		localOdds02,
        localFH02,
        localHorseID03,    // FHと相関係
		localOdds03,
        localFH03,
        localHorseID04,    // FHと相関係
		localOdds04,
        localFH04,
        localHorseID05,    // FHと相関係
		localOdds05,
        localFH05,
        localHorseID06,    // FHと相関係
		localOdds06,
        localFH06,
        localHorseID07,    // FHと相関係
		localOdds07,
        localFH07,
        localHorseID08,    // FHと相関係
		localOdds08,
        localFH08,
        localHorseID09,    // FHと相関係
		localOdds09,
        localFH09,
        localHorseID10,    // FHと相関係
		localOdds10,
        localFH10,
        localHorseID11,    // FHと相関係
		localOdds11,
        localFH11,
        localHorseID12,    // FHと相関係
		localOdds12,
        localFH12,
        localHorseID13,    // FHと相関係
		localOdds13,
        localFH13,
        localHorseID14,    // FHと相関係
		localOdds14,
        localFH14,
        localHorseID15,    // FHと相関係
		localOdds15,
        localFH15,
        localHorseID16,    // FHと相関係
		localOdds16,
        localFH16,
        localHorseID17,    // FHと相関係
		localOdds17,
        localFH17,
        localHorseID18,    // FHと相関係
		localOdds18,
        localFH18,
		KEY_MAX
    };

    /// <summary>
    /// Indices into valueIntArray, in the order the int columns appear once the float and string
    /// columns are removed. The explicit Weather = 7 and HorseID01 = 13 match the counts that
    /// ordering produces, and Max is 49.
    /// </summary>
    public enum ValueIntKey
    {
        MasterID = 0,
        RaceDataID,
        STEP,
        DifficultyFH,       //ステップアップなら、前走の FH
        CommentID,
        DegreeOfFatigue,
        BabaState,	        // 馬場状態　0=良　1=稍重　2=重　3=不良
        Weather = 7,           // 天候　	0=晴　1=陰　2=雨　3=雪　4=曇夜　5=雨夜　6=雪夜
        Category,     //レースカテゴリー　1=新馬、2=未勝利、3=1勝・500万クラス　4=2勝・1000万クラス　5=3勝以上・2000万クラス　6=オープン　9＝無条件
        Sex,          //性別　1=牝馬フリー　2=牝馬限定　3=牡馬フリー　4=牡馬限定　9=性別限定なし
        Foot,         //外回り フラグ　1=フラグオン（外回り）0=フラグOFF（内回り）
        Ability,          // 進行能力補正　0〜9　デフォルトは5を入れてください！
        PrizeID,          // 賞金補正ID　0が無い場合はマスターデータの賞金をそのまま使う
        /// <summary>
        /// From here each horse takes two int slots, HorseIDnn then FHnn, because its Odds column
        /// goes to the float array. So HorseIDnn is 13 + 2*(nn-1); for example, HorseID03 = 17.
        /// </summary>
        HorseID01 = 13,    // FHと相関係
        FH01,
        HorseID02,    // FHと相関係
        FH02,
        HorseID03,    // FHと相関係
        FH03,
        HorseID04,    // FHと相関係
        FH04,
        HorseID05,    // FHと相関係
        FH05,
        HorseID06,    // FHと相関係
        FH06,
        HorseID07,    // FHと相関係
        FH07,
        HorseID08,    // FHと相関係
        FH08,
        HorseID09,    // FHと相関係
        FH09,
        HorseID10,    // FHと相関係
       	FH10,
        HorseID11,    // FHと相関係
        FH11,
        HorseID12,    // FHと相関係
        FH12,
        HorseID13,    // FHと相関係
        FH13,
        HorseID14,    // FHと相関係
        FH14,
        HorseID15,    // FHと相関係
        FH15,
        HorseID16,    // FHと相関係
        FH16,
        HorseID17,    // FHと相関係
        FH17,
        HorseID18,    // FHと相関係
        FH18,
        Max,
    };

    /// <summary>
    /// Indices into valueStrArray, in the order RaceName, Race_BGM_Filename and
    /// GoalAfter_BGM_Filename appear in keyArray.
    /// </summary>
    public enum ValueStrKey
    {
        RaceName = 0,
        Race_BGM_Filename,
        GoalAfter_BGM_Filename,
        Max,
    };

    /// <summary>
    /// One Element per record, replaced as a whole by Store. It starts empty so the getters take
    /// their empty-table path before loading, and Release sets it to null.
    /// </summary>
    protected Element[] elements = new Element[0];

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public DreamSettingsTable()
        : base()
    {}

    /// <summary>
    /// table name.
    /// </summary>
    public static string NameTable = "DreamSettings";

	/// <summary>
	/// 登録
	/// </summary>
    protected override bool Store(DictionaryAccesser accesser)
    {
        // Looks up the DreamSettings table and then its record list. If either is missing,
        // elements is left as it was and false is returned.
        DataAccesser tableAccesser = accesser.GetAccesser(NameTable);

        if (tableAccesser != null)
        {
            DataAccesser recordAccesser = tableAccesser.GetAccesser(NameRecord);

            if (recordAccesser != null)
            {
                // Column positions read as floats. Every column not in this list or in stringType
                // is read as an int.
                int[] floatType =
                {
                    (int)LocalValueKey.localExpRate,
                    (int)LocalValueKey.localOdds01,
                    (int)LocalValueKey.localOdds02,
                    (int)LocalValueKey.localOdds03,
                    (int)LocalValueKey.localOdds04,
                    (int)LocalValueKey.localOdds05,
                    (int)LocalValueKey.localOdds06,
                    (int)LocalValueKey.localOdds07,
                    (int)LocalValueKey.localOdds08,
                    (int)LocalValueKey.localOdds09,
                    (int)LocalValueKey.localOdds10,
                    (int)LocalValueKey.localOdds11,
                    (int)LocalValueKey.localOdds12,
                    (int)LocalValueKey.localOdds13,
                    (int)LocalValueKey.localOdds14,
                    (int)LocalValueKey.localOdds15,
                    (int)LocalValueKey.localOdds16,
                    (int)LocalValueKey.localOdds17,
                    (int)LocalValueKey.localOdds18,
                };
                int[] stringType =
                {
                    (int)LocalValueKey.localRaceName,
                    (int)LocalValueKey.localRace_BGM_Filename,
                    (int)LocalValueKey.localGoalAfter_BGM_Filename,
                };

				// 要素数取得
				int childCount = recordAccesser.GetChildCount();
				
				// 要素数でインスタンス生成
				elements = new Element[childCount];
				
				for (int i = 0; i < childCount; i++)
				{
					// エレメントを生成し、レコードに格納しておく
					Element element = new Element();

                    // j, k and l are the next free slots in the int, float and string arrays. Each
                    // advances only when a column of its type is stored, so after the loop they
                    // reach 49, 19 and 3.
                    int j = 0, k = 0, l = 0;

                    // Walks all 71 columns in keyArray order. For example, column 8 (ExpRate) goes
                    // to float slot 0, column 9 (DegreeOfFatigue) goes to int slot 5, and column
                    // 17 (HorseID01) goes to int slot 13.
                    for (int val = 0; val < (int)LocalValueKey.KEY_MAX; val++)
                    {
                        // Marks a column already stored as a float or string, so it is not stored
                        // again as an int.
                        bool iscontinue = false;
                        
                        for (int six = 0; six < floatType.Length; six++)
                        {
                            if (val == floatType[six])
                            {
                                element.valueFloatArray[k]
                                    = recordAccesser.GetFloat(i, Element.keyArray[val], 0.0f);
                                k++;
                                iscontinue = true;
                                break;
                            }
                        }

                        if (iscontinue) { continue; }
                        
                        for (int six = 0; six < stringType.Length; six++)
                        {
                            if (val == stringType[six])
                            {
                                element.valueStrArray[l]
                                    = recordAccesser.GetString(i, Element.keyArray[val], string.Empty);
                                l++;
                                iscontinue = true;
                                break;
                            }
                        }

                        if (iscontinue) { continue; }
                        
						// Any column not listed in floatType or stringType lands here, with 0
						// passed as GetInt's default. A new column added to keyArray is therefore
						// read as an int unless it is also added to one of those lists.
						element.valueIntArray[j]
                            = recordAccesser.GetInt(i, Element.keyArray[val], 0);
                        j++;
                    }

                    // elements[i] holds record i, so the record index every getter takes is the
                    // row position in the table.
                    elements[i] = element;
				}
                // 馬番の割り振りはすべてのレース設定の読み込み終わったあと（読み込み時にやりたかったけど）
                for(int i=0; i<childCount; i++)
                {
                    // GetMaxEntry is this record's horse count plus one. Int Random.Range excludes
                    // its upper bound, so with 8 listed horses temp_max is 9 and Umaban is drawn
                    // from 1 to 8.
                    int temp_max = GetMaxEntry(i);
                    elements[i].Umaban = UnityEngine.Random.Range(1, temp_max);
                }
				// Returns true once the table is found and parsed, even if it has zero records.
				return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Dumps each record as three lines: its int, float and string arrays, each comma-separated in
	/// key order. An empty or released table gives only the header line.
	/// </summary>
	public override string ToString()
	{
		string retstr = "[" + NameTable + "]\n";
		
		if ((elements != null) && (0 < elements.Length))
		{
            for (int no = 0; no < elements.Length; no++)
			{
				Element element = elements[no];

				retstr += "Int : ";
				for (int j = 0; j < (int)ValueIntKey.Max; j++)
				{
					retstr += string.Empty + element.valueIntArray[j];
					if ((j + 1) < (int)ValueIntKey.Max)
					{
						retstr += ",";
					}
				}
				retstr += "\n";
				
				retstr += "Float : ";
				for (int j = 0; j < (int)ValueFloatKey.Max; j++)
				{
					retstr += string.Empty + element.valueFloatArray[j];
					if ((j + 1) < (int)ValueFloatKey.Max)
					{
						retstr += ",";
					}
				}
				retstr += "\n";
				
				retstr += "String : ";
				for (int j = 0; j < (int)ValueStrKey.Max; j++)
				{
					retstr += string.Empty + element.valueStrArray[j];
					if ((j + 1) < (int)ValueStrKey.Max)
					{
						retstr += ",";
					}
				}
				retstr += "\n";
            }
		}
		return retstr;
	}

    /// <summary>
    /// 要素レース名の取得.
    /// </summary>
	/// <returns></returns>
	public string GetRaceName(int elementsNo)
	{
		// An out-of-range index asserts and returns an empty string, as does an empty or released
		// table.
		if ((elements != null) && (0 < elements.Length))
		{
            if ((elementsNo < 0) || (elements.Length <= elementsNo))
            {
                Assertion.Assert(false);
                return string.Empty;
            }
            
            return elements[elementsNo].valueStrArray[(int)ValueStrKey.RaceName];
		}
		return string.Empty;
    }

    /// <summary>
    /// セットup.
    /// </summary>
    public override void Setup(int currentNo)
    {
        // currentNo is the record index. -1 asserts and returns before raceElementArray is
        // touched.
        if (currentNo == -1)
        {
            Assertion.Assert(false);
            return;
        }

        // 夢マスターデータから
        // 出走馬を馬IDで参照する為の枠を生成しておく
        int horseNum = GetHorseEntryNumber(currentNo);
        // The lottery below treats a slot whose GetId() is negative as free.
        CreateRaceElementArray(horseNum + 1, ref raceElementArray);     // 夢の出走馬数 + プレイヤー愛馬

        // プレイヤー愛馬の枠番（Umaban）をランダムに割り振る.
        elements[currentNo].Umaban = UnityEngine.Random.Range(0, (horseNum + 1)) + 1;
        raceElementArray[elements[currentNo].Umaban - 1].SetId(GetUserHorseID(),false);
        Debug.Log("player raceElementArray[" + (elements[currentNo].Umaban - 1) + "] = " + GetUserHorseID());

        // Slot keys for each listed horse. Index i pairs HorseIDnn here with FHnn in
        // Horse_FH_Keys.
        ValueIntKey[] Horse_ID_Keys =
        {
            ValueIntKey.HorseID01,
            ValueIntKey.HorseID02,
            ValueIntKey.HorseID03,
            ValueIntKey.HorseID04,
            ValueIntKey.HorseID05,
            ValueIntKey.HorseID06,
            ValueIntKey.HorseID07,
            ValueIntKey.HorseID08,
            ValueIntKey.HorseID09,
            ValueIntKey.HorseID10,
            ValueIntKey.HorseID11,
            ValueIntKey.HorseID12,
            ValueIntKey.HorseID13,
            ValueIntKey.HorseID14,
            ValueIntKey.HorseID15,
            ValueIntKey.HorseID16,
            ValueIntKey.HorseID17,
            ValueIntKey.HorseID18,
        };
        
        ValueIntKey[] Horse_FH_Keys =
        {
            ValueIntKey.FH01,
            ValueIntKey.FH02,
            ValueIntKey.FH03,
            ValueIntKey.FH04,
            ValueIntKey.FH05,
            ValueIntKey.FH06,
            ValueIntKey.FH07,
            ValueIntKey.FH08,
            ValueIntKey.FH09,
            ValueIntKey.FH10,
            ValueIntKey.FH11,
            ValueIntKey.FH12,
            ValueIntKey.FH13,
            ValueIntKey.FH14,
            ValueIntKey.FH15,
            ValueIntKey.FH16,
            ValueIntKey.FH17,
            ValueIntKey.FH18,
        };
        
        if (elements.Length <= currentNo) { Assertion.Assert(false); }
        Element el = elements[currentNo];

        // hid and fh are parallel lists of the first horseNum listed horses. They are only ever
        // removed from at the same index, so each id keeps its own FH.
        System.Collections.Generic.List<int> hid
            = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> fh
            = new System.Collections.Generic.List<int>();
        
        // horseNumに指定されている分だけ、馬IDを読み込む
        for (int i = 0; i < horseNum; i++)  // 出走頭数分 追加処理
        {
            hid.Add(el.valueIntArray[(int)Horse_ID_Keys[i]]);
            fh.Add(el.valueIntArray[(int)Horse_FH_Keys[i]]);
        }

        // 抽選処理：空いている枠に出走馬をランダムに割り振る
        int d = 0;
        int n = 0;
        int i1 = 0;

        // d counts horses placed and n walks the slots; the loop stops once all horseNum horses
        // are placed. Example: with 3 horses and the player at Umaban 2, slots 0, 2 and 3 are
        // filled from the lists and slot 1 is skipped.
        for (; d < horseNum; n++)
        {
            // Stops the walk instead of indexing past the last slot.
            if (raceElementArray.Length <= n) { Assertion.Assert(false); break; }
            // A slot with an id of zero or more is taken, which includes the player's slot set
            // above.
            if (0 <= raceElementArray[n].GetId()) { continue; }
            
            // Picks a random remaining horse. The int Range excludes hid.Count, so i1 is always a
            // valid index into both lists.
            i1 = UnityEngine.Random.Range(0, hid.Count);
            
            raceElementArray[n].SetId(hid[i1]);
            raceElementArray[n].SetFH(fh[i1]);

            hid.RemoveAt(i1);
            fh.RemoveAt(i1);

            d++;
        }

        // 確認用デバッグ
        Debug.Log("DreamSettingsTable : call Setup");
        // Logs each slot's card flag and id so the draw can be checked.
        for (int i = 0; i < raceElementArray.Length; i++)
        {
            Debug.Log("raceEntryArray[" + i + "] = ("
                      + raceElementArray[i].IsCard() + ", "
                      + raceElementArray[i].GetId()
                      + ")\n");
        }
        
        // The base setup and then SetupRaceInfo run after raceElementArray has been filled.
        base.Setup(currentNo);
        
        SetupRaceInfo(currentNo);
    }

    /// <summary>
    /// 解放.
    /// </summary>
    public override void Release()
    {
        // Releases each record's arrays and nulls the array, then lets the base class release its
        // own state. Afterwards the record getters take their empty-table branches.
        if ((elements != null) && (0 < elements.Length))
        {
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i].Release();
                elements[i] = null;
            }
            
            elements = null;
        }

        base.Release();
    }
    
	/// <summary>
	/// Get int.
	/// </summary>
	public int GetInt(int elementNo, ValueIntKey arrayNo)
	{
		// Returns -1 when no records are loaded. Otherwise it reads the key's slot in
		// valueIntArray for the given record.
		if ((elements != null) && (0 < elements.Length))
		{
			if ((elementNo < 0) || (elements.Length <= elementNo))
			{
                Assertion.Assert(false);
            }
			
			if (((int)arrayNo < 0) || ((int)ValueIntKey.Max <= (int)arrayNo))
			{
				Assertion.Assert(false);
			}

			return elements[elementNo].valueIntArray[(int)arrayNo];
		}
		return -1;
	}

    /// <summary>
    /// Get int.
    /// </summary>
    public int GetInt(ValueIntKey arrayNo)
    {
        // Always reads the first record; returns -1 when none are loaded.
        if ((elements != null) && (0 < elements.Length))
        {
            if (((int)arrayNo < 0) || ((int)ValueIntKey.Max <= (int)arrayNo))
            {
                Assertion.Assert(false);
            }
            
            return elements[0].valueIntArray[(int)arrayNo];
        }
        return -1;
    }


    /// <summary>
    /// 要素レースIDの取得.
    /// </summary>
	/// <returns></returns>
	public override int GetRaceID(int elementsNo)
	{
		// Same result as GetInt(elementsNo, ValueIntKey.RaceDataID), with -1 for an empty table.
		if ((elements != null) && (0 < elements.Length))
		{
			if ((elementsNo < 0) || (elements.Length <= elementsNo))
			{
                Assertion.Assert(false);
            }
            
            return GetInt(elementsNo, ValueIntKey.RaceDataID);
		}

		return -1;
    }

    /// <summary>
    /// 最大エントリ数の取得
    /// </summary>
    public override int GetMaxEntry(int elementsNo)
    {
        // The field size is the listed horses plus one for the player's horse; for example, 7
        // listed ids give 8. Returns 0 for an empty table or a bad index.
        if ((elements != null) && (0 < elements.Length))
        {
            if ((elementsNo < 0) || (elements.Length <= elementsNo))
            {
                Assertion.Assert(false);
                return 0;
            }

            return GetHorseEntryNumber(elementsNo) + 1;
        }
        
        return 0;
    }

	private int GetHorseEntryNumber(int elementsNo)
	{
		// Counts the HorseID01 to HorseID18 slots holding an id of zero or more, since a negative
		// id marks an empty slot. Setup reads slots 01 up to this count, so listed horses are
		// expected to fill the lowest-numbered slots.
		if ((elements != null) && (0 < elements.Length))
		{
			if ((elementsNo < 0) || (elements.Length <= elementsNo))
			{
                Assertion.Assert(false);
                return 0;
            }

            ValueIntKey[] Horse_ID_Keys =
            {
                ValueIntKey.HorseID01,
                ValueIntKey.HorseID02,
                ValueIntKey.HorseID03,
                ValueIntKey.HorseID04,
                ValueIntKey.HorseID05,
                ValueIntKey.HorseID06,
                ValueIntKey.HorseID07,
                ValueIntKey.HorseID08,
                ValueIntKey.HorseID09,
                ValueIntKey.HorseID10,
                ValueIntKey.HorseID11,
                ValueIntKey.HorseID12,
                ValueIntKey.HorseID13,
                ValueIntKey.HorseID14,
                ValueIntKey.HorseID15,
                ValueIntKey.HorseID16,
                ValueIntKey.HorseID17,
                ValueIntKey.HorseID18,
            };
            
            int enterNum = 0;

            Element el = elements[elementsNo];
            
            for (int j = 0; j < Horse_ID_Keys.Length; j++)
            {
                if (0 <= el.valueIntArray[(int)Horse_ID_Keys[j]])
                { enterNum++; }
            }
            
            return enterNum;
		}
		return 0;
    }

    /// <summary>
    /// Horseのユーザー枠番の取得.
    /// </summary>
    public override int GetUserUmaban(int elementsNo)
    {
        // Returns the Umaban drawn in Store or, for a record that has been set up, in Setup.
        // elementsNo must be a valid record index.
        if ((elements != null) && (0 < elements.Length))
        {
            return elements[elementsNo].Umaban;
        }
        
        return 0;
    }

    /// <summary>
    /// Horseの枠番から馬のIDを取得.
    /// </summary>
    public override int GetHorseID(int elementsNo, int number)
    {
        // 枠番から馬のIDを取得してくる
        if ((number -1 < 0) || (raceElementArray.Length <= number - 1))
        {
            Assertion.Assert(false);
        }

        // number is a 1-based gate number mapped to slot number - 1, and elementsNo is not used. A
        // card slot's id goes through GetHorseIDToCardID; any other slot's id is returned as
        // stored.
        if (raceElementArray != null)
        {
            if (raceElementArray[number - 1].IsCard())
            {
                return GetHorseIDToCardID(raceElementArray[number - 1].GetId());
            }
            else
            {
                return raceElementArray[number - 1].GetId();
            }
        }
        return 0;
    }

	/// <summary>
	/// Gets the weather.
	/// </summary>
	/// <returns>The weather.</returns>
    protected override int GetWeather(int elementsNo)
	{
		// Returns the record's Weather code, or -1 for an empty table.
		if ((elements != null) && (0 < elements.Length))
		{
			if ((elementsNo < 0) || (elements.Length <= elementsNo))
			{
				Assertion.Assert(false);
			}
            return elements[elementsNo].valueIntArray[(int)ValueIntKey.Weather];
		}
		return -1;
	}

    /// <summary>
    /// 要素の逆算レーティング.
    /// </summary>
	/// <returns></returns>
	public override int GetDifficulty(int elementsNo)
	{
		if ((elements != null) && (0 < elements.Length))
		{
			if ((elementsNo < 0) || (elements.Length <= elementsNo))
			{
                Assertion.Assert(false);
                return 0;
            }

            // DifficultyFH holds an FH value, which GetDifficultyFromFH turns into a difficulty.
            int fh = GetDifficultyFH(elementsNo);

            // FHから逆算
            return GetDifficultyFromFH(fh);
		}
		return 0;
	}

	/// <summary>
	/// Get the BGM.
	/// </summary>
	/// <returns></returns>
	public override string GetInRaceBGMFilename()
	{
		if ((elements != null) && (0 < elements.Length))
		{
			// The record index comes from GameInformation.GetDataID() rather than a parameter, so
			// CommonObject and its GameInformation must exist. Otherwise this asserts and returns
			// an empty string.
			if (SingletonMonoBehaviour<CommonObject>.Instance == null ||
			    SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			int dataID = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();
            return elements[dataID].valueStrArray[(int)ValueStrKey.Race_BGM_Filename];
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Get the BGM.
	/// </summary>
	/// <returns></returns>
	public override string GetRaceResultBGMFilename()
	{
		if ((elements != null) && (0 < elements.Length))
		{
			if (SingletonMonoBehaviour<CommonObject>.Instance == null ||
			    SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			// Uses the same record lookup as GetInRaceBGMFilename, but reads the goal-after BGM
			// name.
			int dataID = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();
			return elements[dataID].valueStrArray[(int)ValueStrKey.GoalAfter_BGM_Filename];
		}
		return string.Empty;
	}

    /// <summary>
    /// 要素賞金のIDを取得.
    /// </summary>
	/// <returns></returns>
	public override int GetPrize(int elementsNo)
	{
		if ((elements != null) && (0 < elements.Length))
		{
            // Returns the raw PrizeID column. elementsNo must be a valid record index, as it is
            // not checked here.
            return elements[elementsNo].valueIntArray[(int)ValueIntKey.PrizeID];
		}
		return -1;
	}

    /// <summary>
    /// Gets the state of the ba ba.
    /// </summary>
    /// <returns>The ba ba state.</returns>
    protected override int GetBabaState(int elementsNo)
    {
        if ((elements != null) && (0 < elements.Length))
        {
            if ((elementsNo < 0) || (elements.Length <= elementsNo))
            {
                Assertion.Assert(false);
                return -1;
            }
            return elements[elementsNo].valueIntArray[(int)ValueIntKey.BabaState];
		}
		return -1;
    }

    // 経験値倍率
    public override float GetExpRate(int elementsNo)
    {
        if ((elements != null) && (0 < elements.Length))
        {
            if ((elementsNo < 0) || (elements.Length <= elementsNo))
            {
                Assertion.Assert(false);
                return 0;
            }
            // Returns 0 for an empty table or a bad index.
            return elements[elementsNo].valueFloatArray[(int)ValueFloatKey.ExpRate];
        }
        return 0;
    }

    // 要素レーティングの取得
    public override int GetDifficultyFH(int elementsNo)
    {
        if ((elements != null) && (0 < elements.Length))
        {
            if ((elementsNo < 0) || (elements.Length <= elementsNo))
            {
                Assertion.Assert(false);
                return 0;
            }
            // A bad index has already asserted and returned 0 above, before this read.
            int fh = GetInt(elementsNo, ValueIntKey.DifficultyFH);
            return fh;
        }
        return 0;
    }

    /// <summary>
    /// Gets the length.
    /// </summary>
    public override int GetLength()
	{
		// Number of records loaded; 0 before Store, after Release, or for an empty table.
		if ((elements != null) && (0 < elements.Length))
		{
            return elements.Length;
        }
		return 0;
    }

    /// <summary>
    /// 指定した枠番から選手権レーティングを返す.
    /// </summary>
    public override int GetFH(int elementsNo, int umaban)
    {
        if (elements != null)
        {
            if ((umaban - 1 < 0) || (raceElementArray.Length <= umaban - 1))
            {
                Assertion.Assert(false);
                return 0;
            }
            // FH comes from the slot Setup filled, not from the record's FH columns, so it follows
            // the random draw. elementsNo is not used.
            return raceElementArray[umaban - 1].FH;
        }
        
		return 0;
    }
}
