/*
 * Loads message text keyed by integer ID from the "record" rows of its table and looks messages up
 * by ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneDayRouletteMessageTable : BaseTable
{
	public static string NameTable = "OneDayRouletteMessage";
	
	public static string KeyMessageID	= "MessageID";
	public static string KeyMessage		= "Message";
	
	protected Dictionary<int, string> messageList = new Dictionary<int, string>();

	protected override bool Store(DictionaryAccesser accesser) 
	{
		DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
		if (tableAccesser != null)
		{
			DataAccesser recordAccesser = tableAccesser.GetAccesser(NameRecord);

			if (recordAccesser != null)
			{
				int childCount = recordAccesser.GetChildCount();
				// Rows with no MessageID read as -1; they are logged and skipped.
				int invalidInt = -1;
				for (int i = 0; i < childCount; ++i)
				{
					int id = recordAccesser.GetInt(i, KeyMessageID, invalidInt);
					string message = recordAccesser.GetString(i, KeyMessage, string.Empty);

					if (id == invalidInt)
					{
						Debug.LogWarning("invalid id["+ message);
						continue;
					}


					// Dictionary.Add throws on a duplicate ID. messageList is never cleared, so a
					// second Store call adds to the earlier entries.
					messageList.Add(id, message);
				}
				return true;
			}
		}
		return false;
	}	
	
	public string GetMessage(int id)
	{
		if(messageList.ContainsKey(id))
		{
			return messageList[id];
		}
		// Unknown IDs return null, not an empty string.
		return null;
	}
	
	public override string ToString()
	{
		string ret = string.Format("[{0}]\n", NameTable);
		
		foreach (KeyValuePair<int, string> pair in messageList)
		{
			ret += "(id, message) = (" + pair.Key + "," + pair.Value + ")\n";
		}
		
		return ret;
	}
	
}
