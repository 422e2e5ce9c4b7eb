using UnityEngine;

/// <summary>
/// 出走候補のカード群を並べるパネル.
/// カードが動いている間は、はみ出さないようにパネルのクリップを合わせ直す.
/// </summary>
public class RaceCardManager : MonoBehaviour
{
	// カードを並べるドラッグパネル.
	public UIDraggablePanel dragPanel;

	/// <summary>
	/// クリップ位置を合わせ直す.
	/// </summary>
	public void RepositionClipping()
	{
		if (dragPanel != null)
		{
			dragPanel.repositionClipping = true;
		}
	}
}
