/*
 * Lazily created singleton that turns each gesture reported by a RaceInputCatcher into
 * race-control results: a direction STATE, a reins action L_POS and a whip side. MainInput maps
 * the catcher's input type to a STATE, using distance thresholds scaled to the screen size. It
 * sets the whip side when the state newly becomes a button press, and sets L_POS only when the tap
 * lies in the reins area. MainOnFrame keeps those results for one call after MainInput sets them,
 * then resets them, and updates the sigoki flags from the current state. isToFront clears its flag
 * when read.
 */
using UnityEngine;

public class CInput
{
	
	
	////////////////////////////////
	// public Method
	private CInput()
	{
		// Only Instance can call this private constructor. The clear flag starts true, so the
		// first MainOnFrame resets the results.
		m_inInitData = CRsRaceInitData.Instance();
		m_inTeData = CRsBelnelinData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		m_inTime = CTime.Instance();
		m_eInput = INPUT.NONE;
		m_bInputClearFlg = true;
		m_eStatus = STATE.NONE;
		m_eL_Pos = L_POS.NO;
		m_eWhip = WHIP.NO;
		m_stNowInputCoord = new InputCoord( 0f, 0f );
		m_stL_DownInputCoord = new InputCoord( 0f, 0f );
		m_stL_DblClickInputCoord = new InputCoord( 0f, 0f );
		m_stR_DownInputCoord = new InputCoord( 0f, 0f );
		m_stR_DblClickInputCoord = new InputCoord( 0f, 0f );
		m_fR_DownRadian = 0f;
		m_bToFrontFlg = false;
		m_bSigokiInputFlg = false;
		m_bSigokiModeFLg = false;
		m_fSigokiX_Pos = -1f;
	}
	
	public void ResetR_DownRadian()
	{
		m_fR_DownRadian = 0;
	}
	
	public INPUT GetInput(){
		return m_eInput;
	}
	
	public STATE GetStatus(){
		return m_eStatus;
	}
	
	public L_POS GetL_Pos(){
		return m_eL_Pos;
	}
	
	public InputCoord GetNowInputCoord(){
		return m_stNowInputCoord;
	}
	
	public float GetR_DownRadian(){
		return m_fR_DownRadian;
	}
	
	public bool isNowSigokiCheck(){
		return m_bSigokiModeFLg;
	}
	
