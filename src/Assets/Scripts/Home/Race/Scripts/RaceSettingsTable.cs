/*
 * Base for race start settings. The virtual getters give neutral defaults (empty BGM names, race
 * ID -1, zero entries, beginner difficulty) for subclasses to override, while the concrete helpers
 * tie them to the shared GameInfo. Setup stores the race ID for the chosen row, and SetupRaceInfo
 * stores the player's horse number and the entered card's horse data ID. GetSelectHorseFH builds a
 * FreeHandy from the entered card and the race ID GameInfo already holds, so it reflects the race
 * chosen by Setup only when called after it. GetCurrentBabaState and GetCurrentWeather replace a
 * sentinel row value with a random state.
 */
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// レース開始設定：テーブル
/// </summary>
public class RaceSettingsTable : BaseTable
{
	public const int	DIFFICULTY_BEGINNER	= 0;							// 初級
	public const int	DIFFICULTY_MIDDLE	= 1;							// 中級
	public const int	DIFFICULTY_HIGH		= 2;							// 上級
	public const int	DIFFICULTY_SUPER	= 3;							// スーパー
	public const int	DIFFICULTY_HELL		= 4;							// ヘル
	
	public const int SEX_NOT_LIMITED			= -1;	// 性別制限無し
	public const int SEX_STALLIONS_LIMITED		= 0;	// 性別制限（牡馬限定）
	public const int SEX_MARE_LIMITED			= 1;	// 性別制限（牝馬限定）
	public const int SEX_GELDING_LIMITED		= 2;	// 性別制限（騙馬限定）
	
	public const int FOOT_NONE					= -1;	// 脚質制限無し
	public const int FOOT_NIGE					= 0;	// 脚質（逃げ）
	public const int FOOT_SENKO					= 1;	// 脚質（先行）
	public const int FOOT_SASI					= 2;	// 脚質（差し）
	public const int FOOT_OIKOMI				= 3;	// 脚質（追込み）
	
	public const int ABILITY_NONE				= -1;	// アビリティ


	// テーブル読み込み時の通し番号はこの値から始まる前提
	public const int ABILITY_LIMIT_START		= 0;

	protected int		CurrentCondition	= 0;// 現在のコンディション(0=難関,1=スパルタ,2=レジェンド...etc)
	
	/// <summary>
	/// Subclasses supply GetRaceID; with the base version, GameInfo receives -1.
	/// </summary>
	public virtual void Setup( int currentNo )
	{
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		gameInfo.SetRaceID( GetRaceID( currentNo ) );
	}
	public void SetupRaceInfo( int currentNo )
	{
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		gameInfo.SetSelectUmaban( GetUserUmaban( currentNo ) );
		gameInfo.SetSelectHorseID( GetUserHorseID() );
	}
	
	public virtual void Release()
	{
	}
	
	#region Overrideable

	/// <summary>
	/// レースBGMファイル名
	/// </summary>
	public virtual string GetInRaceBGMFilename()
	{
		return string.Empty;
	}
	/// <summary>
	/// リザルトBGMファイル名
	/// </summary>
	public virtual string GetRaceResultBGMFilename()
	{
		return string.Empty;
	}
	/// <summary>
	/// レースID取得
	/// </summary>
	public virtual int GetRaceID( int elementsNo )
	{
		return -1;
	}
	/// <summary>
	/// 最大出走数
	/// </summary>
	public virtual int GetMaxEntry( int elementsNo )
	{
		return 0;
	}

	// ユーザの馬番号取得
	public virtual int GetUserUmaban( int elementsNo )
	{
		return 0;
	}

	/// <summary>
	/// 馬ID (tableInfo.csv 参照)
	/// </summary>
	public virtual int GetHorseID( int elementsNo, int number )
	{
		return -1;
	}
	/// <summary>
	/// バ場状態
	/// </summary>
	protected virtual int GetBabaState( int elementsNo )
	{
		return 0;
	}
	/// <summary>
	/// 天候
	/// </summary>
	protected virtual int GetWeather( int elementsNo )
	{
		return 0;
	}
	/// <summary>
	/// 単勝オッズ
	/// </summary>
	public virtual float GetOdds( int elementsNo, int arrayNo )
	{
		return 0;
	}
	/// <summary>
	/// 解説者FH
	/// </summary>
	public virtual int GetFH( int elementsNo, int umaban )
	{
		return 0;
	}
	/// <summary>
	/// 難易度
	/// </summary>
	public virtual int GetDifficulty( int elementsNo )
	{
		return DIFFICULTY_BEGINNER;
	}
	/// <summary>
	/// 難易度に即したFH取得
	/// </summary>
	public virtual int GetDifficultyFH( int elementsNo )
	{
		return 0;
	}
	/// <summary>
	/// 経験値レート
	/// </summary>
	public virtual float GetExpRate( int elementsNo )
	{
		return 0f;
	}
	/// <summary>
	/// 消費スタミナ
	/// </summary>
	public int GetUseStamina( int elementsNo )
	{
		// テーブルには含まれない
		return 1;
	}
	/// <summary>
	/// 報酬額
	/// </summary>
	public virtual int GetPrize( int elementsNo )
	{
		return -1;
	}

	/// <summary>
	/// elementの個数取得
	/// </summary>
	public virtual int GetLength()
	{
		return 0;
	}
	
	#endregion

