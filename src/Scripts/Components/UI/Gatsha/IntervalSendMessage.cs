/*
 * Sends a parameterless message to a target after an initial delay, then again after each
 * interval, counting down by frame time.
 */
using UnityEngine;

public class IntervalSendMessage : MonoBehaviour
{		
	public float IntervalSecond;
	public float DelaySecond;
	
	public GameObject TargetGameObject;
	public string TargetMessageName;
	
	protected float waitSecond;
	
	void Start()
	{
		waitSecond = DelaySecond;
	}
	
	void Update()
	{
		if(waitSecond <= 0)
		{
			if(TargetGameObject != null && !string.IsNullOrEmpty(TargetMessageName))
			{
				TargetGameObject.SendMessage(TargetMessageName);
			}
			// The overshoot is not carried over, so with an IntervalSecond of 0 or less the
			// message fires every frame.
			waitSecond = IntervalSecond;
		}
		else
		{
			waitSecond -= Time.deltaTime;
		}
	}
}