	public float GetX_PosOnSigoki(){
		return m_fSigokiX_Pos;
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public void OnDestroy()
	{
	}
	
	/// <summary>
	/// Instance this instance.
	/// </summary>
	public static CInput Instance()
	{
		// The object is built on the first call, and every later call returns it until Destroy
		// runs.
		if( pInstance == null )
		{
			pInstance = new CInput();
		}
		return pInstance;
	}
	
	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public static void Destroy()
	{
		if( pInstance != null )
		{
			pInstance.OnDestroy();
		}
		// With the reference set to null, the next Instance call builds a new object with all
		// state reset.
		pInstance = null;
	}
	
	public void MainOnFrame()
	{
		// MainInput sets the flag to false, so the results it wrote survive the next MainOnFrame,
		// which only sets the flag back. The MainOnFrame after that clears them unless MainInput
		// ran again in between.
		if( m_bInputClearFlg )
		{
			m_eInput = INPUT.NONE;
			m_eStatus = STATE.NONE;
			m_eL_Pos = L_POS.NO;
			m_eWhip = WHIP.NO;
		}
		else
		{
			m_bInputClearFlg = true;
		}

		// Runs after the clearing step, so a cleared frame sees STATE.NONE and ends sigoki mode.
		CheckSigokiInput();
	}
	
	
	public void MainInput(RaceInputCatcher inputCatcher, RaceInputCatcher.InputType currentInputType) {

		// Input is taken only during the gate-to-goal, lose-run or winning-run phases. Otherwise
		// the method returns, leaving the earlier results and the catcher's type untouched.
		if (!m_inGene.isGateToGoaled() && !m_inGene.isLoseRun() && !m_inGene.isWinningRun()) {
			return;
		}

		//ドラッグ＆フリックモードのときにタップだけだったら手綱操作しない
		if ( inputCatcher.ctrlType == RaceInputCatcher.CTRL_TYPE.DRAG_AND_FLICK){
			// In drag-and-flick mode it returns early when there is no drag and no flick with a
			// nonzero release distance, and the type is not tap, push button or press.
			if (!inputCatcher.IsDrag() && (!inputCatcher.IsFlick() || inputCatcher.DistanceOnRelease == 0) && inputCatcher.CurrentInputType != RaceInputCatcher.InputType.TAP && inputCatcher.CurrentInputType != RaceInputCatcher.InputType.PUSH_BUTTON && inputCatcher.CurrentInputType != RaceInputCatcher.InputType.PRESS ) {
				return;
			}
		}
		
		//タップ画面内か
		m_ReinsTerritoryMin.Set(UnityEngine.Screen.width*REINS_TERRITORY_MIN_RATE.x, UnityEngine.Screen.height*REINS_TERRITORY_MIN_RATE.y);
		m_ReinsTerritoryMax.Set(UnityEngine.Screen.width*REINS_TERRITORY_MAX_RATE.x, UnityEngine.Screen.height*REINS_TERRITORY_MAX_RATE.y);
		UnityEngine.Vector2 tapPos = inputCatcher.GetTapPos();
		bool isInTerritory = m_ReinsTerritoryMin.x <= tapPos.x && m_ReinsTerritoryMin.y <= tapPos.y && tapPos.x <= m_ReinsTerritoryMax.x && tapPos.y <= m_ReinsTerritoryMax.y;

		
		// The cast goes by number, so each catcher InputType value becomes the INPUT member with
		// the same number.
		m_eInput = (INPUT)currentInputType;
		m_bInputClearFlg = false;

		float distance = 0;
		if( inputCatcher.ctrlType == RaceInputCatcher.CTRL_TYPE.DRAG_AND_FLICK ){
			// In drag-and-flick mode a flick gives 10000, which passes any large threshold, so
			// every flick becomes a large pull. No flick gives 0, which means the small form.
			distance = inputCatcher.IsFlick() ? 10000f : 0f;
		}else{
			distance = inputCatcher.Distance;
		}
		STATE sta_old = m_eStatus;
		

		//キー入力座標、増減座標の更新
		HIKI_LARGE_DISTANCE = UnityEngine.Screen.width/(float)BASE_WIDTH;
		HIKI_LARGE_DISTANCE *= HIKI_LARGE_BASE_DISTANCE;
		OSAE_LARGE_DISTANCE = UnityEngine.Screen.height/(float)BASE_HEIGHT;
		OSAE_LARGE_DISTANCE *= OSAE_LARGE_BASE_DISTANCE;
		m_eStatus = GetNewStatus( m_eInput, m_eStatus, distance );
		SetEachInputCoord( m_eStatus, sta_old, 0, 0 );
		
		
		// The whip is decided from the state before and after this call, and does not depend on
		// the reins-area check.
		m_eWhip = GetWhipInput( sta_old, inputCatcher.GetTapPos() );
		
		// Outside the reins area, L_POS keeps whatever value MainOnFrame last left in it.
		if( isInTerritory ){
			m_eL_Pos = GetActionTerritory();
			CheckLR_Dir( sta_old );
		}

		if( inputCatcher != null ){
			inputCatcher.ResetType();
		}
	}

	/// <summary>
	/// True only during a race, before the player has reached the goal, and once CTime reports more
	/// than 0.5 since the start for that player.
	/// </summary>
	private bool isWatchBack(){
		if (!m_inGene.isRace()) {
			return false;
		}
		
		int player_no =  m_inInitData.GetPlayerID();
		if (m_inGene.isGoal(player_no)) {
			return false;
		}
		
		return 0.5 < m_inTime.GetRealTimeExcStart (player_no) ? true : false;
	}
	
	public WHIP GetWhip()
	{
		WHIP tmp = m_eWhip;
		return tmp;
	}
	
	public bool isToFront()
	{
		bool bRet = m_bToFrontFlg;
		// Read-once: the flag is cleared as it is returned.
		m_bToFrontFlg = false;
		return bRet;
	}
	
	public bool GetSigokiInputFlg() {
		bool bRet = m_bSigokiInputFlg;
		return bRet;
	}
	
	private void CheckSigokiInput() {

		// Each call with STATE.UP turns sigoki mode on again, then turns it off at once if
		// Define.isOutside rejects the jockey's base motion index against 13 to 17. Any other
		// state clears both flags.
		if( m_eStatus == STATE.UP ){//入力値STATE＝UPで開始

			if( !m_bSigokiModeFLg ) {
				m_bSigokiModeFLg = true;
				m_bSigokiInputFlg = true;
			}

			if( m_bSigokiModeFLg ){
				int iNowMotion;
				iNowMotion = m_inTeData.GetRaceJkyBaseMotIndex( m_inInitData.GetPlayerID() );
				
				if( Define.isOutside( iNowMotion, 13, 17 ) )	//手綱操作モーションじゃないやつだったら
					m_bSigokiModeFLg = false;
			}
		}
		else { //入力値 STATE != UP で終了
			// While the state stays UP, m_bSigokiInputFlg stays true even if mode was dropped,
			// because only this branch clears it.
			m_bSigokiInputFlg = false;
			m_bSigokiModeFLg = false;
		}
	}
	
	/// <summary>
	/// Gets the new status.
	/// </summary>
	/// <returns>The new status.</returns>
	/// <param name="input">Input.</param>
	/// <param name="eOldSta">E old sta.</param>
	/// <param name="distance">Distance.</param>
	private STATE GetNewStatus( INPUT input, STATE eOldSta, float distance ){
		// NONE and TAP give STATE.NONE. DOWN, LEFT and RIGHT become the large form when distance
		// reaches the threshold; for example, LEFT with distance 200 and a threshold of 180 gives
		// LEFT_L. Values not listed trip the assertion.
		STATE	eRet = STATE.NONE;
		
		switch( input ){
		case INPUT.NONE: break;
		case INPUT.UP: eRet = STATE.UP;break;
		case INPUT.UP_LEFT: eRet = STATE.UP_LEFT; break;
		case INPUT.UP_RIGHT: eRet = STATE.UP_RIGHT; break;
		case INPUT.DOWN:
			if( distance >= OSAE_LARGE_DISTANCE )
				eRet = STATE.DOWN_L;
			else
				eRet = STATE.DOWN;
			break;
		case INPUT.DOWN_LEFT:
			eRet = STATE.DOWN_LEFT;
			break;
		case INPUT.DOWN_RIGHT:
			eRet = STATE.DOWN_RIGHT;
			break;
		case INPUT.LEFT:
			if( distance >= HIKI_LARGE_DISTANCE )
				eRet = STATE.LEFT_L;
			else
				eRet = STATE.LEFT;
			break;
		case INPUT.RIGHT:
			if( distance >= HIKI_LARGE_DISTANCE )
				eRet = STATE.RIGHT_L;
			else
				eRet = STATE.RIGHT;
			break;
		case INPUT.TAP: break;
		case INPUT.PRESS: eRet = STATE.PRESS; break;
		case INPUT.PUSH_BUTTON: eRet = STATE.PUSH_BUTTON; break;
		default:
			Assertion.Assert( false );
			break;
		}
		
		return eRet;
	}
	
	//InputCoordの更新
	private void SetEachInputCoord( STATE new_status, STATE old_status, float x, float y ){

	}
	
	///<summary>
	///アクション範囲取得 ※キー入力の方向でアクション決定
	///</summary>
	private L_POS GetActionTerritory(){
		// The sigoki flag here was set by the last MainOnFrame, not by the status computed in this
		// MainInput call.
		if( m_bSigokiModeFLg )
			return L_POS.NO;
		
		L_POS	eRet = L_POS.NO;
 
		// DOWN and DOWN_L both give OSAE_S. PRESS, PUSH_BUTTON and NONE give L_POS.NO.
		switch( m_eStatus ){
		case STATE.UP: //上入力
			eRet = L_POS.SIGOKI_S;
			break;
		case STATE.UP_LEFT: //左上入力
			eRet = L_POS.SIGOKI_HIDARI;
			break;
		case STATE.UP_RIGHT: //右上入力
			eRet = L_POS.SIGOKI_MIGI;
			break;
		case STATE.DOWN_L:  //下入力
			eRet = L_POS.OSAE_S;
			break;
		case STATE.DOWN:  //下入力
			eRet = L_POS.OSAE_S;
			break;
		case STATE.DOWN_LEFT: //左下入力
			eRet = L_POS.OSAEHIDARIHIKI;
			break;
		case STATE.DOWN_RIGHT: //右下入力
			eRet = L_POS.OSAEMIGIHIKI;
			break;
		case STATE.LEFT: //左入力
			eRet = L_POS.HIDARIHIKI_S;
			break;
		case STATE.RIGHT: //右入力
			eRet = L_POS.MIGIHIKI_S;
			break;
		case STATE.LEFT_L: //大左入力
			eRet = L_POS.HIDARIHIKI_L;
			break;
		case STATE.RIGHT_L: //大右入力
			eRet = L_POS.MIGIHIKI_L;
			break;
		default: break;

		}

		return eRet;
	}

	private void CheckLR_Dir( STATE old_status ){
		if( m_bSigokiModeFLg )
			return;
		
		//直線は横入力でも判定しない
		if( !isWatchBack() )
			return;
	}
	
	//2点座標間の距離を求める
	//※データの仕様を変更しなくても良いようにabsをとる
	private float GetLengthBetween2InputCoord( float x, float y ){
		// The inputs are squared, so taking the absolute value does not change the result: (3, -4)
		// gives 5.
		x = System.Math.Abs( x );
		y = System.Math.Abs( y );
		float fLength = (float)System.Math.Sqrt( (double)(x*x + y*y) );
		return fLength;
	}
	
	//2点座標間の角度を求める
	private float GetAngleBetween2InputCoord( float x, float y ){
		float fRet = (float)0;
		
		if( x == 0 && y == 0 )
			return fRet;
		
		// Acos gives 0 to 180 degrees and a negative y mirrors that to 180 to 360, then the result
		// is subtracted from 360. (0,1) gives 270, (0,-1) gives 90, (1,0) gives 360, and (0,0)
		// returns 0 early.
		double dRet = System.Math.Acos( x/System.Math.Sqrt( (double)(x*x + y*y) ) );
		
		double dDeg = Define.R2D( dRet );
		if( y < 0 )
			dDeg = 360.0-dDeg;
		
		fRet = (float)(360.0-dDeg);
		return fRet;
	}
	
	//タップしたか
	//画面左半分 = L、右半分 = R
	private WHIP GetWhipLR( UnityEngine.Vector2 tapPos ) {
		// A tap exactly at the midpoint counts as R; on a 720-wide screen, x = 360 gives R.
		float half = UnityEngine.Screen.width * 0.5f;
		if(  tapPos.x < half ) {
			return WHIP.L;
		}
		return WHIP.R;
	}
	
	private WHIP GetWhipInput( STATE old_status, UnityEngine.Vector2 tapPos ) {
		// No whip during replay, photo, winning run, lose run or result. Of the phases MainInput
		// accepts, only gate-to-goal can reach the checks below.
		if (m_inGene.isReplay () || m_inGene.isPhoto () || m_inGene.isWinningRun () || m_inGene.isLoseRun () || m_inGene.isResult ()) {
			return WHIP.NO;
		}
		
		// The whip fires only on the call where the state changes to TAP or PUSH_BUTTON, so
		// holding the same state gives WHIP.NO afterwards.
		if( m_eStatus== STATE.TAP && old_status != STATE.TAP){
			return GetWhipLR(tapPos);
		}else if( m_eStatus== STATE.PUSH_BUTTON && old_status != STATE.PUSH_BUTTON ){
			return GetWhipLR(tapPos);
		} else {
			return WHIP.NO;
		}
	}
	
	//指定範囲内にタッチ箇所座標があるか
	private bool isPosInAppointRange( ref InputCoord pInputCoord, ref InputRect pInputRect ) {
		// The bounds are inclusive, and iTop is the smaller y value: the point must satisfy iTop
		// <= y <= iDown.
		if ( pInputRect.iTop <= pInputCoord.fPosY && pInputRect.iDown >= pInputCoord.fPosY && pInputRect.iLeft <= pInputCoord.fPosX && pInputRect.iRight >= pInputCoord.fPosX ) {
			return true;
		}
		return false;
	}
	
	////////////////////////////////
	// Input Coordinate
	/// <summary>
	/// Sets the now input coord.
	/// </summary>
	private void SetNowInputCoord( float x, float y ){
		m_stNowInputCoord.fPosX = x;
		m_stNowInputCoord.fPosY = y;
	}
	//////////////////////
	// L System
	/// <summary>
	/// Sets the L_down input coord.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void SetL_DownInputCoord( float x, float y ){
		m_stL_DownInputCoord.fPosX = x;
		m_stL_DownInputCoord.fPosY = y;
	}
	
