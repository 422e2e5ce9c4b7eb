/*
 * Draws touch feedback captions over the race screen using three roots, indexed by ROOT_ALLOW,
 * ROOT_ALLOWANIM and ROOT_WHIPANIM. Start caches the singletons and the tweens, disables the
 * component and sets bStartCall. After that, an outside caller drives it each frame through
 * UpdateRaceCaption. That call maps the current CInput.INPUT value through a handler table; the
 * handler places, rotates and shows one root and gives it a display time. The same call then
 * counts every root's time down and hides the root at zero. timeArray and animTypeArray share
 * their indices with rootObjectArray.
 */
using UnityEngine;
using System.Collections.Generic;

/* @file	RaceCaption.cs
 */

public class RaceCaption : MonoBehaviour
{
	/// <summary>
	/// Signature of the input handlers that UpdateInput stores in its dispatch table.
	/// </summary>
	delegate void UpdateInputFunc( CInput input, RaceInputCatcher inputCatcher );
	delegate void UpdateAnimFunc( int refIndex );

	private const float CAPTION_NORMAL_OFFSET_Y = 120.0f;	// 通常時のオフセットY座標
	/// <summary>
	/// Added to the converted Y in SetRootObjectPos, and scaled by 9/16 first in landscape.
	/// </summary>
	private const float CAPTION_UP_OFFSET_Y		= 120.0f;	//	UI上移動時のオフセットY座標

	/// <summary>
	/// Z Euler angles in degrees that SetRotateZ applies to rotateSprite for each input direction.
	/// </summary>
	private const float ROTATE_UP				= 180.0f;	//	上
	private const float ROTATE_UP_LEFT			= 225.0f;	//	左上
	private const float ROTATE_UP_RIGHT			= 135.0f;	//	右上
	private const float ROTATE_DOWN				=   0.0f;	//	下
	private const float ROTATE_DOWN_LEFT		= 315.0f;	//	左下
	private const float ROTATE_DOWN_RIGHT		=  45.0f;	//	右下
	private const float ROTATE_LEFT				= 270.0f;	//	左
	private const float ROTATE_RIGHT			=  90.0f;	//	右

	/// <summary>
	/// Angles applied to spriteAllow instead of rotateSprite while IsLastSpart holds.
	/// </summary>
	private const float ROTATE_ALLOW_UP			=   0.0f;	//	このテロップが出たら登録、上
	private const float ROTATE_ALLOW_UP_LEFT	=  45.0f;	//	登録、左上
	private const float ROTATE_ALLOW_UP_RIGHT	= 315.0f;	//	登録、右上

	/// <summary>
	/// Caption positions are computed in a 720 by 1280 space and clamped to ±360 horizontally and
	/// ±640 vertically.
	/// </summary>
	private const float BASE_WIDTH   = 720.0f;	// 変換ベース値：幅
	private const float MIN_POS_X    = -BASE_WIDTH / 2.0f;	// 幅最小値
	private const float MAX_POS_X    =  BASE_WIDTH / 2.0f;	// 幅最大値
	private const float BASE_HEIGHT  = 1280.0f;	// 変換ベース値：高さ
	private const float MIN_POS_Y    = -BASE_HEIGHT / 2.0f;	// 高さ最小値
	private const float MAX_POS_Y    =  BASE_HEIGHT / 2.0f;	// 高さ最大値

	/// <summary>
	/// Values in seconds, counted down in UpdateRaceCaption.
	/// </summary>
	private const float DISP_TIME_WHIPANIM = 0.5f;	//	むちアニメーション表示時間
	private const float DISP_TIME_ALLOW = 1.0f;		//	登録アニメーション表示時間
	private const float DISP_TIME_FLICK = 1.0f;		//	フリック演出表示時間
	private const float DISP_TIME_DRAG = 0.5f;		//	タッチ演出表示時間

	/// <summary>
	/// Indices into rootObjectArray, tweenAlphaArray, timeArray and animTypeArray; SetRotateZ also
	/// treats 0 as spriteAllow and 1 as rotateSprite.
	/// </summary>
	private const int ROOT_ALLOW = 0;	//	さしてよしアニメーション
	private const int ROOT_ALLOWANIM = 1;	//	さしてよしアニメーション
	private const int ROOT_WHIPANIM = 2;	//	むちアニメーション

