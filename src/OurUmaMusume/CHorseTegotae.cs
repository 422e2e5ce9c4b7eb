/// <summary>
/// Tracks a per-horse tegotae value for one race. The value starts at a base interpolated from race
/// distance and ground, plus a per-horse correction. On each metered frame it loses a speed-rate
/// deduction, a condition and rough-track deduction and a habit deduction, and gains a position
/// bonus; on every frame it also gains the ability effect and is clamped to 0..5000000. The
/// constructor reads other singletons, so those must already describe the current race before the
/// first Instance() call. MainOnFrame also advances the player's meter percentage and copies it
/// into the Belnelin data. Running totals of each adjustment are kept per horse and exposed through
/// getters.
/// </summary>
internal class CHorseTegotae {
    public const int BEST_SPD_DEC = 1000;
    /// <summary>
    /// Deduction GetInfDec adds on a metered frame while the horse's current condition is STRESS.
    /// </summary>
    private const int STRESS_DEC = 50;
    private const int KAKARI_DEC = 300;
    private const int YARUKINASI_DEC = 300;
    /// <summary>
    /// Added once to the player's value when the revolution status is GO; m_bRevoBonusFlg keeps it
    /// from repeating for this instance.
    /// </summary>
    private const int REVO_BONUS_TEGOTAE = 30000;
    private CRsRaceInitData m_inInitData;
    private CRsBelnelinData m_inTeData;
    private CGeneralPurpose m_inGene;
    private CHorseCondition m_inHorseCondition;
    private CItidori m_inItidori;
    private CProcessUnit m_inProcessUnit;
    /// <summary>
    /// Player's meter percentage, kept within 0..100 by GetMeterPer and starting from
    /// InitTegotaeGage.
    /// </summary>
    private float m_fMeterPer;
    /// <summary>
    /// Set when the meter first reaches 100 and never cleared, so isMaxRender stays true for the
    /// rest of this instance.
    /// </summary>
    private bool m_bMaxRenderFlg;
    private bool m_bRevoBonusFlg;
    /// <summary>
    /// Per-horse arrays are indexed by horse number and hold 18 entries, so GetHorseNum must not
    /// exceed 18.
    /// </summary>
    private int[] m_iTegotae = new int[18];
    /// <summary>
    /// Distance at which the horse was first seen with a value of zero or less on a metered frame;
    /// -1 means that has not happened yet.
    /// </summary>
    private float[] m_fEmptyDist = new float[18];
    private int[] m_iAbiEff = new int[18];
    private int[] m_iAbiEffTotal = new int[100];
    /// <summary>
    /// Speed-rate deduction from the latest metered frame only, unlike the running totals below it.
    /// </summary>
    private int[] m_iNowTegotaeDec = new int[18];
    /// <summary>
    /// Per-horse speed-rate limits from InitTegotaeDec: _1 is used while the value is above 500000,
    /// _2 while it is between 0 and 500000.
    /// </summary>
    private int[] m_iLimitSpdDec_1 = new int[18];
    private int[] m_iLimitSpdDec_2 = new int[18];
    private int[] m_iSpdRateDec = new int[18];
    private int[] m_iStressDec = new int[18];
    private int[] m_iKakariDec = new int[18];
    private int[] m_iYarukinasiDec = new int[18];
    private int[] m_iRoughDec = new int[18];
    private int[] m_iHitDec = new int[18];
    private int[] m_iItidoriDec = new int[18];
    private int[] m_iItidoriBonus = new int[18];
    private float[] m_ShikakeLimitSpdRestDist = new float[18];
    private float[] m_ShikakeLimitSpdBestSpart = new float[18];
    /// <summary>
    /// Rows are indexed by ground info, columns by 200-unit steps of race distance beyond
    /// BEST_SPD_DEC.
    /// </summary>
    private int[,] m_iBaseTegotaeTbl = new int[2, 16];
    /// <summary>
    /// Indexed by GetPdkCond; entry 7 is never assigned and keeps the array default of 0.
    /// </summary>
    private int[] m_iBaseCorrectTbl = new int[8];
    private int[] m_iLimitSpdDecTbl1 = new int[16];
    private int[] m_iLimitSpdDecTbl2 = new int[16];
    private int[] m_iItidoriBonusTbl = new int[4];
    /// <summary>
    /// InitTbl must run before InitTegotae and InitTegotaeDec because both read the tables.
    /// Cancelled horses are skipped, so their slots keep array defaults (0), not the -1 markers.
    /// </summary>
    private CHorseTegotae() {
        m_inInitData = CRsRaceInitData.Instance();
        m_inTeData = CRsBelnelinData.Instance();
        m_inGene = CGeneralPurpose.Instance();
        m_inHorseCondition = CHorseCondition.Instance();
        m_inItidori = CItidori.Instance();
        m_inProcessUnit = CProcessUnit.Instance();
        InitTbl();
        InitTegotae();
        for (int a = 0; a < m_inGene.GetHorseNum(); a++) {
            if (m_inGene.isCancel(a)) {
                continue;
            }
            m_fEmptyDist[a] = -1f;
            m_iAbiEff[a] = 0;
            m_iAbiEffTotal[a] = 0;
            m_iNowTegotaeDec[a] = 0;
            InitTegotaeDec(a);
            m_iSpdRateDec[a] = 0;
            m_iStressDec[a] = 0;
            m_iKakariDec[a] = 0;
            m_iYarukinasiDec[a] = 0;
            m_iRoughDec[a] = 0;
            m_iHitDec[a] = 0;
            m_iItidoriDec[a] = 0;
            m_iItidoriBonus[a] = 0;
            m_ShikakeLimitSpdRestDist[a] = -1f;
            m_ShikakeLimitSpdBestSpart[a] = -1f;
        }
        InitTegotaeGage();
        m_bMaxRenderFlg = false;
        m_bRevoBonusFlg = false;
    }
    /// <summary>
    /// Cleared by Destroy so the next Instance call rebuilds every table and value from the race
    /// data current at that time.
    /// </summary>
    private static CHorseTegotae pInstance = null;

