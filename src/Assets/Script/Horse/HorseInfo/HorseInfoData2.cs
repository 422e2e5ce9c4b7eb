/*
 * Fills a horse's detail panel from one card's data. StartInitData reads the current user and game
 * tables from CommonObject, writes the race, win, title and medal counts to labels, and clones one
 * title row and one medal row for each earned entry under their parent objects. It then stretches
 * the background sprite test1 to fit the longer list and sets the history race clear text. Finally
 * it hides the row templates, asks both grids to reposition and hides the panel, so the caller
 * must show InfoPanel afterwards.
 */
using UnityEngine;

public class HorseInfoData2 : MonoBehaviour {
    public GameObject InfoPanel;
    public UISprite Medal;
    //リストのグリッド小
    public GameObject GridMedal;
    public GameObject GridHorseTitle;
    //リストのグリッド小の親
    public GameObject OyaMedal;
    public GameObject OyaHorseTitle;
    public UILabel TitleLabel;
    public UISprite TitleGrand;
    public UILabel Results;
    public UILabel Victory;
    public UILabel TitleNum;
    public UILabel MedalNum;
    public UILabel HistoryClear;
    public UIGrid Grid1;
    public UIGrid Grid2;
    public UISprite test1;

    private UIDragPanelContents Cont;
    private UserInfo UserData;
    private GameInfo GameData;

    private AttachmentLabel AttachLabel;

    // Use this for initialization
    void Start () {
	}

