/// <summary>
/// Builds twenty-five ANM_DAT wrappers, one per MOT_DAT array, and gathers them in s_apHrsAnmDat,
/// which gives each wrapper its index. Single-entry arrays get ANM_DAT values 1 and 2, and
/// two-entry arrays get 2 and 3. Static initializers run in textual order, so each array must be
/// declared above the wrapper that reads it, and every wrapper above the index array. The index
/// order differs from the declaration order, so a table's place in the file does not show its
/// index.
/// </summary>
public class HorseNeckMotionData
{
	/// <summary>
	/// This entry fills two id slots (23 and 49) with a second argument of 0. In every table across
	/// these files, the second MOT_DAT argument is -1 when only the first id slot is used and 0 or
	/// 1 when two slots are used.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_NormalRide = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			23,
			49,
			-1
		}, 0, 26, 12)
	};

	/// <summary>
	/// Single-entry tables here that fill one id slot all share -1, 26 and 12, so the first id is
	/// the only thing that tells them apart.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_KakariSho = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			29,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_KakariDai = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			30,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_YoreMigiSho = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			35,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_YoreHidariSho = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			36,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_YoreMigiDai = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			37,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_YoreHidariDai = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			38,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// Ids do not follow declaration order: OsaeSho uses 27 and OsaeDai uses 28, while
	/// KakariShoOsae and KakariDaiOsae, declared between them, use 31 and 32.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_OsaeSho = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			27,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_KakariShoOsae = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			31,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_OsaeDai = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			28,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_KakariDaiOsae = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			32,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_MigiHiki = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			33,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// The Osae variants of the Hiki tables interleave their ids: 45 and 47 on the MigiHiki side,
	/// 46 and 48 on the HidariHiki side.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_MigiHikiOsaeSho = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			45,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_MigiHikiOsaeDai = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			47,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_HidariHiki = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			34,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_HidariHikiOsaeSho = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			46,
			-1,
			-1
		}, -1, 26, 12)
	};

	public static MOT_DAT[] s_HrsMotDat_HidariHikiOsaeDai = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			48,
			-1,
			-1
		}, -1, 26, 12)
	};

	/// <summary>
	/// This same entry (ids 26 and 52, second argument 0) is written out again as the last step of
	/// PushShigoki and both Bagunnui tables. Each of those is a separate new MOT_DAT, so editing
	/// this line leaves those copies unchanged.
	/// </summary>
	public static MOT_DAT[] s_HrsMotDat_Shigoki = new MOT_DAT[1]
	{
		new MOT_DAT(new int[3]
		{
			26,
			52,
			-1
		}, 0, 26, 12)
	};

	/// <summary>
	/// Two-entry tables use third values 9 then 18, where single-entry tables use 26. The first
	/// step differs per table, and the second repeats an existing entry.
	/// </summary>
	public static MOT_DAT[] s_aHrsMotDat_PushShigoki = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			25,
			51,
			-1
		}, 0, 9, 12),
		new MOT_DAT(new int[3]
		{
			26,
			52,
			-1
		}, 0, 18, 12)
	};

	public static MOT_DAT[] s_aHrsMotDat_BagunnuiShigokiRight = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			43,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			26,
			52,
			-1
		}, 0, 18, 12)
	};

	public static MOT_DAT[] s_aHrsMotDat_BagunnuiShigokiLeft = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			44,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			26,
			52,
			-1
		}, 0, 18, 12)
	};

	/// <summary>
	/// The four Yore/Hiki pairs end on a Hiki id: the HidariYore tables end on 33, the MigiHiki id,
	/// and the MigiYore tables end on 34, the HidariHiki id.
	/// </summary>
	public static MOT_DAT[] s_aHrsMotDat_HidariYoreShoMigiHiki = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			40,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			33,
			-1,
			-1
		}, -1, 18, 12)
	};

	public static MOT_DAT[] s_aHrsMotDat_HidariYoreDaiMigiHiki = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			42,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			33,
			-1,
			-1
		}, -1, 18, 12)
	};

	public static MOT_DAT[] s_aHrsMotDat_MigiYoreShoHidariHiki = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			39,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			34,
			-1,
			-1
		}, -1, 18, 12)
	};

	public static MOT_DAT[] s_aHrsMotDat_MigiYoreDaiHidariHiki = new MOT_DAT[2]
	{
		new MOT_DAT(new int[3]
		{
			41,
			-1,
			-1
		}, -1, 9, 12),
		new MOT_DAT(new int[3]
		{
			34,
			-1,
			-1
		}, -1, 18, 12)
	};

	/// <summary>
	/// Wrappers through s_HrsAnmDat_Shigoki pass 1 and 2 because their arrays hold one entry. The
	/// seven two-entry wrappers that follow pass 2 and 3.
	/// </summary>
	public static ANM_DAT s_HrsAnmDat_NormalRide = new ANM_DAT(s_HrsMotDat_NormalRide, 1, 2);

	public static ANM_DAT s_HrsAnmDat_KakariSho = new ANM_DAT(s_HrsMotDat_KakariSho, 1, 2);

	public static ANM_DAT s_HrsAnmDat_KakariDai = new ANM_DAT(s_HrsMotDat_KakariDai, 1, 2);

	public static ANM_DAT s_HrsAnmDat_YoreMigiSho = new ANM_DAT(s_HrsMotDat_YoreMigiSho, 1, 2);

	public static ANM_DAT s_HrsAnmDat_YoreHidariSho = new ANM_DAT(s_HrsMotDat_YoreHidariSho, 1, 2);

	public static ANM_DAT s_HrsAnmDat_YoreMigiDai = new ANM_DAT(s_HrsMotDat_YoreMigiDai, 1, 2);

	public static ANM_DAT s_HrsAnmDat_YoreHidariDai = new ANM_DAT(s_HrsMotDat_YoreHidariDai, 1, 2);

	public static ANM_DAT s_HrsAnmDat_OsaeSho = new ANM_DAT(s_HrsMotDat_OsaeSho, 1, 2);

	public static ANM_DAT s_HrsAnmDat_KakariShoOsae = new ANM_DAT(s_HrsMotDat_KakariShoOsae, 1, 2);

	public static ANM_DAT s_HrsAnmDat_OsaeDai = new ANM_DAT(s_HrsMotDat_OsaeDai, 1, 2);

	public static ANM_DAT s_HrsAnmDat_KakariDaiOsae = new ANM_DAT(s_HrsMotDat_KakariDaiOsae, 1, 2);

	public static ANM_DAT s_HrsAnmDat_MigiHiki = new ANM_DAT(s_HrsMotDat_MigiHiki, 1, 2);

	public static ANM_DAT s_HrsAnmDat_MigiHikiOsaeSho = new ANM_DAT(s_HrsMotDat_MigiHikiOsaeSho, 1, 2);

	public static ANM_DAT s_HrsAnmDat_MigiHikiOsaeDai = new ANM_DAT(s_HrsMotDat_MigiHikiOsaeDai, 1, 2);

	public static ANM_DAT s_HrsAnmDat_HidariHiki = new ANM_DAT(s_HrsMotDat_HidariHiki, 1, 2);

	public static ANM_DAT s_HrsAnmDat_HidariHikiOsaeSho = new ANM_DAT(s_HrsMotDat_HidariHikiOsaeSho, 1, 2);

	public static ANM_DAT s_HrsAnmDat_HidariHikiOsaeDai = new ANM_DAT(s_HrsMotDat_HidariHikiOsaeDai, 1, 2);

	public static ANM_DAT s_HrsAnmDat_Shigoki = new ANM_DAT(s_HrsMotDat_Shigoki, 1, 2);

	public static ANM_DAT s_HrsAnmDat_PushShigoki = new ANM_DAT(s_aHrsMotDat_PushShigoki, 2, 3);

	public static ANM_DAT s_HrsAnmDat_BagunnuiShigokiRight = new ANM_DAT(s_aHrsMotDat_BagunnuiShigokiRight, 2, 3);

	public static ANM_DAT s_HrsAnmDat_BagunnuiShigokiLeft = new ANM_DAT(s_aHrsMotDat_BagunnuiShigokiLeft, 2, 3);

	public static ANM_DAT s_HrsAnmDat_HidariYoreShoMigiHiki = new ANM_DAT(s_aHrsMotDat_HidariYoreShoMigiHiki, 2, 3);

	public static ANM_DAT s_HrsAnmDat_HidariYoreDaiMigiHiki = new ANM_DAT(s_aHrsMotDat_HidariYoreDaiMigiHiki, 2, 3);

	public static ANM_DAT s_HrsAnmDat_MigiYoreShoHidariHiki = new ANM_DAT(s_aHrsMotDat_MigiYoreShoHidariHiki, 2, 3);

	public static ANM_DAT s_HrsAnmDat_MigiYoreDaiHidariHiki = new ANM_DAT(s_aHrsMotDat_MigiYoreDaiHidariHiki, 2, 3);

	/// <summary>
	/// The size 25 must match the initializer count, or compilation fails. Shigoki, PushShigoki and
	/// the two Bagunnui wrappers sit at 11 to 14, ahead of MigiHiki. As a result, s_apHrsAnmDat[15]
	/// is MigiHiki even though its array is declared before Shigoki's. HidariHiki is at 18, and the
	/// four Yore/Hiki pairs are at 21 to 24.
	/// </summary>
	public static ANM_DAT[] s_apHrsAnmDat = new ANM_DAT[25]
	{
		s_HrsAnmDat_NormalRide,
		s_HrsAnmDat_KakariSho,
		s_HrsAnmDat_KakariDai,
		s_HrsAnmDat_YoreMigiSho,
		s_HrsAnmDat_YoreHidariSho,
		s_HrsAnmDat_YoreMigiDai,
		s_HrsAnmDat_YoreHidariDai,
		s_HrsAnmDat_OsaeSho,
		s_HrsAnmDat_KakariShoOsae,
		s_HrsAnmDat_OsaeDai,
		s_HrsAnmDat_KakariDaiOsae,
		s_HrsAnmDat_Shigoki,
		s_HrsAnmDat_PushShigoki,
		s_HrsAnmDat_BagunnuiShigokiRight,
		s_HrsAnmDat_BagunnuiShigokiLeft,
		s_HrsAnmDat_MigiHiki,
		s_HrsAnmDat_MigiHikiOsaeSho,
		s_HrsAnmDat_MigiHikiOsaeDai,
		s_HrsAnmDat_HidariHiki,
		s_HrsAnmDat_HidariHikiOsaeSho,
		s_HrsAnmDat_HidariHikiOsaeDai,
		s_HrsAnmDat_HidariYoreShoMigiHiki,
		s_HrsAnmDat_HidariYoreDaiMigiHiki,
		s_HrsAnmDat_MigiYoreShoHidariHiki,
		s_HrsAnmDat_MigiYoreDaiHidariHiki
	};
}
