/*
 * Assigns kaeshiuma animations to each shown horse and its jockey once, at initialisation. OnInit
 * takes the two singletons, gives every horse not marked as cancelled a random condition state,
 * and looks up that state's row in KaeshiumaAnimDat. It then passes the resulting motion numbers
 * to the race data setters. OnDestroy drops the singletons.
 */
using UnityEngine;

class CKaeshiumaAnmCtrl
{
	private const int		SEC = 60;

	private CRsBelnelinData	m_inTeData;
	private CGeneralPurpose	m_inGene;

	public CKaeshiumaAnmCtrl()
	{
	}

	//./馬のアニメーションの変更リクエストを発行
	private void SetKaeshiumaUmaAnm()
	{
		int state;

		//表示していない馬へはアクション割り当てを行わない
		for(int i=0; i<m_inGene.GetHorseNum(); i++)
		{
			if(m_inGene.isCancel(i))
				continue;

			// Random.Range with int bounds excludes the maximum, giving 0 to 6, one value per
			// condition group in kaeshiuma_uma_base.
			state = UnityEngine.Random.Range(0, 7);

			ReqBaseAnm(state, i);
		}
	}


	//./返し馬の連続馬アニメーションテーブルから、状態番号指定によりアニメーションを設定
	private void ReqBaseAnm(int cond_type, int no)
	{
		int idx;
		int kaeshiuma_uma_base_max = 0;
		int tmp;
		int Body;
		int Mane;
		int Tail;
		int Neck;
		int jkyAnm;

		// Counts the rows of the chosen group up to the row whose first value is -1; every current
		// group has one usable row, so the count is 1.
		do
		{
			if(KaeshiumaAnimDat.kaeshiuma_uma_base[cond_type][kaeshiuma_uma_base_max][0] == -1)
				break;
			kaeshiuma_uma_base_max++;
		}
		while(true);

		Assertion.Assert((kaeshiuma_uma_base_max > 0));
		// The picked row index is reused for kaeshiuma_jky_base, whose entries run parallel to the
		// horse rows.
		idx = Define.RandExc(kaeshiuma_uma_base_max);

		tmp = KaeshiumaAnimDat.kaeshiuma_uma_base[cond_type][idx][0];//./Body
		Body = KaeshiumaAnimDat.kaeshiuma_uma_anm[tmp];
		// Each row value is mapped through kaeshiuma_uma_anm; a -1 result means no motion of that
		// kind and leaves that part's current setting alone.
		if(Body != -1)
		{
			m_inTeData.SetRaceHrsBodyMotIndex(no, Body);
		}

		tmp = KaeshiumaAnimDat.kaeshiuma_uma_base[cond_type][idx][1];//./Mane
		Mane = KaeshiumaAnimDat.kaeshiuma_uma_anm[tmp];
		if(Mane != -1)
		{
			m_inTeData.SetRaceHrsManeMotIndex(no, Mane);
		}

		tmp = KaeshiumaAnimDat.kaeshiuma_uma_base[cond_type][idx][2];//./Tail
		Tail = KaeshiumaAnimDat.kaeshiuma_uma_anm[tmp];
		if(Tail != -1)
		{
			m_inTeData.SetRaceHrsTailMotIndex(no, Tail);
		}

		tmp = KaeshiumaAnimDat.kaeshiuma_uma_base[cond_type][idx][3];//./Neck
		Neck = KaeshiumaAnimDat.kaeshiuma_uma_anm[tmp];
		if(Neck != -1)
		{
			m_inTeData.SetRaceHrsNeckMotIndex(no, Neck);
		}

		tmp = KaeshiumaAnimDat.kaeshiuma_jky_base[cond_type][idx];//./Jky
		jkyAnm = KaeshiumaAnimDat.kaeshiuma_jky_anm [tmp];
		if(jkyAnm != -1)
		{
			// For example, state 4 gives jockey value RIDE03 (2), which maps to motion 74.
			m_inTeData.SetRaceJkyBaseMotIndex(no, jkyAnm);
		}
	}

	//./遷移条件のチェック
	private bool CheckAnmCodeEnd(int id)
	{
		return true; 
	}

	//./暫定。馬三つアニメーション同時に終わる前提
	private int RaceHorseTailMotionFinishCheck(int horse_no)
	{
		return 0;
	}

	//---------------------------------------
	//初期化
	//---------------------------------------
	public void OnInit()
	{
		m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		SetKaeshiumaUmaAnm();
	}

	//---------------------------------------
	//廃棄
	//---------------------------------------
	public void OnDestroy()
	{
		m_inTeData = null;
		m_inGene = null;
	}


	//---------------------------------------
	//関数
	//---------------------------------------
	public void OnFrameMove()
	{
	}

	// DEBUG
	public void ReqBaseAnm_DEBUG(char cond_type, int nActType)
	{
	}
}
