/*
 * Runs one race scene as a singleton: it holds the race system, the camera, the stage and one
 * horse and jockey model per runner, and each frame it copies the system's data onto those models.
 * Setup runs in this order: Create builds the root and camera; InitRaceData sets the entry data,
 * own gate, result slots and camera far plane; then CreateEntryStage, CreateEntryHorse and
 * CreateEntryJockey build the scene, with one jockey per horse that was built. Each frame,
 * UpdateHorseAndJockeyPos poses, animates, hides or destroys each runner, RunCameraProcess places
 * the camera, and UpdateStage updates the rails and gate until the race ends. Pause, input, the
 * popularity table and the result checks read the same state. Release tears all of it down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CRaceCore
{
	/// <summary>
	/// The single live instance, set by the constructor and cleared by OnDestroy; GetInstance
	/// returns null before construction and after destruction.
	/// </summary>
	static CRaceCore mySelf;

	/// <summary>
	/// Race simulation wrapper that supplies the init data, the current state and the per-frame
	/// data. Release destroys it and sets it to null, after which GetSystem returns null and a
	/// later Create returns false.
	/// </summary>
	private RACESYSTEM System = new RACESYSTEM();
	private GameObject rootObject = null;
	/// <summary>
	/// Horse and jockey lists are parallel: position i of each belongs to the same runner. Slots
	/// can become null when UpdateHorseAndJockeyPos destroys a runner, so readers must check for
	/// null.
	/// </summary>
	private List<CHorse>			HorseArray = new List<CHorse>();
	private List<CJockey>			JockeyArray = new List<CJockey>();
	private GameInfo gameInfo = null;

	public static string RACE_CAMERA_OBJECT_NAME = "CameraObject";
	public static string RACE_CAMERA_TAG_NAME = "MainCamera";
	private GameObject cameraObject = null;
	private Camera camera = null;

	private const int SYSTEMVOLUME = 0;

	/// <summary>
	/// Level-of-detail type last applied by SetModelType to every model.
	/// </summary>
	private int CurrentModelType = 0;
	
	private CStage stage = null;
	private SoundData currentSound = null;
	private RaceInputCatcher inputCatcher = null;

	private CRaceUI raceUI = new CRaceUI();
		
	//レース再開用
	private Define.RaceState recordState;
		
	public bool IsRunningTutorialNo16 { get; set; }
	public bool IsRunningTutorialNo29 { get; set; }

	/// <summary>
	/// Per-gate popularity rank, with 0 as the most favoured; it is static, so every instance
	/// shares it, and Release clears it.
	/// </summary>
	private static int [] popularity = null;		//人気順
	
	private string nextSceneName = string.Empty;
	
	//ステータス遷移
	public const int ST_INITIALIZE = 0;
	/// <summary>
	/// SetInitTecmoDll(true) moves status to ST_UPDATE; status starts at ST_INITIALIZE.
	/// </summary>
	public const int ST_UPDATE = 2;
	//情報
	int status = 0;
	//[TecmoDLL]情報
	bool IsInitedTecmoDll = false;
	
	// 汎用一時変数
	private Vector3 m_vCurrentPos = Vector3.zero;
	/// <summary>
	/// Scratch pose values overwritten on every use by UpdateHorseAndJockeyPos and UpdateGate; they
	/// carry nothing from one call to the next.
	/// </summary>
	private Quaternion m_qCurrentRot = Quaternion.identity;
	/// <summary>
	/// Half turn about the Y axis, multiplied onto incoming runner and gate rotations to convert
	/// them to this scene's coordinate system.
	/// </summary>
	private Quaternion m_qRotate = Quaternion.AngleAxis(180f, Vector3.up);
	
	//FAR 初期値
	private const int CAMERA_FIELD_OF_VIEW = 60;
	private const float CAMERA_NEAR = 1;
	/// <summary>
	/// Default far clip distance; InitRaceData replaces it when the track table has a value for the
	/// track.
	/// </summary>
	private const float CAMERA_FAR = 2000;
	public static CRaceCore GetInstance(){
		return mySelf;
	}
	
	/// <summary>
	/// Returns the rank for a gate, or -1 when no table is set or the index is outside it; the
	/// out-of-range case also asserts.
	/// </summary>
	public static int GetPopularity(int index){
		if(popularity != null){
			if(index<0 || popularity.Length <= index){
				Assertion.Assert(false);
				return -1;
			}
			
			return popularity[index];
		}
		
		return -1;
	}

	
	
	/// <summary>
	/// 人気順を配列で返す
	/// </summary>
	
	public static int [] GetPopularity(){
		return popularity;
	}

    /// <summary>
	/// 人気順 計算
    /// </summary>
	/// <param name='outArray'>
	/// Out array.
	/// </param>
    /// <param name='freeHandyArray'>
    /// Free handy array.
    /// </param>
    public static void CalcPopularity(ref int[] outArray, FreeHandy[] freeHandyArray)
    {
        // Both arrays are required. Every element of outArray must start at -1, which marks a gate
        // not yet ranked. freeHandyArray needs at least as many elements as outArray.
        if(outArray == null || freeHandyArray == null) {
            Assertion.Assert(false);
            return;
        }

        // 人気は多くて18人
        int maxEntry = outArray.Length;	//18
        int maxFH = 0;					//最大FH
        int grIndex = 0;				//ゲート番号
        int cnt = 0;					//配列カウンタ
        int maxIndex = 0;				//最大FHの配列要素番号

        //-1状態にすると、まだ決まっていない要素を探し出す時短になりそうだけど、さほどじゃなさそうだからやめとく
        while(cnt < maxEntry) {
            // Selection by raceFH: each pass starts at the first unranked gate, scans the later
            // gates for a strictly larger raceFH and gives the winner the next rank, so ties go to
            // the lower gate. Example, raceFH {5, 9, 5}: pass 0 picks gate 1, pass 1 keeps gate 0
            // against the equal gate 2, pass 2 takes gate 2, giving {1, 0, 2}.
            while(outArray[grIndex] != -1) {
                grIndex++;
            }
            maxFH = freeHandyArray[grIndex].raceFH;
            maxIndex = grIndex;
            for(int i = grIndex + 1; i < maxEntry; i++) {
                if(outArray[i] != -1) {
                    continue;
                }
                int fh = freeHandyArray[i].raceFH;
                if(maxFH < fh) {
                    maxFH = fh;
                    maxIndex = i;
                }
            }
            outArray[maxIndex] = cnt;
            cnt++;
            // The search restarts at gate 0 because unranked gates can be anywhere in the array.
            grIndex = 0;
        }

        // Logs each gate's final rank.
        for(int i = 0; i < outArray.Length; i++) {
            Debug.Log("popularity[ " + i + " ] = " + outArray[i]);
        }
    }
	
	public static void SetPopularity(int [] array){
		
		if(popularity != null){
			popularity = null;	//解放しないとメモリ食ってるっぽい。
		}
		
		// Stores a copy, so later changes to the caller's array do not alter the table.
		popularity = new int [ array.Length];
		Array.Copy( array, popularity, array.Length);
	}

	
	
	
	public CRaceCore() {
		// A second construction asserts but still replaces the registered instance.
		if( mySelf != null) {
			Assertion.Assert(false);
		}
		mySelf = this;

		// The UI binds to the scene object named Panel, looked up by name at construction.
		GameObject panel = GameObject.Find("Panel");
		raceUI.Initialize(panel);
		raceUI.SetRaceCore( this);		//レースコア情報設定
		
		if(currentSound == null) {
			currentSound = new SoundData();
		}		
	}

	//*****************************************************************
	//関数名	: OnDestroy
	//機能		: 削除
	//*****************************************************************
	public void OnDestroy(){
		// Release runs while the instance is still registered; it is unregistered afterwards.
		Release();
		mySelf = null;
	}
	
	/************************************************
	*		get関数起点									*
	*************************************************/
	
	public RACESYSTEM GetSystem() {
		return System;
	}
	
	public RaceInputCatcher GetInputCatcher() {
		return inputCatcher;
	}
	
	public CRaceUI GetRaceUI() {
		return raceUI;
	}

	private bool pauseFlagImpl = false;
	public bool IsPause() { return pauseFlagImpl; }

	private int myGateIndex = 0;
	public int GetGateIndex() { return myGateIndex; }
	
	/// <summary>
	/// レースの一時停止.
	/// </summary>
	/// <param name='pauseFlag'>
	/// Pause flag.
	/// </param>
	public void SetPause(bool pauseFlag) {
		// A time scale of 0 freezes time-scaled updates. Only sound effects are paused here;
		// background music is not touched.
		if(pauseFlag) {
			Time.timeScale = 0;
			GRSPSoundPlayer.PauseSEAll(true);
		}
		else {
			Time.timeScale = 1;
			// On resume, sound comes back only when the user's sound setting is on; otherwise it
			// is disabled through SetDisable. With no user info, only the time scale is restored.
			if(CommonObject.Instance != null && CommonObject.Instance.TargetUserInfo != null) {
				UserInfo prop = CommonObject.Instance.TargetUserInfo;
				if(prop != null) {
					if(prop.IsSoundVolume() == true) {
						GRSPSoundPlayer.PauseSEAll(pauseFlag);
						GRSPSoundPlayer.PauseBGM(pauseFlag);
					}
					else {
						GRSPSoundPlayer.SetDisable();
					}
				}
			}
		}
		pauseFlagImpl = pauseFlag;
	}
	
	/// <summary>
	/// Sets the pause all.
	/// </summary>
	/// <param name='pauseFlag'>
	/// Pause flag.
	/// </param>
	public void SetPauseAll(bool pauseFlag) {
		// The UI is paused before the core's time scale and sound change.
		raceUI.SetPause(pauseFlag);
		SetPause(pauseFlag);
	}
	

	/// <summary>
	/// ステータスゲット.
	/// </summary>
	/// <returns>
	/// ステータス.
	/// </returns>
	public int GetStatus() {
		return status;
	}
	
	/// <summary>
	/// [TecmoDLL]Status.
	/// </summary>
	/// <returns>
	/// The in[tecmod ll].
	/// </returns>
	public bool IsInitialize() {
		return IsInitedTecmoDll;
	}
	
	
	/************************************************
	*		set関数起点									*
	*************************************************/
		/// <summary>
	/// ステータスセット.
	/// </summary>
	/// <param name='st'>
	/// ステータスセットデータ.
	/// </param>
	public void SetStatus(int st) {
		status = st;
	}
	
	public void SetInitTecmoDll(bool flag) {
		
		// Logs the file, line and method of the current stack frame for tracing.
		System.Diagnostics.StackFrame aSFrame = new System.Diagnostics.StackFrame();
		Debug.Log(aSFrame.GetFileName() + " : " + aSFrame.GetFileLineNumber() + " : " + aSFrame.GetMethod().ToString());
		
		
		// Only true advances the status. False clears the flag but leaves the status unchanged.
		if(flag) {
			SetStatus(ST_UPDATE);
		}
		IsInitedTecmoDll = flag;
	}


	/************************************************
	*		get関数終点									*
	*************************************************/
	
	public CHorse GetHorse(int index){
		// The index is the list position, which equals the gate number only if every horse model
		// loaded. The slot may be null after its runner was destroyed.
		return HorseArray[index];
	}

	public CJockey GetJockey(int index){
		return JockeyArray[index];
	}

	public CRaceInitData.RaceResultData GetResult( int index){
		// The index is the gate number; InitRaceData adds one entry per runner in gate order.
		return ResultDataArray[index];
	}
	
	
	/// <summary>
	/// Filled by InitRaceData and set to null by Release.
	/// </summary>
	private List<CRaceInitData.RaceResultData> ResultDataArray = new List<CRaceInitData.RaceResultData>();
	
	
	public int GetMaxEntry() {
		// Planned entry count from InitRaceData; it can be larger than GetHorseCount when some
		// horse models failed to load.
		return maxEntry;
	}
	
	/// <summary>
	/// エントリー数 多分SA数を指すはず
	/// </summary>
	/// <returns>
	/// The entry number.
	/// </returns>
	public int GetHorseCount() {
		return HorseArray.Count;
	}

	
	
	/// <summary>
	/// Registers the root, resets the lists and the init flag, and builds the race camera only on
	/// the first call; later calls reuse it and only reparent it to the new root. Returns false
	/// when the system or the camera is missing.
	/// </summary>
	public bool Create(GameObject root) {
		//ゲームオブジェクトのルート登録
		rootObject = root;
		// Clearing drops the references only; no model is destroyed here.
		HorseArray.Clear();
		JockeyArray.Clear();
		IsInitedTecmoDll = false;
		if(System == null) {
			Debug.LogError("System = null Error!!");
			return false;
		}
		
		//カメラオブジェクト作成
		if(cameraObject == null) {
				
			cameraObject = new GameObject( RACE_CAMERA_OBJECT_NAME);
			if(cameraObject == null) {
				Debug.LogError("cameraObject = null Error!!");
				return false;
			}
			cameraObject.tag = RACE_CAMERA_TAG_NAME;
			
			// A new empty GameObject has no Camera, so the settings below are applied when the
			// component is added.
			camera = cameraObject.GetComponent(typeof(Camera)) as Camera;
			if(camera == null) {
				camera = cameraObject.AddComponent(typeof(Camera)) as Camera;
				if(camera == null) {
					Debug.LogError("camera = null Error!!");
					return false;
				}
				camera.fieldOfView = CAMERA_FIELD_OF_VIEW;
				camera.nearClipPlane = CAMERA_NEAR;
				camera.farClipPlane = CAMERA_FAR;
				camera.transform.position = Vector3.zero;
				// Depth-only clearing keeps what earlier cameras drew behind the race view.
				camera.clearFlags = CameraClearFlags.Depth;
				// Removes the Object2D and Screen layers from this camera. NameToLayer returns -1
				// for an unknown name, and -1 & 31 gives 31, so a missing layer clears bit 31
				// instead of shifting by a negative count.
				camera.cullingMask &= ~(1 << (LayerMask.NameToLayer( "Object2D") & 31));
				camera.cullingMask &= ~(1 << (LayerMask.NameToLayer( "Screen") & 31));
			}
		}

		//カメラ親子設定
		cameraObject.transform.parent = rootObject.transform;
		return true;
	}
	

	//[TecmoDLL]用初期化
	public bool InitTecmoDll(Define.RaceState enRaceState) {
		
		// The state is stored before the switch, so it changes for every value. PADDOCK asserts,
		// TITLE runs the race init, and any other state does nothing more.
		System.SetCurrentState(enRaceState);
		switch(enRaceState) {
			
		case Define.RaceState.PADDOCK:
			Assertion.Assert(false);
			break;
			
		case Define.RaceState.TITLE:
			InitRaceForTecmodll();
			break;
		}
		
		return true;
	}

	//ステージ作成
	public bool CreateEntryStage() {
		stage = new CStage( rootObject, this);
		if(stage == null) {
			Debug.LogError("m_stage = null Error!!");
			return false;
		}
		
		if(stage != null) {
			// Model data is loaded, then instantiated, then set up.
			stage.LoadModel();
			stage.CreateModel();
			stage.Setup();
		}

		return true;
	}

	
	
	private int maxEntry = 0;					//出走エントリー数
	//エントリー馬作成
	public bool CreateEntryHorse() {
		// The palette table exists only while horses are built; it is deleted after the loop.
		CHorse.CreatePaletteTable();									//色加工用

		// Saddle colours come from gameInfo, so InitRaceData must run first; it also sets maxEntry
		// and the init data read below.
		PopupDialog.PlayerSaddlePopupExclusive_RaceResult.SaddleData saddleData = RaceUtil.GetClothAndFontColor( gameInfo);
		CHorse.saddleClothNumber = saddleData;
		
		
		CSendToTecmo.RaceInitData raceInitData = System.GetRaceInitData();
		
		//馬
		for( int i=0; i < maxEntry; i++) {
			// Horse i gets number i + 1. A horse whose model fails to load is dropped, which
			// shifts later list positions down one against gate numbers.
			CHorse horse = new CHorse( rootObject);
			if(horse.LoadModel()) {
				horse.CreateModel(raceInitData.stEntryPlayer[i].umaID,i + 1);
				HorseArray.Add(horse);
			}
			else {
				horse = null;
			}
		}
		
		//全部作り終わったら配列を解放
		CHorse.DeletePaletteTable();

		CAccessoryManager.DeleteCommonPalette();
		
		return true;
	}

	//エントリー馬一頭削除
	private void DeleteEntryHorse(int iHorseIndex) {
		
		if( HorseArray[iHorseIndex] != null) {
			HorseArray[iHorseIndex] = null;
		}
		// RemoveAt shifts every later horse down one slot, so list positions stop matching gate
		// numbers and the jockey list.
		HorseArray.RemoveAt(iHorseIndex);
	}
	
	/// <summary>
	/// エントリー馬削除
	/// </summary>
	private void DeleteEntryHorse() {
		int count = 0;
		//配列が5個だけしかない原因がここでデータをクリアしてるから
		//修正時はこの行に注意！
		count = HorseArray.Count;
		// Slots are nulled and the list cleared without calling each horse's OnDestroy.
		for(int i = 0; i < count; i++) {
			if(HorseArray[i] != null) {
				HorseArray[i] = null;
			}
		}
		HorseArray.Clear();
		
		// Shared palettes are deleted as well, so any later horse creation depends on
		// CreateEntryHorse building them again.
		CAccessoryManager.DeleteCommonPalette();
		
		CHorse.DeletePaletteTable();
	}
	
	//エントリー騎手作成
	public bool CreateEntryJockey() {
		// Timing uses real seconds and is logged in milliseconds.
		float debugProfileStart = Time.realtimeSinceStartup;
		
		CSendToTecmo.RaceInitData raceInitData = System.GetRaceInitData();

		CJockey jockey = null;
		
		//初期化時に色味をセット
		CJockey.SetPantsType( raceInitData);
		
		CJockey.CreatePaletteTable();

		// One jockey per created horse, using the entry data at the same index, so both lists end
		// with the same length, as UpdateHorseAndJockeyPos requires.
		for( int i=0; i < HorseArray.Count; i++) {
			
			jockey = new CJockey( rootObject);
			jockey.LoadModel(raceInitData.stEntryPlayer[i].jockeyID);
			jockey.CreateModel(
				raceInitData.stEntryPlayer[i].umaID,	//馬ID
			    raceInitData.stEntryPlayer[i].jockeyID,	//騎手ID
				HorseArray.Count,				//登場馬総数
				i							//何番目に登場した馬か(0スタート
			);
			JockeyArray.Add(jockey);
		}
		
		//全部作り終わったら配列を解放
		CJockey.DeletePaletteTable();

		float debugProfileEnd = Time.realtimeSinceStartup;
		Debug.Log ("CreateEntryJockey Time : " + ((debugProfileEnd - debugProfileStart) * 1000f) + " ms");
		return true;
	}
	
	/// <summary> 
	/// エントリー騎手削除
	/// </summary>
	public void DeleteEntryJockey() {
		int count = 0;
		//配列が5個だけしかない原因がここでデータをクリアしてるから
		//修正時はこの行に注意！
		count = JockeyArray.Count;
		for(int i = 0; i < count; i++) {
			if(JockeyArray[i] != null) {
				JockeyArray[i] = null;
			}
		}
		JockeyArray.Clear();
		CJockey.DeletePaletteTable();
	}



	
	//快走馬のセットアップ
	public bool IsSetupKaeshiuma(){
		bool flag = false;
		CRaceInitData.RaceData stRaceInfo = GetSystem().GetRaceInitData().stRaceInfo;
		// True only when the race grade equals GradeClassNo.OP.
		if(stRaceInfo.eGrade == (int)Define.GradeClassNo.OP){
			flag = true;
		}
		
		return flag;
	}

	/// <summary>
	/// カメラ処理.
	/// </summary>
	public void RunCameraProcess() {
		
		// Nothing is placed until horses exist.
		if(HorseArray.Count <= 0) {
			return;
		}

		Quaternion cameraRotate = cameraObject.camera.transform.rotation;
		Vector3 v3CameraPos = cameraObject.camera.transform.position;
		TeCameraSetting teCameraSetting = System.GetTecmoData().stTeCameraSetting;

		
		// The position always comes from the camera setting; the value read from the transform
		// above is replaced.
		v3CameraPos = teCameraSetting.vPosition;
		
		// The field of view is applied only when it is a real positive number; NaN or 0 keeps the
		// previous value.
		if(!float.IsNaN( teCameraSetting.fFOV_X) && 0 < teCameraSetting.fFOV_X) {
			cameraObject.camera.fieldOfView = teCameraSetting.fFOV_X;
		}
		
		//****************************************
		// X Y Z回転によるカメラ方向指定
		//****************************************
		if(teCameraSetting.bUseTargetMethod == false) {
			
			// Rotation mode: the setting's quaternion is used as is.
			cameraRotate = teCameraSetting.qQuaternion;
			cameraObject.camera.transform.position = v3CameraPos;
			cameraObject.camera.transform.rotation = cameraRotate;
			
		}
		//****************************************
		// 注視位置によるカメラ方向指定
		//****************************************
		else {
			
			
			Vector3 v3TargetPos  = (Vector3)teCameraSetting.vTargetPos;
			
			cameraObject.camera.transform.position = v3CameraPos;
			// LookAt uses the world up axis, so this mode gives no roll.
			cameraObject.camera.transform.LookAt(v3TargetPos);
		}
	}
	
	/// <summary>
	/// 入力時の処理.
	/// </summary>
	/// <param name='catcher'>
	/// Catcher.
	/// </param>

	public void SetInputCatcher(RaceInputCatcher catcher) {
		inputCatcher = catcher;
	}	
	
	public void InputProcess(RaceInputCatcher catcher, RaceInputCatcher.InputType currentInputType) {
		// レースタイトル表示中はスキップのみ受け付ける
		if(raceUI != null && raceUI.IsRaceTitle()) {
			if(raceUI.IsSkipRaceTitle() && currentInputType == RaceInputCatcher.InputType.TAP) {
				raceUI.SkipRaceTitle();
			}
			return;
		}

		
		if(System != null) {
			// Otherwise all input goes to the race system.
			System.OnInput(catcher, currentInputType);	
		}
	}
	
	/// <summary>
	/// サウンド処理.
	/// </summary>
	public void SoundProcess() {

	}


	//馬と騎手の位置更新
	public void UpdateHorseAndJockeyPos() {
		
		
		// Lists must pair one to one; on a mismatch nothing is updated this frame.
		if(HorseArray.Count != JockeyArray.Count) {
			Assertion.Assert(false);
			return;
		}
		
		TecmoData stTecmoData = System.GetTecmoData();
		
		Vector3 currentHorseEulerAngles = Vector3.zero;
		
		RacePlayer stTeRacePlayer = null;
		int count = HorseArray.Count;
		
		CHorse horse = null;
		CJockey jockey = null;

		
		for(int i = 0; i < count; i++) {
			if(HorseArray[i] != null) {
				// Runner i is read from the entry at gate i, so this relies on list position
				// equalling gate number.
				stTeRacePlayer = stTecmoData.stTeRaceData.stEntryPlayer[(int)i];
				// visibleFlag 0 shows and drives the runner, 1 hides it, and 2 destroys both
				// models and nulls their slots; the null check above then skips that index on
				// later frames.
				if(stTeRacePlayer.visibleFlag == 0) {
					horse = HorseArray[i];
					jockey = JockeyArray[i];
					
					if(horse.GetMyObject().activeSelf == false) {
						horse.GetMyObject().SetActive(true);
						jockey.GetMyObject().SetActive(true);
					}
					//ヨーロッパデータの座標系は左手なので右手座標系に変換。
					m_vCurrentPos = stTeRacePlayer.stPlayerBaseInfo.stHorseMoveData.vPosition; 
					m_qCurrentRot.Set(
					stTeRacePlayer.stPlayerBaseInfo.stHorseMoveData.qRotation.x,
					stTeRacePlayer.stPlayerBaseInfo.stHorseMoveData.qRotation.y,
					stTeRacePlayer.stPlayerBaseInfo.stHorseMoveData.qRotation.z,
					stTeRacePlayer.stPlayerBaseInfo.stHorseMoveData.qRotation.w);
					
					// Conversion step one: multiply by a half turn about Y; then the Euler Z angle
					// is negated. An identity rotation, for example, ends as a 180° yaw with no
					// roll.
					m_qCurrentRot = m_qCurrentRot * m_qRotate;

					currentHorseEulerAngles = m_qCurrentRot.eulerAngles;
					currentHorseEulerAngles.z = -currentHorseEulerAngles.z;
					m_qCurrentRot = Quaternion.Euler(currentHorseEulerAngles);
					horse.SetPosAndRot(m_vCurrentPos, m_qCurrentRot);
					//馬モーション開始
					if(stTeRacePlayer.stHorseMotionIndex.bClearIndex) {
						horse.ClearPlayMotionId();
						// The clear request is used once: the flag is reset in the shared runner
						// data so the next frame does not clear again.
						stTeRacePlayer.stHorseMotionIndex.bClearIndex = false;
					}
					// Neck and body play from the race table on layers 1 and 2 of part 0, tail on
					// layer 3 of part 1, mane on layer 0 of part 2. The SetCurAniTime calls below
					// use the same pairs with part first.
					horse.PlayBlendAnimation(
						MotionTable.GetRaceHorseMotionTables(),
						stTeRacePlayer.stHorseMotionIndex.iNeckMotionIndex,
						1,
						0,
						true
						);
					horse.PlayBlendAnimation(
						MotionTable.GetRaceHorseMotionTables(),
						stTeRacePlayer.stHorseMotionIndex.iBodyMotionIndex,
						2,
						0,
						true
						);
					horse.PlayBlendAnimation(
						MotionTable.GetTailMotionTables(),
						stTeRacePlayer.stHorseMotionIndex.iTailMotionIndex,
						3,
						1,
						true
						);
					horse.PlayAnimation(
						MotionTable.GetManeMotionTables(),
						stTeRacePlayer.stHorseMotionIndex.iManeMotionIndex,
						0,
						2,
						true
						);
					//馬のモーションタイムをセット
					horse.SetCurAniTime(0, 1, stTeRacePlayer.stHorseMotionIndex.fHrsNeckMotPer);
					horse.SetCurAniTime(0, 2, stTeRacePlayer.stHorseMotionIndex.fHrsBodyMotPer);
					horse.SetCurAniTime(1, 3, stTeRacePlayer.stHorseMotionIndex.fHrsTailMotPer);
					horse.SetCurAniTime(2, 0, stTeRacePlayer.stHorseMotionIndex.fHrsManeMotPer);



					//騎手位置
					jockey.SetPosAndRot(m_vCurrentPos, m_qCurrentRot);
					//騎手モーション開始
					if(stTeRacePlayer.stJockeyMotionIndex.bClearIndex) {
						jockey.ClearPlayMotionId();
						stTeRacePlayer.stJockeyMotionIndex.bClearIndex = false;
					}
					// Head, body and right-hand motions each get their own layer on the jockey's
					// body part.
					jockey.PlayBlendAnimation(
						MotionTable.stJockeyMotionTable,
						stTeRacePlayer.stJockeyMotionIndex.iNeckMotionIndex,
						CJockey.ANIM_HEAD,
						CJockey.PARTS_BODY,
						true);
					
					jockey.PlayBlendAnimation(
						MotionTable.stJockeyMotionTable,
						stTeRacePlayer.stJockeyMotionIndex.iBaseMotionIndex,
						CJockey.ANIM_BODY,
						CJockey.PARTS_BODY,
						true);
					
					jockey.PlayBlendAnimation(
						MotionTable.stJockeyMotionTable,
						stTeRacePlayer.stJockeyMotionIndex.iArmMotionIndex,
						CJockey.ANIM_RHAND,
						CJockey.PARTS_BODY,
						true);
					
					//騎手のモーションタイムをセット
					jockey.SetCurAniTime(
						CJockey.PARTS_BODY,
						CJockey.ANIM_HEAD,
						stTeRacePlayer.stJockeyMotionIndex.fJkyNeckDirPer);
					
					jockey.SetCurAniTime(
						CJockey.PARTS_BODY,
						CJockey.ANIM_BODY,
						stTeRacePlayer.stJockeyMotionIndex.fJkyBaseMotPer);
					
					jockey.SetCurAniTime(
						CJockey.PARTS_BODY,
						CJockey.ANIM_RHAND,
						stTeRacePlayer.stJockeyMotionIndex.fJkyArmMotPer);
					
					jockey.SetWhipHandLeft(stTeRacePlayer.stJockeyMotionIndex.bWhipHoldLeft);
					
					// Update runs after every pose and motion value is set.
					jockey.Update();
				}
				else if(stTeRacePlayer.visibleFlag == 1) {
					horse = HorseArray[i];
					jockey = JockeyArray[i];
					
					// Horse and jockey are hidden together, based on the horse's active state.
					if(horse.GetMyObject().activeSelf == true) {
						horse.GetMyObject().SetActive(false);
						jockey.GetMyObject().SetActive(false);
					}
				}
				else if(stTeRacePlayer.visibleFlag == 2) {
					// Destroyed slots stay in the lists as null, so the other runners keep their
					// indices.
					HorseArray[i].OnDestroy();
					HorseArray[i] = null;
					
					JockeyArray[i].OnDestroy();
					JockeyArray[i]= null;
				}
				
			}
		}
	}
	
	//ステージモデルのデロゲ
	public void ReleaseStage() {
		if(stage != null) {
			// Destroys the stage and drops the reference; calling again does nothing.
			stage.OnDestroy();
			stage = null;
		}
	}
	
	/// <summary>
	///  レース開始時からqのする場面でつかわれる。
	///  ・プレイ画面へ戻ったとき（おまかせレースのリトライとか）
	///  ・タイトル戻り
	///  ・アプリ終了時
	/// </summary>
	public void Release() {
		// The popularity table is static, so clearing it affects every caller of GetPopularity.
		if(popularity != null){
			popularity = null;
		}
		if(gameInfo != null){
			gameInfo = null;
		}
		
		
		rootObject = null;
		
		//馬
		DeleteEntryHorse();
		//騎手
		DeleteEntryJockey();
		
		//入力時
		if(inputCatcher != null){
			inputCatcher = null;
		}
		
		//ステージ　終了時に開放っぽい。
		if(stage!=null) {
			stage.OnDestroy();
			stage = null;
		}

		
		//レースに必要なデータ解放
		if(System != null) {
			// System, the result list and the UI become null below, so after Release this instance
			// cannot set up another race; Create returns false.
			System.OnDestroy();
			System = null;
		}
		//着順
		if(ResultDataArray != null){
			ResultDataArray.Clear();
			ResultDataArray = null;
		}
		//レースサウンド
		if(currentSound != null){
			currentSound.OnDestroy();
			currentSound = null;
		}
		
		//カメラ
		if(cameraObject != null) {
			// Unity destroys the camera object at the end of the current frame.
			UnityEngine.Object.Destroy( cameraObject);
			cameraObject = null;
		}
		
		//UI
		if(raceUI != null) {
			raceUI.OnDestroy();
			raceUI = null;
		}
		
		nextSceneName = string.Empty;
	}
	
	//レース初期化用データを作成
	//引数1：game：
	//引数2：userInfo：
	public void InitRaceData(GameInfo game, UserInfo userInfo) {
		
		gameInfo = game;
		
		// UI 初期化
		if(raceUI != null) {
			raceUI.SetGameInfo(gameInfo);
			raceUI.SetUserInfo(userInfo);
		}

		//引渡しデータクラス作成
		CSendToTecmo.RaceInitData RaceInfo = new CSendToTecmo.RaceInitData();
		//TecmoInitData初期設定
		gameInfo.SetRaceInitData( ref RaceInfo, ref maxEntry);

		// デバッグ状態としてビルドされているとき
		if(Debug.isDebugBuild) {
			// In debug builds the entry players are overwritten with debug data after the normal
			// fill.
			gameInfo.SetDebugData(ref RaceInfo.stEntryPlayer, maxEntry);
		}

		for(int i=0; i<maxEntry; i++) {
			// One result slot per entry, in gate order. The list is appended to and not cleared,
			// so a second call without Release leaves the old slots at the front.
			ResultDataArray.Add( RaceInfo.stEntryPlayer[i].stRsResultData);
		}
		
		//ワールドオフセット * 4 特に使われていない
		RaceInfo.vWorldOffset = new Vector4( 0, 0, 0, 0);
		//自身のゲートインデックスを求める
		for( int i = 0; i < maxEntry; i++) {
			// Own gate is the first entry with attribute 0; if none matches, myGateIndex keeps its
			// previous value, which is 0 on a new instance.
			if(RaceInfo.stEntryPlayer[i].eEntryAttribute == 0) {
				myGateIndex = i;
				break;
			}
		}
		RaceInfo.ID = myGateIndex;
		

		
		//レース開始データ設定
		System.SetRaceInitData(RaceInfo);
		
		// Far plane from the track table; -1 means the table has no value, which keeps the 2000
		// default.
		if(camera != null){
			KeibajyoTable keibajyoTable = KeibajyoTable.GetInstance();
			
			float cameraFarDistance = CAMERA_FAR;
			
			int raceTrackId = GetSystem().GetRaceInitData().stRaceInfo.eRaceTrackID;
			int newDistance = keibajyoTable.GetCameraFarDistance(raceTrackId);
			if(newDistance != -1){
				cameraFarDistance = newDistance;
			}
			
			camera.farClipPlane = cameraFarDistance;
		}
	}

	//馬、騎手初期情報初期化 レース画面入っても呼ばれる
	public void InitPaddockForTecmodll() {
	
	}
	
	/// <summary>
	//馬、騎手レース初期情報初期化 レース初期化時に呼ばれてた気がする
	/// </summary>
	public void InitRaceForTecmodll() {
		//出走データを作成しメディアへ送る
		System.Init();
	}
	

	
	/// <summary>
	/// Determines whether this instance is race state.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is race state; otherwise, <c>false</c>.
	/// </returns>
	public bool IsRaceState() {
		// True only in the RACE state.
		Define.RaceState raceState = GetSystem().GetCurrentState();
		if(raceState == Define.RaceState.RACE){
			return true;
		}
		
		return false;
	}
	
	public bool IsRaceEnd(){
		//レースUIでのカウントダウンが終わっていないと、勝敗発表時のスローが効かないのでそのまま進められちゃう対策
		if(raceUI.GetStartCount() <= 0){
			Define.RaceState raceState = GetSystem().GetCurrentState();
			if(raceState == Define.RaceState.RESULT) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 仮作：パス作成後ゲート空を開けて呼ぶ用
	//パスインデックスのリストをすべてとってくる
	//それをまとめてステージ処理に送る
	//ステージ処理では、引数で受け取ったパス上のカリサクを開け閉めする
	/// </summary>
	public void UpdateKarisaku() {
		CPathData temp = CPathData.Instance();
		// Sends the current rail index list to the stage when both the stage and the path data
		// exist.
		if(stage != null && temp != null) {
			List<int> KariNoCorse = temp.GetKariIndexList();
			stage.UpdateKarisaku(KariNoCorse);
		}
	}
	
	//Tecmoから送られてくるゲート情報を渡して更新
	public void UpdateGate(TeRaceData stTeRaceData) {
		
		// Gate visibleFlag 0 shows and updates the gate, 1 hides it, and 2 deletes the gate
		// manager, after which this check skips updates.
		if(stage != null && stage.GetGateManager() != null) {
			CGateManager gateManager = stage.GetGateManager();
			
			if(stTeRaceData.visibleFlag == 0) {
				//ヨーロッパデータの座標系は左手なので右手座標系に変換。
				m_vCurrentPos = stTeRaceData.vGatePos.v;
				m_qCurrentRot = stTeRaceData.qGateRotate.q;
				m_qCurrentRot = m_qCurrentRot * m_qRotate;
				//画面に表示中
				if(gateManager.GetMyObject() != null && (gateManager.GetMyObject().activeSelf == false)) {
					gateManager.GetMyObject().SetActive(true);
				}
				//レース状態の場合ゲートを開ける
				if(GetSystem().GetCurrentState() == Define.RaceState.RACE) {
					// The open request is repeated every frame while the state is RACE.
					gateManager.UpdateOpen();
				}
				//ゲート更新
				gateManager.Update(GetSystem().GetRaceInitData(), m_vCurrentPos, m_qCurrentRot);
			}
			else if(stTeRaceData.visibleFlag == 1) {
				//画面から消えている
				if(gateManager.GetMyObject() != null && gateManager.GetMyObject().activeSelf == true) {
					gateManager.GetMyObject().SetActive(false);
				}
			}
			//領域解放処理
			else if(stTeRaceData.visibleFlag == 2) {
				//ゲートの解放
				stage.DeleteGateManager();
			}
		}
	}
	
	
	/// <summary>
	/// Determines whether this instance is winner.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is winner; otherwise, <c>false</c>.
	/// </returns>
	public bool IsWinner() {
		
		if(IsRaceEnd()) {
			CRaceInitData.RaceResultData data = ResultDataArray[myGateIndex];
			// Rank 0 is first place. Called before the race ends, it asserts and returns false.
			if(data.iRank == 0) {
				return true;
			}
			return false;
		}
		else {
			Debug.Log("レース終わっていないのに勝敗判定しようとしてるのでアサート!!");
			Assertion.Assert(false);
		}
		
		return false;
	}
	
	
	/// <summary>
	/// シーン遷移名をセット.
	/// </summary>
	/// <param name='name'>
	/// シーン名.
	/// </param>
	public void SetChangeSceneName(string name) {
		CommonObject.BlackOut(1f);		//フェードアウト
		nextSceneName = name;
	}
	
	/// <summary>
	/// シーン遷移名をゲット.
	/// </summary>
	/// <returns>
	/// The change scene name.
	/// </returns>
	public string GetChangeSceneName() {
		return nextSceneName;
	}

	//モデルのLoD設定用
	public int GetModelType() {
		return CurrentModelType;
	}
	
	//モデルのLoD設定用
	public void SetModelType( int type) {
		
		CHorse horse = null;
		// Null slots left by destroyed runners are skipped; the type is stored even when no models
		// exist.
		for( int i=0; i<HorseArray.Count; i++) {
			horse = HorseArray[i];
			if(horse != null) horse.SetModelType( type);
		}
		
		CJockey jockey = null;
		for( int i=0; i<JockeyArray.Count; i++) {
			jockey = JockeyArray[i];
			if(jockey != null) jockey.SetModelType( type);
		}
		CurrentModelType = type;
	}
	
	//モデルのLoD更新(秒間再描画fpsの設定変更用)
	public void UpdateModelType() {
		Define.RaceState state = GetSystem().GetCurrentState();
		// Compares against the state saved by UpdateCurrentState, so it has to run before that
		// call each frame. A change into WINNING_RUN or LOSE_RUN switches every model to type 1.
		if(recordState != state) {
			//続けたときに勝敗モードで再描画
			if(state == Define.RaceState.WINNING_RUN || state == Define.RaceState.LOSE_RUN) {
				SetModelType( 1);
			}
		}
	}
	
	public void UpdateCurrentState() {
		// Saves the current state for the next UpdateModelType comparison.
		recordState = GetSystem().GetCurrentState();
	}
	
	//ステージの更新
	public void UpdateStage() {
		
		// Rails and gate stop updating once IsRaceEnd is true.
		if(IsRaceEnd() == false) {
			//仮作：パス作成後ゲート空を開けて呼ぶ用
			UpdateKarisaku();
			
			if(GetSystem() != null && GetSystem().GetTecmoData() != null && GetSystem().GetTecmoData().stTeRaceData != null) {
				UpdateGate(GetSystem().GetTecmoData().stTeRaceData);
			}
		}
	}
		
	//引数のゲート番号の馬の馬種IDをゲット
	public int GetUmaID(int index) {
		// Asserts and returns -1 when the system, its init data or the index is invalid.
		if(GetSystem() == null ||
			GetSystem().GetRaceInitData() == null ||
			index < 0 || GetSystem().GetRaceInitData().stEntryPlayer.Length <= index) {
			Assertion.Assert(false);
		}
		else {
			return GetSystem().GetRaceInitData().stEntryPlayer[index].umaID;
		}
		
		return -1;
	}



}
