/*
 * Each frame with a camera assigned, places it at z = 10 with x either swinging as 10·sin(time +
 * 1) between −10 and 10 or fixed at 0, then aims it at the origin.
 */
using UnityEngine;

public class TestUIMain : MonoBehaviour
{
	public Camera Target3DCamera;
	
	protected Vector3 cameraPosition;

	public bool IsCameraMove = true;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Target3DCamera!=null)
        {
			if(IsCameraMove)
			{
				cameraPosition.Set( Mathf.Sin(Time.time+1)*10.0f, 0.0f, 10.0f);
			}
			else
			{
				cameraPosition.Set( 0.0f, 0.0f, 10.0f);
			}
			Target3DCamera.transform.position = cameraPosition;
			Target3DCamera.transform.LookAt( Vector3.zero );
        }
	}

	void OnTextSubmit(TextInputController controller)
	{
		Debug.Log("output text:"+controller.text);
	}
}
