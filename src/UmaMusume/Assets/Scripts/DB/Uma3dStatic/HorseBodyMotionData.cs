/// <summary>
/// Builds four ANM_DAT wrappers from four MOT_DAT arrays and indexes them in s_apCngTemaeAnmDat in
/// the order LR, RL, R, L. The arrays must stay declared above the wrappers because static
/// initializers run top to bottom.
/// </summary>
public class HorseBodyMotionData
{
	/// <summary>
	/// The second entry here is identical to the single entry of s_HrsBodyMotDat_R, just as the
	/// second entry of s_aCngTemaeMotDat_RL matches s_HrsBodyMotDat_L.
	/// </summary>
	public static MOT_DAT[] s_aCngTemaeMotDat_LR = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			5,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			0,
			2,
			-1
		}, 1, 18, 12)
	};

	public static MOT_DAT[] s_aCngTemaeMotDat_RL = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			4,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			1,
			3,
			-1
		}, 1, 18, 12)
	};

	public static MOT_DAT[] s_HrsBodyMotDat_R = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			0,
			2,
			-1
		}, 1, 26, 12)
	};

	public static MOT_DAT[] s_HrsBodyMotDat_L = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			1,
			3,
			-1
		}, 1, 26, 12)
	};

	public static ANM_DAT s_CngTemaeAnmDat_LR = new ANM_DAT(s_aCngTemaeMotDat_LR, 2, 3);

	public static ANM_DAT s_CngTemaeAnmDat_RL = new ANM_DAT(s_aCngTemaeMotDat_RL, 2, 3);

	public static ANM_DAT s_HrsbodyAnmDat_R = new ANM_DAT(s_HrsBodyMotDat_R, 1, 2);

	public static ANM_DAT s_HrsbodyAnmDat_L = new ANM_DAT(s_HrsBodyMotDat_L, 1, 2);

	public static ANM_DAT[] s_apCngTemaeAnmDat = new ANM_DAT[4]
	{
		s_CngTemaeAnmDat_LR,
		s_CngTemaeAnmDat_RL,
		s_HrsbodyAnmDat_R,
		s_HrsbodyAnmDat_L
	};
}
