/*
 * Loads the TitleSettings race table, one Element per race record, with each record's seventy-one
 * columns split into int, float and string arrays, and builds the starting grid for a chosen race.
 * Store fills elements and gives each record a random Umaban. Setup then places the player's horse
 * in a random slot of raceElementArray and fills the other slots with the record's listed horses
 * in random order, each keeping its own FH. The RaceSettingsTable overrides answer from the record
 * fields (race ID, difficulty, weather, BGM names, prize) or, for GetHorseID and GetFH, from the
 * grid, so those two only make sense after Setup. LocalValueKey gives the column order used for
 * loading, while ValueIntKey, ValueFloatKey and ValueStrKey give the slot order inside the packed
 * arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TrackDS;
using Solnenix;

//================================================================
// TitleSettings
//================================================================
public class TitleSettingsTable : RaceSettingsTable 
{
	public static string NameTable = "TitleSettings";

    /// <summary>
    /// The starting grid built by Setup, one slot per gate, where the index is the gate number
    /// minus one; it is null until Setup creates it.
    /// </summary>
    protected RaceElement[] raceElementArray;

    /// <summary>
    /// Starts empty rather than null, so the getters return their defaults before Store has run.
    /// </summary>
    protected Element[] elements = new Element[0];

    //----------------------------------------
    // 値を格納
    protected override bool Store( DictionaryAccesser accesser )
    {
        DataAccesser dataAccesser = accesser.GetAccesser( NameTable );
        if ( dataAccesser != null )
        {
            DataAccesser recordsAccesser = dataAccesser.GetAccesser( BaseTable.NameRecord );
            if ( recordsAccesser != null )
            {
                // Column positions read as floats: the experience rate plus the eighteen odds
                // columns, nineteen in all, which matches ValueFloatKey.Max.
                int[] floatIndexArray = new int[]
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

                // Column positions read as strings, three in all, which matches ValueStrKey.Max;
                // every other column, forty-nine of the seventy-one, is read as an int.
                int[] stringIndexArray = new int[]
                {
                    (int)LocalValueKey.localRaceName,
                    (int)LocalValueKey.localRace_BGM_Filename,
                    (int)LocalValueKey.localGoalAfter_BGM_Filename,
                };

                int numChild = recordsAccesser.GetChildCount();
                elements = new Element[numChild];
                for ( int i = 0; i < numChild; ++i )
                {
                    Element element = new Element();
                    // Each type keeps its own write cursor, so a column's slot is its position
                    // minus the number of earlier columns of other types. For example,
                    // localHorseID01 is column 17, and RaceName, the two BGM names and ExpRate
                    // come before it, so it lands in valueIntArray[13], which is
                    // ValueIntKey.HorseID01; localFH01 at column 19 also skips Odds01 and lands in
                    // slot 14.
                    int inIndex = 0;
                    int fIndex = 0;
                    int strIndex = 0;
                    for ( int n = 0; n < (int)LocalValueKey.KEY_MAX; ++n )
                    {
                        bool bFresult = false;
                        // Float columns are checked first, then string columns; the shared flag
                        // sends a matched column straight to the next iteration so it is not
                        // stored as an int as well.
                        for ( int j = 0; j < floatIndexArray.Length; ++j )
                        {
                            if( n == floatIndexArray[ j ] )
                            {
                                element.valueFloatArray[ fIndex ] = recordsAccesser.GetFloat( i, Element.keyArray[n] );
                                ++fIndex;
                                bFresult = true;
                                break;
                            }
                        }

                        if( bFresult )
                        {
                            continue;
                        }

                        for ( int j = 0; j < stringIndexArray.Length; ++j )
                        {
                            if( n == stringIndexArray[ j ] )
                            {
                                element.valueStrArray[ strIndex ] = recordsAccesser.GetString( i, Element.keyArray[n] );
                                ++strIndex;
                                bFresult = true;
                                break;
                            }
                        }

                        if( bFresult )
                        {
                            continue;
                        }

                        element.valueIntArray[ inIndex ] = recordsAccesser.GetInt( i, Element.keyArray[n] );
                        ++inIndex;
                    }

                    elements[i] = element;
                }

                // ランダムに枠を設定する。
                for ( int i = 0; i < numChild; ++i )
                {
                    // GetMaxEntry is the count of filled HorseID slots plus one, and Unity's
                    // integer Random.Range excludes its upper bound, so the gate drawn runs from 1
                    // to that count plus one; a record with 7 horses gets 1 to 8. Setup draws this
                    // value again for the race it prepares.
                    int maxEntry = GetMaxEntry( i );
                    elements[i].Umaban = UnityEngine.Random.Range( 1, maxEntry + 1 );
                }
                return true;
            }
        }
        return false;
    }

    //----------------------------------------
    // 文字列化
    public override string ToString()
    {
        // Prints each record as three lines, one per packed array in slot order, rather than in
        // record column order.
        string str = "[" + NameTable + "]\n";
        if ( elements!=null && 0<elements.Length )
        {
            for ( int i=0; i<elements.Length; ++i )
            {
                Element element = elements[i];
                str += "Int" + " : ";
                for ( int n=0; n<(int)ValueIntKey.Max; ++n )
                {
                    str += string.Empty + element.valueIntArray[n];
                    if ( n+1<(int)ValueIntKey.Max ) 
                    {
                        str +=",";
                    }
                }
                str += "\n";

                str += "Float" + " : ";
                for ( int n=0; n<(int)ValueFloatKey.Max; ++n )
                {
                    str += string.Empty + element.valueFloatArray[n];
                    if ( n+1<(int)ValueFloatKey.Max )
                    {
                        str +=",";
                    }
                }

                str += "\n";
                str += "String" + " : ";
                for ( int n=0; n<(int)ValueStrKey.Max; ++n )
                {
                    str += string.Empty + element.valueStrArray[n];
                    if ( n+1<(int)ValueStrKey.Max ) 
                    {
                        str +=",";
                    }
                }

                str += "\n";
            }
        }
        return str;
    }

    // ------------------------------------------------
    // 有効なデータを選択する。
    public override void Setup( int currentNo )
    {
        if( currentNo == -1 )
        {
            Assertion.Assert( false );
        }

        // Counts the HorseID slots that hold a non-negative ID; the grid gets one extra slot for
        // the player's horse, so 7 listed horses give 8 slots.
        int numHorse = GetHorseEntryNumber( currentNo );

        // 配列領域の生成
        CreateRaceElementArray( numHorse + 1, ref raceElementArray );

        // 0から始まる配列
        elements[ currentNo ].Umaban = UnityEngine.Random.Range( 0, numHorse  + 1) + 1;

        // The draw gives a gate from 1 to numHorse + 1 and overwrites the value Store drew, and
        // the player's ID goes into slot Umaban - 1; with 7 listed horses the player lands in one
        // of slots 0 to 7.
        raceElementArray[ elements[ currentNo ].Umaban - 1 ].SetId( GetUserHorseID(), false );

        Debug.Log( "player raceElementArray[" + ( elements[ currentNo ].Umaban - 1 ) + "] = " + GetUserHorseID() );

        //プレイヤー以外のデータ配列
        ValueIntKey[] waitIDArray = {ValueIntKey.HorseID01, ValueIntKey.HorseID02, ValueIntKey.HorseID03,
        ValueIntKey.HorseID04, ValueIntKey.HorseID05, ValueIntKey.HorseID06, ValueIntKey.HorseID07, ValueIntKey.HorseID08,
        ValueIntKey.HorseID09, ValueIntKey.HorseID10, ValueIntKey.HorseID11, ValueIntKey.HorseID12, ValueIntKey.HorseID13,
        ValueIntKey.HorseID14, ValueIntKey.HorseID15, ValueIntKey.HorseID16, ValueIntKey.HorseID17, ValueIntKey.HorseID18};

        // The ID and FH key lists share one order, so index i in each refers to the same listed
        // horse; the loop below reads the first numHorse entries of both.
        ValueIntKey[] waitFHArray = {ValueIntKey.FH01, ValueIntKey.FH02, ValueIntKey.FH03,
        ValueIntKey.FH04, ValueIntKey.FH05, ValueIntKey.FH06, ValueIntKey.FH07, ValueIntKey.FH08,
        ValueIntKey.FH09, ValueIntKey.FH10, ValueIntKey.FH11, ValueIntKey.FH12, ValueIntKey.FH13,
        ValueIntKey.FH14, ValueIntKey.FH15, ValueIntKey.FH16, ValueIntKey.FH17, ValueIntKey.FH18};

        if( elements.Length <= currentNo )
        {
            Assertion.Assert( false );
        }

        Element element2 = elements[ currentNo ];

        // Parallel lists of the NPC IDs and FH values not yet placed; entries are removed from
        // both at the same index, so each ID keeps its own FH.
        List<int> horseIDList = new List<int>();
        List<int> horseFHList = new List<int>();

        for ( int i = 0; i < numHorse; ++i )
        {
            horseIDList.Add( element2.valueIntArray[ (int)( waitIDArray[ i ] ) ] );
            horseFHList.Add( element2.valueIntArray[ (int)( waitFHArray[ i ] ) ] );
        }

        // usaban counts the NPC horses placed so far and Umaban walks the grid slots; the loop
        // ends once every counted horse has been placed.
        int usaban = 0;
        int Umaban = 0;
        int randValue = 0;

        // プレイヤー以外の枠を設定する。
        while( usaban < numHorse )
        {
            if( raceElementArray.Length <= Umaban )
            {
                Assertion.Assert( false );
                break;
            } 

            // A non-negative ID marks a taken slot, such as the player's, so the walk moves past
            // it without placing a horse.
            if( 0 <= raceElementArray[Umaban].GetId())
            {
                ++Umaban;
                continue;
            }
            // Picks one of the horses not yet placed; with 3 listed horses and the player at slot
            // 1, slot 0 draws from 3, slot 2 from the remaining 2, and slot 3 gets the last one.
            randValue = UnityEngine.Random.Range ( 0, horseIDList.Count );

            raceElementArray[Umaban].SetId(horseIDList[randValue]);
            raceElementArray[Umaban].SetFH(horseFHList[randValue]);
            horseIDList.RemoveAt(randValue);

            horseFHList.RemoveAt(randValue);
    
            ++usaban;
            ++Umaban;
        }

        // The base setup runs only after the whole grid has been filled.
        base.Setup( currentNo );
        // 設定が完了したら再度データを取得する
        SetupRaceInfo( currentNo );
    }

    /// <summary>
    /// After this, elements is null, so every getter guarded by the null check on elements returns
    /// its default.
    /// </summary>
    public override void Release()
    {
        if ( elements!=null && 0<elements.Length ) 
        {

            for ( int i=0; i<elements.Length; ++i )
            {
                elements[i].Release();
                elements[i] = null;
            }
            elements = null;
        }
        base.Release();
    }

    /// <summary>
    /// レース名
    /// </summary>
    /// <returns>レース名</returns>
    /// <param name="elementsNo">Elements no.</param>
    public string GetRaceName( int elementsNo )
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return string.Empty;
            }
           // Reads string slot 0, which Store fills from the RaceName column.
           return elements[elementsNo].valueStrArray[ (int)ValueStrKey.RaceName ];
        }
        return string.Empty;
    }

    /// <summary>
    /// 数値を指定して取得
    /// </summary>
    /// <param name="elementNo">Element no.</param>
    /// <param name="arrayNo">Array no.</param>
    public int GetInt( int elementNo, ValueIntKey arrayNo ) 
    {
        // An out-of-range record or key returns -1 after the assertion, the same value as a table
        // with no records.
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementNo<0 || elements.Length<=elementNo )
            {
                Assertion.Assert(false);
                return -1;
            }
            // 範囲外のキーを参照しているので、落とす
            if( arrayNo<0 || ValueIntKey.Max <= arrayNo )
            {
                Assertion.Assert(false);
                return -1;
            }
            return elements[elementNo].valueIntArray[ (int)arrayNo ];
        }
        return -1;
    }

    //----------------------------------------
    // 数値を指定して取得
    public int GetInt( ValueIntKey arrayNo )
    {
        // Reads from the first record only.
        if( elements!=null && 0<elements.Length ) 
        {
            // 範囲外のキーを参照しているので、落とす
            if( arrayNo<0 || ValueIntKey.Max <= arrayNo )
            {
                Assertion.Assert(false);
            }
            return elements[0].valueIntArray[ (int)arrayNo ];
        }
        return -1;
    }

    //------------------------------------------------
    // ID
    public override int GetRaceID( int elementsNo ) 
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if ( elementsNo<0 || elements.Length<=elementsNo ) 
            {
                Assertion.Assert(false);
                return -1;
            }
            // RaceDataID is int slot 1, filled from the second column.
            return (int)GetInt( elementsNo, ValueIntKey.RaceDataID );
        }
        return -1;
    }

    //----------------------------------------
    // 枠番
    public override int GetMaxEntry( int elementsNo )
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return 0;
            }
            // One more than the number of listed horses, leaving a gate for the player's horse.
            return GetHorseEntryNumber(elementsNo) + 1;
         }
        return 0;
    }

    //----------------------------------------
    // 出走馬の数
    private int GetHorseEntryNumber( int elementsNo ) 
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return 0;
            }

            // Counts every HorseID slot with a non-negative value, wherever it sits in the list,
            // so negative IDs mark empty entries; a record with HorseID01 to HorseID07 at 0 or
            // above and the rest at -1 gives 7.
            ValueIntKey[] waitHorseIDList = {ValueIntKey.HorseID01, ValueIntKey.HorseID02, ValueIntKey.HorseID03,
                ValueIntKey.HorseID04, ValueIntKey.HorseID05, ValueIntKey.HorseID06, ValueIntKey.HorseID07, ValueIntKey.HorseID08,
                ValueIntKey.HorseID09, ValueIntKey.HorseID10, ValueIntKey.HorseID11, ValueIntKey.HorseID12, ValueIntKey.HorseID13,
                ValueIntKey.HorseID14, ValueIntKey.HorseID15, ValueIntKey.HorseID16, ValueIntKey.HorseID17, ValueIntKey.HorseID18};

            int n = 0;
            Element element2 = elements[elementsNo];
            int Length = waitHorseIDList.Length;
            for( int i = 0; i < Length; ++i )
            {
                if( 0 <= element2.valueIntArray[ (int)(waitHorseIDList[ i ]) ] )
                {
                    ++n;
                }
            }

            return n;
        }
        return 0;
    }

    //----------------------------------------
    // ユーザーの馬の枠
    public override int GetUserUmaban( int elementsNo ) 
    {
        // Returns the gate last drawn for that record, first by Store and again by Setup for the
        // prepared race.
        if ( elements!=null && 0<elements.Length ) 
        {
            return elements[elementsNo].Umaban;
        }
        return 0;
    }

    //--------------------------------------------------------------------------------
    // Horse IDを取得する
    public override int GetHorseID( int elementsNo, int number ) 
    {
        // 範囲外指定のアサート
        if( number - 1 < 0 || raceElementArray.Length <= number - 1)
        {
            Assertion.Assert( false );
            return 0;
        }
        if( raceElementArray != null )
        {
            // number is a 1-based gate number mapped to slot number - 1; for an entry flagged as a
            // card, the stored ID is passed through GetHorseIDToCardID before it is returned.
            if( raceElementArray[number - 1].IsCard() )
            {
                return GetHorseIDToCardID( raceElementArray[number - 1].GetId() );
            }
            return raceElementArray[number - 1].GetId();
        }
        return 0;
    }

    protected override int GetBabaState( int elementsNo )
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return -1;
            }
           // BabaState is int slot 6, returned as the raw stored number; -1 means the table holds
           // no records or the index is bad.
           return (int)elements[elementsNo].valueIntArray[  (int)ValueIntKey.BabaState ];
        }
        return -1;
    }

    //--------------------------------------------------------------------------------
    // 天候（晴・曇・雨・雪）を取得する
    protected override int GetWeather( int elementsNo )
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return -1;
            }
           return (int)elements[elementsNo].valueIntArray[  (int)ValueIntKey.Weather ];
        }
        return -1;
    }

    //----------------------------------------
    // 難易度
    public override int GetDifficulty( int elementsNo )
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return 0;
            }
            // Difficulty is derived from the race's DifficultyFH value through the base class's
            // GetDifficultyFromFH.
            int fh = GetDifficultyFH( elementsNo );
            return GetDifficultyFromFH( fh );
        }
        return 0;
    }

    //----------------------------------------
    // 経験値倍率
    public override float GetExpRate( int elementsNo )
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return 0;
            }
            // ExpRate is float slot 0; 0 is returned for a table with no records or a bad index.
            return (float)elements[elementsNo].valueFloatArray[ (int)ValueFloatKey.ExpRate ];
        }
        return 0;
    }

    //----------------------------------------
    // 走るときのＢＧＭ
    public override string GetInRaceBGMFilename()
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if ( SingletonMonoBehaviour<CommonObject>.Instance == null ||  SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null )
            {
                Assertion.Assert(false);
                return string.Empty;
            }

            // テーブル番号
            int elementsNo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();

            // The record index comes from the shared game information's data ID, not from a
            // parameter, so this reads whichever race that object currently points to.
            return elements[elementsNo].valueStrArray[ (int)ValueStrKey.Race_BGM_Filename ];
        }
        return string.Empty;
    }

    //----------------------------------------
    // レース結果ＢＧＭ
    public override string GetRaceResultBGMFilename()
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if ( SingletonMonoBehaviour<CommonObject>.Instance == null ||  SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null )
            {
                Assertion.Assert(false);
                return string.Empty;
            }

            // テーブル番号
            int elementsNo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();

            // Uses the same lookup as the in-race BGM, taking the value loaded from the
            // GoalAfter_BGM_Filename column.
            return elements[elementsNo].valueStrArray[ (int)ValueStrKey.GoalAfter_BGM_Filename ];
        }
        return string.Empty;
    }

    // レースに勝利したときに獲得出来る融資資金
    public override int GetPrize(int elementsNo)
    {
        if( elements!=null && 0<elements.Length ) 
        {
            // Returns the raw PrizeID value stored for the race.
            return (int)(elements[elementsNo].valueIntArray[  (int)ValueIntKey.PrizeID ]);
        }
        return -1;
    }

    // レースの難易度(FH）
    public override int GetDifficultyFH(int elementsNo)
    {
        if( elements!=null && 0<elements.Length ) 
        {
            if( elementsNo<0 || elements.Length<=elementsNo )
            {
                Assertion.Assert(false);
                return 0;
            }
            // The value comes from int slot 3, loaded from the DifficultyFH column.
            int fh = GetInt( elementsNo, ValueIntKey.DifficultyFH );
            return fh;
        }
        return 0;
    }

    //------------------------------------------------
    // 長さを取得
    public override int GetLength() 
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            return elements.Length;
        }
        return 0;
    }

    //------------------------------------------------
    // FH取得
    public override int GetFH( int elementsNo, int umaban ) 
    {
        // The FH comes from the grid Setup built rather than from the record, so elementsNo plays
        // no part and umaban is the 1-based gate.
        if( elements != null )
        {
            // 範囲外のアサートチェック
            if( umaban - 1 < 0 || raceElementArray.Length <= umaban - 1)
            {
                Assertion.Assert( false );
                return 0;
            }
            return raceElementArray[umaban - 1].FH;
        }
        return 0;
    }

    //------------------------------------------------
    // キーと値のクラス
    public class Element 
    {
        // 変数
        public int[] valueIntArray = new int[ (int)ValueIntKey.Max ];
        /// <summary>
        /// Sized to 19 floats and 3 strings, alongside 49 ints, which matches the counts Store
        /// writes per type.
        /// </summary>
        public float[] valueFloatArray = new float[ (int)ValueFloatKey.Max ];
        public string[] valueStrArray = new string[ (int)ValueStrKey.Max ];

        /// <summary>
        /// Gate number drawn for this record; it stays -1 until Store draws one.
        /// </summary>
        public int Umaban = -1;
        public int horseId = -1;
        /// <summary>
        /// Column names in LocalValueKey order, seventy-one entries; Store looks up each column by
        /// the name at its position.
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
            "HorseID01",
            "Odds01",
            "FH01",
            "HorseID02",
            "Odds02",
            "FH02",
            "HorseID03",
            "Odds03",
            "FH03",
            "HorseID04",
            "Odds04",
            "FH04",
            "HorseID05",
            "Odds05",
            "FH05",
            "HorseID06",
            "Odds06",
            "FH06",
            "HorseID07",
            "Odds07",
            "FH07",
            "HorseID08",
            "Odds08",
            "FH08",
            "HorseID09",
            "Odds09",
            "FH09",
            "HorseID10",
            "Odds10",
            "FH10",
            "HorseID11",
            "Odds11",
            "FH11",
            "HorseID12",
            "Odds12",
            "FH12",
            "HorseID13",
            "Odds13",
            "FH13",
            "HorseID14",
            "Odds14",
            "FH14",
            "HorseID15",
            "Odds15",
            "FH15",
            "HorseID16",
            "Odds16",
            "FH16",
            "HorseID17",
            "Odds17",
            "FH17",
            "HorseID18",
            "Odds18",
            "FH18",
        };

        // 解放。
        public void Release()
        {
            // Any later read of these arrays through this Element will find null.
            valueIntArray = null;
            valueFloatArray = null;
            valueStrArray = null;
        }
    }

    // float型の配列を利用するキー
    public enum ValueFloatKey
    {
        /// <summary>
        /// Slots of valueFloatArray: ExpRate, then Odds01 to Odds18, in column order.
        /// </summary>
        ExpRate = 0,
        Odds01 = 1,
        Odds02 = 2,
        Odds03 = 3,
        Odds04 = 4,
        Odds05 = 5,
        Odds06 = 6,
        Odds07 = 7,
        Odds08 = 8,
        Odds09 = 9,
        Odds10 = 10,
        Odds11 = 11,
        Odds12 = 12,
        Odds13 = 13,
        Odds14 = 14,
        Odds15 = 15,
        Odds16 = 16,
        Odds17 = 17,
        Odds18 = 18,

        Max = Odds18 + 1,
    }

    // int型の配列を利用するキー
    public enum ValueIntKey
    {
        /// <summary>
        /// Slots of valueIntArray; the numbering closes the gaps left by the columns read as floats
        /// or strings, which is why HorseID01 is 13 here but 17 in LocalValueKey, and why the odds
        /// columns have no entry.
        /// </summary>
        MasterID = 0,
        RaceDataID = 1,
        STEP = 2,
        DifficultyFH = 3,
        CommentID = 4,
        DegreeOfFatigue = 5,
        BabaState = 6,
        Weather = 7,
        Category = 8,
        Sex = 9,
        Foot = 10,
        Ability = 11,
        PrizeID = 12,
        HorseID01 = 13,
        FH01 = 14,
        
        HorseID02 = 15,
        FH02 = 16,

        HorseID03 = 17,
        FH03 = 18,
        
        HorseID04 = 19,
        FH04 = 20,
        
        HorseID05 = 21,
        FH05 = 22,
        
        HorseID06 = 23,
        FH06 = 24,
        
        HorseID07 = 25,
        FH07 = 26,
        
        HorseID08 = 27,
        FH08 = 28,
        
        HorseID09 = 29,
        FH09 = 30,
        
        HorseID10 = 31,
        FH10 = 32,
        
        HorseID11 = 33,
        FH11 = 34,
        
        HorseID12 = 35,
        FH12 = 36,
        
        HorseID13 = 37,
        FH13 = 38,
        
        HorseID14 = 39,
        FH14 = 40,
        
        HorseID15 = 41,
        FH15 = 42,
        
        HorseID16 = 43,
        FH16 = 44,
        
        HorseID17 = 45,
        FH17 = 46,
        
        HorseID18 = 47,
        FH18 = 48,

        Max,
    }

    // string型の配列を利用するキー
    public enum ValueStrKey
    {
        /// <summary>
        /// Slots of valueStrArray, in column order.
        /// </summary>
        RaceName = 0,
        Race_BGM_Filename = 1,
        GoalAfter_BGM_Filename = 2,

        Max,
    }

    // ローカル
    private enum LocalValueKey
    {
        /// <summary>
        /// Column positions in record order, used only inside Store to decide each column's type
        /// and to index keyArray.
        /// </summary>
        KEY_START = 0,

        localMasterID = KEY_START,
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
        LocalCategory = 12,
        localSex = 13,
        localFoot = 14,
        localAbility = 15,
        localPrizeID = 16,
        localHorseID01 = 17,
        localOdds01 = 18,
        localFH01 = 19,
        localHorseID02 = 20,
        localOdds02 = 21,
        localFH02 = 22,        
        localHorseID03 = 23,
        localOdds03 = 24,
        localFH03 = 25,        
        localHorseID04 = 26,
        localOdds04 = 27,
        localFH04 = 28,        
        localHorseID05 = 29,
        localOdds05 = 30,
        localFH05 = 31,        
        localHorseID06 = 32,
        localOdds06 = 33,
        localFH06 = 34,        
        localHorseID07 = 35,
        localOdds07 = 36,
        localFH07 = 37,        
        localHorseID08 = 38,
        localOdds08 = 39,
        localFH08 = 40,        
        localHorseID09 = 41,
        localOdds09 = 42,
        localFH09 = 43,        
        localHorseID10 = 44,
        localOdds10 = 45,
        localFH10 = 46,

        localHorseID11 = 47,
        localOdds11 = 48,
        localFH11 = 49,        
        localHorseID12 = 50,
        localOdds12 = 51,
        localFH12 = 52,        
        localHorseID13 = 53,
        localOdds13 = 54,
        localFH13 = 55,        
        localHorseID14 = 56,
        localOdds14 = 57,
        localFH14 = 58,        
        localHorseID15 = 59,
        localOdds15 = 60,
        localFH15 = 61,        
        localHorseID16 = 62,
        localOdds16 = 63,
        localFH16 = 64,        
        localHorseID17 = 65,
        localOdds17 = 66,
        localFH17 = 67,        
        localHorseID18 = 68,
        localOdds18 = 69,
        localFH18 = 70,
        KEY_MAX,
    }
}
