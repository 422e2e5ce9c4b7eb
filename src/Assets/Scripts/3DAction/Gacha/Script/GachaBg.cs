/*
 * Recolours a layered gacha background panel to match one draw's rarity. SetupRareType first gives
 * the black backdrop sprite the shared texture. It then picks one of three branches, and each
 * branch points every effect sprite at that rarity's atlas, the given main texture and a
 * colour-suffixed sprite name. All writes go through SetupSprite, which skips any null argument,
 * so a property keeps its inspector setting wherever the caller passes null. No state is kept
 * between calls: each call only overwrites sprite settings.
 */
using UnityEngine;

public class GachaBg : UIPanel {

	public UIAtlas		_21gacha_common;
	/// <summary>
	/// Inspector-assigned atlases, one per rarity branch; SetupRareType picks one and hands it to
	/// the matching SetupRareType_* helper.
	/// </summary>
	public UIAtlas		_21gacha_normal;
	public UIAtlas		_21gacha_rare_blue;
	public UIAtlas		_21gacha_rare_red;
	
	/// <summary>
	/// Sprite layers assigned in the inspector; any left unassigned stay null and are skipped by
	/// SetupSprite instead of throwing.
	/// </summary>
	public UISprite		_00_bg_Black;
	public UISprite		_01_bg_Red;
	public UISprite		_02_sparkle_a;
	public UISprite		_03_flash1;
	public UISprite		_05_arch_a_3;
	public UISprite		_06_arch_a_2;
	public UISprite		_07_arch_a_1;
	public UISprite		_10_ring_loop_a;
	public UISprite		_11_ring_loop_b;
	public UISprite		_12_ring_loop_c;
	public UISprite		_13_ring_a_2;
	public UISprite		_14_ring_a_1;
	public UISprite		_15_flash2;
	public UISprite		_16_flash3;
	public UISprite		_20_sparkle_b3;
	public UISprite		_21_sparkle_b2;
	public UISprite		_22_sparkle_b1;
	
	
	void Start() {
		
		
		
	}
	
