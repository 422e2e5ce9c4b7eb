/*
 * Shows or hides the invitation code part of a dialog depending on whether the app is a pending
 * version. When the part is shown, the dialog background and OK button are moved and stretched to
 * make room. Start applies this once through SetInputDialog.
 */
using UnityEngine;

//----------------------------------------------------------------------------
/*!
	@file	InputDialog.cs
	@brief	InputDialog
	@date	2013/12/10
*/
//----------------------------------------------------------------------------

public class InputDialog : MonoBehaviour
{
	//	ダイアログのバックグラウンド
	public GameObject DialogBackground;
    //  OKボタン
    public GameObject OKButton;
    //  ネット検索でプレイされた方でコードが未入力に表示する文字
    public UILabel InvitationInfoLabel;
    //  あなたの招待コードの入力欄
    public GameObject InvitationInput;
    //  あなたの招待コードの定数ラベル
    public UILabel InvitationLabel;

	//----------------------------------------------------------------------------
	/*!
		@file	Start
		@brief	モジュールスタート
		@param	
		@retval	
	*/
	//----------------------------------------------------------------------------
	private void	Start()
	{
        
        SetInputDialog();
	}

	//----------------------------------------------------------------------------
	/*!
		@file	Update
		@brief	実行間処理
		@param	なし
		@retval	なし
	*/
	//----------------------------------------------------------------------------
	private void Update()
	{
	}

	//----------------------------------------------------------------------------
	/*!
		@file	SetInputDialog
		@brief	招待コードに応じて表示・非表示を切り替える
		@param	なし
		@retval	なし
	*/
	//----------------------------------------------------------------------------
    public void SetInputDialog()
    {
        //  審査中のバージョンか
        if (ApplicationSettings.IsPendingVersion())
        {
            //  非表示
            if (InvitationInfoLabel != null)
            {
                // For a pending version, the invitation elements that are assigned are hidden, and
                // the dialog keeps its size and position.
                InvitationInfoLabel.gameObject.SetActive(false);
            }
            if (InvitationInput != null)
            {
                InvitationInput.SetActive(false);
            }
            if (InvitationLabel != null)
            {
                InvitationLabel.gameObject.SetActive(false);
            }
        }
        else
        {   //  表示
            // Each element is activated only if assigned. The background and OK button below are
            // used without a null check, so both must be assigned.
            if (InvitationInfoLabel != null)
            {
                InvitationInfoLabel.gameObject.SetActive(true);
            }
            if (InvitationInput != null)
            {
                InvitationInput.SetActive(true);
            }
            if (InvitationLabel != null)
            {
                InvitationLabel.gameObject.SetActive(true);
            }

            //  表示するときはなんか、合わないので場所調整
            Vector3 position = DialogBackground.transform.localPosition;
            Vector3 scale = DialogBackground.transform.localScale;
            // The offsets are added to the current values: the background moves down 50 and its y
            // scale grows by 100, and the OK button moves down 100. Each run of this branch adds
            // them again, so a second call leaves the button 200 below where it began.
            DialogBackground.transform.localPosition = new Vector3(position.x, position.y - 50, position.z);
            DialogBackground.transform.localScale    = new Vector3(scale.x, scale.y + 100, scale.z);
            position = OKButton.transform.localPosition;
            OKButton.transform.localPosition = new Vector3(position.x, position.y - 100, position.z);
        }
    }
}
