/*
 * Reads COMGroupB rows that pair a group ID with a horse data ID, and fills race entry slots with
 * horse IDs from the matching group. It picks directly from the listed IDs, with no base-class
 * search. GetComHorseID creates a table, loads it from its download path and runs SetupComId on
 * the caller's array.
 */
using System.Collections.Generic;

public class ComGroupBTable : ComGroupTable
{
	public class Element 
	{
		/// <summary>
		/// Names follow ValueKey order, which Store relies on to fill valueArray.
		/// </summary>
		public static string[] KeyArray = { "GroupID", "HorseDataID" };

		public int[]		valueArray		= new int[(int)ValueKey.KEY_MAX];
	}

	public enum ValueKey
	{
		KEY_START = 0,

		GroupID = KEY_START,
		HorseDataID,

		KEY_MAX
	}

	//=========================================================
	// Public Static
	//=========================================================
	public static string NameTable		= "COMGroupB";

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
		List<int> temp = new List<int>();
		// グループIDが一致する馬IDをリストに取得する
		for(int i = 0;i < elements.Length;i++)
		{
			if(groupId != elements[i].valueArray[(int)ValueKey.GroupID]){continue;}
			temp.Add(elements[i].valueArray[(int)ValueKey.HorseDataID]);
		}
		//---------------------------------------
		// 取得した馬が2体以上だったら
		if(1 < temp.Count)
		{
			// With two or more candidates, random IDs fill up to entryNum empty slots from index
			// on, skipping slots whose ID is above 0. A pick is removed while entryNum - i is
			// below the remaining count, so 5 IDs and entryNum 3 give three different picks.
			int wkindex = index;
			// リストから取得した情報からランダムで馬を選ぶ
			for(int i = 0;i < entryNum;wkindex++)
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
				entryArray[wkindex].SetId(temp[rnd]);
				i++;
				// リストから取り出した数と同じ数以下の場合に取得した馬IDを消しておく
				if(entryNum - i < temp.Count)
				{
					temp.RemoveAt(rnd);
				}
			}
			// index moves by entryNum whether or not every slot was filled.
			index += entryNum;
		}
		else if(0 < temp.Count && index < entryArray.Length)
		{
			// そうじゃなかったらそのまま
			if(entryArray[index].GetId() <= 0){entryArray[index].SetId(temp[0]);}
			// A single candidate is placed only at index itself, and only if that slot is empty.
			// index then advances by one instead of entryNum, and no match leaves index unchanged.
			index += 1;
		}
	}

	public static void GetComHorseID(int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index)
	{
		ComGroupBTable table = new ComGroupBTable();
		if(table != null)
		{
			table.Load("Table/Download/COMGroupB", true);
			table.SetupComId(groupId, entryNum, Foot, ref entryArray, ref index);
		}
	}
}
