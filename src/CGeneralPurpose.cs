/*
 * Holds race-wide state and queries behind one lazily created shared instance: entry status per
 * horse slot, scene-type checks, course figures looked up by the race's course ID, race-phase
 * tests on raceState, and jockey motion tests by motion index. Init reads every slot's raceFH into
 * max, min and average and then rewrites the non-cancelled horses' raceFH relative to the
 * player's. GetAroundInfo sorts nearby horses into rectangular zones around one horse and leaves
 * the results in the static count_buf and area_buf. The constructor allocates those buffers and
 * OnDestroy nulls them. Horse positions come from CHorseMove as distance along the course and the
 * lateral value x_far.
 */
using System;
using UnityEngine;

class CGeneralPurpose
{
	/// <summary>
	/// Rectangle in race coordinates: top and bottom are distances along the course (top is the
	/// larger), left and right are x_far values (left is the smaller). GetAroundInfo treats all
	/// four bounds as inclusive.
	/// </summary>
	private class AREA
	{
		public float left;
		public float top;
		public float right;
		public float bottom;

		public AREA(float l, float t, float r, float b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		public void Set(float l, float t, float r, float b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}
	}
	CRsRaceInitData m_inInitData;
	CRsBelnelinData m_inTeData;
	int m_iHorseNum;
	/// <summary>
	/// Entered horses minus cancelled ones. GetAroundInfo uses it as the starting value of
	/// count_buf[AROUND_NON].
	/// </summary>
	int m_iHorseNumExcCancel;
	CSendToBelnelin.StartData m_startCount;
	/// <summary>
	/// Filled on the first GetAroundInfo call. The other methods call CHorseMove.Instance()
	/// directly.
	/// </summary>
	CHorseMove m_inHorseMove;
	AREA farArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA frontArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA backArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA inArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA outArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA frontInArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA frontOutArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA backInArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	AREA backOutArea = new AREA(0.0f, 0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Slot order follows the AROUND_* constants, so areaArray[AROUND_FRONT] is frontArea. Slots
	/// and named fields are the same objects, and GetAroundInfo changes them in place through Set.
	/// </summary>
	AREA[] areaArray = new AREA[9];
	/// <summary>
	/// Indexed by horse slot 0..17. A slot outside that range throws an index exception.
	/// </summary>
	int[] m_ePdkCond = new int[18];

	private static CGeneralPurpose pInstance = null;

	private CGeneralPurpose()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inTeData = CRsBelnelinData.Instance();
		m_iHorseNum = 0;
		m_iHorseNumExcCancel = 0;
		// A value of -1 means no horse seen yet. Init's first comparison with a horse's raceFH
		// therefore always takes that horse.
		maxFH = -1;
		minFH = -1;
		aveFH = -1;
		maxFHHorseNo = -1;

		// The order of this list fixes which zone each AROUND_* index refers to.
		AREA[] tmp = new AREA[] {
			farArea,
			frontArea,
			backArea,
			inArea,
			outArea,
			frontInArea,
			frontOutArea,
			backInArea,
			backOutArea
		};
		for (int i = 0; i < areaArray.Length; ++i)
		{
			areaArray[i] = tmp[i];
		}

		// These buffers are static but allocated per instance. Creating a new instance after
		// Destroy replaces them.
		count_buf = new int[9];
		area_buf = new int[18];

		raceState = Define.RaceState.INIT;
		// NUM means no reserved state, which is what isReserveState tests.
		reserverState = Define.RaceState.NUM;
	}

	public enum CRS_DAT		//	コース ディレクトリに入っているデータのＩｄ
	{
		STRAIGHT = 0,
		THIRD_CORNER,
		SECOND_CORNER,
		FIRST_CORNER,
		FIRST_STRAIGHT,
		DIRT_COURSE,
		STRAIGHT_COURSE,
		MAX_SLOPE,
		MAX_CURVE,
		NUM
	};

	public enum RT_TYPE
	{
		JRA = 0,
		LOCAL,
		FOREIGN,
		ORIGINAL,
		NUM
	};

	public int GetHorseNum()
	{
		return m_iHorseNum;
	}

	public int GetHorseNumExcCancel()
	{
		return m_iHorseNumExcCancel;
	}

	public void SetPdkCond(int horse_no, int cond)
	{
		m_ePdkCond[horse_no] = cond;
	}

	public int GetPdkCond(int horse_no)
	{
		return m_ePdkCond[horse_no];
	}

	public void SetStartCount(CSendToBelnelin.StartData startData)
	{
		m_startCount = startData;
	}

	public int GetStartCount()
	{
		// Returns the iCount of whatever SetStartCount last stored.
		return m_startCount.iCount;
	}

	public Define.RaceState raceState { get; set; }
	public Define.RaceState reserverState { get; set; }
	public int maxFH { get; private set; }
	public int minFH { get; private set; }
	public int aveFH { get; private set; }
	public int maxFHHorseNo { get; private set; }

