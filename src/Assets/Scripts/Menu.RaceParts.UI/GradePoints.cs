/*
 * Shows a horse's ride grade points as up to three digit sprites and counts them up from zero over
 * about 15 frames once StartCountUp is called. Update waits for the start flag, then on its first
 * run computes the target and either shows it at once (ride grade effect already over), finishes
 * at zero, or leaves later frames to add a fixed step until the target is reached. The looping
 * count-up sound starts in StartCountUp and is stopped by Update when counting ends or while the
 * tutorial dialog is shown. SetSpriteNumber changes a digit by rewriting the last two characters
 * of a sprite name.
 */
using UnityEngine;

public class GradePoints : MonoBehaviour
{
    //-----------------------------------
    //  const
    //-----------------------------------
    /// <summary>表示用最大値</summary>
    const int TOTAL_POINT_MAX = 1000;
    /// <summary>1Dを示す配列番号</summary>
    const int POINT1 = 0;
    /// <summary>10Dを示す配列番号</summary>
    const int POINT10 = 1;
    /// <summary>100Dを示す配列番号</summary>
    const int POINT100 = 2;
    /// <summary>加算にかかるフレーム</summary>
    const int FRAME = 15;

    //-----------------------------------
    //  public
    //-----------------------------------
    /// <summary>使用する20分率スプライト</summary>
    public UISprite[] pointSprite;
    /// <summary>カウントアップ開始フラグ</summary>
    public bool IsStartCountUp { get; private set; }
    /// <summary>カウントアップ終了フラグ</summary>
    public bool IsFinishCountUp { get; private set; }
    /// <summary>チュートリアルダイアログが表示されているか</summary>
    public bool IsShowTutorialDialog { get; set; }

