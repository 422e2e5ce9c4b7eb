/*
 * Loads team race settings records into per-race Elements and, for a chosen race, builds the
 * starting line-up of horses. Store runs first: it reads each record's columns in LocalValueKey
 * order, packs them into separate int, float and string arrays, and then picks a provisional gate
 * for the user's horse in each record. Setup then takes one record's horse slots, puts the user's
 * horse at a random gate and fills the other gates with the listed horses in random order, each
 * with its FH. Getters read either per-race values from elements or per-gate values from
 * raceElementArray, so the gate-based ones (GetHorseID, GetFH) need Setup to have run.
 */
using UnityEngine;

//=================================================================================
// TeamSettingsTable
//=================================================================================
public class TeamSettingsTable : RaceSettingsTable
{
	/// <summary>
	/// Per-gate line-up built by Setup, indexed by gate number minus one; within this class only
	/// Setup fills it, and GetHorseID and GetFH index it directly.
	/// </summary>
	protected RaceElement[] raceElementArray;
	/// <summary>
	/// One Element per record loaded by Store, indexed by race number; it starts empty so the
	/// length checks in the getters return their fallbacks before loading, and Release sets it to
	/// null.
	/// </summary>
	protected TeamSettingsTable.Element[] elements = new TeamSettingsTable.Element[0];
	
	public static string NameTable = "TeamSettings";
	
	/// <summary>
	/// currentNo selects the record in elements whose horses make up the line-up, and must be 0 or
	/// more.
	/// </summary>
	public override void  Setup(int currentNo)
	{
		if (currentNo <= -1)
		{
			Assertion.Assert(false);
		}
		
		// Counts the record's HorseID slots holding 0 or more; the line-up gets one more gate than
		// this for the user's horse.
		int entryNum = GetHorseEntryNumber(currentNo);
		Debug.Log(" TeamSettingTable.cs Setup max : " + entryNum);
		
		// 馬データの整理
		CreateRaceElementArray(entryNum + 1, ref raceElementArray);
		// The int overload of Random.Range excludes its upper bound, so this yields 1..entryNum+1,
		// any gate in the line-up. Example: entryNum 3 gives 0..3, plus one gives gate 1..4. It
		// replaces the gate Store picked for this record.
		elements[currentNo].Umaban = Random.Range(0, entryNum + 1) + 1;
		// The user's horse is placed before the fill loop so that loop sees its gate as taken and
		// skips it.
		raceElementArray[elements[currentNo].Umaban - 1].SetId(GetUserHorseID(), false);
		Debug.Log("player raceElementArray[" + (elements[currentNo].Umaban - 1) + "] = " + GetUserHorseID());
		
		// The n-th entry of hKeyArray and fhKeyArray is the ID and FH column of the same horse
		// slot, so both arrays are read in step.
		ValueIntKey[] hKeyArray = {ValueIntKey.HorseID01,ValueIntKey.HorseID02,ValueIntKey.HorseID03,
			ValueIntKey.HorseID04,ValueIntKey.HorseID05,ValueIntKey.HorseID06,ValueIntKey.HorseID07,
			ValueIntKey.HorseID08,ValueIntKey.HorseID09,ValueIntKey.HorseID10,ValueIntKey.HorseID11,
			ValueIntKey.HorseID12,ValueIntKey.HorseID13,ValueIntKey.HorseID14,ValueIntKey.HorseID15,
			ValueIntKey.HorseID16,ValueIntKey.HorseID17,ValueIntKey.HorseID18};
		ValueIntKey[] fhKeyArray = {ValueIntKey.FH01,ValueIntKey.FH02,ValueIntKey.FH03,ValueIntKey.FH04,
			ValueIntKey.FH05,ValueIntKey.FH06,ValueIntKey.FH07,ValueIntKey.FH08,ValueIntKey.FH09,
			ValueIntKey.FH10,ValueIntKey.FH11,ValueIntKey.FH12,ValueIntKey.FH13,ValueIntKey.FH14,
			ValueIntKey.FH15,ValueIntKey.FH16,ValueIntKey.FH17,ValueIntKey.FH18};
		
		if (elements.Length <= currentNo)
		{
			Assertion.Assert(false);
		}
		
		TeamSettingsTable.Element datum = elements[currentNo];
		
		// Parallel lists: index i in idList and fhList describe the same horse, since they are
		// always added to and removed from together.
		System.Collections.Generic.List<int> idList = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> fhList = new System.Collections.Generic.List<int>();
		
		// Takes the first entryNum slots in listing order, so the listed horses are expected to
		// occupy HorseID01 onward without gaps.
		for (int i = 0; i < entryNum; ++i)
		{
			idList.Add(datum.valueIntArray[(int)hKeyArray[i]]);
			fhList.Add(datum.valueIntArray[(int)fhKeyArray[i]]);
		}

			
		int cnt = 0;
		int j = 0;
		int raceIndex = 0;
		
		// Walks the gates from the first, filling only those whose id is still negative, until
		// every listed horse has a gate. Example: 3 horses with the user at gate 2 fills indices
		// 0, 2 and 3 and skips index 1.
		for (; cnt < entryNum; ++j)
		{
			// Reaching the end means there are fewer free gates than horses; the loop stops here
			// instead of reading past the array.
			if (raceElementArray.Length <= j)
			{
				Assertion.Assert(false);
				break;
			}
			
			if  (0 <= raceElementArray[j].GetId())
			{
				continue;
			}
			
			// Picks a random remaining horse and removes it from both lists, so each listed horse
			// is placed at most once and the order varies between calls.
			raceIndex = Random.Range(0, idList.Count);
			raceElementArray[j].SetId(idList[raceIndex]);
			raceElementArray[j].SetFH(fhList[raceIndex]);
			idList.RemoveAt(raceIndex);
			fhList.RemoveAt(raceIndex);
			
			cnt += 1;
		}
		
		Debug.Log("TeamSettingsTable : call Setup");
		
		for (int k = 0; k < raceElementArray.Length; ++k)
		{
			Debug.Log("raceEntryArray[" + k + "] = (" + raceElementArray[k].IsCard() + ", " + raceElementArray[k].GetId() + ")\n");
		}

		
		// Base setup and race info run only after the line-up is complete.
		base.Setup(currentNo);
		SetupRaceInfo(currentNo);
	}
	
