/*
 * Fills the info panel for the single horse being shown: name, sex, leg quality, number,
 * popularity and odds. CKaeshiumaPosCtrl calls SetHorseID before SetUmaban. That order matters,
 * because SetUmaban's mark styling overwrites the player styling that SetHorseID applies to the
 * same labels.
 */
using UnityEngine;

public class KaeshiumaUI : RaceUIObject
{

    public UILabel horseLabel;
    public UILabel nameLabel;

    public UILabel oddsLabel;
    public UILabel oddsFixedLabel;
    public UILabel sexLabel;
    public UILabel popuralyLabel;
    public UILabel weightLabel;

    public LegQuality legQuality = null;
    public Umaban umaban = null;

    // Use this for initialization
    void Start()
    {
        // Unity stops calling Update on a disabled component; the labels change only through the
        // setters below.
        base.Start();
        
        //番号が動的に変えられないので無効
        base.enabled = false;

    }


    public void SetHorseID(int umaId)
    {
        // The inherited gameInfo is cached the first time a CommonObject instance exists.
        if (SingletonMonoBehaviour<CommonObject>.Instance != null && 
            gameInfo == null)
        {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        
        if (nameLabel != null)
        {
            // The player's horse shows the name label in aqua. Other horses hide it and reset its
            // colour to white.
            if (gameInfo.GetSelectHorseID() == umaId)
            {
                nameLabel.gameObject.SetActive(true);
                nameLabel.text = "プレイヤー";
                nameLabel.color = CRaceUI.TEXT_COLOR_AQUA;
            }
            else
            {
                nameLabel.gameObject.SetActive(false);
                nameLabel.color = Color.white;
            }
        }
        
        if (horseLabel != null)
        {
            horseLabel.text =  HorseTable.GetHorseName((uint)umaId);
            if (gameInfo.GetSelectHorseID() == umaId)
            {
                horseLabel.color = CRaceUI.TEXT_COLOR_AQUA;
            }
            else
            {
                horseLabel.color = Color.white;
                
            }
        }

        if(sexLabel != null)
        {
            sexLabel.text = HorseTable.GetSexText(HorseTable.GET_SEX(umaId));
        }

        if (legQuality != null)
        {
            legQuality.SetLegQuality(umaId);
        }
    }

    /**
     * 返し馬は馬番、騎手カラー
     */
    public void SetUmaban(int entryNum, int number)
    {

        // Unity's bool conversion is false for a missing or destroyed object.
        if (umaban)
        {
            umaban.SetUmaban(entryNum, number);
        }

        // Checked after SetHorseID's styling, so a marked horse gets the red label even if it is
        // also the player's horse.
        if(nameLabel != null && gameInfo.GetMarkUmaban() == number)
        {
            nameLabel.gameObject.SetActive(true);
            nameLabel.text = "マーク";
            nameLabel.color = CRaceUI.TEXT_COLOR_RED;
        }
        
        if (horseLabel != null && gameInfo.GetMarkUmaban() == number)
        {
            horseLabel.color = CRaceUI.TEXT_COLOR_RED;
        }
        
    }


    public void SetWeight(float weight)
    {
        if (weightLabel != null)
        {
            // One decimal place, e.g. 3.456 becomes "3.5".
            weightLabel.text = weight.ToString("F1");
        }


    }

    public void SetOdds(float odds)
    {
        if (oddsLabel != null)
        {
            oddsLabel.text = odds.ToString("F1") + "倍";
            // Setting odds always makes them visible again, undoing an earlier
            // SetOddsVisible(false).
            SetOddsVisible(true);
        }
    }

    public void SetPopulary(int rank)
    {
        if (popuralyLabel != null)
        {
            popuralyLabel.text = rank.ToString();
        }
    }


    public void SetOddsVisible(bool visible)
    {
        if (oddsLabel != null)
        {
            oddsLabel.gameObject.SetActive(visible);
            // oddsFixedLabel is only toggled when oddsLabel is present.
            oddsFixedLabel.gameObject.SetActive(visible);
        }
    }
}
