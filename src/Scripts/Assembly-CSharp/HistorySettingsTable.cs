/*
 * Loads the rows of the "HistorySettings" table into per-row Element objects and serves them to
 * race setup through typed getters. Store reads each record's 72 named columns and sorts every
 * column into one of three arrays (ints, floats, strings) by its position in keyArray. The public
 * ValueIntKey, ValueFloatKey and ValueStrKey enums give each value's index within those arrays.
 * Getters take a row index (or read row 0, or the row chosen by GameInformation) and return a
 * fixed default such as -1, 0 or an empty string while elements is empty or null. Release clears
 * every row and sets elements to null.
 */
using UnityEngine;

public class HistorySettingsTable : RaceSettingsTable
{
	/// <summary>
	/// Lists the 72 columns in exactly the order of Element.keyArray, so each member's value is
	/// that column's position in the record (localRaceName is 2, localExpRate is 8, KEY_MAX is 72).
	/// </summary>
	private enum LocalValueKey
	{
		KEY_START,
		localMasterID = 0,
		localRaceDataID,
		localRaceName,
		localSTEP,
		localDifficultyFH,
		localCommentID,
		localRace_BGM_Filename,
		localGoalAfter_BGM_Filename,
		localExpRate,
		localDegreeOfFatigue,
		localBabaState,
		localWeather,
		LocalCategory,
		localSex,
		localFoot,
		localAbility,
		localPrizeID,
		localUserUmaban,
		localHorseID01,
		localOdds01,
		localFH01,
		localHorseID02,
		localOdds02,
		localFH02,
		localHorseID03,
		localOdds03,
		localFH03,
		localHorseID04,
		localOdds04,
		localFH04,
		localHorseID05,
		localOdds05,
		localFH05,
		localHorseID06,
		localOdds06,
		localFH06,
		localHorseID07,
		localOdds07,
		localFH07,
		localHorseID08,
		localOdds08,
		localFH08,
		localHorseID09,
		localOdds09,
		localFH09,
		localHorseID10,
		localOdds10,
		localFH10,
		localHorseID11,
		localOdds11,
		localFH11,
		localHorseID12,
		localOdds12,
		localFH12,
		localHorseID13,
		localOdds13,
		localFH13,
		localHorseID14,
		localOdds14,
		localFH14,
		localHorseID15,
		localOdds15,
		localFH15,
		localHorseID16,
		localOdds16,
		localFH16,
		localHorseID17,
		localOdds17,
		localFH17,
		localHorseID18,
		localOdds18,
		localFH18,
		KEY_MAX
	}

	/// <summary>
	/// Index into Element.valueFloatArray: ExpRate is slot 0, and OddsNN sits at slot NN, so the
	/// odds slot number equals the horse number.
	/// </summary>
	public enum ValueFloatKey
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
	/// Index into Element.valueIntArray, giving the 50 int columns in keyArray order once the float
	/// and string columns are skipped; HorseIDnn is at 12+2*nn and FHnn at 13+2*nn, so HorseID03 is
	/// 18.
	/// </summary>
	public enum ValueIntKey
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
		UserUmaban,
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
	/// Index into Element.valueStrArray, in the order Store meets columns 2, 6 and 7.
	/// </summary>
	public enum ValueStrKey
	{
		RaceName,
		Race_BGM_Filename,
		GoalAfter_BGM_Filename,
		Max
	}

	/// <summary>
	/// One table row, with values split by type; the array sizes come from the KEY_*_MAX statics
	/// when the Element is created.
	/// </summary>
	public class Element
	{
		public int[] valueIntArray = new int[KEY_INT_MAX];

		public float[] valueFloatArray = new float[KEY_FLOAT_MAX];

		public string[] valueStrArray = new string[KEY_STRING_MAX];

		/// <summary>
		/// Column names in record order. A position here decides which typed array gets the value,
		/// so inserting or reordering names shifts every later index used by Store and the enums.
		/// </summary>
		public static string[] keyArray = new string[72]
		{
			"MasterID",
			"RaceDataID",
			"RaceName",
			"STEP",
			"Difficulty",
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
			"UserUmaban",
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
			"FH18"
		};

		/// <summary>
		/// Drops the three arrays, so any getter called on this row afterwards would fail on a null
		/// array.
		/// </summary>
		public void Release()
		{
			valueIntArray = null;
			valueFloatArray = null;
			valueStrArray = null;
		}
	}

	/// <summary>
	/// Sizes valueFloatArray; must equal the 19 float columns Store picks out (ExpRate plus 18
	/// odds).
	/// </summary>
	public static int KEY_FLOAT_MAX = 19;

	public static int KEY_FLOAT_START;

	public static int KEY_STRING_MAX = 3;

	public static int KEY_STRING_START;

