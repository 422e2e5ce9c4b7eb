/*
 * Tutorial cover that lets only one highlighted button be pressed. SetButtonCollide enables only
 * that button's collider and pulls it to FRONT_Z in front of the cover, and ReturnButtonPosition
 * restores its z. The original z values are captured once, on the first SetButtonCollide, and
 * reused afterwards.
 */
using UnityEngine;

/// <summary>
/// チュートリアル中の画面の覆い. ハイライトしたボタンだけを押せるようにする.
/// </summary>
public class TutorialScreen : MonoBehaviour
{
	/// <summary>
	/// ハイライトするボタン.
	/// </summary>
	public GameObject[] HighlightButton;

	// ボタンの元の位置(z)
	protected float[] defaultZ;

	protected const float FRONT_Z = -40f;

	/// <summary>
	/// index番目のボタンだけを押せるようにし、覆いより手前に出す.
	/// </summary>
	public void SetButtonCollide(int index)
	{
		if (HighlightButton == null)
		{
			return;
		}
		// Must run before any z changes, otherwise FRONT_Z would be stored as a default.
		SaveDefaultPosition();
		for (int i = 0; i < HighlightButton.Length; i++)
		{
			if (HighlightButton[i] == null)
			{
				continue;
			}
			Collider collider = HighlightButton[i].GetComponent<Collider>();
			if (collider != null)
			{
				collider.enabled = (i == index);
			}
			if (i == index)
			{
				Vector3 pos = HighlightButton[i].transform.localPosition;
				HighlightButton[i].transform.localPosition = new Vector3(pos.x, pos.y, FRONT_Z);
			}
		}
	}

	/// <summary>
	/// index番目のボタンを元の位置に戻す.
	/// </summary>
	public void ReturnButtonPosition(int index)
	{
		if (HighlightButton == null || defaultZ == null || index < 0 || HighlightButton.Length <= index || HighlightButton[index] == null)
		{
			return;
		}
		Vector3 pos = HighlightButton[index].transform.localPosition;
		HighlightButton[index].transform.localPosition = new Vector3(pos.x, pos.y, defaultZ[index]);
	}

	protected void SaveDefaultPosition()
	{
		if (defaultZ != null)
		{
			return;
		}
		defaultZ = new float[HighlightButton.Length];
		for (int i = 0; i < HighlightButton.Length; i++)
		{
			// Null entries store 0 so indices still line up with HighlightButton.
			defaultZ[i] = HighlightButton[i] == null ? 0f : HighlightButton[i].transform.localPosition.z;
		}
	}
}
