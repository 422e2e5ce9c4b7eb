/*
 * Base class for race UI pieces. Start caches the game info, target user info and race core from
 * singletons. WaitOrientation counts down the static CRaceUI.fWaitTime and then fires one stored
 * callback. SetPause pauses the race unless a flag, a fade or an open dialog blocks it.
 * SetWaitTime should load the countdown before a wait; if the timer is already at zero, the wait
 * ends on its first frame.
 */
using System.Collections;
using UnityEngine;

public class RaceUIObject : IgnoreTimeScale {
    public delegate void Callback();

    private const float CHANGE_ORIENTATION_WAIT_TIME = 3f;
    protected CRaceCore raceCore;
    protected GameInfo gameInfo;
    protected UserInfo userInfo;
    protected bool bDisablePause;

    protected event Callback CallbackEvent;

    /// <summary>
    /// If either singleton is missing it asserts and returns, leaving raceCore null so SetPause
    /// then does nothing.
    /// </summary>
    protected void Start () {
        if (SingletonMonoBehaviour<CommonObject>.Instance == null) {
            Assertion.Assert(false);
            return;
        }

        if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null) {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }

        if (SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null) {
            userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        }

        if (CRaceCore.GetInstance() == null) {
            Assertion.Assert(false);
            return;
        }

        raceCore = CRaceCore.GetInstance();
    }

    public void SetWaitTime() {
        CRaceUI.bUpdateHeight = true;
        CRaceUI.fWaitTime = CHANGE_ORIENTATION_WAIT_TIME;
    }

    protected IEnumerator RunningOrientation() {
        while (true) {
            // fWaitTime is static, so SetWaitTime can reset this countdown from anywhere, and
            // every running instance of this coroutine subtracts from the same value.
            CRaceUI.fWaitTime -= UpdateRealTimeDelta();
            if (CRaceUI.fWaitTime <= 0.0f) {
                break;
            }
            yield return null;
        }

        if (CallbackEvent != null) {
            Debug.Log("call Callback");
            CallbackEvent();
        }

        CallbackEvent = null;
        yield return null;
    }

    public void WaitOrientation(Callback func) {
        // This overwrites any pending callback, so only the last one registered before the
        // countdown ends is called.
        CallbackEvent = func;
        StartCoroutine("RunningOrientation");
        Debug.Log("call StartCoroutine RunningOrientation");
    }

    public void SetRaceCore(CRaceCore core) {
        raceCore = core;
    }

    public void EnablePause() {
        bDisablePause = false;
    }

    public void DisablePause() {
        bDisablePause = true;
    }

    public void SetPause() {
        if (bDisablePause) {
            return;
        }

        if (CommonObject.IsChangingFadeAlpha()) {
            return;
        }
        
        if (CommonObject.IsOpenCommonDialog()) {
            return;
        }

        if (CommonObject.IsOpenTutorialDialog()) {
            return;
        }

        // Deactivating this GameObject also stops coroutines started on it, including
        // RunningOrientation.
        if (raceCore != null) {
            gameObject.SetActive(false);
            GRSPSoundPlayer.PauseBGM(true);
            raceCore.SetPauseAll(true);
        }
    }
}