	private const int ANIM_NONE = 0;	//	アニメーションなし
	private const int ANIM_FLICK = 1;	//	フリック演出
	private const int ANIM_SIZE = 2;	//	アニメ情報サイズ

	public UISprite rotateSprite;	//	スプライト回転
	public GameObject[] rootObjectArray;	//	ルート配列
	public UISpriteAnimation spriteWhipAnim;	//	むちアニメ
	public TweenAlpha[] tweenAlphaArray;	//	透明度
	public UISprite	spriteAllow;			//	登録スプライト
	/// <summary>
	/// Local offsets for spriteAllow on up-left and up-right input in the last spurt; the other
	/// handlers put it back at zero.
	/// </summary>
	readonly Vector3 SPRITE_ALLOW_UL_POS = new Vector3( 40.0f, 25.0f, 0.0f);
	readonly Vector3 SPRITE_ALLOW_UR_POS = new Vector3(-40.0f, 25.0f, 0.0f);

	/// <summary>
	/// TweenScale components on spriteAllow, restarted by ResetAllowAnim on a flick.
	/// </summary>
	private List<TweenScale>	scaleList = new List<TweenScale>();

	private CRsRaceInitData initData;	//	CRsRaceInitData
	private CComThink inComThink;	//	CComThink
	private CHorseCondition inHorseCondition;	//	CHorseCondition
	private CInput inInput;	//	CInput
	private float[] timeArray;	//	時間測定用
	private int[] animTypeArray;	//	アニメータイプ

	/// <summary>
	/// Set only when Start found every singleton; until then UpdateRaceCaption returns at once.
	/// </summary>
	private bool			bStartCall;

	private UserInfo		userInfo;
	private GameInfo		gameInfo;		// ゲーム設定情報
	private CRaceCore		raceCore;		//	RaceCore

	/*==========================================================*/
	private static string PREFAB_PATH = "Prefab/RaceUI";
	private static string WHIP_SOUND_EFFECT_PATH = PREFAB_PATH + "/WhipSound";
	private static string WHIP_LOVE_EFFECT_PATH = PREFAB_PATH + "/WhipHeart";

	/* @brief	初期化
	 */
	private void Start()
	{
		// Any missing singleton ends Start early and leaves bStartCall false, so the component
		// does nothing.
		if( SingletonMonoBehaviour<CommonObject>.Instance == null )
		{
			return;
		}

		if( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null ||
			SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null )
		{
			return;
		}

		gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

		if( CRaceCore.GetInstance() == null )
		{
			return;
		}
		raceCore = CRaceCore.GetInstance();

		int Length = 0;	//	長さ
		if( rootObjectArray != null )
		{
			Length = rootObjectArray.Length;
		}

		timeArray = new float[Length];	//	表示時間
		animTypeArray = new int[Length];	//	アニメータイプ

		initData = CRsRaceInitData.Instance();
		inComThink = CComThink.Instance();
		inHorseCondition = CHorseCondition.Instance();
		inInput = CInput.Instance();

		if( raceCore == null )
		{
			raceCore = CRaceCore.GetInstance();
		}


		// spriteAllow has to be assigned, because GetComponents is called on it without a check.
		TweenScale[]	scaleArray = spriteAllow.GetComponents<TweenScale>();
		if	( scaleArray != null )
		{
			for	( int	i = 0; i < scaleArray.Length; i++ )
			{
				scaleList.Add( scaleArray[i] );
			}
		}

		// Disabling stops Unity's frame callbacks, so updates arrive only through
		// UpdateRaceCaption.
		this.enabled = false;

		bStartCall = true;
	}

	/* @brief	むちアニメーションリセット処理
	 */
	private void ResetWhipAnim()
	{
		//	むちアニメーションが設定されていて、再生中でないなら
		if( spriteWhipAnim != null &&
			spriteWhipAnim.isPlaying == false )
		{
			// A whip animation that is already playing is not restarted.
			spriteWhipAnim.Reset();
		}
	}

