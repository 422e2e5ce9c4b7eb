using UnityEngine;

public class TestWebViewMain : MonoBehaviour
{
	public WebViewController webViewController;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(webViewController != null)
			{
			}
		}
	}
}
