/*
 * Runs the race scene's UI as a state machine kept in `status`, one screen at a time. The screens
 * are the race title, the countdown and in-race HUD, replay, photo, result, overall rank, ride
 * grade, level-up, win-five score, retry and shop. Each is loaded as a prefab, usually from a
 * folder picked by screen orientation, parented under `parentObject`, and destroyed when a later
 * step replaces it. `UpdateRace` is called every frame and moves `status` on by millisecond timers
 * or by the race system's current state read through `raceCore`. It returns true on frames where a
 * transition happened. Later steps are driven from outside through SetRaceRideGrade,
 * SetRaceLevelup, ClosePlayerLevelup, SetRaceEnd and CloseRetry. Initialize and the three setters
 * must run first, because the create methods dereference `parentObject`, `raceCore` and
 * `gameInfo`.
 */
using UnityEngine;
using System;

public class CRaceUI {
    //---- const ----
    private const int VIRTUAL_SCREEN_WIDTH  = 720;
    private const int VIRTUAL_SCREEN_HEIGHT = 1280;

    // CRaceUI:process
    private const int ST_RACECARD          = 0;
    private const int ST_WAITING           = 1;
    private const int ST_RACE_TITLE        = 2;
    private const int ST_READY             = 5;
    private const int ST_RACE_START        = 6;
    private const int ST_RACE              = 7;
    private const int ST_RACE_RUN_END      = 8;
    private const int ST_RACE_REPLAY       = 9;
    private const int ST_RACE_PHOTO        = 10;
    private const int ST_RESULT_RANK       = 11;
    private const int ST_RIDE_GRADE        = 12;
    private const int ST_PLAYER_LEVELUP    = 13;

    /// <summary>
    /// Local z of the pause screen under `parentObject`. The shop uses -10 and the retry dialog
    /// -100 under the same parent.
    /// </summary>
    private const float PAUSE_POS_Z               = -20f;
    
    // in Result
    // 結果発表の遷移時間（仮3秒間）
    private const float RESULTALL_FORCE_WAITTIME = 3.0f;
    // 無操作開始は2秒から
    public const float FIXED_DISABLE_TAP_TIME = 2.0f;
    
    // in RaceTitle
    public const float RACE_TITLE_DISP_TIME       = 3000f;  // タイトル表示時間[mS]
    /// <summary>
    /// The countdown loads 3 into `startCountNum` and drops it by one each 1000 ms in `ST_READY`.
    /// The race starts when it reaches 0, so about 3000 ms after the ready state begins.
    /// </summary>
    private const int START_COUNT_DOWN_NUM        = 3;
    /// <summary>
    /// In `ST_RACE_START`, once 500 ms have passed, the start scene is destroyed and `status` moves
    /// to `ST_RACE`.
    /// </summary>
    private const float INVISIBLE_COUNTDOWN_TIME  = 500f;    // カウントダウンフェードアウト[mS]

    //---- class ----
    protected DebugMenuForRaceUI debugMenuItem;

    /// <summary>
    /// Current step of the state machine. Every Set* transition method writes it.
    /// `SetupScreenOrienration` also reads it to decide how to restore a rebuilt HUD.
    /// </summary>
    private int status;
    /// <summary>
    /// Millisecond timer shared by the title, ready and race-start steps. It is reset to 0 at each
    /// timed transition, so leftover time from the last frame is dropped.
    /// </summary>
    private float processTime;
    private GameInfo gameInfo;
    private UserInfo userInfo;
    /// <summary>
    /// Filled on the first `UpdateRace` call. The orientation rebuild at the end of `UpdateRace` is
    /// skipped while this is null.
    /// </summary>
    private UIRoot UIRootObject;
    private GameObject parentObject;
    private CRaceCore raceCore;
    private GameObject Root2DObject;
    private PauseUI pauseUI;
    private RaceTitleController raceTitle;
    private KaeshiumaUI kaeshiumaUI;
    private InRaceUI inRaceUI;
    private ReplayUI replayUI;
    private PhotoUI photoUI;
    private Result result;
    private ResultRankAll resultRankAll;
    private RaceShop shop;
    private RideGrade rideGrade;
    private PlayerLevelup levelup;
    private Retry retry;
    private WinFiveScore winFive;
    /// <summary>
    /// Makes `InitializeFriendAbility` run only on the first `SetRaceRideGrade` call of this
    /// instance.
    /// </summary>
    private bool resultCheck;
    /// <summary>
    /// Two-phase flag for `ST_RACE_RUN_END`. False means the blackout has not been requested yet.
    /// `SetRaceResult` clears it so each result screen requests the fade anew.
    /// </summary>
    private bool requestFadeOut;

    /// <summary>
    /// Debug window page, created and registered only in debug builds. The outer setters fill its
    /// references and `OnDestroy` clears them.
    /// </summary>
    protected class DebugMenuForRaceUI : DebugWindow.DebugMenuItem {
        public UserInfo userInfo;
        public GameInfo gameInfo;
        public CRaceCore raceCore;
        public CRaceUI raceUI;

