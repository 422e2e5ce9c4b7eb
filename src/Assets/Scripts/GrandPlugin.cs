/// <summary>
/// 解析サービスへのイベント通知.
/// </summary>
public static class GrandPlugin
{
	public static void doEvent(string appId, string appKey, string eventName, string userId)
	{
		// Passes all four arguments unchanged to the platform analytics tracker.
		Platform.Analytics.Track(appId, appKey, eventName, userId);
	}
}
