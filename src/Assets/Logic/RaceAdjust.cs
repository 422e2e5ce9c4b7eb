/*
 * Builds per-horse debug tables of race state for seven views (base data, abilities, speed,
 * tegotae, COM thinking, condition, ride grading) and refreshes them every frame. createSet() must
 * run first: it fills Sets_ with one Set per SetType, each listing the ElemInfo columns that
 * SetElemTable_ names for that view. Update() then rewrites every column's per-horse slots through
 * getElement, which reads one column's value for one horse from the race singletons. Columns are
 * ElemInfo instances shared from ElemInfo_, so a column used in several views holds a single value
 * array. The Switchs_ flags are read through isValid, which reports them only in debug builds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reached through SingletonMonoBehaviour, so Start and Update are driven by Unity once the
/// component is active.
/// </summary>
public class RaceAdjust : SingletonMonoBehaviour<RaceAdjust> {
	////////////////////////////////////////////////////////////
	// 定数宣言
	////////////////////////////////////////////////////////////

	private const float WIDTH_NAME = 120;	// 馬名の幅.
	/// <summary>
	/// The widths below are handed to each column's ElemInfo as its display width; several columns
	/// reuse one width constant.
	/// </summary>
	private const float WIDTH_STR2 = 40;	// 文字数2文字の幅.
	private const float WIDTH_STR5 = 60;	// 文字数5文字の幅.
	private const float WIDTH_STR8 = 80;	// 文字数8文字の幅.
	private const float WIDTH_INT2 = 25;	// 整数2文字の幅.
	private const float WIDTH_INT4 = 40;	// 整数4文字の幅.
	private const float WIDTH_INT6 = 50;	// 整数6文字の幅.
	private const float WIDTH_INT8 = 60;	// 整数8文字の幅.
	private const float WIDTH_FLOAT4 = 60;  // 整数4文字＋小数3文字の幅.

	////////////////////////////////////////////////////////////
	// 列挙体宣言
	////////////////////////////////////////////////////////////

	// どのスイッチか.
	public enum Switch {
		ComThinkOff,	// コンピュータの思考OFF.
		ComSpartBest,	// コンピュータの最強仕掛け.
        UnifyStart,     // スタート位置を統一させる
		/// <summary>
		/// Num sizes Switchs_ and bounds the reset loop in Start; SwitchStr holds one label per
		/// member at the same position.
		/// </summary>
		Num
	};

	// 表示の種類.
	public enum SetType {
		Base,			// 基本情報.
		Ability,		// アビリティ.
		Speed,			// スピード.
		Tegotae,		// 手応え.
		ComThink,		// COMの思考.
		Condition,		// コンディション.
		Grading,		// 騎乗評価(騎手の調子によりブレ幅)
		/// <summary>
		/// Num is the table count: SetTypeStr and SetElemTable_ each hold one entry per member,
		/// read by the member's integer value, and createSet() makes one Set per member.
		/// </summary>
		Num
	};

	// 項目の種類.
	enum Elem {
		Number,				// 連番.
		Name,				// 馬名.

		BaseFH,				// 基本フリーハンデ.
		RaceFH,				// レース用フリーハンデ.
		MinDist,			// 最小値:距離適正.
		BestDist,			// 最適値:距離適正.
		MaxDist,			// 最大値:距離適正.
		Turf,				// 芝適正.
		Dirt,				// ダ適正.

		Habit,				// 脚質.
		HabitDetail,		// 詳細脚質.

		Head,				// 先頭数値.
		Precede,			// 先行数値.
		Behind,				// 後方数値.
		Tail,				// 最後方数値.

		JkyStart,			// 騎手の癖:スタート傾向.
		JkyPosition,		// 騎手の癖:位置取り意識.
		JkyPace,			// 騎手の癖:ペース判断.
		JkySpart,			// 騎手の癖:スパート.

		Ability1,			// アビリティ1
		Ability2,			// アビリティ2
		Ability3,			// アビリティ3
		Ability4,			// アビリティ4
		Ability5,			// アビリティ5
		Ability6,			// アビリティ6
		Ability7,			// アビリティ7
		Ability8,			// アビリティ8
		Ability9,			// アビリティ9

		MaxSpd,				// 最大加速度.
		LimitSpd,			// 限界速度.
		BestSpd,			// 4F前までの速度.
		RealSpd,			// 実際にその時点で出ていた速度.
		RunSpd,				// 前進に向けて走っていた場合の速度.
		TargetSpd,			// その瞬間の目標速度.

		JkyMind,			// 騎手がゴーストの横を走った時の、速度の増減.
		HorseMind,			// 気分屋、かかり癖などが生んだ、速度の増減.
		AbiSpd,				// アビリティによって生まれた、速度の増減.

		Tegotae,			// 手応え(気分屋・かかり・ガッツなどを受けて、全て増減する).
		TegoSpdDec,			// 【現在】速度の減.
		TegoItiDec,			// 位置度の減.
		TegoRoughDec,		// 【待機中】荒れによる精神ダメージ(速度の減).
		TegoAbiEff,			// アビリティの効果(増加 or 減少).
		TegoItiBonus,		// 位置度のボーナス(増加).
		TegoEmptyDist,		// 残り距離(m).

		ComStatus,			// COMの状態.

		ComItiFlg,			// 位置取り時戦法ターン位置取りON/OFF.
		ComTargetIti,		// COMが目指す位置取り.
		NowIti,				// 現在の位置(位置取りアルゴリズム).
		NowItiDetail,		// 現在の位置(絶対値).
		ComTargetSpd,		// COMがダッシュ状態のときに目指す最高速度.

		ComSpartDist,		// COMが最速でスパートする時の、スパート距離.

		CondNow,			// 現在のコンディション.
		CondKakari,			// 現在のかかりの激しさ.
		CondGuts,			// 現在のガッツの激しさ.

		GradingTotal,			// 騎乗評価の結果(合計).
		GradingStart,			// 騎乗評価の結果(スタート).
		GradingItidori,			// 騎乗評価の結果(位置取り).
		GradingDotyu,			// 騎乗評価の結果(道中).
		GradingSikake,          // 騎乗評価の結果(仕掛け).
		GradingSpart,			// 騎乗評価の結果(スパート).
		GradingFirstWhipRestDist, // 初ムチで目指した距離の残り.
		GradingFirstWhipBestSpart, // 初ムチで目指した距離のベスト.
		GradingSpartNotSigoki,	// スパート時にしごきを入れなかったときのスパート目標速度の減  
        Rank,                   // 順位                                                                                                                             

		Pace,					// 予想ペース展開
		
		/// <summary>
		/// Num sizes ElemInfo_, whose entries match these members by position, so a new member
		/// needs its ElemInfo at the same index or every later column gets the wrong header, width
		/// and type.
		/// </summary>
		Num,
	};

	////////////////////////////////////////////////////////////
	// エレメント
	////////////////////////////////////////////////////////////

	public class ElemInfo {
		public string		header;		// 項目のヘッダ名.
		public float		width;		// 項目の幅.
		public ElemType		type;		// 項目のタイプ.
		/// <summary>
		/// One slot per horse, indexed by zero-based horse number, so createSet and Update can only
		/// fill horses numbered 0 to 17.
		/// </summary>
		public object[]		elem = new object[18];	// 項目.

		// コンストラクタ.
		public ElemInfo(string header,float width,ElemType type) {
			this.header = header;
			this.width = width;
			this.type = type;

			for (int i=0; i<elem.Length; i++) {
				// Each slot starts as its own placeholder object, so a slot that is never filled,
				// such as one for a cancelled horse, holds a non-null value.
				elem[i] = new object();
			}
		}
	};
	/// <summary>
	/// Tags each column as integer, float or string; getElement returns its values boxed as object,
	/// and this class does not convert them to match the tag.
	/// </summary>
	public enum ElemType {
		Int,
		Float,
		String,

		Num
	}
	// 一行を構成する項目リスト.
	ElemInfo[] ElemInfo_ = new ElemInfo[(int)Elem.Num] {
		new ElemInfo("馬番",WIDTH_INT2,ElemType.Int),
		new ElemInfo("馬名",WIDTH_NAME,ElemType.String),
		
		new ElemInfo("基本FH",WIDTH_INT4,ElemType.Int),
		new ElemInfo("出走FH",WIDTH_INT4,ElemType.Int),
		new ElemInfo("距離MIN",WIDTH_INT4,ElemType.Int),
		new ElemInfo("距離BEST",WIDTH_INT4,ElemType.Int),
		new ElemInfo("距離MAX",WIDTH_INT4,ElemType.Int),
		new ElemInfo("芝",WIDTH_INT2,ElemType.Int),
		new ElemInfo("ダ",WIDTH_INT2,ElemType.Int),

		new ElemInfo("脚質",WIDTH_STR2,ElemType.String),
		new ElemInfo("詳細脚質",WIDTH_STR2,ElemType.String),

		new ElemInfo("逃げ",WIDTH_INT2,ElemType.Int),
		new ElemInfo("先行",WIDTH_INT2,ElemType.Int),
		new ElemInfo("差し",WIDTH_INT2,ElemType.Int),
		new ElemInfo("追込",WIDTH_INT2,ElemType.Int),

		new ElemInfo("騎ｽﾀｰﾄ",WIDTH_INT2,ElemType.Int),
		new ElemInfo("騎ｲﾁﾄﾞﾘ",WIDTH_INT2,ElemType.Int),
		new ElemInfo("騎ﾍﾟｰｽ",WIDTH_INT2,ElemType.Int),
		new ElemInfo("騎ｼｶｹ",WIDTH_INT2,ElemType.Int),

		new ElemInfo("ｱﾋﾞﾘﾃｨ1",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ2",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ3",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ4",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ5",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ6",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ7",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ8",WIDTH_STR8,ElemType.String),
		new ElemInfo("ｱﾋﾞﾘﾃｨ9",WIDTH_STR8,ElemType.String),

		new ElemInfo("MAX S",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("限界S",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("ﾍﾞｽﾄS",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("実走行S",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("走行S",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("目標S",WIDTH_FLOAT4,ElemType.Float),

		new ElemInfo("騎手M",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("馬M",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("ｱﾋﾞﾘﾃｨS",WIDTH_FLOAT4,ElemType.Float),

		new ElemInfo("手応え",WIDTH_FLOAT4,ElemType.Int),
		new ElemInfo("ｽﾋﾟｰﾄﾞ減",WIDTH_INT6,ElemType.Int),
		new ElemInfo("位置減",WIDTH_INT6,ElemType.Int),
		new ElemInfo("荒れ減",WIDTH_INT6,ElemType.Int),
		new ElemInfo("ｱﾋﾞﾘﾃｨ手",WIDTH_INT6,ElemType.Int),
		new ElemInfo("位置ﾎﾞｰﾅｽ",WIDTH_INT6,ElemType.Int),
		new ElemInfo("尽距離",WIDTH_FLOAT4,ElemType.Float),

		new ElemInfo("思考",WIDTH_FLOAT4,ElemType.String),
		new ElemInfo("道中位置",WIDTH_FLOAT4,ElemType.String),
		new ElemInfo("目標位置",WIDTH_FLOAT4,ElemType.String),
		new ElemInfo("現位置",WIDTH_FLOAT4,ElemType.String),
		new ElemInfo("現位置詳細",WIDTH_FLOAT4,ElemType.String),
		new ElemInfo("目標 S",WIDTH_FLOAT4,ElemType.Float),
		new ElemInfo("ｽﾊﾟｰﾄ距離",WIDTH_FLOAT4,ElemType.Float),

		new ElemInfo("ｺﾝﾃﾞｨｼｮﾝ",WIDTH_NAME,ElemType.String),
		new ElemInfo("かかり",WIDTH_INT8,ElemType.Float),
		new ElemInfo("ｶﾞｯﾂ",WIDTH_INT8,ElemType.Float),

		new ElemInfo("総合",WIDTH_INT4,ElemType.Int),
		new ElemInfo("ｽﾀｰﾄ",WIDTH_INT4,ElemType.Int),
		new ElemInfo("位置",WIDTH_INT4,ElemType.Int),
		new ElemInfo("道中",WIDTH_INT4,ElemType.Int),
		new ElemInfo("仕掛け",WIDTH_INT4,ElemType.Int),
		new ElemInfo("ｽﾊﾟｰﾄ",WIDTH_INT4,ElemType.Int),
		new ElemInfo("初ﾑﾁ距離",WIDTH_STR5,ElemType.Float),
		new ElemInfo("初ﾑﾁﾍﾞｽﾄ",WIDTH_STR5,ElemType.Float),
		new ElemInfo("非し限",WIDTH_INT4,ElemType.Int),

        new ElemInfo("順位",WIDTH_INT2,ElemType.Int),
		new ElemInfo("ﾍﾟｰｽ",WIDTH_STR5,ElemType.String),
	};

	////////////////////////////////////////////////////////////
	// 各項目と、その項目の文字列(SetTypeStr_)が対応します.基本は絶対値.
	////////////////////////////////////////////////////////////

	string[] SetTypeStr = {
		"【基本情報】",		// SetType.Base.
		"【アビリティ関連】",		// SetType.Ability.
		"【スピード関連】",			// SetType.Speed.
		"【手応え関連】",			// SetType.Tegotae.
		"【COM思考関連】",		// SetType.ComThink.
		"【コンディション関連】",	// SetType.Condition.
		"【騎乗評価関連】",			// SetType.Grading.
	};	//必ずSetTypeと同じ順番に並んでいる必要があります.

	////////////////////////////////////////////////////////////
	// SetTypeとSetTypeStr_の要素
	////////////////////////////////////////////////////////////

	public class Set {
		/// <summary>
		/// Copied from GetHorseNum when the Set is built, so it counts cancelled horses as well.
		/// </summary>
		public int					entry_num;	// 出走数.
		public string				title = "";	// 項目のヘッダ名.
		/// <summary>
		/// Holds references to the shared ElemInfo_ entries rather than copies, so a refresh of a
		/// column shows in every Set that lists it.
		/// </summary>
		public List<ElemInfo>		elements = new List<ElemInfo>();	// 項目.
	};

	////////////////////////////////////////////////////////////
	// 全体構造
	////////////////////////////////////////////////////////////

	public List<Set>	Sets_ = new List<Set>();
	/// <summary>
	/// Indexed by the integer value of Switch; callers read these flags through isValid, which
	/// ignores them outside debug builds.
	/// </summary>
	public bool[]		Switchs_ = new bool[(int)Switch.Num];
	/// <summary>
	/// Incremented once at the start of every Update call and not read anywhere in this class.
	/// </summary>
	public int			Counter_;

	////////////////////////////////////////////////////////////
	// 発行準備
	////////////////////////////////////////////////////////////

	List<Elem>[] SetElemTable_ = {
		// SetType.Base.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.BaseFH,	Elem.RaceFH,	Elem.MinDist,	Elem.BestDist,	Elem.MaxDist,	Elem.Turf,	Elem.Dirt,
			Elem.Habit,	Elem.HabitDetail,	Elem.Head,		Elem.Precede,	Elem.Behind,	Elem.Tail,
			Elem.JkyStart,	Elem.JkyPosition,	Elem.JkyPace,	Elem.JkySpart,},

		// SetType.Ability.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.AbiSpd,	Elem.TegoAbiEff,
			Elem.Ability1,	Elem.Ability2,	Elem.Ability3,
			Elem.Ability4,	Elem.Ability5,	Elem.Ability6,
			Elem.Ability7,	Elem.Ability8,	Elem.Ability9,},

		// SetType.Speed.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.MaxSpd,	Elem.LimitSpd,
			Elem.BestSpd,	Elem.RealSpd,	Elem.RunSpd,	Elem.TargetSpd,	Elem.HorseMind,	Elem.AbiSpd,
			Elem.Pace,
		},

		// SetType.Tegotae.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.Rank,
			Elem.Tegotae,
			Elem.TegoSpdDec,	Elem.TegoItiDec,	Elem.TegoRoughDec,	Elem.TegoAbiEff,	Elem.TegoItiBonus,
			Elem.TegoEmptyDist,},

		// SetType.ComThink.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.ComStatus,
			Elem.ComTargetIti,	Elem.NowItiDetail,	Elem.ComTargetSpd,	Elem.Habit,	Elem.NowIti,   Elem.ComSpartDist,},

		// SetType.Condition.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.CondNow,
			Elem.CondKakari,
			Elem.CondGuts,},

		// SetType.Grading.
		new List<Elem>(){Elem.Number,
			Elem.Name,
			Elem.GradingTotal,	Elem.GradingStart,	Elem.GradingItidori,	Elem.GradingDotyu,	Elem.GradingSikake,	Elem.GradingSpart,
			Elem.GradingFirstWhipRestDist,	Elem.GradingFirstWhipBestSpart,	Elem.GradingSpartNotSigoki,},
	};

	////////////////////////////////////////////////////////////
	// 関数群
	////////////////////////////////////////////////////////////

	// COM思考OFF,COMのベストスパート,スタートを統一の文字列.
	public static string[]	SwitchStr = {
		"COM思考OFF",		// Switch.ComThinkOff.
		"COMベストスパート",	// Switch.ComSpartBest.
		"スタートを統一",	// Switch.UnifyStart.
	};

	////////////////////////////////////////////////////////////
	// 開始/終了
	////////////////////////////////////////////////////////////

	void Start() {
		// Clears every switch so all debug overrides start off.
		for (int i=0; i<(int)Switch.Num; i++) {
			Switchs_[i] = false;
		}
	}

	////////////////////////////////////////////////////////////
	// テーブルの更新
	////////////////////////////////////////////////////////////

	void Update() {
		// Counts frames even when there are no horses to refresh.
		Counter_ ++;

		// The horse count is read again each frame, so Update writes slots for every horse,
		// cancelled ones included, unlike createSet.
		CGeneralPurpose	gp = CGeneralPurpose.Instance();
		int num = gp.GetHorseNum();
		// Sets_ is indexed by setkind, so createSet() must have filled it before the first Update;
		// the elements of each Set line up with SetElemTable_ because createSet builds them in the
		// same order.
		for (int setkind=0; setkind<(int)SetType.Num; setkind++) {
			List<Elem> set = SetElemTable_[setkind];

			int n = set.Count;
			for (int elemkind=0; elemkind<n; elemkind++) {
				for (int horse_no=0; horse_no<num; horse_no++) {
		    		// A column shared between views, such as Number or Name, is written once per
		    		// view that lists it, each time with the same value.
		    		Sets_[setkind].elements[elemkind].elem[horse_no] =  getElement(set[elemkind],horse_no);
				}
			}
		}
	}

	////////////////////////////////////////////////////////////
	// テーブルの作製
	////////////////////////////////////////////////////////////

	public void createSet() {
		// Appends to Sets_, so the Set for each SetType ends up at the index equal to that type's
		// value only when the list starts empty.
		for (int setkind=0; setkind<(int)SetType.Num; setkind++) {
			Sets_.Add( createSet((SetType)setkind) );
		}
	}

	/// <summary>
	/// Builds one view: takes its title from SetTypeStr and its column order from SetElemTable_,
	/// fills each column with an initial value per horse, and returns the Set for the public
	/// overload to append.
	/// </summary>
	private Set createSet(SetType set_type) {
		// 返却.
		Set set_instance = new Set();

		CGeneralPurpose	gp = CGeneralPurpose.Instance();
		int num = gp.GetHorseNum();
		set_instance.entry_num = num;		// 設定.
		// Relies on SetTypeStr listing its titles in the order of SetType; for example,
		// SetType.Speed (value 2) picks the third title.
		set_instance.title = SetTypeStr[(int)set_type];

		// 対応するタイトルを出力するリストを作り
		List<Elem> set = SetElemTable_[(int)set_type];

		// 項目のリストを格納し
		int n = set.Count;
		for (int elemkind=0; elemkind<n; elemkind++) {
			// Takes the shared instance, not a new one, so filling it here also changes the column
			// in any Set built earlier that lists it.
			ElemInfo e = ElemInfo_[(int)set[elemkind]];

			// 出走数回、格納を行い.
			for (int horse_no=0; horse_no<num; horse_no++) {
				// 除外馬がいたら出力しない.
				if (gp.isCancel(horse_no)) {
					// A cancelled horse's slot keeps whatever it held before, either the
					// placeholder object or a value from an earlier view that shares this column.
					continue;
				}

				e.elem[horse_no] =  getElement(set[elemkind],horse_no);
			}

			// Columns are added in SetElemTable_ order, which Update depends on when it pairs
			// elements[elemkind] with set[elemkind].
			set_instance.elements.Add(e);
		}

		return set_instance;
	}

	////////////////////////////////////////////////////////////
	// 項目から、項目に格納するための数値などを取得する
	////////////////////////////////////////////////////////////

	private object getElement(Elem elem,int horse_no) {
		// Maps one column and one horse to a display value by calling the matching singleton
		// getter; integer, float or string results come back boxed as object.
		CRsRaceInitData	gate_init = CRsRaceInitData.Instance();
		CAbility		ability = CAbility.Instance();
		CHorseMove		move = CHorseMove.Instance();
		CHorseSpeed		speed = CHorseSpeed.Instance();
		CHorseTegotae	tegotae = CHorseTegotae.Instance();
		CHorseCondition	condition = CHorseCondition.Instance();
		CComThink		comthink = CComThink.Instance();
		CPace			pace = CPace.Instance();
		CRideGrading	grading = CRideGrading.Instance();
		CItidori		itidori = CItidori.Instance();

		// 馬の属性.
		HorseAttribute ha = gate_init.getHorseAtt(horse_no);

		// 取得し返す
		switch (elem) {
			// Horse numbers are zero-based internally, so the first horse shows as 1.
			case Elem.Number:			return (horse_no + 1);
			case Elem.Name:				return ha.name;
			case Elem.BaseFH:			return ha.freeHandy.baseFH;
			case Elem.RaceFH:			return ha.freeHandy.raceFH;
			case Elem.MinDist:			return ha.minDist;
			case Elem.BestDist:			return ha.bestDist;
			case Elem.MaxDist:			return ha.maxDist;
			case Elem.Turf:				return ha.turf;
			case Elem.Dirt:				return ha.dirt;
			// The habit enum value is used directly as an index into HabitStr, so the enum order
			// and the label array must line up.
			case Elem.Habit:			return HorseAttribute.HabitStr[(int)ha.habit];
			case Elem.HabitDetail:		return HorseAttribute.HabitDetailStr[(int)ha.habitDetail];
			case Elem.Head:				return ha.head;
			case Elem.Precede:			return ha.precede;
			case Elem.Behind:			return ha.behind;
			case Elem.Tail:				return ha.tail;
			case Elem.JkyStart:			return gate_init.GetJkyStart(horse_no);
			case Elem.JkyPosition:		return gate_init.GetJkyPositioning(horse_no);
			case Elem.JkyPace:			return gate_init.GetJkyPaceJudge(horse_no);
			case Elem.JkySpart:			return gate_init.GetJkyState(horse_no);

			case Elem.Ability1:    
			case Elem.Ability2:    
			case Elem.Ability3:    
			case Elem.Ability4:    
			case Elem.Ability5:    
			case Elem.Ability6:    
			case Elem.Ability7:    
			case Elem.Ability8:    
			// Subtracting Ability1 turns the column into a zero-based ability slot, e.g. Ability3
			// becomes slot 2; the slot's state picks a prefix from AbiStaStr and the slot's ID
			// picks the name. A state outside AbiStaStr or an ID at or below NON yields an empty
			// cell instead of an index error.
			case Elem.Ability9: {
				// アビリティの表示タイプ.
				int		ability_sta = (int)ability.GetAbiSta(horse_no,elem - Elem.Ability1);
				// アビリティのID.
				HorseTable.ABI	abilityID = gate_init.GetAbiID(horse_no,elem - Elem.Ability1);
				// 例外回避.
				if (ability_sta < 0 || CAbility.AbiStaStr.Length <= ability_sta || abilityID <= HorseTable.ABI.NON) {
					return "";
				}
				// 名称と、頭につける属性文字を連結し応答する.
				return CAbility.AbiStaStr[ability_sta] + CAbility.getAbiData(abilityID).name;
			}
			case Elem.MaxSpd:			return speed.GetMaxSpd(horse_no);
			case Elem.LimitSpd:			return speed.GetLimitSpd(horse_no);
			case Elem.BestSpd:			return speed.GetBestSpd(horse_no);
			case Elem.RealSpd:			return speed.GetRealSpd(horse_no);
			case Elem.RunSpd:			return speed.GetRunSpd(horse_no);
			case Elem.TargetSpd:		return speed.GetTarSpd(horse_no);
			case Elem.JkyMind:			return speed.GetUpdownJkyMind(horse_no);
			case Elem.HorseMind:		return speed.GetUpdownHorseMind(horse_no);
			case Elem.AbiSpd:			return speed.GetAbiSpd(horse_no);
			case Elem.Tegotae:			return tegotae.GetTegotae(horse_no);
			// The getter's value is shown negated, as are the two decrease columns below.
			case Elem.TegoSpdDec:		return -tegotae.GetNowTegotaeDec(horse_no);
			case Elem.TegoItiDec:		return -tegotae.GetItidoriDecTotal(horse_no);
			case Elem.TegoRoughDec:		return -tegotae.GetRoughTegotaeDec(horse_no);
			case Elem.TegoAbiEff:		return tegotae.GetAbiEffTotal(horse_no);
			case Elem.TegoItiBonus:		return tegotae.GetItidoriBonusTotal(horse_no);
			// Shows how far the horse had run when its empty distance was recorded: with a 2000 m
			// race and an empty distance of 1200 the cell is 800, and a recorded value of -1 makes
			// the result 2000 - 2000 = 0.
			case Elem.TegoEmptyDist:	return gate_init.GetDist() - ((tegotae.GetEmptyDist(horse_no) == -1f) ? gate_init.GetDist() : tegotae.GetEmptyDist(horse_no));
			// The status number from GetComSta is used directly as an index into ComStaStr.
			case Elem.ComStatus:		return CComThink.ComStaStr[comthink.GetComSta(horse_no)];
			case Elem.ComItiFlg:		return comthink.GetDotyuItidoriFlg(horse_no).ToString();
			case Elem.ComTargetIti:		return comthink.GetComItidori(horse_no).ToString();
			case Elem.NowIti:			
                // Position values other than NUM are labelled through HabitStr by their integer
                // value, so CItidori.Itidori must follow the habit order; NUM has no label there
                // and is shown by its enum name.
                return (itidori.GetItidori(horse_no) != CItidori.Itidori.NUM) ?
				HorseAttribute.HabitStr[(int)itidori.GetItidori(horse_no)] : itidori.GetItidori(horse_no).ToString();
			case Elem.NowItiDetail:		
                return itidori.GetItidoriDetails(horse_no).ToString();
			case Elem.ComTargetSpd:		
                // A COM status of 1 shows the dash target speed; any other status shows the base
                // target speed.
                return (comthink.GetComSta(horse_no) == 1) ? 
				comthink.GetDashTargetSpd(horse_no) : comthink.GetBaseTargetSpd(horse_no);
			case Elem.ComSpartDist:		return comthink.GetSpartedDist(horse_no);
			case Elem.CondNow:			return condition.GetNowCond(horse_no).ToString();
			case Elem.CondKakari:		return condition.GetKakari(horse_no);
			case Elem.CondGuts:			return condition.GetGuts(horse_no);
			// Read through a static call on CRideGrading, unlike the other grading columns, which
			// use the instance.
			case Elem.GradingTotal:		return CRideGrading.GetTotalGradePoint(horse_no);
			case Elem.GradingStart:		return grading.GetStartPoint(horse_no);
			case Elem.GradingItidori:	return grading.GetItidoriPoint(horse_no);
			case Elem.GradingDotyu:		return grading.GetDotyuPoint(horse_no);
			case Elem.GradingSikake:	return grading.GetSikakePoint(horse_no);
			case Elem.GradingSpart:		return grading.GetSpartPoint(horse_no);
			case Elem.GradingFirstWhipRestDist:	return grading.GetWhipFirstRestDist(horse_no);
			case Elem.GradingFirstWhipBestSpart:	return grading.GetWhipFirstBestSpart(horse_no);
			case Elem.GradingSpartNotSigoki:	return grading.GetSpartNotSigokiSpdDist(horse_no);
			// Rank is zero-based in CHorseMove, so the leader shows as 1.
			case Elem.Rank:				return move.GetRank(horse_no) + 1;
			// The pace detail value is used directly as an index into PaceDetailsStr.
			case Elem.Pace:				return CPace.PaceDetailsStr[(int)pace.GetPaceDetails(horse_no)];
		}

		// Only reached for a value with no case, such as Elem.Num; the assertion flags it and the
		// empty string keeps the cell displayable.
		Assertion.AssertMessage(false,"Error: elem = " + elem);
		return "";
	}

	////////////////////////////////////////////////////////////
	// スイッチが有効かどうか.
	////////////////////////////////////////////////////////////

	public bool isValid(Switch s) {
		// デバッグモードで無ければ、無効.
		if (!Debug.isDebugBuild) {
			// Outside debug builds every switch counts as off, whatever Switchs_ holds.
			return false;
		}

		// Returns the flag as set by Start or by outside code writing to the public array.
		return Switchs_[(int)s];
	}
};
