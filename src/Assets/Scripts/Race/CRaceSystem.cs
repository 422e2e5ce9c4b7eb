/// <summary>
/// レースシステム (RACESYSTEM) の状態の区切り
/// </summary>
public class CRaceSystem
{
	public static class RACESTATE
	{
		public const Define.RaceState START_AIR = Define.RaceState.RACE;	// ゲートが開いた (これより前はレース準備中)
	}
}
