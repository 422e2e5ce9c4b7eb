/*
 * Runs the ride-grade result screen shown after a race. Start fills the header card with grade and
 * race name, course, weather, a difficulty sprite and track state. During either of the two
 * riding-result tutorial steps, Start also opens a tutorial dialog whose pages depend on the
 * player's finishing rank. Update then moves through a one-way chain: it waits for the gradePoints
 * count-up, starts the gradeItem slide-in, then starts the gradeAbility exp count-up, and finally
 * saves and sets the race UI's IsFinishRideGradeEffect. The count-up itself is started by
 * tween-finish callbacks or by closing the last tutorial page.
 */
using UnityEngine;

public class RideGrade : MonoBehaviour
{
	/// <summary>
	/// One finisher's rank, goal time and read result, built by SetupRaceParam.
	/// </summary>
	private class RaceParam
	{
		public int Rank { get; set; }  // 着順

		public float GoalTime { get; set; }  // タイム

		public RaceEnum.GOAL_READ GoalRead { get; set; }  // 判読結果
	}

	/// <summary>
	/// Stays null until SetupRaceParam finds the selected horse among the finishers.
	/// </summary>
	private RaceParam player = null;

	private enum UpdatePhase
	{
		GradePoint_CountUp,
		GradeItem_SlideIn,
		GradeAbility_LevelUp,
		End,
	}
	/// <summary>
	/// Only Update changes this, always to the next value in declaration order; End is never left,
	/// and the click handlers wait for it.
	/// </summary>
	private UpdatePhase phase = UpdatePhase.GradePoint_CountUp;

	// ヘッダーに適用したいGameObjectを登録する
	public GameObject headerParent; 

	/// <summary>
	/// Update reads gradePoints, gradeItem and gradeAbility without null checks, so these three
	/// must be assigned in the inspector.
	/// </summary>
	public GradeAbility gradeAbility = null;
	public GradeContent gradeContent = null;
	public GradeItem gradeItem = null;
	public GradePoints gradePoints = null;

