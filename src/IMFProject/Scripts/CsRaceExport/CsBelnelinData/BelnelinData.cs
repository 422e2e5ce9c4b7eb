/*
 * Groups the four race-linked records, creating each one at declaration so a new instance holds no
 * null part.
 */
using UnityEngine;
using static RaceEnum;

public class BelnelinData
{
	public TeRaceData		stTeRaceData = new TeRaceData();		// レース情報
	public TeRaceAfterData	stTeRaceAfterData = new TeRaceAfterData();	// レース後情報
	public TeRaceResultData	stTeRaceResultData = new TeRaceResultData();// リザルト情報構造体
	public TeCameraSetting	stTeCameraSetting = new TeCameraSetting();	// カメラの設定
}
