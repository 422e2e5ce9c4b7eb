/// <summary>
/// Drives each horse's jockey and rein-pull animations frame by frame from the action status chosen
/// in CActionStatus, and turns the resulting frame counters into trigger flags that other code
/// reads. MainOnFrame runs a fixed sequence for each processed horse. SetJkyActionStatus and
/// SetHrsJkyPullStatus start motions on CMotionMain and load per-horse counters with 12 plus the
/// frames the motion still needs. ManageActionCount counts those counters down and re-enables
/// CActionStatus's update flag when one reaches 11. SetInsideFrameFlg then converts counter values
/// into the flags returned by the isExec getters. A counter of -1 means idle, and the class is a
/// lazily created singleton whose per-horse arrays hold 18 slots.
/// </summary>
class CMotionStatus
{
	/// <summary>
	/// Frame offsets subtracted from the start margin to pick trigger frames: press and shigoki
	/// flags fire when their counter equals 12 - 9 = 3. Whip change fires at 12 - 5 = 7 when
	/// started from shigoki and at 24 - 9 = 15 otherwise.
	/// </summary>
	public const int NEED_FRAME_OSAE_SHIGOKI = 9;
	public const int NEED_FRAME_WHIP_CNG_FAST = 5;
	public const int NEED_FRAME_WHIP_CNG_NORMAL = 9;
	/// <summary>
	/// Number of frames a small pull counter keeps running after the small pull input is no longer
	/// held; at three the counter is forced to finish.
	/// </summary>
	public const int S_LR_PULL_STOP_FRAME = 3;
	
	/// <summary>
	/// Margin added in front of every counted motion and the reload value for repeats and stocked
	/// inputs; a counter equal to 11 (this minus one) marks the frame on which the action status
	/// may advance.
	/// </summary>
	private const int c_MOT_START_FRAME = 12;
	/// <summary>
	/// Upper end of the counter window, starting at 0, in which the large, yore and small pull
	/// flags stay raised.
	/// </summary>
	private const int c_MIX_LHIKI_STOCK_FRAME = 11;
	private const int c_MIX_YOREHIKI_STOCK_FRAME = 11;
	private const int c_MIX_SHIKI_STOCK_FRAME = 11;
	
	private CRsBelnelinData m_inTeData;			// データ保持クラス
	private CGeneralPurpose m_inGene;
	private CActionStatus m_inActionStatus;		// hrsごとの行動ステータス監視
	private CHorseCondition m_inHorseCondition;
	private CMotionMain m_inMotionMain;
	
	/// <summary>
	/// All per-horse arrays are indexed by horse number and sized for 18 horses; nothing here
	/// checks horse_no against that size.
	/// </summary>
	private InsideFrameFlg[] m_stInsideFrameFlg = new InsideFrameFlg[18];
	/// <summary>
	/// Per-motion countdowns: -1 is idle, and a started motion holds 12 plus its remaining frames
	/// and loses one per MainOnFrame.
	/// </summary>
	private int[] m_iOsaeSCount = new int[18];
	private int[] m_iOsaeLCount = new int[18];
	private int[] m_iRightLHikiCount = new int[18];
	private int[] m_iLeftLHikiCount = new int[18];
	private int[] m_iShigokiCount = new int[18];
	private int[] m_iWhipCount = new int[18];
	private int[] m_iWhipChangeCount = new int[18];
	private int[] m_iRightYorehikiCount = new int[18];
	private int[] m_iLeftYorehikiCount = new int[18];
	private int[] m_iRightSHikiCount = new int[18];
	private int[] m_iLeftSHikiCount = new int[18];
	private int[] m_iSHikiStartCount = new int[18];		// ボタンが放されて油中からの戻りフレーム検査用
	private int[] m_iSHikiStopCount = new int[18];		// ボタンが放されて腰が戻りきったフレーム検査用
	/// <summary>
	/// Hit frame reported by CMotionMain when a whip starts or replays; the whip flag fires when
	/// the whip counter equals 12 minus this value.
	/// </summary>
	private int[] m_iWhipHitFrame = new int[18];
	private bool[] m_bLargePullContinueFlg = new bool[18];	// ③⑫→②のように大ボタン中に行動ステータスがバラける不都合回避
	
	/// <summary>
	/// Set when a whip change begins while the jockey animation lies in the shigoki-to-whip range;
	/// it shortens the change count by 12 and moves its update and flag frames earlier.
	/// </summary>
	private bool[] m_bShigokiWhipCng = new bool[18];
	/// <summary>
	/// Whip and shigoki inputs that arrived while the motion could not start, clamped to 0..2; each
	/// is replayed as another 12-frame cycle when the running counter reaches 0.
	/// </summary>
	private int[] m_iWhipInputStock = new int[18];
	private int[] m_iShigokiInputStock = new int[18];
	/// <summary>
	/// Jockey animation captured when a whip change started, cleared to 0 when the change counter
	/// ends; while it lies in the shigoki-to-whip range the neutral reset is withheld.
	/// </summary>
	private int[] m_eBeforeWhipCngSta = new int[18];
	private CActionStatus.ACT_STA[] m_eSigokiBackup = new CActionStatus.ACT_STA[18];		// 扱き強度を記憶しておく
	
	// １進行カウントが回っている間での挙動はカウンタをみれば分かるわけでステートは必要ない
	public enum SIDE_MOVE_MOT_STA 
	{
		NON = 0,
		START,
		LOOP,
		END,
		NUM,
	};
	/// <summary>
	/// Side-move phase, recomputed from the large pull counters at the end of ManageActionCount.
	/// </summary>
	private SIDE_MOVE_MOT_STA[] m_eSideMoveMotSta = new SIDE_MOVE_MOT_STA[18];
	
