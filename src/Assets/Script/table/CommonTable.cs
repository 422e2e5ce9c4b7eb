/// <summary>
/// Loads rows of integer settings from the "Common" table and answers lookups by row and ValueKey.
/// Store reads each record's fields by the names in Element.keyArray, using 0 for a missing field.
/// It replaces elements only when both the table node and its record node are found; otherwise it
/// returns false and keeps the earlier rows. GetInt returns -1 while no rows are loaded, and the
/// one-argument overload reads row 0. ToString writes a "[Common]" header, then every value
/// separated by commas.
/// </summary>
public class CommonTable : BaseTable  
{
	public enum ValueKey 
	{
		KEY_START = 0,
		ID = 0,
		SubCategoryUserLv = 1,
		DreamRaceAdvanceValue = 2,
		SprintAvailableCount = 3,
		MileAvailableCount = 4,
		MiddleAvailableCount = 5,
		LongAvailableCount = 6,
		DirtAvailableCount = 7,
		Param08 = 8,
		Param09 = 9,
		Param10 = 10,
		KEY_MAX = 11,
	};

	public class Element
	{
		/// <summary>
		/// Slot j holds the field named keyArray[j], so ValueKey, keyArray and this array must keep
		/// KEY_MAX entries in the same order.
		/// </summary>
		public int[] valueArray = new int[(int)ValueKey.KEY_MAX];
		static public string[] keyArray = {
			"ID",
			"SubCategoryUserLv",
			"DreamRaceAdvanceValue",
			"SprintAvailableCount",
			"MileAvailableCount",
			"MiddleAvailableCount",
			"LongAvailableCount",
			"DirtAvailableCount",
			"Param08",
			"Param09",
			"Param10",
		};
	};

	protected Element[] elements = new Element[0];
	public static string NameTable ="Common";

	protected override bool Store ( DictionaryAccesser accesser )
	{
		DataAccesser tableAccesser = accesser.GetAccesser( NameTable );
		if ( tableAccesser != null )
		{
			DataAccesser ac = tableAccesser.GetAccesser( BaseTable.NameRecord );
			if ( ac != null )
			{
				int count = ac.GetChildCount();
				// Allocated only after the record node is found, so a failed lookup leaves the
				// previous rows in place.
				elements = new Element[count];
				
				for ( int i=0; i<count; i++ )
				{
					Element e = new Element();
					for ( int j = 0; j<(int)ValueKey.KEY_MAX; j++ )
					{
						e.valueArray[j] = ac.GetInt( i, Element.keyArray[j], 0 );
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
		string h = "[" + NameTable + "]\n";
		if ( elements != null && 0 < elements.Length )
		{
			for(int k=0; k<elements.Length; k++ )
			{
				Element e = elements[k];
				
				for ( int l = 0; l<(int)ValueKey.KEY_MAX; l++ )
				{
					h += "" + e.valueArray[l];
					if ( l + 1 < (int)ValueKey.KEY_MAX ) h += ",";
				}
			}
		}
		return h;
	}
	
	public int GetInt ( int elementNo, ValueKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if ( elementNo < 0 || elements.Length <= elementNo )
			{
				Assertion.Assert(false);
			}
			if ( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert(false);
			}
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		// -1 means nothing is loaded, but callers cannot tell it apart from a stored -1.
		return -1;
	}
	
	public int GetInt ( ValueKey arrayNo )
	{
		return GetInt ( 0, arrayNo );
	}
}
