/*
 * Builds a scrollable grid of horse card objects for the current scene. It picks which of the
 * user's cards to show from the scene name and several GameInfo fields, then replays any stored
 * sort order. In Start, each card that passes the filters goes through CreatCardObject, which
 * clones the copy template under oya, counts it in CategoryCount and records it with its sort keys
 * in Duplicate. The CardSortData methods reorder Duplicate, store their key in GameData.SortType,
 * then detach and reattach the clones in Duplicate's order and flag the grid to reposition. Two
 * frames after a layout, Update hides clones far from the panel's clip centre and copies TypeA and
 * TypeB alpha onto card labels.
 */
using UnityEngine;
using System.Collections.Generic;
using KMiscUtils;

public class DrawHorseCard : MonoBehaviour {
	public UIPanel panel;
	public UIGrid grid;
	public GameObject oya;
	public GameObject copy;
	public GameObject testoya;
	public GameObject Sort;
	public UILabel protection;
	public UILabel PickUpHorse;
	public UILabel CardListNum;
	public TweenScale PopScale;
	public UILabel SubtitleLabel;
	private UserInfo UserData;
	private GameInfo GameData;
	/// <summary>
	/// Number of clones created. It rises together with each Duplicate.Add, so it equals
	/// Duplicate.Count and serves as the loop bound in Update and CardListSort.
	/// </summary>
	private int CategoryCount;
	private int CreatCount;
	/// <summary>
	/// Frames counted since the last layout. Update skips its visibility pass until this reaches 2,
	/// and CardListSort resets it to 0.
	/// </summary>
	private int sorttime;
	private List<UserHorseCard> SelectCategoryList = new List<UserHorseCard>();
	private List<UserHorseCard> CategoryList = new List<UserHorseCard>();
	/// <summary>
	/// Distinct HorseDataTableID values paired with how many entries share each, built by
	/// CardNumCheckAndSet for sort type 8.
	/// </summary>
	private List<CardNumSort> SortDataEight = new List<CardNumSort>();
	private CardDataReference Refence;
	/// <summary>
	/// Set true only when box 8 is shown with a CardListNum label; each sort that runs clears it.
	/// </summary>
	private bool checkcardList;
	/// <summary>
	/// Subtitle labels indexed by GameData.NextHorseBox. In Start, index 7 selects the card
	/// directory and index 8 the full owned card list.
	/// </summary>
	protected string[] BoxType = {
		"スプリント",
		"マイル",
		"ミドル",
		"ロング",
		"ダート",
		"ディスタフ",
		"クラシック",
		"名鑑",
		"カードリスト"
	};
	private int[] Class_Type = new int[7];

	/// <summary>
	/// One entry per created clone; its order is the display order after a sort.
	/// </summary>
	protected List<DuplicateCardData> _duplicate;
	public List<DuplicateCardData> Duplicate {
		get { return _duplicate;}
		set { _duplicate = value; }
	}

	public GameObject HightlightObject;
	public TutorialScreen tutorialScreen;
	public UISprite TypeA;
	public UISprite TypeB;
	/// <summary>
	/// Pairs a horse data table ID with the number of listed cards that share it.
	/// </summary>
	private class CardNumSort{
		public CardNumSort(){}
		public uint ID;
		public int num;
		public void SetData(uint CardID , int Cardnum){
			this.ID = CardID;
			this.num = Cardnum;
		}
	}
	private CommonTable CommonData;
	/// <summary>
	/// Scratch ID written by CardNumCheckAndSet while counting and compared by CardNumGet.
	/// </summary>
	private uint HorceCheckID;

