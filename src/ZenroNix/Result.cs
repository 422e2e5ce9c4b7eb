/*
 * Builds the post-race result panel for the selected horse. SetRaceCore reads that horse's result
 * from the race core and fills in the rank sprite, time, Umaban and name. Start adds the title
 * banner, plus a plate or medal, only when that horse ranked 0 in the race whose Racenum is one
 * below GetRaceMaxCount. The nested UIRaceTitleClear, UIPlate and UIMedal classes pick a sprite or
 * text from the scene flag and DreamRaceStep. The OnFinish methods add flash and sound effects,
 * and SetActive shows or hides every part together.
 */
using UnityEngine;

public class Result : RaceUIObject {
    /// <summary>
    /// Title banner with a root, a particle sprite and two text sprites. Setup chooses both text
    /// sprites from the scene flag and shows the root only if a text stayed active.
    /// </summary>
    [System.Serializable]
    public class UIRaceTitleClear {
        public GameObject Root;
        public UISprite Particle;
        public UISprite Text1;
        public UISprite Text2;

        /// <summary>
        /// Indices 0–2 serve scene flags 0–2; indices 3–5 are picked by DreamRaceStep when the
        /// scene flag is 3.
        /// </summary>
        private readonly string[] RaceTitleClearSpriteName = {
                "040080009",
                "040080006",
                "040080007",
                "040080008",
                "040080010",
                "040080011"};
        /// <summary>
        /// Each part is null-checked, so a banner wired with only some parts still toggles.
        /// </summary>
        public void SetActive(bool bActive)
        {
            if (null != Root)
            {
                Root.SetActive(bActive);
            }
            if (null != Particle)
            {
                Particle.gameObject.SetActive(bActive);
            }
            if (null != Text1)
            {
                Text1.gameObject.SetActive(bActive);
            }
            if (null != Text2)
            {
                Text2.gameObject.SetActive(bActive);
            }
        }

        public void Setup(GameInfo gameInfo, UserInfo userInfo)
        {
            // When either info is null nothing changes, and Root keeps its current state.
            if (null != gameInfo && null != userInfo)
            {
                // 冠名
                SetupText(gameInfo, userInfo, Text1);
                SetupText(gameInfo, userInfo, Text2);


                // SetupText hides a sprite whose scene flag or step has no case, so Root is shown
                // only when at least one text got a sprite name; Root is never hidden here.
                if (Text1.gameObject.activeSelf
                    || Text2.gameObject.activeSelf)
                {
                    Root.SetActive(true);
                }
            }
        }
        
        private void SetupText(GameInfo gameInfo, UserInfo UserInfo, UISprite sprite)
        {
            if (null != sprite)
            {
                // Scene flags 0–2 pick a fixed sprite, flag 3 defers to DreamRaceStep, and any
                // other value hides this sprite.
                int sceneFlag = gameInfo.GetSceneCheck();
                switch (sceneFlag)
                {
                    case 0:
                        sprite.spriteName = RaceTitleClearSpriteName[0];
                        break;
                    case 1:
                        sprite.spriteName = RaceTitleClearSpriteName[1];
                        break;
                    case 2:
                        sprite.spriteName = RaceTitleClearSpriteName[2];
                        break;
                    case 3:
                        SetupDreamText(gameInfo, UserInfo, sprite);
                        break;
                    default:
                        sprite.gameObject.SetActive(false);
                        Debug.Log("Result.cs SetupText gameInfo.GetSceneCheck() = " + gameInfo.GetSceneCheck());
                        break;
                }
            }
        }
        
        private void SetupDreamText(GameInfo gameInfo, UserInfo userInfo, UISprite sprite)
        {
            if (null != sprite)
            {
                int dreamStep = userInfo.DreamRaceStep;

                // Steps 0 and 1 map to index 3, steps 2 and 4 to index 4, and steps 3 and 5–7 to
                // index 5; for example, step 4 gives RaceTitleClearSpriteName[4]. Any other step,
                // including a negative one, hides the sprite.
                switch (dreamStep)
                {
                    case 0:
                    case 1:
                        sprite.spriteName = RaceTitleClearSpriteName[3];
                        break;
                    case 2:
                    case 4:
                        sprite.spriteName = RaceTitleClearSpriteName[4];
                        break;
                    case 3:
                        sprite.spriteName = RaceTitleClearSpriteName[5];
                        break;
                    case 5:
                    case 6:
                    case 7:
                        sprite.spriteName = RaceTitleClearSpriteName[5];
                        break;
                    default:
                        sprite.gameObject.SetActive(false);
                        Debug.Log("Result.cs SetupDreamText userInfo.DreamRaceStep = " + userInfo.DreamRaceStep);
                        break;
                }
            }
        }
    }
    
