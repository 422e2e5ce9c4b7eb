/*
 * Loads the "Role" table rows and exposes them by row index. Each row's three columns are split by
 * type: column 1, Rate, is read as a float into valueFloatArray[0], while the other columns go to
 * valueArray at their own ValueKey index, leaving valueArray[1] at its default of zero. ToString
 * follows the same split, and GetFloat is the getter that reads Rate. Store replaces elements;
 * until then the getters see an empty array and return their -1 fallbacks.
 */
using AssetBundles;			// AndEngineで暫定処置をしているため、使えるように処置

public class RoleTable : BaseTable
{
	public enum ValueKey : int
	{
		KEY_START = 0,
		RoleRarity = 0 ,
		Rate ,
		AutomaticPlacement ,
		
		KEY_MAX
	}
	
	/// <summary>
	/// Number of float columns; only Rate, so valueFloatArray holds one value.
	/// </summary>
	public static int KEY_FLOAT_MAX = 1;
	
	public class Element
	{
		public static string[] keyArray = {
				 "RoleRarity" ,
				 "Rate" ,
				 "AutomaticPlacement" ,
			};
		
		/// <summary>
		/// Sized for all three keys so indexes line up with ValueKey, although Store never fills
		/// slot 1.
		/// </summary>
		public int[]		valueArray		= new int[(int)RoleTable.ValueKey.KEY_MAX];
		
		public float[]		valueFloatArray	= new float[KEY_FLOAT_MAX];
	};
	
	public static string			NameTable	= "Role";
	protected Element[]	elements	= new Element[0]{};
	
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
						// Index 1 is Rate; this test has to move if the ValueKey order changes.
						if ( j == 1 )
						{
							element.valueFloatArray[0]		= childAccesser.GetFloat( i , Element.keyArray[j] , (float)0 );
						}
						else
						{
							// Missing integer columns are stored as 0.
							element.valueArray[j]			= childAccesser.GetInt( i , Element.keyArray[j] , 0 );
						}
					}
					
					elements[i]			= element;
				}
				
				return	true;
			}
		}
		
		// Returned when the Role table or its record node is missing; rows loaded earlier are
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
					// Mirrors Store, so index 1 prints the float Rate.
					if ( j == 1 )
					{
						result		+= string.Empty + element.valueFloatArray[0];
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
			}
		}
		
		return	result;
	}
	
	// 配列を持っていたその数値を取得
	public int		GetInt( int elementNo,ValueKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
			}
			
			if (( arrayNo < 0 ) || ((int)ValueKey.KEY_MAX <= (int)arrayNo))
			{
				Assertion.Assert( false );
			}
			
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		
		// -1 marks an empty table, so callers cannot tell it apart from a stored -1.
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
			}

			// Always reads row 0, for callers that treat the table as a single row.
			return elements[0].valueArray[(int)arrayNo];
		}

		return	-1;
	}

	public float	GetFloat( int elementNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
			}
			
			return elements[elementNo].valueFloatArray[0];
		}
		
		// -1f when no rows are loaded.
		return	-1f;
	}

};
