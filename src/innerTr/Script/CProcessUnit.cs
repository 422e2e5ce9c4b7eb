/*---------------------------------------------------------------------
	  プロセス・ユニット
---------------------------------------------------------------------*/
using UnityEngine;

//===========================================
//定義
//-------------------------------------------
class CProcessUnit{


    //コンスタンス定義
    public const float T_CONVERT_RATE_CHANGE_DIST = 800.0f;		//タイム補正等を変更する距離
    public const float MIN_T_CONVERT_RATE         = 1.5f;	    //800m以前のタイム補正定数
    public const float MIN_RATE_SPEED             = 5000.0f;     //800m以前の秒速制限
    public const float MAX_T_CONVERT_RATE         = 2.3f;	    //800m以降のタイム補正定数
    public const float MAX_RATE_SPEED             = 7000.0f;     //800m以降の秒速制限

    //非定数定義
    public const float LAST_T_CONVERT_RATE = 2.5f;  //終盤定数
    public const float LAST_RATE_ADD_NUM = 0.005f;    //終盤定数増加値

    //===========================================
    //非公開クラス変数宣言
    //-------------------------------------------
	
    //移動量補正用     
    private CRsRaceInitData m_inInitData;
    private CRsBelnelinData m_inTeData;
	private CGeneralPurpose m_inGene;

    /// <summary>
    /// Counts frames only while GetStartCount() is positive; it stops once the race clock starts.
    /// </summary>
    private int m_iGateCnt; //スタート合図からの経過時間をフレームで保存
    /// <summary>
    /// Counts every frame in the gate phase and the racing phase, so it equals m_iGateCnt plus
    /// m_iRaceCntIncStart.
    /// </summary>
    private int m_iRaceCntIncGate; //ゲート開の経過時間をフレームで保存
    private int m_iRaceCntIncStart; //スタートの経過時間をフレームで保存
    private int m_iRaceCntExcStart; //スタートの経過時間をフレームで保存
    /// <summary>
    /// Race clock in seconds. MainOnFrame advances it in steps of 0.01005, and it is the value
    /// stored into goal, lap and progress times.
    /// </summary>
    private float m_fRaceTime; //レース進行時間進行の計算結果を保存
    private int m_iRaceTimeCount; //レース進行時間算出用変数
    /// <summary>
    /// Running threshold that the frame counter is compared against; each clock step raises it by
    /// 0.3 / m_fMoveCorrect.
    /// </summary>
    private float m_fRaceTimeSecDiv100FrameTotal; //秒を100で割ったものを累計する
    /// <summary>
    /// Index of the 200 m section the leading horse last reached; -1 until the leader reaches the
    /// first boundary.
    /// </summary>
    private int m_iRaceLapCnt; //通過した先順位馬のLapタイムを記録する場所
    private float m_fTimeConvertRate;//タイム補正    
    private float m_fMoveCorrect; //補正した進行経過時間

    /// <summary>
    /// -1 means the horse has not goaled yet. SetAllGoalTime writes the entry once and never
    /// overwrites it.
    /// </summary>
    private float[] m_fGoalTime = new float[(int)Define.HORSE_ID.NUM]; //ゴールしたタイムの記録
    private float[] m_fLast3FTime = new float[(int)Define.HORSE_ID.NUM]; //3Fタイムを保存。ゴール後にしか表示しない
    /// <summary>
    /// One entry per section for the leader, plus one slot for the final stretch at goal. Each
    /// stored value is a section duration, not a cumulative time; -1 means not reached.
    /// </summary>
    private float[] m_fRaceLapTime = new float[Define.LAP_NUM + 1];
    private float[,] m_fLapTime = new float[Define.LAP_NUM + 1,(int)Define.HORSE_ID.NUM]; //通過した馬のLapタイムを記録する場所
    /// <summary>
    /// Per-horse section index computed like m_iRaceLapCnt. It stops updating once the horse goals,
    /// so afterwards it points at the last boundary the horse passed.
    /// </summary>
    private int[] m_iLapCnt = new int[(int)Define.HORSE_ID.NUM]; //Lap計算用
    /// <summary>
    /// Frames counted from the end of each horse's start motion. is24FrameProcessTiming takes it
    /// modulo 12.
    /// </summary>
    private int[] m_i24FrameCount = new int[(int)Define.HORSE_ID.NUM]; //馬ごとのスタートからの経過時間
    private float[] m_fMeterCount = new float[(int)Define.HORSE_ID.NUM]; //馬ごとの進んだ距離を保存し、何メートル進んだかの判定に使用
    /// <summary>
    /// True in a frame where m_fMeterCount advanced by one.
    /// </summary>
    private bool[] m_bMeterTimingFlg = new bool[(int)Define.HORSE_ID.NUM]; //フレーム200分の1の処理のTRUEになる

