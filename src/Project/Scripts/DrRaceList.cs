/*
 * Drives a race-list screen where the player picks horses and spends hearts (stamina) to enter a
 * race. Start clones the shop object, fills the titles, builds the two confirmation dialogs and
 * hooks the heart plate's finish callback. SetProcessing(1) checks the bonus-adjusted heart cost.
 * If enough hearts are held, it spends them and starts the race. Otherwise it opens the use-stock
 * dialog or the buy dialog. Those dialogs, Update's watch on the shop closing and
 * OnFinishHeartGetEff share the dialog flags and ProcessingNo, so a recovered or bought heart
 * leads back into SetProcessing.
 */
using System;
using System.Text;

public class DrRaceList : UnityEngine.MonoBehaviour
{
    GameInfo GameData;
    UserInfo UserData;

    public UnityEngine.GameObject MyObj;
    public UILabel MainTitle;
    public UILabel SubTitle;
    public UnityEngine.GameObject ShopPrefab;
    public UnityEngine.GameObject PurchasObjectoya;
    /// <summary>
    /// Template that Start clones into PurchasObject. The clone, not this template, is what
    /// ShowShop toggles and what Update polls.
    /// </summary>
    public UnityEngine.GameObject PurchasObjectcopy;
    UnityEngine.GameObject PurchasObject;

    public RaceListDuplicate RaceListData;

    public UnityEngine.GameObject BlackBackPrefab;

    /// <summary>
    /// Both dialogs are created once by their Setup methods and parented under HeartEff, so
    /// HeartEff must be assigned in the scene.
    /// </summary>
    RaceUseConfirmationDialog raceUseConfirmationDialog = null;
    RaceBuyConfirmationDialog raceBuyConfirmationDialog = null;

    /// <summary>
    /// Local position given to both confirmation dialogs under HeartEff.
    /// </summary>
    readonly UnityEngine.Vector3 DialogPosition = new UnityEngine.Vector3(0.0f, 0.0f, -50.0f);

    private bool DialogFlag_IsShowShopPrefab = false;   // ショップダイアログを表示したときのフラグです。
    private bool DialogFlag_IsClickUseHeartButton = false;  // ハートを使ったときのフラグです。
    private bool DialogFlag_DuringTheTransition = false;    // ダイアログの遷移中を意味します。
    /// <summary>
    /// SetProcessing handles 0 (leave to DreamRace) and 1 (enter race). The value is stored so that
    /// the heart-recovery paths can retry the same action later.
    /// </summary>
    private int ProcessingNo = 0;      // 手数が無い場合どういう処理をするかを指定します。

    public UserInfoDraw HeartEff;

    public UISprite SpriteBG;

    // Use this for initialization
    void Start()
    {
        try
        {
            if (SpriteBG != null)
            {
                SpriteBG.spriteName = "020010002";
            }

            GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
            UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

            PurchasObject = new UnityEngine.GameObject();
            // The clone is placed under PurchasObjectoya with unit scale and local z -10. It stays
            // hidden until the buy dialog's Yes path calls ShowShop(true).
            PurchasObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(PurchasObjectcopy, UnityEngine.Vector3.right, UnityEngine.Quaternion.identity);
            PurchasObject.transform.parent = PurchasObjectoya.transform;
            PurchasObject.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            PurchasObject.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, -10.0f);
            PurchasObject.SetActive(false);

            // The record ID is category + step * 7, for example category 2 and step 3 give 23.
            // SetProcessing and GetConsumptionHeartCount use the same formula to find the race.
            SubTitle.text = GameData.DreamData.DreamManager.GetString(UserData.DreamStepCategory + (UserData.DreamRaceStep * 7));

            if (MainTitle != null)
            {
                MainTitle.text = DreamRace.GetDreamRaceName(UserData.DreamRaceStep);
            }

            // Both dialog setups read HeartEff.transform. A missing HeartEff throws there and is
            // reported by the catch below, and the remaining setup steps are skipped.
            SetupRaceUseConfirmationDialog();
            SetupRaceBuyConfirmationDialog();
            SetupHeartPlate();

            if (CommonObject.IsOpenFade())
            {
                CommonObject.BlackIn();
            }

            GRSPSoundPlayer.PlayBGM(GRSPSoundPlayer.BGM.GSP_DREAMRACE, 100);
        }
        catch (System.Exception ex)
        {
            Assertion.AssertMessage(false, "DrRace.cs Start Exception:" + ex.Message);
        }
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            // Closing the purchase clone also hides ShopPrefab. The next check then depends on
            // ShopPrefab being inactive.
            if (PurchasObject.activeSelf == false && ShopPrefab.activeSelf == true) ShopPrefab.SetActive(false);

