/*
 * Loads the jockey data table into an array of Element records and serves it through index-based
 * getters and a lazily created shared instance. Each record is split into an integer array and a
 * string array. Store walks the combined key list (ValueKey and keyArray) in order and sends each
 * field to the int or string array by running counters, so ValueIntKey, ValueStrKey and keyArray
 * must keep the same relative order as ValueKey. The static GET_ helpers all go through
 * GetInstance, which builds and loads the table on first use; ResetInstance drops it so the next
 * call reloads. Lookups take a position in the elements array, not a DataNo value.
 */
using System.Text;
using UnityEngine;
using DataTable;

/// <summary>
/// 騎手テーブルクラス
/// </summary>
public class JockeyTable : BaseTable
{
	/// <summary>
	/// Slots of Element.valueIntArray, in the order the numeric fields appear in ValueKey, because
	/// Store fills these slots by counting.
	/// </summary>
	public enum ValueIntKey
	{
		KEY_START = 0, 
		DataNo = KEY_START, 
		Affiliation, 
		Body, 
		Face, 
		Hair, 
		OnHorseback, 
		Whip, 
		Start, 
		Compromise, 
		Positioning, 
		Plant, 
		PaceJudgment, 
		KEY_MAX
	}
	
	/// <summary>
	/// Full field order read by Store; each value indexes keyArray, so KEY_MAX (17) must equal
	/// keyArray's length.
	/// </summary>
	public enum ValueKey
	{
		KEY_START = 0, 
		DataNo = KEY_START, 
		FullName, 
		IdentificationJockeyName, 
		InGameJockeyName, 
		Affiliation, 
		Body, 
		Face, 
		Hair, 
		OnHorseback, 
		Whip, 
		Start, 
		Compromise, 
		Positioning, 
		Plant, 
		PaceJudgment, 
		RealName, 
		EnglishName, 
		KEY_MAX
	}
	
	/// <summary>
	/// Slots of Element.valueStrArray, in the order the string fields appear in ValueKey.
	/// </summary>
	public enum ValueStrKey
	{
		KEY_START = 0, 
		FullName = KEY_START, 
		IdentificationJockeyName, 
		InGameJockeyName, 
		RealName, 
		EnglishName, 
		
		KEY_MAX
	}
	
	public const int JD_MAN = 0;
	public const int JD_WOMAN = 1;
	public const int JD_OYAJI = 2;

	/// <summary>
	/// テーブル名
	/// </summary>
	public static string NameTable = "Jockey";

	/// <summary>
	/// レコード
	/// </summary>
	protected JockeyTable.Element[] elements = new JockeyTable.Element[0];

