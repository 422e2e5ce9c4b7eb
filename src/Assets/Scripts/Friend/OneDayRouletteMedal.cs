/*
 * Shows the medal only while the user holds a valid roulette bonus, and toggles a bonus window
 * when pressed. It also loops a pointer animation: wait until 3 s, spin for 0.7 s, then restart
 * after 5 s. The state is static, so an open window is reopened in Start.
 */
using UnityEngine;

public class OneDayRouletteMedal : MonoBehaviour
{
	protected const float duration = 5.0f;
	protected const float rotateDuration = 0.7f;		// ピタッとするまで時間.
	protected const float startRotateTiming = 3.0f;		// 回転開始するデフォルトの時間.
	#region Inspector
	public UISprite ShadowObject;
	public UISprite PointerObject;
	public GameObject BonusWindowPrefab;
	#endregion

	protected BonusWindowController windowController;
	/// <summary>
	/// Static fields are shared by every instance. Because isOpen carries over, Start can reopen
	/// the window.
	/// </summary>
	protected static bool isStart;
	protected static bool isRotate;
	protected static bool isWait;
	protected static float rotatePast;
	protected static float rotationLight;
	protected static bool isOpen;
	protected static float pastTime = 0;

	void Start()
	{
		// 何かしらのボーナスを持っているかどうかで表示非表示を切り替え.
		this.gameObject.SetActive( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.RouletteBonusList.ExistValidBonus() );
		if( isOpen )	OpenWindow();
	}

    void OnPush()
    {
		if( isOpen )	CloseWindow();
		else			OpenWindow();
	}

	// ボーナスウィンドウ開く.
	protected void OpenWindow()
	{
		if( windowController == null )
		{
			// The window is created once and reused by later OpenWindow calls.
			windowController = GameObjectUtility.InstantiateWithComponent<BonusWindowController>( BonusWindowPrefab );
			if( windowController == null )	return;

			windowController.transform.parent = transform;
			Vector3 pos = windowController.transform.localPosition;
			// Places the window at the negative of the medal's own local x, at z -20.
			pos.Set( transform.localPosition.x * -1.0f, 0.0f, -20.0f );
			windowController.transform.localPosition = pos;
			windowController.transform.localScale = Vector3.one;
			windowController.name = "BonusWindow";
		}


		BonusList bl = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.RouletteBonusList;
		var bonusList = bl.GetValidBonus();
		// The friend point bonus is listed even when it is not among the valid bonuses, as long as
		// its TotalValue is above 0. The Contains check avoids adding it twice.
		var friend = bl.GetBonus( Bonus.BonusType.FriendPoint );
		if ( friend != null && friend.TotalValue > 0 && !bonusList.Contains ( friend ) )
		{
			bonusList.Add ( friend );
		}
		windowController.SetBonusList( bl, bonusList, false );
		windowController.gameObject.SetActive(true);

		isOpen = true;
	}

	// ボーナスウィンドウ閉じる.
	protected void CloseWindow()
	{
		if( windowController != null )
		{
			windowController.gameObject.SetActive(false);
		}

		isOpen = false;
	}

	// 毎フレーム処理.
	void Update()
    {
		if( isStart )
		{
			// 停止中.
			if( isWait )
			{
				// Timeline on pastTime: past 5 s the cycle restarts, and from 3 s the pointer
				// spins.
				if( pastTime > duration )
				{
					StartDirection();
				}
				else if( pastTime >= startRotateTiming )
				{
					isRotate = true;
					
					if( ShadowObject != null )
						ShadowObject.gameObject.SetActive( true );
					
					if( PointerObject != null )
						PointerObject.gameObject.SetActive( true );
				}
			}
			
			// 回転中.
			if( isRotate )
			{
				float sectionNum = 6;
				float offset 	= -( 360.0f / sectionNum ) / 2.0f;
				float section	= 360.0f / sectionNum;
				float time		= pastTime - startRotateTiming;

				// The pointer snaps in 60-degree steps offset by -30. At time 0.35 s, value is
				// -210, so rot1 = -30 + (-3 × 60) = -210. At the end, value -420 gives rot1 =
				// -450.
				float value	= Mathf.Lerp( 0.0f, -360.0f - section, Mathf.Clamp01( time / rotateDuration ) );
				float rot1  = offset + (int)(value / section) * section;
				
				float alpha = 1.0f;
				// halfTime is 0.21 s: the shadow fades in until 0.21 s, holds until 0.42 s, then
				// fades out by 0.7 s.
				float halfTime = rotateDuration * 0.3f;
				if( time < halfTime )
				{
                    alpha = Mathf.Lerp(0.0f, 1.0f, Mathf.Clamp01(time / halfTime));
				}
				else if( time > halfTime * 2.0f )
				{
                    alpha = Mathf.Lerp(1.0f, 0.0f, Mathf.Clamp01((time - halfTime * 2.0f) / (rotateDuration - halfTime * 2.0f)));
				}
				
				if( PointerObject != null )
				{
					var rot = PointerObject.gameObject.transform.localRotation.eulerAngles;
					rot.Set( rot.x, rot.y, rot1 );
					PointerObject.gameObject.transform.localRotation = Quaternion.Euler( rot );
				}
				
				if( ShadowObject != null )
				{
					ShadowObject.alpha = alpha;
				}
				
				// 間点.
				if( time >= rotateDuration )
				{
					isRotate = false;
					isWait = true;
					
					if( PointerObject != null )
						PointerObject.gameObject.SetActive( false );
					
					if( ShadowObject != null )
						ShadowObject.gameObject.SetActive( false );
				}
				
			}
			
			// Time advances only while the direction is running.
			pastTime += Time.deltaTime;
		}
		
		// ウィンドウが開いていればタッチで閉じれるようにする.
		if( isOpen )
		{
			// While the window is open, any left click closes it.
			if( Input.GetMouseButtonDown( 0 ) )
			{
				CloseWindow();
			}
		}
		else
		{
			// ウィンドウが開いていなくて、保持しているボーナスが空なら終了.
			if( SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.RouletteBonusList.ExistValidBonus() == false )
			{
				// The medal removes itself once the window is closed and no valid bonus remains.
				DestroyObject( this.gameObject );
			}
		}
    }

	// 回転開始.
	protected void StartDirection()
	{
		isStart		= true;
		isWait		= true;
		pastTime	= 0.0f;
		
		if( PointerObject != null )
		PointerObject.gameObject.SetActive( false );

		if( ShadowObject != null )
		ShadowObject.gameObject.SetActive( false );
	}
	// 回転終了.
	protected void StopDirection()
	{
		isStart = false;
	}

	#region MonoBehavior.
	/// <summary>
	/// Enabling restarts the timeline from zero; disabling stops it.
	/// </summary>
	void OnEnable()
	{
		StartDirection();
	}
	void OnDisable()
	{
		StopDirection();
	}
	#endregion

}
