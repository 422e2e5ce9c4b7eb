/*
馬のモーションができるたびにこれに記入してください

実際はUnityのモーションファイルの数だけ変数が必要です。
3なら"rhb01_r_normalrun 003"です
（MOTION_TABLE）
*/



public class MOTION_TABLE
{
    /// <summary>
    /// Number a caller uses to pick this motion. In every table below it equals the entry's
    /// position in its array, so table[i].iMotionIndex == i holds for each entry as written.
    /// </summary>
    public int    iMotionIndex;    // モーション番号
    /// <summary>
    /// Base name of the motion, stored without any trailing number suffix.
    /// </summary>
    public string szMotionName;    // モーションファイルの名前
    /// <summary>
    /// Stores both values exactly as given. Nothing checks the index against the array position, so
    /// a new entry must be given the next free number by hand to keep the index-equals-position
    /// rule.
    /// </summary>
    public MOTION_TABLE( int index, string name )
    {
        iMotionIndex = index;
        szMotionName = name;
    }
}

/// <summary>
/// Static registry of four motion name lists: race horse body (53 entries, numbers 0–52), jockey
/// (95 entries, 0–94), tail (16 entries, 0–15) and mane (2 entries). Each list is an array built
/// once by the static initializer and handed out by its getter. The horse body list is private. The
/// other three are public static fields, so they can also be read or replaced directly.
/// </summary>
public class MotionTable
{
    /// <summary>
    /// Compile-time constant, so code that uses it gets the value copied in when that code is
    /// built.
    /// </summary>
    public const string ROOT_PATH = "";
    
    /// <summary>
    /// Suffix of the form space plus three digits, the same shape as the numbered file names in the
    /// header comment. As a const it is baked into callers at build time, so changing it means
    /// rebuilding them.
    /// </summary>
    public const string PATH_LAST = " 001";

    /// <summary>
    /// モーションのファイル名・登録番号を紐づけする。
    /// </summary>
    static MOTION_TABLE[] stRaceHorseMotionTable = {
        // 全身
        new MOTION_TABLE( 0, "rhb01_r_normalrun" ),
        new MOTION_TABLE( 1, "rhb02_l_normalrun" ),
        new MOTION_TABLE( 2, "rhb03_r_ashisage" ),
        new MOTION_TABLE( 3, "rhb04_l_ashisage" ),
        new MOTION_TABLE( 4, "rhb07_cngtemae_rl" ),
        new MOTION_TABLE( 5, "rhb08_cngtemae_lr" ),
        new MOTION_TABLE( 6, "rhb09_stand01" ),
        new MOTION_TABLE( 7, "rhb10_stand02" ),
        new MOTION_TABLE( 8, "rhb11_standact01" ),
        new MOTION_TABLE( 9, "rhb12_standact02" ),
        new MOTION_TABLE( 10, "rhb13_standact03" ),
        new MOTION_TABLE( 11, "rhb14_standact04" ),
        new MOTION_TABLE( 12, "rhb15_standact05" ),
        new MOTION_TABLE( 13, "rhb16_start01" ),
        new MOTION_TABLE( 14, "rhb17_start02" ),
        new MOTION_TABLE( 15, "rhb18_start03" ),
        new MOTION_TABLE( 16, "rhb19_r_canter" ),
        new MOTION_TABLE( 17, "rhb20_r_canter02" ),
        new MOTION_TABLE( 18, "rhb21_r_canter03" ),
        new MOTION_TABLE( 19, "rhb22_r_canter04" ),
        new MOTION_TABLE( 20, "rhb23_r_canter05" ),
        new MOTION_TABLE( 21, "rhb24_r_canter06" ),
        new MOTION_TABLE( 22, "rhb25_r_canter07" ),
        // 首
        new MOTION_TABLE( 23, "rhn01_neck" ),
        new MOTION_TABLE( 24, "rhn02_b_neck" ),
        new MOTION_TABLE( 25, "rhn03_push" ),
        new MOTION_TABLE( 26, "rhn04_sigoki" ),
        new MOTION_TABLE( 27, "rhn05_s_osae" ),
        new MOTION_TABLE( 28, "rhn06_b_osae" ),
        new MOTION_TABLE( 29, "rhn07_s_kakari" ),
        new MOTION_TABLE( 30, "rhn08_b_kakari" ),
        new MOTION_TABLE( 31, "rhn09_s_kakarihikare" ),
        new MOTION_TABLE( 32, "rhn10_b_kakarihikare" ),
        new MOTION_TABLE( 33, "rhn11_r_hikare" ),
        new MOTION_TABLE( 34, "rhn12_l_hikare" ),
        new MOTION_TABLE( 35, "rhn13_r_s_yore" ),
        new MOTION_TABLE( 36, "rhn14_l_s_yore" ),
        new MOTION_TABLE( 37, "rhn15_r_b_yore" ),
        new MOTION_TABLE( 38, "rhn16_l_b_yore" ),
        new MOTION_TABLE( 39, "rhn17_r_s_yorehikare" ),
        new MOTION_TABLE( 40, "rhn18_l_s_yorehikare" ),
        new MOTION_TABLE( 41, "rhn19_r_b_yorehikare" ),
        new MOTION_TABLE( 42, "rhn20_l_b_yorehikare" ),
        new MOTION_TABLE( 43, "rhn23_r_hikare2shigoki" ),
        new MOTION_TABLE( 44, "rhn24_l_hikare2shigoki" ),
        new MOTION_TABLE( 45, "rhn25_r_m_hikare" ),
        new MOTION_TABLE( 46, "rhn26_l_m_hikare" ),
        new MOTION_TABLE( 47, "rhn27_r_h_hikare" ),
        new MOTION_TABLE( 48, "rhn28_l_h_hikare" ),
        // 上半身起立
        new MOTION_TABLE( 49, "rhh01_high_neck" ),
        new MOTION_TABLE( 50, "rhh02_high_b_neck" ),
        new MOTION_TABLE( 51, "rhh03_high_push" ),
        new MOTION_TABLE( 52, "rhh04_high_shigoki" )
    };

