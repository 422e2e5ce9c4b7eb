/*
 * Per-frame timing singleton. Each MainOnFrame call reads Unity's frame delta and turns it into
 * whole 60 Hz and 30 Hz tick counts, keeping the leftover time between calls. It keeps a rolling
 * average of recent frame times and adds the delta to race timers chosen by CGeneralPurpose state.
 * Other code reads the results through the getters after the frame update.
 */
using UnityEngine;

class CTime
{
  public const int BACKUP_NUM = 20;//表示アニメの10倍
  public const double CHEAT_FRAME_DIFF = 5.0; //IncStart直前の差

  //static
  static CTime pInstance = null;

  //instance variable
  CGeneralPurpose m_inGene = null;
  double m_dFrameTime = 0.0;
  double m_dRealTimeAll = 0.0;
  double m_dRealTimeInGate = 0.0;
  double m_dRealTimeIncStart = 0.0;
  /// <summary>
  /// One accumulated time per horse_no, so horse_no must be 0–17.
  /// </summary>
  double[] m_dRealTimeExcStart = new double[18];
  double m_dAveFrameTime = 0.0;
  /// <summary>
  /// Ring buffer of the last BACKUP_NUM frame times, written at m_iBackupCnt % BACKUP_NUM and used
  /// to compute m_dAveFrameTime.
  /// </summary>
  double[] m_dBackupFrameTime = new double[BACKUP_NUM];
  int m_iBackupCnt = 0;
  int m_i60FPS_Cnt = 0;
  int m_i30FPS_Cnt = 0;
  double m_d60FPS_Time = 0.0;
  double m_d30FPS_Time = 0.0;
  bool m_bGomiValMeasure = false;

  CTime()
  {
    m_inGene = CGeneralPurpose.Instance();
    m_dFrameTime = 0.0;
    m_dRealTimeAll = 0.0;
    m_dRealTimeInGate = 0.0;
    m_dRealTimeIncStart = 0.0;
    m_dAveFrameTime = 0.0;
    m_iBackupCnt = 0;
    m_i60FPS_Cnt = 0;
    m_i30FPS_Cnt = 0;
    m_d60FPS_Time = 0.0;
    m_d30FPS_Time = 0.0;
    m_bGomiValMeasure = false;
    for (int i = 0; i < BACKUP_NUM; i++)
    {
      m_dBackupFrameTime[i] = 0.0;
    }
    for (int i = 0; i < 18; i++)
    {
      m_dRealTimeExcStart[i] = 0.0;
    }
  }
  public double GetFrameTime()
  {
    return m_dFrameTime;
  }
  public double GetRealTimeAll()
  {
    return m_dRealTimeAll;
  }
  public double GetRealTimeInGate()
  {
    return m_dRealTimeInGate;
  }
  public double GetRealTimeIncStart()
  {
    return m_dRealTimeIncStart;
  }
  public double GetRealTimeExcStart(int horse_no)
  {
    return m_dRealTimeExcStart[horse_no];
  }
  public double GetAveFrameTime()
  {
    return m_dAveFrameTime;
  }
  public int Get60FPS_Cnt()
  {
    return m_i60FPS_Cnt;
  }
  public int Get30FPS_Cnt()
  {
    return m_i30FPS_Cnt;
  }
  public void OnDestroy()
  {
  }
  public static CTime Instance()
  {
    // Created lazily on first use; Destroy clears it so the next Instance call builds fresh zeroed
    // timers.
    if (pInstance == null) { pInstance = new CTime(); }
    return pInstance;
  }
  public static void Destroy()
  {
    if (pInstance != null) { pInstance.OnDestroy(); }
    pInstance = null;
  }
  public void MainOnFrame()
  {
    //FPS値を得る
    float fDeltaTime = Time.deltaTime;
    // A NaN delta becomes 0, so that frame adds nothing to any timer.
    if (double.IsNaN(fDeltaTime))//2017/7/18
    {
      m_dFrameTime = 0.0;
    }
    else
    {
      m_dFrameTime = (double)fDeltaTime;
    }

    //最初のゴミ値は捨てる
    if (!m_bGomiValMeasure)
    {
      m_bGomiValMeasure = true;
      m_dFrameTime = 1.0 / 60.0;//＝0.01666666666666667
      return;
    }

    //チート対策
    bool bCheating = false;
    // The spike check runs only while m_dRealTimeIncStart is still zero. Once it flags a frame,
    // each loop below adds at most one tick and leaves the surplus in the accumulator for later
    // frames.
    if (m_dRealTimeIncStart == 0.0 && 0 < m_iBackupCnt)
    {
      bCheating = (m_dFrameTime >= m_dAveFrameTime * CHEAT_FRAME_DIFF);//5倍
    }
    //モーション用カウント取得
    m_i60FPS_Cnt = 0;
    m_i30FPS_Cnt = 0;
    m_d60FPS_Time += m_dFrameTime;//加算する
    m_d30FPS_Time += m_dFrameTime;//加算する
    // With a delta of 0.05 and no leftover, this yields 3 ticks at 60 Hz, and the 30 Hz loop
    // yields 1 tick with about 0.0167 carried over.
    while (true)
    {
      if (m_d60FPS_Time < 1.0/60.0) { break; }
      m_d60FPS_Time -= 1.0/60.0;
      m_i60FPS_Cnt++;
      if (bCheating){ break; }
    }
    while (true)
    {
      if (m_d30FPS_Time < 1.0/30.0) { break; }
      m_d30FPS_Time -= 1.0/30.0;
      m_i30FPS_Cnt++;
      if (bCheating){ break; }
    }
    //FPS値を平均化する
    m_dBackupFrameTime[m_iBackupCnt % BACKUP_NUM] = m_dFrameTime;
    m_iBackupCnt++;
    m_dAveFrameTime = GetFrameTimeAve();
    //時間加算(過走中のみ)
    m_dRealTimeAll += m_dFrameTime;
    // Only the total real time advances until isGateToGoaled is true.
    if (!m_inGene.isGateToGoaled()) { return; }
    if (0 < m_inGene.GetStartCount())
    {
      m_dRealTimeInGate += m_dFrameTime;
    }
    else
    {
      m_dRealTimeIncStart += m_dFrameTime;
      for (int i = 0; i < m_inGene.GetHorseNum(); i++)
      {
        if (m_inGene.isCancel(i)) { continue; }
        if (CMotionMain.Instance().isStartMotEnd(i))
        {
          m_dRealTimeExcStart[i] += m_dFrameTime;
        }
      }
    }

  }
  double GetFrameTimeAve()
  {
    double dAve = 0.0;//返却する変数
    int iLoopCnt = 0;
    double dTime = 0.0;
    if (BACKUP_NUM > m_iBackupCnt)
    {
      iLoopCnt = m_iBackupCnt;
    }
    else
    {
      iLoopCnt = BACKUP_NUM;
    }
    for (int i = 0; i < iLoopCnt; i++)
    {
      dTime += m_dBackupFrameTime[i];
    }
    // The caller has already incremented m_iBackupCnt, so iLoopCnt is at least 1 and the division
    // never uses zero.
    dAve = dTime / (double)iLoopCnt;
    return dAve;
  }
}
