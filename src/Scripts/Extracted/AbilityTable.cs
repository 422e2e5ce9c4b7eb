/// <summary>
/// Loads the Ability table with one Element per record, each holding all fourteen ValueKey columns
/// as shorts in ValueKey order. Store fills the array, and GetValue reads a cell by row and key, or
/// from the first row when no row is given. ToString dumps every cell.
/// </summary>
public class AbilityTable : BaseTable
{
	public class Element 
	{
		/// <summary>
		/// The order must match ValueKey, since Store pairs keyArray[a] with valueArray[a].
		/// </summary>
		public static string[] keyArray = { "AbilityID", "Sprint", "Mile", "Middle", "Distance", "Nige", "Senko", "Sasi", "Oikomi", "RotateRight", "RotateLeft", "Straight", "Turf", "Dirt" };

		public short[]	valueArray = new short[(int)ValueKey.KEY_MAX];
	}

	public enum AbilityKey { Hattari = 76, Sutaminkowasi = 97 }	// 坂○, 東京○ (HorseTable.ABI)

	public enum ValueKey
	{
		KEY_START = 0,

		AbilityID = KEY_START,
		Sprint,
		Mile,
		Middle,
		Distance,
		Nige,
		Senko,
		Sasi,
		Oikomi,
		RotateRight,
		RotateLeft,
		Straight,
		Turf,
		Dirt,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "Ability";

	//=========================================================
	// Private Functions
	//=========================================================
	protected Element[] elements		= new Element[0];

	//=========================================================
	// Protected Functions
	//=========================================================
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser grazyTable = accesser.GetAccesser(NameTable);
		if(grazyTable != null)
		{
			DataAccesser record = grazyTable.GetAccesser(NameRecord);
			if(record != null)
			{
				int createNum = record.GetChildCount();
				// Replaces the rows from an earlier Store. An empty record set leaves a
				// zero-length array, so the getters return 0.
				elements = new Element[createNum];
				for(int i = 0;i < createNum;i++)
				{
					Element element = new Element();
					for(int a = 0;a < (int)ValueKey.KEY_MAX;a++)
					{
						   // Missing columns read as 0, and the short cast keeps only the low 16
						   // bits, so a stored 40000 comes back as -25536.
						   element.valueArray[a] = (short)record.GetInt(i, Element.keyArray[a], 0);
					}
					elements[i] = element;
				}
				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		string buf = "[" + NameTable + "]\n";

		if(elements != null && 0 < elements.Length)
		{
			for(int i = 0;i < elements.Length;i++)
			{
				Element element = elements[i];
				for(int a = 0;a < (int)ValueKey.KEY_MAX;a++)
				{
					buf +=		  "" + element.valueArray[a];
					if(a + 1 < (int)ValueKey.KEY_MAX){buf += ",";}
				}
			}
		}
		return buf;
	}

	public short GetValue(int elementNo, ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			// A bad row or key asserts and returns 0, which is also what a missing column gives,
			// so callers cannot tell the two apart.
			if(elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		return 0;
	}

	/// <summary>
	/// Always reads elements[0] and ignores any later rows, which suits tables expected to hold a
	/// single row.
	/// </summary>
	public short GetValue(ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return 0;
			}
			return elements[0].valueArray[(int)arrayNo];
		}
		return 0;
	}

}
