/*
 * Fills a horse card's ability panel: two base-strength labels, color-coded distance and
 * running-style sprites, and a grid of ability entries cloned from the AbilityCopy template under
 * AbilityOya. The clones are kept in copyAbility and reused across calls, so a later call rewrites
 * slots from 0 onward and destroys the surplus. Both StartInitData overloads put abilities for
 * which CAbility.IsGoodAbi is true ahead of the rest, then ask Grid to reposition. The two static
 * helpers turn table values into ColorUtil colors for the card overload.
 */
using System.Collections.Generic;
using UnityEngine;

public class HorseInfoData1 : MonoBehaviour
{
    private GameObject FlickPanel;
    public UISprite AbilityTap;

    public GameObject AbilityOya;
    public GameObject AbilityCopy;

    public UILabel Turf;
    public UILabel Dirt;
    public UISprite TurfGrond;
    public UISprite DirtGrond;
    public UISprite Sprint;
    public UISprite Mail;
    public UISprite Midole;
    public UISprite Disstance;
    public UISprite FootNige;
    public UISprite FootSenko;
    public UISprite FootSashi;
    public UISprite FootOi;
    public ColorUtil SpriteColor;
    public UIGrid Grid;

    public UISprite AbilityGround;
    public GameObject NewAbilityFocusObject;

    public float abilityInfoZ;

    private UserInfo UserData;
    private GameInfo GameData;

    private UIAbility Ability;
    /// <summary>
    /// Cloned ability entries by display slot, created on first need and reused by later calls;
    /// only ten abilities with Id above -1 fit, and an eleventh would index past the array.
    /// </summary>
    private GameObject[] copyAbility = new GameObject[10];	//複製用

    void Start()
	{
	}

