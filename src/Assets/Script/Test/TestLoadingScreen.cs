using UnityEngine;

public class TestLoadingScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
		CommonObject.OpenWaitingScreen();
	}

	void OnDestroy() {
		CommonObject.CloseWaitingScreen();
	}
}
