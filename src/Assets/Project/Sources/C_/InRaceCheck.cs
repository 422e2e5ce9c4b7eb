/*
 * Per-row component of a race list: it holds the row's race slot index and card texture, and
 * writes that slot into the shared game info as the horse's race.
 */
using ZensaTo;
using UnityEngine;

public class InRaceCheck : MonoBehaviour
{
    private void Start()
    {
        this.game = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
    }

    private void Update()
    {
    }

    private void SetInHorseInRace()
    {
        // The slot is also recorded as the friend's race, but only while no friend horse is placed
        // yet.
        this.game.MyHorseInRace = this.RaceCheck;
        if (!this.game.friendHorseCheck)
        {
            this.game.FrendInRace = this.RaceCheck;
        }
    }

    public void SetTexData(string ImageId, bool enable)
    {
        if (!enable)
        {
            this.TextureData = HorceCardTexture.SetSpriteCardImage(this.TextureData, ImageId, -1, 150f, 100f, false);
        }
        else
        {
            this.TextureData = HorceCardTexture.SetSpriteCardImage(this.TextureData, ImageId, 0, 150f, 100f, false);
        }
    }

    private GameInfo game;

    public int RaceCheck;

    public UITexture TextureData;
}
