/*
 * Wraps a Vector3 and a Quaternion in classes, starting at zero and identity.
 */
using UnityEngine;


//ベクトル
public class VECTOR
{
	//扱うときはv.vでアクセスする
	public Vector3 v;

	public VECTOR()
	{
		v = (Vector3)Vector4.zero;
	}
}

public class QUATERNION
{
	//扱うときはq.qでアクセスする
	public Quaternion q;

	public QUATERNION()
	{
		q = Quaternion.identity;
	}
}