	/// <summary>
	/// Element
	/// </summary>
	public class Element
	{
		/// <summary>
		/// Field names looked up in each record, indexed by ValueKey.
		/// </summary>
		public static string[] keyArray = new string[] {
			"DataNo", 
			"FullName", 
			"IdentificationJockeyName", 
			"InGameJockeyName", 
			"Affiliation", 
			"Body", 
			"Face", 
			"Hair", 
			"OnHorseback", 
			"Whip", 
			"Start", 
			"Compromise", 
			"Positioning", 
			"Plant", 
			"PaceJudgment",
			"RealName", 
			"EnglishName", 
		};
		/// <summary>
		/// 12 numeric slots (ValueIntKey.KEY_MAX) and 5 string slots per record.
		/// </summary>
		public int[]	valueIntArray	= new int[(int)JockeyTable.ValueIntKey.KEY_MAX];
		public string[]  valueStrArray  = new string[(int)JockeyTable.ValueStrKey.KEY_MAX];
	}
	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	private JockeyTable()
	{
	}
	
	
	/// <summary>
	/// ストアに登録する
	/// </summary>
	protected override bool Store(DictionaryAccesser accesser)
	{
		// If the table or its record section is missing, Store returns false and leaves elements
		// as it was.
		DataAccesser table = accesser.GetAccesser(NameTable);
		
		if(null != table)
		{
			DataAccesser records = table.GetAccesser(NameRecord);
			
			if(null != records)
			{
				// ValueKey positions that are read as strings; every other key is read as an int.
				int[] strKeyNo = {
					(int)JockeyTable.ValueKey.FullName,
					(int)JockeyTable.ValueKey.IdentificationJockeyName,
					(int)JockeyTable.ValueKey.InGameJockeyName,
					(int)JockeyTable.ValueKey.RealName,
					(int)JockeyTable.ValueKey.EnglishName,
				};

				// 要素数取得
				int elementCount = records.GetChildCount();
				// Replaces any earlier records; a reload rebuilds the whole array.
				elements = new JockeyTable.Element[elementCount];

				for(int i=0;i<elementCount;i++)
				{
					JockeyTable.Element element = new JockeyTable.Element();

					int keyNoInt = 0;
					int keyNoStr = 0;
					// Two running counters place each field: keyNo 0 (DataNo) goes to int slot 0,
					// keyNo 1 (FullName) to string slot 0, keyNo 4 (Affiliation) to int slot 1,
					// and keyNo 15 (RealName) to string slot 3.
					for(int keyNo=0;keyNo<(int)JockeyTable.ValueKey.KEY_MAX;keyNo++)
					{
						bool isStrKey = false;
						for(int j=0;j<strKeyNo.Length;j++)
						{
							// 文字列の場合
							if(keyNo==strKeyNo[j])
							{
								// string.Empty is passed as the fallback value for a string field.
								element.valueStrArray[keyNoStr] = records.GetString(i, JockeyTable.Element.keyArray[keyNo], string.Empty);
								keyNoStr++;
								isStrKey = true;
								break;
							}
						}

						// 文字列は他で処理した場合
						if(isStrKey)
						{
							// String fields skip the int slot, so keyNoInt stays aligned with
							// ValueIntKey; numeric reads pass 0 as the fallback value.
							continue;
						}

						// それ以外は数字
						element.valueIntArray[keyNoInt] = records.GetInt(i, JockeyTable.Element.keyArray[keyNo], 0);
						keyNoInt++;
					}

					elements[i] = element;
				}
				
				return	true;
			}
		}
		
		return	false;
	}
	
	
	/// <summary>
	/// 文字列化
	/// </summary>
	public override string ToString()
	{
		// Output is a header line, then for each record one comma-separated line of the 12 ints
		// and one of the 5 strings.
		string buf = "[" + NameTable + "]\n";;
		
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				for(int i=0;i<elements.Length;i++)
				{
					Element element = elements[i];
					
					// 値
					buf += "";
					for(int j=0;j<(int)ValueIntKey.KEY_MAX;j++)
					{
						buf += "" + element.valueIntArray[j];
						if(j + 1 < (int)ValueIntKey.KEY_MAX)
						{
							buf += ",";
						}
					}
					buf += "\n";
					
					// 文字列
					buf += "";
					for(int j=0;j<(int)ValueStrKey.KEY_MAX;j++)
					{
						buf += "" + element.valueStrArray[j];
						if(j + 1 < (int)ValueStrKey.KEY_MAX)
						{
							buf += ",";
						}
					}
					buf += "\n";
				}
			}
		}
		
		return	buf;
	}
	
	/// <summary>
	/// 文字列を取得する
	/// </summary>
	public string GetString(int elementNo, ValueStrKey arrayNo)
	{
		// Returns null when no records are loaded; out-of-range indexes are reported through
		// Assertion.Assert(false).
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
				}
				
				if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[elementNo].valueStrArray[(int)arrayNo];
			}
		}
		
		return	null;
	}

	/// <summary>
	/// 文字列を取得する
	/// </summary>
	public string GetString(ValueStrKey arrayNo)
	{
		// Reads from the first record only.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[0].valueStrArray[(int)arrayNo];
			}
		}
		
		return	null;
	}

	/// <summary>
	/// 整数値を取得する。
	/// </summary>
	public int GetInt(int elementNo, ValueIntKey arrayNo)
	{
		// -1 is returned when no records are loaded.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
				}
				
				if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[elementNo].valueIntArray[(int)arrayNo];
			}
		}
		
		return	-1;
	}
	
	/// <summary>
	/// 整数値を取得する。
	/// </summary>
	public int GetInt(ValueIntKey arrayNo)
	{
		// Works like GetInt(elementNo, key) but always reads record 0.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[0].valueIntArray[(int)arrayNo];
			}
		}
		
		return	-1;
	}

	/// <summary>
	/// テーブル内の要素数を取得する。
	/// </summary>
	public int GetElementCount()
	{
		// Returns 0 before a successful Store, since elements starts as an empty array.
		return elements.Length;
	}

