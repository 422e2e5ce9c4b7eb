/*
 * Holds the per-horse master data read from two downloaded tables, one general and one for WIN5
 * races, and answers lookups by horse number and column. GetInstance loads both tables once into a
 * shared static array. On every call it returns the one selected by the current game's
 * IsWinFiveRace result, so every static GET_* reader and helper follows that flag. Store copies
 * each record's columns, in ValueKey order, into an Element whose int and string slots follow
 * ValueIntKey and ValueStrKey. GetInt and GetString check bounds and return -1 or an empty string
 * on a bad index or an empty table. The other static helpers turn raw codes into display text,
 * metres, category bits and colour bands.
 */
using System;
using GlobalInjection;
using UnityVSDB;

/// <summary>
/// 馬テーブル
/// </summary>
public class HorseTable : BaseTable
{
    /// <summary>
    /// Static and writable rather than const. Its 10 plus BAD_ABILITY_MAX's 5 equals the fifteen
    /// Ability0 to Ability14 columns each record carries.
    /// </summary>
    public  static int GOOD_ABILITY_MAX  = 10;
    /// <summary>
    /// Copied from GOOD_ABILITY_MAX once, during static initialisation, which runs in textual
    /// order. Reassigning GOOD_ABILITY_MAX at run time therefore does not move this offset; both
    /// fields would have to be set.
    /// </summary>
    public  static int	BAD_ABILITY_OFFSET =	GOOD_ABILITY_MAX;
    public  static int	BAD_ABILITY_MAX	=	5;

    /// <summary>
    /// Slot indexes into m_instance. COMMON holds the table loaded from the Horse path, WINFIVE the
    /// one from the WIN5Horse path, and MAX is the array length. The order must match the names
    /// array in GetInstance, because slot i is loaded from names[i].
    /// </summary>
    private const int COMMON = 0;
    private const int WINFIVE = 1;
    private const int MAX = 2;

    /// <summary>
    /// Table keys that Store tries in turn: the Horse key first, and WIN5Horse only when the first
    /// is absent, whichever file is being loaded. ToString prints NameTable as its header even for
    /// the WIN5 instance.
    /// </summary>
    public static string NameTable = "Horse";
    public static string WIN5NameTable = "WIN5Horse";
    /// <summary>
    /// Shared by every caller of the static readers. It is null until the first GetInstance and
    /// again after ResetInstance; otherwise it holds MAX loaded tables.
    /// </summary>
    private static HorseTable[] m_instance = null;

    public	static int	UD_BASE_PARAM =	30;

    #region VALUE_KEY

    /// <summary>
    /// Full column order of a record, index for index with Element.keyArray, because Store reads
    /// column keyArray[j] for each ValueKey value j. KEY_START and DataNo are both 0, so HorseName
    /// is 1, LinkURL 84, BirthYear 85 and KEY_MAX 86.
    /// </summary>
    public enum ValueKey		/// テーブル項目
    {
        KEY_START,

        DataNo		= 0,	// 通し番号
        HorseName,			// 馬名
        Sex,				// 性別
        Production,			// 生産地
        Rank,				// クラス名
        Nationality,		// 国籍
        Hidden,				// 隠し能力
        Jockey1,			// 得意騎手１
        Jockey2,			// 得意騎手２
        Grade,				// グレード勝数
        BaseLeg,			// 脚質
        Nige,				// 逃げ適性
        Senko,				// 先行適性
        Sashi,				// 差し適性
        Oikomi,				// 追込適性
        FH,					// 馬距離適正
        BaseSpeed,			// 基礎スピード
        MaxSpeed,			// 最高スピード
        Oriai,				// オリジナルＡＩ用パラメータ
        TurfReasonable,		// 芝適性
        DirtReasonable,		// ダート適性
        Guts,				// 根性
        Power,				// パワー
        Stability,			// 気性
        Dash,				// 反応
        InstantaneousForce,	// 瞬発力
        Stickiness,			// スタミナ
        RightTurn,			// 右回り得手
        LeftTurn,			// 左回り得手
        SmallTurn,			// 小回り適性
        MinDist,			// 短距離対応
        MaxDist,			// 長距離対応
        BestDist,			// 得意距離
        DistCategory,		// 距離カテゴリ
        Ability0,			// 能力０
        Ability1,			// 能力１
        Ability2,			// 能力２
        Ability3,			// 能力３
        Ability4,			// 能力４
        Ability5,			// 能力５
        Ability6,			// 能力６
        Ability7,			// 能力７
        Ability8,			// 能力８
        Ability9,			// 能力９
        Ability10,			// 能力１０
        Ability11,			// 能力１１
        Ability12,			// 能力１２
        Ability13,			// 能力１３
        Ability14,			// 能力１４
        Toughness,			// こなし
        EquineCoatColor,	// 馬毛色

        Meteor,				// 流星
        FrontRightLeg,		// 前右脚
        FrontLeftLeg,		// 前左脚
        BackRightLeg,		// 後右脚
        BackLeftLeg,		// 後左脚

        Figure,				// 体型
        NeckHeight,			// 首高さ

        RunningType,		// フォーム

        VantageType,		// 鞍上のタイプ
        VantageColor0,		// 鞍上の色部分０
        VantageColor1,		// 鞍上の色部分１

        MaskType,			// マスク装着位置
        MaskColor0,			// マスクの色部分０
        MaskColor1,			// マスクの色部分１
        MaskColor2,			// マスクの色部分２
        Mesh,				// 流星の有無

        EarType,			// 装着耳装備の種類
        EarColor0,			// 耳の色部分０
        EarColor1,			// 耳の色部分１
        EarColor2,			// 耳の色部分２

        Blinker,			// ブリンカー
        ShadowRoll,			// シャドーロール
        ShadowRollColor,	// シャドーロールの色

        BodyType,			// 体装着位置
        BodyColor0,			// 体装着色部分０
        BodyColor1,			// 体装着色部分１
        BodyColor2,			// 体装着色部分２
        BodyColor3,			// 体装着色部分３

        SleeveType,			// 袖装着位置
        SleeveColor0,		// 袖色部分０
        SleeveColor1,		// 袖色部分１
        SleeveColor2,		// 袖色部分２
        SleeveColor3,		// 袖色部分３

        /// <summary>
        /// LinkURL sits between SleeveColor3 and BirthYear here but is absent from ValueIntKey.
        /// This is why BirthYear's int slot directly follows SleeveColor3's there.
        /// </summary>
        LinkURL,			// リンクURL
        BirthYear,			// 生まれた年

        KEY_MAX,
    }

    /// <summary>
    /// ValueKey with HorseName and LinkURL removed, in the same order. Store fills int slots in
    /// sequence and skips the string columns, so slot n holds the nth non-string column. Adding or
    /// moving a column needs the same change here, in ValueKey and in keyArray. KEY_MAX is 84, the
    /// length of Element.valueIntArray.
    /// </summary>
    public enum ValueIntKey		/// テーブル項目
    {
        KEY_START,

        DataNo		= 0,	// 通し番号
        Sex,				// 性別
        Production,			// 生産地
        Rank,				// クラス名
        Nationality,		// 国籍
        Hidden,				// 隠し能力
        Jockey1,			// 得意騎手１
        Jockey2,			// 得意騎手２
        Grade,				// グレード勝数
        BaseLeg,			// 脚質
        Nige,				// 逃げ適性
        Senko,				// 先行適性
        Sashi,				// 差し適性
        Oikomi,				// 追込適性
        FH,					// 馬距離適正
        BaseSpeed,			// 基礎スピード
        MaxSpeed,			// 最高スピード
        Oriai,				// オリジナルＡＩ用パラメータ
        TurfReasonable,		// 芝適性
        DirtReasonable,		// ダート適性
        Guts,				// 根性
        Power,				// パワー
        Stability,			// 気性
        Dash,				// 反応
        InstantaneousForce,	// 瞬発力
        Stickiness,			// スタミナ
        RightTurn,			// 右回り得手
        LeftTurn,			// 左回り得手
        SmallTurn,			// 小回り適性
        MinDist,			// 短距離対応
        MaxDist,			// 長距離対応
        BestDist,			// 得意距離
        DistCategory,		// 距離カテゴリ
        Ability0,			// 能力０
        Ability1,			// 能力１
        Ability2,			// 能力２
        Ability3,			// 能力３
        Ability4,			// 能力４
        Ability5,			// 能力５
        Ability6,			// 能力６
        Ability7,			// 能力７
        Ability8,			// 能力８
        Ability9,			// 能力９
        Ability10,			// 能力１０
        Ability11,			// 能力１１
        Ability12,			// 能力１２
        Ability13,			// 能力１３
        Ability14,			// 能力１４
        Toughness,			// こなし
        EquineCoatColor,	// 馬毛色

        Meteor,				// 流星
        FrontRightLeg,		// 前右脚
        FrontLeftLeg,		// 前左脚
        BackRightLeg,		// 後右脚
        BackLeftLeg,		// 後左脚

        Figure,				// 体型
        NeckHeight,			// 首高さ

        RunningType,		// フォーム

        VantageType,		// 鞍上のタイプ
        VantageColor0,		// 鞍上の色部分０
        VantageColor1,		// 鞍上の色部分１

        MaskType,			// マスク装着位置
        MaskColor0,			// マスクの色部分０
        MaskColor1,			// マスクの色部分１
        MaskColor2,			// マスクの色部分２
        Mesh,				// 流星の有無

        EarType,			// 装着耳装備の種類
        EarColor0,			// 耳の色部分０
        EarColor1,			// 耳の色部分１
        EarColor2,			// 耳の色部分２

        Blinker,			// ブリンカー
        ShadowRoll,			// シャドーロール
        ShadowRollColor,	// シャドーロールの色

        BodyType,			// 体装着位置
        BodyColor0,			// 体装着色部分０
        BodyColor1,			// 体装着色部分１
        BodyColor2,			// 体装着色部分２
        BodyColor3,			// 体装着色部分３

        SleeveType,			// 袖装着位置
        SleeveColor0,		// 袖色部分０
        SleeveColor1,		// 袖色部分１
        SleeveColor2,		// 袖色部分２
        SleeveColor3,		// 袖色部分３

        BirthYear,			// 生まれた年

