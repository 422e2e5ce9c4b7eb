/// <summary>
/// Defines two single-entry MOT_DAT tables and wraps each in an ANM_DAT with values 1 and 2. It
/// lists the wrappers in s_apHrsAnmDat, with NormalRunMane at index 0 and StandMane at index 1.
/// </summary>
public class HorseManeMotionData
{
	public static MOT_DAT[] s_HrsMotDat_NormalRunMane = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			0,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_StandMane = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			1,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static ANM_DAT s_HrsAnmDat_NormalRunMane = new ANM_DAT(s_HrsMotDat_NormalRunMane, 1, 2);

	public static ANM_DAT s_HrsAnmDat_StandMane = new ANM_DAT(s_HrsMotDat_StandMane, 1, 2);

	public static ANM_DAT[] s_apHrsAnmDat = new ANM_DAT[2] { s_HrsAnmDat_NormalRunMane, s_HrsAnmDat_StandMane };
}
