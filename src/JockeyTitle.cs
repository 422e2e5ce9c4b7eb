/*
 * Loads the jockey title table, where each record has three numeric fields and one name, and
 * exposes them by record index. Store reads the four keys in keyArray order, sending key 1
 * (JockeyTitleName) to strArray[0] and the others to valueArray at the same index. Unlike the
 * jockey and racecourse tables, it has a public constructor and no shared instance.
 */
using System.Text;
using UnityEngine;
using DataTable;

/// <summary>
/// 騎手称号テーブルクラス
/// </summary>
public class JockeyTitleTable : BaseTable
{
	public enum ValueKey
	{
		KEY_START = 0, 
		JockeyTitleNo = KEY_START,
		JockeyTitleName, 
		MedalIconImageNo, 
		Priority, 
		
		KEY_MAX
	}

	/// <summary>
	/// Size of Element.strArray; only index 0 is used.
	/// </summary>
	public static int KEY_STRING_MAX = 1;

	/// <summary>
	/// テーブル名
	/// </summary>
	public static string NameTable = "JockeyTitle";
	
	/// <summary>
	/// レコード
	/// </summary>
	protected JockeyTitleTable.Element[] elements = new JockeyTitleTable.Element[0];
	
	/// <summary>
	/// Element
	/// </summary>
	public class Element
	{
		public static string[] keyArray = new string[] {
			"JockeyTitleNo", 
			"JockeyTitleName", 
			"MedalIconImageNo", 
			"Priority", 
		};
		/// <summary>
		/// Sized for all four keys, so slot 1 exists but stays 0, and GetInt for JockeyTitleName
		/// returns 0.
		/// </summary>
		public int[]	valueArray	= new int[(int)ValueKey.KEY_MAX];
		public string[] strArray	= new string[KEY_STRING_MAX];
	}
	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public JockeyTitleTable()
	{
	}

	
	/// <summary>
	/// ストアに登録する
	/// </summary>
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser table = accesser.GetAccesser(NameTable);
		
		if(null != table)
		{
			DataAccesser records = table.GetAccesser(NameRecord);
			
			if(null != records)
			{
				// 要素数取得
				int elementCount = records.GetChildCount();
				elements = new JockeyTitleTable.Element[elementCount];

				for(int i=0;i<elementCount;i++)
				{
					JockeyTitleTable.Element element = new JockeyTitleTable.Element();

					// Index 1 is hard-coded as the name key, matching JockeyTitleName's position
					// in ValueKey; numeric fields pass 0 as the fallback value.
					for(int keyNo=0;keyNo<(int)ValueKey.KEY_MAX;keyNo++)
					{
						// キーが名前キーでないとき
						if(1 != keyNo)
						{
							element.valueArray[keyNo] = records.GetInt(i, Element.keyArray[keyNo], 0);
						}
						else
						{
							element.strArray[0] = records.GetString(i, Element.keyArray[keyNo], string.Empty);
						}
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
		string buf = "[" + NameTable + "]\n";;
		
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				for(int i=0;i<elements.Length;i++)
				{
					Element element = elements[i];
					
					// 値
					for(int j=0;j<(int)ValueKey.KEY_MAX;j++)
					{
						// キーが名前キーでないとき
						if(1 != j)
						{
							// Index 1 prints the name instead of the unused int slot; records are
							// written back to back with no line break.
							buf += "" + element.valueArray[j];
						}
						else
						{
							buf += element.strArray[0];
						}

						if(j + 1 < (int)ValueKey.KEY_MAX)
						{
							buf += ",";
						}
					}
				}
			}
		}
		
		return	buf;
	}
	
	/// <summary>
	/// 文字列を取得する
	/// </summary>
	public string GetString(int elementNo)
	{
		// Returns the title name, or string.Empty when no records are loaded.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[elementNo].strArray[0];
			}
		}
		
		return	string.Empty;
	}

	/// <summary>
	/// 整数値を取得する。
	/// </summary>
	public int GetInt(int elementNo, ValueKey arrayNo)
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
				}
				
				if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[elementNo].valueArray[(int)arrayNo];
			}
		}
		
		return	-1;
	}

	/// <summary>
	/// 整数値を取得する。
	/// </summary>
	public int GetInt(ValueKey arrayNo)
	{
		// Reads from the first record only; returns -1 when the table is empty.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
				}
				
				return	elements[0].valueArray[(int)arrayNo];
			}
		}
		
		return	-1;
	}
}