	/// <summary>
	/// 72 columns minus 19 floats minus 3 strings leaves 50 ints, which is the size of
	/// valueIntArray.
	/// </summary>
	public static int KEY_INT_MAX = 50;

	public static int KEY_INT_START;

	public static string NameTable = "HistorySettings";

	/// <summary>
	/// Starts empty rather than null, so every getter's length check returns its default until
	/// Store fills it.
	/// </summary>
	protected Element[] elements = new Element[0];

	/// <summary>
	/// Returns false, leaving elements as it was, when either the table or its record accessor is
	/// missing. Values absent from a record fall back to 0, 0f or an empty string.
	/// </summary>
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser accesser2 = accesser.GetAccesser(NameTable);
		if (accesser2 != null)
		{
			DataAccesser accesser3 = accesser2.GetAccesser(BaseTable.NameRecord);
			if (accesser3 != null)
			{
				// keyArray positions of the float columns: ExpRate at 8, then Odds01 at 19 and
				// every third column after it up to Odds18 at 70.
				int[] array = new int[19]
				{
					8,
					19,
					22,
					25,
					28,
					31,
					34,
					37,
					40,
					43,
					46,
					49,
					52,
					55,
					58,
					61,
					64,
					67,
					70
				};
				// keyArray positions of RaceName, Race_BGM_Filename and GoalAfter_BGM_Filename.
				int[] array2 = new int[3] { 2, 6, 7 };
				int childCount = accesser3.GetChildCount();
				// Replaces any rows from an earlier Store with one Element per child record.
				elements = new Element[childCount];
				for (int i = 0; i < childCount; i++)
				{
					Element element = new Element();
					int num = 0;
					int num2 = 0;
					int num3 = 0;
					// num, num2 and num3 count how many int, float and string slots have been
					// filled so far, so each typed array is packed in column order with no gaps.
					for (int j = 0; j < 72; j++)
					{
						bool flag = false;
						// Floats are checked first, then strings; a column found in neither list
						// is an int.
						for (int k = 0; k < array.Length; k++)
						{
							if (j == array[k])
							{
								element.valueFloatArray[num2] = accesser3.GetFloat(i, Element.keyArray[j], 0f);
								num2++;
								flag = true;
								break;
							}
						}
						if (flag)
						{
							continue;
						}
						for (int l = 0; l < array2.Length; l++)
						{
							if (j == array2[l])
							{
								element.valueStrArray[num3] = accesser3.GetString(i, Element.keyArray[j], string.Empty);
								num3++;
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							// Example: column 18 (HorseID01) is neither float nor string and
							// arrives after 14 earlier ints, so it lands in int slot 14, matching
							// ValueIntKey.HorseID01.
							element.valueIntArray[num] = accesser3.GetInt(i, Element.keyArray[j], 0);
							num++;
						}
					}
					elements[i] = element;
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds a debug dump with three lines per row (ints, floats, strings), each list
	/// comma-separated in slot order.
	/// </summary>
	public override string ToString()
	{
		string text = "[" + NameTable + "]\n";
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				Element element = elements[i];
				text += "Int : ";
				for (int j = 0; j < KEY_INT_MAX; j++)
				{
					text = text + string.Empty + element.valueIntArray[j];
					if (j + 1 < KEY_INT_MAX)
					{
						text += ",";
					}
				}
				text += "\n";
				text += "Float : ";
				for (int k = 0; k < KEY_FLOAT_MAX; k++)
				{
					text = text + string.Empty + element.valueFloatArray[k];
					if (k + 1 < KEY_FLOAT_MAX)
					{
						text += ",";
					}
				}
				text += "\n";
				text += "String : ";
				for (int l = 0; l < KEY_STRING_MAX; l++)
				{
					text = text + string.Empty + element.valueStrArray[l];
					if (l + 1 < KEY_STRING_MAX)
					{
						text += ",";
					}
				}
				text += "\n";
			}
		}
		return text;
	}

	/// <summary>
	/// Asserts when currentNo is -1 but still runs base setup and SetupRaceInfo with that value.
	/// </summary>
	public override void Setup(int currentNo)
	{
		if (currentNo == -1)
		{
			Assertion.Assert(false);
		}
		base.Setup(currentNo);
		SetupRaceInfo(currentNo);
	}

	/// <summary>
	/// Each row is released and cleared before the base class release runs; afterwards elements is
	/// null and the getters return their defaults.
	/// </summary>
	public override void Release()
	{
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				elements[i].Release();
				elements[i] = null;
			}
			elements = null;
		}
		base.Release();
	}

