using UnityEngine;

/// <summary>
/// テキスト入力欄. 入力された文字列をラベルに表示し、textで返す. 確定するとeventReceiverに知らせる.
/// </summary>
public class TextInputController : MonoBehaviour
{
	/// <summary>
	/// 入力内容を表示するラベル.
	/// </summary>
	public UILabel Label;

	/// <summary>
	/// 入力を確定したときに OnTextSubmit(TextInputController) を受け取るオブジェクト.
	/// </summary>
	public GameObject eventReceiver;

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

	/// <summary>
	/// 入力欄から: 文字列を確定して eventReceiver に OnTextSubmit を送る.
	/// </summary>
	void OnSubmit(string inputText)
	{
		text = inputText;
		if (eventReceiver != null)
		{
			eventReceiver.SendMessage("OnTextSubmit", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
