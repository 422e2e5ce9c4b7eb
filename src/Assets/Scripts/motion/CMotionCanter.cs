/*
 * Drives one horse's jockey celebration after the race. Each frame, only if that horse is the
 * player's and ranks first, it counts down a frame timer and picks one random pose once. When the
 * timer reads 3, it moves through that pose's GutsMotionData step list. The chosen motion id goes
 * to the jockey slots of the shared CRsBelnelinData singleton, keyed by horse number. Init must
 * run before MainOnFrame so the play info exists.
 */
using UnityEngine;

class CMotionCanter
{
	//u_＊＊0～7
	//u_CC（脚番号）（ggp_別名）
	//0 u_CC_aof
	//1 u_CC_brd
	//2 u_CC_straight             
	//3 u_CC_cha_L
	//4 u_CC_cha_R
	//5 u_CC_fkr
	//6 u_CC_nrm
	//7 u_CC_stp

	//騎手の基本モーション(自然体)を扱います
	public const int CJA_NORMAL     =  0; //自然体
	public const int CJA_GUTS_1_L	=	1; //gpp_cc_ksr3 左手で抑える
	public const int CJA_GUTS_2_L	=	2; //gpp_cc_ksr4 左手で小さく抑える
	public const int CJA_GUTS_3_L	=	3; //gpp_cc_ksr5 左脇に挟み込む
	public const int CJA_GUTS_4_L	=	4; //じっと手
	public const int CJA_GUTS_5_L	=	5; // 鞭腕組
	public const int CJA_GUTS_6_L	=	6; // 　
	public const int CJA_GUTS_1_R	=	7; // ガトリング鞭一発
	public const int CJA_GUTS_2_R	=	8; // 鞭出して止まる
	public const int CJA_GUTS_3_R	=	9; // 右脇に挟んで構える
	public const int CJA_GUTS_4_R	=	10;// 右手で止める
	public const int CJA_GUTS_5_R	=	11;// 鞭とめ
	public const int CJA_GUTS_6_R	=	12;// 鞭張手
	
	//カウントの更新に便利っす
	public const int CANTER_JKY_ANM_NUM = 13;
	
//------------------------------------------------
	private CRsRaceInitData m_inInitData;
	private CRsBelnelinData 	m_inTeData ;
	private CGeneralPurpose m_inGene;
	private int m_iHorseNo;
	private CMotionRace.MOT_PLAY_INFO m_stPlayInfo;
	private int  m_iPlayMotNo;
	/// <summary>
	/// Set true once the random pose is chosen and never cleared in this class, not even by Init,
	/// so the pose is picked only once for this object's life.
	/// </summary>
	private bool m_bPlay;
	
	public CMotionCanter() {
		m_inInitData = CRsRaceInitData.Instance();
		m_inTeData  = CRsBelnelinData.Instance();	
		m_inGene = CGeneralPurpose.Instance(); 
	}
	
	//--------------------
	public void OnDestroy() {
	}
	
	//--------------------
	public void Init(int horse_no) {
		m_iHorseNo = horse_no;
		m_stPlayInfo = new CMotionRace.MOT_PLAY_INFO();
		m_stPlayInfo.iMotId    =   GutsMotionData.s_apGutsAnmDat[0].stMotDat[0].iId[0];
		m_stPlayInfo.iAnmId    = 0;
		// -1 keeps SetNextAnm idle until MainOnFrame queues a pose.
		m_stPlayInfo.iNextAnmId= -1;
		m_stPlayInfo.iFrame      = 3;//ここを起点にして1F～モーションをセット
		m_stPlayInfo.iBlendFrame = 3;
		m_stPlayInfo.stNowMotDat  = GutsMotionData.s_apGutsAnmDat[0].stMotDat;
		m_iPlayMotNo = 0;
	}
	
