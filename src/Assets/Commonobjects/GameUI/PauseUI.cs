/*
 * Pause menu for a race. It holds the player's pending display-orientation and sound choices and
 * applies them only when the pause ends. Start seeds both choices from userInfo and shows the
 * matching button of each two-button pair; the orientation and sound setters change a choice and
 * redraw that pair. ResetPause resumes the race. SetExit opens a confirmation dialog whose first
 * button saves the choices, stops audio, blacks out and runs CallExitPause to retire from the
 * race. Both paths go through WaitOrientation when the orientation changed, and bDestroy makes
 * later ResetPause or SetExit calls return early once one has started.
 */
using UnityEngine;
using System.IO;

public class PauseUI : RaceUIObject {
    /// <summary>
    /// Indexes into SoundButtonArray: slot 0 is shown while sound is on and slot 1 while it is off,
    /// so the array needs at least two entries.
    /// </summary>
    private const int SOUND_ON  = 0;
    private const int SOUND_OFF = 1;

    /// <summary>
    /// Indexes into DispButtonArray: slot 0 is shown for Portrait and slot 1 for any other
    /// orientation.
    /// </summary>
    private const int DISP_PORTRAIT  = 0;
    private const int DISP_LANDSCAPE = 1;

    public GameObject[] SoundButtonArray = null;
    public GameObject[] DispButtonArray = null;

    /// <summary>
    /// Objects hidden in Start while the tutorial is not complete; null entries are skipped.
    /// </summary>
    public GameObject[] InvisibleArray = null;
	
    public GameObject rootObject = null;

    // オプションボタンを連打すると何回も呼ばれるので何かしないと落ちる。
    private bool bDestroy = false;

    // --------------------------------------------------------------------------
    private static CommonDialogController.DialogButtonOption.NotifyPushButton fp;
    
    /// <summary>
    /// Pending choices edited by the pause buttons; they are written to userInfo only in
    /// ResetPause, CallResetPause or the exit dialog's first button.
    /// </summary>
    bool currentVolume = true;
    ScreenOrientation currentOrientation = ScreenOrientation.Portrait;


    // --------------------------------------------------------------------------
    void Start() {
        base.Start();
        
        if(userInfo != null) {
            currentOrientation = userInfo.Orientation;
            currentVolume = userInfo.IsSoundVolume();
        }
        
        if(DispButtonArray != null) {
            if(currentOrientation == ScreenOrientation.Portrait) {
                DispButtonArray[DISP_PORTRAIT].SetActive (true);
                DispButtonArray[DISP_LANDSCAPE].SetActive(false);
            }
            else {
                DispButtonArray[DISP_PORTRAIT].SetActive (false);
                DispButtonArray[DISP_LANDSCAPE].SetActive(true);
            }
        }
        
        if(SoundButtonArray != null) {
            if(currentVolume)  {
                SoundButtonArray[SOUND_ON].SetActive (true);
                SoundButtonArray[SOUND_OFF].SetActive(false);
            }
            else {
                SoundButtonArray[SOUND_ON].SetActive (false);
                SoundButtonArray[SOUND_OFF].SetActive(true);
            }
        }

        // While the tutorial is unfinished, every non-null entry is deactivated, and nothing in
        // this class reactivates them.
        if(!TutorialController.CheckTutorialComplete() &&
            InvisibleArray != null) {
            for(int cnt = 0; cnt < InvisibleArray.Length; cnt++) {
                if(InvisibleArray[cnt] == null) {
                    continue;
                }
                InvisibleArray[cnt].SetActive(false);
            }
        }
        
        enabled = false;
    }


