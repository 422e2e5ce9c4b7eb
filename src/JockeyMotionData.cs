/// <summary>
/// Builds the rider's motion tables in the same three layers as the canter tables: MOT_DAT[] sets
/// with one or two entries, an ANM_DAT wrapping each set, and s_apJkyAnmDat listing all 37 ANM_DAT
/// fields in declaration order. Unlike the canter sets, some entries fill two or three id slots,
/// and ids are shared across sets. As in the canter file, textual order matters: each ANM_DAT must
/// follow its array and the table must come last, or the default value would be read.
/// </summary>
public class JockeyMotionData {
	/// <summary>
	/// All three id slots are used (0, 1, 2) with a second argument of 2.
	/// s_JkyMotDat_NormalRideBack and s_JkyMotDat_NormalRideFront reuse ids 1 and 2 on their own.
	/// In this file the second argument is -1 exactly when only the first slot holds an id.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_NormalRide = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			0,
			1,
			2
		}, 2, 26, 12)
	};

	/// <summary>
	/// Ids 5 and 6 make a Migi/Hidari pair. Most paired sets below differ by one id: 3/4, 81/82,
	/// 87/88, 89/90, 91/92, 18/19, 20/21, 27/28, 55/56 and 71/72.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_MigiYoreRide = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			5,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_HidariYoreRide = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			6,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// The Osae sets differ only in id, 7 against 8.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_OsaeSho = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			7,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_OsaeDai = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			8,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_MigiHikiDai = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			3,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// Three ids stepping by two (81, 83, 85) with a second argument of 2; the Hidari set uses each
	/// id plus one.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_MigiHikiSho = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			81,
			83,
			85
		}, 2, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_MigiHikiShoOsaeSho = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			87,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_MigiHikiShoOsaeDai = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			89,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// Two ids, with -1 in the third slot and a second argument of 3, the same shape as
	/// s_aJkyMotDat_ShigokiL.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_MigiHikiShoShigoki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			91,
			93,
			-1
		}, 3, 26, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_HidariHikiDai = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			4,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_HidariHikiSho = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			82,
			84,
			86
		}, 2, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_HidariHikiShoOsaeSho = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			88,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_HidariHikiShoOsaeDai = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			90,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_HidariHikiShoShigoki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			92,
			94,
			-1
		}, 3, 26, 12)
	};

	/// <summary>
	/// The third argument here is 25, where most other single-entry sets use 26. ShigokiS,
	/// ShigokiM, the four hand-change sets, both Revo sets and both Yore/Hiki combinations use 25.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_ShigokiS = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			13,
			-1,
			-1
		}, -1, 25, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_ShigokiM = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			14,
			-1,
			-1
		}, -1, 25, 12)
	};

	/// <summary>
	/// Shares ids 16 and 17 and the second argument 3 with WhipHandCng2Shigoki and with the second
	/// entry of both Bagunnui sets.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_ShigokiL = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			16,
			17,
			-1
		}, 3, 26, 12)
	};

	/// <summary>
	/// Identical in every argument to s_aJkyMotDat_ShigokiL.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_WhipHandCng2Shigoki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			16,
			17,
			-1
		}, 3, 26, 12)
	};

	/// <summary>
	/// Two entries: a single id, 18, with a third argument of 9, then the ShigokiL ids 16 and 17
	/// with a third argument of 18. Its ANM_DAT counts are 2 and 3.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_BagunnuiRight = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			18,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[]
		{
			16,
			17,
			-1
		}, 3, 18, 12)
	};

	/// <summary>
	/// Mirrors BagunnuiRight with id 19 in its first entry; the second entry is identical.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_BagunnuiLeft = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			19,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[]
		{
			16,
			17,
			-1
		}, 3, 18, 12)
	};

	/// <summary>
	/// Three ids stepping by two (20, 22, 24) with a second argument of 4, the only 4 in this file;
	/// the left set adds one to each id.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_NormalMuchiRight = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			20,
			22,
			24
		}, 4, 26, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_NormalMuchiLeft = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			21,
			23,
			25
		}, 4, 26, 12)
	};

	/// <summary>
	/// The hand-change ids are 11 for RL Shigoki, 12 for LR Shigoki, 9 for RL Normal and 10 for LR
	/// Normal.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_MuchiHandChangeRLShigoki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			11,
			-1,
			-1
		}, -1, 25, 12)
	};

	/// <summary>
	/// The last argument is 48, shared only with the LR Normal set. Every other entry here ends in
	/// 12, except the second Shigamitsuki entry, which ends in 36.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_MuchiHandChangeRLNormal = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			9,
			-1,
			-1
		}, -1, 25, 48)
	};

	public static MOT_DAT[] s_JkyMotDat_MuchiHandChangeLRShigoki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			12,
			-1,
			-1
		}, -1, 25, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_MuchiHandChangeLRNormal = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			10,
			-1,
			-1
		}, -1, 25, 48)
	};

	public static MOT_DAT[] s_JkyMotDat_Mata = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			26,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_GutsRight = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			27,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_GutsLeft = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			28,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_RevoRight = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			55,
			-1,
			-1
		}, -1, 25, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_RevoLeft = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			56,
			-1,
			-1
		}, -1, 25, 12)
	};

	/// <summary>
	/// Two entries, with third arguments 10 and 20 and last arguments 12 and 36. Its ANM_DAT counts
	/// are 2 and 6.
	/// </summary>
	public static MOT_DAT[] s_aJkyMotDat_Shigamitsuki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			38,
			-1,
			-1
		}, -1, 10, 12),
		new MOT_DAT(new int[]
		{
			39,
			-1,
			-1
		}, -1, 20, 36)
	};

	public static MOT_DAT[] s_aJkyMotDat_HidariYoreMigiHiki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			71,
			-1,
			-1
		}, -1, 25, 12)
	};

	public static MOT_DAT[] s_aJkyMotDat_MigiYoreHidariHiki = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			72,
			-1,
			-1
		}, -1, 25, 12)
	};

	/// <summary>
	/// Reuses id 1, the middle slot of s_JkyMotDat_NormalRide, on its own.
	/// </summary>
	public static MOT_DAT[] s_JkyMotDat_NormalRideBack = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			1,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_JkyMotDat_NormalRideFront = new MOT_DAT[]
	{
		new MOT_DAT(new int[]
		{
			2,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// The first count equals the array length in every ANM_DAT here: 2 for the Bagunnui and
	/// Shigamitsuki sets and 1 for all others.
	/// </summary>
	public static ANM_DAT s_JkyAnmDat_NormalRide = new ANM_DAT(JockeyMotionData.s_JkyMotDat_NormalRide, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MigiYoreRide = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MigiYoreRide, 1, 2);

	public static ANM_DAT s_JkyAnmDat_HidariYoreRide = new ANM_DAT(JockeyMotionData.s_JkyMotDat_HidariYoreRide, 1, 2);

	public static ANM_DAT s_JkyAnmDat_OsaeSho = new ANM_DAT(JockeyMotionData.s_JkyMotDat_OsaeSho, 1, 2);

	public static ANM_DAT s_JkyAnmDat_OsaeDai = new ANM_DAT(JockeyMotionData.s_JkyMotDat_OsaeDai, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MigiHikiDai = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_MigiHikiDai, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MigiHikiSho = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MigiHikiSho, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MigiHikiShoOsaeSho = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MigiHikiShoOsaeSho, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MigiHikiShoOsaeDai = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MigiHikiShoOsaeDai, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MigiHikiShoShigoki = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MigiHikiShoShigoki, 1, 2);

	public static ANM_DAT s_JkyAnmDat_HidariHikiDai = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_HidariHikiDai, 1, 2);

	public static ANM_DAT s_JkyAnmDat_HidariHikiSho = new ANM_DAT(JockeyMotionData.s_JkyMotDat_HidariHikiSho, 1, 2);

	public static ANM_DAT s_JkyAnmDat_HidariHikiShoOsaeSho = new ANM_DAT(JockeyMotionData.s_JkyMotDat_HidariHikiShoOsaeSho, 1, 2);

	public static ANM_DAT s_JkyAnmDat_HidariHikiShoOsaeDai = new ANM_DAT(JockeyMotionData.s_JkyMotDat_HidariHikiShoOsaeDai, 1, 2);

	public static ANM_DAT s_JkyAnmDat_HidariHikiShoShigoki = new ANM_DAT(JockeyMotionData.s_JkyMotDat_HidariHikiShoShigoki, 1, 2);

	/// <summary>
	/// In both files, single-entry sets whose entry has a third argument of 25 get counts (1, 1),
	/// and those with 26 get (1, 2).
	/// </summary>
	public static ANM_DAT s_JkyAnmDat_ShigokiS = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_ShigokiS, 1, 1);

	public static ANM_DAT s_JkyAnmDat_ShigokiM = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_ShigokiM, 1, 1);

	public static ANM_DAT s_JkyAnmDat_ShigokiL = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_ShigokiL, 1, 2);

	public static ANM_DAT s_JkyAnmDat_WhipHandCng2Shigoki = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_WhipHandCng2Shigoki, 1, 2);

	/// <summary>
	/// Counts (2, 3) match the two-entry array, whose third arguments are 9 and 18.
	/// </summary>
	public static ANM_DAT s_JkyAnmDat_BagunnuiRight = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_BagunnuiRight, 2, 3);

	public static ANM_DAT s_JkyAnmDat_BagunnuiLeft = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_BagunnuiLeft, 2, 3);

	public static ANM_DAT s_JkyAnmDat_NormalMuchiRight = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_NormalMuchiRight, 1, 2);

	public static ANM_DAT s_JkyAnmDat_NormalMuchiLeft = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_NormalMuchiLeft, 1, 2);

	public static ANM_DAT s_JkyAnmDat_MuchiHandChangeRLShigoki = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MuchiHandChangeRLShigoki, 1, 1);

	public static ANM_DAT s_JkyAnmDat_MuchiHandChangeRLNormal = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MuchiHandChangeRLNormal, 1, 1);

	public static ANM_DAT s_JkyAnmDat_MuchiHandChangeLRShigoki = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MuchiHandChangeLRShigoki, 1, 1);

	public static ANM_DAT s_JkyAnmDat_MuchiHandChangeLRNormal = new ANM_DAT(JockeyMotionData.s_JkyMotDat_MuchiHandChangeLRNormal, 1, 1);

	public static ANM_DAT s_JkyAnmDat_Mata = new ANM_DAT(JockeyMotionData.s_JkyMotDat_Mata, 1, 2);

	public static ANM_DAT s_JkyAnmDat_GutsRight = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_GutsRight, 1, 2);

	public static ANM_DAT s_JkyAnmDat_GutsLeft = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_GutsLeft, 1, 2);

	public static ANM_DAT s_JkyAnmDat_RevoRight = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_RevoRight, 1, 1);

	public static ANM_DAT s_JkyAnmDat_RevoLeft = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_RevoLeft, 1, 1);

	/// <summary>
	/// Counts (2, 6) cover the two Shigamitsuki entries.
	/// </summary>
	public static ANM_DAT s_JkyAnmDat_Shigamitsuki = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_Shigamitsuki, 2, 6);

	public static ANM_DAT s_JkyAnmDat_HidariYoreMigiHiki = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_HidariYoreMigiHiki, 1, 1);

	public static ANM_DAT s_JkyAnmDat_MigiYoreHidariHiki = new ANM_DAT(JockeyMotionData.s_aJkyMotDat_MigiYoreHidariHiki, 1, 1);

	public static ANM_DAT s_JkyAnmDat_NormalRideBack = new ANM_DAT(JockeyMotionData.s_JkyMotDat_NormalRideBack, 1, 2);

	public static ANM_DAT s_JkyAnmDat_NormalRideFront = new ANM_DAT(JockeyMotionData.s_JkyMotDat_NormalRideFront, 1, 2);

	/// <summary>
	/// Holds 37 entries in the same order as the ANM_DAT fields above, so index n is the nth field.
	/// For example, NormalRide is 0, ShigokiS 15, BagunnuiRight 19, Shigamitsuki 32 and
	/// NormalRideFront 36. Inserting or reordering entries shifts every later index, and assigning
	/// to a field afterward does not update its entry here.
	/// </summary>
	public static ANM_DAT[] s_apJkyAnmDat = new ANM_DAT[]
	{
		JockeyMotionData.s_JkyAnmDat_NormalRide,
		JockeyMotionData.s_JkyAnmDat_MigiYoreRide,
		JockeyMotionData.s_JkyAnmDat_HidariYoreRide,
		JockeyMotionData.s_JkyAnmDat_OsaeSho,
		JockeyMotionData.s_JkyAnmDat_OsaeDai,
		JockeyMotionData.s_JkyAnmDat_MigiHikiDai,
		JockeyMotionData.s_JkyAnmDat_MigiHikiSho,
		JockeyMotionData.s_JkyAnmDat_MigiHikiShoOsaeSho,
		JockeyMotionData.s_JkyAnmDat_MigiHikiShoOsaeDai,
		JockeyMotionData.s_JkyAnmDat_MigiHikiShoShigoki,
		JockeyMotionData.s_JkyAnmDat_HidariHikiDai,
		JockeyMotionData.s_JkyAnmDat_HidariHikiSho,
		JockeyMotionData.s_JkyAnmDat_HidariHikiShoOsaeSho,
		JockeyMotionData.s_JkyAnmDat_HidariHikiShoOsaeDai,
		JockeyMotionData.s_JkyAnmDat_HidariHikiShoShigoki,
		JockeyMotionData.s_JkyAnmDat_ShigokiS,
		JockeyMotionData.s_JkyAnmDat_ShigokiM,
		JockeyMotionData.s_JkyAnmDat_ShigokiL,
		JockeyMotionData.s_JkyAnmDat_WhipHandCng2Shigoki,
		JockeyMotionData.s_JkyAnmDat_BagunnuiRight,
		JockeyMotionData.s_JkyAnmDat_BagunnuiLeft,
		JockeyMotionData.s_JkyAnmDat_NormalMuchiRight,
		JockeyMotionData.s_JkyAnmDat_NormalMuchiLeft,
		JockeyMotionData.s_JkyAnmDat_MuchiHandChangeRLShigoki,
		JockeyMotionData.s_JkyAnmDat_MuchiHandChangeRLNormal,
		JockeyMotionData.s_JkyAnmDat_MuchiHandChangeLRShigoki,
		JockeyMotionData.s_JkyAnmDat_MuchiHandChangeLRNormal,
		JockeyMotionData.s_JkyAnmDat_Mata,
		JockeyMotionData.s_JkyAnmDat_GutsRight,
		JockeyMotionData.s_JkyAnmDat_GutsLeft,
		JockeyMotionData.s_JkyAnmDat_RevoRight,
		JockeyMotionData.s_JkyAnmDat_RevoLeft,
		JockeyMotionData.s_JkyAnmDat_Shigamitsuki,
		JockeyMotionData.s_JkyAnmDat_HidariYoreMigiHiki,
		JockeyMotionData.s_JkyAnmDat_MigiYoreHidariHiki,
		JockeyMotionData.s_JkyAnmDat_NormalRideBack,
		JockeyMotionData.s_JkyAnmDat_NormalRideFront
	};
}
