/*
 * Drives the race-list screen where the player starts the next race of the current race manager,
 * picks an owned or friend horse, or backs out. Start reads the shared game and user data, sets
 * the subtitle from either the limited-time table or the team-manager table, and builds the hidden
 * shop object and both stamina dialogs. NextRace charges the stamina cost or, when stamina is
 * short, opens a dialog that either spends stock items or sends the player to the shop. Update
 * watches for the shop closing and re-offers the right dialog. Dialog callbacks and the heart
 * effect callback share flags that decide when NextRace runs again.
 */
using UnityEngine;

public class TeRaceList : MonoBehaviour
{
    //部品データなど
    private GameInfo GameData;
    private UserInfo UserData;

    public GameObject MyObj;
    public GameObject cloneinstallation;
    public GameObject ShopPrefab;
    public GameObject PurchasObjectoya;
    public GameObject PurchasObjectcopy;
    private GameObject PurchasObject;

    // コピー元のレーステーブル
    public RaceListDuplicate RaceListData;

    // フレンド二頭登録ポップアップ
    public GameObject FriendPop;

    // サブタイトル
    public UILabel Subtitle;
    private RaceListDuplicate DistData;
    // behindBlackBack 対応
    public GameObject BlackBackPrefab = null;
    /// <summary>
    /// Created once in Start and reused. The use dialog spends stocked stamina items, and the buy
    /// dialog opens the shop.
    /// </summary>
    private RaceUseConfirmationDialog raceUseConfirmationDialog = null;
    private RaceBuyConfirmationDialog raceBuyConfirmationDialog = null;
    /// <summary>
    /// Set when the shop is opened from the buy dialog. Update clears it once the shop window is
    /// gone and checks stamina again.
    /// </summary>
    private bool DialogFlag_IsShowShopPrefab = false;
    /// <summary>
    /// Set when the player accepts spending stocked items. OnFinishHeartGetEff then starts the
    /// race.
    /// </summary>
    private bool DialogFlag_IsClickUseHeartButton = false;
    /// <summary>
    /// Set once a race entry has gone through, so a later heart effect callback does not call
    /// NextRace a second time.
    /// </summary>
    private bool DialogFlag_DuringTheTransition = false;
    // ダイアログ位置情報
    private readonly Vector3 DialogPosition = new Vector3(0.0f, 0.0f, -50.0f);
    public UserInfoDraw HeartEff;

    /// <summary>
    /// Set after a successful entry. Repeated presses of the go-race button then return early.
    /// </summary>
    private bool IsClickedGoRace = false;

    private static CommonDialogController.DialogButtonOption.NotifyPushButton rf;
    private static RaceUseConfirmationDialog.OnFinishOpenDialogDelegate rg;

    /// <summary>
    /// Loaded only for one-day races (OneDayRace == 1). In that mode the manager ID indexes this
    /// table directly, while the regular team-manager table is indexed with ID - 1.
    /// </summary>
    private TeamManagerLimitedTimeTable TeamMLM = new TeamManagerLimitedTimeTable();

    void Start()
    {
        GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

        //表示するチームの画像・名前を更新

        GameData.CheckCardRaceData = 0;
        FriendPop.SetActive(false);

        if(UserData.OneDayRace == 1)
        {
            // The limited-time table must be loaded before any GetString or GetInt call. NextRace,
            // NextHorceCategory and GetConsumptionHeartCount all read from it in this mode.
            TeamMLM.Load("Table/Download/TeamManagerLimitedTime", true);
            Subtitle.text = TeamMLM.GetString(UserData.GetRaceManagerID());
        }
        else
        {
            Subtitle.text = GameData.TeamData.TeamManager.GetString(UserData.GetRaceManagerID() - 1);
        }


        PurchasObject = new GameObject();
        // The shop object is instantiated from PurchasObjectcopy and parented under
        // PurchasObjectoya. It sits at local z -10 and stays hidden until ShowShop(true). The new
        // GameObject on the previous line is replaced here.
        PurchasObject = (GameObject)Instantiate(PurchasObjectcopy, Vector3.right, Quaternion.identity);
        PurchasObject.transform.parent = PurchasObjectoya.transform;
        PurchasObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        PurchasObject.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        PurchasObject.SetActive(false);
        // Dialog setup must run here in Start. It subscribes the callbacks with +=, so calling it
        // again would add a second set of handlers.
        SetupRaceUseConfirmationDialog();
        SetupRaceBuyConfirmationDialog();
        SetupHeartPlate();

        if (GameData != null)
        {
            GameData.CleanRentalUserList();
            GameData.CleanRentalHorseList();
            GameData.CleanRentalAbilityList();
        }
    }

