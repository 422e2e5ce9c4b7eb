#region Using Define

using UnityEngine;

#endregion

public class TeFriendInfo : MonoBehaviour
{

	//************************************************************
	// Overrided function of MonoBehaviour
	//************************************************************

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	void OnGUI()
	{


		GUI.Button(new Rect(5.0f, 5.0f, 200.0f, 30.0f), "フレンド情報[チーム]");

		if (GUI.Button(new Rect(300.0f, 5.0f, 300.0f, 300.0f), "戻る")) {
			SceneChanger.ChangeScene("TeFriend");
		}
	}

}
