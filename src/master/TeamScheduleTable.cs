/*
 * Loads the "TeamSchedule" table: per row, a schedule id, start and end dates and times, ten
 * master ids and a next schedule id. ValueKey lists every column in source order, while
 * ValueIntKey and ValueStrKey give the compacted positions inside the two typed arrays. Store
 * walks ValueKey and drops each column into the next free slot of the text or integer array, so
 * the three enums and keyArray must stay in step. The getters index with ValueIntKey or
 * ValueStrKey; before Store loads rows they return -1 or string.Empty.
 */
using AssetBundles;	// AndEngineで暫定処置をしているため、使えるように処置

public class TeamScheduleTable : BaseTable
{
	public enum ValueKey : int
	{
		KEY_START = 0,
		ScheduleID = 0 ,
		StartDate ,
		StartTime ,
		EndDate ,
		EndTime ,
		MasterID_01 ,
		MasterID_02 ,
		MasterID_03 ,
		MasterID_04 ,
		MasterID_05 ,
		MasterID_06 ,
		MasterID_07 ,
		MasterID_08 ,
		MasterID_09 ,
		MasterID_10 ,
		NextScheduleID ,
		
		KEY_MAX
	}

	/// <summary>
	/// Positions in valueStrArray; these four follow the same order as in ValueKey.
	/// </summary>
	public enum ValueStrKey
	{
		KEY_START = 0,
		StartDate = 0,
		StartTime,
		EndDate,
		EndTime,
		
		KEY_MAX
	}
	
	/// <summary>
	/// Positions in valueIntArray: ScheduleID, then ValueKey columns 5 to 15 shifted down by four.
	/// </summary>
	public enum ValueIntKey
	{
		KEY_START = 0 ,
		ScheduleID = 0,
		MasterID_01,
		MasterID_02,
		MasterID_03,
		MasterID_04,
		MasterID_05,
		MasterID_06,
		MasterID_07,
		MasterID_08,
		MasterID_09,
		MasterID_10,
		NextScheduleID,
		
		KEY_MAX
	}

	public class Element
	{
		public static string[] keyArray = {
			 "ScheduleID" ,
			 "StartDate" ,
			 "StartTime" ,
			 "EndDate" ,
			 "EndTime" ,
			 "MasterID_01" ,
			 "MasterID_02" ,
			 "MasterID_03" ,
			 "MasterID_04" ,
			 "MasterID_05" ,
			 "MasterID_06" ,
			 "MasterID_07" ,
			 "MasterID_08" ,
			 "MasterID_09" ,
			 "MasterID_10" ,
			 "NextScheduleID" ,
		};
		
		/// <summary>
		/// 12 integer and 4 text slots, together the 16 columns of ValueKey.
		/// </summary>
		public int[] valueIntArray = new int[(int)ValueIntKey.KEY_MAX];
		public string[] valueStrArray = new string[(int)ValueStrKey.KEY_MAX];
	};

	public static string				NameTable	= "TeamSchedule";
	protected Element[]		elements	= new Element[0]{};
	
	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser targetAccesser	= accesser.GetAccesser( NameTable );
		
		if ( targetAccesser != null )
		{
			DataAccesser	childAccesser	= targetAccesser.GetAccesser( NameRecord );
			
			if ( childAccesser != null )
			{
				// Key indexes 1 to 4 are the text columns.
				int[]	stringArray                 = {(int)ValueKey.StartDate, (int)ValueKey.StartTime, (int)ValueKey.EndDate, (int)ValueKey.EndTime};

				int count = childAccesser.GetChildCount();
				
				elements = new Element[count];

				for ( int i = 0; i < count; ++i )
				{
					Element	element	= new Element();
					// Next free slot in each typed array; both restart for every row.
					int intIndex = 0;
					int strIndex = 0;

					// 各テーブルは要素ごとに文字列の添え字が違うので、対策
					for ( int j = 0; j < (int)ValueKey.KEY_MAX; ++j )
					{
						bool isHit = false;

						for( int k = 0 ; k < stringArray.Length ; k++ )
						{
							if( j == stringArray[k] )
							{
								string s = childAccesser.GetString( i , Element.keyArray[j] , string.Empty );
								element.valueStrArray[strIndex]			= s;
								strIndex++;
								isHit = true;
								break;
							}
						}
						
						if( isHit == true )
						{
							continue;
						}
						
						// Example: MasterID_01 is key 5; ScheduleID took slot 0 and the four text
						// columns were skipped, so intIndex is 1, matching
						// ValueIntKey.MasterID_01.
						element.valueIntArray[intIndex]					= childAccesser.GetInt( i , Element.keyArray[j] , 0 );
						intIndex++;
					}

					elements[i] = element;
				}
				
				return	true;
			}
		}
		
		return	false;
	}
	
	public override string ToString()
	{
		string	result	= "[" + NameTable + "]\n";
		
		if ( elements != null && 0 < elements.Length )
		{
			for ( int i = 0 ; i < elements.Length ; ++i )
			{
				Element element = elements[i];
				// Keys 1 to 4 are hard-coded as text slots 0 to 3 below, while integer slots
				// advance with their own counter, as in Store.
				int intIndex = 0;
				for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
				{
					if( j == 1 )
					{
						result		+= string.Empty + element.valueStrArray[0];
					}
					else if( j == 2 )
					{
						result		+= string.Empty + element.valueStrArray[1];
					}
					else if( j == 3 )
					{
						result		+= string.Empty + element.valueStrArray[2];
					}
					else if( j == 4 )
					{
						result		+= string.Empty + element.valueStrArray[3];
					}
					else
					{
						result		+= string.Empty + element.valueIntArray[intIndex];
						intIndex++;
					}

					if ( (j + 1) < (int)ValueKey.KEY_MAX )
					{
						result		+= ",";
					}
				}
			}
		}
		
		return	result;
	}
	
	// 配列を持っていたその数値を取得
	public int	GetInt( int elementNo, ValueIntKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
			}
			
			if (( arrayNo < 0 ) || ((int)ValueIntKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
			}
			
			// arrayNo is a ValueIntKey position, not a ValueKey column index.
			return elements[elementNo].valueIntArray[(int)arrayNo];
		}
		
		return	-1;
	}
	
	
	// テーブルの配列を持たない要素の数値を取得
	public int	GetInt( ValueIntKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( arrayNo < 0 ) || ((int)ValueIntKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
			}

			// Always reads row 0.
			return elements[0].valueIntArray[(int)arrayNo];
		}

		return	-1;
	}

	// 配列を持っていたその数値を取得
	public string	GetString( int elementNo, ValueStrKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
			}
			
			if (( arrayNo < 0 ) || ((int)ValueStrKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
			}
			
			// ValueStrKey gives the slot directly, for example EndTime reads slot 3.
			return elements[elementNo].valueStrArray[(int)arrayNo];
		}

		return	string.Empty;
	}

	// テーブルの要素数を取得する
	public int			GetLength()
	{		
		if ( elements != null && 0 < elements.Length )
		{
			return elements.Length;
		}

		return	0;
	}
};
