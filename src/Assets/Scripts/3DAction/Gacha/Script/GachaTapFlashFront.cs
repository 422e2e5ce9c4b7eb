/*
 * Recolours a sparkle sprite and an optical-belt sprite to match a draw's rarity, using the same
 * atlas-plus-name switch as the back flash panel. SetRareType picks the atlas field and the
 * suffix, and SetAtlas applies them.
 */
using UnityEngine;

public class GachaTapFlashFront : UIPanel {

	public UIAtlas		_21gacha_normal;
	public UIAtlas		_21gacha_rare_blue;
	public UIAtlas		_21gacha_rare_red;
	
	public UISprite		_21_sparkle_a;
	public UISprite		_22_optical_belt;


	void Start() {
		
		
		
	}
	
	void Update() {
		
	}
	

	
	/// <summary>
	/// Normal maps to green names, RareBlue to blue and RareRed to red; any other value asserts and
	/// changes nothing.
	/// </summary>
	public void	SetRareType( GatshaProduction.RareType rareType )
	{
		switch ( rareType ) {
		case GatshaProduction.RareType.Normal:
			SetupRareType_Normal();
			break;
		case GatshaProduction.RareType.RareBlue:
			SetupRareType_RareBlue();
			break;
		case GatshaProduction.RareType.RareRed:
			SetupRareType_RareRed();
			break;
		default:
			Assertion.Assert(false);
			break;
		}
	}
	
	void	SetupRareType_Normal()
	{
		UIAtlas atlas = _21gacha_normal;
		
		SetAtlas( _21_sparkle_a,	atlas, "sparkle_a_green" );
		SetAtlas( _22_optical_belt,	atlas, "optical_belt_a_green" );
	}
	
	void	SetupRareType_RareBlue()
	{
		UIAtlas atlas = _21gacha_rare_blue;
		
		SetAtlas( _21_sparkle_a,	atlas, "sparkle_a_blue" );
		SetAtlas( _22_optical_belt,	atlas, "optical_belt_a_blue" );
	}
	
	void	SetupRareType_RareRed()
	{
		UIAtlas atlas = _21gacha_rare_red;
		
		SetAtlas( _21_sparkle_a,	atlas, "sparkle_a_red" );
		SetAtlas( _22_optical_belt,	atlas, "optical_belt_a_red" );
	}

	/// <summary>
	/// Needs both sprite and atlas to be non-null; otherwise neither the atlas nor the name
	/// changes, so a sprite never ends up with the new name on the old atlas.
	/// </summary>
	void SetAtlas(UISprite sprite, UIAtlas atlas, string spriteName)
	{
		if ( sprite != null && atlas != null ) {
			sprite.atlas = atlas;
			sprite.spriteName = spriteName;
		}
	}
}