	/// <summary>
	/// Sets the L_dblclick input coord.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void SetL_DblClickInputCoord( float x, float y ){
		m_stL_DblClickInputCoord.fPosX = x;
		m_stL_DblClickInputCoord.fPosY = y;
	}
	
	
	//////////////////////
	// R System
	/// <summary>
	/// Sets the R_down input coord.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void SetR_DownInputCoord( float x, float y ){
		m_stR_DownInputCoord.fPosX = x;
		m_stR_DownInputCoord.fPosY = y;
	}
	
	/// <summary>
	/// Sets the R_dblclick input coord.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void SetR_DblClickInputCoord( float x, float y ){
		m_stR_DblClickInputCoord.fPosX = x;
		m_stR_DblClickInputCoord.fPosY = y;
	}
	
	////////////////////////////////
	// public define
	public enum INPUT{
		/// <summary>
		/// These numbers are not in declaration order. MainInput casts catcher values into this
		/// enum by number, so both must keep the same numbering.
		/// </summary>
		NONE = 11,
		
		LEFT = 6, //左キー入力
		RIGHT = 7, //右キー入力
		
		UP = 0, //上入力
		UP_LEFT = 1, //左上入力
		UP_RIGHT = 2, //右上入力
		DOWN = 3, //下入力
		DOWN_LEFT = 4, //左下入力
		DOWN_RIGHT = 5, //右下入力
		TAP = 8, //タップ
		PRESS = 9,
		PUSH_BUTTON = 10,
		
		NUM = 12
	};
	public enum STATE{
		/// <summary>
		/// Members count up from NONE = 0 in the order written, separately from INPUT. GetNewStatus
		/// does the mapping between the two.
		/// </summary>
		NONE = 0,
		
		LEFT,//左
		LEFT_L,//左（大）
		RIGHT,//右
		RIGHT_L,//右（大）
		
		UP,//上
		UP_LEFT,//斜め左上
		UP_RIGHT,//斜め右上
		DOWN,//下
		DOWN_LEFT,//斜め左下
		DOWN_RIGHT,//斜め右下
		DOWN_L,//下（大）
		TAP,//タップ
		PRESS,
		PUSH_BUTTON,
		
		NUM
	};
	public enum WHIP{
		NO = 0,
		L = 1,
		R = 2,
		
		NUM
	};
	public enum L_POS{
		NO = 0,
		MUHANNOU=1,
		OSAE_S = 2, //(押コン：下)
		OSAE_L = 3,
		HIDARIHIKI_S = 4, //(引コン小：左)
		HIDARIHIKI_L = 5, //(引コン大：左)
		MIGIHIKI_S = 6, //(引コン小：右)
		MIGIHIKI_L = 7, //(引コン大：右)
		OSAEHIDARIHIKI = 8, //(押コン：左下)
		OSAEMIGIHIKI = 9, //(押コン：右下)
		SIGOKI_S = 10, //(↑方向)
		SIGOKI_HIDARI = 11, //(↖方向)
		SIGOKI_MIGI = 12, //(↗方向)
		
		NUM
	};
	
	////////////////////////////////
	// define
	public const int TADUNA_TERRITORY_TOP = 250;
	public const int TADUNA_TERRITORY_DOWN = 500;
	public const int TADUNA_TERRITORY_LEFT = 200;
	public const int TADUNA_TERRITORY_RIGHT = 600;
	
	private const int BASE_WIDTH = 720;
	private const float HIKI_LARGE_BASE_DISTANCE = 180.0f;
	/// <summary>
	/// MainInput recomputes this before each GetNewStatus call, which is the only place it is read.
	/// </summary>
	private float	HIKI_LARGE_DISTANCE;
	
	private const int BASE_HEIGHT = 1280;
	private const float OSAE_LARGE_BASE_DISTANCE = 160.0f;
	private float	OSAE_LARGE_DISTANCE;
	
	//判定に使用する定数
	//指の察知を行わない長さ
	private const int LENGTH_NO_RESPONSE = 30;
	private const int LENGTH_SL_BORDER = 100;
	
	/// <summary>
	/// Fractions of screen width and height that MainInput multiplies into m_ReinsTerritoryMin and
	/// m_ReinsTerritoryMax.
	/// </summary>
	private Vector2 REINS_TERRITORY_MIN_RATE = new Vector2(0.0f,0.15f);
	private Vector2 REINS_TERRITORY_MAX_RATE = new Vector2(1.0f,0.7f);
	private Vector2 m_ReinsTerritoryMin = Vector2.zero;
	private Vector2 m_ReinsTerritoryMax = Vector2.zero;
	

	private const float	ANGLE_ACTION_SIGOKI			= 30.0f;

	private const float	ANGLE_ACTION_HIDARIHIKI		= 150.0f;
	private const float	ANGLE_ACTION_OSAEHIDARIHIKI	= 210.0f;
	private const float	ANGLE_ACTION_OSAE			= 240.0f;
	private const float	ANGLE_ACTION_OSAEMIGIHIKI	= 300.0f;
	private const float	ANGLE_ACTION_MIGIHIKI		= 330.0f;
	private const float ANGLE_ACTION_MAX			= 360.0f;

	private const double SIGOKI_CHECK_TIME = 0.3;
	private const float LENGTH_SIGOKI_MODE_GO = -30.0f;
	private const float LENGTH_ONE_SIGOKI = -20.0f;

	private const int	SIGOKI_RESET_FRAME = 78;

	public const float ANGLE_LR_DIR_LEFT = -35.0f;
	public const float ANGLE_LR_DIR_RIGHT = 35.0f;
	

	
	/// <summary>
	/// A class, so GetNowInputCoord hands out this same object, and callers see later writes to it.
	/// </summary>
	public class InputCoord
	{
		public InputCoord( float x, float y ){
			fPosX = x;
			fPosY = y;
		}
		public float fPosX;
		public float fPosY;
	};
	
	public class InputRect
	{
		public InputRect( int top, int down, int left, int right ){
			iTop = top;
			iDown = down;
			iLeft = left;
			iRight = right;
		}
		public int iTop;
		public int iDown;
		public int iLeft;
		public int iRight;
	};
	
	/// <summary>
	/// The p instance
	/// </summary>
	private static CInput	pInstance = null;

	////////////////////////////////
	// private Member
	private	CRsRaceInitData m_inInitData;
	private	CRsBelnelinData m_inTeData;
	private CGeneralPurpose m_inGene;
	private	CTime m_inTime;

	private INPUT m_eInput;
	/// <summary>
	/// When false, the next MainOnFrame keeps the current results instead of resetting them.
	/// </summary>
	private bool m_bInputClearFlg;
	private STATE m_eStatus;
	private L_POS m_eL_Pos;
	private WHIP m_eWhip;
	
	//オブジェクトの座標
	//タッチした箇所
	private InputCoord m_stNowInputCoord;
	
	//L_DOWN
	private InputCoord m_stL_DownInputCoord;
	
	//L_DBLCLICK
	private InputCoord m_stL_DblClickInputCoord;
	
	//R_DOWN
	private InputCoord m_stR_DownInputCoord;
	
	//R_DBLCLICK
	private InputCoord m_stR_DblClickInputCoord;
	
	//L_Downした座標を中心にして、R_DownでPositioningした時の一番最後に座標と中心座標の角度
	private float m_fR_DownRadian;
	
	private bool m_bToFrontFlg;
	
	private bool m_bSigokiInputFlg;
	private bool m_bSigokiModeFLg;
	private float m_fSigokiX_Pos;

}
