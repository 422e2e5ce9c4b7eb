/*
 * Fills one slot of a material-card grid from a UserHorseCard and drives that card's tweens.
 * SetMaterialCard shows the image, rarity, name and optional labels, and marks evolution
 * materials. With a PosStart it lays out the entry tween by slot index; without one it fills the
 * stats through StrangData. SetMaterialCardEnable blanks the slot instead. StartPositionMove and
 * StartPositionEnd reuse PosMove for two successive legs staggered by index, and the last card
 * hands off to "StrengtheningProduction".
 */
using UnityEngine;

public class MaterialCard : MonoBehaviour
{
    private void Start()
    {
        this.startExp = false;
    }

    /// <summary>
    /// i is the grid slot index used for layout and tween delays, fainal is kept in Finish for
    /// StartPositionEnd, and LastOneCard sets the initial visibility of LastOne and FontFlam.
    /// </summary>
    public void SetMaterialCard(UserHorseCard Data, int i, bool fainal, bool LastOneCard)
    {
        this.index = i;
        this.Mass.target = GameObject.Find("Strengthening1Object");
        this.MaterialTex = HorceCardTexture.SetSpriteCardImage(this.MaterialTex, Data.ImageFileNo, 0, -1f, -1f, false);
        this.MaterialRarity.spriteName = "04003000" + Data.Rera;
        string horseName = HorseTable.GetHorseName(Data.HorseDataTableID);
        this.MaterialName.text = horseName;
        this.MaterialTex.enabled = true;
        this.MaterialRarity.enabled = true;
        this.MaterialName.enabled = true;
        if (this.Rarity != null)
        {
            int @int = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.CardProfileData.GetInt(Data.CardID, CardProfileTable.ValueIntKey.MaxRarity);
            this.Rarity.SetRarity(Data.Rera, @int);
        }
        if (this.LastOne != null)
        {
            this.LastOne.enabled = LastOneCard;
        }
        if (this.FontFlam != null)
        {
            this.FontFlam.enabled = LastOneCard;
        }
        // This check runs after the LastOneCard assignments, so an evolution material always shows
        // LastOne and FontFlam with its own text and colour, whatever LastOneCard was.
        if (this.EvolCardCheck(Data))
        {
            if (this.LastOne != null)
            {
                this.LastOne.enabled = true;
                this.LastOne.text = "進化素材です";
                this.LastOne.color = new Color(0.40784314f, 0.5568628f, 0.96862745f);
            }
            if (this.FontFlam != null)
            {
                this.FontFlam.enabled = true;
            }
        }
        // The grid has three columns 217 apart and rows 154 apart going down, and the entry tween
        // rises 130. For example, index 4 gives column 1 and row 1, so the tween runs from (217,
        // -154, -5) to (217, -24, -5).
        if (this.PosStart != null)
        {
            Vector3 from = this.PosStart.from;
            from.x = 217f * (float)(this.index % 3);
            from.y = -154f * (float)(this.index / 3);
            from.z = -5f;
            this.PosStart.from = from;
            Vector3 to = this.PosStart.to;
            to.x = 217f * (float)(this.index % 3);
            to.y = -154f * (float)(this.index / 3) + 130f;
            to.z = -5f;
            this.PosStart.to = to;
        }
        else
        {
            // Stats and the list frame are set only on cards that have no PosStart.
            if (this.UmaListFlam != null && Data.UmaListCard == 1)
            {
                this.UmaListFlam.enabled = true;
            }
            this.StrangData(Data);
        }
        this.Mass.functionName = "SelectHorseEff";
        // nullCheck marks the slot as filled and later decides whether StartPositionEnd turns on
        // the PlaySeTime tween.
        this.nullCheck = true;
        this.Finish = fainal;
    }

