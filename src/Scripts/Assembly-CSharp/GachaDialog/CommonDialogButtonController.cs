/*
 * Configures one dialog button from a DialogButtonOption. It picks the background sprite and
 * scale, sizes the collider to match, styles and scales the label, and applies the disabled state
 * and the click sound. Initialize is called either by a parent CommonDialogController or, when
 * useInspectorSetting is set, by Start with an option built from the initial* fields and a null
 * parent. Awake caches the collider, UIButton and GSPButtonSE that Initialize and OnPush later
 * use. OnPush plays the sound and hands the stored option back to the parent's DoNotify, and does
 * nothing when there is no parent.
 */
using UnityEngine;
public class CommonDialogButtonController : MonoBehaviour {
public UILabel ButtonLabel;
public UISprite Button;
public UIFont FontSeurat;
public UIFont FontRodin;

/// <summary>
/// When true, Start builds an option from the initial* fields below and initializes the button from
/// it.
/// </summary>
public bool useInspectorSetting;
public CommonDialogController.DialogButtonOption.ButtonType initialButtonType;
public string initialButtonText;
public bool initialButtonNewStyle;
public GRSPSoundPlayer.SE initialButtonSE;





/// <summary>
/// Null when the button was set up from the inspector, so OnPush then returns early without playing
/// the sound or notifying anyone.
/// </summary>
protected CommonDialogController parentController;
protected CommonDialogController.DialogButtonOption buttonOption;

protected BoxCollider buttonCollider;
protected UIButton buttonUI;
protected GSPButtonSE buttonSE;


/// <summary>
/// The cached components are read by Initialize, EnabledPush and OnPush, and any of them may be
/// null, so every use checks first.
/// </summary>
void Awake()
{
    buttonCollider = GetComponent<BoxCollider>();
    buttonUI = GetComponent<UIButton>();
    buttonSE = GetComponent<GSPButtonSE>();
}

void Start()
{
    // Inspector-driven buttons get a null parent, so they are styled normally but clicks on them
    // do nothing.
    if (useInspectorSetting) {
        //ButtonOptionに値をセットして、配置状態から初期化させる
        CommonDialogController.DialogButtonOption tempOption = new CommonDialogController.DialogButtonOption();
        tempOption.ButtonImageType = initialButtonType;
        tempOption.Text = initialButtonText;
        tempOption.SecondType = initialButtonNewStyle;
        tempOption.SeOnClick = initialButtonSE;
        Initialize(null, tempOption);
    }
}
/// <summary>
/// Initialize the specified parent and option.
/// </summary>
/// <param name="parent">Controller.</param>
/// <param name="option">Option.</param>
public void Initialize(CommonDialogController parent, CommonDialogController.DialogButtonOption option)
{
    parentController = parent;
    buttonOption = option;

    // A null option only records the parent, leaving the sprite, label, disabled state and sound
    // untouched.
    if(buttonOption != null) {

        SetText(buttonOption.Text);

        // The scale starts at zero and is then overwritten by the style's default, so an ImageType
        // outside the four cases keeps that default size but leaves the previous sprite name in
        // place.
        Vector3 buttonScale = Vector3.zero;
        if(Button != null) {
            if(buttonOption.SecondType) {
                buttonScale.Set(200.0f, 100.0f, 1.0f);
                // In the second style the standard types are 200x100 and CLOSE is 140x85. The same
                // vector becomes both the collider size and the sprite's localScale, so the hit
                // area matches the drawn size.
                switch(buttonOption.ButtonImageType) {
                    case CommonDialogController.DialogButtonOption.ButtonType.NORMAL:
                        Button.spriteName = "030080004";
                        buttonScale.Set(200.0f, 100.0f, 1.0f);
                        break;
                    case CommonDialogController.DialogButtonOption.ButtonType.POSITIVE:
                        Button.spriteName = "030080005";
                        buttonScale.Set(200.0f, 100.0f, 1.0f);
                        break;
                    case CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE:
                        Button.spriteName = "030080006";
                        buttonScale.Set(200.0f, 100.0f, 1.0f);
                        break;
                    case CommonDialogController.DialogButtonOption.ButtonType.CLOSE:
                        Button.spriteName = "030080003";
                        buttonScale.Set(140.0f, 85.0f, 1.0f);
                        break;
                }
                if (buttonCollider != null) buttonCollider.size = buttonScale;
            } else {
                // The older style uses 150x70, with CLOSE at 150x75, and here NEGATIVE and CLOSE
                // share one sprite.
                buttonScale.Set(150.0f, 70.0f, 1.0f);
                switch(buttonOption.ButtonImageType) {
                    case CommonDialogController.DialogButtonOption.ButtonType.NORMAL:
                        Button.spriteName = "030080001";
                        break;
                    case CommonDialogController.DialogButtonOption.ButtonType.POSITIVE:
                        Button.spriteName = "030080002";
                        break;
                    case CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE:
                        Button.spriteName = "030080003";
                        break;
                    case CommonDialogController.DialogButtonOption.ButtonType.CLOSE:
                        Button.spriteName = "030080003";
                        buttonScale.Set(150.0f, 75.0f, 1.0f);
                        break;
                }
                if (buttonCollider != null) buttonCollider.size = buttonScale;
            }
            Button.transform.localScale = buttonScale;
        }
        if(ButtonLabel != null) {
            // The scale is reset to zero, so an ImageType not handled by the switch leaves the
            // label at zero scale and effectively invisible.
            buttonScale = Vector3.zero;
            switch(buttonOption.ButtonImageType) {
                case CommonDialogController.DialogButtonOption.ButtonType.NORMAL:
                    ButtonLabel.font = buttonOption.SecondType ? FontSeurat : FontSeurat;
                    ButtonLabel.effectStyle = UILabel.Effect.Outline;
                    // Colours are given as 0-255 components divided by 255; for example, 35/255 is
                    // about 0.137.
                    ButtonLabel.effectColor = new Color(35.0f / 255.0f, 58.0f / 255.0f, 75.0f / 255.0f);
                    ButtonLabel.effectDistance = new Vector2(2, 2);
                    if(buttonOption.SecondType) {
                        buttonScale.Set(30.0f, 30.0f, 1.0f);
                    }
                    else {
                        buttonScale.Set(24.0f, 24.0f, 1.0f);
                    }
                    break;
                // POSITIVE and NEGATIVE share one path. In the second style only the outline
                // colour tells them apart, while the older style drops the outline and uses
                // FontRodin.
                case CommonDialogController.DialogButtonOption.ButtonType.POSITIVE:
                case CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE:
                    if(buttonOption.SecondType) {
                        ButtonLabel.font = FontSeurat;
                        ButtonLabel.effectStyle = UILabel.Effect.Outline;
                        if(buttonOption.ButtonImageType == CommonDialogController.DialogButtonOption.ButtonType.POSITIVE) {
                            ButtonLabel.effectColor = new Color(48.0f / 255.0f, 32.0f / 255.0f, 23.0f / 255.0f);
                        }
                        else {
                            ButtonLabel.effectColor = new Color(32.0f / 255.0f, 32.0f / 255.0f, 32.0f / 255.0f);
                        }
                        ButtonLabel.effectDistance = new Vector2(2, 2);
                        buttonScale.Set(30.0f, 30.0f, 1.0f);
                    }
                    else {
                        ButtonLabel.font = FontRodin;
                        ButtonLabel.effectStyle = UILabel.Effect.None;
                        buttonScale.Set(24.0f, 24.0f, 1.0f);
                    }
                    break;
                case CommonDialogController.DialogButtonOption.ButtonType.CLOSE:
                    ButtonLabel.font = FontRodin;
                    ButtonLabel.effectStyle = UILabel.Effect.Outline;
                    ButtonLabel.effectColor = new Color(66.0f / 255.0f, 62.0f / 255.0f, 62.0f / 255.0f);
                    ButtonLabel.effectDistance = new Vector2(3, 3);
                    if(buttonOption.SecondType) {
                        buttonScale.Set(30.0f, 30.0f, 1.0f);
                    }
                    else {
                        buttonScale.Set(30.0f, 30.0f, 1.0f);
                    }
                    break;
            }
            ButtonLabel.transform.localScale = buttonScale;
        }
        
        // UpdateColor is given the enabled state. EnabledPush then also toggles the collider and
        // UIButton and recolours the label.
        if (buttonUI != null) {
            buttonUI.UpdateColor(!buttonOption.ButtonDisable, true);
        }
        EnabledPush(!buttonOption.ButtonDisable);

        if (buttonSE != null) {
            buttonSE.soundID = buttonOption.SeOnClick;
            buttonSE.SetControllFromProgram();
        }
    }
}


/// <summary>
/// コライダーを返す
/// </summary>
/// <returns>The button collider.</returns>
public Collider GetButtonCollider()
{
    return GetComponent<BoxCollider>();
}

/// <summary>
/// Disabling turns off both the collider and the UIButton so presses are not received, and tints
/// the label gray; enabling restores white. The BoxCollider is fetched fresh rather than read from
/// the cached field.
/// </summary>
public void EnabledPush(bool pushEnabled)
{
    BoxCollider colli = GetComponent<BoxCollider>();
    if(colli != null) {
        colli.enabled = pushEnabled;
    }
    if(buttonUI != null) {
        buttonUI.enabled = pushEnabled;
    }
    Color lblColor = pushEnabled ? Color.white : Color.gray;
    if(ButtonLabel != null) {
        ButtonLabel.color = lblColor;
    }
}

/// <summary>
/// The sound plays first, then the parent receives the same option object that was passed to
/// Initialize.
/// </summary>
public void OnPush(GameObject targetObject)
{
    if(parentController == null) {
        return;
    }

    if (buttonSE != null) buttonSE.PlaySE();
    parentController.DoNotify(buttonOption);
}
/// <summary>
/// Ignored when no label is assigned. Initialize calls this with the option's Text.
/// </summary>
public void SetText(string text)
{
    if(ButtonLabel != null) {
        ButtonLabel.text = text;
    }
}
}
