/*
 * Builds one list of BaseFH values per rarity from the CardBaseFH table, where a value's position
 * in its list stands for a level. Store reads only the Rarity and BaseFH columns, so records must
 * come in ascending level order within each rarity. GetBaseFH then maps a rarity and level back to
 * a list position.
 */
using System;
using System.Collections.Generic;

public class CardBaseFHTable : BaseTable
{
	public enum ValueKey
	{
		KEY_START = 0,

		Rarity = KEY_START,
		Level,
		BaseFH,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "CardBaseFH";

	/// <summary>
	/// The constructor creates every list so Store can Add without null checks. Store never clears
	/// them, so a second load appends to them.
	/// </summary>
	public List<int>[] listArray		= new List<int>[HorseCardBase.RARITY_MAX];

	public CardBaseFHTable()
	{
		for(int a = 0;a < listArray.Length;a++)
		{
			listArray[a] = new List<int>();
		}
	}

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
				//---------------------------------------
				int rarity       = HorseCardBase.RARITY_MIN;
				int base_fh     = 0;
				//---------------------------------------
				for(int i = 0;i < createNum;i++)
				{
					rarity       = record.GetInt(i, "Rarity", HorseCardBase.RARITY_MIN);
					base_fh     = record.GetInt(i, "BaseFH", 0);
					//---------------------------------------
					int arrayIndex = Math.Max(rarity - HorseCardBase.RARITY_MIN, 0);
					//---------------------------------------
					listArray[arrayIndex].Add(base_fh);
				}
				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		List<int> list = null;

		string buf = "[" + NameTable + "]\n";

		for(int i = 0;i < listArray.Length;i++)
		{
			buf += "Rarity : " + (HorseCardBase.RARITY_MIN + i) + "\n";
			list = listArray[i];
			for(int a = 0;a < list.Count;a++)
			{
				buf +=     "" + list[a] ;
				if(a + 1 < list.Count){buf += ", ";}
			}
			buf += "\n";
		}
		return buf;
	}

	/// <summary>
	/// Maps rarity to list rarity - RARITY_MIN and level to position level - LEVEL_MIN, both
	/// clamped at 0. For rarity RARITY_MIN + 2 and level LEVEL_MIN + 4 it returns listArray[2][4],
	/// the fifth value loaded for that rarity. A level below 1 or a position past the list end
	/// asserts and returns 0.
	/// </summary>
	public int GetBaseFH(int rarity, int level)
	{
		if(listArray != null)
		{
			if(level < 1)
			{
				Assertion.Assert(false);
				return 0;
			}
			//---------------------------------------
			int arrayIndex = Math.Max(rarity - HorseCardBase.RARITY_MIN, 0);
			if(arrayIndex < 0 || listArray.Length <= arrayIndex)
			{
				Assertion.Assert(false);
				return 0;
			}
			List<int> list = listArray[arrayIndex];
			//---------------------------------------
			int num = Math.Max(level - HorseCardBase.LEVEL_MIN, 0);
			if(num < 0 || list.Count <= num)
			{
				Assertion.Assert(false);
				return 0;
			}
			//---------------------------------------
			return list[num];
		}

		return 0;
	}
}
