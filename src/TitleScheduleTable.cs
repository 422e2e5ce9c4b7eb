/*
 * Loads the TitleSchedule table from a DictionaryAccesser into one Element per record. Each
 * record's sixteen columns are sorted into a string array for the four start and end date and time
 * columns, and an int array for the rest. Store must run before the getters: until it succeeds,
 * elements is an empty array, so GetInt returns -1, GetString returns an empty string and
 * GetLength returns 0. ValueKey numbers the columns in record order, while ValueIntKey and
 * ValueStrKey number the slots inside each packed array, so the three enums and keyArray have to
 * stay in step.
 */
using UnityEngine;
using TrackDS;
using Solnenix;
using TrackData;

//================================================================
// TitleSchedule
//================================================================
public class TitleScheduleTable : BaseTable 
{
    public static string NameTable = "TitleSchedule";

    /// <summary>
    /// Starts as an empty array rather than null, so before Store has run the getters' length
    /// checks fall through to their default results.
    /// </summary>
    protected Element[] elements = new Element[0];

    //----------------------------------------
    // 値を格納
    protected override bool Store( DictionaryAccesser accesser )
    {
        // When either the table node or its record node is missing, the method returns false and
        // leaves elements as it was.
        DataAccesser dataAccesser = accesser.GetAccesser( NameTable );
        if ( dataAccesser != null )
        {
            DataAccesser recordsAccesser = dataAccesser.GetAccesser( BaseTable.NameRecord );
            if ( recordsAccesser != null )
            {
                // Column positions, in ValueKey order, that are read as strings; they are
                // StartDate, StartTime, EndDate and EndTime.
                int[] stringIndexArray = new int[] { 1, 2, 3, 4 };

                // The array is rebuilt at the record count on every call, so a second Store
                // replaces all earlier rows; zero records gives an empty table and still returns
                // true.
                int numChild = recordsAccesser.GetChildCount();
                elements = new Element[numChild];
                for ( int i = 0; i < numChild; ++i )
                {
                    Element element = new Element();
                    // The int and string arrays each have their own write cursor, and each column
                    // goes to the next free slot of its type, so slot order is column order with
                    // the other type removed. For example, column 5 (MasterID_01) is the sixth
                    // column but only the second int, so it lands in valueIntArray[1], which
                    // matches ValueIntKey.MasterID_01.
                    int inIndex = 0;
                    int strIndex = 0;
                    for ( int n = 0; n < (int)ValueKey.KEY_MAX; ++n )
                    {
                        bool bString = false;
                        for ( int j = 0; j < stringIndexArray.Length; ++j )
                        {
                            if( n == stringIndexArray[ j ] )
                            {
                                element.valueStrArray[ strIndex ] = recordsAccesser.GetString( i, Element.keyArray[n] );
                                ++strIndex;
                                bString = true;
                                break;
                            }
                        }

                        if( bString )
                        {
                            continue;
                        }

                        // Columns not listed above fall through to here; twelve of the sixteen do,
                        // which fills valueIntArray exactly.
                        element.valueIntArray[ inIndex ] = recordsAccesser.GetInt( i, Element.keyArray[n] );
                        ++inIndex;
                    }

                    elements[i] = element;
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
        string str = "[" + NameTable + "]\n";
        if ( elements!=null && 0<elements.Length )
        {
            for ( int i=0; i<elements.Length; ++i )
            {
                Element element = elements[i];
                int inIndex = 0;
                // Rebuilds each record in its original column order: the four string columns come
                // from their fixed string slots, and the rest come from the int array through a
                // separate cursor, all joined with commas.
                for ( int n = 0; n < (int)ValueKey.KEY_MAX; ++n )
                {
                    if( n == (int)ValueKey.StartDate )
                    {
                        str += string.Empty + element.valueStrArray[0];
                    }
                    else if( n == (int)ValueKey.StartTime )
                    {
                        str += string.Empty + element.valueStrArray[1];
                    }
                    else if( n == (int)ValueKey.EndDate )
                    {
                        str += string.Empty + element.valueStrArray[2];
                    }
                    else if( n == (int)ValueKey.EndTime )
                    {
                        str += string.Empty + element.valueStrArray[3];
                    }
                    else
                    {
                        str += string.Empty + element.valueIntArray[inIndex];
                        ++inIndex;
                    }
                    if ( n+1<(int)ValueKey.KEY_MAX ) 
                    {
                        str += ",";
                    }
                }
            }
        }
        return str;
    }

    //----------------------------------------
    // 数値を指定して取得
    public int GetInt( int elementNo, ValueIntKey arrayNo ) 
    {
        // The index checks only raise an assertion and then go on to the array access; -1 is
        // returned when the table holds no records.
        if ( elements!=null && 0<elements.Length ) 
        {
            if( elementNo<0 || elements.Length<=elementNo )
            {
                Assertion.Assert(false);
            }
            if( arrayNo<0 || ValueIntKey.KEY_MAX <= arrayNo )
            {
                Assertion.Assert(false);
            }
            return elements[elementNo].valueIntArray[ (int)arrayNo ];
        }
        return -1;
    }

    //----------------------------------------
    // 数値を指定して取得
    public int GetInt( ValueIntKey arrayNo ) { return GetInt( 0, arrayNo ); }

    //----------------------------------------
    // 文字列を指定して取得
    public string GetString( int elementNo, ValueStrKey arrayNo ) 
    {
        // Follows the same pattern as GetInt, with string.Empty as the result for a table with no
        // records.
        if ( elements!=null && 0<elements.Length ) 
        {
            if( elementNo<0 || elements.Length<=elementNo )
            {
                Assertion.Assert(false);
            }
            if( arrayNo<0 || ValueStrKey.KEY_MAX <= arrayNo )
            {
                Assertion.Assert(false);
            }
            return elements[elementNo].valueStrArray[ (int)arrayNo ];
        }
        return string.Empty;
    }

    //------------------------------------------------
    // 長さを取得
    public int GetLength() 
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            return elements.Length;
        }
        return 0;
    }
    //------------------------------------------------
    // キーと値のクラス
    public class Element 
    {
        // 変数
        public int[] valueIntArray = new int[ (int)ValueIntKey.KEY_MAX ];
        /// <summary>
        /// Both arrays are sized from the key enums, giving 12 int slots and 4 string slots per
        /// record.
        /// </summary>
        public string[] valueStrArray = new string[ (int)ValueStrKey.KEY_MAX ];

        /// <summary>
        /// Column names indexed by ValueKey position; Store looks up each column by this name, so
        /// the order must match ValueKey.
        /// </summary>
        public static string[] keyArray =
        {
            "ScheduleID",
            "StartDate",
            "StartTime",
            "EndDate",
            "EndTime",
            "MasterID_01",
            "MasterID_02",
            "MasterID_03",
            "MasterID_04",
            "MasterID_05",
            "MasterID_06",
            "MasterID_07",
            "MasterID_08",
            "MasterID_09",
            "MasterID_10",
            "NextScheduleID",
        };
    }

    // int型の配列を利用するキー
    public enum ValueIntKey
    {
        KEY_START = 0,

        /// <summary>
        /// Slot numbers inside valueIntArray, which are the ValueKey positions with the four string
        /// columns taken out; MasterID_01 is 1 here but 5 in ValueKey.
        /// </summary>
        ScheduleID = KEY_START,
        MasterID_01 = 1,
        MasterID_02 = 2,
        MasterID_03 = 3,
        MasterID_04 = 4,
        MasterID_05 = 5,
        MasterID_06 = 6,
        MasterID_07 = 7,
        MasterID_08 = 8,
        MasterID_09 = 9,
        MasterID_10 = 10,
        NextScheduleID = 11,

        KEY_MAX,
    }

    // 総合キー
    public enum ValueKey
    {
        KEY_START = 0,

        /// <summary>
        /// Positions of the columns in record order, also used as indexes into keyArray.
        /// </summary>
        ScheduleID = KEY_START,
        StartDate = 1,
        StartTime = 2,
        EndDate = 3,
        EndTime = 4,
        MasterID_01 = 5,
        MasterID_02 = 6,
        MasterID_03 = 7,
        MasterID_04 = 8,
        MasterID_05 = 9,
        MasterID_06 = 10,
        MasterID_07 = 11,
        MasterID_08 = 12,
        MasterID_09 = 13,
        MasterID_10 = 14,
        NextScheduleID = 15,

        KEY_MAX,
    }

    // string型の配列を利用するキー
    public enum ValueStrKey
    {
        KEY_START = 0,

        /// <summary>
        /// Slot numbers inside valueStrArray; StartDate is 0 here and 1 in ValueKey.
        /// </summary>
        StartDate = KEY_START,
        StartTime = 1,
        EndDate = 2,
        EndTime = 3,

        KEY_MAX,
    }
}
