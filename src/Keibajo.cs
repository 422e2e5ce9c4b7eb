/*
 * Loads the racecourse table into records split into 14 integer fields and 4 string fields, and
 * serves them through index-based getters and a lazily loaded shared instance. Store walks
 * ValueKey and keyArray in order and routes the four string keys to valueStrArray and the rest to
 * valueIntArray by running counters. For this reason, ValueIntKey and ValueStrKey must keep the
 * order their fields have in ValueKey. The getters here return string.Empty or -1 right after a
 * failed range assertion. The static GET_KJ_ helpers take a record position, call GetInstance, and
 * often narrow the int to byte.
 */
using System;
using System.Text;
using UnityEngine;
using DataTable;

/// <summary>
/// 競馬場テーブルクラス
/// </summary>
public class KeibajyoTable : BaseTable
{
	/// <summary>
	/// Slots of valueIntArray, for example CameraFarDistance is slot 12 and CourseOffset is slot
	/// 13.
	/// </summary>
	public enum ValueIntKey
	{
		KEY_START = 0, 
		DataNo = KEY_START, 
		Country, 
		Rotation, 
		InCourse, 
		OutCourse, 
		DirtCourseHeight, 
		TurfCourseHeight, 
		InGate, 
		OutGate, 
		DayAndNight, 
		SharpTurn, 
		SlopeLevel, 
		CameraFarDistance, 
		CourseOffset, 
		
		KEY_MAX
	}
	
	/// <summary>
	/// Order of keyArray; Store reads these 18 entries.
	/// </summary>
	public enum ValueKey
	{
		KEY_START = 0, 
		DataNo = KEY_START, 
		KeibajoName, 
		IdentificationID, 
		Country, 
		Rotation, 
		InCourse, 
		OutCourse, 
		DirtCourseHeight, 
		TurfCourseHeight, 
		InGate, 
		OutGate, 
		DayAndNight, 
		SharpTurn, 
		SlopeLevel, 
		CameraFarDistance, 
		CourseOffset, 
		KeibajoEnglishName, 
		Document, 
		
		KEY_MAX
	}
	
	public enum ValueStrKey
	{
		KEY_START = 0, 
		KeibajoName = KEY_START, 
		IdentificationID, 
		KeibajoEnglishName, 
		Document, 
		
		KEY_MAX
	}
	
	public const int KJ_LEFT = 0;
	public const int KJ_RIGHT = 1;

	//急カーブ情報
	public const int KJ_SHARPTURN = 1;

	//ゲートのタイプ
	public const int KJ_GATE_S = 0;		//通常
	public const int KJ_GATE_B = 1;		//大きいゲートの人
	
	public const int KJ_TURF	= 0;
	public const int KJ_DIRT	= 1;
	/// <summary>
	/// Count of KJ_TURF and KJ_DIRT (0 and 1).
	/// </summary>
	public const int KJ_GROUND_NUM = 2;

	/// <summary>
	/// テーブル名
	/// </summary>
	public static string NameTable = "Keibajo";


	/// <summary>
	/// レコード
	/// </summary>
	protected KeibajyoTable.Element[] elements = new KeibajyoTable.Element[0];
	
	/// <summary>
	/// Element
	/// </summary>
	public class Element
	{
		public static string[] keyArray = new string[] {
			"DataNo", 
			"KeibajoName", 
			"IdentificationID", 
			"Country", 
			"Rotation", 
			"InCourse", 
			"OutCourse", 
			"DirtCourseHeight", 
			"TurfCourseHeight", 
			"InGate", 
			"OutGate", 
			"DayAndNight", 
			"SharpTurn", 
			"SlopeLevel", 
			"CameraFarDistance", 
			"CourseOffset", 
			"KeibajoEnglishName", 
			"Document", 
		};
		/// <summary>
		/// 14 int slots and 4 string slots per record.
		/// </summary>
		public int[]	valueIntArray	= new int[(int)KeibajyoTable.ValueIntKey.KEY_MAX];
		public string[]  valueStrArray  = new string[(int)KeibajyoTable.ValueStrKey.KEY_MAX];
	}
	

	/// <summary>
	/// コンストラクタ
	/// </summary>
	private KeibajyoTable()
	{
	}
	
