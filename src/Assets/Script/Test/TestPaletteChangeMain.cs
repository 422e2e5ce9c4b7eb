/*
 * Tests palette-indexed texture creation. An index image and a palette image are loaded by name
 * from text fields, combined into a texture, and applied to a model instantiated from the
 * PrefabObject field. The index image's load time and the texture's build time are measured with
 * DateTime and shown in a label. Set the image before the palette, since the texture is built from
 * whatever sourceImage last loaded.
 */
using System;	// DateTime
using UnityEngine;

public class TestPaletteChangeMain : MonoBehaviour {
	public GameObject PrefabObject;
	protected GameObject localPrefabObject;
	
	protected ModelObject targetModel;

	// 経過時間を一旦保存。
	protected float pastSecondForSourceImage = 0.0f;
	protected float pastSecondForPaletteImage = 0.0f;

	
	// GUI用。
	
	protected string imageName = "Test/jky_body004_index";
	protected string localImageName = string.Empty;
	
	protected string paletteName = "Test/jky_color_02_pal";
	protected string localPaletteName = string.Empty;
	
	protected TGAImage sourceImage = new TGAImage();
	protected TGAImage paletteImage = new TGAImage();
	
	protected string debugText = string.Empty;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Compares against the last seen prefab, so a new instance is made only when the field
		// changes, such as in the inspector; clearing the field makes no instance.
		if( localPrefabObject != PrefabObject ) {
			localPrefabObject = PrefabObject;
			
			if( localPrefabObject != null ) {
				targetModel = GameObjectUtility.InstantiateWithComponent<ModelObject>( localPrefabObject );
				targetModel.transform.parent = this.gameObject.transform;
			}
		}
		
	}
	
	/// <summary>
	/// OnGUI this instance.
	/// GUI処理。
	/// </summary>
	void OnGUI() {
		imageName = GUI.TextField( new Rect( 32, 28, 200, 64 ), imageName );
		if( GUI.Button( new Rect( 232, 28, 96, 64 ), "set image" ) )
		{
			localImageName = imageName;

			if( !string.IsNullOrEmpty( localImageName ) ) {
				DateTime prev = DateTime.Now;
				sourceImage.Initialize( localImageName, false );
				DateTime now = DateTime.Now;
				
				TimeSpan diff = now - prev;
				pastSecondForSourceImage = (float)diff.TotalSeconds;
			}
		}
		
		paletteName = GUI.TextField( new Rect( 32, 92, 200, 64 ), paletteName );
		if( GUI.Button( new Rect( 232, 92, 96, 64 ), "set palette" ) )
		{
			localPaletteName = paletteName;
			
			if( !string.IsNullOrEmpty( localPaletteName ) ) {
				// load palette image.
				paletteImage.Initialize( localPaletteName, false );

				// create texture with pallete.
				DateTime prev = DateTime.Now;
				// Only CreateTexture is timed; the palette load above falls outside the measured
				// span.
				Texture tex = sourceImage.CreateTexture( paletteImage.ColorTable );
				DateTime now = DateTime.Now;
				
				TimeSpan diff = now - prev;

				pastSecondForPaletteImage = (float)diff.TotalSeconds;
				
				// set texture to model.
				if( targetModel != null ) {
					// The texture goes only to the SPINE renderer type; with no model yet, it is
					// built but not applied.
					targetModel.SetMainTexture( ModelObject.ModelRendererType.SPINE, tex );
				}
			}
		}

		// 経過時間を記録。
		GUI.Label( new Rect( 32, 156, 200, 64 ), string.Format( "read source image:{0}s create texture:{1}s", pastSecondForSourceImage, pastSecondForPaletteImage ) );
	}
	
}
