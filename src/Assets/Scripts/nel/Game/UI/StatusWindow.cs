/*
 * Fills a status panel once at startup. It reads the current game information and, unless the race
 * is a win-five or debug race, takes the horse record ID from the entry card. It then pushes that
 * record's leg, course, distance and ability data into whichever UI widgets are assigned, and
 * disables itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatusWindow : MonoBehaviour
    {
        // Fields
        public AbilityManager abilityMgr;
        public UILabel legText;
        public UILabel course;
        public UILabel distance;
        public HorseInfoData1 infoData1;
        public LegQuality legQuality;
        private GameInfo gameInfo;

        // Methods
        private void Start()
        {
            if (CommonObject.Instance != null)
            {
                this.gameInfo = CommonObject.Instance.GameInformation;
            }
            if (this.gameInfo != null)
            {
                // For win-five and debug races the card stays null and the id stays 0, so the
                // table lookups below run with id 0.
                UserHorseCard cardInfo = null;
                uint id = 0;
                if (!this.gameInfo.IsWinFiveRace() && !this.gameInfo.IsDebugRace())
                {
                    cardInfo = this.gameInfo.GetEntryHorseCard();
                    if (cardInfo != null)
                    {
                        id = cardInfo.HorseDataTableID;
                        if (abilityMgr != null)
                        {
                            // The ability manager is deactivated before its list is set, and
                            // nothing in this method reactivates it.
                            abilityMgr.gameObject.SetActive(false);
                            abilityMgr.SetAbilityList(cardInfo.AbilityList);
                        }
                    }
                }
                if (legText != null)
                {
                    legText.text = HorseTable.GetLegText((int)id);
                }
                if (legQuality != null)
                {
                    legQuality.SetLegQuality((int)id);
                }
                if (course != null)
                {
                    String[] arr = HorseTable.GetCourseAptude((int)id);
                    // The course lookup must return at least two entries, shown as "first /
                    // second".
                    course.text = arr[0] + " / " + arr[1];
                }
                if (distance != null)
                {
                    String[] arr2 = HorseTable.GetDistanceAptude((int)id);
                    distance.text = arr2[0] + " ～ " + arr2[1];
                }
                if (infoData1 != null)
                {
                    if (cardInfo != null)
                    {
                        infoData1.StartInitData(cardInfo);
                    }
                    else
                    {
                        // With no card and a selected horse ID of -1, the info panel is not
                        // initialised at all.
                        if (this.gameInfo.GetSelectHorseID() != -1)
                        {
                            List<int> abilityList = new List<int>();
                            this.gameInfo.GetHorseAbilityList(this.gameInfo.GetSelectHorseID(), ref abilityList);
                            infoData1.StartInitData(abilityList);
                        }
                    }
                }
            }
            // Disabling the component after this one-time setup stops Unity from calling its
            // per-frame methods.
            base.enabled = false;
        }
    }