	public void OnDestroy()
	{
		// Drops the zones and the shared static buffers. Reading count_buf or area_buf after this
		// and before a new instance exists yields null.
		farArea = null;
		frontArea = null;
		backArea = null;
		inArea = null;
		outArea = null;
		frontInArea = null;
		frontOutArea = null;
		backInArea = null;
		backOutArea = null;
		for (int i=0; i<areaArray.Length; ++i)
		{
			areaArray[i] = null;
		}
		areaArray = null;
		count_buf = null;
		area_buf = null;
	}

	public static CGeneralPurpose Instance()
	{
		if (pInstance == null)
		{
			// Created on the first call and returned unchanged until Destroy clears it. The
			// constructor reads the data singletons at that moment.
			pInstance = new CGeneralPurpose();
		}
		return pInstance;
	}

	public static void Destroy()
	{
		if (pInstance != null)
		{
			pInstance.OnDestroy();
		}
		// The next Instance call builds a fresh object, so the horse counters and FH figures start
		// from their initial values again.
		pInstance = null;
	}

	/** 対象馬がプレイヤーかどうかを返す。
	 * @param horse_no 馬番
	 */
	public bool isPlayer(int horse_no)
	{
		// The player is the entry attribute whose value is 0.
		return (m_inInitData.GetEntryAtr(horse_no) == 0) ? true : false;
	}

	/** 対象馬がＣＯＭかどうかを返す。
	 * @param horse_no 馬番
	 */
	public bool isCom(int horse_no)
	{
		return (m_inInitData.GetEntryAtr(horse_no) == RaceEnum.EntryAttribute.COM) ? true : false;
	}

	/** 対象馬がキャンセルかどうか
	 * @param horse_no 馬番
	 */
	public bool isCancel(int horse_no)
	{
		return (m_inInitData.GetEntryAtr(horse_no) == RaceEnum.EntryAttribute.CANCEL) ? true : false;
	}

	/** 対象馬が出走していないかどうか
	 * @param horse_no 馬番
	 */
	public bool isNotEntry(int horse_no)
	{
		return (m_inInitData.GetEntryAtr(horse_no) == RaceEnum.EntryAttribute.NONE) ? true : false;
	}

	/** ヒストリーレースかどうかを返す
	 * @return yes:true
	 */
	public bool isHistoryRace()
	{
		// GetSceneCheck values 0, 1, 2 and 3 pick the four race kinds tested by this method and
		// the three after it. A missing GameInformation asserts and then reports false.
		GameInfo obj = CommonObject.Instance.GameInformation;
		Assertion.Assert(obj != null);
		if (obj == null)
		{
			return false;
		}
		return (obj.GetSceneCheck() == 0) ? true : false;
	}

	/** オジうまレースかどうかを返す
	 * @return yes:true
	 */
	public bool isTitleRace()
	{
		GameInfo obj = CommonObject.Instance.GameInformation;
		Assertion.Assert(obj != null);
		if (obj == null)
		{
			return false;
		}
		return (obj.GetSceneCheck() == 1) ? true : false;
	}

    /** ドリームチームレースかどうかを返す
	 * @return yes:true
	 */
    public bool isTeamRace()
    {
        GameInfo obj = CommonObject.Instance.GameInformation;
        Assertion.Assert(obj != null);
        if (obj == null)
        {
            return false;
        }
        return (obj.GetSceneCheck() == 2) ? true : false;
    }

    /** 夢企画レースかどうかを返す
	 * @return yes:true
	 */
    public bool isDreamRace()
    {
        GameInfo obj = CommonObject.Instance.GameInformation;
        Assertion.Assert(obj != null);
        if (obj == null)
        {
            return false;
        }
        return (obj.GetSceneCheck() == 3) ? true : false;
    }

	/** WinFiveレースかどうかを返す
	 * @return yes:true
	 */
	public bool isEventRace()
	{
		GameInfo obj = CommonObject.Instance.GameInformation;
		Assertion.Assert(obj != null);
		if (obj == null)
		{
			return false;
		}
		return (obj.IsWinFiveRace());
	}

	/** ゴールしたかどうかを返す。
	 * @param horse_no 馬番
	 */
	public bool isGoal(int horse_no)
	{
		// horse_no が -1 だとフリーズする可能性あり。ゴール枠外処理の時は -1 で呼び出している箇所あり。
		if (horse_no >= 0)
		{
			// Reaching the race distance exactly counts as a goal.
			return (CHorseMove.Instance().GetDist(horse_no) >= m_inInitData.GetDist()) ? true : false;
		}
		return false;
	}

	/** ゴールまでの残距離を返す
	 * @param horse_no 馬番
	 */
	public float GetRestDist(int horse_no)
	{
		// Becomes negative once the horse has passed the race distance.
		return m_inInitData.GetDist() - CHorseMove.Instance().GetDist(horse_no);
	}

	/** コースデータから直線距離を取得する
	 */
	public int GetStraightDist()
	{
		return CourseData.GetStraightDist(m_inInitData.GetCourseID());
	}

	/** コースデータから３角までの距離を取得する
	 */
	public int Get3CornerDist()
	{
		return CourseData.Get3CornerDist(m_inInitData.GetCourseID());
	}

