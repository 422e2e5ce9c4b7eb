/*
 * Holds schedule rows, each with five time strings and six integers (five race setting IDs and a
 * group ID), and answers which row covers a given moment. Store reads the rows from a parsed
 * table, splitting each row's fields into a string array and an integer array. The getters index
 * those arrays with ValueStrKey and ValueIntKey. GetSettingID, GetGroupID and IsRaceTime parse the
 * stored times with DateTime.TryParse and test the given time against each row's span through
 * GameInfo.IsInside.
 */
using System;

public class WinFiveScheduleTable : BaseTable
{
	public static int KEY_FLOAT_MAX = 1;
	
	/// <summary>
	/// Positions in Element.keyArray; this order decides the order in which Store fills the string
	/// and integer arrays.
	/// </summary>
	public enum ValueKey
	{
		KEY_START = 0,
		AggregateYears = 0,
		Title = 1,
		StartTime = 2,
		RaceEndTime = 3,
		EndTime = 4,
		RaceSettingsID_01 = 5,
		RaceSettingsID_02 = 6,
		RaceSettingsID_03 = 7,
		RaceSettingsID_04 = 8,
		RaceSettingsID_05 = 9,
		GroupID = 10,
		KEY_MAX = 11
	}
	
	/// <summary>
	/// Positions in valueIntArray, matching the ValueKey entries not read as strings, in the same
	/// order. For example, RaceSettingsID_01 (ValueKey 5) lands at 0 and GroupID (ValueKey 10) at
	/// 5.
	/// </summary>
	public enum ValueIntKey
	{
		KEY_START = 0,
		RaceSettingsID_01 = 0,
		RaceSettingsID_02 = 1,
		RaceSettingsID_03 = 2,
		RaceSettingsID_04 = 3,
		RaceSettingsID_05 = 4,
		GroupID = 5,
		KEY_MAX = 6
	}
	
	/// <summary>
	/// Positions in valueStrArray, matching ValueKey 0 to 4 in order.
	/// </summary>
	public enum ValueStrKey
	{
		KEY_START = 0,
		AggregateYears = 0,
		Title = 1,
		StartTime = 2,
		RaceEndTime = 3,
		EndTime = 4,
		KEY_MAX = 5
	}
	
	/// <summary>
	/// 要素内の配列番号
	/// </summary>
	public class Element
	{
		/// <summary>
		/// Sized 6 and 5 from the KEY_MAX values; Store fills every slot of both.
		/// </summary>
		public int[] valueIntArray = new int[ (int)ValueIntKey.KEY_MAX ];
		public string[] valueStrArray = new string[ (int)ValueStrKey.KEY_MAX ];

		// 要素のキーとパラメータ一覧。
		public static string[]	keyArray	= {"AggregateYears","Title","StartTime","RaceEndTime","EndTime","RaceSettingsID_01","RaceSettingsID_02","RaceSettingsID_03","RaceSettingsID_04","RaceSettingsID_05","GroupID"};
	}
	
	public static string NameTable = "WinFiveSchedule";
	
	// データ本体。
	protected Element[] elements = new Element[0];
	
