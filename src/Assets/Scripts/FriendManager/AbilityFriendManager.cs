/*
 * Each frame, once the static TargetGameObject is set, shows SpriteFrame at that object's local y
 * plus 35, keeping SpriteFrame's own x and z, then clears the target so the move happens once.
 */
using UnityEngine;

public class AbilityFriendManager : MonoBehaviour
{
	// 外部から操作するViewObject
	public GameObject SpriteFrame;
	public static GameObject TargetGameObject = null;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (TargetGameObject != null && SpriteFrame != null) {
			SpriteFrame.SetActive (true);
			Vector3 temp = new Vector3(SpriteFrame.transform.localPosition.x, TargetGameObject.transform.localPosition.y + 35,
			                           SpriteFrame.transform.localPosition.z);
			SpriteFrame.transform.localPosition = temp;
			TargetGameObject = null;
		}
	}
}
