using UnityEngine;

/// <summary>
/// Gatsha pay detail table.
/// </summary>
public class GatshaPayDetailTable : BaseTable
{
    /// <summary>
    /// The type of the gatsha.
    /// </summary>
	public enum GatshaType
	{
		Normal = 0,
		Event,
	}

	/// <summary>
	/// The name table.
	/// </summary>
	protected string NameTable = "GachaPayDetail";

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
	/// The key normal message.
	/// </summary>
    public static string KeyNormalMessage = "NormalMessage";
    
	/// <summary>
	/// The key campaign message.
	/// </summary>
    public static string KeyCampaignMessage = "CampaignMessage";

	/// <summary>
	/// The element list.
	/// </summary>
    protected System.Collections.Generic.List<Element> elementList = new System.Collections.Generic.List<Element>();

    /// <summary>
    /// Initializes a new instance of the <see cref="GatshaPayDetailTable"/> class.
    /// </summary>
	public GatshaPayDetailTable(GatshaType gatshaType)
        : base()
	{
		switch (gatshaType)
		{
		case GatshaType.Normal:
			NameTable = "GachaPayDetail";
			break;
		case GatshaType.Event:
			NameTable = "GachaEventDetail";
			break;
		default:
			Debug.LogError("invalid type");
			break;
		}
	}

    /// <summary>
    /// Gatsha pay detail table element.
    /// </summary>
    protected class Element
    {
        /// <summary>
        /// The identifier.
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

        /// <summary>
        /// The normal message.
        /// </summary>
        public string normalMessage = string.Empty;

        /// <summary>
        /// The campaign message.
        /// </summary>
        public string campaignMessage = string.Empty;

        public Element(int i, string normalDetailValue, string campaignDetailValue, string normalMessageValue, string campaignMessageValue)
        {
            id = i;
            normalDetail = normalDetailValue;
            campaignDetail = campaignDetailValue;
            normalMessage = normalMessageValue;
            campaignMessage = campaignMessageValue;
        }
    }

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
                    string normalMessage = recordAccesser.GetString(i, KeyNormalMessage, string.Empty);
                    string campaignMessage = recordAccesser.GetString(i, KeyCampaignMessage, string.Empty);
                    Element element2 = new Element(id, normalDetail, campaignDetail, normalMessage, campaignMessage);
                    
                    elementList.Add(element2);
                }
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// Gets the normal detail.
	/// </summary>
	/// <returns>The normal detail.</returns>
    public string GetNormalDetail(int cardGroupID)
    {
        if (elementList != null)
        {
            for (int i = 0; i < elementList.Count; ++i)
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
	/// Gets the campaign detail.
	/// </summary>
	/// <returns>The campaign detail.</returns>
	public string GetCampaignDetail(int cardGroupID)
	{
		if (elementList != null)
		{
			for (int i = 0; i < elementList.Count; ++i)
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
	/// Gets the normal message.
	/// </summary>
	/// <returns>The normal message.</returns>
	public string GetNormalMessage(int cardGroupID)
    {
        if (elementList != null)
        {
            for (int i = 0; i < elementList.Count; ++i)
            {
                if (elementList[i].id == cardGroupID)
                {
                    return elementList[i].normalMessage;
                }
            }
        }

        return string.Empty;
    }

	/// <summary>
	/// Gets the campaign message.
	/// </summary>
	/// <returns>The campaign message.</returns>
	public string GetCampaignMessage(int cardGroupID)
	{
		if (elementList != null)
		{
			for (int i = 0; i < elementList.Count; ++i)
			{
                if (elementList[i].id == cardGroupID)
				{
					return elementList[i].campaignMessage;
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
            s += "(id, normal, campaign) = ("
                + elem.id + ", "
                + elem.normalDetail + ", " + elem.campaignDetail + ")\n";
        }
        return s;
    }
}
