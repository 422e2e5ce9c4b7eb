/*
 * Computes a horse's free-handicap (FH) values and converts them to and from a displayed strength
 * number. The constructor copies card or horse-table data into a private CalcData, then calcFH
 * derives baseFH and, for a race, raceBaseFH and raceFH. Players get distance and surface
 * penalties plus a retry bonus; COM horses take per-slot FH from the race settings.
 * CreateFreeHandyArray builds one instance per starting slot, and UpdateComCorrection can then
 * shift COM horses toward the race's difficulty FH. Every instance shares the lazily loaded static
 * baseFHTable.
 */
using UnityEngine;

public class FreeHandy {

    //const
    private const int MIN_BASE_FREEHANDY = 5000;
    private const int MAX_BASE_FREEHANDY = 9999;
    private const int MIN_RACE_FREEHANDY = 5000;
    private const int MAX_RACE_FREEHANDY = 9999;
    private const int RARITY_MIN = 1;
    private const int RARITY_MAX = 8;
    private const int LEVEL_MIN = 1;
    private const int LEVEL_MAX = 100;

    /// <summary>
    /// calcFH and getRacePowerupStrength both add retries times this value, capped at
    /// RETRY_POWERUP_MAX: 3 retries give +15 strength, and 10 or more give +50.
    /// </summary>
    private const int RETRY_POWERUP_COEFFICIENT = 5;        // 再走回数に対するパワーアップの係数
    private const int RETRY_POWERUP_MAX = 50;               // 再走でパワーアップする最大値

    //member
    private FreeHandy.CalcData calcData;

    //property
    public int baseFH { get; protected set; }       // ﾚｰｽ無し時のﾌﾘｰﾊﾝﾃﾞｨ(基礎値)
    public int raceBaseFH { get; protected set; }   // ﾚｰｽ時のﾌﾘｰﾊﾝﾃﾞｨ(基礎値)
    public int raceFH { get; protected set; }       // raceFH + retry_fh

    /// <summary>
    /// Shared by every instance and loaded by the first constructor that finds it null; after
    /// ResetInstance the next constructor reloads it.
    /// </summary>
    public static CardBaseFHTable baseFHTable = null;

    /// <summary>
    /// If makeCalcData fails, calcFH is skipped and baseFH, raceBaseFH and raceFH all stay 0.
    /// </summary>
    public FreeHandy(FreeHandy.InitData initData)
    {
        if (baseFHTable == null)
        {
            baseFHTable = new CardBaseFHTable();
            baseFHTable.Load("Table/Download/CardBaseFH", true);
        }

        this.calcData = new FreeHandy.CalcData();
        if (!this.makeCalcData(initData))
        {
            Assertion.AssertMessage(false, "InitData is invalid...");
            return;
        }
        this.calcFH();
    }

    //初期化データ
    public class InitData
    {
        public UserHorseCard userHorseCard = null;    //basehorseでnullにしていた場所を、horsecardをnullにするように変更（評価計算Dialogで、soloデッキのUserHorseCardからInitDataが作りたい。
        /// <summary>
        /// Read only when userHorseCard is null; it is then the horse-table ID used for every
        /// HorseTable lookup.
        /// </summary>
        public int umaID = -1;
        public int raceFH = -1;
        public int raceID = -1;         // lv2,3ﾚｰｽ対応
        public int horseNo = -1;        // 対戦馬番号 (0-9) レース格計算用
    }



    //配布用freeHandyできてます。