	/** コースデータから向こう正面直線距離を取得する
	 */
	public int GetBackStretchDist()
	{
		return CourseData.GetBackStretchDist(m_inInitData.GetCourseID());
	}

	/** コースデータから１角までの距離を取得する
	 */
	public int Get1CornerDist()
	{
		return CourseData.Get1CornerDist(m_inInitData.GetCourseID());
	}

	/** コースデータから正面直線距離を取得する
	 */
	public int GetHomeStretchDist()
	{
		return CourseData.GetHomeStretchDist(m_inInitData.GetCourseID());
	}

	/** コースデータからダートコースの距離を取得する
	 */
	public int GetDirtCourseDist()
	{
		return CourseData.GetDirtCourseDist(m_inInitData.GetCourseID());
	}

	/** 直線コースかどうかを取得する
	 */
	public bool isStraight()
	{
		return CourseData.isStraight(m_inInitData.GetCourseID());
	}

	/** 最大上り勾配を取得する
	 */
	public float GetMaxSlope()
	{
		return CourseData.GetMaxSlope(m_inInitData.GetCourseID());
	}

	/** 最大曲率を取得する
	 */
	public float GetMaxCurve()
	{
		return CourseData.GetMaxCurve(m_inInitData.GetCourseID());
	}

	/** 各種初期化処理を纏めて行う
	 */
	public void Init()
	{
		// maxNonPlayerFh starts at 0 rather than -1, so it stays 0 unless some non-player raceFH
		// is positive.
		int totalfhs = 0;
		int fhcount = 0;
		int maxNonPlayerFh = 0;
		// Loops over all 18 slots rather than GetHorseNum, because that count is built here. The
		// counters are only ever added to, so they are right after a single call per instance.
		for (int horseNo = 0; horseNo < 18; horseNo++)
		{
			// 出走情報の初期化
			if (!isNotEntry(horseNo))
			{
				// Counts cancelled horses too. Later loops use this count as an index bound, which
				// treats entered horses as filling slots 0..m_iHorseNum-1.
				m_iHorseNum++;
				if (!isCancel(horseNo))
				{
					m_iHorseNumExcCancel++;
				}
				// This block sits outside the cancel check, so cancelled horses still feed maxFH,
				// minFH and aveFH. Example: raceFH values 7000, 6800 and 7200 give max 7200 with
				// its slot, min 6800 and a total of 21000.
				if (m_inInitData.getHorseAtt(horseNo) != null)
				{
					FreeHandy raceinitFh = m_inInitData.getHorseAtt(horseNo).freeHandy;
					if (raceinitFh != null)
					{
						// 最大フリハ取得
						if ((maxFH == -1) || maxFH < raceinitFh.raceFH)
						{
							maxFH = raceinitFh.raceFH;
							maxFHHorseNo = horseNo;
						}
						if (!isPlayer(horseNo) && (maxNonPlayerFh < raceinitFh.raceFH))
						{
							maxNonPlayerFh = raceinitFh.raceFH;
						}

						// 最小フリハ取得
						if ((minFH == -1) || minFH > raceinitFh.raceFH)
						{
							minFH = raceinitFh.raceFH;
						}

						// 合計フリハ取得(計算後、平均フリハに置き換わります)
						totalfhs += raceinitFh.raceFH;
						fhcount++;
					}
				}
			}
		}

		// 平均フリハ取得
		// 変換テーブル計算
		aveFH = totalfhs / fhcount;
		GameInfo game_info = CommonObject.Instance.GameInformation;
		// WinFive races skip the raceFH rewriting. Every slot instead receives the same time
		// correction from the settings table, keyed by the race's data ID.
		if (game_info.IsWinFiveRace())
		{
			// WinFiveなら、難易度表から難易度を取得
			WinFiveSettingsTable data = game_info.WinFiveData.WinFiveSettings;
			int diff_fh = data.GetInt(game_info.GetDataID(), WinFiveSettingsTable.ValueIntKey.TimeCorrection);
			// デバッグ機能で設定した場合は、上書き
			if (game_info.isDebugTimeCorrection)
			{
				diff_fh = game_info.TimeCorrection;
				// The debug override is used for one Init only, because its flag is cleared here.
				game_info.isDebugTimeCorrection = false;
			}
			for (int i = 0; i < GetHorseNum(); ++i)
			{
				CHorseSpeed.Instance().SetFHInf(i, diff_fh);
			}
		}
		else
		{
			if (game_info == null)
			{
				Assertion.Assert(false);
				return;
			}

			int player_id = m_inInitData.GetPlayerID();
			// The player's raceFH is read before any adjustment. The difficulty pass below skips
			// players, so this value stays valid for the second pass.
			FreeHandy playerFh = m_inInitData.getHorseAtt(player_id).freeHandy;
			int playerFh_int = playerFh.raceFH;

			// RaceDifficulty
			int diffFH = 0;
			int tmp = 0;
			int diff_fh = game_info.GetRaceSettingsTable().GetDifficultyFH(game_info.GetDataID());
			if (diff_fh > 0)
			{
				// Subtracting diffFH from every non-player sets the strongest non-player to
				// exactly diff_fh and moves the rest by the same amount. Example: max 7300 and
				// diff_fh 7000 give diffFH 300, so a 7100 horse becomes 6800.
				diffFH = maxNonPlayerFh - diff_fh;

				for (int i = 0; i < GetHorseNum(); i++)
				{
					if (isCancel(i))
					{
						continue;
					}
					if (isPlayer(i))
					{
						continue;
					}

					FreeHandy FreeHandy = m_inInitData.getHorseAtt(i).freeHandy;
					int iFreeHandy = FreeHandy.raceFH;
					FreeHandy.SetRaceFH(iFreeHandy - diffFH);
				}

			}
			// 全体の底上げ分補正
			diffFH = playerFh_int - 6500;
			for (int i = 0; i < GetHorseNum(); i++)
			{
				if (isCancel(i))
				{
					continue;
				}
				FreeHandy FreeHandy = m_inInitData.getHorseAtt(i).freeHandy;
				int iFreeHandy = FreeHandy.raceFH;
				// tmp is negative for horses above the player, so the formula adds about one and a
				// half times the gap. Example: player 7000, horse 7200: diffFH 500, tmp -200,
				// tmp/2 -100, result 7000. The gap to the player's 6500 grows from 200 to 500.
				tmp = playerFh_int - iFreeHandy;
				if (iFreeHandy > playerFh_int)
				{
					FreeHandy.SetRaceFH(iFreeHandy - diffFH - tmp - tmp / 2);
				}
				else
				{
					FreeHandy.SetRaceFH(iFreeHandy - diffFH);
				}
			}
		}
	}

