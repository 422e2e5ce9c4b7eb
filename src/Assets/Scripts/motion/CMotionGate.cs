/*
 * Drives one horse's motions while it waits in the gate and as the race starts, writing motion
 * indices for the horse's body, neck and tail and the jockey's base, neck and arm into the shared
 * CRsBelnelinData. Init must run first. After that, MainOnFrame runs during the gate or race
 * phase: a timed lottery may pick one action, MotPlayCtrl requests the action, base or start
 * motion, and ManageFrameCnt counts the active motion down. m_iFrameCnt is the single timer for
 * both action and start motions. Once the start motion has counted down, isStartMotEnd reports
 * true.
 */
using UnityEngine;

class CMotionGate
{
	//基本モーションパターン
	public const int GATE_MOT_BASE_TYPE_01	= 0; //基本モーション標準型
	public const int GATE_MOT_BASE_TYPE_02	= 1; //基本モーション立ち上がり気味
	public const int GATE_MOT_BASE_TYPE_NUM	= 2; //個数
	
	//必要？スタートタイプ
	public enum GATE_MOT_START_TYPE {
		GATE_MOT_START_TYPE_NORMAL ,
		GATE_MOT_START_TYPE_LATE01 ,
		GATE_MOT_START_TYPE_LATE02 ,
		GATE_MOT_START_TYPE_LATE03 ,
		GATE_MOT_START_TYPE_NUM ,
	}
	
	//アクションモーションパターン
	public const int GATE_MOT_ACT_TYPE_NONE	= 0; //アクションモーションなし
	public const int GATE_MOT_ACT_TYPE_01	= 1; //アクションモーション起き上がり側転
	public const int GATE_MOT_ACT_TYPE_02	= 2; //アクションモーション残り棒気にしすぎて脚取られる 
	public const int GATE_MOT_ACT_TYPE_03	= 3; //アクションモーション余所気にしすぎ往生際が悪い
	public const int GATE_MOT_ACT_TYPE_04	= 4; //アクションモーションデカイのが立って後ろ見て悩む
	public const int GATE_MOT_ACT_TYPE_05	= 5; //アクションモーションケーキモーションで悩む
	public const int GATE_MOT_ACT_TYPE_NUM	= 6; //個数

	//「まだか・・まだなのかや・・・」（地団駄踏む）
	
//------------------------------------------------
	
	private CRsBelnelinData 	m_inTeData ;
	private CGeneralPurpose m_inGene;
	private CProcessUnit 	m_inProcessUnit;
	private CStart      	m_inStart;
	private int m_iHorseNo;
	private int m_eBaseMotType;
	private int m_eActMotType;
	private int m_eStartMotType;
	/// <summary>
	/// Frames left in the current action or start motion. It is loaded from the frame tables and
	/// decremented once per MainOnFrame while it is positive.
	/// </summary>
	private int m_iFrameCnt;
	/// <summary>
	/// Set once the lottery picks a column. Only Init clears it, so at most one action is drawn per
	/// Init.
	/// </summary>
	private bool m_bActionFlg;
	private bool m_bActMotPlayFlg; 
	private bool m_bStartMotPlayFlg; 
	private bool m_bStartMotEndFlg;
	
	//モーションテーブル
	private int[] s_aUmaBaseMot 	= { 6,7};    //=2個
	private int[] s_aJkyBaseMot 	= {29,30};   //=2個
	
	/// <summary>
	/// Indexed by action type. Entry 0 belongs to GATE_MOT_ACT_TYPE_NONE and is never requested.
	/// Jockey types 4 and 5 reuse 29, the first base jockey motion, and s_anGateActMotFrame gives
	/// each action's length in frames.
	/// </summary>
	private int[] s_aUmaActMot 	= {-1, 8, 9,10,11,12};    //=6個
	private int[] s_aJkyActMot 	= {-1,31,32,33,29,29};    //=6個
	private int[] s_anGateActMotFrame 	= {-1, 90, 94,104,180,180};    //=6個

