/*
 * Shared game helpers and the gift-claim flow, both built on the CommonObject singleton's
 * GameInformation and TargetUserInfo. GameUtility opens the card-box-full dialog, whose buttons
 * write fields on GameInfo and then leave the scene. It also parses a base time, reads card
 * strength through FreeHandy, looks up a card's starting experience and builds a drop texture
 * name. In GiftItem, each reward method picks one present id from a count, a difficulty or a type
 * and stores the caller's callback in static notifyCloseMethod. It then either checks the id's
 * flag character through CheckOneTimeGift or sends the request directly. The server reply lands in
 * NotifyPreItem, which advances the send number, may record the present and show a tutorial
 * dialog, and clears the static flags. Because the callback and flags are static, only one claim
 * can be in flight: a second call before the reply overwrites them.
 */
using System;
using UnityEngine;

/**
 *  汎用的に使われるゲーム内の処理をまとめたもの.
 */
public class GameUtility {
    // グローバル変数
    //------------------------------------------------------

    /**
     *  共通オブジェクトとその情報が存在するか.
     */
    public static bool IsExistCommonInstance () {
        // The singleton can be null before the common object has been created, so callers get
        // false rather than an exception.
        CommonObject    commonObject = SingletonMonoBehaviour <CommonObject>.Instance;
        if (commonObject == null) {
            return false;
        }
        // Both user info and game info must be set. OpenCardOverDialog and SetBaseTime rely on
        // this check before they dereference GameInformation.
        return commonObject.TargetUserInfo != null && commonObject.GameInformation != null;
    } // end IsExistCommonInstance ()

    /**
     *  捨てるか強化をきめるカードBOXがいっぱいダイアログを開く.
     */
    public static bool OpenCardOverDialog (SceneChangeInfo backSceneInfo, bool isNothingCloseButton) {
        // With no shared state the dialog is not opened and false is returned; true only means the
        // dialog was requested.
        if (!IsExistCommonInstance ()) {
            return false;
        }
        // Captured by every button handler below, so the writes happen on this same GameInfo
        // instance when a button is pushed, not when the dialog is built.
        GameInfo     gameInfo = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;

        CommonDialogController.DialogOption    dialogOptionForStrength    = new CommonDialogController.DialogOption ();
        CommonDialogController.DialogButtonOption    dialogButton;

        // ・捨てるボタン
        dialogButton = new CommonDialogController.DialogButtonOption ();
        dialogButton.Text = "すてる";
        // Each handler closes the dialog first, then writes the GameInfo fields and only then
        // leaves the scene, so those values are in place before the next scene starts.
        dialogButton.OnPushButton += ( (target, opt)
        => {
            target.Close ();

            gameInfo.NextHorseBox      = 8;
            // CardSizeOver gets a distinct value per button: 2 for discard, 1 for strengthening, 3
            // for purchase.
            gameInfo.CardSizeOver      = 2;
            // The caller's backSceneInfo is stored on GameInfo, because the dialog itself is gone
            // once the scene changes.
            gameInfo.BackSceneInfo     = backSceneInfo;

            // Discard leaves through Strengthening2.ChangeToDiscard, whereas the other two buttons
            // call SceneChanger.ChangeScene with a scene name.
            Strengthening2.ChangeToDiscard ();

            return true;
        }); // end "dialogButton.OnPushButton"

        dialogOptionForStrength.ButtonOptionList.Add (dialogButton);


        // ・強化へ へ行くボタン
        dialogButton = new CommonDialogController.DialogButtonOption ();
        dialogButton.Text = "強化";
        dialogButton.OnPushButton += ( (target, opt)
        => {
            target.Close ();

            gameInfo.NextHorseBox      = 8;
            gameInfo.CardSizeOver      = 1;
            gameInfo.BackSceneInfo     = backSceneInfo;

            SceneChanger.ChangeScene ("HorseBoxList");

            return true;
        }); // end "dialogButton.OnPushButton"

        dialogOptionForStrength.ButtonOptionList.Add (dialogButton);


        // ・「枠購入」ボタン
        dialogButton = new CommonDialogController.DialogButtonOption ();
        dialogButton.Text = "枠購入";
        dialogButton.OnPushButton += ( (target, opt)
        => {
            target.Close ();

            // The purchase button does not write NextHorseBox, so that field keeps whatever value
            // it already had.
            gameInfo.CardSizeOver      = 3;
            gameInfo.BackSceneInfo     = backSceneInfo;

            SceneChanger.ChangeScene ("shop");

            return true;
        }); // end "dialogButton.OnPushButton"

        dialogOptionForStrength.ButtonOptionList.Add (dialogButton);


        // --- 閉じるボタンをつけるかどうか.
        if ( ! isNothingCloseButton ) {
            dialogButton = new CommonDialogController.DialogButtonOption ();
            dialogButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
            dialogButton.Text = "閉じる";
            dialogButton.OnPushButton += ( (target, opt)
            => {
                target.Close ();

                return true;
            }); // end "dialogButton.OnPushButton"
            // The close button goes into BottomButtonOption, not ButtonOptionList, so it is placed
            // apart from the three choices.
            dialogOptionForStrength.BottomButtonOption = dialogButton;
        }

        // The dialog opens only after all options are built. The method then returns at once, and
        // the button handlers run later.
        CommonObject.OpenCommonDialog ("カードBOXが一杯で\nこれ以上所持できません。",
                                       dialogOptionForStrength );

        return true;
    } // end OpenCardOverDialog ()


