/*
 * Lets a tester change a sprite's color, atlas and material at run time. Start copies the sprite's
 * current values into public fields, Update writes them back every frame, and OnGUI draws a
 * draggable window with RGB sliders and a button back to the title scene.
 */
using UnityEngine;

public class UISpriteColorChanger : MonoBehaviour
{
	public UISprite sprite = null;
	public UIAtlas target = null;
	public Material targetMaterial = null;
	public Color targetColor;
	private Rect windowRect = new Rect(20, 20, 350, 200);

	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<UISprite>();
		if(sprite != null)
		{
			target = sprite.atlas;
			targetColor = sprite.color;
			targetMaterial = sprite.material;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		sprite.color = targetColor;
		// The atlas and material are reassigned only when they differ, while the color is written
		// every frame.
		if(target != sprite.atlas)
		{
			sprite.atlas = target;
		}
		if(targetMaterial != sprite.material)
		{
			sprite.material = targetMaterial;
		}
	}

	void OnGUI()
	{
		Matrix4x4	mat = GUI.matrix;
		// Scales the GUI by screen height divided by 700, so a 1400-pixel-tall screen draws the
		// window at twice its size; the previous matrix is restored afterwards.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, new Vector3(Screen.height / 700.0f, Screen.height / 700.0f, 1.0f));

		// Storing the returned rect keeps the window where GUI.DragWindow moved it.
		windowRect = GUI.Window(0, windowRect, ProcWindow, "color window");

		GUI.matrix = mat;
	}

	void ProcWindow(int id)
	{
		GUI.Label( new Rect( 10, 50, 50, 30 ), "Red" );
		GUI.Label( new Rect( 10, 90, 50, 30 ), "Green" );
		GUI.Label( new Rect( 10, 130, 50, 30 ), "Blue" );
		
		targetColor.r = GUI.HorizontalSlider( new Rect( 50, 50, 250, 30), targetColor.r, 0.0f, 1.0f );
		targetColor.g = GUI.HorizontalSlider( new Rect( 50, 90, 250, 30), targetColor.g, 0.0f, 1.0f );
		targetColor.b = GUI.HorizontalSlider( new Rect( 50, 130, 250, 30), targetColor.b, 0.0f, 1.0f );

		if( GUI.Button( new Rect( 40, 170, 270, 30), "back to title" ))
		{
			SceneChanger.ChangeScene("Title");
		}
		GUI.DragWindow();
	}
}