	/// <summary>
	/// Indexed by the start type from CStart. Entry 0 is the NORMAL type, which MotPlayCtrl never
	/// requests.
	/// </summary>
	private int[] s_aUmaStartMot	= {-1,13,14,15,15};    //=4個
	private int[] s_aJkyStartMot	= {-1,34,35,36,37};    //=4個
	private int[] s_aUmaStartTailMot	= {-1, 6, 7, 8, 8};    //=4個
	private int[] s_anStartMotFrame	=	{-1,29,27,37,37};       //=4個

	
	/// <summary>
	/// Rows are indexed by the class from GetPdkCond and columns by action type 0..5. The columns
	/// are tried in order, zeros are skipped, and the first one that passes Define.PerCheck wins.
	/// If column 0 (NONE) wins, the draw is still marked done and the horse gets no action.
	/// </summary>
	private int[,] s_aiActionPerTbl = {
		//当確率が高く注意する必要があるのは、ｲ100～ﾆまで
		//機械的にこれだけで行くと遅刻を警戒した外枠常連が発生するので、常連度低い回は準備であるとしておく
		//			ｲ   ﾛ  ﾊ  ﾆ    ﾎ   ﾍ   ﾄ
		/*甘ちゃん*/{90, 0,  0 , 0 , 60 , 100},
		/*     */{90, 0,  0 , 0 , 60 , 100},
		/*優等生*/{80, 0,  0 , 0 , 50 , 100},
		/*準備*/   {65, 0,  80, 90, 95 , 100},
		/*常連*/   {40, 0,  70, 90, 95 , 100},
		/*     */{60, 70, 80, 90, 95 , 100},
		/*不良生*/{30, 50, 70, 90, 95 , 100},
	};
	
	//基本モーションタイプ決め打ちテーブル
	//20140314:	m_eBaseMotType制御整理
	private int[] m_eBaseTypeTbl = new int[8];
	
//------------------------------------------------
	
	public CMotionGate() {
		// Only fetches the shared singletons; the per-horse state stays unset until Init is
		// called.
		m_inTeData = CRsBelnelinData.Instance();	
		m_inGene = CGeneralPurpose.Instance();
		m_inProcessUnit = CProcessUnit.Instance();
		m_inStart = CStart.Instance();
	}
	
	//--------------------
	public bool isStartMotEnd () {
		return(m_bStartMotEndFlg); 
	}
	
	//--------------------
	public void OnDestroy() {

	}
	
	//--------------------
	public void Init(int horse_no) {
		
		//基本モーションタイプテーブル初期化
		//20140314:	m_eBaseMotType制御整理
		InitTbl();
		
		// m_eBaseMotType is set only here, so in this class the base motion is always type 01.
		m_iHorseNo = horse_no;
		m_eBaseMotType 	= GATE_MOT_BASE_TYPE_01;
		m_eActMotType 	= GATE_MOT_ACT_TYPE_NONE;
		// A placeholder; it is overwritten with CStart's type before any start motion is
		// requested.
		m_eStartMotType	= (int)GATE_MOT_START_TYPE.GATE_MOT_START_TYPE_LATE01;

		m_iFrameCnt = 0;
		
		m_bActionFlg = false;
		m_bActMotPlayFlg = false;
		m_bStartMotPlayFlg = false;
		m_bStartMotEndFlg  = false;

		// Requests the base motion at once so the horse has motion indices before its first frame.
		BaseMotReq();

	}
	
	//基本モーションタイプテーブル
	//20140314:	m_eBaseMotType制御整理
	private void InitTbl() {
		// Entries 0-3 use type 01 and entries 4-6 use type 02. Entry 7 keeps its default 0, which
		// equals GATE_MOT_BASE_TYPE_01.
		m_eBaseTypeTbl[0] = GATE_MOT_BASE_TYPE_01;
		m_eBaseTypeTbl[1] = GATE_MOT_BASE_TYPE_01;
		m_eBaseTypeTbl[2] = GATE_MOT_BASE_TYPE_01;
		m_eBaseTypeTbl[3] = GATE_MOT_BASE_TYPE_01;
		m_eBaseTypeTbl[4] = GATE_MOT_BASE_TYPE_02;
		m_eBaseTypeTbl[5] = GATE_MOT_BASE_TYPE_02;
		m_eBaseTypeTbl[6] = GATE_MOT_BASE_TYPE_02;
	}