	private void ResetAllowAnim()
	{
		if	( scaleList != null )
		{
			for	( int	i = 0; i < scaleList.Count; i++ )
			{
				TweenScale	scale = scaleList[i];
				if	( scale == null )
				{
					continue;
				}

				// Each tween is forced to loop from its start with no delay, then enabled.
				scale.delay = 0.0f;
				scale.style = UITweener.Style.Loop;
				scale.Reset();
				scale.Play( true );
				scale.enabled = true;
			}
		}
	}

	/* @brief	ルートオブジェクト位置調整
	 * @param	refIndex	ルートオブジェクト配列インデックス
	 * @param	pos			位置
	 * @param	offsetY		オフセットY座標
	 */
	private void SetRootObjectPos( int refIndex, Vector2 pos, float offsetY )
	{
		//	もし、ルートオブジェクトが設定されていない場合か、参照インデックス位置が配列の長さの外ならReturn
		if( rootObjectArray == null || 
			rootObjectArray.Length <= refIndex )
		{
			return;
		}

		//	現在のローカル座標を取得
		Vector3 localPos = rootObjectArray[refIndex].transform.localPosition;
		// Converts a screen position to coordinates around the centre and scales them to the base
		// space. For example, on a 1080 by 1920 portrait screen, pos (810, 1440) gives an offset
		// of (270, 480) and scales of 2/3, so x is 180 and y is 320 plus the 120 offset, which is
		// 440.
		Vector2 offsetPos = new Vector2( pos.x - Screen.width / 2, pos.y - Screen.height / 2 );
		float scaleWidth = BASE_WIDTH / Screen.width;
		float scaleHeight = BASE_HEIGHT / Screen.height;
		localPos.x = offsetPos.x * scaleWidth;
		// In LandscapeLeft the offset is shrunk by 9/16 first, so 120 becomes 67.5.
		if(userInfo != null && userInfo.Orientation == ScreenOrientation.LandscapeLeft) {
			offsetY *= 9.0f / 16.0f;
		}
		localPos.y = offsetPos.y * scaleHeight + offsetY;

		//	X座標補正
		if( localPos.x < MIN_POS_X )
		{
			localPos.x = MIN_POS_X;
		}
		else
		if( MAX_POS_X < localPos.x )
		{
			localPos.x = MAX_POS_X;
		}

		//	Y座標補正
		if( localPos.y < MIN_POS_Y )
		{
			localPos.y = MIN_POS_Y;
		}
		else
		if( MAX_POS_Y < localPos.y )
		{
			localPos.y = MAX_POS_Y;
		}

		// 横画面だったらずらす
		if(userInfo != null && userInfo.Orientation == ScreenOrientation.LandscapeLeft) {
			// Clamping is done in portrait space first; these factors then turn the ±360 by ±640
			// box into ±640 by ±360 for landscape.
			localPos.x *= 16.0f / 9.0f;
			localPos.y *= 9.0f / 16.0f;
		}

		//	座標調整
		rootObjectArray[refIndex].transform.localPosition = localPos;
	}

	/* @brief	ルートオブジェクト表示設置
	 * @param	refIndex	ルートオブジェクト配列インデックス
	 * @param	active	アクティブフラグ
	 */
	private void SetRootObjectDisp( int refIndex, bool active )
	{
		//	透明度管理が設定されていて、指定したインデックスが透明度管理の長さ未満の場合
		if( tweenAlphaArray != null &&
			refIndex < tweenAlphaArray.Length )
		{
			// Showing or hiding always restores full alpha and stops the fade, so
			// SetRootObjectDispTime must come after this to start the fade; the handlers keep that
			// order.
			tweenAlphaArray[refIndex].alpha = 1.0f;
			tweenAlphaArray[refIndex].enabled = false;
		}

		if( rootObjectArray != null &&
			refIndex < rootObjectArray.Length )
		{
			rootObjectArray[refIndex].gameObject.SetActive( active );
		}
	}

	/* @brief	ルートオブジェクト表示時間設置
	 * @param	refIndex	ルートオブジェクト配列インデックス
	 * @param	time	時間
	 */
	private void SetRootObjectDispTime( int refIndex, float time )
	{
		if( tweenAlphaArray != null &&
			refIndex < tweenAlphaArray.Length )
		{
			// Restarts the fade from its beginning for the new display period.
			tweenAlphaArray[refIndex].Reset();
			tweenAlphaArray[refIndex].enabled = true;
		}

		if( timeArray != null &&
			refIndex < timeArray.Length )
		{
			// Seconds left before UpdateRaceCaption hides this root.
			timeArray[refIndex] = time;
		}
	}

