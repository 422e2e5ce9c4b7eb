using UnityEngine;

public class WinFiveScore : MonoBehaviour
{
    public UILabel currentPointLabel;
    public UILabel totalPointLabel;
    public UILabel totalPointUnitLabel;
    public UILabel rankPointLabel;
    public UILabel rankPointUnitLabel;
    public UILabel techniquePointLabel;
    public UILabel techniquePointUnitLabel;
    public GameObject updateRecordSprite;
    public GameObject updateRecordEffectPrefab;

    protected bool isEndSlide;
    protected bool isEnableClose;
    protected bool requestClose;

    private UserInfo userInfo;
    private GameInfo gameInfo;

    protected State.StateUpdater<WinFiveScore> updater = new State.StateUpdater<WinFiveScore>();

    protected class StateUpdateLabelCount : State.State<WinFiveScore>
    {
        protected UILabel targetLabel;
        protected UILabel targetUnitLabel;
        protected readonly int initialCount;
        protected readonly int finalCount;
        protected bool isEnd;
        protected float restSecond;

        public StateUpdateLabelCount(UILabel label, UILabel unitLabel, int startNumber, int endNumber, State.State<WinFiveScore> next)
        {
            targetLabel = label;
            targetUnitLabel = unitLabel;
            initialCount = startNumber;
            finalCount = endNumber;
            isEnd = false;
            if (targetLabel != null)
            {
                targetLabel.text = string.Empty;
            }
            if (targetUnitLabel != null)
            {
                targetUnitLabel.text = string.Empty;
            }
            setNext(next);
        }

        public override void enter(WinFiveScore context)
        {
            restSecond = 1.0f;
            if (targetUnitLabel != null)
            {
                targetUnitLabel.text = "JP";
            }
        }

        public override void update(WinFiveScore context)
        {
            restSecond -= Time.deltaTime;
            int currentCount = getCurrentCount();
            if (targetLabel != null)
            {
                targetLabel.text = string.Format("{0}", currentCount);
            }
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_COUNT_UP);
            if (finalCount <= currentCount)
            {
                isEnd = true;
            }
        }

        public override bool hasNext()
        {
            return base.hasNext() && isEnd;
        }

