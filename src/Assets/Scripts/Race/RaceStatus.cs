/// <summary>
/// CRaceCore.GetStatus() の状態
/// </summary>
public enum RaceStatus
{
	COMPETITION = CRaceCore.ST_UPDATE,	// レース中 (更新中)
}
