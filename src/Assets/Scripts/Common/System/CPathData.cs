/*
 * Loads one race track's binary path file and turns it into course sections, linked section lists
 * and lists of temporary fence indices sorted by status. The constructor calls LoadPathData, which
 * builds the file name and reads the current ground's section block into PathSect objects and the
 * shared m_piSectDataAddr table. It then builds the goal-side and race-side link lists and the
 * fence lists. Callers map a running distance to a section and spline position with UpdateSectInfo
 * and read heights with GetCrsHeight. Each frame they call TempFenceMainOnFrame, so that
 * GetKariIndexList returns the list for the player's distance. Destroy drops the instance, so the
 * next Instance() loads again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class CPathData
{
    public const int CRS_SDATA_SIZE = 0xde00;//コース高低・カーブ定義サイズの最大値 57344

    /// <summary>
    /// Upper bound on sections per course; it sizes the section array and both link arrays.
    /// </summary>
    private const int SECT_MAX = 40;
    /// <summary>
    /// Spline samples per section; 201 samples give 200 interpolation intervals.
    /// </summary>
    private const int IDIV_NUM = 201;
    /// <summary>
    /// Height samples per section; 101 samples give 100 interpolation intervals.
    /// </summary>
    private const int HDIV_NUM = 101;
    /// <summary>
    /// Number of ints copied out of the file for each temporary fence record.
    /// </summary>
    private const int TEMP_FENCE_DAT_NUM = 128;
    private static CPathData pInstance;

    private static string ROOT_PATH       = "Stage_";
    private static string ROOT_PATH_AFTER = "/path/path_";

    private CRsRaceInitData m_inInitData;
    private CGeneralPurpose m_inGene;

    /// <summary>
    /// Goal-side links form a closed ring; the last race-side link leads into the first goal link.
    /// </summary>
    private PathLink[] m_stGoalLink = new PathLink[SECT_MAX];
    private PathLink[] m_stRaceLink = new PathLink[SECT_MAX];

    private PathSect[] m_stSection = new PathSect[SECT_MAX];
    /// <summary>
    /// Converted start offset, added to every distance passed to GetNowSectDist.
    /// </summary>
    private float m_fStartOffset;

    /// <summary>
    /// Shared float table: section i's 201 spline samples start at i*302 and its 101 height samples
    /// follow directly.
    /// </summary>
    private float[] m_piSectDataAddr;

    private string m_sFileName;

    private int   m_iTempFenceNum;
    /// <summary>
    /// Taken as a raw int from the file, not scaled by PATH_ItoF.
    /// </summary>
    private float m_fTempFenceCngDist;
    private Status m_UsingTempFenceStatus;
    /// <summary>
    /// One list per Status value, indexed by the enum cast to int.
    /// </summary>
    private List<int>[] m_TempFenceList = new List<int>[(int)Status.NUM];

    /// <summary>
    /// Values 0 to 3 index m_TempFenceList, NUM sizes it, and INVALID marks the state before any
    /// load.
    /// </summary>
    private enum Status
    {
        G1_DISP = 0,

        NORMAL,
        BEF_LIM,
        AFT_LIM,

        NUM,

        INVALID = -1,
    };

    //変換
    public static float PATH_ItoF(int val) { return val / 1000000.0f; }

    //コンストラクタ
    public CPathData()
    {
        m_inInitData = CRsRaceInitData.Instance();
		m_inGene     = CGeneralPurpose.Instance();
        m_fStartOffset = 0;
        m_iTempFenceNum       = 0;
        m_fTempFenceCngDist   = 0;
        m_UsingTempFenceStatus = Status.INVALID;

        // Every slot gets an object up front because the loaders only assign fields on existing
        // slots.
        for (int i = 0; i < SECT_MAX; ++i)
        {
            m_stGoalLink[i] = new PathLink();
            m_stRaceLink[i] = new PathLink();
        }

        //初期化
        for (int i = 0; i < m_stSection.Length; ++i)
        {
            m_stSection[i] = new PathSect();
        }

        for (int i = 0; i < (int)Status.NUM; ++i)
        {
            m_TempFenceList[i] = new List<int>();
        }


        //レース共通位置データを一時テーブルに格納
        m_piSectDataAddr = new float[CRS_SDATA_SIZE];
        // Loading runs last because it writes into the section, link and fence arrays and the
        // table above. If the file is missing, these stay empty and UpdateSectInfo returns early
        // on the null section.
        LoadPathData();
    }

    //抹殺
    ~CPathData()
    {
        m_piSectDataAddr = null;
    }

    //===========================================
    //外部用クラス命令定義
    //-------------------------------------------

    //インスタンス生成
    public static CPathData Instance()
    {
        // Created and loaded on first call; later calls reuse the same data until Destroy.
        if (pInstance == null) { pInstance = new CPathData(); }
        return pInstance;
    }

    //破棄
    public static void Destroy()
    {
        // Clearing the static reference makes the next Instance() build and load a new CPathData.
        if (pInstance != null)
        {
            pInstance = null;
        }
        pInstance = null;
    }

    //読み込む path ファイルの名前を作る
    private void SetLoadFileName(int rt_id)
    {
        Assertion.Assert((0 <= rt_id && rt_id < (int)Define.RACE_TRACK_ID.RACE_TRACK_NUM));

        // In the paddock, PDK_PADDOCK picks "pdk" and any other track picks "pdj"; otherwise the
        // stage name comes from CStage.
        if (m_inGene.isPaddock())
        {
            if (rt_id == (int)Define.RACE_TRACK_ID.PDK_PADDOCK)
            {
                m_sFileName = GetPathName("pdk");
            }
            else
            {
                m_sFileName = GetPathName("pdj");
            }
        }
        else if (m_inGene.isTitleToGoaled())
        {
            m_sFileName = GetPathName(rt_id);
        }
        else
        {
            // In neither mode, m_sFileName keeps its previous value.
            Assertion.Assert(false);
        }
        Debug.Log("PathData m_sFileName = " + m_sFileName);
    }

    //数値からパス名を算出。infoに依存
    private string GetPathName(int rt_id)
    {
		string stage = CStage.GetPathName(rt_id);
		return GetPathName(stage);
    }

    private string GetPathName(string identify)
    {
		// For example, "pdk" gives "Stage_pdk/path/path_pdk".
		return ROOT_PATH + identify + ROOT_PATH_AFTER + identify;
    }

    //ファイル読み込み
    private void LoadPathData()
    {
        try
        {
			//ロード・ファイル名を取得する為にターゲットコースを取得
            int  rt_id = m_inInitData.GetRaceTrackID();
            SetLoadFileName(rt_id);
            
            byte[] file_data = ResourceLoader.LoadByte(m_sFileName);

            if (file_data == null)
            {
                // An early return leaves sections at zero length and links with null data.
                return ;//読み込み失敗。データ無し
            }
            
            //Parse
            BinaryReference binRef = new BinaryReference(file_data, BinaryData.Endian.Little);
            // ground selects the header entry of the section block; goal_id and start_id together
            // select the race-side list entry. In the paddock all three stay 0.
            int ground = 0;
            int goal_id = 0;
            int start_id = 0;
            if (m_inGene.isPaddock())
            {
                //パドック時
            }
            else if (m_inGene.isTitleToGoaled())
            {
                ground = m_inInitData.GetGroundInfo();
                goal_id = m_inInitData.GetCourseID();
                start_id = m_inGene.GetCrsIDOffset(rt_id);
                if(rt_id == (int)Define.RACE_TRACK_ID.RGN_SARA)
                {
                    // On RGN_SARA the course enum is remapped to this file's list numbers, and
                    // start_id is taken from RGN_TEST's offset instead of the track's own.
                    switch (goal_id)
                    {
                    case (int)Define.location_race_track.START_2400_TURF_A:
                        goal_id = 1;
                        break;
                    case (int)Define.location_race_track.START_1600_TURF_A:
                        goal_id = 2;
                        break;
                    case (int)Define.location_race_track.START_1200_TURF_A:
                        goal_id = 3;
                        break;
                    case (int)Define.location_race_track.START_0800_TURF_A:
                        goal_id = 4;
                        break;
                    case (int)Define.location_race_track.START_2000_TURF_B:
                        goal_id = 5;
                        break;
                    case (int)Define.location_race_track.START_1810_TURF_B:
                        goal_id = 8;
                        break;
                    case (int)Define.location_race_track.START_1010_TURF_B:
                        goal_id = 9;
                        break;
                    default:
                        Assertion.Assert(false);
                        break;
                    }

                    start_id = m_inGene.GetCrsIDOffset((int)Define.RACE_TRACK_ID.RGN_TEST);
                }

            }
            else
            {
                Assertion.Assert(false);
            }
            int offset = 0;

            //地面開始位置オフセット値取得
            offset = binRef.GetValue(1 + ground) / 4;//バイト数をintサイズに
            // Header entry 1+ground holds the byte offset of that ground's section block.
            binRef.RecordSeek(offset);

            //セクション情報の初期化
            InitSectionData(binRef, m_piSectDataAddr);
            // Reset returns to the file start, so header index 0 below is read from the top.
            binRef.Reset();

            //ゴール側のリンク情報取得
            offset = binRef.GetValue(0) / 4;//バイト数をintサイズに
            binRef.RecordSeek(offset);
            // The ground value is passed as the goal-side entry and goal_id - start_id + 2 as the
            // race-side entry; goal_id 5 with start_id 0 reads entry 7.
            InitLinkData(binRef, ground, goal_id - start_id + 2);//1 + 1(ゴール地点取得の為にずらす。versus.innerに+1をするが、ここでは等号で処理したいので)
            binRef.Reset();

            //臨機用リンク情報取得
            offset = binRef.GetValue(0) / 4;//バイト数をintサイズに
            binRef.RecordSeek(offset);
            // The fence records are found through the same two header entries as the links.
            InitTempFence(binRef, ground, goal_id - start_id + 2);//1 + 1(ゴール地点取得の為にずらす。versus.innerに+1をするが、ここでは等号で処理したいので)
            binRef.Reset();

            file_data = null;

        }
        catch (Exception e)
        {
            // A parse error is logged and swallowed, leaving whatever had been filled so far.
            Debug.LogException(e);
        }
    }

    //セクション情報を初期化
    private void InitSectionData(BinaryReference binRef, float[] sdata_addr)
    {
        //セクション数を取得
        int offset = binRef.GetValue(0)/4;//バイト数をintサイズに
        // The block's first value points to the section count; each section's byte offset then
        // sits at index i+1.
        int sect_div_num = binRef.GetValue(offset);
        if (sect_div_num > SECT_MAX)
        {
            Assertion.Assert(false);//デバッグ　セクション数オーバー(是正してください)
        }
        
        // 312 = length + curve + 8 bezier values + 201 spline + 101 height samples, matching
        // PathLoad's read order.
        int[] file_data = new int[312];//PathLoad 1個分のデータ数
        for (int i = 0; i < sect_div_num; ++i)
        {
            //セクション取得
            PathSect sectp = m_stSection[i];            

            //ロードデータ取得
            int offset_s = binRef.GetValue(i + 1)/4;//バイト数をintサイズに
            for (int j = 0; j < file_data.Length; j++)
            {
                file_data[j] = binRef.GetValue(offset_s + j);
            }
            PathLoad temp_mgn = new PathLoad(file_data);
            
            //各パラメータを取得
            sectp.length  = PATH_ItoF(temp_mgn.length);
            // File values are fixed-point with six decimals: PATH_ItoF turns 2500000 into 2.5. A
            // curve of exactly 1.0 is treated as a straight by GetSectSplineParameter.
            sectp.curve   = PATH_ItoF(temp_mgn.curve);

            //注 ： 予め取っておかないと、値未設定の値にアクセスされ、設定した値が0固定になる
            for (int j = 0; j < 4; j++)
            {
                sectp.bezier_point[0, j] = 0;
                sectp.bezier_point[2, j] = 0;
            }

            // Only rows 0 (X) and 2 (Z) of the Matrix4x4 receive control points; rows 1 and 3 are
            // left untouched.
            sectp.bezier_point[0, 0] = PATH_ItoF(temp_mgn.bezier_point0[0]);
            sectp.bezier_point[2, 0] = PATH_ItoF(temp_mgn.bezier_point0[1]);
            sectp.bezier_point[0, 1] = PATH_ItoF(temp_mgn.bezier_point1[0]);
            sectp.bezier_point[2, 1] = PATH_ItoF(temp_mgn.bezier_point1[1]);
            sectp.bezier_point[0, 2] = PATH_ItoF(temp_mgn.bezier_point2[0]);
            sectp.bezier_point[2, 2] = PATH_ItoF(temp_mgn.bezier_point2[1]);
            sectp.bezier_point[0, 3] = PATH_ItoF(temp_mgn.bezier_point3[0]);
            sectp.bezier_point[2, 3] = PATH_ItoF(temp_mgn.bezier_point3[1]);

            //格納先まで計算
            int spl = (i * 4 * (IDIV_NUM + HDIV_NUM)) / 4;
            int hgh = spl + IDIV_NUM;
            
            //レース共通位置データを開始位置を調整して格納
            for (int s = 0; s < IDIV_NUM; ++s)
            {
                sdata_addr[spl + s] = PATH_ItoF(temp_mgn.spline[s]);
            }
            for (int s = 0; s < HDIV_NUM; ++s)
            {
                sdata_addr[hgh + s] =  PATH_ItoF(temp_mgn.height[s]) * -1.0f;//(ここでマイナス値にしている。2013 /4/ 1)
            }
            //レース共通位置データのサイズ調整位置を格納
            sectp.splineIndex = spl;
            sectp.heightIndex = hgh;

            //先頭位置の高低を格納
            sectp.height[0] = sdata_addr[sectp.heightIndex];
        }

        //レース共通位置データの格納位置チェック
        int tmp_s = 48320;         
        // 48320 equals SECT_MAX * 302 * 4 and is a constant, not the count actually loaded.
        if (tmp_s > CRS_SDATA_SIZE)
        {
            Assertion.Assert(false);//デバッグ　セクション数オーバー(是正してください)
        }
    }

    //リンク情報を初期化
    private void InitLinkData(BinaryReference binRef, int goal_id, int race_id)
    {           
        int i;

        //始点位置取得
        int goal_offset = binRef.GetValue(goal_id) / 4;//バイト数をintサイズに
        // Both entries are 255-terminated lists of section numbers. The race list is preceded by a
        // fixed-point start offset and the goal list by one skipped value.
        int race_offset = binRef.GetValue(race_id) / 4;//バイト数をintサイズに

        //ゴール開始位置取得
        goal_offset += 1;//開始位置までずらす

        //開始位置取得
        m_fStartOffset = PATH_ItoF(binRef.GetValue(race_offset));
        race_offset += 1;//開始位置までずらす       

        
        //ゴール側格納
        int link_num = 0;
        // Goal slot i points at the section named by the i-th entry; "3 4 5 255" links slots 0–2
        // to sections 3, 4 and 5.
        for (i = 0; binRef.GetValue(goal_offset + i) != 255; ++i)
        {
            link_num = binRef.GetValue(goal_offset + i);
            m_stGoalLink[i].data = m_stSection[link_num];
        }
        //レース側格納
        for (i = 0; binRef.GetValue(race_offset + i) != 255; ++i)
        {
            link_num = binRef.GetValue(race_offset + i);
            m_stRaceLink[i].data = m_stSection[link_num];
        }
        
        //前後リンク
        //ゴール側
        for(i = 0;;++i)
        {
            // The last goal link wraps to slot 0, closing the ring; after the break, i holds that
            // last index.
            if (binRef.GetValue(goal_offset + i + 1) == 255)
            {
                m_stGoalLink[i].next = m_stGoalLink[0];
                break;
            }
            m_stGoalLink[i].next = m_stGoalLink[i+1];
        }

        //先頭リンク
        m_stGoalLink[0].last = m_stGoalLink[i];
        // Back links run from the last slot down to 1; slot 0 already points back at the last
        // slot, completing the ring.
        for (; i > 0; --i)
        {
            m_stGoalLink[i].last = m_stGoalLink[i - 1];
        }

        //レース側
        for (i = 0; binRef.GetValue(race_offset + i) != 255; ++i)
        {
            if (binRef.GetValue(race_offset + i + 1) == 255)
            {
                // The final race link continues into the first goal link, so walking next passes
                // from the race-side path onto the goal ring.
                m_stRaceLink[i].next = m_stGoalLink[0];
                break;
            }
            m_stRaceLink[i].next = m_stRaceLink[i+1];
        }

        //先頭リンク
        m_stRaceLink[0].last = null;
        // Slot 0 has no predecessor; i still holds the last race index from the loop above.
        for (; i > 0; --i)
        {
            m_stRaceLink[i].last = m_stRaceLink[i - 1];
        }
    }

    /// <summary>
    /// Both records start with one value followed by two 255-terminated lists. The goal record
    /// holds the total fence count, then the NORMAL and G1_DISP lists. The race record holds the
    /// change distance, then the BEF_LIM and AFT_LIM lists.
    /// </summary>
    private void InitTempFence(BinaryReference binRef, int goal_id, int race_id)
    {
        int[] goal_tmp = new int[TEMP_FENCE_DAT_NUM];
        int[] race_tmp = new int[TEMP_FENCE_DAT_NUM];
        GetTempFenceDat(goal_tmp, binRef, goal_id);
        GetTempFenceDat(race_tmp, binRef, race_id);
        
        BinaryReference     goal_mstRef = new BinaryReference(goal_tmp);
        BinaryReference     race_mstRef = new BinaryReference(race_tmp);
        
        m_iTempFenceNum = goal_mstRef.GetValue(0);
        m_fTempFenceCngDist = race_mstRef.GetValue(0);

        // Skipping the leading value leaves each reader at its first list; each RegistTempFenceDat
        // call moves past a terminator, so the second call reads the next list.
        goal_mstRef.RecordSeek(1);
        race_mstRef.RecordSeek(1);

        RegistTempFenceDat( m_TempFenceList[(int)Status.NORMAL],  goal_mstRef );
        RegistTempFenceDat( m_TempFenceList[(int)Status.G1_DISP], goal_mstRef );
        RegistTempFenceDat( m_TempFenceList[(int)Status.BEF_LIM], race_mstRef );
        RegistTempFenceDat( m_TempFenceList[(int)Status.AFT_LIM], race_mstRef );
        // Until TempFenceMainOnFrame runs, the before-change list is in use.
        m_UsingTempFenceStatus = Status.BEF_LIM;

        Debug.Log("KARISAKU : TotalNum = " + m_iTempFenceNum + "  ChangeDist = " + m_fTempFenceCngDist);

        // Logs each status list as space-separated indices.
        for( int status = 0 ; status < (int)Status.NUM ; ++status ) {
            string indexStr = string.Empty;
            List<int> list = m_TempFenceList[status];
            int listNum = list.Count;
            for( int index = 0 ; index < listNum ; ++index ) {
                indexStr = indexStr + " " + list[index].ToString();
            }
            Debug.Log("KARISAKU [" + ((Status)status).ToString() + "]" + indexStr );
        }

        goal_mstRef = null;
        race_mstRef = null;
    }

    /// <summary>
    /// Skips the entry's link list up to its first 255, then copies the next 128 values. Restore
    /// closes the read, so the second call indexes its header entry from the same base.
    /// </summary>
    private void GetTempFenceDat(int[] output, BinaryReference binRef, int id)
    {
        int offset = binRef.GetValue(id) / 4;
        binRef.Seek(offset);

        int pos = 0;
        while( binRef.GetValue(pos) != 255) { pos += 1;};
        pos += 1;
        binRef.Seek(pos);

        for( int i = 0 ; i < TEMP_FENCE_DAT_NUM ; ++i ) {
            output[i] = binRef.GetValue(i);
        }
        binRef.Restore();
    }
    /// <summary>
    /// Appends values until 255. A value outside 0..m_iTempFenceNum-1 asserts and is dropped, and
    /// the reader is then seeked one past the terminator.
    /// </summary>
    private void RegistTempFenceDat( List<int> output, BinaryReference mstRef )
    {
        int pos = 0;
        while( mstRef.GetValue(pos) != 255 ) {
            int val = mstRef.GetValue(pos);
            if( val < 0 || m_iTempFenceNum <= val ) { Assertion.AssertMessage(false,"Error: val = " + val); }
            else { output.Add(val); }
            pos += 1;
        }
        pos += 1;
        mstRef.Seek(pos);
    }

    /// <summary>
    /// G1_DISP is never selected here. With change distance 1200 and race distance 2000: dist 800
    /// gives BEF_LIM, 1500 gives AFT_LIM and 2100 gives NORMAL. A change distance of 0 keeps
    /// BEF_LIM at every distance.
    /// </summary>
    public void TempFenceMainOnFrame()
    {
        int id = m_inInitData.GetPlayerID();
        float dist = CHorseMove.Instance().GetDist(id);
        if( m_fTempFenceCngDist == 0 || dist < m_fTempFenceCngDist ) {
            m_UsingTempFenceStatus = Status.BEF_LIM;
        }
        else if( m_inGene.isRace() && dist < m_inInitData.GetDist() ) {
            m_UsingTempFenceStatus = Status.AFT_LIM;
        }
        else {
            m_UsingTempFenceStatus = Status.NORMAL;
        }
    }

    /// <summary>
    /// Distance 0 maps to m_fStartOffset into the first race section.
    /// </summary>
    public float GetNowSectDist(float dist)
    {
        return dist + m_fStartOffset;
    }

    /// <summary>
    /// Always walks from race slot 0. With offset 0.5 and section lengths 10 and 20, dist 15 gives
    /// 15.5, minus 10 leaves 5.5 in the second section.
    /// </summary>
    public void UpdateSectInfo(ref PathInfo info, float dist)
    {
        info.link = m_stRaceLink[0];
        if (info.link == null || info.link.data == null)
        {
            return;
        }

        info.now_length = GetNowSectDist(dist);

        // The strict > keeps a distance equal to a section's length in that section. Past the race
        // links, next leads onto the goal ring, which repeats.
        while (info.now_length > info.link.data.length)
        {
            info.now_length -= info.link.data.length;

            //セクション経過(セクション内にゴール位置が存在しないことが前提。３曲線なら、先頭終端宣言を区別する必要有)
            info.link = info.link.next;
        }
        
        //スプライン値取得
        info.now_spline = GetSectSplineParameter(info);
    }

    /// <summary>
    /// Returns 0 for a missing or zero-length section; otherwise it divides the position in the
    /// section by its length to get a 0..1 ratio.
    /// </summary>
    public float GetSectSplineParameter(PathInfo info)
    {
        PathSect sectp;
        sectp = info.link.data;
        if (sectp == null || sectp.length == 0)
        {
            //エラー
            return 0;
        }
        float sp = info.now_length / sectp.length;

        int spline_tmp;
        // For a straight, the ratio itself is the result.
        if (sectp.curve == 1) { return sp; }//直線
        // For curves, the ratio is scaled to the 200 intervals and interpolated linearly; 0.3025
        // gives 60.5, halfway between samples 60 and 61.
        sp *= (IDIV_NUM - 1);
        spline_tmp = (int)sp;
        
        float spline = m_piSectDataAddr[sectp.splineIndex + spline_tmp] 
                        + (m_piSectDataAddr[sectp.splineIndex + spline_tmp + 1] - m_piSectDataAddr[sectp.splineIndex + spline_tmp]) * (sp - spline_tmp);
        return spline;
    }        

    //高低差取得
    public float GetCrsHeight(PathSect sect, float leg_pos_rate)
    {
        // leg_pos_rate is scaled to the 100 height intervals; 0.255 gives 25.5, so the result lies
        // halfway between samples 25 and 26. The stored heights carry the sign flip from loading.
        float hgh_rt = leg_pos_rate * (HDIV_NUM - 1);
        int hgh_tmp = (int)hgh_rt;

        //座標から高低差取得
        float height1 = m_piSectDataAddr[sect.heightIndex + hgh_tmp];
        float height2 = m_piSectDataAddr[sect.heightIndex + hgh_tmp + 1];
        return height1 + (height2 - height1) * (hgh_rt - hgh_tmp);
    }

    //セクションデータ取得
    public PathLink GetLinkDataAddr(int sect_id)
    {
        // The index is a slot in the race-side list, not a section number from the file.
        Assertion.Assert(sect_id >= 0 && sect_id < SECT_MAX);
        return m_stRaceLink[sect_id];
    }

    //パスゲット
    public List<int> GetKariIndexList()
    {
        // If the status falls outside the Status range, such as INVALID before any load, it
        // asserts and falls back to the AFT_LIM list.
        if( Define.isOutside( (int)m_UsingTempFenceStatus , (int)Status.G1_DISP , (int)Status.G1_DISP + (int)Status.NUM ) ) {
            Assertion.Assert(false);
            return m_TempFenceList[ (int)Status.AFT_LIM ];
        }

        return m_TempFenceList[ (int)m_UsingTempFenceStatus ];
    }
    //===========================================
    //データ構造
    //-------------------------------------------

    //読み込み用
    public class PathLoad
    {
        public int length;
        public int curve;

        public int[] bezier_point0 = new int[2];
        public int[] bezier_point1 = new int[2];
        public int[] bezier_point2 = new int[2];
        public int[] bezier_point3 = new int[2];

        public int[] spline = new int[IDIV_NUM];
        public int[] height = new int[HDIV_NUM];

        /// <summary>
        /// Reads length, curve, four X/Z bezier pairs, 201 spline samples and 101 height samples in
        /// order, so the array needs at least 312 ints.
        /// </summary>
        public PathLoad(int[] array)
        {
            int idx = 0;
            length = array[idx++];
            curve = array[idx++];
            for (int i = 0; i < bezier_point0.Length; ++i) { bezier_point0[i] = array[idx++]; }
            for (int i = 0; i < bezier_point1.Length; ++i) { bezier_point1[i] = array[idx++]; }
            for (int i = 0; i < bezier_point2.Length; ++i) { bezier_point2[i] = array[idx++]; }
            for (int i = 0; i < bezier_point3.Length; ++i) { bezier_point3[i] = array[idx++]; }
            for (int i = 0; i < IDIV_NUM; ++i) { spline[i] = array[idx++]; }
            for (int i = 0; i < HDIV_NUM; ++i) { height[i] = array[idx++]; }
        }
    };

    //セクション
    public class PathSect
    {
        //ベジェ補間の制御点 // X:point->[0][*], Z:point->[2][*]
        public Matrix4x4 bezier_point;
        /// <summary>
        /// Converted section length; UpdateSectInfo subtracts it while walking the links.
        /// </summary>
        public float length;
        public float curve;

        /// <summary>
        /// Start indices into m_piSectDataAddr, set by InitSectionData.
        /// </summary>
        public int splineIndex;
        public int heightIndex;
        /// <summary>
        /// Holds only the section's first height sample.
        /// </summary>
        public float[]  height = new float[1];

        //コンストラクタ
        public PathSect() { }
    };

    //連結リンク
    public class PathLink
    {
        /// <summary>
        /// next and last are wired by InitLinkData; last is null for race slot 0.
        /// </summary>
        public PathLink next;
        public PathLink last;
        public PathSect data;

        //コンストラクタ
        public PathLink() { }
    };

    //パス情報
    public class PathInfo
    {
        /// <summary>
        /// link and now_length are set by UpdateSectInfo, and now_spline comes from
        /// GetSectSplineParameter.
        /// </summary>
        public PathLink link;
        public float    now_spline;
        public float    now_length;    //現在の長さ
        public float    now_curve;     //現在の曲がり加速

        //コンストラクタ
        public PathInfo()
        {
        }
    };
};
