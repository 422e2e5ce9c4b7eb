/*
 * Shows a race title panel: the two title lines, a sub-info line, a course image, and left and
 * right decoration images. The course image is loaded from a path built from course table data,
 * and each title or decoration change re-runs AdjustLayout to scale the bottom line and place the
 * decorations. Update also runs a one-time tutorial step: once fading has stopped and RACE_TITLE_0
 * is pending, it highlights the course image, waits a delay, pauses the race and opens a closable
 * dialog. Static flags keep that sequence from repeating until ResetFlag clears them.
 */
using UnityEngine;

/// <summary>
/// レースタイトルのコントローラ
/// </summary>
public class RaceTitleController : RaceUIObject
{
    /// <summary>
    /// Prefix for every texture loaded here; course and decoration names are appended to it.
    /// </summary>
    const string TEXTURE_ROOT = "10racetitle/";

    public UILabel TitleUpLabel;
    public UILabel TitleBottomLabel;
    public UILabel SubInfoLabel;
    public UITexture CourseTexture;
    public UITexture DecorationLTexture;
    public UITexture DecorationRTexture;

    private const float RACE_TITLE_DIALOG_DELAY_TIME = 1f;
    /// <summary>
    /// Static, so it is shared by all instances and outlives this object; only ResetFlag sets it
    /// back to false.
    /// </summary>
    private static bool bOpenDialog = false;
    private float progressTime;
    private static bool bDispHighlight; // 他のタイトルページへの移動後でもチュートリアル再判定は行わない

    /// <summary>
    /// 初期化
    /// </summary>
    new void Start()
    {
        // 親の開始通知
        base.Start();
    }

    /// <summary>
    /// セーブデータ読み込み完了後のフラグリセット
    /// </summary>
    /// <remarks>
    /// このクラスではnew処理がないので、明示的にフラグリセットする必要。
    /// </remarks>
    public static void ResetFlag()
    {
        // Clearing both flags lets the highlight and dialog sequence in Update run again from the
        // start.
        bOpenDialog = false;
        bDispHighlight = false;
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // Nothing happens while a fade is running or once the tutorial step is no longer pending;
        // the step is marked complete only from the dialog's close button.
        if (!CommonObject.IsChangingFadeAlpha() && TutorialController.CheckTutorialProgression(TutorialController.RACE_TITLE_0))
        {
            // メッセージ表示済みならスキップする。
            if (!bDispHighlight)
            {
                // チュートリアル枠を表示
                GameObject obj = CourseTexture.gameObject;
                CommonObject.CreateHightlight(obj, "top");
                bDispHighlight = true;
                // Restart the timer so the dialog waits a full delay after the highlight appears.
                progressTime = 0f;
            }
            else if (!bOpenDialog)
            {
                // モーションの再生を待って、ダイアログを表示する。
                progressTime = progressTime + Time.deltaTime;
                // The dialog opens on the first frame whose accumulated time exceeds one second,
                // and bOpenDialog then stops later frames from opening it again.
                if (RACE_TITLE_DIALOG_DELAY_TIME < progressTime)
                {
                    // Pause only if the race is not already paused, so it stays frozen while the
                    // dialog is shown.
                    if (raceCore != null && !raceCore.IsPause() )
                    {
                        raceCore.SetPause(true);
                    }

                    CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
                    CommonDialogController.DialogButtonOption btnOption = new CommonDialogController.DialogButtonOption();
                    btnOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
                    btnOption.Text = "閉じる";
                    btnOption.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
                    {
                        // Closing the dialog marks the step complete, which makes the Update
                        // condition false from then on, and then resumes the race.
                        TutorialController.SetTutorialCompletion(TutorialController.RACE_TITLE_0);                                                              //進捗を保存
                        if (raceCore != null)
                        {
                            raceCore.SetPause(false);
                        }
                        target.Close();
                        return true;
                    };
                    dialogOption.ButtonOptionList.Add(btnOption);
                    dialogOption.zPosition = -45f;						//レース画面なので手前表示
                    dialogOption.Layer = LayerMask.NameToLayer("Object2D");									//レース画面なのでObject2Dレイヤー指定

                    CommonObject.OpenTutorialDialog(TutorialController.RACE_TITLE_0, 0,false, dialogOption); //チュートリアルダイアログ表示
                    bOpenDialog = true;
                }
            }
        }
    }

    /// <summary>
    /// タイトル文言を設定
    /// </summary>
    public void SetTitle(string upText, string bottomText)
    {
        if (TitleUpLabel != null)
        {
            TitleUpLabel.text = upText;
        }
        if (TitleBottomLabel != null)
        {
            TitleBottomLabel.text = bottomText;
        }

        // レイアウトを調整する
        AdjustLayout();
    }

    /// <summary>
    /// 補助的な文言を設定
    /// </summary>
    public void SetSubInfo(string text)
    {
        if (SubInfoLabel != null)
        {
            SubInfoLabel.text = text;
        }
    }