    public int GetTegotae(int horse_no) {
        return m_iTegotae[horse_no];
    }

    public int GetRoughTegotaeDec(int horse_no) {
        return m_iRoughDec[horse_no];
    }

    public void SetTegotae(int horse_no, int tegotae) {
        m_iTegotae[horse_no] = tegotae;
    }

    public int GetSpdRateTegotaeDec(int horse_no) {
        return m_iSpdRateDec[horse_no];
    }

    public float GetEmptyDist(int horse_no) {
        return m_fEmptyDist[horse_no];
    }

    public int GetNowTegotaeDec(int horse_no) {
        return m_iNowTegotaeDec[horse_no];
    }

    public int GetLimitSpdDec1(int horse_no) {
        return m_iLimitSpdDec_1[horse_no];
    }

    public int GetLimitSpdDec2(int horse_no) {
        return m_iLimitSpdDec_2[horse_no];
    }

    public int GetStressDec(int horse_no) {
        return m_iStressDec[horse_no];
    }

    public int GetKakariDec(int horse_no) {
        return m_iKakariDec[horse_no];
    }

    public int GetYarukinasiDec(int horse_no) {
        return m_iYarukinasiDec[horse_no];
    }

    public int GetHitDec(int horse_no) {
        return m_iHitDec[horse_no];
    }

    public bool isMaxRender() {
        return m_bMaxRenderFlg;
    }

    public int GetAbiEffTotal(int horse_no) {
        return m_iAbiEffTotal[horse_no];
    }

    public int GetItidoriDecTotal(int horse_no) {
        return m_iItidoriDec[horse_no];
    }

    public int GetItidoriBonusTotal(int horse_no) {
        return m_iItidoriBonus[horse_no];
    }

    public void SetAbiEff(int horse_no, int tegotae) {
        m_iAbiEff[horse_no] = tegotae;
    }

    public void OnDestroy() {
    }

    /// <summary>
    /// Lazily creates the single instance; the first call fixes all starting values.
    /// </summary>
    public static CHorseTegotae Instance() {
        if (pInstance == null) {
            pInstance = new CHorseTegotae();
        }
        return pInstance;
    }

    public static void Destroy() {
        if (pInstance != null) {
            pInstance.OnDestroy();
        }
        pInstance = null;
    }

