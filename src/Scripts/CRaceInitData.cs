/*
 * Plain data holders for race setup and results. RaceData holds values shared across the race.
 * RacePlayerData holds one entrant's IDs, gate, ability slots, jockey skill, horse attributes and
 * a RaceResultData, whose rank and checkpoint ranks start at -1 until results are recorded. The
 * constructors only fill defaults.
 */
using UnityEngine;

public class CRaceInitData
{
//-------------------------------------
//	型定義
//-------------------------------------
	public enum Weather { RAINY = RaceDefine.WeatherType.RAINFALL, STORM = RaceDefine.WeatherType.HARD_RAIN }	// 天候 (eWeather)
	/// <summary>
	/// Only MUDDY is named here, with value 1.
	/// </summary>
	public enum GroundInfo { MUDDY = 1 }	// 馬場 (eGroundInfo 0:芝 1:ダート)
	/// <summary>
	/// 着順や着差などの一時記録クラス
	/// </summary>
	public class RaceResultData
	{
		public int			iRank;								// 着順
		public float		fGoalTime;							// ゴール合格記録タイム（コンマ３秒止め）(sec)
		public int			iGoalSpeed;							// ゴール合格記録速度（速度表現の整数値）(km/h)
		/// <summary>
		/// Fixed at three checkpoints; code reading it must stay within indices 0 to 2.
		/// </summary>
		public int[]		iCheckPointRank = new int[3];		// 各中間地点での記録順位を記録
	
		public RaceResultData()
		{
			// -1 marks "no rank yet", kept apart from any real rank value.
			iRank = -1;
			iGoalSpeed = 0;
			fGoalTime = 0.0f;
			for( int i = 0; i < iCheckPointRank.Length; i++ )		{ iCheckPointRank[i] = -1; }
		}
	};

	/// <summary>
	/// プレイヤーデータ
	/// </summary>
	public class RacePlayerData
	{
		public int						umaID			= -1;					// 馬ID
		public int						jockeyID		= -1;					// 騎手ID
		public RaceEnum.EntryAttribute	eEntryAttribute;						// 出走区分
		public int						iGateNo;								// ゲート番号
		/// <summary>
		/// The three ability arrays run in parallel over nine slots. eAbiIndex starts at -1
		/// (empty), and the state arrays start at 0, which is ABI_STATE.NON.
		/// </summary>
		public int[]					eAbiIndex		= new int[9];			// 持ってる解放状況
		public RaceEnum.ABI_STATE[]		eAbiState		= new RaceEnum.ABI_STATE[9];
		public RaceEnum.ABI_STATE[]		eAbiStateBackup	= new RaceEnum.ABI_STATE[9];
		public JOCKEYDATA_SKILL			stJockeySkill;							// 騎手スキルテーブル
		public HorseAttribute			stHorseAttribute;						// 馬の基礎パラメータ
		public CRaceInitData.RaceResultData	stRsResultData;							// レース結果データ
		
		public RacePlayerData()
		{
			for( int i = 0; i < eAbiIndex.Length; ++i )	{ eAbiIndex[ i ] = -1; }
			
			stJockeySkill = new JOCKEYDATA_SKILL();
			stRsResultData= new CRaceInitData.RaceResultData();
		}
	};//RacePlayerData

	/// <summary>
	/// レース共通データ
	/// </summary>
	public class RaceData
	{
		public int				eRaceID;				// レースID
		public int				eCourseID;				// コースID
		public int              eRaceTrackID;           // レース用コースID（サーバから送られてきたコースID）※見た目コースと尻尾切りを別に持つようにした為追加
		public int				eGrade;					// グレードID
		public int				eWeather;				// 天候ID
		public int				eRaceCourseState;		// 馬場状態ID
		public int				eRaceCourseRoughState;	// 馬場状態Grade
		public ushort			usDistance;				// 距離(メートル)
		public int				eGateType;				// ゲートタイプID
		/// <summary>
		/// The only field with a non-zero default; the others start at their type defaults until
		/// they are filled in.
		/// </summary>
		public float			fCourseAxis = 30.0f;	// カメラ振り戻し時の基準コース幅
		public int				eGroundInfo;			// 坂への出入り情報
		public int				eRotateInfo;			// 回転角
		public bool				bSharpTurn;				// 急カーブフラグ
		public int				iMarkHorseNo;			// プレイヤーマーク馬No.
		public bool				bRaceHelpOn;			// レースヘルプon
		
	};//RaceData
}
