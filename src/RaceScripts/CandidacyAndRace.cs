/*
 * Waits on the candidacy screen for the start press and then swaps the screen for the race. Each
 * frame it polls candidacyButton, whose IsPushStart clears its flag when read. On a press it
 * activates race, deactivates uiCandidacy and deactivates its own object. In Start, a non-zero
 * GetSceneCheck hides one named sprite and moves another.
 */
using UnityEngine;

public class CandidacyAndRace : MonoBehaviour {
	private const float RACE_START_BUTOTN_OFFSET_X = 160.0f;

	#region Editable member
	public GameObject			race;
	public GameObject			uiCandidacy;
	public CandidacyButtonMessage	candidacyButton;
	#endregion

	#region Private member
	private GameInfo	gameInfo;			// ゲーム情報
	#endregion

	#region Unity function
	// Use this for initialization
	void Start () {
		if (SingletonMonoBehaviour<CommonObject>.Instance != null) {
			gameInfo	= SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		if (gameInfo != null && gameInfo.GetSceneCheck() != 0) {
			GameObject areaText = GameObject.Find("Sprite(090050001)");
			if (areaText != null) {
				areaText.gameObject.SetActive (false);
			}

			GameObject startButton = GameObject.Find("Sprite(090050002)");
			if (startButton != null) {
				Vector3 vec;
				vec = startButton.transform.localPosition;
				// Only x changes, by 160 units to the right. A copy of localPosition is edited and
				// written back because the property returns a Vector3 struct.
				vec.x += RACE_START_BUTOTN_OFFSET_X;
				startButton.gameObject.transform.localPosition = vec;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// 決定ボタン
		if( candidacyButton.IsPushStart() ){
			// 本番作成・有効化
			if (race != null) race.SetActive(true);

			// 登録画面作成・破棄
			if (uiCandidacy != null) uiCandidacy.SetActive(false);
			// 自分破棄
			gameObject.SetActive(false);
		}
	}
	#endregion

}