#region StaticMethod

	/// <summary>
	/// Shared instance; null until the first GetInstance call and again after ResetInstance.
	/// </summary>
	private static JockeyTable m_instance = null;

	public static JockeyTable GetInstance()
	{
		if (null == m_instance)
		{
			m_instance = new JockeyTable();
			// Loads from this resource path on first access only; later calls reuse the same
			// records.
			m_instance.Load("Table/Download/Jockey", true);
		}

		return m_instance;
	}

	public static void ResetInstance()
	{
		// The next GetInstance call creates a new table and loads it again.
		m_instance = null;
	}


	/// <summary>
	/// 騎手の性別の型
	/// </summary>
	public static int GET_JD_TYPE(int nJockeyNo)
	{
		// nJockeyNo is the record's position in elements and is passed straight to GetInt.
		JockeyTable acs = GetInstance();
		return( acs.GetInt( nJockeyNo, JockeyTable.ValueIntKey.Body ) );
	}

	/// <summary>
	/// 騎手の所属国
	/// </summary>
	public static int GET_JD_BELONG(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.Affiliation ) );
	}
		                     
	/// <summary>
	/// 鞭のタイプ
	/// </summary>
	public static int GET_SIGOKI_TYPE(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.Whip ) );
	}

	/// <summary>
	/// ペース判断
	/// </summary>
	public static short GET_JD_PACE(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		// Narrowed to short: the -1 empty-table result stays -1, and values outside the short
		// range wrap.
		return( (short)acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.PaceJudgment ) );
	}

	/// <summary>
	/// 騎手の顔の型
	/// </summary>
	public static short GET_JD_FACE(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( (short)acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.Face ) );
	}
	/// <summary>
	/// 髪型
	/// </summary>
	public static short GET_JD_HAIR(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( (short)acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.Hair ) );
	}

	/// <summary>
	/// 乗り方
	/// </summary>
	public static short GET_RIDE_TYPE(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( (short)acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.OnHorseback ) );
	}

	/// <summary>
	/// スタート
	/// </summary>
	public static int GET_JD_START(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( acs.GetInt( nJockeyNo, JockeyTable.ValueIntKey.Start ) );
	}
	
	/// <summary>
	/// 折り合い
	/// </summary>
	public static int GET_JD_ORIAI(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( acs.GetInt( nJockeyNo, JockeyTable.ValueIntKey.Compromise ) );
	}
	
	/// <summary>
	/// 位置取り
	/// </summary>
	public static int GET_JD_ICHIDORI(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( acs.GetInt( nJockeyNo, JockeyTable.ValueIntKey.Positioning) );
	}

	/// <summary>
	/// 仕掛け
	/// </summary>
	public static int GET_JD_SHIKAKE(int nJockeyNo)
	{
		JockeyTable acs = GetInstance();
		return( acs.GetInt(nJockeyNo, JockeyTable.ValueIntKey.Plant ) );
	}

#endregion StaticMethod

}
