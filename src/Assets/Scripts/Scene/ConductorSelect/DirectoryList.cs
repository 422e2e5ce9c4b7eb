/*
 * Shows the directory screen's first tutorial help when Start finds it pending, and offers
 * handlers that toggle the first sample tween and return to the home screen.
 */
using UnityEngine;

public class DirectoryList : MonoBehaviour 
{
	public TweenPosition Sample1;
	public TweenPosition Sample2;

	// Use this for initialization
	void Start ()
	{
		if(TutorialController.CheckTutorialHelp(TutorialController.DIRECTORY_0))
		{
			TutorialAnnounce(TutorialController.DIRECTORY_0);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void SampleFlic()
	{
		this.Sample1.Toggle();
	}

	void backPage()
	{
		SceneChanger.ChangeScene("HomeScreen");
	}

	void TutorialAnnounce(int tutorial_key)
	{
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

		CommonDialogController.DialogButtonOption ButtonPreference = new CommonDialogController.DialogButtonOption();
		ButtonPreference.Text = "閉じる";
		ButtonPreference.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;

		// Closing the dialog records the help as completed only when
		// CommonObject.GetTutorialCheck() is true; otherwise the dialog just closes and no
		// completion is stored.
		ButtonPreference.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();
			if(CommonObject.GetTutorialCheck())
			{
				// チュートリアル完了
				TutorialController.SetTutorialHelpCompletion(tutorial_key);
			}
			return true;
		};
		option.ButtonOptionList.Add(ButtonPreference);

		CommonObject.OpenTutorialDialog(TutorialController.GetTutorialTitle(tutorial_key, 0), TutorialController.GetTutorialText(tutorial_key, 0), true, option);
	}
}
