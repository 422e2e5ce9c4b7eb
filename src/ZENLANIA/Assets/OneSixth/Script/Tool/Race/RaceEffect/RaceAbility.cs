/*
 * Shows one ability banner in a race for a given player and ability number, then settles that
 * player's automatic ability state after a fixed time. SetPlayerAndIndex picks the name texture
 * and the colour sprite. SlideInEnd shows the bound performance object, starts a short countdown
 * for the ability sound and asks RaceTextManager for the dialog. Update counts the timers down and
 * plays the sound once. After 5000 ms it changes the first matching auto state and raises the flag
 * that IsDestroy reports. SlideOutEnd hides and releases the bound object and then destroys this
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceAbility : MonoBehaviour
{
	private const float	PLAY_SE_WAIT = 1.2f;			//	キャラクターセリフ
	private const float	PLAY_SE_SHORT_WAIT = 0.4f;		//	ナレーション

	/// <summary>
	/// Compared against processTime, which Update advances in milliseconds, so the banner lasts
	/// five seconds.
	/// </summary>
	private const float RACE_ABILITY_DISP_TIME = 5000.0f;

	public RacePerformanceAbility	bindAbility;

	private CRaceInitData.RacePlayerData	targetPlayer;
	private float	processTime;
	private float	delayTime;
	/// <summary>
	/// Stays -1 until SetPlayerAndIndex is called; the same value is cast to HorseTable.ABI for the
	/// sound and sprite lookups.
	/// </summary>
	private int		abilityNumber = -1;
	/// <summary>
	/// Measured in seconds, unlike processTime and delayTime, which are in milliseconds; a positive
	/// value means a sound countdown is pending.
	/// </summary>
	private float	playSETime;
	private bool	destroy;

	public UITexture	textureText;
	public UISprite		spriteAbility;

	private string		TEXTURE_ROOT = "12ability/";
	private string		TEXTURE_NAME = "ab_name_";

	public GameObject[]	tweenObject;
	/// <summary>
	/// Filled once in Start so StopTweenAnimation can disable these tweens without looking them up
	/// again.
	/// </summary>
	private List<TweenPosition>	stopTweenPosList = new List<TweenPosition>();
	private List<TweenAlpha>	stopTweenAlphaList = new List<TweenAlpha>();
	private List<TweenScale>	stopTweenScaleList = new List<TweenScale>();

	private void Start()
	{
		if	( tweenObject != null )
		{
			for	( int	i = 0; i < (int)tweenObject.Length; i++ )
			{
				// GetComponents reads only the listed object itself, not its children.
				TweenPosition[]	posArray = tweenObject[i].GetComponents<TweenPosition>();
				for	( int	j = 0; j < posArray.Length; j++ )
				{
					stopTweenPosList.Add( posArray[j] );
				}

				TweenAlpha[]	alphaArray = tweenObject[i].GetComponents<TweenAlpha>();
				for	( int	j = 0; j < alphaArray.Length; j++ )
				{
					stopTweenAlphaList.Add( alphaArray[j] );
				}

				TweenScale[]	scaleArray = tweenObject[i].GetComponents<TweenScale>();
				for	( int	j = 0; j < scaleArray.Length; j++ )
				{
					stopTweenScaleList.Add( scaleArray[j] );
				}
			}
		}
	}

	private void Update()
	{
		// Nothing counts until a player is bound, and once destroy is set the sound countdown
		// stops as well.
		if	( ( destroy == false ) &&
			  ( targetPlayer != null ) )
		{
			processTime += Time.deltaTime * 1000.0f;
			if	( RACE_ABILITY_DISP_TIME <= processTime )
			{
				// Only the first slot that has a non-negative index and a state of AUTO_GO or
				// AUTO_MISS is changed; slots in other states are passed over rather than ending
				// the loop.
				for	( int	i = 0; i < (int)targetPlayer.eAbiState.Length; i++ )
				{
					if	( ( 0 <= targetPlayer.eAbiIndex[i] ) &&
						  ( (int)targetPlayer.eAbiState[i] != (int)RaceEnum.ABI_STATE.PREPARE ) )
					{
						if	( (int)targetPlayer.eAbiState[i] == (int)RaceEnum.ABI_STATE.AUTO_GO )
						{
							targetPlayer.eAbiState[i] = RaceEnum.ABI_STATE.GONE;
							break;
						}
						else
						if	( (int)targetPlayer.eAbiState[i] == (int)RaceEnum.ABI_STATE.AUTO_MISS )
						{
							targetPlayer.eAbiState[i] = RaceEnum.ABI_STATE.MISSED;
							break;
						}
					}
				}

				// Set even when no slot changed, so IsDestroy becomes true after five seconds in
				// every case.
				destroy = true;
			}

			if	( 0.0f < playSETime )
			{
				playSETime -= Time.deltaTime;
				// The sound plays on the frame the countdown crosses zero, and resetting it to
				// zero keeps it from playing again.
				if	( playSETime <= 0.0f )
				{
					playSETime = 0.0f;

					if	( CSound.Instance() != null )
					{
						HorseTable.ABI	t_id = (HorseTable.ABI)abilityNumber;
						RaceEnum.eSoundEffectFileIndex	e_abi_se = CAbility.GetAbiSE( t_id );
						CSound.Instance().PlayAbiSE( e_abi_se );
					}
				}
			}
		}

		if	( 0.0f < delayTime )
		{
			// Counts down in milliseconds, the unit callers pass to SetDelayTime; IsDelay reports
			// true while this stays above zero.
			delayTime -= Time.deltaTime * 1000;
		}
		else
		{
			delayTime = 0.0f;
		}

		// Called every frame, whether or not a player is bound.
		RaceTextManager.ResetRideContentsText();
	}

	public void SetDelayTime( float time )
	{
		delayTime = time;
	}

	public void SetBindAbility( RacePerformanceAbility ability )
	{
		bindAbility = ability;
	}

	public void StopTweenAnimation()
	{
		if	( stopTweenPosList != null )
		{
			for	( int	i = 0; i < stopTweenPosList.Count; i++ )
			{
				stopTweenPosList[i].enabled = false;
			}
		}

		if	( stopTweenAlphaList != null )
		{
			for	( int	i = 0; i < stopTweenAlphaList.Count; i++ )
			{
				stopTweenAlphaList[i].enabled = false;
			}
		}

		if	( stopTweenScaleList != null )
		{
			for	( int	i = 0; i < stopTweenScaleList.Count; i++ )
			{
				stopTweenScaleList[i].enabled = false;
			}
		}
	}

	public void OnDestroy()
	{
		if	( this.gameObject != null )
		{
			Object.DestroyObject( this.gameObject );
		}
	}

	public void SetPlayerAndIndex( CRaceInitData.RacePlayerData player, int index )
	{
		targetPlayer = player;
		abilityNumber = index;
		Debug.Log("RaceAbility.cs AbilityNumber : " + index);
		if	( textureText != null )
		{
			string	path_text = TEXTURE_ROOT + TEXTURE_NAME;
			// Pads the number to three digits: 7 gives 12ability/ab_name_007, 42 gives
			// ab_name_042, and 123 gives ab_name_123.
			if		( 100 <= index )
			{
				path_text += index;
			}
			else
			if		( 10 <= index )
			{
				path_text += "0" + index;
			}
			else
			{
				path_text += "00" + index;
			}
			Texture   texture = (Texture)ResourceLoader.Load( path_text );
			// If the load fails, the current texture stays in place.
			if ( texture != null ) {

				textureText.mainTexture = texture;
			}
		}

		if	( spriteAbility != null )
		{
			CAbility.AbilityData	abi = CAbility.getAbiData( (HorseTable.ABI)abilityNumber );
			// If no ability data is found, the sprite name is left unchanged.
			if	( abi != null )
			{
				if	( abi.level == CAbility.Level.EVOLUTIVE )
				{
					spriteAbility.spriteName = "ab_color_02";
				}
				else
				{
					spriteAbility.spriteName = "ab_color_01";
				}
			}
		}
	}


	public void SlideInEnd()
	{
		if	( bindAbility != null )
		{
			// The bound object is moved to this banner's world position before it becomes visible.
			bindAbility.transform.position = this.transform.position;
			bindAbility.gameObject.SetActive( true );
		}

		UserInfo user = null;
		if( SingletonMonoBehaviour<CommonObject>.Instance != null &&
			SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null )
		{
			user = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}

		// With the performance flag set, the sound waits 1.2 seconds; otherwise it waits 0.4
		// seconds. Update counts this down.
		if( ( null != user ) && user.IsPerformanceFlag() ) {
			
			playSETime = PLAY_SE_WAIT;
		}
		else {

			playSETime = PLAY_SE_SHORT_WAIT;
		}

		RaceTextManager.RequestAbilityDialog( abilityNumber, true );

		Debug.Log("SlideInEnd call");
	}

	public void SlideOutEnd()
	{
		if	( bindAbility != null )
		{
			bindAbility.gameObject.SetActive( false );
			// Cleared after release so a second SlideOutEnd leaves the bound object alone.
			bindAbility.OnDestroy();
			bindAbility = null;
		}

		if	( this != null )
		{
			// Here OnDestroy destroys this banner's own game object.
			OnDestroy();
		}
	}

	public bool IsDestroy()
	{
		return destroy;
	}

	public bool IsDelay()
	{
		if	( 0.0f < delayTime )
		{
			return true;
		}
		return false;
	}

	public int GetAbilityNumber()
	{
		return abilityNumber;
	}
}
