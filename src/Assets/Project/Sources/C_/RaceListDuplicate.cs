/*
 * Builds a race list screen for two modes: scene check 2 reads the team tables and scene check 3
 * reads the dream tables. Start sizes the list from the manager tables and reconciles
 * GameInfo.SelectingHorseCard with the focus, friend and entry cards. It then fills the template
 * row widgets for each race and clones copy under oya. Rows already raced show reward card
 * flashes, and the panel is scrolled so the next race is in view. Update finishes work deferred
 * until the fade closes. The remaining methods run the clear/fail popup, retire dialog and heart
 * effect on the same shared state.
 */
using System;
using ZensaTo;
using UnityEngine;

public class RaceListDuplicate : MonoBehaviour
{
    private void Start()
    {
        int dreamRaceId = 0;
        uint raceDataId = 0U;
        int selectedCount = 0;
        int raceCount = 0;
        int raceSettingId = 0;
        int courseId = 0;
        int babaState = 0;
        int difficultyFH = 0;
        int dreamManagerId = 0;
        this.BrackCheck = false;
        this.checkUIPanel = true;
        this.courseDist = new int[10];
        DifficultyRaceDataString difficultyRaceDataString = new DifficultyRaceDataString();
        this.DifficultyDataCheck = 0;
        this.GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        this.UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        // index starts at 5 rows and is replaced by the counted race total only in scene checks 2
        // and 3.
        this.index = 5;
        if (this.Noclick != null)
        {
            this.Noclick.enabled = false;
        }
        // Result 1 prepares an inactive RaceVictoryNext for ClearOrfailOnPush and TestEffect2.
        // When the race just run was the last of the set, the clear/fail popup opens at once.
        if (this.GameData.RaceResult == 1)
        {
            this.CreatObj = new GameObject();
            this.CreatObj.name = "RaceVictoryNextObj";
            this.CreatObj.gameObject.AddComponent<RaceVictoryNext>();
            this.RaceVictory = this.CreatObj.gameObject.GetComponent<RaceVictoryNext>();
            this.RaceVictory.Init_Data();
            this.CreatObj.SetActive(false);
            if (this.GameData.Racenum == this.GameData.GetRaceMaxCount() && this.ClearFailObj != null)
            {
                this.ClearFailObj.SetActive(true);
            }
        }
        // Result 2, which the retire dialog also sets, shows the popup without the clear effect;
        // Update then turns on the fail effect.
        if (this.GameData.RaceResult == 2)
        {
            this.ClearFailObj.SetActive(true);
            this.EffClearObj.SetActive(false);
        }
        if (this.GameData.GetSceneCheck() == 2)
        {
            // Counts consecutive race slots in team manager row RaceManagerID - 1 (keys 3 to 10)
            // and stops at the first negative id, so ids 5, 8, -1 give 2 races.
            for (int i = 0; i <= 7; i++)
            {
                if (this.GameData.TeamData.TeamManager.GetInt(this.UserData.GetRaceManagerID() - 1, (TeamManagerTable.ValueKey)(3 + i)) < 0)
                {
                    break;
                }
                raceCount++;
            }
            if (this.GameData.GetRaceMaxCount() != raceCount)
            {
                this.GameData.SetRaceMaxCount(raceCount);
            }
            // The selection is restored or reloaded before index is taken from the stored count.
            this.TEAMSetSelectingHorseCard();
            this.index = this.GameData.GetRaceMaxCount();
        }
        if (this.GameData.GetSceneCheck() == 3)
        {
            this.DREAMSetSelectingHorseCard();
            this.index = this.GameData.GetRaceMaxCount();
            // Dream manager rows hold seven categories per step, so category 2 at step 1 is row 9.
            // The id is written back into UserData so later reads of RaceManagerID agree.
            dreamManagerId = this.UserData.DreamStepCategory + this.UserData.DreamRaceStep * 7;
            this.UserData.SetRaceManagerID(dreamManagerId);
            raceCount = 0;
            // Same counting as the team branch, but over keys 2 to 9 of the dream manager row.
            for (int j = 0; j < 8; j++)
            {
                if (this.GameData.DreamData.DreamManager.GetInt(dreamManagerId, (DreamManagerTable.ValueKey)(2 + j)) < 0)
                {
                    break;
                }
                raceCount++;
            }
            this.GameData.SetRaceMaxCount(raceCount);
            this.index = this.GameData.GetRaceMaxCount();
        }
        // One cloned row per race. The effect methods later reach a race's Remuneration through
        // retObj.
        this.retObj = new GameObject[this.index];
        for (int k = 0; k < this.index; k++)
        {
            // Adds a null slot on each pass where the count differs from index, so a short list
            // reaches index entries before the slots are indexed below.
            if (this.GameData.SelectingHorseCard.Count != this.index)
            {
                this.GameData.SelectingHorseCard.Add(null);
            }
            // In dream mode with no race in progress, every slot is seeded with the best card of
            // the current dream category. A focus card then replaces that best card in UserData.
            if (this.GameData.GetSceneCheck() == 3 && this.UserData.UnderAdvanceRace == -1)
            {
                if (this.GameData.SelectingHorseCard.Count > k)
                {
                    this.GameData.SelectingHorseCard[k] = this.UserData.BestCardList[this.UserData.DreamStepCategory];
                }
                if (this.GameData.FocusHorseCard != null)
                {
                    this.UserData.BestCardList[this.UserData.DreamStepCategory] = this.GameData.FocusHorseCard;
                }
            }
            // The focus card is placed in slot MyHorseInRace only once, because FocusHorseCard and
            // MyHorseInRace are cleared afterwards. If the friend held the same slot, the friend
            // state is dropped so the slot has one owner.
            if (k == this.GameData.MyHorseInRace && this.GameData.FocusHorseCard != null)
            {
                if (this.GameData.FrendInRace == this.GameData.MyHorseInRace)
                {
                    this.GameData.FrendInRace = -1;
                    this.GameData.friendHorseCheck = false;
                }
                this.GameData.SelectingHorseCard[k] = this.GameData.FocusHorseCard;
                this.GameData.FocusHorseCard = null;
                this.GameData.MyHorseInRace = -1;
            }
            else if (k == this.GameData.FrendInRace && this.GameData.MyHorseInRace == -1)
            {
                this.GameData.FocusHorseCard = null;
            }
            // selectedCount must reach index before any row can show the start button.
            if (this.GameData.SelectingHorseCard[k] != null)
            {
                selectedCount++;
            }
        }
        if (this.RemunerationSpr != null)
        {
            this.RemunerationSpr.enabled = false;
        }
        this.GameData.ReSetRaceGroupDist();
        // Each pass writes the template widgets for race l and then clones copy. Widget values can
        // only reach row l's clone if they are set before the Instantiate call.
        for (int l = 0; l < this.index; l++)
        {
            if (this.GameData.GetSceneCheck() == 2)
            {
                raceSettingId = this.GameData.TeamData.TeamManager.GetInt(this.UserData.GetRaceManagerID() - 1, (TeamManagerTable.ValueKey)(3 + l));
                // A negative setting id skips the whole row, including the clone, so retObj[l]
                // stays null.
                if (raceSettingId < 0)
                {
                    continue;
                }
                raceDataId = (uint)this.GameData.TeamData.TeamSettings.GetInt(raceSettingId, TeamSettingsTable.ValueIntKey.RaceDataID);
                courseId = RaceTable.GET_RD_CRS_ID((int)raceDataId);
                babaState = this.GameData.TeamData.TeamSettings.GetInt(raceSettingId, TeamSettingsTable.ValueIntKey.BabaState);
                this.RaceInfo.text = RaceTable.GetHoldingConditionText(raceDataId) + " " + RaceTable.GetWeatherText((byte)this.GameData.TeamData.TeamSettings.GetCurrentWeather(raceSettingId)) + " " + RaceTable.GetBabaStateText(babaState);
                difficultyFH = this.GameData.TeamData.TeamSettings.GetDifficultyFH(raceSettingId);
                // The sprite name is the prefix followed by 1 + difficulty; for example,
                // difficulty 2 gives 080030003.
                this.Difficulty.spriteName = "08003000" + (1 + this.GameData.TeamData.TeamSettings.GetDifficulty(raceSettingId));
                this.RaceName.text = this.GameData.TeamData.TeamSettings.GetRaceName(raceSettingId);
                this.AdjustRaceNameTextScale();
            }
            if (this.GameData.GetSceneCheck() == 3)
            {
                raceSettingId = this.GameData.DreamData.DreamManager.GetInt(dreamManagerId, (DreamManagerTable.ValueKey)(2 + l));
                if (raceSettingId < 0)
                {
                    continue;
                }
                raceDataId = (uint)this.GameData.DreamData.DreamSettings.GetInt(raceSettingId, DreamSettingsTable.ValueIntKey.RaceDataID);
                courseId = RaceTable.GET_RD_CRS_ID((int)raceDataId);
                // This reads the same manager cell as raceSettingId, so both ids hold the same
                // value.
                dreamRaceId = this.GameData.DreamData.DreamManager.GetInt(dreamManagerId, (DreamManagerTable.ValueKey)(2 + l));
                babaState = this.GameData.DreamData.DreamSettings.GetInt(dreamRaceId, DreamSettingsTable.ValueIntKey.BabaState);
                this.RaceInfo.text = RaceTable.GetHoldingConditionText(raceDataId) + " " + RaceTable.GetWeatherText((byte)this.GameData.DreamData.DreamSettings.GetCurrentWeather(dreamRaceId)) + " " + RaceTable.GetBabaStateText(babaState);
                difficultyFH = this.GameData.DreamData.DreamSettings.GetDifficultyFH(dreamRaceId);
                this.Difficulty.spriteName = "08003000" + (1 + this.GameData.DreamData.DreamSettings.GetDifficulty(dreamRaceId));
                this.RaceName.text = this.GameData.DreamData.DreamSettings.GetRaceName(raceSettingId);
                this.AdjustRaceNameTextScale();
            }
            // The reward sprite shows race l's drop card, chosen from the stored rarity and the
            // card profile's usefulness value.
            if (this.UserData.RemunerationStorage.Count > l)
            {
                int userfulness = this.GameData.CardProfileData.GetInt(this.UserData.RemunerationStorage[l].CardID, CardProfileTable.ValueIntKey.Usefulness);
                this.RemunerationSpr.spriteName = GameUtility.GetDropCardTextureName(this.UserData.RemunerationStorage[l].Rera, userfulness);
            }
            // Race counts stop at 8 and the default index is 5, both within the 10 entries of
            // courseDist.
            this.courseDist[l] = RaceTable.GET_RD_DIST(courseId);
            if (this.GameData.SelectingHorseCard.Count > l)
            {
                // An empty slot lists the race's entry restrictions in a red tint. A filled slot
                // gets text built from the card and difficultyFH.
                if (this.GameData.SelectingHorseCard[l] == null)
                {
                    this.Conditions.text = this.Sex_Type_Race(raceSettingId) + " " + this.Leg_Type_Race(raceSettingId) + " " + this.Ability_Type_Race(raceSettingId);
                    this.Conditions.color = new Color(1f, 0.509803951f, 0.509803951f);
                }
                else
                {
                    this.Conditions.text = difficultyRaceDataString.RaceDataString((int)raceDataId, this.GameData.SelectingHorseCard[l], difficultyFH);
                }
            }
            else
            {
                this.Conditions.text = this.Sex_Type_Race(raceSettingId) + " " + this.Leg_Type_Race(raceSettingId) + " " + this.Ability_Type_Race(raceSettingId);
                this.Conditions.color = new Color(1f, 0.509803951f, 0.509803951f);
            }
            // The reward sprite appears only for races already run (l < Racenum) in the mode whose
            // race is in progress.
            if (l < this.GameData.Racenum && this.UserData.UnderAdvanceRace == this.GameData.GetSceneCheck())
            {
                this.RemunerationSpr.enabled = true;
            }
            else
            {
                this.RemunerationSpr.enabled = false;
            }
            this.CardFram.enabled = false;
            // A friend's card gets the frame; an own card is flagged for team or dream use
            // instead.
            if (this.GameData.SelectingHorseCard[l] != null)
            {
                if (l == this.GameData.FrendInRace)
                {
                    this.CardFram.enabled = true;
                }
                else
                {
                    this.GameData.SelectingHorseCard[l].IsTeamRaceOrDreamRace = true;
                }
                this.HorseTex.enabled = true;
                string horseName = HorseTable.GetHorseName(this.GameData.SelectingHorseCard[l].HorseDataTableID);
                this.HorseName.text = horseName;
                this.Rera.text = string.Empty + this.GameData.SelectingHorseCard[l].Rera;
                this.HorceLv.text = "Lv." + this.GameData.SelectingHorseCard[l].Level;
            }
            else
            {
                // Placeholder labels for an empty slot, and the horse texture is turned off.
                this.HorseName.text = "馬名";
                this.Rera.text = "-";
                this.HorceLv.text = "Lv.--";
                this.HorseTex.enabled = false;
            }
            // With this mode's race in progress, or none in progress, the button can appear only
            // on row Racenum, the next race. It also needs every slot filled, and team mode
            // additionally needs a friend horse.
            if (this.UserData.UnderAdvanceRace == this.GameData.GetSceneCheck() || this.UserData.UnderAdvanceRace == -1)
            {
                if (this.GameData.GetSceneCheck() == 3)
                {
                    if (l == this.GameData.Racenum && selectedCount == this.index)
                    {
                        this.Button.SetActive(true);
                    }
                    else
                    {
                        this.Button.SetActive(false);
                    }
                }
                else if (l == this.GameData.Racenum && selectedCount == this.index && this.GameData.friendHorseCheck)
                {
                    this.Button.SetActive(true);
                }
                else
                {
                    this.Button.SetActive(false);
                }
            }
            else if (this.UserData.UnderAdvanceRace != this.GameData.GetSceneCheck() && this.UserData.UnderAdvanceRace != -1)
            {
                if (l == 0 && selectedCount == this.index && this.GameData.friendHorseCheck)
                {
                    this.Button.SetActive(true);
                }
                else
                {
                    this.Button.SetActive(false);
                }
            }
            // The Bottum collider is turned off while this mode's race is in progress.
            if (this.UserData.UnderAdvanceRace != -1 && this.UserData.UnderAdvanceRace == this.GameData.GetSceneCheck())
            {
                this.Bottum.enabled = false;
            }
            if (this.GameData.SelectingHorseCard[l] != null)
            {
                // Course info is prepared with the slot's card, or null for an empty slot,
                // together with the track, race data, course and ground state ids.
                this.CourseInfoData.RaceListInfo_Init(this.GameData.SelectingHorseCard[l], RaceTable.GET_RD_TRACKID(courseId), (int)raceDataId, courseId, babaState);
            }
            else
            {
                this.CourseInfoData.RaceListInfo_Init(null, RaceTable.GET_RD_TRACKID(courseId), (int)raceDataId, courseId, babaState);
            }
            // The clone is parented under oya with unit scale, so the grid lays out the rows
            // unscaled.
            this.retObj[l] = (GameObject)UnityEngine.Object.Instantiate(this.copy, Vector3.right, Quaternion.identity);
            this.retObj[l].transform.parent = this.oya.transform;
            this.retObj[l].transform.localScale = new Vector3(1f, 1f, 1f);
            this.InRace = this.retObj[l].GetComponent<InRaceCheck>();
            // The row's InRaceCheck keeps l, so selecting the row can record this slot in
            // GameInfo.
            this.InRace.RaceCheck = l;
            // Card art is set only for rows not yet raced. The enabled flag mirrors HorseTex,
            // which is on for any slot holding a card.
            if (this.GameData.SelectingHorseCard[l] != null && l >= this.GameData.Racenum)
            {
                this.InRace.SetTexData(this.GameData.SelectingHorseCard[l].ImageFileNo, this.HorseTex.enabled);
            }
            // Rows already raced show their stored reward rarity. The race just finished under
            // result 1 gets SetCardFlash and blocks input through Noclick unless CardSizeOver is
            // non-zero. Earlier rows use StartCardFlash.
            if (this.GameData.Racenum > l)
            {
                this.retObj[l].gameObject.GetComponent<Remuneration>().setTargetRarity(this.UserData.RemunerationStorage[l].Rera);
                if (this.GameData.RaceResult == 1 && this.GameData.Racenum - 1 == l)
                {
                    this.retObj[l].gameObject.GetComponent<Remuneration>().SetCardFlash();
                    if (this.GameData.CardSizeOver == 0)
                    {
                        this.Noclick.enabled = true;
                    }
                }
                else
                {
                    this.retObj[l].gameObject.GetComponent<Remuneration>().StartCardFlash();
                }
            }
        }
        // The template is hidden after the loop so it does not appear as a row of its own.
        this.copy.SetActive(false);
        if (this.UserData.UnderAdvanceRace != -1 && this.UserData.UnderAdvanceRace == this.GameData.GetSceneCheck())
        {
            this.RetireButtom.SetActive(true);
        }
        // Starts the tween and asks the grid to reposition, so the clones are laid out on the
        // grid's next update.
        this.RightPos.enabled = true;
        this.grid.repositionNow = true;
        if (CommonObject.IsOpenFade())
        {
            CommonObject.BlackIn();
        }
        // Scrolls so the next race is visible: rows up to Racenum + 1, capped at the race count,
        // are measured against the clip height, and the panel moves in whole cells. With
        // cellHeight 100 and Racenum 4 of 8 there are 5 rows, or 500. A clip height of 320 leaves
        // 180, ceil(1.8) = 2, so position y rises by 200 and clip y drops by 200.
        if (this.ScrollPanel != null)
        {
            this.UiPanellocalPos = this.ScrollPanel.transform.localPosition;
            this.UiPanelclipRange = this.ScrollPanel.clipRange;

            int finishedCount = Math.Min(this.GameData.Racenum + 1, this.GameData.GetRaceMaxCount());

            float thisGridCellSize = this.grid.cellHeight * (float)finishedCount;

            float clipHeight = this.UiPanelclipRange.w;
            float paternScroll = thisGridCellSize - clipHeight;
            if (paternScroll > 0f)
            {
                int scrollCells = (int)Math.Ceiling((double)(paternScroll / this.grid.cellHeight));
                this.UiPanellocalPos.y = this.UiPanellocalPos.y + this.grid.cellHeight * (float)scrollCells;
                this.UiPanelclipRange.y = this.UiPanelclipRange.y - this.grid.cellHeight * (float)scrollCells;
                // Update keeps re-applying the stored position and clip until the panel reports
                // this clip range.
                this.checkUIPanel = false;
            }
        }
        // When every race has a stored reward and no result is pending, RaceVictoryNext is built
        // and Non_RESULT runs straight away.
        if (this.UserData.RemunerationStorage != null && this.UserData.RemunerationStorage.Count == this.GameData.GetRaceMaxCount() && this.GameData.RaceResult == 0)
        {
            this.CreatObj = new GameObject();
            this.CreatObj.name = "RaceVictoryNextObj";
            this.CreatObj.gameObject.AddComponent<RaceVictoryNext>();
            this.RaceVictory = this.CreatObj.gameObject.GetComponent<RaceVictoryNext>();
            this.RaceVictory.Non_RESULT();
        }
    }

