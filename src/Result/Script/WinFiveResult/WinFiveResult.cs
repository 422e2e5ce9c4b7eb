/*
 * Drives a tabbed record panel with week, month and year tabs. A tab click, or Start (which picks
 * the first tab from whichever on-button is already active), sets status, highlights that tab's
 * button and label, and calls UpdateController. UpdateController fills controllers from the target
 * user's WinFiveRecord through SetRecord, shows only the current tab's group, stretches the frame
 * sprite to the number of visible rows and asks the drag panel to recompute clipping. The valid
 * month and year counts written by SetRecord are shared state, read later by the Set*Active
 * methods and the frame scaling. Awake must capture the frame's base scale before the first
 * UpdateController call, and Unity's Awake-before-Start order ensures this. UpdateSync greys out
 * the report button for users outside the service range and then reruns the refresh for the
 * current tab.
 */
using System.IO;
using UnityEngine;

public class WinFiveResult : MonoBehaviour
{
    /// <summary>
    /// Enum values double as indices into onButtonArray and tabLabelArray (Week 0, Month 1, Year 2
    /// by implicit numbering, Max 3), so those arrays need at least three entries for the indexed
    /// lookups.
    /// </summary>
    public enum Status : int
    {
        Week = 0,
        Month = 1,
        Year,
        Max,
    }

    /// <summary>
    /// Tab currently shown; the tab click handlers compare against it to skip refreshing a tab that
    /// is already open.
    /// </summary>
    Status status = Status.Week;

	//----------------------------------------------

    // レース情報(横連)用コントローラ.
    public WinFiveWeekController weekController;

    // [レポート]ウィンドウ開くボタン.
    public UISprite winFiveButton;

    // 何もない場合に有効にするもの
    public GameObject rootObject;
	
    // 枠.
    public UISprite spriteFrame;
    /// <summary>
    /// Number of rows currently shown, used by SetFrameScale to stretch the frame; Week always
    /// counts as one.
    /// </summary>
    int dispCount;

    // 月間Record用コントローラ配列.
    public WinFiveAccumulationController[] monthArray;
    /// <summary>
    /// Count of month slots used by the last Month pass of SetRecord; showing other tabs does not
    /// reset it, so SetMonthActive still knows which slots were filled.
    /// </summary>
    int validMonthCount;

    // 年間Record用コントローラ配列.
    public WinFiveAccumulationController[] yearArray;
    /// <summary>
    /// Count of year slots used by the last Year pass of SetRecord, kept between tab switches in
    /// the same way as the month count.
    /// </summary>
    int validYearCount;


    // D&D用パネル.
    public UIDraggablePanel dragPanel;

    // [有効]ボタンのパネル群.
    public UISprite[] onButtonArray;

    // [無効]ボタンのパネル群.
    public UISprite[] offButtonArray;

    // タブに書かれている文字.
    public UILabel[] tabLabelArray;

    // 文字のカラー（グレー白)
    private static Color TEXT_COLOR_GRAY = new Color(100f / 255f, 100f / 255f, 100f / 255f);



    // Prefab Path
    private static string PREFAB_PATH = "Prefab/WinFive/WinFiveAccumulationList";


    /**
     * Controllerを作る.
     */  
    private WinFiveAccumulationController CreateAccumulationController(GameObject parent)
    {
        // Returns null when the prefab fails to load or has no controller component; otherwise the
        // instance is reparented under parent with zero local position and unit scale, so it sits
        // at the parent's origin.
        WinFiveAccumulationController result = null;
        GameObject pref = (GameObject)ResourceLoader.Load(PREFAB_PATH);
        if(pref != null)
        {
            result = GameObjectUtility.InstantiateWithComponent<WinFiveAccumulationController>(pref);

            if(result != null)
            {
                result.transform.parent = parent.transform;
                result.transform.localPosition = Vector3.zero;
                result.transform.localScale = Vector3.one;
            }
        }

        return result;
    }

