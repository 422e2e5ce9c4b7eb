/*
 * Loads one string per record from the "Text1" column of its table and serves the strings by
 * record index.
 */
using UnityEngine;

public class UserAgreementTable : BaseTable
{
	public static string NameTable = "AndroidUserAgreement";
	/// <summary>
	/// TEXT_SIZE fixes how many strings each Element holds; every slot reads the same column.
	/// </summary>
	protected const int TEXT_SIZE = 1;
	protected const string TEXT_STRING = "Text1";
	protected Element[] elements = new Element[0];

	public class Element
	{
		public string[] valueArray = new string[TEXT_SIZE];
	};

	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
		if (tableAccesser != null)
		{
			DataAccesser recordAccesser = tableAccesser.GetAccesser(NameRecord);

			if (recordAccesser != null)
			{
				int childCount = recordAccesser.GetChildCount();

				// Each successful Store replaces the previous elements; a missing value reads as
				// an empty string.
				elements = new Element[childCount];

				for (int i = 0; i < childCount; ++i)
				{
					Element tableElement = new Element();

					for (int j = 0; j < TEXT_SIZE; j++)
					{
						tableElement.valueArray[j] = recordAccesser.GetString(i, TEXT_STRING, string.Empty);
					}
					elements[i] = tableElement;
				}
				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		string ret = "[" + NameTable + "]\n";
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				Element tableElement = elements[i];
				for (int j = 0; j < TEXT_SIZE; j++)
				{
					// Record texts are joined with nothing between them.
					ret = ret + string.Empty + tableElement.valueArray[j];
				}
			}
		}

		return ret;
	}

	public string GetString(int elementsNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			// An empty table returns an empty string quietly, while an out-of-range index asserts
			// first.
			if (elementsNo < 0 || elements.Length <= elementsNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			return elements[elementsNo].valueArray[0];
		}
		return string.Empty;
	}

	public int GetLength()
	{
		// Returns 0 for an empty table.
		if (elements != null && 0 < elements.Length)
		{
			return elements.Length;
		}
		return 0;
	}
}
