/// <summary>
/// Loads the CardExp table as rows of two ints, Rarity and Exp, read in ValueKey order. Store fills
/// the element array, and GetInt returns a cell by row and key, or from the first row when no row
/// is given. ToString lists every cell.
/// </summary>
public class CardExpTable : BaseTable
{
	public class Element 
	{
		/// <summary>
		/// Paired by index with ValueKey, so keyArray[a] fills valueArray[a].
		/// </summary>
		public static string[] keyArray = { "Rarity", "Exp" };

		public int[]	valueArray = new int[(int)ValueKey.KEY_MAX];
	}

	public enum ValueKey
	{
		KEY_START = 0,

		Rarity = KEY_START,
		Exp,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "CardExp";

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
				// Replaces earlier rows, and missing columns read as 0 in the loop below.
				elements = new Element[createNum];
				for(int i = 0;i < createNum;i++)
				{
					Element element = new Element();
					for(int a = 0;a < (int)ValueKey.KEY_MAX;a++)
					{
						   element.valueArray[a] = record.GetInt(i, Element.keyArray[a], 0);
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

	/// <summary>
	/// Returns -1 when there are no rows, or after asserting on a bad row or a bad key. A stored
	/// value of -1 looks the same to the caller.
	/// </summary>
	public int GetInt(int elementNo, ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			if(elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		return -1;
	}

	/// <summary>
	/// Reads only elements[0], and any other rows are ignored.
	/// </summary>
	public int GetInt(ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return elements[0].valueArray[(int)arrayNo];
		}
		return -1;
	}

}