    /**
     * [ON]ボタン切り替え.
     */  
    private void EnableOnButton(Status st)
    {
        if(onButtonArray == null)
        {
            Assertion.Assert(false); return;
        }

        // Every other on-button is hidden, and the selected index is skipped in the loop and
        // activated afterwards; st must be a valid index, or the final line throws.
        for (int i = 0; i < onButtonArray.Length; i++)
        {
            if (i == (int)st)
            {
                continue;
            }

            onButtonArray[i].gameObject.SetActive(false);
        }

        onButtonArray[(int)st].gameObject.SetActive(true);
    }


    /**
     * 文字色切り替え.
     */  
    private void SwitchColor(Status st)
    {
        if(tabLabelArray == null)
        {
            Assertion.Assert(false); return;
        }

        for(int i=0; i<tabLabelArray.Length; i++)
        {
            if(i == (int)st)
            {
                continue;
            }

            // Unselected tab labels turn grey (100/255 per channel), and the selected one turns
            // white.
            tabLabelArray[i].color = TEXT_COLOR_GRAY;
        }

        tabLabelArray[(int)st].color = Color.white;
    }

    /**
     * 今週のイベントの戦歴
     */  
    private void OnClickTabWeek()
    {
        // Clicking the tab that is already shown does nothing, so its records are not reloaded.
        if(status == Status.Week)
        {
            return;
        }

        status = Status.Week;

        EnableOnButton(status);
        SwitchColor(status);
        UpdateController(status);
    }


    /**
     * 月間イベントの戦歴
     */  
    private void OnClickTabMonth()
    {
        if(status == Status.Month)
        {
            return;
        }

        status = Status.Month;
        
        EnableOnButton(status);        
        SwitchColor(status);
        UpdateController(status);
    }


    /**
     * 年間イベントの戦歴
     */  
    private void OnClickTabYear()
    {
        if(status == Status.Year)
        {
            return;
        }

        status = Status.Year;
        
        EnableOnButton(status);        
        SwitchColor(status);
        UpdateController(status);
    }


    /**
     * 指定の状態に応じたRecord群をController達にセットする.
     */  
    private void SetRecord(Status st)
    {
        // Without a singleton, target user or record there is nothing to fill; the assertion flags
        // this and the controllers keep their previous contents.
        if(SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record == null)
        {
            Assertion.Assert(false);
            return;
        }
        UserInfo targetUser = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        WinFiveRecord record = targetUser.Record;

        // 今週
        if(st == Status.Week)
        {
            weekController.SetWeekRecord(record.weekRecord);
        }
        // 月間
        else if(st == Status.Month)
        {
            if(monthArray != null)
            {
                validMonthCount = 0;
                // Invalid months are skipped without using a slot, so valid entries are packed
                // from index 0. Example: four months with the second one invalid fill slots 0 to 2
                // and leave validMonthCount at 3.
                for(int i=0; i<record.monthList.Count; i++)
                {
                    WinFiveRecord.MonthRecord monthRecord = record.monthList[i];
                    if(record.monthList[i].IsValid() == false)
                    {
                        continue;
                    }

                    // When there are more valid months than controllers, filling stops at the
                    // array length; with two slots and three valid months the count ends at 2.
                    if(monthArray.Length <= validMonthCount)
                    {
                        Assertion.Assert(false);
                        break;//!out
                    }

                    WinFiveAccumulationController controller = monthArray[validMonthCount];
                    // The slot is counted before the null check, so a null controller still takes
                    // up its position.
                    ++validMonthCount;

                    if(controller == null)
                    {
                        continue;
                    }
                    controller.SetMonthRecord(monthRecord);
                }
            }
        }
        // 年間
        else if(st == Status.Year)
        {
            if(yearArray != null)
            {
                validYearCount = 0;
                // Uses the same packing as the month branch, applied to yearList and yearArray.
                for (int i = 0; i < record.yearList.Count; i++)
                {
                    WinFiveRecord.YearRecord yearRecord = record.yearList[i];
                    if(record.yearList[i].IsValid() == false)
                    {
                        continue;
                    }

                    if(yearArray.Length <= validYearCount)
                    {
                        Assertion.Assert(false);
                        break;//!out
                    }

                    WinFiveAccumulationController controller = yearArray[validYearCount];
                    ++validYearCount;

                    if (controller == null)
                    {
                        continue;
                    }
                    controller.SetYearRecord(yearRecord);
                }
            }
        }
    }

