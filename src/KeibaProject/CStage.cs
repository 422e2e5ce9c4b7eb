/*
 * Builds and manages the race course stage. The constructor reads the track ID from the race init
 * data, looks up the track's path name, registers the course prefab path, creates this object's
 * root and creates the starting gates for the maximum entry count. CreateModel then loads and
 * instantiates the course models and adds per-track directional lights through SetupLighting. It
 * also hides every child renderer tagged "kari" and sorts those renderers into numbered groups
 * taken from their names. Once the race reaches START_AIR, UpdateKarisaku shows only the groups it
 * is given. OnDestroy releases the groups, the gate manager and the root object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//============================================================
// コース＆スカイボックス管理クラス.
//============================================================
class CStage : CBaseObject
{
    /// <summary>
    /// Number of directional light slots per model; it sizes every per-light array in SetupLighting
    /// and is the light column index passed to both lighting tables.
    /// </summary>
    public static int LIGHT_MAX = 2;

    //--------------------------------------------------------
    //	定数群.
    //--------------------------------------------------------
    const int MODEL_COURSE  = 0;    // 0:コース.
    const int MODEL_FAR     = 1;    // 1:遠景.
    const int MODEL_NEAR    = 2;    // 2:近景.
    const int MODEL_SKY     = 3;    // 3:空絵.
    const int MODEL_MAX     = 4;    // 空絵含めた計.

    const int NONE = 0;
    const int INVISIBLE_INCRS = 1;
    const int INVISIBLE_OUTCRS = 2;

    //--------------------------------------------------------
    //	メンバ変数.
    //--------------------------------------------------------
    private int raceTrackId = 0;     // 競馬場ID.
    /// <summary>
    /// Filled from GetPathName in the constructor; it forms the resource path and names the gate
    /// manager's assets.
    /// </summary>
    private string raceTrackName = string.Empty;
    /// <summary>
    /// Only slots 0 and 1 are written, by the CreateModel loop that runs from MODEL_COURSE up to,
    /// but not including, MODEL_NEAR.
    /// </summary>
    private GameObject[] modelRootObj = new GameObject[2];      // モデルオブジェクト(コース＆空絵).
    private CGateManager gateManager;       // スターティングゲート管理クラス.
    /// <summary>
    /// Renderer groups indexed by the number parsed from each "kari" renderer's name; the array
    /// gets one slot per collected renderer, so a parsed number must be below that count to be
    /// stored.
    /// </summary>
    List<MeshRenderer>[] kariList;

    /// <summary>
    /// Cleared in OnDestroy; CreateModel refuses to run when it or its system or init data is
    /// missing.
    /// </summary>
    private CRaceCore raceCore;

    //--------------------------------------------------------
    //	Func群.
    //--------------------------------------------------------
    //---------------------------------------
    // ○生成処理.
    //---------------------------------------
    public CStage(GameObject rootObject, CRaceCore core)
    {
        raceCore = core;
        // The track ID is kept for SetupLighting, which uses it as the row key into the lighting
        // table.
        raceTrackId = raceCore.GetSystem().GetRaceInitData().stRaceInfo.eRaceTrackID;
        raceTrackName = GetPathName(raceTrackId);
        // With a path name such as "Tokyo", the registered path is "Stage_Tokyo/prefab/Tokyo"; an
        // out-of-range ID yields "Stage_/prefab/".
        AddResourcePath("Stage_" + raceTrackName + "/prefab/" + raceTrackName);     // コース・空絵.
        CreateRootObject("CStage", rootObject);

        // Runs after the name and root object are set up, because the gate manager is built from
        // GetMyObject() and GetRaceTrackerName().
        CreateGateManager(rootObject, raceCore.GetMaxEntry());
    }

    /// <summary>
    /// Maps a track ID to its identification string from KeibajyoTable, returning an empty string
    /// when the table instance is missing.
    /// </summary>
    public static string GetPathName(int refIndex)
    {
        KeibajyoTable table = KeibajyoTable.GetInstance();
        if (table != null)
        {
            // A negative or too-large index trips the assertion and falls back to an empty string
            // instead of reading past the table.
            if (refIndex < 0 || table.GetLength() <= refIndex)
            {
                Assertion.Assert( false );
                return string.Empty;
            }
            return KeibajyoTable.GET_KJ_IDENTIFICATION(refIndex);
        }
        return string.Empty;
    }

    //---------------------------------------
    // ○初期設定.
    //---------------------------------------
    public void Setup()
    {

    }

    //---------------------------------------
    // ○破棄処理.
    //---------------------------------------
    public void OnDestroy()
    {
        // Dropping the core reference makes any later CreateModel call fail its precondition
        // check.
        raceCore = null;

        // Every slot was filled with a list in CreateModel, so each is cleared before the array is
        // released.
        if (kariList != null)
        {
            for (int i = 0; i < kariList.Length; ++i)
            {
                kariList[i].Clear();
                kariList[i] = null;
            }

            kariList = null;
        }

        // The gates are torn down before the base object's own OnDestroy.
        DeleteGateManager();
        GetMySelf().OnDestroy();
    }

    //---------------------------------------
    // ○コース・空絵.
    //---------------------------------------
    //   コースの名称を渡す.
    //---------------------------------------
    public string GetRaceTrackerName()
    {
        return raceTrackName;
    }

    //---------------------------------------
    // ○スターティングゲート関連.
    //---------------------------------------
    //   ゲート管理クラスの取得.
    //---------------------------------------
    public CGateManager GetGateManager()
    {
        return gateManager;
    }
    //---------------------------------------
    //   ゲートの作成.
    //---------------------------------------
    public void CreateGateManager(GameObject rootObject, int nNum)
    {
        // instance作成.
        if (gateManager == null)
        {
            // An existing manager is reused, so repeated calls only run CreateGate again with the
            // new count.
            gateManager = new CGateManager(GetMyObject(), GetRaceTrackerName());
        }

        // モデル作成.
        gateManager.CreateGate(nNum);
    }
    //---------------------------------------
    //   ゲートの削除.
    //---------------------------------------
    public void DeleteGateManager()
    {
        // 削除.
        if (gateManager != null)
        {
            // The manager is destroyed before the reference is cleared, so a second call does
            // nothing.
            gateManager.OnDestroy();
            gateManager = null;
        }
    }

    //---------------------------------------
    // ○ライト設定
    //---------------------------------------
    private void SetupLighting(GameObject parent)
    {
        // Per-slot defaults are position and rotation zero, white, intensity 0 and unused; a slot
        // becomes a light only if some table value differs from these defaults.
        Vector3[] Pos = new Vector3[LIGHT_MAX];
        Vector3[] Rot = new Vector3[LIGHT_MAX];
        Color[] kColor = new Color[LIGHT_MAX];
        float[] kIntensity = new float[LIGHT_MAX];
        bool[] lightFg = new bool[LIGHT_MAX];
        for (int i = 0; i < LIGHT_MAX; ++i)
        {
            Pos[i] = Vector3.zero;
            Rot[i] = Vector3.zero;
            kColor[i] = Color.white;
            kIntensity[i] = 0.0f;
            lightFg[i] = false;
        }


        // The LightingTR table is loaded for every instantiated model, since CreateModel calls
        // this once per model.
        LightingTable lightingTable = new LightingTable();
        bool rgbFg = false;
        if (lightingTable != null)
        {
            lightingTable.Load("Table/Download/LightingTR", true);
            Debug.Log("LightingTRTable : " + lightingTable.ToString());
            for (int n = 0; n < LIGHT_MAX; ++ n)
            {
                Vector3 pos = lightingTable.GetPos(raceTrackId, n);
                // An all-zero vector counts as "not set", so a light can never be placed
                // deliberately at the exact parent origin through the table.
                if (pos.x != 0 || pos.y != 0 || pos.z != 0)
                {
                    lightFg[n] = true;
                    Pos[n] = pos;
                }
                Vector3 rot = lightingTable.GetRot(raceTrackId, n);
                if (rot.x != 0 || rot.y != 0 || rot.z != 0)
                {
                    lightFg[n] = true;
                    Rot[n] = rot;
                }
                Color light = lightingTable.GetColor(raceTrackId, n);
                // White is the "unset" color, so a table entry cannot force pure white over the
                // default.
                if (light != Color.white)
                {
                    kColor[n] = light;
                    lightFg[n] = true;
                }
                float intensity = lightingTable.GetIntensity(raceTrackId, n);
                // Only positive intensities mark a slot; zero or negative table values leave it
                // unused unless another field sets it.
                if (0.0f < intensity)
                {
                    kIntensity[n] = intensity;
                    lightFg[n] = true;
                }
            }
            // The ambient color is written globally to RenderSettings, and only when the table
            // value is not white.
            Color ambient = lightingTable.GetAmbient(raceTrackId);
            if (!ambient.Equals(Color.white))
            {
                RenderSettings.ambientLight = ambient;
            }

            // When the track is flagged for RGB ambient, a second table keyed by weather or season
            // overrides the values read above.
            rgbFg = lightingTable.IsRGBAmbient(raceTrackId);
        }

        if (rgbFg)
        {
            LightingRGBAmbientTable rgbTable = new LightingRGBAmbientTable();
            if (rgbTable != null)
            {
                rgbTable.Load("Table/Download/LightingRGBAmbient", true);
                Debug.Log("LightingRGBAmbientTable : " + rgbTable.ToString());
                // Season and weather stay at -1 when the shared CommonObject or its game
                // information is unavailable, and then the override is skipped.
                GameInfo gameInfo = null;
                if (SingletonMonoBehaviour<CommonObject>.Instance != null
                    && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
                {
                    gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
                }
                int season     = -1;    // PrmSeason.
                int weather    = -1;    // WeatherType.
                if (gameInfo != null)
                {
                    RaceSettingsTable raceSettings  = gameInfo.GetRaceSettingsTable();
                    season                          = RaceTable.GetSeazon(gameInfo.GetRaceID());
                    weather                         = raceSettings.GetCurrentWeather(gameInfo.GetDataID());
                }

                // The override runs when at least one of season and weather is known.
                if (season != -1 || weather != -1)
                {

                int opk         = 0;    // テーブルのカラー設定値.
                // The row key is chosen as follows: rain or snow of either strength uses row 4,
                // sunny uses row 5, and any other weather falls back to the season value.
                if (weather == RaceDefine.WeatherType.RAINFALL || weather == RaceDefine.WeatherType.HARD_RAIN
                || weather == RaceDefine.WeatherType.SNOWFALL || weather == RaceDefine.WeatherType.HARD_SNOW)
                {
                    opk	= 4; // テーブルの'雨、雪' 省略.
                }
                else if (weather == RaceDefine.WeatherType.SUNNY)
                {
                    opk	= 5; // テーブルの'晴れ' 省略.
                }
                else
                {
                    // Two season values are folded onto existing rows before use: MONSOON reads
                    // the AUTUMN row and AUTUMN_MONSOON reads the SUMMER row.
                    if (season == RaceDefine.PrmSeason.MONSOON)
                    {
                        season = RaceDefine.PrmSeason.AUTUMN;
                    }
                    else if (season == RaceDefine.PrmSeason.AUTUMN_MONSOON)
                    {
                        season = RaceDefine.PrmSeason.SUMMER;
                    }
                    opk	= season;
                }


                // The same "positive intensity" and "non-white color" rules apply here,
                // overwriting any values taken from LightingTR for the same slot.
                for (int n = 0; n < LIGHT_MAX; n ++)
                {
                    float intensity = rgbTable.GetIntensity(opk, n);
                    if (0.0f < intensity)
                    {
                        kIntensity[n] = intensity;
                        lightFg[n] = true;
                    }
                    Color light = rgbTable.GetColor(opk, n);
                    if (light != Color.white)
                    {
                        kColor[n] = light;
                        lightFg[n] = true;
                    }
                }
                // A non-white ambient from this table replaces whatever LightingTR set earlier.
                Color ambient = rgbTable.GetAmbient(opk);
                if (!ambient.Equals(Color.white))
                {
                    RenderSettings.ambientLight = ambient;
                }
                }
            }
        }

        // Slots whose flag is still false get no GameObject and stay null in this array.
        GameObject[] objLight = new GameObject[lightFg.Length];

        for (int n = 0; n < lightFg.Length; ++ n)
        {
            if (!lightFg[n])
            {
                continue;
            }

            // A new GameObject never carries a Light, so the component is always added and
            // configured here.
            objLight[n] = new GameObject("Light" + n);
            Light lightComp = objLight[n].GetComponent<Light>();
            if (lightComp == null)
            {
                lightComp = objLight[n].AddComponent<Light>();
                if (lightComp == null)
                {
                    Debug.LogError("light = null Error!!");
                    // Returning here stops creating the remaining slots as well, not just this
                    // one.
                    return;
                }
                lightComp.type	= LightType.Directional;
                lightComp.intensity	= kIntensity[n];
                lightComp.cullingMask	= 0;
                // The light affects only the "Object3D" layer. The mask with 31 keeps the shift
                // within 0 to 31; if the layer is missing, NameToLayer returns -1 and the bit for
                // layer 31 is used.
                lightComp.cullingMask	|= (1 << (LayerMask.NameToLayer("Object3D") & 31));
                lightComp.color	= kColor[n];
            }
            // The light is parented to the instantiated model so it is destroyed with it.
            objLight[n].transform.parent = parent.transform;

            objLight[n].transform.localPosition = Vector3.zero;
            objLight[n].transform.localScale = Vector3.one;
            // Position comes from the table as a local offset from the model, while rotation is
            // applied as world Euler angles.
            objLight[n].transform.localPosition	= Pos[n];
            objLight[n].transform.eulerAngles	= Rot[n];
            GameObjectUtility.SetLayer(objLight[n], "Object3D");
        }
    }

    //---------------------------------------.
    // ○コース＆空絵モデル生成.
    //---------------------------------------.
    // 設定済みforレース情報で生成.
    public void CreateModel()
    {
        // The track data must already be set up, as the gate and course models depend on it.
        if (raceCore == null || raceCore.GetSystem() == null || raceCore.GetSystem().GetRaceInitData() == null)
        {
            Assertion.Assert( false );
            return;
        }

        // ゲートモデル生成.
        if (gateManager != null)
        {
            // Gate models are built before the course models.
            gateManager.CreateModel();
        }

        // モデル生成.
        List<string> arrayLit = null;
        // Collects every "kari" renderer across all models before they are grouped by number in
        // the second phase.
        List<MeshRenderer> karilist = new List<MeshRenderer>();

        try
        {
            // Covers model categories 0 and 1. When a category has several paths, each
            // instantiation overwrites the same modelRootObj slot while the earlier instance stays
            // in the scene.
            for (int i = MODEL_COURSE; i < MODEL_NEAR; i++)
            {
                arrayLit = GetResourcePathList(i);
                if (arrayLit == null)
                {
                    continue;
                }
                for (int n = 0; n < arrayLit.Count; n++)
                {
                    // A failed load is logged and skipped so the remaining paths still load.
                    var asset = ResourceLoader.Load(arrayLit[n]);
                    if (asset == null)
                    {
                        Debug.LogError("ResourceLoader.Load(" + arrayLit[n] + ") Failed!!");
                        continue;
                    }
                    modelRootObj[i] = GameObject.Instantiate(asset) as GameObject;
                    if (modelRootObj[i] == null)
                    {
                        continue;
                    }
                    // Each instantiated model gets its own set of table-driven lights as children.
                    SetupLighting(modelRootObj[i]);

                    RegistTargetObject regist = modelRootObj[i].GetComponent<RegistTargetObject>();
                    // When the prefab has no RegistTargetObject, one is added, registering the
                    // first direct child whose name contains "_near" as its only part.
                    if (regist == null)
                    {
                        regist = modelRootObj[i].AddComponent<RegistTargetObject>();
                        if (regist == null)
                        {
                            continue;
                        }
                        regist.parts = new GameObject[1];
                        GameObject obj =null;
                        for (int j = 0; j < modelRootObj[i].transform.childCount; ++ j)
                        {
                            obj = modelRootObj[i].transform.GetChild(j).gameObject;
                            if (obj.name.LastIndexOf("_near") >= 0)
                            {
                                regist.parts[0] = obj;
                                break;
                            }
                        }
                    }
                    // The loaded model is moved under this stage's root object.
                    regist.transform.parent = GetMyObject().transform;

                    for (int j = 0; j < regist.GetPartsCount(); j ++)
                    {
                        GameObject getCpy = regist.GetRegistObject(j);
                        if (getCpy == null)
                        {
                            continue;
                        }
                        // Searches all descendants of every registered part, so "kari" renderers
                        // at any depth are found.
                        MeshRenderer[] getRenders = getCpy.GetComponentsInChildren<MeshRenderer>();
                        if (getRenders == null)
                        {
                            continue;
                        }
                        for (int k = 0; k < getRenders.Length; k ++)
                        {
                            if (getRenders[k] == null)
                            {
                                continue;
                            }
                            // Renderers tagged "kari" are hidden at once and remembered; untagged
                            // renderers are left untouched.
                            if (getRenders[k].tag.Equals("kari"))
                            {
                                getRenders[k].gameObject.SetActive(false);
                                karilist.Add(getRenders[k]);
                            }
                        }
                    }
                }
            }
        }
        catch(Exception e)
        {
            // An exception aborts the rest of loading, but the grouping phase below still runs on
            // whatever was collected.
            Assertion.AssertMessage( false, "Stage.cs CreateModel e:" + e.Message );
        }

        try
        {
            // An empty collection gives a zero-length array, and later UpdateKarisaku calls with a
            // non-empty list return early.
            kariList = new List<MeshRenderer>[karilist.Count];
            if (kariList != null)
            {
                for (int i = 0; i < karilist.Count; ++ i)
                {
                    kariList[i] = new List<MeshRenderer>();
                }

                // The group number is read from right after "kari" or, failing that, after "_no".
                string[] word = {"kari", "_no"};
                string getName = string.Empty;
                string sIndex = string.Empty;
                int n = 0;
                int indexof = 0;
                int refIndex = 0;
                for (; n < karilist.Count; ++ n)
                {
                    getName = karilist[n].name;
                    if (string.IsNullOrEmpty( getName ))
                    {
                        continue;
                    }
                    for (int i = 0; i < word.Length; ++ i)
                    {
                        // The index points just past the matched word, for example 4 for "kari" at
                        // position 0.
                        indexof = getName.IndexOf(word[i]) + word[i].Length;
                        if (indexof != (int)-1)
                        {
                            // One or two characters are taken as the number. For "kari5" (length 5
                            // < 4+2) the text is "5", and for "kari03" it is "03", which parses to
                            // group 3.
                            if (getName.Length < (indexof + 2))
                            {
                                sIndex = getName.Substring(indexof, 1);
                            }
                            else
                            {
                                sIndex = getName.Substring(indexof, 2);
                            }

                            try
                            {
                                // A non-numeric text or a group number outside the array throws,
                                // is logged, and moves on to the next word, so the renderer may
                                // stay ungrouped.
                                refIndex = int.Parse(sIndex);
                                kariList[refIndex].Add(karilist[n]);
                                Debug.Log("indexOf : " + indexof + ", strIndex : " + sIndex + ", refIndex : " + refIndex);
                                break;
                            }
                            catch (Exception e)
                            {
                                if (null != e)
                                {
                                    Debug.Log("Stage.cs e:" + e.Message);
                                }
                            }
                        }
                    }
                }

                // Every grouped renderer is made inactive again, so all groups start hidden.
                List<MeshRenderer> refList = null;
                for (int i = 0; i < kariList.Length; i ++)
                {
                    refList = kariList[i];
                    if (refList == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < refList.Count; j ++)
                    {
                        if (refList[j] == null)
                        {
                            continue;
                        }
                        if (refList[j].gameObject.activeSelf)
                        {
                            refList[j].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        catch(Exception e)
        {
            Assertion.AssertMessage( false, "Stage.cs CreateModel e:" + e.Message );
        }
    }
    /// <summary>
    /// Shows only the renderer groups whose numbers are in enableList and hides every other group.
    /// </summary>
    public void UpdateKarisaku(List<int> enableList)
    {
		CRaceCore core = CRaceCore.GetInstance();
		if(core == null || core.GetSystem() == null)
		{
			return;
		}
		// Nothing changes while the race state is before START_AIR.
		if(core.GetSystem().GetCurrentState() < CRaceSystem.RACESTATE.START_AIR)	// レース準備中なら.
		{
			return;
		}
		if(enableList == null || kariList == null)	// 情報不足.
		{
			return;
		}
		// A list longer than the number of groups is rejected as a whole, with no change made.
		if(kariList.Length < enableList.Count)	// 情報不足.
		{
			return;
		}

        List<MeshRenderer> refList = null;
        // All groups are hidden first, so groups missing from enableList end up inactive.
        for (int i = 0; i < kariList.Length; i ++)
        {
            refList = kariList[i];
            if (refList == null)
            {
                continue;
            }
            for (int j = 0; j < refList.Count; j ++)
            {
                if (refList[j] == null)
                {
                    continue;
                }
                if (refList[j].gameObject.activeSelf)
                {
                    refList[j].gameObject.SetActive(false);
                }
            }
        }

        // Each listed index is applied in order. Duplicates are harmless, and numbers at or above
        // the group count are skipped.
        int n = 0;
        int refIndex = 0;
        while (n < enableList.Count)
        {
            refIndex = enableList[n];
            // Only this upper bound is checked before indexing.
            if (kariList.Length > refIndex)
            {
                refList = kariList[refIndex];
                if (refList != null)
                {
                    for (int j = 0; j < refList.Count; j ++)
                    {
                        if (refList[j] == null)
                        {
                            continue;
                        }
                        if (!refList[j].gameObject.activeSelf)
                        {
                            refList[j].gameObject.SetActive(true);
                        }
                    }
                }
            }
            ++ n;
        }
    }
}
