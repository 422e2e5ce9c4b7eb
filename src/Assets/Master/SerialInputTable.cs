/*
 * Loads the "SerialInput" rows from a DictionaryAccesser into Element objects and serves their
 * text values by row index and ValueKey. Store walks the NameRecord child accesser and, for each
 * row, reads every column name in Element.keyArray into the same slot of valueStrArray, so the
 * enum order and keyArray order must match. GetString and GetTableLength read the elements array
 * that Store replaces; until a successful Store it is an empty array.
 */
using AssetBundles;		// AndEngineで暫定処置をしているため、使えるように処置

public class SerialInputTable : BaseTable
{
	public enum ValueKey
	{
		KEY_START = 0,
		TitleText = 0 ,
		Message ,
		DateOfIssue ,
		Expiration ,
		CampaignCode ,
		
		KEY_MAX
	}
	
	public class Element
	{
		/// <summary>
		/// Column names indexed by ValueKey: entry j is the key read into valueStrArray[j], giving
		/// five names for a KEY_MAX of five.
		/// </summary>
		public static string[] keyArray = {
				 "TitleText" ,
				 "Message" ,
				 "DateOfIssue" ,
				 "Expiration" ,
				 "CampaignCode" ,
			};
		
		public string[]		valueStrArray		= new string[(int)ValueKey.KEY_MAX];
	};
	
	
	public static string		NameTable	= "SerialInput";
	protected Element[]	elements = new Element[0]{};
	
	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser	targetAccesser	= accesser.GetAccesser( NameTable );
		
		if ( targetAccesser != null )
		{
			DataAccesser	childAccesser	= targetAccesser.GetAccesser( NameRecord );
			
			if ( childAccesser != null )
			{
				int	count	= childAccesser.GetChildCount();
				
				// Old rows are replaced wholesale; a child count of zero leaves an empty array and
				// Store still returns true.
				elements			= new Element[count];
				
				for ( int i = 0 ; i < count ; ++i )
				{
					Element	element	= new Element();
					
					for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
					{
						// A missing column is stored as string.Empty rather than null.
						element.valueStrArray[j]			= childAccesser.GetString( i , Element.keyArray[j] , string.Empty );
					}
					
					elements[i]			= element;
				}
				
				return	true;
			}
		}
		
		// Returned when either the table or its record node is absent; elements then keeps its
		// previous contents.
		return	false;
	}
	
	public override string ToString()
	{
		// Produces a header line, then every value joined with commas; no line break is added
		// between rows, so one row's last value runs straight into the next row's first.
		string	result	= "[" + NameTable + "]\n";
		
		if ( elements != null && 0 < elements.Length )
		{
			for ( int i = 0 ; i < elements.Length ; ++i )
			{
				Element element = elements[i];
				for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
				{
					result		+= string.Empty + element.valueStrArray[j];
					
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
	public string	GetString( int elementNo,ValueKey key )
	{
		if ( elements != null && 0 < elements.Length )
		{
			// An out-of-range row number asserts and gives string.Empty instead of throwing.
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
				
				return string.Empty;
			}
			
			// The key is checked against this row's array length, so KEY_MAX itself is rejected.
			if (( key < 0 ) || (elements[elementNo].valueStrArray.Length <= (int)key ))
			{
				Assertion.Assert( false );
				
				return string.Empty;
			}
			
			return elements[elementNo].valueStrArray[(int)key];
		}
		
		return	string.Empty;
	}
	
	// テーブルの要素数を取得する
	public int	GetTableLength()
	{
		if ( elements != null )
		{
			return	elements.Length;
		}
		
		return 0;
	}
};