    /**
     * 月間の有効状態を切り替える.
     */ 
    private void SetMonthActive(bool bActive)
    {
        // The first validMonthCount slots get bActive and every later slot is hidden. With false
        // every month row is hidden; with true only the filled rows appear.
        for(int i=0; i<validMonthCount; i++)
        {
            WinFiveAccumulationController controller = monthArray[i];

            if (controller == null)
            {
                continue;
            }
            controller.gameObject.SetActive(bActive);
        }

        for (int i = validMonthCount; i < monthArray.Length; i++)
        {
            WinFiveAccumulationController controller = monthArray[i];

            if (controller == null)
            {
                continue;
            }
            controller.gameObject.SetActive(false);
        }
    }


    /**
     * 年間の有効状態を切り替える.
     */ 
    private void SetYearActive(bool bActive)
    {
        // Mirrors SetMonthActive for years: filled slots take bActive, and all slots from
        // validYearCount onward are hidden.
        for(int i=0; i<validYearCount; i++)
        {
            WinFiveAccumulationController controller = yearArray[i];

            if (controller == null)
            {
                continue;
            }
            controller.gameObject.SetActive(bActive);
        }

        for (int i = validYearCount; i < yearArray.Length; i++)
        {
            WinFiveAccumulationController controller = yearArray[i];

            if (controller == null)
            {
                continue;
            }
            controller.gameObject.SetActive(false);
        }
    }

    /**
     * 年間の有効状態を切り替える.
     */
    public void SetYearActive(int dispCount,bool bActive)
    {
        // This overload acts in one direction only: true shows slots below dispCount, while false
        // hides slots from dispCount to the end and leaves lower ones untouched.
        if (bActive == true)
        {
            for (int i = 0; i < dispCount; i++)
            {
                WinFiveAccumulationController controller = yearArray[i];

                if (controller == null)
                {
                    continue;
                }

                controller.gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = dispCount; i < yearArray.Length; i++)
            {
                WinFiveAccumulationController controller = yearArray[i];

                if (controller == null)
                {
                    continue;
                }
                controller.gameObject.SetActive(false);
            }
        }
    }


    /**
     * 年間の有効数を取得する.
     */ 
    private int GetYearActiveCount()
    {
        // Returns the count from the last Year pass of SetRecord, or 0 when the user record is
        // unavailable.
        if(SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record == null)
        {
            Assertion.Assert(false);
            return 0;
        }

        return validYearCount;
    }

    /**
     * 今週の有効状態を切り替える.
     */ 
    public void SetWeekActive(bool bActive)
    {
        // The controller is toggled before the data check, so hiding still works when there is no
        // record.
        weekController.gameObject.SetActive(bActive);

        // データがないとき.
        if(SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record == null)
        {
            Assertion.Assert(false);
            return;
        }
        // Race information inside the week view is shown only when IsServiceWithIn reports true,
        // even while the week controller itself is active.
        bool bWithIn = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record.IsServiceWithIn();

        // 対象ユーザがサービス範囲内になければ無効化.
        weekController.SetRaceInfomationActive(bWithIn);
    }


