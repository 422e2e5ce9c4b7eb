/*
 * Holds one horse's stats, built from an InitData. The constructor runs InitData.Valid, then
 * copies every field and derives habit and habitDetail from head, precede, behind and tail through
 * getHabit and getHabitDetail. If validation fails it asserts and returns early, so the properties
 * keep their C# defaults: null name, zero stats, habit TAIL and habitDetail TAIL_3.
 */
using UnityEngine;

//馬の属性
public class HorseAttribute {
	public const int PARA_MIN                   = 0;			//ステータス最小値
	public const int PARA_MAX                   = 99;			//ステータス最大値
	public const int DIST_MIN                   = 1000;			//距離最小値
	public const int DIST_MAX                   = 4000;			//距離最大値

	/// <summary>
	/// -1 lies below every lower bound Valid checks against, so an InitData field left at this
	/// default is expected to be rejected.
	/// </summary>
	const int INVALID = -1;

	//性質
	public enum Habit {
		TAIL,
		BEHIND,
		PRECEDE,
		HEAD,
		NUM
	}
	//性質(詳細)
	public enum HabitDetail {
		TAIL_3,
		TAIL_2,
		TAIL_1,
		BEHIND_4,
		BEHIND_3,
		BEHIND_2,
		BEHIND_1,
		PRECEDE_4,
		PRECEDE_3,
		PRECEDE_2,
		PRECEDE_1,
		HEAD_3,
		HEAD_2,
		HEAD_1,
		NUM
	}

	/// <summary>
	/// Index these arrays with the enum value: HabitStr has 4 entries, HabitDetailStr has 14, and
	/// neither has an entry for NUM.
	/// </summary>
	public static string[] HabitStr = { "追込", "差し", "先行", "逃げ" };
	public static string[] HabitDetailStr = { "追込３", "追込２", "追込１", "差し４", "差し３", "差し２", "差し１", "先行４", "先行３", "先行２", "先行１", "逃げ３", "逃げ２", "逃げ１" };
	//----------------------------------------------------------
	#region インスタンス変数

	public string	name						{ get; private set; }			//名前
	public FreeHandy freeHandy					{ get; private set; }			//上手い人情報
	public int		sex							{ get; private set; }			//性別

	public int		speed						{ get; private set; }			//スピード	
	public int		tenacity					{ get; private set; }			//スタミナ	
	public int		dash						{ get; private set; }			//パワー	
	public int		accel						{ get; private set; }			//根性		
	public int		power						{ get; private set; }			//賢さ		
	public int		fight						{ get; private set; }			//やる気		
	public int		harmony						{ get; private set; }			//仲良し度	
	public int		patience					{ get; private set; }			//知力		
												
	public int		stability					{ get; private set; }			//丈夫さ	
	public int		toughness					{ get; private set; }			//燃費		
												
	public int		head						{ get; private set; }			//逃げ		
	public int		precede						{ get; private set; }			//先行		
	public int		behind						{ get; private set; }			//差し		
	public int		tail						{ get; private set; }			//追込		
	/// <summary>
	/// Unlike the other properties, this one has a public setter, so it can be changed after
	/// construction without habitDetail being recomputed.
	/// </summary>
	public Habit	habit						{ get; set; }					//性質	
	public HabitDetail	habitDetail				{ get; private set; }			//性質	
															
	public int		turf						{ get; private set; }			//芝適性	
	public int		dirt						{ get; private set; }			//ダート適性	
															
	public int		minDist						{ get; private set; }			//最小距離	
	public int		bestDist					{ get; private set; }			//最適距離	
	public int		maxDist						{ get; private set; }			//最大距離	

	#endregion

	// 初期化情報
	public class InitData {
		public FreeHandy freeHandy				= null;								//上手い人
		public string	name					= string.Empty;					//名前
		public int		sex						= HorseAttribute.INVALID;					//性別