    // --------------------------------------------------------------------------
    void SetOriantationLength() {
        // Only records the choice and redraws the buttons; Screen.orientation is not touched until
        // the pause ends.
        if(currentOrientation != ScreenOrientation.Portrait) {
            currentOrientation = ScreenOrientation.Portrait;
        }
        
        if(DispButtonArray != null) {
            if(currentOrientation == ScreenOrientation.Portrait) {
                DispButtonArray[DISP_PORTRAIT].SetActive (true);
                DispButtonArray[DISP_LANDSCAPE].SetActive(false);
            }
            else {
                DispButtonArray[DISP_PORTRAIT].SetActive (false);
                DispButtonArray[DISP_LANDSCAPE].SetActive(true);
            }
        }
    }

    
    // --------------------------------------------------------------------------
    void SetOriantationSide() {
        // Landscape is always stored as LandscapeLeft, which is the value the exit dialog tests
        // for.
        if(currentOrientation != ScreenOrientation.LandscapeLeft) {
            currentOrientation = ScreenOrientation.LandscapeLeft;
        }

        if(DispButtonArray != null) {
            if(currentOrientation == ScreenOrientation.Portrait) {
                DispButtonArray[DISP_PORTRAIT].SetActive (true);
                DispButtonArray[DISP_LANDSCAPE].SetActive(false);
            }
            else {
                DispButtonArray[DISP_PORTRAIT].SetActive (false);
                DispButtonArray[DISP_LANDSCAPE].SetActive(true);
            }
        }
    }

    
    // --------------------------------------------------------------------------
    void SetSoundON() {
        // Only the pending flag changes; GRSPSoundPlayer is switched on or off when the pause
        // ends.
        if(currentVolume == false) {
            currentVolume = true;
        }
        
        if(SoundButtonArray != null) {
            if(currentVolume)  {
                SoundButtonArray[SOUND_ON].SetActive (true);
                SoundButtonArray[SOUND_OFF].SetActive(false);
            }
            else {
                SoundButtonArray[SOUND_ON].SetActive (false);
                SoundButtonArray[SOUND_OFF].SetActive(true);
            }
        }
    }

    
    // --------------------------------------------------------------------------
    void SetSoundOFF() {
        if(currentVolume == true) {
            currentVolume = false;
        }

        if(SoundButtonArray != null) {
            if(currentVolume)  {
                SoundButtonArray[SOUND_ON].SetActive (true);
                SoundButtonArray[SOUND_OFF].SetActive(false);
            }
            else {
                SoundButtonArray[SOUND_ON].SetActive (false);
                SoundButtonArray[SOUND_OFF].SetActive(true);
            }
        }
    }

    // --------------------------------------------------------------------------
    void CallExitPause() {
		// Runs after the exit is confirmed. The RaceUserInfo instance is dropped and the core
		// unpaused. Then, only when gameInfo exists, result code 2 is recorded, the retire is sent
		// through the current RaceConnector before that connector is deleted, the BGM is faded and
		// the next scene name is set on raceCore.
		RaceUserInfo.DeleteInstance();

        raceCore.SetPause(false);

        if(gameInfo != null) {
            gameInfo.InitializeFriendAbility();
            gameInfo.SetRaceResult(2);

            RaceConnector race = RaceConnector.GetInstance();
            if(race != null) {
                race.SendRaceRetire(userInfo, gameInfo);
            }
			RaceConnector.DeleteInstance();


            // A scene check of 3 selects the DREAMRACE track; any other value returns to the HOME
            // track.
            if(gameInfo.GetSceneCheck() == 3) {
                GRSPSoundPlayer.PlayBGMFade (GRSPSoundPlayer.BGM.GSP_DREAMRACE, 100,   2.0f);
            }
            else {
                GRSPSoundPlayer.PlayBGMFade (GRSPSoundPlayer.BGM.GSP_HOME,      100,   2.0f);
            }

            if(gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
                gameInfo.SetWinFiveConnection(true);
            }

            CommonObject.CreateMenuModeAtlasSetter();
            if(raceCore != null) {
                raceCore.SetChangeSceneName(gameInfo.GetRaceSceneName());
            }
        }
    }

