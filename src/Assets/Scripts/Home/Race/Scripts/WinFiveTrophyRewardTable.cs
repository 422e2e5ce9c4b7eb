/// <summary>
/// 5勝TOPGETトロフィー報酬テーブル
/// </summary>
public class WinFiveTrophyRewardTable : BaseTable
{
	// テーブル列キー用Enum
	public enum ValueKey
	{
		/// <summary>
		/// Each value indexes both Element.valueArray and Element.keyArray. KEY_MAX is 6, and
		/// BronzeItemID to PlatinumItemID occupy columns 2 to 5 in trophy order.
		/// </summary>
		KEY_START = 0,
		GroupID = KEY_START,
		HaveNumber,
		BronzeItemID,
		SilverItemID,
		GoldItemID,
		PlatinumItemID,
		KEY_MAX,
	}
	public static int KEY_FLOAT_MAX = 1;		// floatは１
	
	public static string NameTable = "WinFiveTrophyReward";

	
	protected override bool Store(DictionaryAccesser accesser)
	{
		// Returns false and keeps the old rows if the table or record section is missing; each
		// cell is read as an int, defaulting to 0.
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
				for (int j = (int)ValueKey.GroupID; j < (int)ValueKey.KEY_MAX; j++)
				{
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
		if( elements != null && 0 < this.elements.Length )
		{
			if (elementNo < 0 || this.elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			if (arrayNo < ValueKey.KEY_START || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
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
				return -1;
			}
			// Reads row 0 only.
			return elements[0].valueArray[(int)arrayNo];
		}
		return -1;
	}

	// 渡されたグループＩＤの範囲を調べる
	private void GetGroupIdRange( int nGroupId, ref int nMin, ref int nMax )
	{
		// Both start at -1. nMin becomes the first row with the group ID and nMax the last later
		// one, so a group found on a single row leaves nMax at -1; matches on rows 3, 4 and 5 give
		// 3 and 5.
		nMin = -1;
		nMax = -1;
		// グループ期間内で当たるテーブルデータの取得
		if (elements != null && 0 < this.elements.Length)
		{
			for (int i = 0; i < this.elements.Length; i++)
			{
				if ( elements[i].valueArray[(int)ValueKey.GroupID] == nGroupId )
				{
					if( -1 == nMin )
					{
						nMin = i;
					}
					else
					{
						nMax = i;
					}
				}
			}
		}
	}

	public int GetGiftItemFromTrophy( int nGroupId, int nHavingNumber, int TrophyType)
	{
		if (this.elements != null && 0 < this.elements.Length)
		{
			// nHavingNumber is bounded by the row count (1 to Length - 1), not by any column's
			// range.
			if (nHavingNumber <= 0 || this.elements.Length <= nHavingNumber)
			{
				Assertion.Assert(false);
				return -1;
			}
			if (TrophyType < 1 || 4 < TrophyType)
			{
				Assertion.Assert(false);
				return -1;
			}
			if (elements.Length <= nHavingNumber)
			{
				UnityEngine.Debug.Log("WinFiveTrophyRewardTable.cs elements.Length <= nHavingNumber + 1 return!!");
				return -1;
			}

			int nMin = 0, nMax = 0;
			GetGroupIdRange( nGroupId, ref nMin, ref nMax );
			// Both ends must be above 0, so a group that starts at row 0 or sits on a single row
			// yields -1.
			if( 0 < nMin && 0 < nMax )
			{
				// TrophyType 1 to 4 selects Bronze to Platinum; for example, type 3 gives column 2
				// + 2 = 4, GoldItemID.
				int nColumn = (int)ValueKey.BronzeItemID + (TrophyType-1);
				// グループ期間内で当たるテーブルデータの取得
				for (int i = nMin; i <= nMax; i++)
				{
					// Only HaveNumber is compared inside the range, so this relies on a group's
					// rows being contiguous. The first row with a matching count and a positive
					// item ID wins, and a 0 item ID is skipped.
					if ( (elements[i].valueArray[(int)ValueKey.HaveNumber] == nHavingNumber) && (0 < elements[i].valueArray[nColumn]) )
					{
						int nItemId = elements[i].valueArray[nColumn];
						UnityEngine.Debug.Log("WinFiveTrophyRewardTable.cs nItemId:" + nItemId);
						return nItemId;
					}
				}
			}
		}
		return -1;
	}

	public class Element
	{
		public int[] valueArray = new int[(int)ValueKey.KEY_MAX];

		public static string[] keyArray = { "GroupID", "HaveNumber", "BronzeItemID", "SilverItemID", "GoldItemID", "PlatinumItemID" };
	}
	
	/// <summary>
	/// Empty until Store succeeds, so the lookups return -1 before loading.
	/// </summary>
	protected Element[] elements = new Element[0];		
}
