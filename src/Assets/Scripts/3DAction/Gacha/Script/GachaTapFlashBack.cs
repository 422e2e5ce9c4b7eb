/*
 * Recolours four tap-flash sprites to match a draw's rarity. SetRareType selects the rarity's
 * atlas field and a colour-suffixed flash name, and SetAtlas writes both onto each sprite. Unlike
 * the panels that take textures, this one changes no texture.
 */
using UnityEngine;

public class GachaTapFlashBack : UIPanel {

	public UIAtlas		_21gacha_normal;
	public UIAtlas		_21gacha_rare_blue;
	public UIAtlas		_21gacha_rare_red;
	
	public UISprite		_01_flash1;
	public UISprite		_02_flash2;
	public UISprite		_03_flash3;
	public UISprite		_04_flash4;



	void Start() {
		
		
		
	}
	
	void Update() {
		
	}
	

	
	/// <summary>
	/// An unrecognised rare type hits the assertion and leaves all four sprites as they were.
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
		
		SetAtlas( _01_flash1,	atlas, "flash_green" );
		SetAtlas( _02_flash2,	atlas, "flash_green" );
		SetAtlas( _03_flash3,	atlas, "flash_green" );
		SetAtlas( _04_flash4,	atlas, "flash_green" );
	}
	
	void	SetupRareType_RareBlue()
	{
		UIAtlas atlas = _21gacha_rare_blue;
		
		SetAtlas( _01_flash1,	atlas, "flash_blue" );
		SetAtlas( _02_flash2,	atlas, "flash_blue" );
		SetAtlas( _03_flash3,	atlas, "flash_blue" );
		SetAtlas( _04_flash4,	atlas, "flash_blue" );
	}
	
	void	SetupRareType_RareRed()
	{
		UIAtlas atlas = _21gacha_rare_red;
		
		SetAtlas( _01_flash1,	atlas, "flash_red" );
		SetAtlas( _02_flash2,	atlas, "flash_red" );
		SetAtlas( _03_flash3,	atlas, "flash_red" );
		SetAtlas( _04_flash4,	atlas, "flash_red" );
	}

	/// <summary>
	/// Atlas and name are written together or not at all: if the rarity's atlas field is
	/// unassigned, the sprite keeps both its old atlas and its old name.
	/// </summary>
	void SetAtlas(UISprite sprite, UIAtlas atlas, string spriteName)
	{
		if ( sprite != null && atlas != null ) {
			sprite.atlas = atlas;
			sprite.spriteName = spriteName;
		}
	}

}
