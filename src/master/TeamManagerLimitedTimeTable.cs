/*
 * Loads the "TeamManagerLimitedTime" table, whose rows carry a master id, a race name, an FH
 * difficulty, start and end dates and eight race settings ids. Store sends the three text columns
 * listed in stringArray to valueStrArray in column order, and every other column to valueIntArray
 * at its ValueKey index. The getters read those two arrays by row; GetDifficulty fetches
 * DifficultyFH through GetDifficultyFH and converts it with the inherited GetDifficultyFromFH.
 * Until Store succeeds, elements is empty and the getters return fallback values.
 */
using AssetBundles;			// AndEngineで暫定処置をしているため、使えるように処置

public class TeamManagerLimitedTimeTable : RaceManagerTable
{
	public enum ValueKey
	{
		KEY_START = 0,
		MasterID = 0 ,
		TeamRaceName ,
		DifficultyFH ,
		StartDate ,
		EndDate ,
		RaceSettingsID_01 ,
		RaceSettingsID_02 ,
		RaceSettingsID_03 ,
		RaceSettingsID_04 ,
		RaceSettingsID_05 ,
		RaceSettingsID_06 ,
		RaceSettingsID_07 ,
		RaceSettingsID_08 ,
		
		KEY_MAX,
		/// <summary>
		/// The aliases placed after KEY_MAX all equal RaceSettingsID_01 (index 5), so they pass the
		/// KEY_MAX range checks and read that column.
		/// </summary>
		TeamId = RaceSettingsID_01, AbilityLv = RaceSettingsID_01, RaceData1 = RaceSettingsID_01,
	}
	
	/// <summary>
	/// Three text columns: TeamRaceName, StartDate and EndDate.
	/// </summary>
	public static int KEY_STRING_MAX = 3;
	
	public class Element
	{
		public static string[] keyArray = {
			 "MasterID" ,
			 "TeamRaceName" ,
			 "DifficultyFH" ,
			 "StartDate" ,
			 "EndDate" ,
			 "RaceSettingsID_01" ,
			 "RaceSettingsID_02" ,
			 "RaceSettingsID_03" ,
			 "RaceSettingsID_04" ,
			 "RaceSettingsID_05" ,
			 "RaceSettingsID_06" ,
			 "RaceSettingsID_07" ,
			 "RaceSettingsID_08" ,
		};
		
		/// <summary>
		/// Has a slot for every key so integer reads can index by ValueKey directly; slots 1, 3 and
		/// 4 stay 0.
		/// </summary>
		public int[]		valueIntArray		= new int[(int)ValueKey.KEY_MAX];		
		public string[]		valueStrArray		= new string[TeamManagerLimitedTimeTable.KEY_STRING_MAX];
	};
	
	public static string				NameTable	= "TeamManagerLimitedTime";
	protected Element[]		elements	= new Element[0]{};
	
	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser	targetAccesser	= accesser.GetAccesser( NameTable );
		
