/// <summary>
/// Loads dream race rows from the "DreamManager" table. Each row holds a master ID, a race name and
/// up to eight race settings IDs. Store reads the fields in keyArray order, sending DreamRaceName
/// to strArray[0] and every other field to valueArray at the same index. Missing fields become 0 or
/// string.Empty. GetString returns a row's name, and GetInt returns an int field, with -1 or
/// string.Empty for a bad row or an empty table.
/// </summary>
public class DreamManagerTable : RaceManagerTable  
{
	/// <summary>
	/// Sizes each Element's strArray when the Element is created, so changing it affects only
	/// Elements created afterwards.
	/// </summary>
	public static int KEY_STRING_MAX = 1;
	public enum ValueKey 
	{
		KEY_START = 0,
		MasterID = 0,
		DreamRaceName = 1, 
		RaceSettingsID_01 = 2,
		RaceSettingsID_02 = 3,
		RaceSettingsID_03 = 4,
		RaceSettingsID_04 = 5,
		RaceSettingsID_05 = 6,
		RaceSettingsID_06 = 7,
		RaceSettingsID_07 = 8,
		RaceSettingsID_08 = 9,
		KEY_MAX = 10,
		/// <summary>
		/// Aliases placed after KEY_MAX that both equal RaceSettingsID_01 (2), so they read the
		/// same slot and do not change the array size.
		/// </summary>
		HorseId1 = RaceSettingsID_01, AbilityLv = RaceSettingsID_01,
	};

	public class Element
	{
		public int[] valueArray= new int[(int)ValueKey.KEY_MAX];
		static public string[] keyArray = {
			"MasterID",
			"DreamRaceName",
			"RaceSettingsID_01",
			"RaceSettingsID_02",
			"RaceSettingsID_03",
			"RaceSettingsID_04",
			"RaceSettingsID_05",
			"RaceSettingsID_06",
			"RaceSettingsID_07",
			"RaceSettingsID_08",
		};
		public string[] strArray = new string[KEY_STRING_MAX];
	};

	protected Element[] elements = new Element[0];
	public static string NameTable ="DreamManager";

	protected override bool Store ( DictionaryAccesser accesser )
	{
		DataAccesser tableAccesser = accesser.GetAccesser( NameTable );
		if ( tableAccesser != null )
		{
			DataAccesser ac = tableAccesser.GetAccesser( BaseTable.NameRecord );
			if ( ac != null )
			{
				int count = ac.GetChildCount();
				elements = new Element[count];
				
				for ( int i=0; i<count; i++ )
				{
					Element e = new Element();
					for ( int j = 0; j<(int)ValueKey.KEY_MAX; j++ )
					{
						// The name is not stored in valueArray, so valueArray[1] stays 0 and
						// GetInt with DreamRaceName returns 0.
						if ( j == (int)ValueKey.DreamRaceName ){
							e.strArray[0] = ac.GetString( i, Element.keyArray[j], string.Empty );
						} else {
							e.valueArray[j] = ac.GetInt( i, Element.keyArray[j], 0 );
						}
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
			for ( int k=0; k<elements.Length; k++ )
			{
				Element e = elements[k];
				
				for ( int l = 0; l<(int)ValueKey.KEY_MAX; l++ )
				{
					if ( l == (int)ValueKey.DreamRaceName ){
						h += e.strArray[0];
					} else {
						h += "" + e.valueArray[l];
					}
					if ( l + 1 < (int)ValueKey.KEY_MAX ) h += ",";
				}
				h += "\n";
			}
		}
		return h;
	}
	
	public string GetString ( int elementNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if ( elementNo < 0 || elements.Length <= elementNo )
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			// Returns the name, the only string field.
			return elements[elementNo].strArray[0];
		}
		return string.Empty;
	}
	
	public int GetInt ( int elementNo, ValueKey arrayNo )
	{
		if ( elements != null && 0 < elements.Length )
		{
			if ( elementNo < 0 || elements.Length <= elementNo )
			{
				Assertion.Assert(false);
				return -1;
			}
			if ( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo )
			{
				Assertion.Assert(false);
				return -1;
			}
			// Unlike the other tables' GetInt, an index out of range returns -1 right after the
			// assertion.
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		return -1;
	}
	
	public int GetInt ( ValueKey arrayNo )
	{
		return GetInt ( 0, arrayNo);
	}
}
