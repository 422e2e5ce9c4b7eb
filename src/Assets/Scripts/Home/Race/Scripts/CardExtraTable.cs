/*
 * Loads per-card extra records, each a card number, an expiry time, a rate and a list of target
 * IDs, and answers lookups keyed by card number. Store builds one Element per record, and
 * Element.Store reads that record's columns. Every public query then goes through
 * GetTargetElement, a linear scan that returns the first row whose CardNo matches. When no row
 * matches, each query falls back to a neutral answer: not a target, not expired, rate 0, an empty
 * ID array, or false from GetExpireDate.
 */
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// カード追加テーブル
/// </summary>
public class CardExtraTable : BaseTable
{
	/// <summary>
	/// Stays null until Store succeeds, which GetTargetElement checks for.
	/// </summary>
	protected Element[] elements;

	public static string NameTable = "CardExtra";
	
	public bool IsTarget(int cardNo, uint targetHorseID)
	{
		Element element = GetTargetElement(cardNo);
		if (element != null)
		{
			// The uint ID is cast to int before comparing with the stored int IDs.
			return element.Contains((int)targetHorseID);
		}

		return false;
	}
	
	public bool IsExpired(int cardNo, DateTime targetTime)
	{
		Element element = GetTargetElement(cardNo);
		if (element != null)
		{
			return element.IsExpired(targetTime);
		}
		
		return false;
	}
	
	public float GetRate(int cardNo)
	{
		Element element = GetTargetElement(cardNo);
		if (element != null)
		{
			return element.Rate;
		}
		
		return 0;
	}
	
	public int[] GetTargetIDs(int cardNo)
	{
		Element element = GetTargetElement(cardNo);
		if (element != null)
		{
			return element.GetTargetIDs();
		}

		return new int[]{};
	}
	
	public bool GetExpireDate(int cardNo, out DateTime expireDate)
	{
		Element element = GetTargetElement(cardNo);
		if (element != null)
		{
			expireDate = element.ExpireDate;
			return true;
		}
		
		// DateTime.Now only fills the out parameter; the false return tells the caller no date
		// exists.
		expireDate = DateTime.Now;
		return false;
	}

	protected override bool Store(DictionaryAccesser accesser)
	{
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
					element.Store(accesserRecord, i);
					elements[i] = element;
				}

				return true;
			}
		}
		return false;
	}
	
	protected Element GetTargetElement(int cardNo)
	{
		if (elements != null)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				// With duplicate card numbers, the earliest row is the one returned.
				if (elements[i].CardNo == cardNo)
				{
					return elements[i];
				}
			}
		}
		
		return null;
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
				if (element != null)
				{
					returnString += i.ToString() + "[" + element.ToString() + "]\n";
				}
			}
		}
		return returnString;
	}
	
	#endregion

	public class Element
	{
		protected const string KeyCardNo		= "CardNo";
		protected const string KeyExpireDate	= "ExpireDate";
		protected const string KeyRate			= "Rate";
		protected const string KeyTargetID		= "TargetID{0}";
		protected const int TargetIDMax = 100;
		
		public int DefaultValueForCardNo = -1;
		public float DefaultValueForRate = 0;
		public int DefaultValueForTargetID = -1;
		
		protected List<int> TargetIDList = new List<int>();
		
		public int CardNo { get; protected set; }
		public DateTime ExpireDate { get; protected set; }
		public float Rate { get; protected set; }
		
		public int[] GetTargetIDs()
		{
			return TargetIDList.ToArray();
		}
		
		public bool Contains(int targetID)
		{
			return TargetIDList.Contains(targetID);
		}

		public bool IsExpired(DateTime targetDate)
		{
			// Expiry falls 29 hours after ExpireDate. An ExpireDate at 00:00 still counts as valid
			// until 05:00 the next day (0 + 29 = 24 + 5). If no date was parsed, ExpireDate stays
			// DateTime.MinValue and the card reads as expired.
			return this.ExpireDate.AddHours(29) < targetDate;
		}
		
		public bool Store(DataAccesser arrayAccesser, int index)
		{
			if (arrayAccesser == null)
			{
				return false;
			}

			CardNo = arrayAccesser.GetInt(index, KeyCardNo, DefaultValueForCardNo);
			Rate = arrayAccesser.GetFloat(index, KeyRate, DefaultValueForRate);
			string expireDateString = arrayAccesser.GetString(index, KeyExpireDate, string.Empty);
			DateTime dt;
			// DateTime.TryParse follows the current culture; an empty or unparsable string leaves
			// ExpireDate unchanged.
			if (!string.IsNullOrEmpty(expireDateString) && DateTime.TryParse(expireDateString, out dt))
			{
				ExpireDate = dt;
			}
			
			// Clearing first lets Store run again on the same Element without stacking IDs.
			TargetIDList.Clear();
			for (int i = 0; i < TargetIDMax; i++)
			{
				// All 100 keys, TargetID0 to TargetID99, are probed. Gaps are skipped rather than
				// ending the scan, and any value other than -1 is kept in key order, duplicates
				// included.
				int targetID = arrayAccesser.GetInt(index, string.Format(KeyTargetID, i), DefaultValueForTargetID);
				if (targetID != DefaultValueForTargetID)
				{
					TargetIDList.Add(targetID);
				}
			}
			
			return true;
		}
		
		public override string ToString()
		{
			string targetIDsString = string.Empty;
			for (int i = 0; i < TargetIDList.Count; i++)
			{
				targetIDsString += TargetIDList[i] + ", ";
			}
			return string.Format("[Element: CardNo={0}, ExpireDate={1}, Rate={2} TargetIDs={3}]", new object[]{CardNo, ExpireDate,Rate, targetIDsString});
		}
	}
}