    private void StrangData(UserHorseCard Data)
    {
        // All three labels and Data must be present, or the method changes nothing.
        if (this.Category != null && this.ExpData != null && this.CardLv != null && Data != null)
        {
            this.Category.enabled = true;
            this.ExpData.enabled = true;
            this.CardLv.enabled = true;
            int @int = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.CardProfileData.GetInt(Data.CardID, CardProfileTable.ValueIntKey.Usefulness);
            // A Usefulness value of 4 leaves the category and exp labels blank, but the level is
            // still shown.
            if (@int == 4)
            {
                this.Category.text = string.Empty;
                this.ExpData.text = string.Empty;
            }
            else
            {
                int num = HorseTable.GET_CATEGORY_TYPE((int)Data.HorseDataTableID);
                // Takes the lowest set bit among the low seven bits of the category mask. For
                // example, mask 6 (binary 110) gives index 1. If none of these bits is set,
                // Category keeps its earlier text.
                for (int i = 0; i < 7; i++)
                {
                    if ((num >> i & 1) == 1)
                    {
                        this.Category.text = HorseTable.GetCategoryName(i);
                        break;
                    }
                }
                int cardBaseExp = GameUtility.GetCardBaseExp(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation, Data);
                this.ExpData.text = cardBaseExp.ToString();
            }
            this.CardLv.text = "Lv." + Data.Level;
            // Enables the first four AlphaData tweens and skips any null entries.
            for (int j = 0; j < 4; j++)
            {
                if (this.AlphaData[j] != null)
                {
                    this.AlphaData[j].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Reads up to six evolution-material card IDs for the focused card, using value keys 2 through
    /// 7, and stops at the first -1. Returns true when a material has the same horse as Data and a
    /// rarity at or below Data's.
    /// </summary>
    private bool EvolCardCheck(UserHorseCard Data)
    {
        GameInfo gameInformation = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        int num = 0;
        for (int i = 0; i < 6; i++)
        {
            num = gameInformation.CardEvolutionData.GetInt(gameInformation.FocusHorseCard.CardID, (CardEvolutionTable.ValueKey)(2 + i));
            if (num == -1)
            {
                break;
            }
            UserHorseCard userHorseCard = gameInformation.InitCardData(num);
            if (userHorseCard.HorseDataTableID == Data.HorseDataTableID && userHorseCard.Rera <= Data.Rera)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Blanks the slot but still points the button at the same target and handler. Clearing
    /// nullCheck keeps StartPositionEnd from enabling the sound tween for this slot.
    /// </summary>
    public void SetMaterialCardEnable(int MaterialID)
    {
        this.Mass.target = GameObject.Find("Strengthening1Object");
        this.Mass.functionName = "SelectHorseEff";
        this.MaterialTex.enabled = false;
        this.MaterialRarity.enabled = false;
        this.MaterialName.enabled = false;
        this.nullCheck = false;
        if (this.GrandSprite != null)
        {
            this.GrandSprite.enabled = false;
        }
    }

    /// <summary>
    /// Copies MaterialRarity's alpha to the extra rarity sprites every frame, so any fade on
    /// MaterialRarity also applies to them.
    /// </summary>
    private void Update()
    {
        if (this.AddMaterialRarity != null)
        {
            this.AddMaterialRarity.alpha = this.MaterialRarity.alpha;
        }
        if (this.AddMaterialRarity2 != null)
        {
            this.AddMaterialRarity2.alpha = this.MaterialRarity.alpha;
        }
    }

    /// <summary>
    /// First leg: moves from the card's current position to (85, 200) with a delay of 0.1 + 0.05 ×
    /// index, so index 2 waits 0.2 s. The texture and ground sprite take the card's old position at
    /// z -2 and z 1 before the card object returns to the origin, and GrandAlpha starts 0.05 s
    /// after the move.
    /// </summary>
    private void StartPositionMove()
    {
        if (this.PosMove != null)
        {
            this.PosMove.from = new Vector3(this.MaterialCardObj.transform.localPosition.x, this.MaterialCardObj.transform.localPosition.y, this.MaterialCardObj.transform.localPosition.z);
            this.PosMove.to = new Vector3(85f, 200f, this.MaterialCardObj.transform.localPosition.z);
            this.PosMove.delay = 0.1f + 0.05f * (float)this.index;
            this.PosMove.enabled = true;
            this.MaterialTex.transform.localPosition = new Vector3(this.MaterialCardObj.transform.localPosition.x, this.MaterialCardObj.transform.localPosition.y, -2f);
            this.GrandSprite.transform.localPosition = new Vector3(this.MaterialCardObj.transform.localPosition.x, this.MaterialCardObj.transform.localPosition.y, 1f);
            this.GrandAlpha.enabled = true;
            this.GrandAlpha.delay = this.PosMove.delay + 0.05f;
            this.MaterialCardObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Second leg: resets PosMove, then moves from (85, 200) to (85, 365) over 0.1 s with a delay
    /// of 0.1 + 0.14 × index. PlaySeTime serves as a timer whose duration equals that delay and
    /// then calls "PlaySe". Clearing callWhenFinished leaves non-final cards with no finish call,
    /// and only the Finish card calls "CardkuchiEndScale".
    /// </summary>
    private void StartPositionEnd()
    {
        if (this.PosMove != null)
        {
            this.PosMove.Reset();
            this.startExp = true;
            this.PosMove.from = new Vector3(85f, 200f, this.MaterialCardObj.transform.localPosition.z);
            this.PosMove.to = new Vector3(85f, 365f, this.MaterialCardObj.transform.localPosition.z);
            this.MaterialTex.transform.localPosition = this.PosMove.from;
            this.PosMove.delay = 0.1f + 0.14f * (float)this.index;
            this.PosMove.duration = 0.1f;
            this.PosMove.callWhenFinished = string.Empty;
            if (this.PlaySeTime != null)
            {
                this.PlaySeTime.enabled = this.nullCheck;
                this.PlaySeTime.delay = 0f;
                this.PlaySeTime.duration = this.PosMove.delay;
                this.PlaySeTime.eventReceiver = GameObject.Find("StrengtheningProduction");
                this.PlaySeTime.callWhenFinished = "PlaySe";
            }
            if (this.Finish)
            {
                this.PosMove.eventReceiver = GameObject.Find("StrengtheningProduction");
                this.PosMove.callWhenFinished = "CardkuchiEndScale";
                return;
            }
        }
    }

    public UITexture MaterialTex;

    public UISprite MaterialRarity;

    public UILabel MaterialName;

    public UIButtonMessage Mass;

    public TweenPosition PosStart;

    public TweenPosition PosMove;

    public GameObject MaterialCardObj;

    public UISprite GrandSprite;

    public TweenAlpha GrandAlpha;

    private int index;

    /// <summary>
    /// startExp is false from Start and becomes true once the second leg is set up.
    /// </summary>
    public bool startExp;

    public bool Finish;

    public UILabel LastOne;

    public UISprite FontFlam;

    public UISprite AddMaterialRarity;

    public UISprite AddMaterialRarity2;

    public UISprite UmaListFlam;

    private HorceCardTexture SetTextuer;

    public RaritySpriteController Rarity;

    public UILabel Category;

    public UILabel ExpData;

    public UILabel CardLv;

    public TweenScale PlaySeTime;

    public TweenAlpha[] AlphaData;

    private bool nullCheck;
}
