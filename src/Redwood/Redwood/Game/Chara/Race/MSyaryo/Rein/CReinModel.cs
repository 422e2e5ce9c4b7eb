/*
 * Spawns a rein from a prefab, optionally parented, and tints its renderer's material; UpdateLope
 * turns the rein so its forward axis points from the horse point toward the hand point.
 */
using UnityEngine;


/// <summary>
/// モデル式の手綱クラス.
/// </summary>
public class CReinModel
{
	protected GameObject rootObject;  //手綱のルート

	protected GameObject targetHorseObject; //ターゲットにしている馬のオブジェクト.

	protected Material sharedMaterial;  //共通マテリアル

	protected Vector3[] temporaryPosition;	//手綱のポジションを一時的に記録するもの.


	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CReinModel(GameObject parent  , GameObject prefab , GameObject targetHorse)
	{

		//親設定.
		rootObject = GameObjectUtility.Instantiate(prefab);

		if (parent != null)
		{
			rootObject.transform.parent = parent.transform;
		}
				
	}

	//色を変えるサンプル.
	public void SetColor(byte uiRed, byte uiGreen, byte uiBlue)
	{
		// Float division maps each byte from 0–255 into 0–1, e.g. 128 gives about 0.502.
		Color color = new Color(uiRed / 255.0f, uiGreen / 255.0f, uiBlue / 255.0f);
		rootObject.renderer.material.color = color;
	}

	//色を変えるサンプル.
	protected void UpdateColor(Mesh mesh, object option)
	{
		// Option must be a boxed Color, or the cast throws.
		Color color = (Color)option;
		rootObject.renderer.material.color = color;
	}

	//色を変えるサンプル.
	protected void InitializeColor(Mesh mesh, object option)
	{
		// 100/255 is about 0.39, a dark grey.
		float uvBlack	= 100.0f / 255.0f;

		rootObject.renderer.material.color = new Color(uvBlack, uvBlack, uvBlack);
	}




	/// <summary>
	/// 手綱のポジションを更新する.
	/// </summary>
	public void UpdateLope(Vector3 vLopeHandPos, Vector3 vLopeHorsePos, bool bCalcPhysics)
	{
		Vector3 vLopeVec = vLopeHandPos - vLopeHorsePos;// 馬から手まで伸びるベクトル.


		Vector3 from = rootObject.transform.forward;
		Vector3 to = vLopeVec;

		Quaternion newRotate = Quaternion.FromToRotation(from, to);
		// Multiplying on the left applies the correction in world space, on top of the current
		// rotation.
		rootObject.transform.rotation = newRotate * rootObject.transform.rotation;

	}
}
