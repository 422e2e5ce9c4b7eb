/*
 * Fills a card's profile text panel from the card profile tables. The card's CardID picks a
 * comment number, which keys both the main profile text and the main-wins text, while the race and
 * win totals come straight from the profile table. The two optional sub labels are moved below the
 * profile text by its measured height, and the panel is hidden once filled.
 */
using UnityEngine;

public class HorseInfoData3 : MonoBehaviour {
    public GameObject InfoPanel;
    public UILabel Profile;
    public UILabel SubProfile1;
    public UILabel SubProfile2;

    private UserInfo UserData;
    private GameInfo GameData;

	// Use this for initialization
	void Start () {
	
	}

    /*---------------------------------------
    		ホース個別の情報を表示
   ----------------------------------------*/
    public void StartInitData( UserHorseCard CardData )
    {
        UserData = CommonObject.Instance.TargetUserInfo;
        GameData = CommonObject.Instance.GameInformation;

        // A null card leaves the labels and the panel untouched.
        if ( CardData != null ){

            float posY = 0.0f;
            int nComment = GameData.CardProfileData.GetInt(CardData.CardID, CardProfileTable.ValueIntKey.CommentNo);
            Profile.text = GameData.CardProfileComment.GetString(nComment, CardProfileCommentTable.ValueKey.KEY_START);
            // The label's height is its scale times its relative size, e.g. scale 20 and relative
            // size 3 give 60.
            posY = Profile.transform.localScale.y * Profile.relativeSize.y;
            if (SubProfile1 != null)
            {
                SubProfile1.text = "■通算戦績\n" + "　" + GameData.CardProfileData.GetInt(CardData.CardID, CardProfileTable.ValueIntKey.RaceTotalNumber) + "戦 " + GameData.CardProfileData.GetInt(CardData.CardID, CardProfileTable.ValueIntKey.RaceTotalWins) + "勝";
                // Both sub labels get the same y: the profile's y minus its height minus one more
                // scale step, so profile y 0 with the height above gives -80.
                SubProfile1.transform.localPosition = new Vector3(SubProfile1.transform.localPosition.x, Profile.transform.localPosition.y - posY - Profile.transform.localScale.y, SubProfile1.transform.localPosition.z);
            }
            if (SubProfile2 != null)
            {
                SubProfile2.text  = "■主な勝ち鞍\n" + GameData.CardProfileComment.GetString(nComment, CardProfileCommentTable.ValueKey.Comment) ;

                SubProfile2.transform.localPosition = new Vector3(SubProfile2.transform.localPosition.x, Profile.transform.localPosition.y - posY - Profile.transform.localScale.y, SubProfile2.transform.localPosition.z);
            }

            //最初に非表示設定しておく
            InfoPanel.SetActive(false);

        }
    }



    // Update is called once per frame
    void Update () {
	
	}
}