    /// <summary>
    /// 騎手のモーションのファイル名を登録する
    /// </summary>
    public static MOTION_TABLE[] stJockeyMotionTable = {
        // 全身
        new MOTION_TABLE( 0, "rj01_normalride" ),
        new MOTION_TABLE( 1, "rj03_koyuride01" ),
        new MOTION_TABLE( 2, "rj05_koyuride02" ),
        new MOTION_TABLE( 3, "rj09_r_hiki_in" ),
        new MOTION_TABLE( 4, "rj10_l_hiki_in" ),
        new MOTION_TABLE( 5, "rj11_r_yore" ),
        new MOTION_TABLE( 6, "rj12_l_yore" ),
        new MOTION_TABLE( 7, "rj19_s_osae" ),
        new MOTION_TABLE( 8, "rj20_b_osae" ),
        new MOTION_TABLE( 9, "rj21_chgwhip_rl" ),
        new MOTION_TABLE( 10, "rj22_chgwhip_lr" ),
        new MOTION_TABLE( 11, "rj23_chgwhip_rl_s" ),
        new MOTION_TABLE( 12, "rj24_chgwhip_lr_s" ),
        new MOTION_TABLE( 13, "rj25_s_shigoki" ),
        new MOTION_TABLE( 14, "rj26_m_shigoki_in" ),
        new MOTION_TABLE( 15, "rj26_m_shigoki_out" ),
        new MOTION_TABLE( 16, "rj27_b_shigoki01_in" ),
        new MOTION_TABLE( 17, "rj28_b_shigoki02_in" ),
        new MOTION_TABLE( 18, "rj29_r_hiki2shigoki" ),
        new MOTION_TABLE( 19, "rj30_l_hiki2shigoki" ),
        new MOTION_TABLE( 20, "rj31_r_muchi01_in1" ),
        new MOTION_TABLE( 21, "rj32_l_muchi01_in1" ),
        new MOTION_TABLE( 22, "rj33_r_muchi02_in1" ),
        new MOTION_TABLE( 23, "rj34_l_muchi02_in1" ),
        new MOTION_TABLE( 24, "rj35_r_husha" ),
        new MOTION_TABLE( 25, "rj36_l_husha" ),
        new MOTION_TABLE( 26, "rj45_mata" ),
        new MOTION_TABLE( 27, "rj46_r_raceguts01_in" ),
        new MOTION_TABLE( 28, "rj47_l_raceguts01_in" ),
        new MOTION_TABLE( 29, "rj50_stand01" ),
        new MOTION_TABLE( 30, "rj51_stand02" ),
        new MOTION_TABLE( 31, "rj52_standact01" ),
        new MOTION_TABLE( 32, "rj53_standact02" ),
        new MOTION_TABLE( 33, "rj54_standact03" ),
        new MOTION_TABLE( 34, "rj55_start01" ),
        new MOTION_TABLE( 35, "rj56_start02" ),
        new MOTION_TABLE( 36, "rj57_start03" ),
        new MOTION_TABLE( 37, "rj58_start04_in" ),
        new MOTION_TABLE( 38, "rj58_start04_loop" ),
        new MOTION_TABLE( 39, "rj58_start04_out" ),
        new MOTION_TABLE( 40, "rj59_canterride01" ),
        new MOTION_TABLE( 41, "rj60_cntguts01_in" ),
        new MOTION_TABLE( 42, "rj60_cntguts01_loop" ),
        new MOTION_TABLE( 43, "rj60_cntguts01_out" ),
        new MOTION_TABLE( 44, "rj61_cntguts02" ),
        new MOTION_TABLE( 45, "rj62_cntguts03" ),
        new MOTION_TABLE( 46, "rj63_cntguts04_in" ),
        new MOTION_TABLE( 47, "rj63_cntguts04_loop" ),
        new MOTION_TABLE( 48, "rj63_cntguts04_out" ),
        new MOTION_TABLE( 49, "rj64_cntguts05_in" ),
        new MOTION_TABLE( 50, "rj64_cntguts05_loop" ),
        new MOTION_TABLE( 51, "rj64_cntguts05_out" ),
        new MOTION_TABLE( 52, "rj65_cntguts06_in" ),
        new MOTION_TABLE( 53, "rj65_cntguts06_loop" ),
        new MOTION_TABLE( 54, "rj65_cntguts06_out" ),
        new MOTION_TABLE( 55, "rj71_r_revo_muchi" ),
        new MOTION_TABLE( 56, "" ),
        new MOTION_TABLE( 57, "rj72_r_cntguts01_in" ),
        new MOTION_TABLE( 58, "rj72_r_cntguts01_loop" ),
        new MOTION_TABLE( 59, "rj72_r_cntguts01_out" ),
        new MOTION_TABLE( 60, "rj73_r_cntguts02" ),
        new MOTION_TABLE( 61, "rj74_r_cntguts03" ),
        new MOTION_TABLE( 62, "rj75_r_cntguts04_in" ),
        new MOTION_TABLE( 63, "rj75_r_cntguts04_loop" ),
        new MOTION_TABLE( 64, "rj75_r_cntguts04_out" ),
        new MOTION_TABLE( 65, "rj76_r_cntguts05_in" ),
        new MOTION_TABLE( 66, "rj76_r_cntguts05_loop" ),
        new MOTION_TABLE( 67, "rj76_r_cntguts05_out" ),
        new MOTION_TABLE( 68, "rj77_r_cntguts06_in" ),
        new MOTION_TABLE( 69, "rj77_r_cntguts06_loop" ),
        new MOTION_TABLE( 70, "rj77_r_cntguts06_out" ),
        new MOTION_TABLE( 71, "rj82_r_yorehiki" ),
        new MOTION_TABLE( 72, "rj83_l_yorehiki" ),
        new MOTION_TABLE( 73, "rj84_canterride02" ),
        new MOTION_TABLE( 74, "rj85_canterride03" ),
        new MOTION_TABLE( 75, "rj86_canterride04" ),
        new MOTION_TABLE( 76, "rj87_canterride05" ),
        new MOTION_TABLE( 77, "rj88_canterride06" ),
        new MOTION_TABLE( 78, "rj89_canterride07" ),
        new MOTION_TABLE( 79, "rjf01_r_watch" ),
        new MOTION_TABLE( 80, "rjf02_l_watch" ),
        new MOTION_TABLE( 81, "rjh01_r_normalhiki" ),
        new MOTION_TABLE( 82, "rjh02_l_normalhiki" ),
        new MOTION_TABLE( 83, "rjh03_r_koyuhiki01" ),
        new MOTION_TABLE( 84, "rjh04_l_koyuhiki01" ),
        new MOTION_TABLE( 85, "rjh05_r_koyuhiki02" ),
        new MOTION_TABLE( 86, "rjh06_l_koyuhiki02" ),
        new MOTION_TABLE( 87, "rjh07_r_s_osaehiki" ),
        new MOTION_TABLE( 88, "rjh08_l_s_osaehiki" ),
        new MOTION_TABLE( 89, "rjh09_r_b_osaehiki" ),
        new MOTION_TABLE( 90, "rjh10_l_b_osaehiki" ),
        new MOTION_TABLE( 91, "rjh11_r_b_shigokihiki01" ),
        new MOTION_TABLE( 92, "rjh12_l_b_shigokihiki01" ),
        new MOTION_TABLE( 93, "rjh13_r_b_shigokihiki02" ),
        new MOTION_TABLE( 94, "rjh14_l_b_shigokihiki02" )
    };