	void Update() {
		
	}
	

	
	/// <summary>
	/// Only the black layer receives commonTexture, and its atlas and name are passed as null so
	/// just its texture changes; the other layers take mainTexture. Example: RareBlue with both
	/// textures null leaves every texture as it was, but still swaps the atlases to
	/// _21gacha_rare_blue and the names to the _blue entries.
	/// </summary>
	public void	SetupRareType( GatshaProduction.RareType	rareType, Texture mainTexture, Texture commonTexture )
	{
		SetupSprite( _00_bg_Black, null, commonTexture, null );
		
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
			// A rare type outside the three handled values reaches this assertion, and by then
			// only the black layer has been touched.
			Assertion.Assert(false);
			break;
		}
	}
	
	/// <summary>
	/// Every layer gets a green-suffixed name from the given atlas, and several layers share one
	/// name: all three arch sprites get arch_green and all five ring sprites get ring_A_green.
	/// </summary>
	void	SetupRareType_Normal( UIAtlas atlas, Texture mainTexture )
	{
		SetupSprite( _01_bg_Red, 				atlas, mainTexture, "bg_green" );
		SetupSprite( _02_sparkle_a, 			atlas, mainTexture, "sparkle_a_green" );
		SetupSprite( _03_flash1, 				atlas, mainTexture, "flash_green" );
		SetupSprite( _05_arch_a_3, 				atlas, mainTexture, "arch_green" );
		SetupSprite( _06_arch_a_2, 				atlas, mainTexture, "arch_green" );
		SetupSprite( _07_arch_a_1, 				atlas, mainTexture, "arch_green" );
		SetupSprite( _10_ring_loop_a, 			atlas, mainTexture, "ring_A_green" );
		SetupSprite( _11_ring_loop_b, 			atlas, mainTexture, "ring_A_green" );
		SetupSprite( _12_ring_loop_c, 			atlas, mainTexture, "ring_A_green" );
		SetupSprite( _13_ring_a_2, 				atlas, mainTexture, "ring_A_green" );
		SetupSprite( _14_ring_a_1, 				atlas, mainTexture, "ring_A_green" );
		SetupSprite( _15_flash2, 				atlas, mainTexture, "flash_green" );
		SetupSprite( _16_flash3, 				atlas, mainTexture, "flash_green" );
		SetupSprite( _20_sparkle_b3, 			atlas, mainTexture, "sparkle_b_green" );
		SetupSprite( _21_sparkle_b2, 			atlas, mainTexture, "sparkle_b_green" );
		SetupSprite( _22_sparkle_b1, 			atlas, mainTexture, "sparkle_b_green" );
	}
	
	/// <summary>
	/// Same layer-to-name layout as the Normal branch with the blue suffix; keep the three branches
	/// in step when adding a layer.
	/// </summary>
	void	SetupRareType_RareBlue( UIAtlas atlas, Texture mainTexture )
	{
		SetupSprite( _01_bg_Red, 				atlas, mainTexture, "bg_blue" );
		SetupSprite( _02_sparkle_a, 			atlas, mainTexture, "sparkle_a_blue" );
		SetupSprite( _03_flash1, 				atlas, mainTexture, "flash_blue" );
		SetupSprite( _05_arch_a_3, 				atlas, mainTexture, "arch_blue" );
		SetupSprite( _06_arch_a_2, 				atlas, mainTexture, "arch_blue" );
		SetupSprite( _07_arch_a_1, 				atlas, mainTexture, "arch_blue" );
		SetupSprite( _10_ring_loop_a, 			atlas, mainTexture, "ring_A_blue" );
		SetupSprite( _11_ring_loop_b, 			atlas, mainTexture, "ring_A_blue" );
		SetupSprite( _12_ring_loop_c, 			atlas, mainTexture, "ring_A_blue" );
		SetupSprite( _13_ring_a_2, 				atlas, mainTexture, "ring_A_blue" );
		SetupSprite( _14_ring_a_1, 				atlas, mainTexture, "ring_A_blue" );
		SetupSprite( _15_flash2, 				atlas, mainTexture, "flash_blue" );
		SetupSprite( _16_flash3, 				atlas, mainTexture, "flash_blue" );
		SetupSprite( _20_sparkle_b3, 			atlas, mainTexture, "sparkle_b_blue" );
		SetupSprite( _21_sparkle_b2, 			atlas, mainTexture, "sparkle_b_blue" );
		SetupSprite( _22_sparkle_b1, 			atlas, mainTexture, "sparkle_b_blue" );
	}
	
	/// <summary>
	/// Red variant of the same mapping; each name ends in _red and is set alongside the red atlas
	/// passed in.
	/// </summary>
	void	SetupRareType_RareRed( UIAtlas atlas, Texture mainTexture )
	{
		SetupSprite( _01_bg_Red, 				atlas, mainTexture, "bg_red" );
		SetupSprite( _02_sparkle_a, 			atlas, mainTexture, "sparkle_a_red" );
		SetupSprite( _03_flash1, 				atlas, mainTexture, "flash_red" );
		SetupSprite( _05_arch_a_3, 				atlas, mainTexture, "arch_red" );
		SetupSprite( _06_arch_a_2, 				atlas, mainTexture, "arch_red" );
		SetupSprite( _07_arch_a_1, 				atlas, mainTexture, "arch_red" );
		SetupSprite( _10_ring_loop_a, 			atlas, mainTexture, "ring_A_red" );
		SetupSprite( _11_ring_loop_b, 			atlas, mainTexture, "ring_A_red" );
		SetupSprite( _12_ring_loop_c, 			atlas, mainTexture, "ring_A_red" );
		SetupSprite( _13_ring_a_2, 				atlas, mainTexture, "ring_A_red" );
		SetupSprite( _14_ring_a_1, 				atlas, mainTexture, "ring_A_red" );
		SetupSprite( _15_flash2, 				atlas, mainTexture, "flash_red" );
		SetupSprite( _16_flash3, 				atlas, mainTexture, "flash_red" );
		SetupSprite( _20_sparkle_b3, 			atlas, mainTexture, "sparkle_b_red" );
		SetupSprite( _21_sparkle_b2, 			atlas, mainTexture, "sparkle_b_red" );
		SetupSprite( _22_sparkle_b1, 			atlas, mainTexture, "sparkle_b_red" );
	}
	
	/// <summary>
	/// Each of atlas, mainTexture and spriteName is applied on its own, and only when non-null, so
	/// a null leaves that property unchanged; a null sprite makes the whole call do nothing.
	/// Example: (_00_bg_Black, null, tex, null) changes only mainTexture. The atlas is written
	/// before the name, so the name is applied with the new atlas already in place.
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
}
