/*
 * Loads the WinFiveMessage table, whose records hold eleven string columns, into one Element per
 * record, and serves text from the first record only. GetRuleText builds a block of rule lines
 * from that record, while GetString reads any single column. Both return empty text when nothing
 * has been stored or after Release.
 */
using UnityEngine;
using System;
using TrackDS;
using Solnenix;
using TrackData;

//================================================================
// WinFiveMessage
//================================================================
public class WinFiveMessageTable : BaseTable 
{
    public static string NameTable = "WinFiveMessage";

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
                // Each Store replaces any earlier rows; every column is read as a string straight
                // into the slot with the same index.
                elements = new Element[numChild];
                for ( int i = 0; i < numChild; ++i )
                {
                    Element element = new Element();
                    for ( int n = 0; n < (int)ValueKey.KEY_MAX; ++n )
                    {
                        element.valueStrArray[ n ] = recordsAccesser.GetString( i, Element.keyArray[n] );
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
                // Writes one line per record, with the columns in key order separated by commas.
                str += "String" + " : ";
                for ( int n=0; n<(int)ValueKey.KEY_MAX; ++n )
                {
                    str += string.Empty + element.valueStrArray[n];
                    if ( n+1<(int)ValueKey.KEY_MAX ) 
                    {
                        str +=",";
                    }
                }
                str += "\n";
            }
        }
        return str;
    }

    //------------------------------------------------
    // 解放。
    public void Release()
    {
        // After this, elements is null and every getter falls back to empty text.
        if ( elements!=null && 0<elements.Length ) 
        {
            for ( int i=0; i<elements.Length; ++i )
            {
                elements[i].Release();
                elements[i] = null;
            }
            elements = null;
        }
    }

    /// <summary>
    /// string型の配列を利用するキー
    /// </summary>
    public string GetString( ValueKey arrayNo ) 
    {
        if ( elements!=null && 0<elements.Length ) 
        {
            // 範囲外のキーを参照しているので、落とす
            if( arrayNo<0 || ValueKey.KEY_MAX <= arrayNo )
            {
                Assertion.Assert(false);
                return string.Empty;
            }
            // Only the first record is read.
            return elements[0].valueStrArray[ (int)arrayNo ];
        }
        return string.Empty;
    }

    /// <summary>
    /// ルール文言を取得する
    /// </summary>
    /// <returns>The rule text.</returns>
    public string GetRuleText() 
    {
        string textMessage = string.Empty;
        string strText = string.Empty;

        // A Count of 9 covers Rule1 to Rule9, leaving out Rule10 and UnknownHorse. Each non-empty
        // rule is followed by a newline, so a Rule1 of A, an empty Rule2 and a Rule3 of B give A
        // and B on separate lines, each ending in a newline, with nothing added for the empty
        // rule.
        for( int i = 0, Count = 9 ; i < Count ; ++i )
        {
            strText = GetString( (ValueKey)i );
            if( !string.IsNullOrEmpty( strText ) )
            {
                textMessage += strText + "\n";
            }
        }
        return textMessage;
    }

    //------------------------------------------------
    // キーと値のクラス
    public class Element 
    {
        // 変数
        public string[] valueStrArray = new string[ (int)ValueKey.KEY_MAX ];

        /// <summary>
        /// Column names indexed by ValueKey; Store reads each column by the name at its position.
        /// </summary>
        public static string[] keyArray =
        {
            "Rule1",
            "Rule2",
            "Rule3",
            "Rule4",
            "Rule5",
            "Rule6",
            "Rule7",
            "Rule8",
            "Rule9",
            "Rule10",
            "UnknownHorse",
        };

        // 解放。
        public void Release()
        {
            valueStrArray = null;
        }
    }

    // 総合キー
    public enum ValueKey
    {
        KEY_START = 0,

        Rule1 = KEY_START,
        Rule2 = 1,
        Rule3 = 2,
        Rule4 = 3,
        Rule5 = 4,
        Rule6 = 5,
        Rule7 = 6,
        Rule8 = 7,
        Rule9 = 8,
        Rule10 = 9,
        UnknownHorse = 10,

        KEY_MAX,
    }
}
