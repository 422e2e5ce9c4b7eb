#region Using Define

using UnityEngine;

#endregion

public class DrFriendInfo : MonoBehaviour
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


		GUI.Button(new Rect(5.0f, 5.0f, 200.0f, 30.0f), "フレンド情報[ドリーム]");

		if (GUI.Button(new Rect(400.0f, 5.0f, 300.0f, 300.0f), "戻る")) {
			SceneChanger.ChangeScene("DrFriend");
		}
	}

}
