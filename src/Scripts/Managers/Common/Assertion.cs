using UnityEngine;

/// <summary>
/// アサーション. 条件が偽のときにエラーを出力する.
/// </summary>
public static class Assertion
{
	/// <summary>
	/// 条件が偽ならエラーを出力する.
	/// </summary>
	public static void Assert(bool condition)
	{
		AssertMessage(condition, string.Empty);
	}

	/// <summary>
	/// 条件が偽ならメッセージ付きでエラーを出力する.
	/// </summary>
	public static void AssertMessage(bool condition, string message)
	{
		if (condition)
		{
			return;
		}
		Debug.LogError("Assertion failed: " + message);
	}
}