    /// <summary>
    /// Difficulty plate with a title label, filled only when the scene flag is 1; for other flags,
    /// Setup leaves the sprite and text as they were.
    /// </summary>
    [System.Serializable]
    public class UIPlate {
        public GameObject Root;
        public UISprite Base;
        public UISprite Plate;
        public UILabel Text;

        private readonly string[] PlateSpriteName = { 
            "title_plate_01",
                "title_plate_02",
                "title_plate_03",
                "title_plate_04",
        };

        public void SetActive(bool bVisible) {
            if (null != Root) {
                Root.SetActive(bVisible);
            }

            if (null != Base) {
                Base.gameObject.SetActive(bVisible);
            }

            if (null != Plate) {
                Plate.gameObject.SetActive(bVisible);
            }

            if (null != Text) {
                Text.gameObject.SetActive(bVisible);
            }
        }

        public void Setup(GameInfo gameInfo, UserInfo userInfo) {

            if (null != gameInfo && null != userInfo) {
                SetupPlate(gameInfo, userInfo, Plate);

                // 冠名
                SetupText(gameInfo, userInfo, Text);
            }
        }
        
        public void SetupPlate(GameInfo gameInfo, UserInfo userInfo, UISprite sprite) {
           // 難易度
            if (null != sprite) {
                int sceneFlag = gameInfo.GetSceneCheck();
                        
                if (sceneFlag == 1) {
                    
                    RaceSettingsTable table = gameInfo.GetRaceSettingsTable();
                    int raceId = gameInfo.GetDataID();
                    // The difficulty comes from the race settings table for the current data ID.
                    int setDifficulty = table.GetDifficulty(raceId);

                    // Difficulties 0–2 map one-to-one, 3 and 4 share the last plate, and any other
                    // value also falls back to the last plate after asserting.
                    switch(setDifficulty) {
                        case 0:
                            sprite.spriteName = PlateSpriteName[0];
                            break;
                        case 1:
                            sprite.spriteName = PlateSpriteName[1];
                            break;
                        case 2:
                            sprite.spriteName = PlateSpriteName[2];
                            break;
                        case 3:
                        case 4:
                            sprite.spriteName = PlateSpriteName[3];
                            break;
                        default:
                            sprite.spriteName = PlateSpriteName[3];
                            Assertion.Assert(false);
                            Debug.Log("Result.cs SetupPlate difficulty = " + setDifficulty);
                            break;
                    }
                }
            }
        }
        
        public void SetupText(GameInfo gameInfo, UserInfo UserInfo, UILabel label) {
            if (null != label) {
                int sceneFlag = gameInfo.GetSceneCheck();
                
                if (sceneFlag == 1) {

                    // The title index is the race manager ID minus one (ID 5 reads string 4). It
                    // is read from the CommonObject singleton's user info and title manager rather
                    // than from the arguments, so a missing singleton raises a
                    // NullReferenceException.
                    int titleID = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.GetRaceManagerID() - 1;
                    string titleText = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.TitleData.TitleManager.GetString(titleID);

                    //---------------------------------------
                    //  テキストが12文字より多ければ、縮小して表示
                    if( titleText.Length > 12 ){
                        // Only the x scale shrinks, so the title fits a 12-character width. For
                        // example, 16 characters give 12/16 = 0.75, an x scale of 26.25 against
                        // the fixed 35. Titles of 12 or fewer characters keep the label's existing
                        // scale.
                        float textLen = 12f / (float)titleText.Length;
                        label.transform.localScale = new Vector3( 35f*textLen, 35f, 1.0f ); 
                    }
                    
                    label.text = titleText;
                }
            }
        }
    }

    /// <summary>
    /// Medal sprite, filled only when the scene flag is 3 and chosen by DreamRaceStep.
    /// </summary>
    [System.Serializable]
    public class UIMedal {
        public GameObject Root;
        public UISprite Base;
        public UISprite Medal;
        
