/*
 * Recolours a card-effect panel by rarity and exposes an event for the end of its animation.
 * SetupRareType gives the black layer the shared texture. One branch then sets every effect sprite
 * to the rarity's atlas, the main texture and a colour-suffixed name, using a null-skipping
 * SetupSprite like the background panel's. _OnFinishAllAnimation forwards to OnFinishAllAnimation,
 * whose handlers are registered from outside.
 */
using UnityEngine;

public class GachaCardEff : UIPanel {

	public UIAtlas		_21gacha_normal;
	public UIAtlas		_21gacha_rare_blue;
	public UIAtlas		_21gacha_rare_red;
	
	public UISprite		_01_optical_belt;
	public UISprite		_02_big_flash;
	public UISprite		_03_flash_4;
	public UISprite		_04_flash_3;
	public UISprite		_05_flash_2;
	public UISprite		_06_card_eff2;
	public UISprite		_07_card_eff1;
	public UISprite		_08_flash_1;
	public UISprite		_09_black;




	//
	// Marker: Event and Delegate
	//
	
	public delegate void OnFinishAllAnimationDelegate();
	
	/// <summary>
	/// Raised by _OnFinishAllAnimation; handlers are called in the order they were added, with no
	/// arguments.
	/// </summary>
	public event OnFinishAllAnimationDelegate OnFinishAllAnimation;




	void Start() {
		
		
		
	}
	
	void Update() {
		
	}
	

	
	/// <summary>
	/// _09_black takes commonTexture only, as the black layer does in the background panel, and an
	/// unrecognised rare type asserts after that one change.
	/// </summary>
	public void	SetupRareType( GatshaProduction.RareType	rareType, Texture mainTexture, Texture commonTexture )
	{
		SetupSprite( _09_black, null, commonTexture, null );
		
		switch ( rareType ) {
		case GatshaProduction.RareType.Normal:
			SetupRareType_Normal( _21gacha_normal, mainTexture );
			break;
		case GatshaProduction.RareType.RareBlue:
			SetupRareType_RareBlue( _21gacha_rare_blue, mainTexture );
			break;
		case GatshaProduction.RareType.RareRed:
			SetupRareType_RareRed( _21gacha_rare_red, mainTexture );
			break;
		default:
			Assertion.Assert(false);
			break;
		}
}
	
	/// <summary>
	/// Layers share names here: five flash layers, including the big flash, all use flash_green,
	/// and both card_eff sprites use card_eff_green.
	/// </summary>
	void	SetupRareType_Normal( UIAtlas atlas, Texture mainTexture )
	{
		SetupSprite( _01_optical_belt, 		atlas, mainTexture, "optical_belt_a_green" );
		SetupSprite( _02_big_flash, 		atlas, mainTexture, "flash_green" );
		SetupSprite( _03_flash_4, 			atlas, mainTexture, "flash_green" );
		SetupSprite( _04_flash_3, 			atlas, mainTexture, "flash_green" );
		SetupSprite( _05_flash_2, 			atlas, mainTexture, "flash_green" );
		SetupSprite( _06_card_eff2, 		atlas, mainTexture, "card_eff_green" );
		SetupSprite( _07_card_eff1, 		atlas, mainTexture, "card_eff_green" );
		SetupSprite( _08_flash_1, 			atlas, mainTexture, "flash_green" );
	}
	
	void	SetupRareType_RareBlue( UIAtlas atlas, Texture mainTexture )
	{
		SetupSprite( _01_optical_belt, 		atlas, mainTexture, "optical_belt_a_blue" );
		SetupSprite( _02_big_flash, 		atlas, mainTexture, "flash_blue" );
		SetupSprite( _03_flash_4, 			atlas, mainTexture, "flash_blue" );
		SetupSprite( _04_flash_3, 			atlas, mainTexture, "flash_blue" );
		SetupSprite( _05_flash_2, 			atlas, mainTexture, "flash_blue" );
		SetupSprite( _06_card_eff2, 		atlas, mainTexture, "card_eff_blue" );
		SetupSprite( _07_card_eff1, 		atlas, mainTexture, "card_eff_blue" );
		SetupSprite( _08_flash_1, 			atlas, mainTexture, "flash_blue" );
	}
	
	void	SetupRareType_RareRed( UIAtlas atlas, Texture mainTexture )
	{
		SetupSprite( _01_optical_belt, 		atlas, mainTexture, "optical_belt_a_red" );
		SetupSprite( _02_big_flash, 		atlas, mainTexture, "flash_red" );
		SetupSprite( _03_flash_4, 			atlas, mainTexture, "flash_red" );
		SetupSprite( _04_flash_3, 			atlas, mainTexture, "flash_red" );
		SetupSprite( _05_flash_2, 			atlas, mainTexture, "flash_red" );
		SetupSprite( _06_card_eff2, 		atlas, mainTexture, "card_eff_red" );
		SetupSprite( _07_card_eff1, 		atlas, mainTexture, "card_eff_red" );
		SetupSprite( _08_flash_1, 			atlas, mainTexture, "flash_red" );
	}
	
	/// <summary>
	/// Null arguments leave the matching property unchanged and a null sprite is skipped, so
	/// unassigned inspector fields raise no exception.
	/// </summary>
	void	SetupSprite( UISprite sprite, UIAtlas atlas, Texture mainTexture, string spriteName )
	{
		if ( sprite != null ) {
			if ( atlas != null ) {
				sprite.atlas = atlas;
			}
			if ( mainTexture != null ) {
				sprite.mainTexture = mainTexture;
			}
			if ( spriteName != null ) {
				sprite.spriteName = spriteName;
			}
		}
	}



	/// <summary>
	/// The null check avoids invoking an event with no handlers, which would throw a
	/// NullReferenceException; the first log line runs on every call and the second only when
	/// handlers exist.
	/// </summary>
	void	_OnFinishAllAnimation()
	{
		Debug.Log( "GachaCardEff._OnFinishAllAnimation()" );
		
		if ( OnFinishAllAnimation != null ) {
			Debug.Log( "*** call OnFinishAllAnimation()" );
			OnFinishAllAnimation();
		}
	}
}