        protected int getCurrentCount()
        {
            float ratio = Mathf.Clamp01(1.0f - restSecond);
            return (int)Mathf.Lerp((float)initialCount, (float)finalCount, ratio);
        }
    }

    protected class StateRecordUpdateEffect : State.State<WinFiveScore>
    {
        protected GameObject prefab;
        protected GameObject parent;
        protected Vector3 position;

        public StateRecordUpdateEffect(GameObject effectPrefab, GameObject parentObject, Vector3 localPosition, State.State<WinFiveScore> next)
        {
            prefab = effectPrefab;
            parent = parentObject;
            position = localPosition;
            setNext(next);
        }

        public override void enter(WinFiveScore context)
        {
            if (prefab != null)
            {
                GameObject inst = GameObjectUtility.Instantiate(prefab);
                if (inst != null)
                {
                    inst.transform.parent = parent == null ? null : parent.transform;
                    inst.transform.localPosition = position;
                    inst.transform.localScale = Vector3.one;
                    inst.SetActive(true);
					GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_LEVELUP_PLAYER_JIN);
                }
            }
        }
    }

    protected class StateShowRecordUpdateSprite : State.State<WinFiveScore>
    {
        protected GameObject targetObject;

        public StateShowRecordUpdateSprite(GameObject sprite, State.State<WinFiveScore> next)
        {
            targetObject = sprite;
            if (targetObject != null)
            {
                targetObject.SetActive(false);
            }
            setNext(next);
        }

        public override void enter(WinFiveScore context)
        {
            if (targetObject != null)
            {
                targetObject.SetActive(true);
            }
        }
    }

    protected class StateWaitSlide : State.State<WinFiveScore>
    {
        protected bool isEnd;

        public StateWaitSlide(State.State<WinFiveScore> next)
        {
            setNext(next);
        }

        public override void enter(WinFiveScore context)
        {
            isEnd = false;
        }

        public override void update(WinFiveScore context)
        {
            if (context.IsEndSlide())
            {
                isEnd = true;
            }
        }

        public override bool hasNext()
        {
            return base.hasNext() && isEnd;
        }
    }

    protected class StateDirectionEnd : State.State<WinFiveScore>
    {
        public StateDirectionEnd(State.State<WinFiveScore> next)
        {
            setNext(next);
        }

        public override void enter(WinFiveScore context)
        {
            context.EnableClose();
        }
    }

	private void Start()
	{
#if true
        if (SingletonMonoBehaviour<CommonObject>.Instance == null
            || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null
            || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null
            || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.Record == null)
        {
            Assertion.Assert(false);
            return;
        }

        userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

        int raceNum = gameInfo.Racenum;
        WinFiveRecord.WeekRecord weekRecord = userInfo.Record.weekRecord;
        if (raceNum < 0 || weekRecord.raceRecords.Length <= raceNum)
        {
            Assertion.Assert(false);
            return;
        }

        if (updateRecordSprite != null)
        {
            updateRecordSprite.SetActive(false);
        }

        // 後処理
        State.State<WinFiveScore> next = new StateDirectionEnd(new State.StateNull<WinFiveScore>());

        // 獲得ポイント
        int gotTechniquePoint = userInfo.TechniquePoint;
        int gotRankPoint = userInfo.RankPoint;
        int gotTotalPoint = gotTechniquePoint + gotRankPoint;

        // 現在ポイントより上か
        if (gotTotalPoint == GetCurrentPoint(weekRecord.raceRecords[raceNum]))
        {
            CRsRaceInitData csRaceInitData = CRsRaceInitData.Instance();
            int rank = csRaceInitData.GetResultRank(csRaceInitData.GetPlayerID());
            int selectedNumber = gameInfo.GetSelectUmaban(false) - 1;
            WinFiveRecord.WeekRecord.RaceRecord raceRecord = weekRecord.raceRecords[raceNum];
			if(raceRecord.horseRecords[selectedNumber].BestRank <= 0
				|| rank < raceRecord.horseRecords[selectedNumber].BestRank-1)
            {
                next = new StateRecordUpdateEffect(updateRecordEffectPrefab, gameObject, new Vector3(0, 0, -40), new StateShowRecordUpdateSprite(updateRecordSprite, next));
            }
        }
        else if (gotTotalPoint > GetCurrentPoint(weekRecord.raceRecords[raceNum]))
        {
            next = new StateRecordUpdateEffect(updateRecordEffectPrefab, gameObject, new Vector3(0, 0, -40), new StateShowRecordUpdateSprite(updateRecordSprite, next));
        }
        StateUpdateLabelCount totalPointState = new StateUpdateLabelCount(totalPointLabel, totalPointUnitLabel, 0, gotTotalPoint, next);
        StateUpdateLabelCount rankPointState = new StateUpdateLabelCount(rankPointLabel, rankPointUnitLabel, 0, gotRankPoint, totalPointState);
        StateUpdateLabelCount techniquePointState = new StateUpdateLabelCount(techniquePointLabel, techniquePointUnitLabel, 0, gotTechniquePoint, rankPointState);
        StateWaitSlide state = new StateWaitSlide(techniquePointState);

        SetRecord(weekRecord.raceRecords[raceNum]);

        updater.initialize(state);
#endif
	}

    private void Update()
    {
#if true
        updater.update(this);
        if (requestClose && !CommonObject.IsChangingFadeAlpha())
        {
            CRaceCore csRaceCore = CRaceCore.GetInstance();
            if (csRaceCore != null && csRaceCore.GetRaceUI() != null)
            {
                CRaceUI csRaceUI = csRaceCore.GetRaceUI();
                csRaceUI.CloseWinFiveScore();
            }
        }
#endif
	}

    private void Close()
    {
#if true
        if (!isEnableClose)
        {
            return;
        }
        if (!requestClose)
        {
            CommonObject.BlackOut();
            requestClose = true;
        }
#endif
	}

    // 固定演出が終了した時に呼ばれる
    public void EndSlide()
    {
        isEndSlide = true;
    }

    // 固定演出が終了したかどうかを取得する
    public bool IsEndSlide()
    {
        return isEndSlide;
    }

    // 終了可能かどうかを設定する
    public void EnableClose()
    {
        isEnableClose = true;
    }

    // 獲得
    public void SetRecord(WinFiveRecord.WeekRecord.RaceRecord record)
    {
        int selectedNumber = gameInfo.GetSelectUmaban(false) - 1;
        if (selectedNumber < 0 || record == null)
        {
            Assertion.Assert(false);
            return;
        }
		Debug.Log("nNumber:" + selectedNumber.ToString());
        if (currentPointLabel != null && record.horseRecords != null)
        {
            currentPointLabel.text = record.horseRecords[selectedNumber].Point.ToString();
        }
    }

    protected int GetCurrentPoint(WinFiveRecord.WeekRecord.RaceRecord record)
    {
        int selectedNumber = gameInfo.GetSelectUmaban(false) - 1;
        if (selectedNumber < 0 || record == null)
        {
            Assertion.Assert(false);
        }
        else if (record.horseRecords != null)
        {
            return record.horseRecords[selectedNumber].Point;
        }
        return 0;
    }
}