	/* 16 枠順整合性問題対応
	 * レース馬の数と枠順から枠番を特定する
	 */
	public int GetWakuNo(int horse_no, int entry_num)
	{
		// Packs 0-based horse slots into groups numbered 0..7. Up to 8 runners, each slot is its
		// own group.
		int waku_no = -1;
		if (entry_num <= 8)
		{
			waku_no = horse_no;
		}
		else if (entry_num <= 16)
		{
			// vth is the number of runners beyond 8. The first 8-vth slots stay single and the
			// rest are paired. Example with 12 runners: slots 0..3 map to groups 0..3, slots 4 and
			// 5 to group 4, and slots 10 and 11 to group 7.
			int vth = entry_num - 8;
			if ((7 - vth) >= horse_no)
			{
				waku_no = horse_no;
			}
			else
			{
				int th = 8 - vth;
				waku_no = (int)((horse_no - th) / 2) + th;
			}
		}
		else
		{
			// With 17 or 18 runners, low slots are paired and the last slots form groups of three
			// starting at th. Example with 18: th is 12, slots 12, 13 and 14 land in group 6 and
			// slots 15, 16 and 17 in group 7. With 17 runners, slots 14, 15 and 16 form group 7.
			int vth = entry_num - 16;
			if ((15 - vth) >= horse_no)
			{
				waku_no = (int)(horse_no / 2);
			}
			else
			{
				int th = 16 - vth * 2;
				waku_no = (int)((horse_no - th) / 3) + (int)(th / 2);
			}
		}
		return waku_no;
	}

	public RT_TYPE GetRaceTrackType()
	{
		// Any ID not listed asserts in the default branch and is reported as JRA, the starting
		// value.
		RT_TYPE type = RT_TYPE.JRA;

		int rt_id = m_inInitData.GetRaceTrackID();

		switch (rt_id)
		{
		case 0:		// 札幌
		case 1:		// 函館
		case 2:		// 福島
		case 3:		// 新潟
		case 4:		// 東京
		case 5:		// 中山
		case 6:		// 中京
		case 7:		// 京都
		case 8:		// 阪神
		case 9:		// 小倉
		case 42:
		case 49:
		case 50:
			type = RT_TYPE.JRA;
			break;
		case 10:	// 門別
		case 11:	// 盛岡
		case 12:	// 水沢
		case 13:	// 浦和
		case 14:	// 船橋
		case 15:	// 大井
		case 16:	// 川崎
		case 36:
		case 37:
		case 43:
		case 44:
			type = RT_TYPE.LOCAL;
			break;
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 34:
		case 35:
		case 38:
		case 39:
		case 45:
		case 46:
		case 51:
			type = RT_TYPE.FOREIGN;
			break;
		case 33:
        case 40:
        case 41:
        case 47:
        case 48:
			type = RT_TYPE.ORIGINAL;
			break;
		default:
			Assertion.Assert(false);
			break;
		}
		return type;
	}

	public bool isPaddock()
	{
		return (raceState == Define.RaceState.PADDOCK) ? true : false;
	}

	public bool isTitle()
	{
		return (raceState == Define.RaceState.TITLE) ? true : false;
	}

	public bool isKaeshiuma()
	{
		return false;
	}

	public bool isGate()
	{
		return (raceState == Define.RaceState.READY) ? true : false;
	}

	public bool isRace()
	{
		return (raceState == Define.RaceState.RACE) ? true : false;
	}

