/*
 * Turns touches that the UI camera passes through to this object into race input. A press starts
 * tracking, drag events pick a direction relative to the start point, and the release or click
 * settles the input as a flick, a drag or a tap. OnPress(true) resets the state, and OnDrag
 * updates CurrentInputType, Distance and DragTime. OnPress(false) stores DistanceOnRelease, and
 * OnClick may turn PRESS into TAP. The owner must call UpdateInputCatcher every frame, because
 * only it counts the press time that OnClick tests and retries a deferred OnEnable.
 */
using UnityEngine;

/// <summary>
/// レース入力受け取りクラス.
/// </summary>
public class RaceInputCatcher : MonoBehaviour
{
	/// <summary>
	/// 入力の種類.
	/// </summary>
	public enum InputType
	{
		// ---------- フリック ----------.
		UP = 0,	//!< 上.
		UP_LEFT,	//!< 左上.
		UP_RIGHT,	//!< 右上.
		DOWN,	//!< 下.
		DOWN_LEFT,	//!< 左下.
		DOWN_RIGHT,	//!< 右下.
		LEFT,	//!< 左.
		RIGHT,	//!< 右.

		/// <summary>
		/// Values from TAP onward are numbered explicitly, so they stay 8 to 12 regardless of the
		/// direction entries above.
		/// </summary>
		TAP = 8,    //!<タップ.
		PRESS = 9,	//!< 押下中.
		PUSH_BUTTON = 10,	//!< ボタン押し続けてたらムチ入力.

		NONE = 11,  //!< 未入力.
		INVALID = 12,   //!< 入力受け付けなし.
	}

	/// <summary>
	/// Set to PRESS on touch down, to a direction by OnDrag, to TAP by OnClick, to PUSH_BUTTON by
	/// SetRequestWhip, and back to NONE by ResetType, OnEnable or OnDisable.
	/// </summary>
	public InputType CurrentInputType { get; protected set; }   //入力タイプ

	/// <summary>
	/// Screen-pixel distance from the press start to the current touch, recomputed on every drag
	/// event.
	/// </summary>
	public float Distance { get; protected set; }  //押し込み度合い
	/// <summary>
	/// Zero from the press until release, so IsFlick stays false while the finger is still down.
	/// </summary>
	public float DistanceOnRelease { get; protected set; }   //リリース時の押し込み度合い.
    
	

	/// <summary>
	/// Adds Time.deltaTime once per drag event rather than once per frame, is capped at
	/// DRAG_TIME_MAX and is reset on each press.
	/// </summary>
	public float DragTime; //ドラッグ時間.

	private const float ENABLE_TAP_TIME = 0.3f;		// 0.3秒以上でタップ以外の判定.
	private const int	DRAG_BUFFER_SIZE = 30;	// ドラッグバッファの量.

	private const int DRAG_CMP_FRAME = 10;	// 何フレームを判定に猶予とするか.

	// ドラッグからフリックになる時間.
	private float DRAG_TO_FLICK_WAIT = 0.35f;
	/// <summary>
	/// The cap is above DRAG_TO_FLICK_WAIT (0.35), so a long enough drag reaches the IsDrag
	/// threshold and stays there.
	/// </summary>
	private float DRAG_TIME_MAX = 0.4f;

	// 入力判定角度.
	private int INPUT_ANGLE_UP = 35;
	/// <summary>
	/// Degrees from screen up, 0 to 180, tested in ascending order by GetControlType; the sign of x
	/// splits each band after UP into left and right.
	/// </summary>
	private int INPUT_ANGLE_UP_SIDE = 60;
	private int INPUT_ANGLE_SIDE = 125;
	private int INPUT_ANGLE_DOWN_SIDE = 150;

	private float DitanceForTapBase = 3.0f;		//タップと分かるための長さ.
	/// <summary>
	/// Pixel limit for a tap, 0 until the first press scales the base by screen width.
	/// </summary>
	private float DitanceForTap;		//タップと分かるための長さ.

	private float DitanceForPressDirBase = 30f;			//押しときに方向が分かるための長さ.
	/// <summary>
	/// Once a direction is chosen, the drag must exceed this many pixels before another direction
	/// replaces it.
	/// </summary>
	private float DitanceForPressDir;			//押しときに方向が分かるための長さ.

	/// <summary>
	/// Counted up in UpdateInputCatcher while pressed, and reset by PushDown and by an OnClick that
	/// passes both limits.
	/// </summary>
	private float fPressTime; //Pressの時間.

	//判定に必要な情報.
	protected bool isPressed;		//押されているか.
	protected bool isInInvalidCircle = true;  //入力可能範囲になっているか.

	protected Vector2 startPosition;        //開始位置.
	protected Vector2 currentTouchPosition;	//現在の位置.

	protected Vector2 tempPosition;			//一時保存用.

    public enum CTRL_TYPE
    {
        DISTANCE,
        DRAG_AND_FLICK,