    /// <summary>
    /// コース画像を表示
    /// </summary>
    public void SetSpriteCourse(int course)
    {
        if (CourseTexture != null)
        {
            {

                CourseTable table = CourseTable.GetInstance();
                // An out-of-range index asserts and leaves the current texture unchanged.
                if (course < 0 || table.GetLength() <= course)
                {
                    Assertion.Assert(false);
                    return;
                }
                // コース名
                string identification = table.GetIdentification(course);
                // ダート芝
                string dirt = CourseData.IsDirtCourse(course)
                            ? "_D" : "_T";
                // 距離
                string dist = "" + CourseData.GetDist(course);
                // パス
                string path = TEXTURE_ROOT + identification + dirt + dist;
                // For example, a dirt course with identification abc and distance 1600 loads
                // 10racetitle/abc_D1600; a turf course gets _T instead of _D.
                CourseTexture.mainTexture = (Texture)ResourceLoader.Load(path);
            }
        }
    }


    /// <summary>
    /// 装飾画像を表示
    /// </summary>
    /// <param name="decorationR">右側の装飾テクスチャ名</param>
    /// <param name="decorationL">左側の装飾テクスチャ名</param>
    public void SetSpriteDecoration(string decorationR,string decorationL)
    {
        if (string.IsNullOrEmpty(decorationR) ||
            string.IsNullOrEmpty(decorationL) )
        {
            Assertion.Assert(false);
        }

        // Both decoration textures must be assigned or nothing changes here, though the layout is
        // still adjusted.
        if (DecorationRTexture != null && DecorationLTexture != null)
        {
            {
                // 右側
                if (!decorationR.Equals("-"))
                {
                    // パス
                    string path = TEXTURE_ROOT + decorationR;
                    Texture tex = (Texture)ResourceLoader.Load(path);
                    DecorationRTexture.mainTexture = tex;

                    //左側
                    if( decorationL.Equals("-") || decorationL.Equals(decorationR) )
                    {                        
                        // When the left name is "-" or matches the right name, the right texture
                        // is reused, and a uvRect width of -1 mirrors it horizontally.
                        DecorationLTexture.mainTexture = tex;
                        DecorationLTexture.uvRect = new Rect( 0.0f,0.0f,-1.0f,1.0f);
                    }
                    else
                    {
                        // パス
                        path = TEXTURE_ROOT + decorationL;
                        tex = (Texture)ResourceLoader.Load(path);
                        DecorationLTexture.mainTexture = tex;
                        // Reset to normal orientation in case an earlier call left the left side
                        // mirrored.
                        DecorationLTexture.uvRect = new Rect( 0.0f,0.0f, 1.0f,1.0f);
                    }

                    DecorationRTexture.gameObject.SetActive(true);
                    DecorationLTexture.gameObject.SetActive(true);
                }
                else
                {
                    // A right name of "-" clears and hides both sides whatever the left name is,
                    // so AdjustLayout takes its no-decoration branch.
                    DecorationRTexture.mainTexture = null;
                    DecorationLTexture.mainTexture = null;
                    DecorationRTexture.gameObject.SetActive(false);
                    DecorationLTexture.gameObject.SetActive(false);
                }
            }
        }

        // レイアウトを調整する
        AdjustLayout();
    }

    /// <summary>
    /// レイアウトを調整する。
    /// </summary>
    private void AdjustLayout()
    {
        // Skip when any of the three objects it changes is unassigned.
        if (TitleBottomLabel == null || DecorationRTexture == null || DecorationLTexture == null)
        {
            return;
        }
        // A set right texture means decorations are shown, because SetSpriteDecoration sets or
        // clears both sides together.
        if (DecorationRTexture.mainTexture != null)
        {
            int str_length = TitleBottomLabel.text.Length;
            float scale_x = 52.0f;
            // Labels longer than six characters are squeezed in x; for example, 8 characters give
            // 52 * 6 / 8 = 39.
            if (6 < str_length) { scale_x *= 6.0f/ (float)str_length; }
            TitleBottomLabel.transform.localScale = new Vector3(scale_x, 52f, 1f);

            float pos_x = 240.0f;
            // Shorter labels pull the decorations inward by 26 per missing character; for example,
            // 4 characters give 240 - 26 * 2 = 188, placing them at x 188 and -188.
            if (str_length < 6) { pos_x -= 26.0f * (6 - str_length); }
            DecorationRTexture.transform.localPosition = new Vector3(pos_x, 0f, -10f);

            DecorationLTexture.transform.localPosition = new Vector3(-pos_x, 0f, -10f);
        }
        else
        {
            // Without decorations the label keeps its full 52 scale in x.
            TitleBottomLabel.transform.localScale = new Vector3(52f, 52f, 52f);
        }
    }

    /// <summary>
    /// レースコア情報を設定
    /// </summary>
    public new void SetRaceCore(CRaceCore core)
    {
        base.SetRaceCore(core);
    }
}
