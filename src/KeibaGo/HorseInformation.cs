/*
 * Runs the card detail screen. Start picks the card to show: FocusHorseCard when no return scene
 * is recorded, CardCheckInfo otherwise. It then refreshes that card's level from its experience
 * unless the card came from friend data, fills the info panel and ability tabs, and starts any
 * pending tutorial stage. The card menu dialog leads either to strengthening or to NextEvol, which
 * checks race entry and the evolution table before opening the evolution scene. HomeBack goes to
 * the recorded return scene and clears it. TutorialAnnounce pages through tutorial text, sharing
 * NextTutorialProgression and tutorialType with the menu dialog.
 */
using UnityEngine;


public class HorseInformation : MonoBehaviour
{
    public GameObject colliderObj;
	public TabPageController tabPageController;

	public HorseInfoPanel HorsePanel;
	/// <summary>
	/// Set in Start when the player's own card has reached its MaxLevel.
	/// </summary>
	bool StrEvol;
    public GameObject StrEvolbuttom,GetExpData;
    public UILabel GetExpLavel;
    public GameObject GetExpDataForExtra;
    public UILabel GetExpLabelForExtra;

    private readonly string DIALOG_LIMITTED_EVOLUTION = "進化上限に達しています。\nこれ以上進化できません";
    private readonly string DIALOG_CANTJOIN_ON_RACE = "このカードは現在レースに\n参加中のカードのため\n進化は行えません";
    private readonly string FORMAT_EARNEXP = "獲得経験値\n+{0}";
	/// <summary>
	/// Only placeholder {1} appears, so StrengtheningData's string.Format shows the extra-table
	/// rate here and not the experience value.
	/// </summary>
	private readonly string FORMAT_EARNEXP_WITHEXTRA = "獲得経験値\nx{1}";
    private UserInfo UserData;
	private GameInfo GameData;
	/// <summary>
	/// The card this screen shows, chosen once in Start and used by every later handler.
	/// </summary>
	private UserHorseCard CardData;

    public GameObject[] HightlightObject;
	public TutorialScreen tutorialScreen;
	public BoxCollider bottum;
	public BoxCollider CardMenuBottum;
	public UISprite Mask;	
	/// <summary>
	/// 0 outside the menu tutorials; 1 during the strengthening stage, where only the strengthen
	/// button works; 2 during the evolution stage, where only the evolve button works.
	/// DrawNextDialod reads it.
	/// </summary>
	int tutorialType;
	/// <summary>
	/// True when the card came from CardCheckInfo instead of FocusHorseCard.
	/// </summary>
	bool checktype;
	/// <summary>
	/// Zero-based page index within the current tutorial key. TutorialAnnounce asks for page index
	/// + 1 to find out whether another page follows.
	/// </summary>
	int NextTutorialProgression = 0;

