/*
 * Runs three reel slots (left, center, right) for the player's horse, keeping each slot's state in
 * the shared CRsBelnelinData. Every slot moves from _GATE to _START when the start count is 0, to
 * _SPIN once a distance threshold is passed, and then stops on a number. A slot stops on 7 only if
 * isRevoFailure is false and that slot's own check passes; otherwise GetSlotNumberExe7 picks a
 * number other than 7. The right slot can stop on 7 only when isRevoGo passes, which also needs
 * the left and center slots to show 7, and that sets the state to GO.
 */
using System;
using UnityEngine;

class CRevolution
{
	public const int REVO_SLOT_LEFT				= 0;
	public const int REVO_SLOT_CENTER			= 1;
	public const int REVO_SLOT_RIGHT			= 2;
	public const int REVO_SLOT_NUM				= 3;

	private const int START_PASSING_GRADE	= 100;
	private const int ITIDORI_PASSING_GRADE	= 100;
	private const int DOTYU_PASSING_GRADE	= 600;

	private CRsRaceInitData	m_inInitData	= null;
	private CRsBelnelinData	m_inTeData		= null;
	private CGeneralPurpose	m_inGene		= null;
	private CAbility		m_inAbility		= null;
	private CComThink		m_inComThink	= null;
	private CHorseCondition	m_inHorseCondition = null;
	private CHorseTegotae	m_inHorseTegotae	= null;
	private CRideGrading	m_inRideGrading		= null;
	private CStart			m_inStart			= null;
	private int m_iMyHorseNo;
	private REVO_STA m_eRevoSta;

	public enum REVO_STA : uint
	{
	    NON,
	    GO,
	    END,
		NUM
	}

    /// <summary>
    /// The constructor runs once per Instance() lifetime, so every slot is reset to _GATE and the
    /// state to NON only when a new instance is made after Destroy().
    /// </summary>
    private CRevolution()
    {
		m_inInitData	= CRsRaceInitData.Instance();
		m_inTeData		= CRsBelnelinData.Instance();
		m_inGene		= CGeneralPurpose.Instance();
		m_inAbility		= CAbility.Instance();
		m_inComThink	= CComThink.Instance();
		m_inHorseCondition = CHorseCondition.Instance();
		m_inHorseTegotae = CHorseTegotae.Instance();
		m_inRideGrading	= CRideGrading.Instance();
		m_inStart		= CStart.Instance();

		m_iMyHorseNo	= m_inInitData.GetPlayerID();

		m_eRevoSta		= REVO_STA.NON;

		for(int i = 0; i < REVO_SLOT_NUM; i++){
			m_inTeData.SetSlotStatus(i, RaceEnum.SLOT_STATUS._GATE);
		}
    }

	public REVO_STA GetRevoSta()
	{
		return m_eRevoSta;
	}
	private static CRevolution	pInstance = null;
    public void OnDestroy()
    {
    }

    public static CRevolution	Instance()
	{
		if (pInstance == null) {
			pInstance = new CRevolution();
		}
		return (pInstance);
    }

    public static void Destroy()
	{
		if (pInstance != null)
            pInstance.OnDestroy();
		pInstance = null;
	}


    public void MainOnFrame()
    {
    }

    private void CtrlLeftSlot()
    {
		float iDist = m_inInitData.GetDist();

		if(m_inTeData.GetSlotStatus(REVO_SLOT_LEFT) == RaceEnum.SLOT_STATUS._GATE){
			if (m_inGene.GetStartCount()==0) {
				m_inTeData.SetSlotStatus(REVO_SLOT_LEFT, RaceEnum.SLOT_STATUS._START);
			}
		}
		else if(m_inTeData.GetSlotStatus(REVO_SLOT_LEFT) == RaceEnum.SLOT_STATUS._START){
			// Races of 1600 or less spin at a fixed 350; longer races spin at a third minus 50,
			// e.g. 2400 gives 750.
			float dist = 0;
			if(1600 >= iDist){
				dist = 350;
			}
			else{
				dist = iDist / 3 - 50;
			}

			if(CHorseMove.Instance().GetDist(m_iMyHorseNo) >= dist){
				m_inTeData.SetSlotStatus(REVO_SLOT_LEFT, RaceEnum.SLOT_STATUS._SPIN);
			}
		}
		else if(m_inTeData.GetSlotStatus(REVO_SLOT_LEFT) == RaceEnum.SLOT_STATUS._SPIN){
			// Stops 50 after the spin point: 400 for short races, and 800 for 2400.
			float dist = 0;
			if(1600 >= iDist){
				dist = 400;
			}
			else{
				dist = iDist / 3;
			}

			if(CHorseMove.Instance().GetDist(m_iMyHorseNo) >= dist){
				RaceEnum.SLOT_STATUS e_slot = RaceEnum.SLOT_STATUS._0;
				if(isRevoFailure()){
					e_slot = GetSlotNumberExe7();
				}
				else if(isLeftSlot7OK()){
					e_slot = RaceEnum.SLOT_STATUS._7;
				}else{
					e_slot = GetSlotNumberExe7();
				}
				m_inTeData.SetSlotStatus(REVO_SLOT_LEFT, e_slot);
			}
		}
	}

