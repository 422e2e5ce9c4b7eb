/*
 * Result card row that fills labels, a rank icon and an Umaban for one horse, and sets their
 * colours and drawing depth. Each setter null-checks its target, so a card wired with only some
 * labels still works. SetDispSwitch flips five labels between shown and hidden, and SetupPriority
 * shifts every part's depth by an offset.
 */
using UnityEngine;

public class ResultCardController : MonoBehaviour
{
    public UILabel TimeLabel;
    public UILabel HorseNameLabel;
    public UILabel PopularityLabel;
    public UILabel StrengthLabel;
    public UILabel ThrowRankLabel;
    public UILabel ThreeFTimeLabel;
    public UISprite RankIconSprite;
    public UISprite BackFrameSprite;
    public Umaban umaban;

    public void SetRank(int index)
    {
        if (null != RankIconSprite)
        {
            // Swaps the last two characters of the current sprite name for the index padded to two
            // digits, without adding one: 3 gives a name ending in 03, and 12 one ending in 12.
            string spriteName = RankIconSprite.spriteName.Substring(0, RankIconSprite.spriteName.Length - 2);
            if (10 <= (index))
            {
                spriteName = spriteName + string.Empty + (index);
            }
            else
            {
                spriteName = spriteName + "0" + (index);
            }
            RankIconSprite.spriteName = spriteName;
        }
    }

    private void SetDispSwitchText(UILabel label)
    {
        if (null != label)
        {
            // Flips by activeSelf, the object's own flag, regardless of whether a parent is
            // inactive.
            if (label.gameObject.activeSelf)
            {
                label.gameObject.SetActive(false);
            }
            else
            {
                label.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each call inverts the current state, so calling twice restores it; the horse name label is
    /// not toggled.
    /// </summary>
    public void SetDispSwitch()
    {
        SetDispSwitchText(TimeLabel);
        SetDispSwitchText(PopularityLabel);
        SetDispSwitchText(ThrowRankLabel);
        SetDispSwitchText(ThreeFTimeLabel);
        SetDispSwitchText(StrengthLabel);
    }

    public void SetThrowRank(int[] ranks)
    {
        if (null != ThrowRankLabel)
        {
            ThrowRankLabel.text = string.Empty;
            // Writes each rank plus one, skipping entries of -1, and adds a dash after every entry
            // except the last index: {0, 2, 1} gives 1-3-2.
            for (int i = 0; i < ranks.Length; ++i)
            {
                if (ranks[i] == -1)
                {
                    continue;
                }
                ThrowRankLabel.text += (ranks[i] + 1);
                if (i + 1 < ranks.Length)
                {
                    ThrowRankLabel.text += "-";
                }
            }
        }
    }

    public void SetThreeFTime(float threeFTime)
    {
        // A time of zero or less leaves the previous text; otherwise one decimal is shown, so
        // 35.27 becomes 35.3.
        if (null != ThreeFTimeLabel && 0 < threeFTime)
        {
            ThreeFTimeLabel.text = threeFTime.ToString("F1");
        }
    }

    public void SetMarkTextColor()
    {
        // Colours six labels red, while the rank icon and back frame keep their colour.
        // SetPlayerTextColor does the same with aqua, so whichever runs last decides the colour.
        Color color = CRaceUI.TEXT_COLOR_RED;
        if (null != HorseNameLabel)
        {
            HorseNameLabel.color = color;
        }
        if (null != PopularityLabel)
        {
            PopularityLabel.color = color;
        }
        if (null != ThrowRankLabel)
        {
            ThrowRankLabel.color = color;
        }
        if (null != ThreeFTimeLabel)
        {
            ThreeFTimeLabel.color = color;
        }
        if (null != TimeLabel)
        {
            TimeLabel.color = color;
        }
        if (null != StrengthLabel)
        {
            StrengthLabel.color = color;
        }
    }

    public void SetPlayerTextColor()
    {
        Color color = CRaceUI.TEXT_COLOR_AQUA;
        if (null != HorseNameLabel)
        {
            HorseNameLabel.color = color;
        }
        if (null != PopularityLabel)
        {
            PopularityLabel.color = color;
        }
        if (null != ThrowRankLabel)
        {
            ThrowRankLabel.color = color;
        }
        if (null != ThreeFTimeLabel)
        {
            ThreeFTimeLabel.color = color;
        }
        if (null != TimeLabel)
        {
            TimeLabel.color = color;
        }
        if (null != StrengthLabel)
        {
            StrengthLabel.color = color;
        }
    }

    public void SetNumber(int maxEntry, int number)
    {
        if (null != umaban)
        {
            umaban.SetUmaban(maxEntry, number);
        }
    }

    public void SetTime(string time)
    {
        if (null != TimeLabel)
        {
            TimeLabel.text = time;
        }
    }

    public void SetHorseName(string name)
    {
        if (null != HorseNameLabel)
        {
            HorseNameLabel.text = name;
        }
    }

    public void SetPopularity(string text)
    {
        if (null != PopularityLabel)
        {
            PopularityLabel.text = text;
        }
    }

    public void SetStrength(int strength)
    {
        // A strength of zero or less leaves the previous text.
        if (null != StrengthLabel && 0 < strength)
        {
            StrengthLabel.text = strength.ToString();
        }
    }

    public void SetupPriority(int basePriority)
    {
        // Adds to the existing depths, so calling this twice applies the offset twice. The Umaban
        // receives the same offset through its own SetupPriority.
        if (null != HorseNameLabel)
        {
            HorseNameLabel.depth += basePriority;
        }
        if (null != PopularityLabel)
        {
            PopularityLabel.depth += basePriority;
        }
        if (null != StrengthLabel)
        {
            StrengthLabel.depth += basePriority;
        }
        if (null != ThrowRankLabel)
        {
            ThrowRankLabel.depth += basePriority;
        }
        if (null != ThreeFTimeLabel)
        {
            ThreeFTimeLabel.depth += basePriority;
        }
        if (null != RankIconSprite)
        {
            RankIconSprite.depth += basePriority;
        }
        if (null != TimeLabel)
        {
            TimeLabel.depth += basePriority;
        }
        if (null != BackFrameSprite)
        {
            BackFrameSprite.depth += basePriority;
        }
        if (null != umaban)
        {
            umaban.SetupPriority(basePriority);
        }
    }
}
