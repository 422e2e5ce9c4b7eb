/*
 * Reads COMGroupC rows that pair a group ID with a rank, and fills race entry slots with horses
 * found by rank. SetupComId collects the ranks listed for groupId and passes them with Foot to the
 * base class's FindHorseDataList. It then draws random IDs from GetList into empty slots starting
 * at index. GetComHorseID loads a fresh table from its download path and runs that setup.
 */
using System.Collections.Generic;

public class ComGroupCTable : ComGroupTable
{
	public class Element 
	{
		/// <summary>
		/// Kept in ValueKey order; Store maps column a to valueArray[a].
		/// </summary>
		public static string[] KeyArray = { "GroupID", "Rank" };

		public int[]		valueArray		= new int[(int)ValueKey.KEY_MAX];
	}

	public enum ValueKey
	{
		KEY_START = 0,

		GroupID = KEY_START,
		Rank,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "COMGroupC";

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

	public override void SetupComId(int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index)
	{
		// Base
		base.SetupComId(groupId, entryNum, Foot, ref entryArray, ref index);
		//---------------------------------------
		if(elements != null && 0 < elements.Length)
		{
			// With no rows loaded, nothing is set and index stays where it was.
			List<int> temp = new List<int>();
			for(int ia = 0;ia < elements.Length;ia++)
			{
				if(groupId != elements[ia].valueArray[(int)ValueKey.GroupID])
				{
					continue;
				}
				//---
				temp.Add(elements[ia].valueArray[(int)ValueKey.Rank]);
			}
			// リストを初期化しておく
			ClearList();
			// リストから条件を満たす馬を加えていく
			FindHorseDataList(temp, Foot);
			List<int> list      = GetList();
			//---------------------------------------
			int wkindex = index;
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
				if(list.Count <= 0)
				{
					// Once the candidate list is used up the loop stops, leaving later slots as
					// they were.
					break;
				}
				int rnd = UnityEngine.Random.Range(0, list.Count);
				entryArray[wkindex].SetId(list[rnd]);
				// リストから取り出した数と同じ数以下の場合に取得した馬IDを消しておく
				if(entryNum - ia <= list.Count)
				{
					// The check runs before ia is incremented. With entryNum 3 and 2 candidates,
					// the first pick stays in the list and the next two are removed, so one repeat
					// is possible.
					list.RemoveAt(rnd);
				}
				ia++;
			}
			// index moves by entryNum even if the list ran dry or slots were skipped.
			index += entryNum;
		}
	}

	public static void GetComHorseID(int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index)
	{
		ComGroupCTable table = new ComGroupCTable();
		if(table != null)
		{
			table.Load("Table/Download/COMGroupC", true);
			table.SetupComId(groupId, entryNum, Foot, ref entryArray, ref index);
		}
	}
}