    /// <summary>
    /// LimitSpdDecTbl1 is flat, while LimitSpdDecTbl2 falls by 20 per step up to index 8 and by 10
    /// per step after that. The ItidoriBonusTbl index is the integer value of CItidori.Itidori.
    /// </summary>
    private void InitTbl() {
        m_iBaseTegotaeTbl[0, 0] = 1000000;
        m_iBaseTegotaeTbl[0, 1] = 1200000;
        m_iBaseTegotaeTbl[0, 2] = 1400000;
        m_iBaseTegotaeTbl[0, 3] = 1600000;
        m_iBaseTegotaeTbl[0, 4] = 1600000;
        m_iBaseTegotaeTbl[0, 5] = 1600000;
        m_iBaseTegotaeTbl[0, 6] = 1600000;
        m_iBaseTegotaeTbl[0, 7] = 1750000;
        m_iBaseTegotaeTbl[0, 8] = 1750000;
        m_iBaseTegotaeTbl[0, 9] = 1750000;
        m_iBaseTegotaeTbl[0, 10] = 1750000;
        m_iBaseTegotaeTbl[0, 11] = 1750000;
        m_iBaseTegotaeTbl[0, 12] = 1750000;
        m_iBaseTegotaeTbl[0, 13] = 1750000;
        m_iBaseTegotaeTbl[0, 14] = 1750000;
        m_iBaseTegotaeTbl[0, 15] = 1750000;
        m_iBaseTegotaeTbl[1, 0] = 1000000;
        m_iBaseTegotaeTbl[1, 1] = 1200000;
        m_iBaseTegotaeTbl[1, 2] = 1400000;
        m_iBaseTegotaeTbl[1, 3] = 1600000;
        m_iBaseTegotaeTbl[1, 4] = 1600000;
        m_iBaseTegotaeTbl[1, 5] = 1600000;
        m_iBaseTegotaeTbl[1, 6] = 1600000;
        m_iBaseTegotaeTbl[1, 7] = 1750000;
        m_iBaseTegotaeTbl[1, 8] = 1750000;
        m_iBaseTegotaeTbl[1, 9] = 1750000;
        m_iBaseTegotaeTbl[1, 10] = 1750000;
        m_iBaseTegotaeTbl[1, 11] = 1750000;
        m_iBaseTegotaeTbl[1, 12] = 1750000;
        m_iBaseTegotaeTbl[1, 13] = 1750000;
        m_iBaseTegotaeTbl[1, 14] = 1750000;
        m_iBaseTegotaeTbl[1, 15] = 1750000;
        m_iBaseCorrectTbl[0] = 0;
        m_iBaseCorrectTbl[1] = 0;
        m_iBaseCorrectTbl[2] = 0;
        m_iBaseCorrectTbl[3] = 0;
        m_iBaseCorrectTbl[4] = 0;
        m_iBaseCorrectTbl[5] = 0;
        m_iBaseCorrectTbl[6] = 0;
        m_iLimitSpdDecTbl1[0] = 1800;
        m_iLimitSpdDecTbl1[1] = 1800;
        m_iLimitSpdDecTbl1[2] = 1800;
        m_iLimitSpdDecTbl1[3] = 1800;
        m_iLimitSpdDecTbl1[4] = 1800;
        m_iLimitSpdDecTbl1[5] = 1800;
        m_iLimitSpdDecTbl1[6] = 1800;
        m_iLimitSpdDecTbl1[7] = 1800;
        m_iLimitSpdDecTbl1[8] = 1800;
        m_iLimitSpdDecTbl1[9] = 1800;
        m_iLimitSpdDecTbl1[10] = 1800;
        m_iLimitSpdDecTbl1[11] = 1800;
        m_iLimitSpdDecTbl1[12] = 1800;
        m_iLimitSpdDecTbl1[13] = 1800;
        m_iLimitSpdDecTbl1[14] = 1800;
        m_iLimitSpdDecTbl1[15] = 1800;
        m_iLimitSpdDecTbl2[0] = 1860;
        m_iLimitSpdDecTbl2[1] = 1840;
        m_iLimitSpdDecTbl2[2] = 1820;
        m_iLimitSpdDecTbl2[3] = 1800;
        m_iLimitSpdDecTbl2[4] = 1780;
        m_iLimitSpdDecTbl2[5] = 1760;
        m_iLimitSpdDecTbl2[6] = 1740;
        m_iLimitSpdDecTbl2[7] = 1720;
        m_iLimitSpdDecTbl2[8] = 1700;
        m_iLimitSpdDecTbl2[9] = 1690;
        m_iLimitSpdDecTbl2[10] = 1680;
        m_iLimitSpdDecTbl2[11] = 1670;
        m_iLimitSpdDecTbl2[12] = 1660;
        m_iLimitSpdDecTbl2[13] = 1650;
        m_iLimitSpdDecTbl2[14] = 1640;
        m_iLimitSpdDecTbl2[15] = 1630;
        m_iItidoriBonusTbl[3] = 0;
        m_iItidoriBonusTbl[2] = 0;
        m_iItidoriBonusTbl[1] = 10000;
        m_iItidoriBonusTbl[0] = 20000;
    }