            // Runs once after a shop visit opened from the buy dialog, because the flag is cleared
            // at once. Example: cost 3, hearts 1, stock 2 gives 2 <= 2, so the use dialog opens;
            // with stock 1 the buy dialog opens again. With enough hearts nothing opens, and the
            // player must press the race button again.
            if (DialogFlag_IsShowShopPrefab == true && ShopPrefab.activeSelf == false)
            {
                DialogFlag_IsShowShopPrefab = false;

                int nowHeart = GetHeartCount();
                int nowHeartStock = GetHeartStockCount();
                int reqHeart = GetConsumptionHeartCount();

                if (nowHeart < reqHeart)
                {
                    if (reqHeart - nowHeart <= nowHeartStock)
                    {
                        // 回復できる場合はハート回復ダイアログを開く
                        ShowBlackBack(true);
                        ShowRaceUseConfirmationDialog(true);
                    }
                    else
                    {
                        // 回復できない場合は購入を勧める確認ダイアログを開く
                        ShowBlackBack(true);
                        ShowRaceBuyConfirmationDialog(true);
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Assertion.AssertMessage(false, "DrRace.cs Update Exception:" + ex.Message);
        }
    }

    void CheckFrendHorse()
    {

        NextHorceBox();
    }

    void FriendPopUp()
    {
        int nowRacenum = 0;
        // Counts the filled selection slots; null entries are empty slots.
        for (int i = 0; i < GameData.SelectingHorseCard.Count; i++)
        {
            if ((GameData.SelectingHorseCard)[i] != null)
            {
                nowRacenum++;
            }
        }

        CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
        {
            CommonDialogController.DialogButtonOption AllButtonOption = new CommonDialogController.DialogButtonOption();
            AllButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NORMAL;
            // Example: max 5 and 4 filled without a friend horse disables the own-horse button,
            // leaving the last slot for the friend horse. The callback below checks ButtonDisable
            // again, so pressing the disabled button neither closes the dialog nor changes scene.
            if(GameData.friendHorseCheck == false && GameData.GetRaceMaxCount() - 1 == nowRacenum) AllButtonOption.ButtonDisable = true;
            AllButtonOption.Text = "所有馬";
            AllButtonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
            {
                if (AllButtonOption.ButtonDisable == false)
                {
                    target.Close();
                    NextHorceBox();
                }

                return true;
            };

            dialogOption.ButtonOptionList.Add(AllButtonOption);
        }


        CommonDialogController.DialogButtonOption FrendHorseButtonOption = new CommonDialogController.DialogButtonOption();
        FrendHorseButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NORMAL;
        FrendHorseButtonOption.Text = "フレンド馬";
        FrendHorseButtonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            NextFrendHorse();
            return true;
        };

        dialogOption.ButtonOptionList.Add(FrendHorseButtonOption);

        {
            CommonDialogController.DialogButtonOption BottomButtonOption = new CommonDialogController.DialogButtonOption();
            BottomButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
            BottomButtonOption.Text = "閉じる";
            BottomButtonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
            {
                target.Close();
                return true;
            };

            dialogOption.BottomButtonOption = BottomButtonOption;
        }

        CommonObject.OpenCommonDialog("選択",
            "レースに出走させる馬を\n選択してください。\nフレンド馬は1頭の登録が\n必要になります。",
            dialogOption);
    }

    void closesFrendHorse()
    {

    }

    void NextHorceBox()
    {
        if (GameData.friendHorseCheck == false)
        {
            // Without the friend-horse check, -1 records that no friend horse is in the race.
            GameData.FrendInRace = -1;
        }
        // MyHorseInRace indexes SelectingHorseCard and courseDist and offsets the value key, so it
        // must be a valid slot index here.
        if (GameData.SelectingHorseCard[GameData.MyHorseInRace] != null)
        {
            GameData.SelectingHorseCard[GameData.MyHorseInRace].IsTeamRaceOrDreamRace = false;
        }

        GameData.SetRaceGroupDist(RaceListData.courseDist[GameData.MyHorseInRace]);

        // The value key is 2 + slot, so slot 0 reads key 2. The same base offset is used with
        // Racenum in SetProcessing.
        GameData.CheckCardRaceData = GameData.DreamData.DreamManager.GetInt(UserData.GetRaceManagerID(), (DreamManagerTable.ValueKey)(2 + GameData.MyHorseInRace));
        SceneChanger.ChangeScene("RaceHorseList");
    }