	/// <summary>
	/// Caches the other singletons and puts each non-excluded horse into the idle state; horses
	/// that isCancel reports keep the array defaults and get no flag object, and MainOnFrame skips
	/// them too.
	/// </summary>
	private CMotionStatus() //外部からコンストラクタ実行されないようにprivateに設定
	{
		m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		m_inActionStatus = CActionStatus.Instance();
		m_inHorseCondition = CHorseCondition.Instance();
		m_inMotionMain = CMotionMain.Instance();
		
		for(int ii = 0 ; ii < m_inGene.GetHorseNum() ; ii ++){
			if(m_inGene.isCancel(ii)){	//除外対象を除きます
				continue;
			}
			
			m_iOsaeSCount[ii] = -1;
			m_iOsaeLCount[ii] = -1;
			m_iRightLHikiCount[ii] = -1;
			m_iLeftLHikiCount[ii] = -1;
			m_iShigokiCount[ii] = -1;
			m_iWhipCount[ii] = -1;
			m_iWhipChangeCount[ii] = -1;
			m_iRightYorehikiCount[ii] = -1;
			m_iLeftYorehikiCount[ii] = -1;
			m_iRightSHikiCount[ii] = -1;
			m_iLeftSHikiCount[ii] = -1;
			m_iSHikiStartCount[ii] = 0;
			// The stop counter counts released frames upward from 0 rather than down, so it starts
			// at 0.
			m_iSHikiStopCount[ii] = 0;
			m_iWhipHitFrame[ii] = -1;
			m_bLargePullContinueFlg[ii] = false;
			m_bShigokiWhipCng[ii] = false;
			m_iWhipInputStock[ii] = 0;
			m_iShigokiInputStock[ii] = 0;
			m_eSigokiBackup[ii] = CActionStatus.ACT_STA.NON;
			m_eBeforeWhipCngSta[ii] = 0;
			m_eSideMoveMotSta[ii] = SIDE_MOVE_MOT_STA.NON;
			m_stInsideFrameFlg[ii] = new InsideFrameFlg();
			m_stInsideFrameFlg[ii].bOsaeS = false;
			m_stInsideFrameFlg[ii].bOsaeL = false;
			m_stInsideFrameFlg[ii].bRightLPull = false;
			m_stInsideFrameFlg[ii].bLeftLPull = false;
			m_stInsideFrameFlg[ii].bShigokiS = false;
			m_stInsideFrameFlg[ii].bShigokiM = false;
			m_stInsideFrameFlg[ii].bShigokiL = false;
			m_stInsideFrameFlg[ii].bWhip = false;
			m_stInsideFrameFlg[ii].bWhipCng = false;
			m_stInsideFrameFlg[ii].bRightYorePull = false;
			m_stInsideFrameFlg[ii].bLeftYorePull = false;
			m_stInsideFrameFlg[ii].bRightSPull = false;
			m_stInsideFrameFlg[ii].bLeftSPull = false;
			// Also clears the whip-playing state in the shared data object, which
			// ManageActionCount raises while a whip counter runs.
			m_inTeData.SetWhipPlaying(ii,false);
		}
		
	}
	//static インスタンス
	private static CMotionStatus pInstance = null;
	
//========================================================================
//	public 関数
//========================================================================
	
	
//クラス外部から参照するための関数
	public bool isExecOsaeS(int horse_no){ return m_stInsideFrameFlg[horse_no].bOsaeS; }
	/// <summary>
	/// Results of SetInsideFrameFlg for the frame in which MainOnFrame last processed the horse.
	/// </summary>
	public bool isExecOsaeL(int horse_no){ return m_stInsideFrameFlg[horse_no].bOsaeL; }
	public bool isExecRightLPull(int horse_no){ return m_stInsideFrameFlg[horse_no].bRightLPull; }
	public bool isExecLeftLPull(int horse_no){ return m_stInsideFrameFlg[horse_no].bLeftLPull; }
	public bool isExecShigokiS(int horse_no){ return m_stInsideFrameFlg[horse_no].bShigokiS; }
	public bool isExecShigokiM(int horse_no){ return m_stInsideFrameFlg[horse_no].bShigokiM; }
	public bool isExecShigokiL(int horse_no){ return m_stInsideFrameFlg[horse_no].bShigokiL; }
	public bool isExecWhip(int horse_no){ return m_stInsideFrameFlg[horse_no].bWhip; }
	public bool isExecWhipCng(int horse_no){ return m_stInsideFrameFlg[horse_no].bWhipCng; }
	public bool isExecRightYorePull(int horse_no){ return m_stInsideFrameFlg[horse_no].bRightYorePull; }
	public bool isExecLeftYorePull(int horse_no){ return m_stInsideFrameFlg[horse_no].bLeftYorePull; }
	public bool isExecRightSPull(int horse_no){ return m_stInsideFrameFlg[horse_no].bRightSPull; }
	public bool isExecLeftSPull(int horse_no){ return m_stInsideFrameFlg[horse_no].bLeftSPull; }
	
	/// <summary>
	/// True when any shigoki strength fired its trigger this frame.
	/// </summary>
	public bool isExecShigoki(int horse_no){ return ( isExecShigokiS(horse_no) || isExecShigokiM(horse_no) || isExecShigokiL(horse_no) ? true : false ); }
	public bool isExecOsae(int horse_no){ return ( isExecOsaeS(horse_no) || isExecOsaeL(horse_no) ? true : false ); }
	public bool isShigokiWhipCngFlg(int horse_no){ return m_bShigokiWhipCng[horse_no]; }
	
	/// <summary>
	/// Pending stocked inputs, always between 0 and 2.
	/// </summary>
	public int GetShigokiStock( int horse_no ){ return m_iShigokiInputStock[ horse_no ]; }
	public int GetWhipStock( int horse_no ){ return m_iWhipInputStock[ horse_no ]; }
	
	public SIDE_MOVE_MOT_STA GetSideMoveMotSta( int horse_no ){ return m_eSideMoveMotSta[ horse_no ]; }
	
	public void OnDestroy()
	{
	}
	
	/// <summary>
	/// Creates the instance on first use; the constructor reads the horse list, so the horse count
	/// known at that moment decides which horses are initialised.
	/// </summary>
	public static CMotionStatus Instance()
	{
		if(pInstance == null){
			pInstance = new CMotionStatus();
		}
		return pInstance;
	}
	
	/// <summary>
	/// Drops the instance so the next Instance call builds fresh state.
	/// </summary>
	public static void Destroy()
	{
		if(pInstance != null){
			pInstance.OnDestroy();
		}
		pInstance = null;
	}
	
