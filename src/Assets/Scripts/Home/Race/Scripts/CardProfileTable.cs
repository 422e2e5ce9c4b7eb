/*
 * Loads card profile records and serves their columns by row index. Each record has 27 columns
 * listed in Element.keyArray. CardImageNo is read as a string into strArray[0], and every other
 * column is read as an int and packed into valueArray in the same order with that slot skipped. So
 * ValueLocalKey indexes keyArray, while ValueIntKey, which lacks CardImageNo, indexes valueArray.
 * The rows live in a static array, so every instance shares the data most recently loaded by
 * Store, and the static GetAbilityNN helpers read it without an instance.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// カードプロフィール：テーブル
/// </summary>
public class CardProfileTable : BaseTable
{
	/// <summary>
	/// Positions in Element.valueArray. From HorseDataNo on, each value is one less than its
	/// ValueLocalKey twin because CardImageNo is not stored there: HorseDataNo is 5 here and 6 in
	/// ValueLocalKey.
	/// </summary>
	public enum ValueIntKey
	{
		CardNo = 0,
		Rarity,
		MaxRarity,
		MaxLevel,
		StartLevel,
		HorseDataNo,
		Usefulness,
		RaceTotalNumber,
		RaceTotalWins,
		Ability01,
		Ability02,
		Ability03,
		Ability04,
		Ability05,
		Ability06,
		Ability07,
		Ability08,
		Ability09,
		Ability10,
		Ability11,
		Ability12,
		Ability13,
		Ability14,
		Ability15,
		CommentNo,
		HistoryMasterID
	}

	public const int Usefulness_Normal = 0;
	public const int Usefulness_ForStrengthening = 1;
	public const int Usefulness_ForEvolution = 2;
	public const int Usefulness_ForArimaEvent = 3;
	public const int Usefulness_ExtraStrengthening = 4;
	/// <summary>
	/// Usefulness_Training and Usefulness_Extra are aliases of 1 and 4, and both enums below also
	/// map to 4, so every form compares equal to the stored Usefulness int.
	/// </summary>
	public const int Usefulness_Training = Usefulness_ForStrengthening;
	public const int Usefulness_Extra = Usefulness_ExtraStrengthening;
	public enum Usefulness { EXTRA = Usefulness_ExtraStrengthening }
	public enum CardUsefulness { HorseCardConvert = Usefulness_ExtraStrengthening }
	// テーブル列キー用Enum
	public enum ValueLocalKey
	{
		KEY_START = 0,
		CardNo  = KEY_START,  		// カード図鑑番号
		Rarity,						// レアリティ
		MaxRarity,					// カード最大枚数
		MaxLevel,					// カード最大レベル
		StartLevel,					// カード初期レベル
		CardImageNo,				// カードに表示する画像のID
		HorseDataNo,				// 馬画像データID
		Usefulness,					// 用途
		RaceTotalNumber,			// レース総出走回数
		RaceTotalWins,				// レース総勝利回数
		Ability01,					// アビリティ1
		Ability02,					// アビリティ2
		Ability03,					// アビリティ3
		Ability04,					// アビリティ4
		Ability05,					// アビリティ5
		Ability06,					// アビリティ6
		Ability07,					// アビリティ7
		Ability08,					// アビリティ8
		Ability09,					// アビリティ9
		Ability10,					// アビリティ10
		Ability11,					// アビリティ11
		Ability12,					// アビリティ12
		Ability13,					// アビリティ13
		Ability14,					// アビリティ14
		Ability15,					// アビリティ15
		CommentNo,					// レース詳細コメント
        HistoryMasterID,            // 履歴NEEDID
		/// <summary>
		/// KEY_MAX is 27, the column count; valueArray gets 27 minus KEY_STRING_MAX slots.
		/// </summary>
		KEY_MAX,
	}

	private List<int> indexList = new List<int>();
	
	/// <summary>
	/// Sizes strArray and shrinks valueArray by the same amount, yet Store writes only strArray[0].
	/// Being a mutable static, a change alters the array sizes of every Element created afterwards.
	/// </summary>
	public static int	KEY_STRING_MAX		= 1;

	public static string NameTable = "CardProfile";
	
	/// <summary>
	/// Static and replaced wholesale by Store, so a load through any instance changes what every
	/// instance and the static accessors see.
	/// </summary>
	protected static Element[] elements = new Element[0];

	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
		if (tableAccesser != null)
		{
			DataAccesser accesserRecord = tableAccesser.GetAccesser(NameRecord);
			if (accesserRecord != null)
			{
				int count = accesserRecord.GetChildCount();
				elements = new Element[count];
				
				for (int i = 0; i < count; i++)
				{
					// 各要素のパース
					Element element = new Element();
					
					// setValueNo advances only for int columns, turning keyArray positions into
					// valueArray positions; for example, column 6 (HorseDataNo) lands in slot 5.
					int setValueNo = 0;
					for (int j = (int)ValueLocalKey.KEY_START; j < (int)ValueLocalKey.KEY_MAX; j++)
					{
						if( j == (int)ValueLocalKey.CardImageNo )
						{
							// キーが等しくないぞ！
							element.strArray[0] = accesserRecord.GetString(i, Element.keyArray[j], string.Empty );
						}
						else
						{
							// 本来ならValueKeyで取れるのが最大
							element.valueArray[setValueNo] = accesserRecord.GetInt(i, Element.keyArray[j], 0);
							setValueNo++;
						}
					}
					elements[i] = element;
				}
				return true;
			}
		}
		return false;
	}
	
	#region 見やすく表記用

	public override string ToString()
	{
		string returnString = "[" + NameTable + "]\n";
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				Element element = elements[i];
				int valueCnt = 0;
				for (int j = (int)ValueLocalKey.KEY_START; j < (int)ValueLocalKey.KEY_MAX; j++)
				{
					// The string column is printed back in its own position, so the output keeps
					// the table's column order.
					if( j == (int)ValueLocalKey.CardImageNo )
					{
						returnString += element.strArray[0];
					}
					else
					{
						returnString += string.Empty + element.valueArray[valueCnt];
						valueCnt++;
					}
					if (j + 1 < (int)ValueLocalKey.KEY_MAX)
					{
						returnString += ",";
					}
				}
			}
		}
		return returnString;
	}
	
	#endregion

	/// <summary>
	/// Unlike the other accessors, this one indexes elements without a null check; an out-of-range
	/// index is reported through Assertion and answered with null.
	/// </summary>
	public Element GetElement(int elementsNo)
	{
		if (elementsNo < 0 || elements.Length <= elementsNo)
		{
			Assertion.Assert(false);
			return null;
		}

		return elements[elementsNo];
	}

	public string GetString(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}

			return elements[elementsNo].strArray[0];
		}
		return string.Empty;
	}
	
	public int GetInt(int elementsNo, ValueIntKey arrayNo)
	{
		if( elements != null && 0 < elements.Length )
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			// The column bound is valueArray's length (26 with one string column), so ValueIntKey
			// values 0 to 25 pass.
			if (arrayNo < (ValueIntKey)0 || elements[elementsNo].valueArray.Length <= (int)arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[elementsNo].valueArray[(int)arrayNo];
		}
		return -1;
	}

	/// <summary>
	/// Reports -1, not 0, when nothing is loaded.
	/// </summary>
	public int GetLength()
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements.Length;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Returns a row index, not the CardNo column. Every row whose Rarity (valueArray slot 1)
	/// equals rarity is collected into indexList, then one is drawn with UnityEngine.Random.Range,
	/// whose int upper bound is exclusive. With matches at rows 2, 5 and 9, Range(0, 3) yields 0 to
	/// 2, so the result is 2, 5 or 9. With no match, the result is -1.
	/// </summary>
	public int GetRandomCardNoFromRarity(int rarity)
	{
		int retCardNo = -1;
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				if (elements[i].valueArray[1/*レアリティ*/] == rarity)
				{
	    			// 指定レアリティカードリスト作成
					indexList.Add(i);
				}
			}
			if (0 < indexList.Count)
			{
				int rand = UnityEngine.Random.Range( 0, indexList.Count );
				retCardNo = indexList[rand];
			}
			indexList.Clear();
		}

		return retCardNo;
	}
	
	/// <summary>
	/// Each slot of retArray is drawn independently from the same matches, so repeats can occur.
	/// Slots get -1 when nothing matches, and the array is left untouched when no rows are loaded.
	/// </summary>
	public void GetRandomCardNoFromRarity( int rarity, ref int[] retArray )
	{
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				if (elements[i].valueArray[1/*レアリティ*/] == rarity)
				{
	    			// 指定レアリティカードリスト作成
					indexList.Add(i);
				}
			}
			for( int i=0; i<retArray.Length; i++ )
			{
				retArray[i] = ( 0 < indexList.Count ) ? indexList[ UnityEngine.Random.Range( 0, indexList.Count ) ] : -1;
			}
			// Emptying the shared scratch list keeps the next call from reusing these matches.
			indexList.Clear();
		}
	}

	/// <summary>
	/// The literal indexes 9 to 23 used by GetAbility01 to GetAbility15 equal ValueIntKey.Ability01
	/// to Ability15, so they are valueArray slots, not ValueLocalKey columns.
	/// </summary>
	public static int GetAbility01(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[9/*アビリティ1*/];
		}
		return -1;
	}

	public static int GetAbility02(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[10/*アビリティ2*/];
		}
		return -1;
	}

	public static int GetAbility03(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[11/*アビリティ3*/];
		}
		return -1;
	}

	public static int GetAbility04(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[12/*アビリティ4*/];
		}
		return -1;
	}

	public static int GetAbility05(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[13/*アビリティ5*/];
		}
		return -1;
	}

	public static int GetAbility06(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[14/*アビリティ6*/];
		}
		return -1;
	}

	public static int GetAbility07(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[15/*アビリティ7*/];
		}
		return -1;
	}

	public static int GetAbility08(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[16/*アビリティ8*/];
		}
		return -1;
	}

	public static int GetAbility09(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[17/*アビリティ9*/];
		}
		return -1;
	}

	public static int GetAbility10(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[18/*アビリティ10*/];
		}
		return -1;
	}

	public static int GetAbility11(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[19/*アビリティ11*/];
		}
		return -1;
	}

	public static int GetAbility12(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[20/*アビリティ12*/];
		}
		return -1;
	}

	public static int GetAbility13(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[21/*アビリティ13*/];
		}
		return -1;
	}

	public static int GetAbility14(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[22/*アビリティ14*/];
		}
		return -1;
	}

	public static int GetAbility15(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueArray[23/*アビリティ15*/];
		}
		return -1;
	}

	/// <summary>
	/// Matches the int(int) shape of the static GetAbilityNN methods, so any of them can be passed
	/// where this delegate is expected.
	/// </summary>
	public delegate int GetIntDelegate( int elementsNo );

	public class Element
	{
		/// <summary>
		/// With the default KEY_STRING_MAX this holds 26 ints and 1 string, one slot per column.
		/// </summary>
		public int[] valueArray = new int[(int)ValueLocalKey.KEY_MAX-CardProfileTable.KEY_STRING_MAX];
		public string[] strArray = new string[CardProfileTable.KEY_STRING_MAX];

		/// <summary>
		/// Entry order must match ValueLocalKey, since Store uses the enum value as the index here;
		/// the CommentNo column is read from a cell named CommentID.
		/// </summary>
		public static string[] keyArray = {
                "CardNo",//カード図鑑番号
                "Rarity",//レアリティ
                "MaxRarity",//カード最大枚数
                "MaxLevel",//カード最大レベル
                "StartLevel",//カード初期レベル
                "CardImageNo",//カードに表示する画像のID
                "HorseDataNo",//馬画像データID
                "Usefulness",//用途
                "RaceTotalNumber",//レース総出走回数
                "RaceTotalWins",//レース総勝利回数
                "Ability01",//アビリティ1
                "Ability02",//アビリティ2
                "Ability03",//アビリティ3
                "Ability04",//アビリティ4
                "Ability05",//アビリティ5
                "Ability06",//アビリティ6
                "Ability07",//アビリティ7
                "Ability08",//アビリティ8
                "Ability09",//アビリティ9
                "Ability10",//アビリティ10
                "Ability11",//アビリティ11
                "Ability12",//アビリティ12
                "Ability13",//アビリティ13
                "Ability14",//アビリティ14
                "Ability15",//アビリティ15
                "CommentID",// レース詳細コメント
				"HistoryMasterID",// ステータス画面
				};
	}
}