        KEY_MAX,
    }

    /// <summary>
    /// String slots in the order their columns occur in ValueKey (HorseName at 1, LinkURL at 84),
    /// which is the order Store assigns them. KEY_MAX, 2, sizes Element.valueStrArray.
    /// </summary>
    public enum ValueStrKey		/// テーブル項目
    {
        KEY_START,

        HorseName	= 0,// 馬名
        LinkURL,			// リンクURL

        KEY_MAX,
    }
    #endregion VALUE_KEY

    #region ABILITY

    /// <summary>
    /// Values run without gaps from 0 to 142, so NUM is 143, the count of real entries. NOTHING and
    /// its alias NON are both -1 and lie outside that range, so they can mark an empty entry.
    /// </summary>
    public enum ABI
    {
        NOTHING				= -1,
        NON					= NOTHING,
        DEOKUREGUSE			= 0,
        START_DASH			= 1,
        ROCKET				= 2,
        DEMUTI				= 3,
        DEMUTI_HYPER		= 4,
        TANKINIGE			= 5,
        ONSOKU				= 6,
        OONIGE				= 7,
        BAKUNIGE		    = 8,
        PACE_DOWN			= 9,
        SIFT_DOWN			= 10,
        YUZUSEI_NASI		= 11,
        JIYUJIZAI			= 12,
        HENGENJIZAI			= 13,
        HIGH_BATU			= 14,
        HIGH_MARU			= 15,
        HIGH_MARUMARU		= 16,
        SLOW_BATU			= 17,
        SLOW_MARU			= 18,
        SLOW_MARUMARU		= 19,
        UMAGOMINIGATE		= 20,
        BAGUNZUKI			= 21,
        BAGUNDAISUKI		= 22,
        TATOSU				= 23,
        AREBABA_BATU		= 24,
        AREBABA_MARU		= 25,
        AREBABA_MARUMARU	= 26,
        SENSAI				= 27,
        GANJO				= 28,
        HAGANE				= 29,
        KAKARIGUSE			= 30,
        ORIAI_GOOD			= 31,
        ORIAI_BEST			= 32,
        SUNAKABURI_BATU		= 33,
        SYUNKAN_HANNOU		= 34,
        KOUSOKU_HANNOU		= 35,
        NINOASI				= 36,
        SANNOASI			= 37,
        FOUR_KAKUSENTO		= 38,
        LONG_SPART			= 39,
        OOMAKURI			= 40,
        OUGON				= 41,
        KEIZAI_COURSE		= 42,
        INKYOSYU			= 43,
        BAGUN_WARI			= 44,
        BAGUN_TOPPA			= 45,
        CHOKUIKKI			= 46,
        KOUSOKU				= 47,
        OOSOTOIKKI			= 48,
        GOUKYAKU_KYOSYU		= 49,
        SINNGARIIKKI		= 50,
        DOTOU				= 51,
        ISSHUNNOKIRE		= 52,
        KOUSOKUNOKIRE		= 53,
        NIMAI_GOSHI			= 54,
        SANMAI_GOSHI		= 55,
        KYOSINZO			= 56,
        TOUGHNESS			= 57,
        DOKONJO				= 58,
        FUKUTU				= 59,
        SESSEN_BATU			= 60,
        SESSEN_MARU			= 61,
        SESSEN_MARUMARU		= 62,
        ASOBIGUSE			= 63,
        SASARIGUSE			= 64,
        KINUKIGUSE			= 65,
        UTIWAKU_BATU		= 66,
        UTIWAKU_MARU		= 67,
        UTIWAKU_MARUMARU	= 68,
        SOTOWAKU_BATU		= 69,
        SOTOWAKU_MARU		= 70,
        SOTOWAKU_MARUMARU	= 71,
        KINRYO_BATU			= 72,
        KINRYO_MARU			= 73,
        KINRYO_MARUMARU		= 74,
        SLOPE_BATU			= 75,
        SLOPE_MARU			= 76,
        SLOPE_MARUMARU		= 77,
        RAIN_BATU			= 78,
        RAIN_MARU			= 79,
        RAIN_MARUMARU		= 80,
        SNOW_BATU			= 81,
        SNOW_MARU			= 82,
        SNOW_MARUMARU		= 83,
        BIG_RACE_BATU		= 84,
        BIG_RACE_MARU		= 85,
        BIG_RACE_MARUMARU	= 86,
        KONGOU_BATU			= 87,
        MARE_MARU			= 88,
        MARE_MARUMARU		= 89,
        TURN_BATU			= 90,
        TURN_MARU			= 91,
        TURN_MARUMARU		= 92,
        STRAIGHT_BATU		= 93,
        STRAIGHT_MARU		= 94,
        STRAIGHT_MARUMARU	= 95,
        TOKYO_BATU			= 96,
        TOKYO_MARU			= 97,
        TOKYO_MARUMARU		= 98,
        NAKAYAMA_BATU		= 99,
        NAKAYAMA_MARU		= 100,
        NAKAYAMA_MARUMARU	= 101,
        HANSIN_BATU			= 102,
        HANSIN_MARU			= 103,
        HANSIN_MARUMARU		= 104,
        KYOTO_BATU			= 105,
        KYOTO_MARU			= 106,
        KYOTO_MARUMARU		= 107,
        TYUKYO_BATU			= 108,
        TYUKYO_MARU			= 109,
        TYUKYO_MARUMARU		= 110,
        NIIGATA_BATU		= 111,
        NIIGATA_MARU		= 112,
        NIIGATA_MARUMARU	= 113,
        KOKURA_BATU			= 114,
        KOKURA_MARU			= 115,
        KOKURA_MARUMARU		= 116,
        HUKUSIMA_BATU		= 117,
        HUKUSIMA_MARU		= 118,
        HUKUSIMA_MARUMARU	= 119,
        SAPPORO_BATU		= 120,
        SAPPORO_MARU		= 121,
        SAPPORO_MARUMARU	= 122,
        HAKODATE_BATU		= 123,
        HAKODATE_MARU		= 124,
        HAKODATE_MARUMARU	= 125,
        LOCAL_BATU			= 126,
        LOCAL_MARU			= 127,
        LOCAL_MARUMARU		= 128,
        MANMARK				= 129,
        HARDMARK			= 130,
        KAIGAI_BATU         = 131,
        KAIGAI_MARU         = 132,
        KAIGAI_MARUMARU     = 133,
        OMOBABA_BATU		= 134,
        OMOBABA_MARU		= 135,
        OMOBABA_MARUMARU	= 136,
        MIGIMAWARI_BATU		= 137,
        MIGIMAWARI_MARU		= 138,
        MIGIMAWARI_MARUMARU	= 139,
        HIDARIMAWARI_BATU	= 140,
        HIDARIMAWARI_MARU	= 141,
        HIDARIMAWARI_MARUMARU=142,
        NUM
    };
    #endregion ABILITY

    #region COLOR
    /// <summary>
    /// Sex codes. The same values 0, 1 and 2 index GetSexText's label array. GET_CATEGORY_TYPE and
    /// GET_CATEGORY_TYPE_SUB compare the Sex column against UD_BOBA and UD_HINBA.
    /// </summary>
    public const int UD_BOBA = 0;
    public const int UD_HINBA = 1;
    public const int UD_SENBA = 2;

    /// <summary>
    /// Coat colour codes for the EquineCoatColor column. The values skip 2, 3, 10 and 11.
    /// GetRaceTextureText maps only the eleven listed here and returns an empty string for any
    /// other code.
    /// </summary>
    public const int UD_KAGE = 0;
    public const int UD_KUROKAGE = 1;
    public const int UD_KURI	= 4;
    public const int UD_TOCHI	= 5;
    public const int UD_OBANA	= 6;
    public const int UD_SHIRO   = 7;
    public const int UD_AOKA	= 8;
    public const int UD_AOGE	= 9;
    public const int UD_ASHI	= 12;
    public const int UD_KURO_A	= 13;
    public const int UD_SHIRO_A	= 14;

    /// <summary>
    /// DistCategory column values. GET_CATEGORY_TYPE compares against UD_DIST_CAT_CLASSIC, while
    /// GET_CATEGORY_TYPE_SUB compares against the literal 1, so both test the same value.
    /// </summary>
    public const int UD_DIST_CAT_NULL   = 0;
    public const int UD_DIST_CAT_CLASSIC= 1;

    /// <summary>
    /// Several names share a value: MUJI and SYU are 1, YOKO1 and YOKO2 are 3, TASUKI and CROSS are
    /// 4, MARU and HOSHI are 6. Two names of a pair cannot both be case labels in one switch, and a
    /// stored value cannot tell them apart.
    /// </summary>
    public const int MEN_NULL   = 0;
    public const int MEN_MUJI   = 1;
    public const int MEN_SYU    = 1;
    public const int MEN_TATE   = 2;
    public const int MEN_YOKO1  = 3;
    public const int MEN_YOKO2  = 3;
    public const int MEN_TASUKI = 4;
    public const int MEN_CROSS  = 4;
    public const int MEN_TAMA   = 5;
    public const int MEN_MARU   = 6;
    public const int MEN_HOSHI  = 6;
    public const int MEN_V      = 7;
    public const int MEN_YAMAGATA=8;
    public const int MEN_YAMAUCHI=9;
    public const int MEN_CHECKER =10;
    public const int MEN_ITOKEI =11;
    public const int MEN_GR     =12;
    public const int EAR_OFF	=0;
    public const int EAR_ON		=1;
    public const int BL_OFF		=0;
    public const int BL_ON		=1;
    public const int SR_OFF		=0;
    public const int SR_ON		=1;

    /// <summary>
    /// UD_CNULL and UD_WHITE are both 0, so a colour slot holding 0 reads as either. The named
    /// colours run from 0 to 15, and UD_COL_MAX, 16, is their count.
    /// </summary>
    public const int UD_CNULL	=0;
    public const int UD_WHITE	=0;
    public const int UD_BLACK	=1;
    public const int UD_RED		=2;
    public const int UD_BLUE	=3;
    public const int UD_YELLOW	=4;
    public const int UD_GREEN	=5;
    public const int UD_PURPLE	=6;
    public const int UD_PINK	=7;
    public const int UD_CYAN	=8;
    public const int UD_GRAY	=9;
    public const int UD_BROWN	=10;
    public const int UD_WINE	=11;
    public const int UD_VIOLET	=12;
    public const int UD_ORANGE	=13;
    public const int UD_YELWGREEN=14;
    public const int UD_ROYALBLUE=15;
    public const int UD_COL_MAX	=16;