        private readonly string[] MedalSpriteName = {
                "jky_medal_01",
                "jky_medal_02",
                "jky_medal_03",
                "jky_medal_04",
                "jky_medal_05",
                "jky_medal_06",
                "jky_medal_07",
                "jky_medal_07"
            };

        public void SetActive(bool bActive) {
            if (null != Root) {
                Root.SetActive(bActive);
            }

            if (null != Base) {
                Base.gameObject.SetActive(bActive);
            }

            if (null != Medal) {
                Medal.gameObject.SetActive(bActive);
            }
        }

        public void Setup(GameInfo gameInfo, UserInfo userInfo) {

            if (null != gameInfo && null != userInfo) {
                SetupMedal(gameInfo, userInfo, Medal);
            }
        }

        public void SetupMedal(GameInfo gameInfo, UserInfo userInfo, UISprite sprite) {
            if (null != sprite) {
                int sceneFlag = gameInfo.GetSceneCheck();

                if (sceneFlag == 3) {
                    int dreamStep = userInfo.DreamRaceStep;

                    // Steps 0–5 use the matching index, steps 6 and 7 share index 6, and any other
                    // step hides the medal; for example, step 7 gives MedalSpriteName[6].
                    switch (dreamStep) {
                        case 0:
                            sprite.spriteName = MedalSpriteName[0];
                            break;
                        case 1:
                            sprite.spriteName = MedalSpriteName[1];
                            break;
                        case 2:
                            sprite.spriteName = MedalSpriteName[2];
                            break;
                        case 3:
                            sprite.spriteName = MedalSpriteName[3];
                            break;
                        case 4:
                            sprite.spriteName = MedalSpriteName[4];
                            break;
                        case 5:
                            sprite.spriteName = MedalSpriteName[5];
                            break;
                        case 6:
                        case 7:
                            sprite.spriteName = MedalSpriteName[6];
                            break;
                        default:
                            sprite.gameObject.SetActive(false);
                            Debug.Log("Result.cs SetupMedal step = " + userInfo.DreamRaceStep);
                            break;
                    }
                }
            }
        }
    }
    
    public Umaban umaban;
    public UISprite spriteRank;
    public UILabel labelHorsename;
    public UILabel labelTime;
    /// <summary>
    /// Hidden in Start when the stored rank is above 0.
    /// </summary>
    public ParticleSystem starEffect;
    /// <summary>
    /// Hidden in Start when the stored rank is above 2.
    /// </summary>
    public UITexture[] lineLight;
    public UIPlate Plate;
    public UIMedal Medal;
    public UIRaceTitleClear RaceTitleClear;
    /// <summary>
    /// Zero-based finishing position of the selected horse. It stays -1 until SetRaceCore or the
    /// title check in Start reads the result.
    /// </summary>
    private int rank = -1;

    /// <summary>
    /// Runs the base Start and then disables Update for this component. The base may leave gameInfo
    /// null, so gameInfo is read again from CommonObject here.
    /// </summary>
    private void Start() {
        base.Start();
        enabled = false;

        if (null == gameInfo && null != SingletonMonoBehaviour<CommonObject>.Instance) {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }
        
        CGeneralPurpose general = CGeneralPurpose.Instance(); 
        if (null != general)
        {
            // These checks use the rank stored by SetRaceCore. If SetRaceCore has not run yet,
            // rank is still -1 and neither effect is hidden. The checks also run only when
            // CGeneralPurpose.Instance() is non-null.
            if( 0 < rank )
            {
                if (null != starEffect)
                {
                    starEffect.gameObject.SetActive(false);
                }
            }
            if( 2 < rank )
            {
                if (null != lineLight)
                {
                    for (int i = 0; i < lineLight.Length; i++)
                    {
                        lineLight[i].gameObject.SetActive(false);
                    }
                }
            }
        }
        
                
        // 称号
        if (null != gameInfo && null != raceCore) {
            
            int selectIndex = gameInfo.GetSelectUmaban();
            // Converts the one-based selection to a result index, clamping 0 or less to 0; for
            // example, selection 3 reads result 2.
            selectIndex = Mathf.Max(selectIndex - 1, 0);
            
            CRaceInitData.RaceResultData raceResultData = raceCore.GetResult(selectIndex);
            
            rank = raceResultData.iRank;
            
            bool hitTop = (rank == 0);
            int currentRacenum = gameInfo.Racenum;
            int maxRacenum = gameInfo.GetRaceMaxCount();


            // Title panels appear only for rank 0 in the final race: with Racenum 2 and
            // GetRaceMaxCount 3, a rank of 0 qualifies, while Racenum 1 does not.
            if( hitTop && (currentRacenum + 1) == maxRacenum ) {
                // 称号パネル
                if (null != RaceTitleClear) {
                    RaceTitleClear.Setup(gameInfo, userInfo);
                }
                int sceneFlag = gameInfo.GetSceneCheck();
                // Scene flag 1 adds the plate, and flag 3 adds the medal and the paper-snow
                // effect; any other flag gets only the title banner.
                switch (sceneFlag) {
                    case 1:
                        if (null != Plate) {
                            Plate.Setup(gameInfo, userInfo);
                        }
                        break;
                case 3:
                        if (null != Medal) {
                            Medal.Setup(gameInfo, userInfo);
                        }
                        ShowPaperSnow();
                        break;
                }
            }
        }
    }