    /// <summary>
    /// Must be called once per frame. Cancelled and finished horses are skipped entirely, so their
    /// values freeze.
    /// </summary>
    public void MainOnFrame() {
        for (int a = 0; a < m_inGene.GetHorseNum(); a++) {
            if (m_inGene.isCancel(a)) {
                continue;
            }
            if (m_inGene.isGoal(a)) {
                continue;
            }
            // Deductions and the bonus apply only on a horse's metered timing; the ability effect
            // and clamp below apply on every frame.
            if (m_inProcessUnit.isMeterProcessTiming(a)) {
                // Above 500000 the first limit is used, otherwise the second, so the same speed
                // costs a different amount once the value has dropped.
                if (m_iTegotae[a] > 500000) {
                    m_iTegotae[a] -= GetSpdRateDec(a, m_iLimitSpdDec_1[a]);
                    m_iTegotae[a] -= GetInfDec(a);
                    m_iTegotae[a] -= GetHabitDec(a);
                    m_iTegotae[a] += GetItidoriBonus(a);
                } else if (m_iTegotae[a] > 0) {
                    m_iTegotae[a] -= GetSpdRateDec(a, m_iLimitSpdDec_2[a]);
                    m_iTegotae[a] -= GetInfDec(a);
                    m_iTegotae[a] -= GetHabitDec(a);
                    m_iTegotae[a] += GetItidoriBonus(a);
                } else if (m_fEmptyDist[a] == -1f) {
                    m_fEmptyDist[a] = CHorseMove.Instance().GetDist(a);
                }
            }
            // m_iAbiEff is not reset here, so an effect set by SetAbiEff is added every frame
            // until it is set again, even when the value is at zero.
            m_iTegotae[a] += m_iAbiEff[a];
            m_iAbiEffTotal[a] += m_iAbiEff[a];
            // The flag is shared by all horses, but only a player horse can take the bonus.
            if (m_inGene.isPlayer(a) && CRevolution.Instance().GetRevoSta() == CRevolution.REVO_STA.GO && !m_bRevoBonusFlg) {
                m_iTegotae[a] += REVO_BONUS_TEGOTAE;
                m_bRevoBonusFlg = true;
            }
            m_iTegotae[a] = Define.LimitRange(m_iTegotae[a], 0, 5000000);
        }
        // The meter is computed after this frame's updates, so its cap uses the player's value as
        // clamped above.
        m_fMeterPer = GetMeterPer(m_fMeterPer);
        SetDataForBelnelinData();
    }