    #endregion COLOR

    #region DIST
    /// <summary>
    /// Distance indexes stored in MinDist, MaxDist and BestDist. Index i stands for 1000 + 200 × i
    /// metres, the value GetDistData and GetDistanceAptude give; for example, UD_DIST_24 is 7 and
    /// GetDistData(7) returns 2400. UD_DIST_MAX, 16, is the table length, which GetDistanceAptude
    /// writes as a literal 16.
    /// </summary>
    public const int UD_DIST_10=0;
    public const int UD_DIST_12=1;
    public const int UD_DIST_14=2;
    public const int UD_DIST_16=3;
    public const int UD_DIST_18=4;
    public const int UD_DIST_20=5;
    public const int UD_DIST_22=6;
    public const int UD_DIST_24=7;
    public const int UD_DIST_26=8;
    public const int UD_DIST_28=9;
    public const int UD_DIST_30=10;
    public const int UD_DIST_32=11;
    public const int UD_DIST_34=12;
    public const int UD_DIST_36=13;
    public const int UD_DIST_38=14;
    public const int UD_DIST_40=15;
    public const int UD_DIST_MAX=16;
    #endregion DIST

    #region FOOT
    /// <summary>
    /// BaseLeg codes in four groups with no gaps: 0–2, 3–6, 7–10 and 11–13. GetLegText tests these
    /// groups as ranges. Within a group the suffix number falls as the value rises. UD_FOOT_MAX,
    /// 14, is the count.
    /// </summary>
    public const int UD_OI_3	=0;
    public const int UD_OI_2	=1;
    public const int UD_OI_1	=2;
    public const int UD_SASHI_4 =3;
    public const int UD_SASHI_3	=4;
    public const int UD_SASHI_2	=5;
    public const int UD_SASHI_1	=6;
    public const int UD_SENKO_4	=7;
    public const int UD_SENKO_3	=8;
    public const int UD_SENKO_2	=9;
    public const int UD_SENKO_1	=10;
    public const int UD_NIGE_3	=11;
    public const int UD_NIGE_2	=12;
    public const int UD_NIGE_1	=13;
    public const int UD_FOOT_MAX=14;

    #endregion FOOT

