/// <summary>
/// 勝つ５（WIN5）レース設定：テーブル
/// 行番号は設定ID。レース番号表示は同じ設定IDの WinFiveCommon テーブルから引く
/// </summary>
public class WinFiveSettingsTable : RaceSettingsTable
{
	/// <summary>
	/// Name of the table node read in Store; the rows themselves are read from its child named by
	/// NameRecord.
	/// </summary>
	public static string NameTable = "WinFiveSettings";
	public static string CommonTablePath = "Table/Download/WinFiveCommon";

	/// <summary>
	/// Starts empty so that GetLength returns 0 and every lookup fails its range check until Store
	/// succeeds.
	/// </summary>
	protected Element[] elements = new Element[0];

	/// <summary>
	/// Filled lazily by GetCommonTable and left null while loading fails, so each later call tries
	/// the load again.
	/// </summary>
	protected WinFiveCommonTable commonTable;

	// int型の配列を利用するキー
	public enum ValueIntKey
	{
		/// <summary>
		/// Order must match Element.keyIntArray, because Store pairs each enum index with the key
		/// string at the same position.
		/// </summary>
		MasterID = 0,
		RaceDataID,
		TimeCorrection,
		BabaState,
		Weather,

		Max
	}

	// string型の配列を利用するキー
	public enum ValueStrKey
	{
		/// <summary>
		/// Order must match Element.keyStrArray for the same reason as the int keys.
		/// </summary>
		RaceName = 0,
		RaceCGrade,
		RaceConditionText,

		Max
	}