    void NextFrendHorse()
    {
        // -1 marks that the next pick comes from the friend list rather than an own-horse slot.
        GameData.MyHorseInRace = -1;
        SceneChanger.ChangeScene("FriendListHorse");
    }



    void NextRace()
    {
        // 次のシーンに行く
        SetProcessing(1);
    }

    void BackScene()
    {
        GameData.CleanRaceData();
        UserData.ClearCardListRaceData();
        UserData.RemunerationStorage.Clear();
        UserData.Set_Get_Remuneration_check_Data(false);

        SceneChanger.ChangeScene("DreamRace");
    }

    bool IsClickedGoRace = false;
    void SetProcessing(int No)
    {
        // Set after a successful entry, so later calls from dialogs or effects cannot spend hearts
        // twice or change scene again.
        if (IsClickedGoRace)
        {
            return;
        }

        ProcessingNo = No;

        if (No == 0)
        {
            // The scene change is requested before the race state is cleared. Both happen in this
            // same call.
            SceneChanger.ChangeScene("DreamRace");
            UserData.SetUnderAdvanceRace(-1); // 何かのシーンから渡ってきた動作途中でのレースを解除
            GameData.CleanRaceData();
            UserData.RemunerationStorage.Clear();
            UserData.Set_Get_Remuneration_check_Data(false);

            UserData.ClearCardListRaceData();
            return;
        }
        else if (No == 1)
        {
            // The race manager ID must lie in 0 to 49; otherwise the call asserts and does
            // nothing.
            if (null == GameData || UserData.GetRaceManagerID() < 0 || 50 <= UserData.GetRaceManagerID())
            {
                Assertion.Assert(false); return;
            }

            int recordID = UserData.DreamStepCategory + (UserData.DreamRaceStep * 7);
            int raceID = GameData.DreamData.DreamManager.GetInt(recordID, (DreamManagerTable.ValueKey)(2 + GameData.Racenum)); // レースID

            int useStamina = 1;
            if (GameData != null)
            {
                useStamina = GameData.GetUseStamina(raceID);
            }

            //消費体力もボーナスの対象になるのを忘れない
            int useStaminaWithBonus = UserData.ApplyStaminaBonus(useStamina);

            if (UserData.StaminaCheck(useStaminaWithBonus) == true)
            { //体力の最大値より少なかったら
                // SetEntryHorseCard reads UnderAdvanceRace, so it runs before that value is set on
                // the next lines.
                SetEntryHorseCard();

                UserData.SetUnderAdvanceRace(GameData.GetSceneCheck());

                GameData.SetRaceDataID(raceID);
                // 体力を減らす
                UserData.RaceEntryStamina(useStaminaWithBonus);

                // Blocks OnFinishHeartGetEff from calling SetProcessing again while the race
                // transition runs.
                DialogFlag_DuringTheTransition = true;
                // レースを押した時の動作
                RaceListData.SetHaertEff();
                IsClickedGoRace = true;
                // Debug builds show the force-victory display instead of saving and playing the
                // heart-lost effect.
                if (UnityEngine.Debug.isDebugBuild)
                {
                    if (SingletonMonoBehaviour<CommonObject>.Instance != null)
                    {
                        GameInfo game = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                        if (game != null)
                        {
                            game.DispForceVictory(true, "Candidacy");
                        }
                    }
                }
                else
                {
                    CommonObject.Save();
                    HeartEff.HeartLostEffDelegateSet("Candidacy");
                    HeartEff.GoRaceHeartLostEff();
                }
            }
            else
            {
                ShowBlackBack(true);
                // Example: cost 4, hearts 1, stock 3 gives a deficit of 3 <= 3, so the use-stock
                // dialog opens; with stock 2 the buy dialog opens.
                if (useStaminaWithBonus - UserData.Stamina <= UserData.Item_Stamina)
                {
                    ShowRaceUseConfirmationDialog(true);
                }
                else
                {
                    ShowRaceBuyConfirmationDialog(true);
                }
            }
        }
    }

    void SetEntryHorseCard()
    {
        if (UserData.UnderAdvanceRace == -1)
        {
            // Copies every selected slot, nulls included, only when no race is already in
            // progress; a resumed race keeps its entry list.
            for (int expeditionNo = 0; expeditionNo < GameData.SelectingHorseCard.Count; ++expeditionNo)
            {
                GameData.EntryHorseCard.Add(GameData.SelectingHorseCard[expeditionNo]);
            }
        }
    }