	// テーブルから受け取ったデータを構築する。
	protected override bool Store( DictionaryAccesser accesser )
	{
		// テーブルの最上位を取得する。
		DataAccesser rootAccesser = accesser.GetAccesser( NameTable );
		if( rootAccesser != null )
		{
			// 次のレイヤを取得する。
			DataAccesser tableAccesser = rootAccesser.GetAccesser( NameRecord );
			if( tableAccesser != null )
			{
				// ValueKey positions read as strings; every other key is read as an integer.
				int[] keyStr = {
					(int)ValueKey.AggregateYears,
					(int)ValueKey.Title,
					(int)ValueKey.StartTime,
					(int)ValueKey.RaceEndTime,
					(int)ValueKey.EndTime};
				
				// 子要素の数を取得。
				int childCount	= tableAccesser.GetChildCount();
				
				// 子要素の数だけ配列を確保する。
				elements = new Element[ childCount ];
				
				// 子要素ごとに解析する。
				for( int i = 0; i < childCount; ++i )
				{
					Element element	= new Element();
					
					// Each array has its own write position, advanced only when that array
					// receives a value, so both fill in ValueKey order.
					int intCount = 0;
					int strCount = 0;
					for( int j = 0; j < (int)ValueKey.KEY_MAX; ++j )
					{
						bool isReceivingString = false;
						
						// 順序決められたキーは、String型として取得する
						
						for( int k = 0; k < keyStr.Length; ++k )
						{
							if( j == keyStr[k] )
							{
								// A missing string field becomes empty; a missing integer field
								// below becomes 0.
								element.valueStrArray[strCount] = tableAccesser.GetString( i, Element.keyArray[j], string.Empty );
								strCount++;
								isReceivingString = true;
								break;
							}
						}
						
						if( isReceivingString == true )
						{
							// 処理済み
							continue;
						}
						
						element.valueIntArray[intCount] = tableAccesser.GetInt( i, Element.keyArray[j], 0 );
						++intCount;
					}
					
					
					elements[ i ] = element;
				}
				
				// If the table or record node is missing, false is returned and elements keeps its
				// previous contents.
				return true;
			}
		}
		
		return false;
	}
	public override string ToString()
	{
		string result = "[" + NameTable + "]\n";
		
		if( elements != null &&
		   0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; ++i )
			{
				Element element = elements[ i ];

				result += "ValueInt:\n";
				// Each element prints as two lines of comma-separated values, integers first, then
				// strings.
				for( int j = 0; j < (int)ValueIntKey.KEY_MAX; ++ j)
				{
					result += string.Empty + element.valueIntArray[ j ];
					
					if ((j+1) < (int)ValueIntKey.KEY_MAX)
					{
						result += ",";
					}
				}
				result += "\n";
				
				
				result += "ValueStr:\n";
				for( int j = 0; j < (int)ValueStrKey.KEY_MAX; ++ j)
				{
					result += string.Empty + element.valueStrArray[ j ];
					
					if ((j+1) < (int)ValueStrKey.KEY_MAX)
					{
						result += ",";
					}
				}
				result += "\n";
			}
		}
		