    /**
     * Controllerの状態を更新する.
     */  
    private void UpdateController(Status st)
    {
        // All three view groups are required because each branch below toggles every group.
        if(weekController == null || monthArray == null || yearArray == null)
        {
            Assertion.Assert(false);
            return;
        }

        // Records are loaded before visibility changes, so the Set*Active calls below see the
        // counts just produced.
        SetRecord(st);

        if(st == Status.Week)
        {
            SetMonthActive(false);
            SetYearActive(false);

            SetWeekActive(true);

            // The week view is a single block, so the frame is sized for one row.
            dispCount = 1;
        }
        else if(st == Status.Month)
        {
            SetYearActive(false);
            SetWeekActive(false);

            SetMonthActive(true);
            dispCount = validMonthCount;
        }
        else if(st == Status.Year)
        {
            SetMonthActive(false);
            SetWeekActive(false);

            SetYearActive(true);
            // Year rows are shown, then the visible count is read back and any slot at or beyond
            // it is hidden again.
            dispCount = GetYearActiveCount();
            SetYearActive(dispCount,false);
        }

        SetFrameScale(dispCount);

        // D&D再計算.
        if(dragPanel != null)
        {
            // Setting repositionClipping lets the draggable panel recompute its scroll bounds for
            // the new content size.
            dragPanel.repositionClipping = true;
        }
    }

    /**
     * 枠画像スケール調整
     */  
     private void SetFrameScale(int count)
    {
        // スクロールバー用
        int countAjusted = count;
        // An empty tab still keeps one row of frame, so the sprite is never scaled to zero height.
        if (countAjusted <= 0) countAjusted = 1;

        // 枠背景.
        if (spriteFrame != null)
        {
            // The frame height is the base height times the row count: a base y of 100 with three
            // rows gives 300, while x and z keep their base values.
            Vector3 scl = defaultScale;

            scl.y = scl.y * countAjusted;
            spriteFrame.transform.localScale = scl; 
        }

    }

    /**
     * [Internal]ゼロ方向でのスケール比.
     */ 
    private Vector3 defaultScale = Vector3.zero; //mono beyaviorのため後初期化
    /// <summary>
    /// The base scale is read in Awake, before Start triggers the first scaling; if spriteFrame is
    /// missing it stays zero but is never applied.
    /// </summary>
    private void Awake()
    {
        if(spriteFrame != null)
        {
            defaultScale = spriteFrame.gameObject.transform.localScale;
        }
    }

    // Use this for initialization
    private void Start()
    {
        // The component turns off its own per-frame updates; its work is driven by tab clicks and
        // UpdateSync.
        enabled = false;

        // Every off-button is shown as a background layer, and EnableOnButton then shows the
        // selected on-button alongside them.
        if (offButtonArray != null)
        {
            for(int i = 0; i<offButtonArray.Length; i++)
            {
                offButtonArray[i].gameObject.SetActive(true);
            }
        }
        
        if (onButtonArray != null)
        {
            // The starting tab comes from whichever on-button is active in the scene, checked Year
            // first, then Month, with Week as the fallback.
            if(onButtonArray[(int)Status.Year].gameObject.activeSelf == true)
            {
                status = Status.Year;
            }
            else if(onButtonArray[(int)Status.Month].gameObject.activeSelf == true)
            {
                status = Status.Month;
            }
            else
            {
                status = Status.Week;
            }
        }

        EnableOnButton(status);
        UpdateController(status);
    }
    
    // Update is called once per frame
    private void Update()
    {
    }

    /**
     * 補正戦歴ボタンを無効にする処理
     */
    private void DisableButton()
    {
        if (winFiveButton != null)
        {
            BoxCollider collider = null;
            collider = winFiveButton.GetComponent<BoxCollider>();
            if (collider != null)
            {
                // Disabling the BoxCollider stops the button from receiving clicks, and the
                // 160/255 grey tint marks it as unavailable.
                collider.enabled = false;
            }

            Color clr = new Color(160f / 255f, 160f / 255f, 160f / 255f);
            winFiveButton.color = clr;
        }
    }

    /**
     * サービス外ユーザデータをもとに戦歴ボタンを無効化する.
     */ 
    public void UpdateSync()
    {
        // Reads the target user's record with no null checks, so a target user and record must
        // already be set when this is called.
        WinFiveRecord record = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record;

        // サービス外の人ならロックをかける.
        if (record.IsServiceWithIn() == false)
        {
            DisableButton();
        }

        // The current tab is refreshed whether or not the button was locked, so the week race
        // information also follows the service check.
        UpdateController(status);
    }

}