    /**
     *  実行時の時刻を登録する.
     */
    public static void SetBaseTime (string time) {
        DateTime    resultTime;

        // Short-circuit order means the string is parsed only when the shared state exists. A
        // string that does not parse leaves BaseTime unchanged, with no error reported.
        if (IsExistCommonInstance () && DateTime.TryParse (time, out resultTime)) {
            SingletonMonoBehaviour <CommonObject>.Instance.GameInformation.BaseTime.Reset (resultTime);
        }
    } // end SetBaseTime ()


    /**
     *  指定したカードからスタミナとパワーを算出.
     */
    public static void GetHorseStrength (UserHorseCard targetCard, out int turf, out int dart) {
        // Both outputs are zeroed first, so the out parameters hold 0 on any path that does not
        // reach the assignments below.
        turf = 0;
        dart = 0;

        FreeHandy.InitData  initData    = new FreeHandy.InitData ();
        if (initData != null) {

            initData.userHorseCard = targetCard;

            FreeHandy           cardData    = new FreeHandy (initData);
            if (cardData != null) {

                // Both values come from one FreeHandy built from the card: getBaseStrength(true)
                // fills turf and getBaseStrength(false) fills dart.
                turf = cardData.getBaseStrength (true);
                dart = cardData.getBaseStrength (false);

            } // end if "cardData"

        } // end if "initData"
    } // end GetHorseStrength ()


    /**
     *  カードの開始時経験値を求める.
     */
    public static int GetCardBaseExp (GameInfo gameInfo, UserHorseCard targetCard) {

        // A null gameInfo or a null card yields 0 instead of a lookup.
        if (gameInfo != null && targetCard != null) {
            int     targetLevel;

            // ※レア度2以下は50レベルまで
            targetLevel = targetCard.Level;
            // Cards of rarity 2 or lower are capped at level 50. For example, Rera 2 at level 65
            // looks up level 50, while Rera 3 at level 65 looks up 65.
            if ( targetCard.Rera <= 2 ) {
                if ( 50 < targetCard.Level ) {
                    targetLevel = 50;
                } // end if
            } // end if

            // The table is keyed by rarity and the possibly capped level.
            return gameInfo.StrangData.StrangBaseExp.GetBaseExp (targetCard.Rera, targetLevel);
        } // end if "gameInfo"

        return 0;
    } // end GetCardBaseExp ()

    public static string GetDropCardTextureName(int rarity, int usefulness)
    {
        // Usefulness 4 overrides rarity entirely.
        if (usefulness == 4)
        {
            return "drop_card_extra";
        }

        // Rarity is zero-padded to two digits: 3 gives "drop_card_03" and 12 gives "drop_card_12".
        return string.Format("drop_card_{0:00}", rarity);
    }

} // end class GameUtility



/**
 *  GiftBoxの受取用.
 */
public class GiftItem {
    // グローバル変数
    //------------------------------------------------------

    public delegate void OnNotifyClose();

    // プレゼントなし
    public static int PRESENT_ID_NON = 0;

