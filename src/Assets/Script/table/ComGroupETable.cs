/// <summary>
/// Loads the COMGroupE table into rows of five integers, a group ID and four values, and uses them
/// to fill empty race slots with computer horse IDs. SetupComId takes the first row whose group ID
/// matches and hands its four values to the base class's FindHorseDataListFromFoot. It then draws
/// random IDs from the base class's resulting list into unfilled entries starting at index.
/// GetComHorseID loads the table from its fixed path and runs SetupComId once.
/// </summary>
public class ComGroupETable: ComGroupTable  
{
	public enum ValueKey 
	{
		KEY_START = 0,
		GroupID = 0,
		Nige = 1,
		Senko = 2,
		Sashi = 3,
		Oikomi = 4,
		KEY_MAX = 5,
	};

	public class Element
	{
		/// <summary>
		/// Sized to KEY_MAX. Slot j holds the column named KeyArray[j].
		/// </summary>
		public int[] valueArray = new int[5];
		static public string[] KeyArray = {
			"GroupID",
			"Nige",
			"Senko",
			"Sashi",
			"Oikomi",
		};
	};

	protected Element[] elements = new Element[0];
	public static string NameTable ="COMGroupE";

	protected override bool Store (DictionaryAccesser accesser)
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
					for ( int j = 0; j<(int)ValueKey.KEY_MAX; j++)
					{
						e.valueArray[j] = ac.GetInt( i, Element.KeyArray[j], 0 );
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
				
				for ( int l = 0; l<(int)ValueKey.KEY_MAX; l++)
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
		// An empty table yields -1 without any assertion.
		return -1;
	}
	
	public int GetInt ( ValueKey arrayNo )
	{
		return GetInt ( 0, arrayNo );
	}
	
	public override void SetupComId ( int groupId, int entryNum, int Foot , ref RaceElement[] entryArray ,ref int index )
	{
		base.SetupComId ( groupId, entryNum, Foot, ref entryArray, ref index );
		
		// Stays empty when no row matches groupId, so the foot search gets no values.
		System.Collections.Generic.List<int> foolValueList = new System.Collections.Generic.List<int>();
		for( int i=0; i<elements.Length; i++ ){
			if( groupId == elements[i].valueArray[0] ) {
				foolValueList.Add ( elements[i].valueArray[1] );
				foolValueList.Add ( elements[i].valueArray[2] );
				foolValueList.Add ( elements[i].valueArray[3] );
				foolValueList.Add ( elements[i].valueArray[4] );
				break;
			}
		}

		ClearList ();
		FindHorseDataListFromFoot ( foolValueList );

		System.Collections.Generic.List<int> horseIdList = GetList();
		// Checks that the candidate list is large enough to cover entryNum picks.
		if( horseIdList.Count < entryNum ){
			Assertion.Assert(false);
		}
		
		int loopIndex = index;
		for( int i=0; i<entryNum; ){
			if( entryArray.Length <= loopIndex ){
				break;
			}
			// Slots already holding a positive ID are skipped and do not count toward entryNum.
			if( 0 < entryArray[loopIndex].GetId() ){
				loopIndex++;
				continue;
			}
			// An empty candidate list ends filling early, leaving later slots unset.
			if( horseIdList.Count <= 0 ){
				break;
			}
			
			// UnityEngine.Random.Range with int arguments excludes the upper bound, so the result
			// is always a valid list index.
			int randomNumber = UnityEngine.Random.Range( 0, horseIdList.Count );
			entryArray[loopIndex].SetId( horseIdList[randomNumber] );
			i++;
			loopIndex++;
			
			// The picked ID stays in the list while the picks still needed are at least the
			// candidate count, so IDs repeat only when candidates run short. For example, with 4
			// candidates and entryNum 2, the first pick leaves 1 needed, and 1 < 4, so it is
			// removed.
			if( entryNum - i < horseIdList.Count ){
				// 取得したIdは削除。
				horseIdList.RemoveAt ( randomNumber );
			}
		}
		
		// Advances by entryNum even if the loop stopped early or skipped slots.
		index += entryNum;
	}

	public static void GetComHorseID ( int groupId, int entryNum, int Foot, ref RaceElement[] entryArray ,ref int index )
	{
		ComGroupETable table = new ComGroupETable();
		if( table != null ){
			table.Load( "Table/Download/COMGroupE", true );
			table.SetupComId( groupId, entryNum, Foot, ref entryArray, ref index );
		}
	}
}
