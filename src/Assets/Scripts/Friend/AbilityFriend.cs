/*
 * Runs the pre-race screen where the player picks a rented friend's ability. Start reads the
 * rental users from the shared game info and builds one bar per user by cloning a template bar. It
 * also fills the race header and the player's horse card, ranks every entrant by FreeHandy race
 * strength, and passes that popularity order to CRaceCore. Update tracks scrolling and touch
 * through static flags and moves the tutorial forward by polling for spawned ability windows by
 * name. Leaving the screen tweens four TransitionObject entries off to the left, and
 * buttonAnimation blocks further presses until the scene changes.
 */
using UnityEngine;
using System.Collections.Generic;
using static FreeHandy;

public class AbilityFriend : MonoBehaviour {
	
	public UIPanel ScrollPanel;
	public GameObject FriendList;
	public GameObject FriendListBar;
	public RaceCardController RaceHorseCard;
	public GameObject headerParent;
	public TutorialScreen tutorialScreen ;
	public GameObject tutorialAbility;
	public GameObject tutorialNextButton;
	public GameObject tutorialAbilityHighLight;
	public GameObject BackButton;
	public GameObject AbilityTapInfo;
	const int LIST_UP_MAX = 10;
	const int FRIEND_SELECT_NUM = 7;

	private GameInfo gameInfo;
	private List<DuplicateFriendData> FriendDataBar ;
	private List<FriendUserData> UserDataList;

	/// <summary>
	/// ScrollPos and ScrollClipRange hold the panel's starting position and clip, which
	/// UserListUpdate restores; ScrollClipPast holds the last seen clip range so Update can spot
	/// scrolling.
	/// </summary>
	private Vector3 ScrollPos;	
	private Vector4 ScrollClipRange;
	private Vector4 ScrollClipPast;
	public static bool ListUpdate = false;

	public GameObject[] TransitionObject;
	public GameObject TransitionColision;
	private bool buttonAnimation;

	/// <summary>
	/// Tutorial wait states polled by Update. tutorialAbilityShow goes false when the first dialog
	/// closes; tutorialAbilityInfo waits for the info window to close; tutorialAbilitySelect waits
	/// for an ability pick; tutorialAbilitySet makes the highlight lookup run one time.
	/// </summary>
	private bool						tutorialAbilityShow = true;
	private bool 						tutorialAbilityInfo = false;
	private bool                        tutorialAbilitySelect = false;
	private bool						tutorialAbilitySet = false;

	public UILabel HorseStrengthLabel;
	/// <summary>
	/// Static, so other scripts read them without a reference. isScroll is true only on a frame
	/// where the clip range changed; isTouch stays true from a scroll while a mouse button is held
	/// until the button is released.
	/// </summary>
	public static bool isScroll = false;
	public static bool isTouch = false;