    /// <summary>
    /// Jockey ids. UD_JKY_NULL, 511, lies outside the id range 0–381 that JKY_NUM_MAX counts. The
    /// ids valued 29, 30, 32, 64, 95, 98 and 99 are also read in this class as plain numeric
    /// thresholds or addends, by GetCourseAptude, GET_CATEGORY_TYPE, GET_CATEGORY_TYPE_SUB and
    /// GET_FOOT_COLOR_TYPE. Renumbering any of them shifts those results.
    /// </summary>
    public const int     UD_JKY_NULL			                =511;//jockeyname
    public const int     UD_JKY_YASUDA_YASUHIKO		            =0;
    public const int     UD_JKY_YOKOYAMA_NORIHIRO	            =1;
    public const int     UD_JKY_OKABE_YUKIO		                =2;
    public const int     UD_JKY_KATOU_KAZUHIRO		            =3;
    public const int     UD_JKY_KIKUZAWA_TAKANORI	            =4;
    public const int     UD_JKY_YOSIDA_YUTAKA		            =5;
    public const int     UD_JKY_HASIMOTO_HIROKI		            =6;
    public const int     UD_JKY_GOTOU_HIROKI		            =7;
    public const int     UD_JKY_EDA_TERUO		                =8;
    public const int     UD_JKY_SIBATA_YOSHITOMI	            =9;
    public const int     UD_JKY_KATUURA_MASAKI		            =10;
    public const int     UD_JKY_ONO_JIRO		                =11;
    public const int     UD_JKY_OONISI_NAOHIRO		            =12;
    public const int     UD_JKY_NAKADATE_EIJI		            =13;
    public const int     UD_JKY_MATOBA_HITOSI		            =14;
    public const int     UD_JKY_TANAKA_KATUHARU		            =15;
    public const int     UD_JKY_MAKIHARA_YUKIKO		            =16;
    public const int     UD_JKY_KOWATA_HATUHIRO		            =17;
    public const int     UD_JKY_EBINA_MASAYOSI		            =18;
    public const int     UD_JKY_KITAMURA_HIROSI		            =19;
    public const int     UD_JKY_KOBAYASI_JUNITI		            =20;
    public const int     UD_JKY_NIHONYANAGI_SOU		            =21;
    public const int     UD_JKY_MURATA_ISSEI		            =22;
    public const int     UD_JKY_ANDOU_KATUMI		            =23;
    public const int     UD_JKY_KAWATI_HIROSI		            =24;
    public const int     UD_JKY_TUNODA_KOUITI		            =25;
    public const int     UD_JKY_KISI_SIGEHIKO		            =26;
    public const int     UD_JKY_SERIZAWA_JUNITI		            =27;
    public const int     UD_JKY_KUMAZAWA_SIGEHUMI	            =28;
    public const int     UD_JKY_MIYUKI_HIDEAKI		            =29;
    public const int     UD_JKY_TAKAHASI_RYOU		            =30;
    public const int     UD_JKY_SATOU_TETUZOU		            =31;
    public const int     UD_JKY_HOSOE_JUNKO		            =32;
    public const int     UD_JKY_SII_HIROHUMI		            =33;
    public const int     UD_JKY_AKIYAMA_SINITIROU	            =34;
    public const int     UD_JKY_MATUNAGA_MIKIO		            =35;
    public const int     UD_JKY_UEMURA_HIROYUKI	            =36;
    public const int     UD_JKY_NISIHARA_RENA		            =37;
    public const int     UD_JKY_MURAMOTO_YOSIYUKI	            =38;
    public const int     UD_JKY_IKEZOE_KENITI		            =39;
    public const int     UD_JKY_WATANABE_KUNIHIKO	            =40;
    public const int     UD_JKY_HUJITA_SINJI		            =41;
    public const int     UD_JKY_MINAI_KATUMI		            =42;
    public const int     UD_JKY_IIDA_YUUJI		                =43;
    public const int     UD_JKY_TAKE_KOUSHIROU		            =44;
    public const int     UD_JKY_TAKE_YUTAKA		            =45;
    public const int     UD_JKY_FUKUNAGA_YUUITI		            =46;
    public const int     UD_JKY_HONDA_MASARU		            =47;
    public const int     UD_JKY_WADA_RYUUJI		            =48;
    public const int     UD_JKY_KOBAYASI_TETUYA		            =49;
    public const int     UD_JKY_ANDOU_MITUAKI		            =50;
    public const int     UD_JKY_KUWAJIMA_TAKAHARU	            =51;
    public const int     UD_JKY_MUKOUYAMA_MAKI		            =52;
    public const int     UD_JKY_SATOU_TAKASI		            =53;
    public const int     UD_JKY_SAKAI_SEIJI		            =54;
    public const int     UD_JKY_SAMESIMA_KATUYA		            =55;
    public const int     UD_JKY_KOMAKI_HUTOSI		            =56;
    public const int     UD_JKY_MORISITA_HIROSI		            =57;
    public const int     UD_JKY_SUGUWARA_ISAO		            =58;
    public const int     UD_JKY_ISIZAKI_TAKAYUKI	            =59;
    public const int     UD_JKY_KAWAHARA_SYOUITI	            =60;
    public const int     UD_JKY_HAYAKAWA_JYUNITI	            =61;
    public const int     UD_JKY_HAYATA_SYUUJI		            =62;
    public const int     UD_JKY_TAKAMI_HIROSI		            =63;
    public const int     UD_JKY_HARITA_TAKASI		            =64;
    public const int     UD_JKY_MATOBA_HUMIO		            =65;
    public const int     UD_JKY_UTIDA_HIROYUKI		            =66;
    public const int     UD_JKY_YOSIDA_MINORU		            =67;
    public const int     UD_JKY_BONIYA				            =68;
    public const int     UD_JKY_ASUMUSEN			            =69;
    public const int     UD_JKY_ANTORE				            =70;
    public const int     UD_JKY_ESUPINOZA			            =71;
    public const int     UD_JKY_EDERI				            =72;
    public const int     UD_JKY_OSARIBAN			            =73;
    public const int     UD_JKY_ODONOHYU			            =74;
    public const int     UD_JKY_KASON				            =75;
    public const int     UD_JKY_KINEN				            =76;
    public const int     UD_JKY_KUIN				            =77;
    public const int     UD_JKY_KOSEN				            =78;
    public const int     UD_JKY_KORUDERO			            =79;
    public const int     UD_JKY_SANDASU				            =80;
    public const int     UD_JKY_SANCHESU			            =81;
    public const int     UD_JKY_SANTOSU				            =82;
    public const int     UD_JKY_SANMARUTAN			            =83;
    public const int     UD_JKY_SYAVESU				            =84;
    public const int     UD_JKY_JARUNE				            =85;
    public const int     UD_JKY_SHUMEIKA			            =86;
    public const int     UD_JKY_SWINBAN				            =87;
    public const int     UD_JKY_SUTAKI				            =88;
    public const int     UD_JKY_SUTIBUNSU			            =89;
    public const int     UD_JKY_SUMISU				            =90;
    public const int     UD_JKY_SERAZU				            =91;
    public const int     UD_JKY_DAI					            =92;
    public const int     UD_JKY_DAFIRUDO			            =93;
    public const int     UD_JKY_DEI					            =94;
    public const int     UD_JKY_DEZAMO				            =95;
    public const int     UD_JKY_DETORI				            =96;
    public const int     UD_JKY_DEMURO				            =97;
    public const int     UD_JKY_DERAHUSEI			            =98;
    public const int     UD_JKY_DOIRU						    =99;
    public const int     UD_JKY_NAKATANI					    =100;
    public const int     UD_JKY_BARENZUERA					    =101;
    public const int     UD_JKY_BIDOMAN						    =102;
    public const int     UD_JKY_FARON							=103;
    public const int     UD_JKY_BUHU							=104;
    public const int     UD_JKY_HURADO						    =105;
    public const int     UD_JKY_BEIRI							=106;
    public const int     UD_JKY_PERIE							=107;
    public const int     UD_JKY_HORANDO						=108;
    public const int     UD_JKY_WHITE						    =109;
    public const int     UD_JKY_MAKYARON					    =110;
    public const int     UD_JKY_MURUTA						=111;
    public const int     UD_JKY_MUNRO						    =112;
    public const int     UD_JKY_MOSE						    =113;
    public const int     UD_JKY_RIDO						    =114;
    public const int     UD_JKY_ROBATU						    =115;
    public const int     UD_JKY_116                             =116;
    public const int     UD_JKY_117                             =117;
    public const int     UD_JKY_118                             =118;
    public const int     UD_JKY_119                             =119;
    public const int     UD_JKY_120                             =120;
    public const int     UD_JKY_121                             =121;
    public const int     UD_JKY_122                             =122;
    public const int     UD_JKY_123                             =123;
    public const int     UD_JKY_124                             =124;
    public const int     UD_JKY_125                             =125;
    public const int     UD_JKY_126                             =126;
    public const int     UD_JKY_127                             =127;
    public const int     UD_JKY_128                             =128;
    public const int     UD_JKY_129                             =129;
    public const int     UD_JKY_130                             =130;
    public const int     UD_JKY_131                             =131;
    public const int     UD_JKY_132                             =132;
    public const int     UD_JKY_133                             =133;
    public const int     UD_JKY_134                             =134;
    public const int     UD_JKY_135                             =135;
    public const int     UD_JKY_136                             =136;
    public const int     UD_JKY_137                             =137;
    public const int     UD_JKY_138                             =138;
    public const int     UD_JKY_139                             =139;
    public const int     UD_JKY_140                             =140;
    public const int     UD_JKY_141                             =141;
    public const int     UD_JKY_142                             =142;
    public const int     UD_JKY_143                             =143;
    public const int     UD_JKY_144                             =144;
    public const int     UD_JKY_145                             =145;
    public const int     UD_JKY_146                             =146;
    public const int     UD_JKY_147                             =147;
    public const int     UD_JKY_148                             =148;
    public const int     UD_JKY_149                             =149;
    public const int     UD_JKY_150                             =150;
    public const int     UD_JKY_151                             =151;
    public const int     UD_JKY_152                             =152;
    public const int     UD_JKY_153                             =153;
    public const int     UD_JKY_154                             =154;
    public const int     UD_JKY_155                             =155;
    public const int     UD_JKY_156                             =156;
    public const int     UD_JKY_157                             =157;
    public const int     UD_JKY_158                             =158;
    public const int     UD_JKY_159                             =159;
    public const int     UD_JKY_160                             =160;
    public const int     UD_JKY_161                             =161;
    public const int     UD_JKY_162                             =162;
    public const int     UD_JKY_163                             =163;
    public const int     UD_JKY_164                             =164;
    public const int     UD_JKY_165                             =165;
    public const int     UD_JKY_166                             =166;
    public const int     UD_JKY_167                             =167;
    public const int     UD_JKY_168                             =168;
    public const int     UD_JKY_169                             =169;
    public const int     UD_JKY_170                             =170;
    public const int     UD_JKY_171                             =171;
    public const int     UD_JKY_172                             =172;
    public const int     UD_JKY_173                             =173;
    public const int     UD_JKY_174                             =174;
    public const int     UD_JKY_175                             =175;
    public const int     UD_JKY_176                             =176;
    public const int     UD_JKY_177                             =177;
    public const int     UD_JKY_178                             =178;
    public const int     UD_JKY_179                             =179;
    public const int     UD_JKY_180                             =180;
    public const int     UD_JKY_181                             =181;
    public const int     UD_JKY_182                             =182;
    public const int     UD_JKY_183                             =183;
    public const int     UD_JKY_184                             =184;
    public const int     UD_JKY_185                             =185;
    public const int     UD_JKY_186                             =186;
    public const int     UD_JKY_187                             =187;
    public const int     UD_JKY_188                             =188;
    public const int     UD_JKY_189                             =189;
    public const int     UD_JKY_190                             =190;
    public const int     UD_JKY_191                             =191;
    public const int     UD_JKY_192                             =192;
    public const int     UD_JKY_193                             =193;
    public const int     UD_JKY_194                             =194;
    public const int     UD_JKY_195                             =195;
    public const int     UD_JKY_196                             =196;
    public const int     UD_JKY_197                             =197;
    public const int     UD_JKY_198                             =198;
    public const int     UD_JKY_199                             =199;
    public const int     UD_JKY_200                             =200;
    public const int     UD_JKY_201                             =201;
    public const int     UD_JKY_202                             =202;
    public const int     UD_JKY_203                             =203;
    public const int     UD_JKY_204                             =204;
    public const int     UD_JKY_205                             =205;
    public const int     UD_JKY_206                             =206;
    public const int     UD_JKY_207                             =207;
    public const int     UD_JKY_208                             =208;
    public const int     UD_JKY_209                             =209;
    public const int     UD_JKY_210                             =210;
    public const int     UD_JKY_211                             =211;
    public const int     UD_JKY_212                             =212;
    public const int     UD_JKY_213                             =213;
    public const int     UD_JKY_214                             =214;
    public const int     UD_JKY_215                             =215;
    public const int     UD_JKY_216                             =216;
    public const int     UD_JKY_217                             =217;
    public const int     UD_JKY_218                             =218;
    public const int     UD_JKY_219                             =219;
    public const int     UD_JKY_220                             =220;
    public const int     UD_JKY_221                             =221;
    public const int     UD_JKY_222                             =222;
    public const int     UD_JKY_223                             =223;
    public const int     UD_JKY_224                             =224;
    public const int     UD_JKY_225                             =225;
    public const int     UD_JKY_226                             =226;
    public const int     UD_JKY_227                             =227;
    public const int     UD_JKY_228                             =228;
    public const int     UD_JKY_229                             =229;
    public const int     UD_JKY_230                             =230;
    public const int     UD_JKY_231                             =231;
    public const int     UD_JKY_232                             =232;
    public const int     UD_JKY_233                             =233;
    public const int     UD_JKY_234                             =234;
    public const int     UD_JKY_235                             =235;
    public const int     UD_JKY_236                             =236;
    public const int     UD_JKY_237                             =237;
    public const int     UD_JKY_238                             =238;
    public const int     UD_JKY_239                             =239;
    public const int     UD_JKY_240                             =240;
    public const int     UD_JKY_241                             =241;
    public const int     UD_JKY_242                             =242;
    public const int     UD_JKY_243                             =243;
    public const int     UD_JKY_244                             =244;
    public const int     UD_JKY_245                             =245;
    public const int     UD_JKY_246                             =246;
    public const int     UD_JKY_247                             =247;
    public const int     UD_JKY_248                             =248;
    public const int     UD_JKY_249                             =249;
    public const int     UD_JKY_250                             =250;
    public const int     UD_JKY_251                             =251;
    public const int     UD_JKY_252                             =252;
    public const int     UD_JKY_253                             =253;
    public const int     UD_JKY_254                             =254;
    public const int     UD_JKY_255                             =255;
    public const int     UD_JKY_256                             =256;
    public const int     UD_JKY_257                             =257;
    public const int     UD_JKY_258                             =258;
    public const int     UD_JKY_259                             =259;
    public const int     UD_JKY_260                             =260;
    public const int     UD_JKY_261                             =261;
    public const int     UD_JKY_262                             =262;
    public const int     UD_JKY_263                             =263;
    public const int     UD_JKY_264                             =264;
    public const int     UD_JKY_265                             =265;
    public const int     UD_JKY_266                             =266;
    public const int     UD_JKY_267                             =267;
    public const int     UD_JKY_268                             =268;
    public const int     UD_JKY_269                             =269;
    public const int     UD_JKY_270                             =270;
    public const int     UD_JKY_271                             =271;
    public const int     UD_JKY_272                             =272;
    public const int     UD_JKY_273                             =273;
    public const int     UD_JKY_274                             =274;
    public const int     UD_JKY_275                             =275;
    public const int     UD_JKY_276                             =276;
    public const int     UD_JKY_277                             =277;
    public const int     UD_JKY_278                             =278;
    public const int     UD_JKY_279                             =279;
    public const int     UD_JKY_280                             =280;
    public const int     UD_JKY_281                             =281;
    public const int     UD_JKY_282                             =282;
    public const int     UD_JKY_283                             =283;
    public const int     UD_JKY_284                             =284;
    public const int     UD_JKY_285                             =285;
    public const int     UD_JKY_286                             =286;
    public const int     UD_JKY_287                             =287;
    public const int     UD_JKY_288                             =288;
    public const int     UD_JKY_289                             =289;
    public const int     UD_JKY_290                             =290;
    public const int     UD_JKY_291                             =291;
    public const int     UD_JKY_292                             =292;
    public const int     UD_JKY_293                             =293;
    public const int     UD_JKY_294                             =294;
    public const int     UD_JKY_295                             =295;
    public const int     UD_JKY_296                             =296;
    public const int     UD_JKY_297                             =297;
    public const int     UD_JKY_298                             =298;
    public const int     UD_JKY_299                             =299;
    public const int     UD_JKY_300                             =300;
    public const int     UD_JKY_301                             =301;
    public const int     UD_JKY_302                             =302;
    public const int     UD_JKY_303                             =303;
    public const int     UD_JKY_304                             =304;
    public const int     UD_JKY_305                             =305;
    public const int     UD_JKY_306                             =306;
    public const int     UD_JKY_307                             =307;
    public const int     UD_JKY_308                             =308;
    public const int     UD_JKY_309                             =309;
    public const int     UD_JKY_310                             =310;
    public const int     UD_JKY_311                             =311;
    public const int     UD_JKY_312                             =312;
    public const int     UD_JKY_313                             =313;
    public const int     UD_JKY_314                             =314;
    public const int     UD_JKY_315                             =315;
    public const int     UD_JKY_316                             =316;
    public const int     UD_JKY_317                             =317;
    public const int     UD_JKY_318                             =318;
    public const int     UD_JKY_319                             =319;
    public const int     UD_JKY_320                             =320;
    public const int     UD_JKY_321                             =321;
    public const int     UD_JKY_322                             =322;
    public const int     UD_JKY_323                             =323;
    public const int     UD_JKY_324                             =324;
    public const int     UD_JKY_325                             =325;
    public const int     UD_JKY_326                             =326;
    public const int     UD_JKY_327                             =327;
    public const int     UD_JKY_328                             =328;
    public const int     UD_JKY_329                             =329;
    public const int     UD_JKY_330                             =330;
    public const int     UD_JKY_331                             =331;
    public const int     UD_JKY_332                             =332;
    public const int     UD_JKY_333                             =333;
    public const int     UD_JKY_334                             =334;
    public const int     UD_JKY_335                             =335;
    public const int     UD_JKY_336                             =336;
    public const int     UD_JKY_337                             =337;
    public const int     UD_JKY_338                             =338;
    public const int     UD_JKY_339                             =339;
    public const int     UD_JKY_340                             =340;
    public const int     UD_JKY_341                             =341;
    public const int     UD_JKY_342                             =342;
    public const int     UD_JKY_343                             =343;
    public const int     UD_JKY_344                             =344;
    public const int     UD_JKY_345                             =345;
    public const int     UD_JKY_346                             =346;
    public const int     UD_JKY_347                             =347;
    public const int     UD_JKY_348                             =348;
    public const int     UD_JKY_349                             =349;
    public const int     UD_JKY_350                             =350;
    public const int     UD_JKY_351                             =351;
    public const int     UD_JKY_352                             =352;
    public const int     UD_JKY_353                             =353;
    public const int     UD_JKY_354                             =354;
    public const int     UD_JKY_355                             =355;
    public const int     UD_JKY_356                             =356;
    public const int     UD_JKY_357                             =357;
    public const int     UD_JKY_358                             =358;
    public const int     UD_JKY_359                             =359;
    public const int     UD_JKY_360                             =360;
    public const int     UD_JKY_361                             =361;
    public const int     UD_JKY_362                             =362;
    public const int     UD_JKY_363                             =363;
    public const int     UD_JKY_364                             =364;
    public const int     UD_JKY_365                             =365;
    public const int     UD_JKY_366                             =366;
    public const int     UD_JKY_367                             =367;
    public const int     UD_JKY_368                             =368;
    public const int     UD_JKY_369                             =369;
    public const int     UD_JKY_370                             =370;
    public const int     UD_JKY_371                             =371;
    public const int     UD_JKY_372                             =372;
    public const int     UD_JKY_373                             =373;
    public const int     UD_JKY_374                             =374;
    public const int     UD_JKY_375                             =375;
    public const int     UD_JKY_376                             =376;
    public const int     UD_JKY_377                             =377;
    /// <summary>
    /// The UD_JKY_PLAYER_1 to _4 entries take the last four ids, 378 to 381, directly below
    /// JKY_NUM_MAX.
    /// </summary>
    public const int     UD_JKY_PLAYER_1                        =378;
    public const int     UD_JKY_PLAYER_2                        =379;
    public const int     UD_JKY_PLAYER_3                        =380;
    public const int     UD_JKY_PLAYER_4                        =381;
    public const int     JKY_NUM_MAX							=382;

