/// <summary>
/// Holds gift item rows read from a parsed data table and answers lookups by item ID. Store finds
/// the NameTable node, then its NameRecord child, and builds one Element per child record. Each
/// field is read by the key name at its ValueKey position, with 0 or an empty string for missing
/// values, and Title comes from the addTitle key. If either node is missing, Store returns false
/// and keeps the previous elements. Each getter scans linearly and returns the first row with a
/// matching ItemID, or -1 or an empty string when none matches.
/// </summary>
public class GiftItemTable : BaseTable
{
	public enum ValueKey
	{
		KEY_START = 0,
		ItemID = 0,
		ItemTypeID = 1,
		ItemValue = 2,
		addTitle = 3,
		Text = 4,
		Expiration = 5,
		ReceivingPeriod = 6,
		KEY_MAX = 7
	}
	
	/// <summary>
	/// 要素内の配列番号
	/// </summary>
	public class Element
	{
		public int ItemID;
		public int ItemTypeID;
		public int ItemValue;
		public string Title = string.Empty;
		public string Text = string.Empty;
		public string Expiration = string.Empty;
		public int ReceivingPeriod;


		// 要素のキーとパラメータ一覧。
		public static string[]	keyArray	= {"ItemID","ItemTypeID","ItemValue","addTitle","Text","Expiration","ReceivingPeriod"};
	}

	
	public static string NameTable = "GiftItem";
	
	
	// データ本体。
	protected Element[] elements = new Element[0];

	// テーブルから受け取ったデータを構築する。
	protected override bool Store( DictionaryAccesser accesser )
	{
		// テーブルの最上位を取得する。
		DataAccesser rootAccesser = accesser.GetAccesser( NameTable );
		if( rootAccesser != null )
		{
			// 次のレイヤを取得する。
			DataAccesser tableAccesser = rootAccesser.GetAccesser( NameRecord );
			if( tableAccesser != null )
			{
				// 子要素の数を取得。
				int childCount	= tableAccesser.GetChildCount();
				
				// 子要素の数だけ配列を確保する。
				elements = new Element[ childCount ];
				
				// 子要素ごとに解析する。
				for( int i = 0; i < childCount; ++i )
				{
					Element element	= new Element();

					
					// 要素の中の各キーのデータを取得。
					element.ItemID = tableAccesser.GetInt( i, Element.keyArray[(int)ValueKey.ItemID], 0 );
					element.ItemTypeID = tableAccesser.GetInt( i, Element.keyArray[(int)ValueKey.ItemTypeID], 0 );
					element.ItemValue = tableAccesser.GetInt( i, Element.keyArray[(int)ValueKey.ItemValue], 0 );
					element.Title = tableAccesser.GetString( i, Element.keyArray[(int)ValueKey.addTitle], string.Empty );
					element.Text = tableAccesser.GetString( i, Element.keyArray[(int)ValueKey.Text], string.Empty );
					element.Expiration = tableAccesser.GetString( i, Element.keyArray[(int)ValueKey.Expiration], string.Empty );
					element.ReceivingPeriod = tableAccesser.GetInt( i, Element.keyArray[(int)ValueKey.ReceivingPeriod], 0 );

					elements[ i ] = element;
				}
				
				return true;
			}
		}
		
		return false;
	}
	public override string ToString()
	{
		string result = "[" + NameTable + "]\n";

		if( elements != null &&
		   0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; i++ )
			{
				Element element = elements[ i ];

				result += "ItemID : " + element.ItemID;
				result += "ItemTypeID : " + element.ItemTypeID;
				result += "ItemValue : " + element.ItemValue;
				result += "Title : " + element.Title;
				result += "Text : " + element.Text;
				result += "Expiration : " + element.Expiration;
				result += "ReceivingPeriod : " + element.ReceivingPeriod;
				
				result += "\n";
			}
		}

		return result;
	}
	
	public int GetItemTypeID( int ItemID )
	{
		if( elements != null && 0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; ++i )
			{
				if( elements[ i ].ItemID == ItemID )
				{
					return elements[ i ].ItemTypeID;
				}
			}
		}
		
		return -1;
	}
	
	public int GetItemValue( int ItemID )
	{
		if( elements != null && 0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; ++i )
			{
				if( elements[ i ].ItemID == ItemID )
				{
					return elements[ i ].ItemValue;
				}
			}
		}
		
		return -1;
	}
	
	public string GetTitle( int ItemID )
	{
		if( elements != null && 0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; ++i )
			{
				if( elements[ i ].ItemID == ItemID )
				{
					return elements[ i ].Title;
				}
			}
		}
		
		return string.Empty;
	}
	
	public string GetText( int ItemID )
	{
		if( elements != null && 0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; ++i )
			{
				if( elements[ i ].ItemID == ItemID )
				{
					return elements[ i ].Text;
				}
			}
		}
		
		return string.Empty;
	}
	
	public string GetExpiration( int ItemID )
	{
		if( elements != null && 0 < elements.Length )
		{
			for( int i = 0; i < elements.Length; ++i )
			{
				if( elements[ i ].ItemID == ItemID )
				{
					return elements[ i ].Expiration;
				}
			}
		}
		
		return string.Empty;
	}
	
	public int GetTableLength()
	{
		if (elements != null) {
			return elements.Length;
		} else {
			return 0;
		}
	}
}
