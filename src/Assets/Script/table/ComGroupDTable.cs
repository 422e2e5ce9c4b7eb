/// <summary>
/// Loads the COMGroupD table into rows of ten integers and uses them to fill empty race slots with
/// computer horse IDs. SetupComId picks the row whose first value equals the group ID and passes
/// that row's other nine values to the base class's parameter search. It then draws random IDs from
/// the base class's resulting list into entryArray. GetComHorseID loads the table from its fixed
/// path and runs SetupComId once.
/// </summary>
public class ComGroupDTable : ComGroupTable
{
	/// <summary>
	/// Indices into Element.valueArray. KEY_START and GroupID share 0, and KEY_MAX is the column
	/// count, so this order, the KeyArray order and the array size must stay in step.
	/// </summary>
	public enum ValueKey
	{
		KEY_START = 0,
		GroupID = 0,
		Speed = 1,
		Vitality = 2,
		Dash = 3,
		Power = 4,
		MutualRelations = 5,
		FightingSpirit = 6,
		Stickiness = 7,
		Courage = 8,
		Response = 9,
		KEY_MAX = 10,
	};

	public class Element
	{
		public int[] valueArray = new int[10];
		static public string[] KeyArray = {
			"GroupID",
			"Speed",
			"Vitality",
			"Dash",
			"Power",
			"MutualRelations",
			"FightingSpirit",
			"Stickiness",
			"Courage",
			"Response",
		};
	};

	protected Element[] elements = new Element[0];
	public static string NameTable ="COMGroupD";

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
					for ( int j = 0; j<(int)ValueKey.KEY_MAX; j++ )
					{
						// A column missing from a record reads as 0.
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
		// An empty table returns -1 without asserting, so callers cannot tell it apart from a
		// stored -1.
		return -1;
	}
	
	public int GetInt ( ValueKey arrayNo )
	{
		return GetInt ( 0, arrayNo );
	}

	public override void SetupComId ( int groupId, int entryNum, int Foot, ref RaceElement[] entryArray ,ref int index )
	{
		base.SetupComId (groupId, entryNum, Foot, ref entryArray, ref index );
		
		System.Collections.Generic.List<int> paramValueList = new System.Collections.Generic.List<int>();
		for( int i=0; i<elements.Length; i++ ){
			// Only the first row with a matching group ID is used. If no row matches, the list
			// stays empty.
			if( groupId == elements[i].valueArray[0] ) {
				paramValueList.Add( elements[i].valueArray[1] );
				paramValueList.Add( elements[i].valueArray[2] );
				paramValueList.Add( elements[i].valueArray[3] );
				paramValueList.Add( elements[i].valueArray[4] );
				paramValueList.Add( elements[i].valueArray[5] );
				paramValueList.Add( elements[i].valueArray[6] );
				paramValueList.Add( elements[i].valueArray[7] );
				paramValueList.Add( elements[i].valueArray[8] );
				paramValueList.Add( elements[i].valueArray[9] );
				break;
			}
		}
		
		ClearList ();
		FindHorseDataListFromParam( paramValueList );
		
		System.Collections.Generic.List<int> horseIdList = GetList();
		if( horseIdList.Count < entryNum ){
			Assertion.Assert(false);
		}
		
		int loopIndex = index;
		// i counts filled slots and loopIndex walks entryArray from index. Slots whose ID is
		// already positive are skipped without counting.
		for( int i=0; i<entryNum;){
			if( entryArray.Length <= loopIndex ){
				break;
			}
			if( 0 < entryArray[loopIndex].GetId() ){
				loopIndex++;
				continue;
			}
			if( horseIdList.Count <= 0 ){
				break;
			}
			
			int randomNumber = UnityEngine.Random.Range( 0, horseIdList.Count );
			entryArray[loopIndex].SetId( horseIdList[randomNumber] );
			loopIndex++;
			i++;
			
			// An ID is removed only while more candidates remain than picks still needed. With 2
			// candidates and entryNum 3, the first pick stays in the list, so one ID is used
			// twice. With 5 candidates, all three picks differ.
			if( entryNum - i < horseIdList.Count ){
				// 取得したIdは削除。
				horseIdList.RemoveAt ( randomNumber );
			}
		}
		// Advances by entryNum, not by the number of slots visited or filled.
		index += entryNum;
	}

	public static void GetComHorseID ( int groupId, int entryNum, int Foot, ref RaceElement[] entryArray ,ref int index )
	{
		ComGroupDTable table = new ComGroupDTable();
		if( table != null ){
			table.Load( "Table/Download/COMGroupD", true );
			table.SetupComId( groupId, entryNum, Foot, ref entryArray, ref index );
		}
	}
}