	// Use this for initialization
	void Start () {
		checkcardList = false;
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		CommonData = GameData.LoadCommonTable();
		CategoryCount = 0;
		CreatCount = 0;
		sorttime = 0;

		// Outside MybestScene 1, the RaceHorseList scene forces box 8, so the whole card list is
		// iterated and the counter shows list size.
		if (Application.loadedLevelName == "RaceHorseList" && GameData.MybestScene == 0)
		{
			GameData.NextHorseBox = 8;
		}

		Duplicate = new List<DuplicateCardData>();
		// Box 8 shows owned count against capacity, e.g. 40 cards with size 100 reads 40/100;
		// boxes below 7 later overwrite this with the filtered count.
		if (GameData.NextHorseBox == 8 && this.CardListNum != null)
		{
			checkcardList = true;
			CardListNum.text = UserData.CardList.Count + "/" + UserData.CardListSize;
		}

		if (this.SubtitleLabel != null)
		{
			if (Application.loadedLevelName == "RaceHorseList")
			{
				if (GameData.MybestScene == 1)
				{
					SubtitleLabel.text = this.BoxType[GameData.NextHorseBox];
				}
				else
				{
					SubtitleLabel.text = "馬リスト";
				}
			}
			else
			{
				SubtitleLabel.text = this.BoxType[GameData.NextHorseBox];
			}
		}
		else
		{
			// Without an assigned SubtitleLabel, the scene must contain an object named ClassLabel
			// with a UILabel in its children.
			UILabel subTitleLabel = GameObject.Find("ClassLabel").GetComponentInChildren<UILabel>();
			if (Application.loadedLevelName == "RaceHorseList")
			{
				subTitleLabel.text = "馬リスト";
			}
			else
			{
				subTitleLabel.text = this.BoxType[GameData.NextHorseBox];
			}
		}

		// Box 7 iterates the card directory and creates every entry with no filtering. Any other
		// box iterates the owned card list, and each continue below drops that card from the grid.
		for (int i = 0; i < (GameData.NextHorseBox == 7 ? UserData.CardDirectory.Count : UserData.CardList.Count); ++i)
		{
			if (GameData.NextHorseBox == 7)
			{
				CreatCardObject(null, UserData.CardDirectory[i], false);
			}
			else
			{
				if (Application.loadedLevelName == "RaceHorseList")
				{
					// Scene check 6 outside MybestScene 1 keeps only cards whose Usefulness value
					// is 3.
					if (GameData.GetSceneCheck() == 6 && GameData.MybestScene == 0)
					{
						if (GameData.GetCardProfileTable().GetInt(UserData.CardList[i].CardID, CardProfileTable.ValueIntKey.Usefulness) != 3)
						{
							continue;
						}
					}
					else
					{
						// Otherwise a card needs Usefulness 0 and a nonzero UmaListCard. It then
						// needs the current box's category under MybestScene 1, or else must pass
						// the race restrictions when the scene check is nonzero.
						if (GameData.GetCardProfileTable().GetInt(UserData.CardList[i].CardID, CardProfileTable.ValueIntKey.Usefulness) != 0)
						{
							continue;
						}
						else if (UserData.CardList[i].UmaListCard == 0)
						{
							continue;
						}
						else if (GameData.MybestScene == 1)
						{
							if (!CheckCategory(i))
							{
								continue;
							}
						}
						else
						{
							if (GameData.GetSceneCheck() != 0)
							{
								// Scene check 3 adds the dream category test before the race
								// restriction test.
								if (GameData.GetSceneCheck() == 3 && !CheckDreamCategory(i))
								{
									continue;
								}
								// CheckRaceData returns true when the card breaks a condition of
								// the race selected by CheckCardRaceData.
								if (CheckRaceData(UserData.CardList[i]))
								{
									continue;
								}
							}
						}
					}
				}
				// HorseBoxList with a category box (anything but 8) applies the same Usefulness,
				// UmaListCard and category filter.
				if (Application.loadedLevelName == "HorseBoxList" && GameData.NextHorseBox != 8)
				{
					if (GameData.GetCardProfileTable().GetInt(UserData.CardList[i].CardID, CardProfileTable.ValueIntKey.Usefulness) != 0)
					{
						continue;
					}
					else if (UserData.CardList[i].UmaListCard == 0)
					{
						continue;
					}
					else if (!CheckCategory(i))
					{
						continue;
					}
				}
				// In the Strengthening2 scene with CardSizeOver equal to 1, cards already in
				// EntryHorseCard (matched by CardListID) are left out of the grid.
				bool isForceSeinenSide = false;
				if (Application.loadedLevelName == Strengthening2.SceneName && GameData.CardSizeOver == 1)
				{
					for (int index = 0; index < GameData.EntryHorseCard.Count; index++ )
					{
						if (GameData.EntryHorseCard[index].CardListID == UserData.CardList[i].CardListID)
						{
							isForceSeinenSide = true;
							break;
						}
					}
				}
				if (!isForceSeinenSide)
				{
					CreatCardObject(UserData.CardList[i], null, false);
				}
			}
		}
		// For category boxes the counter shows only how many clones passed the filters.
		if (this.CardListNum != null && GameData.NextHorseBox < 7)
		{
			CardListNum.text = "" + CategoryCount;
		}
		grid.repositionNow = true;
		
		// SortType -1 means no sort is replayed. SortType is zeroed first because each
		// CardSortData method skips sorting when SortType already equals its own number.
		if (GameData.SortType != -1 && GameData.NextHorseBox != 7)
		{
			int sorttype;
			sorttype = GameData.SortType;
			checkcardList = false;
			GameData.SortType = 0;
			
			if (sorttype == 1)
				CardSortData1();
			if (sorttype == 2)
				CardSortData2();
			if (sorttype == 3)
				CardSortData3();
			if (sorttype == 4)
				CardSortData4();
			if (sorttype == 5)
				CardSortData5();
			if (sorttype == 6)
				CardSortData6();
			if (sorttype == 7)
				CardSortData7();
			if (sorttype == 8)
				CardSortData8();
			if (sorttype == 9)
				CardSortData9();
			if (sorttype == 10)
				CardSortData10();
			if (sorttype == 11)
				CardSortData11();
			
			// The replayed sort toggles PopScale through PopupUnDraw; disabling it here stops that
			// tween at scene start.
			PopScale.enabled = false;
		}

		// Shows the HORSE_STRENGTH_0_2 tutorial dialog when that progression check passes, the
		// HORSE_STRENGTH_0 check fails and a tutorial card is set.
		if(!TutorialController.CheckTutorialComplete()){
			if(!TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_0) && TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_0_2) && GameData.TutorialHorseCard != null){
				TutorialAnnounce(TutorialController.HORSE_STRENGTH_0_2);
				Debug.Log(GameData.TutorialHorseCard.CardID);
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Cards other than the first and last are hidden when their local y is more than 1000
		// below or more than 400 above panel.clipRange.y. E.g. with clip y 0, a card at y -1200
		// gives 0 - (-1200) = 1200 > 1000, so it is deactivated.
		if (sorttime >= 2)
		{
			for(int i=0;i<CategoryCount;i++)
			{
				if(i>0 && i<CategoryCount-1)
				{
					if(panel.clipRange.y-Duplicate[i].DuplicateCard.transform.localPosition.y>1000 || panel.clipRange.y-Duplicate[i].DuplicateCard.transform.localPosition.y<-400)
					{
						Duplicate[i].DuplicateCard.SetActive(false);
					}
					else
					{
						Duplicate[i].DuplicateCard.SetActive(true);
					}
				}

				// In HorseBoxList, each visible card's level and rarity take TypeA's alpha, and
				// its number, experience and enabled candidacy labels take TypeB's. Whatever
				// changes those sprites' alpha therefore drives the cards too.
				if(Duplicate[i].DuplicateCard.activeSelf && Application.loadedLevelName == "HorseBoxList"){
					Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().labelLv.alpha = TypeA.alpha;
					Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().spriteRarity.alpha = TypeA.alpha;
					Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().number.alpha = TypeB.alpha;
					if(Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().ExpData != null){
						Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().ExpData.alpha = TypeB.alpha;
					}
					if(Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().Candidacy != null && Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().Candidacy.enabled){
						Duplicate[i].DuplicateCard.gameObject.GetComponent<CardDataReference>().Candidacy.alpha = TypeB.alpha;
					}
				}
			}
		}
		else
		{
			sorttime++;
		}
	}

