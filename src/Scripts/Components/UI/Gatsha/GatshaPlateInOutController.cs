/*
 * Slides a plate between three positions with one TweenPosition: StartIn tweens from StartPosition
 * to MiddlePosition, and StartOut tweens on to EndPosition after pointing the tween's finish
 * callback at EndOut.
 */
using UnityEngine;

public class GatshaPlateInOutController : MonoBehaviour
{
	public Vector3 StartPosition;
	public Vector3 MiddlePosition;
	public Vector3 EndPosition;
	
	public delegate void OnEndOut();
	
	public TweenPosition tweenPosition;
	
	protected GameObject storeGameObject;
	protected string storeCallWhenFinished = string.Empty;
	protected OnEndOut onEndOut = delegate{};

	public void StartIn()
	{		
		storeGameObject = null;		
		storeCallWhenFinished = string.Empty;
		
		if(tweenPosition != null)
		{
			tweenPosition.from = StartPosition;
			tweenPosition.to = MiddlePosition;
			tweenPosition.enabled = true;
			
			tweenPosition.Reset();
		}
	}	
	
	public bool StartOut(OnEndOut delegater)
	{	
		onEndOut = null;
		if(gameObject.activeSelf && tweenPosition != null)
		{
			tweenPosition.from = MiddlePosition;
			tweenPosition.to = EndPosition;
			tweenPosition.enabled = true;
			
			tweenPosition.Reset();
			
			// Saves the earlier receiver only when it is not already this EndOut hook, so a second
			// StartOut does not overwrite it with itself.
			if(tweenPosition.eventReceiver != gameObject || tweenPosition.callWhenFinished != "EndOut")
			{
				storeGameObject = tweenPosition.eventReceiver;
				storeCallWhenFinished = tweenPosition.callWhenFinished;
			}
			
			tweenPosition.eventReceiver = gameObject;
			tweenPosition.callWhenFinished = "EndOut";
		
			onEndOut = delegater;
		}
		
		return onEndOut != null;
	}
	
	/// <summary>
	/// Reached through the tween's callWhenFinished string, so renaming it breaks the hookup; it
	/// hands the tween back to its saved receiver, forwards the finish message, hides the object
	/// and runs the caller's delegate.
	/// </summary>
	protected void EndOut()
	{
		if(tweenPosition != null)
		{
			tweenPosition.eventReceiver = storeGameObject;			
			tweenPosition.callWhenFinished = storeCallWhenFinished;	
			
			if(storeGameObject != null)
			{
				storeGameObject.SendMessage(storeCallWhenFinished);
			}
		}
			
		storeGameObject = null;	
		storeCallWhenFinished = string.Empty;	

		gameObject.SetActive(false);
		if(onEndOut != null) { onEndOut();}
	}
	
	protected void Start ()
	{
		if(tweenPosition == null)
		{
			tweenPosition = gameObject.GetComponent<TweenPosition>();
		}
	}
}