        MAX
    }

	public CTRL_TYPE ctrlType { get; set; }

	/// <summary>
	/// Set when OnEnable runs before the CommonObject singleton exists; UpdateInputCatcher then
	/// retries OnEnable each frame until it gets through.
	/// </summary>
	protected bool reservedEnable;

	private float fDisplayRate;
	/// <summary>
	/// Width the thresholds were last scaled for; starting at 0 forces the scaling on the first
	/// press.
	/// </summary>
	private int nDisplayWidth = 0;
	private int ScreenWitdhBase = 720;

	private Vector2[] inputPosBuffer;

	protected DebugMenuForRaceInputCatcher debugMenuItem;

	public	void SetRequestWhip()
	{
		CurrentInputType = InputType.PUSH_BUTTON;
	}

	public bool IsDrag()
	{
		// A drag is a press still held after at least 0.35 s of drag time; it ends as soon as the
		// finger lifts.
		if (isPressed == true && DRAG_TO_FLICK_WAIT <= DragTime)
		{
			return true;
		}

		return false;
	}

	public bool IsFlick()
	{
		// A flick needs a release that moved and under 0.35 s of drag time; it stays true after
		// release until the next press clears both values.
		if (0.0f < DistanceOnRelease && DragTime < DRAG_TO_FLICK_WAIT)
		{
			return true;
		}

		return false;
	}

	public Vector2 GetTapPos()
	{
		return startPosition;
	}

	public Vector2 GetCurrentPos()
	{
		return currentTouchPosition;
	}

		/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		if (SingletonMonoBehaviour<CommonObject>.Instance == null)
		{
			reservedEnable = true;
			return;
		}

		// Touches that no UI widget takes are routed to this object, which is how OnPress, OnDrag
		// and OnClick reach it.
		UICamera.fallThrough = this.gameObject;
		CurrentInputType = InputType.NONE;
		Distance = 0.0f;

		if (Debug.isDebugBuild)
		{
			if (debugMenuItem == null)
			{
				debugMenuItem = new DebugMenuForRaceInputCatcher();
			}

			SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.AddMenuItem(debugMenuItem);
		}

		reservedEnable = false;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		CurrentInputType = InputType.NONE;
		Distance = 0.0f;
		UICamera.fallThrough = null;

		if (Debug.isDebugBuild)
		{
			if (SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow != null)
			{
				SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.RemoveItem(debugMenuItem);
			}
		}