	/// <summary>
	/// Creates one grid entry from either an owned card (Data) or a directory entry (Directory),
	/// with the other argument null. CategoryCount is incremented first, so the index passed to
	/// Set_HorseCardData starts at 1. Distance and turf/dirt sort keys are filled only for owned
	/// cards.
	/// </summary>
	private void CreatCardObject(UserHorseCard Data, HorseCardBase Directory, bool check)
	{
		CategoryCount++;

		DuplicateCardData _datas = new DuplicateCardData();
		_datas.DuplicateCard = (GameObject)Instantiate(copy, Vector3.right, Quaternion.identity);
		_datas.DuplicateCard.transform.parent = oya.transform;
		_datas.DuplicateCard.transform.localScale = new Vector3(1f,1f,1f);

		Refence = _datas.DuplicateCard.gameObject.GetComponent<CardDataReference>();
		Refence.Set_HorseCardData(Data, Directory, check, CategoryCount);
		Refence.SetCardActionType(CardDataReference.CardActionType.DrawHorse);

		if (Data != null)
		{
			_datas.MinDist = Refence.GetBestDist(Data, 0);
			_datas.MaxDist = Refence.GetBestDist(Data, 1);
			_datas.Turf = Refence.GetFHdata (Data, 0);
			_datas.Dart = Refence.GetFHdata(Data , 1);
		}

		_datas.card = Data;
		_datas.Directory = Directory;

		Duplicate.Add(_datas);

		// During the HORSE_STRENGTH_1 tutorial step in HorseBoxList, the tutorial card's clone
		// gets a highlight on its Background child. Its collider centre is moved to z -21, and the
		// tutorial screen is shown.
		if(!TutorialController.CheckTutorialComplete() && TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_1) && Application.loadedLevelName == "HorseBoxList" && GameData.TutorialHorseCard != null && Data != null && GameData.TutorialHorseCard.CardListID == Data.CardListID){
			CommonObject.CreateHightlight(Duplicate[Duplicate.Count-1].DuplicateCard.transform.Find("Background").gameObject ,"bottom");
			Duplicate[Duplicate.Count-1].DuplicateCard.GetComponent<BoxCollider>().center = new Vector3(Duplicate[Duplicate.Count-1].DuplicateCard.GetComponent<BoxCollider>().center.x , Duplicate[Duplicate.Count-1].DuplicateCard.GetComponent<BoxCollider>().center.y , -21f);
			tutorialScreen.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Tests bit NextHorseBox of the horse's category mask, e.g. box 2 with mask 5 (0b101) gives (5
	/// &gt;&gt; 2) &amp; 1 = 1, a match. Failing that, users at or above the SubCategoryUserLv
	/// level also match on the horse's sub category.
	/// </summary>
	private bool CheckCategory(int ListId)
	{
		bool result = false;

		int CategoryType = HorseTable.GET_CATEGORY_TYPE((int)UserData.CardList[ListId].HorseDataTableID);

		if ((CategoryType >> GameData.NextHorseBox & 1) == 1)
		{
			result = true;
		}
		else
		{
			if (UserData.Level >= CommonData.GetInt(CommonTable.ValueKey.SubCategoryUserLv) &&
				HorseTable.GET_CATEGORY_TYPE_SUB(GameData.NextHorseBox, (int)UserData.CardList[ListId].HorseDataTableID))
			{
				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// With seven races, MyHorseInRace picks the bit through the Categorys table (e.g. race index 2
	/// tests bit 3), with no sub category fallback. Otherwise the bit is
	/// UserData.DreamStepCategory, with the same level-gated sub category fallback as
	/// CheckCategory.
	/// </summary>
	private bool CheckDreamCategory(int ListId)
	{
		bool result = false;

		if (GameData.GetRaceMaxCount() == 7)
		{
			int[] Categorys = { 0, 2, 3, 6, 4, 5, 1 };
			int CategoryType = HorseTable.GET_CATEGORY_TYPE((int)UserData.CardList[ListId].HorseDataTableID);
			if ((CategoryType >> Categorys[GameData.MyHorseInRace] & 1) == 1)
			{
				result = true;
			}
		}
		else
		{
			int CategoryType = HorseTable.GET_CATEGORY_TYPE((int)UserData.CardList[ListId].HorseDataTableID);
			if ((CategoryType >> UserData.DreamStepCategory & 1) == 1)
			{
				result = true;
			}
			else
			{
				if (UserData.Level >= CommonData.GetInt(CommonTable.ValueKey.SubCategoryUserLv) &&
					HorseTable.GET_CATEGORY_TYPE_SUB(UserData.DreamStepCategory, (int)UserData.CardList[ListId].HorseDataTableID))
				{
					result = true;
				}
			}
		}

		return result;
	}

	public void PopupDraw()
	{
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.CHANGE);
		SceneChanger.ChangeScene("HorseInformation");
	}

	private void SortData()
	{
		CardListSort();
		PopupUnDraw();
	}

	/// <summary>
	/// Moves every clone under testoya and then back under oya in Duplicate's order, deactivating
	/// and reactivating each one. It then resets sorttime so Update waits two frames again, and
	/// flags the grid to reposition.
	/// </summary>
	private void CardListSort()
	{
		for (int i = 0; i < CategoryCount; ++i)
		{
			Duplicate[i].DuplicateCard.transform.parent = testoya.transform;
			Duplicate[i].DuplicateCard.SetActive(false);
		}

		
		for (int i = 0; i < CategoryCount; ++i)
		{
			Duplicate[i].DuplicateCard.transform.parent = oya.transform;			
			Duplicate[i].DuplicateCard.SetActive(true);
		}
		
		sorttime = 0;
		
		grid.repositionNow = true;
	}
	
	private void PopupUnDraw()
	{
		PopScale.enabled = true;
		PopScale.Toggle();
	}

	/// <summary>
	/// Returns true when the card fails a race condition and must be hidden. Checks run in order:
	/// category, sex, foot, ability; the first that sets result true returns at once. GetSceneCheck
	/// picks the settings table: 3 dream, 2 team, 1 and 5 title; any other value leaves all four
	/// conditions at 0.
	/// </summary>
	private bool CheckRaceData(UserHorseCard Data)
	{
		bool result = false;
	
		int _sex = 0;
		int _foot = 0;
		int _ability = 0;
		int _category = 0;

		int horseSex = HorseTable.GET_SEX((int)Data.HorseDataTableID);
		int horseFootType = isFootType(HorseTable.GET_FOOT((int)Data.HorseDataTableID));

		if (GameData.GetSceneCheck() == 3)
		{
			_sex = GameData.DreamData.DreamSettings.GetInt(GameData.CheckCardRaceData, DreamSettingsTable.ValueIntKey.Sex);
			_foot = GameData.DreamData.DreamSettings.GetInt(GameData.CheckCardRaceData, DreamSettingsTable.ValueIntKey.Foot);
			_ability = GameData.DreamData.DreamSettings.GetInt(GameData.CheckCardRaceData, DreamSettingsTable.ValueIntKey.Ability);
			_category = GameData.DreamData.DreamSettings.GetInt(GameData.CheckCardRaceData, DreamSettingsTable.ValueIntKey.Category);
		}

		if (GameData.GetSceneCheck() == 2)
		{
			_sex = GameData.TeamData.TeamSettings.GetInt(GameData.CheckCardRaceData, TeamSettingsTable.ValueIntKey.Sex);
			_foot = GameData.TeamData.TeamSettings.GetInt(GameData.CheckCardRaceData, TeamSettingsTable.ValueIntKey.Foot);
			_ability = GameData.TeamData.TeamSettings.GetInt(GameData.CheckCardRaceData, TeamSettingsTable.ValueIntKey.Ability);
			_category = GameData.TeamData.TeamSettings.GetInt(GameData.CheckCardRaceData, TeamSettingsTable.ValueIntKey.Category);
		}

		if (GameData.GetSceneCheck() == 1)
		{
			_sex = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Sex);
			_foot = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Foot);
			_ability = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Ability);
			_category = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Category);
		}

