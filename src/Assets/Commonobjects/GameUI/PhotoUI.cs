/*
 * Photo-finish overlay: Update reveals invisibleObject once the leading horse has reached the
 * goal, and SetRaceCore fills the name and number labels from the race core's results.
 */
using UnityEngine;
using System;

public class PhotoUI : RaceUIObject {
    public GameObject invisibleObject = null;    // 先頭がゴールしたら表示するオブジェクト
	public UILabel    horseName       = null;
    public Umaban     umaban          = null;
	
    void Start () {
        base.Start();
    }
    
    void Update () {
        CHorseMove horseMove = CHorseMove.Instance();
        if( horseMove != null ){
            // Nothing hides the object again here, so it stays shown after the first positive
            // check.
            if(horseMove.IsTopArriveGoal()) {//先頭のゴール判定。
                invisibleObject.SetActive(true);
            }
        }
    }

    public void SetRaceCore(CRaceCore core) {
        base.SetRaceCore(core);
        if(raceCore != null) {
            for(int cnt = 0; cnt < raceCore.GetMaxEntry(); cnt++) {
                // The first entry whose iRank is 0 is used; if none matches, the labels keep their
                // previous text.
                if(raceCore.GetResult(cnt).iRank != 0) {
                    continue;
                }
                if(horseName != null) {
                    int umaID = raceCore.GetUmaID(cnt);
                    horseName.text = HorseTable.GetHorseName((UInt32)umaID);
                    Debug.Log("horseName.text : " + horseName.text);
                }
                if(umaban != null) {
                    umaban.SetUmaban(raceCore.GetMaxEntry(), cnt);
                }
                break;
            }
        }
    }
}
