/// <summary>
/// Holds course rows from the "Course" table, with the IdentificationID field kept as a string and
/// every other field as an int. One shared instance is built and loaded on first use by
/// GetInstance. The static GET_/IS_ helpers read a field through that instance, using the course
/// number as the row index. Store walks the fields in keyArray order and sends each one to the
/// string array or the int array. Because of this split, the int slots are addressed with
/// ValueIntKey and the string slot with ValueStrKey.
/// </summary>
public class CourseTable : BaseTable  
{
	public const int CRS_ST_OFF = 0;
	public const int CRS_ST_ON = 1;
	/// <summary>
	/// Follows keyArray's source order, including the string field at 2. ValueIntKey drops that
	/// field, so each int key after it is one lower, for example Dist 3 becomes 2.
	/// </summary>
	public enum ValueKey 
	{
		KEY_START = 0,
		DataNo = 0, /* CourseDataNo */
		KeibajoID = 1, /* KeibajoID */
		IdentificationID = 2, /* IdentificationID */
		Dist = 3, /* Dist */
		BabaType = 4, /* BabaType */
		Straight = 5,  /* Straight */
		ThreeCorner = 6, /* ThreeCorner */
		BackStretch = 7, /* BackStretch */
		OneCorner = 8, /* OneCorner */
		WeekOneLine = 9, /* WeekOneLine */
		DirtCourse = 10, /* Dirt */
		Straightaway = 11,/* Straightaway */	
		KEY_MAX = 12,
	};

	/// <summary>
	/// Indexes valueIntArray. These numbers must equal the position each field reaches after Store
	/// skips the string fields.
	/// </summary>
	public enum ValueIntKey 
	{
		KEY_START = 0,
		DataNo = 0, /* CourseDataNo */
		KeibajoID = 1, /* KeibajoID */
		Dist = 2, /* Dist */
		BabaType = 3, /* BabaType */
		Straight = 4,  /* Straight */
		ThreeCorner = 5, /* ThreeCorner */
		BackStretch = 6, /* BackStretch */
		OneCorner = 7, /* OneCorner */
		WeekOneLine = 8, /* WeekOneLine */
		DirtCourse = 9, /* Dirt */
		Straightaway = 10,/* Straightaway */	
		KEY_MAX = 11,
	};

	public enum ValueStrKey 
	{
		KEY_START = 0,
		IdentificationID = 0, /* IdentificationID */
		KEY_MAX = 1,

	};

	public class Element
	{
		public int[] valueIntArray = new int[(int)ValueIntKey.KEY_MAX];
		public string[] valueStrArray = new string[(int)ValueStrKey.KEY_MAX];
		static public string[] keyArray = {
			"DataNo", /* CourseDataNo */
			"KeibajoID", /* KeibajoID */
			"IdentificationID", /* IdentificationID */
			"Dist", /* Dist */
			"BabaType", /* BabaType */
			"Straight",  /* Straight */
			"ThreeCorner", /* ThreeCorner */
			"BackStretch", /* BackStretch */
			"OneCorner", /* OneCorner */
			"WeekOneLine", /* WeekOneLine */
			"DirtCourse", /* Dirt */
			"Straightaway",/* Straightaway */	
		};
	};
	
	private static CourseTable m_instance;

	protected Element[] elements = new Element[0];
	public static string NameTable ="Course";

	private CourseTable(){
	}

	protected override bool Store ( DictionaryAccesser accesser )
	{
		DataAccesser tableAccesser = accesser.GetAccesser( NameTable );
		if ( tableAccesser != null )
		{
			DataAccesser ac = tableAccesser.GetAccesser( BaseTable.NameRecord );
			if ( ac != null )
			{
				// Lists the keyArray positions to read as strings. Adding one also means growing
				// ValueStrKey and removing the matching entry from ValueIntKey.
				int[] valueStrArrayNo = {(int)ValueKey.IdentificationID}; // 文字列は別途格納する必要がある。

				int count = ac.GetChildCount();
				elements = new Element[count];
				
				for ( int i=0; i<count; i++ )
				{
					Element e = new Element();
					// Separate counters pack the two arrays. For example, j=2 (IdentificationID)
					// goes to valueStrArray[0], and j=3 (Dist) goes to valueIntArray[2], matching
					// ValueIntKey.Dist.
					int valueIntIndex = 0;
					int valueStrIndex = 0;
					for ( int j = 0; j<(int)ValueKey.KEY_MAX; j++ )
					{
						bool valueStrFlag = false;
						for ( int k=0; k<valueStrArrayNo.Length; k++ ){
							if ( j == valueStrArrayNo[k] ){
								e.valueStrArray[valueStrIndex] = ac.GetString( i, Element.keyArray[j], string.Empty );
								valueStrIndex++;
								valueStrFlag = true;
								break;
							}
						}
						if ( valueStrFlag ) continue;

						// Missing int fields become 0. A missing IdentificationID becomes
						// string.Empty.
						e.valueIntArray[valueIntIndex] = ac.GetInt( i, Element.keyArray[j], 0 );
						valueIntIndex++;
					}
					
					elements[i] = e;
				}
				return true;
			}
		}
		return false;
	}

