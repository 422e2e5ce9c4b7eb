/*
 * Loads the WinFiveRankPoint table, which holds five integer rank-point columns per record, and
 * serves point values from the first record. GetPoint maps a 0-based rank to one of those columns.
 * GetInt reads any column and returns -1 for a table with no records or an out-of-range index.
 */
using UnityEngine;
using TrackDS;
using Solnenix;

//================================================================
// WinFiveRankPoint
//================================================================
public class WinFiveRankPointTable : BaseTable 
{
	/// <summary>
	/// Length of each Element's float array.
	/// </summary>
	public static int KEY_FLOAT_MAX = 1;
	public static string NameTable = "WinFiveRankPoint";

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
                int numChild = recordsAccesser.GetChildCount();
                elements = new Element[numChild];
                for ( int i = 0; i < numChild; ++i )
                {
                    Element element = new Element();
                    for ( int n = 0; n < (int)ValueKey.KEY_MAX; ++n )
                    {
                        // Every column is read as an int into the slot with the same index as its
                        // key.
                        element.valueArray[ n ] = recordsAccesser.GetInt( i, Element.keyArray[n] );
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
                // Values within a record are separated by commas.
                for ( int n=0; n<(int)ValueKey.KEY_MAX; ++n )
                {
                    str += string.Empty + element.valueArray[n];
                    if ( n+1<(int)ValueKey.KEY_MAX ) 
                    {
                        str +=",";
                    }
                }
            }
        }
        return str;
    }

    //----------------------------------------
    // 数値を指定して取得
    public int GetInt( int elementNo, ValueKey arrayNo ) 
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            // A bad record index or key raises an assertion and then returns -1, the same result
            // as a table with no records.
            if( elementNo<0 || elements.Length<=elementNo )
            {
                Assertion.Assert(false);
                return -1;
            }
            // 範囲外のキーを参照しているので、落とす
            if( arrayNo<0 || ValueKey.KEY_MAX <= arrayNo )
            {
                Assertion.Assert(false);
                return -1;
            }
            return elements[elementNo].valueArray[ (int)arrayNo ];
        }
        return -1;
    }

    //----------------------------------------
    // 数値を指定して取得
    public int GetInt( ValueKey arrayNo )
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            // 範囲外のキーを参照しているので、落とす
            if( arrayNo<0 || ValueKey.KEY_MAX <= arrayNo )
            {
                Assertion.Assert(false);
                return -1;
            }
            // Reads from the first record only.
            return elements[0].valueArray[ (int)arrayNo ];
        }
        return -1;
    }

    //------------------------------------------------
    // キーと値のクラス
    public class Element 
    {
        // 変数
        public int[] valueArray = new int[ (int)ValueKey.KEY_MAX ];
        public float[] valueFloatArray = new float[ KEY_FLOAT_MAX ];

        /// <summary>
        /// Column names indexed by ValueKey; Store reads each column by its position.
        /// </summary>
        public static string[] keyArray =
        {
            "Rank1Point",
            "Rank2Point",
            "Rank3Point",
            "Rank4Point",
            "Rank5Point",
        };
    }

    // 数値
    public int GetPoint( int rank )
    {
        int rankPoint = 0;

        // rank is 0-based: 0 reads Rank1Point and 4 reads Rank5Point, so rank 2 gives the
        // Rank3Point column. Any other rank returns 0 without reading the table, while a table
        // with no records passes GetInt's -1 through.
        if( 0 <= rank && rank <= 4 )
        {
            rankPoint = GetInt( ValueKey.Rank1Point + rank );
        }
        return rankPoint;
    }

    // int型の配列を利用するキー
    public enum ValueKey
    {
        KEY_START = 0,

        Rank1Point = KEY_START,
        Rank2Point = 1,
        Rank3Point = 2,
        Rank4Point = 3,
        Rank5Point = 4,

        KEY_MAX,
    }
}