	/* @brief	ルートオブジェクトアニメーション情報の設置
	 * @param	refIndex	ルートオブジェクト配列のインデックス
	 * @param	type		アニメーションの種類
	 */
	private void SetRootObjectAnimType( int refIndex, int type )
	{
		if( animTypeArray != null &&
			refIndex < animTypeArray.Length )
		{
			animTypeArray[refIndex] = type;
		}
	}

	/* @brief	Z回転角度設置
	 * @param	refIndex	ルートオブジェクト配列のインデックス
	 * @param	fRot		Z回転値
	 */
	private void SetRotateZ( int refIndex, float fRot )
	{
		Quaternion state = Quaternion.identity;
		Vector3 rot = Vector3.zero;

		// Only indices 1 and 0 have a sprite to rotate, and any other index is ignored; the
		// existing X and Y angles are kept and only Z is replaced.
		if( refIndex == 1 )
		{
			state = rotateSprite.transform.localRotation;
			rot = state.eulerAngles;
			rot.z = fRot;

			state.eulerAngles = rot;
			rotateSprite.transform.localRotation = state;
		}
		else
		if	( refIndex == 0 )
		{
			state = spriteAllow.transform.localRotation;
			rot = state.eulerAngles;
			rot.z = fRot;

			state.eulerAngles = rot;
			spriteAllow.transform.localRotation = state;
		}
	}

	/* @brief	リセット
	 */
	private void Reset()
	{
		// Hides every root, clears its time and sets its animation type to none; used while the
		// race is not running.
		for( int i = 0; i < rootObjectArray.Length; ++i )
		{
			SetRootObjectDisp( i, false );
			SetRootObjectDispTime( i, 0.0f );
			SetRootObjectAnimType( i, ANIM_NONE );
		}
	}

	/* @brief	むち演出が有効か
	 */
	private bool IsWhipEffect()
	{
		// True only for the FRIENDSHIP and LOVE whip types.
		if( gameInfo != null )
		{
			if( gameInfo.UseWhip == CommonDefine.WhipType.FRIENDSHIP ||
				gameInfo.UseWhip == CommonDefine.WhipType.LOVE )
			{
				return true;
			}
		}

		return false;
	}

