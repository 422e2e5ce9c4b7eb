/*
 * Post-race experience screen that counts the earned experience into the player's record and then
 * reveals the level and card-box gains. Start snapshots the player into StartParam and
 * CurrentParam, computes ExpGoal, and subtracts userInfo.AddExp from the current experience before
 * the count-up feeds ExpGoal through gameInfo.CalcExp. Update runs one phase step per frame:
 * AddExp adds experience in chunks, refreshing CurrentParam and EndParam and spawning level-up
 * effects; ShowLevel waits until OnFinishLvupAnimation has balanced every spawned effect;
 * ShowStamina only passes on to ShowCardBox. Close acts only in the End phase and either closes at
 * once or sets requestClose, which Update honours once the fade stops.
 */
using UnityEngine;

public class PlayerLevelup : MonoBehaviour {
    
    public UITexture expBarTexture = null;

    public UILabel GetExpLabel           = null;
    public UILabel CurrentExpLabel       = null;
    public UILabel BonusExpRateLabel     = null;

    public UISprite levelupSprite        = null;
    public UILabel GetLevelFixedLabel    = null;
    public UILabel CurrentLevelLabel     = null;
    public UILabel NextLevelLabel        = null;

    public GameObject staminaRoot        = null;
    public UILabel CurrentStaminaLabel   = null;
    public UILabel NextStaminaLabel      = null;

    public GameObject cardBoxRoot        = null;
    public UILabel CurrentCardBoxLabel   = null;
    public UILabel NextCardBoxLabel      = null;

    public UILabel pushButton            = null;
    
    //アニメーション
    public GameObject LvupOyaObj = null;	//オブジェクトの親
    public GameObject LvupObj    = null;
    /// <summary>
    /// Ring of the last 10 spawned level-up effects. objnum is the next slot, and objdist turns
    /// true after the first wrap; from then on, the slot after each new spawn is destroyed.
    /// </summary>
    private GameObject[] RetObj  = null;
    private int objnum           = 0;
    private bool objdist         = false;

    /// <summary>
    /// Count of spawned level-up effects still running: it goes up at each spawn and down in
    /// OnFinishLvupAnimation, and ShowLevel waits while it is above 0.
    /// </summary>
    private int lvupAnimCount    = 0;
    
    // 画面を閉じるリクエスト
    private bool requestClose    = false;
    
    // 数値の間隔を伸ばす空白フレームカウント
    private int effectFrameCount = 0;
    // --------------------------------------------------------------------------
    private UserInfo userInfo = null;
    private GameInfo gameInfo = null;
    private CRaceCore raceCore = null;
    
    /// <summary>
    /// Start sets it to AddExp again after computing the goal; Update's switch has no case for End,
    /// so nothing more happens in that phase.
    /// </summary>
    private UpdatePhase phase = UpdatePhase.AddExp;
    
    public GameObject LevelRoot    = null;
    public GameObject CardBoxRoot  = null;
    
    /// <summary>
    /// StartParam holds the state before the award. CurrentParam and EndParam are re-read from
    /// userInfo after each count-up step, so EndParam ends up as the state after the full award.
    /// </summary>
    private UserInfoParam StartParam  = null;
    private UserInfoParam EndParam    = null;
    private UserInfoParam CurrentParam= null;
    
    /// <summary>
    /// ExpNow counts how much of ExpGoal has been passed to CalcExp so far; the count-up stops when
    /// the two meet.
    /// </summary>
    private int ExpNow   = 0;
    private int ExpGoal  = 0;
    
    //報酬演出中の音量の設定
    private int SE_VOLUME_COUNT_UP          = 100;
    private int SE_VOLUME_LEVELUP_PLAYER    = 100;
    
    readonly private Vector3 HeartPlatePosition = new Vector3(95.0f, -120.0f, -20.0f);

    /// <summary>
    /// Full-size scale of the bar, captured in Start before any UV scaling.
    /// </summary>
    private Vector3 ExpBarScaleMax = Vector3.zero;

    // --------------------------------------------------------------------------
    private void UpdateExpBar() {
        // Fill fraction: for example, 30 of 120 exp gives 0.25 of ExpBarScaleMax along X.
        float present = (float)CurrentParam.CurrentExp / (float)CurrentParam.NextLvUpExp;
        UITextureUtil.SetUVScaleX(expBarTexture, ExpBarScaleMax, present);
    }
    
    // --------------------------------------------------------------------------
    private void AddExp(int point, bool doSave) {
        if( gameInfo!=null ){
            // doSave is true only for the last chunk of the count-up.
            gameInfo.CalcExp(point, doSave);
        }
    }
    
