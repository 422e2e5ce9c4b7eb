/// <summary>
/// Loads the AbilityDescription table into an array of Element rows, one per record, and serves its
/// text back by row and key. Store walks each record's columns in LocalValueKey order, sending the
/// two description columns into valueStrArray and AbilityID into valueShortArray. ToString and
/// GetString then read those arrays through the public ValueIntKey and ValueStrKey positions. Until
/// Store succeeds, GetString returns string.Empty.
/// </summary>
public class AbilityDescriptionTable : BaseTable
{
	public class Element 
	{
		/// <summary>
		/// Column names in LocalValueKey order, so keyArray[a] is the column read for key a.
		/// </summary>
		public static string[] keyArray = { "AbilityID", "ConditionDescription", "EffectDescription" };

		public short[]	valueShortArray = new short[1];
		/// <summary>
		/// Slots follow ValueStrKey: 0 holds ConditionDescription and 1 holds EffectDescription.
		/// </summary>
		public string[] valueStrArray = new string[2];
	}

	private enum LocalValueKey
	{
		KEY_START = 0,

		AbilityID = KEY_START,
		ConditionDescription,
		EffectDescription,

		KEY_MAX
	}

	//=========================================================
	// Public Constant
	//=========================================================
	public enum ValueIntKey
	{
		AbilityID = 0,

		Max
	}
	public enum ValueStrKey
	{
		ConditionDescription = 0,
		EffectDescription,

		Max
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "AbilityDescription";

	//=========================================================
	// Protected Functions
	//=========================================================
	protected Element[] elements		= new Element[0];

	//=========================================================
	// Protected Functions
	//=========================================================
	protected override bool Store(DictionaryAccesser accesser)
	{

		// Returns false and leaves elements untouched when either the table or its record node is
		// absent.
		DataAccesser grazyTable = accesser.GetAccesser(NameTable);
		if(grazyTable != null)
		{
			DataAccesser record = grazyTable.GetAccesser(NameRecord);
			if(record != null)
			{
				//---------------------------------------
				int[] shortKeyArray = {(int)LocalValueKey.ConditionDescription, (int)LocalValueKey.EffectDescription};
				// レコード数取得
				int createNum = record.GetChildCount();
				// Replaces any rows from an earlier Store call with one Element per child record.
				elements = new Element[createNum];
				//---------------------------------------
				for(int i = 0;i < createNum;i++)
				{
					Element element = new Element();
					//----------
					int c1 = 0;
					int c2 = 0;
					//----------
					for(int a = 0;a < (int)LocalValueKey.KEY_MAX;a++)
					{
						// A column listed in shortKeyArray is read as a string, and any other
						// column falls through to the short read below. For a=0 (AbilityID) no
						// entry matches, so it lands in valueShortArray[0], while a=1 and a=2 fill
						// valueStrArray[0] and valueStrArray[1].
						bool flag = false;
						for(int b = 0;b < shortKeyArray.Length;b++)
						{
							if(a != shortKeyArray[b]){ continue;}
							     element.valueStrArray[c2] = record.GetString(i, Element.keyArray[a], string.Empty);
							c2++;
							// Flag
							flag = true;
							// Break
							break;
						}
						if(flag){continue;}
						   // A missing column reads as 0, and the short cast keeps only the low 16
						   // bits of the stored int.
						   element.valueShortArray[c1] = (short)record.GetInt(i, Element.keyArray[a], 0);
						c1++;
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
				buf += "Int : ";
				for(int a = 0;a < (int)ValueIntKey.Max;a++)
				{
					buf +=        "" + element.valueShortArray[a];
					if(a + 1 < (int)ValueIntKey.Max){buf += ",";}
				}
				buf += "\n";
				//------------------------------
				buf += "String : ";
				for(int a = 0;a < (int)ValueStrKey.Max;a++)
				{
					buf +=        "" + element.valueStrArray[a];
					if(a + 1 < (int)ValueStrKey.Max){buf += ",";}
				}
				buf += "\n";
				//------------------------------
			}
		}
		return buf;
	}

	public string GetString(int elementNo, ValueStrKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			// An out-of-range row or key asserts and yields string.Empty instead of throwing.
			if(elementNo < 0 || elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			if(arrayNo < 0 || ValueStrKey.Max <= arrayNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			return elements[elementNo].valueStrArray[(int)arrayNo];
		}
		return string.Empty;
	}

}