    void HomeBack()
    {
        // An in-progress race keeps its data and returns home. Otherwise the race state is cleared
        // as in BackScene.
        if (UserData.UnderAdvanceRace != -1)
        {
            SceneChanger.ChangeScene("HomeScreen");
        }
        else
        {
            GameData.CleanRaceData();
            UserData.ClearCardListRaceData();
            UserData.RemunerationStorage.Clear();
            UserData.Set_Get_Remuneration_check_Data(false);

            SceneChanger.ChangeScene("DreamRace");
        }
    }


    void TutorialAnnounce(int tutorial_key)
    {
        CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();

        CommonDialogController.DialogButtonOption ButtonOption = new CommonDialogController.DialogButtonOption();
        ButtonOption.Text = "閉じる";
        ButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        ButtonOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
        {
            target.Close();
            // Completion is recorded only while the tutorial check is on; closing the dialog
            // happens either way.
            if (CommonObject.GetTutorialCheck())
            {
                TutorialController.SetTutorialHelpCompletion(tutorial_key);
            }
            return true;
        };

        dialogOption.ButtonOptionList.Add(ButtonOption);

        CommonObject.OpenTutorialDialog(tutorial_key, 0, true, dialogOption);
    }

    void ShowBlackBack(bool isShow)
    {
        if (BlackBackPrefab != null)
        {
            BlackBackPrefab.gameObject.SetActive(isShow);
        }
    }

    void ShowShop(bool isShow)
    {
        if (PurchasObject != null)
        {
            PurchasObject.SetActive(isShow);
        }
        if (ShopPrefab != null)
        {
            ShopPrefab.SetActive(isShow);
        }
    }

    void ShowRaceUseConfirmationDialog(bool isShow)
    {
        if (raceUseConfirmationDialog != null)
        {
            raceUseConfirmationDialog.Show(isShow);
        }
    }

    void ShowRaceBuyConfirmationDialog(bool isShow)
    {
        if (raceBuyConfirmationDialog != null)
        {
            raceBuyConfirmationDialog.Show(isShow);
        }
    }

    void SetupRaceUseConfirmationDialog()
    {
        // The dialog is instantiated only once, but the handlers below are added on every call. A
        // second call would run each handler twice.
        if (raceUseConfirmationDialog == null)
        {
            raceUseConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceUseConfirmationDialog>("Prefab/GameUI/Dialog/RaceUseConfirmationDialog");

            raceUseConfirmationDialog.transform.parent = HeartEff.transform;
            raceUseConfirmationDialog.transform.localPosition = DialogPosition;
            raceUseConfirmationDialog.transform.localScale = UnityEngine.Vector3.one;
        }

        if (raceUseConfirmationDialog != null)
        {
            raceUseConfirmationDialog.onClickYesButtonDelegate += () =>
            {
                ShowRaceUseConfirmationDialog(false);
            };

            raceUseConfirmationDialog.onClickNoButtonDelegate += () =>
            {
                ShowRaceUseConfirmationDialog(false);
            };

            raceUseConfirmationDialog.onFinishOpenDialogDelegate += () =>
            {
            };

            // Runs after the close animation, so the black back is removed and the chosen action
            // starts only once the dialog is gone.
            raceUseConfirmationDialog.onFinishCloseDialogDelegate += (buttonId) =>
            {
                ShowBlackBack(false);

                switch (buttonId)
                {
                    case RaceUseConfirmationDialog.ButtonID.Yes:
                        RaceUserInfo selfUserInfo = RaceUserInfo.CreateInstance();
                        // The current stamina stock is recorded before any stock is spent below.
                        if (selfUserInfo != null) selfUserInfo.RecordStaminaStock();// 最初に、今あるスタミナを記憶しておく

                        DialogFlag_IsClickUseHeartButton = true;

                        // Example: cost 3 and hearts 1 gives 2, so two stock items become hearts.
                        // A value of 0 or less means hearts already suffice, and the entry is
                        // retried at once.
                        int needHeartCount = GetConsumptionHeartCount() - GetHeartCount();
                        if (0 < needHeartCount)
                        {
                            // The retry is left to OnFinishHeartGetEff, which acts because
                            // DialogFlag_IsClickUseHeartButton was just set.
                            UseHeartStock(needHeartCount);
                        }
                        else
                        {
                            SetProcessing(ProcessingNo);
                        }
                        break;
                    case RaceUseConfirmationDialog.ButtonID.No:
                        break;
                }
            };
        }
    }

