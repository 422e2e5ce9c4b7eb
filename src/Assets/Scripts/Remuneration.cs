/*
 * Shows a reward card: it toggles the card sprite and its rotation and scale tweens, and creates
 * one CardFlashController from flashPrefab on first need, reusing it afterwards. The stored rarity
 * goes into the flash when it is created and whenever it changes. flashEffect plays the flash,
 * points its finish callback at SetObj, and picks a normal or rare drop sound from that rarity.
 */
using UnityEngine;

public class Remuneration : MonoBehaviour
{
    public TweenRotation TRotation;
    public TweenScale TScale;
    public UISprite RemunerationSprite;
    public GameObject SetObj;
    public GameObject parentObj;
    public GameObject flashPrefab;
    public GameObject CardFlashObj;
    public CardFlashController CardFlash;

    public GameObject ButtomRarGet;

    /// <summary>
    /// Stays 0 until setTargetRarity is called; flashEffect plays the normal sound for 2 or below,
    /// so 2 is normal and 3 is rare.
    /// </summary>
    protected int targetRarity = 0;

    void Awake()
    {
        // Clears any reference set in the inspector, so Start always builds its own flash
        // instance.
        CardFlash = null;
    }

    void Start()
    {
        if(CardFlash == null)
        {
            CardFlash = createFlashEffect();
            CardFlashObj = CardFlash.gameObject;
        }
    }

    public void CreationCardFlash()
    {
        if(CardFlash == null)
        {
            CardFlash = createFlashEffect();
            CardFlashObj = CardFlash.gameObject;
        }
    }

    public void Init_Data(bool Tween)
    {
        RemunerationSprite.enabled = true;
        TRotation.enabled = Tween;
        TScale.enabled = Tween;
    }

    public void setTargetRarity(int rarity)
    {
        // Stored first so that a flash created later also gets this rarity.
        targetRarity = rarity;
        if (CardFlash != null)
        {
            CardFlash.SetFlashTypeByRarity(targetRarity);
        }
    }

    public void enabledData()
    {
        RemunerationSprite.enabled = false;
    }

    public void flashEffect()
    {
        CardFlashController flash = CardFlash;

        if (flash == null)
        {
            flash = createFlashEffect();
            CardFlash = flash;
        }

        if (flash != null)
        {
            flash.gameObject.SetActive(true);
            flash.eventReceiver = SetObj;
            // Name of the method invoked on SetObj when the flash finishes.
            flash.callWhenFinished = "TestEffect2";
            flash.StartAnimation();

            if (targetRarity <= 2)
            {
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_CARD_DROP_NORMAL, 100, false);
            }
            else
            {
				GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_CARD_DROP_RARE, 100, false);
            }

        }
    }

    protected CardFlashController createFlashEffect()
    {
        CardFlashController instance = GameObjectUtility.InstantiateWithComponent<CardFlashController>(flashPrefab);
        if (instance != null)
        {
            // Removes the instance's UIPanel, then places it under parentObj at local z -5 with
            // unit scale.
            Destroy(instance.gameObject.GetComponent<UIPanel>());
            instance.gameObject.transform.parent = parentObj.transform;
            instance.gameObject.transform.localPosition = new Vector3(0f, 0f, -5f);
            instance.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            instance.TargetScaleObject = RemunerationSprite.gameObject;
            instance.Loop = true;
            instance.reCalc = true;
            instance.SetFlashTypeByRarity(targetRarity);
        }

        return instance;
    }

    public void SetCardFlash()
    {
        if(CardFlash != null)
        {
            // Only hides the flash, so later calls reuse the same instance instead of creating
            // another.
            CardFlash.gameObject.SetActive(false);
        }
    }

    public void StartCardFlash()
    {
        if (CardFlash == null)
        {
            CardFlash = createFlashEffect();
        }

        if (CardFlash != null)
        {
            CardFlash.StartAnimation();
            CardFlash.FirstPlay = false;
            CardFlash.gameObject.SetActive(true);
        }
    }

    void Update()
    {

    }
}