	/// <summary>
	/// Returns false when the table node or its record node is missing, leaving elements unchanged;
	/// on success elements is replaced with a new array.
	/// </summary>
	protected override  bool  Store(DictionaryAccesser accesser)
	{
		DataAccesser ds = accesser.GetAccesser(NameTable);
		if (ds != null)
		{
			DataAccesser dsRec = ds.GetAccesser(BaseTable.NameRecord);
			if (dsRec != null)
			{
				// Float型の配列要素番号を指す配列
				int[] keyTableFloat = {(int)LocalValueKey.localExpRate,
					(int)LocalValueKey.localOdds01,(int)LocalValueKey.localOdds02,
					(int)LocalValueKey.localOdds03,
					(int)LocalValueKey.localOdds04,(int)LocalValueKey.localOdds05,
					(int)LocalValueKey.localOdds06,(int)LocalValueKey.localOdds07,
					(int)LocalValueKey.localOdds08,(int)LocalValueKey.localOdds09,
					(int)LocalValueKey.localOdds10,(int)LocalValueKey.localOdds11,
					(int)LocalValueKey.localOdds12,(int)LocalValueKey.localOdds13,
					(int)LocalValueKey.localOdds14,(int)LocalValueKey.localOdds15,
					(int)LocalValueKey.localOdds16,(int)LocalValueKey.localOdds17,
					(int)LocalValueKey.localOdds18
				};
				
				// String型の配列要素番号を指す配列
				int[] keyTableStr = {(int)LocalValueKey.localRaceName,
					(int)LocalValueKey.localRace_BGM_Filename,
					(int)LocalValueKey.localGoalAfter_BGM_Filename
				};
				
				// Each column goes to the float, string or int array depending on which key table
				// lists its LocalValueKey index, at the next free position of that array, so
				// ValueFloatKey, ValueStrKey and ValueIntKey must list their keys in the same
				// relative order as LocalValueKey. Example: RaceName (2) becomes string 0, and
				// STEP (3) becomes int 2, after MasterID and RaceDataID.
				int dsRecCnt = dsRec.GetChildCount();
				elements = new TeamSettingsTable.Element[dsRecCnt];
				
				for (int i = 0; i < dsRecCnt; ++i)
				{
					TeamSettingsTable.Element datum = new TeamSettingsTable.Element();
					System.Int32 a = 0;
					System.Int32 f = 0;
					System.Int32 s = 0;
					
					// j walks every column, and keyArray[j] is that column's name, so keyArray
					// must follow LocalValueKey order as well.
					for (int j = 0; j < (int)LocalValueKey.KEY_MAX; ++j)
					{
						bool  flag = false;
						
						for (int k = 0; k < keyTableFloat.Length; ++k)
						{
							if (j == keyTableFloat[k])
							{
								datum.valueFloatArray[f] = dsRec.GetFloat(i, TeamSettingsTable.Element.keyArray[j], 0f);
								f+= 1;
								flag = true;
								break;
							}
						}
						
						if (flag)
						{
							continue;
						}
						
						for (int k = 0; k < keyTableStr.Length; ++k)
						{
							if (j == keyTableStr[k])
							{
								datum.valueStrArray[s] = dsRec.GetString(i, TeamSettingsTable.Element.keyArray[j], string.Empty);
								s+= 1;
								flag = true;
								break;
							}
						}
						
						if (flag)
						{
							continue;
						}
						
						// Any column not listed in either key table is read as an int.
						datum.valueIntArray[a] = dsRec.GetInt(i, TeamSettingsTable.Element.keyArray[j], 0);
						a+= 1;
					}
					
					elements[i] = datum;
				}
				
				// HACK データに埋め込めなかったので苦肉の策でスタートデータをランダム設定
				for (int i = 0; i < dsRecCnt; ++i)
				{
					// Runs after every record is stored because GetMaxEntry reads elements. num is
					// horses plus one and the upper bound is excluded, so the gate is 1..num;
					// example: 11 horses give num 12 and a gate from 1 to 12.
					int num = GetMaxEntry(i);
					elements[i].Umaban = Random.Range(1, num + 1);
				}
				
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Prints one block per record, with its int, float and string values on separate
	/// comma-separated lines; the int count is computed the same way as the int array's size.
	/// </summary>
	public  override  string ToString()
	{
		string s = "[" + NameTable + "]\n";
		
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; ++i)
			{
				Element datum = elements[i];
				
				s += "Int : ";
				for (int j = 0; j < (int)LocalValueKey.KEY_MAX - (int)ValueFloatKey.Max - (int)ValueStrKey.Max; ++j)
				{
					s += string.Empty + datum.valueIntArray[j];
					
					if (j + 1 < (int)LocalValueKey.KEY_MAX - (int)ValueFloatKey.Max - (int)ValueStrKey.Max)
					{
						s += ",";
					}
				}
				s += "\n";
				
				s += "Float : ";
				for (int j = 0; j < (int)ValueFloatKey.Max; ++j)
				{
					s += string.Empty + datum.valueFloatArray[j];
					
					if (j + 1 < (int)ValueFloatKey.Max)
					{
						s += ",";
					}
				}
				s += "\n";
				
				s += "String : ";
				for (int j = 0; j < (int)ValueStrKey.Max; ++j)
				{
					s += string.Empty + datum.valueStrArray[j];
					
					if (j + 1 < (int)ValueStrKey.Max)
					{
						s += ",";
					}
				}
				s += "\n";
			}
		}
		
		return s;
	}
	
	/// <summary>
	/// Drops each record's arrays and then the array itself; afterwards elements is null, so every
	/// getter that checks elements returns its fallback value.
	/// </summary>
	public  override  void  Release()
	{
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; ++i)
			{
				elements[i].Release();
				elements[i] = null;
			}
			elements = null;
		}
		