    /*---------------------------------------
    		ホース個別の情報を表示
   ----------------------------------------*/
    public void StartInitData( UserHorseCard CardData )
    {
        //リストのグリッド小
        GameObject[] testData;
        GameObject[] testData2;

        //タイトルの難易度
        int Difficulty = 0;
        //リストの伸ばす行数
        int extendRows = 0;
        string str = string.Empty;

        // Both are read on every call, so CommonObject must already hold the target user and the
        // game tables before this method runs.
        UserData = CommonObject.Instance.TargetUserInfo;
        GameData = CommonObject.Instance.GameInformation;

        if ( CardData != null ){

            Results.text   = CardData.Candidacy + "戦";
            Victory.text   = CardData.Victory + "勝";
            TitleNum.text  = CardData.GetTitle + "" ;
            MedalNum.text  = CardData.GetMedal + "" ;

			testData  = new GameObject[CardData.GetTitle + 1];
            testData2 = new GameObject[CardData.GetMedal + 1];


            //タイトル
            int index = 0;
            int start = 0;
            // The search resumes at start, one past the last title found, so each clone gets the
            // next earned title in table order. If no further flag is found, str keeps the
            // previous title's text, or stays empty on the first row.
            for (int i = 0; i < CardData.GetTitle; i++)
            {
                // 達成しているタイトルの取得
                for (index = start; index < GameData.TitleData.TitleManager.GetLength(); index++)
                {
                    if (UserData.GetTitleFlag( CardData.CardListID, index))
                    {
                        str = GameData.TitleData.TitleManager.GetString(index);
                        //難易度の取得
                        Difficulty = GameData.TitleData.TitleManager.GetDifficulty(index);
                        // Difficulty is capped at 3, so for example difficulty 5 gives
                        // "title_plate_04", the same plate as difficulty 3.
                        if (Difficulty > 3)
                        {
                            Difficulty = 3;
                        }

                        // TitleGrand is a single sprite, so after the loop it shows the plate of
                        // the last title found.
                        TitleGrand.spriteName = "title_plate_0" + (Difficulty + 1);
                        start = index + 1;
                        break;
                    }
                }

                //リストのグリッド複製
                testData[i] = (GameObject)Instantiate(GridHorseTitle, Vector3.right,
                                                      Quaternion.identity);
                testData[i].transform.parent = OyaHorseTitle.transform;
                testData[i].transform.localScale = new Vector3(1f, 1f, 1f);

                AttachLabel = (AttachmentLabel)testData[i].GetComponent<AttachmentLabel>();
                AttachLabel.SetTextStr(str);
            }

            //メダル
            index = 0;
            start = 0;
            for (int i = 0; i < CardData.GetMedal; i++)
            {
                // Medal indices run from 0 to 149. As with titles, start moves past each found
                // flag so the search never returns the same medal twice.
                for (index = start; index < 150; index++)
                {
                    // 達成しているメダルの取得
                    if (UserData.GetDreamMedalFlag(CardData.CardListID, index))
                    {
                        // Seven consecutive indices share one sprite: index 15 gives 15 / 7 = 2,
                        // so "jky_medal_03".
                        Medal.spriteName = "jky_medal_0" + (1 + index / 7);
                        start = index + 1;
                        break;
                    }
                }

                //リストのグリッド複製
                testData2[i] = (GameObject)Instantiate(GridMedal, Vector3.right, Quaternion.identity);
                //親
                testData2[i].transform.parent = OyaMedal.transform;
                testData2[i].transform.localScale = new Vector3(1f, 1f, 1f);

            }

			//リストの表示が上にずれるのを防止
            if (CardData.GetMedal >= 5)
            {
                // Medal extra rows: 6 medals (even) give 1 row and 7 medals (odd) give 3 rows.
                // Titles then win if they need more: 8 titles give 4 rows.
                if (CardData.GetMedal % 2 == 0)
                {
                    extendRows = CardData.GetMedal - 5;
                }
                else
                {
                    extendRows = CardData.GetMedal - 4;
                }
            }
            if (CardData.GetTitle >= 5 && extendRows < CardData.GetTitle - 4)
            {
                extendRows = CardData.GetTitle - 4;
            }
            if (extendRows > 0)
            {
                // Each extra row moves the sprite down 35 units and makes it 70 units taller. The
                // z offset of -1 is applied only on this branch.
                test1.transform.localPosition = new Vector3(test1.transform.localPosition.x, test1.transform.localPosition.y - extendRows * 35, test1.transform.localPosition.z - 1f);
                test1.transform.localScale = new Vector3(test1.transform.localScale.x, test1.transform.localScale.y + extendRows * 70, test1.transform.localScale.z);
            }
            else
            {
                test1.enabled = false;
            }

			//historyレースクリア状況
            int HistoryRaceMasterID = GameData.CardProfileData.GetInt( CardData.CardID, CardProfileTable.ValueIntKey.HistoryMasterID );
			// A master ID of 0 or less means the card has no history race, so it shows "Not
			// Clear".
			if(( HistoryRaceMasterID - 1 ) >= 0 ){
				int nStepMax = 1;
				if(0 <=( HistoryRaceMasterID - 1 ))
                {
                    nStepMax = GameData.HistoryData.HistoryManager.GetStepMax(HistoryRaceMasterID - 1);
                }
				// A step beyond nStepMax + 1 is clamped back to nStepMax. With nStepMax 3, step 5
				// becomes 3 and shows "STEP2 Clear", while step 4 is left as is and shows "Clear".
				if ((CardData.HistoryStep) > ( nStepMax + 1 ))
                {
                    CardData.HistoryStep = nStepMax;
				}

				if (nStepMax < CardData.HistoryStep){
					HistoryClear.text = "ヒストリーレース Clear";
				}else if (CardData.HistoryStep == 1){
					HistoryClear.text = "Not Clear" ;
				}else{
					HistoryClear.text = "ヒストリーレース STEP" + ( CardData.HistoryStep - 1 ) + "Clear";
				}

            }else{
                HistoryClear.text = "Not Clear" ;
            }

            //もともと表示しないものが複製され画面上に表示されグリッドの邪魔になる為もとは表示しない様にする
            GridHorseTitle.gameObject.SetActive(false);
            GridMedal.gameObject.SetActive(false);

            Grid1.repositionNow = true;
			Grid2.repositionNow = true;

			//最初に非表示設定しておく
			InfoPanel.SetActive(false);

        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
