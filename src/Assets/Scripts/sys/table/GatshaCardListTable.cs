/*
 * Loads a gacha card list, choosing the table by gacha type, and keeps each record's normal and
 * campaign horse ids in two arrays indexed by record position. The constructor picks the table
 * name, Store fills both arrays, and the getters and ToString read them afterwards.
 */
using UnityEngine;

/// <summary>
/// ガチャカード解析クラス.
/// </summary>
public class GatshaCardListTable : BaseTable
{
	public enum GatshaType
	{
		Normal = 0,
		Event,
	}

    /// <summary>
    /// コンストラクタ.
    /// </summary>
	public GatshaCardListTable(GatshaType gatshaType)
        : base()
	{
		// Field initializers run before this body, so NameTable already holds GachaCardList. An
		// unknown type logs an error and keeps that name.
		switch (gatshaType)
		{
		case GatshaType.Normal:
			NameTable = "GachaCardList";
			break;
		case GatshaType.Event:
			NameTable = "GachaEventCardList";
			break;
		default:
			Debug.LogError("invalid type");
			break;
		}
	}

    /// <summary>
    /// table name.
    /// </summary>
	protected string NameTable = "GachaCardList";

    public static string KeyID = "ID";
    public static string KeyNormalHorse = "NormalHorse";
    public static string KeyCampaignHorse = "CampaignHorse";

    protected int[] normalHorseIDs;
    protected int[] campaignHorseIDs;
    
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
                // Missing columns read as -1, so both arrays get one entry per record, and index i
                // in one pairs with index i in the other.
                int nullValue = -1;

				normalHorseIDs = new int[childCount];
				campaignHorseIDs = new int[childCount];
				
				for (int i = 0; i < childCount; i++)
				{
					normalHorseIDs[i]
                        = recordAccesser.GetInt(i, KeyNormalHorse, nullValue);
					campaignHorseIDs[i]
                        = recordAccesser.GetInt(i, KeyCampaignHorse, nullValue);
				}
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// 通常排出馬IDリストを返す.
    /// </summary>
	public int[] GetNormalHorseIDs()
	{
		// Returns the stored array itself, so changes a caller makes are seen by this table. It is
		// null before Store has run.
		return normalHorseIDs;
	}

    /// <summary>
    /// キャンペーン排出馬IDリストを返す.
    /// </summary>
	public int[] GetCampaignHorseIDs()
	{
		return campaignHorseIDs;
	}

	public override string ToString()
	{
		string retStr = "[" + NameTable + "]\n";

		retStr += "(normal) = (";
		// Each id is followed by a comma, including the last.
		foreach (int normalHorseID in normalHorseIDs)
		{
			retStr += normalHorseID.ToString() + ",";
		}
		retStr += ")\n";

		retStr += "(campaign) = (";
		foreach (int campaignHorseID in campaignHorseIDs)
		{
			retStr += campaignHorseID.ToString() + ",";
		}
		retStr += ")\n";
		
		return retStr;
	}
}
