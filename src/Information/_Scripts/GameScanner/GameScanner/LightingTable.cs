/*
 * Loads several game data tables from a DictionaryAccesser and serves typed lookups on them. Each
 * class's Store gets its table by NameTable, then the inherited NameRecord child, and reads every
 * row by column name, using a fallback value for missing cells. It returns false only when either
 * accesser is missing. Rows are kept as fixed-size arrays indexed by a ValueKey enum, as a list,
 * or as dictionaries keyed by an id column. Most getters check indexes with Assertion.Assert and
 * return fallback values on an empty table, so their results only mean something after Store has
 * filled the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightingTable : BaseTable
{
	/// <summary>
	/// One Element per row after Store. It starts as an empty array, so the getters return their
	/// fallback values before loading.
	/// </summary>
	protected	Element[]	elements	= new Element[ 0 ];

	/// <summary>
	/// One row: floats indexed by ValueKey, plus valueFlag indexed by ValueKeyFlag for the column
	/// that is read as text.
	/// </summary>
	public class Element
	{
		public float[] valueArray = new float[ ( int )ValueKey.KEY_MAX ];
		public bool[] valueFlag = new bool[ ( int )ValueKeyFlag.KEY_MAX ];

		/// <summary>
		/// Column names in ValueKey order (24 entries). Store reads column ii through keyArray[ii],
		/// so this list and the enum must stay aligned in both order and length.
		/// </summary>
		public static string[] keyArray = new string[]
		{
			"PosX01",
			"PosY01",
			"PosZ01",
			"RotX01",
			"RotY01",
			"RotZ01",
			"Intensity01",
			"ColorR01",
			"ColorG01",
			"ColorB01",
			"PosX02",
			"PosY02",
			"PosZ02",
			"RotX02",
			"RotY02",
			"RotZ02",
			"Intensity02",
			"ColorR02",
			"ColorG02",
			"ColorB02",
			"AmbientR",
			"AmbientG",
			"AmbientB",
			"RGBAmbientFlag"
		};
	}

	/// <summary>
	/// Gap in ValueKey between the same field of light 1 and light 2. The per-light getters add
	/// nNum * Offset to the light-1 key, e.g. RotX01 (3) + 1 * 10 = 13 = RotX02.
	/// </summary>
	public static int Offset = 10;
	public static string NameTable = "LightingTR";

	/// <summary>
	/// Indexes both keyArray and Element.valueArray; KEY_MAX (24) sizes both arrays.
	/// </summary>
	public enum ValueKey
	{
		KEY_START			= 0,

		PosX01				= KEY_START,
		PosY01,
		PosZ01,
		RotX01,
		RotY01,
		RotZ01,
		Intensity01,
		ColorR01,
		ColorG01,
		ColorB01,
		PosX02,
		PosY02,
		PosZ02,
		RotX02,
		RotY02,
		RotZ02,
		Intensity02,
		ColorR02,
		ColorG02,
		ColorB02,
		AmbientR,
		AmbientG,
		AmbientB,
		RGBAmbientFlag,

		KEY_MAX
	}
	/// <summary>
	/// Indexes Element.valueFlag; RGBAmbientFlag is the only column stored as a flag.
	/// </summary>
	public enum ValueKeyFlag
	{
		KEY_START			= 0,
		RGBAmbientFlag		= KEY_START,

		KEY_MAX
	}

	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser dataAccesser	= accesser.GetAccesser( NameTable );
		if( dataAccesser != null ){
			DataAccesser rowAccesser	= dataAccesser.GetAccesser( NameRecord );
			if( rowAccesser != null ){
				// Key indexes that are read as text flags instead of floats; 23 is RGBAmbientFlag.
				int[] noNumbers = new int[]{23};

				int nMax	= rowAccesser.GetChildCount();
				this.elements	= new Element[ nMax ];
				for( int i = 0; i < nMax; i ++ ){
					Element element	= new Element();

					// fi walks valueArray and fl walks valueFlag separately. The only flag column
					// is the last one, so fi equals ii for every float column and
					// valueArray[RGBAmbientFlag] stays 0.
					int fi=0,fl=0;
					for(int ii = 0; ii < (int)ValueKey.KEY_MAX; ii++){
						bool flag = false;
						for(int f=0; f < noNumbers.Length; f++){
							if( ii == noNumbers[f] ){
								// A flag counts as set unless the cell holds exactly "-". A
								// missing cell reads as the empty-string default and so also sets
								// the flag.
								string strWk = rowAccesser.GetString(i, Element.keyArray[ii], string.Empty);
								element.valueFlag[fl] = true;
								if( strWk.Equals("-") ){
									element.valueFlag[fl] = false;
								}

								fl += 1;
								flag = true;
								break;
							}
						}
						if(flag)	continue;

						// Missing float cells become 0.
						element.valueArray[fi] = rowAccesser.GetFloat( i, Element.keyArray[ ii ], 0.0f);
						fi += 1;
					}

					elements[ i ] = element;
				}

				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		string returnString	= "[" + NameTable + "]" + "\n";
		if( elements != null
		&&  0 < elements.Length ){
			for( int i = 0; i < elements.Length; i ++ ){
				Element element	= elements[ i ];

				// Writes the KEY_MAX values of each element, separated by commas, with nothing
				// added between elements. The last column prints its valueArray slot, which Store
				// leaves at 0, not the flag.
				for( int j = 0; j < ( int )ValueKey.KEY_MAX; j ++ ){
					returnString	+= element.valueArray[ j ];
					if( j + 1 < ( int )ValueKey.KEY_MAX )	returnString	+= ",";
				}
			}
		}

		return returnString;
	}

	/// <summary>
	/// Returns 0 for an empty table. When elementNo or arrayNo is out of range, it asserts and then
	/// returns 0. The per-light and ambient getters read through this method.
	/// </summary>
	public float GetFloat( int elementNo, ValueKey arrayNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || elements.Length <= elementNo ){
				Assertion.Assert( false );
				return 0.0f;
			}
			if( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo ){
				Assertion.Assert( false );
				return 0.0f;
			}

			return elements[ elementNo ].valueArray[ ( int )arrayNo ];
		}

		return 0.0f;
	}

	/// <summary>
	/// Reads from the first row only; beyond the table being non-empty, no row is checked.
	/// </summary>
	public float GetFloat( ValueKey arrayNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo ){
				Assertion.Assert( false );
				return 0.0f;
			}

			return elements[ 0 ].valueArray[ ( int )arrayNo ];
		}

		return 0.0f;
	}

	public int GetLength()
	{
		if( elements != null
		&&  0 < elements.Length ){
			return elements.Length;
		}

		return 0;
	}

	/// <summary>
	/// nNum picks the light (0 for the 01 columns, 1 for the 02 columns) and is bounded by
	/// CStage.LIGHT_MAX. Example nNum = 1: Add = 0 + 10 = 10, which yields PosX02, PosY02 and
	/// PosZ02.
	/// </summary>
	public Vector3 GetPos( int elementNo, int nNum)
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || GetLength() <= elementNo ){
				Assertion.Assert( false );
				return Vector3.zero;
			}
			if( nNum < 0 || CStage.LIGHT_MAX <= nNum ){
				Assertion.Assert( false );
				return Vector3.zero;
			}
			int Add = ((int)ValueKey.PosX01 + nNum * LightingTable.Offset);
			Vector3 pos = new Vector3( GetFloat( elementNo, (ValueKey)(Add + 0)), GetFloat( elementNo, (ValueKey)(Add + 1)), GetFloat( elementNo, (ValueKey)(Add + 2)) );

			return pos;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Same scheme from RotX01 (3): nNum = 1 gives Add = 13, so RotX02, RotY02 and RotZ02 are read.
	/// </summary>
	public Vector3 GetRot( int elementNo, int nNum )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || GetLength() <= elementNo ){
				Assertion.Assert( false );
				return Vector3.zero;
			}
			if( nNum < 0 || CStage.LIGHT_MAX <= nNum ){
				Assertion.Assert( false );
				return Vector3.zero;
			}
			int Add = ((int)ValueKey.RotX01 + nNum * LightingTable.Offset);
			Vector3 rot = new Vector3( GetFloat( elementNo, (ValueKey)(Add + 0)), GetFloat( elementNo, (ValueKey)(Add + 1)), GetFloat( elementNo, (ValueKey)(Add + 2)) );

			return rot;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Intensity01 is key 6, so nNum = 1 reads key 16, Intensity02.
	/// </summary>
	public float GetIntensity( int elementNo, int nNum )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || GetLength() <= elementNo ){
				Assertion.Assert( false );
				return 0.0f;
			}
			if( nNum < 0 || CStage.LIGHT_MAX <= nNum ){
				Assertion.Assert( false );
				return 0.0f;
			}
			int Add = ((int)ValueKey.Intensity01 + nNum * LightingTable.Offset);
			float intensity = GetFloat( elementNo, (ValueKey)(Add) );

			return intensity;
		}

		return 0.0f;
	}

	/// <summary>
	/// Channels are stored on a 0–255 scale; dividing by 255 maps 255 to 1.0 and 128 to about
	/// 0.502. The three-argument Unity Color constructor sets alpha to 1. Bad input or an empty
	/// table returns white.
	/// </summary>
	public Color GetColor( int elementNo, int nNum)
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || GetLength() <= elementNo ){
				Assertion.Assert( false );
				return Color.white;
			}
			if( nNum < 0 || CStage.LIGHT_MAX <= nNum ){
				Assertion.Assert( false );
				return Color.white;
			}

			int Add = ((int)ValueKey.ColorR01 + nNum * LightingTable.Offset);
			Color color = new Color( GetFloat( elementNo, (ValueKey)(Add + 0)) / 255.0f, GetFloat( elementNo, (ValueKey)(Add + 1)) / 255.0f, GetFloat( elementNo, (ValueKey)(Add + 2)) / 255.0f );

			return color;
		}

		return Color.white;
	}

	/// <summary>
	/// Reads AmbientR to AmbientB (keys 20–22) with the same 0–255 scaling; there is no light
	/// index.
	/// </summary>
	public Color GetAmbient( int elementNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || GetLength() <= elementNo ){
				Assertion.Assert( false );
				return Color.white;
			}

			Color color = new Color( GetFloat( elementNo, ValueKey.AmbientR) / 255.0f, GetFloat( elementNo, ValueKey.AmbientG) / 255.0f, GetFloat( elementNo, ValueKey.AmbientB) / 255.0f );

			return color;
		}

		return Color.white;
	}

	/// <summary>
	/// Returns the flag Store set from the RGBAmbientFlag column, which is true unless that cell
	/// was "-". Returns false on an empty table or a bad index.
	/// </summary>
	public bool IsRGBAmbient( int elementNo ){
		if( elements != null
			&&  0 < elements.Length ){
			if( elementNo < 0 || GetLength() <= elementNo ){
				Assertion.Assert( false );
				return false;
			}
			return elements[ elementNo ].valueFlag[ 0 ];
		}
		
		return false;
	}
}

public class OneDayRouletteBonusRankTable : BaseTable
{
	public const string				NameTable					= "OneDayRouletteBonusRank";

	public const string				KeyGroupID					= "GroupID";

	public const string				KeyItemNumber				= "ItemTypeNumber";

	public const string				KeyRank0					= "Rank0";
	public const string				KeyRank1					= "Rank1";
	public const string				KeyRank2					= "Rank2";
	public const string				KeyRank3					= "Rank3";
	public const string				KeyRank4					= "Rank4";
	public const string				KeyRank5					= "Rank5";
	
	public const string				KeyRandMaxFP				= "RankMaxFP";

	public const string				KeySaleRank					= "SaleRank";

	/// <summary>
	/// One row. rank holds Rank0 to Rank5 in order in a six-slot array.
	/// </summary>
	public class BonusRankInfo
	{
		public int groupID;
		public int itemNumber;
		public float[] rank;
		public int rankMaxFP;
		public int saleRank;

		public BonusRankInfo( int groupIDValue, int itemNumberValue, float rank0, float rank1, float rank2, float rank3, float rank4, float rank5, int rankMaxFPValue , int saleRankValue )
		{
			groupID			= groupIDValue;
			itemNumber		= itemNumberValue;
			rank			= new float[6];
			rank[0]			= rank0;
			rank[1]			= rank1;
			rank[2]			= rank2;
			rank[3]			= rank3;
			rank[4]			= rank4;
			rank[5]			= rank5;
			rankMaxFP		= rankMaxFPValue;
			saleRank		= saleRankValue;
		}
	}

	/// <summary>
	/// Store appends to this list without clearing it, so the rows from each Store call accumulate.
	/// </summary>
	protected List<BonusRankInfo>	rankInfoList			= new List<BonusRankInfo>();

	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser dataAccesser	= accesser.GetAccesser( NameTable );
		if( dataAccesser != null ){
			DataAccesser rowAccesser	= dataAccesser.GetAccesser( NameRecord );
			if( rowAccesser != null ){

				int recordCount			= rowAccesser.GetChildCount();
				// Missing GroupID or ItemTypeNumber cells become -1, missing ranks become 0, and
				// missing RankMaxFP or SaleRank cells become 0. No row is rejected.
				int intErrValue			= -1;
				float floatErrValue		= 0.0f;

				for( int i = 0; i < recordCount; i++ )
				{
					int groupIDValue			= rowAccesser.GetInt(	i, KeyGroupID,		intErrValue	);
					int itemNumberValue			= rowAccesser.GetInt(	i, KeyItemNumber,	intErrValue	);
					float rank0					= rowAccesser.GetFloat( i, KeyRank0,		floatErrValue );
					float rank1					= rowAccesser.GetFloat( i, KeyRank1,		floatErrValue );
					float rank2					= rowAccesser.GetFloat( i, KeyRank2,		floatErrValue );
					float rank3					= rowAccesser.GetFloat( i, KeyRank3,		floatErrValue );
					float rank4					= rowAccesser.GetFloat( i, KeyRank4,		floatErrValue );
					float rank5					= rowAccesser.GetFloat( i, KeyRank5,		floatErrValue );
					int	rankMaxFPValue			= rowAccesser.GetInt(	i, KeyRandMaxFP,	0			);
					int	saleRankValue			= rowAccesser.GetInt(	i, KeySaleRank,		0			);

					BonusRankInfo	bonusRankInfoData	= new BonusRankInfo( groupIDValue, itemNumberValue, rank0, rank1, rank2, rank3, rank4, rank5, rankMaxFPValue, saleRankValue );
					rankInfoList.Add( bonusRankInfoData );
				}
				// Logs the whole loaded table through ToString.
				Debug.Log( ToString() );
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Linear search for the first entry that matches both groupID and item type number; returns
	/// null when none match. Repeated pairs are not detected, so any later duplicates are never
	/// returned.
	/// </summary>
	public BonusRankInfo GetRankInfo( int groupID, int targetType )
	{
		for( int i = 0; i < rankInfoList.Count; i++ )
		{
			BonusRankInfo bonusRankInfoTarget	= rankInfoList[i];
			if(		bonusRankInfoTarget != null
				&&	bonusRankInfoTarget.groupID == groupID
				&&  bonusRankInfoTarget.itemNumber == targetType )
			{
				return bonusRankInfoTarget;
			}
		}

		return null;
	}

	public override string ToString()
	{
		string returnString	= "[" + NameTable + "]" + "\n";

		foreach( BonusRankInfo bonusRankInfoTarget in rankInfoList )
		{
			// Each line prints rank[0] through rank[4] and then rankMaxFP; rank[5] and saleRank
			// are not printed.
			returnString	+=   "(id, item, rank1-5, maxfp) = ("
							+ bonusRankInfoTarget.groupID + ","
							+ bonusRankInfoTarget.itemNumber + ","
							+ bonusRankInfoTarget.rank[0] + "," 
							+ bonusRankInfoTarget.rank[1] + "," 
							+ bonusRankInfoTarget.rank[2] + "," 
							+ bonusRankInfoTarget.rank[3] + "," 
							+ bonusRankInfoTarget.rank[4] + "," 
							+ bonusRankInfoTarget.rankMaxFP
							+ ")" + "\n";
		}
		return returnString;
	}
}

public class OneDayRouletteBonusSelectTable : BaseTable
{
	/// <summary>
	/// Maps item type number to ratio; filled by Store.
	/// </summary>
	protected	Dictionary<int ,float>	ratioList					= new Dictionary<int ,float>();

	public static string				NameTable					= "OneDayRouletteBonusSelect";

	public static string				KeyItemNumber				= "ItemTypeNumber";
	public static string				KeyRatio					= "Ratio";

	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser dataAccesser	= accesser.GetAccesser( NameTable );
		if( dataAccesser != null ){
			DataAccesser rowAccesser	= dataAccesser.GetAccesser( NameRecord );
			if( rowAccesser != null ){

				int recordCount				= rowAccesser.GetChildCount();
				int intErrValue				= -1;
				// A missing ratio also reads as -1, but only the item number is checked below.
				float floatErrValue			= -1;

				for( int i = 0; i < recordCount; i++ )
				{
					int itemNumberValue		= rowAccesser.GetInt(	i, KeyItemNumber,	intErrValue );
					float ratioValue		= rowAccesser.GetFloat(	i, KeyRatio,		floatErrValue );

					// Rows whose item number is missing, or is literally -1, are skipped with a
					// warning. The warning prints the ratio value, not the id.
					if( itemNumberValue == intErrValue )
					{
						Debug.LogWarning( "invalid id[" + ratioValue + "]" );
						continue;
					}

					// Dictionary.Add throws ArgumentException if an item number repeats, whether
					// across rows or across repeated Store calls.
					ratioList.Add( itemNumberValue, ratioValue );
				}
				
				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		string returnString	= "[" + NameTable + "]" + "\n";

		foreach( KeyValuePair<int, float> ratioInfo in ratioList )
		{
			returnString	+=   "(id, ratio) = ("
							+ ratioInfo.Key + ","
							+ ratioInfo.Value
							+ ")" + "\n";
		}
		return returnString;
	}
}

public class OneDayRouletteGroupTable : BaseTable
{
	/// <summary>
	/// One item slot of a group row; missing cells give 0.
	/// </summary>
	public class ItemInfo
	{
		public int		id;
		public float	itemValue;
		public int		durationMinite;
	}

	protected const string					NameTable					= "OneDayRouletteGroup";

	protected const string					KeyGroupID					= "GroupID";
	/// <summary>
	/// Format templates in which {0:D2} pads the slot number to two digits, so slot 1 reads
	/// "ItemTypeNumber01" and slot 9 reads "ItemTypeNumber09".
	/// </summary>
	protected const string					KeyItemTypeNumber			= "ItemTypeNumber{0:D2}";
	protected const string					KeyItemValue				= "ItemValue{0:D2}";
	protected const string					KeyItemDurationTime			= "ItemDurationTime{0:D2}";

	/// <summary>
	/// Slots run from ItemNoStart to ItemNoStart + ItemNoNum - 1, that is 1 to 9.
	/// </summary>
	protected const int						ItemNoStart					= 1;
	protected const int						ItemNoNum					= 9;

	/// <summary>
	/// Group ID mapped to its items. Each list has ItemNoNum entries in slot order, including slots
	/// whose cells are missing and so read as zeros.
	/// </summary>
	protected Dictionary<int, List< ItemInfo > >						groupList	= new Dictionary<int, List< ItemInfo > >();

	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser dataAccesser	= accesser.GetAccesser( NameTable );
		if( dataAccesser != null ){
			DataAccesser rowAccesser	= dataAccesser.GetAccesser( NameRecord );
			if( rowAccesser != null ){
				int recordCount				= rowAccesser.GetChildCount();
				for( int recordNo=0 ; recordNo < recordCount ; recordNo++ )
				{
					// A missing GroupID reads as 0.
					int groupID				= rowAccesser.GetInt( recordNo, KeyGroupID, 0 );
					List<ItemInfo> itemInfoList	= new List<ItemInfo>();
					for( int itemNo=0 ; itemNo < ItemNoNum ; itemNo++ )
					{
						int itemNoWk			= ItemNoStart + itemNo;
						ItemInfo itemInfo		= new ItemInfo();
						itemInfo.id				= rowAccesser.GetInt( recordNo, string.Format( KeyItemTypeNumber,		itemNoWk ), 0 );
						itemInfo.itemValue		= rowAccesser.GetFloat( recordNo, string.Format( KeyItemValue,		itemNoWk ), 0 );
						itemInfo.durationMinite	= rowAccesser.GetInt( recordNo, string.Format( KeyItemDurationTime,	itemNoWk ), 0 );

						itemInfoList.Add( itemInfo );
					}

					// Throws on a repeated GroupID, since Dictionary.Add rejects duplicate keys.
					groupList.Add( groupID, itemInfoList );
				}
				return true;
			}
		}
		
		return false;
	}

	public override string ToString()
	{
		string returnString = "["+NameTable+"]" + "\n";
		foreach( KeyValuePair< int, List< ItemInfo > > groupInfo in groupList )
		{
			returnString += "groupID: " + groupInfo.Key + "\n";

			foreach( ItemInfo itemInfo in groupInfo.Value )
			{
				returnString +=    "  (id, value, time) = ("
								+ itemInfo.id + ","
								+ itemInfo.itemValue + ","
								+ itemInfo.durationMinite
								+ ")"
								+ "\n";
			}
		}
		
		return returnString;
	}
}

public class PlayerLevelTable : BaseTable
{
	/// <summary>
	/// One Element per row, indexed by row position; the level getters treat that position as the
	/// level.
	/// </summary>
	protected	Element[]	elements	= new Element[ 0 ];

	public class Element
	{
		public int[] valueArray = new int[ ( int )ValueKey.KEY_MAX ];

		/// <summary>
		/// Column names in ValueKey order; Store reads column j through keyArray[j].
		/// </summary>
		public static string[] keyArray = new string[]
		{
			"Level",
			"LevelupExp",
			"AddStamina",
			"AddCardSlot",
		};
	}

	public static string NameTable = "PlayerLevel";

	public enum ValueKey
	{
		KEY_START			= 0,

		Level				= KEY_START,
		LevelupExp,
		AddStamina,
		AddCardSlot,

		KEY_MAX
	}

	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser dataAccesser	= accesser.GetAccesser( NameTable );
		if( dataAccesser != null ){
			DataAccesser rowAccesser	= dataAccesser.GetAccesser( NameRecord );
			if( rowAccesser != null ){
				int nMax	= rowAccesser.GetChildCount();
				this.elements	= new Element[ nMax ];
				for( int i = 0; i < nMax; i ++ ){
					Element element	= new Element();

					for( int j = 0; j < ( int )ValueKey.KEY_MAX; j ++ ){
						// Missing cells become 0.
						element.valueArray[ j ]	= rowAccesser.GetInt( i, Element.keyArray[ j ], 0 );
					}

					elements[ i ] = element;
				}

				return true;
			}
		}

		return false;
	}

	public override string ToString()
	{
		string returnString	= "[" + NameTable + "]" + "\n";
		if( elements != null
		&&  0 < elements.Length ){
			for( int i = 0; i < elements.Length; i ++ ){
				Element element	= elements[ i ];

				for( int j = 0; j < ( int )ValueKey.KEY_MAX; j ++ ){
					returnString	+= element.valueArray[ j ];
					if( j + 1 < ( int )ValueKey.KEY_MAX )	returnString	+= ",";
				}
			}
		}

		return returnString;
	}

	/// <summary>
	/// Returns -1 for an empty table. Out-of-range arguments trigger the assertion, but the method
	/// does not return early, so it still indexes the arrays with them.
	/// </summary>
	public int GetInt( int elementNo, ValueKey arrayNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || elements.Length <= elementNo ){
				Assertion.Assert( false );
			}
			if( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo ){
				Assertion.Assert( false );
			}

			return elements[ elementNo ].valueArray[ ( int )arrayNo ];
		}

		return -1;
	}

	/// <summary>
	/// Reads from the first row only.
	/// </summary>
	public int GetInt( ValueKey arrayNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo ){
				Assertion.Assert( false );
			}

			return elements[ 0 ].valueArray[ ( int )arrayNo ];
		}

		return -1;
	}

	/// <summary>
	/// Highest valid row index: Length - 1, so 100 rows give 99 and an empty table gives -1. The 0
	/// below is reached only if elements is null.
	/// </summary>
	public int GetLevelMax()
	{
		if( elements != null ){
			return elements.Length - 1;
		}

		return 0;
	}

	/// <summary>
	/// Looks up by row position, not by the Level column, so it depends on row n holding level n.
	/// Asserts and returns -1 when targetLevel is out of range.
	/// </summary>
	public int GetNextExp( int targetLevel )
	{
		if( targetLevel < 0
		||  elements.Length <= targetLevel ){
			Assertion.Assert( false );
			return -1;
		}
		return elements[ targetLevel ].valueArray[ ( int )ValueKey.LevelupExp ];
	}

	/// <summary>
	/// Same row-position lookup for AddStamina; returns 0 when out of range.
	/// </summary>
	public int GetAddStamina( int targetLevel )
	{
		if( targetLevel < 0
		||  elements.Length <= targetLevel ){
			Assertion.Assert( false );
			return 0;
		}
		return elements[ targetLevel ].valueArray[ ( int )ValueKey.AddStamina ];
	}

	/// <summary>
	/// Same row-position lookup for AddCardSlot; returns -1 when out of range.
	/// </summary>
	public int GetAddCardSlot( int targetLevel )
	{
		if( targetLevel < 0
		||  elements.Length <= targetLevel ){
			Assertion.Assert( false );
			return -1;
		}
		return elements[ targetLevel ].valueArray[ ( int )ValueKey.AddCardSlot ];
	}
}

public class RaceCommentTable : BaseTable
{
	protected	Element[]	elements	= new Element[ 0 ];

	/// <summary>
	/// valueArray is sized KEY_MAX (2), but only CommentID is stored there. The Comment text goes
	/// into strArray[0], and valueArray[Comment] stays 0.
	/// </summary>
	public class Element
	{
		public int[] valueArray = new int[ ( int )ValueKey.KEY_MAX ];
		public string[] strArray = new string[ KEY_STRING_MAX ];

		public static string[] keyArray = new string[]
		{
			"CommentID",
			"Comment",
		};
	}

	/// <summary>
	/// Sizes Element.strArray. Because it is static, it is set before any Element is created.
	/// </summary>
	public static int KEY_STRING_MAX = 1;

	public static string NameTable = "RaceComment";

	public enum ValueKey
	{
		KEY_START			= 0,

		CommentID			= KEY_START,
		Comment,

		KEY_MAX
	}

	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser dataAccesser	= accesser.GetAccesser( NameTable );
		if( dataAccesser != null ){
			DataAccesser rowAccesser	= dataAccesser.GetAccesser( NameRecord );
			if( rowAccesser != null ){
				int nMax	= rowAccesser.GetChildCount();
				this.elements	= new Element[ nMax ];
				for( int i = 0; i < nMax; i ++ ){
					Element element	= new Element();

					for( int j = 0; j < ( int )ValueKey.KEY_MAX; j ++ ){

						// The Comment column is read as text into the single string slot, using
						// KEY_START (0) as that slot's index. Every other column is read as an
						// int, default 0.
						if( j == (int)ValueKey.Comment ){
							element.strArray[(int)ValueKey.KEY_START] = rowAccesser.GetString( i, Element.keyArray[ j ], string.Empty );
						}else{
							element.valueArray[ j ] = rowAccesser.GetInt( i, Element.keyArray[ j ], 0 );
						}

					}

					elements[ i ] = element;
				}

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Prints CommentID, then the comment text, for each element, separated by a comma, with
	/// nothing between elements.
	/// </summary>
	public override string ToString()
	{
		string returnString	= "[" + NameTable + "]" + "\n";
		if( elements != null
		&&  0 < elements.Length ){
			for( int i = 0; i < elements.Length; i ++ ){
				Element element	= elements[ i ];

				for( int j = 0; j < ( int )ValueKey.KEY_MAX; j ++ ){
					if( j == (int)ValueKey.Comment ){
						returnString	+= element.strArray[(int)ValueKey.KEY_START];
					}else{
						returnString	+= element.valueArray[ j ];
					}
					if( j + 1 < ( int )ValueKey.KEY_MAX )	returnString	+= ",";
				}
			}
		}

		return returnString;
	}
	
	/// <summary>
	/// Returns a row's comment text by position, or an empty string for an empty table. An
	/// out-of-range elementNo asserts but is still used as an index.
	/// </summary>
	public string GetString( int elementNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || elements.Length <= elementNo ){
				Assertion.Assert( false );
			}

			return elements[ elementNo ].strArray[ (int)ValueKey.KEY_START ];
		}
		
		return string.Empty;
	}

	/// <summary>
	/// As in PlayerLevelTable, the assertions do not stop the lookup. Asking for ValueKey.Comment
	/// returns 0, because the text is kept in strArray.
	/// </summary>
	public int GetInt( int elementNo, ValueKey arrayNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( elementNo < 0 || elements.Length <= elementNo ){
				Assertion.Assert( false );
			}
			if( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo ){
				Assertion.Assert( false );
			}

			return elements[ elementNo ].valueArray[ ( int )arrayNo ];
		}

		return -1;
	}

	/// <summary>
	/// Reads from the first row only.
	/// </summary>
	public int GetInt( ValueKey arrayNo )
	{
		if( elements != null
		&&  0 < elements.Length ){
			if( arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo ){
				Assertion.Assert( false );
			}

			return elements[ 0 ].valueArray[ ( int )arrayNo ];
		}

		return -1;
	}
}
