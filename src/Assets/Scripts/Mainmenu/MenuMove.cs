using UnityEngine;

public class MenuMove : MonoBehaviour
{
	// シーン移行用名称

	protected string[] SceneName = new string[]
		{
			"ホーム",
			"カードBOX",
			"ﾚｰｽﾒﾆｭｰ",
			"ガチャ",
			"ショップ",
			"フレンド",
			"アイテムBOX"
		};
	// シーン移行用 シーン名
	protected string[] MoveScene = new string[]
		{
			"HomeScreen",
			"HorseBoxList",
			"RaceMenu",
			"Gatsha",
			"Shop",
			"Friend",
			"ItemBox"
		};
		
	// Use this for initialization
	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () {
	}
		
	//	デバッグ呼び出しよう
	void OnGUI() {
		for (int i = 0; i < MoveScene.Length; i++) {
			if (GUI.Button(new Rect((0 + (i*80)), 880, 80, 80), SceneName[i])) {
				SceneChanger.ChangeScene(MoveScene[i]);
			}
		}
	}
}