    private void SetSpriteRank(int rank) {
        if (null != spriteRank) {
            // Replaces the last two characters of the current sprite name with the one-based rank
            // padded to two digits: rank 0 gives a name ending in 01, and rank 11 one ending in
            // 12. The current name needs at least two characters, or Substring throws.
            string spriteName = spriteRank.spriteName.Substring(0, spriteRank.spriteName.Length - 2);
            if (10 <= (rank + 1)) {
                spriteName = spriteName + string.Empty + (rank + 1);
            }
            else {
                spriteName = spriteName + "0" + (rank + 1);
            }
            spriteRank.spriteName = spriteName;
        }
    }

    private void SetHorseName(string name) {
        if (null != labelHorsename) {
            labelHorsename.text = name;
        }
    }

    private void SetTime(float time) {
        if (null != labelTime) {
            // Formats the time as minutes, a dot, then seconds with one decimal: 125.3 seconds
            // gives 2 minutes with 5.3 left, shown as 2.05.3.
            int min = (int)(time / 60f);
            time -= min * 60f;
            labelTime.text = min.ToString() + "." + time.ToString("00.0");
        }
    }
    
    private void SetUmaban(int entryNum, int number) {
        if( null != umaban )
        {
            umaban.SetUmaban(entryNum, number);
        }
    }
    