    #region CATEGORY_TYPE

    /// <summary>
    /// Category indexes, used by GET_CATEGORY_TYPE_SUB and GetCategoryName. GET_CATEGORY_TYPE
    /// instead returns a mask in which bit n stands for category n: 1 &lt;&lt; 4 for dirt, 32 for
    /// bit 5 and 64 for bit 6.
    /// </summary>
    public const int UD_CATEGORY_TYPE_SPRINT                =0;   // スプリント
    public const int UD_CATEGORY_TYPE_MILE                  =1;   // マイル
    public const int UD_CATEGORY_TYPE_MIDOLE                =2;   // ミドル
    public const int UD_CATEGORY_TYPE_DISTANCE              =3;   // ディスタンス
    public const int UD_CATEGORY_TYPE_DIRT                  =4;   // ダート
    public const int UD_CATEGORY_TYPE_DISTAF                =5;   // ディスタフ
    public const int UD_CATEGORY_TYPE_CLASSIC               =6;   // クラシック
    public const int UD_CATEGORY_TYPE_MAX                   =7;   // 数
    /// <summary>
    /// Repeats UD_CATEGORY_TYPE_MAX, seven categories, as an enum member.
    /// </summary>
    public enum Category { MAX = UD_CATEGORY_TYPE_MAX }

    /// <summary>
    /// Distance-index bounds of each category; the trailing comments give the metres GetDistData
    /// returns for them. GET_CATEGORY_TYPE writes the same bounds as literals (0–1, 2–3, 4–6,
    /// 7–15), so the constants and those literals must change together. Index 5 (2000 m) falls
    /// inside MIDOLE's 4 to 6.
    /// </summary>
    public const int UD_CATEGORY_MIN_DIST_SPRINT            =0;   // 1000
    public const int UD_CATEGORY_MAX_DIST_SPRINT            =1;   // 1200
    public const int UD_CATEGORY_MIN_DIST_MILE              =2;   // 1400 
    public const int UD_CATEGORY_MAX_DIST_MILE              =3;   // 1600
    public const int UD_CATEGORY_MIN_DIST_MIDOLE            =4;   // 1800
    public const int UD_CATEGORY_MAX_DIST_MIDOLE            =6;   // 2200
    public const int UD_CATEGORY_MIN_DIST_DISTANCE          =7;   // 2400 
    public const int UD_CATEGORY_MAX_DIST_DISTANCE          =15;  // 4000

    #endregion CATEGORY_TYPE

    /// <summary>
    /// コンストラクタ
    /// プライベートです
    /// </summary>
    private HorseTable()
    {
        // Gives a new instance an empty table, so GetElementCount returns 0, and GetInt and
        // GetString return their failure values, until Store fills it. The constructor is private,
        // so every instance comes from GetInstance.
        elements = new Element[0];
    }

    /// <summary>
    /// One record. Store creates a new Element for each row and assigns every int and string slot.
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Column keys in ValueKey order, 86 entries. Store looks up each record's value by
        /// keyArray[j], so this list, ValueKey and the column names in the data must line up.
        /// </summary>
        public static string[] keyArray = new string[]{
            "DataNo",
            "HorseName",
            "Sex",
            "Production",
            "Rank",
            "Nationality",
            "Hidden",
            "Jockey1",
            "Jockey2",
            "Grade",
            "BaseLeg",
            "Nige",
            "Senko",
            "Sashi",
            "Oikomi",
            "FH",
            "BaseSpeed",
            "MaxSpeed",
            "Oriai",
            "TurfReasonable",
            "DirtReasonable",
            "Guts",
            "Power",
            "Stability",
            "Dash",
            "InstantaneousForce",
            "Stickiness",
            "RightTurn",
            "LeftTurn",
            "SmallTurn",
            "MinDist",
            "MaxDist",
            "BestDist",
            "DistCategory",
            "Ability0",
            "Ability1",
            "Ability2",
            "Ability3",
            "Ability4",
            "Ability5",
            "Ability6",
            "Ability7",
            "Ability8",
            "Ability9",
            "Ability10",
            "Ability11",
            "Ability12",
            "Ability13",
            "Ability14",
            "Toughness",
            "EquineCoatColor",
            "Meteor",
            "FrontRightLeg",
            "FrontLeftLeg",
            "BackRightLeg",
            "BackLeftLeg",
            "Figure",
            "NeckHeight",
            "RunningType",
            "VantageType",
            "VantageColor0",
            "VantageColor1",
            "MaskType",
            "MaskColor0",
            "MaskColor1",
            "MaskColor2",
            "Mesh",
            "EarType",
            "EarColor0",
            "EarColor1",
            "EarColor2",
            "Blinker",
            "ShadowRoll",
            "ShadowRollColor",
            "BodyType",
            "BodyColor0",
            "BodyColor1",
            "BodyColor2",
            "BodyColor3",
            "SleeveType",
            "SleeveColor0",
            "SleeveColor1",
            "SleeveColor2",
            "SleeveColor3",
            "LinkURL",
            "BirthYear",
        };