        public override string GetCategoryName() {
            return "RaceUI";
        }
        public override void Update() {}
        /// <summary>
        /// Draws three controls stacked from posX/posY and returns the area used. The width is
        /// fixed at 200; the height totals 50 + 50 + 100 = 200.
        /// </summary>
        public override Vector2 OnGUI(float posX, float posY) {
            Vector2 result = Vector2.zero;
            Rect rect = new Rect();

            // local debug
            if (userInfo == null && gameInfo == null && SingletonMonoBehaviour<CommonObject>.Instance != null) {
                userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
                gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
            }

            // BUTTON:orientation
            if (userInfo.Orientation == ScreenOrientation.Portrait) {
                if (GUI.Button(new Rect(posX + 8, posY + 8, 192, 42), "Orientation : " + userInfo.Orientation)) {
                    userInfo.ChangeDisplayOrientation(ScreenOrientation.LandscapeLeft);
                }
            } else {
                if (GUI.Button(new Rect(posX + 8, posY + 8, 192, 42), "Orientation : " + userInfo.Orientation)) {
                    userInfo.ChangeDisplayOrientation(ScreenOrientation.Portrait);
                }
            }
            result.Set(200, 50);
            posY += 50;

            // Abilityの経験値増加ボタン
            if (GUI.Button(new Rect(posX + 8, posY + 8, 192, 42), "AbilityExpMax")) {
                // Writes the static `HorseAbility.AddExp` directly, so the value stays for every
                // later use until something else changes it.
                HorseAbility.AddExp = 1000;
            }
            result.y += 50;
            posY += 50;

            // 強制新記録表示するかどうかToggleボタン
            rect.Set(posX, posY + 80, 200, 30);
            GUI.Label(rect, "force new record:");
            rect.Set(posX + 120, posY + 80, 60, 30);
            // Writes the outer class's static `bDebugNewRecord`, which persists across race
            // instances because the constructor does not reset it.
            bDebugNewRecord = GUI.Toggle(rect, bDebugNewRecord, ":");
            result.y += 100;
            posY += 120;

            return result;
        }
    }
    /// <summary>
    /// The constructor resets four of the shared statics because they outlive each instance.
    /// `startCountNum` and `bDebugNewRecord` keep their previous values. In debug builds it also
    /// registers the debug page with CommonObject's DebugWindow.
    /// </summary>
    public CRaceUI() {
        fWaitTime = 0.0f;
        fForceWaitTime = 0.0f;
        bStartOrientation = false;
        bUpdateHeight = false;
        if (Debug.isDebugBuild) {
            if (debugMenuItem == null) {
                debugMenuItem = new DebugMenuForRaceUI();
                debugMenuItem.raceUI = this;
            }
            SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.AddMenuItem(debugMenuItem);
        }
    }

    //---- static ----
    public static Color TEXT_COLOR_RED = new Color(1.0f, 0.38431373f, 0.16078432f);
    public static Color TEXT_COLOR_AQUA = new Color(0.12941177f, 0.92941177f, 0.89411765f);

    /// <summary>
    /// Static so other code can read the countdown. `ST_READY` also copies it into the race
    /// system's start data at each step.
    /// </summary>
    public static int startCountNum        = 0;
    /// <summary>
    /// When another part of the program sets `bUpdateHeight`, `UpdateRace` rebuilds the current
    /// screen for the new orientation once `fWaitTime` is 0 or below, then clears the flag.
    /// `SetPause(false)` rebuilds right away only while this flag is false.
    /// </summary>
    public static bool bUpdateHeight       = false;
    public static float fWaitTime          = 0f;
    public static float fForceWaitTime     = 0f;
    public static bool bStartOrientation   = false;
    public static bool bDebugNewRecord     = false;

    /// <summary>
    /// Prefab folder names indexed by orientation: 0 for Portrait, 1 for Landscape.
    /// </summary>
    private static String[] s_pathArray = {"Portrait", "Landscape"} ;

    public bool IsFinishRideGradeEffect {
        get;
        set;
    }