    /// <summary>
    /// 尻尾モーションの名前登録
    /// </summary>
    public static MOTION_TABLE[] stTailMotionTable = {
        new MOTION_TABLE( 0, "pht01_walktail" ),
        new MOTION_TABLE( 1, "pht02_kobashiritail" ),
        new MOTION_TABLE( 2, "pht03_walkhuri" ),
        new MOTION_TABLE( 3, "pht04_kobashirihuri" ),
        new MOTION_TABLE( 4, "rht01_normaltail" ),
        new MOTION_TABLE( 5, "rht02_gatetail" ),
        new MOTION_TABLE( 6, "rht03_starttail01" ),
        new MOTION_TABLE( 7, "rht04_starttail02" ),
        new MOTION_TABLE( 8, "rht05_starttail03" ),
        new MOTION_TABLE( 9, "rht06_cantertail" ),
        new MOTION_TABLE( 10, "rht07_cantertail02" ),
        new MOTION_TABLE( 11, "rht08_cantertail03" ),
        new MOTION_TABLE( 12, "rht09_cantertail04" ),
        new MOTION_TABLE( 13, "rht10_cantertail05" ),
        new MOTION_TABLE( 14, "rht11_cantertail06" ),
        new MOTION_TABLE( 15, "rht12_cantertail07" )
    };