        /// <summary>
        /// Sized from the enum counts, 84 and 2. String slots stay null until Store assigns them.
        /// </summary>
        public int[] valueIntArray = new int[(int)ValueIntKey.KEY_MAX];
        public string[] valueStrArray = new string[(int)ValueStrKey.KEY_MAX];
    }

    /// <summary>
    /// Records in data order, indexed by the horse number that every GET_* method takes. Store
    /// replaces the whole array.
    /// </summary>
    protected Element[] elements = new Element[0];

    /// <summary>
    /// DB設定
    /// </summary>
    /// <param name="accesser">アクセサ</param>
    protected override bool Store(DictionaryAccesser accesser)
    {
        // Looks up the general table key first and falls back to the WIN5 key, so either file
        // loads through this one method.
        DataAccesser tableAccesser = accesser.GetAccesser(NameTable);
        if(tableAccesser == null)
        {
            tableAccesser = accesser.GetAccesser(WIN5NameTable);
        }
        if(tableAccesser != null)
        {
            // Columns to drop entirely. It is empty, so every column is read. A column listed here
            // would be skipped before its int slot is counted, and every later int would land one
            // slot before its ValueIntKey.
            int[] intArray = new int[]{};
            // ValueKey indexes of the string columns. They go to valueStrArray in the order met, 1
            // then 84, which matches ValueStrKey 0 and 1.
            int[] parastArray = new int[]{(int)ValueKey.HorseName,(int)ValueKey.LinkURL};
            // Records come from the child named by NameRecord under the table key. Without that
            // child, Store returns false even when the table key exists.
            DataAccesser recordAccesser = tableAccesser.GetAccesser(NameRecord);
            if(recordAccesser != null)
            {
                int childCount = recordAccesser.GetChildCount();
                // The array is reallocated to the child count, so a reload replaces the records
                // rather than appending to them. A table with no records leaves it empty, and
                // Store still returns true.
                elements = new Element[childCount];
                for(int i=0; i<childCount; i++)
                {
                    Element element = new Element();
                    // Separate write cursors for the two arrays. Each column advances exactly one
                    // of them, so after the loop intCount is 84 and parastCount is 2.
                    int intCount = 0;
                    int parastCount = 0;
                    // Walks every column in ValueKey order. For example, j = 0 (DataNo) goes to
                    // int slot 0, j = 1 (HorseName) to string slot 0, and j = 2 (Sex) to int slot
                    // 1.
                    for(int j=0; j<(int)ValueKey.KEY_MAX; j++)
                    {
                        bool flag = false;
                        for(int k=0; k<intArray.Length; k++)
                        {
                            if(j == intArray[k])
                            {
                                flag = true;
                                break;
                            }
                        }
                        if(flag)
                        {
                            continue;
                        }
                        for(int k=0; k<parastArray.Length; k++)
                        {
                            if(j == parastArray[k])
                            {
                                // A missing string cell becomes an empty string, so stored strings
                                // are never null after Store.
                                element.valueStrArray[parastCount] = recordAccesser.GetString(i, Element.keyArray[j], "");
                                parastCount++;
                                flag = true;
                                break;
                            }
                        }
                        if(flag)
                        {
                            continue;
                        }
                        // A missing numeric cell becomes 0. That is also a valid code in many
                        // columns (sex, colour, distance index), so absent data cannot be told
                        // from a real 0.
                        element.valueIntArray[intCount] = recordAccesser.GetInt(i, Element.keyArray[j], 0);
                        intCount++;
                    }
                    elements[i] = element;
                }
                return true;
            }
        }
        // Reached when neither table key or the record key is found. elements is left as it was,
        // which is empty on a new instance.
        return false;
    }

    public override string ToString()
    {
        // Dumps the table as text: a header line with NameTable, then for each record one
        // comma-separated line of its 84 ints and one of its 2 strings.
        string str = "[" + NameTable + "]\n";
        // A null or empty table prints only the header line.
        if(elements != null && 0 < elements.Length)
        {
            for(int i=0; i<elements.Length; i++)
            {
                Element element = elements[i];
                //KEY
                str += "";
                for(int j=0; j<(int)ValueIntKey.KEY_MAX; j++)
                {
                    str += "" + element.valueIntArray[j];
                    // Separators go only between values, so an int line has 83 commas.
                    if((j + 1) < (int)ValueIntKey.KEY_MAX)
                    {
                        str += ",";
                    }
                }
                str += "\n";
                //KEY_STRING
                str += "";
                for(int j=0; j<(int)ValueStrKey.KEY_MAX; j++)
                {
                    str += "" + element.valueStrArray[j];
                    // The string line likewise has a single comma, between HorseName and LinkURL;
                    // a null slot prints as nothing.
                    if((j + 1) < (int)ValueStrKey.KEY_MAX)
                    {
                        str += ",";
                    }
                }
                str += "\n";
            }
        }
        return str;
    }

    /// <summary>
    /// データの取得
    /// </summary>
    /// <param name="elementNo">要素番号</param>
    /// <param name="arrayNo">得たいデータの項目番号</param>
    /// <returns>データ</returns>
    public string GetString(int elementNo,ValueStrKey arrayNo)
    {
        // An empty table returns an empty string without asserting. Only an out-of-range index on
        // a loaded table trips an assertion.
        if(elements != null && 0 < elements.Length)
        {
            if(elementNo < 0 || elements.Length <= elementNo)
            {
                Assertion.AssertMessage(false, "elementNo:" + elementNo);
                return "";
            }
            // arrayNo is an enum, so an integer outside 0–1 cast to it can still arrive. Such a
            // value is rejected here with an empty string.
            if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
            {
                Assertion.AssertMessage(false, "arrayNo:" + arrayNo);
                return "";
            }
            return elements[elementNo].valueStrArray[(int)arrayNo];
        }
        return "";
    }

    /// <summary>
    /// データの取得
    /// </summary>
    /// <param name="elementNo">要素番号</param>
    /// <param name="arrayNo">得たいデータの項目番号</param>
    /// <returns>データ</returns>
    public int GetInt(int elementNo,ValueIntKey arrayNo)
    {
        // Same checks as GetString, with -1 as the failure value. Several columns use 0 as a real
        // code, so -1, not 0, marks a failed read.
        if(elements != null && 0 < elements.Length)
        {
            if(elementNo < 0 || elements.Length <= elementNo)
            {
                Assertion.Assert(false);
                return -1;
            }
            if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
            {
                Assertion.Assert(false);
                return -1;
            }
            return elements[elementNo].valueIntArray[(int)arrayNo];
        }
        return -1;
    }

    /// <summary>
    /// Count for this instance only. GetLength first picks the table for the current race mode,
    /// then asks it.
    /// </summary>
    public int GetElementCount()
    {
        return elements.Length;
    }

    /// <summary>
    /// インスタンスの取得
    /// </summary>
    /// <returns>自分のインスタンス</returns>
    public static HorseTable GetInstance()
    {
        // Both tables are built and loaded together on first use and kept until ResetInstance.
        if(m_instance == null)
        {
            // Load paths in the same order as COMMON and WINFIVE.
            string[] names = new string[]
            {
                "Table/Download/Horse",
                "Table/Download/WIN5Horse",
            };

            m_instance = new HorseTable[MAX];
            // Each slot gets its own instance and its own Load from the path at the same index.
            for(int i=0; i<MAX; i++)
            {
                m_instance[i] = new HorseTable();
                m_instance[i].Load(names[i], true);
            }
        }

        // The choice is made on every call, not cached. The same horse number reads from the WIN5
        // table while IsWinFiveRace is true and from the general table otherwise. Every static
        // reader below calls this each time, so each of them needs
        // SingletonMonoBehaviour<CommonObject>.Instance to be available.
        if( SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.IsWinFiveRace() )
        {
            return m_instance[WINFIVE];
        }
        else
        {
            return m_instance[COMMON];
        }
    }

    public static void ResetInstance()
    {
        // Drops both tables; the next GetInstance builds and loads them again from their paths.
        m_instance = null;
    }

    #region CUSTOM_INTERFACE

    /// <summary>
    /// Maps a coat colour code to a two-character texture code. The first character groups the
    /// codes: 0 for codes 0–1, 1 for 4–7, 2 for 8–9 and 3 for 12–14. The second character is the
    /// position within that group, so UD_TOCHI, 5, gives "11". Unlisted codes such as 2 or 10 fall
    /// through and return an empty string.
    /// </summary>
    public static string GetRaceTextureText(int hairColor)
    {
        string RaceTextureText = "";

        switch(hairColor)
        {
        case HorseTable.UD_KAGE:		RaceTextureText = "00";break;
        case HorseTable.UD_KUROKAGE:	RaceTextureText = "01";break;
        case HorseTable.UD_KURI:		RaceTextureText = "10";break;
        case HorseTable.UD_TOCHI:		RaceTextureText = "11";break;
        case HorseTable.UD_OBANA:		RaceTextureText = "12";break;
        case HorseTable.UD_SHIRO:		RaceTextureText = "13";break;
        case HorseTable.UD_AOKA:		RaceTextureText = "20";break;
        case HorseTable.UD_AOGE:		RaceTextureText = "21";break;
        case HorseTable.UD_ASHI:		RaceTextureText = "30";break;
        case HorseTable.UD_KURO_A:		RaceTextureText = "31";break;
        case HorseTable.UD_SHIRO_A:		RaceTextureText = "32";break;	
        }

        return RaceTextureText;
    }

    public static string GetSexText(int sex)
    {
        // Indexed by the Sex code, 0 to 2, in the same order as UD_BOBA, UD_HINBA and UD_SENBA.
        string[] SEX_STRING = {	"牡",		"牝",	"セン"};
        // Any other code, including GetInt's -1 for a missing horse, is logged, asserted and
        // returns an empty string.
        if (sex < 0 || SEX_STRING.Length <= sex)
        {
            UnityEngine.Debug.Log("HorseTable GetSexText sex : " + sex + " Error!!");
            Assertion.Assert(false);
            return "";
        }
        return SEX_STRING[sex];
    }

    public static string GetHorseName ( uint	horseID )
    {
        HorseTable HorseTableData = GetInstance();
        // horseID is cast unchecked, so a value above int.MaxValue becomes negative, and GetString
        // then asserts and returns an empty string.
        return HorseTableData.GetString( (int)horseID, ValueStrKey.HorseName);
    }

    /// <summary>
    /// Returns two labels, turf in [0] and dirt in [1], each made of a prefix and one of five marks
    /// chosen by banding the raw aptitude value.
    /// </summary>
    public static string[] GetCourseAptude(int nHorseNo)
    {
        string[] COURSE_APTUDE_NAME =
        {
            "×", "△", "▲", "○", "◎",
        };

        int nTemp   = GET_TURF( nHorseNo );
        int nTemp2  = GET_DIRT( nHorseNo );
        string[] strCourse = new string[2];

        // The band width is 99 / 5 = 19 in integer division; 99 is the value of a jockey-id
        // constant, used here as a number. A value of 57 gives 57 / 19 = 3, the fourth mark.
        // Values from 95 to 99 give 5 and are capped to the last mark, index 4. GetInt's -1
        // truncates to 0, the first mark.
        int nLength = UD_JKY_DOIRU / COURSE_APTUDE_NAME.Length;
        nTemp   = System.Math.Min( nTemp / nLength, COURSE_APTUDE_NAME.Length - 1 ) ;
        nTemp2  = System.Math.Min( nTemp2 / nLength, COURSE_APTUDE_NAME.Length - 1 ) ;

        strCourse[ 0 ] = "芝 " + COURSE_APTUDE_NAME[ nTemp ];
        strCourse[ 1 ] = "ダート " + COURSE_APTUDE_NAME[ nTemp2 ];

        return strCourse;
    }

    /// <summary>
    /// Turns the MinDist and MaxDist indexes into metre strings, the shortest in [0] and the
    /// longest in [1]; indexes 2 and 5 give "1400" and "2000".
    /// </summary>
    public static string[] GetDistanceAptude(int nHorseNo)
    {
        string[] DISTANCE_APTUDE_NAME =
        {
            "1000", "1200", "1400", "1600", "1800", "2000", "2200", "2400",
            "2600", "2800", "3000", "3200", "3400", "3600", "3800", "4000",
        };

        string[] strDist = new string[2];
        int nIdx1   = GET_DIST_MIN( nHorseNo );
        int nIdx2   = GET_DIST_MAX( nHorseNo );
        // If either index is outside 0–15, for instance -1 from a missing horse, both entries stay
        // null rather than empty.
        if (0 <= nIdx1 && 0 <= nIdx2 && nIdx1 < 16 && nIdx2 < 16)
        {
            strDist[ 0 ] = DISTANCE_APTUDE_NAME[ nIdx1 ];
            strDist[ 1 ] =  DISTANCE_APTUDE_NAME[ nIdx2 ];
        }
        return strDist;
    }

    /// <summary>
    /// Classifies the BaseLeg code by the four UD_ foot groups. In rising code order, the labels
    /// match the Oikomi, Sashi, Senko and Nige columns; code 8, in 7–10, gives the Senko label.
    /// </summary>
    public static string GetLegText(int nHorseNo)
    {
        int nFoot = GET_FOOT( nHorseNo );
        if( UD_OI_3 <= nFoot && nFoot <= UD_OI_1)
        {
            return "追込";
        }
        else if( UD_SASHI_4 <= nFoot && nFoot <= UD_SASHI_1 )
        {
            return "差し";
        }
        else if( UD_SENKO_4 <= nFoot && nFoot <= UD_SENKO_1 )
        {
            return "先行";
        }
        else if( UD_NIGE_3 <= nFoot && nFoot <= UD_NIGE_1 )
        {
            return "逃げ";
        }
        // Codes below 0 or above 13, including -1 for a missing horse, reach this point, assert
        // and return an empty string.
        Assertion.Assert(false);
        return "";
    }

    /// <summary>
    /// Each GET_* reader from here on calls GetInstance per call, so it reads the table picked by
    /// the current race mode. Each returns -1 for an unknown horse or an empty table. Most read the
    /// column named like the method; the ones that differ are noted where they occur.
    /// </summary>
    public static int GET_SEX( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Sex);
    }

    public static int GET_RANK( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Rank);
    }

    public static int GET_NATION( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Nationality);
    }

    public static int GET_JOCKEY1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Jockey1);
    }

    public static int GET_JOCKEY2( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Jockey2);
    }

    /// <summary>
    /// Reads the Grade column.
    /// </summary>
    public static int GET_GWIN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Grade);
    }

    /// <summary>
    /// Reads BaseLeg; its values follow the UD_ foot codes that GetLegText groups.
    /// </summary>
    public static int GET_FOOT( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BaseLeg);
    }

    public static int GET_NIGE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Nige);
    }

    public static int GET_SENKO( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Senko);
    }

    public static int GET_SASHI( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Sashi);
    }

    public static int GET_OIKOMI( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Oikomi);
    }

    public static int GET_FH( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.FH);
    }

    public static int GET_BASE_SPD(int nHorseNo)
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BaseSpeed);
    }

    public static int GET_MAX_SPD( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.MaxSpeed);
    }

    public static int GET_ORIAI( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Oriai);
    }

    /// <summary>
    /// Reads BodyType, not Figure; GET_BODY_TYPE is the one that reads Figure.
    /// </summary>
    public static int GET_WEAR_TYPE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BodyType);
    }

    public static int GET_TURF( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.TurfReasonable);
    }

    public static int GET_DIRT( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.DirtReasonable);
    }

    public static int GET_GUTS( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Guts);
    }

    public static int GET_POWER( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Power);
    }

    /// <summary>
    /// Reads SleeveType, whose colours GET_ARM_COL0 to GET_ARM_COL3 return.
    /// </summary>
    public static int GET_ARM_TYPE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.SleeveType);
    }

    /// <summary>
    /// Reads the Stability column.
    /// </summary>
    public static int GET_TEMPER( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Stability);
    }

    public static int GET_DASH( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Dash);
    }

    /// <summary>
    /// Reads InstantaneousForce; Dash is read by GET_DASH.
    /// </summary>
    public static int GET_RESPONSE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.InstantaneousForce);
    }

    /// <summary>
    /// Returns a distance index from 0 to 15, not metres; GetDistData converts it.
    /// </summary>
    public static int GET_DIST_MIN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.MinDist);
    }

    public static int GET_DIST_MAX( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.MaxDist);
    }

    public static int GET_DIST_BEST( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BestDist);
    }

    public static int GET_RIGHT_TURN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.RightTurn);
    }

    public static int GET_LEFT_TURN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.LeftTurn);
    }

    /// <summary>
    /// Reads BirthYear and returns the stored value unchanged.
    /// </summary>
    public static int GET_BIRTHDAY( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BirthYear);
    }

    public static int GET_ABILITY0( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability0);
    }

    public static int GET_ABILITY1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability1);
    }

    public static int GET_DIST_CATEGORY( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.DistCategory);
    }

    /// <summary>
    /// Reads the Stickiness column.
    /// </summary>
    public static int GET_NEBARI( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Stickiness);
    }

    public static int GET_ABILITY2( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability2);
    }

    public static int GET_ABILITY3( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability3);
    }

    public static int GET_ABILITY4( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability4);
    }

    public static int GET_SMALL_TURN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.SmallTurn);
    }

    /// <summary>
    /// The four leg readers map FR, FL, RR and RL to FrontRightLeg, FrontLeftLeg, BackRightLeg and
    /// BackLeftLeg.
    /// </summary>
    public static int GET_FR_LEG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.FrontRightLeg);
    }

    public static int GET_FL_LEG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.FrontLeftLeg);
    }

    public static int GET_RR_LEG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BackRightLeg);
    }

    public static int GET_RL_LEG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.BackLeftLeg);
    }

    /// <summary>
    /// Reads Meteor; the separate Mesh column is read by GET_MESH_FLG.
    /// </summary>
    public static int GET_RYUSEI( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Meteor);
    }

    /// <summary>
    /// Reads EquineCoatColor, whose codes GetRaceTextureText maps to texture codes.
    /// </summary>
    public static int GET_UMA_COL( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.EquineCoatColor);
    }

    public static int GET_UD_NECK( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.NeckHeight);
    }

    public static int GET_UD_RUN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.RunningType);
    }

    public static int GET_TOUGH( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Toughness);
    }

    /// <summary>
    /// The short-returning readers narrow the stored int with an unchecked cast: -1 stays -1, while
    /// values outside −32768 to 32767 wrap.
    /// </summary>
    public static short GET_UD_HIDDEN( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.Hidden);
    }

    public static short GET_SR_COL( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.ShadowRollColor);
    }

    public static short GET_VNT_COL0( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.VantageColor0);
    }

    public static short GET_VNT_COL1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.VantageColor1);
    }

    public static short GET_VNT_TYPE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.VantageType);
    }

    /// <summary>
    /// Reads Figure, not BodyType; GET_WEAR_TYPE is the one that reads BodyType.
    /// </summary>
    public static short GET_BODY_TYPE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.Figure);
    }

    public static short GET_MASK_TYPE( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.MaskType);
    }

    public static short GET_MASK_COL0( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.MaskColor0);
    }

    public static short GET_MASK_COL1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.MaskColor1);
    }

    public static short GET_MASK_COL2( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.MaskColor2);
    }

    public static short GET_MESH_FLG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.Mesh);
    }

    /// <summary>
    /// Reads EarType, despite the flag name; GET_BLNK_FLG and GET_SR_FLG read Blinker and
    /// ShadowRoll.
    /// </summary>
    public static short GET_EAR_FLG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.EarType);
    }

    public static short GET_BLNK_FLG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.Blinker);
    }

    public static short GET_SR_FLG( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.ShadowRoll);
    }

    public static short GET_EAR_COL0( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.EarColor0);
    }

    public static short GET_EAR_COL1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.EarColor1);
    }

    public static short GET_EAR_COL2( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.EarColor2);
    }

    /// <summary>
    /// WEAR colours come from BodyColor0 to BodyColor3, and ARM colours from SleeveColor0 to
    /// SleeveColor3.
    /// </summary>
    public static short GET_WEAR_COL0( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.BodyColor0);
    }

    public static short GET_WEAR_COL1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.BodyColor1);
    }

    public static short GET_WEAR_COL2( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.BodyColor2);
    }

    public static short GET_WEAR_COL3( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.BodyColor3);
    }

    public static short GET_ARM_COL0( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.SleeveColor0);
    }

    public static short GET_ARM_COL1( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.SleeveColor1);
    }

    public static short GET_ARM_COL2( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.SleeveColor2);
    }

    public static short GET_ARM_COL3( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return (short)HorseTableData.GetInt(nHorseNo, ValueIntKey.SleeveColor3);
    }

    /// <summary>
    /// The readers for Ability5 to Ability14 sit apart from those for Ability0 to Ability4 above;
    /// each reads the column with its own number.
    /// </summary>
    public static int GET_ABILITY5( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability5);
    }

    public static int GET_ABILITY6( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability6);
    }

    public static int GET_ABILITY7( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability7);
    }

    public static int GET_ABILITY8( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability8);
    }

    public static int GET_ABILITY9( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability9);
    }

    public static int GET_ABILITY10( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability10);
    }

    public static int GET_ABILITY11( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability11);
    }

    public static int GET_ABILITY12( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability12);
    }

    public static int GET_ABILITY13( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability13);
    }

    public static int GET_ABILITY14( int nHorseNo )
    {
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetInt(nHorseNo, ValueIntKey.Ability14);
    }

    public static string GetLinkURL( int horseId )
    {
        // A negative id returns an empty string without asserting. An id past the end still
        // reaches GetString's range check and its assertion.
        if( horseId < 0 )
        {
            return "";
        }
        HorseTable HorseTableData = GetInstance();
        return HorseTableData.GetString( horseId, ValueStrKey.LinkURL);
    }

    /// <summary>
    /// Converts a distance index to metres as 1000 + 200 × index over 0–15; index 3 gives 1600.
    /// </summary>
    public static int  GetDistData( int Dist)
    {
        int[] distTable =
        {
                1000, 1200, 1400, 1600, 1800, 2000, 2200, 2400,
                2600, 2800, 3000, 3200, 3400, 3600, 3800, 4000,
        };
        int retDist = 0;
        // Out-of-range input, including -1 from a failed read, asserts and returns 0.
        if(Dist < 0 || distTable.Length <= Dist)
        {
            Assertion.Assert( false );
        }
        else
        {
            retDist = distTable[Dist];
        }
        return retDist;
    }


	/// <summary>
	/// Builds a category bit mask. One primary bit comes from the dirt aptitude or the best
	/// distance, and bits for the classic and distaff conditions are added on top. Bit n matches
	/// UD_CATEGORY_TYPE value n. A negative horse number returns 0.
	/// </summary>
	public static int GET_CATEGORY_TYPE( int nHorseNo )
	{
		int _Category = 0;

		if ( nHorseNo <= -1)
		{
			return _Category;
		}

		// A dirt value of exactly 99 takes the dirt bit and skips the distance bits; 98 or lower
		// falls through to the best-distance bands.
		if ( GET_DIRT( nHorseNo ) == UD_JKY_DOIRU )
		{
			_Category = 1 << 4;			 // ダート適性に 「ド」chear がついていた場合ダート
		}
		else if ( 0 <= GET_DIST_BEST( nHorseNo ) && GET_DIST_BEST( nHorseNo ) <= 1)
		{
			// Best-distance bands 0–1, 2–3, 4–6 and 7–15 set bits 0 to 3, the same bounds as the
			// UD_CATEGORY_MIN/MAX_DIST constants. An index outside 0–15, such as -1, sets no
			// primary bit.
			_Category = 1 << 0;			 // 1000
		}
		else if ( 2 <= GET_DIST_BEST( nHorseNo ) && GET_DIST_BEST( nHorseNo ) <= 3)
		{
			_Category = 1 << 1;			 // 1400
		}
		else if ( 4 <= GET_DIST_BEST( nHorseNo ) && GET_DIST_BEST( nHorseNo ) <= 6)
		{
			_Category = 1 << 2;			 // 1800
		}
		else if ( 7 <= GET_DIST_BEST( nHorseNo ) && GET_DIST_BEST( nHorseNo ) <= 15)
		{
			_Category = 1 << 3;			 // 2400
		}

        // クラシック
		if ( GET_DIST_CATEGORY( nHorseNo ) == UD_DIST_CAT_CLASSIC && GET_SEX(nHorseNo) == UD_BOBA)
		{
			// Adds 64, the value of a jockey-id constant, which equals bit 6, the classic
			// category. It applies when DistCategory is 1 and sex is 0. No earlier step sets bit
			// 6, so the addition acts as setting it. A horse with best index 5, DistCategory 1 and
			// sex 0 gets 4 + 64 = 68.
			_Category += UD_JKY_HARITA_TAKASI;
		}

        // ディスタフ
		if (GET_SEX( nHorseNo ) == UD_HINBA && GET_TURF( nHorseNo ) == UD_JKY_DOIRU )
		{
			// Adds 32, a jockey-id constant's value equal to bit 5, the distaff category, for sex
			// 1 with a turf value of exactly 99. This bonus and the classic one need different sex
			// codes, so they never both apply.
			_Category += UD_JKY_HOSOE_JUNKO;
        }

		return _Category;
    }


    /// <summary>
    /// Answers whether a horse fits one category index, instead of building a mask. Each category
    /// is matched only by its own test below. A negative horse number gives false.
    /// </summary>
    public static bool GET_CATEGORY_TYPE_SUB( int _Category,int nHorseNo )
	{
		if ( nHorseNo <= -1)
		{
			return false;
		}

        // ダート
		if (GET_DIRT( nHorseNo ) >= UD_JKY_DEZAMO && _Category == UD_CATEGORY_TYPE_DIRT)
		{
			// Dirt qualifies from 95 upward, while GET_CATEGORY_TYPE requires exactly 99. Both
			// numbers are values of jockey-id constants.
			return true;
		}
        // ディスタフ
		if ( GET_SEX( nHorseNo ) == UD_HINBA && _Category == UD_CATEGORY_TYPE_DISTAF)
		{
			// Any horse with sex 1 qualifies for distaff here; GET_CATEGORY_TYPE also tests turf.
			return true;
		}
        // クラシック
		if ( GET_DIST_CATEGORY( nHorseNo ) == 1 && _Category == UD_CATEGORY_TYPE_CLASSIC)
		{
			// The literal 1 equals UD_DIST_CAT_CLASSIC. This test has no sex condition.
			return true;
		}
		// A distance category passes when HorseDistFHData's penalty is no worse than -200. For
		// MinDist 2, BestDist 3 and MaxDist 5 (1400, 1600 and 2000 m), sprint scores -420 and
		// fails, mile scores 0 and passes, middle scores -40 and passes, and distance scores -2040
		// and fails.
		if ( HorseDistFHData( 0, nHorseNo ) >= -200 && _Category == UD_CATEGORY_TYPE_SPRINT )
		{
			return true;
		}
		if ( HorseDistFHData( 1, nHorseNo ) >= -200 && _Category == UD_CATEGORY_TYPE_MILE )
		{
			return true;
		}
		if ( HorseDistFHData( 2, nHorseNo ) >= -200 && _Category == UD_CATEGORY_TYPE_MIDOLE )
		{
			return true;
		}
		if ( HorseDistFHData( 3, nHorseNo ) >= -200 && _Category == UD_CATEGORY_TYPE_DISTANCE )
		{
			return true;
		}
		return false;
    }


	/// <summary>
	/// Returns 0 or a negative penalty for a reference distance against the horse's min, best and
	/// max in metres. Inside the range, the penalty is a tenth of the gap from best to the end on
	/// the reference's side. Outside the range, it also adds twice the overshoot. A negative horse
	/// number returns 0.
	/// </summary>
	public static int  HorseDistFHData( int type , int nHorseNo )
	{
		int iRet = 0;
		if ( nHorseNo <= -1)
		{
			return iRet;
		}

        // Each index goes through GetDistData, so a bad or missing index becomes 0 m after an
        // assertion.
        float fMin = GetDistData( GET_DIST_MIN( nHorseNo ));
        float fBest = GetDistData( GET_DIST_BEST( nHorseNo ));
        float fMax = GetDistData( GET_DIST_MAX( nHorseNo ));

        // Type 0 to 3 picks 1200, 1600, 2000 or 3000 m. Any other type leaves 0, which is below
        // every distance a valid index maps to, so it takes the first branch.
        float now = 0.0f;
		if ( type == 0 )
		{
			now = 1200.0f;
		}
        if ( type == 1 )
        {
            now = 1600.0f;
        }
        if ( type == 2 )
        {
            now = 2000.0f;
        }
        if ( type == 3 )
        {
            now = 3000.0f;
        }

		// The reference distances and the table both step by 200 m. A reference outside the range
		// therefore misses by at least 200 and costs at least 400, so it always fails
		// GET_CATEGORY_TYPE_SUB's -200 bar. Inside the range, only a best-to-end gap of 2200 m or
		// more fails it.
		if ( now < fMin )						// 距離外の場合はマイナスする
		{
			// With min 1400, best 1600 and reference 1200, the penalty is 200 × 0.1 + 200 × 2 =
			// 420, returned as -420.
			iRet -= (int)( ( fBest - fMin ) * 0.1f + ( fMin - now ) * 2.0f );
		}
		else if ( fMin <= now && now < fBest )
		{
			// The int cast truncates toward zero; min 1400 and best 1800 cost 40.
			iRet -= (int)( ( fBest - fMin ) * 0.1f );
		}
		else if ( now == fBest )
		{
		}
		else if ( fBest < now && now <= fMax )
		{
			iRet -= (int)( ( fMax - fBest ) * 0.1f );
		}
		else if ( fMax < now )
		{
			// With best 1600, max 2000 and reference 3000, the penalty is 400 × 0.1 + 1000 × 2 =
			// 2040, returned as -2040.
			iRet -= (int)( ( fMax - fBest ) * 0.1f + ( now - fMax ) * 2.0f);
		}
		else
		{
			Assertion.Assert(false);
		}
		return iRet;
	}

	public static String GetCategoryName( int category )
	{
        // Names in UD_CATEGORY_TYPE order, indexes 0 to 6.
        string[] CAT_SOWORK = {
            "スプリント",
            "マイル",
            "ミドル",
            "ロング",
            "ダート",
            "ディスタフ",
            "クラシック",
        };
		// Takes a category index, not GET_CATEGORY_TYPE's mask. To name a mask bit, pass its bit
		// position: 1 << 4 is index 4. Any other value asserts and returns an empty string.
		if ( category < 0 || UD_CATEGORY_TYPE_MAX <= category )
		{
			Assertion.Assert(false);
			return "";
		}
		return CAT_SOWORK[ category ];
	}

	/// <summary>
	/// Bands an aptitude value into a colour: 99 and above is blue, 30–98 green, 1–29 yellow, and 0
	/// or below red, including -1 for a missing horse. The bounds are values of jockey-id
	/// constants. A value of 45 gives green.
	/// </summary>
	public static ColorUtil.ColorType GET_FOOT_COLOR_TYPE( int val )
	{
		if ( val >= UD_JKY_DOIRU)
		{
			return ColorUtil.ColorType.BLUE;
		}
		if ( UD_JKY_TAKAHASI_RYOU <= val && val <= UD_JKY_DERAHUSEI )
		{
			return ColorUtil.ColorType.GREEN;
		}
		if ( 1 <= val && val <= UD_JKY_MIYUKI_HIDEAKI )
		{
			return ColorUtil.ColorType.YELLOW;
		}

		return ColorUtil.ColorType.RED;
	}

    /// <summary>
    /// Element count of the table picked for the current race mode, so the result can differ
    /// between a WIN5 race and other races.
    /// </summary>
    public static int GetLength()
    {
        HorseTable Horse = GetInstance();
        if(Horse != null)
        {
            return Horse.GetElementCount();
        }

        return 0;
    }

    #endregion CUSTOM_INTERFACE

    /// <summary>
    /// Has the same shape as the int GET_* readers, such as GET_GUTS or GET_POWER, so any of them
    /// can be held in a variable of this type.
    /// </summary>
    public delegate int  GetIntDelegate( int HorseNo );
}
