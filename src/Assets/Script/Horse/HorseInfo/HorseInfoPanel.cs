/*
 * Fills one card summary panel from a UserHorseCard: portrait, frame and rarity sprites, name,
 * level, experience text and meter, sex, base strengths and a classic mark.
 * DrawHorseInfoPanel_Init sets all of these; the other public methods adjust the result
 * afterwards, hiding the experience text, reusing the Classic label for a category name, or
 * toggling the category and sex labels.
 */
using UnityEngine;

public class HorseInfoPanel : MonoBehaviour
{
    //ホース画像
    public UITexture HorseTexture;

    //ホースのレアリティ画像
    public UISprite HorseRarity;

    //ホース名前
    public UILabel HorseName;

    //ホースレベル
    public UILabel HorseLevel;

    //ホース経験値
    public UILabel HorseExp;

    //ホース経験値ラベル
    public UILabel ExpLabel;

    //性別
    public UILabel Sex;

    /// <summary>
    /// Shows the classic mark, or the category name once SetTextCategory has run.
    /// </summary>
    public UILabel Classic;

    //芝
    public UILabel Turf;

    //ダート
    public UILabel Dirt;

    //ゲージオブジェ
    public GameObject MeterObj;

    //進捗度合い
    public UIFilledSprite Meter;

    //レアリティマスコット
    public RaritySpriteController Rarity;

    //カードフレーム
    public CardFrameController CardFrame;

    //カードフレームオブジェ
    public GameObject CardFrameObj;

    // Use this for initialization
    void Start()
    {
		
    }


    public void DrawHorseInfoPanel_Init( UserHorseCard HorseData )
    {
        int maxCard, nSex;

       	if( HorseData != null )
        {
	        //ホース設定
			HorseTexture = HorceCardTexture.SetSpriteCardImage( HorseTexture, HorseData.ImageFileNo, 1 );

			//貰いポイントカードならフレームを変える
			if(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardProfileTable().GetInt(HorseData.CardID, CardProfileTable.ValueIntKey.Usefulness) != 1){
				// CardFrame is checked for null in this branch only; the branch below uses
				// CardFrame and CardFrameObj directly, so both must be assigned for cards whose
				// Usefulness is 1.
				if (CardFrame != null)
				{
                    CardFrame.SetRarity( HorseData.Rera );
				}
			}else{
				CardFrame.enabled = false;
                CardFrameObj.SetActive( false );
			}

            //最大覚醒段階を取得
            maxCard = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.CardProfileData.GetInt(HorseData.CardID, CardProfileTable.ValueIntKey.MaxRarity);
            //レアリティスプライト設定
            Rarity.SetRarity( HorseData.Rera, maxCard );

            //馬名、カード名称設定
            string HorseNameStr = HorseTable.GetHorseName(HorseData.HorseDataTableID);

            HorseName.text = HorseNameStr;

            //レベル　{0} / {1}
            HorseLevel.text = "Lv."+ HorseData.Level + "/" + HorseData.MaxLevel;

            //次のレベルアップまでの経験値　{0} / {1}
            HorseExp.text = HorseData.CurrentExp +"/" + SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetNextCardExp( HorseData.Rera);


            //性別
            nSex = HorseTable.GET_SEX( (int)HorseData.HorseDataTableID );
            if (nSex == 1)// gender female
            {
                // Sex value 1 is wrapped in an NGUI color tag, opened by [F76965] and closed by
                // [-].
                Sex.text = "[F76965]" + HorseTable.GetSexText(nSex) + "馬[-]";
            }
            else
            {
                Sex.text = HorseTable.GetSexText(nSex) + "馬";
            }

            //文章（100点）などの表記を数字に変更
        	FreeHandy FH = new FreeHandy( new FreeHandy.InitData(){
				userHorseCard = HorseData
			});

 			Turf.text = "" + FH.getBaseStrength( true  );
			Dirt.text = "" + FH.getBaseStrength( false );

            // Category 1 from the table marks the horse as classic, shown in a color tag; every
            // other value shows the cross.
            if (HorseTable.GET_DIST_CATEGORY((int)HorseData.HorseDataTableID) == 1) {
                Classic.text = "[658EF7]クラシック:○[-]";
            } else {
                Classic.text = "クラシック:×";
            }

            //ゲージ設定
			Meter.enabled = false;

            //レベルがマックスだったなら
            if( HorseData.Level == HorseData.MaxLevel )
            {
                HorseExp.text = "MAX";
                // At max level this writes into the caller's card data so the meter below fills
                // completely, e.g. NextLevelPoint 500 gives 500 / 500 = 1.
                HorseData.CurrentExp = HorseData.NextLevelPoint;
            }

            // The meter stays hidden at zero experience; otherwise it fills by CurrentExp over
            // NextLevelPoint, e.g. 30 of 120 fills a quarter.
            if (HorseData.CurrentExp > 0)
            {
                Meter.fillAmount = (float)HorseData.CurrentExp / (float)HorseData.NextLevelPoint;
                Meter.enabled = true;
            }
        }
    }

    //経験値の文章を無効にする
    public void ExpTextEnabledSet()
    {
        if (HorseExp != null)
        {
            HorseExp.enabled = false;
        }

        if (ExpLabel != null)
        {
            ExpLabel.enabled = false;
        }
    }

    //カテゴリー表示
    public void SetTextCategory( int cat )
    {
        Classic.text = "カテゴリー:" + HorseTable.GetCategoryName( cat );
        // The label's scale sets its drawn size, so category text is fixed at 23 units whatever
        // size the label had before.
        Classic.transform.localScale = new Vector3( 23.0f, 23.0f, 1.0f );
        // In category mode no sex text is shown.
        Sex.text = string.Empty;
    }

    //カテゴリーを非表示にする
    public void SetVisibleCategory(bool categoryVisible)
    {
        // Both visibility toggles ignore an unassigned label.
        if (Classic != null)
        {
            Classic.gameObject.SetActive( categoryVisible );
        }
    }
    
    //性別を非表示にする
    public void SetVisibleSex(bool sexVisible)
    {
        if (Sex != null)
        {
            Sex.gameObject.SetActive( sexVisible );
        }
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
