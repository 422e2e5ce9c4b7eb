/*
 * Turns this object toward a target after each frame's updates, falling back to the object tagged
 * as the race camera, and shifts its local position by a configurable offset.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour {
	public	   Transform	targetToFace;
	public Vector3	offsetPos = Vector3.zero;
	private Vector3	appliedOffset = Vector3.zero;

	
	void	Start () {
		if(targetToFace == null) {
			// 自動的にレースカメラを探してみる
			GameObject	camera = GameObject.FindGameObjectWithTag(CRaceCore.RACE_CAMERA_TAG_NAME) as GameObject;
			targetToFace = camera.transform;
		}
	}

	void	LateUpdate() {
		if(targetToFace != null) {
			transform.LookAt(targetToFace.position);

			Vector3	pos = transform.localPosition;
			// Adds only the change since the last applied offset, so the offset never accumulates;
			// changing it from (0,1,0) to (0,2,0) moves the object one unit.
			pos += offsetPos - appliedOffset;
			appliedOffset = offsetPos;
			transform.localPosition = pos;
		}
	}
}