	public bool isGoaled()
	{
		return (raceState == Define.RaceState.FINISHED) ? true : false;
	}

	public bool isReplay()
	{
		return (raceState == Define.RaceState.REPLAY) ? true : false;
	}

	public bool isPhoto()
	{
		return (raceState == Define.RaceState.PHOTO) ? true : false;
	}

	public bool isWinningRun()
	{
		return (raceState == Define.RaceState.WINNING_RUN) ? true : false;
	}

	public bool isLoseRun()
	{
		return (raceState == Define.RaceState.LOSE_RUN) ? true : false;
	}

	public bool isResult()
	{
		return (raceState == Define.RaceState.RESULT) ? true : false;
	}

	/// <summary>
	/// Because isKaeshiuma returns false, this is true exactly in the TITLE, READY, RACE and
	/// FINISHED states.
	/// </summary>
	public bool isTitleToGoaled()
	{
		return (isTitle() || isKaeshiuma() || isGate() || isRace() || isGoaled()) ? true : false;
	}

	public bool isGateToGoaled()
	{
		return (isGate() || isRace() || isGoaled()) ? true : false;
	}

	// レース中扱いか(走ってるか)
	public bool isHorseRunning()
	{
		// Also covers the post-race runs, unlike isRace.
		return (isRace() || isWinningRun() || isLoseRun()) ? true : false;
	}

	public bool isReserveState()
	{
		return (reserverState != Define.RaceState.NUM) ? true : false;
	}

	public void SetReserveState()
	{
		// With nothing reserved, raceState becomes NUM, so callers pair this with isReserveState.
		raceState = reserverState;
		reserverState = Define.RaceState.NUM;
	}

	/**
	 * 対象馬当たり位置取り判定取得
	 * @param horse_no 馬番
	 * @return yes:true
	 */
	public bool isRoughRangeRun(int horse_no)
	{
		float roughRange = 0f;

		int ROUGH_STATE = m_inInitData.GetRaceTrackRoughState();
		float dist = CHorseMove.Instance().GetDist(horse_no);
		// Any horse within the first 200 of distance is never flagged, whatever the ground state.
		if (dist <= 200.0f)
		{
			// 当たり判定の外側に馬がいない距離
			return false;
		}

		// A ground info value of 1 disables the test, as it does in GetRoughRange.
		if (m_inInitData.GetGroundInfo() == 1)
		{
			return false;
		}

		// 荒れの状態
		// 0:当たり 1:軽い当たり 2:大きい当たり
		if (ROUGH_STATE == 0 )
		{
			// 当たり判定なし
			return false;
		}
		else if (ROUGH_STATE == 1)
		{
			// 軽い当たり
			roughRange = LIGHT_ROUGH_RANGE;
		}
		else
		{
			// 大きい当たり
			roughRange = ROUGH_RANGE;
		}

		// Example: rough state 2 gives a range of 2.6, so x_far 2.0 returns true and x_far 2.6
		// returns false.
		if (CHorseMove.Instance().GetX_far(horse_no) < roughRange)
		{
			// 大外を回っている
			return true;
		}

		return false;
	}

	/**
	 * 対象馬の就業位置取り範囲取得
	 * @return 就業範囲
	 */
	public float GetRoughRange()
	{
		// Uses the same state table as isRoughRangeRun but has no distance check. Returns 0 when
		// ground info is 1 or the rough state is 0.
		float roughRange = 0f;

		int ROUGH_STATE = m_inInitData.GetRaceTrackRoughState();

		if (m_inInitData.GetGroundInfo() == 1)
		{
			return roughRange;
		}

		// 荒れの状態
		// 0:当たり 1:軽い当たり 2:大きい当たり
		if (ROUGH_STATE == 0)
		{
			// 当たり判定なし
			return roughRange;
		}
		else if (ROUGH_STATE == 1)
		{
			// 軽い当たり
			roughRange = LIGHT_ROUGH_RANGE;
		}
		else
		{
			// 大きい当たり
			roughRange = ROUGH_RANGE;
		}

		return roughRange;
	}


	/**
	 * 対象馬が第二位置を超過しているか
	 * @param horse_no 馬番
	 * @param horse_width current:馬幅 area:細かさ
	 * @return yes:true
	 */
	public bool isLeaveX_far(int horse_no, float horse_width)
	{
		float x_far = CHorseMove.Instance().GetX_far(horse_no);
		// Example: horse_width 1.0 gives a threshold of 2.0 × 0.455 = 0.91, and reaching it counts
		// as outside.
		if ((horse_width + 1.0f) * 0.45499998f <= x_far)
		{
			// 外側に走っている
			return true;
		}
		return false;
	}

