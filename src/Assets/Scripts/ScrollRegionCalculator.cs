/*
 * Resizes a vertical scroll area to the actual screen, leaving room for header and footer bands
 * given in virtual pixels. Calculate runs at Start and again in any Update after IsNeedUpdate is
 * set, which it clears. It sets TargetObject's height scale, then the panel's clip height and the
 * collider's size and centre, all from the same result.
 */
using UnityEngine;
/**
 * @brief VirtualScreenで指定されているスクリーンサイズにCollider、ScrollViewの高さをリサイズする
 * 
 * 縦持ち用スクロール領域計算クラス
 */ 
public class ScrollRegionCalculator : MonoBehaviour {

	public GameObject TargetObject;
    public BoxCollider TargetCollider;
    public UIPanel TargetUIPanel;
    public float HeaderHeight = 336.0f;
    public float FooterHeight;
    public float TargetWidth = 560.0f;
	public float TargetHeight = 760.0f;
	public float ScrollBarPercent = 1.0f;
	protected Vector2 VirtualScreen = new Vector2(720, 1280);
	protected Vector2 ScreenSize = new Vector2(720, 1280);

	protected float ResultWidth;
	protected float ResultHeight;
    protected float screenHFSize;

    public bool ChangeRepositionClippingForDraggablePanel = true;
    public bool IsNeedUpdate;
	// Use this for initialization
	void Awake () {}

	void Start () {
        Calculate();
	}
	
	// Update is called once per frame
	void Update () {
        if (IsChanged())
        {
            Calculate();
        }
	}

    protected bool IsChanged()
    {
        if (IsNeedUpdate)
        {
            IsNeedUpdate = false;
            return true;
        }

        return false;
    }

    protected void Calculate()
    {
        ScreenSize.Set(Screen.width, Screen.height);

        // The two factors cancel to ScreenSize.x / VirtualScreen.x, so the bands grow with screen
        // width; at 1080x1920 that is 1.5, and 336 becomes 504 pixels.
        float wRate = (ScreenSize.x / (VirtualScreen.x * (ScreenSize.y / VirtualScreen.y)));
        wRate *= ScreenSize.y / VirtualScreen.y;
        screenHFSize = (HeaderHeight + FooterHeight) * wRate;

        float temp = (VirtualScreen.y - (HeaderHeight + FooterHeight));
        float tempW = ScreenSize.y - screenHFSize;
        
        // This reduces to TargetHeight * tempW / temp divided by the width ratio. It keeps
        // TargetHeight at the virtual aspect (1080x1920 gives 760) and grows it on taller screens
        // (720x1440 gives about 889); temp must not be zero.
        ResultHeight = ( TargetHeight / temp * tempW) / ( ScreenSize.x / VirtualScreen.x / (ScreenSize.y / VirtualScreen.y) ) * (VirtualScreen.y / ScreenSize.y);
        
        // Height, Collider, Scroll, Clipping
        if (TargetObject != null)
        {
            Vector3 temp03 = Vector3.zero;
            temp03.Set(TargetObject.transform.localScale.x, ResultHeight * ScrollBarPercent, TargetObject.transform.localScale.z);
            TargetObject.transform.localScale = temp03;
        }
        
        float tempHeaderHeight = screenHFSize;

        // Runs before the collider so that, with a draggable panel, the collider's centre y
        // follows the clip centre; otherwise the collider takes the scaled header and footer size.
        if (TargetUIPanel != null)
        {
            Vector4 vector4 = TargetUIPanel.clipRange;
            ResultWidth = vector4.z;
            vector4.Set(vector4.x, vector4.y, ResultWidth, ResultHeight);
            TargetUIPanel.clipRange = vector4;
            UIDraggablePanel targetDraggablePanel = TargetUIPanel.GetComponent<UIDraggablePanel>();
            if (targetDraggablePanel != null)
            {
                if (ChangeRepositionClippingForDraggablePanel)
                {
                    targetDraggablePanel.repositionClipping = true;
                }
                targetDraggablePanel.SetDragAmount(targetDraggablePanel.relativePositionOnReset.x, targetDraggablePanel.relativePositionOnReset.y, true);
                tempHeaderHeight = TargetUIPanel.clipRange.y; 
            }
        }
        

        if (TargetCollider != null)
        {
            Vector3 temp01 = TargetCollider.size;
            ResultWidth = temp01.x;
            temp01.Set(ResultWidth, ResultHeight, temp01.z);
            TargetCollider.size = temp01;
            temp01 = TargetCollider.center;
            temp01.Set(temp01.x, tempHeaderHeight, temp01.z);
            TargetCollider.center = temp01;
        } 
	}
}