		public int		speed					= HorseAttribute.INVALID;					//スピード	
		public int		tenacity				= HorseAttribute.INVALID;					//スタミナ	
		public int		dash					= HorseAttribute.INVALID;					//パワー	
		public int		accel					= HorseAttribute.INVALID;					//根性		
		public int		power					= HorseAttribute.INVALID;					//賢さ		
		public int		fight					= HorseAttribute.INVALID;					//やる気		
		public int		harmony					= HorseAttribute.INVALID;					//仲良し度	
		public int		patience				= HorseAttribute.INVALID;					//知力		

		public int		stability				= HorseAttribute.INVALID;					//丈夫さ	
		public int		toughness				= HorseAttribute.INVALID;					//燃費		

		public int		head					= HorseAttribute.INVALID;					//逃げ		
		public int		precede					= HorseAttribute.INVALID;					//先行		
		public int		behind					= HorseAttribute.INVALID;					//差し		
		public int		tail					= HorseAttribute.INVALID;					//追込		

		public int		turf					= HorseAttribute.INVALID;					//芝適性
		public int		dirt					= HorseAttribute.INVALID;					//ダート適性

		public int		minDist					= HorseAttribute.INVALID;					//最小距離
		public int		bestDist				= HorseAttribute.INVALID;					//最適距離
		public int		maxDist					= HorseAttribute.INVALID;					//最大距離

		public InitData() {
		}