    //----------------------------
    // プレゼントID 定義
    //----------------------------
    public  static int PRESENT_ID_001                        = 1;
    /// <summary>
    /// Ids up to 65 are character positions in GameInfo.PresentData, which CheckOneTimeGift reads
    /// to decide whether a present may still be requested.
    /// </summary>
    public  static int PRESENT_ID_002                        = 2;
    // 広告登録キャンペーン
    public  static int PRESENT_ADV_REGISTRATION_1            = 3;
    public  static int PRESENT_ADV_REGISTRATION_2            = 4;
    // ルーレットで1日に１個目
    public  static int PRESENT_ONEDAY_ROULETTE_1             = 5;
    // 記録ランキング
    public  static int PRESENT_RECORD_BOUNS_01               = 6;
    public  static int PRESENT_RECORD_BOUNS_02               = 7;
    public  static int PRESENT_RECORD_BOUNS_03               = 8;
    public  static int PRESENT_RECORD_BOUNS_04               = 9;
    // G1初勝利
    public  static int PRESENT_G1_RACE                       = 10;
    // メンテナンスお詫びプレゼント
    public  static int PRESENT_MAINTENANCE                   = 11;
    // 招待
    public  static int PRESENT_INVITATION_01                 = 12;
    public  static int PRESENT_INVITATION_02                 = 13;
    public  static int PRESENT_INVITATION_03                 = 14;
    public  static int PRESENT_INVITATION_04                 = 15;
    public  static int PRESENT_INVITATION_05                 = 16;
    public  static int PRESENT_INVITATION_06                 = 17;
    // 招待キャンペーン
    public  static int PRESENT_INVITATION_CAMPAIGN           = 18;

    
    // ミッション
    public  static int PRESENT_MISSION_CLEAR_01              = 19;
    public  static int PRESENT_MISSION_CLEAR_02              = 20;
    public  static int PRESENT_MISSION_CLEAR_03              = 21;

    // 所持ウマ娘数
    public  static int PRESENT_HORSE_COMPLETE_01             = 22;
    public  static int PRESENT_HORSE_COMPLETE_02             = 23;
    public  static int PRESENT_HORSE_COMPLETE_03             = 24;
    public  static int PRESENT_HORSE_COMPLETE_04             = 25;
    public  static int PRESENT_HORSE_COMPLETE_05             = 26;
    public  static int PRESENT_HORSE_COMPLETE_06             = 27;
    public  static int PRESENT_HORSE_COMPLETE_07             = 28;
    public  static int PRESENT_HORSE_COMPLETE_08             = 29;

    // 育成ウマ娘完了数
    public  static int PRESENT_HISTORYCLEAR_HORSE_01         = 30;
    public  static int PRESENT_HISTORYCLEAR_HORSE_02         = 31;
    public  static int PRESENT_HISTORYCLEAR_HORSE_03         = 32;
    public  static int PRESENT_HISTORYCLEAR_HORSE_04         = 33;
    public  static int PRESENT_HISTORYCLEAR_HORSE_05         = 34;
    public  static int PRESENT_HISTORYCLEAR_HORSE_06         = 35;
    public  static int PRESENT_HISTORYCLEAR_HORSE_07         = 36;
    public  static int PRESENT_HISTORYCLEAR_HORSE_08         = 37;
    public  static int PRESENT_HISTORYCLEAR_HORSE_09         = 38;
    public  static int PRESENT_HISTORYCLEAR_HORSE_10         = 39;
    public  static int PRESENT_HISTORYCLEAR_HORSE_11         = 40;
    public  static int PRESENT_HISTORYCLEAR_HORSE_12         = 41;
    public  static int PRESENT_HISTORYCLEAR_HORSE_13         = 42;
    public  static int PRESENT_HISTORYCLEAR_HORSE_14         = 43;
    public  static int PRESENT_HISTORYCLEAR_HORSE_15         = 44;
    public  static int PRESENT_HISTORYCLEAR_HORSE_16         = 45;
    public  static int PRESENT_HISTORYCLEAR_HORSE_17         = 46;
    public  static int PRESENT_HISTORYCLEAR_HORSE_18         = 47;
    public  static int PRESENT_HISTORYCLEAR_HORSE_19         = 48;
    public  static int PRESENT_HISTORYCLEAR_HORSE_20         = 49;
    public  static int PRESENT_HISTORYCLEAR_HORSE_21         = 50;
    public  static int PRESENT_HISTORYCLEAR_HORSE_22         = 51;

