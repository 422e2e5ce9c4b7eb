using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gatsha friend detail table.
/// </summary>
public class GatshaFriendDetailTable : BaseTable
{
	/// <summary>
	/// The name table.
	/// </summary>
	public static string NameTable = "GachaFriendDetail";

	/// <summary>
	/// The key ID.
	/// </summary>
    public static string KeyID = "ID";
    
	/// <summary>
	/// The key normal detail.
	/// </summary>
    public static string KeyNormalDetail = "NormalDetail";
    
	/// <summary>
	/// The key campaign detail.
	/// </summary>
    public static string KeyCampaignDetail = "CampaignDetail";

	/// <summary>
	/// The element list.
	/// </summary>
    protected List<Element> elementList = new List<Element>();

    /// <summary>
    /// Gatsha friend detail table element.
    /// </summary>
    protected class Element
    {
        /// <summary>
        /// The ID.
        /// </summary>
        public int id;

        /// <summary>
        /// The normal detail.
        /// </summary>
        public string normalDetail = string.Empty;

        /// <summary>
        /// The campaign detail.
        /// </summary>
        public string campaignDetail = string.Empty;

        public Element(int i, string n, string c)
        {
            id = i;
            normalDetail = n;
            campaignDetail = c;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GatshaFriendDetailTable"/> class.
    /// </summary>
	public GatshaFriendDetailTable()
        : base()
	{}

	/// <summary>
	/// 登録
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
                    int id = recordAccesser.GetInt(i, KeyID, nullValue);
                    string normalDetail = recordAccesser.GetString(i, KeyNormalDetail, string.Empty);
                    string campaignDetail = recordAccesser.GetString(i, KeyCampaignDetail, string.Empty);
                    Element element2 = new Element(id, normalDetail, campaignDetail);
                    elementList.Add(element2);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 値を返す.
    /// </summary>
    public string GetNormalDetail(int cardGroupID)
    {
        if (elementList != null)
        {
            for (int i = 0; i < elementList.Count; i++)
            {
                if (elementList[i].id == cardGroupID)
                {
                    return elementList[i].normalDetail;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// 値を返す.
    /// </summary>
    public string GetCampaignDetail(int cardGroupID)
    {
        if (elementList != null)
        {
            for (int i = 0; i < elementList.Count; i++)
            {
                if (elementList[i].id == cardGroupID)
                {
                    return elementList[i].campaignDetail;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override string ToString()
    {
        string s = "[" + NameTable + "]\n";
        foreach (Element elem in elementList)
        {
            s += "(id, normal, campaign) = (" +
                elem.id + ", " + elem.normalDetail + ", " + elem.campaignDetail + ")\n";
        }
        return s;
    }
}