	// Use this for initialization
	void Start ()
	{
		// ユーザ情報は、ゲーム情報を参考に振り分ける。
		this.UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		this.GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

        this.checktype = false;
        tutorialType = 0;
		// カードデータをライバル用、マイ用と区別をつける
		if (this.GameData.SceneBackHorceinfo == string.Empty)
		{
			// An empty return scene means the screen was reached from the player's own lists, so
			// the focused own card is shown; any other return scene shows CardCheckInfo.
			this.CardData = this.GameData.FocusHorseCard;
			this.checktype = false;
		}
        else if (GameData.SceneBackHorceinfo == string.Empty && GameData.MybestScene == 1)
        {
            this.CardData = this.GameData.FocusHorseCard;
            this.checktype = false;
        }
        else
        {
			this.CardData = this.GameData.CardCheckInfo;
			this.checktype = true;
			
        }

		// マイ馬以外は、データ更新を行わない
		if (this.GameData.SceneBackHorceinfo != "FriendData")
		{
	        // Friend cards skip this update, because it writes into UserData.CardList by
	        // CardListID.
	        this.CardDataUpdating(this.CardData);
		}

		// The card's usefulness decides whether it is treated as an Extra or Training material
		// card.
		int cardtype = this.GameData.GetCardProfileTable().GetInt(this.CardData.CardID, CardProfileTable.ValueIntKey.Usefulness);
        HorsePanel.DrawHorseInfoPanel_Init(this.CardData);
		
        // パネルボタンの切り替え
		if (this.GameData.NextHorseBox != 7)
        {
			// Reached only when NextHorseBox is not 7; otherwise the menu button and experience
			// display are left as they are.
			this.StrEvol = false;
			// Material cards lose the menu button and show the experience they give when used.
			if (cardtype == CardProfileTable.Usefulness_Extra || cardtype == CardProfileTable.Usefulness_Training)
    		{
				this.StrEvolbuttom.SetActive(false);
				this.StrengtheningData(CardData);
			}
			else if (GameData.SceneBackHorceinfo == string.Empty)
			{
				if (this.CardData.Level == this.CardData.MaxLevel)
				{
					this.StrEvol = true;
				}
			}
			else
			{
				if(checktype)
					{
					this.StrEvolbuttom.SetActive(false);
					}
				// Other cards show their experience only when the screen returns to
				// Strengthening2.
				if(GameData.SceneBackHorceinfo == Strengthening2.SceneName)
				{
					this.StrengtheningData(this.CardData);
				}
			}
        }

        // 所持枠MAX状態からカード詳細画面へ来た場合、カード削除に進むように表示を出す
		if (this.GameData.CardSizeOver == 1)
        {
            this.colliderObj.SetActive(true);
        }

		// アビリティ初期化（非表示）
		tabPageController.SetupPage();
		// カードデータ設定し表示
		tabPageController.UpdatePage(CardData);

		// スキルアビリティ
		if (this.GameData.NewAbility)
		{
			if (tabPageController != null)
			{
				tabPageController.SetNewAbilityFocus(true);
			}
			// Clearing the flag keeps the new-ability focus from repeating on a later visit.
			this.GameData.NewAbility = false;
		}

		
		// Extra and Training cards also get the experience text switched on in the panel.
		switch (cardtype)
		{
		case CardProfileTable.Usefulness_Extra:
		case CardProfileTable.Usefulness_Training:
			HorsePanel.ExpTextEnabledSet();			
			break;
		}

		// Tutorial stages are checked in order and only the first match runs. The evolution and
		// data stages first record an earlier section progress and save it, then announce. Every
		// announcing stage resets the page index to 0 and disables the bottom collider.
		if (TutorialController.CheckTutorialComplete() == false)
		{
			if(TutorialController.CheckTutorialProgression(TutorialController.HISTORY_RACE_LIST_1) && this.checktype)
			{
				this.colliderObj.SetActive(true);

			}else
			if(TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_1))
			{				
				this.colliderObj.SetActive(true);
				this.bottum.enabled = false;
				NextTutorialProgression = 0;
				// Stage 1 makes the card menu allow only strengthening.
				tutorialType = 1;	
				this.TutorialAnnounce(TutorialController.HORSE_STRENGTH_1);
			}else		
			if(TutorialController.CheckTutorialProgression(TutorialController.HORSE_EVOLUTION_0))
			{
				TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.HORSE_STRENGTH_5);
				TutorialController.SetTutorialProgressionDB();
				
				this.colliderObj.SetActive(true);
				this.bottum.enabled = false;
				NextTutorialProgression = 0;
				// Stage 2 makes the card menu allow only evolution.
				tutorialType = 2;	
				this.TutorialAnnounce(TutorialController.HORSE_EVOLUTION_0);
			}else
				if(TutorialController.CheckTutorialProgression(TutorialController.HOSE_DATA_0))
			{
				TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.HORSE_EVOLUTION_2);
				TutorialController.SetTutorialProgressionDB();
				
