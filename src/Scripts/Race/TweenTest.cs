using UnityEngine;

public class TweenTest : MonoBehaviour {

	public TweenScale Set;

	// Use this for initialization
	void Start () {
		Set.enabled = false;
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Set_scale(){
		Set.enabled = true;
		Set.Toggle ();
	}
}