	/// <summary>
	/// ストアに登録する
	/// </summary>
	protected override bool Store(DictionaryAccesser accesser)
	{
		// If the table or its record section is missing, Store returns false and leaves the
		// existing elements unchanged.
		DataAccesser table = accesser.GetAccesser(NameTable);
		
		if(null != table)
		{
			DataAccesser records = table.GetAccesser(NameRecord);
			
			if(null != records)
			{
				// ValueKey positions 1, 2, 16 and 17 are strings, so keyNo 3 (Country) lands in
				// int slot 1 and keyNo 16 (KeibajoEnglishName) lands in string slot 2.
				int[] strKeyNo = {
					(int)KeibajyoTable.ValueKey.KeibajoName,
					(int)KeibajyoTable.ValueKey.IdentificationID,
					(int)KeibajyoTable.ValueKey.KeibajoEnglishName,
					(int)KeibajyoTable.ValueKey.Document,
				};

				// 要素数取得
				int elementCount = records.GetChildCount();
				// A zero child count leaves an empty array, which the getters treat as having no
				// data.
				elements = new KeibajyoTable.Element[elementCount];

				for(int i=0;i<elementCount;i++)
				{
					KeibajyoTable.Element element = new KeibajyoTable.Element();

					int keyNoInt = 0;
					int keyNoStr = 0;
					for(int keyNo=0;keyNo<(int)KeibajyoTable.ValueKey.KEY_MAX;keyNo++)
					{
						bool isStrKey = false;
						for(int j=0;j<strKeyNo.Length;j++)
						{
							// 文字列の場合
							if(keyNo==strKeyNo[j])
							{
								element.valueStrArray[keyNoStr] = records.GetString(i, KeibajyoTable.Element.keyArray[keyNo], string.Empty);
								keyNoStr++;
								isStrKey = true;
								break;
							}
						}

						// 文字列は他で処理した場合
						if(isStrKey)
						{
							// Numeric fields missing from a record get the fallback value 0;
							// strings get string.Empty.
							continue;
						}

						// それ以外は数字
						element.valueIntArray[keyNoInt] = records.GetInt(i, KeibajyoTable.Element.keyArray[keyNo], 0);
						keyNoInt++;
					}

					elements[i] = element;
				}
				
				return	true;
			}
		}
		
		return	false;
	}
	
	
	/// <summary>
	/// 文字列化
	/// </summary>
	public override string ToString()
	{
		// Output is a header line, then for each record one line of 14 ints and one line of 4
		// strings.
		string buf = "[" + NameTable + "]\n";;
		
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				for(int i=0;i<elements.Length;i++)
				{
					Element element = elements[i];
					
					// 値
					buf += "";
					for(int j=0;j<(int)ValueIntKey.KEY_MAX;j++)
					{
						buf += "" + element.valueIntArray[j];
						if(j + 1 < (int)ValueIntKey.KEY_MAX)
						{
							buf += ",";
						}
					}
					buf += "\n";
					
					// 文字列
					buf += "";
					for(int j=0;j<(int)ValueStrKey.KEY_MAX;j++)
					{
						buf += "" + element.valueStrArray[j];
						if(j + 1 < (int)ValueStrKey.KEY_MAX)
						{
							buf += ",";
						}
					}
					buf += "\n";
				}
			}
		}
		
		return	buf;
	}
	
	/// <summary>
	/// 文字列を取得する
	/// </summary>
	public string GetString(int elementNo, ValueStrKey arrayNo)
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				// Out-of-range input asserts and then returns string.Empty instead of indexing.
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
					return string.Empty;
				}
				
				if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
					return string.Empty;
				}
				
				return	elements[elementNo].valueStrArray[(int)arrayNo];
			}
		}
		
		return	string.Empty;
	}

	/// <summary>
	/// 文字列を取得する
	/// </summary>
	public string GetString(ValueStrKey arrayNo)
	{
		// Reads record 0 only.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
					return string.Empty;
				}
				
				return	elements[0].valueStrArray[(int)arrayNo];
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// レコードの要素数を取得します.
	/// </summary>
	public int GetLength()
	{
		// Unlike GetElementCount, this also returns 0 if elements is null.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				return( elements.Length );
			}
		}
		return( 0 );
	}

	/// <summary>
	/// 整数値を取得する。
	/// </summary>
	public int GetInt(int elementNo, ValueIntKey arrayNo)
	{
		// -1 marks both an empty table and a rejected index.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
					return -1;
				}
				
				if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
					return -1;
				}
				
				return	elements[elementNo].valueIntArray[(int)arrayNo];
			}
		}
		
		return	-1;
	}
	
	/// <summary>
	/// 整数値を取得する。
	/// </summary>
	public int GetInt(ValueIntKey arrayNo)
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
					return -1;
				}
				
				return	elements[0].valueIntArray[(int)arrayNo];
			}
		}
		
		return -1;
	}

	/// <summary>
	/// テーブル内の要素数を取得する。
	/// </summary>
	public int GetElementCount()
	{
		return elements.Length;
	}

	/// <summary>
	/// カメラ最遠位置を取得します.
	/// </summary>
	public int GetCameraFarDistance(int trackId)
	{
		// Applies the same checks as GetInt, with trackId used as the record position.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(trackId < 0 || elements.Length <= trackId)
				{
					Assertion.Assert(false);
					return -1;
				}
				else
				{
					return ( GetInt(trackId, ValueIntKey.CameraFarDistance) );
				}
			}
		}
		return -1;
	}

