/*
 * Reports a swipe as the touch's total offset from where the press began, sent to a target by
 * message on every drag.
 */
using UnityEngine;

public class GatshaFlicker : MonoBehaviour {
    public GameObject TargetObject;
    public string TargetFunction = string.Empty;
    protected Vector2 startPosition;
    
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            startPosition = UICamera.currentTouch.pos;
        }
    }
    
    void OnDrag(Vector2 delta)
    {
        if (TargetObject != null)
        {
            // This is the offset since the press, not the per-frame delta. For example, a press at
            // (100,50) dragged to (160,40) sends (60,-10).
            Vector2 swipe = UICamera.currentTouch.pos - startPosition;
            TargetObject.SendMessage(TargetFunction, swipe);
        }
    }
}