    public static FreeHandy[] CreateFreeHandyArray(int nMaxEntry)
    {
        GameInfo gameInfo = SingletonMonoBehaviour <CommonObject>.Instance.GameInformation;
        if (gameInfo == null)
        {
            Assertion.Assert(false);
            return null;
        }

        RaceSettingsTable raceSettingsTable = gameInfo.GetRaceSettingsTable();

        FreeHandy[] freeHandy = new FreeHandy[nMaxEntry];

        // One InitData is reused for every slot; this works because makeCalcData copies its fields
        // and the instance keeps no reference to it.
        FreeHandy.InitData initData = new FreeHandy.InitData();

        // The data ID selects rows in RaceSettingsTable, while initData.raceID indexes RaceTable
        // for course distance and ground.
        int raceID = gameInfo.GetDataID();
        initData.raceID = gameInfo.GetRaceID();

        int i = 0;
        int umaID = 0;
        for ( ; i < nMaxEntry; ++i)
        {
            // Race settings number slots from 1, so index i maps to slot i + 1.
            umaID = raceSettingsTable.GetHorseID(raceID, i + 1);  //同じジョッキーがいる場合に、引けない。

            initData.horseNo = i;
            //イギリスダービーならは全員配布馬
            if (gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace())
            {
                Debug.Log("InitData.umaID = " + umaID);
                initData.userHorseCard = null;
                initData.umaID = umaID;
            }
            //自分の馬なら、UserHorseCard
            else if (i + 1 == gameInfo.GetSelectUmaban() && umaID == gameInfo.GetSelectHorseID())
            {
                Debug.Log("gameInfo.GetEntryHorseCard().HorseDataTableID = " + gameInfo.GetEntryHorseCard().HorseDataTableID);
                // The player's horse is used only when both the selected slot number and the
                // selected horse ID match this slot; otherwise the slot is built as COM.
                initData.userHorseCard = gameInfo.GetEntryHorseCard();
                initData.umaID = -1;
            }
            //そうでないなら、UmaData 暫定で配布
            else
            {
                Debug.Log("InitData.umaID = " + umaID);
                initData.userHorseCard = null;
                initData.umaID = umaID;
            }
            
            // Indexes 0 to nMaxEntry - 1 are all filled, so callers get no null entries unless a
            // lookup throws.
            freeHandy[i] = new FreeHandy(initData);

            Debug.Log("freeHandy[ " + i.ToString() + " ] : " + freeHandy[i].getRaceStrength());
        }

        return freeHandy;
    }

    public static void UpdateComCorrection(FreeHandy[] freeHandyArray)
    {
        GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        if (gameInfo == null)
        {
            Assertion.Assert(false);
            return;
        }

        RaceSettingsTable raceSettingsTable = gameInfo.GetRaceSettingsTable();

        int freeHandyTotal = 0; int freeHandyNum = 0;
        int comFhMax = 0;
        //内部freehandyのCOM馬での最高値を算出する
        for (int i = 0; i < raceSettingsTable.GetMaxEntry(gameInfo.GetDataID()); i++)
        {
            // The array must have at least GetMaxEntry elements for the current data ID, or this
            // indexing fails.
            FreeHandy com = freeHandyArray[i];

            // Only COM horses set the maximum, so the player's raceFH never drives the correction.
            if(!com.calcData.isPlayer && comFhMax < com.raceFH)
            {
                comFhMax = com.raceFH;
            }

            freeHandyTotal += com.raceFH;
            freeHandyNum++;
        }

        int difficultyFH = raceSettingsTable.GetDifficultyFH(gameInfo.GetDataID());     //レース難易度情報
        //難易度が指定されている場合
        if (difficultyFH > 0)
        {
            //com馬の最も高い能力と難易度の差を算出する。
            int comDiff = comFhMax - difficultyFH;
            //com馬で最も高い能力と差分の差分を他のCOM馬に反映させることでレース難易度に調整する。
            for (int i = 0; i < raceSettingsTable.GetMaxEntry(gameInfo.GetDataID()); i++)
            {
                FreeHandy com = freeHandyArray[i];

                // The player's raceFH is left untouched by the difficulty shift.
                if (com.calcData.isPlayer)
                    continue;

                int newFH = com.raceFH;
                // Example: top COM 7200 and difficulty 7000 give comDiff 200, so a COM at 6500
                // becomes 6300; a COM at 5100 would drop to 4900 and be clamped to 5000.
                com.SetRaceFH(newFH - comDiff);     //plus分のみ、他にも反映させる。
            }
        }
    }

