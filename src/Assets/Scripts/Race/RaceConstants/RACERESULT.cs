namespace RaceConstants
{
	/// <summary>
	/// レースの勝敗 (GameInfo.RaceResult に入れる値。RaceDefine.Result と同じ並び)
	/// </summary>
	public static class RACERESULT
	{
		public const int WIN	= 1;	// 勝ち
		public const int LOSE	= 2;	// 負け
		public const int DRAW	= 3;	// 同着
	}
}
