using UnityEngine;

/// <summary>
/// 移動関連動作で使うクラス
/// </summary>
public class MoveData
{
	//距離
	public float		fDistance;
	public float		X_far;
	// 速度
	public float		fSpeed;
	// 位置
	public Vector4		vPosition;
	// クォータニオン回転量
	public Quaternion	qRotation;

	/// <summary>
	/// A fresh instance has zero distance and speed, the origin as position and no rotation.
	/// </summary>
	public MoveData()
	{
		//距離
		fDistance   = 0.0f;
		X_far       = 0.0f;
		// 速度
		fSpeed      = 0.0f;
		// 位置
		vPosition   = Vector4.zero; 
		// クォータニオン回転量
		qRotation   = Quaternion.identity;
	}
}
//=========================================================================
// End of Source
//=========================================================================