    void SetupRaceBuyConfirmationDialog()
    {
        if (raceBuyConfirmationDialog == null)
        {
            raceBuyConfirmationDialog = GameObjectUtility.InstantiateWithComponent<RaceBuyConfirmationDialog>("Prefab/GameUI/Dialog/RaceBuyConfirmationDialog");

            raceBuyConfirmationDialog.transform.parent = HeartEff.transform;
            raceBuyConfirmationDialog.transform.localPosition = DialogPosition;
            raceBuyConfirmationDialog.transform.localScale = UnityEngine.Vector3.one;
        }

        if (raceBuyConfirmationDialog != null)
        {
            raceBuyConfirmationDialog.onClickYesButtonDelegate += () =>
            {
                ShowRaceBuyConfirmationDialog(false);
            };

            raceBuyConfirmationDialog.onClickNoButtonDelegate += () =>
            {
                ShowRaceBuyConfirmationDialog(false);
            };

            raceBuyConfirmationDialog.onFinishCloseDialogDelegate += (buttonId) =>
            {
                ShowBlackBack(false);

                switch (buttonId)
                {
                    case RaceBuyConfirmationDialog.ButtonID.Yes:
                        // Makes Update re-check the hearts once the shop closes.
                        DialogFlag_IsShowShopPrefab = true;
                        ShowShop(true);
                        break;
                    case RaceBuyConfirmationDialog.ButtonID.No:
                        break;
                }
            };
        }
    }

    void SetupHeartPlate()
    {
        if (HeartEff != null)
        {
            // After the heart-get effect ends, OnFinishHeartGetEff may re-enter SetProcessing.
            HeartEff.AddDelegate_OnFinishHeartGetEff(OnFinishHeartGetEff);
        }
    }

    /// <summary>
    /// Returns 0 when no user data is loaded.
    /// </summary>
    int GetHeartCount()
    {
        int heartCount = 0;
        if (UserData != null)
        {
            heartCount = UserData.Stamina;
        }
        return heartCount;
    }

    /// <summary>
    /// Returns 0 when no user data is loaded, so the stock comparisons in Update treat the player
    /// as having none.
    /// </summary>
    int GetHeartStockCount()
    {
        int heartStockCount = 0;
        if (UserData != null)
        {
            heartStockCount = UserData.Item_Stamina;
        }
        return heartStockCount;
    }

    /// <summary>
    /// Uses the same lookup and bonus as SetProcessing(1), so the dialog decisions match the real
    /// cost. The cost stays 1 when user data is missing; with user data but no game data, the bonus
    /// is applied to 1.
    /// </summary>
    int GetConsumptionHeartCount()
    {
        // レースを押した時に消費するハート数を返す。
        int consumeStamina = 1;
        if (UserData != null)
        {
            // 消費体力取得
            int useStamina = 1;
            if (GameData != null)
            {
                int recordID = UserData.DreamStepCategory + (UserData.DreamRaceStep * 7);
                int raceID = GameData.DreamData.DreamManager.GetInt(recordID, (DreamManagerTable.ValueKey)(2 + GameData.Racenum)); // レースID
                useStamina = GameData.GetUseStamina(raceID);
            }

            //消費体力もボーナスの対象になるのを忘れない
            consumeStamina = UserData.ApplyStaminaBonus(useStamina);
        }

        return consumeStamina;
    }

    void UseHeart(int count)
    {
        if (UserData != null)
        {
            UserData.RaceEntryStamina(count);
        }
    }

    /// <summary>
    /// Moves count items from stock into hearts: the stock drops by count and the hearts recover by
    /// count.
    /// </summary>
    void UseHeartStock(int count)
    {
        if (UserData != null)
        {
            UserData.StaminaMedicineAdd(-count);
            UserData.RecoverStamina(count);
        }
    }

    void OnStartHeartGetEff()
    {
        // Once hearts cover the cost, any open confirmation dialog is hidden. Both dialog fields
        // are read directly, so both Setup methods must have run.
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

    void OnFinishHeartGetEff()
    {
        // ハート取得エフェクトが終了したらすぐにシーンを変更する

        if (DialogFlag_DuringTheTransition == false && DialogFlag_IsClickUseHeartButton == true)
        {
            SetProcessing(ProcessingNo);
        }
    }
}
