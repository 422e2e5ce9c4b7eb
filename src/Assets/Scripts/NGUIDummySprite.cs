/*
 * Keeps a tint colour on a GameObject, with the script also running in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUIDummySprite : MonoBehaviour
{
    public Color spriteColor = Color.white;
}
