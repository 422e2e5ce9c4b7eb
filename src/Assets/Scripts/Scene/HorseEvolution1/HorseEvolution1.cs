/*
 * Runs the horse card evolution check screen. Start reads up to six material card IDs for the
 * focused card, matches each against the user's owned cards, and disables the confirm button when
 * the card is below max level or a material is missing. Evolution sends a menu-change request, and
 * NotifyGetResultData either shows a retry dialog or rewrites the focused card into its evolved
 * form, records a newly gained ability, hands the cards to EvolutionSceneController and saves.
 * count and MaterialData are shared between Start and the match predicates, so the order of the
 * slot loop matters.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorseEvolution1 : MonoBehaviour {
	private const int MATERIAL_CARD_MAX_SIZE = 6;	// 最大素材
	

	private GameInfo GameData;
	private UserInfo UserData;

	public UILabel text;
	public GameObject HorsePanel;

	/// <summary>
	/// Material card IDs per slot from the evolution table; -1 marks an unused slot.
	/// </summary>
	private int[] EvolutionID = new int[MATERIAL_CARD_MAX_SIZE];

	public UITexture[] MaterialTex = new UITexture[MATERIAL_CARD_MAX_SIZE];					//カード情報
	public UISprite[] MaterialCardRarity = new UISprite[MATERIAL_CARD_MAX_SIZE];			//カードのレアリティ
	public UILabel[] MaterialCardName = new UILabel[MATERIAL_CARD_MAX_SIZE];				//カード名前
	public UILabel[] MaterialLastOne = new UILabel[MATERIAL_CARD_MAX_SIZE];					//没度足りない

	public UISprite[] MaterialLastOneFlam = new UISprite[MATERIAL_CARD_MAX_SIZE];			//赤フレーム

	/// <summary>
	/// Number of non-empty material slots processed so far; during Start it also selects which
	/// EvolutionID entry MaterialCheck and MaterialReraCheck compare against.
	/// </summary>
	private int count;
	/// <summary>
	/// Number of slots for which an owned card was found; evolution is allowed only when it equals
	/// count.
	/// </summary>
	private int EvolMaterial;

	public UnityEngine.GameObject		Buttom;					//カード確定ボタン
	public UISprite BtnSpr;
	public UILabel BtnLabel;

	public GameObject HightlightObject;
	public TutorialScreen tutorialScreen;
	public BoxCollider tutorialButton;

	private HorceCardTexture SetTextuer;

	/// <summary>
	/// Owned cards already claimed as materials, in slot order; MaterialCheck rejects these so one
	/// owned card cannot fill two slots, and they are later passed to the evolution scene.
	/// </summary>
	private List<UserHorseCard> MaterialData = new List<UserHorseCard>();
	private bool LastOne;

	public RaritySpriteController[] SetAddRarity = new RaritySpriteController[MATERIAL_CARD_MAX_SIZE];	// 潜在数表示
	
	// Use this for initialization
	void Start () {
		bool MissionSet = false;
		bool checker = false;

		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		count = 0;
		this.EvolMaterial = 0;

		for(int i = 0; i < MATERIAL_CARD_MAX_SIZE; i++){
			// The key is offset from MaterialCard1 by i, so the six slots read six consecutive
			// ValueKey entries starting at MaterialCard1.
			this.EvolutionID[i] = GameData.CardEvolutionData.GetInt(GameData.FocusHorseCard.CardID, (CardEvolutionTable.ValueKey)((int)CardEvolutionTable.ValueKey.MaterialCard1 + i));
			if(this.EvolutionID[i] == -1){
				this.MaterialCardRarity[i].enabled = false;
				this.MaterialCardName[i].enabled = false;
				this.MaterialTex[i].enabled = false;
			}else{
				UserHorseCard Material = GameData.InitCardData(this.EvolutionID[i]);
				string MaterialName = HorseTable.GetHorseName(Material.HorseDataTableID);									//カード名
				this.MaterialCardName[i].text = MaterialName;
				// ListIndex holds owned cards of the same horse with at least the required rarity
				// that are neither the focused card nor already claimed; ReraCheck holds
				// same-horse cards whose rarity is too low and only selects the message below.
				List<UserHorseCard> ListIndex = UserData.CardList.FindAll((UserHorseCard mca) => { return MaterialCheck(mca);  });						//リストの抜き取り
				List<UserHorseCard> ReraCheck = UserData.CardList.FindAll((UserHorseCard mca) => { return MaterialReraCheck(mca);  });						//リストの抜き取り
				
				if(0 < ListIndex.Count){
					ListIndex.Sort((mca1, mca2) => mca1.Rera - mca2.Rera);
					// After the Level sort, index 0 is the lowest-level candidate, and that card
					// is claimed for this slot.
					ListIndex.Sort((mca1, mca2) => mca1.Level - mca2.Level);
					MaterialCardRarity[i].spriteName = "04003000" + ListIndex[0].Rera;
					MaterialTex[i] = HorceCardTexture.SetSpriteCardImage(MaterialTex[i], Material.ImageFileNo, 0, -1, -1, false);
					this.EvolMaterial++; 
					int number = 0;
					if(0 < ListIndex.Count){
						MaterialData.Add(ListIndex[0]);
					}else{
						MaterialData.Add(ListIndex[number]);
					}
				}else if(ListIndex.Count <= 0){
					if(MaterialLastOne[i] != null){
						if(0 < ReraCheck.Count){
							this.MaterialLastOne[i].text = "レア度が足りません";
							this.MaterialLastOne[i].transform.localScale = new Vector3(23, 26, 1);
							this.MaterialLastOne[i].enabled = true;
							this.MaterialLastOneFlam[i].enabled = true;
						}else{
							this.MaterialLastOne[i].text = "持っていません";
							this.MaterialLastOne[i].enabled = true;
							this.MaterialLastOneFlam[i].enabled = true;
						}
					}
					this.MaterialTex[i] = HorceCardTexture.SetSpriteCardImage(MaterialTex[i], Material.ImageFileNo, 0, -1, -1, true);
					this.MaterialCardRarity[i].spriteName = "04003000" + Material.Rera;
					this.MaterialTex[i].color = new Color(0.5f ,0.5f ,0.5f);
				}

				// 潜在数表示
				if (SetAddRarity[i] != null) {
					int maxRarity = GameData.CardProfileData.GetInt( Material.CardID, CardProfileTable.ValueIntKey.MaxRarity);
					SetAddRarity[i].SetRarity( Material.Rera, maxRarity);
				}

				
				// count advances only for non-empty slots, after the predicates above have read
				// EvolutionID[count].
				this.count ++;
			}
		}

		this.HorsePanel.gameObject.GetComponent<HorseInfoPanel>().DrawHorseInfoPanel_Init(GameData.FocusHorseCard);

		// Level gate: evolution needs the focused card at exactly its MaxLevel.
		if(GameData.FocusHorseCard.Level != GameData.FocusHorseCard.MaxLevel){
			checker = true;
			this.text.text = "レベルが足りないため、進化できません";
		}

		// This check runs after the level check, so when both fail the missing-card message
		// replaces the level message.
		if(EvolMaterial != this.count)
		{
			checker = true;
			this.text.text = "必要なカードが足りないため、進化できません";
		}

		if(MissionSet)
		{
			checker = true;
			this.text.text = "必要なカードが保護されているため、進化できません";
		}

		// Any failed check greys the button and disables its collider, so the confirm button
		// cannot be pressed.
		if(checker)
		{
			this.text.color = new Color(0.88f ,0.41f ,0.41f);
			this.BtnLabel.text = "不可";
			this.Buttom.collider.enabled = false;
			this.BtnSpr.spriteName = "030010027";
			this.BtnSpr.color = new Color(0.5f ,0.5f ,0.5f);
		}

		//チュートリアル機能
		if(!TutorialController.CheckTutorialComplete() && TutorialController.CheckTutorialProgression(TutorialController.HORSE_EVOLUTION_1)) {
			this.TutorialAnnounce(TutorialController.HORSE_EVOLUTION_1);
		}

		#region Debug
		if(Debug.isDebugBuild) {
			if(Debug.isDebugBuild){
				// In debug builds only, a missing material opens a dialog that grants the cards
				// and reloads this scene, so Start runs the matching again.
				if(this.EvolMaterial != this.count){
					CommonDialogController.DialogOption DebugOption = new CommonDialogController.DialogOption();

					var TestButton2 = new List<CommonDialogController.DialogButtonOption>();
					var TestButton = new CommonDialogController.DialogButtonOption();

					TestButton.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NEGATIVE;
					TestButton.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>{
						
						this.DebugButtom();
						
						target.Close();
						SceneChanger.ChangeScene(Application.loadedLevelName);             //再度更新できるように

						return false;
					};
					TestButton.Text = "はい";
					TestButton2.Add(TestButton);

					
					var TestButton3 = new CommonDialogController.DialogButtonOption();
					
					TestButton3.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
					TestButton3.Text = "いいえ";
					TestButton3.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>{
						target.Close();

						return false;
					};
					TestButton2.Add(TestButton3);
					DebugOption.ButtonOptionList = TestButton2;
					CommonObject.OpenCommonDialog("[EEA01B]【チェック用】[-]", "進化に必要なカードを強制的に取得させます。よろしいですか？", DebugOption);
				}
			}
		}
		#endregion Debug
	}


	#region 
	/// <summary>
	/// Adds a fresh copy of each non-empty slot's material card to the user's list and saves it;
	/// count is reset and recounted the same way Start counts slots.
	/// </summary>
	void DebugButtom(){
		this.count = 0;
		for(int i = 0; i < MATERIAL_CARD_MAX_SIZE; i++){
			if(this.EvolutionID[i] != -1){
				this.count++;
				this.UserData.SetCardData(this.GameData.InitCardData(this.EvolutionID[i]));
			}
		}
		this.UserData.SaveCardList();
	}
	#endregion

	// Update is called once per frame
	void Update () {
	
	}

	bool MaterialCheck(UserHorseCard Data){
		// Predicate for FindAll: matches owned cards of the material's horse whose rarity is at
		// least the material's, excluding the focused card and any card in MaterialData. Example:
		// a material of rarity 3 accepts owned rarity 3 or 4 but not 2.
		UserHorseCard Material = GameData.InitCardData(this.EvolutionID[count]);
		if(Material.HorseDataTableID == Data.HorseDataTableID) {
			if(GameData.FocusHorseCard.CardListID == Data.CardListID){
				return false;
			}

			// 詮索リストに入っていればfalseにする
			for( int cnt = 0 ; cnt < this.MaterialData.Count ; cnt ++ ) {
				if( Data.CardListID == this.MaterialData[ cnt ].CardListID ) {
					return false;
				}
			}

			if(Material.Rera > Data.Rera){
				return false;
			}else{
				return true;
			}
		}
		return false;
	}

	bool MaterialReraCheck(UserHorseCard Data){
		// Used only to choose the message: true for same-horse cards whose rarity is below the
		// material's, whether or not they are claimed or focused.
		UserHorseCard Material = GameData.InitCardData(this.EvolutionID[count]);
		if(Material.HorseDataTableID == Data.HorseDataTableID) {
			if(Material.Rera > Data.Rera){
				return true;
			}else{
				return false;
			}
		}
		return false;
	}

	void ChangeHorce(){
	}

	void Evolution()
	{
		// Rechecks that every non-empty slot found a card before contacting the server; the level
		// is not rechecked here.
		if(this.EvolMaterial == this.count)
		{
			this.NextSceneChanger();
		}
	}

	// 次のシーンに移行
	void NextSceneChanger() {
		// 送信
		this.connectorStartData();
	}

	// 戻る
	void BackPage()
	{
		SceneChanger.ChangeScene("HorseInformation");
	}

	/// <summary>
	/// チュートリアル説明
	/// </summary>
	/// <param name="tutorial_key">チュートリアルキー</param>
	void TutorialAnnounce(int tutorial_key) {
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

		CommonDialogController.DialogButtonOption ButtonPreference = new CommonDialogController.DialogButtonOption();
		ButtonPreference.Text = "閉じる";
		ButtonPreference.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;

		ButtonPreference.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
		{
			target.Close();

			// チュートリアル光演出
			CommonObject.CreateHightlight(this.HightlightObject,"bottom");
			this.tutorialScreen.gameObject.SetActive(true);
			this.tutorialButton.center = new Vector3(this.tutorialButton.center.x, this.tutorialButton.center.y, -21.0f);

			// 最初のチュートリアルではDBコミュニケーションは行わない
			if(tutorial_key != TutorialController.HORSE_EVOLUTION_1) {
				// チュートリアルを一つ先に進める
				this.GameData.SetTutorialProgression(tutorial_key);
			}
			return true;
		};
		option.ButtonOptionList.Add(ButtonPreference);

		CommonObject.OpenTutorialDialog(tutorial_key, 0, false, option);
	}

	/// <summary>
	/// サーバに強化メニュー最終確認
	/// </summary>
	private void connectorStartData() {
		// GameData is fetched again if Start has not set it.
		if(this.GameData == null) {
			this.GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}
		if(this.GameData != null) {
			UserRegistrationConnector connector = new UserRegistrationConnector();
			if(connector != null) {
				// ボタンを無効にする
				this.tutorialButton.enabled = false;

				// The result arrives in NotifyGetResultData, and the tutorial button stays
				// disabled until then.
				connector.SendMenuChangesStart(this.GameData, "HorseEvolution1", new UserRegistrationConnector.Notify(NotifyGetResultData));
			}
		}
	}

	/// <summary>
	/// 結果受け取り
	/// </summary>
	private void NotifyGetResultData(int result) {
		// Any non-zero result is a failure: the code is shown with an (evo) suffix, the button is
		// re-enabled when the dialog closes, and the cards are left untouched.
		if(result != 0) {
			// 失敗
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

			CommonDialogController.DialogButtonOption ButtonPreference = new CommonDialogController.DialogButtonOption();
			ButtonPreference.Text = "OK";
			ButtonPreference.OnPushButton += (CommonDialogController target, CommonDialogController.DialogButtonOption opt) =>
			{
				target.Close();
				// ボタンを有効に戻す
				this.tutorialButton.enabled = true;
				return true;
			};
			option.ButtonOptionList.Add(ButtonPreference);

			CommonObject.OpenCommonDialog("通信に失敗しました。\n通信環境の良い場所で\n再度お試し下さい。\n[Error:" + result + "(evo)]", option);
		} else {
			// 成功
			//強化前のデータ保存
			int RaritsOld = this.GameData.FocusHorseCard.Rera;
			string ImageFileNo = this.GameData.FocusHorseCard.ImageFileNo;
			int OldHeavyStrength = 0;
			int OldMaxHeavyStrength = 0;
			// Old rarity, image and strength are captured before the card is overwritten below,
			// because they are passed to SetEvolutionHorse.
			GameUtility.GetHorseStrength(this.GameData.FocusHorseCard, out OldHeavyStrength, out OldMaxHeavyStrength);
			int saveHorseId = -1;

			// CardListID is used as an index into CardList; saveHorseId stays -1 when that index
			// is out of range.
			if( 0 <= this.UserData.CardList.Count && GameData.FocusHorseCard.CardListID < this.UserData.CardList.Count ) {
				saveHorseId = this.UserData.CardList[ GameData.FocusHorseCard.CardListID ].CardID;
			}

			// ボタンを有効に戻す
			this.tutorialButton.enabled = true;

			// チュートリアルの進行をチェック
			if(TutorialController.CheckTutorialComplete() && !SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagCheck(9)) {
				SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo.MissionFlagSet(9);
			}

			//進化後ID
			int EvoltionID = this.GameData.CardEvolutionData.GetInt(this.GameData.FocusHorseCard.CardID, CardEvolutionTable.ValueKey.CardEvolutionAfterNumber);
			// The card keeps its list slot but takes the evolved CardID; its image, start level,
			// rarity, max level and next-level exp are reloaded from the profile table for that
			// ID, and its exp is reset to 0.
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].CardID = EvoltionID;			//IDで対象とるから進化後のカードを詰める
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].ImageFileNo = this.GameData.CardProfileData.GetString(this.UserData.CardList[GameData.FocusHorseCard.CardListID].CardID);
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].Level = this.GameData.CardProfileData.GetInt(this.UserData.CardList[GameData.FocusHorseCard.CardListID].CardID, CardProfileTable.ValueIntKey.StartLevel);
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].Rera = this.GameData.CardProfileData.GetInt(this.UserData.CardList[GameData.FocusHorseCard.CardListID].CardID, CardProfileTable.ValueIntKey.Rarity);
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].CurrentExp = 0;
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].NextLevelPoint = this.GameData.GetNextCardExp(this.UserData.CardList[GameData.FocusHorseCard.CardListID].Rera);
			this.UserData.CardList[GameData.FocusHorseCard.CardListID].MaxLevel = this.GameData.CardProfileData.GetInt(this.UserData.CardList[GameData.FocusHorseCard.CardListID].CardID, CardProfileTable.ValueIntKey.MaxLevel);

			// Focused card first, then the claimed materials in slot order, skipping nulls.
			List<UserHorseCard> ListCardData = new List<UserHorseCard>();
			ListCardData.Add(GameData.FocusHorseCard);
			for(int i = 0; i < MaterialData.Count; i++){
				if(MaterialData[i] != null){
					ListCardData.Add(MaterialData[i]);
				}
			}
			
			
			// 配合の再取得
			for( int cnt = 0 ; cnt < this.UserData.CardList.Count ; cnt ++ ) {
				// Every owned card is passed back through UmaListSet after the change.
				this.UserData.CardList[ cnt ] = this.UserData.UmaListSet( this.UserData.CardList[ cnt ] );
			}
			
			// ベストカードされていたのでベストカードのみ入れ替えて更新
			for( int cnt = 0 ; cnt < 7 ; cnt ++ ) {
				if( this.UserData.BestCardList[ cnt ] != null && this.UserData.BestCardList[ cnt ].CardListID == this.UserData.CardList[ this.GameData.FocusHorseCard.CardListID ].CardListID ) {
					this.UserData.MyBestCardSet( this.UserData.CardList[ this.GameData.FocusHorseCard.CardListID ], cnt );
				}
			}

			// Ability lists come from fresh InitCardData copies of the old and new IDs, not from
			// the owned card.
			UserHorseCard oldHorseCard = this.GameData.InitCardData(saveHorseId);		// 進化前ホースID
			UserHorseCard newHorseCard = this.GameData.InitCardData(EvoltionID);		// 進化後ホースID
			HorseAbility addAbilityData = null;	// 増えた能力
			
			// 増えた固有スキルのチェック
			foreach(HorseAbility newData in newHorseCard.AbilityList) {
				bool addCheck = false;
				foreach(HorseAbility oldData in oldHorseCard.AbilityList) {
					if(newData.Id == oldData.Id) {
						addCheck = true;
						break;
					}
				}
				
				// 無い能力が見つかった
				if(addCheck == false) {
					addAbilityData = newData;
					break;
				}
			}
			if(addAbilityData != null) {
				// 増えた能力を発見
				GameData.NewAbility = true;
				// ユーザー管理する馬カードに能力追加
				this.UserData.CardList[ this.GameData.FocusHorseCard.CardListID ].AddAbility( addAbilityData.Id );
			}
			
			// 進化演出データ設定
			EvolutionSceneController.SetTargetHorses( ListCardData );
			EvolutionSceneController.SetEvolutionHorse( newHorseCard, ImageFileNo, RaritsOld, OldHeavyStrength, OldMaxHeavyStrength, addAbilityData );

			// Saved after all the changes above, so the stored card includes the evolved values
			// and any added ability.
			this.UserData.SaveCard();	// 馬カードの保存

			// チュートリアルの進行をチェック
			if(TutorialController.CheckTutorialComplete()) {
				UserRegistrationConnector connector = new UserRegistrationConnector();
				if(connector != null) {
					connector.SendUserBestHorseStart(this.UserData, GameData, new UserRegistrationConnector.Notify(NotifyResult));
				}
			} else {
				TutorialController.SetTutorialCompletion(TutorialController.HORSE_EVOLUTION_1);
				SceneChanger.ChangeScene("Evolution3DScene");
			}
		}
	}
	/// <summary>
	/// Moves on to the evolution scene whatever result the best-horse request returned.
	/// </summary>
	private void NotifyResult(int result) {
		// 強制進行
		SceneChanger.ChangeScene("Evolution3DScene");
	}
}