	private void CtrlCenterSlot()
	{
		float iDist = m_inInitData.GetDist();

		if(m_inTeData.GetSlotStatus(REVO_SLOT_CENTER) == RaceEnum.SLOT_STATUS._GATE){
			if (m_inGene.GetStartCount()==0) {
				m_inTeData.SetSlotStatus(REVO_SLOT_CENTER, RaceEnum.SLOT_STATUS._START);
			}
		}
		else if(m_inTeData.GetSlotStatus(REVO_SLOT_CENTER) == RaceEnum.SLOT_STATUS._START){
			// Example: 1600 gives a spin at 950 and a stop at 990 (iDist-610); 2400 gives 1550 and
			// 1600.
			float dist = 0;
			if(1600 >= iDist){
				dist = iDist - 650;
			}
			else{
				dist = iDist * 2 / 3 - 50;
			}

			if(CHorseMove.Instance().GetDist(m_iMyHorseNo) >= dist){
				m_inTeData.SetSlotStatus(REVO_SLOT_CENTER, RaceEnum.SLOT_STATUS._SPIN);
			}
		}
		else if(m_inTeData.GetSlotStatus(REVO_SLOT_CENTER) == RaceEnum.SLOT_STATUS._SPIN){
			float dist = 0;
			if(1600 >= iDist){
				dist = iDist - 610;
			}
			else{
				dist = iDist * 2 / 3;
			}

			if(CHorseMove.Instance().GetDist(m_iMyHorseNo) >= dist){
				RaceEnum.SLOT_STATUS e_slot = RaceEnum.SLOT_STATUS._0;
				if(isRevoFailure()){
					e_slot = GetSlotNumberExe7();
				}
				else if(isCenterSlot7OK()){
					e_slot = RaceEnum.SLOT_STATUS._7;
				}else{
					e_slot = GetSlotNumberExe7();
				}
				m_inTeData.SetSlotStatus(REVO_SLOT_CENTER, e_slot);
			}
		}
	}

	/// <summary>
	/// Unlike the other slots, this one uses the remaining distance: it spins at 650 left and is
	/// forced to a non-7 number below 200 left.
	/// </summary>
	private void CtrlRightSlot()
	{
		if(m_inTeData.GetSlotStatus(REVO_SLOT_RIGHT) == RaceEnum.SLOT_STATUS._GATE){
			if (m_inGene.GetStartCount()==0) {
				m_inTeData.SetSlotStatus(REVO_SLOT_RIGHT, RaceEnum.SLOT_STATUS._START);
			}
		}
		else if(m_inTeData.GetSlotStatus(REVO_SLOT_RIGHT) == RaceEnum.SLOT_STATUS._START){
			if(650 >= m_inGene.GetRestDist(m_iMyHorseNo)){
				m_inTeData.SetSlotStatus(REVO_SLOT_RIGHT, RaceEnum.SLOT_STATUS._SPIN);
			}
		}
		else if(m_inTeData.GetSlotStatus(REVO_SLOT_RIGHT) == RaceEnum.SLOT_STATUS._SPIN){
			RaceEnum.SLOT_STATUS e_slot = RaceEnum.SLOT_STATUS._0;
			if(200 > m_inGene.GetRestDist(m_iMyHorseNo)){
				e_slot = GetSlotNumberExe7();
				m_inTeData.SetSlotStatus(REVO_SLOT_RIGHT, e_slot);
			}
			else if(CMotionStatus.Instance().isExecWhip(m_iMyHorseNo)){
				if(isRevoFailure()){
					e_slot = GetSlotNumberExe7();
				}
				else if(isRevoGo()){
					e_slot = RaceEnum.SLOT_STATUS._7;
					m_eRevoSta = REVO_STA.GO;
				}else{
					e_slot = GetSlotNumberExe7();
				}
				m_inTeData.SetSlotStatus(REVO_SLOT_RIGHT, e_slot);
			}
		}
	}

	/// <summary>
	/// Each check can only set the result to true, so any single rough loss, hit, kakari,
	/// yarukinasi or yore count above 0 forces every slot off 7.
	/// </summary>
	private bool isRevoFailure()
	{
		bool bRtn = false;

		if(m_inHorseCondition.isRoughLoseOnce(m_iMyHorseNo))
			bRtn = true;

		if(0 < m_inHorseCondition.GetHitNum(m_iMyHorseNo))
			bRtn = true;

		if(0 < m_inHorseCondition.GetKakariCnt(m_iMyHorseNo)
		|| 0 < m_inHorseCondition.GetYarukinasiCnt(m_iMyHorseNo)
		|| 0 < m_inHorseCondition.GetYoreNum(m_iMyHorseNo))
		    bRtn = true;

		return bRtn;
	}

