/*
 * Defines what is handed over when a race starts. It holds a fixed table of entry-player records,
 * the race data and a world offset, along with input message codes and a start count. The
 * constructor fills every slot, so a new RaceInitData has no null entries.
 */
using UnityEngine;

public class CSendToBelnelin
{
	public const int MAX_ENTRY_PLAYER	= 18;

	public enum INTERFACE_MESSAGE
	{
		IM_NO_INPUT	= 0,		// 入力なし
		IM_INPUT_ACCELERATION,	// 加速入力
		IM_INPUT_DECELERATION,	// 減速入力
		IM_INPUT_RIGHT,			// 右シフト
		IM_INPUT_LEFT,			// 左シフト
		
		/// <summary>
		/// Whipping is kept apart from the direction inputs, which follow IM_NO_INPUT's 0 and so
		/// take the values 1 to 4.
		/// </summary>
		MS_INPUT_WHIPPING		= 1000,		// ムチ入力=1000
	}

	public class RaceInitData
	{
		public int ID = -1;
		public CRaceInitData.RacePlayerData[]	stEntryPlayer;		// 出走プレイヤーデータ

		public CRaceInitData.RaceData			stRaceInfo;			// レースデータ
		
		public Vector4 vWorldOffset;											// ワールドオフセット

		// コンストラクタ
		public RaceInitData()
		{		
			// 出走プレイヤーデータの数だけ構造体を用意する
			stEntryPlayer = new CRaceInitData.RacePlayerData[MAX_ENTRY_PLAYER];
			for (int cnt = 0; cnt < stEntryPlayer.Length; cnt++)
			{
				stEntryPlayer[cnt] = new CRaceInitData.RacePlayerData();
			}
			
			// レースデータ
			stRaceInfo = new CRaceInitData.RaceData();
			
			// ワールドオフセット
			vWorldOffset = Vector4.zero;
		}
	}

	// スタートのデータ
	public class StartData
	{
		public int			iCount;			// スタートからのカウント
	}
}
