/*
 * Draws an immediate-mode GUI menu whose screen is picked by index: from 0 the back button loads
 * the Friend scene and the info button opens 1; 1 leads to 2, 3 or 4, whose back buttons return to
 * 1; the second button on 4 opens 5, whose dialog button returns to 0. Buttons drawn without an if
 * act as titles, so clicking them does nothing.
 */
using UnityEngine;

public class ApplicationFriend : MonoBehaviour {

	private int index;


	// Use this for initialization
	void Start () {

		// Reset in Start, so each load of this object opens on screen 0.
		index = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {

		if (index == 0) {
			// 申請中リスト
			GUI.Button (new Rect (5, 5, 100, 30), "申請中リスト");
			
			// 戻る
			if (GUI.Button (new Rect (5, 70, 100, 40), "戻る")) {

				SceneChanger.ChangeScene ("Friend");
			}

			// 情報
			if (GUI.Button (new Rect (5, 130, 100, 40), "情報")) {
				index = 1;
			}
		}
		else if (index == 1) {
			// プレイヤー情報
			GUI.Button (new Rect (5, 5, 150, 30), "プレイヤー情報(相手)");
			
			// 戻る
			if (GUI.Button (new Rect (5, 70, 100, 40), "戻る")) {
				
				index = 0;
			}

			// 馬リスト
			if (GUI.Button (new Rect (5, 130, 100, 40), "馬リスト")) {
				
				index = 2;
			}

			// タイトルツリー
			if (GUI.Button (new Rect (5, 190, 150, 40), "タイトルツリー")) {
				
				index = 3;
			}

			// 申請取り消し
			if (GUI.Button (new Rect (5, 250, 100, 40), "取り消し")) {
				
				index = 4;
			}
		}
		else if (index == 2) {

			GUI.Button (new Rect (5, 5, 150, 30), "馬リスト");

			// 戻る
			if (GUI.Button (new Rect (5, 70, 100, 40), "戻る")) {
				
				index = 1;
			}
		}
		else if (index == 3) {

			GUI.Button (new Rect (5, 5, 150, 30), "タイトルツリー");
			
			// 戻る
			if (GUI.Button (new Rect (5, 70, 100, 40), "戻る")) {
				
				index = 1;
			}
		}
		else if (index == 4) {

			GUI.Button (new Rect (5, 5, 150, 30), "申請取り消し");
			
			// 戻る
			if (GUI.Button (new Rect (5, 70, 100, 40), "戻る")) {
				
				index = 1;
			}

			// 取り消し
			if (GUI.Button (new Rect (5, 130, 150, 40), "取り消し")) {
				
				index = 5;
			}
		}
		else if (index == 5) {

			// 承認しましたダイアログ
			if (GUI.Button (new Rect (130, 130, 150, 150), "承認しました")) {
				
				index = 0;
			}
		}
	}
}