    void Update()
    {
        // behind BlackBack 対応
        // ショップが開いていないのにウィンドウが開いている
        // ※ 別UIから飛んできて、直接閉じられた場合
        if (!PurchasObject.activeSelf && ShopPrefab.activeSelf)
        {
            ShopPrefab.SetActive(false);
        }
        // Runs only on the first frame after the shop closes. It re-checks stamina against the
        // cost of the current race and shows the matching dialog if the player is still short.
        if (DialogFlag_IsShowShopPrefab && !ShopPrefab.activeSelf)
        {
            DialogFlag_IsShowShopPrefab = false;
            int heartCount = GetHeartCount();
            int heartStockCount = GetHeartStockCount();
            int consumptionHeartCount = GetConsumptionHeartCount();
            if (heartCount < consumptionHeartCount)
            {
                // Example: stamina 2, cost 5, stock 4. The shortfall of 3 is at most 4, so the use
                // dialog opens. With stock 1 the buy dialog opens instead. If stamina already
                // covers the cost, no dialog opens.
                if ((consumptionHeartCount - heartCount) <= heartStockCount)
                {
                    ShowBlackBack(true);
                    ShowRaceUseConfirmationDialog(true);
                }
                else
                {
                    ShowBlackBack(true);
                    ShowRaceBuyConfirmationDialog(true);
                }
            }
        }
    }

