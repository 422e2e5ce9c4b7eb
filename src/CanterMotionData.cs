/// <summary>
/// Builds static motion tables as fixed data, with no methods. Each MOT_DAT[] field holds one or
/// three MOT_DAT entries, each ANM_DAT field wraps one of those arrays with two counts, and
/// s_apCanterAnmDat gathers all sixteen ANM_DAT fields into one array that is read by position.
/// Every base set has a twin ending in _R, and the table places each base at an even index with its
/// twin right after it. Static initializers run in textual order, so each ANM_DAT must stay below
/// the array it wraps and the table must stay below every ANM_DAT it lists; otherwise the default
/// value would be read.
/// </summary>
public class CanterMotionData {
	/// <summary>
	/// Three entries, each with only the first of its three id slots filled and -1 in the other two
	/// slots. The second argument is -1, and in this file it is -1 wherever at most one slot is
	/// filled. The third arguments run 9, 2, 20, and Guts4, Guts5 and Guts6 repeat that order.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts1 = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			41,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[]
		{
			42,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			43,
			-1,
			-1
		}, -1, 20, 42)
	};

	/// <summary>
	/// Same arguments as s_aCanterMotDat_Guts1 with each id raised by 16 (41 to 57, 42 to 58, 43 to
	/// 59); every _R array here offsets its base ids by 16 this way.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts1_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			57,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[]
		{
			58,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			59,
			-1,
			-1
		}, -1, 20, 42)
	};

	/// <summary>
	/// One entry, matching the count of 1 in its ANM_DAT; the last argument 126 recurs in
	/// s_CanterMotDat_Contact1P.
	/// </summary>
	public static MOT_DAT[] s_CanterMotDat_Guts2 = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			44,
			-1,
			-1
		}, -1, 25, 126)
	};

	/// <summary>
	/// Id 60 is 44 plus 16; the other arguments match s_CanterMotDat_Guts2.
	/// </summary>
	public static MOT_DAT[] s_CanterMotDat_Guts2_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			60,
			-1,
			-1
		}, -1, 25, 126)
	};

	/// <summary>
	/// Differs from s_CanterMotDat_Guts2 only in its id, 45, and its last argument, 98.
	/// </summary>
	public static MOT_DAT[] s_CanterMotDat_Guts3 = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			45,
			-1,
			-1
		}, -1, 25, 98)
	};

	public static MOT_DAT[] s_CanterMotDat_Guts3_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			61,
			-1,
			-1
		}, -1, 25, 98)
	};

	/// <summary>
	/// Same third arguments as Guts1, but the last arguments are 84, 14, 14 instead of 28, 14, 42.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts4 = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			46,
			-1,
			-1
		}, -1, 9, 84),
		new MOT_DAT(new int[]
		{
			47,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			48,
			-1,
			-1
		}, -1, 20, 14)
	};

	public static MOT_DAT[] s_aCanterMotDat_Guts4_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			62,
			-1,
			-1
		}, -1, 9, 84),
		new MOT_DAT(new int[]
		{
			63,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			64,
			-1,
			-1
		}, -1, 20, 14)
	};

	/// <summary>
	/// The last arguments are 28, 14, 51.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts5 = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			49,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[]
		{
			50,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			51,
			-1,
			-1
		}, -1, 20, 51)
	};

	/// <summary>
	/// Ids 65 to 67 follow the +16 rule, but the last entry ends in 56 where s_aCanterMotDat_Guts5
	/// has 51.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts5_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			65,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[]
		{
			66,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			67,
			-1,
			-1
		}, -1, 20, 56)
	};

	/// <summary>
	/// The last arguments are 56, 14, 51.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts6 = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			52,
			-1,
			-1
		}, -1, 9, 56),
		new MOT_DAT(new int[]
		{
			53,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			54,
			-1,
			-1
		}, -1, 20, 51)
	};

	/// <summary>
	/// The first entry ends in 51 where s_aCanterMotDat_Guts6 has 56; the other entries match apart
	/// from the +16 ids.
	/// </summary>
	public static MOT_DAT[] s_aCanterMotDat_Guts6_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			68,
			-1,
			-1
		}, -1, 9, 51),
		new MOT_DAT(new int[]
		{
			69,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[]
		{
			70,
			-1,
			-1
		}, -1, 20, 51)
	};

	/// <summary>
	/// All three id slots are -1, so this entry names no id; the other arguments equal Guts2.
	/// </summary>
	public static MOT_DAT[] s_CanterMotDat_Contact1P = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			-1,
			-1,
			-1
		}, -1, 25, 126)
	};

	/// <summary>
	/// Identical to s_CanterMotDat_Contact1P in every argument, because the +16 offset applies only
	/// to real ids.
	/// </summary>
	public static MOT_DAT[] s_CanterMotDat_Contact1P_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			-1,
			-1,
			-1
		}, -1, 25, 126)
	};

	/// <summary>
	/// Like Contact1P, but with a last argument of 70.
	/// </summary>
	public static MOT_DAT[] s_CanterMotDat_Contact2P = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			-1,
			-1,
			-1
		}, -1, 25, 70)
	};

	public static MOT_DAT[] s_CanterMotDat_Contact2P_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			-1,
			-1,
			-1
		}, -1, 25, 70)
	};

	/// <summary>
	/// The first count, 3, equals the array length. In all sixteen ANM_DAT fields here the first
	/// count matches the length of the wrapped array, so adding or removing an entry means changing
	/// the count as well. The second count is 7 for three-entry sets and 1 for single ones.
	/// </summary>
	public static ANM_DAT s_CanterAnmDat_Guts1 = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts1, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts1_R = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts1_R, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts2 = new ANM_DAT(CanterMotionData.s_CanterMotDat_Guts2, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Guts2_R = new ANM_DAT(CanterMotionData.s_CanterMotDat_Guts2_R, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Guts3 = new ANM_DAT(CanterMotionData.s_CanterMotDat_Guts3, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Guts3_R = new ANM_DAT(CanterMotionData.s_CanterMotDat_Guts3_R, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Guts4 = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts4, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts4_R = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts4_R, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts5 = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts5, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts5_R = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts5_R, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts6 = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts6, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Guts6_R = new ANM_DAT(CanterMotionData.s_aCanterMotDat_Guts6_R, 3, 7);

	public static ANM_DAT s_CanterAnmDat_Contact1P = new ANM_DAT(CanterMotionData.s_CanterMotDat_Contact1P, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Contact1P_R = new ANM_DAT(CanterMotionData.s_CanterMotDat_Contact1P_R, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Contact2P = new ANM_DAT(CanterMotionData.s_CanterMotDat_Contact2P, 1, 1);

	public static ANM_DAT s_CanterAnmDat_Contact2P_R = new ANM_DAT(CanterMotionData.s_CanterMotDat_Contact2P_R, 1, 1);

	/// <summary>
	/// Position is the lookup key: a base set sits at index 2k and its _R twin at 2k+1. For
	/// example, Guts3 is at 4, Guts3_R at 5 and Contact2P_R at 15. The array keeps the values the
	/// fields held when it was built, so assigning a new value to one of these public fields later
	/// does not change this array.
	/// </summary>
	public static ANM_DAT[] s_apCanterAnmDat = new ANM_DAT[]
	{
		CanterMotionData.s_CanterAnmDat_Guts1,
		CanterMotionData.s_CanterAnmDat_Guts1_R,
		CanterMotionData.s_CanterAnmDat_Guts2,
		CanterMotionData.s_CanterAnmDat_Guts2_R,
		CanterMotionData.s_CanterAnmDat_Guts3,
		CanterMotionData.s_CanterAnmDat_Guts3_R,
		CanterMotionData.s_CanterAnmDat_Guts4,
		CanterMotionData.s_CanterAnmDat_Guts4_R,
		CanterMotionData.s_CanterAnmDat_Guts5,
		CanterMotionData.s_CanterAnmDat_Guts5_R,
		CanterMotionData.s_CanterAnmDat_Guts6,
		CanterMotionData.s_CanterAnmDat_Guts6_R,
		CanterMotionData.s_CanterAnmDat_Contact1P,
		CanterMotionData.s_CanterAnmDat_Contact1P_R,
		CanterMotionData.s_CanterAnmDat_Contact2P,
		CanterMotionData.s_CanterAnmDat_Contact2P_R
	};
}
