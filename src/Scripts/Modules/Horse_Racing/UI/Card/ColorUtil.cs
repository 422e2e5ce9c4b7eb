/*
 * Tints sprites and textures by index with five fixed colours. At Start, colorTypeArray[i] is
 * applied to index i of both arrays, then the component disables itself. SetColor rejects values
 * outside the colour range and skips any index beyond an array's length.
 */
using UnityEngine;

public class ColorUtil : MonoBehaviour
{
	public UISprite[] spriteArray;
	public UITexture[] textureArray;
	public ColorType[] colorTypeArray;

	public static Color ColorRed	= new Color(0.96862745f, 0.4117647f, 0.39607844f);
	public static Color ColorBlue	= new Color(0.39607844f, 0.5568628f, 0.96862745f);
	public static Color ColorYellow	= new Color(0.96862745f, 0.88235295f, 0.39607844f);
	public static Color ColorGreen	= new Color(0.39607844f, 0.96862745f, 0.57254905f);
	public static Color ColorOrange	= new Color(0.8980392f, 0.57254905f, 0.05490196f);

	public enum ColorType
	{
		RED,
		BLUE,
		YELLOW,
		GREEN,
		ORANGE,
		MAX,
	}

	public enum ColorPart { TURF_CLASSIC, DIRT_CLASSIC, TURF_OTHER, DIRT_OTHER, NIGE, SENHO, SASHI, OIKOM, FOOT_TURF, FOOT_DIRT }	//spriteArray の並び

	void Start ()
	{
		if(colorTypeArray != null)
		{
			for(int i = 0; i < colorTypeArray.Length; i++)
			{
				SetColor(i, colorTypeArray[i]);
			}
		}

		this.enabled = false;
	}

	public void SetColor(int refIndex, ColorType colorNo)
	{
		// MAX is a count, not a colour, so it is rejected along with anything outside the range.
		if(colorNo < ColorType.RED || ColorType.MAX <= colorNo)
		{
			Assertion.Assert(false);
			return;
		}

		if(spriteArray == null && textureArray == null)
		{
			Assertion.Assert(false);
			return;
		}

		Color color = Color.white;
		switch(colorNo)
		{
			case ColorType.RED:
				color = ColorRed;
				break;
			case ColorType.BLUE:
				color = ColorBlue;
				break;
			case ColorType.YELLOW:
				color = ColorYellow;
				break;
			case ColorType.GREEN:
				color = ColorGreen;
				break;
			case ColorType.ORANGE:
				color = ColorOrange;
				break;
			default:
				Assertion.Assert(false);
				return;
		}

		//欠損避け
		if(spriteArray != null && refIndex < spriteArray.Length)
		{
			spriteArray[refIndex].color = color;
		}
		if(textureArray != null && refIndex < textureArray.Length)
		{
			textureArray[refIndex].color = color;
		}
	}
}