	/**
	 * 周囲の馬の情報を取得する
	 * @param horse_no 周囲を取得する馬の番号
	 * @param front_range 当たり判定前方の距離
	 * @param rear_range 当たり判定後方の距離
	 * @param in_range 当たり判定内側の距離
	 * @param out_range 当たり判定外側の距離
	 */
	public void GetAroundInfo(int horse_no, float front_range, float rear_range, float in_range, float out_range)
	{
		// The buffers are static and shared, so each call starts from zero. Results are valid only
		// until the next call for any horse.
		System.Array.Clear(count_buf, 0, count_buf.Length);
		System.Array.Clear(area_buf, 0, area_buf.Length);

		// メンバ変数にコピー
		if (m_inHorseMove == null)
		{
			m_inHorseMove = CHorseMove.Instance();
		}

		int horse_i;
		int area_i;
		float x_far = m_inHorseMove.GetX_far(horse_no);
		float dist = m_inHorseMove.GetDist(horse_no);

		// Front and back zones cover x_far ± AREA_WIDTH. In and out zones begin AREA_WIDTH_CORRECT
		// away and extend to in_range or out_range. Example: x_far 3, in_range and out_range 2:
		// front spans about 2.50..3.50, in spans 1..2.58, out spans 3.42..5.
		float left = x_far + AREA_WIDTH;			// 左端
		float left_correct = x_far + AREA_WIDTH_CORRECT;
		float right = x_far + out_range;			// 右端
		float right_in = x_far - AREA_WIDTH;
		float right_in_correct = x_far - in_range;
		float right_out_correct = x_far - AREA_WIDTH_CORRECT;
		// Lengthwise, front zones run from dist+1.3 to dist+front_range, back zones from
		// dist-rear_range to dist-1.3, and in and out zones cover dist ± 1.82. The in and front-in
		// bands therefore overlap between 1.3 and 1.82.
		float top = dist + front_range;					// 上端
		float top_fky = dist + 1.3f;
		float top_normal = dist + 1.8199999f;
		float bottom_fky = dist - 1.3f;
		float bottom = dist - rear_range;			// 下端
		float bottom_normal = dist - 1.8199999f;

		// 領域作成
		// FRONT
		areaArray[AROUND_FRONT].Set(right_in, top, left, top_fky);
		// BACK
		areaArray[AROUND_BACK].Set(right_in, bottom_fky, left, bottom);
		// IN
		areaArray[AROUND_IN].Set(right_in_correct, top_normal, right_out_correct, bottom_normal);
		// OUT
		areaArray[AROUND_OUT].Set(left_correct, top_normal, right, bottom_normal);
		// FRONT IN
		areaArray[AROUND_FRONT_IN].Set(right_in_correct, top, right_out_correct, top_fky);
		// FRONT OUT
		areaArray[AROUND_FRONT_OUT].Set(left_correct, top, right, top_fky);
		// BACK IN
		areaArray[AROUND_BACK_IN].Set(right_in_correct, bottom_fky, right_out_correct, bottom);
		// BACK OUT
		areaArray[AROUND_BACK_OUT].Set(left_correct, bottom_fky, right, bottom);

		// レース中の馬の数
		count_buf[AROUND_NON] = GetHorseNumExcCancel();

		float x_far_buf, dist_buf;

		int horse_num = GetHorseNum();
		int frac_i = 0;
		float front_back_range = 0f;
		for (horse_i = 0; horse_i < horse_num; horse_i++)
		{
			if ((horse_i == horse_no) || isCancel(horse_i))
			{
				continue;
			}

			// 対象となる馬の情報を取得
			x_far_buf = m_inHorseMove.GetX_far(horse_i);
			dist_buf = m_inHorseMove.GetDist(horse_i);

			// 対象とする馬がレンジ外に出ていないか判定
			front_back_range = x_far - x_far_buf;
			if (front_back_range >= 0)
			{
				if (Mathf.Abs(front_back_range) >= in_range)
				{
					continue;
				}
			}
			else
			{
				if (Mathf.Abs(front_back_range) >= out_range)
				{
					continue;
				}
			}

			// 対象とする馬がレンジ外に出ていないか判定
			front_back_range = dist - dist_buf;
			if (front_back_range >= 0)
			{
				if (Mathf.Abs(front_back_range) >= rear_range)
				{
					continue;
				}
			}
			else
			{
				if (Mathf.Abs(front_back_range) >= front_range)
				{
					continue;
				}
			}

			// 座標から馬がどの領域に属しているかを探索
			for (area_i = 0; area_i < area_tbl_num; area_i++)
			{
				// 設定されている領域を参照
				frac_i = area_index_tbl[area_i];

				// 左=xが小さい
				if ((areaArray[frac_i].top < dist_buf)
					|| (dist_buf < areaArray[frac_i].bottom)
					|| (x_far_buf < areaArray[frac_i].left)
					|| (areaArray[frac_i].right < x_far_buf))
				{
					// 判定外
					continue;
				}

				// 領域内の馬の数をカウント
				count_buf[frac_i]++;

				// 自分がどの領域にいるかを覚えている
				area_buf[horse_i] = frac_i;

				// 自分以外の馬の数を足しこんだ領域情報から自分の数を引く
				count_buf[AROUND_NON]--;
				break;

			}
		}
	}