    /*---------------------------------------
    		ホース個別の情報を表示
   ----------------------------------------*/
    public void StartInitData( UserHorseCard CardData )
    {
		//複製用
		int copyNo = 0;

		GameData = CommonObject.Instance.GameInformation;
		UserData = CommonObject.Instance.TargetUserInfo;

		// A null card leaves every label, color and clone as it was.
		if( CardData != null ){

			FreeHandy FH = new FreeHandy( new FreeHandy.InitData(){
				userHorseCard = CardData
			});
	        Turf.text  = "" + FH.getBaseStrength( true  );
    	    Dirt.text  = "" + FH.getBaseStrength( false );

			// The indices 0 to 3 passed here select the distance ranges in the switch of
			// isCategoryTypeColor.
			SpriteColor.SetColor((int)ColorUtil.ColorPart.TURF_CLASSIC, isCategoryTypeColor( 0, (int)CardData.HorseDataTableID ));
			SpriteColor.SetColor((int)ColorUtil.ColorPart.DIRT_CLASSIC, isCategoryTypeColor( 1, (int)CardData.HorseDataTableID ));
			SpriteColor.SetColor((int)ColorUtil.ColorPart.TURF_OTHER, isCategoryTypeColor( 2, (int)CardData.HorseDataTableID ));
			SpriteColor.SetColor((int)ColorUtil.ColorPart.DIRT_OTHER, isCategoryTypeColor( 3, (int)CardData.HorseDataTableID ));

			SpriteColor.SetColor((int)ColorUtil.ColorPart.NIGE,  HorseTable.GET_FOOT_COLOR_TYPE( HorseTable.GET_NIGE( (int)CardData.HorseDataTableID ) ));
	        SpriteColor.SetColor((int)ColorUtil.ColorPart.SENHO, HorseTable.GET_FOOT_COLOR_TYPE( HorseTable.GET_SENKO( (int)CardData.HorseDataTableID ) ));
	        SpriteColor.SetColor((int)ColorUtil.ColorPart.SASHI, HorseTable.GET_FOOT_COLOR_TYPE( HorseTable.GET_SASHI( (int)CardData.HorseDataTableID ) ));
	        SpriteColor.SetColor((int)ColorUtil.ColorPart.OIKOM, HorseTable.GET_FOOT_COLOR_TYPE( HorseTable.GET_OIKOMI( (int)CardData.HorseDataTableID ) ));
			SpriteColor.SetColor((int)ColorUtil.ColorPart.FOOT_TURF, isFootTypeColor( HorseTable.GET_TURF( (int)CardData.HorseDataTableID ) ));
			SpriteColor.SetColor((int)ColorUtil.ColorPart.FOOT_DIRT, isFootTypeColor( HorseTable.GET_DIRT( (int)CardData.HorseDataTableID ) ));
            // The template is turned on before cloning so the copies made from it start active; it
            // is turned off again once all slots are filled.
            AbilityCopy.SetActive(true);

            if( CardData.AbilityList.Count > 0 ){
                //有効にする
                AbilityGround.enabled = true;
                AbilityTap.enabled = true;
            }else{
                //無効にする
                AbilityGround.enabled = false;
                AbilityTap.enabled = false;
            }
            // Walks the list from its end, so among the IsGoodAbi abilities the last one in the
            // list gets slot 0; entries with Id -1 are skipped in this pass and the next.
            for(int i = CardData.AbilityList.Count-1;i >= 0; i--)
            {
                //スポットライトの能力のみ表示
                if (CardData.AbilityList[i].Id > -1 && CAbility.IsGoodAbi((HorseTable.ABI)CardData.AbilityList[i].Id))
                {
                    // A slot's object is built only the first time that slot is needed; later
                    // calls just assign it a new ability.
                    if (copyAbility[copyNo] == null)
                    {
                        copyAbility[copyNo] = (GameObject)Instantiate(AbilityCopy, Vector3.right, Quaternion.identity);
                        // Removes the UIPanel component the copy carries over from the template;
                        // Destroy takes effect at the end of the frame.
                        Destroy(copyAbility[copyNo].GetComponent<UIPanel>());
                        // Reparenting keeps the world position given to Instantiate, so scale and
                        // local position are reset right after to put the clone at the parent's
                        // origin with z -3.
                        copyAbility[copyNo].transform.parent = AbilityOya.transform;
                        copyAbility[copyNo].transform.localScale = new Vector3(1f, 1f, 1f);
                        copyAbility[copyNo].transform.localPosition = new Vector3(0f, 0f, -3f);
                    }
                    Ability = (UIAbility)copyAbility[copyNo].GetComponent<UIAbility>();
                    Ability.SetAbilityInfoZ(abilityInfoZ);
                    Ability.SetAbilityNumber(CardData.AbilityList[i].Id);
                    HorseAbility ability = CardData.AbilityList[i];
                    // This overload shows each ability's experience against its maximum; the list
                    // overload hides it instead.
                    Ability.SetExp(ability.Exp, ability.ExpMax);
                    Ability.expRoot.transform.localPosition = new Vector3(-18f, -5f, 0);
                    copyNo++;
                }
            }
            // The second pass continues from copyNo, appending the remaining abilities after the
            // IsGoodAbi ones.
            for(int i = CardData.AbilityList.Count-1;i >= 0; i--)
            {
                //スポットライトではない能力を表示
                if (CardData.AbilityList[i].Id > -1 && !CAbility.IsGoodAbi((HorseTable.ABI)CardData.AbilityList[i].Id))
                {
                    if (copyAbility[copyNo] == null)
                    {
                        copyAbility[copyNo] = (GameObject)Instantiate(AbilityCopy, Vector3.right, Quaternion.identity);
                        Destroy(copyAbility[copyNo].GetComponent<UIPanel>());
                        copyAbility[copyNo].transform.parent = AbilityOya.transform;
                        copyAbility[copyNo].transform.localScale = new Vector3(1f, 1f, 1f);
                        copyAbility[copyNo].transform.localPosition = new Vector3(0f, 0f, -3f);
                    }
                    Ability = (UIAbility)copyAbility[copyNo].GetComponent<UIAbility>();
                    Ability.SetAbilityInfoZ(abilityInfoZ);
                    Ability.SetAbilityNumber(CardData.AbilityList[i].Id);
                    HorseAbility ability = CardData.AbilityList[i];
                    Ability.SetExp(ability.Exp, ability.ExpMax);
                    Ability.expRoot.transform.localPosition = new Vector3(-18f, -5f, 0);
                    copyNo++;
                }
            }
            //余っているレイアウトは破棄
            for(int i = copyNo; i < 10; i++)
            {
                if(copyAbility[i] != null){
                    Destroy(copyAbility[i]);
                }
            }

            // With eight or more entries shown the tap sprite is hidden, even though it was
            // enabled above for a non-empty list.
            if(copyNo >= 8)
            {
                AbilityTap.enabled = false;
            }
            AbilityCopy.SetActive(false);
			// Only the card overload turns the new-ability highlight off.
			SetNewAbilityFocus(false);
            // Asks Grid to lay its children out again now that clones were added or destroyed.
            Grid.repositionNow = true;
		}
	}

