using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gatsha event price table.
/// </summary>
public class GatshaEventPriceTable : BaseTable
{
	/// <summary>
	/// The name table.
	/// </summary>
	public const string NameTable = "GachaEventPrice";
    
	/// <summary>
	/// The key kind.
	/// </summary>
	public const string KeyKind = "kind";
	
	/// <summary>
	/// The key count.
	/// </summary>
	public const string KeyCount = "Count";

	/// <summary>
	/// The key point.
	/// </summary>
	public const string KeyPoint = "Point";
	
	/// <summary>
	/// The key sale count.
	/// </summary>
	public const string KeySaleCount = "SaleCount";
	
	/// <summary>
	/// The key sale point.
	/// </summary>
	public const string KeySalePoint = "SalePoint";
	
	/// <summary>
	/// The key use.
	/// </summary>
	public const string KeyUse = "Use";

    /// <summary>
    /// 支払いの種類
    /// </summary>
	public enum Kind
	{
		/// <summary>
		/// The friend point.
		/// </summary>
		FriendPoint = 0,

		/// <summary>
		/// The GR coin.
		/// </summary>
		GRCoin,

		/// <summary>
		/// The ticket.
		/// </summary>
		Ticket,
	}

	/// <summary>
	/// The element list.
	/// </summary>
	protected Dictionary<Kind, Element> elementList = new Dictionary<Kind, Element>();

	/// <summary>
	/// Element of GatshaEventPriceTable.
	/// </summary>
	protected class Element
	{
		/// <summary>
		/// The count.
		/// </summary>
		public int count;

		/// <summary>
		/// The point.
		/// </summary>
		public int point;

		/// <summary>
		/// The sale count.
		/// </summary>
		public int saleCount;
		
		/// <summary>
		/// The sale point.
		/// </summary>
		public int salePoint;
		
		/// <summary>
		/// The use.
		/// </summary>
		public bool use;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
		public Element()
		{}

		/// <summary>
		/// Serialize to string.
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString()
		{
			return string.Format("[c{0},p{1},sc{2},sp{3},use{4}]", count, point, saleCount, salePoint, use);
		}
	}

    /// <summary>
    /// コンストラクタ.
    /// </summary>
	public GatshaEventPriceTable()
        : base()
	{}

    /// <summary>
    /// データ格納メソッド.
    /// </summary>
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
		
		if (tableAccesser != null)
		{
			DataAccesser recordAccesser = tableAccesser.GetAccesser(NameRecord);
			
			if (recordAccesser != null)
			{
				int childCount = recordAccesser.GetChildCount();
                int nullValue = -1;
				
				for (int i = 0; i < childCount; ++i)
				{
					Kind kind = (Kind)recordAccesser.GetInt(i, KeyKind, nullValue);
					Element element = new Element();
					if (element != null)
					{
						element.count = recordAccesser.GetInt(i, KeyCount, nullValue);
						element.point = recordAccesser.GetInt(i, KeyPoint, nullValue);
						element.saleCount = recordAccesser.GetInt(i, KeySaleCount, nullValue);
						element.salePoint = recordAccesser.GetInt(i, KeySalePoint, nullValue);
						element.use = (recordAccesser.GetInt(i, KeyUse, nullValue) == 1) ? true : false;
					}
					if ((int)kind != nullValue)
					{
                        elementList.Add(kind, element);
					}
                }
				return true;
			}
		}
		return false;
    }

    /// <summary>
    /// 値を返す.
    /// </summary>
	public void GetCountAndPoint(Kind kind, out int count, out int point, bool isSale)
	{
		count = 0;
		point = 0;
		
		if (elementList.ContainsKey(kind))
		{
			Element element = elementList[kind];
			if (element != null)
			{
				if (isSale)
				{
					count = element.saleCount;
					point = element.salePoint;
				}
				else
				{
					count = element.count;
					point = element.point;
				}
			}
		}
	}

    /// <summary>
    /// 値を返す.
    /// </summary>
	public bool GetUse(Kind kind)
	{
		if (elementList.ContainsKey(kind))
		{
			Element element = elementList[kind];
			if (element != null)
			{
				return element.use;
			}
		}
		return false;
	}

	/// <summary>
	/// Serialize to string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		string retStr = "[GachaEventPrice]\n";
		foreach (KeyValuePair<Kind, Element> pair in elementList)
		{
			retStr += "(id, message) = (" + pair.Key + "," + pair.Value.ToString() + ")\n";
		}
		return retStr;
	}
}
