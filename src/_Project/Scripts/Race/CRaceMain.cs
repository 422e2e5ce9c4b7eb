/*
 * Runs one horse race from setup to the result screen as a singleton that gathers the other race
 * subsystems. The constructor rolls a per-horse condition code, seeds odds and popularity, and
 * stores three checkpoint distances. MainOnFrame then steps every subsystem in fixed sub-steps
 * each frame and moves m_inGene.raceState from the goal through replay or photo, then the winning
 * or losing run, then the result. Along the way it ranks the horses, measures finishing margins,
 * scores a player technique point in WinFive races, and passes payouts and growth inputs to
 * CRsBelnelinData and CRideGrowth. Destroy must be called before a new race so that Instance
 * builds fresh state.
 */
using UnityEngine;

internal class CRaceMain
{
	private const double RESULT_TRANS_WAIT_TIME = 2.0;

	private const double WINNING_RUN_TIME = 12.0;

	private const double LOSE_RUN_TIME = 6.0;

	private const float PLAYER_GOAL_AFTER_DELAY_TIME = 3f;

	private const int TechniqueRank1Min = 0;

	private const int TechniqueRank1Max = 500;

	private const int TechniqueRank2Min = 0;

	private const int TechniqueRank2Max = 100;

	private const int TechniqueRank3Min = 0;

	private const int TechniqueRank3Max = 100;

	private const int TechniqueRank4Min = 0;

	private const int TechniqueRank4Max = 100;

	private const int TechniqueRank5Min = 0;

	private const int TechniqueRank5Max = 100;

	private static CRaceMain pInstance = null;

	private CRsRaceInitData m_inInitData;

	private CRsBelnelinData m_inTeData;

	private CGeneralPurpose m_inGene;

	private CAbility m_inAbility;

	private CActionStatus m_inActionStatus;

	private CCamRace m_inCamRace;

	private CComThink m_inComThink;

	private CDisturbance m_inDisturbance;

	private CHorseCondition m_inHorseCondition;

	private CHorseMove m_inHorseMove;

	private CHorseRender m_inHorseRender;

	private CHorseSpeed m_inHorseSpeed;

	private CHorseTegotae m_inHorseTegotae;

	private CItidori m_inItidori;

	private CMotionMain m_inMotionMain;

	private CMotionStatus m_inMotionStatus;

	private CInput m_inInput;

	private COdds m_inOdds;

	private CPace m_inPace;

	private CPathData m_inPathData;

	private CProcessUnit m_inProcessUnit;

	private CRaceHelp m_inRaceHelp;

	private CRevolution m_inRevolution;

	private CRideGrading m_inRideGrading;

	private CRideGrowth m_inRideGrowth = null;

	private CSound m_inSound;

	private CStart m_inStart;

	private CTime m_inTime;

	private double m_dRaceRunEndTime = 0.0;

	/// <summary>
	/// Finish margin category per horse number, filled by CalcGoalLead; the first-place horse keeps
	/// _TIME. Arrays here hold 18 slots indexed by horse number.
	/// </summary>
	private RaceEnum.GOAL_READ[] m_eGoalLead = new RaceEnum.GOAL_READ[18];

	/// <summary>
	/// Finish margin in the numeric units chosen by CalcGoalLead for each horse; 0 for the winner.
	/// </summary>
	private float[] m_fBasinDiff = new float[18];

	/// <summary>
	/// Seconds since the player crossed the line, capped at 3 so ProcGoal stops adding once the
	/// wait has passed.
	/// </summary>
	private float m_fGoalAfterTime = 0f;

	/// <summary>
	/// Condition code per horse chosen in DecidePdkCond, in the range 0 to 6; 7 is only used inside
	/// that method to mean not chosen yet.
	/// </summary>
	private int[] m_ePdkCond = new int[18];

	/// <summary>
	/// Makes sure the RaceFinish UI is created only once, on the first frame the player has a goal
	/// time.
	/// </summary>
	private bool m_bFinishCall = false;

