/// <summary>
/// カード進化テーブル
/// </summary>
public class CardEvolutionTable : BaseTable
{
	// テーブル列キー用Enum
	public enum ValueKey
	{
		/// <summary>
		/// Each value is both the slot in Element.valueArray and the index into Element.keyArray,
		/// so the two must stay in the same order; KEY_MAX (8) sizes valueArray and bounds every
		/// column loop.
		/// </summary>
		KEY_START = 0,
		CardNo = KEY_START,			// カード図鑑番号
		CardEvolutionAfterNumber,	// 進化後のカード図鑑番号
		RequiredEvolutionCard1,		// 進化に使うカード１
		RequiredEvolutionCard2,		// 進化に使うカード２
		RequiredEvolutionCard3,		// 進化に使うカード３
		RequiredEvolutionCard4,		// 進化に使うカード４
		RequiredEvolutionCard5,		// 進化に使うカード５
		RequiredEvolutionCard6,		// 進化に使うカード６
		KEY_MAX,
		/// <summary>
		/// MaterialCard1 sits after KEY_MAX but explicitly takes RequiredEvolutionCard1's value
		/// (2), so it adds no column and KEY_MAX stays 8.
		/// </summary>
		MaterialCard1 = RequiredEvolutionCard1,
	}
	
	public static string NameTable = "CardEvolution";
	
	protected override bool Store(DictionaryAccesser accesser)
	{
		// Returns false and keeps the previous rows when the table or its record section is
		// missing; otherwise the whole array is replaced, one Element per child record.
		DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
		if (tableAccesser != null)
		{
			DataAccesser accesserRecord = tableAccesser.GetAccesser(NameRecord);
			if (accesserRecord != null)
			{
				int count = accesserRecord.GetChildCount();
				elements = new Element[count];
				
				for (int i = 0; i < count; i++)
				{
					// 各要素のパース
					Element element = new Element();
					
					for (int j = (int)ValueKey.KEY_START; j < (int)ValueKey.KEY_MAX; j++)
					{
						// Every column is read as an int, and a missing cell becomes 0.
						element.valueArray[j] = accesserRecord.GetInt(i, Element.keyArray[j], 0);
					}
					elements[i] = element;
				}
				return true;
			}
		}
		return false;
	}
	
	#region 見やすく表記用

	public override string ToString()
	{
		string returnString = "[" + NameTable + "]\n";
		if (elements != null && 0 < this.elements.Length)
		{
			for (int i = 0; i < this.elements.Length; i++)
			{
				Element element = this.elements[i];
				for (int j = (int)ValueKey.CardNo; j < (int)ValueKey.KEY_MAX; j++)
				{
					// Values within a row are comma-joined; the check below leaves no comma after
					// the last column.
					returnString += string.Empty + element.valueArray[j];
					if (j + 1 < (int)ValueKey.KEY_MAX)
					{
						returnString += ",";
					}
				}
			}
		}
		return returnString;
	}
	
	#endregion

	public int GetInt(int elementNo, ValueKey arrayNo)
	{
		// Returns -1 only when no rows are loaded; otherwise both indexes are checked through
		// Assertion before the lookup.
		if( elements != null && 0 < this.elements.Length )
		{
			if (elementNo < 0 || this.elements.Length <= elementNo)
			{
				Assertion.Assert(false);
			}
			if (arrayNo < ValueKey.KEY_START || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
			}
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		return -1;
	}
	
	public int GetInt( ValueKey arrayNo )
	{
		if( elements != null && 0 < this.elements.Length )
		{
			if (arrayNo < ValueKey.KEY_START || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
			}
			// This overload reads row 0 only.
			return elements[0].valueArray[(int)arrayNo];
		}
		return -1;
	}

	public class Element
	{
		public int[] valueArray = new int[(int)ValueKey.KEY_MAX];

		public static string[] keyArray = {
                "CardNo",
                "CardEvolutionAfterNumber",
                "RequiredEvolutionCard1",
                "RequiredEvolutionCard2",
                "RequiredEvolutionCard3",
                "RequiredEvolutionCard4",
                "RequiredEvolutionCard5",
                "RequiredEvolutionCard6"};
	}
	
	/// <summary>
	/// Starts as an empty array, so the accessors see zero rows and return -1 before Store
	/// succeeds.
	/// </summary>
	protected Element[] elements = new Element[0];		
}
