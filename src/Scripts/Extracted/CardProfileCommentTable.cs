/// <summary>
/// Loads the CardProfileComment table, storing each record's CommentID as an int and its Comment
/// and WinnerRaceTitle columns as strings. Store routes column 0 into valueArray and the later
/// columns into strArray in order. ToString rebuilds the column order from those two arrays, and
/// GetString reads strings by row or from the first row.
/// </summary>
public class CardProfileCommentTable : BaseTable
{
	/// <summary>
	/// Sizes of the per-row arrays: one int column and two string columns, which together must
	/// match the number of columns in ValueKey.
	/// </summary>
	public const int KEY_INT_MAX			= 1;
	public const int KEY_STRING_MAX			= 2;

	public class Element 
	{
		public static string[] keyArray = { "CommentID", "Comment", "WinnerRaceTitle" };

		public int[]		valueArray		= new int[KEY_INT_MAX];
		public string[]		strArray		= new string[KEY_STRING_MAX];
	}

	public enum ValueKey
	{
		KEY_START = 0,

		CommentID = KEY_START,
		Comment,
		WinnerRaceTitle,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "CardProfileComment";

	//=========================================================
	// Private Parameter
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
				//---------------------------------------
				// レコード数取得
				int createNum = record.GetChildCount();
				// Replaces earlier rows with one Element per child record.
				elements = new Element[createNum];
				//---------------------------------------
				for(int i = 0;i < createNum;i++)
				{
					Element element = new Element();
					//----------
					int c1 = 0;
					int c2 = 0;
					//----------
					for(int a = 0;a < (int)ValueKey.KEY_MAX;a++)
					{
						// Only key 0 is an int. Keys 1 and 2 go to strArray[0] and strArray[1]
						// through c2, and missing columns give 0 or string.Empty.
						if(a == 0){ element.valueArray[0] = record.GetInt(i, Element.keyArray[a], 0); c1++;}
						else{       element.strArray[c2]  = record.GetString(i, Element.keyArray[a], string.Empty); c2++;}
					}
					//----------
					elements[i] = element;
				}
				//---------------------------------------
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
				//------------------------------
				int c1 = 0;
				int c2 = 0;
				//------------------------------
				for(int a = 0;a < (int)ValueKey.KEY_MAX;a++)
				{
					// Walks the keys in ValueKey order, so each row prints as
					// CommentID,Comment,WinnerRaceTitle.
					if(a == 0){ buf +=			  "" + element.valueArray[c1] ; c1++;}
					else{       buf +=			  "" + element.strArray[c2] ; c2++;}
					if(a + 1 < (int)ValueKey.KEY_MAX){buf += ",";}
				}
			}
		}
		return buf;
	}

	public string GetString(int elementNo, ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			if(elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
			}
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
			}
			return elements[elementNo].strArray[(int)arrayNo];
		}
		// Returns string.Empty when no rows are loaded.
		return string.Empty;
	}

	/// <summary>
	/// Reads only from elements[0].
	/// </summary>
	public string GetString(ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
			}
			return elements[0].strArray[(int)arrayNo];
		}
		return string.Empty;
	}

}