    // 称号
    public  static int PRESENT_TITLE_CLEAR_01                = 52;
    public  static int PRESENT_TITLE_CLEAR_02                = 53;
    public  static int PRESENT_TITLE_CLEAR_03                = 54;
    public  static int PRESENT_TITLE_CLEAR_04                = 55;
    public  static int PRESENT_TITLE_CLEAR_05                = 56;
    // チーム
    public  static int PRESENT_TEAM_CLEAR_01                 = 57;
    public  static int PRESENT_TEAM_CLEAR_02                 = 58;
    public  static int PRESENT_TEAM_CLEAR_03                 = 59;
    public  static int PRESENT_TEAM_CLEAR_04                 = 60;
    public  static int PRESENT_TEAM_CLEAR_05                 = 61;

    // エリ女
    public  static int PRESENT_DREAM_CLEAR_01                = 62;
    public  static int PRESENT_DREAM_CLEAR_02                = 63;
    public  static int PRESENT_DREAM_CLEAR_03                = 64;
    public  static int PRESENT_DREAM_CLEAR_04                = 65;

    public  static int PRESENT_DATA_MAX                      = 100;

    // 育成ウマ娘完了数
    public  static int PRESENT_HISTORY_CLEAR_STEP2           = 115;


    // リクエスト送信時の排他用
    private static long     RecordSendNo                     = -1;

    //------------------------------------------------------
    // static private
    //------------------------------------------------------
    private static int OneTimeGiftData = -1;
    /// <summary>
    /// TutorialSet holds PRESENT_TITLE_CLEAR_01 or PRESENT_TEAM_CLEAR_01 while a title or team
    /// reward is pending, and -1 otherwise. Together with OneTimeGiftData, it is read by
    /// NotifyPreItem and GiftDiaolg, and both are reset to -1 after each reply.
    /// </summary>
    private static int TutorialSet = -1;

    private static int Giftconnectorcheck = 0;
    
    // 受け取り完了時に呼ばれるメソッド
    protected static OnNotifyClose notifyCloseMethod;

    //------------------------------------------------------
    // private
    //------------------------------------------------------
    void InvitationRequirement()
    {

    }

