/*
 * Loads a table of lighting parameters and turns them into Unity Color values and intensities.
 * Each record holds 11 floats: intensity and RGB for two lights, followed by an ambient RGB. Store
 * reads every key in keyArray order as a float. GetIntensity and GetColor find a light's fields by
 * stepping four keys per light, and GetColor and GetAmbient scale the stored 0–255 components into
 * Unity's 0–1 range.
 */
using UnityEngine;
using DataTable;

/// <summary>
/// LightRGBAmbientテーブルクラス
/// </summary>
public class LightingRGBAmbientTable : BaseTable
{
	/// <summary>
	/// Six named values 0 to 5, with Max equal to 6; the getters below take a plain int record
	/// number.
	/// </summary>
	public enum ElementNum
	{
		SEAZON_SPRING = 0, 
		SEAZON_SUMMER, 
		SEAZON_AUTUMN, 
		SEAZON_WINTER, 
		WEATHER_SNOWRAIN, 
		WEATHER_CLOUD, 

		Max,
	};

	public enum ValueKey
	{
		KEY_START = 0, 
		LightIntensity01 = KEY_START, 
		LightR01, 
		LightG01, 
		LightB01, 
		LightIntensity02, 
		LightR02, 
		LightG02, 
		LightB02, 
		AmbientR, 
		AmbientG, 
		AmbientB, 
		
		KEY_MAX
	}

	/// <summary>
	/// Key stride between the two lights: LightIntensity01 is 0 and LightIntensity02 is 4, and
	/// LightR01 is 1 and LightR02 is 5.
	/// </summary>
	public static int IntensityOffset = 4;
	public static int ColorOffset = 4;

	/// <summary>
	/// テーブル名
	/// </summary>
	public static string NameTable = "LightingRGBAmbient";


	/// <summary>
	/// レコード
	/// </summary>
	protected LightingRGBAmbientTable.Element[] elements = new LightingRGBAmbientTable.Element[0];
	
	/// <summary>
	/// Element
	/// </summary>
	public class Element
	{
		public static string[] keyArray = new string[] {
			"LightIntensity01", 
			"LightR01", 
			"LightG01", 
			"LightB01", 
			"LightIntensity02", 
			"LightR02", 
			"LightG02", 
			"LightB02", 
			"AmbientR", 
			"AmbientG", 
			"AmbientB", 
		};

		/// <summary>
		/// One float per ValueKey; Store passes 0 as the fallback value for each field.
		/// </summary>
		public float[]	valueArray	= new float[(int)ValueKey.KEY_MAX];
	}

	public LightingRGBAmbientTable()
	{
	}

	
	/// <summary>
	/// ストアに登録する
	/// </summary>
	protected override bool Store(DictionaryAccesser accesser)
	{
		DataAccesser table = accesser.GetAccesser(NameTable);
		
		if(null != table)
		{
			DataAccesser records = table.GetAccesser(NameRecord);
			
			if(null != records)
			{
				// 要素数取得
				int elementCount = records.GetChildCount();
				elements = new LightingRGBAmbientTable.Element[elementCount];

				for(int i=0;i<elementCount;i++)
				{
					LightingRGBAmbientTable.Element element = new LightingRGBAmbientTable.Element();

					for(int keyNo=0;keyNo<(int)LightingRGBAmbientTable.ValueKey.KEY_MAX;keyNo++)
					{
						element.valueArray[keyNo] = records.GetFloat(i, LightingRGBAmbientTable.Element.keyArray[keyNo], 0);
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
		// Values are comma-joined with no line break between records.
		string buf = "[" + NameTable + "]\n";;
		
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				for(int i=0;i<elements.Length;i++)
				{
					Element element = elements[i];
					
					// 値
					for(int j=0;j<(int)ValueKey.KEY_MAX;j++)
					{
						buf += "" + element.valueArray[j];
						if(j + 1 < (int)ValueKey.KEY_MAX)
						{
							buf += ",";
						}
					}
				}
			}
		}
		
		return	buf;
	}
	
	/// <summary>
	/// 実数値を取得する。
	/// </summary>
	public float GetFloat(int elementNo, ValueKey arrayNo)
	{
		// Returns 0 both for an empty table and after a failed range assertion.
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
					return 0;
				}
				
				if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
					return 0;
				}
				
				return	elements[elementNo].valueArray[(int)arrayNo];
			}
		}
		
		return	0;
	}
	
	/// <summary>
	/// 実数値を取得する。
	/// </summary>
	public float GetFloat(ValueKey arrayNo)
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(arrayNo < 0 || ValueKey.KEY_MAX <= arrayNo)
				{
					Assertion.Assert(false);
					return 0;
				}
				
				return	elements[0].valueArray[(int)arrayNo];
			}
		}
		
		return	0;
	}

	/// <summary>
	/// 強度を取得する。
	/// </summary>
	public float GetIntensity( int elementNo, int nNum )
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
					return 0;
				}
				
				// nNum must be below CStage.LIGHT_MAX.
				if(nNum < 0 || (int)CStage.LIGHT_MAX <= nNum)
				{
					Assertion.Assert(false);
					return 0;
				}

				// For nNum 1, the key is 0 + 1 * 4 = 4, which is LightIntensity02.
				return	GetFloat(elementNo, (ValueKey)((int)ValueKey.LightIntensity01 + nNum * IntensityOffset));
			}
		}
		return 0;
	}
	
	/// <summary>
	/// ディレクショナルライトカラーを取得する
	/// </summary>
	public Color GetColor( int elementNo, int nNum )
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
					// Invalid input returns white.
					return Color.white;
				}
				
				if(nNum < 0 || (int)CStage.LIGHT_MAX <= nNum)
				{
					Assertion.Assert(false);
					return Color.white;
				}

				// nNum 0 reads keys 1–3 (LightR01 to LightB01), and nNum 1 reads keys 5–7
				// (LightR02 to LightB02).
				int keyBase = (int)ValueKey.LightR01 + nNum * ColorOffset;
				// Each component is divided by 255, so 128 becomes about 0.502; the three-argument
				// Color constructor sets alpha to 1.
				Color col = new Color( (float)(GetFloat( elementNo, (ValueKey)keyBase + 0 )/255.0f ), (float)(GetFloat( elementNo, (ValueKey)keyBase + 1)/255.0f ), (float)(GetFloat(elementNo, (ValueKey)keyBase + 2)/255.0f));

				return col;
			}
		}
		return Color.white;
	}

	/// <summary>
	/// アンビエントを取得する.
	/// </summary>
	public Color GetAmbient( int elementNo )
	{
		if(null != elements)
		{
			if(0 < elements.Length)
			{
				if(elementNo < 0 || elements.Length <= elementNo)
				{
					Assertion.Assert(false);
					return Color.white;
				}
				
				// The ambient RGB is scaled the same way, and no intensity is applied.
				Color col = new Color( (float)(GetFloat( elementNo, ValueKey.AmbientR )/255.0f ), (float)(GetFloat( elementNo, ValueKey.AmbientG )/255.0f ), (float)(GetFloat( elementNo, ValueKey.AmbientB )/255.0f ) );

				return col;
			}
		}
		return Color.white;
	}
}
