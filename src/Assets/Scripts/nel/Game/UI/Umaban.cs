/*
 * Labels one runner by showing the one-based entry number and swapping the sprite name's last
 * character for the group number from RaceUtil.GetWakuban.
 */
using UnityEngine;

    public class Umaban : MonoBehaviour
    {
        // Fields
        public UILabel Label;
        public UISprite Sprite;

        private void Start()
        {
            base.enabled = false;
        }

        // Methods
        public void SetUmaban(int maxEntry, int number)
        {
            int wakuban = RaceUtil.GetWakuban(maxEntry, number);

            // Set label
            if (this.Label != null)
            {
                this.Label.text = (number + 1).ToString();
            }

            // Set sprite
            if (this.Sprite != null)
            {
                string spriteName = this.Sprite.spriteName;
                // Replaces exactly one trailing character with the group number; for example,
                // group 5 turns a name ending in 3 into one ending in 5.
                spriteName = spriteName.Substring(0, this.Sprite.spriteName.Length - 1);
                spriteName += wakuban.ToString();
                this.Sprite.spriteName = spriteName;
            }
        }

        public void SetupPriority(int basePriority)
        {
            if (this.Label != null)
            {
                // Depth is raised relative to its current value, so repeated calls accumulate.
                this.Label.depth += basePriority;
            }
            if (this.Sprite != null)
            {
                this.Sprite.depth += basePriority;
            }
        }
    }
