/*
 * Runs the in-race HUD: it fills the popularity, distance, time and lap-time labels, turns the two
 * meter needles, places one radar marker per entry and creates or removes the start scene and the
 * ability effect objects. Start must run before SetHorseRader, because it builds the per-entry
 * raderParam list that the radar placement reads and sorts. CreateStartScene hands effectRoot to
 * the start scene and clears it here, and DestroyStartScene puts the needles back to rest. The
 * static ability field holds one ability effect at a time; Update releases it once it reports it
 * is finished.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InRaceUI : RaceUIObject
{
	//-------------------------------
	//	private
	//-------------------------------
    public class RaderParam
    {
        /// <summary>
        /// Entry number this slot stands for; -1 marks an entry left off the radar on the last
        /// SetHorseRader call. Sorting reorders the slots, so this field, not the slot position,
        /// names the entry.
        /// </summary>
        public int index;
        public Vector3 pos = new Vector3();
    }
	/// <summary>
	/// One slot per entry, built in Start only when raderRoot and the race system exist; while
	/// null, SetHorseRader computes nothing for the markers.
	/// </summary>
	private List<RaderParam> raderParam;

    static string PREFAB_PATH_ROOT = "Prefab/RaceUI/";

	//-------------------------------
	//	public
	//-------------------------------
	public UILabel horseName;
	public LegQuality legQuality;

	public UILabel popularyLabel;
	public UILabel distLable;
	public UILabel timeLable;
	public UILabel lapTimeLable;
	public RaceStartScene startScene;
	public RaceCaption raceCaption;
	public RaceMeter raceMeter;
	public RaceRader raderRoot;
	public RaceTextManager textMgr;
	public RaceSpart spart;
    public GameObject effectRoot;
    public GameObject blueNeedle;
    public GameObject redNeedle;
    public GameObject highlightObject;
    private GameObject parentObject;
	/// <summary>
	/// Static, so every InRaceUI instance shares it; CreateSlideAbility creates a new effect only
	/// while this is null.
	/// </summary>
	private static RaceAbility ability;
	
	private const float NEEDLE_ROTATE_START = 160f;
	private const float NEEDLE_ROTATE_END = 360f;
	/// <summary>
	/// Equals NEEDLE_ROTATE_END minus NEEDLE_ROTATE_START (360 - 160), so a value of 0 to 100 spans
	/// the whole arc.
	/// </summary>
	private const float NEEDLE_ROTATE_RANGE = 200f;
	/// <summary>
	/// Distances below this are drawn with NGUI colour markup in SetDist.
	/// </summary>
	private const float CHANGE_COLOR_DIST = 500f;
	public const int COLOR_WHITE = 0;
	public const int COLOR_BLUE = 1;
	public const int COLOR_GREEN = 2;
	public const int COLOR_RED = 3;
	
	public const int CAMERA_NORMAL = 0;
	public const int CAMERA_LONGSHOT = 1;

    private UISprite spriteRedNeedle;
    private UISprite spriteBlueNeedle;

	void Start()
	{
		base.Start();

		if( gameInfo != null && raceCore != null )
		{
			// The selected horse number counts from 1, so it is turned into a 0-based entry index
			// here.
			int no = gameInfo.GetSelectUmaban() - 1;
			int popu = CRaceCore.GetPopularity( no );

			// Popularity text is set only when the rank falls between 0 and the entry count;
			// otherwise the label keeps its old text.
			if( popularyLabel != null && 0 <= popu && popu <= raceCore.GetMaxEntry() )
			{
				popularyLabel.text = COdds.GetPopularityText( popu );
			}
		}

		if( raderRoot != null && raceCore != null && raceCore.GetSystem() != null )
		{
			CSendToBelnelin.RaceInitData raceInit = raceCore.GetSystem().GetRaceInitData();
			raderRoot.SetRotate( raceInit.stRaceInfo.eRotateInfo );

			raderParam = new List<RaderParam>();

			for( int iEntry = 0 ; iEntry < raceCore.GetMaxEntry() ; iEntry++ )
			{
				raderParam.Add( new RaderParam() );
			}
		}

		// Random.Range with int bounds leaves out the upper bound, so the running step is 1 to 4.
		// The target step maps 1 to 5, 2 to 1, 3 to 2 and 4 to 3, so the two needles never move at
		// the same speed.
		tutorialAddRunning = UnityEngine.Random.Range(1, 5);
		tutorialAddTarget = ((tutorialAddRunning+3)%5)+1;

        // Sprites are looked up only when not already cached, so Start keeps any sprite set
        // earlier.
        if (redNeedle != null && spriteRedNeedle == null)
        {
            spriteRedNeedle = redNeedle.GetComponentInChildren<UISprite>();
        }
        if (blueNeedle != null && spriteBlueNeedle == null)
        {
            spriteBlueNeedle = blueNeedle.GetComponentInChildren<UISprite>();
        }

        if (startScene != null)
        {
            startScene.SetNeedle(spriteRedNeedle, spriteBlueNeedle, redNeedle, blueNeedle);
        }
	}

    //フットモードに合わせてハイライトオブジェクトを作る。
    public void SetFootHighlight()
    {
        // The old highlight is hidden first, so at most one highlight is created by this call.
        CommonObject.HideHightlight();
        if (legQuality != null && legQuality.HilightObject != null)
        {
            CommonObject.CreateHightlight(legQuality.HilightObject, "bottom");
        }

    }
    //ラダーモードに合わせてハイライトオブジェクトを作る。
    public void SetRaderHighlight()
    {
        CommonObject.HideHightlight();
        if (raderRoot != null && raderRoot.HilightObject != null)
        {
            CommonObject.CreateHightlight(raderRoot.HilightObject, "bottom");
        }
    }

    void Update()
    {
        // The shared ability is let go only after it says it is destroyed and no delay is pending;
        // clearing it lets SetAbilityState start the next effect.
        if (ability != null && ability.IsDestroy() && !ability.IsDelay())
        {
            ability.OnDestroy();
            ability = null;
        }
    }

    /// <summary>
    /// Removes the start scene (which also rests the needles), the radar and the shared ability
    /// object. Because ability is static, this also removes an effect started through another
    /// instance.
    /// </summary>
    public void OnDestroy()
    {
        DestroyStartScene();

        if (raderRoot != null)
        {
            raderRoot.OnDestroy();
            raderRoot = null;
        }

        if (ability != null)
        {
            GameObject.DestroyObject(ability.gameObject);
            ability = null;
        }
    }

	public void CreateStartScene()
	{
		// userInfo is taken from the CommonObject singleton only when not already set.
		if( userInfo == null &&
		    SingletonMonoBehaviour<CommonObject>.Instance != null &&
		    SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo != null )
		{
			userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		}

		// The start scene is instantiated once; while one exists, this only reruns the meter
		// startup below.
		if( startScene == null )
		{
            string path = PREFAB_PATH_ROOT + CRaceUI.GetOrientationPath() + "/RaceStartScene";
			GameObject prefab = (GameObject)ResourceLoader.Load( path );
			startScene = GameObjectUtility.InstantiateWithComponent<RaceStartScene>( prefab );

			if( startScene != null )
			{
				startScene.gameObject.transform.parent = this.transform;
				startScene.gameObject.transform.localPosition = Vector3.zero;
				startScene.gameObject.transform.localScale = Vector3.one;

				if( raceMeter != null )
				{
					startScene.SetMeterSprite( raceMeter.GetMeterSprite() );
				}

				startScene.SetRaceCore( raceCore );
				
				// effectRoot is given to the start scene and cleared here, so a scene rebuilt
				// later through RestoreStartScene receives null.
				startScene.SetEffect( effectRoot );
                effectRoot = null;
				
			}
		}

		// レースメーターのスタートアップを呼び出します。
		if( raceMeter != null )
		{
			raceMeter.Startup();
		}
	}

	/// <summary>
	/// 音声チュートリアル用。
	/// ランダムにメーターの針を動かす
	/// </summary>
	private int tutorialRunning = 0;
	private int tutorialAddRunning = 0;
	private int tutorialTarget = 0;
	private int tutorialAddTarget = 0;
	/// <summary>
	/// Draws the current values first, then steps them. Each value bounces inside 0 to 100: running
	/// 98 with step 4 becomes 102, is clamped to 100 and the step turns to -4.
	/// </summary>
	public void UpdateNeedle()
	{
		SetNeedle(tutorialRunning, tutorialTarget);
		tutorialRunning += tutorialAddRunning;
		if(tutorialRunning < 0)
		{
			tutorialRunning = 0;
			tutorialAddRunning = -tutorialAddRunning;
		}
		else if(tutorialRunning > 100)
		{
			tutorialRunning = 100;
			tutorialAddRunning = -tutorialAddRunning;
		}
		tutorialTarget += tutorialAddTarget;
		if(tutorialTarget < 0)
		{
			tutorialTarget = 0;
			tutorialAddTarget = -tutorialAddTarget;
		}
		else if(tutorialTarget > 100)
		{
			tutorialTarget = 100;
			tutorialAddTarget = -tutorialAddTarget;
		}
	}

	/// <summary>
	/// 音声チュートリアル用。
	/// メーターの針をセットする
	/// </summary>
	public void SetNeedle(int running, int target)
	{
		// Converts percent to degrees and counts back from 360: running 50 gives 100 degrees, so
		// the red needle sits at 260. Clamping keeps inputs outside 0 to 100 on the arc.
		float r = NEEDLE_ROTATE_RANGE * running / 100.0f;
		float t = NEEDLE_ROTATE_RANGE * target / 100.0f;
		if(redNeedle != null)
		{
			r = NEEDLE_ROTATE_END - r;
			r = Math.Max(r, NEEDLE_ROTATE_START);
			r = Math.Min(r, NEEDLE_ROTATE_END);
			// Only z is replaced; the needle's x and y rotation are kept.
			Vector3 rot = redNeedle.transform.eulerAngles;
			rot.z = r;
			redNeedle.transform.eulerAngles = rot;
		}
		if(blueNeedle != null)
		{
			t = NEEDLE_ROTATE_END - t;
			t = Math.Max(t, NEEDLE_ROTATE_START);
			t = Math.Min(t, NEEDLE_ROTATE_END);
			Vector3 rot = blueNeedle.transform.eulerAngles;
			rot.z = t;
			blueNeedle.transform.eulerAngles = rot;
		}
	}

	/// <summary>
	/// 音声チュートリアル用。
	/// メーターの針を0に戻す
	/// </summary>
	public void ResetNeedlePos()
	{
		// Running 0 puts the red needle at 360 and target 100 puts the blue needle at 160.
		SetNeedle(0, 100);
	}

	/// <summary>二人体制用にメーター設定にフェーズを光らせるオブジェ追加</summary>
	public void SetCondMeter( CondMeterData data )
	{	
		if( raceMeter != null )
		{
			raceMeter.SetCondMeter( data );
		}
	}

	public void SetStartRace()
	{
		if( startScene != null )
		{
			// Without the start performance the meter slides in at once; with it, the meter is
			// handed to the start scene instead.
			if( !startScene.IsPerformance() )
			{
				if( raceMeter != null )
				{
					raceMeter.PlaySlide();
				}
			}
			else
			{
				startScene.SetRaceMeter( raceMeter );
			}
		}

		if( raderRoot != null )
		{
			// Shows the radar circles and starts them scrolling when the race begins.
			raderRoot.SetCircleArrayActive( true );
			raderRoot.ScrollRader();
		}
	}

	public void RestoreStartScene()
	{
		// Builds a scene only if none exists, so it follows DestroyStartScene.
		CreateStartScene();
	}

	
	/// <summary>
	/// Resumes straight into the race: the start scene is removed and the meter's slide callback is
	/// called directly instead of playing the slide.
	/// </summary>
	public void RestoreRace()
	{
		DestroyStartScene();
		
		if( raceMeter != null )
		{
			raceMeter.SlideCallback();
		}

		if( raderRoot != null  )
		{
			raderRoot.SetCircleArrayActive( true );
			raderRoot.ScrollRader();
		}
	}

	public void SetStartGuideDestroy()
	{
		if( startScene != null )
		{
			startScene.DestroyGuide();
		}
	}

	public void DestroyStartScene()
	{
		// The needles are reset even when no start scene exists.
		ResetNeedlePos();

		if( startScene != null )
		{
			startScene.OnDestroy();
			GameObject.DestroyObject( startScene.gameObject );
			startScene = null;
		}
	}
	
	public void SetRaceCore( CRaceCore core )
	{
		base.SetRaceCore( core );
	}
	
	public void SetHorseID( int horseID )
	{
		// -1 means no horse, and both the name and leg quality are left as they were.
		if( horseID != -1 )
		{
			if( horseName != null )
			{
				horseName.text = HorseTable.GetHorseName( (UInt32)horseID );
			}
				
			if( legQuality != null )
			{
				legQuality.SetLegQuality( horseID );
			}
		}
	}
	
	public void SetParentObject( GameObject parent )
	{
		parentObject = parent;
	}
	
	public void SetDist( float dist )
	{
		if( distLable != null )
		{
			if( dist < CHANGE_COLOR_DIST )
			{
				// For example, 320 is shown as "[FFB51F]320[-]", while 600 is shown as plain
				// "600".
				distLable.text = "[FFB51F]" + dist + "[-]";
			}
			else
			{
				distLable.text = string.Empty + dist;
			}
		}
	}

	public void SetTime( float time )
	{
		if( timeLable != null )
		{
			string string_time = string.Empty;
			// time is cast to int before dividing: 65.3 gives minute 1 and second 5.3, shown as
			// "1.05.3", while 42.7 is shown as "42.7".
			int minute = (int)time / 60;
			float second = time - ( minute * 60 );

			if( minute == 0 )
			{
				string_time += second.ToString( "F1" );
			}
			else
			{
				string_time += minute + "." + second.ToString( "00.0" );
			}

			timeLable.text = string_time;
		}
	}
	
	public void SetLapTime( float[] timeArray, int[] color )
	{
		if( lapTimeLable != null )
		{
			RaceUtil.SetLapTime( lapTimeLable, timeArray, color );
		}
	}
	
	public void SetHorseRader( HorseRadar rader )
	{
		UISprite sprite = raderRoot != null ? raderRoot.GetRaderSprite() : null;

		// Nothing is placed without the race core, its system, the radar or its sprite.
		if( raceCore == null || raceCore.GetSystem() == null ||
			    raderRoot == null || sprite == null )
		{
			return;
		}

		// Entry index of the player's horse in the race data arrays.
		int gateIndex = raceCore.GetGateIndex();
		CSendToBelnelin.RaceInitData raceInit = raceCore.GetSystem().GetRaceInitData();
		BelnelinData belnelinData = raceCore.GetSystem().GetBelnelinData();

		if( raceInit == null || belnelinData == null ) return;

		TeRaceData raceData = belnelinData.stTeRaceData;
		//プレーヤーの残り距離
		float playerDistance = raceData.stEntryPlayer[ gateIndex ].stPlayerBaseInfo.stHorseMoveData.fDistance;
		//全プレーヤー平均の距離
		float avgDistance = 0.0f;

		//すべてのプレーヤーの残り距離の合計を出したもの
		for( int iEntry = 0 ; iEntry < raceCore.GetMaxEntry() ; iEntry++ )
		{
			//リザルトに含まれない出走停止馬を除く
			if( raceCore.GetResult( iEntry ) == null ||
			    raceInit.stEntryPlayer[ iEntry ].eEntryAttribute == RaceEnum.EntryAttribute.CANCEL )
			{
				continue;
			}

			avgDistance += raceData.stEntryPlayer[ iEntry ].stPlayerBaseInfo.stHorseMoveData.fDistance;
		}

		// The sum is divided by the full entry count from GetMaxEntry.
		avgDistance /= raceCore.GetMaxEntry();

		// The sprite's local scale is used as the radar size; positions are scaled by it and
		// clamped to it.
		float spriteScaleY = sprite.transform.localScale.y;
		float spriteScaleX = sprite.transform.localScale.x;
		
		// タテの比率
		float ratioVF = ( spriteScaleY / 64.0f );
		// ヨコの比率
		float ratioHX = ( spriteScaleX / 15.0f );
		
		// 現在の先頭密度
		float nowFrontDensity = 0.0f;
		// 現在のX座標
		float nowPosX = 0.0f;
		// 現在のY座標
		float nowPosY = 0.0f;
		
		// 自分と平均の差
		float differenceDist = playerDistance - avgDistance;
		// Keeps the player's marker near the centre. If the player is 25 ahead of the average, the
		// excess of 15 is taken from every entry, so the player's marker sits at 10. At -30 the
		// shift is -20, so every entry moves up by 20.
		float dashThreshold = 10.0f;
		float baseX = -spriteScaleX*0.5f + 16.0f;
		// On left-turn courses the origin moves to 52 and X is mirrored.
		if( raceInit.stRaceInfo.eRotateInfo == RaceEnum.RotateInfo.LEFT )
		{
			baseX = 52.0f;
			ratioHX = -ratioHX;
		}
		float baseY = 0.0f;

		// Clamp limits span one sprite width and height, centred on the base point.
		float minX = baseX - spriteScaleX*0.5f;
		float maxX = baseX + spriteScaleX*0.5f;
		
		float minY = baseY - spriteScaleY*0.5f;
		float maxY = baseY + spriteScaleY*0.5f;

		// 全プレーヤーのレーダー
		if( 0 < raceCore.GetMaxEntry() && raderParam != null )
		{
			int maxEntry = raceCore.GetMaxEntry();
			
			for( int iEntry = 0 ; iEntry < maxEntry ; iEntry++ )
			{
				//リザルトに含まれない出走停止馬を除く
				if( raceCore.GetResult( iEntry ) == null ||
				    raceInit.stEntryPlayer[ iEntry ].eEntryAttribute == RaceEnum.EntryAttribute.CANCEL )
				{
					// Marked -1 so the placement loop below skips it; its old position remains in
					// the slot.
					raderParam[ iEntry ].index = -1;
					continue;
				}
				
				// 先頭密度の計算
				nowFrontDensity = raceData.stEntryPlayer[ iEntry ].stPlayerBaseInfo.stHorseMoveData.fDistance - avgDistance;
				// X座標計算
				nowPosX = baseX + raceData.stEntryPlayer[ iEntry ].stPlayerBaseInfo.stHorseMoveData.X_far * ratioHX;
				nowPosX = Math.Max( nowPosX, minX );
				nowPosX = Math.Min( nowPosX, maxX );
				
				// 自分が突出しているか
				if( dashThreshold < differenceDist )
				{
					float fixDirection = differenceDist - dashThreshold;
					nowFrontDensity -= fixDirection;
				}
				// 先頭が突出しているか
				else if( differenceDist < -dashThreshold )
				{
					float fixDirection = differenceDist + dashThreshold;
					nowFrontDensity -= fixDirection;
				}
				
				// 映像座標の計算
				nowPosY = baseY + nowFrontDensity*ratioVF;
				nowPosY = Math.Max( nowPosY, minY );
				nowPosY = Math.Min( nowPosY, maxY );

				raderParam[ iEntry ].index		= iEntry;
				raderParam[ iEntry ].pos.x		= nowPosX;
				raderParam[ iEntry ].pos.y		= nowPosY;
			}

			// y座標の降順でソートする
			raderParam.Sort( 
				delegate( RaderParam param1 , RaderParam param2 ){
					// Sorts by descending y. The difference is multiplied by 1000 and truncated,
					// so entries less than 0.001 apart compare equal.
					return (int)( ( param2.pos.y - param1.pos.y ) * 1000.0f );
				}
			);

			// ソート順に沿って位置を設定
			for( int iEntry = 0 ; iEntry < maxEntry ; iEntry++ )
			{
				if( raderParam[ iEntry ].index < 0 )
				{
					continue;
				}

				// Vector3 is a struct, so changing z here leaves the stored slot unchanged.
				Vector3 bfSetPos = raderParam[ iEntry ].pos;
				
				// 選択馬・マーク馬を手前に表示
				if( gameInfo != null )
				{
					// 馬番
					int umaban = gameInfo.GetSelectUmaban();
					// マーク
					int markban = gameInfo.GetMarkUmaban();
					
					// With 16 entries, the selected horse gets z -36 and the marked horse -34; the
					// rest get -32 and up in sort order. If gameInfo is null, z keeps the slot's
					// value, which this code never sets.
					if( raderParam[ iEntry ].index + 1 == umaban )
					{
						bfSetPos.z = ( -maxEntry - 2 ) * 2.0f;
					}
					else if( raderParam[ iEntry ].index + 1 == markban )
					{
						bfSetPos.z = ( -maxEntry - 1 ) * 2.0f;
					}
					else
					{
						bfSetPos.z = ( -maxEntry + iEntry ) * 2.0f;
					}
				}
				
				raderRoot.SetPos( raderParam[ iEntry ].index, bfSetPos.x, bfSetPos.y, bfSetPos.z );
			}
		}
	}
	
	/// <summary>
	/// The same whip value goes to both the meter and the spurt display.
	/// </summary>
	public void SetTegotae( char chWhip )
	{
		if( raceMeter != null )
		{
			raceMeter.SetTegotae( chWhip );
		}

		if( spart != null )
		{
			spart.SetWhipValue( chWhip );
		}
	}
	
	private RaceAbility CreateAbility(  CRaceInitData.RacePlayerData player, int index )
	{
        // 能力発動演出設定

		CAbility.System abiSys = CAbility.getAbiData( (HorseTable.ABI)index ).system;

		string[] prefabAbilityArray1 =
		{
			"RaceSpeedAbilityFrameInOut",
			"RaceTemperAbilityFrameInOut",
			"RaceGutsAbilityFrameInOut",
			"RaceExplodeAbilityFrameInOut",
			"RaceMinusAbilityFrameInOut"
		};

		string[] prefabAbilityArray2 =
		{
			"RaceSpeedAbility",
			"RaceTemperAbility",
			"RaceGutsAbility",
			"RaceExplodeAbility",
			"RaceMinusAbility"
		};

		// A system outside the array range fails the assertion and no effect is created.
		if( (int)abiSys < 0 || prefabAbilityArray1.Length <= (int)abiSys )
		{
			Assertion.Assert( false );
			return null;
		}

		Debug.Log( "InRaceUI.cs CreateAbility System Index : " + abiSys.ToString() );

        // メインになるフレーム
		string prefabPath = string.Empty;
		GameObject prefab = null;

		prefabPath = PREFAB_PATH_ROOT + CRaceUI.GetOrientationPath() + "/" + prefabAbilityArray1[(int)abiSys];
		prefab = (GameObject)ResourceLoader.Load( prefabPath );
		RaceAbility raceAbility = GameObjectUtility.InstantiateWithComponent<RaceAbility>( prefab );
        if (raceAbility != null)
        {
            // parentObject must be set through SetParentObject first, since its transform is used
            // here.
            raceAbility.gameObject.transform.parent = parentObject.transform;
            raceAbility.gameObject.transform.localPosition = Vector3.zero;
            raceAbility.gameObject.transform.localScale = Vector3.one;
            raceAbility.SetPlayerAndIndex(player, index);
        }

		// 演出のフレームのプレハブをロード
		RacePerformanceAbility raceAbilityPerformance = null;
		// The performance prefab is loaded only in performance mode and starts inactive.
		if( CRaceUI.IsPerformance() )
		{
			prefabPath = PREFAB_PATH_ROOT + CRaceUI.GetOrientationPath() + "/" + prefabAbilityArray2[(int)abiSys];
			prefab = (GameObject)ResourceLoader.Load( prefabPath );
			raceAbilityPerformance = GameObjectUtility.InstantiateWithComponent<RacePerformanceAbility>( prefab );
            if (raceAbilityPerformance != null)
            {
                raceAbilityPerformance.gameObject.transform.parent = parentObject.transform;
                raceAbilityPerformance.gameObject.transform.localPosition = Vector3.zero;
                raceAbilityPerformance.gameObject.transform.localScale = Vector3.one;

                raceAbilityPerformance.gameObject.SetActive(false);
            }
		}

		// 演出へ参照を渡す
        if (raceAbility != null)
        {
            // Links the two objects both ways; outside performance mode the frame is bound to
            // null.
            raceAbility.SetBindAbility(raceAbilityPerformance);

            if (raceAbilityPerformance != null)
            {
                raceAbilityPerformance.SetRaceAbility(raceAbility);
            }
        }

        return raceAbility;
	}

	public void CreateSlideAbility( CRaceInitData.RacePlayerData player, int index )
	{
		// Does nothing while an ability effect exists, so only one runs at a time.
		if( ability == null )
		{
			ability = CreateAbility( player, index );
		}
	}

	public void SetAbilityState( CRaceInitData.RacePlayerData player )
	{
		//禁止要請の確認
		if( ability != null || player == null || RaceTextManager.IsVisibleLastSpart() || RaceTextManager.IsVisiblePace())
		{
			return;
		}

		// The loop runs over the length of eAbiState and reads eAbiIndex at the same positions.
		for( int iAbi = 0 ; iAbi < player.eAbiState.Length ; iAbi++ )
		{
			if( player.eAbiIndex[ iAbi ] <= -1 || player.eAbiState[ iAbi ] == RaceEnum.ABI_STATE.NULL ||
				player.eAbiState[ iAbi ] == RaceEnum.ABI_STATE.GONE || player.eAbiState[ iAbi ] == RaceEnum.ABI_STATE.MISSED )
			{
				continue;
			}

			// One AUTO_GO per call starts an effect, is marked GONE and stops the loop. Each
			// AUTO_MISS met before it raises a dialog and is marked MISSED, so later calls skip
			// it.
			if( player.eAbiState[ iAbi ] == RaceEnum.ABI_STATE.AUTO_GO )
			{
				CreateSlideAbility( player, player.eAbiIndex[ iAbi ] );
				player.eAbiState[ iAbi ] = RaceEnum.ABI_STATE.GONE;
				break;
			}
			else if( player.eAbiState[ iAbi ] == RaceEnum.ABI_STATE.AUTO_MISS )
			{
				RaceTextManager.RequestAbilityDialog( player.eAbiIndex[ iAbi ], false );
				player.eAbiState[ iAbi ] = RaceEnum.ABI_STATE.MISSED;
			}
		}
	}

    //----------------------------------
    //  デバッグ用
    //----------------------------------
    private void SwitchCamera()
    {
        CCamRace cameraRace = CCamRace.Instance();
        CCamRace.JOCKEY_VIEW view = cameraRace.GetNowJkyView();
        // Toggles between normal and NERAWAKA; any other current view switches to normal.
        CCamRace.JOCKEY_VIEW nextView = (view == CCamRace.JOCKEY_VIEW.VIEW_NORMAL ? CCamRace.JOCKEY_VIEW.NERAWAKA : CCamRace.JOCKEY_VIEW.VIEW_NORMAL);
        cameraRace.RequestJkyView(nextView);
    }
    private void SetTurnLeft()
    {
    }
    private void SetTurnRight()
    {
    }
    private void ResetCamera()
    {
    }
}