    /// <summary>
    /// タテガミモーションの名前登録
    /// </summary>
    public static MOTION_TABLE[] stManeMotionTable = {
        new MOTION_TABLE( 0, "rhb01_r_normalrun" ),
        new MOTION_TABLE( 1, "rhb09_stand01" ),
    };

    /// <summary>
    /// Returns the private horse body array itself, not a copy. A write to an element, such as
    /// reassigning an entry's szMotionName, is seen by every later caller. A motion number n is
    /// valid only for 0 &lt;= n &lt;= 52. Indexing with the number works because each entry's index
    /// equals its position; for example, element 16 is rhb19_r_canter.
    /// </summary>
    public static MOTION_TABLE[] GetRaceHorseMotionTables()
    {
        return stRaceHorseMotionTable;
    }

    
    /// <summary>
    /// Returns the current value of the public jockey field, so if other code has reassigned
    /// stJockeyMotionTable, that new array comes back. Several motions are stored as consecutive
    /// in/loop/out triples in that order; for example, 37–39 are the rj58_start04 parts.
    /// </summary>
    public static MOTION_TABLE[] GetJockeyMotionTables()
    {
        return stJockeyMotionTable;
    }

    /// <summary>
    /// 尻尾モーションの名前を返却
    /// </summary>
    public static MOTION_TABLE[] GetTailMotionTables()
    {
        // Returns the live public tail array, shared in the same way as the other getters. Entries
        // 0–3 use the pht prefix and 4–15 the rht prefix.
        return stTailMotionTable;
    }

    /// <summary>
    /// タテガミモーションの名前を返却
    /// </summary>
    public static MOTION_TABLE[] GetManeMotionTables()
    {
        // Both mane entries reuse names from the horse body table, but with different numbers. For
        // example, rhb09_stand01 is 1 here but 6 in the body table, so a number from one table
        // must not be used to index the other.
        return stManeMotionTable;
    }

}
