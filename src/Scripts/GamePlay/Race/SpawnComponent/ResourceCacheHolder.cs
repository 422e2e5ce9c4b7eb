/*
 * Keeps inspector-assigned atlas and texture references, and disables itself at Start so no
 * further per-frame callbacks run.
 */
using UnityEngine;
public class ResourceCacheHolder : MonoBehaviour
{
    public UIAtlas[] atlas;
    public Texture[] texture;
    protected UIAtlas[] instanceAtlas;
    private void Start()
    {
        base.enabled = false;
    }
}