    /// <summary>
    /// インスタンスのキャッシュのみをクリアする
    /// </summary>
    public static void ResetInstance()
    {
        // Only the shared table is dropped; existing instances keep their computed values.
        FreeHandy.baseFHTable = null;
    }

    public int getBaseStrength(bool isTurf)
    {
        int turfDirt = isTurf ? calcData.turf : calcData.dirt;
        // Applies the surface penalty only, with no distance penalty: aptitude 90 takes 90 FH off
        // baseFH before conversion.
        int baseFH_ = this.baseFH - (int)((99 - turfDirt) * 10f);
        baseFH_ = this.GetFHToStrength(baseFH_);
        return baseFH_;
    }

    /// <summary>
    /// ﾚｰｽ時のﾌﾘｰﾊﾝﾃﾞｨを本来のﾚｰｽ力に変換する
    /// </summary>
	/// <param name="strength">再走値入り</param>
    private int GetRaceStrengthToFH(int strength)
    {
        // Exact inverse of GetFHToStrength on the piecewise scale: strength 350 gives 6405 + 49 *
        // 4 = 6601, and 6601 converts back to 350.
        int calcFH = 0;
        if (strength >= 301)
        {
            calcFH = 6405 + (strength - 301) * 4;
        }
        else if (strength >= 101)
        {
            calcFH = 6005 + (strength - 101) * 2;
        }
        else
        {
            calcFH = 6005 + (strength - 101) * 10;
        }
        return calcFH;
    }

    private int GetFHToStrength(int FH)
    {
        int strength = 0;
        // Three linear bands: 4 FH per point from 6405 (strength 301), 2 FH per point from 6005
        // (strength 101), and 10 FH per point below that. Example: 5005 gives -1000 / 10 + 101 =
        // 1, then clamped up to 10.
        if (FH >= 6405)
        {
            strength = ((FH - 6405) / 4) + 301;
        }
        else if (FH >= 6005)
        {
            strength = ((FH - 6005) / 2) + 101;
        }
        else
        {
            strength = ((FH - 6005) / 10) + 101;
        }

        strength = Define.LimitRange(strength, 10, 999);
        return strength;
    }

    /// <summary>
    /// ﾚｰｽ時のﾌﾘｰﾊﾝﾃﾞｨを表示用のﾚｰｽ力に変換する
    /// </summary>
    public int getRaceBaseStrength()
    {
        // Race values are only computed when InitData carried a raceID, so without one raceBaseFH
        // is still 0 and this returns 0 after asserting.
        if (this.calcData.isRace == false)
        {
            Assertion.AssertMessage(false, "Error: raceID is null...");
            return 0;
        }

        int raceBaseStrength_ = this.GetFHToStrength(this.raceBaseFH);
        return raceBaseStrength_;
    }

    public int getRaceStrength()
    {
        if (this.calcData.isRace == false)
        {
            Assertion.AssertMessage(false, "Error: raceID is null...");
            return 0;
        }

        int raceStrength_ = this.GetFHToStrength(this.raceFH);
        return raceStrength_;
    }

    public int getRacePowerupStrength(int retryCount)
    {
        int min_Strength = this.getRaceBaseStrength();

        GameInfo tgInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        if (tgInfo == null)
        {
            Assertion.Assert(false);
            return 0;
        }

        // Same retry bonus that calcFH adds for player horses, but taken from the caller's
        // retryCount instead of GameInfo.RetryCounter.
        int coefficient = retryCount * FreeHandy.RETRY_POWERUP_COEFFICIENT;
        min_Strength += UnityEngine.Mathf.Clamp(coefficient, 0, FreeHandy.RETRY_POWERUP_MAX);
        return min_Strength;
    }

    public int getRetryPowerupMax()
    {
        return RETRY_POWERUP_MAX;
    }

