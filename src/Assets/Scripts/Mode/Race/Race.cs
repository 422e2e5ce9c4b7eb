/*
 * Runs a race scene as a Unity component on top of one CRaceCore instance. Awake creates the core
 * and a debug-menu item. Start takes the user and game info from the shared CommonObject and arms
 * the load state. Update then drives a small load state machine: horse and jockey load coroutines
 * start first, and stage and system-init coroutines start once asset download ends. Play begins
 * when all four LoadFlag completion flags are set and, outside debug races, the connector reports
 * its connection done. After that, Update runs UpdateRace during competition and then
 * ProcessControl, which sends the result once and leaves the scene; LateUpdate copies rein hand
 * positions from jockeys to horses, and a debug-build force-victory path skips loading entirely.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xft;
using BELNELIN.Modules;
using static RaceEnum;
using RaceConstants;
using SoundManagement;
using EffectManagement;
using EnumAssetData;
using Constants;

//===========================================================================
// <Summary>
// レースシーンルート
// </Summary>
//===========================================================================
public class Race : MonoBehaviour
{
    #region Enum

    /// <summary>
    /// Debug-window item for the race scene: it switches the model type, picks a player rank and
    /// fires the local player's abilities. OnGUI only records a rank request in bSetRank, and the
    /// next Update call applies it.
    /// </summary>
    protected class DebugMenuForRace : DebugWindow.DebugMenuItem
    {
        /// <summary>
        /// Stays null until ProcessControl assigns it each frame, and OnGUI draws nothing while it
        /// is null.
        /// </summary>
        public CRaceCore raceCore;

        private bool bSetRank;
        /// <summary>
        /// The rank is 1-based and wraps within 1..GetMaxEntry() through the two arrow buttons.
        /// </summary>
        private int requestRank = 1;

        public override string GetCategoryName()
        {
            return "Race";
        }
        public override void Update()
        {
            // The flag is cleared even when the core or its system is missing, so such a request
            // is dropped rather than retried.
            if (bSetRank)
            {
                if (raceCore != null && raceCore.GetSystem() != null)
                {
                    raceCore.GetSystem().SetPlayerRank(requestRank);
                }
                bSetRank = false;
            }
        }
        /// <summary>
        /// Returns the total height of the rows drawn, so the window can stack items. posY is a
        /// local cursor that moves 50 pixels per row.
        /// </summary>
        public override Vector2 OnGUI(float posX, float posY)
        {
            Vector2 size = Vector2.zero;

            if (raceCore != null)
            {
                if (raceCore.GetModelType() == RaceEnum.ModelType.RACE)
                {
                    // The button is labelled with the other model type, and clicking it switches
                    // to that type.
                    if (GUI.Button(new Rect(posX + 8, posY + 8, 192, 42), "Model : Event"))
                    {
                        raceCore.SetModelType(RaceEnum.ModelType.EVENT);
                    }
                }
                else if (raceCore.GetModelType() == RaceEnum.ModelType.EVENT)
                {
                    if (GUI.Button(new Rect(posX + 8, posY + 8, 192, 42), "Model : Race"))
                    {
                        raceCore.SetModelType(RaceEnum.ModelType.RACE);
                    }
                }

                // The model-switch row is counted even when the model type is neither RACE nor
                // EVENT and no button was drawn.
                size.y += 50;
                posY += 50;

                if (raceCore.GetSystem() != null && raceCore.GetSystem().GetCurrentState() == Define.RaceState.RACE)
                {
                    int maxRank = raceCore.GetMaxEntry();
                    Debug.Log("nMaxEntry : " + maxRank);

                    // Only one arrow is handled per call because of the else-if. Wrapping example
                    // with 18 entries: pressing -1 at rank 1 gives 18, and pressing +1 at 18 gives
                    // 1.
                    if (GUI.Button(new Rect(posX + 8, posY + 8, 50, 42), "-1 <"))
                    {
                        --requestRank;

                        if (requestRank < 1)
                        {
                            requestRank = maxRank;
                        }
                    }
                    else if (GUI.Button(new Rect(posX + 8 + 100, posY + 8, 50, 42), "> +1"))
                    {
                        ++requestRank;

                        if (maxRank < requestRank)
                        {
                            requestRank = 1;
                        }
                    }

                    GUI.Label(new Rect(posX + 8 + 75, posY + 18, 30, 42), requestRank.ToString());

                    size.y += 100;
                    posY += 50;

                    if (GUI.Button(new Rect(posX + 8, posY + 8, 80, 42), "rank set"))
                    {
                        bSetRank = true;
                    }

                    size.y += 50;
                    posY += 50;
                }

                if (raceCore.IsPause() == false)
                {
                    var sys = raceCore.GetSystem();
                    if (sys != null)
                    {
                        var init = sys.GetRaceInitData();
                        // The entry used is the local player's, at index init.ID of the entry
                        // array.
                        var entry = init.stEntryPlayer[init.ID];

                        for (int i = 0; i < entry.eAbiIndex.Length; ++i)
                        {
                            // Negative ability indices mark empty slots; they get no button and
                            // take no row height.
                            if (-1 < entry.eAbiIndex[i])
                            {
                                if (GUI.Button(new Rect(posX + 8, posY + 8, 92, 42), "Ability" + entry.eAbiIndex[i]))
                                {
                                    // Marks the ability for automatic activation, and break stops
                                    // drawing the remaining ability rows for this frame.
                                    entry.eAbiState[i] = ABI_STATE.AUTO_GO;
                                    break;
                                }

                                size.y += 50;
                                posY += 50;
                            }
                        }
                    }
                }
            }

            return size;
        }
    }

    #endregion


    #region Constant

    public const float ZPOS_RACE_TUTORIALDIALOG = -45.0f;

    private const int START_COUNT_DOWN_NUM = 4;

    /// <summary>
    /// Indexes m_bLoadComplete. The order must match the hard-coded indices 0..3 in the load
    /// coroutines and the FuncName array in OnDestroy.
    /// </summary>
    private enum LoadFlag : int
    {
        Stage = 0,      // ステージのロード
        Horse,          // ホースのロード
        Jockey,         // ジョッキーのロード
        SystemInit,     // BelnelinDLL側の初期化

        Max,
    };

    /// <summary>
    /// Update tests only ST_LOAD_INIT_COURSE and ST_LOAD_OTHRE. Every other value, including
    /// ST_LOAD_END and the initial 0, takes the finishing else branch.
    /// </summary>
    private const int ST_LOAD_INIT = 0;     // ロード初期化
    private const int ST_LOAD_INIT_COURSE = 1;     // ロード初期化 コース
    private const int ST_LOAD_INIT_HORSE = 2;     // ロード初期化 馬
    private const int ST_LOAD_INIT_JOCKEY = 3;     // ロード初期化 ジョッキー
    private const int ST_LOAD_OTHRE = 4;     // ロード初期化 その他
    private const int ST_LOAD_INIT_BELNELIN_DLL = 5;
    private const int ST_LOAD_WAIT = 6;     // ロード待ち
    private const int ST_LOAD_END = 7;     // ロード完了


    #endregion


    #region FieldMember

    // プレイヤー情報 ( 参照 )
    private UserInfo userInfo;
    // ゲームモード情報 ( 参照 )
    private GameInfo gameInfo;

    /// <summary>
    /// Created in Awake; it stays null in a debug force-victory run and is set to null again in
    /// OnDestroy.
    /// </summary>
    private CRaceCore raceCore;

    /// <summary>
    /// Each flag is set by its load coroutine and read by IsLoadComplete and OnDestroy; Awake
    /// resets all of them to false.
    /// </summary>
    private volatile bool[] m_bLoadComplete = new bool[(int)LoadFlag.Max];

    // ロード状態
    private int loadStatus;

    // サーバー通信用
    private bool sendResult = false;

    // ゲーム開始演出
    private bool bLoadStartStage = false;

    // 最上位オブジェクト
    public GameObject root;
    // 操作クラス
    public RaceInputCatcher inputCatcher;
    /// <summary>
    /// Optional; LateUpdate passes 0 as the FPS when it is not assigned.
    /// </summary>
    public FPSCounter fpsCounter;

    /// <summary>
    /// Static, so it outlives one Race instance. Awake removes a leftover item before adding a new
    /// one, and ProcessControl removes it when the scene is left.
    /// </summary>
    static DebugMenuForRace debugMenuItem = null;

    #endregion


    /// <summary>
    /// For each horse that has a jockey, it feeds the jockey's rein hand positions into the horse,
    /// then updates the horse. Hand slot 2 always follows slot 1 or the computed hand, passed with
    /// a false flag.
    /// </summary>
    void UpdateObjects( float FPS )
    {
        // 馬の数分回って、馬と騎手の更新とベルへの座標位置取得
        Vector4 up = Vector4.zero;
        Vector4 down = Vector4.zero;
        for (int i = 0, iMax = raceCore.GetHorseCount(); i < iMax; i++)
        {
            CHorse horse = raceCore.GetHorse(i);
            CJockey jockey = raceCore.GetJockey(i);
            if ((horse != null) && (jockey != null))
            {
                // Vector3.Cross(up, forward) is the horse's right-hand direction. With the horse
                // facing +Z, addDir is (1,0,0), so the 0.15 offset moves one hand 0.15 units
                // sideways.
                Vector3 addDir = Vector3.Cross(Vector3.up, horse.GetHorseRotation() * Vector3.forward);
                float length = 0.15f;

                TeRaceData rData = raceCore.GetSystem().GetBelnelinData().stTeRaceData;
                // The whip state comes from the entry at the gate index, not from horse i, so
                // every horse in the loop uses the same flag.
                RacePlayer Eps = rData.stEntryPlayer[raceCore.GetGateIndex()];
                bool bWhip = Eps.stJockeyMotionIndex.bWhipPlaying;

                // 鞭演出
                if( bWhip )
                {
                    if (jockey.HasWhipHandLeft())
                    {
                        // While whipping with the left hand, only jockey hand 1 is read. Hand 0 is
                        // placed 0.15 units to the left of it, at down - right*0.15.
                        jockey.GetLopePosAndRot(1, ref down);
                        horse.SetLopeHandPos(1, down, true);
                        up.Set(addDir.x * length, addDir.y * length, addDir.z * length, 0);
                        up = down - up;
                        horse.SetLopeHandPos(0, up, true);
                        horse.SetLopeHandPos(2, up, false);
                    }
                    else
                    {
                        // Mirror case: only jockey hand 0 is read, and hand 1 is placed 0.15 units
                        // to its right.
                        jockey.GetLopePosAndRot(0, ref up);
                        horse.SetLopeHandPos(0, up, true);
                        down.Set(addDir.x * length, addDir.y * length, addDir.z * length, 0);
                        down = up + down;
                        horse.SetLopeHandPos(1, down, true);
                        horse.SetLopeHandPos(2, down, false);
                    }
                }
                else
                {
                    // 鞭演出ではない 通常時
                    jockey.GetLopePosAndRot(1, ref down);
                    // Outside a whip action, both hands come straight from the jockey.
                    jockey.GetLopePosAndRot(0, ref up);
                    horse.SetLopeHandPos(1, down, true);
                    horse.SetLopeHandPos(0, up, true);
                    horse.SetLopeHandPos(2, down, false);
                }

                // 情報をもとに、それぞれの更新
                horse.Update();
            }
        }
    }

    // 接続終了
    void ConnectReceiveEnd()
    {
        // Passed as the completion callback of SendRaceResult, so recording happens after the
        // server exchange.
        RaceUserInfo raceUserInfo = RaceUserInfo.GetInstance();
        if (null != raceUserInfo)
        {
            raceUserInfo.RecordAfterRace();
        }
    }
    // 制御処理
    void ProcessControl()
    {
        // sendResult limits the send to once per Race instance after the race ends.
        if (raceCore.IsRaceEnd() && !sendResult)
        {
            var raceConnector = RaceConnector.GetInstance();
            if (raceConnector != null)
            {
                // While the tutorial is incomplete, the result is always WIN and goes through the
                // force-victory send, which takes no callback.
                if (TutorialController.CheckTutorialComplete() == false)
                {
                    gameInfo.SetRaceResult(RaceConstants.RACERESULT.WIN);
                    raceConnector.SendRaceForceVictory(userInfo, gameInfo);
                }
                else
                {
                    if (raceCore.IsWinner())
                    {
                        gameInfo.SetRaceResult(RaceConstants.RACERESULT.WIN);
                    }
                    else
                    {
                        gameInfo.SetRaceResult(RaceConstants.RACERESULT.LOSE);
                    }

                    raceConnector.SendRaceResult(userInfo, gameInfo, ConnectReceiveEnd);
                }

                Debug.Log("RaceConnector sendResult");
            }
            else
            {
                Debug.LogWarning("RaceConnector sendResult Error!!");
            }
            // Set even when no connector exists, so a missing connector only logs a warning and is
            // never retried.
            sendResult = true;
        }

        // シーンを抜ける
        if (!string.IsNullOrEmpty(raceCore.GetChangeSceneName()))
        {
            // A scene change has been requested by the core; WinFive and debug races set the
            // WinFive connection flag first.
            if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace())
            {
                gameInfo.SetWinFiveConnection(true);
            }

            // ルーレットに遷移させるかチェックする
            if (!OneDayRouletteMain.GoToOneDayRoulette(false))
            {
                SceneChanger.ChangeScene(raceCore.GetChangeSceneName());
            }


            // Removes the debug item before leaving so the next scene does not keep a menu that
            // points at this core.
            if (null != SingletonMonoBehaviour<CommonObject>.Instance)
            {
                if (null != SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow)
                {
                    if (debugMenuItem != null)
                    {
                        SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.RemoveItemByCategory(debugMenuItem.GetCategoryName());
                    }
                    debugMenuItem = null;
                }
            }
        }

        if (debugMenuItem != null)
        {
            debugMenuItem.raceCore = raceCore;
        }

        // Advances the core's state machine on every initialized, unpaused frame, after the result
        // handling above.
        raceCore.UpdateCurrentState();
    }


    #region MonoBehaviour

    void OnDestroy()
    {
        // The names must match the string-started coroutines and follow the LoadFlag order.
        // Stopping by name only affects coroutines started with the string overload, which is why
        // Load and LoadCallback use it.
        string[] FuncName = { "CoroutineLoadStage", "CoroutineLoadHorse", "CoroutineLoadJockey", "CoroutineSystemInit" };
        for (int i = 0; i < m_bLoadComplete.Length; i++)
        {
            if (m_bLoadComplete[i] == false)
            {
                this.StopCoroutine(FuncName[i]);
                Debug.Log("call StopCoroutine " + FuncName[i]);
            }
        }

        RaceConnector.DeleteInstance();

        // レースのユーザー情報削除
        if (gameInfo != null)
        {
            // The race user info is kept after other results, such as LOSE, and deleted only on
            // WIN or DRAW.
            if (gameInfo.RaceResult == RACERESULT.WIN ||
                gameInfo.RaceResult == RACERESULT.DRAW)
            {
                RaceUserInfo.DeleteInstance();
            }
        }

        if (raceCore != null)
        {
            raceCore.OnDestroy();
            raceCore = null;
        }

        if (userInfo != null)
        {
            userInfo = null;
        }

        if (gameInfo != null)
        {
            // Resets whip and friend-ability data on the shared game info before dropping the
            // reference.
            gameInfo.AutoResetWhip();
            gameInfo.InitializeFriendAbility();
            gameInfo = null;
        }

        if (root != null)
        {
            root = null;
        }

        if (inputCatcher != null)
        {
            inputCatcher = null;
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void Awake()
    {
        // forceVictory
        if (Debug.isDebugBuild && SingletonMonoBehaviour<CommonObject>.Instance != null)
        {
            var gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
            if (gameInfo != null && gameInfo.IsForceVictory())
            {
                return;
            }
        }

        // Resets static flags and visibility held by race UI classes, so a new race starts from
        // their defaults.
        RaceTitleController.ResetFlag();
        RaceTextManager.ResetTextFlag();
        RaceSpart.ResetFlag();
        RaceStartScene.ResetFlag();
        RaceRader.ResetVisible();

        // 初期化
        if (raceCore == null)
        {
            raceCore = new CRaceCore();
        }
        if (raceCore != null)
        {
            // A failed Create is only logged; loading still proceeds.
            bool bCreate = raceCore.Create(root);
            if (!bCreate)
            {
                Debug.LogError("TestRace : Awake CRace Create Failed!!");
            }
        }

        for (int i = 0; i < m_bLoadComplete.Length; i++) m_bLoadComplete[i] = false;

        // デバッグメニュー
        if (Debug.isDebugBuild)
        {
            // Drops a menu item left by an earlier Race instance before adding a fresh one.
            if (debugMenuItem != null)
            {
                if (null != SingletonMonoBehaviour<CommonObject>.Instance)
                {
                    if (null != SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow)
                    {
                        SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.RemoveItemByCategory(debugMenuItem.GetCategoryName());
                        debugMenuItem = null;
                    }
                }
            }

            if (debugMenuItem == null)
            {
                debugMenuItem = new DebugMenuForRace();
                SingletonMonoBehaviour<CommonObject>.Instance.DebugWindow.AddMenuItem(debugMenuItem);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        if (SingletonMonoBehaviour<CommonObject>.Instance != null)
        {
            userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        // Force victory marks the result WIN and returns before InitRaceData, so loadStatus stays
        // 0 and nothing loads.
        if (Debug.isDebugBuild && gameInfo != null && gameInfo.IsForceVictory())
        {
            // forceVictory
            gameInfo.SetRaceResult(RaceConstants.RACERESULT.WIN);
            return;
        }

        // 初期化情報送信
        raceCore.InitRaceData(gameInfo, userInfo);

        // ロード開始
        // （ウェイトロード必要なパーツをステージエントリー前にロード）
        loadStatus = ST_LOAD_INIT_COURSE;

        // Drops the menu atlas, then unloads unused assets and runs a collection to free memory
        // before the race loads.
        CommonObject.DestroyMenuModeAtlasSetter();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    // レース更新
    void UpdateRace()
    {
        if (inputCatcher != null)
        {
            inputCatcher.UpdateInputCatcher();
        }

        // 入力処理
        if (!raceCore.IsRaceEnd())
        {
            // Input is only processed until the race ends. NONE and INVALID inputs are ignored,
            // but the catcher is still handed to the core.
            var inputType = inputCatcher.CurrentInputType;
            raceCore.SetInputCatcher(inputCatcher);
            if (inputType != RaceInputCatcher.InputType.NONE && inputType != RaceInputCatcher.InputType.INVALID)
            {
                // 入力処理
                raceCore.InputProcess(inputCatcher, inputType);
            }
        }

        // レース演出システム更新
        if (raceCore.GetSystem() != null)
        {
            // The race system is stepped before the UI, positions, stage, camera and sound, so
            // those read this frame's state.
            raceCore.GetSystem().Process(0);
            raceCore.UpdateModelType();
        }

        // レース状態取得
        bool instancebump = raceCore.GetRaceUI().UpdateRace();

        raceCore.UpdateHorseAndJockeyPos();

        // コース更新
        raceCore.UpdateStage();

        // カメラ更新
        raceCore.RunCameraProcess();

        // 音
        raceCore.SoundProcess();

        // When the UI update returns true, assets are unloaded and memory collected within the
        // same frame.
        if (instancebump)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    #endregion


    #region Coroutine

    // 競馬場ロード
    public IEnumerator CoroutineLoadStage()
    {
        // Retries stage creation once per frame until it succeeds, then sets the Stage flag (index
        // 0).
        while (!raceCore.CreateEntryStage())
        {
            yield return null;
        }
        m_bLoadComplete[0] = true;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return null;
    }
    // ホースロード
    public IEnumerator CoroutineLoadHorse()
    {
        // Same pattern for horses; success sets the Horse flag (index 1).
        while (!raceCore.CreateEntryHorse())
        {
            yield return null;
        }
        m_bLoadComplete[1] = true;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return null;
    }
    // ジョッキーロード
    public IEnumerator CoroutineLoadJockey()
    {
        // Same pattern for jockeys; success sets the Jockey flag (index 2).
        while (!raceCore.CreateEntryJockey())
        {
            yield return null;
        }
        m_bLoadComplete[2] = true;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return null;
    }
    // BelnelinSDK初期化
    public IEnumerator CoroutineSystemInit()
    {
        bool bRes = false;
        do
        {
            // Retried every frame until it succeeds, logging an error on each failed frame;
            // success sets the SystemInit flag (index 3).
            bRes = raceCore.InitTecmoDll(Define.RaceState.TITLE);
            if (!bRes)
            {
                Debug.LogError("TestRace : Start CRace InitBelnelinDll Failed!!");
                yield return null;
            }
        }
        while (!bRes);

        m_bLoadComplete[3] = true;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return null;
    }
    // Load開始
    void Load()
    {
        // Started by name so OnDestroy can stop whichever of them has not finished.
        StartCoroutine("CoroutineLoadHorse");
        Debug.Log("call StartCoroutine CoroutineLoadHorse");
        StartCoroutine("CoroutineLoadJockey");
        Debug.Log("call StartCoroutine CoroutineLoadJockey");
    }
    // ロードコールバック
    void LoadCallback()
    {
        // Outside debug races, the race-start request is sent only when no connector exists yet.
        // IsLoadComplete later waits for that connector's bConnectComplete.
        if (!gameInfo.IsDebugRace())
        {
            var raceConnector = RaceConnector.GetInstance();
            if (raceConnector == null)
            {
                raceConnector = RaceConnector.CreateInstance();
                raceConnector.SendRaceStart(userInfo, gameInfo);
            }
        } 
       
        // Stage loading and system init start only from here, after the asset download has ended.
        StartCoroutine("CoroutineLoadStage");
        Debug.Log("call StartCoroutine CoroutineLoadStage");
        StartCoroutine("CoroutineSystemInit");
        Debug.Log("call StartCoroutine CoroutineSystemInit");
    }
    // ロードが終了したかチェック
    bool IsLoadComplete()
    {
        // All four flags must be set, and for non-debug races a connected RaceConnector must also
        // exist.
        for (int i = 0; i < m_bLoadComplete.Length; i++)
        {
            if (m_bLoadComplete[i] == false) return false;
        }
        
        if (!gameInfo.IsDebugRace())
        {
            var raceConnector = RaceConnector.GetInstance();
            if ((null == raceConnector) || (false == raceConnector.bConnectComplete))
            {
                return false;
            }
        }
        return true;
    }
    // ダウンロードが終了したかチェック
    private bool IsDownloadEnd()
    {
        if (null != SingletonMonoBehaviour<CommonObject>.Instance)
        {
            // A missing AssetDownloadController trips an assertion and returns false. Without
            // CommonObject the method also returns false, so stage loading never starts.
            AssetDownloadController downloadController = SingletonMonoBehaviour<CommonObject>.Instance.gameObject.GetComponent<AssetDownloadController>();
            if (downloadController == null)
            {
                Assertion.Assert(false);
                return false;
            }

            if (downloadController.IsCompleteDownload)
            {
                return true;
            }
        }

        return false;
    }

    #endregion


    void Update()
    {
        // Debug force-victory path. It waits for a connector created elsewhere to finish
        // connecting, then sends a forced WIN once.
        if (Debug.isDebugBuild && gameInfo != null && gameInfo.IsForceVictory())
        {
            var raceConnector = RaceConnector.GetInstance();
            if (raceConnector == null)
            {
                Assertion.Assert(false);
                return;
            }

            if (raceConnector.bConnectComplete == false)
            {
                return;
            }

            // forceVictory
            if (sendResult == false)
            {
                // レースのユーザー情報は送信中にレースに突入すると残るのでここで削除する
                RaceUserInfo raceUserInfo = RaceUserInfo.GetInstance();
                // The race user info is recorded and deleted here so that an entry left from a
                // send in progress does not remain.
                if (raceUserInfo != null)
                {
                    // レースのユーザー情報レコード
                    raceUserInfo.RecordRace();

                    // 出走馬候補数カウント
                    gameInfo.SetEntryHorseCandidacy();

                    RaceUserInfo.DeleteInstance();
                }

                // レース結果セット
                gameInfo.SetRaceResult(RaceConstants.RACERESULT.WIN);

                // 経験値設定。余裕を持って多量経験値をセット
                gameInfo.CalcExp(1000, false);

                raceConnector.SendRaceForceVictory(userInfo, gameInfo);
                sendResult = true;
            }

            // Unlike the send, the steps below are not guarded by sendResult and run on every
            // frame this branch is reached.
            Debug.Log("Scene Race -> " + gameInfo.GetRaceSceneName());

            // データIDをリセットする
            gameInfo.ResetDataID();

            // ルーレットに遷移させるかチェックする
            if (!OneDayRouletteMain.GoToOneDayRoulette(false))
            {
                SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
            }

            Resources.UnloadUnusedAssets();

            return;
        }

        // Load state machine: COURSE starts horse and jockey loads, OTHRE waits for download and
        // then for completion, and the else branch finishes setup.
        if (!raceCore.IsInitialize())
        {
            if (loadStatus == ST_LOAD_INIT_COURSE)
            {
                // ロード開始
                Load();
                loadStatus = ST_LOAD_OTHRE;

            }
            else if (loadStatus == ST_LOAD_OTHRE)
            {
                // ダウンロードが終了したかチェック
                if (IsDownloadEnd() && !bLoadStartStage)
                {
                    // bLoadStartStage makes LoadCallback run only once, even though this check
                    // repeats every frame.
                    LoadCallback();
                    bLoadStartStage = true;
                }
                // 待ち
                if (IsLoadComplete())
                {
                    // The mark icon follows the local player's jockey, found through the gate
                    // index.
                    CJockey jockey = raceCore.GetJockey(raceCore.GetGateIndex());
                    if (null != jockey)
                    {
                        GameObject jockeyObj = jockey.GetMyObject();
                        if (null != jockeyObj)
                        {
                            RaceMarkIcon.SetTargetObject(jockeyObj);
                            RaceMarkIcon.SetParentObject(root);
                        }
                    }

                    // レースのユーザー情報レコード
                    RaceUserInfo raceUserInfo = RaceUserInfo.GetInstance();
                    if (null != raceUserInfo)
                    {
                        raceUserInfo.RecordRace();
                    }

                    // 出走馬候補数カウント
                    if (gameInfo != null)
                    {
                        gameInfo.SetEntryHorseCandidacy();
                    }

                    // ブラックイン(1.0f秒)
                    CommonObject.BlackIn(1.0f);

                    CommonObject.CloseRaceConnectingScreen();

                    // The next frame takes the else branch below.
                    loadStatus = ST_LOAD_END;
                }
            }
            else
            {
                // Computes whip data, marks the system initialized and rearms ST_LOAD_INIT_COURSE.
                // This relies on IsInitialize turning true after this step; otherwise Load would
                // run again on the next frame.
                if (gameInfo != null)
                {
                    gameInfo.CalcWhip();
                }
                raceCore.SetInitTecmoDll(true);

                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                loadStatus = ST_LOAD_INIT_COURSE;
            }
        }
        else if (raceCore.IsPause() == false)
        {
            // 勝負の状態を取得
            if (raceCore.GetStatus() == (int)RaceStatus.COMPETITION)
            {
                // Race updates run only in the COMPETITION status, but ProcessControl runs in
                // every unpaused state.
                UpdateRace();
            }

            ProcessControl();
        }
    }

    void LateUpdate()
    {

        // Runs after Update, so rein positions use the horse and jockey positions set this frame.
        if (raceCore != null && raceCore.IsInitialize())
        {
            float fps = 0.0f;
            if (fpsCounter != null)
            {
                fps = fpsCounter.GetFPS();
            }

            UpdateObjects(fps);

            // シーン変更するなら暗転開始
            if (!string.IsNullOrEmpty(raceCore.GetChangeSceneName()))
            {
                // Fades to black on every frame while a scene change is pending, alongside the
                // scene switch in ProcessControl.
                CommonObject.BlackOut(1f);
            }
        }
    }

}
