using UnityEngine;

/// <summary>
/// チュートリアルのハイライト. 対象のオブジェクトに大きさを合わせ、矢印を表示する.
/// </summary>
public class HighlightController : MonoBehaviour
{
	/// <summary>
	/// 上の矢印.
	/// </summary>
	public UISprite TopArrow;
	/// <summary>
	/// 下の矢印.
	/// </summary>
	public UISprite BottomArrow;
	/// <summary>
	/// ハイライトの枠.
	/// </summary>
	public UISprite Frame;

	/// <summary>
	/// 対象のオブジェクトの大きさに合わせる. コライダーがあればその大きさ、無ければスケール.
	/// </summary>
	public void SetSize(GameObject obj)
	{
		if (obj == null || Frame == null)
		{
			return;
		}
		Vector3 size = obj.transform.localScale;
		BoxCollider box = obj.GetComponent<BoxCollider>();
		if (box != null)
		{
			size = new Vector3(box.size.x * size.x, box.size.y * size.y, 1f);
		}
		Frame.transform.localScale = new Vector3(size.x, size.y, 1f);
	}
}