    /// <summary>
    /// Same slot filling as the card overload, for bare ability ids, with experience hidden and no
    /// strength or color updates; a null list throws on Count.
    /// </summary>
    public void StartInitData(List<int> abilityList)
    {
      
        //複製用
      
        int copyNo = 0;

       
        AbilityCopy.SetActive(true);

        if (abilityList.Count > 0)
        {
            //有効にする
            AbilityGround.enabled = true;
            AbilityTap.enabled = true;
        }
        else
        {
            //無効にする
            AbilityGround.enabled = false;
            AbilityTap.enabled = false;
        }
        for (int i = abilityList.Count - 1; i >= 0; i--)
        {
            int ability = abilityList[i];
            //スポットライトの能力のみ表示
            if (ability > -1 && CAbility.IsGoodAbi((HorseTable.ABI)ability))
            {
                if (copyAbility[copyNo] == null)
                {
                    copyAbility[copyNo] = (GameObject)Instantiate(AbilityCopy, Vector3.right, Quaternion.identity);
                    Destroy(copyAbility[copyNo].GetComponent<UIPanel>());
                    copyAbility[copyNo].transform.parent = AbilityOya.transform;
                    copyAbility[copyNo].transform.localScale = new Vector3(1f, 1f, 1f);
                    copyAbility[copyNo].transform.localPosition = new Vector3(0f, 0f, -3f);
                }
                Ability = (UIAbility)copyAbility[copyNo].GetComponent<UIAbility>();
                Ability.SetAbilityInfoZ(abilityInfoZ);
                Ability.SetAbilityNumber(ability);
                Ability.VisibleExp(false);
                copyNo++;
            }
        }
        for (int i = abilityList.Count - 1; i >= 0; i--)
        {
            var ability = abilityList[i];
            //スポットライトではない能力を表示
            if (ability > -1 && !CAbility.IsGoodAbi((HorseTable.ABI)ability))
            {
                if (copyAbility[copyNo] == null)
                {
                    copyAbility[copyNo] = (GameObject)Instantiate(AbilityCopy, Vector3.right, Quaternion.identity);
                    Destroy(copyAbility[copyNo].GetComponent<UIPanel>());
                    copyAbility[copyNo].transform.parent = AbilityOya.transform;
                    copyAbility[copyNo].transform.localScale = new Vector3(1f, 1f, 1f);
                    copyAbility[copyNo].transform.localPosition = new Vector3(0f, 0f, -3f);
                }
                Ability = (UIAbility)copyAbility[copyNo].GetComponent<UIAbility>();
                Ability.SetAbilityInfoZ(abilityInfoZ);
                Ability.SetAbilityNumber(ability);
                Ability.VisibleExp(false);
                copyNo++;
            }
        }
        //余っているレイアウトは破棄
        for (int i = copyNo; i < 10; i++)
        {
            if (copyAbility[i] != null)
            {
                Destroy(copyAbility[i]);
            }
        }

        if (copyNo >= 8)
        {
            AbilityTap.enabled = false;
        }
        AbilityCopy.SetActive(false);
        Grid.repositionNow = true;
    }