	// Use this for initialization
	void Start () 
	{
		if ( gameInfo == null && SingletonMonoBehaviour<CommonObject>.Instance != null )
		{
			gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}
		if (FriendDataBar == null) 
		{
			FriendDataBar = new List<DuplicateFriendData>();
		}
		// Both the stored start values and the comparison value are taken before any list rebuild
		// moves the panel.
		ScrollPos = ScrollPanel.transform.localPosition;
		ScrollClipRange = ScrollPanel.clipRange;
		ScrollClipPast = ScrollPanel.clipRange;
		isScroll = false;
		isTouch = false;

		if ( UserDataList == null && gameInfo != null ) 
		{
			UserDataList = gameInfo.RentalUserList;
		}
		DrawFriendList ();
		

		if (headerParent != null) 
		{
			RaceCardTitleController titleCtrl = headerParent.GetComponentInChildren<RaceCardTitleController>();
			if (titleCtrl != null) 
			{
				// The header title is the grade text, a space, then the race name.
				int raceID = gameInfo.GetRaceID();
				string titleText = RaceTable.GetGradeText((uint)RaceTable.GET_RD_GRADE(raceID));
				titleText += " ";
				titleText += RaceTable.GetRaceTitleName12((uint)raceID);
				titleCtrl.SetGradeRaceNameText( titleText );
				titleCtrl.SetCourseText(RaceTable.GetHoldingConditionText((uint)raceID) );
				
				RaceSettingsTable settingTable = gameInfo.GetRaceSettingsTable();
				int dataID = gameInfo.GetDataID();
				titleCtrl.SetWeatherText(RaceTable.GetWeatherText((byte)settingTable.GetCurrentWeather(dataID)));
				titleCtrl.SetBabaStateText(RaceTable.GetBabaStateText( settingTable.GetCurrentBabaState(dataID) ));
				if (HorseStrengthLabel != null) 
				{
					InitData data = new InitData();
					// Normal races take strength from the entered horse card; Win Five and debug
					// races have no card and use the selected horse ID instead.
					if (!gameInfo.IsWinFiveRace() && !gameInfo.IsDebugRace() )
					{
						data.userHorseCard = gameInfo.GetEntryHorseCard();
					}
					else
					{
						data.userHorseCard = null;
						data.umaID = gameInfo.GetSelectHorseID();
					}
					data.raceID = raceID;
					FreeHandy fh = new FreeHandy(data);
					int morning = fh.getRacePowerupStrength( gameInfo.RetryCounter );
					HorseStrengthLabel.text = "" + morning;

					if (AbilityTapInfo != null) 
					{
						int AbilityCnt = gameInfo.GetHorseAbilityCount();
						// The tap hint is hidden once the horse has 8 or more abilities.
						if (AbilityCnt >= 8)
						{
							AbilityTapInfo.gameObject.SetActive(false);
						}
						else
						{
							AbilityTapInfo.gameObject.SetActive(true);
						}
					}
				}
			}
		}
		if (gameInfo != null && RaceHorseCard != null)
		{
			RaceSettingsTable settingTable = gameInfo.GetRaceSettingsTable();
			int dataID = gameInfo.GetDataID();
			int entryNum = settingTable.GetMaxEntry(dataID);
			// rate maps post position (umaban minus 1) to a popularity rank, 0 being most popular;
			// -1 marks an entrant not yet ranked.
			int[] rate = new int[entryNum];
			for ( int num = 0; num < rate.Length; ++num )
			{
				rate[num] = -1;
			}
			// An out-of-range selected umaban asserts and returns, which also skips the tutorial
			// check and SlideIn.
			int index = gameInfo.GetSelectUmaban() - 1;
			if( index < 0 || rate.Length <= index )
			{
				Assertion.Assert(false);
				return;
			}
			int raceID = gameInfo.GetRaceID();
			FreeHandy[] fh = new FreeHandy[entryNum];
			FreeHandy.InitData data = new InitData();
			data.raceID = raceID;
			// One InitData is reused for every entrant. Only the player's own slot in a normal
			// race, with a matching horse ID, uses the entry card with umaID -1; every other slot
			// uses the horse ID from the settings table.
			for ( int no = 0, median = 0; no < entryNum; ++no )
			{
				median = settingTable.GetHorseID(dataID, no + 1);
				data.horseNo = no;
				if (no + 1 == gameInfo.GetSelectUmaban() && median == gameInfo.GetSelectHorseID()
					&& !gameInfo.IsWinFiveRace() && !gameInfo.IsDebugRace())
				{
					Debug.Log("gameInfo.GetEntryHorseCard().HorseDataTableID = " + gameInfo.GetEntryHorseCard().HorseDataTableID );
					data.userHorseCard = gameInfo.GetEntryHorseCard();
					data.umaID = -1;
				}
				else
				{
					Debug.Log("InitData.umaID = " + median );
					data.userHorseCard = null;
					data.umaID = median;
				}
				fh[no] = new FreeHandy(data);
			}
			// The correction runs over the whole field before any raceFH is read, since the
			// ranking below depends on it.
			FreeHandy.UpdateComCorrection(fh);
			int fhMax = 0;
			// Selection sort: each pass takes the first unranked entrant, then scans later
			// unranked ones for a strictly higher raceFH, so ties go to the lower post. Example:
			// raceFH {50, 80, 80} gives rate {2, 0, 1}.
			for ( int no = 0, grade = 0, temp = 0; grade < entryNum; )
			{
				for(no = 0; rate[no] != -1; no++) {}
				fhMax = fh[no].raceFH;
				temp = no;
				for(int i = no + 1; i < entryNum; i++)
				{
					if(rate[i] != -1) continue;
					int fh_temp = fh[i].raceFH;
					if(fhMax < fh_temp)
					{
						fhMax = fh_temp;
						temp = i;	
					}
				}
				rate[temp] = grade;
				
				grade++;
				no = 0;
			}
			for (int ran = 0; ran < rate.Length; ran++) 
			{
				Debug.Log("popularity[ " + ran + " ] = " + rate[ran]);
			}
			CRaceCore.SetPopularity(rate);
			int popularityFirst = 0;
			if (rate[index] == 0)
			{
				popularityFirst++;
			}
			
			int selectUmaban = gameInfo.GetSelectUmaban();
			int selectHorseID = gameInfo.GetSelectHorseID();
			RaceCardController raceCard = RaceHorseCard;
			raceCard.SetHorseName( HorseTable.GetHorseName((uint)selectHorseID));
			raceCard.SetSex( HorseTable.GET_SEX(selectHorseID) );
			raceCard.SetPopularity(COdds.GetPopularityText(rate[selectUmaban - 1]));
			raceCard.SetNumber(entryNum, selectUmaban - 1);
			raceCard.SetLegQuality(selectHorseID);
			// Carried weight is 55 for a female horse, 57 otherwise.
			if (HorseTable.GET_SEX(selectHorseID) == (int)HorseStatus.ENUM_SEX.FEMALE )
			{
				raceCard.SetWeight(55.0f);
			}
			else
			{
				raceCard.SetWeight(57.0f);
			}
			// The strength is set on the card only for Win Five or debug races.
			if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace())
				raceCard.SetStrength(fh[selectUmaban - 1].getRaceStrength());
			raceCard.SetCollision(true);
			raceCard.SetPlayerTextColor();
		}
		
