/*
 * Reads COMGroupA rows (group ID, rarity, level) and uses them to fill empty computer slots in a
 * race entry array. SetupComId collects the level range and the distinct rarities of the rows
 * whose group ID matches, and passes them with Foot to the base class's FindCardList. It then
 * draws random IDs from the resulting list into unfilled slots, starting at index. GetComHorseID
 * builds a fresh table, loads it from its download path and runs the setup, so the table is reread
 * on each call.
 */
using System.Collections.Generic;

public class ComGroupATable : ComGroupTable
{
	public class Element 
	{
		/// <summary>
		/// Column names in ValueKey order; Store reads column a into valueArray[a], so the two must
		/// stay aligned.
		/// </summary>
		public static string[] KeyArray = { "GroupID", "Rarity", "Level" };

		public int[]		valueArray		= new int[(int)ValueKey.KEY_MAX];
	}

	public enum ValueKey
	{
		KEY_START = 0,

		GroupID = KEY_START,
		Rarity,
		Level,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "COMGroupA";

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
				// Each successful Store replaces all previous rows; 0 is the fallback passed for
				// every column.
				elements = new Element[createNum];
				//---------------------------------------
				for(int i = 0;i < createNum;i++)
				{
					Element element = new Element();
					for(int a = 0;a < (int)ValueKey.KEY_MAX;a++)
					{
						   element.valueArray[a] = record.GetInt(i, Element.KeyArray[a], 0);
					}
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
		string buf	= "[" + NameTable + "]\n";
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
	/// An empty table gives -1; the asserts only report a bad index, and the array read still
	/// follows them.
	/// </summary>
	public int GetInt(int elementNo, ValueKey arrayNo)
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
			return elements[elementNo].valueArray[(int)arrayNo];
		}
		return -1;
	}

	/// <summary>
	/// Reads the column from the first row only.
	/// </summary>
	public int GetInt(ValueKey arrayNo)
	{
		if(elements != null && 0 < elements.Length)
		{
			if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
			}
			return elements[0].valueArray[(int)arrayNo];
		}
		return -1;
	}

	public override void SetupComId(int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index)
	{
		// Base
		base.SetupComId(groupId, entryNum, Foot, ref entryArray, ref index);
		//---------------------------------------
		List<int> lvlMaxList	= new List<int>();
		List<int> rarityList	= new List<int>();
		//---------------------------------------
		if(lvlMaxList == null || rarityList == null)
		{
			Assertion.Assert(false);
			return;
		}
		//---------------------------------------
		int lvlMin		= 0;
		int lvlMax		= 0;
		//---------------------------------------
		// レアリティ
		for(int ia = 0;ia < elements.Length;ia++)
		{
			if(groupId != elements[ia].valueArray[(int)ValueKey.GroupID])
			{
				continue;
			}
			//---
			int lv = elements[ia].valueArray[(int)ValueKey.Level];
			// The first matching row seeds both bounds; after that lvlMax keeps the smallest level
			// and lvlMin the largest.
			if(lvlMax == 0 && lvlMin == 0)
			{
				lvlMax = lv;
				lvlMin = lv;
			}
			else
			{
				if(lv < lvlMax)
				{
					lvlMax = lv;
				}
				if(lvlMin < lv)
				{
					lvlMin = lv;
				}
			}
			//---
			int	rarity      = elements[ia].valueArray[(int)ValueKey.Rarity];
			bool isContain	= false;
			// 取得IDが被ってないか調べる
			for(int ib = 0;ib < rarityList.Count;ib++)
			{
				if(rarityList[ib] == rarity)
				{
					isContain    = true;
				}
			}
			if(isContain){continue;}
			//---
			rarityList.Add(rarity);
		}
		//---------------------------------------
		lvlMaxList.Add(lvlMax);
		// FindCardList therefore receives the levels as [smallest, largest], along with the
		// distinct rarities and Foot.
		lvlMaxList.Add(lvlMin);
		// リストを初期化しておく
		ClearList();
		// リストから条件を満たす馬を加えていく
		FindCardList(Foot, lvlMaxList, rarityList);
		//---------------------------------------
		List<int> temp        = GetList();
		//---------------------------------------
		if(0 < temp.Count)
		{
			// wkindex walks the entry array from index and skips slots whose ID is already above
			// 0. ia counts only the slots actually filled, and the loop stops early at the end of
			// the array.
			int	wkindex = index;
			// リストから重複しないように取り出して設定する
			for(int ia = 0;ia < entryNum;wkindex++)
			{
				if(entryArray.Length <= wkindex)
				{
					break;
				}
				if(0 < entryArray[wkindex].GetId())
				{
					// すでに設定が入ってるので、何も処理しない
					continue;
				}
				int rnd = UnityEngine.Random.Range(0, temp.Count);
				entryArray[wkindex].SetId(temp[rnd], true);
				ia++;
				// リストから取り出した数と同じ数以下の場合に取得した馬IDを消しておく
				if(entryNum - ia < temp.Count)
				{
					// A drawn ID is removed only while the pool is larger than the slots still to
					// fill, so repeats happen only when the pool is short. With entryNum 3 and 2
					// IDs, the first pick stays and the next two are removed.
					temp.RemoveAt(rnd);
				}
			}
			// index advances by entryNum even when slots were skipped or the array ran out.
			index += entryNum;
		}
	}

	public static void GetComHorseID(int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index)
	{
		ComGroupATable table = new ComGroupATable();
		if(table != null)
		{
			table.Load("Table/Download/COMGroupA", true);
			table.SetupComId(groupId, entryNum, Foot, ref entryArray, ref index);
		}
	}
}