    //-----------------------------------------------------
    // Public
    //-----------------------------------------------------
    /// <summary>
    /// ミッション報酬
    /// </summary>
    public static void MissionRequirement(int missionId, OnNotifyClose NotifyClose)
    {
        // The callback must be stored before branching, because CheckOneTimeGift and NotifyPreItem
        // read it from the static field rather than from a parameter.
        notifyCloseMethod = NotifyClose;

        GameInfo gameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        // Missions 0, 1 and 2 map to ids 19, 20 and 21; any other id calls the callback at once
        // without a request.
        if (missionId == 0)//1ミッション
        {
            CheckOneTimeGift(GiftItem.PRESENT_MISSION_CLEAR_01);
        }
        else if (missionId == 1)
        {
            CheckOneTimeGift(GiftItem.PRESENT_MISSION_CLEAR_02);
        }
        else if (missionId == 2)
        {
            CheckOneTimeGift(GiftItem.PRESENT_MISSION_CLEAR_03);
        }
        else
        {
            // プレゼントの対象外
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }


    /// <summary>
    /// 保有ウマ娘報酬
    /// </summary>
    public static void HorseCollectionRequirement(OnNotifyClose NotifyClose)
    {
        // Requires the CommonObject instance and its TargetUserInfo to exist; nothing here checks
        // for null.
        UserInfo    userData            = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo;
        GameInfo    gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;

        int hasRera1or2CardNum = 0;

        // Counts every card whose UmaListCard equals 1.
        for (int i = 0; i < userData.CardList.Count; i++ )
        {
            //レア度1と2のカードフラグ
            if (userData.CardList[i].UmaListCard == 1)
            {
                hasRera1or2CardNum++;
            }
        }

        notifyCloseMethod = NotifyClose;

        // Tiers are tested from the highest down, and only the highest tier reached is checked in
        // a call. For example, 45 cards fall to the >= 40 branch, which gives
        // PRESENT_HORSE_COMPLETE_04 (25). Fewer than 10 cards call the callback at once.
        if (hasRera1or2CardNum >= 200)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_08);
        }
        else if (hasRera1or2CardNum >= 150)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_07);
        }
        else if (hasRera1or2CardNum >= 100)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_06);
        }
        else if (hasRera1or2CardNum >= 50)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_05);
        }
        else if (hasRera1or2CardNum >= 40)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_04);
        }
        else if (hasRera1or2CardNum >= 30)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_03);
        }
        else if (hasRera1or2CardNum >= 20)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_02);
        }
        else if (hasRera1or2CardNum >= 10)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HORSE_COMPLETE_01);
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// クリアしたウマ娘報酬
    /// </summary>
    public static void HistoryClearHorseRequirement(OnNotifyClose NotifyClose)
    {
        UserInfo    userData            = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo;
        GameInfo    gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;

        int ClearCard = 0;

        for (int i = 0; i < userData.CardList.Count; i++ )
        {
            //レア度1と2&&育成完了カード
            if (userData.CardList[i].UmaListCard == 1 && userData.CardList[i].HistoryStep > 1)
            {
                ClearCard++;
            }
        }

        notifyCloseMethod = NotifyClose;

        // Thresholds run in steps of 10 from 200 down to 10, then 5 and 1, with the highest match
        // first. For example, 7 cleared cards reach PRESENT_HISTORYCLEAR_HORSE_02 (31), and 0
        // cards call the callback straight away.
        if (ClearCard >= 200)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_22);
        }
        else if (ClearCard >= 190)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_21);
        }
        else if (ClearCard >= 180)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_20);
        }
        else if (ClearCard >= 170)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_19);
        }
        else if (ClearCard >= 160)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_18);
        }
        else if (ClearCard >= 150)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_17);
        }
        else if (ClearCard >= 140)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_16);
        }
        else if (ClearCard >= 130)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_15);
        }
        else if (ClearCard >= 120)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_14);
        }
        else if (ClearCard >= 110)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_13);
        }
        else if (ClearCard >= 100)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_12);
        }
        else if (ClearCard >= 90)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_11);
        }
        else if (ClearCard >= 80)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_10);
        }
        else if (ClearCard >= 70)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_09);
        }
        else if (ClearCard >= 60)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_08);
        }
        else if (ClearCard >= 50)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_07);
        }
        else if (ClearCard >= 40)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_06);
        }
        else if (ClearCard >= 30)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_05);
        }
        else if (ClearCard >= 20)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_04);
        }
        else if (ClearCard >= 10)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_03);
        }
        else if (ClearCard >= 5)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_02);
        }
        else if (ClearCard >= 1)
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_HISTORYCLEAR_HORSE_01);
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// クリアしたウマ娘報酬
    /// </summary>
    public static void HistoryClearStep2(int CardDataStep,int MaxStep, OnNotifyClose NotifyClose)
    {
        // Both flags are cleared, so a successful reply skips the tutorial dialog and
        // NotifyPreItem calls the callback directly.
        notifyCloseMethod = NotifyClose;
        TutorialSet = -1;
        OneTimeGiftData = -1;
        
        // Sent only when CardDataStep is exactly 2 and MaxStep is at least 2. With no PresentData
        // check, each qualifying call sends a new request.
        if (CardDataStep == 2 && MaxStep >= 2)
        {
            GiftItem.connectorData(GiftItem.PRESENT_HISTORY_CLEAR_STEP2);
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// 称号報酬
    /// </summary>
    public static void TitleClearRequirement(int Difficulty,bool FrestCheck, OnNotifyClose NotifyClose)
    {
        notifyCloseMethod = NotifyClose;
        // TutorialSet is set for every difficulty, not just difficulty 0. A successful reply can
        // then show the REWARD_2 tutorial if CheckTutorialHelp allows it.
        TutorialSet = GiftItem.PRESENT_TITLE_CLEAR_01;
        OneTimeGiftData = -1;
        
        // FREST初プレイチェック
        if (FrestCheck == false)
        {
            // Reached only when FrestCheck is false; difficulties 0 to 4 send ids 52 to 56, and
            // anything else calls the callback without sending.
            if (Difficulty == 0)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_01);
            }
            else if (Difficulty == 1)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_02);
            }
            else if (Difficulty == 2)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_03);
            }
            else if (Difficulty == 3)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_04);
            }
            else if (Difficulty == 4)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_05);
            }
            else
            {
                if (notifyCloseMethod != null)
                {
                    notifyCloseMethod();
                }
            }
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// ワンデー報酬
    /// </summary>
    public static void OneDayClearRequirement(int Difficulty,bool FrestCheck, OnNotifyClose NotifyClose)
    {
        // Sends the same TITLE_CLEAR ids as TitleClearRequirement, but with TutorialSet at -1, so
        // a successful reply goes straight to the callback without a tutorial dialog.
        notifyCloseMethod = NotifyClose;
        OneTimeGiftData = -1;
        TutorialSet = -1;
        
        // FREST初プレイチェック
        if (FrestCheck == false)
        {
            if (Difficulty == 0)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_01);
            }
            else if (Difficulty == 1)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_02);
            }
            else if (Difficulty == 2)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_03);
            }
            else if (Difficulty == 3)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_04);
            }
            else if (Difficulty == 4)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TITLE_CLEAR_05);
            }
            else
            {
                if (notifyCloseMethod != null)
                {
                    notifyCloseMethod();
                }
            }
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// チーム報酬
    /// </summary>
    public static void TeamClearRequirement(int Difficulty,bool FrestCheck, OnNotifyClose NotifyClose)
    {
        notifyCloseMethod = NotifyClose;
        // Team rewards send ids 57 to 61. TutorialSet lets a successful reply show the REWARD_3
        // tutorial when CheckTutorialHelp allows it.
        TutorialSet = GiftItem.PRESENT_TEAM_CLEAR_01;
        OneTimeGiftData = -1;
        
        // FREST初プレイチェック
        if (FrestCheck == false)
        {
            if (Difficulty == 0)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TEAM_CLEAR_01);
            }
            else if (Difficulty == 1)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TEAM_CLEAR_02);
            }
            else if (Difficulty == 2)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TEAM_CLEAR_03);
            }
            else if (Difficulty == 3)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TEAM_CLEAR_04);
            }
            else if (Difficulty == 4)
            {
                    GiftItem.connectorData(GiftItem.PRESENT_TEAM_CLEAR_05);
            }
            else
            {
                if (notifyCloseMethod != null)
                {
                    notifyCloseMethod();
                }
            }
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// エリ女報酬
    /// </summary>
    public static void DreamClearRequirement(int ClearType, OnNotifyClose NotifyClose)
    {
        notifyCloseMethod = NotifyClose;
        // This reset is overwritten right away, because CheckOneTimeGift stores the chosen id in
        // OneTimeGiftData.
        OneTimeGiftData = -1;
        TutorialSet = -1;

        // Clear types 0 to 3 map to ids 62 to 65; any other type calls the callback without
        // sending.
        if (ClearType == 0)         // エリート
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_DREAM_CLEAR_01);
        }
        else if (ClearType == 1)    // クラシック
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_DREAM_CLEAR_02);
        }
        else if (ClearType == 2)    // サマー
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_DREAM_CLEAR_03);
        }
        else if (ClearType == 3)    // レディース
        {
            GiftItem.CheckOneTimeGift(GiftItem.PRESENT_DREAM_CLEAR_04);
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }


    //--------------------------------------------
    // static private
    //--------------------------------------------
    /**
     *  サーバ接続用のPresentDataを作成する
     */
    private static void connectorData(int PresentId)
    {
        GameInfo            gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;
        UserInfo            userData            = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo;

        // A send number of exactly 2 is moved to 3 before use; any other value is sent unchanged.
        if ( userData.SendNo == 2 ) {
            userData.SetSendNo (userData.SendNo + 1);
        }

        // With null game info nothing is sent, so NotifyPreItem never runs and the stored callback
        // is not called on this path.
        if (gameData != null)
        {
            ItemBoxConnector Giftconnector = new ItemBoxConnector();
            if (Giftconnector != null)
            {
                // The send number is not advanced here; NotifyPreItem advances it when the reply
                // arrives.
                Giftconnector.SendItemPresentStart(gameData, userData.SendNo, PresentId, NotifyPreItem);
            }
        }
    } // end connectorData ()


    /// <summary>
    /// 受取完了
    /// </summary>
    private static void NotifyPreItem(int result)
    {
        // A non-zero result skips recording and dialogs: it advances the send number and calls the
        // callback. A zero result takes the else branch, which can record the present and show a
        // tutorial.
        if (result != 0)
        {
            // --- 送信NOの更新
            long    sendNo = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo.SendNo;
            sendNo      = sendNo + 1;

            SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo.SetSendNo (sendNo);

            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
        else
        {
            // --- 送信NOの更新
            long    sendNo = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo.SendNo;
            sendNo      = sendNo + 1;
            SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo.SetSendNo (sendNo);

            // ワンタイム処理
            if (OneTimeGiftData != -1)
            {
                // Only one-time rewards reach this call, because only CheckOneTimeGift leaves
                // OneTimeGiftData set. The id is passed to GameInfo.SetPresentData before
                // GiftDiaolg decides whether to show a dialog.
                SingletonMonoBehaviour <CommonObject>.Instance.GameInformation.SetPresentData(OneTimeGiftData);

                // ワンタイム報酬処理
                GiftDiaolg();
            }
            else if (TutorialSet != -1)
            {
                // A title or team reward has no one-time id but may still show its tutorial.
                GiftDiaolg();
            }
            else
            {
                if (notifyCloseMethod != null)
                {
                    notifyCloseMethod();
                }
            }

            // The present-count request goes out after the dialog or callback has been started,
            // with a null completion handler.
            GameInfo            gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;
            ItemBoxConnector    connector           = new ItemBoxConnector ();

            if (connector != null) {
                Debug.Log ("プレゼント数取得開始");
                connector.SendItemBoxRecordNum (gameData, null);
            }
        }

        // Both flags are cleared on either result, after GiftDiaolg has already read them, so the
        // next claim starts with -1.
        OneTimeGiftData = -1;
        TutorialSet = -1;
    }


    /// <summary>
    /// Unlike SendMineGift, this passes NotifyPreItem, so the reply advances SendNo a second time.
    /// It also acts on whatever callback and flags an earlier claim left behind.
    /// </summary>
    public static void SendMineGiftDebug(int PresentId)
    {
        if ( (SingletonMonoBehaviour <CommonObject>.Instance == null)
          || (SingletonMonoBehaviour <CommonObject>.Instance.GameInformation == null)
          || (SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo   ==  null) ) {
            return;
        }

        GameInfo            gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;
        UserInfo            userData            = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo;

        // Blocks a resend only while SendNo has not moved since the last send. For example, after
        // sending with SendNo 5, SendNo becomes 6, so the next call passes.
        if ( RecordSendNo == userData.SendNo ) {
            return;
        }

        ItemBoxConnector connector = new ItemBoxConnector();
        if (connector != null)
        {
            RecordSendNo = userData.SendNo;
            Debug.Log ("GiftItem.cs SendMineGift PresentId:" + PresentId.ToString ());
            connector.SendItemPresentStart(gameData, userData.SendNo, PresentId, NotifyPreItem);
            userData.SetSendNo ( userData.SendNo+1 );
        }
    } // end SendMineGiftDebug ()

    /// <summary>
    /// This does not touch notifyCloseMethod or the flags. It passes a null completion handler, and
    /// it requests the present count right after sending, without waiting for a reply.
    /// </summary>
    public static void SendMineGift(int PresentId)
    {
        if ( (SingletonMonoBehaviour <CommonObject>.Instance == null)
          || (SingletonMonoBehaviour <CommonObject>.Instance.GameInformation == null)
          || (SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo   ==  null) ) {
            return;
        }

        GameInfo            gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;
        UserInfo            userData            = SingletonMonoBehaviour <CommonObject>.Instance.TargetUserInfo;

        if ( RecordSendNo == userData.SendNo ) {
            return;
        }

        ItemBoxConnector connector = new ItemBoxConnector();
        if (connector != null)
        {
            RecordSendNo = userData.SendNo;
            Debug.Log ("GiftItem.cs SendMineGift PresentId:" + PresentId.ToString ());
            connector.SendItemPresentStart(gameData, userData.SendNo, PresentId, null);
            userData.SetSendNo ( userData.SendNo + 1 );

            Debug.Log ("プレゼント数取得開始");
            connector.SendItemBoxRecordNum (gameData, null);
        }
    }


    /// <summary>
    /// 1回のみの報酬
    /// </summary>
    public static void CheckOneTimeGift(int PresentId)
    {
        // ---変数
        GameInfo            gameData            = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;
        // PresentData is read one character per present id. Only '0' at the id's position lets a
        // request go out. For example, with "0010", id 2 reads '1' and only calls the callback.
        string              getPresentDate      = gameData.PresentData;
        char[]              SwitchData          = null;

        if (string.IsNullOrEmpty(getPresentDate))
        {
            Debug.Log("GiftItem.cs gameData.PresentData = null or Empty Error!!");
            //プレゼント対象外
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
            return;
        }

        SwitchData = getPresentDate.ToCharArray();

        // An id outside the string, such as 30 against a 20-character string, calls the callback
        // instead of indexing past the end.
        if (PresentId < 0 || SwitchData.Length <= PresentId)
        {
            Debug.Log("GiftItem.cs Array Index Out Of Bounds Error!!");
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
            return;
        }

        char val = SwitchData[PresentId];
        
        // Stored before the flag check. When no request is sent, it stays set until a later claim
        // method or reply resets it.
        OneTimeGiftData = PresentId;

        if (val == '0')
        {
            connectorData(PresentId);
        }
        else
        {
            //プレゼント対象外
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    //-----------------------------------------
    // Primitive
    //-----------------------------------------
    static void GiftDiaolg()
    {
        // The first matching branch wins. Most checks test OneTimeGiftData, while title and team
        // also need CheckTutorialHelp to return true. Any other id, such as
        // PRESENT_HORSE_COMPLETE_02, calls the callback at once.
        if (OneTimeGiftData == PRESENT_HORSE_COMPLETE_01)
        {
            // Here the callback is deferred to the dialog's close button instead of being called
            // directly.
            TutorialDialog(TutorialController.REWARD_0);
        }
        else if (OneTimeGiftData == PRESENT_HISTORYCLEAR_HORSE_01)
        {
            TutorialDialog(TutorialController.REWARD_1);
        }
        else if (TutorialSet == PRESENT_TITLE_CLEAR_01 && TutorialController.CheckTutorialHelp(TutorialController.REWARD_2))
        {
            TutorialDialog(TutorialController.REWARD_2);
        }
        else if (TutorialSet == PRESENT_TEAM_CLEAR_01 && TutorialController.CheckTutorialHelp(TutorialController.REWARD_3))
        {
            TutorialDialog(TutorialController.REWARD_3);
        }
        else if (OneTimeGiftData == PRESENT_MISSION_CLEAR_01)
        {
            TutorialDialog(TutorialController.REWARD_4);
        }
        else if (OneTimeGiftData == PRESENT_MISSION_CLEAR_02)
        {
            TutorialDialog(TutorialController.REWARD_5);
        }
        else if (OneTimeGiftData == PRESENT_MISSION_CLEAR_03)
        {
            TutorialDialog(TutorialController.REWARD_6);
        }
        else
        {
            if (notifyCloseMethod != null)
            {
                notifyCloseMethod();
            }
        }
    }

    /// <summary>
    /// チュートリアルダイアログ
    /// </summary>
    static void TutorialDialog(int tutorial_key)
    {
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

        CommonDialogController.DialogButtonOption write_buttonOption = new CommonDialogController.DialogButtonOption();
        write_buttonOption.Text = "閉じる";
        write_buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        // The handler reads notifyCloseMethod when the button is pushed. If another claim replaces
        // the callback before the close, the newer callback is the one that runs.
        write_buttonOption.OnPushButton += ( (tar, opt) =>
            {
                tar.Close();
                if (notifyCloseMethod != null)
                {
                    notifyCloseMethod();
                }
                return true;
            });
        option.ButtonOptionList.Add(write_buttonOption);

        // The tutorial is marked complete before the dialog opens, whether or not the player
        // closes it.
        TutorialController.SetTutorialHelpCompletion (tutorial_key);
        CommonObject.OpenTutorialDialog(tutorial_key, 0, false, option);
    } // end TutorialDialog ()
} // end class GiftItem