    //次の馬一覧
    private void NextRace()
    {
        // ボタンを複数回押せなくする
        if(IsClickedGoRace) 
        {
            return;
        }
        int RaceDate = 0;
        // Cost defaults to 1 when GameData is null. Otherwise it comes from the race ID stored in
        // column RaceData1 + Racenum of the manager's row.
        int Sta = 1;

        //コピー元のレーステーブルを参照しスタミナ消費数を計算
        if (GameData != null)
        {
            if (UserData.OneDayRace == 1)
            {
                RaceDate = TeamMLM.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey.RaceData1 + GameData.Racenum));
            }
            else
            {
                RaceDate = GameData.TeamData.TeamManager.GetInt(UserData.GetRaceManagerID() - 1, (TeamManagerTable.ValueKey.RaceData1 + GameData.Racenum));
            }
            Sta = GameData.GetUseStamina(RaceDate);
        }       
        // The bonus-adjusted cost Sta2 is the amount checked and charged. GetConsumptionHeartCount
        // repeats this same calculation for the dialogs.
        int Sta2 = UserData.ApplyStaminaBonus(Sta);
        if (UserData.StaminaCheck(Sta2))
        {
            // Runs before SetUnderAdvanceRace, so the UnderAdvanceRace check inside it sees the
            // value from before this entry.
            SetEntryHorseCard();

            UserData.SetUnderAdvanceRace(GameData.GetSceneCheck());

            GameData.SetRaceDataID(RaceDate);

            UserData.RaceEntryStamina(Sta2);

            DialogFlag_DuringTheTransition = true;
            RaceListData.SetHaertEff();
            IsClickedGoRace = true;

            // In debug builds the force-victory display is shown in place of the save and the
            // heart-lost effect.
            if (Debug.isDebugBuild)
            {
                if (SingletonMonoBehaviour<CommonObject>.Instance != null)
                {
                    GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                    if (gameInfo != null)
                    {
                        gameInfo.DispForceVictory(true, "Candidacy");
                    }
                }
            }
            else
            {
                //メモリ上のレンタルデータを削除
                GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                if (gameInfo != null)
                {
                    gameInfo.CleanRentalUserList();
                    gameInfo.CleanRentalHorseList();
                    gameInfo.CleanRentalAbilityList();
                }

                // Rental lists are cleared before saving. The heart-lost effect is then played
                // with the "Candidacy" label.
                CommonObject.Save();

                HeartEff.HeartLostEffDelegateSet("Candidacy");
                HeartEff.GoRaceHeartLostEff();
            }
        }
        else
        {
            // ボタンを押せないとき支給ダイアログを開く
            ShowBlackBack(true);
            // Same rule as in Update: if stocked items can cover the missing stamina, the use
            // dialog opens. Otherwise the buy dialog opens.
            if ((Sta2 - UserData.Stamina) <= UserData.Item_Stamina)
            {
                ShowRaceUseConfirmationDialog(true);
            }
            else
            {
                ShowRaceBuyConfirmationDialog(true);
            }
        }
    }

    //フレンド馬を既に登録しているか
    private void CheckFrendHorse()
    {
        if (GameData.FrendInRace != GameData.MyHorseInRace)
        {
            NextHorceCategory();
        }
        else
        {
            FriendPopUp();
        }
    }

    private void FriendPopUp()
    {
        // CommonDialogで表示
        int cnt = 0;
        CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();

        {
            CommonDialogController.DialogButtonOption Button = new CommonDialogController.DialogButtonOption();
            Button.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NORMAL;

            // 選択できる馬の列を取得する
            for (int i = 0; i < GameData.SelectingHorseCard.Count; i++)
            {
                if (GameData.SelectingHorseCard[i] != null)
                {
                    ++cnt;
                }
            }

            // 選択できる馬の列にアイテムを付けるので、-1する
            if ((GameData.friendHorseCheck == false) && (GameData.GetRaceMaxCount() - 1 == cnt))
            {
                Button.ButtonDisable = true;
            }
            Button.Text = "所有馬";
            Button.OnPushButton += (target, opt) =>
            {
                // The handler checks ButtonDisable itself. A press on the disabled button returns
                // true without closing the dialog or changing scene.
                if (!Button.ButtonDisable)
                {
                    target.Close();
                    NextHorceCategory();
                }
                return true;
            };
            dialogOption.ButtonOptionList.Add(Button);
        }
        CommonDialogController.DialogButtonOption Button2 = new CommonDialogController.DialogButtonOption();
        Button2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NORMAL;
        Button2.Text = "フレンド馬";
        Button2.OnPushButton += (target, opt) =>
        {
            target.Close();
            NextFrendHorse();

            return true;
        };
        dialogOption.ButtonOptionList.Add(Button2);

        CommonDialogController.DialogButtonOption bottomButtonOption = new CommonDialogController.DialogButtonOption();
        bottomButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        bottomButtonOption.Text = "閉じる";

        bottomButtonOption.OnPushButton += (target, opt) =>
        {
            target.Close();

            return true;
        };

        dialogOption.BottomButtonOption = bottomButtonOption;
        CommonObject.OpenCommonDialog("レースに出走させる馬を\n選択してください。\nフレンド馬は1頭の登録が\n必要になります。", dialogOption);
    }
    //無理やり手作りダイアログを消す
    private void closesFrendHorse()
    {

        FriendPop.SetActive(false);
    }


    //レース情報を馬リストシーンに伝達し、シーン移動を行う
    private void NextHorceCategory()
    {
        // Without a registered friend horse, the friend slot is reset to -1 so it matches no slot
        // index.
        if (GameData.friendHorseCheck == false)
        {
            GameData.FrendInRace = -1;
        }

        // 前回選択しておいた仕様を下げる
        if(GameData.SelectingHorseCard[GameData.MyHorseInRace] != null)
        {
            GameData.SelectingHorseCard[GameData.MyHorseInRace].IsTeamRaceOrDreamRace = false;
        }


        GameData.SetRaceGroupDist(RaceListData.courseDist[GameData.MyHorseInRace]);
        if (UserData.OneDayRace == 1)
        {
            // The race ID for the chosen slot is taken from column RaceData1 + MyHorseInRace. The
            // horse-list scene uses it to check cards against this race.
            GameData.CheckCardRaceData = TeamMLM.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey.RaceData1 + GameData.MyHorseInRace));
        }
        else
        {
            GameData.CheckCardRaceData = GameData.TeamData.TeamManager.GetInt(UserData.GetRaceManagerID() - 1, (TeamManagerTable.ValueKey.RaceData1 + GameData.MyHorseInRace));
        }
        SceneChanger.ChangeScene("RaceHorseList");
    }

    //レース情報を馬リストシーンに伝達し、シーン移動を行う
    private void NextFrendHorse()
    {

        // -1 marks that the slot being filled is for a friend horse rather than an owned one.
        GameData.MyHorseInRace = -1;

        SceneChanger.ChangeScene("FriendListHorse");
    }

    //戻る時の動作
    private void BackPage()
    {
        // Clears race data, stored rewards and card race data before returning to the race title
        // screen.
        GameData.CleanRaceData();

        UserData.RemunerationStorage.Clear();
        UserData.Set_Get_Remuneration_check_Data(false);
        UserData.ClearCardListRaceData();

        SceneChanger.ChangeScene("TitleRace");

    }

    //エントリーが終わっていたらエントリー馬の表示をする
    private void SetEntryHorseCard()
    {
        // Only when no race is in progress (UnderAdvanceRace == -1), every SelectingHorseCard
        // entry is appended to EntryHorseCard, nulls included. An in-progress race keeps its
        // existing entries.
        if (UserData.UnderAdvanceRace == -1)
        {
            for (int i = 0; i < GameData.SelectingHorseCard.Count; i++)
            {
                GameData.EntryHorseCard.Add(GameData.SelectingHorseCard[i]);
            }
        }
    }

    private void BackButtom()
    {
        // While a race is in progress, the player returns home with race data kept. Otherwise the
        // race data is cleared as in BackPage.
        if (UserData.UnderAdvanceRace != -1)
        {
            SceneChanger.ChangeScene("HomeScreen");
        }
        else
        {
            GameData.CleanRaceData();

            UserData.RemunerationStorage.Clear();
            UserData.Set_Get_Remuneration_check_Data(false);

            UserData.ClearCardListRaceData();

            SceneChanger.ChangeScene("TitleRace");
        }
    }

    #region ダイアログ表示およびイベント処理

    /// <summary>
    /// 黒背景設定
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowBlackBack(bool isShow)
    {
        // These Show helpers do nothing when their target has not been assigned or created.
        if (BlackBackPrefab != null)
        {
            BlackBackPrefab.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// ショップ設定
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowShop(bool isShow)
    {
        // The purchase object and the shop window are toggled together. Update relies on the
        // purchase object's active state to notice when the shop closes.
        if (PurchasObject != null)
        {
            PurchasObject.SetActive(isShow);
        }
        if (ShopPrefab != null)
        {
            ShopPrefab.SetActive(isShow);
        }
    }

    /// <summary>
    /// 消費ダイアログ設定
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowRaceUseConfirmationDialog(bool isShow)
    {
        if (raceUseConfirmationDialog != null)
        {
            raceUseConfirmationDialog.Show(isShow);
        }
    }

    /// <summary>
    /// 回復品購入ダイアログ設定
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowRaceBuyConfirmationDialog(bool isShow)
    {
        if (raceBuyConfirmationDialog != null)
        {
            raceBuyConfirmationDialog.Show(isShow);
        }
    }

    /// <summary>
    /// 消費ダイアログのセットアップ
    /// </summary>
    private void SetupRaceUseConfirmationDialog()
    {
        if (raceUseConfirmationDialog == null)
        {
            // Loaded from a prefab path and parented under the heart display. It sits at local z
            // -50, in front of the shop object at -10.
            raceUseConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceUseConfirmationDialog>("Prefab/GameUI/Dialog/RaceUseConfirmationDialog");
            raceUseConfirmationDialog.transform.parent = HeartEff.transform;
            raceUseConfirmationDialog.transform.localPosition = DialogPosition;
            raceUseConfirmationDialog.transform.localScale = Vector3.one;
        }
        if (raceUseConfirmationDialog != null)
        {
            // Both buttons only start hiding the dialog. The actual choice is handled once closing
            // finishes, in onFinishCloseDialogDelegate.
            raceUseConfirmationDialog.onClickYesButtonDelegate += delegate()
            {
                ShowRaceUseConfirmationDialog(false);
            };
            raceUseConfirmationDialog.onClickNoButtonDelegate += delegate()
            {
                ShowRaceUseConfirmationDialog(false);
            };
            raceUseConfirmationDialog.onFinishOpenDialogDelegate += delegate()
            {
                // ダイアログが開き終わった
            };

            raceUseConfirmationDialog.onFinishCloseDialogDelegate += delegate(RaceUseConfirmationDialog.ButtonID buttonId)
            {
                ShowBlackBack(false);

                switch (buttonId)
                {
                    case RaceUseConfirmationDialog.ButtonID.Yes:
                        // The stamina stock is recorded before any items are used.
                        RaceUserInfo raceInfo = RaceUserInfo.CreateInstance();
                        if (raceInfo != null)
                        {
                            raceInfo.RecordStaminaStock();
                        }

                        DialogFlag_IsClickUseHeartButton = true;
                        // Example: cost 5, stamina 2 gives count 3, so three stocked items are
                        // converted into stamina. If stamina already covers the cost, the race
                        // starts at once. In the first case NextRace is reached through
                        // OnFinishHeartGetEff, which requires the flag set just above.
                        int count = GetConsumptionHeartCount() - GetHeartCount();
                        if (0 < count)
                        {
                            UseHeartStock(count);
                        }
                        else
                        {
                            NextRace();
                        }
                        break;
                    case RaceUseConfirmationDialog.ButtonID.No:
                        // 何もしない
                        break;
                }
            };
        }
    }

    /// <summary>
    /// 回復品購入ダイアログのセットアップ
    /// </summary>
    private void SetupRaceBuyConfirmationDialog()
    {
        if (raceBuyConfirmationDialog == null)
        {
            raceBuyConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceBuyConfirmationDialog>("Prefab/GameUI/Dialog/RaceBuyConfirmationDialog");
            raceBuyConfirmationDialog.transform.parent = HeartEff.transform;
            raceBuyConfirmationDialog.transform.localPosition = DialogPosition;
            raceBuyConfirmationDialog.transform.localScale = Vector3.one;
        }
        if (raceBuyConfirmationDialog != null)
        {
            raceBuyConfirmationDialog.onClickYesButtonDelegate += delegate()
            {
                ShowRaceBuyConfirmationDialog(false);
            };
            raceBuyConfirmationDialog.onClickNoButtonDelegate += delegate()
            {
                ShowRaceBuyConfirmationDialog(false);
            };

            raceBuyConfirmationDialog.onFinishCloseDialogDelegate += delegate(RaceBuyConfirmationDialog.ButtonID buttonId)
            {
                ShowBlackBack(false);

                switch (buttonId)
                {
                    case RaceBuyConfirmationDialog.ButtonID.Yes:
                        // The flag lets Update re-check stamina after the player leaves the shop.
                        DialogFlag_IsShowShopPrefab = true;
                        ShowShop(true);
                        break;
                    case RaceBuyConfirmationDialog.ButtonID.No:
                        // 何もしない
                        break;
                }
            };
        }
    }

    /// <summary>
    /// プレートの初期化
    /// </summary>
    private void SetupHeartPlate()
    {
        if (HeartEff != null)
        {
            // Only the finish callback is registered. It is the path that resumes NextRace after
            // stock items are used.
            HeartEff.AddDelegate_OnFinishHeartGetEff(OnFinishHeartGetEff);
        }
    }

    /// <summary>
    /// 必要数取得（所持分のみ）
    /// </summary>
    /// <returns></returns>
    private int GetHeartCount()
    {
        int count = 0;
        if (UserData != null)
        {
            count = UserData.Stamina;
        }
        return count;
    }

    /// <summary>
    /// StockHeart数
    /// </summary>
    /// <returns></returns>
    private int GetHeartStockCount()
    {
        int count = 0;
        if (UserData != null)
        {
            count = UserData.Item_Stamina;
        }
        return count;
    }

    /// <summary>
    /// 必要数取得（回復品）
    /// </summary>
    /// <returns></returns>
    private int GetConsumptionHeartCount()
    {
        // Returns 1 when UserData is null. When only GameData is null, the base cost 1 still goes
        // through ApplyStaminaBonus.
        int count = 1;
        if (UserData != null)
        {
            int Sta = 1;
            if(GameData != null)
            {
                // Uses the same table and column choice as NextRace, so the dialogs and the entry
                // always agree on the cost.
                int RaceDate = (UserData.OneDayRace == 1) ? TeamMLM.GetInt(UserData.GetRaceManagerID(), (TeamManagerLimitedTimeTable.ValueKey.RaceData1 + GameData.Racenum)) : GameData.TeamData.TeamManager.GetInt(UserData.GetRaceManagerID() - 1, (TeamManagerTable.ValueKey.RaceData1 + GameData.Racenum));
                Sta = GameData.GetUseStamina(RaceDate);
            }
            count = UserData.ApplyStaminaBonus(Sta);
        }
        return count;
    }

    /// <summary>
    /// 必要数消費
    /// </summary>
    /// <returns></returns>
    private void UseHeart(int count)
    {
        if (UserData != null)
        {
            // Charges count stamina through the same entry call NextRace uses.
            UserData.RaceEntryStamina(count);
        }
    }

    /// <summary>
    /// 必要数消費（回復品から消費する）
    /// </summary>
    /// <returns></returns>
    private void UseHeartStock(int count)
    {
        if (UserData != null)
        {
            // Moves count units from the stamina-item stock into stamina. Example: count 3 lowers
            // the stock by 3 and raises stamina by 3.
            UserData.StaminaMedicineAdd(-count);
            UserData.RecoverStamina(count);
        }
    }

    /// <summary>
    /// 獲得演出開始時コールバック
    /// </summary>
    private void OnStartHeartGetEff()
    {
        // Once stamina covers the race cost, any use or buy dialog still open is hidden.
        if (GetConsumptionHeartCount() <= GetHeartCount())
        {
            if (raceUseConfirmationDialog.gameObject.activeSelf)
            {
                ShowRaceUseConfirmationDialog(false);
            }
            if (raceBuyConfirmationDialog.gameObject.activeSelf)
            {
                ShowRaceBuyConfirmationDialog(false);
            }
        }
    }

    /// <summary>
    /// 獲得演出終了時コールバック
    /// </summary>
    private void OnFinishHeartGetEff()
    {
        // Both conditions are needed: the player must have chosen to use stock, and no entry may
        // have gone through yet. This prevents a later heart effect from entering the race twice.
        if (!DialogFlag_DuringTheTransition && DialogFlag_IsClickUseHeartButton)
        {
            NextRace();
        }
    }

    #endregion ダイアログ表示およびイベント処理
}
