/*
 * Loads the "ShopCardSizeComent" rows, each an integer id plus a ComentID that is read as text.
 * Store sends column 1 to valueStrArray[0] and every other column to valueArray at its key index,
 * and ToString follows the same split. GetInt reads the integer slots and GetString returns the
 * single text column for a row; both return a fallback value when no rows have been loaded.
 */
using System.Collections.Generic;	//配列
using AssetBundles;					// AndEngineで暫定処置をしているため、使えるように処置

public class ShopCardSizeComentTable : BaseTable
{
	public enum ValueKey : int
	{
		KEY_START		= 0 ,
		id				= 0 ,
		ComentID		,
		
		KEY_MAX
	}
	
	/// <summary>
	/// One text column, so valueStrArray has one slot.
	/// </summary>
	public static int KEY_STRING_MAX = 1;
	
	public class Element
	{
		public static string[] keyArray =
		{
			 "id" ,
			 "ComentID" ,
		};

		/// <summary>
		/// Sized by KEY_MAX so key indexes line up; slot 1 stays 0 because ComentID goes to
		/// valueStrArray.
		/// </summary>
		public int[]		valueArray		= new int[(int)ValueKey.KEY_MAX];
		
		public string[]		valueStrArray	= new string[KEY_STRING_MAX];
	};
	
	public static string			NameTable	= "ShopCardSizeComent";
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
				
				elements	= new Element[count];
				
				for ( int i = 0 ; i < count ; ++i )
				{
					Element	element	= new Element();
					
					for ( int j = 0 ; j < (int)ValueKey.KEY_MAX ; ++j )
					{
						// ComentID, at key index 1, is read as a string.
						if ( j == 1 )
						{
							element.valueStrArray[0]	= childAccesser.GetString( i , Element.keyArray[j] , string.Empty );
						}
						else
						{
							element.valueArray[j]		= childAccesser.GetInt( i , Element.keyArray[j] , 0 );
						}
					}

					elements[i]	= element;
				}
				
				// True even when the record node has no children, which leaves elements empty.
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
					if ( j == 1 )
					{
						result		+= string.Empty + element.valueStrArray[0];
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
		
		// -1 when no rows are loaded.
		return	-1;
	}

	// 文字列情報を取得する
	public string	GetString( int elementNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if (( elementNo < 0 ) || (elements.Length <= elementNo))
			{
				Assertion.Assert( false );
			}

			// Always reads the first text slot, which holds ComentID.
			return elements[elementNo].valueStrArray[0];
		}

		return	string.Empty;
	}
};
