using UnityEngine;
using System;

/// <summary>
/// PlayerPrefsの補助. バイナリはBase64文字列で保存する.
/// </summary>
public static class PlayerPrefsUtility
{
	/// <summary>
	/// バイナリを読み込む. 無ければnull.
	/// </summary>
	public static byte[] GetBinary(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		return Convert.FromBase64String(PlayerPrefs.GetString(key));
	}

	/// <summary>
	/// バイナリを保存する.
	/// </summary>
	public static void SetBinary(string key, byte[] data)
	{
		PlayerPrefs.SetString(key, Convert.ToBase64String(data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 整数を読み込む. 無ければdefaultValue.
	/// </summary>
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}
}
