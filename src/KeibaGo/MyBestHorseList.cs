/*
 * Prepares the my-best screen. It first marks the game info as coming from my-best with no return
 * scene, so HorseInformation shows the focused card and HomeBack returns here. It then refreshes
 * each of the seven best slots from the matching CardList entry and saves the cards. After that it
 * fills the seven category bars, and it shows the my-best help until that help has been closed
 * once.
 */
using UnityEngine;



public class MyBestHorseList : MonoBehaviour
{

    public MyBestHorseDataBar Sprint;
    public MyBestHorseDataBar Mile;
    public MyBestHorseDataBar Middle;
    public MyBestHorseDataBar Classic;
    public MyBestHorseDataBar Distance;
    public MyBestHorseDataBar Dart;
    public MyBestHorseDataBar Disutafu;

    // Use this for initialization
    void Start()
    {
		// ユーザ情報は、ゲーム情報を参考に振り分ける。
		UserInfo UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

		SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.MybestScene = 1;
		SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.SceneBackHorceinfo = string.Empty;

		// ユーザデータのベストカードの更新を行う。
		for (int i=0; i<7; i++)
		{
	        // Each filled slot is stored again through MyBestCardSet from the CardList entry with
	        // the same CardListID. A slot with no match is left as it is.
	        if (UserData.BestCardList[i] != null)
	        {
	            for (int j = 0; j < UserData.CardList.Count; j++)
	            {
	                if (UserData.BestCardList[i].CardListID == UserData.CardList[j].CardListID)
	                {
						UserData.MyBestCardSet(UserData.CardList[j], i);
	                    break;
	                }
	            }
	        }
		}
        // Saved after the refresh so the stored best slots match the current card data.
        UserData.SaveCard();

        // Unless the list holds exactly seven entries, every bar is drawn empty. Otherwise each
        // bar gets the slot indexed by its own category constant.
        if (UserData.BestCardList.Count != 7)
        {
            this.Sprint.SetMyBestHorseData(null, HorceConstants.CATEGORY_SPRINT);
            this.Mile.SetMyBestHorseData(null, HorceConstants.CATEGORY_MILE);
            this.Middle.SetMyBestHorseData(null, HorceConstants.CATEGORY_MIDDLE);
            this.Classic.SetMyBestHorseData(null, HorceConstants.CATEGORY_CLASSIC);
            this.Distance.SetMyBestHorseData(null, HorceConstants.CATEGORY_DISTANCE);
            this.Dart.SetMyBestHorseData(null, HorceConstants.CATEGORY_DART);
            this.Disutafu.SetMyBestHorseData(null, HorceConstants.CATEGORY_TURF);
        }
        else
        {
            this.Sprint.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_SPRINT],HorceConstants.CATEGORY_SPRINT);
            this.Mile.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_MILE],HorceConstants.CATEGORY_MILE);
            this.Middle.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_MIDDLE],HorceConstants.CATEGORY_MIDDLE);
            this.Classic.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_CLASSIC],HorceConstants.CATEGORY_CLASSIC);
            this.Distance.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_DISTANCE],HorceConstants.CATEGORY_DISTANCE);
            this.Dart.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_DART],HorceConstants.CATEGORY_DART);
            this.Disutafu.SetMyBestHorseData(UserData.BestCardList[HorceConstants.CATEGORY_TURF],HorceConstants.CATEGORY_TURF);
        }

        // Closing the help dialog marks it complete, so it is not offered again.
        if (TutorialController.CheckTutorialHelp(TutorialController.MY_BEST))
        {
            this.TutorialAnnounce(TutorialController.MY_BEST);
            
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void BackButtom()
    {
        SceneChanger.ChangeScene("HomeScreen");
    }
    void TutorialAnnounce(int tutorial_key)
    {
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption button = new CommonDialogController.DialogButtonOption();
        button.Text = "閉じる";
        button.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        button.OnPushButton += (target, opt) =>
        {
            target.Close();
            TutorialController.SetTutorialHelpCompletion(tutorial_key);
            return true;
        };
        
        option.ButtonOptionList.Add(button);

        CommonObject.OpenTutorialDialog(tutorial_key, 0, false, option);
        
    }
}