	public override string ToString ()
	{
		// Each row goes on its own line, and only the int values are written.
		string h = "[" + NameTable + "]\n";
		if ( elements != null && 0 < elements.Length )
		{
			for(int k=0; k<elements.Length; k++ )
			{
				Element e = elements[k];
				
				h+="";
				//文字列は今のところ表示しない。
				for ( int l = 0; l<(int)ValueIntKey.KEY_MAX; l++ )
				{
					h += "" + e.valueIntArray[l];
					if ( l + 1 < (int)ValueIntKey.KEY_MAX ) h += ",";
				}
				h  += "\n";
			}
		}
		return h;
	}
	
	public string GetString ( int elementNo, ValueStrKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if ( elementNo < 0 || elements.Length <= elementNo )
			{
				Assertion.Assert(false );
				return string.Empty;
			}
			if ( arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			// An empty table returns string.Empty, not null.
			return elements[elementNo].valueStrArray[(int)arrayNo];
		}
		return string.Empty;
	}
	
	public string GetString ( ValueStrKey arrayNo )
	{
		return GetString( 0, arrayNo );
	}

	public int GetInt ( int elementNo, ValueIntKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if ( elementNo < 0 || elements.Length <= elementNo )
			{
				Assertion.Assert(false);
			}
			if ( arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert(false);
			}
			return elements[elementNo].valueIntArray[(int)arrayNo];
		}
		// -1 means no rows are loaded.
		return -1;
	}

	public int GetInt ( ValueIntKey arrayNo )
	{
		return GetInt ( 0, arrayNo );
	}

	public int GetElementCount ()
	{
		return elements.Length;
	}
	
	/// <summary>
	/// On first call, creates the instance and calls Load with the "Table/Download/Course" path.
	/// Later calls return the same object without reloading.
	/// </summary>
	static public CourseTable GetInstance ()
	{
		if ( m_instance == null ) 
		{
			m_instance = new CourseTable();
			m_instance.Load( "Table/Download/Course", true );
		}
		return m_instance;
	}
	public static void ResetInstance ()
	{
		// Clearing the field makes the next GetInstance build and load a fresh table.
		m_instance = null;
	}

	// 競馬場番号
	public static int GET_CD_KJ_ID ( int nCourseNo )
	{
		CourseTable table = GetInstance();
		
		// nCourseNo is the row index, not a match against DataNo.
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.KeibajoID ); 
	}
	// 距離
	public static int GET_CD_DIST (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.Dist ); 
	}
	// 芝・ダート区別
	public static bool IS_CD_TURF (int nCourseNo)
	{
		CourseTable table = GetInstance();
		bool ret = false;
		
		int type = table.GetInt( nCourseNo, CourseTable.ValueIntKey.BabaType ); 
		
		// Only BabaType 0 counts as turf. Any other value, including the -1 returned for an empty
		// table, gives false.
		if ( type == 0 ){
			ret = true;
		}	
		
		return ret ;
	}
	// 直線有無
	public static int GET_CD_STRAIGHT (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		// Reads Straightaway. GET_FROM_S reads the separate Straight field.
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.Straightaway ); 
	}
	
	
	// 直線部の長さ[m]	直線部の長さ[m]
	public static int GET_FROM_S (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.Straight ); 
	}
	
	// ライブ番号	ダートライブ番号
	public static int GET_FROM_DIRT (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.DirtCourse ); 
	}
	
	// 直線までコーナー部の長さ[m]	直線までコーナー部の長さ[m]
	public static int GET_FROM_3 (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.ThreeCorner ); 
	}
	// 向正面直線長[m]	向正面部直線長[m]
	public static int GET_FROM_B (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.BackStretch ); 
	}
	// スタート地点から1コーナーまで	直線からゴール線までコーナー部の長さ[m]
	public static int GET_FROM_1 (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.OneCorner ); 
	}
	// スタート地点から1000mライン	1週直後直線長[m]
	public static int GET_FROM_O (int nCourseNo)
	{
		CourseTable table = GetInstance();
		
		return table.GetInt( nCourseNo, CourseTable.ValueIntKey.WeekOneLine ); 
	}
	
	public string GetIdentification ( int crsId )
	{
		if ( elements != null && 0 < elements.Length ){
			if( crsId < 0 || elements.Length <= crsId ){
				Assertion.Assert(false);
				return string.Empty;
			}
			// ValueStrKey.KEY_START is 0, the same slot as IdentificationID. The result is
			// lower-cased.
			string id = GetString ( crsId , ValueStrKey.KEY_START );
			return id.ToLower();
		}
		return string.Empty;
	}
	
	public int GetLength ()
	{
		// Same as GetElementCount, except that a null elements array gives 0.
		if ( elements != null && 0 < elements.Length )
		{
			return elements.Length;
		}
		return 0;
	}
}