	public void SetNewAbilityFocus(bool show)
	{
		// The highlight object is optional, so an unassigned reference is ignored.
		if (NewAbilityFocusObject != null) {
			NewAbilityFocusObject.SetActive (show);
		}
	}

    void Update()
	{
		
	}

    /*--------------------------------------------------
        脚質のランクをチェックし、A(赤),B(黄),C(緑)
    ---------------------------------------------------*/
    public static ColorUtil.ColorType isFootTypeColor( int _rtype )
    {
        // Traced: 99 gives BLUE, 95 to 98 GREEN, 75 to 94 YELLOW, and anything else, including
        // values above 99 or below 75, falls to RED.
        if( _rtype == 99 ){ return ColorUtil.ColorType.BLUE;	}//SS
        if( _rtype >= 95 && _rtype <= 98 ){	return ColorUtil.ColorType.GREEN;	}//S～B-
        if( _rtype >= 75 && _rtype <= 94 ){	return ColorUtil.ColorType.YELLOW;	}//C~I-
                            return ColorUtil.ColorType.RED;	//I+~
    }

    /*--------------------------------------------------
        ターゲット距離と比較し、S～Eのランクをチェックし、A(赤),B(黄),C(緑)
    ---------------------------------------------------*/
    public static ColorUtil.ColorType isCategoryTypeColor( int _rCategory, int nHorseNo )
    {
        // For a category outside 0 to 3 both bounds stay 0.
        int nMinDistance   = 0;                 // 距離カテゴリの短距離.
        int nMaxDistance   = 0;                 // 距離カテゴリの長距離.
        int targetDistance = 0;                 // ターゲット距離.
        int htMinDistance  = 1000+HorseTable.GET_DIST_MIN( nHorseNo ) * 200;    // 最低ラインの距離.
        // The best-distance step from the table becomes a distance in 200 m steps above 1000: a
        // step of 1 gives 1000 + 200 = 1200.
        int htMaxDistance  = 1000+HorseTable.GET_DIST_BEST( nHorseNo ) * 200;   // 最長距離.

        //芝・ダート.
        switch( _rCategory ){
            case 0: nMinDistance = 1000; nMaxDistance = 1200;   break;              // 芝短距離 クラシック距離の範囲 (1000m～1200m).
            case 1: nMinDistance = 1400; nMaxDistance = 1600;   break;              // ダート短距離 クラシック距離の範囲 (1400m～1600m).
            case 2: nMinDistance = 1800; nMaxDistance = 2200;   break;              // 芝長距離 クラシック距離の範囲 (1800m～2200m).
            case 3: nMinDistance = 2400; nMaxDistance = 4000;   break;              // ダート長距離 クラシック距離の範囲 (2400m～4000m).
        }

        targetDistance = HorseTable.HorseDistFHData(_rCategory,nHorseNo);            // 損失値を取得.
        // Blue is decided before the loss value is looked at: e.g. best step 1 gives 1200, inside
        // category 0's 1000 to 1200, so category 0 is blue whatever targetDistance is.
        if( (nMinDistance <= htMaxDistance) && (htMaxDistance  <= nMaxDistance) ){//クラシックなら無条件なら青色.
            return ColorUtil.ColorType.BLUE;
        }else if( targetDistance < 0 ){         //適正距離になる場合
            if(       targetDistance >= -200 ){//損失値 -200～0の場合は最適状態.
                return ColorUtil.ColorType.GREEN;
            }else if( targetDistance >= -500 ){//損失値 -201～-500の場合は、いつもの状態.
                return ColorUtil.ColorType.YELLOW;
            }else{                              //損失値 -501以下の場合は、連続体力消費で大幅スピードダウン.
                return ColorUtil.ColorType.RED;
            }
        }else{                                  //非適正距離
            return ColorUtil.ColorType.RED;
        }
    }
}