	/// <summary>
	/// Gives the zone test order, and so the priority among overlapping zones. AROUND_NON is left
	/// out, so slot 0 is never set or tested.
	/// </summary>
	private static int[] area_index_tbl = { AROUND_FRONT, AROUND_BACK,
		AROUND_IN, AROUND_OUT,
		AROUND_FRONT_IN, AROUND_FRONT_OUT,
		AROUND_BACK_IN, AROUND_BACK_OUT };
	private static int area_tbl_num = area_index_tbl.Length;
	/// <summary>
	/// Indexed by AROUND_* zone.
	/// </summary>
	public static int[] count_buf = null;
	/// <summary>
	/// Indexed by horse slot and holds the zone that GetAroundInfo placed that horse in.
	/// </summary>
	public static int[] area_buf = null;
	public const int AROUND_NON = 0;			// 存在しないゾーン
	public const int AROUND_FRONT = 1;		// 手前ゾーン
	public const int AROUND_BACK = 2;			// 後ろゾーン
	public const int AROUND_IN = 3;			// インゾーン
	public const int AROUND_OUT = 4;			// アウトゾーン
	public const int AROUND_FRONT_IN = 5;		// 手前インゾーン
	public const int AROUND_FRONT_OUT = 6;	// 手前アウトゾーン
	public const int AROUND_BACK_IN = 7;		// 後ろインゾーン
	public const int AROUND_BACK_OUT = 8;		// 後ろアウトゾーン
	public const int AROUND_NUM = 9;
	const float LIGHT_ROUGH_RANGE = 1.8f;
	const float ROUGH_RANGE = 2.6f;
	const float AREA_WIDTH = 0.50049996f;              // 内と或る度のＭＥＣＨＡ値が含まれる領域の幅
	const float AREA_WIDTH_CORRECT = 0.4186f;     // 内と或る度のＭＥＣＨＡ値が含まれる領域の幅（初期位置の判定用）
	/**
	 *	開催競馬場に対応するコースＩＤオフセットを返す
	 * @param rt_id	競馬場ＩＤ
	 */
	public int GetCrsIDOffset(int rt_id)
	{
		// The accepted IDs 0..51 match the IDs that GetRaceTrackType lists.
		Assertion.Assert((0 <= rt_id) && (rt_id < 52));
		int offset = KeibajyoTable.GET_KJ_CRS_OFFSET(rt_id);
		return offset;
	}

   /**
	*	２馬間のバ身差を計算して返す。
	* @param horse_no_1	馬番
	* @param horse_no_2 馬番
	*/
	public float GetBasinDiff(int horse_no_1, int horse_no_2)
	{
		float distance_1 = CHorseMove.Instance().GetDist(horse_no_1);
		float distance_2 = CHorseMove.Instance().GetDist(horse_no_2);

		// Taking the absolute value makes the argument order irrelevant. Example: distances 100
		// and 103.64 give 3.64 / 1.82 = 2.0. The same 1.82 is the half-length of the in and out
		// zones in GetAroundInfo.
		float distance_diff = Math.Abs(distance_1 - distance_2);

		float basinDiff = distance_diff / 1.8199999f;
		return basinDiff;

	}

	/** 　通常 or 疲 or 通常２　だったら return true */
	public bool isNowMotNormalRide(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);
		int iNowArmMot = m_inTeData.GetRaceJkyArmMotIndex(horse_no);
		
		// True only when base and arm indices are equal and are 0, 1 or 2. Mixed pairs such as
		// base 0 with arm 1 are false.
		if ((iNowBaseMot == 0 && iNowArmMot == 0) || (iNowBaseMot == 1 && iNowArmMot == 1) || (iNowBaseMot == 2 && iNowArmMot == 2))
			return true;
		
		return false;
	}

	/** 抑えＳ だったら return true */
	public bool isNowMotOsaeS(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (iNowBaseMot == 7)
			return true;

		return false;
	}

	/** 抑えＬ だったら return true */
	public bool isNowMotOsaeL(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (iNowBaseMot == 8)
			return true;

		return false;
	}

	/** 右Lひき だったら return true */
	public bool isNowMotRightLPull(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (iNowBaseMot == 3)
			return true;

		return false;
	}

	/** 左Lひき だったら return true */
	public bool isNowMotLeftLPull(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (iNowBaseMot == 4)
			return true;

		return false;
	}

	/** しごき * だったら return true */
	public bool isNowMotShigoki(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		// Membership is decided by Define.isInside over the range bounded by the two named
		// motions, so changing the motion numbering changes what matches.
		if (Define.isInside(iNowBaseMot, (int)BelnelinCGMot.Horse.SH_RE_START3, (int)BelnelinCGMot.Horse.SH_RE_SANDBACK))
			return true;

		return false;
	}

	/** しごきＬ だったら return true */
	public bool isNowMotShigokiL(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (Define.isInside(iNowBaseMot, (int)BelnelinCGMot.Horse.SH_RE_LEFTHANDLE, (int)BelnelinCGMot.Horse.SH_RE_SANDBACK))
			return true;

		return false;
	}

	/** むち を使用してるmotionだったら return true */
	public bool isNowMotWhip(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (Define.isInside(iNowBaseMot, (int)BelnelinCGMot.Horse.SH_RE_WHIP_SLOW, (int)BelnelinCGMot.Horse.SH_RE_PUCH_NORMAL2))
			return true;

		return false;
	}

