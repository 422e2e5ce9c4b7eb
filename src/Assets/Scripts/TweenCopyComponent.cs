/*
 * Copies tween settings from a prefab onto this GameObject when it awakes, then disables itself.
 * CopyAlpha and CopyScale each copy the shared UITweener settings through CopyBase, plus their own
 * from and to values. They do so only when both objects already carry that tween component;
 * nothing is added.
 */
using UnityEngine;

/**
 * @brief TweenCopyComponent.cs
 * GameObjectに持たせることでキーで定義されているTween情報をコピーして、Commponentの起動を止める
 */
public class TweenCopyComponent : MonoBehaviour
{
    public GameObject TargetPrefab;

    public void CopyTween()
    {
        if (TargetPrefab != null)
        {
            CopyAlpha(TargetPrefab, gameObject);
            CopyScale(TargetPrefab, gameObject);
        }
    }


    /// <summary>
    /// Null arguments are logged and ignored, while a tween missing on either side is skipped
    /// without a message.
    /// </summary>
    public static void CopyAlpha(GameObject source, GameObject destination)
    {
        if(source == null || destination == null)
        {
            Debug.LogWarning("source or destination is null");
            return;
        }

        TweenAlpha sourceTween = source.GetComponent<TweenAlpha>();

        if(sourceTween != null)
        {
            TweenAlpha destinationTween = destination.GetComponent<TweenAlpha>();

            if(destinationTween != null)
            {
                CopyBase(destinationTween, sourceTween);
                destinationTween.from = sourceTween.from;
                destinationTween.to = sourceTween.to;
            }
        }
    }

    public static void CopyScale(GameObject source, GameObject destination)
    {
        if (source == null || destination == null)
        {
            Debug.LogWarning("source or destination is null");
            return;
        }

        TweenScale sourceTween = source.GetComponent<TweenScale>();

        if (sourceTween != null)
        {
            TweenScale destinationTween = destination.GetComponent<TweenScale>();

            if (destinationTween != null)
            {
                CopyBase(destinationTween, sourceTween);
                destinationTween.from = sourceTween.from;
                destinationTween.to = sourceTween.to;
                // TweenScale also carries updateTable, which is copied along with from and to.
                destinationTween.updateTable = sourceTween.updateTable;
            }
        }
    }

    /// <summary>
    /// Takes target first, the reverse of the source-then-destination order used by CopyAlpha and
    /// CopyScale.
    /// </summary>
    protected static void CopyBase(UITweener target, UITweener source)
    {
        target.method = source.method;
        target.style = source.style;
        target.animationCurve = source.animationCurve;
        target.ignoreTimeScale = source.ignoreTimeScale;
        target.delay = source.delay;
        target.duration = source.duration;
        target.steeperCurves = source.steeperCurves;
        target.tweenGroup = source.tweenGroup;
    }

    void Awake()
    {
        CopyTween();
        // The copy happens once, here in Awake; turning the component off afterwards leaves it
        // inactive with nothing more to do.
        enabled = false;
    }
}
