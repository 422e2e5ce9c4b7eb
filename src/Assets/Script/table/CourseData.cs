/// <summary>
/// コースデータ（コース番号で Course テーブルを引く）
/// 最大上り勾配・最大曲率は Course テーブルの MaxSlope・MaxCurve 列を読む
/// </summary>
public static class CourseData
{
	/// <summary>
	/// Column names used as keys when reading a course record.
	/// </summary>
	public const string KeyMaxSlope = "MaxSlope";
	public const string KeyMaxCurve = "MaxCurve";

	/// <summary>
	/// Cached record accessor, loaded on the first slope or curve query. If loading yields nothing
	/// it stays null, and every later query tries to load again.
	/// </summary>
	private static DataAccesser records;

	// 競馬場番号
	public static int GetCourseTrackId(int courseId)
	{
		return CourseTable.GET_CD_KJ_ID(courseId);
	}

	// 距離
	public static int GetDist(int courseId)
	{
		return CourseTable.GET_CD_DIST(courseId);
	}

	// ダートコースか
	public static bool IsDirtCourse(int courseId)
	{
		// Any course that is not turf counts as dirt.
		return !CourseTable.IS_CD_TURF(courseId);
	}

	// 直線コースか
	public static bool isStraight(int courseId)
	{
		return CourseTable.GET_CD_STRAIGHT(courseId) == CourseTable.CRS_ST_ON;
	}

	// 直線部の長さ
	public static int GetStraightDist(int courseId)
	{
		return CourseTable.GET_FROM_S(courseId);
	}

	// ３角までの距離
	public static int Get3CornerDist(int courseId)
	{
		return CourseTable.GET_FROM_3(courseId);
	}

	// 向正面直線長
	public static int GetBackStretchDist(int courseId)
	{
		return CourseTable.GET_FROM_B(courseId);
	}

	// １角までの距離
	public static int Get1CornerDist(int courseId)
	{
		return CourseTable.GET_FROM_1(courseId);
	}

	// 正面直線長（１周直後の直線長）
	public static int GetHomeStretchDist(int courseId)
	{
		return CourseTable.GET_FROM_O(courseId);
	}

	// ダートコースの距離
	public static int GetDirtCourseDist(int courseId)
	{
		return CourseTable.GET_FROM_DIRT(courseId);
	}

	// 最大上り勾配（無ければ 0 = 平坦）
	public static float GetMaxSlope(int courseId)
	{
		// Returns 0 both when the table cannot be loaded and when the column is missing from the
		// record.
		return GetRecords() != null ? records.GetFloat(courseId, KeyMaxSlope, 0.0f) : 0.0f;
	}

	// 最大曲率（無ければ 1 = 直線）
	public static float GetMaxCurve(int courseId)
	{
		// Returns 1 both when the table cannot be loaded and when the column is missing from the
		// record.
		return GetRecords() != null ? records.GetFloat(courseId, KeyMaxCurve, 1.0f) : 1.0f;
	}

	private static DataAccesser GetRecords()
	{
		if (records == null)
		{
			// Loads the downloaded table bytes, decodes them with MsgPackDeserializer, then goes
			// into the Course table and its record section.
			byte[] bytes = ResourceLoader.LoadByte("Table/Download/Course");
			if (bytes != null)
			{
				DataAccesser table = new DictionaryAccesser(new MsgPackDeserializer().Deserialize(new DeliveryDataForBytes(bytes))).GetAccesser(CourseTable.NameTable);
				// If the table is missing, records stays null, and GetMaxSlope and GetMaxCurve
				// return their defaults.
				records = (table != null) ? table.GetAccesser(BaseTable.NameRecord) : null;
			}
		}
		return records;
	}
}