    /// <summary>
    /// Example for distance 1500: d = 2 and the remainder is 100, so a = 1400000 + (200000 / 200) *
    /// 100 = 1500000. Integer division truncates toward zero, so distances 801..999 give d = 0 with
    /// a negative remainder (900 gives 900000). When d is 16 or more, or at most -1, the first
    /// column is used. Ground info must be 0 or 1.
    /// </summary>
    private void InitTegotae() {
        int a = 0;
        int b = (int)m_inInitData.GetDist();
        int c = m_inInitData.GetGroundInfo();
        int d = (b - BEST_SPD_DEC) / 200;
        if (d < 0 || 16 <= d) {
            a = m_iBaseTegotaeTbl[c, 0];
        } else if (d == 15) {
            a = m_iBaseTegotaeTbl[c, 15];
        } else {
            int g = (b - BEST_SPD_DEC) % 200;
            int i = m_iBaseTegotaeTbl[c, d + 1] - m_iBaseTegotaeTbl[c, d];
            // The step is divided by 200 before multiplying, so any per-unit fraction is dropped.
            a = m_iBaseTegotaeTbl[c, d] + i / 200 * g;
        }
        for (int l = 0; l < m_inGene.GetHorseNum(); l++) {
            if (m_inGene.isCancel(l)) {
                continue;
            }
            m_iTegotae[l] = a;
            // A per-horse correction from GetPdkCond is added; with every table entry zero, all
            // horses start equal.
            int m = m_iBaseCorrectTbl[m_inGene.GetPdkCond(l)];
            m_iTegotae[l] += m;
        }
    }

    /// <summary>
    /// raceFH is clamped to 5250..9000 and split into 250-wide steps, giving b in 0..15. Example
    /// 5375: b = 0 and the remainder is 125, so the second limit is 1860 + (-20 * 125 / 250) = 1850
    /// and the first stays 1800. At 9000, b = 15 and no interpolation is done.
    /// </summary>
    private void InitTegotaeDec(int horse_no) {
        int a = m_inInitData.getHorseAtt(horse_no).freeHandy.raceFH;
        a = Define.LimitRange(a, 5250, 9000);
        int b = (a - 5250) / 250;
        b = Define.LimitRange(b, 0, m_iLimitSpdDecTbl1.Length - 1);
        int c = 0;
        int d = 0;
        if (b != m_iLimitSpdDecTbl1.Length - 1) {
            int g = (a - 5250) % 250;
            int i = m_iLimitSpdDecTbl1[b + 1] - m_iLimitSpdDecTbl1[b];
            int l = m_iLimitSpdDecTbl2[b + 1] - m_iLimitSpdDecTbl2[b];
            c = i * g / 250;
            d = l * g / 250;
        }
        m_iLimitSpdDec_1[horse_no] = m_iLimitSpdDecTbl1[b] + c;
        m_iLimitSpdDec_2[horse_no] = m_iLimitSpdDecTbl2[b] + d;
    }

    /// <summary>
    /// Starting meter depends on the player's GetPdkCond: it rises to 25 at 4 and falls back at 5
    /// and 6. The value 7 or any out-of-range value triggers an assertion and leaves 0.
    /// </summary>
    private void InitTegotaeGage() {
        m_fMeterPer = 0f;
        int a = m_inGene.GetPdkCond(m_inInitData.GetPlayerID());
        switch (a) {
            case 0: {
                m_fMeterPer = 0f;
                break;
            }

            case 1: {
                m_fMeterPer = 6.25f;
                break;
            }

            case 2: {
                m_fMeterPer = 12.5f;
                break;
            }

            case 3: {
                m_fMeterPer = 18.75f;
                break;
            }

            case 4: {
                m_fMeterPer = 25f;
                break;
            }

            case 5: {
                m_fMeterPer = 12.5f;
                break;
            }

            case 6: {
                m_fMeterPer = 6.25f;
                break;
            }

            case 7: {
                Assertion.Assert(false);
                break;
            }

            default: {
                Assertion.Assert(false);
                break;
            }
        }
    }

    /// <summary>
    /// Run speed is first capped at the sigoki limit. Above best speed the deduction runs from 1000
    /// up to limit_spd_dec at the limit speed; between easy and best it runs from 0 to 1000; at or
    /// below easy speed it is 0. Example: best 16, limit 18, run 17, limit_spd_dec 1800 gives 1000
    /// + 0.5 * 800 = 1400. The result is also stored as the latest deduction and added to the
    /// running total.
    /// </summary>
    private int GetSpdRateDec(int horse_no, int limit_spd_dec) {
        float a = 0f;
        float b = CHorseSpeed.Instance().GetRunSpd(horse_no);
        float c = CHorseSpeed.Instance().GetLimitSpd(horse_no);
        float d = CHorseSpeed.Instance().GetSigokiLimitSpd(horse_no);
        float g = CHorseSpeed.Instance().GetBestSpd(horse_no);
        float i = CHorseSpeed.Instance().GetEasySpd(horse_no);
        if (b > d) {
            b = d;
        }
        if (b > g) {
            a = 1000f + (b - g) / (c - g) * (limit_spd_dec - BEST_SPD_DEC);
        } else if (b > i) {
            a = (b - i) / (g - i) * 1000f;
        } else {
            a = 0f;
        }
        m_iNowTegotaeDec[horse_no] = (int)a;
        m_iSpdRateDec[horse_no] += (int)a;
        return (int)a;
    }