		if ( targetAccesser != null )
		{
			DataAccesser	childAccesser	= targetAccesser.GetAccesser( NameRecord );
			
			if ( childAccesser != null )
			{
				// Key indexes of the text columns; their order sets the valueStrArray order, so
				// TeamRaceName lands in slot 0, StartDate in 1 and EndDate in 2.
				int[]	stringArray                 = {(int)ValueKey.TeamRaceName, (int)ValueKey.StartDate, (int)ValueKey.EndDate};

				int	count	= childAccesser.GetChildCount();
				
				elements	= new Element[count];

				for ( int i = 0 ; i < count ; ++i )
				{
					Element	element	= new Element();
					// Counts the text columns stored so far in this row; it restarts at 0 for each
					// row.
					int strIndex = 0;

					for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
					{
						bool isHit = false;
						
						// strValueの添え字はカウントがずれているので、一つ一つ調整して格納
						for(int k = 0; k < stringArray.Length; k++)
						{
							// For j = 3 (StartDate) the scan matches k = 1 and stores into
							// valueStrArray[strIndex], which is 1 after TeamRaceName took slot 0.
							if(j == stringArray[k])
							{
								element.valueStrArray[strIndex]			= childAccesser.GetString( i , Element.keyArray[j] , string.Empty );
								strIndex++;
								isHit = true;
								break;
							}
						}

						if(isHit == true)
						{
							// Text columns skip the GetInt read below.
							continue;
						}
						
						// Integer columns keep their own key index, unlike the compacted text
						// slots.
						element.valueIntArray[j]					= childAccesser.GetInt( i , Element.keyArray[j] , 0 );
					}
					
					elements[i]			= element;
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
				for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
				{
					// Index 1 prints the race name; every other index prints from valueIntArray.
					if( j == 1 )
					{
						result		+= element.valueStrArray[0];
					}
					else
					{
						result		+= string.Empty + element.valueIntArray[j];
					}
					
					if ( (j + 1) < (int)ValueKey.KEY_MAX )
					{
						result		+= ",";
					}
				}
				
				// Each row ends with a newline.
				result += "\n";
			}
		}
		
		return	result;
	}
	
	// 文字列情報を取得する
	public string	GetString( int elementNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
				return	string.Empty;
			}

			// Returns text slot 0, the race name.
			return elements[elementNo].valueStrArray[0];
		}
		
		return	string.Empty;
	}

	public string	GetString( int elementNo, int arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
				return	string.Empty;
			}
		
			// arrayNo indexes valueStrArray directly: 0 race name, 1 start date, 2 end date.
			if (( arrayNo < 0 ) || (TeamManagerLimitedTimeTable.KEY_STRING_MAX <= arrayNo))
			{
				Assertion.Assert( false );
				return	string.Empty;
			}
			
			return elements[elementNo].valueStrArray[arrayNo];
		}
		
		return	string.Empty;
	}
	
	public int Getelements()
	{
		// Reads elements.Length with no null check; elements starts as an empty array, so before
		// Store this is 0.
		return	elements.Length;
	}
	
	// 配列を持っていたその数値を取得
	public int		GetInt( int elementNo,ValueKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
				return	-1;
			}
			
			if (( arrayNo < 0 ) || ((int)ValueKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
				return	-1;
			}
			
			return elements[elementNo].valueIntArray[(int)arrayNo];
		}
		
		return	-1;
	}

	// テーブルの配列を持たない要素の数値を取得
	public int		GetInt( ValueKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( arrayNo < 0 ) || ((int)ValueKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
				return	-1;
			}
			
			// Always reads row 0.
			return elements[0].valueIntArray[(int)arrayNo];
		}
		
		return	-1;
	}

	// 難易度情報を取得する(FHとの変換あり)
	public override int			GetDifficulty( int elementsNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			// A bad index gives -1 here, while an empty table gives 0.
			if (( elementsNo < 0 ) || (elements.Length <= elementsNo))
			{
				Assertion.Assert( false );
				return	-1;
			}

			// Takes the raw FH value from the DifficultyFH column and converts it with the
			// inherited GetDifficultyFromFH.
			int fhDifficulty = GetDifficultyFH(elementsNo);
			return GetDifficultyFromFH( fhDifficulty );
		}
		return	0;
	}

	// 難易度情報を取得する(変換なしのＦＨ)
	public int			GetDifficultyFH( int elementsNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementsNo < 0 ) || (elements.Length <= elementsNo))
			{
				Assertion.Assert( false );
				return	0;
			}

			// The index is already checked above, so this reads DifficultyFH directly; a missing
			// column was stored as 0.
			int diff = GetInt(elementsNo,ValueKey.DifficultyFH);
			return diff;
		}
		return	0;
	}

	// テーブルの要素数を取得する
	public override int			GetLength()
	{		
		if ( elements != null && 0 < elements.Length )
		{
			return elements.Length;
		}
		
		return	0;
	}
};