	/// <summary>
	/// For each non-excluded horse, the horse motion status goes to animation slot 0 first, then
	/// the four steps run in order. ManageActionCount decrements a counter in the same frame it was
	/// loaded, so a motion started with need_frame 0 is loaded with 12, drops to 11 at once and
	/// re-enables the action update in that frame. SetInsideFrameFlg reads the counters after that
	/// decrement.
	/// </summary>
	public void MainOnFrame()
	{
		for(int uma_no = 0 ; uma_no < m_inGene.GetHorseNum() ; uma_no++ ) {
			if(m_inGene.isCancel(uma_no)){	//除外対象を除きます
				continue;
			}
			
			CMotionRace.UMA_MOT_STA uma_mot_sta = m_inHorseCondition.GetHrsMotStatus(uma_no);
			m_inMotionMain.SetAnmStatus(uma_no,0,(int)uma_mot_sta);
			
			SetJkyActionStatus(uma_no);
			SetHrsJkyPullStatus(uma_no);
			ManageActionCount(uma_no);
			SetInsideFrameFlg(uma_no);
		}
	}

	/// <summary>
	/// Returns the counter of the first pull whose flag window is open, checked in the order right
	/// large, left large, right small, left small, or -1 when none is. For example, a right large
	/// counter of 7 returns 7 even if a small pull is also counting.
	/// </summary>
	public int GetLRPullCount(int horse_no)
	{
		int count = -1;
		if(isInsideFrameRightLPull(horse_no)){
			count = m_iRightLHikiCount[horse_no];
		}else if(isInsideFrameLeftLPull(horse_no)){
			if(count!=-1){	Assertion.Assert(false);	}
			count = m_iLeftLHikiCount[horse_no];
		}else if(isInsideFrameRightSPull(horse_no)){
			if(count!=-1){	Assertion.Assert(false);	}
			count = m_iRightSHikiCount[horse_no];
		}else if(isInsideFrameLeftSPull(horse_no)){
			if(count!=-1){	Assertion.Assert(false);	}
			count = m_iLeftSHikiCount[horse_no];
		}
		return count;
	}
	
//========================================================================
//	private 関数
//========================================================================
	
	//騎手の行動ステータスをセット
	private void SetJkyActionStatus(int horse_no)
	{
		// need_frame stays -1 when CMotionMain refuses the motion for now. Otherwise the matching
		// counter is loaded with 12 + need_frame, and the action status update is blocked until
		// ManageActionCount sees that counter reach 11. Example: need_frame 5 loads 17, which is
		// 16 after the same frame and reaches 11 on the sixth frame counting the start.
		int need_frame = -1; 	//必要なフレーム数
		CActionStatus.ACT_STA now_act_sta = m_inActionStatus.GetNowActSta(horse_no);
		// The jockey animation now playing; it decides below whether the horse-pull slot must be
		// reset.
		int anm_status = m_inMotionMain.GetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT );
		
