/*
 * Reads values from deserialized data held as dictionaries and lists, converting them as it goes.
 * Derived classes supply the raw lookup by key or by index. The typed getters pass the raw value
 * through ToLong, ToFloat or ToString, which return the caller's default for a value that is
 * missing or cannot be converted. Row getters first take the row at an index and wrap it if it is
 * a dictionary or list, then look up the key in it. Nested dictionaries and lists are wrapped in
 * DictionaryAccesser.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// デシリアライズしたデータ（マップまたは配列）を読む
/// 数値と文字列はどちらの形でも読める。キーや行が無いときは既定値を返す
/// </summary>
public abstract class DataAccesser
{
	/// <summary>
	/// キーの値（無いときは null）
	/// </summary>
	protected abstract object GetValue(string key);

	/// <summary>
	/// 番号の値（範囲外は null）
	/// </summary>
	protected abstract object GetValue(int index);

	/// <summary>
	/// 子の数
	/// </summary>
	public abstract int GetChildCount();

	//------------------------------------------------------------------------------

	/// <summary>
	/// 子のマップまたは配列（無いときは null）
	/// </summary>
	public DataAccesser GetAccesser(string key)
	{
		return MakeAccesser(GetValue(key));
	}

	public int GetInt(string key, int defaultValue)
	{
		return ToInt(GetValue(key), defaultValue);
	}

	public int GetInt(int index, int defaultValue)
	{
		return ToInt(GetValue(index), defaultValue);
	}

	public int GetInt(int row, string key)
	{
		return GetInt(row, key, 0);
	}

	public int GetInt(int row, string key, int defaultValue)
	{
		return ToInt(GetRowValue(row, key), defaultValue);
	}

	public long GetLong(string key, long defaultValue)
	{
		return ToLong(GetValue(key), defaultValue);
	}

	public float GetFloat(string key, float defaultValue)
	{
		return ToFloat(GetValue(key), defaultValue);
	}

	public float GetFloat(int row, string key)
	{
		return GetFloat(row, key, 0.0f);
	}

	public float GetFloat(int row, string key, float defaultValue)
	{
		return ToFloat(GetRowValue(row, key), defaultValue);
	}

	public string GetString(string key, string defaultValue)
	{
		return ToString(GetValue(key), defaultValue);
	}

	public string GetString(int row, string key)
	{
		return GetString(row, key, string.Empty);
	}

	public string GetString(int row, string key, string defaultValue)
	{
		return ToString(GetRowValue(row, key), defaultValue);
	}

	public object GetObject(int index, object defaultValue)
	{
		object value = GetValue(index);
		return (value != null) ? value : defaultValue;
	}

	//------------------------------------------------------------------------------

	protected object GetRowValue(int row, string key)
	{
		// A missing row, or a row that is not a dictionary or list, gives null, and so the
		// default.
		DataAccesser rowAccesser = MakeAccesser(GetValue(row));
		if (rowAccesser == null)
		{
			return null;
		}
		return rowAccesser.GetValue(key);
	}

	protected static DataAccesser MakeAccesser(object value)
	{
		IDictionary dictionary = value as IDictionary;
		if (dictionary != null)
		{
			return new DictionaryAccesser(dictionary);
		}
		IList list = value as IList;
		// A byte array is itself an IList, so it is kept out here; the converters read it as UTF-8
		// text instead.
		if (list != null && !(value is byte[]))
		{
			return new DictionaryAccesser(list);
		}
		return null;
	}

	protected static int ToInt(object value, int defaultValue)
	{
		// Conversion goes through long, so an int read follows the same rules; for example, "12.7"
		// gives 12.
		return (int)ToLong(value, defaultValue);
	}

	protected static long ToLong(object value, long defaultValue)
	{
		if (value == null)
		{
			return defaultValue;
		}
		if (value is string || value is byte[])
		{
			string text = ToString(value, string.Empty).Trim();
			long longValue;
			if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue))
			{
				return longValue;
			}
			double doubleValue;
			// Text that is not an integer is tried as a decimal number and cut toward zero: "3.9"
			// gives 3 and "-3.9" gives -3.
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
			{
				return (long)doubleValue;
			}
			return defaultValue;
		}
		if (value is float || value is double || value is decimal)
		{
			// Fractional numbers are truncated, not rounded: 2.99 gives 2.
			return (long)Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
		if (value is IConvertible)
		{
			try
			{
				// Other convertible values go through Convert; any value it rejects gives the
				// default.
				return Convert.ToInt64(value, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
			}
		}
		return defaultValue;
	}

	protected static float ToFloat(object value, float defaultValue)
	{
		if (value == null)
		{
			return defaultValue;
		}
		if (value is string || value is byte[])
		{
			float floatValue;
			if (float.TryParse(ToString(value, string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
			{
				return floatValue;
			}
			return defaultValue;
		}
		if (value is IConvertible)
		{
			try
			{
				return Convert.ToSingle(value, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
			}
		}
		return defaultValue;
	}

	protected static string ToString(object value, string defaultValue)
	{
		if (value == null)
		{
			return defaultValue;
		}
		string text = value as string;
		if (text != null)
		{
			return text;
		}
		byte[] raw = value as byte[];
		if (raw != null)
		{
			return Encoding.UTF8.GetString(raw);
		}
		// A nested dictionary or list has no single text form, so it gives the default.
		if (value is IDictionary || value is IList)
		{
			return defaultValue;
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
