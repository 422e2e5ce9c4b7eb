/*
 * Shows one row of the my-best screen. SetMyBestHorseData fills the image, name, level, rarity and
 * strength for a category and stores the card and category. GoHorseData uses the stored card to
 * open the detail screen, and GoHorseList uses the category to open the race horse list.
 */
using UnityEngine;


public class MyBestHorseDataBar : MonoBehaviour
{

    public const int COMMAND_NONE = 0;
    public const int COMMAND_RIDING = 1;
    public const int COMMAND_ABILITY = 2;

    //馬画像
    public UITexture HorseImage;

    //馬の名前
    public UILabel HorseName;
    public UISprite HorseRarity;

    //レベル表示
    public UILabel HorseLevel;

    public UIAbility HorseAbilty;

    //芝領域
    public UILabel tuyosa;

    public UILabel Command;
    public UIButton CommandButton;

    UserHorseCard horseCardData;
    //---------------------

	private int SetCategory;

    private int selectHorseAbility = -1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMyBestHorseData(UserHorseCard horseData, int category)
    {
		this.SetCategory = category;

        // A null card hides the widgets and returns before horseCardData is set, so GoHorseData
        // beeps unless a card was stored earlier.
        if (horseData == null)
        {
            this.HorseImage.enabled = false;

            this.HorseName.enabled = false;
            this.HorseRarity.enabled = false;
            this.HorseLevel.enabled = false;

            this.tuyosa.enabled = false;
            return;
        }

        this.HorseImage = HorceCardTexture.SetSpriteCardImage(
            this.HorseImage, horseData.ImageFileNo);
        
        string horseName = HorseTable.GetHorseName(horseData.HorseDataTableID);
        this.HorseName.text = horseName;

		this.HorseLevel.text = "Lv." + horseData.Level + "";

        // The sprite name is a fixed prefix followed by the rarity number.
        this.HorseRarity.spriteName = "04003000" + horseData.Rera;

        FreeHandy freeHandy = new FreeHandy(
            new FreeHandy.InitData() { userHorseCard = horseData });

        // Category 4 shows dirt strength (getBaseStrength(false)); every other category shows
        // turf.
        if (category != 4)
        {
            this.tuyosa.text = "芝 " + freeHandy.getBaseStrength(true);
        }
        else
        {
            this.tuyosa.text = "ダ " + freeHandy.getBaseStrength(false);
        }

        this.Command.text = "馬情報";

        horseCardData = horseData;
    }

    public void GoHorseData()
    {
        if (horseCardData == null)
        {
            GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.BEEP);
            return;
        }

        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CHANGE);

        // HorseInformation.Start shows FocusHorseCard when no return scene is recorded, and
        // MyBestHorseList clears that scene.
        SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.FocusHorseCard = horseCardData;
        SceneChanger.ChangeScene("HorseInformation");
    }

	/// <summary>
	/// 馬リストへ
	/// </summary>
	public void GoHorseList()
    {
        GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CHANGE);
		// The row's category is passed on through NextHorseBox.
		SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.NextHorseBox = this.SetCategory;
        SceneChanger.ChangeScene("RaceHorseList");
    }
}