		// No motion or counter is started for REVOLUTION; SIGAMITUKI is treated the same way
		// further down.
		if		( now_act_sta == CActionStatus.ACT_STA.REVOLUTION ){	//先行馬のみ
		}
		else if	( now_act_sta == CActionStatus.ACT_STA.OSAE_S ){
			// Switching from a different jockey motion first resets the horse-pull animation slot
			// to 0; re-entering the same motion leaves that slot alone.
			if( anm_status != (int)CActionStatus.ACT_STA.OSAE_S ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			// SetAnmStatus both applies the motion and returns its remaining frames, or -1 when it
			// cannot be applied.
			need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.OSAE_S );
			if( need_frame != -1 ){
				m_iOsaeSCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
		}
		else if	( now_act_sta == CActionStatus.ACT_STA.OSAE_L ){
			if( anm_status != (int)CActionStatus.ACT_STA.OSAE_L ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.OSAE_L );
			if( need_frame != -1 ){
				m_iOsaeLCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.MIGIHIKI ) {
			if( anm_status != (int)CActionStatus.ACT_STA.MIGIHIKI ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.MIGIHIKI );
			if( need_frame != -1 ){
				m_iRightLHikiCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.HIDARIHIKI ) {
			if( anm_status != (int)CActionStatus.ACT_STA.HIDARIHIKI ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.HIDARIHIKI );
			if( need_frame != -1 ){
				m_iLeftLHikiCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.SIGOKI_S
				 || now_act_sta == CActionStatus.ACT_STA.SIGOKI_M
				 || now_act_sta == CActionStatus.ACT_STA.SIGOKI_L )
		{
			// The three shigoki strengths count as one motion here, so changing strength does not
			// reset the horse-pull slot.
			if( Define.isOutside( anm_status , (int)CActionStatus.ACT_STA.SIGOKI_S , (int)CActionStatus.ACT_STA.SIGOKI_L ) ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			
			if		( now_act_sta == CActionStatus.ACT_STA.SIGOKI_S ){	// Ｓ強度モーションセットしたら必要なフレーム数返ってきます
				// Shigoki and whip only query the frames needed here; ManageActionCount applies
				// the motion itself while the counter lies between 12 and 24.
				need_frame = m_inMotionMain.GetFrameNextMot(horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_S );
			}else if( now_act_sta == CActionStatus.ACT_STA.SIGOKI_M ){ // Ｍ強度モーションセットしたら必要なフレーム数返ってきます
				need_frame = m_inMotionMain.GetFrameNextMot(horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_M );
			}else{												// Ｌ強度モーションセットしたら必要なフレーム数返ってきます
				need_frame = m_inMotionMain.GetFrameNextMot(horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_L );
			}
			
			// The strength is remembered so ManageActionCount replays the same strength even after
			// the action status has moved on.
			m_eSigokiBackup[horse_no] = now_act_sta;
			if( need_frame != -1 ){
				m_iShigokiCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				// When shigoki would end on the same frame as the whip including its stocked
				// cycles, shigoki is pushed back by the whip stock times 12; with an empty whip
				// stock the shift is 0. Example: a whip counter of 20 with one stock matches a
				// shigoki counter of 32, which then becomes 44.
				if( m_iShigokiCount[horse_no] == m_iWhipCount[horse_no] + (m_iWhipInputStock[horse_no]*c_MOT_START_FRAME) ){	//ムチとシゴキの両方カウント中に動画のフレーム数一致したら時間ずらす
					m_iShigokiCount[horse_no] += (m_iWhipInputStock[horse_no]*c_MOT_START_FRAME);
				}
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
			else{
				// A shigoki that cannot start yet is stocked instead, up to two pending inputs;
				// the running counter is left unchanged.
				m_iShigokiInputStock[horse_no]++;
				m_iShigokiInputStock[horse_no] = Define.LimitRange(m_iShigokiInputStock[horse_no] , 0, 2);
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.WHIP ) {
			if( anm_status != (int)CActionStatus.ACT_STA.WHIP ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			need_frame = m_inMotionMain.GetFrameNextMot( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.WHIP );
			
			if( need_frame != -1 ){
				m_iWhipCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				// The hit frame is fetched with each start so the whip flag lines up with this
				// motion's impact.
				m_iWhipHitFrame[horse_no] = m_inMotionMain.GetWhipHitFrame();
				
				// Same spacing rule as for shigoki, with the roles of the two counters swapped.
				if( m_iWhipCount[horse_no] == m_iShigokiCount[horse_no] + (m_iShigokiInputStock[horse_no]*c_MOT_START_FRAME) ){	//ムチとシゴキの両方カウント中に動画のフレーム数一致したら時間ずらす
					m_iWhipCount[horse_no] += (m_iShigokiInputStock[horse_no]*c_MOT_START_FRAME);
				}
				
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}else{
				m_iWhipInputStock[horse_no]++;
				m_iWhipInputStock[horse_no] = Define.LimitRange( m_iWhipInputStock[horse_no] , 0, 2 );
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.CHANGE_WHIP ) {
			
			if( anm_status != (int)CActionStatus.ACT_STA.CHANGE_WHIP ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			
			need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.CHANGE_WHIP );
			
			if( need_frame != -1 ){
				m_bShigokiWhipCng[ horse_no ] = false;
				// Judged against the animation that was playing before the change, over the range
				// SIGOKI_S to WHIP in ACT_STA order.
				if( Define.isInside( anm_status , (int)CActionStatus.ACT_STA.SIGOKI_S , (int)CActionStatus.ACT_STA.WHIP ) ){	//シゴキ中は早く予備動作させる
					m_bShigokiWhipCng[ horse_no ] = true;
				}
				
				// A fast change counts 12 + need_frame and a normal one gets another 12;
				// need_frame 3 gives 15 fast or 27 normal.
				m_iWhipChangeCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				if( ! m_bShigokiWhipCng[ horse_no ] ){
					m_iWhipChangeCount[horse_no] += c_MOT_START_FRAME;
				}
				
				// Kept so the neutral branch below does not reset the jockey animation while a
				// change begun from shigoki or whip is still running.
				m_eBeforeWhipCngSta[ horse_no ]	= anm_status;
				
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.SIGAMITUKI ) {
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.BAGUNNUI ) {
			// Plays as a large shigoki, using the L motion and strength, but a refused start is
			// not stocked.
			if( Define.isOutside( anm_status , (int)CActionStatus.ACT_STA.SIGOKI_S , (int)CActionStatus.ACT_STA.SIGOKI_L ) ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
			}
			need_frame = m_inMotionMain.GetFrameNextMot( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_L );
			m_eSigokiBackup[horse_no] = CActionStatus.ACT_STA.SIGOKI_L;
			if( need_frame != -1 ){
				m_iShigokiCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
				if( m_iShigokiCount[horse_no] == m_iWhipCount[horse_no] + (m_iWhipInputStock[horse_no]*c_MOT_START_FRAME) ){	//ムチとシゴキの両方カウント中に動画のフレーム数一致したら時間ずらす
					m_iShigokiCount[horse_no] += (m_iWhipInputStock[horse_no]*c_MOT_START_FRAME);
				}
				m_inActionStatus.SetUpdateFlg(horse_no , false);
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.YOREMIGIHIKI ) {
			// A right yore pull starts only while the horse leans left (LEFT_L or LEFT_S);
			// otherwise the state is ignored.
			if( m_inHorseCondition.GetNowYore(horse_no) == CHorseCondition.YORE.LEFT_L || m_inHorseCondition.GetNowYore(horse_no) == CHorseCondition.YORE.LEFT_S ){
				if( anm_status != (int)CActionStatus.ACT_STA.YOREMIGIHIKI ){
					m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
				}
				need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.YOREMIGIHIKI );
				if( need_frame != -1 ){
					m_iRightYorehikiCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
					m_inActionStatus.SetUpdateFlg(horse_no , false);
				}
			}
		}
		else if ( now_act_sta == CActionStatus.ACT_STA.YOREHIDARIHIKI ) {
			// Mirror of the right case: a left yore pull needs a right lean.
			if( m_inHorseCondition.GetNowYore(horse_no) == CHorseCondition.YORE.RIGHT_L || m_inHorseCondition.GetNowYore(horse_no) == CHorseCondition.YORE.RIGHT_S ){
				if( anm_status != (int)CActionStatus.ACT_STA.YOREHIDARIHIKI ){
					m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );	//ループモーションに戻します
				}
				need_frame = m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.YOREHIDARIHIKI );
				if( need_frame != -1 ){
					m_iLeftYorehikiCount[horse_no] = c_MOT_START_FRAME + need_frame;	//必要なフレーム数取得出来たらカウント実行
					m_inActionStatus.SetUpdateFlg(horse_no , false);
				}
			}
		}
		else {
			// With no action to start, the jockey animation returns to neutral once isAllNeutral
			// agrees, unless a whip change from the shigoki-to-whip range is still recorded.
			if( isAllNeutral( horse_no ) ){
				if( Define.isOutside( m_eBeforeWhipCngSta[ horse_no ] , (int)CActionStatus.ACT_STA.SIGOKI_S , (int)CActionStatus.ACT_STA.WHIP ) ){	//中立モーションいれると次のモーション早くいれられる
					m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , 0 );
				}
			}
		}
	}
	
	//騎手の状態から油の状態を決めます
	private void SetHrsJkyPullStatus(int horse_no)
	{
		// Maps the rein pull state to the horse-pull animation slot. Large pulls leave the slot
		// untouched, small pulls set it every frame and start their counter only from idle, and no
		// pull sets it to 0.
		CActionStatus.ACT_LR_PULL now_pull_sta = m_inActionStatus.GetNowLR_PullSta(horse_no);
		if		( now_pull_sta == CActionStatus.ACT_LR_PULL.HIDARIHIKI_L ){
			// 大ボタン中に油使うと中立モーションが時々出る対策（フレーム無視してかまいません）
		}
		else if ( now_pull_sta == CActionStatus.ACT_LR_PULL.MIGIHIKI_L ){
		}
		else if ( now_pull_sta == CActionStatus.ACT_LR_PULL.HIDARIHIKI_S ){
			m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , (int)Define.HANDLE_PULL_STA.HIDARIHIKI_S );
			// Only an idle counter is loaded, so holding the pull does not restart a running
			// cycle; once the counter ends at -1, the next frame restarts it at 12.
			if(m_iLeftSHikiCount[horse_no] == -1){
				m_iLeftSHikiCount[horse_no] = c_MOT_START_FRAME;
			}
		}
		else if ( now_pull_sta == CActionStatus.ACT_LR_PULL.MIGIHIKI_S ){
			m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , (int)Define.HANDLE_PULL_STA.MIGIHIKI_S );
			if(m_iRightSHikiCount[horse_no] == -1){
				m_iRightSHikiCount[horse_no] = c_MOT_START_FRAME;
			}
		}
		else{
			m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.HRS_PULL , 0 );
			m_iSHikiStartCount[horse_no] = 0;
		}
	}
	
	//状態遷移から考えたほうが早い
	private void ManageActionCount(int horse_no)
	{
		// Advances the press, large pull, shigoki, whip, whip change and small pull counters by
		// one frame. Each running counter is decremented, reaching 11 reopens the action update,
		// and reaching 0 reloads 12 for a repeat or returns to -1. anm_status here holds the
		// action status, not the animation.
		CActionStatus.ACT_STA anm_status = m_inActionStatus.GetNowActSta(horse_no);
		CActionStatus.ACT_LR_PULL now_sta = m_inActionStatus.GetNowLR_PullSta(horse_no);
		
		if( 0 <= m_iOsaeSCount[horse_no] ){
			m_iOsaeSCount[horse_no]--;	//モーション動いてる合図
			
			// 11 comes once per cycle, so a held press reopens the update every 12 frames.
			if( m_iOsaeSCount[horse_no] == (c_MOT_START_FRAME-1) ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			if( m_iOsaeSCount[horse_no] == 0 ){	// 全部のモーションのフレーム数終了したら初期化
				// While the same press is still the action status, the counter reloads 12 instead
				// of ending, giving a 12-frame interval between repeats.
				if( anm_status == CActionStatus.ACT_STA.OSAE_S ){	//押さえが実行中はインターバル入れる
					m_iOsaeSCount[horse_no] = c_MOT_START_FRAME;
				}
				else{
					m_iOsaeSCount[horse_no] = -1;
				}
			}
		}
		
		if( 0 <= m_iOsaeLCount[horse_no] ){
			m_iOsaeLCount[horse_no]--;	//モーション動いてる合図
			
			if( m_iOsaeLCount[horse_no] == (c_MOT_START_FRAME-1) ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			if( m_iOsaeLCount[horse_no] == 0 ){	// 全部のモーションのフレーム数終了したら初期化
				if( anm_status == CActionStatus.ACT_STA.OSAE_L ){	//押さえが実行中はインターバル入れる
					m_iOsaeLCount[horse_no] = c_MOT_START_FRAME;
				}
				else{
					m_iOsaeLCount[horse_no] = -1;
				}
			}
		}
		
		//騎手
		if( 0 <= m_iRightLHikiCount[horse_no] ){
			m_iRightLHikiCount[horse_no]--;	//モーション動いてる合図
			
			if( m_iRightLHikiCount[horse_no] == (c_MOT_START_FRAME-1) ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			// Large pulls test for below 0 rather than equal to 0, so the counter spends one frame
			// at 0, still inside the pull window, before reloading or going idle.
			if( m_iRightLHikiCount[horse_no] < 0 ){	// 全部のモーションのフレーム数終了したら初期化
				if( anm_status == CActionStatus.ACT_STA.MIGIHIKI ){	//大ボタン中はループモーション続ける
					m_iRightLHikiCount[horse_no] = c_MOT_START_FRAME;
					// Marks a held large pull so isAllNeutral ignores the yore counters until the
					// jockey animation leaves all four pull motions.
					m_bLargePullContinueFlg[horse_no] = true;
				}
				else{
					m_iRightLHikiCount[horse_no] = -1;
				}
			}
		}
		
		if( 0 <= m_iLeftLHikiCount[horse_no] ){
			m_iLeftLHikiCount[horse_no]--;	//モーション動いてる合図
			
			if( m_iLeftLHikiCount[horse_no] == (c_MOT_START_FRAME-1) ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			if( m_iLeftLHikiCount[horse_no] < 0 ){	// 全部のモーションのフレーム数終了したら初期化
				if( anm_status == CActionStatus.ACT_STA.HIDARIHIKI ){	//大ボタン中はループモーション続ける
					m_iLeftLHikiCount[horse_no] = c_MOT_START_FRAME;
					m_bLargePullContinueFlg[horse_no] = true;
				}
				else{
					m_iLeftLHikiCount[horse_no] = -1;
				}
			}
		}
		
		if( 0 <= m_iShigokiCount[horse_no] ){
			m_iShigokiCount[horse_no]--;	//モーション動いてる合図
			
			// Within counts 12 to 24, the stored strength is applied to the jockey animation each
			// frame. With need_frame 8 the counter starts at 20 and drops to 19 in the start
			// frame, so the motion is applied from that frame.
			if( Define.isInside( m_iShigokiCount[horse_no] , c_MOT_START_FRAME , (c_MOT_START_FRAME*2) ) ){
				if( m_eSigokiBackup[horse_no] == CActionStatus.ACT_STA.SIGOKI_S ){
					m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_S );	//ループモーションに戻します
				}else if( m_eSigokiBackup[horse_no] == CActionStatus.ACT_STA.SIGOKI_M ){
					m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_M );	//ループモーションに戻します
				}else{
					m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.SIGOKI_L );	//ループモーションに戻します
				}
			}
			
			if( m_iShigokiCount[horse_no] == (c_MOT_START_FRAME-1) ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			// At 0, a stocked shigoki replays as one more 12-frame cycle. If two are stocked while
			// the whip has more than 24 left, one stock is dropped and the whip is brought 12
			// frames closer, so the combined queue does not run on too long.
			if( m_iShigokiCount[horse_no] == 0){
				if( 0 < m_iShigokiInputStock[horse_no] ){
					// 連続入力は２回まで、長ければ丸め込みする
					if( ((c_MOT_START_FRAME*2) < m_iWhipCount[horse_no]) && (m_iShigokiInputStock[horse_no] == 2 ) ){
						m_iShigokiInputStock[horse_no]--;
						m_iWhipCount[horse_no]-=c_MOT_START_FRAME;
					}
					m_iShigokiInputStock[horse_no]--;
					m_iShigokiCount[horse_no] = c_MOT_START_FRAME;
				}
				else{
					m_iShigokiCount[horse_no] = -1;	// 全部のモーションのフレーム数終了したら初期化
				}
			}
		}
		
		if( 0 <= m_iWhipCount[horse_no] ){
			m_iWhipCount[horse_no]--;	//モーション動いてる合図
			// The whip-playing state stays raised while the counter runs and is cleared only when
			// it ends with no stock left.
			m_inTeData.SetWhipPlaying(horse_no,true);
			
			if( Define.isInside( m_iWhipCount[horse_no] , c_MOT_START_FRAME , (c_MOT_START_FRAME*2) ) ){
				m_inMotionMain.SetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT , (int)CActionStatus.ACT_STA.WHIP );	//ループモーションに戻します
			}
			
			if( m_iWhipCount[horse_no] == (c_MOT_START_FRAME-1) ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			if( m_iWhipCount[horse_no] == 0 ){
				if( 0 < m_iWhipInputStock[horse_no] ){
					// 連続入力は２回まで、長ければ丸め込みする
					if( ((c_MOT_START_FRAME*2) < m_iShigokiCount[horse_no]) && (m_iWhipInputStock[horse_no] == 2 ) ){
						m_iWhipInputStock[horse_no]--;
						m_iShigokiCount[horse_no]-=c_MOT_START_FRAME;
					}
					m_iWhipInputStock[horse_no]--;
					m_iWhipCount[horse_no] = c_MOT_START_FRAME;
					// A replayed whip fetches its hit frame again.
					m_iWhipHitFrame[horse_no] = m_inMotionMain.GetWhipHitFrame();
				}
				else{
					m_iWhipCount[horse_no] = -1;	// 全部のモーションのフレーム数終了したら初期化
					m_inTeData.SetWhipPlaying(horse_no,false);
				}
			}
		}
		
		if( 0 <= m_iWhipChangeCount[horse_no] ){
			m_iWhipChangeCount[horse_no]--;	//モーション動いてる合図
			// Shigoki-based changes reopen the action update at 11 and normal ones at 23, in line
			// with the extra 12 a normal change carries.
			int state_down_fram = m_bShigokiWhipCng[ horse_no ] ? c_MOT_START_FRAME : (c_MOT_START_FRAME*2);
			if( (state_down_fram-1) == m_iWhipChangeCount[horse_no] ){
				m_inActionStatus.SetUpdateFlg(horse_no , true);	//state+1してよし
			}
			
			// A held change reloads 12; the recorded previous animation is cleared either way,
			// which releases the neutral reset.
			if( m_iWhipChangeCount[horse_no] == 0 ){
				if( anm_status == CActionStatus.ACT_STA.CHANGE_WHIP ){
					m_iWhipChangeCount[horse_no] = c_MOT_START_FRAME;
				}
				else{
					m_iWhipChangeCount[horse_no] = -1;	// 全部のモーションのフレーム数終了したら初期化
				}
				m_eBeforeWhipCngSta[ horse_no ]	= 0;
			}
		}
		
		if( 0 <= m_iRightSHikiCount[horse_no] ){
			m_iRightSHikiCount[horse_no]--;	//モーション動いてる合図
			
			// Each frame in which the small pull is no longer held adds to the stop counter, and
			// after three such frames the counter is cut to 0 and ends below. The stop counter is
			// shared by both sides and cleared when either side's counter ends.
			if( now_sta != CActionStatus.ACT_LR_PULL.MIGIHIKI_S ){
				m_iSHikiStopCount[horse_no] ++;
				if( S_LR_PULL_STOP_FRAME <= m_iSHikiStopCount[horse_no] ){
					m_iRightSHikiCount[horse_no] = 0;	// 全部のモーションのフレーム数終了したら初期化
				}
			}
			
			if( m_iRightSHikiCount[horse_no] == 0 ){
				m_iRightSHikiCount[horse_no] = -1;	// 全部のモーションのフレーム数終了したら初期化
				m_iSHikiStopCount[horse_no] = 0;
			}
		}
		if( 0 <= m_iLeftSHikiCount[horse_no] ){
			m_iLeftSHikiCount[horse_no]--;	//モーション動いてる合図
			
			if( now_sta != CActionStatus.ACT_LR_PULL.HIDARIHIKI_S ){
				m_iSHikiStopCount[horse_no] ++;
				if( S_LR_PULL_STOP_FRAME <= m_iSHikiStopCount[horse_no] ){
					m_iLeftSHikiCount[horse_no] = 0;	// 全部のモーションのフレーム数終了したら初期化
				}
			}
			
			if( m_iLeftSHikiCount[horse_no] == 0 ){
				m_iLeftSHikiCount[horse_no] = -1;	// 全部のモーションのフレーム数終了したら初期化
				m_iSHikiStopCount[horse_no] = 0;
			}
		}
		
		// Clears the large pull continuation once the jockey animation is none of the four pull
		// motions.
		int ariswer_no = m_inMotionMain.GetAnmStatus( horse_no , (int)CMotionMain.ANM_CONDITION.JKY_MOT );
		if( ariswer_no != (int)CActionStatus.ACT_STA.MIGIHIKI ){
			if( ariswer_no != (int)CActionStatus.ACT_STA.HIDARIHIKI ){
				if( ariswer_no != (int)CActionStatus.ACT_STA.YOREMIGIHIKI ){
					if( ariswer_no != (int)CActionStatus.ACT_STA.YOREHIDARIHIKI ){
						m_bLargePullContinueFlg[ horse_no ] = false;
					}
				}
			}
		}
		
		// START is reported on the frame a large pull counter passes 11, both on a first start and
		// after each reload of 12. END is reported when both counters are idle, and LOOP
		// otherwise.
		if( m_iRightLHikiCount[ horse_no ] == 11 || m_iLeftLHikiCount[ horse_no ] == 11 ){
			m_eSideMoveMotSta[ horse_no ] = SIDE_MOVE_MOT_STA.START;
		}else if( m_iRightLHikiCount[ horse_no ] == -1 && m_iLeftLHikiCount[ horse_no ] == -1 ){
			m_eSideMoveMotSta[ horse_no ] = SIDE_MOVE_MOT_STA.END;
		}else{
			m_eSideMoveMotSta[ horse_no ] = SIDE_MOVE_MOT_STA.LOOP;
		}
	}
	
	//フレームなどを格納しておくリスナー状態変数
	private void SetInsideFrameFlg(int horse_no)
	{
		// Rebuilds every flag from scratch each frame. Press, shigoki, whip and whip change flags
		// are single-frame pulses because they test one exact counter value; pull flags stay up
		// across the counter window.
		m_stInsideFrameFlg[horse_no].bOsaeS = false;
		m_stInsideFrameFlg[horse_no].bOsaeL = false;
		m_stInsideFrameFlg[horse_no].bRightLPull = false;
		m_stInsideFrameFlg[horse_no].bLeftLPull = false;
		m_stInsideFrameFlg[horse_no].bShigokiS = false;
		m_stInsideFrameFlg[horse_no].bShigokiM = false;
		m_stInsideFrameFlg[horse_no].bShigokiL = false;
		m_stInsideFrameFlg[horse_no].bWhip = false;
		m_stInsideFrameFlg[horse_no].bWhipCng = false;
		m_stInsideFrameFlg[horse_no].bRightYorePull = false;
		m_stInsideFrameFlg[horse_no].bLeftYorePull = false;
		m_stInsideFrameFlg[horse_no].bRightSPull = false;
		m_stInsideFrameFlg[horse_no].bLeftSPull = false;
		
		if(isInsideFrameOsaeS(horse_no)){
			m_stInsideFrameFlg[horse_no].bOsaeS = true;
		}
		if(isInsideFrameOsaeL(horse_no)){
			m_stInsideFrameFlg[horse_no].bOsaeL = true;
		}
		if(isInsideFrameRightLPull(horse_no)){
			m_stInsideFrameFlg[horse_no].bRightLPull = true;
		}
		if(isInsideFrameLeftLPull(horse_no)){
			m_stInsideFrameFlg[horse_no].bLeftLPull = true;
		}
		if(isInsideFrameShigokiS(horse_no)){
			m_stInsideFrameFlg[horse_no].bShigokiS = true;
		}
		if(isInsideFrameShigokiM(horse_no)){
			m_stInsideFrameFlg[horse_no].bShigokiM = true;
		}
		if(isInsideFrameShigokiL(horse_no)){
			m_stInsideFrameFlg[horse_no].bShigokiL = true;
		}
		if(isInsideFrameWhip(horse_no)){
			m_stInsideFrameFlg[horse_no].bWhip = true;
		}
		if(isInsideFrameWhipCng(horse_no)){
			m_stInsideFrameFlg[horse_no].bWhipCng = true;
		}
		if(isInsideFrameRightYorePull(horse_no)){
			m_stInsideFrameFlg[horse_no].bRightYorePull = true;
		}
		if(isInsideFrameLeftYorePull(horse_no)){
			m_stInsideFrameFlg[horse_no].bLeftYorePull = true;
		}
		if(isInsideFrameRightSPull(horse_no)){
			m_stInsideFrameFlg[horse_no].bRightSPull = true;
		}
		if(isInsideFrameLeftSPull(horse_no)){
			m_stInsideFrameFlg[horse_no].bLeftSPull = true;
		}
	}
	
	// モーションが全て中立かどうか
	private bool isAllNeutral(int horse_no)
	{
		// True when no counted motion is running: every counter is -1, yore counters may still run
		// while a large pull continues, and the base motion is not one that isRevoWhip reports.
		if( m_iOsaeSCount[ horse_no ] == -1 && m_iOsaeLCount[ horse_no ] == -1 &&
		  m_iRightLHikiCount[ horse_no ] == -1 && m_iLeftLHikiCount[ horse_no ] == -1 &&
		  m_iShigokiCount[ horse_no ] == -1 && m_iWhipCount[ horse_no ] == -1 &&
		  m_iWhipChangeCount[ horse_no ] == -1 && ( m_iRightYorehikiCount[ horse_no ] == -1 || m_bLargePullContinueFlg[ horse_no ] ) &&
		  ( m_iLeftYorehikiCount[ horse_no ] == -1 || m_bLargePullContinueFlg[ horse_no ] ) &&
		  ! isRevoWhip( horse_no ) )
		{
			return true;
		}
		
		
		// 全部ー１になる前にカウンタ終了したらチェックに引っかからないので予防線の設定、終了したやつから順に条件に入れていくのバグる
		if(
		   m_iOsaeSCount[horse_no]==4 ||
		   m_iOsaeLCount[horse_no]==4 ||
		   m_iRightLHikiCount[horse_no] == 4 ||
		   m_iLeftLHikiCount[horse_no] == 4 ||
		   m_iShigokiCount[horse_no] == 4 ||
		   m_iWhipCount[horse_no] == 4 ||
		   m_iWhipChangeCount[horse_no] == 4 ||
		   m_iRightYorehikiCount[horse_no] == 4 ||
		   m_iLeftYorehikiCount[horse_no] == 4
		   ){
			// Fallback when some counter sits at 4. The horse counts as neutral if the action
			// status is NON and no whip or shigoki is stocked, except when shigoki is at 4 while
			// the whip is still counting. This lets the neutral reset happen before every counter
			// has reached -1.
			CActionStatus.ACT_STA action_status = m_inActionStatus.GetNowActSta(horse_no);
			if(		action_status == CActionStatus.ACT_STA.NON &&
					m_iWhipInputStock[horse_no]==0 &&
					m_iShigokiInputStock[horse_no]==0
			){
				if(		m_iShigokiCount[horse_no] == 4 &&
						0 < m_iWhipCount[horse_no]			){
					return false;
				}
				return true;
			}
		}
		
		return false;
	}
	
	private bool isRevoWhip(int horse_no)
	{
		// isAllNeutral refuses neutral while the jockey base motion index is 55 or 56.
		int index = m_inTeData.GetRaceJkyBaseMotIndex( horse_no );
		
		return (index == 55 || index == 56 ? true : false );
	}
	
	private bool isInsideFrameOsaeS(int horse_no)
	{
		// Pulses when the counter equals 3; with need_frame 4 the counter starts at 16, and a held
		// press pulses again each 12-frame cycle.
		return ( m_iOsaeSCount[horse_no] == (c_MOT_START_FRAME - NEED_FRAME_OSAE_SHIGOKI) ? true : false );
	}
	
	private bool isInsideFrameOsaeL(int horse_no)
	{
		return ( m_iOsaeLCount[horse_no] == (c_MOT_START_FRAME - NEED_FRAME_OSAE_SHIGOKI) ? true : false );
	}
	
	private bool isInsideFrameRightLPull(int horse_no)
	{
		// Open while Define.isInside places the counter between 0 and 11.
		return ( Define.isInside( m_iRightLHikiCount[horse_no] , 0 , c_MIX_LHIKI_STOCK_FRAME ) ? true : false );
	}
	
	private bool isInsideFrameLeftLPull(int horse_no)
	{
		return ( Define.isInside( m_iLeftLHikiCount[horse_no] , 0 , c_MIX_LHIKI_STOCK_FRAME ) ? true : false );
	}
	
	private bool isInsideFrameShigokiS(int horse_no)
	{
		// The strength comes from CActionStatus's backup status rather than m_eSigokiBackup, and
		// it decides which shigoki flag fires at count 3.
		if( m_iShigokiCount[horse_no] == (c_MOT_START_FRAME - NEED_FRAME_OSAE_SHIGOKI) && m_inActionStatus.GetBackupActSta(horse_no) == CActionStatus.ACT_STA.SIGOKI_S)
		{
			return true;
		}
		return false;
	}
	
	private bool isInsideFrameShigokiM(int horse_no)
	{
		if( m_iShigokiCount[horse_no] == (c_MOT_START_FRAME - NEED_FRAME_OSAE_SHIGOKI) && m_inActionStatus.GetBackupActSta(horse_no) == CActionStatus.ACT_STA.SIGOKI_M)
		{
			return true;
		}
		return false;
	}
	
	private bool isInsideFrameShigokiL(int horse_no)
	{
		// BAGUNNUI also raises the large shigoki flag, matching the L motion it plays.
		if( m_iShigokiCount[horse_no] == (c_MOT_START_FRAME - NEED_FRAME_OSAE_SHIGOKI) )
		{
			if( m_inActionStatus.GetBackupActSta(horse_no) == CActionStatus.ACT_STA.SIGOKI_L
			  || m_inActionStatus.GetBackupActSta(horse_no) == CActionStatus.ACT_STA.BAGUNNUI ){
				return true;
			}
		}
		return false;
	}
	
	private bool isInsideFrameWhip(int horse_no)
	{
		// Example: a hit frame of 5 fires when the whip counter equals 7; each replay reloads 12
		// and fetches the hit frame again.
		return ( ( c_MOT_START_FRAME - m_iWhipHitFrame[horse_no] ) == m_iWhipCount[horse_no] ? true : false );
	}
	
	// シゴキ中はシゴキのモーションの動きと同期するように短くします（シゴキ中のムチ音が聞こえない）
	private bool isInsideFrameWhipCng(int horse_no)
	{
		// A shigoki-based change pulses at count 7, a normal one at 15.
		if( m_bShigokiWhipCng[ horse_no ] ){
			return ( m_iWhipChangeCount[ horse_no ] == (c_MOT_START_FRAME - NEED_FRAME_WHIP_CNG_FAST) ? true : false );
		}
		
		return ( m_iWhipChangeCount[ horse_no ] == ((c_MOT_START_FRAME*2) - NEED_FRAME_WHIP_CNG_NORMAL) ? true : false );
	}
	
	private bool isInsideFrameRightYorePull(int horse_no)
	{
		return ( Define.isInside( m_iRightYorehikiCount[horse_no] , 0 , c_MIX_YOREHIKI_STOCK_FRAME ) ? true : false );
	}
	
	private bool isInsideFrameLeftYorePull(int horse_no)
	{
		return ( Define.isInside( m_iLeftYorehikiCount[horse_no] , 0 , c_MIX_YOREHIKI_STOCK_FRAME ) ? true : false );
	}
	
	private bool isInsideFrameRightSPull(int horse_no)
	{
		// Small pulls use the same 0 to 11 window, and because the counter loads 12 and drops to
		// 11 in the start frame, the flag is up from that very frame.
		return ( Define.isInside( m_iRightSHikiCount[horse_no] , 0 , c_MIX_SHIKI_STOCK_FRAME ) ? true : false );
	}
	
	private bool isInsideFrameLeftSPull(int horse_no)
	{
		return ( Define.isInside( m_iLeftSHikiCount[horse_no] , 0 , c_MIX_SHIKI_STOCK_FRAME ) ? true : false );
	}
}
