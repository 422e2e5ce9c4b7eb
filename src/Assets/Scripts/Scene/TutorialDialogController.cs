/*
 * Shows one tutorial step as a dialog. The keyed overload looks up the step's title, text,
 * position, line count and character number, opens the dialog, moves it, shrinks its background to
 * the line count, and raises the buttons by the same amount. The string overload fills the labels
 * and rebuilds the buttons from the DialogOption, adding a close button when none is given. It
 * also sets the layer and resets the scroll panel. ChangeButtonPosition offsets the positions
 * InitializeTutorialButton sets, so it must run after the dialog is opened.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialDialogController : CommonDialogController
{
	// Fields
	const int DIALOG_BASE_WIDTH = 552;
	const int DIALOG_BASE_HEIGHT = 740;
	/// <summary>
	/// Line count the full-height background is sized for; each line fewer removes
	/// DIALOG_TEXT_HEIGHT from the height.
	/// </summary>
	const int DIALOG_TEXT_MAX = 11;
	const float DIALOG_TEXT_HEIGHT = 37f;

	public CheckBox checkBox;
	public UnityEngine.GameObject Dialog;
	public UnityEngine.GameObject LineBottom;
	public TutorialEnta Enta;

	public void TutorialDialogOpen(int tutorial_key, int progression, DialogOption opt, bool check)
	{
		string title = TutorialController.GetTutorialTitle(tutorial_key, progression);
		string context = TutorialController.GetTutorialText(tutorial_key, progression);
		Vector2 dialogPos = TutorialController.GetTutorialDialogPosition(tutorial_key, progression);
		int lineNum = TutorialController.GetTutorialTextLine(tutorial_key, progression);
		int entaNumber = TutorialController.GetTutorialEnta(tutorial_key, progression);

		if (Enta != null) {
			Enta.SetEntaNumber (entaNumber);
			Enta.ShowEnta ();
		}

		// The checkbox is hidden here, and the string overload then activates or deactivates its
		// GameObject from check.
		if (checkBox != null) {
			checkBox.SetVisible(false);
		}
		TutorialDialogOpen (title, context, opt, check);
		ChangeDialogPosition (dialogPos.x, dialogPos.y);
		// The returned height is what the background lost, so adding it to y keeps the buttons
		// level with the raised bottom edge; with 7 lines, (11 - 7) * 37 = 148.
		float lineHeight = ChangeDialogScaling (lineNum);
		ChangeButtonPosition (dialogPos.x, dialogPos.y + lineHeight);
	}

	public void TutorialDialogOpen(string title, string context, DialogOption opt, bool check)
	{
		gameObject.SetActive(true);
		
		if(LabelTitle != null) {
			LabelTitle.text = title;
		}
		
		if(LabelContext != null) {
			string str = string.Empty;
			if(string.IsNullOrEmpty(str) == true) {
				str = context;
			} else {
				if(string.IsNullOrEmpty(context) == false) {
					str += "\n\n";
				}
				str += context;
			}
			LabelContext.text = str;
		}

		if (checkBox != null) {
			CheckBoxSwitch(check);
		}
		
		DestroyButtons();
		
		InitializeOption(opt);
		// TutorialAdjustPosition reads option.ButtonOptionList, so it runs after InitializeOption.
		InitializeTutorialButton(TutorialAdjustPosition (), check);

		if(option != null) {
			GameObjectUtility.SetLayer(gameObject, option.Layer);
		}
		
		if(ScrollPanel != null) {
			Vector2 bgSize = LabelTitle.relativeSize;
			Vector2 textSize = LabelContext.relativeSize;
			Debug.Log ("textsize:" + textSize.ToString());
			Debug.Log ("size:" + LabelContext.transform.localScale.x * textSize.x * bgSize.x + "," + LabelContext.transform.localScale.y * textSize.y*bgSize.y);

			// Zeroing the panel's y and the clip range's y shows the content from the top on every
			// open.
			Vector3 savePos = ScrollPanel.transform.localPosition;
			savePos.y = 0;
			ScrollPanel.transform.localPosition = savePos;

			Vector4 cliprange = ScrollPanel.clipRange;
			cliprange.y = 0;
			ScrollPanel.clipRange = cliprange;
		}
	}

	/// <summary>
	/// Returns a button row 74 units below the background's top edge: -scale.y / 2 + 74, so a
	/// 740-high background gives -296.
	/// </summary>
	private float TutorialAdjustPosition()
	{
		float fontsize = 16;
		Vector2 bgSize = LabelContext.relativeSize;
		Vector2 textSize = LabelTitle.relativeSize;
		float textheight = Mathf.Min(LabelContext.transform.localScale.y * bgSize.y, maxTextHeight);
		float buttonHeight = 0;
		float dialoghigh = fontsize + LabelContext.transform.localScale.y*2 + textheight;
		bool isButton = false;
		if (option.ButtonOptionList.Count > 0) {
						dialoghigh += 70;
						buttonHeight = DIALOG_TEXT_HEIGHT;
						isButton = true;
				}
		if (option.BottomButtonOption != null) {
						dialoghigh += 70 + buttonHeight;
						isButton = true;
				}
		if (isButton) {
			dialoghigh += DIALOG_TEXT_HEIGHT;
		}
		dialoghigh += fontsize;
		dialoghigh += textSize.y;
		return Background.transform.localScale.y / 2 * -1 + 74;
	}

	private void InitializeTutorialButton(float topY, bool check)
	{
		List<DialogButtonOption> optionList = ((option != null) ? option.ButtonOptionList : null);
		if(optionList == null) {
			optionList = new List<DialogButtonOption>();
		}
		
		DialogButtonOption bottomOption = ((option != null) ? option.BottomButtonOption : null);
		
		// With no listed buttons and no bottom button, a close button is added so the dialog can
		// always be dismissed.
		if((optionList == null || optionList.Count <= 0)) {
			if(bottomOption == null) {
				// 最低でも1つは必要
				DialogButtonOption tempOption = new DialogButtonOption();
				tempOption.Text = "閉じる";
				tempOption.ButtonImageType = DialogButtonOption.ButtonType.CLOSE;
				tempOption.OnPushButton += delegate(CommonDialogController target, DialogButtonOption option) {
					target.Close();
					return true;
				};
				optionList.Add(tempOption);
			}
		}

		if(parentForButton == null) {
			parentForButton = new GameObject("Button Parent");
			parentForButton.transform.parent = gameObject.transform;
			parentForButton.transform.localPosition = new Vector3(0, 0, -5);
			parentForButton.transform.localScale = Vector3.one;
		}

		// ボタンを追加する
		int addCount = optionList.Count - ButtonList.Count;
		if(addCount > 0) {
			for(int i = 0; i < addCount; ++i) {
				CommonDialogButtonController dialogButton = GameObjectUtility.InstantiateWithComponent<CommonDialogButtonController>(ButtonPrefab);
				dialogButton.transform.parent = parentForButton.transform;
				dialogButton.transform.localPosition = Vector3.zero;
				dialogButton.transform.localScale = Vector3.one;
				ButtonList.Add(dialogButton);
			}
		}

		// A new bottom button is made on every call and replaces BottomButton.
		if(bottomOption != null) {
			CommonDialogButtonController dialogButton = GameObjectUtility.InstantiateWithComponent<CommonDialogButtonController>(ButtonPrefab);
			dialogButton.transform.parent = parentForButton.transform;
			dialogButton.transform.localPosition = Vector3.zero;
			dialogButton.transform.localScale = Vector3.one;
			BottomButton = dialogButton;
		}
		
		// 幅
		float buttonWidth = 150.0f;
		// 間隔
		float buttonSpace = 20.0f;
		
		// ボタンを配置する
		int configNum = optionList.Count;
		// Centres the row on x = 0 using each button's centre; two buttons give -(300 + 20) / 2 +
		// 75 = -85, so they sit at -85 and 85.
		float startX = -((buttonWidth * configNum + (configNum - 1) * buttonSpace)) / 2.0f + buttonWidth / 2.0f;
		for(int i = 0; i < ButtonList.Count; ++i) {
			var configButton = ButtonList[i];
			if(i < configNum) {
				configButton.Initialize(this, optionList[i]);
				Vector3 oldTempPosition = configButton.transform.localPosition;
				oldTempPosition.Set(startX + (buttonWidth + buttonSpace) * i, topY, basePosition.z);
				// When the checkbox is shown, the row moves 150 to the right.
				if(check)
				{
					oldTempPosition.x += 150;
				}
				configButton.transform.localPosition = oldTempPosition;
				ButtonList[i].gameObject.SetActive(true);
			} else {
				ButtonList[i].gameObject.SetActive(false);
			}
		}
		
		// ちょっと下にずらす
		if(BottomButton != null) {
			var bottomButton = BottomButton;
			bottomButton.Initialize(this, bottomOption);
			float height = topY;
			// With any listed buttons, the bottom button sits 107 below their row; otherwise it
			// takes the row's own height.
			if(ButtonList.Count > 0) {
				height -= 107;
			}
			Vector3 oldTempPosition = bottomButton.transform.localPosition;
			oldTempPosition.Set(0, height, basePosition.z);
			bottomButton.transform.localPosition = oldTempPosition;
			BottomButton.gameObject.SetActive(true);
		}
	}

	public void ChangeText(string text)
	{
		LabelContext.text = text;
	}

	public void CheckBoxSwitch(bool check)
	{
		checkBox.gameObject.SetActive (check);
	}

	/// <summary>
	/// Reports the checkbox's visibility, and false when there is no checkbox.
	/// </summary>
	public bool GetCheck()
	{
		if (checkBox != null) {
			return checkBox.GetVisible ();
		} else {
			return false;
		}
	}

	public void ChangeDialogPosition(float x, float y)
	{
		if(Dialog != null) {
			Dialog.transform.localPosition = new Vector3(x, y, Dialog.transform.localPosition.z);
		}
	}

	/// <summary>
	/// A negative line count leaves the layout alone and returns 0. Otherwise the background is
	/// shortened by the removed height and lifted by half of it, so its top edge stays put. With 5
	/// lines, addHeight is 222, height 518, y 111, and the bottom line moves to -38. Counts above
	/// 11 make addHeight negative and enlarge the dialog.
	/// </summary>
	public float ChangeDialogScaling(int line)
	{
		if( line < 0 ){
			return 0;
		}
		float addHeight = (DIALOG_TEXT_MAX - line) * DIALOG_TEXT_HEIGHT;
		if(Background != null) {
			Vector3 tmpPos = Background.transform.localPosition;
			Vector3 tmpScale = Background.transform.localScale; 
			Background.transform.localScale = new Vector3(DIALOG_BASE_WIDTH, DIALOG_BASE_HEIGHT - addHeight, tmpScale.z);
			Background.transform.localPosition = new Vector3(0, 0+ addHeight / 2, tmpPos.z);

			if (LineBottom != null) {
				Vector3 tmpLinePos = LineBottom.transform.localPosition;
				LineBottom.transform.localPosition = new Vector3(tmpLinePos.x, -260 + addHeight, tmpLinePos.z); 
			}

			if (checkBox != null) {
				Vector3 tmpCheckBoxPos = checkBox.transform.localPosition;
				checkBox.transform.localPosition = new Vector3(tmpCheckBoxPos.x, -250 + addHeight, tmpCheckBoxPos.z); 
			}
		}
		return addHeight;
	}

	/// <summary>
	/// x is added to each button's current x, but y is set outright to -310 + y, so repeated calls
	/// accumulate x only. BottomButton is not moved.
	/// </summary>
	public void ChangeButtonPosition(float x, float y)
	{
		List<CommonDialogButtonController> ButtonList = this.ButtonList;
		for(int i = 0; i < ButtonList.Count; ++i) {
			Vector3 tempPos = ButtonList[i].gameObject.transform.localPosition;
			ButtonList[i].gameObject.transform.localPosition = new Vector3(tempPos.x + x, -310 + y, tempPos.z);
		}
		this.ButtonList = ButtonList;
	}
}
