/*
 * Fills this week's race-record panels for the target user from the shared CommonObject, then
 * fades them in once. Start checks that the user and record exist and passes the week record to
 * SetWeekRecord. SetWeekRecord sets the common record and header, then gives each non-null panel
 * its race. On the first Update every panel is shown and copies its alpha tween, and the component
 * then turns itself off.
 */
using UnityEngine;


public class WinFiveWeekController : WinFiveCommonController
{

    //----------------------------------

    // 今週のレースの戦歴群.
    public WinFiveRaceInfomation[] infomationArray;

    // Tweenのコピーを行ったかどうか
    bool bCopyTweenAlpha = false;

	// Use this for initialization
    void Start()
    {        
        // If the instance, target user or record is missing, an assertion fails and setup is
        // skipped, so the panels stay empty.
        if(SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record == null)
        {
            Assertion.Assert(false);
            return;
        }
        UserInfo targetUser = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;

        // SetWeekRecord walks infomationArray without a null check, so the call is guarded here.
        if(infomationArray != null)
        {
            WinFiveRecord.WeekRecord week = targetUser.Record.weekRecord;
            SetWeekRecord(targetUser.Record.weekRecord);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (bCopyTweenAlpha == false)
        {
            if (infomationArray != null)
            {
                for (int i = 0; i < infomationArray.Length; i++)
                {
                    if (infomationArray[i] == null)
                    {
                        continue;
                    }
                    infomationArray[i].gameObject.SetActive(true);
                    infomationArray[i].CopyTweenAlpha();
                }
            }

            bCopyTweenAlpha = true;
            // Setting the flag and disabling the component make activation and tween copying a
            // one-time step on the first frame.
            enabled = false;
        }
    }

    /**
      * 今週のレース戦歴をセットする.
      */
    public void SetWeekRecord(WinFiveRecord.WeekRecord weekRecord)
    {
        SetRecord(weekRecord);
        SetHeader(weekRecord.header);

        for (int i = 0; i < infomationArray.Length; i++)
        {
            if (infomationArray[i] == null)
            {
                continue;
            }

            // Panel i gets raceRecords[i] and the display number i+1, so the first panel shows 1.
            // raceRecords needs at least as many entries as infomationArray.
            infomationArray[i].SetRaceRecord(weekRecord.raceRecords[i],i+1);
        }
    }

    /**
     * 今週のレースの有効状態を切り替える.
     */ 
    public void SetRaceInfomationActive(bool bActive)
    {
        if(infomationArray != null)
        {
            for(int i=0; i<infomationArray.Length; i++)
            {
                if(infomationArray[i]== null)
                {
                    continue;
                }
                infomationArray[i].gameObject.SetActive(bActive);
            }
        }
    }

}
