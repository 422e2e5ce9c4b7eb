using System;

/// <summary>
/// ローカルでの時間計算. サーバー時刻を受け取った時点からの経過時間を端末の時計で足して、今のサーバー時刻を求める.
/// </summary>
public class LocalTime
{
	// 基準のサーバー時刻
	protected DateTime serverBaseTime;
	// 基準を受け取ったときの端末の時刻
	protected DateTime localBaseTime;

	public LocalTime()
	{
		Reset(DateTime.Now);
	}

	/// <summary>
	/// 基準のサーバー時刻をセットする.
	/// </summary>
	public void Reset(DateTime serverTime)
	{
		serverBaseTime = serverTime;
		localBaseTime = DateTime.Now;
	}

	/// <summary>
	/// 今のサーバー時刻.
	/// </summary>
	public DateTime ServerNow
	{
		get { return serverBaseTime + (DateTime.Now - localBaseTime); }
	}

	/// <summary>
	/// 端末の今の時刻.
	/// </summary>
	public DateTime Now
	{
		get { return DateTime.Now; }
	}
}
