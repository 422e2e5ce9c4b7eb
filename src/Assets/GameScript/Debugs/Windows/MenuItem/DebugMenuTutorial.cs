/*
 * Debug menu item for the tutorial category. OnGUI shows the tutorial progression and three
 * buttons, and pressing a button only sets a flag. The next Update, called while the window is
 * open on this category, carries out each set flag on the game information and clears it. If
 * CommonObject or its game information is missing, Update does nothing and the flags stay set.
 */
using UnityEngine;

/// <summary>
/// デバッグ用　チュートリアルの進み具合
/// </summary>
public class DebugMenuTutorial : DebugWindow.DebugMenuItem
{
	protected Rect rect;
	protected Vector2 size;
	protected bool bComplete = false;
	protected bool bReset = false;
	protected bool bHelpReset = false;

	public override string GetCategoryName()
	{
		return "Tutorial";
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{
		if (CommonObject.Instance == null || CommonObject.Instance.GameInformation == null)
		{
			return;
		}
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		if (bComplete)
		{
			TutorialController.SetTutorialSkipCompletion();
			bComplete = false;
		}
		if (bReset)
		{
			gameInfo.SetTutorialFlag(string.Empty);
			bReset = false;
		}
		if (bHelpReset)
		{
			gameInfo.SetTutorialHelp(string.Empty);
			bHelpReset = false;
		}
	}

	public override Vector2 OnGUI(float posX, float posY)
	{
		float width = 200;
		float height = 30;
		float interval = 10;
		float y = posY;

		rect.Set(posX, y, width, height);
		int progression = (CommonObject.Instance == null || CommonObject.Instance.GameInformation == null) ? 0 : CommonObject.Instance.GameInformation.TutorialProgression;
		GUI.Label(rect, "progression:" + progression);
		y += height + interval;

		rect.Set(posX + 8, y, width, height);
		if (GUI.Button(rect, "Tutorial Complete"))
		{
			bComplete = true;
		}
		y += height + interval;

		rect.Set(posX + 8, y, width, height);
		if (GUI.Button(rect, "Tutorial Reset"))
		{
			bReset = true;
		}
		y += height + interval;

		rect.Set(posX + 8, y, width, height);
		if (GUI.Button(rect, "Help Reset"))
		{
			bHelpReset = true;
		}

		// The size runs from posY to the bottom of the last button; with the values here that is
		// 200 wide and 3 × 40 + 30 = 150 high.
		size.Set(width, y - posY + height);
		return size;
	}
}
