using UnityEngine;

public class FriendAndHorseBar : MonoBehaviour {

	public FriendDataBar friendDataBar;
	public FriendHorseDataBar friendHorseBar;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
