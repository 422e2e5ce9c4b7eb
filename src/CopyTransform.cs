/*
 * Each frame, after all Update calls, copies source's position and rotation onto this object.
 */
using UnityEngine;

public class CopyTransform : MonoBehaviour
{
	public Transform source;

	private void LateUpdate()
	{
		if (source != null)
		{
			transform.position = source.position;
			transform.rotation = source.rotation;
		}
	}
}
