/*
 * Loads the "TeamManager" table: a master id, a race name, an FH difficulty and eight race
 * settings ids per row. Store reads column 1, TeamRaceName, as text into strArray[0] and every
 * other column as an int into valueArray at its ValueKey index. The getters read these arrays per
 * row, and GetDifficulty passes the stored FH value through GetDifficultyFromFH from
 * RaceManagerTable. When no rows are loaded, the getters fall back to -1, 0 or string.Empty.
 */
using System.Collections.Generic;	//配列
using AssetBundles;					// AndEngineで暫定処置をしているため、使えるように処置

public class TeamManagerTable : RaceManagerTable
{
	public enum ValueKey : int
	{
		KEY_START = 0,
		MasterID = 0 ,
		TeamRaceName ,
		DifficultyFH ,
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
		/// The aliases after KEY_MAX equal RaceSettingsID_01 (index 3), so they pass the range
		/// checks and read that column.
		/// </summary>
		HorseId01 = RaceSettingsID_01, AbilityLv = RaceSettingsID_01, RaceData1 = RaceSettingsID_01,
	}

	/// <summary>
	/// Only TeamRaceName is text.
	/// </summary>
	public static int KEY_STRING_MAX = 1;
	
	public class Element
	{
		public static string[] keyArray = {
			 "MasterID" ,
			 "TeamRaceName" ,
			 "DifficultyFH" ,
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
		/// Indexed by ValueKey; slot 1 stays 0 because the race name goes to strArray.
		/// </summary>
		public int[]		valueArray		= new int[(int)ValueKey.KEY_MAX];		
		public string[]		strArray		= new string[TeamManagerTable.KEY_STRING_MAX];
	};

	public static string				NameTable	= "TeamManager";
	protected Element[]		elements	= new Element[0]{};
	
	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser	targetAccesser	= accesser.GetAccesser( NameTable );
		
		if ( targetAccesser != null )
		{
			DataAccesser	childAccesser	= targetAccesser.GetAccesser( NameRecord );
			
			if ( childAccesser != null )
			{
				int	count	= childAccesser.GetChildCount();
				
				elements			= new Element[count];
				
				for ( int i = 0 ; i < count ; ++i )
				{
					Element	element	= new Element();
					
					for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
					{
						// TeamRaceName sits at key index 1.
						if ( j == 1 )
						{
							element.strArray[0]		= childAccesser.GetString( i , Element.keyArray[j] , string.Empty );
						}
						else
						{
							element.valueArray[j]		= childAccesser.GetInt( i , Element.keyArray[j] , 0 );
						}
					}
					
					elements[i]			= element;
				}
				
				// True even for zero rows.
				return	true;
			}
		}
		
		// Returned when either the table or its record node is missing; rows loaded earlier are
		// kept.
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
					if ( j == 1 )
					{
						result		+= element.strArray[0];
					}
					else
					{
						result		+= string.Empty + element.valueArray[j];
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

			return elements[elementNo].strArray[0];
		}
		
		return	string.Empty;
	}

	// 数値情報を取得する
	public int		GetInt( int elementNo,ValueKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
				return	-1;
			}
			
			// Alias keys such as HorseId01 equal 3, so they pass this check and read
			// RaceSettingsID_01.
			if (( arrayNo < 0 ) || ((int)ValueKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
				return	-1;
			}
			
			return elements[elementNo].valueArray[(int)arrayNo];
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
			return elements[0].valueArray[(int)arrayNo];
		}
		
		return	-1;
	}

	// 難易度情報を取得する(FHとの変換あり)
	public override int			GetDifficulty( int elementsNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			// A bad index gives -1, while an empty table gives 0.
			if (( elementsNo < 0 ) || (elements.Length <= elementsNo))
			{
				Assertion.Assert( false );
				return	-1;
			}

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

			// Raw DifficultyFH value; a missing column was stored as 0.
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
