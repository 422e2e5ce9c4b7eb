/*
 * Shows one of several waiting screens by activating the child in ScreenObjects whose index
 * matches the ScreenType. On the download screen it shows a percentage built from finished assets
 * plus the fraction of the asset in flight. Open resets the counters, SetDownloadMax sets the
 * total, and AddDownloadNum counts each finished asset. OnProgress, handed out through
 * GetDownloadProgressMethod, feeds that fraction.
 */
using UnityEngine;

/// <summary>
/// 待機中・接続中・ダウンロード中の画面.
/// </summary>
public class WaitingScreenController : MonoBehaviour
{
	/// <summary>
	/// 画面の種類.
	/// </summary>
	public enum ScreenType
	{
		Waiting,		// 待機中
		Connecting,		// 接続中
		RaceConnecting,	// レース接続中
		DataDownload,	// ダウンロード中
	}

	/// <summary>
	/// 種類ごとに表示するオブジェクト(ScreenTypeの順).
	/// </summary>
	public GameObject[] ScreenObjects;
	/// <summary>
	/// ダウンロードの進み具合を表示するラベル.
	/// </summary>
	public UILabel ProgressLabel;

	/// <summary>
	/// 表示中の種類.
	/// </summary>
	public ScreenType CurrentType { get; protected set; }

	// ダウンロードするアセットの数
	protected int downloadMax = 0;
	// ダウンロードが完了したアセットの数
	protected int downloadNum = 0;
	// ダウンロード中のアセットの進み具合(0..1)
	protected float progress = 0f;

	/// <summary>
	/// 開く.
	/// </summary>
	public void Open(ScreenType screenType)
	{
		CurrentType = screenType;
		gameObject.SetActive(true);
		if (ScreenObjects != null)
		{
			for (int i = 0; i < ScreenObjects.Length; i++)
			{
				if (ScreenObjects[i] != null)
				{
					ScreenObjects[i].SetActive(i == (int)screenType);
				}
			}
		}
		downloadMax = 0;
		downloadNum = 0;
		progress = 0f;
		UpdateProgressLabel();
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// ダウンロードの進み具合を受け取るメソッドを返す.
	/// </summary>
	public ConnectInformation.NotifyProgress GetDownloadProgressMethod()
	{
		return OnProgress;
	}

	/// <summary>
	/// ダウンロードするアセットの数をセットする.
	/// </summary>
	public void SetDownloadMax(int max)
	{
		downloadMax = max;
		downloadNum = 0;
		UpdateProgressLabel();
	}

	/// <summary>
	/// ダウンロードが完了したアセットの数を増やす.
	/// </summary>
	public void AddDownloadNum()
	{
		downloadNum++;
		progress = 0f;
		UpdateProgressLabel();
	}

	protected void OnProgress(float value)
	{
		progress = value;
		UpdateProgressLabel();
	}

	protected void UpdateProgressLabel()
	{
		if (ProgressLabel == null)
		{
			return;
		}
		// The label is blank on other screen types and until a positive total is set, which also
		// keeps the division below from dividing by zero.
		if (CurrentType != ScreenType.DataDownload || downloadMax <= 0)
		{
			ProgressLabel.text = string.Empty;
			return;
		}
		// Example: 4 assets with 1 finished and the current one at 0.5 gives (1 + 0.5) * 100 / 4 =
		// 37 after truncation. The Min below caps the result at 100.
		int percent = (int)((downloadNum + Mathf.Clamp01(progress)) * 100f / downloadMax);
		ProgressLabel.text = Mathf.Min(percent, 100) + "%";
	}
}