		return result;
	}
	
	public int GetInt( int elementNo, ValueIntKey arrayNo )
	{
		if( elements != null && 0 < elements.Length )
		{
			// An out-of-range index or key asserts and returns -1; an empty table returns -1
			// without asserting.
			if( elementNo < 0 ||
			    elements.Length <= elementNo )
			{
				Assertion.Assert( false );
				return -1;
			}
			
			if( arrayNo < ValueIntKey.KEY_START ||
			    ValueIntKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert( false );
				return -1;
			}
			
			return elements[ elementNo ].valueIntArray[ (int)arrayNo ];
		}
		
		return -1;
	}
	/// <summary>
	/// Reads from the first row only.
	/// </summary>
	public int GetInt( ValueIntKey arrayNo )
	{
		if( elements != null && 0 < elements.Length )
		{
			if( arrayNo < ValueIntKey.KEY_START ||
			    ValueIntKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert( false );
				return -1;
			}
			
			return elements[ 0 ].valueIntArray[ (int)arrayNo ];
		}
		
		return -1;
	}
	/// <summary>
	/// Same checks as the integer version, with an empty string as the failure value.
	/// </summary>
	public string GetString( int elementNo, ValueStrKey arrayNo )
	{
		if( elements != null && 0 < elements.Length )
		{
			if( elementNo < 0 ||
			    elements.Length <= elementNo )
			{
				Assertion.Assert( false );
				return string.Empty;
			}
			
			if( arrayNo < ValueStrKey.KEY_START ||
			    ValueStrKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert( false );
				return string.Empty;
			}
			
			return elements[ elementNo ].valueStrArray[ (int)arrayNo ];
		}
		
		return string.Empty;
	}
	public string GetString( ValueStrKey arrayNo )
	{
		if( elements != null && 0 < elements.Length )
		{
			if( arrayNo < ValueStrKey.KEY_START ||
			    ValueStrKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert( false );
				return string.Empty;
			}
			
			return elements[ 0 ].valueStrArray[ (int)arrayNo ];
		}
		
		return string.Empty;
	}

	public int[] GetSettingID( DateTime nowTime )
	{
		// RaceSettingsID_05 minus RaceSettingsID_01 plus one gives 4 - 0 + 1 = 5 IDs.
		int raceSettingCount = (int)ValueIntKey.RaceSettingsID_05 - (int)ValueIntKey.RaceSettingsID_01 + 1;
		
		int[] raceIDs = new int[raceSettingCount];
		for( int i = 0; i < raceSettingCount; ++i ) {
			// Each slot stays -1 unless a row matches.
			raceIDs[i] = -1;
		}
		
		for( int j = 0; j < elements.Length; ++j) {
			string startTimeStr = GetString( j, ValueStrKey.StartTime );
			string endTimeStr = GetString( j, ValueStrKey.EndTime );
			
			DateTime startTime;
			DateTime endTime;
			
			// A row whose start or end time does not parse is skipped. The first row that
			// GameInfo.IsInside places nowTime within supplies all five IDs and ends the scan.
			if( DateTime.TryParse( startTimeStr, out startTime )		&&
			    DateTime.TryParse( endTimeStr, out endTime ) 			&&
			    GameInfo.IsInside( nowTime, startTime, endTime ) )		{
				for( int i = 0; i < raceSettingCount; ++i ) {
					raceIDs[i] = GetInt( j,(ValueIntKey)( (int)ValueIntKey.RaceSettingsID_01 + i ) );
				}
				break;
			}
		}
		
		return raceIDs;
	}
	
	public int GetGroupID( DateTime nowTime )
	{
		int raceSettingCount = (int)ValueIntKey.RaceSettingsID_05 - (int)ValueIntKey.RaceSettingsID_01 + 1;
		
		int groupID = -1;
		
		for( int j = 0; j < elements.Length; ++j) {
			string startTimeStr = GetString( j, ValueStrKey.StartTime );
			string endTimeStr = GetString( j, ValueStrKey.EndTime );
			
			DateTime startTime;
			DateTime endTime;
			
			
			if( DateTime.TryParse( startTimeStr, out startTime )		&&
			    DateTime.TryParse( endTimeStr, out endTime ) 			&&
			    GameInfo.IsInside( nowTime, startTime, endTime ) )		{
				
				// Only one row is expected to match nowTime. On a second match, the assertion
				// fires and the first match's group is returned.
				if( groupID != -1 ) {
					//2つ以上該当した場合ないはず・・
					Assertion.Assert( false );
					return groupID;
				}
				
				groupID = GetInt( j,ValueIntKey.GroupID );
			}
		}
		
		// Returns -1 when no row matches nowTime.
		return groupID;
	}

	/// <summary>
	/// 今の週のレースの締切 (RaceEndTime) 前かどうか. 週が無ければ false
	/// </summary>
	public bool IsRaceTime( DateTime nowTime )
	{
		// Any row whose start-to-RaceEndTime span contains nowTime gives true; rows with
		// unparsable times are skipped.
		for( int j = 0; j < elements.Length; ++j) {
			DateTime startTime;
			DateTime raceEndTime;
			
			if( DateTime.TryParse( GetString( j, ValueStrKey.StartTime ), out startTime )		&&
			    DateTime.TryParse( GetString( j, ValueStrKey.RaceEndTime ), out raceEndTime ) 	&&
			    GameInfo.IsInside( nowTime, startTime, raceEndTime ) )		{
				return true;
			}
		}
		
		return false;
	}
}