	//--------------------
	public void MainOnFrame() {
		//ゲートの時間管理
		if(m_inGene.isGate()||m_inGene.isRace()) {
			// The lottery runs before play control, so an action drawn on this frame is requested
			// on the same frame.
			SetActionMotType();
			MotPlayCtrl();
		}
	}
	
	//--------------------
	private void SetActionMotType() {
		//アクションモーション抽選タイミング

		for(int horse_no=0; horse_no<m_inGene.GetHorseNum(); horse_no++)
		{
			//自分の馬のみ抽選する
			if(horse_no!=m_iHorseNo) continue;
			
			//ゲートが空いてるか
			if(m_inGene.isCancel(horse_no)) continue;
			
			//既にアクション中
			if(m_bActionFlg) continue;
			
			//馬番によって確率発動タイミングをパラらせる
			//外枠は1頭あたり抽選頻度を落として遅刻を回避させる
			//内枠から実行する(ゲート速度考慮したｽﾀｰﾄ時間差を簡易に作成)
			int interval=0;
			if(m_eBaseMotType ==GATE_MOT_BASE_TYPE_01) {
				interval = 60; 
			}else {
				interval = 80;
			}

			// Draws only on the frame where the gate count modulo interval equals horse_no + 10.
			// Example: horse 3 with interval 60 draws at counts 13, 73, 133 and so on. A horse
			// whose horse_no + 10 reaches interval never draws.
			if(horse_no+10!=m_inProcessUnit.GetGateCnt()%interval) continue;
			
			//癖特性ｸﾗｽ別の抽選実施
			int pdkclass;
			pdkclass = m_inGene.GetPdkCond(horse_no);
			for(int action_no=0; action_no<GATE_MOT_ACT_TYPE_NUM; action_no++)
			{
				//アクション種類番号0は無し
				if(s_aiActionPerTbl[pdkclass,action_no]==0) continue;
				
				if(Define.PerCheck(s_aiActionPerTbl[pdkclass,action_no]))
				{
					//モーション種類をセット
					m_eActMotType = action_no;
					//馬ごとのアクション抽選済み
					m_bActionFlg = true;
					//モーション発火
					break; //break for loop
				}
			}
		}
	}

	//--------------------
	private void MotPlayCtrl() {
		//アクションモーション	モーション再生要求
		if(m_eActMotType!=GATE_MOT_ACT_TYPE_NONE&&
		   m_bActMotPlayFlg 	==false	 &&
		   m_bStartMotPlayFlg	==false)
		{
			// The pending type is cleared right after the request so the action fires once.
			// m_bActMotPlayFlg blocks another action until ManageFrameCnt clears it, and a running
			// start motion suppresses actions altogether.
			ActMotReq();
			m_bActMotPlayFlg = true;
			m_eActMotType = GATE_MOT_ACT_TYPE_NONE;
		}
		
		//基本モーションタイプの変化はしない
		//基本モーション	モーション終了時で基本モーション再生要求
		if(isMotEnd())
		{
			// While no timed motion runs, the base indices are rewritten every frame; a started
			// start motion stops them from being replaced.
			if(m_bStartMotPlayFlg==false)
				BaseMotReq();
		}
		
		//スタートモーション モーション再生要求
		if(m_inStart.isStartProcess(m_iHorseNo))
		{
			//スタートモーションフレームの指定
			//基本はm_iFrameCnt=0
			//t_start_timeが早いor遅いのときに
			m_eStartMotType = m_inStart.GetStartType(m_iHorseNo);
			
			// A non-NORMAL type is requested only once. NORMAL hits the assertion, so CStart is
			// expected to return a late type here.
			if(m_eStartMotType!=(int)GATE_MOT_START_TYPE.GATE_MOT_START_TYPE_NORMAL)
			{
				if(m_bStartMotPlayFlg == false) {
					StartMotReq();
					m_bStartMotPlayFlg = true;
				}
			}
			else
			{
				Assertion.Assert(false);
			}
		}
		
		//モーションフレーム管理
		ManageFrameCnt();
	}
	