		/// <summary>
		/// Returns false at the first field that Define.isOutside rejects. Name is never checked.
		/// Nothing here requires one of the four style values to equal PARA_MAX, which getHabit and
		/// getHabitDetail look for, and nothing orders minDist, bestDist and maxDist.
		/// </summary>
		public bool		Valid() {
			if (freeHandy == null) {
				return false;
			}

			// Sex is checked against 0 and 2, not against the PARA limits.
			if (Define.isOutside(sex, 0, 2)) {
				return false;
			}

			if (Define.isOutside(speed, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(tenacity, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(dash, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(accel, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(power, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(fight, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(harmony, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(patience, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}

			if (Define.isOutside(stability, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(toughness, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}

			if (Define.isOutside(head, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(precede, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(behind, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(tail, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}

			if (Define.isOutside(turf, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}
			if (Define.isOutside(dirt, 0, HorseAttribute.PARA_MAX)) {
				return false;
			}

			// The three distances are checked against DIST_MIN and DIST_MAX only.
			if (Define.isOutside(minDist, HorseAttribute.DIST_MIN, HorseAttribute.DIST_MAX)) {
				return false;
			}
			if (Define.isOutside(bestDist, HorseAttribute.DIST_MIN, HorseAttribute.DIST_MAX)) {
				return false;
			}
			if (Define.isOutside(maxDist, HorseAttribute.DIST_MIN, HorseAttribute.DIST_MAX)) {
				return false;
			}

			return true;
		}

	}

	public HorseAttribute( InitData init_data ) {
		if( init_data.Valid() == false ) {
			Assertion.Assert( false );
			return;
		}

		name						= init_data.name;
		freeHandy					= init_data.freeHandy;
		sex							= init_data.sex;
		speed						= init_data.speed;
		tenacity					= init_data.tenacity;
		dash						= init_data.dash;
		accel						= init_data.accel;
		power						= init_data.power;
		fight						= init_data.fight;
		harmony						= init_data.harmony;
		patience					= init_data.patience;
		stability					= init_data.stability;
		toughness					= init_data.toughness;
		head						= init_data.head;
		precede						= init_data.precede;
		behind						= init_data.behind;
		tail						= init_data.tail;
		// Both style fields are derived here rather than taken from init_data.
		habit						= HorseAttribute.getHabit( init_data.head, init_data.precede, init_data.behind, init_data.tail );
		habitDetail					= HorseAttribute.getHabitDetail( init_data.head, init_data.precede, init_data.behind, init_data.tail );
		turf						= init_data.turf;
		dirt						= init_data.dirt;
		minDist						= init_data.minDist;
		bestDist					= init_data.bestDist;
		maxDist						= init_data.maxDist;
	}

	//-------------------------------------
	public static Habit	getHabit(
		int head, 
		int precede,
		int behind,
		int tail
		) {
			// The first style equal to PARA_MAX wins, in the order head, precede, behind, tail.
			// For example, head 99 with precede 99 gives HEAD. If none equals 99, it asserts and
			// falls back to PRECEDE.
			if( head == PARA_MAX ) {
				return Habit.HEAD;
			} else if(precede == PARA_MAX ) {
				return Habit.PRECEDE;
			} else if(behind == PARA_MAX ) {
				return Habit.BEHIND;
			} else if(tail == PARA_MAX ) {
				return Habit.TAIL;
			} else {
				Assertion.Assert( false );
				return Habit.PRECEDE;
			}

	}

	//-------------------------------------
	public static HabitDetail getHabitDetail(
		int head, 
		int precede,
		int behind,
		int tail
		) {
			// Uses the same priority as getHabit, then grades by the neighbouring values. Example:
			// head 99 with all others 0 gives HEAD_1; precede 20 gives HEAD_2; precede 50 gives
			// HEAD_3. HEAD_2 also results when precede is 0 but behind or tail is nonzero.
			if( head == PARA_MAX ) {
				if( precede == 0 && behind == 0 && tail == 0 ) {
					return HabitDetail.HEAD_1;
				} else if( precede < 40 ) {
					return HabitDetail.HEAD_2;
				} else {
					return HabitDetail.HEAD_3;
				}
			} else if( precede == PARA_MAX ) {
				// Head 30 or more gives PRECEDE_1 whatever behind is, so the head < 30 test below
				// always holds. Head 10 gives PRECEDE_2 with behind 0, PRECEDE_3 with behind 20,
				// and PRECEDE_4 with behind 50.
				if( head >= 30 ) {
					return HabitDetail.PRECEDE_1;
				} else if( head < 30 && behind == 0 ) {
					return HabitDetail.PRECEDE_2;
				} else if( behind < 30 ) {
					return HabitDetail.PRECEDE_3;
				} else {
					return HabitDetail.PRECEDE_4;
				}
			} else if( behind == PARA_MAX ) {
				// Tail 0 gives BEHIND_1. Otherwise any nonzero precede gives BEHIND_2. With
				// precede 0, tail 20 gives BEHIND_3 and tail 50 gives BEHIND_4.
				if( tail == 0 ) {
					return HabitDetail.BEHIND_1;
				} else if( precede > 0 ) {
					return HabitDetail.BEHIND_2;
				} else if( tail < 30 ) {
					return HabitDetail.BEHIND_3;
				} else {
					return HabitDetail.BEHIND_4;
				}
			} else if( tail == PARA_MAX ) {
				// Behind 40 or more gives TAIL_1, behind from 1 to 39 gives TAIL_2, and behind 0
				// gives TAIL_3.
				if( behind >= 40 ) {
					return HabitDetail.TAIL_1;
				} else if( behind > 0 ) {
					return HabitDetail.TAIL_2;
				} else {
					return HabitDetail.TAIL_3;
				}
			} else {
				// This fallback is PRECEDE_4, while getHabit's fallback is PRECEDE.
				Assertion.Assert( false );
				return HabitDetail.PRECEDE_4;
			}

	}

	//----------------------------------------
	public bool isSpecialHead()
	{
		// True only when head was 99 and precede, behind and tail were all 0 at construction.
		return habitDetail == HorseAttribute.HabitDetail.HEAD_1;
	}

	//----------------------------------------
	public bool isSpecialTail()
	{
		// True when tail is the style value at 99 and behind was 0. It is also true after a failed
		// construction, because TAIL_3 is the enum's default value.
		return habitDetail == HorseAttribute.HabitDetail.TAIL_3;
	}

}
