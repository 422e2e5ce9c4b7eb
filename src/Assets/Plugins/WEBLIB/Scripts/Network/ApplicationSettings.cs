/// <summary>
/// アプリのバージョン管理.
/// サーバーが知らせる最新版と自身の版を比べる.
/// </summary>
public static class ApplicationSettings
{
	// このアプリの版（送信する ApplicationVer と同じ）
	public const int ApplicationVersion = 1103;

	// サーバーの知らせた版（未受信は -1）
	private static int serverVersion = -1;

	public static void SetVersion(int version)
	{
		serverVersion = version;
	}

	/// <summary>
	/// サーバーの版がこのアプリより新しいか
	/// </summary>
	public static bool IsNeedVersionUp()
	{
		return serverVersion > ApplicationVersion;
	}

	/// <summary>
	/// 審査待ちの版か（このアプリがサーバーの版より新しい）
	/// </summary>
	public static bool IsPendingVersion()
	{
		return serverVersion >= 0 && serverVersion < ApplicationVersion;
	}
}