	//----------------------------------------
	// 値を格納
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
		if (tableAccesser != null)
		{
			DataAccesser recordAccesser = tableAccesser.GetAccesser(NameRecord);
			if (recordAccesser != null)
			{
				// Each child of the record node becomes one Element, so the row index is the
				// elementsNo that the getters take.
				int num = recordAccesser.GetChildCount();
				elements = new Element[num];
				for (int i = 0; i < num; i++)
				{
					Element e = new Element();
					for (int n = 0; n < (int)ValueIntKey.Max; n++)
					{
						e.valueIntArray[n] = recordAccesser.GetInt(i, Element.keyIntArray[n], 0);
					}
					for (int n = 0; n < (int)ValueStrKey.Max; n++)
					{
						e.valueStrArray[n] = recordAccesser.GetString(i, Element.keyStrArray[n], string.Empty);
					}
					for (int n = 0; n < WinFiveCommonTable.ENTRY_MAX; n++)
					{
						// Per-entry columns carry a two-digit suffix: entry 0 reads HorseID01,
						// FH01 and Odds01, and entry 8 reads HorseID09. A missing horse ID
						// defaults to -1, which GetMaxEntry counts as an empty slot.
						string number = (n + 1).ToString("00");
						e.horseIdArray[n] = recordAccesser.GetInt(i, Element.KeyHorseID + number, -1);
						e.fhArray[n] = recordAccesser.GetInt(i, Element.KeyFH + number, 0);
						e.oddsArray[n] = recordAccesser.GetFloat(i, Element.KeyOdds + number, 0.0f);
					}
					elements[i] = e;
				}
				return true;
			}
		}
		// Returns false when either node is missing and leaves the previous elements in place.
		return false;
	}

	/// <summary>
	/// 同じ設定IDで引く WinFiveCommon テーブル（初回に読み込む）
	/// </summary>
	public WinFiveCommonTable GetCommonTable()
	{
		if (commonTable == null)
		{
			WinFiveCommonTable table = new WinFiveCommonTable();
			if (table.Load(CommonTablePath, true))
			{
				commonTable = table;
			}
		}
		return commonTable;
	}

	protected Element GetElement(int elementsNo)
	{
		// An out-of-range index logs an assertion and returns null. Each caller here turns that
		// null into its own fallback value: -1, 0 or an empty string.
		if (elements == null || elementsNo < 0 || elements.Length <= elementsNo)
		{
			Assertion.Assert(false);
			return null;
		}
		return elements[elementsNo];
	}

	public int GetInt(int elementsNo, ValueIntKey arrayNo)
	{
		Element e = GetElement(elementsNo);
		// ValueIntKey.Max itself is rejected, so only real keys index valueIntArray.
		if (e == null || arrayNo < 0 || ValueIntKey.Max <= arrayNo)
		{
			return -1;
		}
		return e.valueIntArray[(int)arrayNo];
	}

	protected string GetString(int elementsNo, ValueStrKey arrayNo)
	{
		Element e = GetElement(elementsNo);
		return (e != null) ? e.valueStrArray[(int)arrayNo] : string.Empty;
	}

	// レース名
	public string GetRaceName(int elementsNo)
	{
		return GetString(elementsNo, ValueStrKey.RaceName);
	}

	// グレード表示（G1 など）
	public string GetRaceCGrade(int elementsNo)
	{
		return GetString(elementsNo, ValueStrKey.RaceCGrade);
	}

	// 出走条件の表示（2歳 など）
	public string GetRaceConditionText(int elementsNo)
	{
		return GetString(elementsNo, ValueStrKey.RaceConditionText);
	}

	// レース番号の表示（1R など）
	public string GetRaceNumberDisp(int elementsNo)
	{
		WinFiveCommonTable common = GetCommonTable();
		// The race number is read by the same row index from the common table, and it is empty
		// when that table cannot be loaded.
		return (common != null) ? common.GetRaceNumberDisp(elementsNo) : string.Empty;
	}

	public override int GetRaceID(int elementsNo)
	{
		return GetInt(elementsNo, ValueIntKey.RaceDataID);
	}

	// 出走頭数（馬IDが入っている枠の数）
	public override int GetMaxEntry(int elementsNo)
	{
		Element e = GetElement(elementsNo);
		if (e == null)
		{
			return 0;
		}
		// Counts every slot with a non-negative ID rather than stopping at the first gap: with
		// slots 1, 2 and 4 filled and slot 3 empty, the result is 3.
		int n = 0;
		for (int i = 0; i < e.horseIdArray.Length; i++)
		{
			if (0 <= e.horseIdArray[i])
			{
				n++;
			}
		}
		return n;
	}

	// 馬番（1から）の馬ID
	public override int GetHorseID(int elementsNo, int number)
	{
		Element e = GetElement(elementsNo);
		if (e == null)
		{
			return -1;
		}
		// number starts at 1, so number 1 reads index 0. Zero, or any number above ENTRY_MAX,
		// asserts and returns -1.
		if (number - 1 < 0 || e.horseIdArray.Length <= number - 1)
		{
			Assertion.Assert(false);
			return -1;
		}
		return e.horseIdArray[number - 1];
	}

	// 馬番（1から）のFH
	public override int GetFH(int elementsNo, int umaban)
	{
		Element e = GetElement(elementsNo);
		if (e == null)
		{
			return 0;
		}
		if (umaban - 1 < 0 || e.fhArray.Length <= umaban - 1)
		{
			Assertion.Assert(false);
			return 0;
		}
		return e.fhArray[umaban - 1];
	}

	// 単勝オッズ（配列番号は0から）
	public override float GetOdds(int elementsNo, int arrayNo)
	{
		Element e = GetElement(elementsNo);
		if (e == null)
		{
			return 0;
		}
		// Unlike GetHorseID and GetFH, odds take an index that starts at 0.
		if (arrayNo < 0 || e.oddsArray.Length <= arrayNo)
		{
			Assertion.Assert(false);
			return 0;
		}
		return e.oddsArray[arrayNo];
	}

	protected override int GetBabaState(int elementsNo)
	{
		return GetInt(elementsNo, ValueIntKey.BabaState);
	}

	protected override int GetWeather(int elementsNo)
	{
		return GetInt(elementsNo, ValueIntKey.Weather);
	}

	public override int GetLength()
	{
		return (elements != null) ? elements.Length : 0;
	}

	//------------------------------------------------
	// キーと値のクラス
	public class Element
	{
		public const string KeyHorseID = "HorseID";
		public const string KeyFH = "FH";
		public const string KeyOdds = "Odds";

		/// <summary>
		/// Positions here must line up with ValueIntKey and ValueStrKey, since Store indexes these
		/// arrays by enum value.
		/// </summary>
		public static string[] keyIntArray = { "MasterID", "RaceDataID", "TimeCorrection", "BabaState", "Weather" };
		public static string[] keyStrArray = { "RaceName", "RaceCGrade", "RaceConditionText" };

		public int[] valueIntArray = new int[(int)ValueIntKey.Max];
		public string[] valueStrArray = new string[(int)ValueStrKey.Max];
		public int[] horseIdArray = new int[WinFiveCommonTable.ENTRY_MAX];
		public int[] fhArray = new int[WinFiveCommonTable.ENTRY_MAX];
		public float[] oddsArray = new float[WinFiveCommonTable.ENTRY_MAX];
	}
}