    //FreeHandyCalc内で使うデータ
    private class CalcData
    {
        public bool isPlayer = false;       //プレイヤー馬か 
        public bool isHorseCard = false;
        public bool isRace = false;         //レース計算か

        /// <summary>
        /// Copied from HorseTable for every horse, but calcBaseFH reads it only for non-race horses
        /// without a card.
        /// </summary>
        public int freeHandy;               //特定の馬のFH値
        public int toughness;               //タフネス 1～5
        public float raceDist;              //レース用距離(レース距離で計算)
        public float minDist;               //最小距離
        public float bestDist;              //ベスト距離
        public float maxDist;               //最大距離
        public int turf;                    //芝適性
        public int dirt;                    //ダート適性
        public int sex;                     //性別
        public int horseNo;                 //レース時の番号 (0-9)
        public int speed;                   //スピード(調教特殊用)
        public int tenacity;                //スタミナ(調教特殊用)

        /// <summary>
        /// COM horses keep these defaults of 1, which Valid accepts.
        /// </summary>
        public int rarity = 1;
        public int level = 1;

        public bool isTurf = true;     //芝が最高値か

        //初期化
        public CalcData()
        {

        }

        //make後の初期化
        public bool Valid()
        {
            // Define.isOutside checks rarity against 1 and 8, level against 1 and 100, and sex
            // against 0 and 2; any failure makes makeCalcData return false.
            if (Define.isOutside(rarity, FreeHandy.RARITY_MIN, FreeHandy.RARITY_MAX))
                return false;

            if (Define.isOutside(level, FreeHandy.LEVEL_MIN, FreeHandy.LEVEL_MAX))
                return false;

            if (Define.isOutside(sex, 0, 2))
                return false;

            return true;
        }

    }

    private class RarityData
    {
        public int start = 0;
        public int increase = 0;
        public int maxLevel = 0;

        public RarityData(int startFH, int increaseFH, int max_level)
        {
            start = startFH;
            increase = increaseFH;
            maxLevel = max_level;
        }
    }
    
    /// <summary>
    /// 基礎フリーハンディの計算
    /// </summary>
    private int calcBaseFH()
    {
        GameInfo gameinfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        if (gameinfo == null)
        {
            Assertion.Assert(false);
            return 0;
        }

        int fh = 0;
        if (calcData.isRace)  //FH:レースで他馬のFH計算
        {
            //レースに参加する馬の計算
            if (calcData.isPlayer == true)  //自馬
            {
                // A player's race base FH comes from the rarity/level table, not the horse table.
                return baseFHTable.GetBaseFH(calcData.rarity, calcData.level);
            }
            else //comなどがFH:121の場合
            {
                RaceSettingsTable raceSettingsTable = gameinfo.GetRaceSettingsTable();
                // If these checks fail, control falls through and the method returns 0 for this
                // COM horse.
                if (raceSettingsTable != null && 0 <= this.calcData.horseNo && gameinfo.GetDataID() != -1)  //ARのFH計算次は走らないので、dataIDがアンリアル
                {
                    int dataID = gameinfo.GetDataID();
                    // horseNo is 0 to 9 while the settings table numbers items 1 to 10.
                    int value = raceSettingsTable.GetFH(dataID, calcData.horseNo + 1); //itemNumは1～10なので、ここで1プラスする
                    return value;
                }
            }
        }
        else if (calcData.isHorseCard)   //ゲーム中の計算
        {
            // Outside a race, isHorseCard mirrors isPlayer, so card horses also use the
            // rarity/level table.
            fh = baseFHTable.GetBaseFH(calcData.rarity, calcData.level);
        }
        else　//そうでない場合はCOM馬(CSVから取ってくる)
        {
            fh = calcData.freeHandy;
        }

        return fh;
    }

