/*
 * Shows a vertical meter for a 0–100 value passed to SetTegotae, with the texture's V scale and a
 * marker line following the value. Once the player has whipped, the texture and line turn red
 * below 30. At 100 or more the line is replaced by the max sprites. Awake records the meter scale
 * and line position as the baselines every call measures from.
 */
using UnityEngine;

public class RaceTegotaeMeter : MonoBehaviour
{
	private const string TEXTURE_ROOT_PATH = "Images/11race";

	private const string TEXTURE_GREEN_PATH = "Images/11race/110010030";

	private const string TEXTURE_RED_PATH = "Images/11race/110010033";

	private const string SPRITE_LINE_GREEN = "110010031";

	private const string SPRITE_LINE_RED = "110010034";

	private const int TEXTURE_GREEN = 0;

	private const int TEXTURE_RED = 1;

	private const int TEXTURE_SIZE = 2;

	private Texture[] textureArray = new Texture[2];

	public UISprite maxSprite;

	public UISprite maxLineSprite;

	public UISprite currentLineSprite;

	public UITexture meterTexture;

	private Vector3 meterScale = Vector3.zero;

	private Vector3 linePos = Vector3.zero;

	private void Awake()
	{
		if (textureArray != null)
		{
			textureArray[0] = (Texture)ResourceLoader.Load("Images/11race/110010030");
			textureArray[1] = (Texture)ResourceLoader.Load("Images/11race/110010033");
		}
		if (meterTexture != null)
		{
			meterScale = meterTexture.transform.localScale;
			meterTexture.mainTexture = textureArray[0];
		}
		if (currentLineSprite != null)
		{
			linePos = currentLineSprite.transform.localPosition;
		}
	}

	private void Start()
	{
		// Turns the component off at start; SetTegotae still works when called on it.
		base.enabled = false;
	}

	private void SetTegotaeMax(bool bActive)
	{
		if (maxSprite != null)
		{
			maxSprite.gameObject.SetActive(bActive);
		}
		if (maxLineSprite != null)
		{
			maxLineSprite.gameObject.SetActive(bActive);
		}
	}

	public void SetTegotae(char chWhip)
	{
		if (!(meterTexture != null) || !(currentLineSprite != null))
		{
			return;
		}
		// chWhip is read as its numeric value, e.g. 45 gives a scale of 0.45.
		float scale = (float)(int)chWhip / 100f;
		UITextureUtil.SetUVScaleY(meterTexture, meterScale, scale);
		CRsRaceInitData cRsRaceInitData = CRsRaceInitData.Instance();
		int num = -1;
		if (cRsRaceInitData != null)
		{
			num = cRsRaceInitData.GetPlayerID();
		}
		CHorseCondition cHorseCondition = CHorseCondition.Instance();
		// Colour changes only after a whip other than the start whip, and only when a player ID is
		// available: below 30 is red, otherwise green.
		if (cHorseCondition != null && 0 <= num && 0 < cHorseCondition.GetWhipCntExcStart(num))
		{
			if (chWhip < '\u001e')
			{
				meterTexture.mainTexture = textureArray[1];
				currentLineSprite.spriteName = "110010034";
			}
			else
			{
				meterTexture.mainTexture = textureArray[0];
				currentLineSprite.spriteName = "110010031";
			}
		}
		// Below 100 the line rises from its baseline by the meter height times scale, e.g. height
		// 200 and scale 0.45 raise it by 90.
		if (chWhip < '\u0064')
		{
			currentLineSprite.gameObject.SetActive(true);
			Vector3 v = linePos;
			v.y += meterScale.y * scale;
			currentLineSprite.transform.localPosition = v;
			SetTegotaeMax(false);
		}
		else
		{
			currentLineSprite.gameObject.SetActive(false);
			SetTegotaeMax(true);
		}
	}
}
