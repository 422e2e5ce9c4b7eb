/*
 * Deactivates this object outside debug builds and disables this component in every build, at
 * Awake.
 */
using UnityEngine;

public class DebugDisplay : MonoBehaviour {
	// Use this for initialization

	
	void Awake() {
		if (!Debug.isDebugBuild) {
			gameObject.SetActive(false);
		}
		enabled = false;
	}
	void Start () {
		if (!Debug.isDebugBuild) {
			Destroy(gameObject);
		}
	}
}
