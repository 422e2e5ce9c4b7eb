// Stand-in for NGUI's widgets, written for this project from what the game calls (not NGUI's code).
// Widgets only hold their values: nothing is drawn.
using UnityEngine;

/// <summary>Base of the drawable UI elements: colour, alpha and depth.</summary>
public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	Material mMaterial;
	Texture mMainTexture;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth;

	public virtual Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	public virtual Texture mainTexture
	{
		get { return mMainTexture; }
		set { mMainTexture = value; }
	}
}

/// <summary>A widget that shows one sprite of an atlas.</summary>
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	float mFill = 1f;

	/// <summary>Shown part of the sprite, 0..1.</summary>
	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}

/// <summary>A sprite drawn partly, by fillAmount.</summary>
public class UIFilledSprite : UISprite
{
}

/// <summary>A widget that shows a whole texture.</summary>
public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>A set of sprites in one texture. The stand-in holds the sprite names it offers.</summary>
public class UIAtlas : MonoBehaviour
{
	public System.Collections.Generic.List<string> spriteNames = new System.Collections.Generic.List<string>();
}

/// <summary>A bitmap font: only its identity matters here.</summary>
public class UIFont : MonoBehaviour
{
}