    // --------------------------------------------------------------------------
    void SetExit() {
        // Opening the dialog does not set bDestroy; only its first button does. After that, or
        // after ResetPause, no new dialog opens.
        if(bDestroy) {
            return;
        }
        var dialogOption= new CommonDialogController.DialogOption();

        // -------------------------------------------------
        var option      = new CommonDialogController.DialogButtonOption();

        option.Text = "はい";
        option.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
        // Confirm handler: it closes the dialog, sets bDestroy, applies the pending orientation,
        // saves the sound choice, stops audio and fades to black before leaving the race.
        option.OnPushButton += (target, opt) => {
            target.Close();

            bDestroy = true;
            bool OrientationChanged = false;
            if(userInfo != null) {
                if(userInfo.Orientation != currentOrientation) {
                    // A pending landscape choice is saved as the preference with SetOrientation
                    // while the screen itself is forced to Portrait; any other pending value goes
                    // through ChangeDisplayOrientation. Example: saved Portrait and pending
                    // LandscapeLeft leaves userInfo holding LandscapeLeft while Screen.orientation
                    // becomes Portrait.
                    if(currentOrientation == ScreenOrientation.LandscapeLeft) {
                        SetWaitTime();
                        userInfo.SetOrientation(currentOrientation);
                        Screen.orientation = ScreenOrientation.Portrait;
                        OrientationChanged = true;
                    } else {
                        SetWaitTime();
                        userInfo.ChangeDisplayOrientation(currentOrientation);
                        OrientationChanged = true;
                    }
                } else if(Screen.orientation == ScreenOrientation.LandscapeLeft) {
                    SetWaitTime();
                    Screen.orientation = ScreenOrientation.Portrait;
                    OrientationChanged = true;
                }

                // Sound is saved only when userInfo exists, yet the player is enabled or disabled
                // below in every case.
                userInfo.SetSoundVolume(currentVolume);
            }

            // BGM and all SE are stopped before the player is switched, and BlackOut gets the same
            // 1.0f argument.
            GRSPSoundPlayer.StopBGM	(1.0f);
            GRSPSoundPlayer.StopSEAll	(1.0f);
            if(currentVolume) {
                GRSPSoundPlayer.SetEnable();
            }
            else {
                GRSPSoundPlayer.SetDisable();
            }
            CommonObject.BlackOut(1.0f);

            // Any orientation request defers CallExitPause through WaitOrientation; otherwise it
            // runs at once.
            if(OrientationChanged) {
                WaitOrientation(CallExitPause);
            } else {
                CallExitPause();
            }
            return true;
        };
        dialogOption.ButtonOptionList.Add(option);

        // -------------------------------------------------
        option = new CommonDialogController.DialogButtonOption();
        option.Text = "いいえ";
        option.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
        // The second button only closes the dialog; the pause stays open and bDestroy stays false.
        option.OnPushButton += (target, opt) => {
            target.Close();
            return true;
        };
        dialogOption.ButtonOptionList.Add(option);
        
        CommonObject.OpenCommonDialog("ここでレースを終了すると\n敗北扱いになります。\nよろしいですか？", dialogOption);
    }

    /// <summary>
    /// Finishes resuming: saves and applies the sound choice when userInfo exists, unpauses
    /// everything through SetPauseAll and recreates the race mark icon.
    /// </summary>
    void CallResetPause() {
        if(userInfo != null) {
            userInfo.SetSoundVolume(currentVolume);
            if(currentVolume) {
                GRSPSoundPlayer.SetEnable();
            }
            else {
                GRSPSoundPlayer.SetDisable();
            }
        }
        raceCore.SetPauseAll(false);
        RaceMarkIcon.Create();
    }
    // --------------------------------------------------------------------------
    void ResetPause() {
        if(bDestroy) {
            return;
        }
        // Set before any work so a second tap returns at the guard above; nothing in this class
        // clears it, so this pause UI accepts no later resume or exit.
        bDestroy = true;

        bool OrientationChanged = false;
        if(userInfo != null) {
            // Unlike the exit path, resuming never forces Portrait: any changed choice goes
            // through ChangeDisplayOrientation.
            if(userInfo.Orientation != currentOrientation) {
                SetWaitTime();
                userInfo.ChangeDisplayOrientation(currentOrientation);
                OrientationChanged = true;
            }
        }

        // The pause panel is hidden right away, even while the orientation wait is still pending.
        if(rootObject != null) {
            rootObject.SetActive(false);
        }
        
        if(OrientationChanged) {
            WaitOrientation(CallResetPause);
        } else {
            CallResetPause();
        }

    }
}