    //---- Accessor(static) ----
    public static string GetOrientationPath() {
        UserInfo userInfo = null;
    
        if (SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null) {
            userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        }

        if (userInfo != null) {
            int index = 0;
            if (userInfo.Orientation == ScreenOrientation.LandscapeLeft) {
                ++index;
            }
            if (0 <= index && index < s_pathArray.Length) {
                return s_pathArray[index];
            }
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Returns false when CommonObject or its user info is missing; otherwise returns the user's
    /// performance flag.
    /// </summary>
    public static bool IsPerformance() {
        if (SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null) {
            return false;
        }
        return SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.IsPerformanceFlag();
    }

    //---- Accessor ----
    public GameObject GetParentObject() {
        return parentObject;
    }

    //---- PublicMethods ----
    public void Initialize(GameObject parent) {
        parentObject = parent;
    }

    public void SetRaceCore(CRaceCore core) {
        raceCore = core;
        if (Debug.isDebugBuild && debugMenuItem != null) {
            debugMenuItem.raceCore = core;
        }
    }

    public void SetGameInfo(GameInfo game) {
        gameInfo = game;
    }

    public void SetUserInfo(UserInfo info) {
        userInfo = info;
        if (Debug.isDebugBuild && debugMenuItem != null) {
            debugMenuItem.userInfo = userInfo;
        }
    }

    /// <summary>
    /// Unregisters the debug page, then destroys only the shop and ride-grade objects. Other
    /// screens are not destroyed here, and `raceCore` is only dropped as a reference.
    /// </summary>
    public void OnDestroy() {
        if (Debug.isDebugBuild) {
            if (Debug.isDebugBuild && debugMenuItem != null) {
                debugMenuItem.userInfo = null;
                debugMenuItem.gameInfo = null;
                debugMenuItem.raceCore = null;
                debugMenuItem.raceUI = null;
            }
            if (debugMenuItem != null && SingletonMonoBehaviour<CommonObject>.Instance != null) {
                SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.RemoveItem(debugMenuItem);
            }
        }
        if (shop != null) {
            UnityEngine.Object.DestroyObject(shop.gameObject);
            shop = null;
        }
        if (rideGrade != null) {
            UnityEngine.Object.DestroyObject(rideGrade.gameObject);
            rideGrade = null;
        }
        if (raceCore != null) {
            raceCore = null;
        }
    }

    public int GetStartCount() {
        return startCountNum;
    }

    public bool IsRaceTitle() {
        if (status == ST_RACE_TITLE) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when no fade is open or changing, the race-title tutorial step is not in progress,
    /// and `processTime` is over 2000 ms. For example, 2500 ms gives true and 1999 ms gives false.
    /// </summary>
    public bool IsSkipRaceTitle() {
        if (!CommonObject.IsOpenFade() && !CommonObject.IsChangingFadeAlpha()) {
            // 練習レースのチュートリアル中はスキップ出来ない
            if (TutorialController.CheckTutorialProgression(TutorialController.RACE_TITLE_0)) {
                return false;
            }

            // フェードが終わった事を考慮して判定する。
            if (FIXED_DISABLE_TAP_TIME * 1000 < processTime) {
                return true;
            }
        }
        return false;
    }

    public void SetProcessTime(float time) {
        processTime = time;
    }

    /// <summary>
    /// With true, the pause screen is created once; further true calls do nothing while it exists.
    /// With false, it is destroyed and unused assets are unloaded. The current screen is then
    /// rebuilt for the present orientation, unless `bUpdateHeight` is pending, in which case
    /// `UpdateRace` does the rebuild later.
    /// </summary>
    public void SetPause(bool pauseFlag) {
        if (pauseFlag) {
            if (pauseUI == null) {
                GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/" + GetOrientationPath() + "/PauseUI");
                pauseUI = GameObjectUtility.InstantiateWithComponent<PauseUI>(obj);
                // The race core is handed to the pause screen before it is parented and placed in
                // front at `PAUSE_POS_Z`.
                pauseUI.SetRaceCore(raceCore);
                pauseUI.gameObject.transform.parent = parentObject.transform;
                pauseUI.gameObject.transform.localPosition = new Vector3(0f, 0f, PAUSE_POS_Z);
                pauseUI.gameObject.transform.localScale = Vector3.one;
            }
        } else {
            // delete pause
            if (pauseUI != null) {
                UnityEngine.Object.DestroyObject(pauseUI.gameObject);
                pauseUI = null;
                Resources.UnloadUnusedAssets();
            }

            // update 画面拡大過程終了
            if (!bUpdateHeight) {
                SetupScreenOrienration();
            }
        }
    }

    /// <summary>
    /// Reads the core through `CRaceCore.GetInstance()` rather than the `raceCore` field. If the
    /// core or its system is missing, it asserts and returns, leaving `raceTitle` untouched.
    /// </summary>
    private void CreateRaceTitle() {
        // チェック
        CRaceCore core = CRaceCore.GetInstance();
        if (core == null || core.GetSystem() == null) {
            Assertion.Assert(false);
            return;
        }

        // create title
        GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/" + GetOrientationPath() + "/RaceTitle");
        raceTitle = GameObjectUtility.InstantiateWithComponent<RaceTitleController>(obj);

        CSendToBelnelin.RaceInitData raceInitData = core.GetSystem().GetRaceInitData();

        if (raceTitle != null) {
            // Title text comes from the race init data: grade text plus race name. The sub line
            // joins holding condition, weather and baba state with full-width spaces.
            raceTitle.SetTitle(RaceTable.GetGradeText((uint) raceInitData.stRaceInfo.eGrade), RaceTable.GetRaceTitleName12((uint) raceInitData.stRaceInfo.eRaceID));
            raceTitle.SetSubInfo(RaceTable.GetHoldingConditionText((uint) raceInitData.stRaceInfo.eRaceID) + "　" + RaceTable.GetWeatherText((byte) raceInitData.stRaceInfo.eWeather) + "　" + RaceTable.GetBabaStateText(raceInitData.stRaceInfo.eRaceCourseState));
            raceTitle.SetSpriteCourse(raceInitData.stRaceInfo.eCourseID);
            raceTitle.SetSpriteDecoration(RaceTable.GetDecorationR(raceInitData.stRaceInfo.eRaceID), RaceTable.GetDecorationL(raceInitData.stRaceInfo.eRaceID));
            // Parenting first and then resetting local position and scale puts the prefab at the
            // parent's origin at unit scale. The other screens repeat this pattern.
            raceTitle.gameObject.transform.parent = parentObject.transform;
            raceTitle.gameObject.transform.localPosition = Vector3.zero;
            raceTitle.gameObject.transform.localScale = Vector3.one;

            raceTitle.SetRaceCore(core);
        }
    }

    /// <summary>
    /// The text request reset happens before `status` changes, so the title starts with no leftover
    /// requests.
    /// </summary>
    public void SetRaceTitle() {
        CreateRaceTitle();
        RaceTextManager.ResetRequest();
        status = ST_RACE_TITLE;
    }

    public GameObject GetHilightObject() {
        if (inRaceUI != null) {
            return inRaceUI.highlightObject;
        }
        return null;
    }

    /// <summary>
    /// The HUD is given the selected horse ID from `gameInfo`, so `SetGameInfo` must have been
    /// called before this.
    /// </summary>
    private void CreateInRaceUI() {
        //----- キャラクター情報の作りなおし -----
        GameObject obj = null;
        String strPrefab = "Prefab/RaceUI/" + GetOrientationPath() + "/InRaceUI";
        obj = (GameObject) ResourceLoader.Load(strPrefab);

        inRaceUI = GameObjectUtility.InstantiateWithComponent<InRaceUI>(obj);
        if (inRaceUI != null) {
            inRaceUI.gameObject.transform.parent = parentObject.transform;
            inRaceUI.SetRaceCore(raceCore);
            inRaceUI.SetHorseID(gameInfo.GetSelectHorseID());
            inRaceUI.SetParentObject(parentObject);
            inRaceUI.gameObject.transform.localPosition = Vector3.zero;
            inRaceUI.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Destroys the title, pushes the countdown into the race system, and switches the system to
    /// READY. It then builds the HUD and its start scene. One immediate `UpdateRaceUI` call fills
    /// the HUD before the first countdown tick. Callers set `startCountNum` to 3 first, as the
    /// title timeout and `SkipRaceTitle` both do.
    /// </summary>
    public void SetRaceReady() {
        //----- レースタイトル終了 -----
        if (raceTitle != null) {
            UnityEngine.Object.DestroyObject(raceTitle.gameObject);
            raceTitle = null;
        }

        //--- スタート合図まで ---
        if (raceCore != null && raceCore.GetSystem() != null) {
            raceCore.GetSystem().GetStartData().iCount = startCountNum;
            raceCore.GetSystem().SetCurrentState(Define.RaceState.READY);
        }

        // create in race
        CreateInRaceUI();

        if (inRaceUI != null) {
            // create count down
            inRaceUI.CreateStartScene();
            UpdateRaceUI();
        }

        // set state
        status = ST_READY;
    }

    /// <summary>
    /// Same creation pattern as the other race screens, using the orientation folder, and the race
    /// core is passed on.
    /// </summary>
    private void CreateReplayUI() {
        GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/" + GetOrientationPath() + "/ReplayUI");

        replayUI = GameObjectUtility.InstantiateWithComponent<ReplayUI>(obj);
        if (replayUI != null) {
            replayUI.gameObject.transform.parent = parentObject.transform;
            replayUI.gameObject.transform.localPosition = Vector3.zero;
            replayUI.gameObject.transform.localScale = Vector3.one;
            replayUI.SetRaceCore(raceCore);
        }
    }

    /// <summary>
    /// Unused assets are unloaded after the replay prefab loads. The in-race HUD was destroyed just
    /// before this in the `ST_RACE` branch, so its assets can be freed here.
    /// </summary>
    public void SetRaceReplay() {
        CreateReplayUI();
        Resources.UnloadUnusedAssets();
        status = ST_RACE_REPLAY;
        Debug.Log("RaceUI ST_RACE -> ST_RACE_REPLAY");
    }

    private void CreatePhotoUI() {
        GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/" + GetOrientationPath() + "/PhotoUI");

        photoUI = GameObjectUtility.InstantiateWithComponent<PhotoUI>(obj);
        if (photoUI != null) {
            photoUI.gameObject.transform.parent = parentObject.transform;
            photoUI.gameObject.transform.localPosition = Vector3.zero;
            photoUI.gameObject.transform.localScale = Vector3.one;
            photoUI.SetRaceCore(raceCore);
        }
    }

    /// <summary>
    /// Reached from `ST_RACE` or from `ST_RACE_REPLAY`. In the replay case, `DeleteReplay` runs
    /// first.
    /// </summary>
    public void SetRacePhoto() {
        CreatePhotoUI();
        Resources.UnloadUnusedAssets();
        status =ST_RACE_PHOTO;
        Debug.Log("RaceUI ST_RACE -> ST_RACE_PHOTO");
    }

    private void CreateResult() {
        GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/" + GetOrientationPath() + "/Result");

        result = GameObjectUtility.InstantiateWithComponent<Result>(obj);
        if (result != null) {
            result.gameObject.transform.parent = parentObject.transform;
            result.gameObject.transform.localPosition = Vector3.zero;
            result.gameObject.transform.localScale = Vector3.one;
            result.SetRaceCore(raceCore);
        }
    }

    /// <summary>
    /// Resetting `requestFadeOut` makes the `ST_RACE_RUN_END` step start with the blackout request.
    /// </summary>
    public void SetRaceResult() {
        CreateResult();
        RaceTextManager.ResetRequest();
        Resources.UnloadUnusedAssets();

        requestFadeOut = false;
        status = ST_RACE_RUN_END;
        Debug.Log("RaceUI ST_RACE -> ST_RACE_RUN_END");
    }

    // For Debug
    private void CallChangeResultAll() {
        CreateResultAll();

        //---- delete result ----
        if (result != null) {
            UnityEngine.Object.DestroyObject(result.gameObject);
            result = null;
        }
    }

    /// <summary>
    /// Unlike the race screens, this prefab path has no orientation folder, and no race core is
    /// passed.
    /// </summary>
    private void CreateResultAll() {
        GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/ResultRankAll");

        resultRankAll = GameObjectUtility.InstantiateWithComponent<ResultRankAll>(obj);
        if (resultRankAll != null) {
            resultRankAll.gameObject.transform.parent = parentObject.transform;
            resultRankAll.gameObject.transform.localPosition = Vector3.zero;
            resultRankAll.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Clears the result and any ride-grade screen, fades out all sound effects over 1 second, then
    /// shows the overall rank.
    /// </summary>
    public void SetRaceResultRank() {
        //----- Result -> ResultAll -----
        Debug.Log("RaceUI ST_RACE_RUN_END -> ST_RESULT");

        if (result != null) {
            UnityEngine.Object.DestroyObject(result.gameObject);
            result = null;
        }

        if (rideGrade != null) {
            UnityEngine.Object.DestroyObject(rideGrade.gameObject);
            rideGrade = null;
        }

        // 着順発表距離で1秒かけてSEをフェードアウトする
        GRSPSoundPlayer.StopSEAll(1.0f);

        CreateResultAll();

        status = ST_RESULT_RANK;
    }

    /// <summary>
    /// Releases the race stage first. An existing level-up dialog is reused rather than loaded
    /// again. The button text is one label for win-five races and another for all other races.
    /// </summary>
    private void CreateLevelupDialog() {
        CRaceCore core = CRaceCore.GetInstance();
        if (core != null) {
            core.ReleaseStage();
        }

        if (levelup == null) {
            GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/PlayerLevelup");
            levelup = GameObjectUtility.InstantiateWithComponent<PlayerLevelup>(obj);
        }
        if (levelup != null) {
            levelup.gameObject.transform.parent = parentObject.transform;
            levelup.gameObject.transform.localPosition = Vector3.zero;
            levelup.gameObject.transform.localScale = Vector3.one;
            if (gameInfo.IsWinFiveRace()) {
                levelup.SetButtonText("次へ");
            } else {
                levelup.SetButtonText("閉じる");
            }
        }
    }

    public void SetRaceLevelup() {
        Debug.Log("*** RaceUI.SetRaceLevelup() ***");
        CreateLevelupDialog();
        status = ST_PLAYER_LEVELUP;
    }

    /// <summary>
    /// Replaces the rank screen with the ride-grade screen. Like CreateResultAll, the prefab path
    /// has no orientation folder.
    /// </summary>
    public void SetRaceRideGrade() {
        //----- Result -> RideGrade -----
        Debug.Log("RaceUI ST_RESULT -> ST_RIDE_GRADE");

        if (resultRankAll != null) {
            UnityEngine.Object.DestroyObject(resultRankAll.gameObject);
            resultRankAll = null;
        }

        GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/RideGrade");
        rideGrade = GameObjectUtility.InstantiateWithComponent<RideGrade>(obj);
        if (rideGrade != null) {
            rideGrade.gameObject.transform.parent = parentObject.transform;
            rideGrade.gameObject.transform.localPosition = Vector3.zero;
            rideGrade.gameObject.transform.localScale = Vector3.one;
        }

        // 即時フレンド力が反映されるのを回避するために、現在のフレンド力を保存しておく
        if (!resultCheck) {
            if (gameInfo != null) {
                gameInfo.InitializeFriendAbility();
            }
            resultCheck = true;
        }

        status = ST_RIDE_GRADE;
    }

    /// <summary>
    /// An existing shop is reused. Only the z of its position is set on purpose; x and y are zeroed
    /// as well.
    /// </summary>
    private void CreateRaceShopDialog() {
        if (shop == null) {
            GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/RaceShop");
            shop = GameObjectUtility.InstantiateWithComponent<RaceShop>(obj);
        }
        if (shop != null) {
            shop.gameObject.transform.parent = parentObject.transform;
            Vector3 pos = shop.gameObject.transform.localPosition;
            pos.Set(0, 0, -10); // to front, far camera
            shop.gameObject.transform.localPosition = pos;
            shop.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Does nothing while a retry dialog already exists. `raceCore` is assigned before parenting,
    /// and z is -100 under the parent.
    /// </summary>
    private void CreateRetryDialog() {
        if (retry == null) {
            GameObject obj = (GameObject) ResourceLoader.Load("Prefab/RaceUI/Retry");
            retry = GameObjectUtility.InstantiateWithComponent<Retry>(obj);
            retry.raceCore = raceCore;
            retry.gameObject.transform.parent = parentObject.transform;
            retry.gameObject.transform.localPosition = new Vector3(0, 0, -100);
            retry.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Always removes the level-up dialog. The score screen is created or reused only for a
    /// win-five race; otherwise nothing new appears.
    /// </summary>
    private void CreateWinFiveScore() {
        // プレレスポップアップ削除
        if (levelup != null) {
            UnityEngine.Object.DestroyObject(levelup.gameObject);
            levelup = null;
        }

        if (gameInfo != null && gameInfo.IsWinFiveRace()) {
            if (winFive == null) {
                GameObject obj = (GameObject) ResourceLoader.Load("Prefab/WinFive/WinFiveScore");
                winFive = GameObjectUtility.InstantiateWithComponent<WinFiveScore>(obj);
            }

            if (winFive != null) {
                winFive.gameObject.transform.parent = parentObject.transform;
                winFive.gameObject.transform.localPosition = Vector3.zero;
                winFive.gameObject.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// For a normal race, the level-up dialog closes and the race ends with a save. For a win-five
    /// race, the score screen is shown instead, and ending waits for `CloseWinFiveScore`.
    /// </summary>
    public void ClosePlayerLevelup() {
        if (gameInfo == null) {
            Assertion.Assert(false);
            return;
        }

        if (!gameInfo.IsWinFiveRace()) {
            if (levelup != null) {
                UnityEngine.Object.DestroyObject(levelup.gameObject);
                levelup = null;
            }

            // Winfiveじゃないならいつもの
            SetRaceEnd();
            CommonObject.Save();
        } else {
            // 👸 ウィンファイブならスコア
            CreateWinFiveScore();
        }
    } 

    public void CloseWinFiveScore() {
        if (gameInfo == null) {
            Assertion.Assert(false);
            return;
        }
        if (winFive != null) {
            UnityEngine.Object.DestroyObject(winFive.gameObject);
            winFive = null;
        }
        // `SetRaceEnd` must run before the win-five flag is cleared, because it reads
        // `IsWinFiveRace()` to set the win-five connection flag.
        SetRaceEnd();
        if (gameInfo != null) {
            gameInfo.SetWinFiveRace(false);
        }
        CommonObject.Save();
    }

    public void CloseShop() {
        if (shop != null) {
            UnityEngine.Object.DestroyObject(shop.gameObject);
            shop = null;
        }
        CreateRetryDialog();
    }

    /// <summary>
    /// Moves `status` to `ST_WAITING`, where `UpdateRace` does nothing, and then picks one of four
    /// outcomes. A winner goes to the race scene. If the tutorial is incomplete, `SetRaceResult(1)`
    /// runs first and the race scene follows. A win-five or debug race clears the race ID and sets
    /// result 2 before the scene change. Any other case opens the retry dialog, whose choice
    /// returns through `CloseRetry`.
    /// </summary>
    public void SetRaceEnd() {
        Debug.Log("RaceUI ST_RIDE_GRADE -> ST_WAIT");
        status = ST_WAITING;

        Assertion.Assert(gameInfo != null);
        if (raceCore.IsWinner()) {
            Debug.Log("Scene Race -> " + gameInfo.GetRaceSceneName());
            // The scene change happens only when `GoToOneDayRoulette(false)` returns false. When
            // it returns true, this method does not change the scene.
            if (!OneDayRouletteMain.GoToOneDayRoulette(false)) {
                SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
            }
            if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
                gameInfo.SetWinFiveConnection(true);
            }
            Resources.UnloadUnusedAssets();
        } else if (!TutorialController.CheckTutorialComplete()) {
            gameInfo.SetRaceResult(1);
            if (!OneDayRouletteMain.GoToOneDayRoulette(false)) {
                SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
            }
            if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
                gameInfo.SetWinFiveConnection(true);
            }
            Resources.UnloadUnusedAssets();
        } else if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
            gameInfo.ClearRaceID();     // チュートリアルレースをそのままの状態で2回プレイしないようにレースIDをクリアしておく
            gameInfo.SetRaceResult(2);   // 12点のスコア計算用
            SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
            if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
                gameInfo.SetWinFiveConnection(true);    // 👸 ウィンファイブ専用のコネクションのフラグを入れる
            }
            Resources.UnloadUnusedAssets();
        } else {
            CreateRetryDialog();
        }

        // This runs on every branch, including the one that only opens the retry dialog. The two
        // tutorial flags on the core are then cleared.
        CommonObject.CreateMenuModeAtlasSetter();

        if (raceCore != null) {
            raceCore.IsRunningTutorialNo16 = false;
            raceCore.IsRunningTutorialNo29 = false;
        }
    }

    public void UpdateNeedle() {
        if (inRaceUI != null) {
            inRaceUI.UpdateNeedle();
        }
    }

    public void ResetNeedle() {
        if (inRaceUI != null) {
            inRaceUI.ResetNeedlePos();
        }
    }

    public void SetFootHighlight() {
        if (inRaceUI != null) {
            inRaceUI.SetFootHighlight();
        }
    }

    public void SetRaderHighlight() {
        if (inRaceUI != null) {
            inRaceUI.SetRaderHighlight();
        }
    }

    /// <summary>
    /// Skipped while paused or when no HUD exists. Each call copies the current race data into the
    /// HUD: the own entry's ability state (indexed by `raceInitData.ID`), rest distance, time, lap
    /// time with its colour, whip, radar, needle speeds and condition meter. The caption also gets
    /// the current input.
    /// </summary>
    public void UpdateRaceUI() {
        if (inRaceUI != null && pauseUI == null) {
            RACESYSTEM system = raceCore.GetSystem();
            if (system != null) {
                BelnelinData belnelinData = system.GetBelnelinData();
                CSendToBelnelin.RaceInitData raceInitData = system.GetRaceInitData();

                inRaceUI.SetAbilityState(raceInitData.stEntryPlayer[raceInitData.ID]);
                inRaceUI.SetDist(belnelinData.stTeRaceData.shRestDistance);
                inRaceUI.SetTime(belnelinData.stTeRaceData.fProgressTime);
                inRaceUI.SetLapTime(belnelinData.stTeRaceData.fProgressLapTime, belnelinData.stTeRaceData.eLapTimeColor);
                inRaceUI.SetTegotae(belnelinData.stTeRaceData.chWhip);
                inRaceUI.SetHorseRader(belnelinData.stTeRaceData.stHorseRadar);
                inRaceUI.SetNeedle((int) belnelinData.stTeRaceData.chRunningSpeed, (int) belnelinData.stTeRaceData.chTargetSpeed);
                inRaceUI.SetCondMeter(belnelinData.stTeRaceData.stCondMeterData);

                if (inRaceUI.raceCaption != null) {
                    inRaceUI.raceCaption.UpdateRaceCaption(CInput.Instance(), raceCore.GetInputCatcher());
                }
            }
        }
    }

    /// <summary>
    /// Takes the same path as the title timeout in `UpdateRace`, plus hiding the highlight, so the
    /// countdown starts at 3 with a zeroed timer.
    /// </summary>
    public void SkipRaceTitle() {
        CommonObject.HideHightlight();
        startCountNum = START_COUNT_DOWN_NUM;
        processTime = 0f;
        SetRaceReady();
    }

    public bool IsKaeshiuma() {
        bool isRunningKaeshiuma = false;

        return isRunningKaeshiuma;
    }

    /// <summary>
    /// Rebuilds only the first screen found, checked in this order: title, HUD, replay, photo,
    /// result. `GetOrientationPath` then picks the prefab for the new orientation. A rebuilt HUD
    /// gets its start scene back in `ST_READY`, or its race display in `ST_RACE_START`/`ST_RACE`.
    /// </summary>
    private void SetupScreenOrienration() {
        if (raceTitle != null) {
            UnityEngine.Object.DestroyObject(raceTitle.gameObject);
            raceTitle = null;
            CreateRaceTitle();
            Resources.UnloadUnusedAssets();
        } else if (inRaceUI != null) {
            inRaceUI.OnDestroy();
            UnityEngine.Object.DestroyObject(inRaceUI.gameObject);
            inRaceUI = null;
            CreateInRaceUI();
	        if (inRaceUI != null) {
                if (status == ST_READY) {
                    inRaceUI.RestoreStartScene();
                } else if ((status == ST_RACE_START) || (status == ST_RACE))
                {
                    inRaceUI.RestoreRace();
                }
            }
            Resources.UnloadUnusedAssets();
        } else if (replayUI != null) {
            UnityEngine.Object.DestroyObject(replayUI.gameObject);
            replayUI = null;
            CreateReplayUI();
            Resources.UnloadUnusedAssets();
        } else if (photoUI != null) {
            UnityEngine.Object.DestroyObject(photoUI.gameObject);
            photoUI = null;
            CreatePhotoUI();
            Resources.UnloadUnusedAssets();
        } else if (result != null) {
            UnityEngine.Object.DestroyObject(result.gameObject);
            result = null;
            CreateResult();
            Resources.UnloadUnusedAssets();
        }
    }

    private void DeleteReplay() {
        if (replayUI != null) {
            UnityEngine.Object.DestroyObject(replayUI.gameObject);
            replayUI = null;
        }        
    }

    private void DeletePhoto() {
        if (photoUI != null) {
            UnityEngine.Object.DestroyObject(photoUI.gameObject);
            photoUI = null;
        }
    }

    /// <summary>
    /// Advances the state machine by one frame and returns true when this frame made a transition.
    /// The later states have empty branches and are driven by the public methods instead.
    /// </summary>
    public bool UpdateRace() {
        bool isRetry = false;
        switch (status) {
            //---- レースカー情報 ----
            case ST_RACECARD:
                SetRaceTitle();

                // Looked up by name once on the first frame; the rebuild check at the end of this
                // method needs it.
                Root2DObject = GameObject.Find("UI Root (2D)");
                UIRootObject = Root2DObject.GetComponent(typeof(UIRoot)) as UIRoot;
                break;

            //---- スタート待ち ----
            case ST_WAITING:
                // ※必要であればここでスタート待ち処理を入れます。
                break;

            //---- レースタイトル ----
            case ST_RACE_TITLE:
                processTime += Time.deltaTime * 1000;
                if (RACE_TITLE_DISP_TIME <= processTime) {
                    // 時間をリセットしてレース準備状態へ
                    startCountNum = START_COUNT_DOWN_NUM;
                    processTime = 0;
                    SetRaceReady();
                    isRetry = true;
                }
                break;

            //---- 準備 ----
            case ST_READY:
                // レースの状況に合わせてテープ表示を変えるようにした
                if (inRaceUI != null) {
                    // The needle follows the live target and running speeds during the countdown,
                    // before the full HUD updates begin.
                    BelnelinData belnelinData = raceCore.GetSystem().GetBelnelinData();
                    int targetSpeed = belnelinData.stTeRaceData.chTargetSpeed;
                    int runningSpeed = belnelinData.stTeRaceData.chRunningSpeed;

                    inRaceUI.SetNeedle((int) runningSpeed, (int) targetSpeed);
                }

                const float CHANGE_COUNTDOWN_TIME = 1000; // カウントダウン間隔[mS]
                processTime += Time.deltaTime * 1000;
                // Each 1000 ms step lowers the count and mirrors it into the start data: 3 to 2 to
                // 1 to 0. At 0 the start guide is removed, the race starts on the HUD, and
                // `status` becomes `ST_RACE_START`.
                if (CHANGE_COUNTDOWN_TIME <= processTime) {
                    --startCountNum;
                    processTime = 0;
                    raceCore.GetSystem().GetStartData().iCount = startCountNum;
                    Debug.Log("StartCount : " + startCountNum);
                    if (startCountNum <= 0) {
                        if (inRaceUI != null) {
                            inRaceUI.SetStartGuideDestroy();
                        }
                        inRaceUI.SetStartRace();
                        status = ST_RACE_START;
                    }
                }
                break;

            //---- レース開始 ----
            case ST_RACE_START:
                // start dash
                // ※必要であればここでレース開始処理を入れます。
                if (raceCore.GetSystem().GetCurrentState() != Define.RaceState.RACE) {
                    raceCore.GetSystem().SetCurrentState(Define.RaceState.RACE);
                }

                // update
                processTime += Time.deltaTime * 1000;
                if (INVISIBLE_COUNTDOWN_TIME <= processTime) {
                    inRaceUI.DestroyStartScene();
                    processTime = 0;
                    status = ST_RACE;
                }
                UpdateRaceUI();
                break;

            //---- レース中 ----
            case ST_RACE:
                // While the core reports the race state, the HUD keeps updating. When it stops,
                // the HUD is destroyed and the next screen is chosen from the system state:
                // replay, photo, or result for a winning or losing run. `isRetry` is set whichever
                // branch ran.
                if (raceCore.IsRaceState()) {
                    UpdateRaceUI();
                } else {
                    // destroy inrace
                    if (inRaceUI != null) {
                        inRaceUI.OnDestroy();
                        UnityEngine.Object.DestroyObject(inRaceUI.gameObject);
                        inRaceUI = null;
                    }

                    // kaeshiuma ?
                    if (raceCore.GetSystem().GetCurrentState() == Define.RaceState.REPLAY) {
                        RacePerformance.Delete();
                        SetRaceReplay();
                    } else if (raceCore.GetSystem().GetCurrentState() == Define.RaceState.PHOTO) {
                        RacePerformance.Delete();
                        SetRacePhoto();
                    } else if ((raceCore.GetSystem().GetCurrentState() == Define.RaceState.WINNING_RUN) || (raceCore.GetSystem().GetCurrentState() == Define.RaceState.LOSE_RUN)) {
                        RacePerformance.Delete();
                        SetRaceResult();
                    }
                    isRetry = true;
                }
                break;

            //---- リプレイ中 ----
            case ST_RACE_REPLAY:
                // Replay ends when the system reaches PHOTO, or jumps straight to the result for a
                // winning or losing run.
                if (raceCore.GetSystem().GetCurrentState() == Define.RaceState.PHOTO) {
                    DeleteReplay();
                    SetRacePhoto();
                    isRetry = true;
                } else if ((raceCore.GetSystem().GetCurrentState() == Define.RaceState.WINNING_RUN) || (raceCore.GetSystem().GetCurrentState() == Define.RaceState.LOSE_RUN)) {
                    DeleteReplay();
                    SetRaceResult();
                    isRetry = true;
                }
                break;

            //---- フォト中 ----
            case ST_RACE_PHOTO:
                if ((raceCore.GetSystem().GetCurrentState() == Define.RaceState.WINNING_RUN) || (raceCore.GetSystem().GetCurrentState() == Define.RaceState.LOSE_RUN)) {
                    DeletePhoto();
                    SetRaceResult();
                    isRetry = true;
                }
                break;

            //---- 流し済 ----
            case ST_RACE_RUN_END:
                // system state
                if (raceCore.GetSystem().GetCurrentState() == Define.RaceState.RESULT) {
                    if (!requestFadeOut) {
                        CommonObject.BlackOut(1.0f);
                        if (Screen.orientation != ScreenOrientation.Portrait) {
                            fForceWaitTime = RESULTALL_FORCE_WAITTIME;
                            bStartOrientation = true;
                        }
                        requestFadeOut = true;
                    } else {
                        if (!CommonObject.IsChangingFadeAlpha()) {
                            if (0 < fForceWaitTime) {
                                if (bStartOrientation) {
                                    if (result != null) {
                                        result.SetActive(false);
                                    }
                                    Screen.orientation = ScreenOrientation.Portrait;
                                    bStartOrientation = false;
                                }
                                fForceWaitTime -= Time.deltaTime;
                                if (fForceWaitTime <= 0) {
                                    fForceWaitTime = 0;
                                    SetRaceResultRank();

                                    // レースのお土産
                                    CommonObject.Save();

                                    isRetry = true;
                                    CommonObject.BlackIn(1.0f);
                                }
                            } else {
                                SetRaceResultRank();
                                isRetry = true;
                                CommonObject.BlackIn(1.0f);
                            }
                        }
                    }
                }
                break;

            // ST_RESULT
            case ST_RESULT_RANK:
                break;

            // ST_RIDE_GRADE
            case ST_RIDE_GRADE:
                break;

            // ST_PLAYER_LEVELUP
            case ST_PLAYER_LEVELUP:
                break;
        }

        // update 画面拡大過程終了
        if (UIRootObject != null && bUpdateHeight && fWaitTime <= 0f) {
            SetupScreenOrienration();
            bUpdateHeight = false;
        }

        return isRetry;
    }

    public KaeshiumaUI GetKaeshiumaUI() {
        return kaeshiumaUI;
    }

    /// <summary>
    /// The retry dialog is destroyed first, whatever the choice. Retry records the pre-race info,
    /// increments the retry counter and the card's Candidacy, then loads the "Candidacy" scene, all
    /// only when `gameInfo` is set. Retire sets result 2, sends the retire, and returns to the race
    /// scene. The shop choice opens the shop, and `CloseShop` reopens this dialog. ComeAgain sets
    /// result 0 and changes scene without unloading assets.
    /// </summary>
    public void CloseRetry(Retry.Result result) {
        if (retry != null) {
            UnityEngine.Object.DestroyObject(retry.gameObject);
            retry = null;
        }

        switch (result) {
            case Retry.Result.Retry:
                if (gameInfo != null) {
                    RaceUserInfo info = RaceUserInfo.GetInstance();
                    if (info != null) {
                        info.RecordBeforeRace();
                    }

                    gameInfo.RetryCounter++;
                    Debug.Log("call CreateRetryDialog RetryCounter = " + gameInfo.RetryCounter);
                    UserHorseCard card = gameInfo.GetEntryHorseCard();
                    if (card != null) {
                        ++card.Candidacy;
                    }
                    SceneChanger.ChangeScene("Candidacy");
                    Resources.UnloadUnusedAssets();
                }
                break;
            case Retry.Result.Retire:
                if (gameInfo != null) {
                    gameInfo.SetRaceResult(2);
                }
                RaceConnector conn = RaceConnector.GetInstance();
                if (conn != null) {
                    conn.SendRaceRetire(userInfo, gameInfo);
                }
                // The race user info instance is deleted before leaving, so the next scene does
                // not see it.
                RaceUserInfo.DeleteInstance();
                SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
                Resources.UnloadUnusedAssets();
                break;
            case Retry.Result.GoToRaceShop:
                CreateRaceShopDialog();
                break;
            case Retry.Result.ComeAgain:
                if (gameInfo != null) {
                    gameInfo.SetRaceResult(0);
                }
                RaceUserInfo.DeleteInstance();
                SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
                break;
        }
    }
}
