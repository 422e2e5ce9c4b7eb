/// <summary>
/// Builds fixed lookup data: thirteen MOT_DAT arrays, each wrapped in an ANM_DAT, with the wrappers
/// collected into s_apGutsAnmDat, where a wrapper's position is its index. Each MOT_DAT receives a
/// three-slot int array whose unused slots hold -1, a second argument of -1, and two more integers.
/// C# runs static field initializers in textual order. The MOT_DAT arrays must therefore stay above
/// the ANM_DAT fields that read them, and those must stay above the index array; moving a field
/// below its user would pass null to the constructor.
/// </summary>
public class GutsMotionData
{
	/// <summary>
	/// The single-entry tables in this class (Normal, Guts2, Guts3) all use a third value of 26;
	/// only the first id and the fourth value (14, 126, 98) tell them apart.
	/// </summary>
	public static MOT_DAT[] s_GutsMotDat_Normal = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			40,
			-1,
			-1
		}, -1, 26, 14)
	};

	/// <summary>
	/// A three-entry sequence with third values 9, 2, 20. Every three-entry _L table (Guts1, 4, 5,
	/// 6) follows this pattern and differs only in its ids and fourth values.
	/// </summary>
	public static MOT_DAT[] s_GutsMotDat_Guts1_L = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			41,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[3]
		{
			42,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			43,
			-1,
			-1
		}, -1, 20, 42)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts2_L = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			44,
			-1,
			-1
		}, -1, 26, 126)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts3_L = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			45,
			-1,
			-1
		}, -1, 26, 98)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts4_L = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			46,
			-1,
			-1
		}, -1, 9, 70),
		new MOT_DAT(new int[3]
		{
			47,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			48,
			-1,
			-1
		}, -1, 20, 14)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts5_L = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			49,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[3]
		{
			50,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			51,
			-1,
			-1
		}, -1, 20, 56)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts6_L = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			52,
			-1,
			-1
		}, -1, 9, 56),
		new MOT_DAT(new int[3]
		{
			53,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			54,
			-1,
			-1
		}, -1, 20, 56)
	};

	/// <summary>
	/// Each _R table repeats its _L counterpart value for value, except that every id is 16 higher:
	/// 41, 42, 43 here become 57, 58, 59. Keeping that mirror means an edit on one side needs the
	/// matching edit on the other.
	/// </summary>
	public static MOT_DAT[] s_GutsMotDat_Guts1_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			57,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[3]
		{
			58,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			59,
			-1,
			-1
		}, -1, 20, 42)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts2_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			60,
			-1,
			-1
		}, -1, 26, 126)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts3_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			61,
			-1,
			-1
		}, -1, 26, 98)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts4_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			62,
			-1,
			-1
		}, -1, 9, 70),
		new MOT_DAT(new int[3]
		{
			63,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			64,
			-1,
			-1
		}, -1, 20, 14)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts5_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			65,
			-1,
			-1
		}, -1, 9, 28),
		new MOT_DAT(new int[3]
		{
			66,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			67,
			-1,
			-1
		}, -1, 20, 56)
	};

	public static MOT_DAT[] s_GutsMotDat_Guts6_R = new MOT_DAT[]
	{
		new MOT_DAT(new int[3]
		{
			68,
			-1,
			-1
		}, -1, 9, 56),
		new MOT_DAT(new int[3]
		{
			69,
			-1,
			-1
		}, -1, 2, 14),
		new MOT_DAT(new int[3]
		{
			70,
			-1,
			-1
		}, -1, 20, 56)
	};

	public static ANM_DAT s_GutsAnmDat_Normal = new ANM_DAT(s_GutsMotDat_Normal, 1, 2);

	/// <summary>
	/// In every wrapper here, the first ANM_DAT integer equals the wrapped array's length (1 or 3).
	/// The second integer is 2 for one entry and 7 for three.
	/// </summary>
	public static ANM_DAT s_GutsAnmDat_Guts1_L = new ANM_DAT(s_GutsMotDat_Guts1_L, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts2_L = new ANM_DAT(s_GutsMotDat_Guts2_L, 1, 2);

	public static ANM_DAT s_GutsAnmDat_Guts3_L = new ANM_DAT(s_GutsMotDat_Guts3_L, 1, 2);

	public static ANM_DAT s_GutsAnmDat_Guts4_L = new ANM_DAT(s_GutsMotDat_Guts4_L, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts5_L = new ANM_DAT(s_GutsMotDat_Guts5_L, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts6_L = new ANM_DAT(s_GutsMotDat_Guts6_L, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts1_R = new ANM_DAT(s_GutsMotDat_Guts1_R, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts2_R = new ANM_DAT(s_GutsMotDat_Guts2_R, 1, 2);

	public static ANM_DAT s_GutsAnmDat_Guts3_R = new ANM_DAT(s_GutsMotDat_Guts3_R, 1, 2);

	public static ANM_DAT s_GutsAnmDat_Guts4_R = new ANM_DAT(s_GutsMotDat_Guts4_R, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts5_R = new ANM_DAT(s_GutsMotDat_Guts5_R, 3, 7);

	public static ANM_DAT s_GutsAnmDat_Guts6_R = new ANM_DAT(s_GutsMotDat_Guts6_R, 3, 7);

	/// <summary>
	/// The declared size 13 must equal the initializer count, or the compiler rejects the array.
	/// Index 0 is Normal, GutsN_L sits at N and GutsN_R at N + 6, so Guts4_R is at index 10.
	/// </summary>
	public static ANM_DAT[] s_apGutsAnmDat = new ANM_DAT[13]
	{
		s_GutsAnmDat_Normal,
		s_GutsAnmDat_Guts1_L,
		s_GutsAnmDat_Guts2_L,
		s_GutsAnmDat_Guts3_L,
		s_GutsAnmDat_Guts4_L,
		s_GutsAnmDat_Guts5_L,
		s_GutsAnmDat_Guts6_L,
		s_GutsAnmDat_Guts1_R,
		s_GutsAnmDat_Guts2_R,
		s_GutsAnmDat_Guts3_R,
		s_GutsAnmDat_Guts4_R,
		s_GutsAnmDat_Guts5_R,
		s_GutsAnmDat_Guts6_R
	};
}