#region StaticMethod

	/// <summary>
	/// Shared instance; null until the first GetInstance call and again after ResetInstance.
	/// </summary>
	private static KeibajyoTable m_instance = null;

	public static KeibajyoTable GetInstance()
	{
		if (null == m_instance)
		{
			m_instance = new KeibajyoTable();
			// Loaded once from this path; later calls reuse the same records.
			m_instance.Load("Table/Download/Keibajo", true);
		}

		return m_instance;
	}

	public static void ResetInstance()
	{
		m_instance = null;
	}

	/// <summary>
	/// 競馬場の国区分
	/// </summary>
	public static int GET_KJ_COUNTRY(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return( acs.GetInt(nKeibajyoNo, KeibajyoTable.ValueIntKey.Country ) );
	}
	
	/// <summary>
	/// コースの回り方
	/// </summary>
	public static int GET_KJ_ROUND(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return( acs.GetInt(nKeibajyoNo, KeibajyoTable.ValueIntKey.Rotation ) );
	}

	/// <summary>
	/// 馬場状態補正（ダート）
	/// </summary>
	public static byte GET_KJ_W_IN(int nKeibajyoNo)
	{
		// The byte cast keeps the low 8 bits, so a stored 300 becomes 44 and the -1 error result
		// becomes 255.
		KeibajyoTable acs = GetInstance();
		return (byte)acs.GetInt(nKeibajyoNo, ValueIntKey.DirtCourseHeight);
	}
	
	/// <summary>
	/// 馬場状態補正（芝）
	/// </summary>
	public static byte GET_KJ_W_OUT(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return (byte)acs.GetInt(nKeibajyoNo, ValueIntKey.TurfCourseHeight);
	}

	/// <summary>
	/// 内枠の取り方
	/// </summary>
	public static int GET_KJ_GIN(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return( acs.GetInt(nKeibajyoNo, ValueIntKey.InGate ) );
	}

	/// <summary>
	/// 外枠の取り方
	/// </summary>
	public static int GET_KJ_GOUT(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return( acs.GetInt(nKeibajyoNo, KeibajyoTable.ValueIntKey.OutGate ) );
	}
	
	/// <summary>
	/// 昼夜判定
	/// </summary>
	public static byte GET_KJ_DAYNIGHT(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return ( byte )acs.GetInt( nKeibajyoNo, KeibajyoTable.ValueIntKey.DayAndNight );
	}
	
	/// <summary>
	/// 最大内枠距離取得
	/// </summary>
	public static byte GET_KJ_CIN(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return (byte)acs.GetInt(nKeibajyoNo, ValueIntKey.InCourse);
	}
	
	/// <summary>
	/// 最大外枠距離取得
	/// </summary>
	public static byte GET_KJ_COUT(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return (byte)acs.GetInt(nKeibajyoNo, ValueIntKey.OutCourse);
	}
	
	/// <summary>
	/// 坂レベル判定
	/// </summary>
	public static byte GET_KJ_SLOPE_LV(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return (byte)acs.GetInt(nKeibajyoNo, ValueIntKey.SlopeLevel);
	}
	
	/// <summary>
	/// 急カーブ情報
	/// </summary>
	public static byte GET_KJ_SHARP(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		return (byte)acs.GetInt(nKeibajyoNo, ValueIntKey.SharpTurn);
	}

	/// <summary>
	/// 競馬場の識別ID取得
	/// </summary>
	public static string GET_KJ_IDENTIFICATION(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		// An out-of-range nKeibajyoNo or an empty table yields string.Empty, which lowercases to
		// string.Empty.
		string identification_name = acs.GetString(nKeibajyoNo, KeibajyoTable.ValueStrKey.IdentificationID);
		// ToLower uses the current culture's casing rules.
		return identification_name.ToLower();
	}

	/// <summary>
	/// コースグライドフレーム数補正
	/// </summary>
	public static int GET_KJ_CRS_OFFSET(int nKeibajyoNo)
	{
		KeibajyoTable acs = GetInstance();
		// Returned unchanged as an int, unlike the byte-narrowed helpers.
		int frames = acs.GetInt(nKeibajyoNo, KeibajyoTable.ValueIntKey.CourseOffset);
		return frames;
	}

#endregion StaticMethod

}