	/* @brief	ムチ演出と音を作る
	 */
	private void CreateWhipEffect()
	{
		string[] path = new string[]
		{
			WHIP_SOUND_EFFECT_PATH,
			WHIP_LOVE_EFFECT_PATH,
		};

		if( gameInfo == null )
		{
			Assertion.Assert( false );
			return;
		}

		if( gameInfo.UseWhip == CommonDefine.WhipType.FRIENDSHIP )
		{
			GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.GSP_WHIP_FRIENDSHIP );
		}
		else
		if( gameInfo.UseWhip == CommonDefine.WhipType.LOVE )
		{
			GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.GSP_WHIP_LOVE );
		}
		else
		{
			Assertion.Assert( false );
		}

		// UseWhip is used directly as an index into the two-entry path array, so only the values 0
		// and 1 select a prefab.
		string createPath = path[gameInfo.UseWhip];
		GameObject obj = (GameObject)ResourceLoader.Load(createPath);
		// The created object carries an AutoKiller component.
		AutoKiller effect = GameObjectUtility.InstantiateWithComponent<AutoKiller>( obj );

		if( effect != null )
		{
			effect.gameObject.transform.parent = this.transform;
			effect.gameObject.transform.localPosition = Vector3.zero;
			effect.gameObject.transform.localScale = Vector3.one;

			// The effect is placed under this object at the whip root's local position, so it
			// appears where the whip caption was put.
			Vector3 maniPos = rootObjectArray[ROOT_WHIPANIM].transform.localPosition;
			effect.gameObject.transform.localPosition = maniPos;
		}
	}

	/* @brief	「さしてよし」演出可能か
	 */
	private bool IsLastSpart()
	{
		// Returns true when the player's COM state is LASTSPURT or when GetWhipCntExcStart reports
		// more than zero for the player.
		int horseId = initData.GetPlayerID();	//	player id

		//	CComThink, CHorseCondition 有効確認
		if( inComThink != null && inComThink.GetComSta( horseId ) == (int)CComThink.COM_STA.LASTSPURT || 0 < inHorseCondition.GetWhipCntExcStart( horseId ) )
		{
			return true;
		}

		return false;
	}

	/* @brief	＜入力振り分け上方向＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputUp( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Outside that state, an up input shows the rotated ROOT_ALLOWANIM caption; inside it, the
		// ROOT_ALLOW caption is shown instead. In both cases the other roots are hidden first, so
		// only one caption is visible.
		if( !IsLastSpart() )
		{
			SetRootObjectDisp( ROOT_ALLOW, false );
			SetRootObjectDisp( ROOT_WHIPANIM, false );

			SetRotateZ( ROOT_ALLOWANIM, ROTATE_UP );

			SetRootObjectPos( ROOT_ALLOWANIM, inputCatcher.GetCurrentPos(), CAPTION_UP_OFFSET_Y );
			SetRootObjectDisp( ROOT_ALLOWANIM, true );
			// A drag gets the shorter 0.5-second display; a flick gets 1 second and the flick
			// animation type.
			if( inputCatcher.IsDrag() )
			{
				SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_NONE );
				SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_DRAG );
			}
			else
			{
				SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_FLICK );
				SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_FLICK );
			}
		}
		else
		{
			SetRootObjectDisp( ROOT_ALLOWANIM, false );
			SetRootObjectDisp( ROOT_WHIPANIM, false );

			// ROTATE_DOWN is 0, so spriteAllow stays upright unless a diagonal handler overwrites
			// the angle.
			SetRotateZ( ROOT_ALLOW, ROTATE_DOWN );

			SetRootObjectPos( ROOT_ALLOW, inputCatcher.GetCurrentPos(), CAPTION_UP_OFFSET_Y );
			SetRootObjectDisp( ROOT_ALLOW, true );
			if( inputCatcher.IsDrag() )
			{
				SetRootObjectAnimType( ROOT_ALLOW, ANIM_NONE );
				SetRootObjectDispTime( ROOT_ALLOW, DISP_TIME_DRAG );
			}
			else
			{
				// Only a flick restarts the scale tweens on spriteAllow.
				ResetAllowAnim();
				SetRootObjectAnimType( ROOT_ALLOW, ANIM_FLICK );
				SetRootObjectDispTime( ROOT_ALLOW, DISP_TIME_FLICK );
			}

			if	( spriteAllow != null )
			{
				// Centred here; the diagonal handlers then move it to their own offsets.
				spriteAllow.transform.localPosition = Vector3.zero;
			}
		}
	}

	/* @brief	＜入力振り分け左上＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputUpLeft( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Runs the whole up handling first and then overrides only the angle and, in the last
		// spurt, the spriteAllow offset; IsLastSpart is asked again to choose the matching branch.
		UpdateInputUp( input, inputCatcher );

		if( !IsLastSpart() )
		{
			SetRotateZ( ROOT_ALLOWANIM, ROTATE_UP_LEFT );
		}
		else
		{
			SetRotateZ( ROOT_ALLOW, ROTATE_ALLOW_UP_LEFT );

			if	( spriteAllow != null )
			{
				spriteAllow.transform.localPosition = SPRITE_ALLOW_UL_POS;
			}
		}
	}

	/* @brief	＜入力振り分け右上＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputUpRight( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Same pattern as up-left, with 135 degrees for the arrow or 315 for spriteAllow.
		UpdateInputUp( input, inputCatcher );

		if( !IsLastSpart() )
		{
			SetRotateZ( ROOT_ALLOWANIM, ROTATE_UP_RIGHT );
		}
		else
		{
			SetRotateZ( ROOT_ALLOW, ROTATE_ALLOW_UP_RIGHT );

			if	( spriteAllow != null )
			{
				spriteAllow.transform.localPosition = SPRITE_ALLOW_UR_POS;
			}
		}
	}

	/* @brief	＜入力振り分け下＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputDown( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Down inputs have no last-spurt branch and always use ROOT_ALLOWANIM.
		SetRootObjectDisp( ROOT_ALLOW, false );
		SetRootObjectDisp( ROOT_WHIPANIM, false );

		SetRotateZ( ROOT_ALLOWANIM, ROTATE_DOWN );

		SetRootObjectPos( ROOT_ALLOWANIM, inputCatcher.GetCurrentPos(), CAPTION_UP_OFFSET_Y );
		SetRootObjectDisp( ROOT_ALLOWANIM, true );
		if( inputCatcher.IsDrag() )
		{
			SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_NONE );
			SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_DRAG );
		}
		else
		{
			SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_FLICK );
			SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_FLICK );
		}

		if	( spriteAllow != null )
		{
			spriteAllow.transform.localPosition = Vector3.zero;
		}
	}

	/* @brief	＜入力振り分け左下＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputDownLeft( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Reuses the down handling and then replaces its 0-degree angle with 315.
		UpdateInputDown( input, inputCatcher );

		//	Z軸回転
		SetRotateZ( ROOT_ALLOWANIM, ROTATE_DOWN_LEFT );
	
		if	( spriteAllow != null )
		{
			spriteAllow.transform.localPosition = Vector3.zero;
		}
	}

	/* @brief	＜入力振り分け右下＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputDownRight( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Same as down-left, with a 45-degree angle.
		UpdateInputDown( input, inputCatcher );

		//	Z軸回転
		SetRotateZ( ROOT_ALLOWANIM, ROTATE_DOWN_RIGHT );

		if	( spriteAllow != null )
		{
			spriteAllow.transform.localPosition = Vector3.zero;
		}
	}

	/* @brief	＜入力振り分け左＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputLeft( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		// Left and right repeat the down steps inline with their own angle instead of calling
		// UpdateInputDown.
		SetRootObjectDisp( ROOT_ALLOW, false );
		SetRootObjectDisp( ROOT_WHIPANIM, false );

		SetRotateZ( ROOT_ALLOWANIM, ROTATE_LEFT );

		SetRootObjectPos( ROOT_ALLOWANIM, inputCatcher.GetCurrentPos(), CAPTION_UP_OFFSET_Y );
		SetRootObjectDisp( ROOT_ALLOWANIM, true );
		if( inputCatcher.IsDrag() )
		{
			SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_NONE );
			SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_DRAG );
		}
		else
		{
			SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_FLICK );
			SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_FLICK );
		}

		if	( spriteAllow != null )
		{
			spriteAllow.transform.localPosition = Vector3.zero;
		}
	}

	/* @brief	＜入力振り分け右＞
	 * @param	input	入力情報
	 * @param	inputCatcher	タッチ情報
	 */
	private void UpdateInputRight( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認
		if( inInput == null )
		{
			return;
		}

		SetRootObjectDisp( ROOT_ALLOW, false );
		SetRootObjectDisp( ROOT_WHIPANIM, false );

		SetRotateZ( ROOT_ALLOWANIM, ROTATE_RIGHT );

		SetRootObjectPos( ROOT_ALLOWANIM, inputCatcher.GetCurrentPos(), CAPTION_UP_OFFSET_Y );
		SetRootObjectDisp( ROOT_ALLOWANIM, true );
		if( inputCatcher.IsDrag() )
		{
			SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_NONE );
			SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_DRAG );
		}
		else
		{
			SetRootObjectAnimType( ROOT_ALLOWANIM, ANIM_FLICK );
			SetRootObjectDispTime( ROOT_ALLOWANIM, DISP_TIME_FLICK );
		}

		if	( spriteAllow != null )
		{
			spriteAllow.transform.localPosition = Vector3.zero;
		}
	}

	/* @brief	＜入力振り分けタップ＞
	 */
	private void UpdateInputTap( CInput input, RaceInputCatcher inputCatcher )
	{
		//	init data 無効確認 and ムチがない
		if( inInput == null ||
			inInput.GetWhip() == 0 )
		{
			// Taps do nothing while GetWhip returns 0, or outside the last spurt.
			return;
		}

		//	lastspurtかどうか
		if( IsLastSpart() )
		{
			SetRootObjectDisp( ROOT_ALLOW, false );
			SetRootObjectDisp( ROOT_ALLOWANIM, false );

			// Uses the tap position rather than the current position, together with the normal
			// offset.
			SetRootObjectPos( ROOT_WHIPANIM, inputCatcher.GetTapPos(), CAPTION_NORMAL_OFFSET_Y );
			SetRootObjectDisp( ROOT_WHIPANIM, true );
			ResetWhipAnim();
			// The display time is set after SetRootObjectDisp, so the fade starts from full alpha.
			SetRootObjectDispTime( ROOT_WHIPANIM, DISP_TIME_WHIPANIM );
			SetRootObjectAnimType( ROOT_WHIPANIM, ANIM_NONE );

			if( IsWhipEffect() )
			{
				// The effect and its sound are created only for whip types that IsWhipEffect
				// accepts.
				CreateWhipEffect();
			}
		}
	}

	/* @brief	＜入力振り分けなし＞
	 */
	private void UpdateInputNone( CInput input, RaceInputCatcher inputCatcher ) {}

	/* @brief	＜入力振り分け＞
	 * @param	input	入力情報
	 * @param	inputCatcher		タッチ情報
	 */
	private void UpdateInput( CInput input, RaceInputCatcher inputCatcher )
	{
		// 各関数処理
		UpdateInputFunc[] funcArray = new UpdateInputFunc[] {
			new UpdateInputFunc( this.UpdateInputUp ),			// 上
			new UpdateInputFunc( this.UpdateInputUpLeft ),		// 左上
			new UpdateInputFunc( this.UpdateInputUpRight ),		// 右上
			new UpdateInputFunc( this.UpdateInputDown ),		// 下
			new UpdateInputFunc( this.UpdateInputDownLeft ),	// 左下
			new UpdateInputFunc( this.UpdateInputDownRight ),	// 右下
			new UpdateInputFunc( this.UpdateInputLeft ),		// 左
			new UpdateInputFunc( this.UpdateInputRight ),		// 右
			new UpdateInputFunc( this.UpdateInputTap ),			// タップ
			new UpdateInputFunc( this.UpdateInputNone ),		// なし
			new UpdateInputFunc( this.UpdateInputTap ),			// ラスト一瞬
			new UpdateInputFunc( this.UpdateInputNone ),		// なし
			new UpdateInputFunc( this.UpdateInputNone ),		// なし
		};

		// The enum value is the table index; for example, 3 runs UpdateInputDown, and 8 and 10
		// both run UpdateInputTap. Values outside 0 to 12 are ignored.
		CInput.INPUT inputType = input.GetInput();
		if( 0 <= (int)inputType &&
			(int)inputType < funcArray.Length )
		{
			funcArray[(int)inputType]( input, inputCatcher );
		}
	}

	/* @brief	＜RaceCaption更新＞
	 * @param	input	入力情報
	 * @param	inputCatcher		タッチ情報
	 */
	public void UpdateRaceCaption( CInput input, RaceInputCatcher inputCatcher )
	{
		//	無効な値であるもしくは起動フラグが立っていない
		if( input == null ||
			inputCatcher == null ||
			bStartCall == false )
		{
			return;
		}

		//	レース中でない
		if( raceCore.IsRaceState() == false )
		{
			// Outside the race state, every call hides all captions and clears their timers.
			Reset();
			return;
		}

		// Handlers run before the countdown, so a time set in this frame is already reduced by
		// this frame's deltaTime.
		UpdateInput( input, inputCatcher );

		for( int i = 0; i < rootObjectArray.Length; ++i )
		{
			//	指定したインデックス番目の表示時間が残っている
			if( 0.0f < timeArray[i] ) {
				// A root with time left stays visible and is hidden on the first call that finds
				// its time at zero. For 0.5 seconds at about 0.016 seconds per frame, that is
				// roughly 32 frames plus one.
				timeArray[i] =System.Math.Max( timeArray[i] - Time.deltaTime, 0.0f );
			}
			else {
				// Running this on every call for idle roots also keeps their alpha at 1 with the
				// fade disabled.
				SetRootObjectDisp( i, false );
				timeArray[i] = 0.0f;
			}
		}
	}
}
