/*
 * Loads limited-time title records, each with a name, a difficulty, start and end strings and up
 * to eight race settings IDs, and serves them by record index. Store reads every record's columns
 * in ValueKey order: the three string columns go in turn into valueStrArray, and each other column
 * goes into valueIntArray at its own ValueKey position. Getters check that records exist and the
 * index is in range, and otherwise return an empty string, -1 or 0.
 */
using UnityEngine;

//=================================================================================
// TitleManagerLimitedTimeTable
//=================================================================================
public class TitleManagerLimitedTimeTable : RaceManagerTable
{
	/// <summary>
	/// Size of each record's string array; it matches the three string columns Store routes.
	/// </summary>
	public  static  int KEY_STRING_MAX = 3;
	
	public static string NameTable = "TitleManagerLimitedTime";
	protected Element[] elements = new Element[0];
	
	protected override  bool  Store(DictionaryAccesser accesser)
	{
		DataAccesser ds = accesser.GetAccesser(NameTable);
		if (ds != null)
		{
			DataAccesser dsRec = ds.GetAccesser(BaseTable.NameRecord);
			if (dsRec != null)
			{
				// String型の配列要素を指す配列
				int[] keyTableStr = {
					(int)ValueKey.TitleRaceName, 
					(int)ValueKey.StartDate,
					(int)ValueKey.EndDate
				};
				
				int dsRecCnt = dsRec.GetChildCount();
				elements = new TitleManagerLimitedTimeTable.Element[dsRecCnt];
				
				for (int i = 0; i < dsRecCnt; ++i)
				{
					Element datum = new Element();
					int cnt = 0;
					int strCnt = 0;
					
					// Int columns keep their ValueKey index, so the int slots of the three string
					// columns stay 0, while strings are packed in order. Example: StartDate (3)
					// becomes string 1.
					for (int j = 0; j < (int)ValueKey.KEY_MAX; ++j)
					{
						bool  flag = false;
						for (int k = 0; k < keyTableStr.Length; ++k)
						{
							if (j == keyTableStr[k])
							{
								datum.valueStrArray[strCnt] = dsRec.GetString(i, Element.keyArray[j], string.Empty);
								strCnt+= 1;
								flag = true;
								break;
							}
						}
						if (flag)
						{
							continue;
						}
						
						datum.valueIntArray[j] = dsRec.GetInt(i, TitleManagerLimitedTimeTable.Element.keyArray[j], 0);
						cnt+= 1;
					}
					elements[i] = datum;
				}
				
				
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only the TitleRaceName position is printed from the string array; every other position
	/// prints the record's int slot.
	/// </summary>
	public  override  string  ToString()
	{
		string s = "[" + NameTable + "]\n";
		
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; ++i)
			{
				Element datum = elements[i];
				for (int j = 0; j < (int)ValueKey.KEY_MAX; ++j)
				{
					if (j == (int)ValueKey.TitleRaceName)
					{
						s+= string.Empty + datum.valueStrArray[0];
					}
					else
					{
						s += string.Empty + datum.valueIntArray[j];
					}
					if (j + 1 < (int)ValueKey.KEY_MAX)
					{
						s += ",";
					}
				}
				s += "\n";
			}
		}
		
		return s;
	}
	
	public  string  GetString(int elementNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			
			return elements[elementNo].valueStrArray[0];
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// arrayNo 0, 1 and 2 are TitleRaceName, StartDate and EndDate, the order in which Store fills
	/// them.
	/// </summary>
	public  string  GetString(int elementNo, int arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			
			if (arrayNo < 0 || KEY_STRING_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			
			return elements[elementNo].valueStrArray[(int)arrayNo];
		}
		
		return string.Empty;
	}
	public  int  Getelements()
	{
		return elements.Length;
	}
	public  int  GetInt(int elementNo, ValueKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			if (arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementNo].valueIntArray[(int)arrayNo];
		}
		return -1;
	}
	
	/// <summary>
	/// Reads from the first record only.
	/// </summary>
	public  int  GetInt(ValueKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
			}
			
			return elements[0].valueIntArray[(int)arrayNo];
		}
		
		return -1;
	}
	
	/// <summary>
	/// Reaches the DifficultyFH column through GetDifficultyFH and GetIntDifficulty, then converts
	/// it with GetDifficultyFromFH.
	/// </summary>
	public  override  int  GetDifficulty(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			
			int fh = GetDifficultyFH(elementsNo);
			return GetDifficultyFromFH(fh);
		}
		return 0;
	}
	
	public  int GetDifficultyFH(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			
			int ret = GetIntDifficulty(elementsNo);
			return ret;
		}
		
		return 0;
	}
	
	public  int  GetIntDifficulty(int elementNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementNo].valueIntArray[(int)ValueKey.DifficultyFH];
		}
		return -1;
	}
	
	public override int GetLength()
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements.Length;
		}
		return 0;
	}
	
	//=============================================================
	// Element
	//=============================================================
	public enum ValueKey : int
	{
		KEY_START = 0,
		MasterID = KEY_START,
		TitleRaceName,
		DifficultyFH,
		StartDate,
		EndDate,
		RaceSettingsID_01,
		RaceSettingsID_02,
		RaceSettingsID_03,
		RaceSettingsID_04,
		RaceSettingsID_05,
		RaceSettingsID_06,
		RaceSettingsID_07,
		RaceSettingsID_08,
		KEY_MAX,
		/// <summary>
		/// TitleId aliases RaceSettingsID_01 (5) and comes after KEY_MAX, so the column count stays
		/// 13.
		/// </summary>
		TitleId = RaceSettingsID_01,
	}
	
	public class Element
	{
		/// <summary>
		/// Column names in ValueKey order; valueIntArray is indexed by the same values.
		/// </summary>
		public static string[] keyArray = {"MasterID", "TitleRaceName", "DifficultyFH", "StartDate", "EndDate", 
			"RaceSettingsID_01", "RaceSettingsID_02", "RaceSettingsID_03", "RaceSettingsID_04",
			"RaceSettingsID_05", "RaceSettingsID_06", "RaceSettingsID_07", "RaceSettingsID_08"
		};
		
		public int[]  valueIntArray = new int[(int)ValueKey.KEY_MAX];

		public string[] valueStrArray = new string[TitleManagerLimitedTimeTable.KEY_STRING_MAX];
	}
}