		reservedEnable = false;
	}

	/// <summary>
	/// クリックイベント.
	/// </summary>
	void OnClick()
	{
		// Taps are ignored while the screen fade is changing.
		if (CommonObject.IsChangingFadeAlpha())
		{
			return;
		}

		//タップ無理な長さならはジク
		if (DitanceForTap < DistanceOnRelease)
		{
			return;
		}
		//タップ無理な時間ならはじく
		if (ENABLE_TAP_TIME < fPressTime)
		{
			return;
		}
        
		// The first OnDrag switches PRESS to a direction at any distance, so a touch that produced
		// any drag event keeps its direction here instead of becoming TAP.
		if (CurrentInputType == InputType.INVALID || CurrentInputType == InputType.PRESS)
		{
			CurrentInputType = InputType.TAP;
		}
		// Reached only when both limits pass; after an early return, PushDown clears the timer on
		// the next press.
		fPressTime = 0.0f;
	}

	void PushDown()
	{
		fPressTime = 0.0f;
		isPressed = true;
		isInInvalidCircle = true;
		// All later distances and directions are measured from this point.
		startPosition = UICamera.currentTouch.pos;
		tempPosition = (Vector2.zero);
		CurrentInputType = InputType.PRESS;
		Distance = 0.0f;
		DistanceOnRelease = 0.0f;
		DragTime = 0.0f;
		
		for (int nIndex = 0; nIndex < DRAG_BUFFER_SIZE; nIndex++ )
		{
			inputPosBuffer[nIndex].Set(0.0f , 0.0f);
		}	

		// Thresholds scale with screen width against a 720 px base: at 1080 px the rate is 1.5,
		// giving a 4.5 px tap limit and a 45 px direction-change distance.
		if (nDisplayWidth != Screen.width)
		{
			fDisplayRate = (float)Screen.width / (float)ScreenWitdhBase;
			DitanceForTap = DitanceForTapBase * fDisplayRate;	
			DitanceForPressDir = DitanceForPressDirBase * fDisplayRate;
			nDisplayWidth = Screen.width;
		}
	}
	void OnPress(bool isDown)
	{
		if (isDown)
		{
			PushDown();
		}
		else
		{
			isPressed = false;
			// The release distance is a straight line from the start, so a drag that returns to
			// its start counts as zero and fails IsFlick.
			var tempDistance = UICamera.currentTouch.pos - startPosition;
			DistanceOnRelease = tempDistance.magnitude;

		}

	}


	void OnDrag(Vector2 delta)
	{
		// Distance is updated before the fade check, so it stays current even when the type change
		// below is skipped.
		Vector2 controlDelta = UICamera.currentTouch.pos - startPosition;
		Distance = controlDelta.magnitude;

		if (CommonObject.IsChangingFadeAlpha())
		{
			return;
		}


		currentTouchPosition = UICamera.currentTouch.pos;

		InputType inputType = GetControlType(controlDelta);
		if (CurrentInputType != inputType)
		{

			// Between two directions a change needs the distance to pass DitanceForPressDir, which
			// keeps small jitter from flipping the result.
			if (CurrentInputType == InputType.PRESS)
			{
				CurrentInputType = inputType;

			}
			else if (DitanceForPressDir < Distance) 
			{
				CurrentInputType = inputType;
			}
		}
        
		DragTime = Mathf.Min(DragTime + Time.deltaTime, DRAG_TIME_MAX);

	}

	protected InputType GetControlType(Vector2 delta)
	{
		// Unsigned angle from up. Example: delta (10, 10) gives 45, which is past 35 and under 60;
		// x is positive, so the result is UP_RIGHT.
		float angle = Vector2.Angle(Vector2.up, delta);
		
		if (angle < INPUT_ANGLE_UP)
		{
			return InputType.UP;
		}
		else if (angle < INPUT_ANGLE_UP_SIDE)
		{				
			// An x of exactly 0 falls to the left-hand result.
			if (delta.x > 0.0f)
			{
				return InputType.UP_RIGHT;
			}
			else
			{
				return InputType.UP_LEFT;
			}
		}
		else if(angle < INPUT_ANGLE_SIDE)
		{
			if (delta.x > 0.0f)
			{
				return InputType.RIGHT;
			}
			else
			{
				return InputType.LEFT;
			}
		}
		else if (angle < INPUT_ANGLE_DOWN_SIDE)
		{				
			if (delta.x > 0.0f)
			{
				return InputType.DOWN_RIGHT;
			}
			else
			{
				return InputType.DOWN_LEFT;
			}
		}

		return InputType.DOWN;
	}

	void Start()
	{
        // Default only; in debug builds UpdateInputCatcher overwrites it each frame from the debug
        // menu.
        ctrlType = CTRL_TYPE.DRAG_AND_FLICK;
		inputPosBuffer = new Vector2[DRAG_BUFFER_SIZE];
	}

	/// <summary>
	/// 毎フレーム呼ばれる関数.
	/// </summary>
	public void UpdateInputCatcher()
	{
		if (reservedEnable == true)
		{
			OnEnable();
			return;
		}

		// During a fade the press timer stops, so a press that spans a fade reads shorter in
		// OnClick.
		if (CommonObject.IsChangingFadeAlpha())
		{
			return;
		}

		//デバッグ用の設定反映.
		if (Debug.isDebugBuild && debugMenuItem != null)
		{
			debugMenuItem.CurrentInputType = CurrentInputType;
			debugMenuItem.Distance = Distance;
			debugMenuItem.DistanceOnRelease = DistanceOnRelease;

			ctrlType = debugMenuItem.ctrlType;
		}

		//押しっぱなし記録.
		if (isPressed == true)
		{
			fPressTime += Time.deltaTime;
		}


	}

	//入力方向をNONEにする. 
	public void ResetType()
	{
		// A held touch keeps its type, so a reset during a press does not lose PRESS or the chosen
		// direction.
		if (isPressed == false)
		{		
			CurrentInputType = InputType.NONE;
		}
	}

	//----------------------------------------------------------------------
	// デバッグメニュー.
	//----------------------------------------------------------------------
	protected class DebugMenuForRaceInputCatcher : DebugWindow.DebugMenuItem
	{
		/// <summary>
		/// Display copies of the catcher's values; ctrlType flows the other way, from the menu to
		/// the catcher.
		/// </summary>
		public InputType CurrentInputType;		//現在の入力タイプ.
		public float Distance;					//ドラッグした長さ.
		public float DistanceOnRelease;			//離したときの長さ.

		public CTRL_TYPE ctrlType = CTRL_TYPE.DRAG_AND_FLICK;	//コントロールタイプ

		public override string GetCategoryName()
		{
            return "RaceInput";
		}

		public override void Update()
		{
		}

		public override Vector2 OnGUI(float posX, float posY)
		{
			Vector2 areaSize = Vector2.zero;
			Vector2 labelSize = new Vector2(300.0f , 50.0f);
			areaSize += labelSize;

			GUI.Label(new Rect(posX, posY, areaSize.x, areaSize.y), "InputType:" + CurrentInputType.ToString() + " Distance:" + Distance + " DistanceOnRelease:" + DistanceOnRelease);

			// Returns the 300 by 50 area it used, so the debug window can place the next item.
			return areaSize;
		}
	}
}