    /// <summary>
    /// Acts only for result 1 with CardSizeOver 0, fetching GameData again if it is missing. With a
    /// fade still open, it only enables the reward row and sets BrackCheck so Update runs Init_Data
    /// later. Racenum must be at least 1, because it indexes retObj[Racenum - 1].
    /// </summary>
    private void TestEffect1()
    {
        Debug.Log("call TestEffect1");
        if (this.GameData == null && SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
        {
            this.GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }
        if (!(this.GameData != null) || this.GameData.RaceResult != 1 || this.GameData.CardSizeOver != 0)
        {
            return;
        }
        this.EffClearObj.SetActive(false);
        if (!CommonObject.IsOpenFade())
        {
            this.retObj[this.GameData.Racenum - 1].gameObject.GetComponent<Remuneration>().Init_Data(true);
        }
        else
        {
            this.BrackCheck = true;
            this.retObj[this.GameData.Racenum - 1].gameObject.GetComponent<Remuneration>().enabledData();
        }
    }

    /// <summary>
    /// Flashes the reward of the race just run, and likewise depends on Racenum being at least 1.
    /// </summary>
    private void CardDrapEffect()
    {
        if (this.GameData.RaceResult == 1)
        {
            this.retObj[this.GameData.Racenum - 1].gameObject.GetComponent<Remuneration>().flashEffect();
        }
    }

    /// <summary>
    /// Releases the input block set in Start and hands over to RaceVictoryNext. After the final
    /// race it reopens the popup with the clear effect. RaceVictory exists only if Start created
    /// it, for result 1 or a full reward list.
    /// </summary>
    private void TestEffect2()
    {
        this.Noclick.enabled = false;
        this.RaceVictory.BackOneDayRoulette();
        if (this.GameData.Racenum == this.GameData.GetRaceMaxCount())
        {
            this.ClearFailObj.SetActive(true);
            this.EffClearObj.SetActive(true);
        }
    }

    private void Update()
    {
        // This is the deferred half of TestEffect1: it fires once, on the first frame after the
        // fade closes.
        if (!CommonObject.IsOpenFade() && this.BrackCheck)
        {
            this.BrackCheck = false;
            if (this.GameData.Racenum > 0)
            {
                this.retObj[this.GameData.Racenum - 1].gameObject.GetComponent<Remuneration>().Init_Data(true);
            }
        }
        // The stored scroll is written every frame while it is pending. The write still happens on
        // the frame where the clip already matches, and the flag stops it afterwards.
        if (!this.checkUIPanel && this.ScrollPanel != null)
        {
            if (this.ScrollPanel.clipRange == this.UiPanelclipRange)
            {
                this.checkUIPanel = true;
            }
            this.ScrollPanel.transform.localPosition = this.UiPanellocalPos;
            this.ScrollPanel.clipRange = this.UiPanelclipRange;
        }
        // For result 2, the fail effect is switched on once the popup is showing.
        if (this.GameData != null && this.GameData.RaceResult == 2 && this.ClearFailObj != null && this.ClearFailObj.activeSelf && this.EffFailObj != null && !this.EffFailObj.activeSelf)
        {
            this.EffFailObj.SetActive(true);
        }
    }

    /// <summary>
    /// While a dream race is in progress, the selection is reloaded from EntryHorseCard. While a
    /// team race (UnderAdvanceRace 2) is in progress and nothing is saved yet, the friend slot and
    /// flag move into the Quick fields and the selection is emptied. The dream list then starts
    /// blank without losing the team's friend state.
    /// </summary>
    private void DREAMSetSelectingHorseCard()
    {
        if (this.UserData.UnderAdvanceRace != -1)
        {
            if (this.UserData.UnderAdvanceRace == this.GameData.GetSceneCheck())
            {
                this.GameData.SelectingHorseCard.Clear();
                for (int i = 0; i < this.GameData.EntryHorseCard.Count; i++)
                {
                    this.GameData.SelectingHorseCard.Add(this.GameData.EntryHorseCard[i]);
                }
            }
            else if (!this.GameData.QuickfriendHorseCheck && this.UserData.UnderAdvanceRace == 2)
            {
                this.GameData.QuickFrendInRace = this.GameData.FrendInRace;
                this.GameData.QuickfriendHorseCheck = this.GameData.friendHorseCheck;
                this.GameData.FrendInRace = -1;
                this.GameData.friendHorseCheck = false;
                this.GameData.SelectingHorseCard.Clear();
            }
        }
    }

    /// <summary>
    /// While any race is in progress, the selection is rebuilt from EntryHorseCard. First, friend
    /// state saved by DREAMSetSelectingHorseCard is restored and the saved copy is marked used with
    /// -1 and false.
    /// </summary>
    private void TEAMSetSelectingHorseCard()
    {
        if (this.UserData.UnderAdvanceRace != -1)
        {
            this.GameData.SelectingHorseCard.Clear();
            if (this.GameData.QuickfriendHorseCheck)
            {
                this.GameData.friendHorseCheck = this.GameData.QuickfriendHorseCheck;
                this.GameData.FrendInRace = this.GameData.QuickFrendInRace;
                this.GameData.QuickfriendHorseCheck = false;
                this.GameData.QuickFrendInRace = -1;
            }
            for (int i = 0; i < this.GameData.EntryHorseCard.Count; i++)
            {
                this.GameData.SelectingHorseCard.Add(this.GameData.EntryHorseCard[i]);
            }
        }
    }

    /// <summary>
    /// Closes the popup and fetches any missing shared data, then either continues through
    /// RaceVictoryNext or ends the run.
    /// </summary>
    private void ClearOrfailOnPush()
    {
        this.ClearFailObj.SetActive(false);

        if (GameData == null) { GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation; }
        if (UserData == null) { UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo; }
        
        // Win_Init is reached for result 1, or for no result when every run race has a stored
        // reward. The other cases clear race data, the in-progress marker, card race data and
        // stored rewards, then return to DreamRace for scene check 3 or RaceMenu otherwise.
        if (this.GameData.RaceResult == 1)
        {
            this.RaceVictory.Win_Init();
        }
        else if (this.GameData.RaceResult == 2)
        {
            this.GameData.CleanRaceData();
            this.GameData.SetRaceResult(0);
            this.UserData.SetUnderAdvanceRace(-1);
            this.UserData.ClearCardListRaceData();
            this.UserData.RemunerationStorage.Clear();
            this.UserData.Set_Get_Remuneration_check_Data(false);
            if (this.GameData.GetSceneCheck() == 3)
            {
                SceneChanger.ChangeScene("DreamRace");
            }
            else
            {
                SceneChanger.ChangeScene("RaceMenu");
            }
        }
        else if (this.GameData.Racenum == this.UserData.RemunerationStorage.Count)
        {
            this.RaceVictory.Win_Init();
        }
        else
        {
            this.GameData.CleanRaceData();
            this.GameData.SetRaceResult(0);
            this.UserData.SetUnderAdvanceRace(-1);
            this.UserData.ClearCardListRaceData();
            this.UserData.RemunerationStorage.Clear();
            this.UserData.Set_Get_Remuneration_check_Data(false);
            if (this.GameData.GetSceneCheck() == 3)
            {
                SceneChanger.ChangeScene("DreamRace");
            }
            else
            {
                SceneChanger.ChangeScene("RaceMenu");
            }
        }
    }

    /// <summary>
    /// Returns an empty string when the table gives -1. Outside scene checks 2 and 3 the category
    /// stays 0, so a label is still built.
    /// </summary>
    private string Category_Type_Race(int RaceData)
    {
        int category = 0;
        string text = string.Empty;
        if (this.GameData.GetSceneCheck() == 2)
        {
            category = this.GameData.TeamData.TeamSettings.GetInt(RaceData, TeamSettingsTable.ValueIntKey.Category);
        }
        else if (this.GameData.GetSceneCheck() == 3)
        {
            category = this.GameData.DreamData.DreamSettings.GetInt(RaceData, DreamSettingsTable.ValueIntKey.Category);
        }
        if (category != -1)
        {
            text = HorseTable.GetCategoryName(category) + "限定";
        }
        return text;
    }

    /// <summary>
    /// Only restriction codes 0, 1 and 2 map to labels. Any other code, including the -1 default
    /// used outside scene checks 2 and 3, yields an empty string.
    /// </summary>
    private string Sex_Type_Race(int RaceData)
    {
        int sex = -1;
        string text = string.Empty;
        if (this.GameData.GetSceneCheck() == 2)
        {
            sex = this.GameData.TeamData.TeamSettings.GetInt(RaceData, TeamSettingsTable.ValueIntKey.Sex);
        }
        else if (this.GameData.GetSceneCheck() == 3)
        {
            sex = this.GameData.DreamData.DreamSettings.GetInt(RaceData, DreamSettingsTable.ValueIntKey.Sex);
        }
        if (sex == 0)
        {
            text = "牡馬限定";
        }
        else if (sex == 1)
        {
            text = "牝馬限定";
        }
        else if (sex == 2)
        {
            text = "セン馬限定";
        }
        return text;
    }

    /// <summary>
    /// Only running-style codes 1 to 4 produce a label; any other code yields an empty string.
    /// </summary>
    private string Leg_Type_Race(int RaceData)
    {
        int foot = -1;
        string text = string.Empty;
        if (this.GameData.GetSceneCheck() == 2)
        {
            foot = this.GameData.TeamData.TeamSettings.GetInt(RaceData, TeamSettingsTable.ValueIntKey.Foot);
        }
        else if (this.GameData.GetSceneCheck() == 3)
        {
            foot = this.GameData.DreamData.DreamSettings.GetInt(RaceData, DreamSettingsTable.ValueIntKey.Foot);
        }
        if (foot == 1)
        {
            text = "脚質：逃げ限定";
        }
        else if (foot == 2)
        {
            text = "脚質：先行限定";
        }
        else if (foot == 3)
        {
            text = "脚質：差し限定";
        }
        else if (foot == 4)
        {
            text = "脚質：追込限定";
        }
        return text;
    }

    /// <summary>
    /// -1 means no ability restriction. Any other code is cast to HorseTable.ABI and its name is
    /// placed inside the label.
    /// </summary>
    private string Ability_Type_Race(int RaceData)
    {
        int ability = -1;
        string text = string.Empty;
        if (this.GameData.GetSceneCheck() == 2)
        {
            ability = this.GameData.TeamData.TeamSettings.GetInt(RaceData, TeamSettingsTable.ValueIntKey.Ability);
        }
        else if (this.GameData.GetSceneCheck() == 3)
        {
            ability = this.GameData.DreamData.DreamSettings.GetInt(RaceData, DreamSettingsTable.ValueIntKey.Ability);
        }
        if (ability != -1)
        {
            CAbility.AbilityData abiData = CAbility.getAbiData((HorseTable.ABI)ability);
            text = "アビリティ：" + abiData.name + "所持馬限定";
        }
        return text;
    }

    /// <summary>
    /// Uses the row of race Racenum, the next race, so Racenum must be below the row count. The row
    /// is moved under effectPanel before the heart effect starts, and Noclick blocks input
    /// meanwhile.
    /// </summary>
    public void SetHaertEff()
    {
        this.Noclick.enabled = true;
        this.retObj[this.GameData.Racenum].transform.parent = this.effectPanel.transform;
        this.HeartEff.HeartLostEffMoveSet(this.retObj[this.GameData.Racenum].gameObject.GetComponent<Remuneration>().ButtomRarGet);
    }

    /// <summary>
    /// Fades out over 1.5 seconds and saves before passing the scene name Candidacy to the heart
    /// effect's delegate.
    /// </summary>
    public void ChangeSceneHaertEffAfter()
    {
        CommonObject.BlackOut(1.5f);
        CommonObject.Save();
        this.HeartEff.HeartLostEffDelegateSet("Candidacy");
    }

    private void PlayClearSE()
    {
        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RACE_CLEAR, 100, false);
    }

