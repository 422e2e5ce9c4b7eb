/*
 * Places and sizes a GameObject from a layout entry that is read once, at start. Start loads the
 * text at Path through LayoutData and takes the position and size stored under Key. If enabled, it
 * then moves the object and sets its x and y scale to that size. Positions are top-left pixel
 * coordinates on VirtualScreen, turned into centred coordinates either directly or against the
 * parent's world position.
 */
using UnityEngine;


public class LayoutAdjuster : MonoBehaviour
{
    public Vector2 VirtualScreen = new Vector2(720, 1280);
    public string Path;
    public string Key;
    public bool IsAbsolute = true;
    public bool IsUpdatePosition;
    public Vector2 LeftTop;
    protected Vector2 ParentPosition;
    public bool IsUpdateSize;
    public Vector2 Size;
    public Vector3 DebugPosition; 
    protected LayoutData SourceLayoutData = new LayoutData();
    protected GameObject ParentGameObject;


    void Start()
    {
        ParentGameObject = gameObject.transform.parent == null ? null : gameObject.transform.parent.gameObject;

        SourceLayoutData.Initialize(Path);
        LeftTop = SourceLayoutData.GetPosition(Key);
        Size = SourceLayoutData.GetSize(Key);

        // Position is set before the scale below, so GetAbsolutePosition still multiplies by the
        // scale the object had before Size was applied.
        if (IsUpdatePosition)
        {
            SetLocalPosition();
        }
        if (IsUpdateSize)
        {
            gameObject.transform.localScale = new Vector3(Size.x, Size.y, 1);
        }
    }

    void Update()
    {
    }

    protected void SetLocalPosition()
    {
        gameObject.transform.localPosition = IsAbsolute ? GetAbsolutePosition(LeftTop) : GetRelativePosition(LeftTop);
    }

    /// <summary>
    /// Moves the origin to the centre of VirtualScreen, flips y and multiplies by the current local
    /// scale; with 720x1280 and scale 1, (360, 0) becomes (0, 640), and z is kept.
    /// </summary>
    protected Vector3 GetAbsolutePosition(Vector2 target)
    {
        Vector2 defaultOffsetXY = new Vector2(VirtualScreen.x /2, VirtualScreen.y /2);
        return new Vector3( (target.x - defaultOffsetXY.x) * gameObject.transform.localScale.x,
                            (target.y - defaultOffsetXY.y) * -gameObject.transform.localScale.y, gameObject.transform.localPosition.z);
    }

    /// <summary>
    /// Works from LeftTop. The parent's world position is divided by its lossy scale, with y
    /// negated, and then taken off LeftTop along with half of VirtualScreen; a parent at the origin
    /// with scale 1 and LeftTop (100, 200) gives (-260, -440, 0). Without a parent the result is
    /// zero.
    /// </summary>
    protected Vector3 GetRelativePosition(Vector2 target){
        if(ParentGameObject == null)
        {
            return Vector3.zero;
        }

        Vector3 parentPosition = new Vector3(	ParentGameObject.transform.position.x / ParentGameObject.transform.lossyScale.x,
		                                        ParentGameObject.transform.position.y / -ParentGameObject.transform.lossyScale.y,
		                                        ParentGameObject.transform.position.z / ParentGameObject.transform.lossyScale.z);

        parentPosition.Set(LeftTop.x - (parentPosition.x + VirtualScreen.x /2),
		                   LeftTop.y - (parentPosition.y + VirtualScreen.y /2),
		                   parentPosition.z);

        return parentPosition;
    }
}