		base.Release();
	}
	
	/// <summary>
	/// Returns an empty string when nothing is loaded or the index is out of range.
	/// </summary>
	public string GetRaceName(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			
			return elements[elementsNo].valueStrArray[(int)ValueStrKey.RaceName];
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Returns -1 when nothing is loaded or either index is out of range; the key indexes the
	/// packed int array directly.
	/// </summary>
	public int GetInt(int elementNo, ValueIntKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Debug.Log("elementNo : " + elementNo);
				Assertion.Assert(false);
				return -1;
			}
			
			if (arrayNo < 0 || ValueIntKey.Max <= arrayNo)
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
	public int GetInt(ValueIntKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (arrayNo < 0 || ValueIntKey.Max <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[0].valueIntArray[(int)arrayNo];
		}
		
		return -1;
	}
	
	/// <summary>
	/// RaceDataID column of the record, or -1 when nothing is loaded or the index is out of range.
	/// </summary>
	public  override  int  GetRaceID(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			
			return GetInt(elementsNo, ValueIntKey.RaceDataID);
		}
		return -1;
	}

	/// <summary>
	/// Gates in the race, counting the listed horses plus the user's. Example: 11 horse slots in
	/// use give 12.
	/// </summary>
	public  override  int  GetMaxEntry(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			
			return GetHorseEntryNumber(elementsNo) + 1;	// 自分を足して+1。
		}
		return 0;
	}
	
	/// <summary>
	/// Counts HorseID slots holding 0 or more, wherever they sit among the 18; a negative ID marks
	/// an empty slot.
	/// </summary>
	int GetHorseEntryNumber(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			
			ValueIntKey[] hKeyArray = {ValueIntKey.HorseID01,ValueIntKey.HorseID02,ValueIntKey.HorseID03,
				ValueIntKey.HorseID04,ValueIntKey.HorseID05,ValueIntKey.HorseID06,ValueIntKey.HorseID07,
				ValueIntKey.HorseID08,ValueIntKey.HorseID09,ValueIntKey.HorseID10,ValueIntKey.HorseID11,
				ValueIntKey.HorseID12,ValueIntKey.HorseID13,ValueIntKey.HorseID14,ValueIntKey.HorseID15,
				ValueIntKey.HorseID16,ValueIntKey.HorseID17,ValueIntKey.HorseID18};
			
			int ret = 0;
			TeamSettingsTable.Element datum = elements[elementsNo];
			
			for (int i = 0; i < hKeyArray.Length; ++i)
			{
				if (0 <= datum.valueIntArray[(int)hKeyArray[i]])
				{
					ret += 1;
				}
			}
			
			return ret;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns the gate Store or Setup picked for the record.
	/// </summary>
	public  override  int  GetUserUmaban(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements[elementsNo].Umaban;
		}
		return 0;
	}

	/// <summary>
	/// number is a 1-based gate and elementsNo is not used; the result comes from the line-up Setup
	/// built. Card entries are mapped through GetHorseIDToCardID, others return the stored id.
	/// Example: number 1 reads index 0.
	/// </summary>
	public  override  int  GetHorseID(int elementsNo, int number)
	{
		if (number - 1 < 0 || raceElementArray.Length <= number - 1)
		{
			Assertion.Assert(false);
			return 0;
		}
		
		if (raceElementArray != null)
		{
			if (raceElementArray[number - 1].IsCard() == true)
			{
				return GetHorseIDToCardID(raceElementArray[number - 1].GetId());
			}
			
			return raceElementArray[number - 1].GetId();
		}
		
		return 0;
	}
	
	protected  override  int  GetBabaState(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
			}
			
			return elements[elementsNo]. valueIntArray[(int)ValueIntKey.BabaState];
		}
		return -1;
	}
	
	protected  override  int  GetWeather(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
			}
			
			return elements[elementsNo]. valueIntArray[(int)ValueIntKey.Weather];
		}
		return -1;
	}

	/// <summary>
	/// Difficulty is derived from the record's DifficultyFH through GetDifficultyFromFH.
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

	public  override  string  GetInRaceBGMFilename()
	{
		if (elements != null && 0 < elements.Length)
		{
			if (SingletonMonoBehaviour<CommonObject>.Instance == null ||
				SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			
			// The current game's data ID is used directly as the record index, so it must lie
			// within 0..Length-1.
			int index = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();	// レースNo扱い
			return elements[index].valueStrArray[(int)ValueStrKey.Race_BGM_Filename];			
		}
		
		return string.Empty;
	}
	
	public  override  string  GetRaceResultBGMFilename()
	{
		if (elements != null && 0 < elements.Length)
		{
			if (SingletonMonoBehaviour<CommonObject>.Instance == null ||
				SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			
			// Same indexing as GetInRaceBGMFilename, reading the after-goal track instead.
			int index = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();	// レースNo扱い
			return elements[index].valueStrArray[(int)ValueStrKey.GoalAfter_BGM_Filename];
		}
		
		return string.Empty;
	}

	/// <summary>
	/// PrizeID column of the record, or -1 when nothing is loaded.
	/// </summary>
	public  override  int  GetPrize(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements[elementsNo].
				valueIntArray[(int)ValueIntKey.PrizeID];
		}
		return -1;
	}
	
	public  override  float  GetExpRate(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0f;
			}
			
			// ExpRate is the first float column in LocalValueKey order, so Store puts it at float
			// index 0.
			return elements[elementsNo].valueFloatArray[0];
		}
		
		return 0f;
	}
	
	public  override  int  GetDifficultyFH(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			
			// GetInt checks the index again and returns -1 on failure, but the check above returns
			// 0 first.
			int ret = GetInt(elementsNo, ValueIntKey.DifficultyFH);
			return ret;
		}
		
		return 0;
	}
	
	public  override  int  GetLength()
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements.Length;
		}
		return 0;
	}
	
	/// <summary>
	/// umaban is a 1-based gate; the FH comes from the line-up Setup built, not from elements.
	/// </summary>
	public  override  int  GetFH(int elementsNo, int umaban)
	{
		if (elements != null)
		{
			if (umaban - 1 < 0 || raceElementArray.Length <= umaban - 1)
			{
				Assertion.Assert(false);
				return 0;
			}
			
			return raceElementArray[umaban - 1].FH;
		}
		return 0;
	}
	
	//=============================================================
	// Element
	//=============================================================
	public class Element
	{
		/// <summary>
		/// Column names in LocalValueKey order; Store looks each one up by its LocalValueKey index.
		/// </summary>
		public static string[] keyArray = {
			"MasterID", "RaceDataID", "RaceName",
			"STEP", "DifficultyFH", "CommentID", "Race_BGM_Filename", "GoalAfter_BGM_Filename",
			"ExpRate", "DegreeOfFatigue", "BabaState", "Weather", "Category", "Sex", "Foot", "Ability", "PrizeID",
			"HorseID01", "Odds01", "FH01", "HorseID02", "Odds02", "FH02", "HorseID03", "Odds03", "FH03",
			"HorseID04", "Odds04", "FH04", "HorseID05", "Odds05", "FH05", "HorseID06", "Odds06", "FH06",
			"HorseID07", "Odds07", "FH07", "HorseID08", "Odds08", "FH08", "HorseID09", "Odds09", "FH09",
			"HorseID10", "Odds10", "FH10", "HorseID11", "Odds11", "FH11", "HorseID12", "Odds12", "FH12",
			"HorseID13", "Odds13", "FH13", "HorseID14", "Odds14", "FH14", "HorseID15", "Odds15", "FH15",
			"HorseID16", "Odds16", "FH16", "HorseID17", "Odds17", "FH17", "HorseID18", "Odds18", "FH18"
		};
		
		/// <summary>
		/// Int columns are what remains after the 19 float and 3 string columns: 71 - 19 - 3 = 49,
		/// which equals ValueIntKey.Max.
		/// </summary>
		public int[]  valueIntArray = new int[(int)LocalValueKey.KEY_MAX - (int)ValueFloatKey.Max - (int)ValueStrKey.Max];
		
		public float[]  valueFloatArray = new float[(int)ValueFloatKey.Max];
		
		public string[] valueStrArray = new string[(int)ValueStrKey.Max];
		
		/// <summary>
		/// Gate of the user's horse; -1 until Store assigns one.
		/// </summary>
		public int Umaban = -1;
		
		public int horseId = -1;
		
		public void Release()
		{
			valueIntArray = null;
			valueFloatArray = null;
			valueStrArray = null;
		}
	}
	
	/// <summary>
	/// Full column order of a record; Store uses it together with keyArray to route each column
	/// into the packed arrays.
	/// </summary>
	private enum LocalValueKey : int
	{
		KEY_START = 0,
		localMasterID = KEY_START,
		localRaceDataID,
		localRaceName,
		localSTEP,
		localDifficultyFH,
		localCommentID,
		localRace_BGM_Filename,
		localGoalAfter_BGM_Filename,
		localExpRate,				// DS側でちがいます。	// Float化
		localDegreeOfFatigue,
		localBabaState,
		localWeather,
		LocalCategory,
		localSex,
		localFoot,
		localAbility,
		localPrizeID,
		localHorseID01,
		localOdds01,				// DS側でちがいます。	// Float化
		localFH01,
		localHorseID02,
		localOdds02,				// DS側でちがいます。	// Float化
		localFH02,
		localHorseID03,
		localOdds03,				// DS側でちがいます。	// Float化
		localFH03,
		localHorseID04,
		localOdds04,				// DS側でちがいます。	// Float化
		localFH04,
		localHorseID05,
		localOdds05,				// DS側でちがいます。	// Float化
		localFH05,
		localHorseID06,
		localOdds06,				// DS側でちがいます。	// Float化
		localFH06,
		localHorseID07,
		localOdds07,				// DS側でちがいます。	// Float化
		localFH07,
		localHorseID08,
		localOdds08,				// DS側でちがいます。	// Float化
		localFH08,
		localHorseID09,
		localOdds09,				// DS側でちがいます。	// Float化
		localFH09,
		localHorseID10,
		localOdds10,				// DS側でちがいます。	// Float化
		localFH10,
		localHorseID11,
		localOdds11,				// DS側でちがいます。	// Float化
		localFH11,
		localHorseID12,
		localOdds12,				// DS側でちがいます。	// Float化
		localFH12,
		localHorseID13,
		localOdds13,				// DS側でちがいます。	// Float化
		localFH13,
		localHorseID14,
		localOdds14,				// DS側でちがいます。	// Float化
		localFH14,
		localHorseID15,
		localOdds15,				// DS側でちがいます。	// Float化
		localFH15,
		localHorseID16,
		localOdds16,				// DS側でちがいます。	// Float化
		localFH16,
		localHorseID17,
		localOdds17,				// DS側でちがいます。	// Float化
		localFH17,
		localHorseID18,
		localOdds18,				// DS側でちがいます。	// Float化
		localFH18,
		
		KEY_MAX
	}
	
	/// <summary>
	/// Positions in valueFloatArray, in the order the float columns appear in LocalValueKey.
	/// </summary>
	public enum ValueFloatKey : int
	{
		ExpRate,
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
		
		Max
	}

	/// <summary>
	/// Positions in valueIntArray; HorseIDnn and FHnn sit next to each other because the Oddsnn
	/// column between them goes to the float array.
	/// </summary>
	public enum ValueIntKey : int
	{
		MasterID,
		RaceDataID,
		STEP,
		DifficultyFH,
		CommentID,
		DegreeOfFatigue,
		BabaState,
		Weather,
		Category,
		Sex,
		Foot,
		Ability,
		PrizeID,
		HorseID01,
		FH01,
		HorseID02,
		FH02,
		HorseID03,
		FH03,
		HorseID04,
		FH04,
		HorseID05,
		FH05,
		HorseID06,
		FH06,
		HorseID07,
		FH07,
		HorseID08,
		FH08,
		HorseID09,
		FH09,
		HorseID10,
		FH10,
		HorseID11,
		FH11,
		HorseID12,
		FH12,
		HorseID13,
		FH13,
		HorseID14,
		FH14,
		HorseID15,
		FH15,
		HorseID16,
		FH16,
		HorseID17,
		FH17,
		HorseID18,
		FH18,
		
		Max
	}
	
	/// <summary>
	/// Positions in valueStrArray, in the order the string columns appear in LocalValueKey.
	/// </summary>
	public enum ValueStrKey : int
	{
		RaceName,
		Race_BGM_Filename,
		GoalAfter_BGM_Filename,
		
		Max
	}
}