    // --------------------------------------------------------------------------
    void Update () {
        // Both are set only when Start found them, so a failed Start leaves the screen idle.
        if (gameInfo == null || userInfo == null) {
            return;
        }

        switch (phase) {
            case UpdatePhase.AddExp :
                UpdateExp_AddExp();
                break;
            case UpdatePhase.ShowLevel :
                UpdateExp_ShowLevel();
                break;
            case UpdatePhase.ShowStamina :
                UpdateExp_ShowStamina();
                break;
            case UpdatePhase.ShowCardBox :
                UpdateExp_ShowCardBox();
                break;
        }

        // Closing waits for requestClose and for CommonObject's fade to stop changing, so a
        // winner's BlackOut finishes first.
        if (raceCore != null &&
            raceCore.GetRaceUI() != null &&
            requestClose &&
            CommonObject.IsChangingFadeAlpha() == false) {
            raceCore.GetRaceUI().ClosePlayerLevelup();
        }
    }

    private void UpdateExp_AddExp() {
        if (userInfo != null) {
            // At maximum level no experience is added, and the level phase takes over.
            if (userInfo.IsLevelMax()) {
                phase = UpdatePhase.ShowLevel;
                return;
            }

            float point = ExpGoal;
            // 自然に見えるようにするため、一定時間に演算するポイントを設定する
            float time = 30f;
            // When the goal exceeds the exp needed for the next level, the step is that
            // requirement divided back by both rates, spread over 30 frames. Otherwise the whole
            // goal is spread over 15 to 30 frames in proportion to it. Example: goal 60 and
            // NextLvUpExp 200 give time = clamp(9, 15, 30) = 15 and a step of 4, so 15 frames.
            if (CurrentParam.NextLvUpExp < ExpGoal) {
                point = ((float)CurrentParam.NextLvUpExp / GetRaceExpRate()) / GetBonusExpRate();
            } else {
                time = Mathf.Clamp(((float)30 * ExpGoal) / CurrentParam.NextLvUpExp, 15f, 30f);
            }
            int calcPoint = (int)(point / time);


            // The step is at least 1 per frame, and the last step is cut to the remainder so
            // ExpNow lands exactly on ExpGoal.
            if (calcPoint < 1) {
                calcPoint = 1;
            }
            if (ExpGoal <= ExpNow + calcPoint) {
                calcPoint = ExpGoal - ExpNow;
                phase = UpdatePhase.ShowLevel;
            }
            ExpNow += calcPoint;
            int prevLevel = CurrentParam.Level;
            AddExp(calcPoint, ExpGoal == ExpNow);
            CurrentParam.SetUserInfoParam(userInfo);
            EndParam.SetUserInfoParam(userInfo);
            int currentLevel = CurrentParam.Level;
            // A level gained in this step spawns an effect under LvupOyaObj and counts it for
            // ShowLevel to wait on.
            if (prevLevel < currentLevel) {
                RetObj[objnum] =  (GameObject)GameObject.Instantiate( LvupObj, Vector3.right, Quaternion.identity );
                RetObj[objnum].transform.parent = LvupOyaObj.transform;
                RetObj[objnum].transform.localScale =new Vector3(1.0f,1.0f,1.0f);
                RetObj[objnum].transform.localPosition = new Vector3( 0.0f, -40.0f, -100.0f );
                RetObj[objnum].SetActive(true);
                lvupAnimCount++;
				
	            objnum++;
				
	            // After 10 spawns objnum wraps to 0. From then on the object in the slot just
	            // advanced to is destroyed, so at most 9 ring entries stay alive after each step.
	            if( objnum == 10 ){
	                objnum = 0;
	                objdist = true;
	            }
	            if( objdist ){
	                Destroy( RetObj[objnum] );
	            }
                
                // A one-level gain plays the level-up jingle; a jump of two or more levels in one
                // step plays GSP_RAITING instead.
                if (prevLevel == (currentLevel - 1)) {
                    GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_LEVELUP_PLAYER_JIN, SE_VOLUME_LEVELUP_PLAYER, false);
                } else {
                    GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RAITING, SE_VOLUME_LEVELUP_PLAYER, false);
                }
            }
            GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_COUNT_UP, SE_VOLUME_COUNT_UP, false);
        }

        UpdateExpBar();
        if (CurrentExpLabel != null) {
            CurrentExpLabel.text = "" + CurrentParam.CurrentExp;
            CurrentExpLabel.text += " / " + CurrentParam.NextLvUpExp;
        }
    }

    private void UpdateExp_ShowLevel() {
        // With no level gain, the level, stamina and card-box phases are skipped entirely.
        if (StartParam.Level == EndParam.Level) {
            phase = UpdatePhase.End;
            return;
        }
        // Waits until every spawned level-up effect has reported back through
        // OnFinishLvupAnimation.
        if (0 < lvupAnimCount) {
            return;
        }
        if (LevelRoot != null &&
            LevelRoot.activeSelf == false) {
            LevelRoot.SetActive(true);
        }
        UpdateLevelUpUILevel(true);
        // The level display is held for 10 frames before moving on; effectFrameCount is shared
        // with ShowCardBox and reset at each switch.
        effectFrameCount++;
        if (10 <= effectFrameCount) {
            effectFrameCount = 0;
            phase = UpdatePhase.ShowStamina;
        }
    }

    private void UpdateExp_ShowStamina() {
        // Passes straight through, so the stamina panel stays as Start left it, hidden.
        phase = UpdatePhase.ShowCardBox;
    }

    private void UpdateExp_ShowCardBox() {
        // CardBoxRoot, a field separate from cardBoxRoot, is activated unconditionally;
        // cardBoxRoot inside the update call still depends on the card list having grown.
        if (CardBoxRoot != null) {
            CardBoxRoot.SetActive(true);
        }
        UpdateLevelUpUICardBox(true);
        effectFrameCount++;
        if (10 <= effectFrameCount) {
            effectFrameCount = 0;
            phase = UpdatePhase.End;
        }
    }

    // --------------------------------------------------------------------------
    void Start () {
        //-------------------------------------------------------
        // エラートラップ
        if (CommonObject.Instance == null) {
            return;
        }
        if (CommonObject.Instance.GameInformation == null ||
            CommonObject.Instance.TargetUserInfo == null) {
            return;
        }
        gameInfo = CommonObject.Instance.GameInformation;
        userInfo = CommonObject.Instance.TargetUserInfo;

        //-------------------------------------------------------
        // Start
        if (CRaceCore.GetInstance() == null) {
            return;
        }
        raceCore = CRaceCore.GetInstance();

		// Fresh ring for level-up effects; the wrap logic is in UpdateExp_AddExp.
		RetObj	= new GameObject[10];
		objnum	= 0;
		objdist	= false;
		
        // ステータス用バーのUV座標の変更に使う
        if (expBarTexture != null) {
            ExpBarScaleMax = expBarTexture.transform.localScale;
        }

        if (gameInfo != null && userInfo != null) {
            StartParam        = new UserInfoParam(userInfo);
            CurrentParam      = new UserInfoParam(userInfo);
            Debug.Log(userInfo.ToString());

            //アプリ再起動時の際は、地方騎手経験値分を除いた数値を加算しておかないと経験値が獲得しやすいものになってしまう
            int selectUmaban = gameInfo.GetSelectUmaban() - 1;
            // The selected umaban minus one is the index. Twice its total grade point is added to
            // current exp before AddExp is read.
            int bonus = CRideGrading.GetTotalGradePoint( selectUmaban ) * 2;		//地方騎手経験値

            userInfo.AddCurrentExp(bonus);
            // getExp is read after the bonus was added, and the same amount is then taken off
            // current exp before the count-up starts.
            int getExp        = userInfo.AddExp;
            userInfo.AddCurrentExp(-userInfo.AddExp);
            Debug.Log("getExp = " + getExp);

            ExpNow    = 0;
            // GetFinalExp scales getExp by the race and bonus rates.
            ExpGoal   = GetFinalExp(getExp);
            
            EndParam          = new UserInfoParam(userInfo);
            Debug.Log(userInfo.ToString());
            Debug.Log(StartParam.ToString());
            Debug.Log(CurrentParam.ToString());
            Debug.Log(EndParam.ToString());

            if (GetExpLabel != null) {
                // GetExp is used only for this log line.
                Debug.Log("GetExp()      : " + GetExp(StartParam, EndParam));
                Debug.Log("GetFinalExp() : " + GetFinalExp(getExp));
                GetExpLabel.text = "" + ExpGoal;
            }
            if (CurrentExpLabel != null) {
                CurrentExpLabel.text = "" + StartParam.CurrentExp;
                CurrentExpLabel.text += " / " + StartParam.NextLvUpExp;
            }
            if (BonusExpRateLabel != null) {
                float bonusExpRate = GetBonusExpRate();
                // The rate label is shown only for a rate above 1; for example, 1.5 becomes 1.5
                // plus the suffix.
                if (1f < bonusExpRate) {
                    BonusExpRateLabel.text = bonusExpRate.ToString() + "倍";
                    BonusExpRateLabel.gameObject.SetActive(true);
                }
            }
            // All three panels get their texts now but stay hidden until their phases show them.
            UpdateLevelUpUILevel(false);
            UpdateLevelUpUIStamina(false);
            UpdateLevelUpUICardBox(false);
            phase = UpdatePhase.AddExp;
        }

        UpdateExpBar();

        AddHeartPlate();
    }
    
    private void AddHeartPlate() {
        // The heart plate becomes a child of this object at HeartPlatePosition with unit scale.
        var heartPlate = GameObjectUtility.InstantiateWithComponent<HeartPlate>("Prefab/GameUI/HeartPlate");
        heartPlate.transform.parent = transform;
        heartPlate.transform.localPosition = HeartPlatePosition;
        heartPlate.transform.localScale = Vector3.one;
        heartPlate.gameObject.SetActive(true);
        heartPlate.ShowHeartFrame(true);
    }


    // --------------------------------------------------------------------------
    private void UpdateLevelUpUILevel(bool isShow) {
        if (userInfo == null) {
            return;
        }

        if (GetLevelFixedLabel != null) {
            GetLevelFixedLabel.gameObject.SetActive(isShow);
        }

        if (CurrentLevelLabel != null) {
            CurrentLevelLabel.gameObject.SetActive(isShow);
            // The text is rebuilt on every call, so the arrow below is never appended twice.
            CurrentLevelLabel.text = "" + StartParam.Level;
	    }

        // The next-level label and the level-up sprite appear only when the level rose.
        if (StartParam.Level < EndParam.Level) {
            if (CurrentLevelLabel != null) {
                CurrentLevelLabel.text += " → ";
            }
            if (NextLevelLabel != null) {
                NextLevelLabel.gameObject.SetActive(isShow);
                NextLevelLabel.text = "" + EndParam.Level;
            }
            if (levelupSprite != null) {
                levelupSprite.gameObject.SetActive(isShow);
            }
        }
    }

    // --------------------------------------------------------------------------
    private void UpdateLevelUpUIStamina(bool isShow) {
        if (userInfo == null) {
            return;
        }
        
        if (staminaRoot != null) {
            // staminaRoot can be shown only when StaminaMax grew; otherwise it is always hidden.
            if (StartParam.StaminaMax < EndParam.StaminaMax) {
                staminaRoot.SetActive(isShow);
            } else {
                staminaRoot.SetActive(false);
            }
        }

        if (CurrentStaminaLabel != null) {
            CurrentStaminaLabel.text = "" + StartParam.StaminaMax;

            if (StartParam.StaminaMax < EndParam.StaminaMax) {
                CurrentStaminaLabel.text += " → ";
                if (NextStaminaLabel != null) {
                    NextStaminaLabel.gameObject.SetActive(isShow);
                    NextStaminaLabel.text = "" + EndParam.StaminaMax;
                }
            }
        }
    }

    // --------------------------------------------------------------------------
    private void UpdateLevelUpUICardBox(bool isShow) {
        if (userInfo == null) {
            return;
        }
        
        if (cardBoxRoot != null) {
            if (StartParam.CardListSize < EndParam.CardListSize) {
                cardBoxRoot.SetActive(isShow);
            } else {
                cardBoxRoot.SetActive(false);
            }
        }

        if (CurrentCardBoxLabel != null) {
            CurrentCardBoxLabel.text = "" + StartParam.CardListSize;

            if (StartParam.CardListSize < EndParam.CardListSize) {
                CurrentCardBoxLabel.text += " → ";
                if (NextCardBoxLabel != null) {
                    NextCardBoxLabel.gameObject.SetActive(isShow);
                    // The next card-box count gets a unit suffix.
                    NextCardBoxLabel.text = "" + EndParam.CardListSize + "枠";
                }
            }
        }
    }

    // --------------------------------------------------------------------------
    private void Close() {
        // Ignored until the count-up and reveal phases have finished.
        if (phase != UpdatePhase.End) {
            return;
        }
        // WinFive and debug races close through requestClose without a blackout.
        if (gameInfo != null && (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace())) {
            // WinFiveでは何かしらのボタンで閉じるようにする
            requestClose = true;
            return;
        }
        if (raceCore != null) {
            // A winner gets a 1.0f blackout, and the close waits in Update for the fade; otherwise
            // the level-up screen closes at once.
            if (raceCore.IsWinner()) {
                CommonObject.BlackOut(1.0f);
                requestClose = true;
            } else if (raceCore.GetRaceUI() != null) {
                raceCore.GetRaceUI().ClosePlayerLevelup();
            }
        }
    }

    /// <summary>
    /// Called once per finished effect; it balances the increment made at each spawn.
    /// </summary>
    public void OnFinishLvupAnimation() {
        lvupAnimCount--;
    }

    // --------------------------------------------------------------------------
    private int GetNextPlayerExp(int level) {
        int nextExp = 0;
        // レベルテーブルから次に必要な経験値を取得し、所持しているレベル数から必要EXPを割り出す
        PlayerLevelTable playerLevelTable = new PlayerLevelTable();
        // The level table is loaded on every call; levels at or above the maximum need 0 exp.
        playerLevelTable.Load("Table/Share/PlayerLevel", true);
        int maxLevel = playerLevelTable.GetLevelMax();
        if (level < maxLevel) {
            nextExp = playerLevelTable.GetNextExp(level);
        }
        return nextExp;
    }

    private int GetExp(UserInfoParam start, UserInfoParam end) {
        int calcExp = 0;
        // Sums exp across a level gain: the rest of the start level, the end level's current exp
        // and each full level in between. Example: start level 3 at 40/100 and end level 5 at 30
        // gives 60 + 30 + GetNextPlayerExp(4).
        if (start.Level < end.Level) {
            // レベルが上がっている
            // 今のレベルの未獲得を足す
            calcExp = start.NextLvUpExp - start.CurrentExp;
            // レベルアップしてからの経験値を足す
            calcExp += end.CurrentExp;
            // レベルアップした分のレベルの経験値を足す
            for (int level = start.Level + 1; level < end.Level; level++) {
                calcExp += GetNextPlayerExp(level);
            }
        } else {
            // レベルが同じなら経験値を足すだけ
            calcExp = end.CurrentExp - start.CurrentExp;
        }
        return calcExp;
    }

    private int GetFinalExp(int exp) {
        // exp is multiplied by the race rate, added to AddExp, capped at ExpMax and multiplied by
        // the bonus rate, truncating twice. Example: exp 100, rate 1.5, AddExp 100, ExpMax 200 and
        // bonus 2 give 150, then min(250, 200) = 200, then 400.
        int getExp = (int)((float)exp * GetRaceExpRate());
        if (userInfo != null) {
            getExp = (int)(Mathf.Min(userInfo.AddExp + getExp, userInfo.ExpMax) * GetBonusExpRate());
        }
        return getExp;
    }

    private float GetRaceExpRate() {
        float expRate = 1f;
        if (gameInfo != null) {
            expRate = gameInfo.ExpRate;
        }
        return expRate;
    }

    private float GetBonusExpRate() {
        float bonusExpRate = 1f;
        if (userInfo != null) {
            // The rate is 1 unless a valid UpExp bonus exists, in which case its EffectValue is
            // the multiplier.
            Bonus bonus = userInfo.GetValidBonus(Bonus.BonusType.UpExp);
            if (bonus != null) {
                bonusExpRate = bonus.EffectValue;
            }
        }
        return bonusExpRate;
    }

    public void SetButtonText(string text) {
        if (pushButton != null) {
            pushButton.text = text;
        }
    }

    // --------------------------------------------------------------------------
    private class UserInfoParam {
        public UserInfoParam(UserInfo userInfo) {
            SetUserInfoParam(userInfo);
        }

        public int CurrentExp {
            get;
            set;
        }

        public int NextLvUpExp {
            get;
            set;
        }

        public int Level {
            get;
            set;
        }

        public int StaminaMax {
            get;
            set;
        }

        public int CardListSize {
            get;
            set;
        }

        public void SetUserInfoParam(UserInfo userInfo) {
            CurrentExp   = userInfo.CurrentExp;
            NextLvUpExp  = userInfo.NextLvUpExp;
            Level        = userInfo.Level;
            StaminaMax   = userInfo.StaminaMax;
            CardListSize = userInfo.CardListSize;
        }

        public override string ToString() {
            return string.Format("[UserInfoParam: CurrentExp={0}, NextLvUpExp={1}, Level={2}, StaminaMax={3}, CardListSize={4}]", CurrentExp, NextLvUpExp, Level, StaminaMax, CardListSize);
        }
    }

    // --------------------------------------------------------------------------
    private enum UpdatePhase {
        Init,
        AddExp,
        ShowLevel,
        ShowStamina,
        ShowCardBox,
        End,
    }
}