				this.colliderObj.SetActive(true);
				this.bottum.enabled = false;
				// This stage leaves tutorialType at 0 and also disables the card menu collider and
				// the mask.
				this.CardMenuBottum.enabled = false;
				this.Mask.enabled = false;
				NextTutorialProgression = 0;
				this.TutorialAnnounce(TutorialController.HOSE_DATA_0);
			}
		}
	}

    void Update()
    {
		
    }

	/// <summary>
	/// 強化経験値と指定可能なステータスを表示
	/// </summary>
	void StrengtheningData(UserHorseCard CardData)
	{
		int Exp = 0;
		// どちらを活性化するか
		float addrate = 0f;
		GameObject obj = null;
        UILabel objLabel = null;
		string formatString= string.Empty;

		// cardtype stays 0 when the profile table is missing, which takes the non-Extra path
		// below.
		int cardtype = 0;
		CardProfileTable cardProfile = this.GameData.GetCardProfileTable();
		if(cardProfile != null)
		{
			cardtype = cardProfile.GetInt(CardData.CardID, CardProfileTable.ValueIntKey.Usefulness);
		}
		// Extra cards use the extra label and take their rate from CardExtraTable, or 0 if that
		// table is missing. Other cards use the plain label.
		if (cardtype == CardProfileTable.Usefulness_Extra)
		{
			obj = this.GetExpDataForExtra;
            objLabel = this.GetExpLabelForExtra;
            formatString = this.FORMAT_EARNEXP_WITHEXTRA;
			CardExtraTable cardExtra = this.GameData.GetCardExtraTable();
			if(cardExtra != null)
			{
				addrate = cardExtra.GetRate(this.CardData.CardID);
			}
		}
		else
		{
			obj = this.GetExpData;
            objLabel = this.GetExpLavel;
            formatString = this.FORMAT_EARNEXP;
		}

		obj.SetActive(true);

		// 強化に必要な経験値
		Exp = GameUtility.GetCardBaseExp(this.GameData, CardData);

        // For example, a non-Extra card with Exp 120 shows "獲得経験値\n+120", while an Extra card with
        // rate 1.5 shows "獲得経験値\nx1.5".
        objLabel.text = string.Format(formatString, Exp, addrate);

		// Extra cards hide the category and sex displays; the others show them after the category
		// is set.
		if (cardtype == CardProfileTable.Usefulness_Extra)
		{
			this.HorsePanel.SetVisibleCategory(false);
			this.HorsePanel.SetVisibleSex(false);
		}
		else
		{
			// カテゴリー適正アイコン設定
			int categorycode = HorseTable.GET_CATEGORY_TYPE((int)this.CardData.HorseDataTableID);
			// categorycode is a bit mask; the loop labels the lowest set bit among bits 0 to 6.
			// For example, a code of 6 (binary 110) gives SetTextCategory(1).
			for (int i=0; i<7; i++)
			{
				if(i == 6 && i == 5)
				{
					continue;
				}
				if(((categorycode >> i) & 1) == 1)
				{
					this.HorsePanel.SetTextCategory(i);
					break;
				}
			}
			this.HorsePanel.SetVisibleCategory(true);
			this.HorsePanel.SetVisibleSex(true);
		}
	}

	
	//--------ボタン類管理-----------
	void HomeBack()
	{

		// With no recorded return scene, MybestScene 0 goes back to the box list and any other
		// value goes back to the my-best screen.
		if (this.GameData.SceneBackHorceinfo == string.Empty)
		{
			//“ Mybest->HorseInfo：終了時 Myhest戻る
			if (this.GameData.MybestScene == 0)
			{
				SceneChanger.ChangeScene("HorseBoxList");
			}
			else
			{
				SceneChanger.ChangeScene("MyBestHorse");
			}
		}
		else
		{
			// The return scene is cleared before leaving, so the next visit to this screen takes
			// the own-card path in Start.
			string NextScene = this.GameData.SceneBackHorceinfo;
			this.GameData.SceneBackHorceinfo = string.Empty;
			SceneChanger.ChangeScene(NextScene);
		}

	}

	// 裏面の操作ボタンを表示
	void DrawNextDialod()
	{
		// Builds the card menu with strengthen, evolve and close buttons. evolButton carries the
		// strengthen text and strButton the evolve text. The tutorial stage disables one of them
		// and marks the other POSITIVE.
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

		CommonDialogController.DialogButtonOption evolButton = new CommonDialogController.DialogButtonOption();

		if(tutorialType == 2)
		{
		evolButton.ButtonDisable = true;
		}

		if(tutorialType == 1)
		{
		evolButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
		}

		evolButton.Text = "強化";
		evolButton.OnPushButton += (target, opt) =>
		{
			// The handler checks tutorialType again, so the button meant to be disabled does
			// nothing when pressed. It returns true in either case.
			if(tutorialType != 2){
			target.Close();			
			// Clearing the selection keeps an earlier choice from carrying into Strengthening1.
			this.GameData.SelectingHorseCard.Clear();
            SceneChanger.ChangeScene("Strengthening1");
			}
			return true;
		};
		option.ButtonOptionList.Add(evolButton);

		CommonDialogController.DialogButtonOption strButton = new CommonDialogController.DialogButtonOption();

		if(tutorialType == 1)
		{
		strButton.ButtonDisable = true;
		}

		if(tutorialType == 2)
		{
		strButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
		}
		
		strButton.Text = "進化";
		strButton.OnPushButton += (target, opt) =>
		{
			if(tutorialType != 1){
			target.Close();
            this.NextEvol();
			}
			return true;
		};
		option.ButtonOptionList.Add(strButton);

		CommonDialogController.DialogButtonOption closeButton = new CommonDialogController.DialogButtonOption();
		closeButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;		
		closeButton.Text = "閉じる";
		closeButton.OnPushButton += (target, opt) =>
		{
			target.Close();
			return true;
		};
		option.BottomButtonOption = closeButton;

        CommonObject.OpenCommonDialog("【カードメニュー】", string.Empty, option);


	}

	void NextEvol()
	{
        bool isDisableEvol = false;
        bool isLimit = false;
        string dialogText = string.Empty;

		// Evolution is handled only for own cards, with no return scene; for other cards the
		// method does nothing.
		if ((this.GameData.SceneBackHorceinfo == string.Empty))
		{
			// With CardSizeOver at 1 the race-entry check is skipped.
			if(GameData.CardSizeOver == 1)
			{
				isDisableEvol = false;
			}
			else {
	            // The card is blocked if its CardListID matches any card in EntryHorseCard.
	            for (int i=0; i<this.GameData.EntryHorseCard.Count; i++)
	            {
	                if(this.CardData.CardListID == this.GameData.EntryHorseCard[i].CardListID)
	                {
	                    isDisableEvol = true;
	                    break;
	                }
	            }
			}


            // 進化後カードがないなら、何らかの理由で進化ができない
            if (this.GameData.CardEvolutionData.GetInt(this.CardData.CardID, CardEvolutionTable.ValueKey.CardEvolutionAfterNumber) == -1)
            {
                // An after-number of -1 means the card has no evolved form. Both flags are set, so
                // the limit message is shown instead of the race message.
                isLimit = true;
                isDisableEvol = true;
            }


            if(!isDisableEvol)
            {
                SceneChanger.ChangeScene("HorseEvolution1");
            }

            if(isDisableEvol)
            {
                CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
                CommonDialogController.DialogButtonOption button = new CommonDialogController.DialogButtonOption();

                button.OnPushButton += (target, opt) =>
                {
                    target.Close();
                    return true;
                };

                // The limit message wins when both conditions hold.
                if(isLimit)
                {
                    dialogText = this.DIALOG_LIMITTED_EVOLUTION;
                }
                else
                {
                    dialogText = this.DIALOG_CANTJOIN_ON_RACE;
                }

                button.Text = "はい";
                option.ButtonOptionList.Add(button);
                
                CommonObject.OpenCommonDialog("警告", dialogText, option);
            }

        }


	}
	
	/// <summary>
	/// Shows a tutorial one page at a time. If page index + 1 has a title, the button reads "次へ";
	/// each press moves the index on and reopens the dialog. When no further page exists, the
	/// button becomes "閉じる" and the next press closes it. For example, with three pages: index 0
	/// opens, press to 1, press to 2, where page 3 is empty so the button turns to close. Closing
	/// highlights an object, then records the key as tutorial progression.
	/// </summary>
	void TutorialAnnounce(int tutorial_key)
   	{
		string CancelWord = "閉じる";
   		string GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, NextTutorialProgression + 1);
   		bool nextPage = false;
   		if(GetTutorialText != string.Empty)
   		{
			CancelWord = "次へ";
			nextPage = true;
   		}
   		
   		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
   		CommonDialogController.DialogButtonOption button = new CommonDialogController.DialogButtonOption();
   		button.Text = CancelWord;
   		button.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
   		button.OnPushButton += (target, opt) =>
   		{
			if(nextPage)
			{
			    NextTutorialProgression++;
				GetTutorialText = TutorialController.GetTutorialTitle(tutorial_key, NextTutorialProgression + 1);
				if(GetTutorialText == string.Empty)
				{
					// The text is changed through option, so the reopened dialog shows the new
					// label.
					option.ButtonOptionList[0].Text = "閉じる";
					nextPage = false;
				}
				SetOpenDialogText(tutorial_key, option);
			}else
			{
				target.Close();
   		        if(tutorial_key == TutorialController.HOSE_DATA_0)
   		        {
   		            CommonObject.CreateHightlight(HightlightObject[2], "top");
                    tutorialScreen.SetButtonCollide(2);
   		            if(UserData != null)
   		            {
   		                UserData.ResetWhip();
   		            }
   		        }else
                {
                    CommonObject.CreateHightlight(HightlightObject[1], "top");
                }

   		        GameData.SetTutorialProgression(tutorial_key);
					
			}
   			return true;
   		};
   		
   		option.ButtonOptionList.Add(button);
		
		SetOpenDialogText(tutorial_key, option);
   	}
	/// <summary>
	/// Opens the tutorial dialog at the current page index, reusing the same option and button.
	/// </summary>
	void SetOpenDialogText(int tutorial_key, CommonDialogController.DialogOption option)
	{
		CommonObject.OpenTutorialDialog(tutorial_key, NextTutorialProgression, false, option);
	}

	// ネット馬検索に飛ばす
    void NetKeibaAccess()
    {
        // When the horse has no link id, the method returns without any sound or dialog.
        string MoveUrl = HorseTable.GetLinkURL((int)this.CardData.HorseDataTableID);
        if (string.IsNullOrEmpty(MoveUrl) == false)
        {
            GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.DECIDE);

            CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();


            CommonDialogController.DialogButtonOption button = new CommonDialogController.DialogButtonOption();

            button.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;

            button.Text = "はい";
            button.OnPushButton += (target, opt) => {

                // On confirmation the id is appended to an external horse-detail page address and
                // opened outside the app.
                target.Close();
                //ネット競馬へ飛ばす
    			Application.OpenURL("http://pr.db.sp.netkeiba.com/?pid=horse_detail&id=" + MoveUrl + "&acc=grap");
                
                return true;
            };
            option.ButtonOptionList.Add(button);


            CommonDialogController.DialogButtonOption buttonCancel = new CommonDialogController.DialogButtonOption();

            buttonCancel.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;

            buttonCancel.Text = "いいえ";

            buttonCancel.OnPushButton += (target, opt) => {
                target.Close();
                return true;
            };

            option.ButtonOptionList.Add(buttonCancel);

            CommonObject.OpenCommonDialog("確認", "アプリを中断して\n外部サイトに接続します。\nよろしいですか？", option);
        }

    }


    // カードの表示用データを追加更新する
    private void CardDataUpdating(UserHorseCard UpDataCard)
    {
        // Updates UserData.CardList at the index CardListID, so a null card or an ID past the list
        // end leaves everything unchanged.
        if(UpDataCard == null)
        {
            return;
        }

        if(UpDataCard.CardListID >= UserData.CardList.Count)
        {
            return;
        }
        // NextLevelPoint comes from the card's rarity, and the level rises by whole multiples of
        // it. For example, with NextLevelPoint 100, CurrentExp 250 and Level 3, DivValue is 2, so
        // Level becomes 5 and CurrentExp 50. If MaxLevel were 4, the result would clamp to Level 4
        // with CurrentExp 100.
        CardProfileTable cardProfileData = this.GameData.GetCardProfileTable();

        // レベルアップ必要経験値更新
        UserData.CardList[UpDataCard.CardListID].NextLevelPoint = this.GameData.GetNextCardExp(UpDataCard.Rera);
        // 最大レベル更新
        UserData.CardList[UpDataCard.CardListID].MaxLevel = cardProfileData.GetInt(UpDataCard.CardID, CardProfileTable.ValueIntKey.MaxLevel);

        // レベルアップに必要な経験値に達しているとき
        if (UserData.CardList[UpDataCard.CardListID].NextLevelPoint <= UserData.CardList[UpDataCard.CardListID].CurrentExp)
        {
            // レベルアップ数を取得する
            int DivValue = UserData.CardList[UpDataCard.CardListID].CurrentExp / UserData.CardList[UpDataCard.CardListID].NextLevelPoint;
            // とりあえず、レベルアップ数でレベル更新をかけて
            UserData.CardList[UpDataCard.CardListID].Level += DivValue;

            // 超えた値を現在の経験値に代入してレベルを
            UserData.CardList[UpDataCard.CardListID].CurrentExp = UserData.CardList[UpDataCard.CardListID].CurrentExp - (UserData.CardList[UpDataCard.CardListID].NextLevelPoint * DivValue);

            // 最大レベルにいったら、その値以上にはならない
            if (UserData.CardList[UpDataCard.CardListID].Level >= UserData.CardList[UpDataCard.CardListID].MaxLevel)
            {
                // At the cap, the experience is set to a full NextLevelPoint and not to the
                // leftover amount.
                UserData.CardList[UpDataCard.CardListID].Level = UserData.CardList[UpDataCard.CardListID].MaxLevel;
                UserData.CardList[UpDataCard.CardListID].CurrentExp = UserData.CardList[UpDataCard.CardListID].NextLevelPoint;
            }
        }
    }

}