	/** むち chenging */
	public bool isNowMotWhipCng(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (Define.isInside(iNowBaseMot, (int)BelnelinCGMot.Horse.SH_RE_CHANGE_SLOW, (int)BelnelinCGMot.Horse.SH_RE_CHANGE_PUCH))
			return true;

		return false;
	}

	/** 右Yore抑え motionだったら return true */
	public bool isNowMotRightYorePull(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (iNowBaseMot == (int)BelnelinCGMot.Horse.SH_RE_RIGHTHANDYORE)
			return true;

		return false;
	}

	/** 左Yore抑え motionだったら return true */
	public bool isNowMotLeftYorePull(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);

		if (iNowBaseMot == (int)BelnelinCGMot.Horse.SH_RE_LEFTHANDYORE)
			return true;

		return false;
	}

	/** 右手抑え（強め）motionだったら return true */
	public bool isNowMotRightSPull(int horse_no)
	{
		
		// Looks only at the arm motion. Any of the seven listed arm indices counts.
		int iNowArmMot = m_inTeData.GetRaceJkyArmMotIndex(horse_no);
			
		if ((iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_RIGHT_S1) || (iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_RIGHT_EH) || (iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_RIGHT_PH) ||
			(iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_RIGHT_EX1) || (iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_RIGHT_PX1) || (iNowArmMot == (int)BelnelinCGMot.Arm.CG_S_RE_OSAE_RIGHT_S1) ||	(iNowArmMot == (int)BelnelinCGMot.Arm.CG_S_RE_OSAE_RIGHT_PX1))
			return true;

		return false;
	}

	/** 左手抑え（強め）motionだったら return true */
	public bool isNowMotLeftSPull(int horse_no)
	{

		int iNowArmMot = m_inTeData.GetRaceJkyArmMotIndex(horse_no);

		if ((iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_LEFT_S1) || (iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_LEFT_EH) || (iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_LEFT_PH) ||
			(iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_LEFT_EX1) || (iNowArmMot == (int)BelnelinCGMot.Arm.RE_OSAE_LEFT_PX1) || (iNowArmMot == (int)BelnelinCGMot.Arm.CG_S_RE_OSAE_LEFT_S1) || (iNowArmMot == (int)BelnelinCGMot.Arm.CG_S_RE_OSAE_LEFT_PX1))
			return true;

		return false;
	}

	/**  guts だったら return true */
	public bool isNowMotGuts(int horse_no)
	{
		int iNowBaseMot = m_inTeData.GetRaceJkyBaseMotIndex(horse_no);
		// Only the base motion index is tested, against this fixed list of twelve values.
		if (iNowBaseMot == 42 ||
			iNowBaseMot == 44 ||
			iNowBaseMot == 45 ||
			iNowBaseMot == 47 ||
			iNowBaseMot == 50 ||
			iNowBaseMot == 53 ||
			iNowBaseMot == 58 ||
			iNowBaseMot == 60 ||
			iNowBaseMot == 61 ||
			iNowBaseMot == 63 ||
			iNowBaseMot == 66 ||
			iNowBaseMot == 69)
			{
				return true;
			}
		return false;
	}

	/*
	* 着順に対応するレース馬番号を取得する。
	* @param rank		着順
	*/
	public int GetHorseNoFromFinalRank(int rank)
	{
		// Ranks are checked as 0..17. Returns the first non-cancelled slot with that final rank,
		// or asserts and returns -1 when none has it.
		Assertion.Assert((rank >= 0) && (rank < 18));
		for(int i = 0;i < GetHorseNum();i++)
		{
			if (isCancel(i))
			{
				continue;
			}
			if (rank == m_inInitData.GetResultRank(i))
			{
				return i;
			}
		}
		Assertion.Assert(false);
		return -1;
	}
	/** 対象馬が上がり時計ベストかどうかを返す。
	 * @param horse_no 馬番
	 */
	public bool isLast3FTimeBest(int horse_no)
	{
		CProcessUnit processUnit = CProcessUnit.Instance();
		float time = processUnit.Get3F_Time(horse_no);
		// Strictly faster times only: a tie still lets both horses count as best. Cancelled horses
		// are ignored.
		for (int i=0; i<GetHorseNum(); ++i)
		{
			if (isCancel(i))
			{
				continue;
			}
			// 自分はスキップ
			if (horse_no == i)
			{
				continue;
			}
			if (processUnit.Get3F_Time(i) < time)
			{
				return false;
			}
		}
		return true;
	}
	public int GetHorseNoFromRank(int rank)
	{
		Assertion.Assert((rank >= 0) && (rank < 18));
		for(int i = 0;i < GetHorseNum();i++)
		{
			if (isCancel(i))
			{
				continue;
			}
			// Uses the live rank from CHorseMove rather than the final result. A miss returns -1
			// without asserting, so callers must check for it.
			if (rank == CHorseMove.Instance().GetRank(i))
			{
				return i;
			}
		}
		// 該当馬が見つからないことがあるため、ここでは assert しない
		return -1;
	}


}