    //-----------------------------------
    //  private
    //-----------------------------------
    float nowTotal;
    /// <summary>
    /// The target and the running value are both ten times the shown points, so their last digit is
    /// never displayed.
    /// </summary>
    int maxTotal;
    /// <summary>
    /// Set on the first counting frame so the target is worked out only once.
    /// </summary>
    bool IsInitialize;
    // Use this for initialization
    void Start()
    {
        this.IsStartCountUp = false;
        this.IsFinishCountUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While the dialog is shown, the sound is stopped on every frame and counting pauses with
        // nowTotal kept.
        if (IsShowTutorialDialog)
        {
            GRSPSoundPlayer.StopSE(GRSPSoundPlayer.SE.GSP_COUNT_UP);
            return;
        }
        if (!IsStartCountUp)
        {
            return;
        }
        if (IsFinishCountUp)
        {
            return;
        }

        //GameInfo追加に伴う種別情報取得
        GameInfo gameInfo = null;
        if (SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null) {
            gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        }
        // RaceUIコアインスタンス取得
        CRaceCore raceCore = CRaceCore.GetInstance();

        // Zero-based index from the selected horse number, or 0 when no game info exists.
        int index = 0;
        if (gameInfo != null)
        {
            index = gameInfo.GetSelectUmaban() - 1;
        }
        int number = 0; //表示する数
        //各桁に表示する数を格納
        int point1 = 0;  //1D
        int point10 = 0; //10D
        int point100 = 0;  //100D
        if (!IsInitialize)
        {
            IsInitialize = true;
            //騎乗演出終了かどうか
            if ( raceCore != null && raceCore.GetRaceUI().IsFinishRideGradeEffect )
            {
                // When the ride grade effect is over there is no animation, and the target is
                // drawn at once.
                GRSPSoundPlayer.StopSE(GRSPSoundPlayer.SE.GSP_COUNT_UP);
                this.IsFinishCountUp = true;
                // For example, a total grade of 237 gives 237 / 5 = 47, stored as 470.
                this.maxTotal = CRideGrading.GetTotalGradePoint(index) / 5;
                this.maxTotal *= 10;
                int last = this.maxTotal % 10;
                if (4 < last)
                {
                    this.maxTotal += 10;
                }
                this.nowTotal = this.maxTotal;
                number = (int)this.nowTotal;
                // For 470 this gives point1 = 7, point10 = 4 and point100 = 0, which shows 47.
                point1 = number / 10 % 10;
                point10 = number / 100 % 10;
                point100 = number / 1000;
                // Any value of 1000 or more is drawn as fixed digits 1, 0, 0, so the display tops
                // out at 100.
                if ( 0 < point100 )
                {
                    this.SetSpriteNumber(this.pointSprite[POINT100], 1);
                    this.SetSpriteNumber(this.pointSprite[POINT10], 0);
                    this.SetSpriteNumber(this.pointSprite[POINT1], 0);
                    this.pointSprite[POINT100].gameObject.SetActive(true);
                    this.pointSprite[POINT10].gameObject.SetActive(true);
                }
                else
                {
                    // Leading zeros are hidden: the hundreds sprite is turned off, and the tens
                    // sprite too when its digit is 0.
                    this.pointSprite[POINT100].gameObject.SetActive(false);
                    if (0 < point10)
                    {
                        this.pointSprite[POINT10].gameObject.SetActive(true);
                        this.SetSpriteNumber(this.pointSprite[POINT10], point10);
                        this.SetSpriteNumber(this.pointSprite[POINT1], point1);
                    }
                    else
                    {
                        this.pointSprite[POINT10].gameObject.SetActive(false);
                        this.SetSpriteNumber(this.pointSprite[POINT1], point1);
                    }
                }
            }
            else if (raceCore != null && gameInfo != null)
            {
                // For a non-zero target nothing is drawn on this frame, and counting starts on the
                // next one from nowTotal.
                if (pointSprite != null)
                {
                    this.maxTotal = CRideGrading.GetTotalGradePoint(index) / 5;
                    this.maxTotal *= 10;
                    int last = this.maxTotal % 10;
                    if (4 < last)
                    {
                        this.maxTotal += 10;
                    }
                    // A zero target is shown as a lone 0 and finishes here without any count-up
                    // frames.
                    if (this.maxTotal == 0)
                    {
                        this.pointSprite[POINT100].gameObject.SetActive(false);
                        this.pointSprite[POINT10].gameObject.SetActive(false);
                        this.SetSpriteNumber(this.pointSprite[POINT1], 0);
                        GRSPSoundPlayer.StopSE(GRSPSoundPlayer.SE.GSP_COUNT_UP);
                        this.IsFinishCountUp = true;
                    }
                }
            }else
            {
                // Without a race core or game info the count-up ends with nothing drawn.
                GRSPSoundPlayer.StopSE(GRSPSoundPlayer.SE.GSP_COUNT_UP);
                this.IsFinishCountUp = true;
            }
        }
        else
        {
            // The step is a fifteenth of the target, so 470 adds about 31.33 a frame, and the
            // first frame shows 3.
            float add = this.maxTotal / (float)FRAME;
            this.nowTotal += add;
            // Overshoot is clamped so the last frame shows the exact target.
            if (this.maxTotal <= this.nowTotal)
            {
                this.nowTotal = this.maxTotal;
                GRSPSoundPlayer.StopSE(GRSPSoundPlayer.SE.GSP_COUNT_UP);
                this.IsFinishCountUp = true;
            }
            number = (int)this.nowTotal;
            point1 = number / 10 % 10;
            point10 = number / 100 % 10;
            point100 = number / 1000;
            if (0 < point100)
            {
                this.SetSpriteNumber(this.pointSprite[POINT100], 1);
                this.SetSpriteNumber(this.pointSprite[POINT10], 0);
                this.SetSpriteNumber(this.pointSprite[POINT1], 0);
                this.pointSprite[POINT100].gameObject.SetActive(true);
                this.pointSprite[POINT10].gameObject.SetActive(true);
            }
            else
            {
                this.pointSprite[POINT100].gameObject.SetActive(false);
                if (0 < point10)
                {
                    this.pointSprite[POINT10].gameObject.SetActive(true);
                    this.SetSpriteNumber(this.pointSprite[POINT10], point10);
                    this.SetSpriteNumber(this.pointSprite[POINT1], point1);
                }
                else
                {
                    this.pointSprite[POINT10].gameObject.SetActive(false);
                    this.SetSpriteNumber(this.pointSprite[POINT1], point1);
                }
            }

        }
        
    }

    /// <summary>
    ///   スプライト名の末尾2桁を数に合わせて置き換える
    /// </summary>
    /// <param name="sprite">スプライト</param>
    /// <param name="number">数</param>
    private void SetSpriteNumber(UISprite sprite, int number)
    {
        // The digit shifts by one, so 0 maps to the suffix 01 and 9 to 10.
        ++number;
        if (sprite != null)
        {
            // Keeps all but the last two characters, so the sprite name needs at least two
            // characters.
            string result = sprite.spriteName.Substring(0, sprite.spriteName.Length - 2);
            // For example, digit 9 becomes 10 and is appended as is, while digit 3 becomes 4 and
            // is written as 04.
            if (10 <= number)
            {
                result = result + string.Empty + number;
            }
            else
            {
                result = result + "0" + number;
            }
            sprite.spriteName = result;
        }
    }

    /// <summary>
    /// カウントアップを開始する際に呼ぶのだ
    /// </summary>
    public void StartCountUp()
    {
        // This is ignored while the tutorial dialog is shown, and the looping sound plays until
        // Update stops it.
        if (!IsShowTutorialDialog)
        {
            GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_COUNT_UP, 100, true);
            this.IsStartCountUp = true;
        }
    }
}
