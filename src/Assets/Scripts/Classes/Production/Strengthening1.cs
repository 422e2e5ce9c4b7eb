/*
 * Runs the card-strengthening screen: where the player picks up to five material cards and one
 * extra card for a target card, it shows the experience they would grant, and in Strengthening4 it
 * replays that gain on an animated gauge. Start loads the target card, rebuilds the material slots
 * from GameData.SelectingHorseCard, then computes BaseExp, the rates and the final Exp in that
 * order, because each step reads what the one before it set. State moves between scenes through
 * GameData.SelectingHorseCard and GameData.CardCheckInfo. NotifyGetResultData writes both after
 * the server call succeeds, adds the gain to UserData, deletes the materials and saves. Update
 * animates the gauge in Strengthening4 and, in other scenes, lets CreateMaterialCard run again
 * once the grid has repositioned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Strengthening1 : MonoBehaviour
{
    /// <summary>
    /// Number of material slots. retObj, the padding in Start and Recommendation, and the hand-off
    /// to the selection scene are all sized from it, and the value itself is used as the extra
    /// card's slot number.
    /// </summary>
    public static readonly int MATERIAL_CARD_MAX = 5;
    private GameInfo GameData;
    private UserInfo UserData;
    public UITexture HorceTex;
    public UILabel HorceName;
    public UILabel HorceLv;
    public UILabel HorceExp;
    public UILabel NextExp;
    public UILabel Sex;
    public UILabel Classic;
    public UILabel info1;
    public UILabel info2;
    public UILabel info3;
    public UILabel TimesExp1;
    public UILabel TimesExp2;
    public UILabel TimesExp3;
    public UILabel GetExp;
    public UISprite MaterCenter;
    public UISprite MaterWhite;
    /// <summary>
    /// Holds one entry per slot index, with null marking an empty slot. The extra card lives apart
    /// in ExtraCard and is appended here only in NotifyGetResultData, just before the materials are
    /// deleted.
    /// </summary>
    public List<UserHorseCard> MaterialCard; // 素材馬カード
    public UserHorseCard ExtraCard; // Extra馬カード
    private float Role;
    private float SpecialRole;

    public TweenAlpha BackBrack;
    public TweenAlpha CardInfoback;
    public bool LvupCheck = false;

    private int ListNum;

    /// <summary>
    /// State for the Strengthening4 gauge animation: AddExp is the step added each frame, MaxAdd is
    /// what has been added since the last level-up, and NexrAdd is the remainder the gauge finally
    /// settles on.
    /// </summary>
    private int AddExp;
    private int MaxAdd;
    private int NexrAdd;

    public bool Production;
    public bool ProductionStart;
	
	public UILabel StrengLabel;

    public RaritySpriteController  Rarity;
    /// <summary>
    /// True after CreateMaterialCard when at least one selected material has no other copy of the
    /// same horse left in the user's list. Strengtheningl then asks for confirmation before going
    /// on.
    /// </summary>
    private bool LastOne = false;
    
    //対象カードの最後の一枚かどうかのチェック用
    private int listk;

    /// <summary>
    /// Slot object for the extra card. It is created only once the tutorial is complete and is
    /// destroyed before each rebuild.
    /// </summary>
    private GameObject retExtraObj;

    // おすすめの組み合わせ表示用
    protected enum RecommendationType
    {
        /// <summary>
        /// Order matters: Recommendation cycles through these values modulo Max, and None never
        /// produces a selection, so it is passed over.
        /// </summary>
        None = 0,
        SameCard = 1,
        SameCardAndCategory,
        SameCategory,
        SameCategoryAndOthers,
        Max,
    }
    /// <summary>
    /// Recommendation type that the next button press starts from; it moves to the type after
    /// whichever one succeeded.
    /// </summary>
    private int NextRecommendation = 0;
    /// <summary>
    /// Candidate lists, filled once in Start for Strengthening1 and then sorted by MaterialSoet.
    /// Their predicates split cards by extra status, same horse and category, so no card can appear
    /// in two lists.
    /// </summary>
    private List<UserHorseCard> SameHorceList = new List<UserHorseCard>();
    private List<UserHorseCard> CategoryHorceList = new List<UserHorseCard>();
    private List<UserHorseCard> OthersHorceList = new List<UserHorseCard>();
    private List<UserHorseCard> ExtraHorseList = new List<UserHorseCard>();

    public CardFrameController CardFrame;
	public GameObject[] HightlightObject;
	public TutorialScreen tutorialScreen;

    /// <summary>
    /// Page index of the tutorial dialog now on screen; TutorialAnnounce advances it once per page.
    /// </summary>
    private int NextTutorialProgression = 0;
    /// <summary>
    /// Set while a tutorial step is running, so that Strengtheningl skips the last-copy
    /// confirmation.
    /// </summary>
    private bool TutorialLastOne = false;

    public GameObject oyaobj;
    public GameObject copyobj;
	public GameObject[] HorseSelectEff;
	public GameObject ExtraSelectEff;
    public UIGrid Grid;
	public BoxCollider BottomCol;

    /// <summary>
    /// One instantiated slot object per material index. Update reads the MaterialCard component of
    /// retObj[0] for startExp to begin the Strengthening4 animation.
    /// </summary>
    private GameObject[] retObj = new GameObject[MATERIAL_CARD_MAX];
  
    /// <summary>
    /// Terms of the gain formula, Exp = ceil(BaseExp × (BaseRate + ExtraRate)). The two rates are
    /// added together before multiplying, not multiplied with each other.
    /// </summary>
    private float BaseRate = 0.0f;
    private float ExtraRate = 0.0f;
    private int BaseExp = 0;

    /// <summary>
    /// Handshake with Update: CreateMaterialCard sets this to 1 and refuses to rebuild until Update
    /// sets it back to 0 and asks the grid to reposition.
    /// </summary>
    private int GridSet = 0;

    /// <summary>
    /// Table whose float entries 0 to 3 weight same-horse, same-category, other and
    /// rarity-difference materials. Start loads it before RateCreditSet reads it.
    /// </summary>
    RoleTable RoleData = new RoleTable();
    /// <summary>
    /// Number of cards taken from GameData.SelectingHorseCard in Start, capped at five.
    /// CreateMaterialCard flags slot material−1, and Recommendation does not update this value.
    /// </summary>
    private int material;
    
    /// <summary>
    /// Experience the current materials grant. SetGetExpData recomputes it, and both the
    /// Strengthening4 animation and NotifyGetResultData consume it.
    /// </summary>
    public int Exp;

    //パネル情報表示用変数
    private UserHorseCard DrawCardData;

	/// <summary>
	/// Setup runs in a fixed order: shared data, then the target card and header, the candidate
	/// lists, the material slots, and finally BaseExp, the rates and Exp. In Strengthening4 it also
	/// primes the gauge animation from Exp.
	/// </summary>
	void Start () {
        LvupCheck = false;
        TutorialLastOne = false;
        NextRecommendation = 0;
        BaseRate = 0.0f;
        ExtraRate = 0.0f;
        BaseExp = 0;
        GridSet = 0;
        GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        // Starts with five empty slots, so the slot UI and the sums work even when no selection
        // was handed over.
        MaterialCard = new List<UserHorseCard>();
        for(int i = 0; i < MATERIAL_CARD_MAX; i++)
        {
            MaterialCard.Add(null);
        }

        // 表示中の馬カード
        if (Application.loadedLevelName == "Strengthening1")
        {
            DrawCardData = GameData.FocusHorseCard;
        }
        else
        {
            DrawCardData = GameData.CardCheckInfo;
        }

        // The gauge maximum comes from GameData.GetNextCardExp for the card's rarity, not from the
        // card's own NextLevelPoint.
        SetPalamData(DrawCardData.CurrentExp, GameData.GetNextCardExp(DrawCardData.Rera));

        // Set LevelUP Card Imformation.
        HorceTex = HorceCardTexture.SetSpriteCardImage(HorceTex, DrawCardData.ImageFileNo, 1);
        string HorceNamae = HorseTable.GetHorseName(DrawCardData.HorseDataTableID);
        HorceName.text = HorceNamae;

        if (CardFrame != null)
        {
            CardFrame.SetRarity(DrawCardData.Rera);
        }

        int max_rarity = GameData.CardProfileData.GetInt(DrawCardData.CardID, CardProfileTable.ValueIntKey.MaxRarity);
        Rarity.SetRarity(DrawCardData.Rera, max_rarity);

        // The category mask is scanned upward, skipping bits 5 and 6, and each set bit overwrites
        // the label, so the highest qualifying bit wins. With bits 1 and 3 set, category 3's name
        // is shown.
        int ClassicType = HorseTable.GET_CATEGORY_TYPE((int)DrawCardData.HorseDataTableID);
        for (int i = 0; i < (int)HorseTable.Category.MAX; ++i)
        {
            if (i == 6 || i == 5)
            {
                continue;
            }
            if (((ClassicType >> i) & 1) == 1)
            {
                Classic.text = "カテゴリー:" + HorseTable.GetCategoryName(i);
            }
        }

        // Recommendation candidates are built only in the scene where the player edits the
        // selection.
        if (Application.loadedLevelName == "Strengthening1")
        {
            // おすすめの組み合わせの素材カードリスト作成
            SameHorceList = UserData.CardList.FindAll(SameHorceCheck);
            CategoryHorceList = UserData.CardList.FindAll(CategoryHorceCheck);
            OthersHorceList = UserData.CardList.FindAll(OthersHorceCheck);
            ExtraHorseList = UserData.CardList.FindAll(ExtraHorseCheck);
            MaterialSoet();
        }

        // 素材馬カードを初期化する
        if (GameData.SelectingHorseCard.Count > 0)
        {
            MaterialCard.Clear();
            int count = Mathf.Min(GameData.SelectingHorseCard.Count, MATERIAL_CARD_MAX);
            material = count;

            if (Application.loadedLevelName == "Strengthening4")
            {
                // Here the list came from NotifyGetResultData with nulls removed and the extra
                // card last, so slot positions are gone. Cards are re-split with IsExtraCard,
                // non-extra ones fill at most five slots, and indexes past the end of the list pad
                // with null.
                int sccount = 0;
                for(int i = 0; i < MATERIAL_CARD_MAX + 1; i++)
                {
                    UserHorseCard card = (i < GameData.SelectingHorseCard.Count) ? GameData.SelectingHorseCard[i] : null;
                    if (card != null && IsExtraCard(card))
                    {
                        this.ExtraCard = card;
                    }
                    else if (sccount < MATERIAL_CARD_MAX)
                    {
                        this.MaterialCard.Add(card);
                        sccount++;
                    }
                } 
            }
            else
            {
                for (int i = 0; i < MATERIAL_CARD_MAX; i++)
                {
                    MaterialCard.Add((i < count) ? GameData.SelectingHorseCard[i] : null);
                }
                if (GameData.SelectingHorseCard.Count > MATERIAL_CARD_MAX)
                {
                    this.ExtraCard = GameData.SelectingHorseCard[MATERIAL_CARD_MAX];
                }
            }
        }
        // Slot objects are built before the rate steps run. RoleData is loaded just after this,
        // because RateCreditSet reads it.
        CreateMaterialCard();

        // 素材セット時、可変長情報のセット
        RoleData.Load("Table/Download/Role", true);
        SetBaseExtSet();

        // 資金率セット
        RateCreditSet();

        // 取得経験セット
        SetGetExpData();
        ProductionStart = false;

        // Strengthening4 replays the gain. With NextLevelPoint 150 the gauge moves 10 per frame.
        // NexrAdd is where it ends: CurrentExp 40 plus Exp 250 gives 290 % 150 = 140.
        if(Application.loadedLevelName == "Strengthening4")
        {
            Production = true;
            AddExp = DrawCardData.NextLevelPoint / 15;
            MaxAdd = 0;
            NexrAdd = (DrawCardData.CurrentExp + Exp) % DrawCardData.NextLevelPoint;

            // During the tutorial, the gain is forced to enough to fill every level. NexrAdd above
            // was already computed from the earlier Exp.
            if(TutorialController.CheckTutorialComplete() == false)
				Exp = DrawCardData.MaxLevel * DrawCardData.NextLevelPoint;
            // Cleared so that the next Start in a selection scene begins with empty slots.
            GameData.SelectingHorseCard.Clear();
        }
        else if (UnityEngine.Debug.isDebugBuild)
        {
            if (TutorialController.CheckTutorialComplete() == false || 
                (!TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_2) && 
                 !TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_4) && 
                 !TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_5)))
            {
                if (TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_5) == false &&
                    DrawCardData.Level < DrawCardData.MaxLevel && UnityEngine.Debug.isDebugBuild)
                {
                    /*強制LevelMax用*/
                    CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
                    List<CommonDialogController.DialogButtonOption> buttons = new List<CommonDialogController.DialogButtonOption>();

                    CommonDialogController.DialogButtonOption button1 = new CommonDialogController.DialogButtonOption();
                    button1.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
                    button1.Text = "はい";
                    button1.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
                        {
                            DrawCardData.Level = DrawCardData.MaxLevel;
                            target.Close();
                            SceneChanger.BackScene(false);
                            return false;
                        };
                    buttons.Add(button1);

                    CommonDialogController.DialogButtonOption button2 = new CommonDialogController.DialogButtonOption();
                    button2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
                    button2.Text = "いいえ";
                    button2.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
                        {
                            target.Close();
                            return false;
                        };
                    buttons.Add(button2);

                    option.ButtonOptionList = buttons;
                    CommonObject.OpenCommonDialog("[EEA01B]【チェック用】[-]", "強制LevelMaxにします。よろしいですか", option);
                    /*強制LevelMax用*/
                }
            }
        }
        // At max level the strengthen button label is replaced; SetPalamData has already written
        // MAX.
        if (DrawCardData.Level == DrawCardData.MaxLevel && StrengLabel != null)
        {
            StrengLabel.text = "強化不可";
        }

        // Tutorial steps HORSE_STRENGTH_2 and HORSE_STRENGTH_4 open their paged dialog with
        // highlight modes 0 and 1. The label parent of the extra slot is hidden, because that slot
        // is not built until the tutorial is complete.
        if (TutorialController.CheckTutorialComplete() == false)
        {
            if (TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_2))
            {
                TutorialLastOne = true;
                NextTutorialProgression = 0;
                TutorialAnnounce(TutorialController.HORSE_STRENGTH_2, 0);
            }
            else if (TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_4))
            {
                TutorialLastOne = true;
                NextTutorialProgression = 0;
                TutorialAnnounce(TutorialController.HORSE_STRENGTH_4, 1);
            }

            if (ExtraSelectEff != null)
            {
                GameObject TextObj = ExtraSelectEff.transform.parent.gameObject;
                if (TextObj != null)
                {
                    TextObj.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Writes the level, the exp text and the gauge. At MaxLevel the text reads MAX and CurrentExp
    /// is pinned to NextLevelPoint, the same convention that NotifyGetResultData and CardLvUpCheck
    /// follow.
    /// </summary>
    private void SetPalamData(int CurrentExp, int NextLevelPoint)
    {
        if (DrawCardData.Level != DrawCardData.MaxLevel)
        {
            HorceExp.text = CurrentExp + "/" + NextLevelPoint;
        }
        else
        {
            HorceExp.text = "MAX";
            DrawCardData.CurrentExp = DrawCardData.NextLevelPoint;
        }

        // The gauge has three states: hidden at 0, full when CurrentExp equals the maximum, and a
        // fraction otherwise. For 30 of 120 the fill is 0.25, and with a gauge scale of 400 the
        // white tip sits at 25 + 400 × 0.25 = 125.
        if (CurrentExp == 0)
        {
            MaterCenter.enabled = false;
            if (MaterWhite != null)
            {
                MaterWhite.enabled = false;
            }
        }
        else if (CurrentExp == NextLevelPoint)
        {
            MaterCenter.fillAmount = 1.0f;
            if (MaterWhite != null)
            {
                MaterWhite.enabled = true;
                MaterWhite.transform.localPosition = new Vector3(25f + MaterCenter.transform.localScale.x * MaterCenter.fillAmount, MaterWhite.transform.localPosition.y, MaterWhite.transform.localPosition.z);
            }
        }
        else
        {
            MaterCenter.enabled = true;
            MaterCenter.fillAmount = (CurrentExp / (float)NextLevelPoint);
            if (MaterWhite != null)
            {
                MaterWhite.enabled = true;
                MaterWhite.transform.localPosition = new Vector3(25f + MaterCenter.transform.localScale.x * MaterCenter.fillAmount, MaterWhite.transform.localPosition.y, MaterWhite.transform.localPosition.z);
            }
        }
        HorceLv.text = "Lv." + DrawCardData.Level + "/" + DrawCardData.MaxLevel;
        NextExp.text = "次のレベルまで\n" + "後 " + (NextLevelPoint - CurrentExp);
    }

    //レベルアップ素材になるカード全ての元になる経験値データをひとまとめにセットする関数レアリティ、レベルは含まれない。
    private void SetBaseExtSet()
    {
        // Recomputed from zero on every call, so Recommendation can call it again. Empty slots and
        // extra cards that target this horse add nothing; each other material adds
        // GameUtility.GetCardBaseExp.
        BaseExp = 0;
        for (int i = 0; i < MaterialCard.Count; i++)
        {
            if (MaterialCard[i] != null)
            {
                if (IsTargetExtraCard(MaterialCard[i]) == false)
                {
                    int Exp = GameUtility.GetCardBaseExp(GameData, MaterialCard[i]);
                    BaseExp += Exp;
                }
            }
        }
        TimesExp1.text = "" + BaseExp;
    }

    //レアリティの倍率、同じ馬カードかどうかの倍率、素材が強化する馬カードかどうかの倍率をそれぞれ確かめ、それを倍率としてセットする関数。
    private void RateCreditSet()
    {
        // Weights are summed per material, not averaged. Each card adds entry 0 if it is the same
        // horse, otherwise entry 1 if CategoryCheck matches, otherwise entry 2.
        float HorceCardSetRate = 0.0f;
        float CategorieCardSetRate = 0.0f;
        float OtherCardSetRate = 0.0f;
        float RareUpHorseCardSetRate = 0.0f;

        bool Other = true;
        int TotalRetera = 0;
        int TotalRateSet = 0;
        //same
        for (int i = 0; i < MaterialCard.Count; ++i)
        {
            Other = true;
            if (MaterialCard[i] != null)
            {
                if (DrawCardData.HorseDataTableID == MaterialCard[i].HorseDataTableID)
                {
                    HorceCardSetRate += RoleData.GetFloat(0);
                    Other = false;
                }
                //categorieData
                else if (CategoryCheck(DrawCardData, MaterialCard[i]))
                {
                    CategorieCardSetRate += RoleData.GetFloat(1);
                    Other = false;
                }
                if (Other)
                {
                    OtherCardSetRate += RoleData.GetFloat(2);
                }
                TotalRetera += MaterialCard[i].Rera;
                TotalRateSet ++;
            }
        }
        // Rarity term: entry 3 times the summed material rarity, minus the target's rarity for
        // each card. A target of rarity 3 with materials of rarity 4, 4 and 2 gives 10 − 9 = 1
        // unit; weaker materials make the term negative.
        if (TotalRetera > 0)
        {
            RareUpHorseCardSetRate = RoleData.GetFloat(3) * (TotalRetera - (DrawCardData.Rera * TotalRateSet));
        }
        BaseRate = HorceCardSetRate + CategorieCardSetRate + OtherCardSetRate + RareUpHorseCardSetRate;
        TimesExp2.text = "x" + BaseRate + "倍";

        // エクストラ強化カードによる追加効果
        bool isShowAddEffRate = false;
        ExtraRate = 0.0f;
        Bonus bonus = UserData.GetValidBonus(Bonus.BonusType.UpStrengthening);
        if (bonus != null)
        {
            ExtraRate = bonus.EffectValue;
            isShowAddEffRate = true;
        }
        if (ExtraCard != null)
        {
            CardExtraTable cardExtraTable = GameData.GetCardExtraTable();
            if (cardExtraTable != null)
            {
                float effectValue = cardExtraTable.GetRate(ExtraCard.CardID);
                if (effectValue > 0)
                {
                    ExtraRate += effectValue;
                    isShowAddEffRate = true;
                }
            }
        }
        TimesExp3.text = "+" + ExtraRate + "倍";
        info3.enabled = isShowAddEffRate;
        TimesExp3.enabled = isShowAddEffRate;
    }
    
    //レアリティ倍率、同じ馬カードか、素材が強化する馬カードかどうかで得られる倍率、エクストラカードによる倍率を一つの計算式にし、
    //最終的に獲得できる経験値を算出する関数。
    private void SetGetExpData()
    {
        // Example: BaseExp 101, BaseRate 1.5 and ExtraRate 0 give 151.5, which rounds up to 152.
        // With no materials Exp is 0, which Strengtheningl treats as nothing being set.
        float ExpTotalRate = BaseExp * (BaseRate + ExtraRate);
        Exp = Mathf.CeilToInt(ExpTotalRate);
        GetExp.text = "獲得経験値\n+" + Exp;
    }
    
    //強化目的のカードと同じ名前のカードかチェックする関数
    //Trueなら描画する。
    private bool SameHorceCheck(UserHorseCard Data)
    {
        // Predicate for List.FindAll. Extra cards are excluded here so that they reach only the
        // separate extra list.
        if(Data == null)
            return false;
        if (IsExtraCard(Data))
            return false;

        if (Data.HorseDataTableID == DrawCardData.HorseDataTableID)
        {
            // A same-horse card passes only if CheckMaterialHorse allows spending it, which also
            // rules out the target card itself.
            return CheckMaterialHorse(Data);
        }
        return false;
    }

    //強化目的のカードと同じカテゴリーカードかチェックする関数
    //Trueなら描画する。
    private bool CategoryHorceCheck(UserHorseCard Data)
    {
        if (Data == null)
            return false;
        if (IsExtraCard(Data))
            return false;

        if (Data.HorseDataTableID != DrawCardData.HorseDataTableID)
        {
            // Argument order is candidate first, then target. CategoryCheck looks at the first
            // card's lowest qualifying bit, so swapping the two can change the result.
            if (CategoryCheck(Data, DrawCardData))
            {
                return CheckMaterialHorse(Data);
            }
        }
        return false;
    }

    //強化目的のカードと上記二つの条件と別のカードかチェックする関数
    //Trueなら描画する。
    private bool OthersHorceCheck(UserHorseCard Data)
    {
        if (Data == null)
            return false;
        if (IsExtraCard(Data))
            return false;

        if (Data.HorseDataTableID != DrawCardData.HorseDataTableID)
        {
            if (!CategoryCheck(Data, DrawCardData))
            {
                return CheckMaterialHorse(Data);
            }
        }
        return false;
    }

    /// <summary>
    /// 【おすすめの組み合わせ】カードをEXTRAにセットする条件をチェック
    /// </summary>
    /// <param name="card">チェック対象をカード</param>
    /// <returns>チェック結果を返す（true:条件つき、false:条件なし）</returns>
    private bool ExtraHorseCheck(UserHorseCard card)
    {
        // An extra card qualifies only if it has not expired at server time and CardExtraTable
        // lists this horse as its target. Recommendation takes the first one after sorting.
        if (card != null)
        {
            // EXTRAカードであることを確認
            if (IsExtraCard(card) == false)
            {
                return false;
            }

            // 期限切れでないかを確認
            if (IsExpiredExtraCard(card) == true)
            {
                return false;
            }

            // ターゲットカードであることを確認
            return IsTargetExtraCard(DrawCardData, card);
        }
        return false;
    }

    //チュートリアル用の一枚限定の条件を判定する関数
    private bool LastOneCardCheck(UserHorseCard Data)
    {
        // Predicate that reads listk, which CreateMaterialCard sets before each FindAll. It
        // matches another copy of the same horse that is not itself among the selected materials,
        // so no match means the selected card is the user's last copy.
        if (Data.HorseDataTableID == MaterialCard[listk].HorseDataTableID && Data.CardListID != MaterialCard[listk].CardListID)
        {
            for (int i = 0; i < MaterialCard.Count; ++i)
            {
                if (MaterialCard[i] != null && Data.CardListID == MaterialCard[i].CardListID)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// A card can be spent only if it is not in GameData.EntryHorseCard, is not protected, is not
    /// the card being strengthened, and has UmaListCard 0.
    /// </summary>
    private bool CheckMaterialHorse(UserHorseCard Data)
    {
        for (int i = 0; i < GameData.EntryHorseCard.Count; ++i)
        {
            if (GameData.EntryHorseCard[i] != null && GameData.EntryHorseCard[i].CardListID == Data.CardListID)
            {
                return false;
            }
        }

        if (Data.Protect == false && Data.CardListID != DrawCardData.CardListID && Data.UmaListCard == 0)
        {
            return true;
        }
        return false;
    }
    
    //おすすめの組み合わせのList内RareityのChange
    private int SortRarityUp(UserHorseCard mca1, UserHorseCard mca2)
    {
        // Descending rarity comparison for List.Sort. Comparing rarity 5 with rarity 3 returns 3 −
        // 5 = −2, so the rarity 5 card comes first.
        return mca2.Rera - mca1.Rera;
    }

    //おすすめの組み合わせのリスト内のソートを行う関数
    private void MaterialSoet()
    {
        // Sorts by rarity first; MaterialLevelSoet then moves higher-level cards forward within
        // that order.
        SameHorceList.Sort(SortRarityUp);
        CategoryHorceList.Sort(SortRarityUp);
        OthersHorceList.Sort(SortRarityUp);
        ExtraHorseList.Sort(SortRarityUp);

        MaterialLevelSoet(SameHorceList);
        MaterialLevelSoet(CategoryHorceList);
        MaterialLevelSoet(OthersHorceList);
        MaterialLevelSoet(ExtraHorseList);
    }

    /// <summary>
    /// Selection pass: for each position i it scans the rest of the list for a card with rarity at
    /// least the running best and a higher level, then swaps it into i. For [R5 Lv10, R5 Lv20, R4
    /// Lv30], position 0 takes R5 Lv20, and the R4 card stays last because its rarity is lower.
    /// </summary>
    private void MaterialLevelSoet(List<UserHorseCard> ListData)
    {
        int Ret = 0;
        UserHorseCard SaveData;
        int MaxLevel = 0;
        int MAXNum = 0;
        for (int i = 0; i < ListData.Count; ++i)
        {
            Ret = ListData[i].Rera;
            MaxLevel = ListData[i].Level;
            MAXNum = i;
            for (int j = i; j < ListData.Count; ++j)
            {
                if (ListData[j].Rera >= Ret)
                {
                    if (ListData[j].Level > MaxLevel)
                    {
                        Ret = ListData[j].Rera;
                        MaxLevel = ListData[j].Level;
                        MAXNum = j;
                    }
                }
            }
            SaveData = ListData[i];
            ListData[i] = ListData[MAXNum];
            ListData[MAXNum] = SaveData;

        }
    }

    //採用方法はRateのCateogoryと同じ。おすすめの組み合わせの為に特化しているので、こちらを利用しないように。
    private bool CategoryCheck(UserHorseCard Data1, UserHorseCard Data2)
    {
        // Compares only the lowest set bit of Data1's mask, skipping bits 5 and 6, with the lowest
        // set bit of Data2's mask; that first pair decides the result. Masks 0b0110 and 0b0100
        // give 1 against 2, so the result is false.
        int Classic1 = HorseTable.GET_CATEGORY_TYPE((int)Data1.HorseDataTableID);
        int Classic2 = HorseTable.GET_CATEGORY_TYPE((int)Data2.HorseDataTableID);

        for (int i = 0; i < (int)HorseTable.Category.MAX; ++i)
        {
            if (i == 6 || i == 5)
            {
                continue;
            }
            if (((Classic1 >> i) & 1) == 1)
            {
                for (int j = 0; j < (int)HorseTable.Category.MAX; ++j)
                {
                    if (i == 6 || i == 5)
                    {
                        continue;
                    }
                    if (((Classic2 >> j) & 1) == 1)
                    {
                        if (i == j)
                            return true;
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// キャラ強化ポイントUP	UP_STRENGTHENING	指定キャラのみ強化ポイントUP
    /// 前項の使用期限チェック
    /// </summary>
    private bool IsExpiredExtraCard(UserHorseCard targetCard)
    {
        // Non-extra cards and a missing CardExtraTable both count as expired. Otherwise the table
        // decides, using the server clock.
        if(IsExtraCard(targetCard) == true)
        {
            CardExtraTable cardExtraTable = GameData.GetCardExtraTable();
            if (cardExtraTable != null)
            {
                return cardExtraTable.IsExpired(targetCard.CardID, GameData.BaseTime.ServerNow);
            }
        }

        return true;
    }

    /// <summary>
    /// Extraカードであるかを判定
    /// </summary>
    private bool IsExtraCard(UserHorseCard targetCard)
    {
        // Classifies a card by the Usefulness value in the profile table; with no table, no card
        // counts as extra.
        CardProfileTable cardProfileTable = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardProfileTable();
        if (cardProfileTable != null)
        {
            // カードの有用性を取得
            int usefulness = cardProfileTable.GetInt(targetCard.CardID, CardProfileTable.ValueIntKey.Usefulness);

            return usefulness == (int)CardProfileTable.Usefulness.EXTRA;
        }
        return false;
    }

    /// <summary>
    /// ターゲットAであるかを判定
    /// </summary>
    private bool IsTargetExtraCard(UserHorseCard targetCard)
    {
        // Overload that checks against the card on screen.
        return IsTargetExtraCard(DrawCardData, targetCard);
    }
    private bool IsTargetExtraCard(UserHorseCard currentCard, UserHorseCard targetCard)
    {
        if (IsExtraCard(targetCard) == true)
        {
            CardExtraTable cardExtraTable = GameData.GetCardExtraTable();
            if (cardExtraTable != null)
            {
                // Only extra cards are checked, and CardExtraTable decides whether the card
                // applies to currentCard's horse.
                return cardExtraTable.IsTarget(targetCard.CardID, currentCard.HorseDataTableID);
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilds every slot object from copyobj, so it runs once per GridSet cycle, and Update
    /// re-arms it after the grid has repositioned. Each call destroys the previous instances before
    /// creating new ones.
    /// </summary>
    private void CreateMaterialCard()
    {
        //カードのセット内容変更でここの関数が複数回入らないように条件付け。
        if (GridSet != 0 || Grid.repositionNow == true)
            return;

        bool Result = false;
        for (int i = 0; i < MATERIAL_CARD_MAX; i++)
        {
            if(this.retObj[i] != null)
                DestroyObject(this.retObj[i]);
            this.retObj[i] = null;

            // LastOne is reused here as the per-slot flag; after the loop it is overwritten with
            // the combined Result.
            LastOne = false;

            GameObject obj = (GameObject)Instantiate(copyobj, Vector3.right, Quaternion.identity);
            this.retObj[i] = obj;
            obj.transform.parent = oyaobj.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);

            // Filled slots receive the card, its index, whether it is slot material−1, and whether
            // it is the user's last copy. All other slots are shown as empty.
            MaterialCard s = (MaterialCard)obj.GetComponent<MaterialCard>();
            if (MaterialCard.Count > i && MaterialCard[i] != null)
            {
                listk = i;
                List<UserHorseCard> find = UserData.CardList.FindAll(LastOneCardCheck);
                if (find.Count == 0)
                {
                    LastOne = true;
                    Result = true;
                }
                if(material == (i + 1))
                {
                    s.SetMaterialCard(MaterialCard[i], i, true, LastOne);

                }
                else
                {
                    s.SetMaterialCard(MaterialCard[i], i, false, LastOne);
                }
            }
            else
            {
                s.SetMaterialCardEnable(i);
            }
        }

        // The extra slot is built only after the tutorial and takes slot number MATERIAL_CARD_MAX.
        // Its button message is aimed at SelectExtraEff by name, so renaming that method breaks
        // the button.
        if(TutorialController.CheckTutorialComplete())
        {
            if(retExtraObj != null)
            {
                DestroyObject(retExtraObj);
                retExtraObj = null;
            }

            MaterialCard s = GameObjectUtility.InstantiateWithComponent<MaterialCard>(copyobj);
            if(s != null)
            {
                this.retExtraObj = s.gameObject;
                retExtraObj.transform.parent = oyaobj.transform;
                retExtraObj.transform.localScale = Vector3.one;
                retExtraObj.transform.localPosition = Vector3.zero;
                retExtraObj.SetActive(true);

                if (retExtraObj != null)
                {
                    if (ExtraCard == null)
                    {
                        s.SetMaterialCardEnable(MATERIAL_CARD_MAX);
                    }
                    else
                    {
                        // 通常の素材カードと同様、素材カードにセット状態が反映されるようにする
                        s.SetMaterialCard(ExtraCard, MATERIAL_CARD_MAX, false, false);
                    }

                    UIButtonMessage msg = retExtraObj.GetComponent<UIButtonMessage>();
                    if (msg != null)
                    {
                        msg.functionName = "SelectExtraEff";
                    }
                }
            }
        }

        LastOne = Result;
        // The template is hidden after cloning; each clone was activated explicitly above.
        copyobj.SetActive(false);

        GridSet = 1;
    }

    /// <summary>
    /// おすすめの組み合わせボタンを押した時のイベントメソッド
    /// </summary>
    private void Recommendation()
    {
        // おすすめの組み合わせセット
        int type = NextRecommendation;
        bool result = false;
        int num = (int)RecommendationType.Max;
        // Tries each type once, starting at NextRecommendation and wrapping modulo Max (5). From
        // 0, None fails and SameCard succeeds if any same-horse card exists, so the next press
        // starts at 2. If every type fails, the "no recommendation" dialog appears.
        for (int i = type; i < type + num; i++)
        {
            result = SetRecommendationCards((RecommendationType)(i % num));
            if (result)
            {
                NextRecommendation = (i + 1) % num;
                // 素材カードが5件になるように調整
                if (MaterialCard.Count < MATERIAL_CARD_MAX)
                {
                    for (int j = MaterialCard.Count; j < MATERIAL_CARD_MAX; j++)
                    {
                        MaterialCard.Add(null);
                    }
                }
                // Same recompute order as Start. If Update has not reset GridSet since the last
                // build, CreateMaterialCard returns without rebuilding, while the sums below still
                // update.
                CreateMaterialCard();

                // 素材セット時、可変長情報のセット
                SetBaseExtSet();

                // 資金率セット
                RateCreditSet();

                // 取得経験セット
                SetGetExpData();

                break;
            }
        }

        // 設定に失敗したら、おすすめの組み合わせはありません表示
        if (result == false)
        {
            CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

            CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
            btn.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
                {
                    target.Close();
                    return true;
                };
            btn.Text = "OK";
            option.ButtonOptionList.Add(btn);
            CommonObject.OpenCommonDialog("おすすめの組み合わせは\nありません。", option);
        }
    }

    /// <summary>
    /// おすすめの組み合わせの素材カードをリストにセット
    /// </summary>
    /// <param name="recommendationType">リストID</param>
    /// <returns>セット結果</returns>
    private bool SetRecommendationCards(RecommendationType recommendationType)
    {
        // The mixed types need the first list to hold one to four cards, so the second list has
        // room. Lists are appended in order, and SetMaterialRecommendationData stops at five
        // cards.
        bool set = false;
        bool isExistExtraCard = false;
        switch (recommendationType)
        {
            case RecommendationType.SameCard:
                if (SameHorceList.Count > 0)
                {
                    MaterialCard.Clear();
                    SetMaterialRecommendationData(SameHorceList);
                    set = true;
                }
                break;
            case RecommendationType.SameCardAndCategory:
                if (SameHorceList.Count > 0 && SameHorceList.Count < MATERIAL_CARD_MAX && CategoryHorceList.Count > 0)
                {
                    MaterialCard.Clear();
                    SetMaterialRecommendationData(SameHorceList);
                    SetMaterialRecommendationData(CategoryHorceList);
                    set = true;
                }
                break;
            case RecommendationType.SameCategory:
                if (CategoryHorceList.Count > 0)
                {
                    MaterialCard.Clear();
                    SetMaterialRecommendationData(CategoryHorceList);
                    set = true;
                }
                break;
            case RecommendationType.SameCategoryAndOthers:
                if (CategoryHorceList.Count > 0 && CategoryHorceList.Count < MATERIAL_CARD_MAX && OthersHorceList.Count > 0)
                {
                    MaterialCard.Clear();
                    SetMaterialRecommendationData(CategoryHorceList);
                    SetMaterialRecommendationData(OthersHorceList);
                    set = true;
                }
                break;
        }

        // On success the first extra candidate is assigned if one exists; otherwise the current
        // ExtraCard stays. The return value reports only whether materials were set.
        if (set)
        {
            if (ExtraHorseList.Count > 0)
            {
                ExtraCard = ExtraHorseList[0];
            }
            isExistExtraCard = true;
        }

        return isExistExtraCard;
    }

    private bool RecommendationData(int recommendationType)
    {
        if (SameHorceList.Count > 0 && recommendationType == 0)
        {
            MaterialCard.Clear();
            SetMaterialRecommendationData(SameHorceList);
            NextRecommendation = recommendationType + 1;
            return true;
        }
        else if (SameHorceList.Count > 0 && SameHorceList.Count < MATERIAL_CARD_MAX && CategoryHorceList.Count > 0 && recommendationType == 1)
        {
            MaterialCard.Clear();
            SetMaterialRecommendationData(SameHorceList);
            SetMaterialRecommendationData(CategoryHorceList);
            NextRecommendation = recommendationType + 1;
            return true;
        }
        else if (CategoryHorceList.Count > 0 && recommendationType == 2)
        {
            MaterialCard.Clear();
            SetMaterialRecommendationData(CategoryHorceList);
            NextRecommendation = recommendationType + 1;
            return true;
        }
        else if (CategoryHorceList.Count > 0 && CategoryHorceList.Count < MATERIAL_CARD_MAX && OthersHorceList.Count > 0 && recommendationType == 3)
        {
            MaterialCard.Clear();
            SetMaterialRecommendationData(CategoryHorceList);
            SetMaterialRecommendationData(OthersHorceList);
            NextRecommendation = recommendationType + 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// おすすめの組み合わせの素材カードをリストにセット
    /// </summary>
    /// <param name="ListData">リスト</param>
    private void SetMaterialRecommendationData(List<UserHorseCard> ListData)
    {
        // Appends until MaterialCard holds five entries in total, counting any cards already added
        // from an earlier list.
        for (int i = 0; i < ListData.Count; i++)
        {
            MaterialCard.Add(ListData[i]);
            if (MaterialCard.Count == MATERIAL_CARD_MAX)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 素材カードを選択する
    /// </summary>
    private void MaterialSelection()
    {
        ChangeToSelectScene(false);
    }
    private void ExtraMaterialSelection()
    {
        ChangeToSelectScene(true);
    }

    /// <summary>
    /// Hands the selection to Strengthening2 as exactly six entries: five slots by index with null
    /// for empty ones, then ExtraCard, possibly null, at index 5. This is the layout Start reads
    /// back. A card already at max level gets a dialog instead.
    /// </summary>
    private void ChangeToSelectScene(bool onlyExtra)
    {
        GameData.SelectingHorseCard.Clear();
        if (DrawCardData.Level != DrawCardData.MaxLevel)
        {
            for (int i = 0; i < MATERIAL_CARD_MAX; i++)
            {
                if (i < this.MaterialCard.Count && this.MaterialCard[i] != null)
                {
                    GameData.SelectingHorseCard.Add(this.MaterialCard[i]);
                }
                else
                {
                    GameData.SelectingHorseCard.Add(null);
                }
            }
            GameData.SelectingHorseCard.Add(this.ExtraCard);
            Strengthening2.ChangeToStrengthening2(onlyExtra);
        }
        else
        {
            StrengtheningDialog("", "Lv.が最大です。\nこれ以上強化できません。");
        }
    }

    /// <summary>
    /// 連打防止のための発動関数
    /// </summary>
    private void StartStreng()
    {
        connectorStartData();
    }
    
    private bool CheckCard(UserHorseCard Data)
    {
        if ((GameData.FocusHorseCard).CardListID == Data.CardListID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 強化ボタンを押した時のイベントメソッド
    /// </summary>
    private void Strengtheningl()
    {
        CardProfileTable cardProfileTable = GameData.GetCardProfileTable();

        // 既に最大のレベルに達している場合はダイアログ表示
        if (DrawCardData.Level != cardProfileTable.GetInt(DrawCardData.CardID, CardProfileTable.ValueIntKey.MaxLevel))
        {
            // 期限切れのカードが選択されていないかチェック
            CardExtraTable cardExtraTable = null;
            // Stops before any request if an extra card among the materials has expired at server
            // time. The table is fetched only once, when the first extra card is found.
            for (int i = 0; i < MaterialCard.Count; i++)
            {
                UserHorseCard card = MaterialCard[i];
                if (card != null)
                {
                    // EXTRAカードであることを確認
                    if (IsExtraCard(card) == true)
                    {
                        if (cardExtraTable == null)
                        {
                            cardExtraTable = GameData.GetCardExtraTable();
                        }
                        if (cardExtraTable != null)
                        {
                            // 期限を過ぎているかを確認
                            if (cardExtraTable.IsExpired(card.CardID, GameData.BaseTime.ServerNow) == true)
                            {
                                StrengtheningDialog("", "Extraカードの使用期限が\n過ぎています。");
                                return;
                            }
                        }
                    }
                }
            }

            // 素材カードがセットされていない場合はダイアログ表示
            if (MaterialCard.Count > 0 && Exp != 0)
            {
                // MaterialCard is normally padded to five entries, so a non-zero Exp is what shows
                // that a material was set. A last copy among the materials asks for confirmation
                // unless a tutorial step is running, and "yes" proceeds through StartStreng.
                if (LastOne && !TutorialLastOne)
                {
                    CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

                    CommonDialogController.DialogButtonOption btn1 = new CommonDialogController.DialogButtonOption();
                    btn1.Text = "はい";
                    btn1.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
                        {
                            target.Close();
                            StartStreng();
                            return true;
                        };
                    option.ButtonOptionList.Add(btn1);

                    CommonDialogController.DialogButtonOption btn2 = new CommonDialogController.DialogButtonOption();
                    btn2.Text = "いいえ";
                    btn2.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
                    btn2.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
                        {
                            target.Close();
                            return true;
                        };
                    option.ButtonOptionList.Add(btn2);

                    CommonObject.OpenCommonDialog("残り１枚しかないカードが\n含まれています。\nこのまま強化しますか？", option);
                }
                else
                {
                    StartStreng();
                }
            }
            else
            {
                StrengtheningDialog("", "素材カードが\nセットされていません。");
            }
        }
        else
        {
            StrengtheningDialog("", "Lv.が最大です。\nこれ以上強化できません。");
        }
    }

    /// <summary>
    /// 強化ダイアログの設定
    /// </summary>
    /// <Param name="Title">ダイアログタイトル</Param>
    /// <Param name="Contents">ダイアログコンテンツ</Param>
    private void StrengtheningDialog(string Title, string Contents)
    {
        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

        CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
        btn.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
            {
                target.Close();
                return true;
            };
        btn.Text = "OK";
        option.ButtonOptionList.Add(btn);

        CommonObject.OpenCommonDialog(Title, Contents, option);
    }

    /// <summary>
    /// Named as BackBrack's finish callback by ExpEffectEnd; it clears the selection state before
    /// leaving.
    /// </summary>
    private void TutorialBackPage()
    {
        GameData.SelectingHorseCard.Clear();
        MaterialCard.Clear();
        SceneChanger.ChangeScene("HorseInformation");
    }

    private void BackPage()
    {
        SceneChanger.ChangeScene("HorseInformation");
    }

    /// <summary>
    /// Strengthening4 animation: it waits until the first slot object reports startExp, then adds
    /// AddExp each frame and levels up through CardLvUpCheck as the gauge passes each threshold.
    /// </summary>
    void Update()
    {
        if (Production)
        {
            if (ProductionStart == false)
            {
                ProductionStart = retObj[0].gameObject.GetComponent<MaterialCard>().startExp;
                if (ProductionStart)
                {
                    GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_COUNT_UP, 100, true);
                }
            }
            else
            {
                // MaxAdd counts what has been added since the last level-up, and CardLvUpCheck
                // subtracts it from Exp when a level-up happens, so Exp keeps meaning the gain
                // still to show.
                if (MaxAdd < Exp)
                {
                    DrawCardData.CurrentExp += AddExp;
                    MaxAdd += AddExp;

                    // On the final step the overshoot, MaxAdd − Exp, is backed out before testing
                    // for one last level-up. CurrentExp then jumps to NexrAdd and the sound stops.
                    // With a step of 10 and Exp 25, three frames give MaxAdd 30 and an overshoot
                    // of 5.
                    if (MaxAdd >= Exp)
                    {
                        if ((DrawCardData.CurrentExp - (MaxAdd - Exp)) >= DrawCardData.NextLevelPoint)
                        {
                            CardLvUpCheck();
                        }

                        DrawCardData.CurrentExp = NexrAdd;
                        Production = false;
                        GRSPSoundPlayer.StopSEAll(0.2f);

                    }
                    else
                    {
                        // Frames before the last one try a level-up; CardLvUpCheck acts only when
                        // UserData.AddCardAcquisitionExp returns true.
                        CardLvUpCheck();
                    }
                }
                SetPalamData(DrawCardData.CurrentExp, GameData.GetNextCardExp(DrawCardData.Rera));
            }
        }

        if (Grid != null)
        {
            //強化素材セット用のリストの更新が終わった時のセットメソッドをここで呼ぶ。
            //Update関数内でのセットにしないと更新処理が間に合わず画面が正しく表示されないので。
            if (GridSet == 1 && Application.loadedLevelName != "Strengthening4")
            {       
                GridSet = 0;
                Grid.repositionNow = true;
            }
        }
    }
    /// <summary>
    /// On a level-up it subtracts what was added from Exp so the remaining gain carries over,
    /// resets MaxAdd, and takes one level's worth off CurrentExp. Reaching MaxLevel pins the exp
    /// and ends the animation.
    /// </summary>
    private void CardLvUpCheck()
    {
        if (UserData.AddCardAcquisitionExp(DrawCardData.CurrentExp, DrawCardData.NextLevelPoint))
        {
            LvupCheck = true;
            DrawCardData.Level++;
            Exp -= MaxAdd;
            MaxAdd = 0;
            DrawCardData.CurrentExp -= DrawCardData.NextLevelPoint;

            if (DrawCardData.Level >= DrawCardData.MaxLevel)
            {
                DrawCardData.Level = DrawCardData.MaxLevel;
                DrawCardData.CurrentExp = DrawCardData.NextLevelPoint;

                Production = false;
                GRSPSoundPlayer.StopSEAll(0.2f);
            }
        }
    }

    /// <summary>
    /// Public end-of-effect hook that fades out both panels. During the HORSE_STRENGTH_5 step it
    /// records progress and has BackBrack finish into TutorialBackPage; otherwise it finishes into
    /// ExpUp. The callbacks are given as method-name strings.
    /// </summary>
    public void ExpEffectEnd()
    {
        bool Tutorial = false;
        if(!TutorialController.CheckTutorialComplete() && TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_5))
        {
            Tutorial = true;
            GameData.SetTutorialProgression(TutorialController.HORSE_STRENGTH_5);
            BackBrack.callWhenFinished = "TutorialBackPage";
        }

        if(!Tutorial)
        {
            BackBrack.callWhenFinished = "ExpUp";
        }
        BackBrack.Toggle();
        CardInfoback.Toggle();
    }

    /// <summary>
    /// Clears the selection and reloads Strengthening1. After the tutorial it sets mission flag 1,
    /// once, if it is not already set.
    /// </summary>
    private void ExpUp()
    {
        GameData.SelectingHorseCard.Clear();
        MaterialCard.Clear();
        if (TutorialController.CheckTutorialComplete() && !SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(1))
        {
            SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(1);
        }
        SceneChanger.ChangeScene("Strengthening1");
    }

    /// <summary>
    /// Opens a paged tutorial dialog. The button reads "next" while TutorialController has a title
    /// for the following page; each press advances NextTutorialProgression and reopens the dialog.
    /// The final press closes it and applies the ending for HightlightType. nextPage and
    /// GetTutorialText are captured by the closure and change between presses.
    /// </summary>
    private void TutorialAnnounce(int tutorial_key, int HightlightType)
    {
        string button1_text = "閉じる";

        string GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, NextTutorialProgression + 1);
        bool nextPage = false;
        if (GetTutorialText != string.Empty)
        {
            button1_text = "次へ";
            nextPage = true;
        }

        CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

        CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
        btn.Text = button1_text;
        btn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
        btn.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
            {
                if (nextPage)
                {
                    NextTutorialProgression++;
                    GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, NextTutorialProgression + 1);

                    if (GetTutorialText == string.Empty)
                    {
                        option.ButtonOptionList[0].Text = "閉じる";
                        nextPage = false;
                    }

                    // Mode 1 moves the highlight on pages 1 and 2, before the ending highlight is
                    // applied.
                    if (HightlightType == 1)
                    {
                        if (NextTutorialProgression == 1)
                        {
                            CommonObject.CreateHightlight(HightlightObject[3], "bottom");
                        }
                        else if (NextTutorialProgression == 2)
                        {
                            CommonObject.CreateHightlight(HightlightObject[1], "top");
                        }
                    }

                    SetOpenDialogText(tutorial_key, option);
                }
                else
                {
                    target.Close();
                    // Endings: mode 0 highlights object 0 and enables tutorial button 0; mode 1
                    // highlights object 2 and enables button 2, recording progress except for
                    // HORSE_STRENGTH_4; mode 2 only sets the level to max in memory.
                    if(HightlightType == 0)
                    {
                        CommonObject.CreateHightlight(HightlightObject[HightlightType], "top");
                        tutorialScreen.gameObject.SetActive(true);
                        tutorialScreen.SetButtonCollide(HightlightType);
                        GameData.SetTutorialProgression(tutorial_key);
                    }
                    else if (HightlightType == 1)
                    {
                        CommonObject.CreateHightlight(HightlightObject[2], "bottom");
                        tutorialScreen.gameObject.SetActive(true);
                        tutorialScreen.SetButtonCollide(2);
                        if (tutorial_key != TutorialController.HORSE_STRENGTH_4)
                        {
                            GameData.SetTutorialProgression(tutorial_key);
                        }
                    }
                    else
                    {
                        DrawCardData.Level = DrawCardData.MaxLevel;
                    }
                }
                return true;
            };
        option.ButtonOptionList.Add(btn);

        SetOpenDialogText(tutorial_key, option);
    }

    private void SetOpenDialogText(int tutorial_key, CommonDialogController.DialogOption option)
    {
        CommonObject.OpenTutorialDialog(tutorial_key, NextTutorialProgression, false, option);
    }

    /// <summary>
    /// Public entry for the HORSE_STRENGTH_5 step, which uses highlight mode 2.
    /// </summary>
    public void toturialData()
    {
        if (!TutorialController.CheckTutorialComplete() && TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_5))
        {
            NextTutorialProgression = 0;
            TutorialAnnounce(TutorialController.HORSE_STRENGTH_5, 2);
        }
    }

    /// <summary>
    /// 素材カードを選択時のエフェクト用
    /// </summary>
    void SelectHorseEff()
    {
        // Shows the select effect on each empty slot among the first five. MaterialSelection runs
        // only when slot 4 is filled, so an empty slot 4 keeps the player on this screen. Assumes
        // MaterialCard has at least five entries.
        if (MaterialCard[0] == null)
        {
            HorseSelectEff[0].SetActive(true);
        }
        if (MaterialCard[1] == null)
        {
            HorseSelectEff[1].SetActive(true);
        }
        if (MaterialCard[2] == null)
        {
            HorseSelectEff[2].SetActive(true);
        }
        if (MaterialCard[3] == null)
        {
            HorseSelectEff[3].SetActive(true);
        }
        if (MaterialCard[4] == null)
        {
            HorseSelectEff[4].SetActive(true);
        }
        else
        {
            MaterialSelection();
        }

    }
    /// <summary>
    /// 素材カードを選択時のエフェクト用
    /// </summary>
    void SelectExtraEff()
    {
        // The effect shows only for an empty extra slot, but the selection opens in extra-only
        // mode either way.
        if (ExtraCard == null)
        {
            ExtraSelectEff.SetActive(true);
        }
        ExtraMaterialSelection();
    }

    /// <summary>
    /// 通信開始  
    /// </summary>
    private void connectorStartData()
    {
        // Sends the request with BottomCol disabled so the bottom area cannot be pressed while it
        // is pending. It is re-enabled only on failure, since every success path changes scene.
        if (GameData == null)
        {
            GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        if (GameData != null)
        {
            // 特定のシーンから「メニューに戻る」を押したか
            UserRegistrationConnector connector = new UserRegistrationConnector();
            if (connector != null)
            {
				BottomCol.enabled = false;
                connector.SendMenuChangesStart(GameData, "Strengthening1", NotifyGetResultData);
            }
        }
    }

    /// <summary>
    /// 結果のを受け取る。
    /// </summary>
    /// <param name="result">結果</param>
    private void NotifyGetResultData(int result)
    {
        // A non-zero result is an error: input is restored and the code is shown in the dialog.
        if (result != 0)
        {
			BottomCol.enabled = true;
            CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

            CommonDialogController.DialogButtonOption btn = new CommonDialogController.DialogButtonOption();
            btn.Text = "OK";
            btn.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
                {
                    target.Close();
                    return true;
                };
            option.ButtonOptionList.Add(btn);
            CommonObject.OpenCommonDialog("通信に失敗しました。通信環境の良い場所で\n再度お試し下さい。\n[Error:" + result + "(streng1)]", option);
            return;
        }

        int num = 0;
        // 素材カード情報を保存する
        GameData.SelectingHorseCard.Clear();

        // The extra card joins the materials, so it is handed to Strengthening4 and deleted along
        // with them. Nulls are removed back to front so indexes stay valid during removal.
        if (ExtraCard != null)
        {
            MaterialCard.Add(ExtraCard);
        }
        for (int i = MaterialCard.Count - 1; i >= 0; --i)
        {
            if (MaterialCard[i] == null)
            {
                MaterialCard.RemoveAt(i);
            }
        }
        for (int i = 0; i < MaterialCard.Count; i++)
        {
            GameData.SelectingHorseCard.Add(MaterialCard[i]);
        }
        // num indexes UserData.CardList directly, which relies on CardListID matching list
        // position; the renumbering below keeps that true.
        num = GameData.FocusHorseCard.CardListID;

        // Snapshot of the card before the gain, which Strengthening4 shows and animates.
        GameData.CardCheckInfo = GameData.InitCardData(GameData.FocusHorseCard.CardID);
        GameData.CardCheckInfo.CurrentExp = GameData.FocusHorseCard.CurrentExp;
        GameData.CardCheckInfo.Level = GameData.FocusHorseCard.Level;

        //馬カード強化
        if (TutorialController.CheckTutorialComplete() == false)
			Exp = DrawCardData.MaxLevel * DrawCardData.NextLevelPoint;
        // Example: CurrentExp 40, Exp 250 and NextLevelPoint 100 give 290, which is two levels
        // with 90 left. At or past MaxLevel the card is pinned at MaxLevel with CurrentExp equal
        // to NextLevelPoint.
        int NowExp = (UserData.CardList[num].CurrentExp + Exp);
        UserData.CardList[num].Level += (NowExp / UserData.CardList[num].NextLevelPoint);
        UserData.CardList[num].CurrentExp = (NowExp % UserData.CardList[num].NextLevelPoint);
        if (UserData.CardList[num].Level >= UserData.CardList[num].MaxLevel)
        {
            UserData.CardList[num].Level = UserData.CardList[num].MaxLevel;
            UserData.CardList[num].CurrentExp = UserData.CardList[num].NextLevelPoint;
        }

        // Strengthening4で表示される元カードを更新する。
        GameData.FocusHorseCard = UserData.CardList[num];

        // ベストメンバーに裂けているカードIDへ強化
        for (int k = 0; k < (int)HorseTable.Category.MAX; k++)
        {
            // Best-card slots that refer to this card by CardListID are given the updated entry.
            if (UserData.BestCardList[k] != null && UserData.BestCardList[k].CardListID == num)
            {
                UserData.MyBestCardSet(UserData.CardList[num], k);
            }
        }
        
        // エントリーカードに裂けているカードIDへ強化
        for (int k = 0; k < GameData.EntryHorseCard.Count; k++)
        {
            // The index equal to GameData.FrendInRace is skipped, and only the first matching
            // entry slot is replaced.
            if (GameData.FrendInRace != k)
            {
                if (GameData.EntryHorseCard[k] != null && GameData.EntryHorseCard[k].CardListID == num)
                {
                    GameData.EntryHorseCard[k] = UserData.CardList[num];
                    break;
                }
            }
        }

        // 素材となつたカードを削除する
        MaterialCard.Sort(delegate(UserHorseCard mca1, UserHorseCard mca2)
        {
            // Sorted by ascending CardListID and then removed from the end, so the highest IDs are
            // removed first.
            return (mca1.CardListID - mca2.CardListID);
        }
        );
        for (int i = MaterialCard.Count - 1; i >= 0; --i)
        {
            if (MaterialCard[i] != null)
            {
                UserData.RemoveCardList(MaterialCard[i].CardListID);
            }
        }

        // After removal, IDs are reassigned to list positions so that indexing by CardListID keeps
        // working. Each entry then passes through UserData.UmaListSet before saving.
        for (int i = 0; i < UserData.CardList.Count; i++)
        {
            UserData.CardList[i].CardListID = i;
        }

        for (int i = 0; i < UserData.CardList.Count; i++)
        {
            UserData.CardList[i] = UserData.UmaListSet(UserData.CardList[i]);
        }

        UserData.SaveCard();

        // After the tutorial, Strengthening4 opens only once the best-horse sync calls back, and
        // NotifyResult ignores its result. During the tutorial, progress is recorded and the scene
        // changes at once.
        if (TutorialController.CheckTutorialComplete())
        {
            // サーバーのカードを掃除
            UserRegistrationConnector userRegistrationConnector = new UserRegistrationConnector();
            if (userRegistrationConnector != null)
            {
                userRegistrationConnector.SendUserBestHorseStart(
                    UserData,
                    GameData,
                    NotifyResult);
            }
        }
        else
        {
            if (TutorialController.CheckTutorialComplete() == false)
            {
                GameData.SetTutorialProgression(TutorialController.HORSE_STRENGTH_4);
            }
            SceneChanger.ChangeScene("Strengthening4");
        }
    }
    private void NotifyResult(int result)
    {
        SceneChanger.ChangeScene("Strengthening4");
    }
}
