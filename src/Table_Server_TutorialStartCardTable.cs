/*
 * Reads each record's type number and three card profile numbers into an int array, ordered by
 * ValueKey.
 */
using UnityEngine;
/// <summary>
/// CardProfileテーブルの拡張に伴い新設（Source：CardProfileTable）
/// </summary>
public class TutorialStartCardTable : BaseTable
{
	public static string NameTable = "TutorialStartCard";

	public enum ValueKey
	{
		/// <summary>
		/// These values index valueIntArray and keyArray directly, so the enum and keyArray must
		/// stay in the same order, with KEY_MAX as the count.
		/// </summary>
		KEY_START = 0,
		TypeNumber = KEY_START,
		CardProfileNo01,
		CardProfileNo02,
		CardProfileNo03,
		KEY_MAX,
	};

	protected Element[] elements = new Element[0];

	public class Element
	{
		public static string[] keyArray = new string[]
		{
			"TypeNumber",
			"CardProfileNo01",
			"CardProfileNo02",
			"CardProfileNo03",
		};
		public int[] valueIntArray = new int[(int)ValueKey.KEY_MAX];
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

				// Each successful Store replaces the previous elements; a missing column reads as
				// -1.
				elements = new Element[childCount];

				for (int i = 0; i < childCount; ++i)
				{
					Element tableElement = new Element();

					for (int j = 0; j < (int)ValueKey.KEY_MAX; j++)
					{
						tableElement.valueIntArray[j] = recordAccesser.GetInt(i, Element.keyArray[j], -1);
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
				Element element = elements[i];
				for (int j = 0; j < (int)ValueKey.KEY_MAX; j++)
				{
					// Values are joined with no separators, so the string is only a rough dump.
					ret += element.valueIntArray[j];
				}
			}
		}
		return ret;
	}

	public int GetInt(ValueKey arrayNo)
	{
		if (elements != null && 0 < elements.Length)
		{
			if (arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			// Only the first record is read. An empty table returns -1, and an out-of-range key
			// asserts and returns -1.
			return elements[0].valueIntArray[(int)arrayNo];
		}
		return -1;
	}

	public int GetInitCardSize()
	{
		//初期の指定カード数はここで行う
		int initCardSize = 3;
		return initCardSize;
	}
}
