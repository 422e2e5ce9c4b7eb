/*
 * Represents one tappable plate in the WIN5 race list. Initialize stores a callback, the plate
 * number and a race settings ID, and OnClickPlate passes both stored numbers back through that
 * callback. Until Initialize runs there is no callback, so taps do nothing.
 */
using UnityEngine;

/// <summary>
/// 勝つ５のレース一覧のプレート一枚 (レース番号・名前・グレード・頭数・条件).
/// タップされると、登録した関数にプレートの番号とレース設定IDを渡す.
/// </summary>
public class WinFivePlate : MonoBehaviour
{
	public delegate void GoRaceCallback(int arrayNo, int settingsId);

	public UILabel win5RaceNumber;	// 勝つ５の何レース目か
	public UILabel raceNumber;		// 開催のレース番号
	public UILabel raceName;		// レース名
	public UILabel raceGrade;		// グレード
	public UILabel horseSize;		// 頭数
	public UILabel raceConditions;	// 条件

	protected GoRaceCallback goRaceCallback;
	protected int arrayNo = -1;
	protected int settingsId = -1;

	/// <summary>
	/// タップされたときの関数と、プレートの番号 (1から)・レース設定IDを登録する
	/// </summary>
	public void Initialize(GoRaceCallback callback, int arrayNo, int settingsId)
	{
		goRaceCallback = callback;
		this.arrayNo = arrayNo;
		this.settingsId = settingsId;
	}

	// プレートのタップ
	public void OnClickPlate()
	{
		if (goRaceCallback != null)
		{
			goRaceCallback(arrayNo, settingsId);
		}
	}
}
