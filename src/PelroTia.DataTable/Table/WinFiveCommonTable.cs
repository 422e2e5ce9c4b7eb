/*
 * Loads every record of the "WinFiveCommon" table into Element entries and serves them by record
 * index. Store must run first: it splits each record's seven keys into six ints and one string.
 * The accessors check bounds and return -1 or an empty string when the index is bad or nothing is
 * loaded. Release drops every entry.
 */
using System;

public class WinFiveCommonTable : BaseTable
{
	protected Element[] elements = new Element[0];

	public static int ENTRY_MAX = 12;
	public static string NameTable = "WinFiveCommon";
	
	private enum ValueKey
	{
		KEY_START,
		
		MasterID = KEY_START,
		RaceDataID,
		RaceNumberDisp,
		BronzePoint,
		SilverPoint,
		GoldPoint,
		PlatinumPoint,

		KEY_MAX
	}
	
	public enum ValueIntKey
	{
		MasterID,
		RaceDataID,
		BronzePoint,
		SilverPoint,
		GoldPoint,
		PlatinumPoint,

		Max
	}

	public enum ValueStrKey
	{
		RaceNumberDisp,

		Max
	}
	
	protected override bool Store( DictionaryAccesser accesser )
	{
		DataAccesser tableAccesser = accesser.GetAccesser( NameTable );

		if (tableAccesser != null) {
			DataAccesser recordAccesser = tableAccesser.GetAccesser( NameRecord );
			
			if (recordAccesser != null) {
				// Values are ValueKey positions. Keys listed here are read as strings; every other
				// key is read as an int, defaulting to 0.
				int[] order = { (int)ValueKey.RaceNumberDisp }; // 保持したい文字列が格納されているキーを記載する

				// エントリ確保
				int num = recordAccesser.GetChildCount();
				// Any previous entries are replaced. With zero children the table becomes an empty
				// array and Store still returns true.
				elements = new Element[num];
				
				for (int i = 0; i < num; i++) {
					Element e = new Element();
					
					int valueIntIndex = 0; // int配列の添字
					int valueStrIndex = 0; // string配列の添字
					// For example, j=2 (RaceNumberDisp) fills valueStrArray[0], and BronzePoint at
					// j=3 fills valueIntArray[2]. So ValueIntKey follows the keyArray order with
					// the string key skipped.
					for (int j = 0, Max = ( int )ValueKey.KEY_MAX; j < Max; j++) {
						bool isStrKey = false; // 保持したい文字列キーならtrue
						for (int k = 0; k < order.Length; k++) {
							if (j == order[k]) {
								isStrKey = true;
								break;
							}
						}
						
						// 保持したい文字列キーならstringで保持する
						if (isStrKey == true) {
							e.valueStrArray[valueStrIndex] = recordAccesser.GetString( i, Element.keyArray[j], string.Empty );
							valueStrIndex++;
							continue;
						}
						
						e.valueIntArray[valueIntIndex] = recordAccesser.GetInt( i, Element.keyArray[j], 0 );
						valueIntIndex++;
					}
				
					elements[i] = e;
				}
				
				return true;
			}
		}

		return false;
	}
	
    public override string ToString()
    {
		string output = "[" + NameTable + "]" + "\n";
		if (elements != null && 0 < elements.Length) {
			for (int i = 0; i < elements.Length; i++) {
				Element e = elements[i];
				output += "Int : "; 
				// The limits 6 and 1 equal ValueIntKey.Max and ValueStrKey.Max, the array sizes.
				for (int j = 0, Max = 6; j < Max; j++) {
					output += string.Empty + e.valueIntArray[j];
					if (j + 1 < Max) output += ",";
				}
				output += "\n";
				output += "String : "; 
				for (int j = 0, Max = 1; j < Max; j++) {
					output += string.Empty + e.valueStrArray[j];
					if (j + 1 < Max) output += ",";
				}
				output += "\n";
			}
		}
        return output;
    }
	
	public void Release()
	{
		if (elements != null && 0 < elements.Length) {
			for (int i = 0; i < elements.Length; i++) {
				elements[i].Release();
				elements[i] = null;
			}
			// After this, the accessors find elements null and return their fallback values.
			elements = null;
		}
	}
	
#region Accessor
	public int GetRaceID(int elementsNo)
	{
		if (elements != null && 0 < elements.Length) {
			if (elementsNo < 0 || elements.Length <= elementsNo) {
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueIntArray[(int)ValueIntKey.RaceDataID];
		}
		return -1;
	}
	
	public string GetRaceNumberDisp(int elementsNo)
	{
		if (elements != null) {
			// Unlike the int accessors, an empty array reaches this check, so any index asserts.
			if (elementsNo < 0 || elements.Length <= elementsNo) {
				Assertion.Assert(false);
				return string.Empty;
			}
			
			return elements[elementsNo].valueStrArray[(int)ValueStrKey.RaceNumberDisp];
		}
		return string.Empty;
	}
	
	public int GetInt(int elementsNo, ValueIntKey arrayNo)
	{
		if (elements != null && 0 < elements.Length) {
			if (elementsNo < 0 || elements.Length <= elementsNo) {
				Assertion.Assert(false);
				return -1;
			}
			
			// Only ValueIntKey members below Max are accepted.
			if  (arrayNo < 0 || ValueIntKey.Max <= arrayNo) {
				Assertion.Assert(false);
				return -1;
			}
			
			return elements[elementsNo].valueIntArray[(int)arrayNo];
		}
		return -1;
	}
#endregion

	/**
	 * データエントリ
	 */
	public class Element
	{
		public int[] valueIntArray = new int[(int)ValueIntKey.Max];
		public string[] valueStrArray = new string[(int)ValueStrKey.Max];
	
		// enumとアクセスする配列番号を一致させる
		public static string[] keyArray = { "MasterID", "RaceDataID", "RaceNumberDisp", "BronzePoint", "SilverPoint", "GoldPoint", "PlatinumPoint" };
	
		public void Release()
		{
			valueIntArray = null;
			valueStrArray = null;
		}
	}
}