	/// <summary>
	/// Order matters: DecidePdkCond and InitTipster read m_inInitData and m_inGene, so both are
	/// fetched first.
	/// </summary>
	private CRaceMain()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		DecidePdkCond();
		SetPdkCondParaCorrect();
		InitTipster();
		m_inAbility = CAbility.Instance();
		m_inActionStatus = CActionStatus.Instance();
		m_inCamRace = CCamRace.Instance();
		m_inComThink = CComThink.Instance();
		m_inDisturbance = CDisturbance.Instance();
		m_inHorseCondition = CHorseCondition.Instance();
		m_inHorseMove = CHorseMove.Instance();
		m_inHorseRender = CHorseRender.Instance();
		m_inHorseSpeed = CHorseSpeed.Instance();
		m_inHorseTegotae = CHorseTegotae.Instance();
		m_inItidori = CItidori.Instance();
		m_inMotionMain = CMotionMain.Instance();
		m_inMotionStatus = CMotionStatus.Instance();
		m_inInput = CInput.Instance();
		m_inOdds = COdds.Instance();
		// Odds are reset, then given the popularity order held by CRaceCore before any payout is
		// read.
		m_inOdds.Init();
		m_inOdds.InitPopularity();
		int[] popularity = CRaceCore.GetPopularity();
		m_inOdds.SetPopularity(popularity);
		m_inPace = CPace.Instance();
		m_inPathData = CPathData.Instance();
		m_inProcessUnit = CProcessUnit.Instance();
		m_inRaceHelp = CRaceHelp.Instance();
		m_inRevolution = CRevolution.Instance();
		m_inRideGrading = CRideGrading.Instance();
		m_inRideGrowth = new CRideGrowth();
		m_inSound = CSound.Instance();
		m_inStart = CStart.Instance();
		m_inTime = CTime.Instance();
		// Only non-cancelled horses start at _TIME with a zero margin; cancelled slots keep the
		// array defaults.
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (!m_inGene.isCancel(i))
			{
				m_eGoalLead[i] = RaceEnum.GOAL_READ._TIME;
				m_fBasinDiff[i] = 0f;
			}
		}
		m_dRaceRunEndTime = 0.0;
		// Each checkpoint is stored as the distance from the start, i.e. race distance minus the
		// remaining distance; for example 2000 m with a 400 m straight puts checkpoint 2 at 1600.
		float dist = m_inInitData.GetDist();
		m_inTeData.SetCheckPointDist(0, dist - m_inGene.GetBackStretchDist());
		m_inTeData.SetCheckPointDist(1, dist - m_inGene.Get3CornerDist());
		m_inTeData.SetCheckPointDist(2, dist - m_inGene.GetStraightDist());
	}

	/// <summary>
	/// Destroys the subsystems fetched in the constructor except CRsRaceInitData, CRsBelnelinData,
	/// CGeneralPurpose, CDisturbance, CPace and CRaceHelp, which outlive this object; the owned
	/// CRideGrowth is simply released.
	/// </summary>
	public void OnDestroy()
	{
		CAbility.Destroy();
		CActionStatus.Destroy();
		CCamRace.Destroy();
		CComThink.Destroy();
		CHorseCondition.Destroy();
		CHorseMove.Destroy();
		CHorseRender.Destroy();
		CHorseSpeed.Destroy();
		CHorseTegotae.Destroy();
		CItidori.Destroy();
		CMotionMain.Destroy();
		CMotionStatus.Destroy();
		CInput.Destroy();
		COdds.Destroy();
		CPathData.Destroy();
		CProcessUnit.Destroy();
		CRevolution.Destroy();
		CRideGrading.Destroy();
		m_inRideGrowth = null;
		CSound.Destroy();
		CStart.Destroy();
		CTime.Destroy();
	}

	public static CRaceMain Instance()
	{
		if (pInstance == null)
		{
			pInstance = new CRaceMain();
		}
		return pInstance;
	}

	public CRideGrowth GetRideGrowth()
	{
		return m_inRideGrowth;
	}

	/// <summary>
	/// Clears pInstance even when it was already null, so the next Instance call builds a new race.
	/// </summary>
	public static void Destroy()
	{
		if (pInstance != null)
		{
			pInstance.OnDestroy();
		}
		pInstance = null;
	}

	/// <summary>
	/// Picks one condition code per horse through up to three rolls tested in order: fight, then
	/// harmony, then patience, each weighed against stability. The first roll that passes decides
	/// the code, and a horse passing none gets 2. The result is written to both m_ePdkCond and
	/// CGeneralPurpose.
	/// </summary>
	private void DecidePdkCond()
	{
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (m_inGene.isCancel(i))
			{
				continue;
			}
			m_ePdkCond[i] = 7;
			int fight = m_inInitData.getHorseAtt(i).fight;
			int stability = m_inInitData.getHorseAtt(i).stability;
			// Values go through LimitRange to 0..100 before use, so each rate below runs from 0 to
			// 20.
			fight = Define.LimitRange(fight, 0, 100);
			stability = Define.LimitRange(stability, 0, 100);
			// Example: fight 80 and stability 40 give (80 + 60) / 10 = 14 passed to PerCheck; a
			// passing roll then uses PerCheck(20) to choose between code 4 and code 3.
			float fightRate = (float)(fight + (100 - stability)) / 10f;
			if (Define.PerCheck(fightRate))
			{
				if (Define.PerCheck(20f))
				{
					m_ePdkCond[i] = 4;
				}
				else
				{
					m_ePdkCond[i] = 3;
				}
			}
			// Runs only if the fight roll left the sentinel 7. Low harmony and low stability both
			// raise the rate; a pass gives 6 or 5.
			if (m_ePdkCond[i] == 7)
			{
				int harmony = m_inInitData.getHorseAtt(i).harmony;
				harmony = Define.LimitRange(harmony, 0, 100);
				float harmonyRate = (float)(100 - harmony + (100 - stability)) / 10f;
				if (Define.PerCheck(harmonyRate))
				{
					if (Define.PerCheck(20f))
					{
						m_ePdkCond[i] = 6;
					}
					else
					{
						m_ePdkCond[i] = 5;
					}
				}
			}
			// A patience roll in the same form as the harmony roll; a pass gives 0 or 1.
			if (m_ePdkCond[i] == 7)
			{
				int patience = m_inInitData.getHorseAtt(i).patience;
				patience = Define.LimitRange(patience, 0, 100);
				float patienceRate = (float)(100 - patience + (100 - stability)) / 10f;
				if (Define.PerCheck(patienceRate))
				{
					if (Define.PerCheck(20f))
					{
						m_ePdkCond[i] = 0;
					}
					else
					{
						m_ePdkCond[i] = 1;
					}
				}
			}
			if (m_ePdkCond[i] == 7)
			{
				m_ePdkCond[i] = 2;
			}
			m_inGene.SetPdkCond(i, m_ePdkCond[i]);
		}
	}

	private void SetPdkCondParaCorrect()
	{
	}

	/// <summary>
	/// Builds three scores per horse, each the race handicap value plus half of speed, harmony or
	/// fight. For example, raceFH 50 with speed 80 scores 90. Each column is then exchange-sorted
	/// in descending order, with horse numbers moved alongside. Cancelled horses keep score 0 and
	/// are skipped as the front slot of a pass.
	/// </summary>
	private void InitTipster()
	{
		float[,] tipScore = new float[18, 3];
		int[,] tipHorseNo = new int[18, 3];
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (!m_inGene.isCancel(i))
			{
				float raceFH = m_inInitData.getHorseAtt(i).freeHandy.raceFH;
				int speed = m_inInitData.getHorseAtt(i).speed;
				int harmony = m_inInitData.getHorseAtt(i).harmony;
				int fight = m_inInitData.getHorseAtt(i).fight;
				tipScore[i, 0] = raceFH + (float)speed * 0.5f;
				tipScore[i, 1] = raceFH + (float)harmony * 0.5f;
				tipScore[i, 2] = raceFH + (float)fight * 0.5f;
				tipHorseNo[i, 0] = i;
				tipHorseNo[i, 1] = i;
				tipHorseNo[i, 2] = i;
			}
		}
		for (int j = 0; j < m_inGene.GetHorseNum() - 1; j++)
		{
			if (m_inGene.isCancel(j))
			{
				continue;
			}
			// Scans from the last slot down to just after j and swaps any higher score forward, so
			// slot j ends with the highest remaining score in each column.
			for (int other = m_inGene.GetHorseNum() - 1; other > j; other--)
			{
				for (int k = 0; k < 3; k++)
				{
					if (tipScore[other, k] > tipScore[j, k])
					{
						float tmpScore = tipScore[other, k];
						tipScore[other, k] = tipScore[j, k];
						tipScore[j, k] = tmpScore;
						int tmpHorseNo = tipHorseNo[other, k];
						tipHorseNo[other, k] = tipHorseNo[j, k];
						tipHorseNo[j, k] = tmpHorseNo;
					}
				}
			}
		}
	}

	/// <summary>
	/// Input, time and fence updates run once per frame. The simulation block runs Get30FPS_Cnt
	/// times, so a slow frame catches up with several steps. State changes follow the steps so they
	/// see the latest goal times.
	/// </summary>
	public void MainOnFrame()
	{
		m_inTime.MainOnFrame();
		m_inPathData.TempFenceMainOnFrame();
		m_inInput.MainOnFrame();
		for (int i = 0; i < m_inTime.Get30FPS_Cnt(); i++)
		{
			m_inProcessUnit.MainOnFrame();
			m_inItidori.MainOnFrame();
			m_inComThink.MainOnFrame();
			m_inStart.MainOnFrame();
			// Status, ability, condition, speed, pace and grading logic only advance while racing
			// or after the goal; movement, sound and rendering run in every state.
			if (m_inGene.isRace() || m_inGene.isGoaled())
			{
				m_inActionStatus.MainOnFrame();
				m_inMotionStatus.MainOnFrame();
				m_inAbility.MainOnFrame();
				m_inHorseCondition.MainOnFrame();
				m_inHorseTegotae.MainOnFrame();
				m_inHorseSpeed.MainOnFrame();
				m_inPace.MainOnFrame();
				m_inRideGrading.MainOnFrame();
			}
			m_inHorseMove.MainOnFrame();
			m_inSound.MainOnFrame();
			m_inRaceHelp.MainOnFrame();
			m_inDisturbance.MainOnFrame();
			m_inHorseRender.MainOnFrame();
			m_inRevolution.MainOnFrame();
			m_inMotionMain.MainOnFrame();
		}
		m_inCamRace.MainOnFrame();
		m_inTeData.SetSoundData(m_inSound.GetSoundData());
		// ProcGoal may set FINISHED this frame. The goal block below depends on isGoaled, and
		// CalcGoalLead must run before isReplayGo because isPhotoGo reads m_eGoalLead.
		ProcGoal();
		if (m_inGene.isGoaled())
		{
			CalcGoalLead();
			if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.IsWinFiveRace())
			{
				CalculationOfWinFive();
			}
			// isReplayGo also sets reserverState to PHOTO when the margin to second place is
			// close, so after the replay ends SetReserveState can move on to the photo state.
			if (isReplayGo())
			{
				Debug.Log((object)"m_inGene.raceState = Define.RaceState.REPLAY");
				m_inGene.raceState = Define.RaceState.REPLAY;
			}
			else
			{
				m_inGene.raceState = Define.RaceState.LOSE_RUN;
			}
		}
		// When the replay ends, a reserved state takes priority. Without one, only a winning
		// player moves to WINNING_RUN; otherwise raceState stays unchanged here.
		if (m_inHorseMove.isReplayEnd() && m_inGene.isReplay())
		{
			if (m_inGene.isReserveState())
			{
				m_inGene.SetReserveState();
			}
			else if (isPlayerRankFirst())
			{
				m_inGene.raceState = Define.RaceState.WINNING_RUN;
			}
		}
		if (m_inHorseMove.isPhotoEnd() && m_inGene.isPhoto())
		{
			if (isPlayerRankFirst())
			{
				m_inGene.raceState = Define.RaceState.WINNING_RUN;
			}
			else
			{
				m_inGene.raceState = Define.RaceState.LOSE_RUN;
			}
		}
		// Both run-end checks write the payout and growth data before switching to RESULT, so the
		// result screen finds it ready.
		if (isLoseRunEnd())
		{
			SetResultDataForBelnelinData();
			m_inGene.raceState = Define.RaceState.RESULT;
		}
		if (isWinningRunEnd())
		{
			SetResultDataForBelnelinData();
			m_inGene.raceState = Define.RaceState.RESULT;
		}
	}

	/// <summary>
	/// Loads the RaceFinish prefab for the current orientation and attaches it under the race UI
	/// parent; if the prefab, CRaceCore or its UI is missing, the object is not parented.
	/// </summary>
	private void CreateRaceFinish(int player_no)
	{
		RacePerformance racePerformance = RacePerformance.Create("Prefab/RaceUI/" + CRaceUI.GetOrientationPath() + "/RaceFinish");
		if (racePerformance != null && CRaceCore.GetInstance() != null && CRaceCore.GetInstance().GetRaceUI() != null)
		{
			UnityEngine.GameObject parentObject = CRaceCore.GetInstance().GetRaceUI().GetParentObject();
			RacePerformance.Initialize(racePerformance, parentObject);
		}
	}

	/// <summary>
	/// Scores the player's WinFive result. The rank point comes straight from the rank table. The
	/// technique point depends on win or loss: a winner earns from the margin to second place minus
	/// the handicap gap, and a loser from the handicap gap to the winner minus the summed margins
	/// of the horses ahead. A popularity bonus is then added, and the sum is clamped to the rank's
	/// range.
	/// </summary>
	private void CalculationOfWinFive()
	{
		if (SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null || CRsRaceInitData.Instance() == null)
		{
			Assertion.Assert(false);
		}
		else
		{
			CRsRaceInitData initData = CRsRaceInitData.Instance();
			GameInfo gameInformation = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			UserInfo targetUserInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
			int playerID = initData.GetPlayerID();
			int resultRank = initData.GetResultRank(playerID);
			WinFiveSettingsTable winFiveSettings = gameInformation.WinFiveData.WinFiveSettings;
			WinFiveRankPointTable winFiveRankPoint = gameInformation.WinFiveData.WinFiveRankPoint;
			int rankPoint = winFiveRankPoint.GetPoint(resultRank);
			targetUserInfo.SetRankPoint(rankPoint);
			int[] techniqueMin = new int[4]
			{
				0,
				0,
				0,
				0
			};
			int[] techniqueMax = new int[4]
			{
				500,
				100,
				100,
				100
			};
			int minPoint = 0;
			int maxPoint = 100;
			// Ranks 0 to 3 (first to fourth) take bounds from the arrays, so a win may reach 500;
			// lower finishes stay within 0..100.
			if (0 <= resultRank && resultRank <= 3)
			{
				minPoint = techniqueMin[resultRank];
				maxPoint = techniqueMax[resultRank];
			}
			CGeneralPurpose gene = CGeneralPurpose.Instance();
			int winnerHorseNo = gene.GetHorseNoFromRank(0);
			int fhDiff = 0;
			int techniquePoint = 0;
			if (resultRank == 0)
			{
				int secondHorseNo = gene.GetHorseNoFromRank(1);
				float goalBasinDiff = m_inTeData.GetGoalBasinDiff(secondHorseNo);
				gameInformation.SetBasinDiff(goalBasinDiff);
				Debug.Log((object)("fGoalBasinDiff[2]:" + goalBasinDiff));
				int playerFH = winFiveSettings.GetFH(gameInformation.GetDataID(), playerID + 1);
				int secondFH = winFiveSettings.GetFH(gameInformation.GetDataID(), secondHorseNo + 1);
				fhDiff = playerFH - secondFH;
				gameInformation.SetFHDiff(fhDiff);
				// Example win: second-place margin 1.5 gives 150, and FH 60 versus 55 gives fhDiff
				// 5, so (150 - 5) / 2 = 72 with integer division.
				techniquePoint = ((int)(goalBasinDiff * 100f) - fhDiff) / 2;
			}
			else
			{
				int divisor = 5;
				if (1 <= resultRank && resultRank <= 3)
				{
					int[] divisors = new int[4]
					{
						5,
						5,
						5,
						5
					};
					divisor = divisors[resultRank];
				}
				int winnerFH = winFiveSettings.GetFH(gameInformation.GetDataID(), winnerHorseNo + 1);
				int playerFH = winFiveSettings.GetFH(gameInformation.GetDataID(), playerID + 1);
				fhDiff = winnerFH - playerFH;
				gameInformation.SetFHDiff(fhDiff);
				// Sums the margins of ranks 1 up to the player's own rank, each being a gap to the
				// horse in front, so the total is the distance back from the winner.
				float totalBasinDiff = 0f;
				int rankCount = resultRank;
				// With resultRank 18 the count drops to 17, so the loop reads ranks 1 to 17 only.
				if (resultRank == 18)
				{
					rankCount--;
				}
				for (int i = 0; i < rankCount; i++)
				{
					int rankHorseNo = gene.GetHorseNoFromRank(i + 1);
					float rankBasinDiff = m_inTeData.GetGoalBasinDiff(rankHorseNo);
					totalBasinDiff += rankBasinDiff;
					Debug.Log((object)("fGoalBasinDiff:" + rankBasinDiff));
				}
				gameInformation.SetBasinDiff(totalBasinDiff);
				// Example third place: FH 70 versus 60 gives fhDiff 10, and margins 1 + 0.5 give
				// 75, so (10 - 75) / 5 = -13, which the next clamp raises to 0.
				techniquePoint = (fhDiff - (int)(totalBasinDiff * 50f)) / divisor;
			}
			techniquePoint = System.Math.Max(techniquePoint, minPoint);
			// Adds 5 points for each place finished better than the user's popularity; e.g.
			// popularity 5 at third (rank 2) gives (5 - 3) * 5 = 10. The minimum is applied again
			// because a worse finish makes the bonus negative.
			techniquePoint += (WinFiveRaceConnector.userPopularity - (resultRank + 1)) * 5;
			techniquePoint = System.Math.Max(techniquePoint, minPoint);
			techniquePoint = System.Math.Min(techniquePoint, maxPoint);
			Debug.Log((object)("last point:" + techniquePoint));
			targetUserInfo.SetTechniquePoint(techniquePoint);
		}
	}

	/// <summary>
	/// Runs only while racing. A goal time of -1 means a horse has not finished. After the player
	/// finishes, it waits at least 3 seconds and until every non-cancelled horse has a time. In
	/// that one frame it stores times and speeds, assigns ranks, records grading and growth data,
	/// and sets FINISHED.
	/// </summary>
	private void ProcGoal()
	{
		if (!m_inGene.isRace())
		{
			return;
		}
		int playerID = m_inInitData.GetPlayerID();
		if (!(m_inProcessUnit.GetGoalTime(playerID) == -1f))
		{
			if (!m_bFinishCall)
			{
				CreateRaceFinish(playerID);
				m_bFinishCall = true;
			}
			m_fGoalAfterTime += UnityEngine.Time.deltaTime;
			if (!(m_fGoalAfterTime < 3f))
			{
				m_fGoalAfterTime = 3f;
				for (int i = 0; i < m_inGene.GetHorseNum(); i++)
				{
					if (!m_inGene.isCancel(i) && m_inProcessUnit.GetGoalTime(i) == -1f)
					{
						return;
					}
				}
				for (int j = 0; j < m_inGene.GetHorseNum(); j++)
				{
					if (!m_inGene.isCancel(j))
					{
						m_inInitData.SetResultTime(j, m_inProcessUnit.GetGoalTime(j));
						m_inInitData.SetGoalSpeed(j, (int)CHorseSpeed.Instance().GetRealSpd(j));
					}
				}
				float bestTime = 0f;
				int bestHorse = 0;
				int bestSpeed = 0;
				// Selection ranking: each pass takes the first unranked horse, looks for a faster
				// unranked one, and breaks equal times by the higher goal speed. GetResultRank
				// must already be -1 for unranked horses, or the pass skips them.
				int rank = 0;
				while (rank < m_inGene.GetHorseNumExcCancel())
				{
					if (m_inInitData.GetResultRank(bestHorse) != -1)
					{
						bestHorse++;
						continue;
					}
					bestTime = m_inInitData.GetResultTime(bestHorse);
					bestSpeed = m_inInitData.GetGoalSpeed(bestHorse);
					for (int k = bestHorse + 1; k < m_inGene.GetHorseNumExcCancel(); k++)
					{
						if (m_inInitData.GetResultRank(k) != -1)
						{
							continue;
						}
						if (m_inInitData.GetResultTime(k) < bestTime)
						{
							bestTime = m_inInitData.GetResultTime(k);
							bestSpeed = m_inInitData.GetGoalSpeed(k);
							bestHorse = k;
						}
						else if (m_inInitData.GetResultTime(k) == bestTime)
						{
							if (bestSpeed < m_inInitData.GetGoalSpeed(k))
							{
								bestTime = m_inInitData.GetResultTime(k);
								bestSpeed = m_inInitData.GetGoalSpeed(k);
								bestHorse = k;
							}
						}
					}
					m_inInitData.SetResultRank(bestHorse, rank);
					rank++;
					// Restarts the scan from horse 0 so the next pass finds the first horse that
					// is still unranked.
					bestHorse = 0;
				}
				for (int l = 0; l < m_inGene.GetHorseNum(); l++)
				{
					if (!m_inGene.isCancel(l))
					{
						int totalGradePoint = CRideGrading.GetTotalGradePoint(l);
						m_inTeData.SetRideGradingPoint(l, totalGradePoint);
					}
				}
				SetRideGrowthData();
				m_inGene.raceState = Define.RaceState.FINISHED;
			}
		}
	}

	/// <summary>
	/// Converts each finisher's time gap to the horse one rank ahead into a margin category and
	/// numeric margin. Results go to both the local arrays and CRsBelnelinData, where
	/// CalculationOfWinFive later reads them.
	/// </summary>
	private void CalcGoalLead()
	{
		for (int i = 0; i < m_inGene.GetHorseNum(); i++)
		{
			if (m_inGene.isCancel(i))
			{
				continue;
			}
			if (m_inInitData.GetResultRank(i) == 0)
			{
				m_eGoalLead[i] = RaceEnum.GOAL_READ._TIME;
				m_fBasinDiff[i] = 0f;
			}
			else
			{
				RaceEnum.GOAL_READ goalRead = RaceEnum.GOAL_READ._TIME;
				float basinDiff = 0f;
				int rank = m_inInitData.GetResultRank(i);
				float resultTime = m_inInitData.GetResultTime(i);
				int goalSpeed = m_inInitData.GetGoalSpeed(i);
				int prevHorse = -1;
				for (int j = 0; j < m_inGene.GetHorseNum(); j++)
				{
					if (m_inGene.isCancel(j))
					{
						continue;
					}
					if (m_inInitData.GetResultRank(j) == rank - 1)
					{
						prevHorse = j;
					}
				}
				float prevResultTime = m_inInitData.GetResultTime(prevHorse);
				float timeDiff = resultTime - prevResultTime;
				// The goal speed is divided by 100 before conversion. Example: speed 6000 gives
				// 3600 / 60 / 1000 = 0.06 s per metre, so oneLength is 0.06 × 1.82 = 0.1092 s and
				// halfLength is 0.0546 s.
				float secPerMeter = 3600f / ((float)goalSpeed / 100f) / 1000f;
				float oneLength = secPerMeter * 1.82f;
				float halfLength = oneLength / 2f;
				// Thresholds are tested from smallest to largest, and the first one at or above
				// the gap wins; in the example, a 0.01 s gap is under 0.01365 s and gives _NOSE
				// with 0.125.
				if (halfLength * 0.25f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._NOSE;
					basinDiff = 0.125f;
				}
				else if (halfLength * 0.5f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._HEAD;
					basinDiff = 0.25f;
				}
				else if (halfLength * 0.75f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._NECK;
					basinDiff = 0.375f;
				}
				else if (halfLength >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._1_2;
					basinDiff = 0.5f;
				}
				else if (oneLength * 0.75f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._3_4;
					basinDiff = 0.75f;
				}
				else if (oneLength >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._1;
					basinDiff = 1f;
				}
				else if (oneLength * 1.25f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._1and1_4;
					basinDiff = 1.25f;
				}
				else if (oneLength * 1.5f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._1and1_2;
					basinDiff = 1.5f;
				}
				else if (oneLength * 1.75f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._1and3_4;
					basinDiff = 1.75f;
				}
				else if (oneLength * 2f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._2;
					basinDiff = 2f;
				}
				else if (oneLength * 2.5f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._2and1_2;
					basinDiff = 2.5f;
				}
				else if (oneLength * 3f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._3;
					basinDiff = 3f;
				}
				else if (oneLength * 3.5f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._3and1_2;
					basinDiff = 3.5f;
				}
				else if (oneLength * 4f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._4;
					basinDiff = 4f;
				}
				else if (oneLength * 5f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._5;
					basinDiff = 5f;
				}
				else if (oneLength * 6f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._6;
					basinDiff = 6f;
				}
				else if (oneLength * 7f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._7;
					basinDiff = 7f;
				}
				else if (oneLength * 8f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._8;
					basinDiff = 8f;
				}
				else if (oneLength * 9f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._9;
					basinDiff = 9f;
				}
				else if (oneLength * 10f >= timeDiff)
				{
					goalRead = RaceEnum.GOAL_READ._10;
					basinDiff = 10f;
				}
				else
				{
					goalRead = RaceEnum.GOAL_READ._BIG_DIFF;
					basinDiff = 10f;
				}
				m_fBasinDiff[i] = basinDiff;
				m_eGoalLead[i] = goalRead;
			}
			m_inTeData.SetGoalBasinDiff(i, m_fBasinDiff[i]);
			m_inTeData.SetGoalRead(i, m_eGoalLead[i]);
		}
	}

	/// <summary>
	/// Packs the player's race statistics into a RideGrowthData record for CRsBelnelinData. It must
	/// run after ranking in ProcGoal because it reads final counts and conditions.
	/// </summary>
	private void SetRideGrowthData()
	{
		int playerID = m_inInitData.GetPlayerID();
		RideGrowthData rideGrowthData = new RideGrowthData();
		rideGrowthData.iRandVal = Define.Rand(100);
		rideGrowthData.fNow3FTime = m_inProcessUnit.Get3F_Time(playerID);
		rideGrowthData.chEntryNum = (char)m_inGene.GetHorseNumExcCancel();
		rideGrowthData.chHandicapNumFrom3Corner = (char)(m_inRideGrading.GetCornerHandicapCnt(playerID) + m_inRideGrading.GetStraightHandicapCnt(playerID));
		rideGrowthData.shStartAngle = (short)m_inStart.GetDiffNeedleAngle();
		rideGrowthData.fMaxSlope = CHorseRender.Instance().GetMaxSlope(playerID);
		rideGrowthData.bRoughLose = m_inHorseCondition.isRoughLoseOnce(playerID);
		rideGrowthData.chBadConditionCnt = (char)(m_inHorseCondition.GetKakariCnt(playerID) * 2 + m_inHorseCondition.GetYarukinasiCnt(playerID) * 2);
		rideGrowthData.shCompDist = (short)m_inHorseMove.GetCompDistRest300m(playerID);
		rideGrowthData.chCondOnGoal = (char)m_inHorseCondition.GetNowCond(playerID);
		// An empty distance of -1 is stored as 0; any other value becomes the race distance minus
		// it, e.g. 2000 - 1600 = 400.
		if (m_inHorseTegotae.GetEmptyDist(playerID) == -1f)
		{
			rideGrowthData.shTegotaeEmptyDist = 0;
		}
		else
		{
			rideGrowthData.shTegotaeEmptyDist = (short)(m_inInitData.GetDist() - m_inHorseTegotae.GetEmptyDist(playerID));
		}
		rideGrowthData.fMaxCurve = CHorseRender.Instance().GetMaxCurve(playerID);
		rideGrowthData.chYoreNum = (char)m_inHorseCondition.GetYoreNum(playerID);
		rideGrowthData.chPopularity = (char)m_inOdds.GetPopularity(playerID);
		for (int i = 0; i < 9; i++)
		{
			rideGrowthData.iAbiID[i] = (int)m_inInitData.GetAbiID(playerID, i);
			if (m_inAbility.isAbiGrow(playerID, i))
			{
				rideGrowthData.bAbiGrow[i] = true;
			}
			else
			{
				rideGrowthData.bAbiGrow[i] = false;
			}
		}
		// The range checks run only when Debug.isDebugBuild is false. The bounds are: 3F time
		// 0..99.9, entries 1..18, start angle 0..180, comp distance 0..810, goal condition up to
		// character code 50 ('2'), and popularity up to 17.
		if (!Debug.isDebugBuild)
		{
			if (rideGrowthData.fNow3FTime < 0f || 99.9f < rideGrowthData.fNow3FTime)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.chEntryNum < 1 || 18 < rideGrowthData.chEntryNum)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.chHandicapNumFrom3Corner < 0)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.shStartAngle < 0 || 180 < rideGrowthData.shStartAngle)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.chBadConditionCnt < 0)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.shCompDist < 0 || 810 < rideGrowthData.shCompDist)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.chCondOnGoal < 0 || '2' < rideGrowthData.chCondOnGoal)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.shTegotaeEmptyDist < -1 || 4000 < rideGrowthData.shTegotaeEmptyDist)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.chYoreNum < 0)
			{
				Assertion.Assert(false);
			}
			if (rideGrowthData.chPopularity < 0 || '\u0011' < rideGrowthData.chPopularity)
			{
				Assertion.Assert(false);
			}
		}
		m_inTeData.SetRideGrowthData(rideGrowthData);
	}

	/// <summary>
	/// Returns true when a photo check is due, and then also reserves PHOTO, or when the player won
	/// outright; otherwise the caller moves to LOSE_RUN.
	/// </summary>
	private bool isReplayGo()
	{
		bool result = false;
		if (isPhotoGo())
		{
			m_inGene.reserverState = Define.RaceState.PHOTO;
			result = true;
		}
		else
		{
			int playerID = m_inInitData.GetPlayerID();
			int resultRank = m_inInitData.GetResultRank(playerID);
			if (resultRank == 0)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// A photo is due only when second place finished within a neck (_NOSE, _HEAD or _NECK) and the
	/// player is first or second.
	/// </summary>
	private bool isPhotoGo()
	{
		bool result = false;
		int secondHorseNo = m_inGene.GetHorseNoFromFinalRank(1);
		if (m_eGoalLead[secondHorseNo] == RaceEnum.GOAL_READ._NOSE || m_eGoalLead[secondHorseNo] == RaceEnum.GOAL_READ._HEAD || m_eGoalLead[secondHorseNo] == RaceEnum.GOAL_READ._NECK)
		{
			int playerID = m_inInitData.GetPlayerID();
			int resultRank = m_inInitData.GetResultRank(playerID);
			if (resultRank == 0 || resultRank == 1)
			{
				result = true;
			}
		}
		return result;
	}

	private bool isPlayerRankFirst()
	{
		int playerID = m_inInitData.GetPlayerID();
		int resultRank = m_inInitData.GetResultRank(playerID);
		if (resultRank == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds frame time to m_dRaceRunEndTime, which isWinningRunEnd shares. After 2 seconds
	/// (RESULT_TRANS_WAIT_TIME) a tap ends the run early. Otherwise the BGM stop starts at 5.5 s,
	/// and the run ends at 6 s (LOSE_RUN_TIME).
	/// </summary>
	private bool isLoseRunEnd()
	{
		if (!m_inGene.isLoseRun())
		{
			return false;
		}
		m_dRaceRunEndTime += m_inTime.GetFrameTime();
		if (2.0 < m_dRaceRunEndTime && m_inInput != null)
		{
			CInput.INPUT input = m_inInput.GetInput();
			if (input == CInput.INPUT.TAP)
			{
				GRSPSoundPlayer.StopBGM(0.5f);
				return true;
			}
		}
		if (5.5 <= m_dRaceRunEndTime)
		{
			GRSPSoundPlayer.StopBGM(0.5f);
		}
		if (6.0 <= m_dRaceRunEndTime)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same timing as isLoseRunEnd, but over 12 seconds (WINNING_RUN_TIME), with the BGM stop from
	/// 11.5 s.
	/// </summary>
	private bool isWinningRunEnd()
	{
		if (!m_inGene.isWinningRun())
		{
			return false;
		}
		m_dRaceRunEndTime += m_inTime.GetFrameTime();
		if (2.0 < m_dRaceRunEndTime && m_inInput != null)
		{
			CInput.INPUT input = m_inInput.GetInput();
			if (input == CInput.INPUT.TAP)
			{
				GRSPSoundPlayer.StopBGM(0.5f);
				return true;
			}
		}
		if (11.5 <= m_dRaceRunEndTime)
		{
			GRSPSoundPlayer.StopBGM(0.5f);
		}
		if (12.0 <= m_dRaceRunEndTime)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Turns the final top three into payouts for CRsBelnelinData, then builds server and race
	/// records for CRideGrowth.Init. It relies on final ranks, so it runs only when a run ends.
	/// </summary>
	private void SetResultDataForBelnelinData()
	{
		int playerID = m_inInitData.GetPlayerID();
		int firstHorseNo = m_inGene.GetHorseNoFromFinalRank(0);
		int secondHorseNo = m_inGene.GetHorseNoFromFinalRank(1);
		int thirdHorseNo = m_inGene.GetHorseNoFromFinalRank(2);
		int horseNum = m_inGene.GetHorseNum();
		int firstWakuNo = m_inGene.GetWakuNo(firstHorseNo, horseNum);
		int secondWakuNo = m_inGene.GetWakuNo(secondHorseNo, horseNum);
		// Odds are scaled by 100 and truncated, and later floored to a multiple of 10 by /10*10;
		// e.g. 3.47 becomes 347 and then 340.
		int oddsWin = (int)(m_inOdds.GetOddsWin(firstHorseNo) * 100f);
		int[] oddsShow = new int[3];
		int oddsBracketQuinella = (int)(m_inOdds.GetOddsBracketQuinella(firstWakuNo, secondWakuNo) * 100f);
		int oddsQuinella = (int)(m_inOdds.GetOddsQuinella(firstHorseNo, secondHorseNo) * 100f);
		int oddsExacta = (int)(m_inOdds.GetOddsExacta(firstHorseNo, secondHorseNo) * 100f);
		int[] oddsQuinellaPlace = new int[3];
		int oddsTrio = (int)(m_inOdds.GetOddsTrio(firstHorseNo, secondHorseNo, thirdHorseNo) * 100f);
		int oddsTrifecta = (int)(m_inOdds.GetOddsTrifecta(firstHorseNo, secondHorseNo, thirdHorseNo) * 100f);
		// Sorts the top three horse numbers in ascending order so show payouts are stored by horse
		// number, each looked up with that horse's finishing rank.
		int[] sortedHorseNo = new int[3]
		{
			firstHorseNo,
			secondHorseNo,
			thirdHorseNo
		};
		for (int i = 0; i < 2; i++)
		{
			for (int j = i + 1; j < 3; j++)
			{
				if (sortedHorseNo[i] > sortedHorseNo[j])
				{
					int tmpHorseNo = sortedHorseNo[i];
					sortedHorseNo[i] = sortedHorseNo[j];
					sortedHorseNo[j] = tmpHorseNo;
				}
			}
		}
		for (int k = 0; k < 3; k++)
		{
			oddsShow[k] = (int)(m_inOdds.GetOddsShow(m_inInitData.GetResultRank(sortedHorseNo[k]), firstHorseNo, secondHorseNo, thirdHorseNo) * 100f);
		}
		// Place-quinella payouts cover the three rank pairs: first with second, first with third,
		// and second with third.
		oddsQuinellaPlace[0] = (int)(m_inOdds.GetOddsQuinellaPlace(0, 1, firstHorseNo, secondHorseNo, thirdHorseNo) * 100f);
		oddsQuinellaPlace[1] = (int)(m_inOdds.GetOddsQuinellaPlace(0, 2, firstHorseNo, secondHorseNo, thirdHorseNo) * 100f);
		oddsQuinellaPlace[2] = (int)(m_inOdds.GetOddsQuinellaPlace(1, 2, firstHorseNo, secondHorseNo, thirdHorseNo) * 100f);
		m_inTeData.SetDiviWin(oddsWin / 10 * 10);
		m_inTeData.SetDiviBracketQuinella(oddsBracketQuinella / 10 * 10);
		m_inTeData.SetDiviQuinella(oddsQuinella / 10 * 10);
		m_inTeData.SetDiviExacta(oddsExacta / 10 * 10);
		m_inTeData.SetDiviTrio(oddsTrio / 10 * 10);
		m_inTeData.SetDiviTrifecta(oddsTrifecta / 10 * 10);
		for (int l = 0; l < 3; l++)
		{
			m_inTeData.SetDiviShow(l, oddsShow[l] / 10 * 10);
			m_inTeData.SetDiviQuinellaPlace(l, oddsQuinellaPlace[l] / 10 * 10);
		}
		m_inRideGrading.SetGradeContents();
		ServerData serverData = new ServerData();
		// The nine parameter slots follow this fixed order, and every slot gets the same base
		// growth value of 200.
		serverData.iNowPara[0] = m_inInitData.getHorseAtt(playerID).speed;
		serverData.iNowPara[1] = m_inInitData.getHorseAtt(playerID).tenacity;
		serverData.iNowPara[2] = m_inInitData.getHorseAtt(playerID).accel;
		serverData.iNowPara[3] = m_inInitData.getHorseAtt(playerID).dash;
		serverData.iNowPara[4] = m_inInitData.getHorseAtt(playerID).power;
		serverData.iNowPara[5] = m_inInitData.getHorseAtt(playerID).harmony;
		serverData.iNowPara[6] = m_inInitData.getHorseAtt(playerID).fight;
		serverData.iNowPara[7] = m_inInitData.getHorseAtt(playerID).patience;
		serverData.iNowPara[8] = m_inInitData.getHorseAtt(playerID).stability;
		for (int m = 0; m < 9; m++)
		{
			serverData.iBaseGrowVal[m] = 200;
		}
		serverData.iHealthy = m_inInitData.getHorseAtt(playerID).toughness;
		serverData.iGradingPoint = CRideGrading.GetTotalGradePoint(playerID);
		// Previous 3F time and race distance are fixed at 35 and 2000 rather than read from any
		// race data.
		serverData.fBefore3FTime = 35f;
		serverData.iBeforeRaceDist = 2000;
		serverData.iNowRaceDist = (int)m_inInitData.GetDist();
		serverData.iCheckPoint1Rank = m_inInitData.Get2CornerRank(playerID);
		serverData.iCheckPoint2Rank = m_inInitData.Get3CornerRank(playerID);
		serverData.iResultRank = m_inInitData.GetResultRank(playerID);
		RaceData raceData = new RaceData();
		raceData.iRandVal = Define.Rand(100);
		raceData.fNow3FTime = m_inProcessUnit.Get3F_Time(playerID);
		raceData.chEntryNum = (char)m_inGene.GetHorseNumExcCancel();
		raceData.chHandicapNumFrom3Corner = (char)(m_inRideGrading.GetCornerHandicapCnt(playerID) + m_inRideGrading.GetStraightHandicapCnt(playerID));
		raceData.shStartAngle = (short)m_inStart.GetDiffNeedleAngle();
		raceData.fMaxSlope = CHorseRender.Instance().GetMaxSlope(playerID);
		raceData.bRoughLose = m_inHorseCondition.isRoughLoseOnce(playerID);
		raceData.chBadConditionCnt = (char)(m_inHorseCondition.GetKakariCnt(playerID) * 2 + m_inHorseCondition.GetYarukinasiCnt(playerID) * 2);
		raceData.shCompDist = (short)m_inHorseMove.GetCompDistRest300m(playerID);
		raceData.chCondOnGoal = (char)m_inHorseCondition.GetNowCond(playerID);
		// Unlike SetRideGrowthData, this stores the raw empty distance, so -1 stays -1 here.
		raceData.shTegotaeEmptyDist = (short)m_inHorseTegotae.GetEmptyDist(playerID);
		raceData.fMaxCurve = CHorseRender.Instance().GetMaxCurve(playerID);
		raceData.chYoreNum = (char)m_inHorseCondition.GetYoreNum(playerID);
		raceData.chPopularity = (char)m_inOdds.GetPopularity(playerID);
		for (int n = 0; n < 9; n++)
		{
			raceData.iAbiID[n] = (int)m_inInitData.GetAbiID(playerID, n);
			if (m_inAbility.isAbiGrow(playerID, n))
			{
				raceData.bAbiGrow[n] = true;
			}
			else
			{
				raceData.bAbiGrow[n] = false;
			}
		}
		m_inRideGrowth.Init(serverData, raceData);
	}
}