	/// <summary>
	/// Returns string slot 0 (RaceName) for the row, or an empty string when the row index is out
	/// of range or no rows are loaded.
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
			return elements[elementsNo].valueStrArray[0];
		}
		return string.Empty;
	}

	/// <summary>
	/// Both indices are range-checked; -1 signals either a bad index or an empty table.
	/// </summary>
	public float GetFloat(int elementNo, int arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1f;
			}
			if (arrayNo < 0 || KEY_FLOAT_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1f;
			}
			return elements[elementNo].valueFloatArray[arrayNo];
		}
		return -1f;
	}

	/// <summary>
	/// Always reads row 0, so this suits tables holding a single relevant row.
	/// </summary>
	public float GetFloat(ValueFloatKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (arrayNo < ValueFloatKey.ExpRate || KEY_FLOAT_MAX <= (int)arrayNo)
			{
				Assertion.Assert(false);
				return -1f;
			}
			return elements[0].valueFloatArray[(int)arrayNo];
		}
		return -1f;
	}

	/// <summary>
	/// Returns -1 for a bad row or key; a stored value of -1 cannot be told apart from that error.
	/// </summary>
	public int GetInt(int elementNo, ValueIntKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			if (arrayNo < ValueIntKey.MasterID || KEY_INT_MAX <= (int)arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[elementNo].valueIntArray[(int)arrayNo];
		}
		return -1;
	}

	/// <summary>
	/// Like the row-indexed overload but always reads row 0.
	/// </summary>
	public int GetInt(ValueIntKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (arrayNo < ValueIntKey.MasterID || KEY_INT_MAX <= (int)arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[0].valueIntArray[(int)arrayNo];
		}
		return -1;
	}

	/// <summary>
	/// Int slot 1 is RaceDataID.
	/// </summary>
	public override int GetRaceID(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[elementsNo].valueIntArray[1];
		}
		return -1;
	}

	/// <summary>
	/// Counts the horse slots whose ID is zero or above; only negative IDs are left out. A missing
	/// column loads as 0 and therefore counts.
	/// </summary>
	public override int GetMaxEntry(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			ValueIntKey[] array = new ValueIntKey[18]
			{
				ValueIntKey.HorseID01,
				ValueIntKey.HorseID02,
				ValueIntKey.HorseID03,
				ValueIntKey.HorseID04,
				ValueIntKey.HorseID05,
				ValueIntKey.HorseID06,
				ValueIntKey.HorseID07,
				ValueIntKey.HorseID08,
				ValueIntKey.HorseID09,
				ValueIntKey.HorseID10,
				ValueIntKey.HorseID11,
				ValueIntKey.HorseID12,
				ValueIntKey.HorseID13,
				ValueIntKey.HorseID14,
				ValueIntKey.HorseID15,
				ValueIntKey.HorseID16,
				ValueIntKey.HorseID17,
				ValueIntKey.HorseID18
			};
			int num = 0;
			Element element = elements[elementsNo];
			for (int i = 0; i < array.Length; i++)
			{
				if (0 <= element.valueIntArray[(int)array[i]])
				{
					num++;
				}
			}
			return num;
		}
		return 0;
	}

	/// <summary>
	/// Reads int slot 13 (UserUmaban) and logs it; unlike the other getters, it applies no range
	/// check to elementsNo.
	/// </summary>
	public override int GetUserUmaban(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			Debug.Log("GetUserUmaban( " + elementsNo + " ) : " + elements[elementsNo].valueIntArray[13]);
			return elements[elementsNo].valueIntArray[13];
		}
		return 0;
	}

	/// <summary>
	/// umaban is 1-based: umaban 3 becomes index 2, selects HorseID03, and reads int slot 18.
	/// Values outside 1 to 18 assert and return 0.
	/// </summary>
	public override int GetHorseID(int elementsNo, int umaban)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			int num = umaban - 1;
			ValueIntKey[] array = new ValueIntKey[18]
			{
				ValueIntKey.HorseID01,
				ValueIntKey.HorseID02,
				ValueIntKey.HorseID03,
				ValueIntKey.HorseID04,
				ValueIntKey.HorseID05,
				ValueIntKey.HorseID06,
				ValueIntKey.HorseID07,
				ValueIntKey.HorseID08,
				ValueIntKey.HorseID09,
				ValueIntKey.HorseID10,
				ValueIntKey.HorseID11,
				ValueIntKey.HorseID12,
				ValueIntKey.HorseID13,
				ValueIntKey.HorseID14,
				ValueIntKey.HorseID15,
				ValueIntKey.HorseID16,
				ValueIntKey.HorseID17,
				ValueIntKey.HorseID18
			};
			if (num < 0 || array.Length <= num)
			{
				Assertion.Assert(false);
				return 0;
			}
			Debug.Log("elementsNo : " + elementsNo + ", array[ " + num + " ] : " + array[num] + ", HorseId : " + elements[elementsNo].valueIntArray[(int)array[num]]);
			return elements[elementsNo].valueIntArray[(int)array[num]];
		}
		return 0;
	}

	/// <summary>
	/// Int slot 6 is BabaState.
	/// </summary>
	protected override int GetBabaState(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[elementsNo].valueIntArray[6];
		}
		return -1;
	}

	/// <summary>
	/// Int slot 7 is Weather.
	/// </summary>
	protected override int GetWeather(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[elementsNo].valueIntArray[7];
		}
		return -1;
	}

	/// <summary>
	/// arrayNo is used directly as the float slot, so 1 to 18 are Odds01 to Odds18; 0 would be
	/// ExpRate and is rejected.
	/// </summary>
	public override float GetOdds(int elementsNo, int arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0f;
			}
			if (arrayNo < 1 || 19 <= arrayNo)
			{
				Assertion.Assert(false);
				return 0f;
			}
			float num = elements[elementsNo].valueFloatArray[arrayNo];
			return num;
		}
		return 0f;
	}

	/// <summary>
	/// Tests only for null, not for an empty table; with no rows, the row range check asserts and
	/// returns 0.
	/// </summary>
	public override int GetFH(int elementsNo, int umaban)
	{
		if (elements != null)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			int num = umaban - 1;
			ValueIntKey[] array = new ValueIntKey[18]
			{
				ValueIntKey.FH01,
				ValueIntKey.FH02,
				ValueIntKey.FH03,
				ValueIntKey.FH04,
				ValueIntKey.FH05,
				ValueIntKey.FH06,
				ValueIntKey.FH07,
				ValueIntKey.FH08,
				ValueIntKey.FH09,
				ValueIntKey.FH10,
				ValueIntKey.FH11,
				ValueIntKey.FH12,
				ValueIntKey.FH13,
				ValueIntKey.FH14,
				ValueIntKey.FH15,
				ValueIntKey.FH16,
				ValueIntKey.FH17,
				ValueIntKey.FH18
			};
			if (num < 0 || array.Length <= num)
			{
				Assertion.Assert(false);
				return 0;
			}
			Debug.Log("elementsNo : " + elementsNo + ", array[ " + num + " ] : " + array[num] + ", FH : " + elements[elementsNo].valueIntArray[(int)array[num]]);
			return elements[elementsNo].valueIntArray[(int)array[num]];
		}
		return 0;
	}

	/// <summary>
	/// Reads the raw DifficultyFH value and converts it with the base class's GetDifficultyFromFH.
	/// </summary>
	public override int GetDifficulty(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			int difficultyFH = GetDifficultyFH(elementsNo);
			return GetDifficultyFromFH(difficultyFH);
		}
		return 0;
	}

	/// <summary>
	/// Int slot 2 is STEP.
	/// </summary>
	public int GetStep(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			return elements[elementsNo].valueIntArray[2];
		}
		return 0;
	}

	/// <summary>
	/// Float slot 0 is ExpRate.
	/// </summary>
	public override float GetExpRate(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0f;
			}
			return elements[elementsNo].valueFloatArray[0];
		}
		return 0f;
	}

	/// <summary>
	/// Reads the row picked by the game's current data ID rather than by a parameter, and returns
	/// string slot 1 (Race_BGM_Filename).
	/// </summary>
	public override string GetInRaceBGMFilename()
	{
		if (elements != null && 0 < elements.Length)
		{
			if (SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			// The data ID is used as the row index with no range check against elements.
			int dataID = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();
			return elements[dataID].valueStrArray[1];
		}
		return string.Empty;
	}

	/// <summary>
	/// Same row selection as GetInRaceBGMFilename, returning string slot 2
	/// (GoalAfter_BGM_Filename).
	/// </summary>
	public override string GetRaceResultBGMFilename()
	{
		if (elements != null && 0 < elements.Length)
		{
			if (SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			int dataID = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetDataID();
			return elements[dataID].valueStrArray[2];
		}
		return string.Empty;
	}

	/// <summary>
	/// Int slot 12 is PrizeID; no range check is applied to elementsNo.
	/// </summary>
	public override int GetPrize(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements[elementsNo].valueIntArray[12];
		}
		return -1;
	}

	/// <summary>
	/// The row is checked here and again inside GetInt; the value comes from int slot 3, whose
	/// source column is named "Difficulty".
	/// </summary>
	public override int GetDifficultyFH(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			int @int = GetInt(elementsNo, ValueIntKey.DifficultyFH);
			return @int;
		}
		return 0;
	}

	/// <summary>
	/// Returns 0 both before Store and after Release.
	/// </summary>
	public override int GetLength()
	{
		if (elements != null && 0 < elements.Length)
		{
			return elements.Length;
		}
		return 0;
	}
}