    private void PlayFailSE()
    {
        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RACE_FAIL, 100, false);
    }

    /// <summary>
    /// Names of up to 19 characters keep x scale 24, while longer names are squeezed; a
    /// 38-character name gets 24 * 19 / 38 = 12. Only x is changed, y and z are kept.
    /// </summary>
    private void AdjustRaceNameTextScale()
    {
        if (this.RaceName != null && !string.IsNullOrEmpty(this.RaceName.text))
        {
            float scaleX = RACE_NAME_FONT_SIZE;
            if (RACE_NAME_LENGTH_MAX < this.RaceName.text.Length)
            {
                scaleX *= (float)RACE_NAME_LENGTH_MAX / (float)this.RaceName.text.Length;
            }
            this.RaceName.transform.localScale = new Vector3(scaleX, this.RaceName.transform.localScale.y, this.RaceName.transform.localScale.z);
        }
    }

    /// <summary>
    /// The yes button, styled NEGATIVE, sends the retirement through a RaceConnector that is
    /// deleted right after. It then sets result 2 and shows the fail popup. The no button only
    /// closes the dialog.
    /// </summary>
    private void RetireDialog()
    {
        CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
        CommonDialogController.DialogButtonOption dialogButtonOption = new CommonDialogController.DialogButtonOption();
        dialogButtonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
        dialogButtonOption.Text = "はい";
        dialogButtonOption.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt)
        {
            RaceConnector raceConnector = RaceConnector.CreateInstance();
            if (raceConnector != null)
            {
                raceConnector.SendRaceRetire(this.UserData, this.GameData);
            }
            RaceConnector.DeleteInstance();
            target.Close();
            this.ClearFailObj.SetActive(true);
            this.EffClearObj.SetActive(false);
            this.EffFailObj.SetActive(true);
            this.GameData.SetRaceResult(2);
            return true;
        };
        dialogOption.ButtonOptionList.Add(dialogButtonOption);
        CommonDialogController.DialogButtonOption dialogButtonOption2 = new CommonDialogController.DialogButtonOption();
        dialogButtonOption2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
        dialogButtonOption2.Text = "いいえ";
        dialogButtonOption2.OnPushButton += delegate (CommonDialogController target, CommonDialogController.DialogButtonOption opt)
        {
            target.Close();
            return true;
        };
        dialogOption.ButtonOptionList.Add(dialogButtonOption2);
        CommonObject.OpenCommonDialog("リタイアすると\nドロップしたカードも\n獲得できなくなります。\nよろしいですか？", dialogOption);
    }

    private const float RACE_NAME_FONT_SIZE = 24f;

    private const int RACE_NAME_LENGTH_MAX = 19;

    /// <summary>
    /// Row count for the list, which is also the length SelectingHorseCard is padded to.
    /// </summary>
    private int index;

    private GameInfo GameData;

    private UserInfo UserData;

    /// <summary>
    /// Cloned rows indexed by race, with null for skipped slots.
    /// </summary>
    private GameObject[] retObj;

    [SerializeField]
    public UITexture HorseTex;

    [SerializeField]
    public UISprite Difficulty;

    [SerializeField]
    public UISprite HorseImage;

    [SerializeField]
    public UISprite RemunerationSpr;

    [SerializeField]
    public UISprite CardGround;

    [SerializeField]
    public UISprite CardFram;

    [SerializeField]
    public UILabel RaceName;

    [SerializeField]
    public UILabel Conditions;

    [SerializeField]
    public UILabel RaceInfo;

    [SerializeField]
    public UILabel HorseName;

    [SerializeField]
    public UILabel Rera;

    [SerializeField]
    public UILabel HorceLv;

    [SerializeField]
    public GameObject Button;

    /// <summary>
    /// Parent of every cloned row.
    /// </summary>
    public GameObject oya;

    /// <summary>
    /// Template row: it is cloned once per race and then hidden.
    /// </summary>
    public GameObject copy;

    public UIGrid grid;

    public BoxCollider Bottum;

    private InRaceCheck InRace;

    public GameObject DropCardoya;

    public GameObject DropCardObj;

    private RaceVictoryNext RaceVictory;

    public GameObject ClearFailObj;

    public GameObject EffClearObj;

    public GameObject EffFailObj;

    public UISprite ClearFail;

    public GameObject RetireButtom;

    private GameObject CreatObj;

    /// <summary>
    /// Course distance for each row, filled in Start.
    /// </summary>
    public int[] courseDist;

    /// <summary>
    /// Collider switched on to block input during the reward and heart effects.
    /// </summary>
    public BoxCollider Noclick;

    public RaceListInfo CourseInfoData;

    public TweenPosition RightPos;

    public UserInfoDraw HeartEff;

    public GameObject effectPanel;

    private int DifficultyDataCheck;

    /// <summary>
    /// Set by TestEffect1 while a fade is open, and consumed by Update once the fade closes.
    /// </summary>
    private bool BrackCheck;

    public UIPanel ScrollPanel;

    /// <summary>
    /// Target position and clip for ScrollPanel, computed in Start.
    /// </summary>
    private Vector3 UiPanellocalPos;

    private Vector4 UiPanelclipRange;

    /// <summary>
    /// False while Update still has to re-apply the scroll target.
    /// </summary>
    private bool checkUIPanel = true;

    private int[] DreamTableReference = new int[] { 0, 2, 3, 6, 4, 5, 1, 0 };

    private static CommonDialogController.DialogButtonOption.NotifyPushButton rb;
}
