/*
 * Displays a modal dialog. Open merges the title and body into one label, normalizes the options
 * (adding a default "閉じる" close button when neither row buttons nor a bottom button are given),
 * sizes the background around the text, lays out the buttons and plays the open animation. Each
 * press goes to the pressed DialogButtonOption's callback. Close either starts the close animation
 * or runs OnClosed directly, which hides the dialog, destroys its buttons and fires the option's
 * close event. InitializeOption must run before AdjustPosition and InitializeButton, because both
 * read the stored option.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 共通ダイアログ.
/// </summary>
public class CommonDialogController : MonoBehaviour
{

public delegate void NotifyClose();

/// <summary>
/// ボタンオプション.
/// </summary>
public class DialogButtonOption
{
public enum ButtonType {
    NORMAL,
    POSITIVE,
    NEGATIVE,
    CLOSE
}
public delegate bool NotifyPushButton(CommonDialogController target, DialogButtonOption option);

public ButtonType ButtonImageType;
/// <summary>Gets or sets the text.</summary>
/// <value>The text.</value>
public string Text {get; set;}
/// <summary>ボタンを無効化（グレーアウト＆ボタン無効更新）</summary>
public bool ButtonDisable;
public NotifyPushButton OnPushButton = null;

//ダイアログの二代目スタイル使用フラグ
public bool SecondType;

public GRSPSoundPlayer.SE SeOnClick = GRSPSoundPlayer.SE.DECIDE;





/// <summary>Notifies the push.</summary>
public bool DoNotifyPush(CommonDialogController target)
{
    // Returns the callback's result. The callback is invoked without a null check, so OnPushButton
    // must be assigned before the button can be pushed.
    return OnPushButton(target, this);
}
}



/// <summary>
/// 表示オプション.
/// </summary>
public class DialogOption
{
/// <summary>Gets the bottom button option.</summary>
/// <value>The bottom button option.</value>
public DialogButtonOption BottomButtonOption;
public List<DialogButtonOption> ButtonOptionList = new List<DialogButtonOption>();

public event NotifyClose OnNotifyClose;
public int Layer = 10;
public float zPosition = -20.0f;
public float contextTextFontSize = 30.0f;
/// <summary>Notifies the close.</summary>
public void DoNotifyClose()
{
    // The event is null when nothing has subscribed, so the check avoids invoking an empty
    // delegate.
    if (OnNotifyClose != null) { 
        OnNotifyClose();
    }
}
}

//--------------------------------------------------
// Class variables
//--------------------------------------------------

public UISprite Background;
public GameObject windowBodyRoot;
public UILabel LabelTitle;
public UILabel LabelContext;
protected const float maxTextHeight = 500.0f;
public GameObject ButtonPrefab;
/// <summary>
/// Holds the row-button instances. It is emptied by DestroyButtons and refilled by InitializeButton
/// on every Open.
/// </summary>
protected List<CommonDialogButtonController> ButtonList = new List<CommonDialogButtonController>();
[HideInInspector]
protected CommonDialogController.DialogOption option;
[HideInInspector]
protected Vector3 basePosition =new Vector3(0,-170.0f,0);//ボタンBottomボタンの基準点
/// <summary>
/// Created once on first layout and reused afterwards. It sits at local z -1, so the buttons draw
/// in front of the window body.
/// </summary>
protected GameObject parentForButton;
public UIPanel ScrollPanel;
public DialogAnimationController animationController;
protected CommonDialogButtonController BottomButton;

protected const float buttonHeight = 70.0f;

//--------------------------------------------------
// Class methods
//--------------------------------------------------

public void Open(string title, string context, DialogOption opt)
{
    gameObject.SetActive(true);
    if(LabelTitle != null) {
        LabelTitle.text = string.Empty;
    }
    if(LabelContext != null) {

        // Title and body share one label. For example, "A" and "B" give "A\n\nB", an empty title
        // gives only "B", and an empty body gives only "A".
        string tempStr = title;
        if(string.IsNullOrEmpty(tempStr)) {
            tempStr = context;
        }
        else {
            if (string.IsNullOrEmpty(context) == false) tempStr += "\n\n";
            tempStr += context;
        }
        LabelContext.text = tempStr;
        if(opt != null) {
            // The font size is applied as the label's scale. AdjustPosition later reads
            // localScale.y as the height of one line.
            LabelContext.transform.localScale = new Vector3(opt.contextTextFontSize,opt.contextTextFontSize,1.0f);
        }
    }
    // AdjustPosition reads option.ButtonOptionList, so the option must be stored first. Its result
    // is the y at which the row buttons are laid out.
    InitializeOption(opt);
    InitializeButton(AdjustPosition());
    if(option != null) {
        GameObjectUtility.SetLayer(gameObject, option.Layer);
    }
    // Resets the scroll panel's offset and clip centre to y 0 so that long text starts at the top.
    if(ScrollPanel != null) {
        Vector3 pos = ScrollPanel.transform.localPosition;
        pos.y = 0.0f;
        ScrollPanel.transform.localPosition = pos;
        Vector4 clip = ScrollPanel.clipRange;
        clip.y = 0;
        ScrollPanel.clipRange = clip;
    }
    AppearTweenPlay();
}
/// <summary>ボタン押下を通知する.</summary>
public void DoNotify(CommonDialogController.DialogButtonOption opt)
{
    opt.DoNotifyPush(this);
}
public virtual void Close()
{
    // DisappearTweenPlay returns false when there is no animation controller or when
    // StartCloseAnimation returns false. In those cases the dialog closes immediately.
    if(DisappearTweenPlay() == false) {
        OnClosed();
    }
}
protected void OnClosed()
{
    gameObject.SetActive(false);
    DestroyButtons();
    if(option != null) {
        option.DoNotifyClose();
    }
}
protected void DestroyButtons()
{
    // Removes from the front until the list is empty, destroying each button's GameObject.
    while(ButtonList.Count > 0) {
        CommonDialogButtonController btn = ButtonList[0];
        ButtonList.RemoveAt(0);
        DestroyObject(btn.gameObject);
    }
    if(BottomButton != null) {
        DestroyObject(BottomButton.gameObject);
        BottomButton = null;
    }
}
/// <summary>Initializes the option.</summary>
protected void InitializeOption(DialogOption opt)
{
    DialogOption tempOption = opt;
    if(tempOption == null) {
        tempOption = new DialogOption();
    }

    //★設定
    List<DialogButtonOption> buttonList = tempOption.ButtonOptionList;
    if(buttonList == null) {
        buttonList = new List<DialogButtonOption>();
    }

    DialogButtonOption bottomButton = tempOption.BottomButtonOption;
    // The default close button is created only when there are no row buttons and no bottom button
    // was supplied.
    if(buttonList == null || buttonList.Count <= 0) {
        if(bottomButton == null) {
            bottomButton = new DialogButtonOption();
            bottomButton.Text = "閉じる";
            bottomButton.ButtonImageType = DialogButtonOption.ButtonType.CLOSE;
            bottomButton.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption option) {
                target.Close();
                return true;
            };
        }
    }
    // Stores the normalized lists back, so later reads of ButtonOptionList are never null.
    option = tempOption;
    option.ButtonOptionList = buttonList;
    option.BottomButtonOption = bottomButton;
}
/// <summary>ボタンリストを初期化.</summary>
protected void InitializeButton(float topY)
{
    DestroyButtons();

    //★設定
    List<DialogButtonOption> buttonList = option == null ? null : option.ButtonOptionList;
    if(buttonList == null) {
        buttonList = new List<DialogButtonOption>();
    }

    DialogButtonOption bottomButton = option == null ? null : option.BottomButtonOption;
    if(buttonList == null || buttonList.Count <= 0) {
        // Repeats the default close button for the case where option is null. After
        // InitializeOption, the stored option already carries the default.
        if(bottomButton == null) {
            bottomButton = new DialogButtonOption();
            bottomButton.Text = "閉じる";
            bottomButton.ButtonImageType = DialogButtonOption.ButtonType.CLOSE;
            bottomButton.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption option) {
                target.Close();
                return true;
            };
        }
    }
    
    if(parentForButton == null) {
        parentForButton = new GameObject("Button Parent");
        parentForButton.transform.parent = (windowBodyRoot == null) ? gameObject.transform : windowBodyRoot.transform;
        parentForButton.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        parentForButton.transform.localScale = Vector3.one;
    }

    // DestroyButtons has just emptied ButtonList, so padding equals the number of options and one
    // button is instantiated per option.
    int padding = buttonList.Count - ButtonList.Count;
    if(padding > 0) {
        for(int i=0; i<padding; i++) {
            CommonDialogButtonController button = GameObjectUtility.InstantiateWithComponent<CommonDialogButtonController>(ButtonPrefab);
            button.transform.parent = parentForButton.transform;
            button.transform.localPosition = Vector3.zero;
            button.transform.localScale = Vector3.one;
            ButtonList.Add(button);
        }
    }

    if(bottomButton != null) {
        CommonDialogButtonController button = GameObjectUtility.InstantiateWithComponent<CommonDialogButtonController>(ButtonPrefab);
        button.transform.parent = parentForButton.transform;
        button.transform.localPosition = Vector3.zero;
        button.transform.localScale = Vector3.one;

        BottomButton = button;
    }

    float SetX = 200.0f;
    float SetPadding = 10.0f;
    int count = buttonList.Count;
    // Centres the row of buttons, which are 200 wide with gaps of 10. For 3 buttons the total
    // width is 620, giving -310 + 100 = -210 and buttons at x -210, 0 and 210. For 2 buttons: -205
    // + 100 = -105, giving x -105 and 105.
    float BaseSwitchPosAdd = -((SetX * count + (count - 1) * SetPadding)/2.0f) + (SetX / 2.0f);
    // Clears the registered colliders so that only the current buttons' colliders are enabled by
    // the animation controller.
    animationController.ClearEnableControlTarget();
    for(int i = 0; i < ButtonList.Count; i++) {
        CommonDialogButtonController button = ButtonList[i];
        // Marks every button option with the second style before it is passed to Initialize.
        buttonList[i].SecondType = true;
        if(i < count) {
            button.Initialize(this, buttonList[i]);
            Vector3 localPos = button.transform.localPosition;
            localPos.Set(BaseSwitchPosAdd + (SetX + SetPadding) * (i), topY, basePosition.z);
            button.transform.localPosition = localPos;
            ButtonList[i].gameObject.SetActive(true);

            animationController.AddEnableControlTarget(button.GetButtonCollider());
        }
        else {
            ButtonList[i].gameObject.SetActive(false);
        }
    }

    if(BottomButton != null) {
        CommonDialogButtonController button = BottomButton;
        button.Initialize(this, bottomButton);

        // The bottom button is centred at x 0. It sits 140 below topY when there are row buttons,
        // and 40 below topY otherwise.
        float adhensY = topY;
        if(ButtonList.Count > 0) {
            adhensY -= 140.0f;
        }
        else {
            adhensY -= 40.0f;
        }

        Vector3 localPos = button.transform.localPosition;
        localPos.Set(0, adhensY, basePosition.z);
        button.transform.localPosition = localPos;
        BottomButton.gameObject.SetActive(true);
        animationController.AddEnableControlTarget(button.GetButtonCollider());
    }
}

/// <summary>
/// ダイアログのレイアウトを調整する
/// </summary>
/// <returns>調整後のボタン上部の位置</returns>
protected float AdjustPosition()
{
    // Three or more row buttons widen the label to 600 and the background to 664 (otherwise 400
    // and 454).
    LabelContext.lineWidth = (option.ButtonOptionList.Count >= 3) ? 600 : 400;

    float padding = 5.0f;

    Vector2 labelRelateSize = LabelContext.relativeSize;
    float tempTextHeight = LabelContext.transform.localScale.y;//フォント1行サイズ
    // The text height is line height × relativeSize.y, capped at 500. Example: scale 30 with
    // relativeSize.y 4 gives 120, and originalHeight = 5 + 60 + 120 = 185.
    float textSize = Mathf.Min(tempTextHeight * labelRelateSize.y, maxTextHeight);//テキスト全体の高さ
    float originalHeight = padding + (tempTextHeight * 2) + textSize;//上下余白＋テキスト高さ
    float textAnchor = originalHeight;//ボタンの基準位置を設定

    //ボタン有無で使用ボタンの指定
    bool AdheonFlg = false;
    if(option.ButtonOptionList.Count > 0) {
        // Continuing the example: with buttons the height becomes 185 + 70 + 30, and the bottom
        // padding brings it to 290.
        originalHeight += buttonHeight;
        AdheonFlg = true;
    }

    if(AdheonFlg) {
        originalHeight += 30.0f;
    }

    //下部の余白を追加
    originalHeight += padding;

    //背景の大きさを調整する
    Vector3 bgScale = Background.transform.localScale;
    bgScale.Set(option.ButtonOptionList.Count >= 3 ? 664 : 454, originalHeight, bgScale.z);
    Background.transform.localScale = bgScale;

    //テキスト開始位置を背景位置から下げる
    Vector3 lpos = LabelContext.transform.localPosition;
    // Puts the first line just below the background's top edge. In the example: 145 - 5 - 30 =
    // 110.
    lpos.Set(lpos.x, (originalHeight / 2.0f) - padding - tempTextHeight, lpos.z);
    LabelContext.transform.localPosition = lpos;

    // Converts textAnchor into a y relative to the background centre, 35 units lower. In the
    // example: ((185 - 145) + 35) × -1 = -75.
    return ((textAnchor - (originalHeight / 2.0f))  + 35.0f) * -1.0f;
}
protected void AppearTweenPlay()
{
    // Without an animation controller the dialog simply appears with no tween.
    if(animationController != null) {
        animationController.StartOpenAnimation();
    }
}
protected bool DisappearTweenPlay()
{
    if(animationController != null) {
        return animationController.StartCloseAnimation();
    }
    return false;
}
}
