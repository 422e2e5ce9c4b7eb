/// <summary>
/// Defines fifteen single-entry MOT_DAT tables, each filling only its first id slot and using -1,
/// 26 and 12. Each table is wrapped in an ANM_DAT with 1 and 2, and the wrappers are listed in
/// s_apHrsAnmDat in declaration order, so index i is the i-th wrapper declared. The arrays must
/// come before the wrappers, and the wrappers before the index array, because C# runs static
/// initializers top to bottom.
/// </summary>
public class HorseTailMotionData
{
	/// <summary>
	/// Holds the same values as s_HrsMotDat_NormalTail, including first id 4. Indexes 0 and 4 of
	/// s_apHrsAnmDat therefore carry equal data through separate objects.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_WalkTail = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			4,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// The first four tables use ids 4, 1, 2, 3, which do not follow their declaration order, so an
	/// id cannot be inferred from a table's position.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_KobashiriTail = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			1,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_WalkHuri = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			2,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_KobashiriHuri = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			3,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_NormalTail = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			4,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// StartTail01 to 03 use ids 6, 7 and 8, and the Canter tables continue the run with 9 through
	/// 15. The Start wrappers sit at indexes 5 to 7 and the Canter wrappers at 8 to 14, so
	/// CanterTail05 is at index 12 with id 13.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_StartTail01 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			6,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_StartTail02 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			7,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_StartTail03 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			8,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			9,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail02 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			10,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail03 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			11,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail04 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			12,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail05 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			13,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail06 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			14,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_CanterTail07 = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			15,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static ANM_DAT s_HrsAnmDat_WalkTail = new ANM_DAT(s_HrsMotDat_WalkTail, 1, 2);

	public static ANM_DAT s_HrsAnmDat_KobashiriTail = new ANM_DAT(s_HrsMotDat_KobashiriTail, 1, 2);

	public static ANM_DAT s_HrsAnmDat_WalkHuri = new ANM_DAT(s_HrsMotDat_WalkHuri, 1, 2);

	public static ANM_DAT s_HrsAnmDat_KobashiriHuri = new ANM_DAT(s_HrsMotDat_KobashiriHuri, 1, 2);

	public static ANM_DAT s_HrsAnmDat_NormalTail = new ANM_DAT(s_HrsMotDat_NormalTail, 1, 2);

	public static ANM_DAT s_HrsAnmDat_StartTail01 = new ANM_DAT(s_HrsMotDat_StartTail01, 1, 2);

	public static ANM_DAT s_HrsAnmDat_StartTail02 = new ANM_DAT(s_HrsMotDat_StartTail02, 1, 2);

	public static ANM_DAT s_HrsAnmDat_StartTail03 = new ANM_DAT(s_HrsMotDat_StartTail03, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail = new ANM_DAT(s_HrsMotDat_CanterTail, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail02 = new ANM_DAT(s_HrsMotDat_CanterTail02, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail03 = new ANM_DAT(s_HrsMotDat_CanterTail03, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail04 = new ANM_DAT(s_HrsMotDat_CanterTail04, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail05 = new ANM_DAT(s_HrsMotDat_CanterTail05, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail06 = new ANM_DAT(s_HrsMotDat_CanterTail06, 1, 2);

	public static ANM_DAT s_HrsAnmDat_CanterTail07 = new ANM_DAT(s_HrsMotDat_CanterTail07, 1, 2);

	/// <summary>
	/// The size 15 must equal the initializer count, or compilation fails. Adding a table means
	/// raising this number and listing its wrapper; appending it at the end keeps every existing
	/// index unchanged.
	/// </summary>
	public static ANM_DAT[] s_apHrsAnmDat = new ANM_DAT[15]
	{
		s_HrsAnmDat_WalkTail,
		s_HrsAnmDat_KobashiriTail,
		s_HrsAnmDat_WalkHuri,
		s_HrsAnmDat_KobashiriHuri,
		s_HrsAnmDat_NormalTail,
		s_HrsAnmDat_StartTail01,
		s_HrsAnmDat_StartTail02,
		s_HrsAnmDat_StartTail03,
		s_HrsAnmDat_CanterTail,
		s_HrsAnmDat_CanterTail02,
		s_HrsAnmDat_CanterTail03,
		s_HrsAnmDat_CanterTail04,
		s_HrsAnmDat_CanterTail05,
		s_HrsAnmDat_CanterTail06,
		s_HrsAnmDat_CanterTail07
	};
}