    /// <summary>
    /// Only one condition deduction applies per call, checked in the order STRESS, KAKARI,
    /// YARUKINASI.
    /// </summary>
    private int GetInfDec(int horse_no) {
        int a = 0;
        CHorseCondition.COND b = m_inHorseCondition.GetNowCond(horse_no);
        if (b == CHorseCondition.COND.STRESS) {
            a += STRESS_DEC;
            m_iStressDec[horse_no] += STRESS_DEC;
        } else if (b == CHorseCondition.COND.KAKARI) {
            a += 300;
            m_iKakariDec[horse_no] += 300;
        } else if (b == CHorseCondition.COND.YARUKINASI) {
            a += 300;
            m_iYarukinasiDec[horse_no] += 300;
        }
        // Rough deduction applies only inside the rough range. Example with ParaInf result 100:
        // state 2 or more gives (50 * 1.5 * 0.2) = 15, state 1 gives 10, and any other state gives
        // 0.
        if (m_inGene.isRoughRangeRun(horse_no)) {
            int c = m_inInitData.GetRaceTrackRoughState();
            int d = m_inInitData.getHorseAtt(horse_no).power;
            int g = m_inInitData.getHorseAtt(horse_no).patience;
            int i = Define.ParaInf(d, 3, g, 1);
            int l = 0;
            if (2 <= c) {
                l = (int)((150 - i) * 1.5f * 0.2f);
            } else if (c == 1) {
                l = (int)((150 - i) * 1f * 0.2f);
            }
            // The total is recorded before the ability scaling, so m_iRoughDec holds unscaled
            // amounts even though the returned deduction is scaled.
            m_iRoughDec[horse_no] += l;
            // Only the first matching ability applies; division truncates, so small amounts can
            // become 0.
            if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.AREBABA_BATU)) {
                l *= 2;
            } else if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.AREBABA_MARU)) {
                l /= 2;
            } else if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.AREBABA_MARUMARU)) {
                l /= 4;
            }
            a += l;
        }
        return a;
    }

    /// <summary>
    /// Returns 0 in the first 200 of distance run and once rest distance is 900 or less. Otherwise
    /// it uses the horse's attribute for its current itidori: 0 gives 200 / 2 = 100, 59 gives (99 -
    /// 59) / 2 = 20, and any unmatched itidori uses 99 and gives 0.
    /// </summary>
    private int GetHabitDec(int horse_no) {
        if (200f > CHorseMove.Instance().GetDist(horse_no)) {
            return 0;
        }
        if (900f >= m_inGene.GetRestDist(horse_no)) {
            return 0;
        }
        CItidori.Itidori a = m_inItidori.GetItidori(horse_no);
        int b = 0;
        switch (a) {
            case CItidori.Itidori.HEAD: {
                b = m_inInitData.getHorseAtt(horse_no).head;
                break;
            }

            case CItidori.Itidori.PRECEDE: {
                b = m_inInitData.getHorseAtt(horse_no).precede;
                break;
            }

            case CItidori.Itidori.BEHIND: {
                b = m_inInitData.getHorseAtt(horse_no).behind;
                break;
            }

            case CItidori.Itidori.TAIL: {
                b = m_inInitData.getHorseAtt(horse_no).tail;
                break;
            }

            default: {
                b = 99;
                break;
            }
        }
        int c = 0;
        if (b == 0) {
            c = 200;
        } else {
            c = 99 - b;
        }
        c /= 2;
        // Non-player horses always get 0, and that 0 is still added to the total.
        if (!m_inGene.isPlayer(horse_no)) {
            c = 0;
        }
        m_iItidoriDec[horse_no] += c;
        return c;
    }

    /// <summary>
    /// Applies only between 200 run and 700 remaining, which is why the table bonus is divided by
    /// run distance minus 900. The horse's gap to the rank-0 horse is counted in 1.82 units.
    /// Example: table 20000, run distance 2900, gap 20: 20000 / 2000 = 10 and 20 / 1.82 truncates
    /// to 10, so c = 10 * 10 / 10 = 10. The leader has no gap and gets 0.
    /// </summary>
    private int GetItidoriBonus(int horse_no) {
        if (200f > CHorseMove.Instance().GetDist(horse_no)) {
            return 0;
        }
        if (700f >= m_inGene.GetRestDist(horse_no)) {
            return 0;
        }
        CItidori.Itidori a = m_inItidori.GetItidori(horse_no);
        int b = m_iItidoriBonusTbl[(int)a];
        int c = 0;
        float d = CHorseMove.Instance().GetDist(m_inGene.GetHorseNoFromRank(0));
        float g = d - CHorseMove.Instance().GetDist(horse_no);
        if (g > 0f) {
            int i = (int)(g / 1.8199999f);
            // The per-distance share is cast to int before it is multiplied, so any fraction of it
            // is dropped.
            c = (int)(b / (m_inInitData.GetRunDist() - 200f - 700f)) * i / 10;
        }
        m_iItidoriBonus[horse_no] += c;
        return c;
    }

    /// <summary>
    /// COM horses return 0. Otherwise d = 100 * (150 - ParaInf) + 5000, so a ParaInf result of 100
    /// gives 10000. It is halved on a hit win, then scaled by the first matching ability, and
    /// tripled unless the hit condition is one of the five listed.
    /// </summary>
    private int GetHitTegotaeDec(int horse_no) {
        if (m_inGene.isCom(horse_no)) {
            return 0;
        }
        int a = m_inInitData.getHorseAtt(horse_no).power;
        int b = m_inInitData.getHorseAtt(horse_no).fight;
        int c = Define.ParaInf(a, 1, b, 1);
        int d = 100 * (150 - c) + 5000;
        if (m_inHorseCondition.isHitWin(horse_no)) {
            d /= 2;
        }
        if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.SENSAI)) {
            d *= 2;
        } else if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.GANJO)) {
            d /= 2;
        } else if (CAbility.Instance().isAbiHave(horse_no, HorseTable.ABI.HAGANE)) {
            d /= 4;
        }
        CHorseCondition.COND g = m_inHorseCondition.GetHitCond(horse_no);
        if (g != CHorseCondition.COND.COMP_WIN && g != CHorseCondition.COND.COMP_LOSE && g != CHorseCondition.COND.KIAI && g != CHorseCondition.COND.YORE_L && g != CHorseCondition.COND.YORE_S) {
            d *= 3;
        }
        m_iHitDec[horse_no] += d;
        return d;
    }

    /// <summary>
    /// Changes only on the player's metered timing. Each step adds 100 / (run distance - 800). The
    /// result is capped at the player's value as a percentage of 700000, so 350000 caps it at 50,
    /// and then at 100.
    /// </summary>
    private float GetMeterPer(float fNowPer) {
        float a = fNowPer;
        int b = m_inInitData.GetPlayerID();
        if (m_inProcessUnit.isMeterProcessTiming(b)) {
            float c = 100f / (m_inInitData.GetRunDist() - 800f);
            a = fNowPer + c;
            float d = m_iTegotae[b] / 700000f * 100f;
            a = Define.LimitRange(a, 0f, d);
            a = Define.LimitRange(a, 0f, 100f);
            if (a == 100f && !m_bMaxRenderFlg) {
                m_bMaxRenderFlg = true;
            }
        }
        return a;
    }

    /// <summary>
    /// Whip is updated only while the player's rest distance is above 800, so the last value sent
    /// before that point stays in place. The percentage is truncated to a whole number before the
    /// char cast.
    /// </summary>
    private void SetDataForBelnelinData() {
        int a = m_inInitData.GetPlayerID();
        float b = m_inGene.GetRestDist(a);
        if (800f < b) {
            m_inTeData.SetWhip((char)(ushort)m_fMeterPer);
        }
    }
}