    /// <summary>
    /// ﾚｰｽ時のﾌﾘｰﾊﾝﾃﾞｨの計算
    /// </summary>
    private int calcRaceFH(int baseFH_)    //残念ながら、calcDataで計算し切れない
    {
        // COM horses return baseFH unchanged, so their race FH is exactly the per-slot FH from
        // race settings.
        int raceFH = baseFH_;

        //プレイヤー馬以外は更新しない
        if (this.calcData.isPlayer == false)
            return raceFH;

        float distance = this.calcData.raceDist;
        float MinDist = this.calcData.minDist;
        float BestDist = this.calcData.bestDist;
        float MaxDist = this.calcData.maxDist;

        //1100mでは[1,1]、900mでは[-1400,-1350]、1300mでは[-1350,-1300]
        if (distance < MinDist)
        {
            // Example with min 1200, best 1600, race 1000: 400 * 0.1 + 200 * 2 = 440 FH lost.
            raceFH -= (int)((BestDist - MinDist) * 0.1f + (MinDist - distance) * 2f);
        }
        else if (MinDist <= distance && distance < BestDist)    //1300mでは[-650,650]
        {
            // Any distance from min up to best costs the same flat amount, 40 FH in the example
            // above; only distances outside the range grow the penalty.
            raceFH -= (int)((BestDist - MinDist) * 0.1f);
        }
        else if (distance == BestDist) // 700だと距離適性が0につき
        {
            //該当距離の場合には、該当距離適正はなし。
        }
        //2300mでは[1,1]、2500mでは[0,50]、2100mでは[-50,0]
        else if (BestDist < distance && distance <= MaxDist)
        {
            // Mirrors the short side using the best-to-max gap: best 1600, max 2000 costs 40 FH.
            raceFH -= (int)((MaxDist - BestDist) * 0.1f);
        }
        else if (MaxDist < distance)
        {
            // Adds 2 FH per metre past the max: with max 2000 and race 2200, 40 + 400 = 440 FH.
            raceFH -= (int)((MaxDist - BestDist) * 0.1f + (distance - MaxDist) * 2f);
        }
        else
        {
            // Reached only when the distance comparisons all fail, e.g. with a NaN distance.
            Assertion.Assert(false);
        }

        //芝ダート適性と進行方向
        {
            int turfDirt = this.calcData.isTurf ? calcData.turf : calcData.dirt;
            // Aptitude 99 costs nothing; each point below costs 10 FH, so aptitude 80 loses 190
            // FH.
            raceFH -= (int)((99 - turfDirt) * 10f);
        }

        return raceFH;
    }