	//--------------------
	private void ManageFrameCnt() {
		//フレーム更新
		if(0<m_iFrameCnt) {
			m_iFrameCnt--;
			// Example: a type 1 action loads 90. When the count has been decremented to 1, the
			// action flag clears and the next frame requests the base motion. For a start motion
			// the end flag is set instead and stays set.
			if(isMotEnd())
			{
				if(m_bStartMotPlayFlg)
				{
					m_bStartMotEndFlg = true;
				}
				else
				{
					m_bActMotPlayFlg = false;
				}
				
			}
		}
	}
	
	//--------------------
	private void NormalRunMotReq() {
		//旋回立ち状態でのモーション再生処理
	}
	
	//--------------------
	private void BaseMotReq() {
		m_inTeData.SetRaceHrsBodyMotIndex(m_iHorseNo,s_aUmaBaseMot[m_eBaseMotType]);
		m_inTeData.SetRaceHrsNeckMotIndex(m_iHorseNo,s_aUmaBaseMot[m_eBaseMotType]);
		// The tail always uses fixed index 5, whatever the base type.
		m_inTeData.SetRaceHrsTailMotIndex(m_iHorseNo,5);
		
		m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo,s_aJkyBaseMot[m_eBaseMotType]);
		m_inTeData.SetRaceJkyNeckMotIndex(m_iHorseNo,s_aJkyBaseMot[m_eBaseMotType]);	
		m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo,s_aJkyBaseMot[m_eBaseMotType]);
	}
	
	//--------------------
	private void ActMotReq() {
		
		// No tail index is set, so the tail keeps the index from the last base or start request.
		m_inTeData.SetRaceHrsBodyMotIndex(m_iHorseNo,s_aUmaActMot[m_eActMotType]);
		m_inTeData.SetRaceHrsNeckMotIndex(m_iHorseNo,s_aUmaActMot[m_eActMotType]);
		
		m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo,s_aJkyActMot[m_eActMotType]);
		m_inTeData.SetRaceJkyNeckMotIndex(m_iHorseNo,s_aJkyActMot[m_eActMotType]);	
		m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo,s_aJkyActMot[m_eActMotType]);
		
		m_iFrameCnt = s_anGateActMotFrame[m_eActMotType];
	}
	
	//--------------------
	private void StartMotReq() {
		m_inTeData.SetRaceHrsBodyMotIndex(m_iHorseNo,s_aUmaStartMot[m_eStartMotType]);
		m_inTeData.SetRaceHrsNeckMotIndex(m_iHorseNo,s_aUmaStartMot[m_eStartMotType]);
		// Unlike the action request, the start motion also replaces the tail index.
		m_inTeData.SetRaceHrsTailMotIndex(m_iHorseNo,s_aUmaStartTailMot[m_eStartMotType]);
		
		m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo,s_aJkyStartMot[m_eStartMotType]);
		m_inTeData.SetRaceJkyNeckMotIndex(m_iHorseNo,s_aJkyStartMot[m_eStartMotType]);	
		m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo,s_aJkyStartMot[m_eStartMotType]);
		
		m_iFrameCnt = s_anStartMotFrame[m_eStartMotType];
	}
	
	//--------------------
	private bool isMotEnd() {
		// A count of 0, whether before any timed motion or after one runs out, also counts as
		// ended.
		if(m_iFrameCnt<=1) {
			//モーションが終わったらdefaultにしようと思う
			//やっぱり最後に値を入れとかないと嫌なので
			//スタートモーション完全終了したのを見てから基本モーション移行
			return(true);
		}
		return(false);
	}
}
//---------------------------end files