		// The friend ability tutorial can start only on the first race while the tutorial is not
		// yet complete.
		if ( !TutorialController.CheckTutorialComplete() && gameInfo.Racenum == 1 )
		{
			// 友情ロボ選択チュートリアル.
			if ( TutorialController.CheckTutorialProgression( TutorialController.FRIEND_ABILITY_SELECT_0 ) )
			{
				// 戻るボタン無効化.
				BackButtonOff();

				// アビリティ選択チュートリアル開始.
				AbilityFriendTutorialAnnounce( TutorialController.FRIEND_ABILITY_SELECT_0 );
			}
		}

		SlideIn();
	}
	//Update is called once per frame
	void Update () 
	{
		if (ScrollClipPast != ScrollPanel.clipRange) 
		{
			ScrollClipPast = ScrollPanel.clipRange;
			isScroll = true;
		} 
		else
		{
			isScroll = false;
		}

		// isTouch is set only when a button is held on a frame with scrolling, and is cleared only
		// when no button is held.
		if (Input.GetMouseButton (0) || Input.GetMouseButton (1) || Input.GetMouseButton (2) ) 
		{
			if( isScroll )
				isTouch = true;
		} 
		else 
		{
			isTouch = false;
		}

		// アビリティ箇所ハイライトセット.
		if( !tutorialAbilitySet )
		{
			// The ability UI is found by its instance name. The flag is set even when nothing is
			// found, so the lookup is never retried.
			GameObject tutorial = GameObject.Find( "UIAbility(Clone)" );
			if( tutorial != null )
			{
				GameObject abilityFrame = tutorial.transform.FindChild( "Collision" ).gameObject;
				if( abilityFrame != null )
				{
					tutorialScreen.HighlightButton[ 0 ] = abilityFrame;
				}
			}

			tutorialAbilitySet = true;
		}

		// チュートリアル アビリティ情報ウィンドウ閉じる.
		if ( tutorialAbilityInfo ) 
		{
			// The info window's absence means the player closed it, which finishes the detail step
			// and opens the next dialog.
			GameObject tutorial = GameObject.Find( "UIAbilityInfo(Clone)" ) ;
			if ( tutorial == null ) 
			{
				tutorialAbilityInfo = false;
				
				// アビリティ情報ウィンドウ説明後の処理.
				if ( TutorialController.CheckTutorialProgression( TutorialController.FRIEND_ABILITY_SELECT_1 ) ) 
				{
					TutorialController.SetTutorialCompletion( TutorialController.ABILITY_DETAIL_0 );
					AbilityFriendTutorialAnnounce( TutorialController.FRIEND_ABILITY_SELECT_1 );
				}
			}
		}

		if( !tutorialAbilityShow )
		{
			// After the first dialog closes, the appearance of the info window counts as the
			// player tapping the highlighted ability.
			GameObject tutorial = GameObject.Find( "UIAbilityInfo(Clone)" ) ;
			if( tutorial )
			{
				tutorialAbilityShow = true;
				TutorialAbilityTouch();
			}
		}

		// ハイライトボタン押下不可にする.
		if ( tutorialAbilitySelect && gameInfo != null && gameInfo.UseFriendAbility != -1 ) 
		{
			tutorialAbilityHighLight.gameObject.SetActive(false);
			tutorialAbilitySelect = false;
			TutorialController.SetTutorialCompletion( TutorialController.FRIEND_ABILITY_SELECT_1 );
			
			CommonObject.CreateHightlight( tutorialNextButton, "top" );
		}

		// Runs every frame, so the clip's x is kept at 0 and the list cannot drift sideways.
		SetScrollPanel();
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// An empty user list hides the template bar, which otherwise serves as the first user's bar.
	/// </summary>
	void DrawFriendList()
	{
			FriendList.SetActive ( true );
		if (UserDataList.Count > 0) 
		{
			UserListUpdate( UserDataList, FriendDataBar, FriendListBar, FriendList );
		}
		else
		{
			FriendListBar.SetActive(false);
		}
	}

	void UserListHide()
	{
		FriendListBar.SetActive(false);
		for ( int i = 0; i < FriendDataBar.Count; ++i ) 
		{
			FriendDataBar[i].DuplicateFriend.SetActive( false );
		}
	}
	
	/// <summary>
	/// The first user fills the template bar itself, and user i (i of 1 or more) fills the clone
	/// dataBar[i-1]. Every bar is hidden first, and only users with a rental ability other than -1
	/// are shown again.
	/// </summary>
	void UserListUpdate( List<FriendUserData> dataList, List<DuplicateFriendData> dataBar, 
	                         GameObject copyBar, GameObject parentList )
	{
		if ( dataList == null || dataBar == null || copyBar == null || parentList == null ) 
		{
			return;
		}
		UserListHide();
		
		// Resets the scroll position and clip y to their starting values, so a rebuilt list starts
		// at the top.
		Vector3 pos = ScrollPanel.transform.localPosition;
		pos.y = ScrollPos.y;
		ScrollPanel.transform.localPosition = pos;
		Vector4 clip = ScrollPanel.clipRange;
		clip.y = ScrollClipRange.y;
		ScrollPanel.clipRange = clip;
		
		parentList.SetActive ( true );

		{
			for ( int i = 1; i < dataList.Count; i++ ) 
			{
				Debug.Log("dataBar = " + dataBar.Count);
                // Clones are only added while dataBar holds fewer than i entries, so repeated
                // calls reuse earlier clones.
                if( dataBar.Count >= i ) continue;

				dataBar.Add ( new DuplicateFriendData() );
                if ( dataBar[i-1] == null )
					return;
				
				dataBar[i-1].DuplicateFriend = (GameObject)Instantiate ( copyBar, Vector3.right, Quaternion.identity );
				dataBar[i-1].DuplicateFriend.transform.parent = parentList.transform;
				dataBar[i-1].DuplicateFriend.transform.localScale = new Vector3 ( 1.0f, 1.0f, 1.0f );
				// Each clone sits 140 units below the template per index: user 2 is 280 below.
				dataBar[i-1].DuplicateFriend.transform.localPosition = 
						new Vector3( -10.0f, copyBar.transform.localPosition.y - 140.0f*i, 0.0f );
			}
		}
		
		for ( int i = 0; i < dataList.Count; ++i ) 
		{
			Debug.Log ("dataList[i].FriendId = " + dataList[i].FriendId);
			FriendDataBar bar = null;
            if (i == 0)
            {
				if( gameInfo.RentalAbilityList != null && gameInfo.RentalAbilityList.Count > i && gameInfo.RentalAbilityList[i] != -1 )
				{
					bar = copyBar.gameObject.GetComponent<FriendDataBar>();
					bar.SetFriendUserData(dataList[i], Friend.FRIEND_SCENE.FRIEND_RACE_ABILITY);
					bar.gameObject.SetActive(true);
					bar.SetFriendBarPanel( i );
					bar.SetRentalFriendAbility( gameInfo.RentalAbilityList[i] );
				}
            }else{
				if( gameInfo.RentalAbilityList != null && gameInfo.RentalAbilityList.Count > i && gameInfo.RentalAbilityList[i] != -1 )
				{
					bar = dataBar[i - 1].DuplicateFriend.gameObject.GetComponent<FriendDataBar>();
					bar.SetFriendUserData(dataList[i], Friend.FRIEND_SCENE.FRIEND_RACE_ABILITY);
					bar.gameObject.SetActive(true);
					// Clone panels alternate by i % 2, while the template always uses panel 0.
					bar.SetFriendBarPanel( i  % 2);
					bar.SetRentalFriendAbility( gameInfo.RentalAbilityList[i] );
				}
            }
			
			// The bar belonging to the current ability rental user is registered as the manager's
			// target.
			if( gameInfo.AbilityRentalUser != null && bar != null && dataList[i].FriendId == gameInfo.AbilityRentalUser.FriendId )
			{
				AbilityFriendManager.TargetGameObject = bar.gameObject;
			}
		}
	}
	
	#region フレンド選択.
	// 次の画面(ムチ選択)へ行く.
	public void NextWhipSelect()
	{
		// Ignored while a transition is running; the flag is cleared only when the scene change
		// method runs.
		if( buttonAnimation )	return;

		// Tweens TransitionObject 0 to 3 to x = -800 over 0.15 seconds, with delays staggered 0.05
		// seconds apart. Only the last tween calls GoWhipSelect, and a null tween jumps straight
		// to it. TransitionObject needs at least four entries.
		TweenPosition tween = TweenPosition.Begin( TransitionObject[0], 0.15f, new Vector3( -800.0f, TransitionObject[0].transform.localPosition.y, TransitionObject[0].transform.localPosition.z ) );
		for ( int i = 1; i < 4; i++ )
        {
			tween = TweenPosition.Begin( TransitionObject[i], 0.15f, new Vector3( -800.0f, TransitionObject[i].transform.localPosition.y, TransitionObject[i].transform.localPosition.z ) );
			if ( tween != null ) 
			{
				tween.delay = 0.05f * i;
				if ( i == 3 ) 
				{
					tween.eventReceiver = this.gameObject;
					tween.callWhenFinished = "GoWhipSelect";
				}
			} 
			else 
			{
				GoWhipSelect();
			}
		}
        buttonAnimation = true;
	}

	// 次の画面(出馬表)に戻る.
	public void BackCandidacy()
	{
		if( buttonAnimation )	return;

		GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.CANCEL, 100, false );

		// Same slide-out as NextWhipSelect, but it ends in GoCandidacy with Candidacy.bSlideIn
		// set.
		TweenPosition tween = TweenPosition.Begin( TransitionObject[0], 0.15f, new Vector3( -800.0f, TransitionObject[0].transform.localPosition.y, TransitionObject[0].transform.localPosition.z ) );
		for ( int i = 1; i < 4; i++ )
		{
			tween = TweenPosition.Begin( TransitionObject[i], 0.15f, new Vector3( -800.0f, TransitionObject[i].transform.localPosition.y, TransitionObject[i].transform.localPosition.z ) );
			if ( tween != null ) 
			{
				tween.delay = 0.05f * i;
				if ( i == 3 ) 
				{
					tween.eventReceiver = this.gameObject;
					tween.callWhenFinished = "GoCandidacy";
				}
			} 
			else 
			{
				Candidacy.bSlideIn = true;
				SceneChanger.ChangeScene( "Candidacy" );				
			}
		}
        buttonAnimation = true;
    }
	
	// スライドイン開始.
    private void SlideIn()
    {
		// The collision object is shown during the slide-in and hidden by EndSlideIn.
		if( TransitionColision != null )
		{
			TransitionColision.SetActive(true);
		}
		TweenPosition.Begin ( TransitionObject[0], 0.15f, new Vector3 ( 0.0f, TransitionObject[0].transform.localPosition.y, TransitionObject[0].transform.localPosition.z ) );
        for ( int i = 1; i < 4; i++ )
        {
            TweenPosition tween = TweenPosition.Begin ( TransitionObject[i], 0.15f, new Vector3 ( 0.0f, TransitionObject[i].transform.localPosition.y, TransitionObject[i].transform.localPosition.z ) );
            // Tweens 1 to 3 all call EndSlideIn, so the collision is hidden when the earliest of
            // them, index 1, finishes; tween 0 has no callback.
            if ( tween != null )
            {
                tween.delay = 0.05f * i;
                tween.eventReceiver = this.gameObject;
                tween.callWhenFinished = "EndSlideIn";
            }
        }
    }

	// スライドイン終了.
	private void EndSlideIn()
	{
		if( TransitionColision != null )
		{
			TransitionColision.SetActive(false);
		}
	}
	
	// ムチ選択へ飛ぶ.
	public void GoWhipSelect()
	{
		// チュートリアルだったらムチ選択チュートリアルへ
		if ( tutorialAbilitySelect ) 
		{
			tutorialAbilitySelect = false;
			TutorialController.SetTutorialCompletion( TutorialController.FRIEND_ABILITY_SELECT_1 );
		}
        buttonAnimation = false;
		SceneChanger.ChangeScene ( "WhipSelect" );
	}
	// 出馬表選択へ飛ぶ.
	public void GoCandidacy()
	{
		Candidacy.bSlideIn = true;
        buttonAnimation = false;
        SceneChanger.ChangeScene ( "Candidacy" );
	}
	#endregion

	#region tutorial

	// 友情ロボチュートリアル.
	private void AbilityFriendTutorialAnnounce( int tutorial_key )
	{
		CommonDialogController.DialogOption opt = new CommonDialogController.DialogOption();
		CommonDialogController.DialogButtonOption b = new CommonDialogController.DialogButtonOption();
		b.Text = "閉じる";
		b.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		b.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt2) {
			if( tutorial_key == TutorialController.FRIEND_ABILITY_SELECT_0 )
			{
				CommonObject.CreateHightlight( tutorialAbility, "bottom" );
				tutorialScreen.gameObject.SetActive(true);
				tutorialScreen.SetButtonCollide( 0 );
				tutorialAbilityShow = false;
			}
			else if ( tutorial_key == TutorialController.ABILITY_DETAIL_0 ) 
			{
				tutorialScreen.gameObject.SetActive(false);
				tutorialAbilityInfo = true;
			} 
			else if ( tutorial_key == TutorialController.FRIEND_ABILITY_SELECT_1 &&
			         tutorialAbilityHighLight != null) 
			{
				tutorialAbilityHighLight.gameObject.SetActive(true);
				tutorialAbilitySelect = true;
			}
			target.Close();
			return true;
		};
		opt.ButtonOptionList.Add (b);
		CommonObject.OpenTutorialDialog( tutorial_key, 0, false, opt );
	}

	// チュートリアルのアビリティボタンを押した際の処理.
	public void TutorialAbilityTouch()
	{
		// Repeats the first-race and progression checks, so a tap outside the tutorial does
		// nothing.
		if ( !TutorialController.CheckTutorialComplete() && gameInfo.Racenum == 1 &&
		    TutorialController.CheckTutorialProgression ( TutorialController.FRIEND_ABILITY_SELECT_0 ) )
		{
			TutorialController.SetTutorialCompletion( TutorialController.FRIEND_ABILITY_SELECT_0 );
			CommonObject.HideHightlight();
			tutorialScreen.gameObject.SetActive(false);
			tutorialScreen.ReturnButtonPosition( 0 );
			
			// The detail dialog opens only if that step has not already been completed.
			if ( TutorialController.CheckTutorialProgression ( TutorialController.ABILITY_DETAIL_0 ) )
			{
				AbilityFriendTutorialAnnounce( TutorialController.ABILITY_DETAIL_0 );
			}
		}
	}

	/// <summary>
	/// Disables both the button and its message component, so the back button neither reacts nor
	/// sends its message.
	/// </summary>
	public void BackButtonOff()
	{
		if ( BackButton != null ) 
		{
			UIButtonMessage message = BackButton.GetComponent<UIButtonMessage>();
			UIButton button = BackButton.GetComponent<UIButton>();
			
			if ( button != null ) 
			{
				button.enabled = false;
			}
			if ( message != null ) 
			{
				message.enabled = false;
			}
		}
	}
	
	public void BackButtonOn()
	{
		if ( BackButton != null ) 
		{
			UIButtonMessage message = BackButton.GetComponent<UIButtonMessage>();
			UIButton button = BackButton.GetComponent<UIButton>();
			
			if ( button != null ) 
			{
				button.enabled = true;
			}
			if ( message != null ) 
			{
				message.enabled = true;
			}
		}
	}
	#endregion

	#region Panel操作.

    public void SetScrollPanel()
    {
        Vector4 newClipRange = ScrollPanel.clipRange;
        newClipRange.x = 0;
        ScrollPanel.clipRange = newClipRange;
    }

    #endregion
}