	// セレクトしている馬ＩＤ取得
	public int GetUserHorseID()
	{
		// Returns 0 when there is no GameInfo or no entry card.
		if(CommonObject.Instance != null &&
			CommonObject.Instance.GameInformation != null)
		{
			UserHorseCard cEntryCard = CommonObject.Instance.GameInformation.GetEntryHorseCard();
			if(cEntryCard != null)
			{
				return (int)cEntryCard.HorseDataTableID;
			}
		}
		return 0;
	}

    /// <summary>
    /// cardMasterID is used as a CardProfileTable row index, and that row's HorseDataNo column is
    /// returned. The result is -1 when there is no profile table, and GetInt also returns -1 when
    /// the table is empty or the index is out of range.
    /// </summary>
    public int GetHorseIDToCardID(int cardMasterID)
    {
		if(CommonObject.Instance != null &&
			CommonObject.Instance.GameInformation != null)
		{
			CardProfileTable cTabel = CommonObject.Instance.GameInformation.GetCardProfileTable();
			if(cTabel!=null)
			{
				UnityEngine.Debug.Log("RaceSettingsTable call GetHorseIDFromCardId cardMasterID = " + cardMasterID);
				int ret = cTabel.GetInt(cardMasterID, CardProfileTable.ValueIntKey.HorseDataNo);
				UnityEngine.Debug.Log("RaceSettingsTable call GetHorseIDFromCardId ret = " + ret);
				return cTabel.GetInt(cardMasterID, CardProfileTable.ValueIntKey.HorseDataNo);
			}
		}

		return -1;
    }

	/// <summary>
	/// ランダムな天候を取得
	/// </summary>
	protected int GetRandomWeather()
	{
		// UnityEngine.Random.Range with int bounds excludes the maximum, so each of 0 to 3 is
		// equally likely.
		int[] weatherArray = { 0, 1, 2, 3 };
		int index = UnityEngine.Random.Range(0, weatherArray.Length);
		return weatherArray[index];
	}
	/// <summary>
	/// ランダムなバ場状態を取得
	/// </summary>
	protected int GetRandomBabaState()
	{
		int[] babaStateArray = { 0, 1, 2, 3 };
		int index = UnityEngine.Random.Range(0, babaStateArray.Length);
		return babaStateArray[index];
	}
	
	/// <summary>
	/// Nulling the old slots also empties the array for any other holder of that reference. The
	/// caller's variable then receives a fresh array of max new RaceElement objects; a negative max
	/// makes the array creation throw.
	/// </summary>
	protected void CreateRaceElementArray( int max, ref RaceElement[] raceElementArray )
	{
		// 既に出走馬配列が存在していたら破棄する
		if (raceElementArray != null)
		{
			for (int i = 0; i < raceElementArray.Length; i++)
			{
				raceElementArray[i] = null;
			}
			raceElementArray = null;
		}
		
		UnityEngine.Debug.Log("RaceSettingsTable.cs CreateRaceElementArray max : " + max);
		
		// 出走馬Info配列を作成
		raceElementArray = new RaceElement[ max ];
		for (int i = 0; i < max; i++)
		{
			raceElementArray[i] = new RaceElement();
		}
	}
	
	protected void GetHorseEntryFromComGroup( int Foot, int[] groupIdArray, int[] entryNumArray, ref List<RaceElement> entryList )
	{
		
	}
	
	/// <summary>
	/// Returns 0 when no GameInfo is available; otherwise it returns the base FH that FreeHandy
	/// computes for the entered card in the race GameInfo currently holds.
	/// </summary>
	protected int GetSelectHorseFH()
	{
		GameInfo gameInfo = null;
		int fh = 0;

		if(CommonObject.Instance != null &&
			CommonObject.Instance.GameInformation != null)
		{
			gameInfo = CommonObject.Instance.GameInformation;
		}

		if( gameInfo != null )
		{
			UserHorseCard cEntryCard = gameInfo.GetEntryHorseCard();
			FreeHandy.InitData initData = new FreeHandy.InitData();
			initData.userHorseCard = cEntryCard;
			initData.raceID = gameInfo.GetRaceID();
			FreeHandy freeHandy = new FreeHandy( initData );
			fh = freeHandy.baseFH;
		}

		return fh;
	}
	
	/// <summary>
	/// Same thresholds as RaceManagerTable: 7000 to 7499 gives DIFFICULTY_SUPER, and 7500 or more
	/// gives DIFFICULTY_HELL.
	/// </summary>
	protected int GetDifficultyFromFH( int nFH )
	{
		if( 7500 <= nFH )
		{
			return DIFFICULTY_HELL;
		}
		else if( 7000 <= nFH )
		{
			return DIFFICULTY_SUPER;
		}
		else if( 6500 <= nFH )
		{
			return DIFFICULTY_HIGH;
		}
		else if( 6000 <= nFH )
		{
			return DIFFICULTY_MIDDLE;
		}
		
		return DIFFICULTY_BEGINNER;
	}
	
	public int GetCurrentBabaState( int elementsNo )
	{
		int babaState = GetBabaState( elementsNo );
		// A stored 4 is replaced by one of 0 to 3, so the result is never 4 itself.
		if( babaState == 4 )
		{
			babaState = GetRandomBabaState();
		}
		return babaState;
	}
	
	public int GetCurrentWeather( int elementsNo )
	{
		int weather = GetWeather( elementsNo );
		// A stored 6 is replaced by a random 0 to 3; other values pass through unchanged.
		if( weather == 6 )
		{
			weather = GetRandomWeather();
		}
		return weather;
	}

	/// <summary>
	/// テーブルから取得した当たりデータ取得用デリゲート.
	/// </summary>
	public delegate void GetEntryHorseIDDelegate( int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index );
}
