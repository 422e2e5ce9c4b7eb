/*
 * Loads AndroidBanner records, each holding a file name, a link and a start/end date pair, and
 * picks the banner whose date window contains the current local time. Store parses the date
 * strings into DateTime fields. GetBannerID scans the rows in order and returns an index the other
 * getters accept, with -1 meaning none. The index-based getters return empty values for any index
 * outside the array, including -1.
 */
using System;

public class BannerTable : BaseTable
{
	public class Element 
	{
		public static string[] keyArray = { "FileName", "LinkUrl", "StartDate", "EndDate" };

		public string FileName				= string.Empty;
		public string LinkUrl				= string.Empty;
		public DateTime StartDate			= new DateTime();
		public DateTime EndDate				= new DateTime();
	}

	public enum ValueKey
	{
		KEY_START = 0,

		FileName = KEY_START,
		LinkUrl,
		StartDate,
		EndDate,

		KEY_MAX
	}

	public static string NameTable		= "AndroidBanner";

	protected Element[] elements		= new Element[0];

	//=========================================================
	// Protected Functions
	//=========================================================
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser grazyTable = accesser.GetAccesser(NameTable);
		if (grazyTable != null)
		{
			DataAccesser record = grazyTable.GetAccesser(NameRecord);
			if (record != null)
			{
				// レコード数取得
				int createNum = record.GetChildCount();
				elements = new Element[createNum];
				for (int i = 0; i < createNum; i++)
				{
					Element element = new Element();
                    element.FileName = record.GetString(i, Element.keyArray[0], string.Empty);
                    element.LinkUrl = record.GetString(i, Element.keyArray[1], string.Empty);
                    string startTime = record.GetString(i, Element.keyArray[2], string.Empty);
                    string endTime = record.GetString(i, Element.keyArray[3], string.Empty);

					element.StartDate = new DateTime();
					element.EndDate = new DateTime();

                    // DateTime.TryParse uses the current culture. On failure it sets the field to
                    // DateTime.MinValue and returns false, and that result is not checked here.
                    System.DateTime.TryParse(startTime, out element.StartDate);
					System.DateTime.TryParse(endTime, out element.EndDate);

					elements[i] = element;
				}
				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		string buf = "[" + NameTable + "]\n";

		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				Element element = elements[i];
				buf +=         "FileName : " + element.FileName;
				buf +=         "LinkUrl : " + element.LinkUrl;
				buf +=         "StartDate : " + element.StartDate;
				buf +=         "EndDate : " + element.EndDate;
				buf += "\n";
			}
		}
		return buf;
	}

	/// <summary>
	/// Returns the first row in table order whose window holds now, with the start inclusive and
	/// the end exclusive. For example, a row running from 10:00 to 12:00 matches at 10:00 and at
	/// 11:59 but not at 12:00. Returns -1 when no row matches or none are loaded.
	/// </summary>
	public int GetBannerID()
	{
		if (elements != null && 0 < elements.Length)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				DateTime startTime = GetBannerStartDate(i);
				DateTime endTime = GetBannerEndDate(i);
				if (startTime <= DateTime.Now && endTime > DateTime.Now)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Checks the index itself, so passing GetBannerID's -1 returns string.Empty rather than
	/// throwing.
	/// </summary>
	public string GetBannerFileName(int Id)
	{
		if (elements != null && 0 <= Id && Id < elements.Length)
		{
			return elements[Id].FileName;
		}
		return string.Empty;
	}

	public string GetBannerLinkURL(int Id)
	{
		if (elements != null && 0 <= Id && Id < elements.Length)
		{
			return elements[Id].LinkUrl;
		}
		return string.Empty;
	}

	/// <summary>
	/// An out-of-range index gives the default DateTime, which equals DateTime.MinValue.
	/// </summary>
	public DateTime GetBannerStartDate(int Id)
	{
		if (elements != null && 0 <= Id && Id < elements.Length)
		{
			return elements[Id].StartDate;
		}
		return new DateTime();
	}

	public DateTime GetBannerEndDate(int Id)
	{
		if (elements != null && 0 <= Id && Id < elements.Length)
		{
			return elements[Id].EndDate;
		}
		return new DateTime();
	}

	/// <summary>
	/// Returns 0 both before Store runs and for an empty table.
	/// </summary>
	public int GetTableLength()
	{
		if (elements != null)
		{
			return elements.Length;
		}
		return 0;
	}
}
