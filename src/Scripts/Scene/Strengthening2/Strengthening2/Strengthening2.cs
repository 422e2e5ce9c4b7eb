/*
 * Builds the scrollable card list for three modes: picking material cards for strengthening,
 * picking cards for extra strengthening, and picking cards to discard when the collection is over
 * its size limit. Start chooses the mode and filters UserData.CardList into card objects under
 * oya, storing each with cached sort keys in Duplicate. It then reapplies the remembered sort.
 * Each sort method reorders Duplicate, and CardListSort rebuilds the grid in that order; Update
 * then waits two frames before hiding far-off cards and syncing label alpha. In discard mode,
 * confirming sends a server request whose callback removes the selected cards, renumbers the rest,
 * saves and leaves the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Strengthening2 : MonoBehaviour {
    public static readonly string SceneName = "Strengthening2";

	/// <summary>
	/// Start decides this value: discard mode is chosen from GameData.CardSizeOver, and extra mode
	/// from IsNextThisSceneExtraOnly.
	/// </summary>
	protected SceneType sceneType = SceneType.CardSelectForStrengthening;

    public enum SceneType
    {
        CardSelectForStrengthening = 0,
        ExtraStrengtheningCardSelect = 1,
        CardSelectForDiscard = 2,
    }

    private UserInfo UserData;
    private GameInfo GameData;

    /// <summary>
    /// One entry per displayed card, holding the card, its spawned object and cached sort keys.
    /// Sorting reorders this list, and CardListSort makes the grid follow it.
    /// </summary>
    public List<DuplicateCardData> Duplicate { get; set; }

    /// <summary>
    /// Snapshot of the selection on entry, which BackPage copies back into
    /// GameData.SelectingHorseCard.
    /// </summary>
    private List<UserHorseCard> Maintenance = new List<UserHorseCard>(); //初期状態からの選択済戻す用
    private List<UserHorseCard> SelectCategoryList = new List<UserHorseCard>();//カテゴリー心こ用
    private List<UserHorseCard> CategoryList = new List<UserHorseCard>();//カテゴリー心こ用
    /* =Inspector添付= */
    //表示用ペア
    public UIGrid grid;
    public GameObject oya;//UIGridの子にする値
    public GameObject copy;
    public GameObject copy_throw; //捨てる画面で表示する用
    public GameObject testoya; //ソートで使う用
    //ソート用でぴよぴよ
    public TweenScale PopScale;
    //タイトル変更用
    public UILabel Title;
    //前,横判定用
    public GameObject HeaderFooterColliderObj;

	public UIPanel panel;         // Unityのスナップパネルを指定

    public UILabel CardNum;       //カード枚数の表示(捨てるとき用)
    public GameObject CardNumObj; //カード枚数の表示(捨てるとき用)

    public UISprite TypeA; //テロップ：ステータス
    public UISprite TypeB; //テロップ：耐久力やスタミナ関係

    //ソート用　　3/3追加分
    private int CardDuplicateNum; //ソートの際に必要になる数
    /// <summary>
    /// Frames counted since the last rebuild. Update does not cull or sync alpha until it reaches
    /// 2.
    /// </summary>
    private int sorttime;



    /* ソート SetActive()を切り替えるタイプにした際、ゲーム全体がカクつくため
    使ったらその都度オブジェクトの親を別の物にして非アクティブに切り替えさせ
    ソートが終わり次第　テンポ良く戻すようにしました。　負荷が増えたらごめんなさい*/

    [SerializeField]
	public GameObject NoExtraCardPanelParent = null; //空カード生成親オブジェクト
	public GameObject NoExtraCardPanelPrefab = null; //空カード

    [SerializeField]
    public GameObject HightlightObject;

	/// <summary>
	/// Static, so it keeps its value across scene loads until ChangeToStrengthening2 sets it again.
	/// </summary>
	public static bool IsNextThisSceneExtraOnly; // 固定消費ガチャから飛んできたかどうか
	private uint HorceCheckID;
    public TutorialScreen tutorialScreen;

	public static void ChangeToDiscard()
	{
		// The flag is left untouched here, because Start picks discard mode from
		// GameData.CardSizeOver before it checks the flag.
		SceneChanger.ChangeScene(SceneName);
	}

	public static void ChangeToStrengthening2(bool extra)
	{
		IsNextThisSceneExtraOnly = extra;
		SceneChanger.ChangeScene(SceneName);
	}


    /// @defgroup Strengthening2
    /// @ingroup Scene
    /// @{

	private void Start()
    {
        UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
        GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

        sorttime = 0;

        Duplicate = new List<DuplicateCardData>();
        // CardSizeOver is compared with the enum's integer values, so a value of 2 means the
        // collection is over its limit.
        if (GameData.CardSizeOver == (int)SceneType.CardSelectForDiscard)
        {
            //カード枚数が上限を超えていたら捨てるカードの選択画面を表示
            sceneType = SceneType.CardSelectForDiscard;
        }
        else if (Strengthening2.IsNextThisSceneExtraOnly)
        {
            sceneType = SceneType.ExtraStrengtheningCardSelect;
        }
        else
        {
            sceneType = SceneType.CardSelectForStrengthening;
        }

        //強化画面までチュートリアルならストック
        if (!TutorialController.CheckTutorialComplete() &&
            TutorialController.CheckTutorialProgression(
                TutorialController.HORSE_STRENGTH_3))
        {
            GameData.SelectingHorseCard.Clear();
            // During this tutorial step, the last three cards are preselected. This assumes
            // CardList holds at least three cards.
            for (int i = UserData.CardList.Count - 1; i >= UserData.CardList.Count - 3; i--)
            {
                GameData.SelectingHorseCard.Add(UserData.CardList[i]);
            }
        }

        //スキップボタンを押してから選択したカードをストック
        if (GameData.SelectingHorseCard != null)
        {
            for (int i = 0, max = GameData.SelectingHorseCard.Count; i < max; i++)
            {
                UserHorseCard Data = GameData.SelectingHorseCard[i];
                Maintenance.Add(Data);
            }
        }

        //表示用のカードの作成
        int max2 = UserData.CardList.Count;
        CardDuplicateNum = 0;
        for (int i = 0; i < max2; i++)
        {
            bool CardPrint = true;
            UserHorseCard Data = UserData.CardList[i];
            if (Data == null) continue;

            //選択したカード時を探してそれのみ表示
            for (int s = 0; s < GameData.EntryHorseCard.Count; s++)
            {
                if (GameData.EntryHorseCard[s].CardListID == Data.CardListID)
                {
                    CardPrint = false;
                }
            }
            //もし見つからなかったら表示対象
            if (CardPrint)
            {
                switch (sceneType)
                {
                    case SceneType.CardSelectForDiscard:
                        CreationCardObj(Data, sceneType);
                        break;
                    case SceneType.CardSelectForStrengthening://強化経験値対象
                        // The card being strengthened cannot be its own material, and cards with
                        // usefulness 2 or 4 are left out of normal strengthening.
                        if (Data.CardListID == GameData.FocusHorseCard.CardListID) break;
                        
						int usefulness = GameData.GetCardProfileTable().GetInt(Data.CardID, CardProfileTable.ValueIntKey.Usefulness);
                        switch (usefulness)
                        {
                        case 2:
                        case 4:
                                break;
                            default:
                                CreationCardObj(Data, sceneType);
                                break;
                        }
                        break;
                    case SceneType.ExtraStrengtheningCardSelect:
                        int card_id = Data.CardID;
                        // Extra mode lists only usefulness-4 cards that the extra table marks as
                        // targets for the focused horse and that are not expired at server time.
                        if (GameData.GetCardProfileTable().GetInt(card_id, CardProfileTable.ValueIntKey.Usefulness) != 4)
                        { // 固定消費ガチャで使えるカードだけが出てくるように
                            break;
                        }
                        CardExtraTable cet = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardExtraTable();
                        if (cet == null)
                        { // 現状、CardExtraTableが空にならないので、ここにくる通信失敗みたいな異常系を考える必要がある
                            break;
                        }
                        if (!cet.IsTarget(card_id, GameData.FocusHorseCard.HorseDataTableID))
                        { // 伸びるステータスが違う
                            break;
                        }
                        if (cet.IsExpired(card_id, GameData.BaseTime.ServerNow))
                        { // 期限切れ
                            break;
                        }
                        CreationCardObj(Data, sceneType);
                        break;
                    default:
                        Debug.LogError("not implement [sceneType]");
                        break;
                }
            }
        }
        // Spawned objects are only positioned on the grid's next reposition.
        grid.repositionNow = true;
		if (GameData.CardSizeOver == (int)SceneType.CardSelectForDiscard)
        {
            Title.text = "捨てる";
            HeaderFooterColliderObj.SetActive(true);

            //捨てる画面の時間は完全に作り直します 選択した物のストックが重複したら捨てる対象になる為
            GameData.SelectingHorseCard.Clear();

            CardNumObj.SetActive(true);
            // Shows the current card count over the limit, for example "105/100".
            CardNum.text = UserData.CardList.Count + "/" + UserData.CardListSize;
        }
        else if (GameData.CardSizeOver == (int)SceneType.ExtraStrengtheningCardSelect)
        {
            HeaderFooterColliderObj.SetActive(true);
        }

        //言語選択時にこのシーンに戻ってきたときのために、ソートを記憶する

        if (GameData.SortType != -1)
        {
            int type = GameData.SortType;

            //ソート処理に入る前に初期化しないと
            //前回のソート方法を記憶できないため。20130830
            GameData.SortType = 0;

            if (type == 1) { CardSortData1(); }
            if (type == 2) { CardSortData2(); }
            if (type == 3) { CardSortData3(); }
            if (type == 4) { CardSortData4(); }
            if (type == 5) { CardSortData5(); }
            if (type == 6) { CardSortData6(); }
            if (type == 7) { CardSortData7(); }
            if (type == 8) { CardSortData8(); }
            if (type == 9) { CardSortData9(); }
            if (type == 10) { CardSortData10(); }
            if (type == 11) { CardSortData11(); }
			// The popup toggle triggered by the replayed sort is overridden, so the popup stays
			// disabled on entry.
			PopScale.enabled = false;
        }
        else
        {
            Duplicate.Sort((mca1, mca2) => {
                // Default order puts higher UmaListCard values first.
                return mca2.card.UmaListCard - mca1.card.UmaListCard;
            });
            CardListSort();
        }

        if (!TutorialController.CheckTutorialComplete() && TutorialController.CheckTutorialProgression(
            TutorialController.HORSE_STRENGTH_3))
        {
            TutorialAnnounce(TutorialController.HORSE_STRENGTH_3);
        }
    }

	/// 追加カードがない場合に表示
	void OnEndFirstSlide(){

		/// 追加カードがない場合に表示
		if ((sceneType == Strengthening2.SceneType.ExtraStrengtheningCardSelect) &&
		    (NoExtraCardPanelPrefab != null)&&(Duplicate.Count <=0))
		{
			GameObject noEx = GameObjectUtility.Instantiate (this.NoExtraCardPanelPrefab);
			if(noEx!=null){
				noEx.transform.parent = NoExtraCardPanelParent.transform;
				noEx.transform.localPosition = new Vector3 (0, 0, 0);
				noEx.transform.localScale = Vector3.one;
			}
		}
	}


    //////////////////////////////////////////////////////////
    private class CardNumSort
    {
        public uint ID;
        public int num;
        public CardNumSort()
        {

        }
        public void SetData(uint CardID, int Cardnum)
        {
            this.ID = CardID;
            this.num = Cardnum;
        }
    }

    /// <summary>
    /// Filled by CardNumCheckAndSet with one CardNumSort per distinct horse id, largest count
    /// first.
    /// </summary>
    private List<CardNumSort> SortDataEight = new List<CardNumSort>();

    //////////////////////////////////////////////////////////
    //カード全部表示用のカード生成
    private void CreationCardObj(UserHorseCard targetCard, SceneType targetSceneType)
    {
        DuplicateCardData SetDataCard = new DuplicateCardData();

        // Discard mode uses the copy_throw prefab, and the other modes use copy.
        if (GameData.CardSizeOver != (int)SceneType.CardSelectForDiscard)
        {
            SetDataCard.DuplicateCard = (GameObject)Instantiate(copy, Vector3.right, Quaternion.identity);
        }
        else
        {
            SetDataCard.DuplicateCard = (GameObject)Instantiate(copy_throw, Vector3.right, Quaternion.identity);
        }
        SetDataCard.DuplicateCard.transform.parent = oya.transform;
        SetDataCard.DuplicateCard.transform.localScale = Vector3.one;

        CardDataReference cardDataRererence = SetDataCard.DuplicateCard.gameObject.GetComponent<CardDataReference>();

        if (cardDataRererence != null)
        {
            cardDataRererence.Set_HorseCardData(targetCard);

            switch (targetSceneType)
            {
                case SceneType.CardSelectForStrengthening:
                case SceneType.CardSelectForDiscard:
                    // Discard mode reuses the Strengthening action type; only extra mode gets
                    // StrengtheningExtra.
                    cardDataRererence.SetCardActionType(CardDataReference.CardActionType.Strengthening);
                    break;
                case SceneType.ExtraStrengtheningCardSelect:
                    cardDataRererence.SetCardActionType(CardDataReference.CardActionType.StrengtheningExtra);
                    break;
            }

            //表示順番調整用の値を格納用
            SetDataCard.card = targetCard;
            if (SetDataCard.card != null)
            {
                // Distance and turf or dirt values are read once here, so the sort comparers do
                // not recompute them for each comparison.
                SetDataCard.MinDist = cardDataRererence.GetBestDist(SetDataCard.card, 0);
                SetDataCard.MaxDist = cardDataRererence.GetBestDist(SetDataCard.card, 1);
                SetDataCard.Turf = cardDataRererence.GetFHdata(SetDataCard.card, 0);
                SetDataCard.Dart = cardDataRererence.GetFHdata(SetDataCard.card, 1);
            }
        }
        // Added even when the object has no CardDataReference; such an entry has a null card and
        // zero sort keys.
        Duplicate.Add(SetDataCard);
        CardDuplicateNum++; //ソートの際必要
    }

	private void Update(){
		//最初だけ描画に時間かかる為、"t"過ぎたら透明度を変更する
		if(sorttime>=2){
 			//カードの透明度　ここでしか変更しない。 
			for(int i = 0;i < CardDuplicateNum;i++){
			    // The first and last cards are never hidden, which keeps the grid's extent stable.
			    if(i > 0 && i < CardDuplicateNum - 1){
					    // A card is hidden when it sits more than 1000 below or 400 above the clip
					    // centre. With clipRange.y = 0, a card at y = -1200 gives 1200 and is
					    // hidden; a card at y = 500 gives -500 and is hidden; a card at y = -300
					    // gives 300 and is shown.
					    if(panel.clipRange.y - Duplicate[i].DuplicateCard.transform.localPosition.y > 1000
					    || panel.clipRange.y -  Duplicate[i].DuplicateCard.transform.localPosition.y < -400 ){
						    Duplicate[i].DuplicateCard.SetActive(false);
					    }else{
						    Duplicate[i].DuplicateCard.SetActive(true);
					    }
				    }

				    // Level and rarity follow TypeA's alpha, and number and experience follow
				    // TypeB's, so the card labels fade together with the header captions. Discard
				    // mode skips this.
				    if(Duplicate[i].DuplicateCard.activeSelf && GameData.CardSizeOver != (int)SceneType.CardSelectForDiscard){
						Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().labelLv.alpha = TypeA.alpha;
						Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().spriteRarity.alpha = TypeA.alpha;
						Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().number.alpha = TypeB.alpha;

                        if (Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().ExpData != null)
                        {
                            Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().ExpData.alpha = TypeB.alpha;
                        }
				    }
			    }
		    }else{ sorttime++; }
    }

    //次のページへ移行する際、捨てるカードの選択画面の場合は
    private void NextPage()
    {
        // Outside discard mode, the selection is already held in GameData, so only the scene
        // changes.
        if (GameData.CardSizeOver != (int)SceneType.CardSelectForDiscard)
        {
            SceneChanger.ChangeScene("Strengthening1");
        }
        else
        {
            CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();

			CommonDialogController.DialogButtonOption button1
				= new CommonDialogController.DialogButtonOption();
			button1.Text = "はい";
			button1.OnPushButton += (target, buttonOption) =>
			{
				target.Close();
				// Only "はい" starts the discard request; "いいえ" just closes the dialog.
				connectorStartData();
				return true;
			};
			opt.ButtonOptionList.Add(button1);

			CommonDialogController.DialogButtonOption button2
				= new CommonDialogController.DialogButtonOption();
			button2.Text = "いいえ";
			button2.ButtonImageType
				= CommonDialogController.DialogButtonOption.ButtonType.POSITIVE;
			button2.OnPushButton += (target, buttonOption) =>
			{
				target.Close();
				return true;
			};
			opt.ButtonOptionList.Add(button2);

			CommonObject.OpenCommonDialog("選択したカードを\n捨ててもよろしいですか？", opt);
        }
    }

    //戻る時用
    private void BackPage()
    {
        if (GameData.CardSizeOver != (int)SceneType.CardSelectForDiscard)
        {
            if (GameData.SelectingHorseCard != null)
            {
                // The selection is replaced with the entry snapshot, capped at MATERIAL_CARD_MAX +
                // 1 cards, so choices made on this screen are dropped.
                GameData.SelectingHorseCard.RemoveRange(0, GameData.SelectingHorseCard.Count);
            }

            for (int i = 0; i < Strengthening1.MATERIAL_CARD_MAX + 1; ++i)
            {
                if (Maintenance.Count > i)
                {
                    GameData.SelectingHorseCard.Add(Maintenance[i]);
                }
            }
            SceneChanger.ChangeScene("Strengthening1");
        }
        else
        {
			// Discard mode returns to BackSceneInfo when set, and otherwise to the race scene.
			if (GameData.BackSceneInfo == null) {
                SceneChanger.ChangeScene(GameData.GetRaceSceneName());
            } else {
                GameData.BackSceneInfo.ChangeScene();
            }
        }
	}

	/// ソート
	private void SortData()
	{
        //仕様追加する場合があった場合の名残
		UmaCardsort();
		// Rebuilds the grid after the category reorder, then closes the sort popup.
		CardListSort ();

        //エフェクトを消す
		PopupUnDraw ();
	}

	/// <summary>
	/// Moves cards whose CardListID appears in SelectCategoryList to the front, in that list's
	/// order, followed by cards in CategoryList. now_data advances once for each list entry,
	/// whether or not a match was found.
	/// </summary>
	private void UmaCardsort(){
		int now_data= 0;//今の参照場所を確認用
		DuplicateCardData contents = new DuplicateCardData();

		//指定されたデータを前に持ってくる
		for (int  i  = 0; i < SelectCategoryList.Count; i++) {
			for (int j = now_data; j < Duplicate.Count; j++) {
				if(Duplicate[j].card.CardListID == SelectCategoryList[i].CardListID){
					contents = Duplicate[now_data];
					Duplicate[now_data] = Duplicate[j];
					Duplicate[j] = contents;
				}
			}
			now_data++;
		}

		//指定されていないデータを後ろに持ってくる
		for (int  i  = 0; i < CategoryList.Count; i++) {
			for (int j = now_data; j < Duplicate.Count; j++) {
				if(Duplicate[j].card.CardListID == CategoryList[i].CardListID){
					contents = Duplicate[now_data];
					Duplicate[now_data] = Duplicate[j];
					Duplicate[j] = contents;
				}
			}
			now_data++;
		}
	}

	/// <summary>
	/// Setting a parent makes the transform the last sibling, so detaching every card and
	/// re-attaching it in Duplicate order leaves the children in list order for the grid.
	/// </summary>
	private void CardListSort(){
        //オブジェクトの親を変更→非アクティブ→アクティブ→戻し///
        //比較内容で
		for(int i = 0;i < CardDuplicateNum;i++){
			Duplicate[i].DuplicateCard.transform.parent = testoya.transform;
			Duplicate[i].DuplicateCard.SetActive(false);
		}
		for(int i = 0;i < CardDuplicateNum;i++){
			Duplicate[i].DuplicateCard.transform.parent = oya.transform;
			Duplicate[i].DuplicateCard.SetActive(true);
		}

        /////////////////////////////////////////////////////////////////
        sorttime = 0; //透明化の為
		grid.repositionNow = true; //grid反映
	}

	private void PopupUnDraw(){

		PopScale.enabled = true;
		// Toggle plays the sort popup's scale tween in the other direction, which closes the popup
		// after a sort is chosen.
		PopScale.Toggle ();
	}


	private void TutorialAnnounce(int tutorial_key)
    {
        CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();

		CommonDialogController.DialogButtonOption button
			= new CommonDialogController.DialogButtonOption();
		button.Text = "閉じる";
		button.ButtonImageType
			= CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		// Closing the tutorial dialog highlights HightlightObject, opens the tutorial screen and
		// records the step as reached.
		button.OnPushButton += (target, buttonOption) =>
		{
			target.Close();
			CommonObject.CreateHightlight(this.HightlightObject, "bottom");
			tutorialScreen.gameObject.SetActive(true);
			tutorialScreen.SetButtonCollide(0);

			GameData.SetTutorialProgression(tutorial_key);

			return true;
		};
		opt.ButtonOptionList.Add(button);

		CommonObject.OpenTutorialDialog(tutorial_key, 0, false, opt);
	}

	//ソート処理関係/////////////////////////////////////////////////////////
	private void CardSortData1(){//全体名前
		// Every sort below follows this pattern: choosing a new type stores it in SortType,
		// reorders and rebuilds the grid, while choosing the current type again only closes the
		// popup.
		if(GameData.SortType != 1) {
			GameData.SortType = 1;
			Duplicate.Sort((mca1, mca2) => {
				var Name1 = HorseTable.GetHorseName((uint)mca1.card.HorseDataTableID);
				var Name2 = HorseTable.GetHorseName((uint)mca2.card.HorseDataTableID);

				return String.Compare(Name1, Name2);
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData2(){//芝適性
		if(GameData.SortType != 2) {
			GameData.SortType = 2;
			Duplicate.Sort((mca1, mca2) => {
				// Higher turf value first.
				return mca2.Turf - mca1.Turf;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData3(){//ダート適正
		if(GameData.SortType != 3) {
			GameData.SortType = 3;
			Duplicate.Sort((mca1, mca2) => {
				return mca2.Dart - mca1.Dart;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData4(){//Rera判定入り　レアリテイ>Lv(ランク分け)
		if(GameData.SortType != 4) {
			GameData.SortType = 4;
			Duplicate.Sort((mca1, mca2) => {
				// Sorts by rarity, highest first, and then LevelSoet reorders by level within the
				// ranking.
				return mca2.card.Rera - mca1.card.Rera;
			});
			LevelSoet(Duplicate);
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData5(){//Lv<ランク分け
		if(GameData.SortType != 5) {
			GameData.SortType = 5;
			Duplicate.Sort((mca1, mca2) => {
				return mca2.card.Level - mca1.card.Level;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData6(){//短い
		if(GameData.SortType != 6) {
			GameData.SortType = 6;
			Duplicate.Sort((mca1, mca2) => {
				// Shortest minimum distance first, unlike the other sorts, which put the larger
				// value first.
				return mca1.MinDist - mca2.MinDist;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData7(){//長い
		if(GameData.SortType != 7) {
			GameData.SortType = 7;
			Duplicate.Sort((mca1, mca2) => {
				return mca2.MaxDist - mca1.MaxDist;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

    //カード枚数取った中に目的物があるか判定用	
	private void CardNumCheckAndSet(){
		// Counts the listed cards for each distinct HorseDataTableID. A horse id already in
		// SortDataEight is skipped, so each id is counted once.
		bool CheckLock = false;

        //まずカードリストから所有物のHorseDataTableID探す
		for(int i = 0;i < Duplicate.Count;i++){
			CheckLock = false;
			HorceCheckID = Duplicate[i].card.HorseDataTableID;
			for(int k = 0;k < SortDataEight.Count;k++){
				if(SortDataEight[k].ID == HorceCheckID){
					CheckLock = true;
					break;
				}
			}

            //なかったら新規に登録
			if(!CheckLock){
                int Cnum = 0;

                //haveCardListからIDを探す
               for(int a = 0;a < Duplicate.Count; a++){
                    if (Duplicate[a].card.HorseDataTableID == HorceCheckID)
                    {
                        Cnum++;
                    }
               }
               CardNumSort data = new CardNumSort();
               data.SetData(HorceCheckID, Cnum);//合成に使った対象のid
               SortDataEight.Add(data); //リストに格納
			}
		}

		//リストを枚数で降チェック(大きい順)///////////////////////////////////////////////
		SortDataEight.Sort((mca1, mca2) => {
			// Largest group first; for example, three cards of horse A and one of horse B give A
			// then B.
			return  mca2.num - mca1.num;
		});
		/////////////////////////
	}


	//リストの枚数をチェックする用
	private bool CardNumGet(UserHorseCard Data){

		// Compares against HorceCheckID, which holds the id last set by CardNumCheckAndSet.
		if(Data.HorseDataTableID == HorceCheckID){
			return true;
		}
		return false;
	}

	private void CardSortData8(){//枚数順

		if(GameData.SortType != 8) {
			GameData.SortType = 8;
			uint Umaid = 0;
			int  Startpos = 0;
			CardNumCheckAndSet();

            DuplicateCardData dataId;

			// Packs each horse's cards into consecutive slots, largest group first. With A×3 and
			// B×1, slots 0 to 2 receive A and slot 3 receives B. Each card is found by scanning
			// from the slot being filled and swapped into it.
			for(int i= 0;i < SortDataEight.Count;i++){
				Umaid = SortDataEight[i].ID;
                for (int j = 0; j < SortDataEight[i].num; j++)
                {
                    for (int h = j + Startpos; h < Duplicate.Count; h++)
                    {
                        if (Duplicate[h].card.HorseDataTableID == Umaid)
                        {
                            dataId = Duplicate[h];
                            Duplicate[h] = Duplicate[j + Startpos];
                            Duplicate[j + Startpos] = dataId;
                            break;
                        }
                    }
                }
				Startpos = Startpos + SortDataEight[i].num;
			}
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData9(){//取得

		if(GameData.SortType != 9) {
			GameData.SortType = 9;
			Duplicate.Sort((mca1, mca2) => {
				// Higher CardListID first.
				return mca2.card.CardListID - mca1.card.CardListID;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	private void CardSortData10(){//持っていない
		if(GameData.SortType != 10) {
			GameData.SortType = 10;
		}else{	PopupUnDraw ();	}
	}


	private void CardSortData11(){ //カテゴリー分け
		int CatgoryCheckData1 = 64;
		int CatgoryCheckData2 = 32;

		if(GameData.SortType != 11) {
			GameData.SortType = 11;
            
            //カテゴリー分け
			Duplicate.Sort((mca1, mca2) => {
                // Bits 6 and 5 of the category value are cleared before comparing, so only the
                // remaining bits decide the order. For example, 97 (64 + 32 + 1) compares as 1.
                var Grade1 = HorseTable.GET_CATEGORY_TYPE((int)mca1.card.HorseDataTableID);
                var Grade2 = HorseTable.GET_CATEGORY_TYPE((int)mca2.card.HorseDataTableID);
                var Range1 = HorseTable.GET_CATEGORY_TYPE((int)mca1.card.HorseDataTableID);
                var Range2 = HorseTable.GET_CATEGORY_TYPE((int)mca2.card.HorseDataTableID);
                if (((Range1 >> 6) & 1) == 1) { Grade1 = Grade1 - CatgoryCheckData1; }
                if (((Range1 >> 5) & 1) == 1) { Grade1 = Grade1 - CatgoryCheckData2; }
                if (((Range2 >> 6) & 1) == 1) { Grade2 = Grade2 - CatgoryCheckData1; }
                if (((Range2 >> 5) & 1) == 1) { Grade2 = Grade2 - CatgoryCheckData2; }

                return Grade1 - Grade2;
			});
			CardListSort();
			PopupUnDraw ();
		}else{	PopupUnDraw ();	}
	}

	//ランク分け時用
	private void LevelSoet(List<DuplicateCardData> ListData){
		int GetRare = 0;
		int Lv = 0;
		int letter = 0;

        DuplicateCardData SetDeta;
		for (int i = 0; i < ListData.Count; i++) {
			GetRare = ListData[i].card.Rera;
			Lv = ListData[i].card.Level;
			letter = i;
			for (int j = i; j < ListData.Count; j++) {
				if (ListData[j].card.Rera >= GetRare) {
					if (ListData[j].card.Level > Lv) {
						GetRare = ListData[j].card.Rera;
						Lv = ListData[j].card.Level;
						letter = j;
					}
				}
			}
			SetDeta = ListData[i];
			ListData[i] = ListData[letter];
			ListData[letter] = SetDeta;
		}
	}

	//通信部分/////////////////////////////////////////////
	private void connectorStartData() {
		// Sends the menu-change notice for this scene; NotifyGetResultData receives the result.
		if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null) {
			var UserRegistration = new UserRegistrationConnector ();
			if (UserRegistration != null) {
				UserRegistration.SendMenuChangesStart (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation, Strengthening2.SceneName, NotifyGetResultData);
			}
		}
	}

    //通信処理
	private void NotifyGetResultData(int result)
    {
        // A non-zero result only shows an error with its code, and the selection and the scene are
        // kept.
        if (result != 0)
        {
			CommonDialogController.DialogOption opt
				= new CommonDialogController.DialogOption();

			CommonDialogController.DialogButtonOption button
				= new CommonDialogController.DialogButtonOption();
			button.Text = "OK";
			button.OnPushButton += (target, buttonOption) => {
				target.Close();
				return true;
			};
			opt.ButtonOptionList.Add(button);

			string text = string.Join("", new string[] {
				"通信に失敗しました。\n",
				"通信環境の良い場所で\n",
				"再度お試し下さい。\n",
				"[Error:",
				result.ToString(),
				"(streng2)]"
			});
			CommonObject.OpenCommonDialog(text, opt);
        }
        else
        {
			// Sorting by CardListID and removing from the highest id down leaves the lower ids
			// untouched while earlier removals take place.
			GameData.SelectingHorseCard.Sort ((mca1, mca2) => {
				//同じ種類の時 それぞれCardListIDで比較
				return mca1.CardListID - mca2.CardListID;
			});
			for (int i = GameData.SelectingHorseCard.Count - 1; i >= 0; i--) {
                //所持リスト削除
                UserData.RemoveCardList(GameData.SelectingHorseCard[i].CardListID);
            }

			//捨てた後のカードIDを再設定
			for (int i = 0; i < UserData.CardList.Count; i++) {
				// Renumbers the remaining cards to their positions. For example, five cards 0 to 4
				// with 1 and 3 discarded become 0, 2 and 4, then 0, 1 and 2.
				UserData.CardList[i].CardListID = i;

			}
			GameData.SelectingHorseCard.Clear();

			//カードリストのステータス設定
            for (int i = 0; i < UserData.CardList.Count; i++)
            {
                // Recomputes each remaining card's list data with UmaListSet before saving.
                UserData.CardList[i] = UserData.UmaListSet(UserData.CardList[i]);
            }
            
			//捨てた後にカードを保存する
			UserData.SaveCardList();
            //サーバー通信
			var UserRegistration = new UserRegistrationConnector();
			if (UserRegistration != null) {
				// NotifyResult leaves the scene once the best-horse update returns.
				UserRegistration.SendUserBestHorseStart (UserData, GameData, NotifyResult);
			} else {
				if (GameData.BackSceneInfo == null)
                {
                    SceneChanger.ChangeScene(GameData.GetRaceSceneName());
                }
                else
                {
                    GameData.BackSceneInfo.ChangeScene();
                }
			}
		}
	}

    //捨てる際の通信がない時　ex1-5参照
    private void NotifyResult(int result)
    {
        // The result code is not checked; the scene changes whatever the server answered.
        if (GameData.BackSceneInfo == null)
        {
            SceneChanger.ChangeScene(GameData.GetRaceSceneName());
        }
        else
        {
            GameData.BackSceneInfo.ChangeScene();
        }
    }
}
/// @} //Strengthening2
