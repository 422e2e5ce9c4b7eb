/*
 * Sets up a horse card box screen when it starts: shared game data picks the title text, the
 * collider, whether the back button shows, and whether a tutorial dialog opens. The selected horse
 * cards are then cleared. A separate method picks which scene to return to, based on the same
 * data.
 */
using UnityEngine;
using KMiscUtils;

public class HorseBoxList : MonoBehaviour {
	private UserInfo UserData;
	private GameInfo GameData;
	public UILabel MainTitle;
	public GameObject Back;
	public GameObject colliderObj;

	// Use this for initialization
	void Start () {
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

		// A CardSizeOver of 1 wins; NextHorseBox is then not checked.
		if (GameData.CardSizeOver == 1)
		{
			colliderObj.SetActive(true);
			MainTitle.text = "カードBOX";
		}
		else
		{
			if (GameData.NextHorseBox == 8)
			{
				Back.SetActive(false);
				if (MainTitle != null)
				{
					MainTitle.text = "カードBOX";
				}
			}
			else if(GameData.NextHorseBox != 7 && TutorialController.CheckTutorialHelp(TutorialController.HORSE_CATEGORY_0 + GameData.NextHorseBox)){
				TutorialAnnounce(TutorialController.HORSE_CATEGORY_0 + GameData.NextHorseBox);
			}
		}
		// This runs in every branch.
		GameData.SelectingHorseCard.Clear();
	}

	// Update is called once per frame
	void Update () {
	
	}

	private void backScene()
	{
		// Goes to the stored back scene, or to the race scene when none is stored; other values go
		// home.
		if (GameData.CardSizeOver == 1)
		{
			if (GameData.BackSceneInfo == null)
			{
				SceneChanger.ChangeScene(GameData.GetRaceSceneName());
			}
			else
			{
				GameData.BackSceneInfo.ChangeScene();
			}

			return;
		}

		SceneChanger.ChangeScene("HomeScreen");
	}

	private void TutorialAnnounce(int tutorial_key){
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption closeBtn = new CommonDialogController.DialogButtonOption();
		closeBtn.Text = "閉じる";
		closeBtn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		// Pressing close shuts the dialog and marks this tutorial key as completed.
		closeBtn.OnPushButton += (target , opt) =>{
			target.Close();
			TutorialController.SetTutorialHelpCompletion(tutorial_key);
			return true;
		};
		option.ButtonOptionList.Add(closeBtn);
		CommonObject.OpenTutorialDialog(tutorial_key,0,false, option);
	}
}
