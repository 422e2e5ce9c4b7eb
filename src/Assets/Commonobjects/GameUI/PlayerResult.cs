/*
 * Fills the player's result panel once in Start with the finishing rank sprite, horse number,
 * horse name, popularity and finishing time, and leaves the component disabled.
 */
using UnityEngine;
using System;

public class PlayerResult : MonoBehaviour {
    public UISprite  rankSprite   = null;
    public Umaban    umaban       = null;
    public UILabel   horseNameLabel = null;
    public UILabel   popuralyLabel  = null;
    public UILabel   timeLabel      = null;

    private GameInfo gameInfo = null;
    
    // --------------------------------------------------------------------------
    void Start () {
        enabled = false;

        //-------------------------------------------------------
        if(CommonObject.Instance != null) {
            gameInfo = CommonObject.Instance.GameInformation;
        }

        //-------------------------------------------------------
        // Start
        if(gameInfo != null) {
            {
                // Nothing is filled in unless a CGeneralPurpose instance exists.
                CGeneralPurpose gen = CGeneralPurpose.Instance();
                if(gen == null) {
                    return;
                }
			}
			
            int selectUmaban = gameInfo.GetSelectUmaban();

            CRsRaceInitData race = CRsRaceInitData.Instance();
            int playerID = race.GetPlayerID();
            int playerRank = race.GetResultRank(playerID);

            // The sprite name keeps all but its last two characters and gets the 1-based rank
            // zero-padded to two digits: rank index 0 gives 01, and index 11 gives 12.
            string rankName = this.rankSprite.spriteName.Substring(0, this.rankSprite.spriteName.Length - 2);
            if(10 <= playerRank + 1) {
                rankName += "" + (playerRank + 1);
            } else {
                rankName += "0" + (playerRank + 1);
            }
            this.rankSprite.spriteName = rankName;

            if(umaban != null) {
                // The horse number is passed 0-based, with the horse count taken from
                // GetHorseNumExcCancel.
                umaban.SetUmaban(CGeneralPurpose.Instance().GetHorseNumExcCancel(), (selectUmaban - 1));
            }

            if(horseNameLabel != null) {
                UInt32 horseID = (UInt32)gameInfo.GetSelectHorseID();
                horseNameLabel.text = HorseTable.GetHorseName(horseID);
            }

            // A popularity of -1 leaves the label unchanged.
            int popularity = CRaceCore.GetPopularity(selectUmaban - 1);
            if(popuralyLabel != null && popularity != -1) {
                popuralyLabel.text = COdds.GetPopularityText(popularity);
            }

            if(timeLabel != null) {
                float time = race.GetResultTime(selectUmaban - 1);
                string timeString = "";
                // Under a minute, the seconds are shown with one decimal. Otherwise minutes and
                // seconds are joined by dots, with seconds padded to two digits: 83.4 gives
                // 1.23.4, and 65.2 gives 1.05.2.
                int min = (int)time / 60;
                if(min == 0) {
                    timeString += time.ToString("F1");
                } else {
                    float sec = time - min * 60;
                    if(10 <= sec) {
                        timeString += min + "." + sec.ToString("F1");
                    } else {
                        timeString += min + ".0" + sec.ToString("F1");
                    }
                }
                timeLabel.text = timeString;
            }
        }
    }
}