    //コンストラクタ
    private CProcessUnit()
    {
        m_inInitData = CRsRaceInitData.Instance();
        m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();

		this.m_iGateCnt = 0;
		this.m_iRaceCntIncGate = 0;
		this.m_iRaceCntIncStart = 0;
        this.m_fRaceTime      = 0;
        this.m_iRaceTimeCount = 0;
        this.m_fRaceTimeSecDiv100FrameTotal = 0;
        // Only non-cancelled horses get the -1 sentinels; entries for cancelled horses keep the
        // array default of zero.
        for( int i = 0 ; i < this.m_inGene.GetHorseNum() ; ++i ) {
            if( this.m_inGene.isCancel(i) ) { continue; }
            this.m_fGoalTime[i] = -1;
            this.m_fLast3FTime[i] = -1;
            this.m_i24FrameCount[i] = 0;
            this.m_fMeterCount[i] = 0;
            this.m_bMeterTimingFlg[i] = true;//最初は必ず処理を行うのでＴＲＵＥ
            this.m_iLapCnt[i] = -1;
            for( int j = 0 ; j <= Define.LAP_NUM ; ++j ) {
                this.m_fLapTime[j,i] = -1;
            }
        }
        for (int j = 0; j <= Define.LAP_NUM; ++j)
        {
            this.m_fRaceLapTime[j] = -1;
        }
        this.m_iRaceLapCnt = -1;
        this.m_fTimeConvertRate		= MIN_T_CONVERT_RATE;
        // Gives 1.5 * 6.5 = 9.75. This value only drives the first racing frame's clock step,
        // because UpdateTimeConvertRate replaces it at the end of that frame.
        this.m_fMoveCorrect = m_fTimeConvertRate * 6.5f;	                //移動量計算のための補正定数を計算

        // Publishes a progress time of 0 before any frame has run.
        m_inTeData.SetProgressTime(m_fRaceTime);
        return;
    }

    private static CProcessUnit pInstance = null;



    public int GetGateCnt()
    {
        return this.m_iGateCnt;
    }
    public int GetRaceCntIncludeGate()
    {
        return this.m_iRaceCntIncGate;
    }
    public int GetRaceCntIncludeStart()
    {
        return this.m_iRaceCntIncStart;
    }
    /// <summary>
    /// Returns the per-horse count since the start motion ended (m_i24FrameCount), not
    /// m_iRaceCntExcStart.
    /// </summary>
    public int GetRaceCntExcludeStart(int horse_no)
    {
        return this.m_i24FrameCount[horse_no];
    }
    public float GetMoveCorrect()
    {
        return this.m_fMoveCorrect;
    }
    public float GetGoalTime(int horse_no)
    {
        return this.m_fGoalTime[horse_no];
    }
    //3Fの取得
    public float Get3F_Time(int horse_no)
    {
        return this.m_fLast3FTime[horse_no];
    }
    public float GetRaceLapTime(int order)
    {
        return this.m_fRaceLapTime[order];
    }
    public float GetLapTime(int horse_no,int order)
    {
        return this.m_fLapTime[order,horse_no];
    }
    public float GetRaceTime()
    {
        return this.m_fRaceTime;
    }
    public void AddRaceTime(float val)
    {
        this.m_fRaceTime += val;
    }
    /// <summary>
    /// Raising the meter count delays the next frame in which isMeterProcessTiming returns true for
    /// that horse.
    /// </summary>
    public void AddMeterCount(int horse_no, float val)
    {
        this.m_fMeterCount[horse_no] += val;
    }

