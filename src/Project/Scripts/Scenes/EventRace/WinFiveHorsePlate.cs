using UnityEngine;

/// <summary>
/// 勝つ５の対戦馬一覧のプレート一枚 (馬番・馬名・単勝オッズ・今週のベスト着順と獲得P).
/// タップされると、登録した関数に馬番を渡す.
/// </summary>
public class WinFiveHorsePlate : MonoBehaviour
{
	public delegate void SelectCallback(int umaban);

	public UILabel umabanLabel;		// 馬番
	public UILabel horseName;		// 馬名
	public UILabel odds;			// 単勝オッズ
	public UILabel bestRank;		// 今週のベスト着順
	public UILabel point;			// 今週の獲得P

	protected SelectCallback selectCallback;
	protected int umaban = -1;

	/// <summary>
	/// タップされたときの関数と馬番 (1から) を登録する
	/// </summary>
	public void Initialize(SelectCallback callback, int umaban)
	{
		selectCallback = callback;
		this.umaban = umaban;
	}

	// プレートのタップ
	public void OnClickPlate()
	{
		if (selectCallback != null)
		{
			selectCallback(umaban);
		}
	}
}
