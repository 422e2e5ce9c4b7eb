/*
 * Fills the screen that lists friends' rental horses a player may borrow for a team or dream race,
 * and handles leaving the screen. Start reads the shared game and user singletons and sets the
 * title. If neither rental list is cached yet, it works out the race's category and its limits and
 * sends them in one list request. The reply stores both lists in GameInfo and rebuilds the rows;
 * otherwise cached lists are drawn at once. NextPage and BackPage both return to the race scene,
 * and BackPage clears the chosen slot unless a friend horse was confirmed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListHorse : MonoBehaviour 
{
    /// <summary>
    /// Both set once in Start from the CommonObject singleton; every helper below reads them
    /// without null checks, so none may run before Start.
    /// </summary>
    private GameInfo GameData = null;
    private UserInfo UserData = null;
	//![add].GIII-15274.20131220.底キャラ相性画面のタイトル表示変更.
    public UILabel MainTitle = null;
	//![add].GIII-16883.20131202.昇級ランダム評価.
    private string[] stepName = { "チャレンジ", "スペシャル", "ドリーム" };
    /// <summary>
    /// Template row: it is row 0 itself, and every further row is cloned from it.
    /// </summary>
    public GameObject copy;		//フレンドリスト
    public GameObject parent = null;	//親オブジェクト（ローカル変更用）
    /// <summary>
    /// Set before the list request is sent and cleared first thing in NotifyRaceUserList, so Start
    /// does not send a second request while one is pending.
    /// </summary>
    private bool IsRentalConnect = false;   // レンタル馬通信中フラグ

    // カテゴリータイプ
    public const int CATEGORY_TYPE_SPRINT = 1;         // スプリント
    public const int CATEGORY_TYPE_MILE = 2;         // マイル
    public const int CATEGORY_TYPE_MIDOLE = 3;         // 中距離
    public const int CATEGORY_TYPE_DISTANCE = 4;         // 長距離
    public const int CATEGORY_TYPE_DIRT = 5;         // ダート
    public const int CATEGORY_TYPE_DISTAF = 6;         // ディスタフ
    public const int CATEGORY_TYPE_CLASSIC = 7;         // 重賞
    /// <summary>
    /// One past the highest category code.
    /// </summary>
    public const int CATEGORY_TYPE_MAX = 8;         // 

    private const int LIST_UP_MAX = 10;     //リスト表示最大数
    private const int FRIEND_SELECT_NUM = 7;       //フレンド選択数

    void Start () 
    {
        GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo; 
		//![add].GIII-16883.20131202.昇級ランダム評価.
        MainTitle.text = GameData.GetRaceTypeName();
        // In a dream race the fixed title from GetRaceTypeName is overwritten with the step name
        // plus the race suffix.
        if (GameData.GetSceneCheck() == (int)GameInfo.SCENE_CHECK.DR_STUDENT_RACE)
        {
			//![mod].GIII-16883.20131202.昇級ランダム評価.
            UISprite background = GameObject.Find("Sprite (BG)").GetComponentInChildren<UISprite>();
            background.spriteName = "020010002";
            MainTitle.text = stepName[UserData.DreamRaceStep] + "レース";
        }
		//フレンドからの借馬選択中.
        if ( (GameData != null) && (!IsRentalConnect) )
        {
        	// A request is sent only when neither list is cached. If just one is cached,
        	// RentalHorseListUpdate runs and hides the template, because it needs both lists.
        	if(!GameData.CheckRentalUserList() && !GameData.CheckRentalHorseList())
        	{
                IsRentalConnect = true; // ここでフラグを立てる

			    int raceCategory = GetRaceCategory();		// カテゴリータイプ取得	
			    int limitedAbility = GetAbilityLimited();	// 能力制限
			    int limitedSex     = GetSexLimited();		// 性別制限
			    int limitedFoot    = GetFootLimited();		// 脚質制限

			    // フレンド&借馬リスト通信
			    FriendConnector friendConnect = new FriendConnector();
			    if ( friendConnect != null && UserData != null )
			    {
			        // The category goes out as a decimal string, for example "3". The limits
			        // follow in the order ability, foot, sex, which differs from the order they
			        // are computed above.
			        friendConnect.SendRaceUserList(
			                                        GameData, 
			                                        UserData,
			                                        "" + raceCategory,
			                                        limitedAbility,
			                                        limitedFoot,
			                                        limitedSex,
			                                        new FriendConnector.NotifyRaceUserList(this.NotifyRaceUserList)
			                                        );
			    }
        	}
        	else
        	{
        		RentalHorseListUpdate();
        	}
           
        }
    }

    void Update () 
    {
    }

    //*********************************
    // BottonFunc
    //*********************************
    void NextPage(){
        // Marks that a friend horse was confirmed, so a later BackPage keeps the FrendInRace
        // selection.
        GameData.friendHorseCheck = true;
        SceneChanger.ChangeScene(GameData.GetRaceSceneName());
    }
    void BackPage(){
        // FrendInRace is reset to -1 only when no horse was confirmed. This leaves the race scene
        // with no friend slot chosen.
        if(GameData.friendHorseCheck == false)
        {
                    GameData.FrendInRace = -1;
        }
        
        SceneChanger.ChangeScene(GameData.GetRaceSceneName());
    }



    //*********************************
    // Original Func
    //*********************************

    //レンタル馬・ユーザ情報をリストアップ
    void RentalHorseListUpdate()
    {
        // Both stay null unless GameInfo reports that list as present, so one missing list stops
        // the whole build.
        List<FriendUserData> rentalUserList = null;
        List<UserHorseCard> rentalHorseList = null;

        if(GameData.CheckRentalUserList()){
            rentalUserList = GameData.RentalUserList;
        }
        if(GameData.CheckRentalHorseList()){
            rentalHorseList = GameData.RentalHorseList;
        }

        if ( rentalUserList == null || rentalHorseList == null )
        {
            copy.gameObject.SetActive(false);
            return;
        }

        if (rentalUserList.Count > 0)
        {
            // Slot 0 is left empty: row 0 reuses the template, so only indexes 1 and above get
            // clones.
            DuplicateFriendData[] dp;     //表示用のForm

            dp = new DuplicateFriendData[rentalUserList.Count];
            if (dp == null)
            {
                return;
            }

            //本体にあるレンタルフォーム以外分用意
            for( int i = 1; i < rentalUserList.Count; i++ ){
                dp[i] = new DuplicateFriendData();
                // The spawn position is only temporary. Once the clone is parented, its local
                // position and scale are set again below.
                dp[i].DuplicateFriend = (GameObject)Object.Instantiate(copy, Vector3.right, Quaternion.identity);
                // The parent is set before scale and position so that both values are read
                // relative to the list container.
                dp[i].DuplicateFriend.transform.parent = parent.transform;            //親オブジェクト
                dp[i].DuplicateFriend.transform.localScale = new Vector3(1,1,1);      //ローカルスケール修正    
                // Each clone sits 200 units below the one before it. With the template at y = 100,
                // row 1 lands at -100 and row 2 at -300.
                dp[i].DuplicateFriend.transform.localPosition = new Vector3(0,copy.transform.localPosition.y - (200*i),0);            //ローカルポジション座標修正
            }

            // The category is computed once and passed to every horse bar, since all rows belong
            // to the same race.
            int raceCategory = GetRaceCategory();		// カテゴリータイプ取得	

            for (int i = 0; i < rentalUserList.Count; i++)
            {
                // Rows are filled only while the horse list has an entry at index i. User i is
                // paired with horse i by position.
                if (rentalHorseList.Count <= i)
                {
                    break;
                }

                if (i == 0)
                {
                    FriendAndHorseBar data = copy.gameObject.GetComponent<FriendAndHorseBar>();
                    data.friendDataBar.SetFriendUserData(rentalUserList[i], Friend.FRIEND_SCENE.FRIEND_RACE);
					data.friendDataBar.SetFriendBarPanel(i);
                    // The second argument is fixed at 1 because there is no sort option on this
                    // screen.
                    data.friendHorseBar.SetFriendHorseData(rentalHorseList[i], 1, rentalUserList[i].UserName, raceCategory);      // 並び替えフラグは無いので、引数は1.

                    data.gameObject.SetActive(true);
                    data.friendHorseBar.SetFriendUserData( rentalUserList[i] );
                }
                else
                {
                    FriendAndHorseBar data = dp[i].DuplicateFriend.gameObject.GetComponent<FriendAndHorseBar>();
                    data.friendDataBar.SetFriendUserData(rentalUserList[i], Friend.FRIEND_SCENE.FRIEND_RACE);
                    // i % 2 makes the panel style alternate between rows. Row 0 gets style 0, row
                    // 1 gets 1, row 2 gets 0 again.
                    data.friendDataBar.SetFriendBarPanel(i%2); 
                    data.friendHorseBar.SetFriendHorseData(rentalHorseList[i], 1, rentalUserList[i].UserName, raceCategory);

                    data.gameObject.SetActive(true);
                    data.friendHorseBar.SetFriendUserData( rentalUserList[i] );
                }
            }
        }
        else
        {
            copy.gameObject.SetActive( false );
        }
    }

    //レンタル馬リスト取得リクエストのレスポンス
    private void NotifyRaceUserList( int result, List<FriendUserData> userList, List<UserHorseCard> horseCardList, List<int> abilityList )
    {

        // The flag is cleared on both success and failure, so leaving and re-entering the screen
        // can request again.
        IsRentalConnect = false; // ここでフラグを折る

        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

        // 正常
        if ( result == com.dortedor.protocol.Protocol.RESULT_STS_OK && userList != null && horseCardList != null && gameInfo != null )
        {
            gameInfo.SetRentalUserList(userList);
            gameInfo.SetRentalHorseList(horseCardList);

            // The lists are stored in GameInfo before the rebuild, because RentalHorseListUpdate
            // reads them from there and not from the reply.
            RentalHorseListUpdate();
        }
        // 異常
        else 
        {
            // エラーダイアログを表示

            //ダイアログ情報作成
            CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();

            // ボタン生成
            CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
            buttonOption.Text = "OK";
            // The handler closes the dialog and returns true; the dialog is shown and nothing else
            // happens after the failure.
            buttonOption.OnPushButton += (
            delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
            {
                target.Close();
                
                return true;
            }
            );
            dialogOption.ButtonOptionList.Add(buttonOption);

            // The raw result code is added to the message so the failure can be told apart.
            CommonObject.OpenCommonDialog("通信エラー",
                                        "通信に失敗しました。\n"+
                                        "通信環境の良い場所で再度お試しください。\n"+
                                        "[Error:"+result.ToString()+"(FriendListHorse)]",
                                        dialogOption);
        }
    }

    // カテゴリータイプ取得
    private int GetRaceCategory()
    {
        int category = 1;
        int raceNo = -1;
        // The friend slot index moves the AbilityLv column key. With slot 2, the lookup reads the
        // column two places after AbilityLv, which gives the settings row for that slot.
        int horseNo = GameData.FrendInRace;
        int sexLimited = -1;

        // チームレース
        if (GameData.GetSceneCheck() == (int) GameInfo.SCENE_CHECK.TEAM_RACE)
        {
            int raceManager = -1;
            TeamManagerLimitedTimeTable limitedTable = new TeamManagerLimitedTimeTable();
            // A limited-time team race reads a table loaded from the download path and looks it up
            // by the raw manager ID. A normal team race uses the team manager table at ID - 1.
            if( UserData.OneDayRace == 1 )
            {
                limitedTable.Load("Table/Download/TeamManagerLimitedTime", true );
            }
            
            if( UserData.OneDayRace == 1 )
            {
                raceManager = limitedTable.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey)(TeamManagerLimitedTimeTable.ValueKey.AbilityLv + horseNo));
            }
            else
            {
                raceManager = GameData.TeamData.TeamManager.GetInt(
                                UserData.GetRaceManagerID() - 1,
                                (TeamManagerTable.ValueKey)(TeamManagerTable.ValueKey.AbilityLv + horseNo)
                                );
            }
            
            raceNo = GameData.TeamData.TeamSettings.GetInt(raceManager, TeamSettingsTable.ValueIntKey.RaceDataID);
            sexLimited = GameData.TeamData.TeamSettings.GetInt(raceManager, TeamSettingsTable.ValueIntKey.Sex);
        }
        // ドリームレース
        else if (GameData.GetSceneCheck() == (int) GameInfo.SCENE_CHECK.DR_STUDENT_RACE)
        {           
            // Each dream step spans 7 category rows. Step 1 with category 3 gives row 3 + 1 * 7 =
            // 10.
            int index = (UserData.DreamStepCategory + (UserData.DreamRaceStep * 7));
            int dreamManager = GameData.DreamData.DreamManager.GetInt(
                            index,
                            (DreamManagerTable.ValueKey)(DreamManagerTable.ValueKey.AbilityLv + horseNo)
                            );
                            
            raceNo = GameData.DreamData.DreamSettings.GetInt(dreamManager, DreamSettingsTable.ValueIntKey.RaceDataID);
            sexLimited = GameData.DreamData.DreamSettings.GetInt(dreamManager, DreamSettingsTable.ValueIntKey.Sex);
        }


        // 芝ダート判定
        int crsID = RaceTable.GET_RD_CRS_ID(raceNo);
        int raceCategory = RaceTable.GET_RD_CATEGORY(raceNo);

        // 距離取得と芝ダート判定
        int raceDist = RaceTable.GET_RD_DIST(crsID);
        bool isDirt = !CourseTable.IS_CD_TURF(crsID);

        
        // ダート
        if ( isDirt )
        {
            category = CATEGORY_TYPE_DIRT;
        }
        // ディスタフ
        else if ( sexLimited == 1 )
        {
            category = CATEGORY_TYPE_DISTAF;
        }
        // 重賞
        else if ( raceCategory == 1 )
        {
            category = CATEGORY_TYPE_CLASSIC;
        }
        // 距離範囲
        else if ( raceDist < 1400 )
        {
            category = CATEGORY_TYPE_SPRINT;
        }
        else if ( raceDist < 1800 )
        {
            category = CATEGORY_TYPE_MILE;
        }
        else if ( raceDist < 2400 )
        {
            category = CATEGORY_TYPE_MIDOLE;
        }
        else
        {
            category = CATEGORY_TYPE_DISTANCE;
        }

        return category;
    }

    // 性別制限
    private int GetSexLimited()
    {
        // Returns -1, meaning no limit, except in team races. Dream races send -1 even though
        // GetRaceCategory reads a sex value for them.
        int sexLimited = -1;
        int horseNo = GameData.FrendInRace;

        // チームレース
        if (GameData.GetSceneCheck() == (int) GameInfo.SCENE_CHECK.TEAM_RACE)
        {
            int raceManager = -1;
            TeamManagerLimitedTimeTable limitedTable = new TeamManagerLimitedTimeTable();
            if( UserData.OneDayRace == 1 )
            {
                limitedTable.Load("Table/Download/TeamManagerLimitedTime", true );
            }
            
            if( UserData.OneDayRace == 1 )
            {
                raceManager = limitedTable.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey)(TeamManagerLimitedTimeTable.ValueKey.AbilityLv + horseNo));
            }
            else
            {
                raceManager = GameData.TeamData.TeamManager.GetInt(
                                UserData.GetRaceManagerID() - 1,
                                (TeamManagerTable.ValueKey)(TeamManagerTable.ValueKey.AbilityLv + horseNo)
                                );
            }
            
            // This uses the same settings row that GetRaceCategory finds for team races, so both
            // stay in step for the same slot.
            sexLimited = GameData.TeamData.TeamSettings.GetInt(raceManager, TeamSettingsTable.ValueIntKey.Sex);
        }

        return sexLimited;
    }

    // 脚質制限
    private int GetFootLimited()
    {
        // Returns -1 outside team races, and otherwise the Foot column of the slot's team settings
        // row.
        int footLimited = -1;
        int horseNo = GameData.FrendInRace;

        // チームレース
        if (GameData.GetSceneCheck() == (int) GameInfo.SCENE_CHECK.TEAM_RACE)
        {
            int raceManager = -1;
            TeamManagerLimitedTimeTable limitedTable = new TeamManagerLimitedTimeTable();
            if( UserData.OneDayRace == 1 )
            {
                limitedTable.Load("Table/Download/TeamManagerLimitedTime", true );
            }
            
            if( UserData.OneDayRace == 1 )
            {
                raceManager = limitedTable.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey)(TeamManagerLimitedTimeTable.ValueKey.AbilityLv + horseNo));
            }
            else
            {
                raceManager = GameData.TeamData.TeamManager.GetInt(
                                UserData.GetRaceManagerID() - 1,
                                (TeamManagerTable.ValueKey)(TeamManagerTable.ValueKey.AbilityLv + horseNo)
                                );
            }
            
            footLimited = GameData.TeamData.TeamSettings.GetInt(raceManager, TeamSettingsTable.ValueIntKey.Foot);
        }

        return footLimited;
    }

    // 能力制限
    private int GetAbilityLimited()
    {
        // Returns -1 outside team races, and otherwise the Ability column of the slot's team
        // settings row. The row is found the same way as in the other limit helpers.
        int limitedAbility = -1;
        int horseNo = GameData.FrendInRace;

        // チームレース
        if (GameData.GetSceneCheck() == (int) GameInfo.SCENE_CHECK.TEAM_RACE)
        {
            int raceManager = -1;

            TeamManagerLimitedTimeTable limitedTable = new TeamManagerLimitedTimeTable();
            if( UserData.OneDayRace == 1 )
            {
                limitedTable.Load("Table/Download/TeamManagerLimitedTime", true );
            }
            
            if( UserData.OneDayRace == 1 )
            {
                raceManager = limitedTable.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey)(TeamManagerLimitedTimeTable.ValueKey.AbilityLv + horseNo));
            }
            else
            {
                raceManager = GameData.TeamData.TeamManager.GetInt(
                                UserData.GetRaceManagerID() - 1,
                                (TeamManagerTable.ValueKey)(TeamManagerTable.ValueKey.AbilityLv + horseNo)
                                );
            }
            
            limitedAbility = GameData.TeamData.TeamSettings.GetInt(raceManager, TeamSettingsTable.ValueIntKey.Ability);
        }

        return limitedAbility;
    }


}