    public void OnDestroy()
    {
        return;
    }
    public static CProcessUnit Instance()
    {
        // Created lazily on first use. After Destroy clears the reference, the next call builds a
        // fresh instance with every counter and sentinel reset.
        if (pInstance == null) { pInstance = new CProcessUnit(); }
        return pInstance;
    }
    public static void Destroy()
    {
        if (pInstance != null) { pInstance.OnDestroy(); }
        pInstance = null;
    }

    //ステップ・ユニット・メイン制御
    public void MainOnFrame()
    {
        //スタートカウント数が経過時間を超えている場合は
        //レース時間をカウントしない
        //スタートカウント数が経過時間に達しているかチェック
        if( 0 < m_inGene.GetStartCount() )
        {
            // While the start countdown is positive, only these counters move; the race clock and
            // lap tables stay untouched.
            this.m_iGateCnt++;
            this.m_iRaceCntIncGate++;
        }
        else
        {
            //スタートカウント数が経過時間に達しているのが確認できたら
            //レース状態且つゴールインしていない場合はレース時間をカウントする
            if( this.m_inGene.isRace() && false == this.m_inGene.isGoaled() )
            {
	            this.m_iRaceCntIncGate++;
	            this.m_iRaceCntIncStart++;
	            //スタートしているかどうかチェックします。
                for( int i = 0 ; i < m_inGene.GetHorseNum() ; ++i ) {
                    if( this.m_inGene.isCancel(i) ) { continue; }

                    // A horse's frame count starts only after its start motion has ended, so
                    // horses can have different counts in the same frame.
                    if (CMotionMain.Instance().isStartMotEnd(i))
                    {
                        this.m_i24FrameCount[i] ++;
                    }
                }

                for( int i = 0 ; i < m_inGene.GetHorseNum() ; ++i ) {
                    if( this.m_inGene.isCancel(i) ) { continue; }

                    // The meter count advances at most 1 per frame, and only when the distance
                    // exceeds it by more than 1. For example, a horse at 3.5 m with count 0
                    // becomes 1 and flags true; if it reaches 5.0 m next frame, the count becomes
                    // 2 and flags true again.
                    this.m_bMeterTimingFlg[i] = false;
                    float dist = CHorseMove.Instance().GetDist(i);
                    if(dist - this.m_fMeterCount[i] > 1.0f)
                    {
                        this.m_bMeterTimingFlg[i] = true;
                        this.m_fMeterCount[i] ++;
                    }
                }
	            //レース時間を進める
	            float temp_progress = 0.3f / this.m_fMoveCorrect;					//主処理のクロックをもとに再生速度を再計算
                m_iRaceTimeCount ++;
                // Keeps adding 0.01005 s clock steps until the threshold catches up with the frame
                // count. On frame 1 it takes about 33 steps (≈0.33 s); later frames average about
                // 4.3 steps (≈0.044 s).
                while( m_iRaceTimeCount > m_fRaceTimeSecDiv100FrameTotal)
                {
                    m_fRaceTime += 0.01f;
                    float temp_race_time = this.m_fRaceTime + 5e-05f;
                    this.m_fRaceTime = temp_race_time;
                    m_fRaceTimeSecDiv100FrameTotal += temp_progress;
                }
                // Lap tables must be filled before SetAll3F_Time, because the last-3F sum reads
                // the goal-frame lap entry written here.
                this.RecLapTime();
                this.UpdateTimeConvertRate();
                this.SetAllGoalTime();
                this.SetAll3F_Time();
            }
        }
        // Runs in every frame, including the gate phase, so the progress time and lap slots are
        // refreshed even before the start.
        this.SetDataForBelnelinData();
        return;
    }

