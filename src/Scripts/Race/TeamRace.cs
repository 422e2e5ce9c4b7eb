using UnityEngine;

public class TeamRace : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI()
	{
		GUI.Button(new Rect( 5, 5, 200, 30), "タイトルリスト[チーム]");

		if(GUI.Button(new Rect(320f, 5f, 300f, 300f), "戻る"))
			SceneChanger.ChangeScene("RaceMenu");	
		else if(GUI.Button(new Rect( 5, 50, 300, 300), "レースリスト"))
			SceneChanger.ChangeScene("TeRaceList");	
	}
	
}
