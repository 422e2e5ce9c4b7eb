/*
 * Loads title records, each with a name, a difficulty and up to eight race settings IDs, and
 * serves them by record index. Store reads each record's columns in ValueKey order, putting
 * TitleRaceName into strArray and every other column into valueArray at its own ValueKey position.
 * Getters return an empty string, -1 or 0 when nothing is loaded or the index is out of range.
 */
using UnityEngine;

//=================================================================================
// TitleManagerTable
//=================================================================================
public class TitleManagerTable : RaceManagerTable
{
	/// <summary>
	/// Size of each record's string array, which holds only TitleRaceName.
	/// </summary>
	public  static  int KEY_STRING_MAX = 1;
	
	public static string NameTable = "TitleManager";
	protected Element[] elements = new Element[0];

	/// <summary>
	/// Returns false when the table node or its record node is missing, leaving elements unchanged.
	/// </summary>
	protected override  bool  Store(DictionaryAccesser accesser)
	{
		DataAccesser ds = accesser.GetAccesser(NameTable);
		if (ds != null)
		{
			DataAccesser dsRec = ds.GetAccesser(BaseTable.NameRecord);
			if (dsRec != null)
			{
				int dsRecCnt = dsRec.GetChildCount();
				elements = new TitleManagerTable.Element[dsRecCnt];

				for (int i = 0; i < dsRecCnt; ++i)
				{
					Element datum = new Element();
					
					// Ints keep their ValueKey index, so valueArray[TitleRaceName] stays 0 while
					// the name goes to strArray[0].
					for (int j = 0; j < (int)ValueKey.KEY_MAX; ++j)
					{
						if (j == (int)ValueKey.TitleRaceName)
						{
							datum.strArray[0] = dsRec.GetString(i, TitleManagerTable.Element.keyArray[j], string.Empty);
						}
						else
						{
							datum.valueArray[j] = dsRec.GetInt(i, TitleManagerTable.Element.keyArray[j], 0);
						}
					}
					elements[i] = datum;
				}
				
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Prints each record as one comma-separated line, with the name at its own column position.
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
						s+= string.Empty + datum.strArray[0];
					}
					else
					{
						s += string.Empty + datum.valueArray[j];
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
			
			return elements[elementNo].strArray[0];
		}
		
		return string.Empty;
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
			
			return elements[elementNo].valueArray[(int)arrayNo];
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
			
			return elements[0].valueArray[(int)arrayNo];
		}

		return -1;
	}
	
	/// <summary>
	/// The DifficultyFH column converted by GetDifficultyFromFH; 0 when nothing is loaded or the
	/// index is out of range.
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
			
			int ret = GetInt(elementsNo, ValueKey.DifficultyFH);
			return ret;
		}
		
		return 0;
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
		/// HorseId01 aliases RaceSettingsID_01 (3) and comes after KEY_MAX, so the column count
		/// stays 11.
		/// </summary>
		HorseId01 = RaceSettingsID_01,
	}

	public class Element
	{
		/// <summary>
		/// Column names in ValueKey order; valueArray is indexed by the same values.
		/// </summary>
		public static string[] keyArray = {"MasterID", "TitleRaceName", "DifficultyFH", "RaceSettingsID_01", "RaceSettingsID_02", "RaceSettingsID_03", "RaceSettingsID_04",
			"RaceSettingsID_05", "RaceSettingsID_06", "RaceSettingsID_07", "RaceSettingsID_08"
		};
		public int[]  valueArray = new int[(int)ValueKey.KEY_MAX];
		public string[] strArray = new string[TitleManagerTable.KEY_STRING_MAX];
	}
}