    /// <summary>
    /// This hides the base SetRaceCore rather than overriding it, so this version runs only when
    /// called through a Result-typed reference. Unlike Start, it fills the visible fields at once,
    /// so it can run before Start. If gameInfo is still null after the CommonObject lookup, the
    /// next line raises a NullReferenceException.
    /// </summary>
    public void SetRaceCore(CRaceCore core) {
        base.SetRaceCore(core);

        if (null == gameInfo && null != SingletonMonoBehaviour<CommonObject>.Instance) {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

            int horseID = gameInfo.GetSelectHorseID();
            string horseName = HorseTable.GetHorseName((uint)horseID);

            int selectIndex = gameInfo.GetSelectUmaban();
            selectIndex = Mathf.Max(selectIndex - 1, 0);
            
            // The result is read from the passed core, not the stored raceCore field, though the
            // base call has just made them the same.
            CRaceInitData.RaceResultData raceResultData = core.GetResult(selectIndex);

            rank = raceResultData.iRank;
            SetSpriteRank(rank);
            SetTime(raceResultData.fGoalTime);
            // This passes the zero-based index, not the one-based selection.
            SetUmaban(core.GetMaxEntry(), selectIndex);
            
            SetHorseName(horseName);
    }

    private void ShowPaperSnow() {
        // PaperSnow作成
        {
            var effect = GameObjectUtility.Instantiate("Prefab/GameUI/PaperSnow");
            if (effect != null) {
                GameObjectUtility.SetLayer(effect, "Object2D");
                effect.transform.parent = this.transform;
                // Down 720 plus up 1360 plus back 60 places the effect at (0, 640, -60) relative
                // to this object.
                effect.transform.localPosition = Vector3.down * 720.0f + Vector3.up * 1360.0f + Vector3.back * 60.0f;
                effect.transform.localScale = Vector3.one;
                effect.SetActive(true);
            }
        }

        // SE
        GRSPSoundPlayer.PlaySEFade(GRSPSoundPlayer.SE.GSP_AFTER_RACE_CLEAR_C, 100, false, 0.2f);
    }

    /// <summary>
    /// Scene flag 1 reveals the plate root after the title banner, and flag 3 does nothing. The
    /// sound plays for every flag, even when gameInfo is null.
    /// </summary>
    public void OnFinishRaceTitleClearEffect() {

        if (null != gameInfo) {
            int sceneFlag = gameInfo.GetSceneCheck();

            switch (sceneFlag) {
                case 1:
                    if (null != Plate) {
                        Plate.Root.SetActive(true);
                    }
                    break;
                case 3:
                    // Do nothing
                    break;
            }
        }

        // SE
        GRSPSoundPlayer.PlaySEFade(GRSPSoundPlayer.SE.GSP_AFTER_RACE_CLEAR_A, 100, false, 0.5f);
    }

    public void OnFinishPlateEffect() {

        if (null != Plate) {
            // カードフラッシュ
            {
                // Spawns a square flash 2 units further along negative z than the plate root,
                // scaled from the plate sprite's scale divided by 125 (a scale of 250 gives 2).
                // Plate.Root and Plate.Plate must both be assigned.
                var effect = GameObjectUtility.InstantiateWithComponent<CardFlashController>("Prefab/Flash_Square");
                effect.transform.parent = this.transform;
                effect.transform.localPosition = new Vector3(Plate.Root.transform.localPosition.x,
                    Plate.Root.transform.localPosition.y,
                    Plate.Root.transform.localPosition.z - 2.0f); 
                effect.transform.localScale = new Vector3(Plate.Plate.transform.localScale.x / 125.0f,
                    Plate.Plate.transform.localScale.y / 125.0f,
                    Plate.Plate.transform.localScale.z);
                effect.StartAnimation();
            }

            // SE
            GRSPSoundPlayer.PlaySEFade(GRSPSoundPlayer.SE.GSP_AFTER_RACE_CLEAR_B, 100, false, 0.2f);
        }
    }

    public void OnFinishMedalEffect() {

        if (null != Medal) {
            // カードフラッシュ
            {
                // Mirrors the plate flash with a circle prefab, a divisor of 115 (a scale of 230
                // gives 2) and no sound effect.
                var effect = GameObjectUtility.InstantiateWithComponent<CardFlashController>("Prefab/Flash_Circle");
                effect.transform.parent = this.transform;
                effect.transform.localPosition = new Vector3(Medal.Root.transform.localPosition.x,
                    Medal.Root.transform.localPosition.y,
                    Medal.Root.transform.localPosition.z - 2.0f);
                effect.transform.localScale = new Vector3(Medal.Medal.transform.localScale.x / 115.0f,
                    Medal.Medal.transform.localScale.y / 115.0f,
                    Medal.Medal.transform.localScale.z);
                effect.StartAnimation();
            }
        }
    }

    /// <summary>
    /// Toggles every part, including the nested panels, regardless of rank or scene flag. Showing
    /// the panel after Start therefore re-enables effects that Start hid.
    /// </summary>
    public void SetActive(bool bActive) {
        if (umaban != null) {
            umaban.gameObject.SetActive(bActive);
        }
        if (spriteRank != null) {
            spriteRank.gameObject.SetActive(bActive);
        }
        if (labelHorsename != null) {
            labelHorsename.gameObject.SetActive(bActive);
        }
        if (labelTime != null) {
            labelTime.gameObject.SetActive(bActive);
        }
        if (starEffect != null) {
            starEffect.gameObject.SetActive(bActive);
        }
        if (lineLight != null) {
            for (int i = 0; i < lineLight.Length; i++) {
                lineLight[i].gameObject.SetActive(bActive);
            }
        }

        if (Plate != null) {
            Plate.SetActive(bActive);
        }

        if (Medal != null) {
            Medal.SetActive(bActive);
        }

        if (RaceTitleClear != null) {
            RaceTitleClear.SetActive(bActive);
        }
    }
}