    /// <summary>
    /// Makeデータをセットする
    /// </summary>
    private bool makeCalcData(FreeHandy.InitData initData)
    {
        //UserHorseCardがnullならCOMで計算している
        this.calcData.isPlayer = (initData.userHorseCard != null) ? true : false;   //COMだと、nullがはっていて、プレイヤーなら、カードがはっているはず。
        // Set from the same test as isPlayer, so the two flags always match.
        this.calcData.isHorseCard = (initData.userHorseCard != null) ? true : false;

        //レース計算ならば
        this.calcData.isRace = ((initData.raceID != -1) ? true : false);

        int horseTableID = -1;
        if (initData.userHorseCard != null)
        {
            // A card supplies the horse-table ID plus rarity and level; COM horses keep the
            // defaults of 1.
            horseTableID = (int)initData.userHorseCard.HorseDataTableID;
            calcData.rarity = initData.userHorseCard.Rera;
            calcData.level = initData.userHorseCard.Level;
        }
        else //COMはカードは発行されないので、ここから拾う。
        {
            horseTableID = initData.umaID;
        }

        this.calcData.freeHandy = HorseTable.GET_FH(horseTableID);
        this.calcData.toughness = HorseTable.GET_TOUGH(horseTableID);
        // Table distances are step indexes: index 3 gives 1000 + 3 * 200 = 1600 m.
        this.calcData.minDist = 1000 + (HorseTable.GET_DIST_MIN(horseTableID) * 200);  //Data単位で役に立つのだから、table側で計算させる。
        this.calcData.maxDist = 1000 + (HorseTable.GET_DIST_MAX(horseTableID) * 200);
        this.calcData.bestDist = 1000 + (HorseTable.GET_DIST_BEST(horseTableID) * 200);
        this.calcData.turf = HorseTable.GET_TURF(horseTableID);
        this.calcData.dirt = HorseTable.GET_DIRT(horseTableID);
        this.calcData.sex = HorseTable.GET_SEX(horseTableID);
        this.calcData.horseNo = initData.horseNo;
        this.calcData.speed = HorseTable.UD_BASE_PARAM + (int)HorseTable.GET_BASE_SPD(horseTableID);
        this.calcData.tenacity = HorseTable.UD_BASE_PARAM + (int)HorseTable.GET_MAX_SPD(horseTableID);

        //レース計算
        if (initData.raceID != -1)
        {
            int crsID = RaceTable.GET_RD_CRS_ID(initData.raceID);
            this.calcData.raceDist = RaceTable.GET_RD_DIST(crsID);
            // Ground code 0 means turf; without a race, raceDist stays 0 and isTurf stays true.
            this.calcData.isTurf = ((RaceTable.GET_RD_GROUND(crsID) == 0) ? true : false);
        }

        // Validation runs last, after rarity, level and sex have all been filled.
        if (this.calcData.Valid() == false)
        {
            Assertion.Assert(false);
            return false;
        }

        return true;
    }

    /// <summary>
    /// ﾌﾘｰﾊﾝﾃﾞｨを計算する
    /// </summary>
    private void calcFH()
    {
        this.baseFH = this.calcBaseFH();

        //レース計算
        if (this.calcData.isRace)
        {
            // Always passes through calcRaceFH, which only changes player values; COM raceBaseFH
            // equals baseFH.
            this.raceBaseFH = this.calcRaceFH(baseFH);

            //プレイヤー馬なら繰り下がり処理を入れる
            if (this.calcData.isPlayer)
            {
                // The retry bonus is added in strength points, not FH, so its effect on FH depends
                // on the band: +50 strength is 200 FH above 301 but 500 FH below 101.
                int tempStrength = this.getRaceBaseStrength();

                int retryCount = 0;
                if (CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
                    retryCount = CommonObject.Instance.GameInformation.RetryCounter * FreeHandy.RETRY_POWERUP_COEFFICIENT;
                // With no GameInfo the bonus stays 0; the clamp keeps it between 0 and 50.
                retryCount = UnityEngine.Mathf.Clamp(retryCount, 0, FreeHandy.RETRY_POWERUP_MAX);
                tempStrength += retryCount;

                // Converting back to FH without the 10 to 999 strength clamp lets this value go
                // outside that range before the final FH clamp.
                int nextRaceFH = this.GetRaceStrengthToFH(tempStrength);

                Debug.Log("raceFH : " + raceFH + ", nextRaceFH : " + nextRaceFH);

                this.raceFH = nextRaceFH;
            }
            else
            {
                // Non-race instances skip this block, leaving raceBaseFH and raceFH at 0.
                this.raceFH = this.raceBaseFH;
            }
            // Clamps both player and COM race FH to 5000 to 9999.
            this.raceFH = Define.LimitRange(this.raceFH, FreeHandy.MIN_RACE_FREEHANDY, FreeHandy.MAX_RACE_FREEHANDY);
        }
    }

    /// <summary>
    /// レースのフリーハンディを設定する
    /// </summary>
    public void SetRaceFH(int newRaceFH)
    {
        // UpdateComCorrection relies on this clamp, so shifted COM values never leave the 5000 to
        // 9999 range.
        this.raceFH = Define.LimitRange(newRaceFH, FreeHandy.MIN_RACE_FREEHANDY, FreeHandy.MAX_RACE_FREEHANDY);
    }
}