	// Use this for initialization
	void Start()
	{
		CRaceCore raceCore = CRaceCore.GetInstance();
		GameInfo gameInfo = null;
		// gameInfo stays null when CommonObject or its GameInformation is missing; the tutorial
		// branches below check for this.
		if (SingletonMonoBehaviour<CommonObject>.Instance != null &&
		    SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
		{
			gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		// ロード中に記載する情報を表示
		if (headerParent != null) {


			RaceCardTitleController titleController = headerParent.GetComponentInChildren<RaceCardTitleController>();

			if (titleController != null) {
				CSendToBelnelin.RaceInitData raceinit = raceCore.GetSystem ().GetRaceInitData ();
				int raceID = gameInfo.GetRaceID();

				// Indexタイトル部の表示を設定する
				string tmpGradeRaceNameText = RaceTable.GetGradeText((uint)RaceTable.GET_RD_GRADE(raceID));
				tmpGradeRaceNameText += " ";
				tmpGradeRaceNameText += RaceTable.GetRaceTitleName12((uint)raceID);
				titleController.SetGradeRaceNameText(tmpGradeRaceNameText);

				titleController.SetCourseText ( RaceTable.GetHoldingConditionText((uint)raceID) );

				if (gameInfo != null)
				{
					RaceSettingsTable raceSettingsTable = gameInfo.GetRaceSettingsTable();
					int dataID = gameInfo.GetDataID();
					if (raceSettingsTable != null)
					{
						int tenko = raceSettingsTable.GetCurrentWeather(dataID);
						titleController.SetWeatherText( RaceTable.GetWeatherText( (byte)tenko ) );
					}
					// A difficulty of -1 means there is no settings table, and the sprite swap
					// below is skipped.
					int diffi = (raceSettingsTable != null) ? raceSettingsTable.GetDifficulty(dataID) : -1;
					UISprite[] tmpSprArray;

					tmpSprArray = headerParent.GetComponentsInChildren<UISprite>();
					if((tmpSprArray != null)&&(diffi>=0))
					{
						for(int i=0;i<tmpSprArray.Length;i++)
						{
							Debug.Log("tmpSprArray Equals = "+tmpSprArray[i].spriteName.Equals("090030001"));
							// Only the first sprite with this exact name is renamed, to a prefix
							// plus 1+diffi; difficulty 2, for example, gives the name ending in 3.
							if(tmpSprArray[i].spriteName.Equals("090030001"))
							{
								tmpSprArray[i].spriteName =
									"09011000"+(1+diffi);
								break;
							}
						}
					}
				}

				titleController.SetBabaStateText( RaceTable.GetBabaStateText ( raceinit.stRaceInfo.eRaceCourseState ) );
			}
		}
		// 騎乗グレード表示チュートリアル
		if(!TutorialController.CheckTutorialComplete())
		{
			// Once the grade effect has already finished, no tutorial dialog is opened.
			if( raceCore != null &&
			    raceCore.GetRaceUI().IsFinishRideGradeEffect )
			{
			}
			else if( TutorialController.CheckTutorialProgression( TutorialController.RACE_RIDING_RESULT_0 )
			         && gameInfo != null && gameInfo.Racenum == 0)
			{
				int key = 0;
				int progression = 0;
				bool hasNext = false;
				SetupRaceParam();
				key = TutorialController.RACE_RIDING_RESULT_0;
				// A winner sees only page 0, which closes the tutorial; any other rank sees page
				// 1, then the chained page 2.
				if( player.Rank == 1 )
				{
					progression = 0;
					hasNext = false;
				}
				else
				{
					progression = 1;
					hasNext = true;
				}

				TutorialAnnounce( key, progression, hasNext );

				// Tells gradePoints that a dialog is open; the last page's close handler clears
				// this and starts the count-up.
				if(gradePoints!=null)gradePoints.IsShowTutorialDialog = true;
				
			}
			else if( TutorialController.CheckTutorialProgression( TutorialController.RACE_RIDING_RESULT_1 )
			         && gameInfo != null && gameInfo.Racenum == 1)
			{
				int key = 0;
				int progression = 0;
				bool hasNext = false;
				SetupRaceParam();
				key = TutorialController.RACE_RIDING_RESULT_1;
				// In this step a winner sees pages 0 then 1, and any other rank sees pages 2 then
				// 3.
				if( player.Rank == 1 )
				{
					progression = 0;
					hasNext = true;
				}
				else
				{
					progression = 2;
					hasNext = true;
				}

				TutorialAnnounce( key, progression, hasNext );

				if(gradePoints!=null)gradePoints.IsShowTutorialDialog = true;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		switch (phase) {
		case UpdatePhase.GradePoint_CountUp:
			{
				// Each phase polls the current component's finished flag every frame; the phase is
				// switched before the next animation starts, so each animation is started only
				// once.
				if( gradePoints.IsFinishCountUp )
				{
					phase = UpdatePhase.GradeItem_SlideIn;
					gradeItem.StartSlideIn();
				}
			}
			break;

		case UpdatePhase.GradeItem_SlideIn:
			{
				if( gradeItem.IsFinishSlideIn )
				{
					phase = UpdatePhase.GradeAbility_LevelUp;
					gradeAbility.StartExpCountUp();
				}
			}
			break;

		case UpdatePhase.GradeAbility_LevelUp:
			{
				if( gradeAbility.IsFinishAllAnimation() )
				{
					// The save happens before the race UI is flagged, and once the flag is set,
					// Start skips the tutorial.
					CommonObject.Save();

					phase = UpdatePhase.End;
					CRaceCore raceCore = CRaceCore.GetInstance();
					if( raceCore != null )
					{
						raceCore.GetRaceUI().IsFinishRideGradeEffect = true;
					}
				}
			}
			break;

		case UpdatePhase.End:
			{
			}
			break;
		}
	}

	// ========================================================================
	// onClickイベント扱い
	// ========================================================================
	private void SetRaceEnd(){
		CRaceCore raceCore = CRaceCore.GetInstance();
		// Unlike the two handlers below, this one does not wait for phase End.
		if(raceCore!=null) if(raceCore.GetRaceUI()!=null)raceCore.GetRaceUI().SetRaceEnd();
	}

	// クリックイベント扱い
	// 着順ボタン押してのパネル移行を許可
	private void SetRaceResultRank(){
		// Clicks are ignored until the whole grade animation has reached End.
		if(this.phase!=UpdatePhase.End)return;
		CRaceCore raceCore = CRaceCore.GetInstance();
		if(raceCore!=null) if(raceCore.GetRaceUI()!=null)raceCore.GetRaceUI().SetRaceResultRank();
	}

	// クリックイベント扱い
	// レベルアップボタン押してのパネル移行を許可
	private void SetRaceLevelup(){
		if(this.phase!=UpdatePhase.End)return;
		CRaceCore raceCore = CRaceCore.GetInstance();
		if(raceCore!=null) if(raceCore.GetRaceUI()!=null) raceCore.GetRaceUI().SetRaceLevelup();
	}
	
	private void TutorialAnnounce( int tutorial_key, int progression, bool hasNext )
	{
		// Tutorial
		CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();

		CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
		// The button reads "Next" when another page follows, otherwise "Close".
		buttonOption.Text = hasNext ? "次へ" : "閉じる";
		buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
		
		// Closing a page with hasNext opens the page at progression + 1 with hasNext false, so a
		// chain has at most two pages. The last page marks the tutorial complete and starts the
		// point count-up. The handler returns true after closing.
		buttonOption.OnPushButton += delegate( CommonDialogController target, CommonDialogController.DialogButtonOption opt )
		{
			target.Close();
			if( hasNext )
			{
				TutorialAnnounce( tutorial_key, progression + 1, false ); // 1回切りのチュートリアル出力
			}
			else
			{
				TutorialController.SetTutorialCompletion( tutorial_key );

				// pointカウントアップ開始
				if(gradePoints!=null)
				{
					gradePoints.IsShowTutorialDialog = false;
					gradePoints.StartCountUp();
				}
			}

			return true;
		};
		option.ButtonOptionList.Add( buttonOption );

		option.Layer = UnityEngine.LayerMask.NameToLayer( "Object2D" );
		option.zPosition = -45;		// アラート通知が -50 ダイアログボタン -30　汎用ダイアログ -60

		CommonObject.OpenTutorialDialog(tutorial_key, progression, false, option);
	}

	private void SetupRaceParam()
	{
		CRaceCore raceCore = CRaceCore.GetInstance();
		if(raceCore != null)
		{
			// One slot is made per entry, indexed by finishing position from 0.
			RaceParam[] result = new RaceParam[raceCore.GetMaxEntry()];
			GameInfo gameInfo = null;
			if (SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
			{
				gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
			}
			if(gameInfo!=null)
			{
				CRsBelnelinData crsBelnelin = CRsBelnelinData.Instance();
				// For each position num, a linear search finds the entry i whose result iRank
				// equals num, and stores Rank as num + 1. For example, an entry with iRank 0
				// becomes Rank 1. The search needs every iRank from 0 to max-1 to be present.
				for(int num=0 ; num<raceCore.GetMaxEntry() ; num++)
				{
					int i=0;
					while(num!=raceCore.GetResult(i).iRank)i++;
					{
						int umaID = raceCore.GetUmaID(i);
						result[num] = new RaceParam();
						result[num].Rank = num + 1;
						result[num].GoalTime = raceCore.GetResult(i).fGoalTime;
						// GoalRead is filled for every finisher except the winner.
						if(num!=0)result[num].GoalRead = crsBelnelin.GetGoalRead(i);
						// 選択馬
						if(i+1==gameInfo.GetSelectUmaban()&&umaID==gameInfo.GetSelectHorseID())
						{
							player=result[num];
						}
						else if(player!=null)
						{
							// This break ends the for loop at the first finisher after the player.
							// Later positions stay unbuilt, because only player is used
							// afterwards.
							break;
						}
					}
				}	
			}
		}
	}

	/// <summary>
	/// Starts the count-up without any tutorial condition.
	/// </summary>
	private void OnFinishTweenPositionGradeAbility()
	{
		if (gradePoints != null)
		{
			gradePoints.StartCountUp();
		}
	}
	
	private void OnFinishTweenPositionGradeContent()
	{
		// Outside the tutorial this callback does nothing. It starts the count-up only in tutorial
		// step 0, or while tutorial No16 is running.
		if(!TutorialController.CheckTutorialComplete())
		{
			CRaceCore raceCore = CRaceCore.GetInstance();
			if( TutorialController.CheckTutorialProgression( TutorialController.RACE_RIDING_RESULT_0 ) )
			{
				if (gradePoints != null)
				{
					gradePoints.StartCountUp();
				}
			}
			else if( raceCore != null && raceCore.IsRunningTutorialNo16)
			{
				if (gradePoints != null)
				{
					gradePoints.StartCountUp();
				}
			}
		}
	}
}