	//馬、騎手関連のセッティング
	public void InitMotReq() { //流しコードの中で使うのでInitには入れない
		
		//馬モーション
		m_inTeData.SetRaceHrsBodyMotIndex(m_iHorseNo,16);
		m_inTeData.SetRaceHrsNeckMotIndex(m_iHorseNo,16);
		m_inTeData.SetRaceHrsTailMotIndex(m_iHorseNo,4);
		m_inTeData.SetRaceHrsManeMotIndex(m_iHorseNo,0 );//髪モーションはいちおう置いておく

		//人モーション
		m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo,40);
		m_inTeData.SetRaceJkyNeckMotIndex(m_iHorseNo,40);
		m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo,40);
		//※途中で何らかの理由で入れられなかった場合は、負の値を指定すればOK。
		
		//馬モーションブレンド比率
		m_inTeData.SetHrsBodyMotPer(m_iHorseNo, -1.0f);
		m_inTeData.SetHrsNeckMotPer(m_iHorseNo, -1.0f);
		m_inTeData.SetHrsTailMotPer(m_iHorseNo, -1.0f);
		m_inTeData.SetHrsManeMotPer(m_iHorseNo, -1.0f);

		//騎手モーションブレンド比率
		m_inTeData.SetJkyBaseMotPer(m_iHorseNo, -1.0f);
		m_inTeData.SetJkyNeckDirPer(m_iHorseNo, -1.0f);
		m_inTeData.SetJkyArmMotPer (m_iHorseNo, -1.0f);
	}
	
	//--------------------一定時間でモーションチェンジ
	public void MainOnFrame() {
		//S
		if(!m_inGene.isPlayer(m_iHorseNo)||m_inGene.GetHorseNoFromFinalRank(0)!=m_iHorseNo) return;//自馬が一位のときのみ
		// Runs before SetNextAnm, so the first call lowers the starting 3 to 2, and the first
		// switch waits until the timer counts back down to 3.
		ManageMotFrame();//モーション切り替えタイミング管理
		
		//1位のときのガッツポーズランダム
		if(!m_bPlay) {
			//6種類のガッツポーズランダムで発動
			//6=MAX
			int randam = Define.Rand(6);
			m_stPlayInfo.iNextAnmId = randam;
			
			//ここで左右
			//左向きは多くのゲームで向きで判定しているとのこと
			if(m_inInitData.GetRotateInfo()==0){//左回り
				m_inTeData.SetWhipHoldLeft(m_iHorseNo,false);//左向き時は鞭を右手にする
				// Adding 6 moves a left-hand index onto its right-hand pair, for example
				// CJA_GUTS_1_L (1) to CJA_GUTS_1_R (7).
				m_stPlayInfo.iNextAnmId+=6;
			}
			Debug.Log("ガッツポーズ種類 = "+m_stPlayInfo.iNextAnmId+"\n");
			m_bPlay = true;
		}
		
		if(SetNextAnm()) {
			CanterMotReq(m_stPlayInfo.iMotId);
		}
		//E
	}
	
	//--------------------
	private void ManageMotFrame() {
		if(0<m_stPlayInfo.iFrame) {
			m_stPlayInfo.iFrame--;
			// On reaching 0, the timer restarts from the frame count of the first entry in the
			// current list, not the entry now playing. With 30 it reads 3 again after 27 more
			// frames, which is when the next step is taken.
			if(isMotEnd()) {
				//モーションが終わったらdefaultにしようと思う
				if(m_stPlayInfo.stNowMotDat!=null)
					m_stPlayInfo.iFrame = m_stPlayInfo.stNowMotDat[0].iFrame;
			}
		}
		if(0<m_stPlayInfo.iBlendFrame) {
			m_stPlayInfo.iBlendFrame--;
		}
	}
	
	//--------------------
	private bool SetNextAnm() {
		if(m_stPlayInfo.iNextAnmId==-1) {return(false);} //キック待ち
		if(!isMotPlayTiming()) {return(false);}//意味わからんがTiming=3調整した値
		
		if(m_stPlayInfo.iNextAnmId!=-1) {
			m_stPlayInfo.iAnmId = m_stPlayInfo.iNextAnmId;
		}
		// An out-of-range pose or step index leaves the motion unchanged but keeps the queued
		// index, so it is tried again at the next matching frame.
		if(GutsMotionData.s_apGutsAnmDat.Length<=m_stPlayInfo.iAnmId||
		   GutsMotionData.s_apGutsAnmDat[m_stPlayInfo.iAnmId].stMotDat.Length<=m_iPlayMotNo)
		{
			return(false);
		}
		m_stPlayInfo.stNowMotDat = GutsMotionData.s_apGutsAnmDat[m_stPlayInfo.iAnmId].stMotDat;
		m_stPlayInfo.iMotId   = m_stPlayInfo.stNowMotDat[m_iPlayMotNo].iId[0];
		
		// Bit 4 ends the sequence and queues the default list 0 from its first step. Bit 1 or bit
		// 0 moves to the next step. List 0 simply stays queued as itself.
		if(m_stPlayInfo.iAnmId!=0) {
			int flg = m_stPlayInfo.stNowMotDat[m_iPlayMotNo].iFlg;
			if((flg&(1<<4))!=0) {
				m_stPlayInfo.iNextAnmId = 0;
				m_iPlayMotNo = 0;
			} else if((flg&(1<<1))!=0) {
				 m_iPlayMotNo++;
			}else if((flg&(1<<0))!=0){
				m_iPlayMotNo++;
			}else {
				Assertion.Assert(false);
			}
		}else {
			m_stPlayInfo.iNextAnmId = 0;
		}
		return(true);
	}
	
	//--------------------
	private void CanterMotReq(int mot_id) {
		// All three jockey slots get the same id, so base, neck and arm play one motion together.
		m_inTeData.SetRaceJkyBaseMotIndex(m_iHorseNo,mot_id);
		m_inTeData.SetRaceJkyNeckMotIndex(m_iHorseNo,mot_id);	
		m_inTeData.SetRaceJkyArmMotIndex(m_iHorseNo,mot_id);
	}
	
	//--------------------
	private bool isMotEnd() {
		if(m_stPlayInfo.iFrame==0) {
			return(true);
		}
		return(false);
	}
	
	private bool isMotPlayTiming() {
		if(m_stPlayInfo.iFrame==3) {
			return(true);
		}
		return(false);
	}
}
//---------------------------end files
