/// <summary>
/// レース一覧で、出走馬から見たレースの難しさを表す文字列を作る.
/// 出走馬のレース力 (コース・距離を入れたもの) と、レースの難易度 (フリーハンディ) をレース力に直したものを並べる.
/// </summary>
public class DifficultyRaceDataString
{
	/// <summary>
	/// 「レース力 出走馬 / 相手 難易度」の文字列を返す.
	/// </summary>
	/// <param name="raceDataId">レースデータID</param>
	/// <param name="horseCard">出走馬</param>
	/// <param name="difficultyFH">レースの難易度 (変換なしのＦＨ)</param>
	public string RaceDataString(int raceDataId, UserHorseCard horseCard, int difficultyFH)
	{
		if (horseCard == null)
		{
			Assertion.Assert(false);
			return string.Empty;
		}

		FreeHandy.InitData initData = new FreeHandy.InitData();
		initData.userHorseCard = horseCard;
		initData.raceID = raceDataId;

		FreeHandy horseFH = new FreeHandy(initData);
		int horseStrength = horseFH.getRaceStrength();

		// 同じレースのＦＨを難易度に置き換えて、レース力に直す
		FreeHandy rivalFH = new FreeHandy(initData);
		rivalFH.SetRaceFH(difficultyFH);
		int rivalStrength = rivalFH.getRaceStrength();

		return "レース力 " + horseStrength + " / 相手 " + rivalStrength;
	}
}
