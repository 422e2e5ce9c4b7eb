using UnityEngine;

/// <summary>
/// テキスト入力欄. 入力された文字列をラベルに表示し、textで返す.
/// </summary>
public class TextInputController : MonoBehaviour
{
	/// <summary>
	/// 入力内容を表示するラベル.
	/// </summary>
	public UILabel Label;

	/// <summary>
	/// 入力された文字列.
	/// </summary>
	public string text
	{
		get { return Label == null ? string.Empty : Label.text; }
		set
		{
			if (Label != null)
			{
				Label.text = value;
			}
		}
	}
}
