/*
 * Opens the waiting screen in Waiting mode on start. Every left click then cycles the type
 * Waiting, Connecting, DataDownload and back to Waiting, reopening the controller each time.
 */
using UnityEngine;

public class TestWaiting : MonoBehaviour
{
	public WaitingScreenController	controller;
	public WaitingScreenController.ScreenType screenType;
	protected bool nextClose = false;

	// Use this for initialization
	void Start ()
	{
		screenType = WaitingScreenController.ScreenType.Waiting;

		if(controller != null)
		{
			controller.Open( screenType );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(controller != null)
			{
				// Any other enum value is left unchanged, so the same screen is reopened.
				switch(screenType)
				{				
				case WaitingScreenController.ScreenType.Connecting:
					screenType = WaitingScreenController.ScreenType.DataDownload;
					break;		
				case WaitingScreenController.ScreenType.DataDownload:
					screenType = WaitingScreenController.ScreenType.Waiting;
					break;
				case WaitingScreenController.ScreenType.Waiting:
					screenType = WaitingScreenController.ScreenType.Connecting;
					break;
				}
				if(controller != null)
				{
					controller.Open( screenType );
				}
			}
		}
	}
}