	/// <summary>
	/// Needs the race distance within the horse's inclusive minDist..maxDist and an aptitude of at
	/// least 99 for the ground: turf when GetGroundInfo() is 0, dirt for any other value.
	/// </summary>
	private Boolean isLeftSlot7OK()
	{
		float iDist = m_inInitData.GetDist();
		float minDist = m_inInitData.getHorseAtt(m_iMyHorseNo).minDist;
		float maxDist = m_inInitData.getHorseAtt(m_iMyHorseNo).maxDist;

		if(iDist < minDist || maxDist < iDist){
			return false;
		}

		if(m_inInitData.GetGroundInfo() == 0){
			if(99 > m_inInitData.getHorseAtt(m_iMyHorseNo).turf){
				return false;
			}
		}
		else{
			if(99 > m_inInitData.getHorseAtt(m_iMyHorseNo).dirt){
				return false;
			}
		}

		return true;
	}

	private Boolean isCenterSlot7OK()
	{
		float iRed = this.m_inStart.GetStartRedNeedle();
		float iBlue = this.m_inStart.GetStartBlueNeedle();
		// The red and blue start needles must differ by less than 1, e.g. 10.5 and 11.2 (0.7)
		// pass.
		if(1 <= Math.Abs(iRed - iBlue)){
			return false;
		}

		if(m_inRideGrading.GetItidoriPoint(m_iMyHorseNo) != ITIDORI_PASSING_GRADE){
			return false;
		}

		return true;
	}

	/// <summary>
	/// All checks are evaluated; any one failing leaves the result false.
	/// </summary>
	private Boolean isRevoGo()
	{
		Boolean bRtn = true;

		if(m_inTeData.GetSlotStatus(REVO_SLOT_LEFT) != RaceEnum.SLOT_STATUS._7){
			bRtn = false;
		}
		if(m_inTeData.GetSlotStatus(REVO_SLOT_CENTER) != RaceEnum.SLOT_STATUS._7){
			bRtn = false;
		}
		int iDotyu = m_inRideGrading.GetDotyuPoint(m_iMyHorseNo);
		if(iDotyu < DOTYU_PASSING_GRADE){
			bRtn = false;
		}
		if(!m_inHorseTegotae.isMaxRender()){
			bRtn = false;
		}
		// Allows at most one whip outside the start.
		if(1 < m_inHorseCondition.GetWhipCntExcStart(m_iMyHorseNo)){
			bRtn = false;
		}
		float iRestDist = m_inGene.GetRestDist(m_iMyHorseNo);
		int iSpartDist = m_inComThink.GetSpartDist(m_iMyHorseNo);
		// For example, with a spart distance of 400 the remaining distance must be from 410 to 430
		// inclusive.
		if(iRestDist < iSpartDist + 10 || iRestDist > iSpartDist + 30){
			bRtn = false;
		}
		float iRunSpd = CHorseSpeed.Instance().GetRunSpd(m_iMyHorseNo);
		// Running speed must be within 100 of the sigoki limit speed.
		float mochibanSpd = CHorseSpeed.Instance().GetSigokiLimitSpd(m_iMyHorseNo)-100;
		if(iRunSpd < mochibanSpd){
			bRtn = false;
		}
		if(m_inAbility.isBadAbiGoOnce(m_iMyHorseNo)){
			bRtn = false;
		}
		if(!m_inAbility.isGoodAbiGoOnce(m_iMyHorseNo)){
			bRtn = false;
		}
		if(600 < iRestDist && 200 > iRestDist){
			bRtn = false;
		}
		if(bRtn){
			Define.PRINT("【レボ】レボ発動！！！\n");
		}

		return bRtn;
	}

	/// <summary>
	/// Draws again until the value passes Define.isInside(0, 9) and is not 7, then casts 3 plus
	/// that value to SLOT_STATUS.
	/// </summary>
	private RaceEnum.SLOT_STATUS GetSlotNumberExe7()
	{
		int iNum = -1;
		do{
			iNum = Define.Rand(9);
		}while(!Define.isInside(iNum, 0, 9) || iNum == 7);

		RaceEnum.SLOT_STATUS enNum = (RaceEnum.SLOT_STATUS)(3+iNum);

		return enNum;
	}
	/// <summary>
	/// True once the tegotae value reaches 0 or below.
	/// </summary>
	private Boolean isRevoEnd()
	{
		if(0 >= CHorseTegotae.Instance().GetTegotae(m_iMyHorseNo)){
			return true;
		}

		return false;
	}

}
