/*
 * Plays a rank reveal effect whose strength is set by RankEffectType. Awake starts it when
 * StartOnAwake is set; StartAnimation shows or hides the line-light textures and star particles,
 * spawns a paper-snow prefab only for High, and plays a sound.
 */
using UnityEngine;

public class RankEffectController : MonoBehaviour {
    public ParticleSystem starEffect;
    public UITexture[] lineLight;
    public bool StartOnAwake = true;
    
    public FlashType RankEffectType = FlashType.High;

    public enum FlashType : int{
        Low = 0,
        Middle = 1,
        High = 2
    };

    public void StartAnimation()
    {
        bool showParticle = false;
        // Lights start as shown, so an out-of-range type logs an error but still shows lights
        // while hiding the particles.
        bool showLight = true;
        switch (RankEffectType)
        {
            case FlashType.High:
                CreatePaperSnow();
                showParticle = true;
                showLight = true;
                break;
            case FlashType.Middle:
                showParticle = true;
                showLight = true;
                break;
            case FlashType.Low:
                showParticle = false;
                showLight = false;
                break;
            default:
                Debug.LogError("invalid type");
                break;
        }

        if (lineLight != null)
        {
            for (int index = 0; index < lineLight.Length; index++)
            {
                // A null element in the array throws here.
                lineLight[index].gameObject.SetActive(showLight);
            }
        }
        if (starEffect != null)
        {
            starEffect.gameObject.SetActive(showParticle);
        }
        // Runs for every type, including Low and invalid values.
        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_WIN5_GET_TROPHY, 100, false);
    }

    protected void CreatePaperSnow() {
        var effect = GameObjectUtility.Instantiate("Prefab/GameUI/PaperSnow");
        if (effect != null) {
            effect.name = "RankEffectPaperSnow";
            effect.transform.parent = transform;
            // Sums to (0, 640, -60) local: 1360 up minus 720 down gives 640, and back is -z.
            effect.transform.localPosition = Vector3.down * 720.0f + Vector3.up * 1360.0f + Vector3.back * 60.0f;
            effect.transform.localScale = Vector3.one;
            effect.SetActive(true);
        }
    }

    private void Awake()
    {
        if (StartOnAwake)
        {
            StartAnimation();
        }
    }
}