    public bool is24FrameProcessTiming(int horse_no)
    {
        Assertion.Assert(0 <= horse_no && horse_no < Define.HORSE_NUM);
        bool process = false;
        // Also true while the count is still 0, so every frame qualifies until the horse's start
        // motion ends; after that, every 12th frame does.
        if(this.m_i24FrameCount[horse_no] % 12 == 0){
            process = true;
        }
        return process;
    }
    public bool isMeterProcessTiming(int horse_no)
    {
        return this.m_bMeterTimingFlg[horse_no];
    }

    //タイムコンバート率の算出（経過時間から補正をかける
    private void UpdateTimeConvertRate()
    {
        //距離連動の時間コンバートを廃止して 2012/7/ 9 アニとの同時同周回を守るようにする
        this.m_fTimeConvertRate = 2.0f;     //制限時間
        // The rate is fixed at 2.0, so m_fMoveCorrect becomes 1.3 on every call and the clock step
        // per frame stays constant after the first racing frame.
        this.m_fMoveCorrect = m_fTimeConvertRate * 0.65f * 1.0f;
        return;
    }

    //ラップタイムの記録
    //先順位の馬のラップタイムを記録する
    public void RecLapTime()
    {
        // Race distance in metres. Its remainder modulo 200 decides whether the first section is a
        // short one.
        var dist = (int)m_inInitData.GetDist();

        int temp_horse_no = m_inGene.GetHorseNoFromRank(0); //先順で取得
        float temp_dist = CHorseMove.Instance().GetDist(temp_horse_no); //現在の走行距離
        if(false == m_inGene.isGoal(temp_horse_no))
        {
            if(dist % 200 == 0)
            {
                // A multiple of 200 gives, for example, 199 m → -1, 200 m → 0 and 450 m → 1.
                m_iRaceLapCnt = (int)(temp_dist / 200) - 1;
            }
            else
            {
                //200で割って、1．9を1．0にしている
                //1、0は初レースと同じで重複数とする
                //これで1からスタートする
                m_iRaceLapCnt = (int)((temp_dist - (dist % 200)) / 200 + 1) - 1;
            }
            if(0 > m_iRaceLapCnt)
            {
                return;
            }
            // Each index is filled once. Subtracting all earlier entries turns the cumulative
            // clock into a section duration: boundary times 12.0 and 24.5 give entries 12.0 and
            // 12.5.
            if(m_fRaceLapTime[m_iRaceLapCnt] == -1)
            {
                m_fRaceLapTime[m_iRaceLapCnt] = m_fRaceTime;
                if(0 < m_iRaceLapCnt)
                {
                    //通過した順位の一番早い馬のタイムから配列番号よりも1少ない数字のタイムを引いてラップタイムを求める
                    for(int j = 0; j < m_iRaceLapCnt; j++)
                    {
                        m_fRaceLapTime[m_iRaceLapCnt] -= m_fRaceLapTime[j];
                    }
                }
            }
        }
        //ゴールした際の処理
        else
        {
            // After the leader goals, its index is no longer updated, so the final stretch lands
            // one slot past the last boundary and is recorded only once.
            if(m_fRaceLapTime[m_iRaceLapCnt + 1] == -1)
            {
                m_fRaceLapTime[m_iRaceLapCnt + 1] = m_fRaceTime;
                //通過した順位の一番早い馬のタイムから配列番号よりも1少ない数字のタイムを引いてラップタイムを求める
                for( int j = 0 ; j < m_iRaceLapCnt + 1 ; ++j ) {
                    m_fRaceLapTime[m_iRaceLapCnt + 1] -= m_fRaceLapTime[j];
                }
            }
        }

        //馬数分チェック
        for(int i = 0; i < m_inGene.GetHorseNum();i++)
        {
            if(m_inGene.isCancel(i))
            {
                continue;
            }
            //Lapタイムの計測。
            //先頭の馬が200mと400の間ならば0が代入される
            if(m_inGene.isGoal(i))
            {
                // Same idea per horse: the goal frame stores the stretch after the last boundary
                // at m_iLapCnt + 1. A horse that goals before any boundary uses slot 0.
                if(m_fLapTime[m_iLapCnt[i] + 1,i] == -1)
                {
                    m_fLapTime[m_iLapCnt[i] + 1,i] = m_fRaceTime;
                    //1ラップのタイムは、rt->m_fRaceTimeから通過した周回分のタイムを引く
                    for(int j = 0;j < m_iLapCnt[i] + 1;j++)
                    {
                        m_fLapTime[m_iLapCnt[i] + 1,i] -= m_fLapTime[j,i];
                    }
                }
            }
            else
            {
                temp_dist = CHorseMove.Instance().GetDist(i);

                if(dist % 200 == 0)
                {                
                    //Lapの測定は、毎200mごとでスタートからの距離の200で割る
                    //そして、スタートは距離が入る為-1の数字を入力
                    m_iLapCnt[i] = (int)(temp_dist / 200) - 1;
                }
                else
                {
                    //200で割って、1．9を1．0にしている
                    //1、0は初レースと同じで重複数とする
                    //これで1からスタートする
                    m_iLapCnt[i] = (int)((temp_dist - (dist % 200)) / 200 + 1) - 1;
                }
                if(0 > m_iLapCnt[i])
                {
                    continue;
                }
                //したの一行はバグ用
                //不具合に問い合わせて確認ことろ2800mを初めてコーナーを通る馬がいるらしい
                if(Define.LAP_NUM - 1 < m_iLapCnt[i])
                {
                    m_iLapCnt[i] = Define.LAP_NUM - 1;
                }
                //通過するたびにLapタイムを保存記録する配列が入っていない時に処理
                if(m_fLapTime[m_iLapCnt[i], i] == -1)
                {
                    //m_fRaceTime先ほど算出したレース行軍時間が
                    //記録する配列に入る
                    m_fLapTime[m_iLapCnt[i], i] = m_fRaceTime;
                    //先ほどRaceLapTimeは成功判定したら、余計な加減をしないように
                    //先頭値代入する必要はない
                    if(0 < m_iLapCnt[i])
                    {
                        //通過した馬一頭目のタイムから配列番号よりも1少ない数字のタイムを引いてラップタイムを求める
                        for(int j = 0; j < m_iLapCnt[i];j++){
                            m_fLapTime[m_iLapCnt[i],i] -= m_fLapTime[j,i];
                        }
                    }
                }
            }
        }
        return;
    }
    //ゴールしたタイムの記録をする関数
    //最後に移動した時間を記録する
    private void SetAllGoalTime()
    {

        for(int i = 0; i < m_inGene.GetHorseNum();i++)
        {
            if(m_inGene.isCancel(i))
            {
                continue;
            }
            // Records the clock plus 0.0005 on the first frame isGoal reports true.
            if( 0 > this.m_fGoalTime[i] && this.m_inGene.isGoal(i) )
            {
                this.m_fGoalTime[i] = this.m_fRaceTime;
                this.m_fGoalTime[i] += 0.0005f;
            }
        }
        return;
    }
    //Lapタイムを記録をし3Fを計算し保存する関数
    //1ゴールから後ろの2ゴールでのLapを足した総計
    private void SetAll3F_Time()
    {
        for(int i = 0; i < m_inGene.GetHorseNum();i++)
        {
            if(m_inGene.isCancel(i))
            {
                continue;
            }
            if( 0 > this.m_fLast3FTime[i] && this.m_inGene.isGoal(i) )
            {//ゴールしていて、ゴール時LapTime配列が一繰り以上の時
                // Requires at least two passed boundaries so that index m_iLapCnt - 1 is valid.
                // With m_iLapCnt 7, the sum covers entries 8, 7 and 6: the final stretch plus the
                // two sections before it. When the condition fails, the value stays -1 for good,
                // because m_iLapCnt no longer changes after the goal.
                if( 0 < this.m_iLapCnt[i] )
                {
                    this.m_fLast3FTime[i] = this.m_fLapTime[ this.m_iLapCnt[i]+1,i ] 
                                + this.m_fLapTime[ this.m_iLapCnt[i],i ] + this.m_fLapTime[ this.m_iLapCnt[i] - 1,i ];
                }
            }
        }
        return;
    }
    private int GetLapTimeColor(float fLapTime)
    {
        int dist = (int)m_inInitData.GetDist();
        // In a race whose distance is not a multiple of 200, a value exactly equal to the leader's
        // first, short section returns 0 before any band check.
        if(dist % 200 != 0 && m_fRaceLapTime[0] == fLapTime){
            return 0;
        }
        //ハイクラスレースの時にクラス内レース中で最上位のクロウサイン
        if(12.950f + 0.001f <= fLapTime)
        {
            return 0;
        }//ハイクラスレースの時にクラス内レース中で２番目のクロ
        else if(11.950f + 0.001f <= fLapTime)
        {
            return 1;
        }//ハイクラスレースの時にクラス内レース中で３番目のクロ
        else if(10.950f + 0.001f <= fLapTime)
        {
            return 2;
        }else{//それ以下なら白判定
            return 3;
        }
    }
    //レース経過時間、ラップタイムを送る
    private void SetDataForBelnelinData()
    {
        // Only the horse returned by GetPlayerID is published.
        int temp_no = m_inInitData.GetPlayerID();
        if(m_inGene.isGoal(temp_no))
        {
            //URAデータを真0.1秒になる用に切り捨てる
            float temp_goal_time = Define.toHalfAdjust(m_fGoalTime[temp_no], 1);
            // After the goal, the published time comes from the rounded goal time plus 0.0005
            // instead of the running clock.
            temp_goal_time += 0.0005f;
            m_inTeData.SetProgressTime(temp_goal_time);
        }
        else
        {
            m_inTeData.SetProgressTime(m_fRaceTime);
        }
        //ラップタイムは毎回取得
        for(int i = 0;i < 3;i++)
        {
            float temp_lap_time = 0;
            int v_order = 0;
            //ゴールしたら一番目に着た競争馬の自分の大外区間のをとる
            //1ロング目の時
            if(m_inGene.isGoal(temp_no))
            {
                // After the goal, slot 0 shows the final stretch and slots 1 and 2 show the two
                // sections before it. With m_iLapCnt 7 these are entries 8, 7 and 6, clamped at
                // entry 0 near the start.
                int temp_lap_no = m_iLapCnt[temp_no] - i + 1;
                if(0 > temp_lap_no)
                {
                    temp_lap_no = 0;
                }
                temp_lap_time = m_fLapTime[temp_lap_no,temp_no];
                v_order = GetLapTimeColor(temp_lap_time);
            }
            else
            {
                //3ロング目の時 
                if(i == 0)
                {
                    // Before the goal, slot 0 is the time spent in the current section: the clock
                    // minus every completed entry up to m_iLapCnt. With m_iLapCnt at -1 this is
                    // the whole clock. Its color stays 0.
                    temp_lap_time = m_fRaceTime;
                    //自分がいる区間のLapタイムの配列にレース時間を足し込む
                    for(int j = 0;j <= m_iLapCnt[temp_no] ;j++)
                    {
                        temp_lap_time -= m_fLapTime[j,temp_no];
                    }
                }
                else if(i - 1 > m_iLapCnt[temp_no])
                {
                    // The slot shows 0 when the horse has not yet completed that many sections.
                    // For example, with m_iLapCnt 0, slot 2 gets 0.
                    temp_lap_time = 0;
                }
                else
                {
                    //自分がいる区間の３つ前のLapタイムを渡す
                    temp_lap_time = m_fLapTime[m_iLapCnt[temp_no] - i + 1,temp_no];
                    v_order = GetLapTimeColor(temp_lap_time);
                }
            }
            m_inTeData.SetProgressLapTime(i,temp_lap_time);
            m_inTeData.SetLapTimeColor(i,v_order);

        }
        return;
    }
}