		if (GameData.GetSceneCheck() == 5)
		{
			_sex = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Sex);
			_foot = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Foot);
			_ability = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Ability);
			_category = GameData.TitleData.TitleSettings.GetInt(GameData.CheckCardRaceData, TitleSettingsTable.ValueIntKey.Category);
		}

		// Scene checks 1 and 5 treat _category as a mask over seven bits, where 0 means no
		// restriction. Bits are scanned upward, and the loop breaks with result false at the first
		// set bit the horse satisfies. E.g. mask 0b11 with a horse having only bit 1: bit 0 sets
		// true, bit 1 sets false and breaks, so the card stays.
		if (GameData.GetSceneCheck() == 1 || GameData.GetSceneCheck() == 5)
		{
			if (_category == 0)
			{
				result = false;
			}
			else
			{
				for (int i = 0; i < 7; i++)
				{
					if ((_category >> i & 1) == 1)
					{
						// Bit 5 is decided here only for sex 1 horses: it passes when bit 6 is
						// also set and the distance category is not 1, and fails otherwise. Other
						// sexes fall through to the sub category test.
						if (i == 5)
						{
							if (horseSex == 1)
							{
								if ((_category >> 6 & 1) == 1)
								{
									if (HorseTable.GET_DIST_CATEGORY((int)Data.HorseDataTableID) == 1)
									{
										result = false;
									}
									else
									{
										result = true;
										break;
									}
								}
								else
								{
									result = false;
								}
								break;
							}
						}
						else if (i == 6)
						{
							if (horseSex != 1 && HorseTable.GET_DIST_CATEGORY((int)Data.HorseDataTableID) == 1)
							{
								result = false;
								break;
							}
						}
						else if ((HorseTable.GET_CATEGORY_TYPE((int)Data.HorseDataTableID) >> i & 1) == 1)
						{
							result = false;
							break;
						}

						// An unmatched bit can still pass on the horse's sub category once the
						// user reaches SubCategoryUserLv.
						if (UserData.Level >= CommonData.GetInt(CommonTable.ValueKey.SubCategoryUserLv))
						{
							if (HorseTable.GET_CATEGORY_TYPE_SUB(i, (int)Data.HorseDataTableID))
							{
								result = false;
								break;
							}
							else
							{
								result = true;
							}
						}
						else
						{
							result = true;
						}
					}
				}
			}
		}
		else
		{
			// Other scene checks use _category as a single bit index, where -1 means no
			// restriction. The card fails when the horse lacks that bit, unless a user at the sub
			// category level has that sub category. E.g. _category 4 with mask 16 (bit 4 set)
			// leaves result false.
			if (_category != -1)
			{
				if ((HorseTable.GET_CATEGORY_TYPE((int)Data.HorseDataTableID) >> _category & 1) == 0)
				{
					result = true;
				}
				if (UserData.Level >= CommonData.GetInt(CommonTable.ValueKey.SubCategoryUserLv))
				{
					if (HorseTable.GET_CATEGORY_TYPE_SUB(_category, (int)Data.HorseDataTableID))
					{
						result = false;
					}
				}
			}
		}

		// A card that passed the category check gets its required mask logged bit by bit before
		// the remaining checks.
		if (result)
		{
			return result;
		}
		else
		{
			Debug.Log("カテゴリタイプ = " + _category + " / \n Bit" +
				"\nスプリント[" + (_category & 1) +
				"]\nマイル[" + (_category >> 1 & 1) +
				"]\nミドル[" + (_category >> 2 & 1) +
				"]\nロング[" + (_category >> 3 & 1) +
				"]\nダート[" + (_category >> 4 & 1) +
				"]\nディスタフ[" + (_category >> 5 & 1) +
				"]\nクラシック[" + (_category >> 6 & 1) + "]");
		}

		// Sex rules as coded, with -1 meaning no restriction: horse sex 0 fails _sex 1, 2 or 3;
		// sex 1 fails 0, 2 or 4; sex 2 fails 0, 1 or 5.
		if (_sex != -1)
		{
			if (horseSex == 0)
			{
				if (_sex == 1 || _sex == 2 || _sex == 3)
				{
					result = true;
				}
			}

			if (horseSex == 1)
			{
				if (_sex == 0 || _sex == 2 || _sex == 4)
				{
					result = true;
				}
			}

			if (horseSex == 2)
			{
				if (_sex == 0 || _sex == 1 || _sex == 5)
				{
					result = true;
				}
			}
		}

		if (result)
		{
			return result;
		}

		// _foot 1 to 4 makes the card fail when the matching HorseTable value (GET_NIGE,
		// GET_SENKO, GET_SASHI, GET_OIKOMI) is anything but 99. Any other value besides 0 and -1
		// always fails.
		if (_foot != 0 && _foot != -1)
		{
			if (_foot == 1)
			{
				if (HorseTable.GET_NIGE((int)Data.HorseDataTableID) != 99)
				{
					result = true;
				}
			}
			else if (_foot == 2)
			{
				if (HorseTable.GET_SENKO((int)Data.HorseDataTableID) != 99)
				{
					result = true;
				}
			}
			else if (_foot == 3)
			{
				if (HorseTable.GET_SASHI((int)Data.HorseDataTableID) != 99)
				{
					result = true;
				}
			}
			else if (_foot == 4)
			{
				if (HorseTable.GET_OIKOMI((int)Data.HorseDataTableID) != 99)
				{
					result = true;
				}
			}
			else
			{
				result = true;
			}
		}

		if (result)
		{
			return result;
		}

		// An ability requirement starts as failing. It is cleared when any AbilityList entry,
		// skipping Id -1 slots, equals _ability or, when evolution is above -1, its evolution.
		if (_ability != -1)
		{
			CAbility.AbilityData temp = CAbility.getAbiData((HorseTable.ABI)_ability);
			result = true;
			for (int i = 0; i < Data.AbilityList.Count; ++i)
			{
				if (Data.AbilityList[i].Id == -1)
				{
					continue;
				}
				if (Data.AbilityList[i].Id == _ability)
				{
					result = false;
				}
				if ((int)temp.evolution > -1 && Data.AbilityList[i].Id == (int)temp.evolution)
				{
					result = false;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Maps a GET_FOOT value to 1-4: 11-13 → 1, 7-10 → 2, 3-6 → 3, 2 or less → 4, and above 13 → 0.
	/// E.g. 8 → 2.
	/// </summary>
	private int isFootType(int _rtype)
	{
		int _ftype = 0;
		if (_rtype >= 11 && _rtype <= 13)
		{
			_ftype = 1;
		}
		else if (_rtype >= 7 && _rtype <= 10)
		{
			_ftype = 2;
		}
		else if (_rtype >= 3 && _rtype <= 6)
		{
			_ftype = 3;
		}
		else if (_rtype <= 2)
		{
			_ftype = 4;
		}

		return _ftype;
	}

	/// <summary>
	/// Each CardSortData method follows one pattern. If SortType already holds its number it only
	/// toggles the popup; otherwise it stores the number, reorders Duplicate and relays it out.
	/// This one orders by horse name through string.Compare. Each entry's card must be non-null,
	/// and Start does not sort box 7, whose entries have none.
	/// </summary>
	private void CardSortData1()
	{
		if (GameData.SortType != 1)
		{
			GameData.SortType = 1;
		
			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
					string name1 = HorseTable.GetHorseName(mca1.card.HorseDataTableID);
					string name2 = HorseTable.GetHorseName(mca2.card.HorseDataTableID);
					return string.Compare(name1, name2);
				}
			);
			checkcardList = false;

			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}

	/// <summary>
	/// Descending by turf value: the comparer returns mca2 minus mca1, e.g. turf 5 against 3 gives
	/// -2, so 5 comes first.
	/// </summary>
	private void CardSortData2()
	{
		if (GameData.SortType != 2)
		{
			GameData.SortType = 2;
			
			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2) 
				{
						return mca2.Turf - mca1.Turf;
				}
			);
			checkcardList = false;
			
			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}

	/// <summary>
	/// Same descending order on the dirt value.
	/// </summary>
	private void CardSortData3()
	{
		if (GameData.SortType != 3)
		{
			GameData.SortType = 3;
			
			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2) 
				{
						return mca2.Dart - mca1.Dart;
				}
			);
			checkcardList = false;
			
			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}
	
	/// <summary>
	/// Descending by card.Rera.
	/// </summary>
	private void CardSortData4()
	{
		if (GameData.SortType != 4)
		{
			GameData.SortType = 4;

			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
						return mca2.card.Rera - mca1.card.Rera;
				}
			);
			
			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}
	
	/// <summary>
	/// Descending by card level.
	/// </summary>
	private void CardSortData5()
	{
		if (GameData.SortType != 5)
		{
			GameData.SortType = 5;
			
			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
					return mca2.card.Level - mca1.card.Level;
				}
			);
			checkcardList = false;

			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}

	/// <summary>
	/// Ascending, so the smaller MinDist comes first.
	/// </summary>
	private void CardSortData6()
	{
		if (GameData.SortType != 6)
		{
			GameData.SortType = 6;

			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
						return mca1.MinDist - mca2.MinDist;
				}
			);
			checkcardList = false;

			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}

	/// <summary>
	/// Descending by MaxDist.
	/// </summary>
	private void CardSortData7()
	{
		if (GameData.SortType != 7)
		{
			GameData.SortType = 7;

			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
					return mca2.MaxDist - mca1.MaxDist;
				}
			);
			checkcardList = false;

			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}
	/// <summary>
	/// For each entry whose ID is not yet listed, counts all entries with that ID and appends the
	/// pair; the pairs are then sorted by count, highest first. E.g. IDs 7,3,7,7,3,5 give
	/// (7,3),(3,2),(5,1). Each new ID rescans the whole list.
	/// </summary>
	private void CardNumCheckAndSet(){
		bool CardAlreadyCheck = false;
		//CardNumGet
		for (int i = 0; i < this.Duplicate.Count; i++)
		{
			CardAlreadyCheck = false;
			HorceCheckID = this.Duplicate[i].card.HorseDataTableID;
			//CheckHave Card                            
			for (int s = 0; s < SortDataEight.Count; s++)
			{
				if (this.SortDataEight[s].ID == HorceCheckID)
				{
					CardAlreadyCheck = true;
					break;
				}
			}
			if (!CardAlreadyCheck)
			{
				int CreatCardNum = 0;
				for (int s = 0; s < this.Duplicate.Count; s++)
				{
					if (this.Duplicate[s].card.HorseDataTableID == HorceCheckID)
					{
						CreatCardNum++;
					}
				}
				CardNumSort Data = new CardNumSort();
				Data.SetData(HorceCheckID , CreatCardNum);
				this.SortDataEight.Add(Data);
			}
		}
		this.SortDataEight.Sort(
				delegate(CardNumSort mca1, CardNumSort mca2) {
					return (mca2.num - mca1.num);
			}
		);

	}
	private bool CardNumGet(UserHorseCard Data){
		if (Data.HorseDataTableID == HorceCheckID)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Groups entries by horse ID, largest groups first. CreatCardPoint is the start of the current
	/// group's block. For each of the group's num slots it scans forward from that slot and swaps
	/// in the first entry with the target ID. E.g. with (7,3),(3,2),(5,1), positions 0-2 get ID 7,
	/// 3-4 ID 3 and 5 ID 5.
	/// </summary>
	private void CardSortData8()
	{
		if (GameData.SortType != 8)
		{
			GameData.SortType = 8;

			uint Target			= 0;
			int CreatCardPoint	= 0;
			this.CardNumCheckAndSet();
			DuplicateCardData tmpBak;
			
			for (int a = 0; a < SortDataEight.Count; a++)
			{
				Target = this.SortDataEight[a].ID;
				for (int b = 0; b < SortDataEight[a].num; b++)
				{
					for (int c = b + CreatCardPoint; c < this.Duplicate.Count; c++)
					{
						if (this.Duplicate[c].card.HorseDataTableID == Target)//if adress num == target card
						{
							tmpBak = this.Duplicate[c];
							this.Duplicate[c] = this.Duplicate[b+CreatCardPoint];
							this.Duplicate[b+CreatCardPoint] = tmpBak;
							break;
						}
					}
				}
				CreatCardPoint += this.SortDataEight[a].num;
			}
			
			CardListSort();
			
			PopupUnDraw();
		}
		else
		{
			PopupUnDraw();
		}
	}
	
	/// <summary>
	/// Descending by CardListID.
	/// </summary>
	private void CardSortData9()
	{
		if (GameData.SortType != 9)
		{
			GameData.SortType = 9;

			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
						return mca2.card.CardListID - mca1.card.CardListID;
				}
			);
			checkcardList = false;

			SortData();
		}
		else
		{
			PopupUnDraw();
		}
	}

	private void CardSortData10()
	{
		if (GameData.SortType != 10)
		{
			GameData.SortType = 10;
			
			checkcardList = false;
		}
		else
		{
			PopupUnDraw();
		}
	}

	/// <summary>
	/// Ascending by category mask with bit 6 (64) and bit 5 (32) subtracted, so those two bits do
	/// not affect order. E.g. mask 98 sorts as 98 - 64 - 32 = 2.
	/// </summary>
	private void CardSortData11()
	{
		int CatgoryCheckData1 = 64;
		int CatgoryCheckData2 = 32;

		if (GameData.SortType != 11)
		{
			GameData.SortType = 11;

			Duplicate.Sort(
				delegate(DuplicateCardData mca1, DuplicateCardData mca2)
				{
					int ctype1 = HorseTable.GET_CATEGORY_TYPE((int)mca1.card.HorseDataTableID);
					int ctype2 = HorseTable.GET_CATEGORY_TYPE((int)mca2.card.HorseDataTableID);
					int h_sex1 = HorseTable.GET_CATEGORY_TYPE((int)mca1.card.HorseDataTableID);
					int h_sex2 = HorseTable.GET_CATEGORY_TYPE((int)mca2.card.HorseDataTableID);

					if ((h_sex1 >> 6 & 1) == 1)
					{
						ctype1 -= CatgoryCheckData1;
					}
					if ((h_sex1 >> 5 & 1) == 1)
					{
						ctype1 -= CatgoryCheckData2;
					}

					if ((h_sex2 >> 6 & 1) == 1)
					{
						ctype2 -= CatgoryCheckData1;
					}
					if ((h_sex2 >> 5 & 1) == 1)
					{
						ctype2 -= CatgoryCheckData2;
					}
					return ctype1 - ctype2;
				}
			);
			CardListSort();
			PopupUnDraw();
		}
		else
		{
			PopupUnDraw();
		}
	}
	/// <summary>
	/// Opens the tutorial dialog for tutorial_key with a single close button. Pressing it closes
	/// the dialog and records tutorial_key through SetTutorialProgression.
	/// </summary>
	private void TutorialAnnounce(int tutorial_key){
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption closeBtn = new CommonDialogController.DialogButtonOption();
		closeBtn.Text = "閉じる";
		closeBtn.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		closeBtn.OnPushButton += (target , opt) =>{
			target.Close();
			GameData.SetTutorialProgression(tutorial_key);
			return true;
		};
		option.ButtonOptionList.Add(closeBtn);
		CommonObject.OpenTutorialDialog(tutorial_key,0,false, option);
	}
}
