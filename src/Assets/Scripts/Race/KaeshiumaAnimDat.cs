/*
 * Static lookup tables for kaeshiuma animations, read by CKaeshiumaAnmCtrl. Seven condition groups
 * appear in the same order in kaeshiuma_uma_base and kaeshiuma_jky_base. In each group, rows of
 * horse values and a matching jockey value are closed by -1. These values index kaeshiuma_uma_anm
 * and kaeshiuma_jky_anm, which turn them into the motion numbers handed to the race data.
 */
using UnityEngine;

class KaeshiumaAnimDat
{
	//----------------------------
	//　返し馬アニメーション番号
	//----------------------------
	public const int   		KAESHIUMA_UMA_BODY01			=0;
	public const int   		KAESHIUMA_UMA_BODY02			=1;
	public const int   		KAESHIUMA_UMA_BODY03			=2;
	public const int   		KAESHIUMA_UMA_BODY04			=3;
	public const int   		KAESHIUMA_UMA_BODY05			=4;
	public const int   		KAESHIUMA_UMA_BODY06			=5;
	public const int   		KAESHIUMA_UMA_BODY07			=6;
	public const int   		KAESHIUMA_UMA_MANE01			=7;	
	public const int   		KAESHIUMA_UMA_MANE02			=8;	
	public const int   		KAESHIUMA_UMA_MANE03			=9;	
	public const int   		KAESHIUMA_UMA_MANE04			=10;
	public const int   		KAESHIUMA_UMA_MANE05			=11;
	public const int   		KAESHIUMA_UMA_MANE06			=12;
	public const int   		KAESHIUMA_UMA_MANE07			=13;
	public const int   		KAESHIUMA_UMA_TAIL01			=14;
	public const int   		KAESHIUMA_UMA_TAIL02			=15;
	public const int   		KAESHIUMA_UMA_TAIL03			=16;
	public const int   		KAESHIUMA_UMA_TAIL04			=17;
	public const int   		KAESHIUMA_UMA_TAIL05			=18;
	public const int   		KAESHIUMA_UMA_TAIL06			=19;
	public const int   		KAESHIUMA_UMA_TAIL07			=20;
	public const int   		KAESHIUMA_UMA_NECK01			=21;
	public const int		KAESHIUMA_UMA_ANM_MAX			=22;

	//----------------------------
	//　返し馬ジョッキーアニメーション番号
	//----------------------------
	public const int   		KAESHIUMA_JKY_RIDE01			=0;
	public const int   		KAESHIUMA_JKY_RIDE02			=1;
	public const int   		KAESHIUMA_JKY_RIDE03			=2;
	public const int   		KAESHIUMA_JKY_RIDE04			=3;
	public const int   		KAESHIUMA_JKY_RIDE05			=4;
	public const int   		KAESHIUMA_JKY_RIDE06			=5;
	public const int   		KAESHIUMA_JKY_RIDE07			=6;
	public const int   		KAESHIUMA_JKY_GUTS01			=7;
	public const int   		KAESHIUMA_JKY_GUTS02			=8;
	public const int   		KAESHIUMA_JKY_GUTS03			=9;
	public const int		KAESHIUMA_JKY_ANM_MAX			=10;

	//----------------------------
	//　返し馬アニメーション対応
	//----------------------------
	//--馬アニメーション
	public static int[] kaeshiuma_uma_anm = {
											16,			//KAESHIUMA_UMA_BODY01	 	=0;
											17,			//KAESHIUMA_UMA_BODY02		=1;
											18,			//KAESHIUMA_UMA_BODY03		=2;
											19,			//KAESHIUMA_UMA_BODY04		=3;
											20,			//KAESHIUMA_UMA_BODY05		=4;
											21,			//KAESHIUMA_UMA_BODY06		=5;
											22,			//KAESHIUMA_UMA_BODY07		=6;
											-1,			//KAESHIUMA_UMA_MANE01		=7;	
											-1,			//KAESHIUMA_UMA_MANE02		=8;	
											-1,			//KAESHIUMA_UMA_MANE03		=9;	
											-1,			//KAESHIUMA_UMA_MANE04		=10;
											-1,			//KAESHIUMA_UMA_MANE05		=11;
											-1,			//KAESHIUMA_UMA_MANE06		=12;
											-1,			//KAESHIUMA_UMA_MANE07		=13;
											9,			//KAESHIUMA_UMA_TAIL01		=14;
											10,			//KAESHIUMA_UMA_TAIL02		=15;
											11,			//KAESHIUMA_UMA_TAIL03		=16;
											12,			//KAESHIUMA_UMA_TAIL04		=17;
											13,			//KAESHIUMA_UMA_TAIL05		=18;
											14,			//KAESHIUMA_UMA_TAIL06		=19;
											15,			//KAESHIUMA_UMA_TAIL07		=20;
											23,			//KAESHIUMA_UMA_NECK01		=21;
	};

	/// <summary>
	/// Each group holds one row of four KAESHIUMA_UMA_* values followed by the all -1 row that ends
	/// the list; only the first column is checked for the end.
	/// </summary>
	private static int[][] kaeshiuma_uma_base_genkinashi = {
									new int [] {	KAESHIUMA_UMA_BODY02,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL02,	KAESHIUMA_UMA_MANE02},
									new int [] {	-1,	-1,	-1,	-1}
	};

	private static int[][] kaeshiuma_uma_base_yaya_genkinashi = {
									new int [] {	KAESHIUMA_UMA_BODY02,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL02,	KAESHIUMA_UMA_MANE02},
									new int [] {	-1,	-1,	-1,	-1}
	};

	private static int[][] kaeshiuma_uma_base_futsuu = {
									new int [] {	KAESHIUMA_UMA_BODY01,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL01,	KAESHIUMA_UMA_MANE01},
									new int [] {	-1,	-1,	-1,	-1}
	};

	private static int[][] kaeshiuma_uma_base_yaya_kiainori = {
									new int [] {	KAESHIUMA_UMA_BODY01,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL01,	KAESHIUMA_UMA_MANE01},
									new int [] {	-1,	-1,	-1,	-1}
	};

	private static int[][] kaeshiuma_uma_base_kiainori = {
									new int [] {	KAESHIUMA_UMA_BODY03,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL03,	KAESHIUMA_UMA_MANE03},
									new int [] {	-1,	-1,	-1,	-1}
	};

	private static int[][] kaeshiuma_uma_base_yaya_irekomi = {
									new int [] {	KAESHIUMA_UMA_BODY05,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL05,	KAESHIUMA_UMA_MANE05},
									new int [] {	-1,	-1,	-1,	-1}
	};

	private static int[][] kaeshiuma_uma_base_irekomi = {
									new int [] {	KAESHIUMA_UMA_BODY04,	KAESHIUMA_UMA_NECK01,	KAESHIUMA_UMA_TAIL04,	KAESHIUMA_UMA_MANE04},
									new int [] {	-1,	-1,	-1,	-1}
	};

	/// <summary>
	/// Indexed by the random state 0 to 6 in CKaeshiumaAnmCtrl. A new group has to sit at the same
	/// position in kaeshiuma_jky_base, and it is reached only if that random range covers its
	/// index.
	/// </summary>
	public static int[][][] kaeshiuma_uma_base = {
									kaeshiuma_uma_base_genkinashi,
									kaeshiuma_uma_base_yaya_genkinashi,
									kaeshiuma_uma_base_futsuu,
									kaeshiuma_uma_base_yaya_kiainori,
									kaeshiuma_uma_base_kiainori,
									kaeshiuma_uma_base_yaya_irekomi,
									kaeshiuma_uma_base_irekomi
	};

	//--騎手アニメーション
	public static int[] kaeshiuma_jky_anm  = {
											40, //anm_rtrns_ride			//KAESHIUMA_JKY_RIDE01		=0;
											73, //anm_rtrns_ride_02		//KAESHIUMA_JKY_RIDE02		=1;
											74, //anm_rtrns_ride_03		//KAESHIUMA_JKY_RIDE03		=2;
											75, //anm_rtrns_ride_04		//KAESHIUMA_JKY_RIDE04		=3;
											76, //anm_rtrns_ride_05		//KAESHIUMA_JKY_RIDE05		=4;
											77, //anm_rtrns_ride_06		//KAESHIUMA_JKY_RIDE06		=5;
											78, //anm_rtrns_ride_07		//KAESHIUMA_JKY_RIDE07		=6;
	};

	/// <summary>
	/// One jockey value per horse row, followed by -1; the row index chosen from the horse table is
	/// reused here.
	/// </summary>
	private static int[] kaeshiuma_jky_base_genkinashi = {
									KAESHIUMA_JKY_RIDE02,
									-1
	};

	private static int[] kaeshiuma_jky_base_yaya_genkinashi = {
									KAESHIUMA_JKY_RIDE02,
									-1
	};

	private static int[] kaeshiuma_jky_base_futsuu = {
									KAESHIUMA_JKY_RIDE01,
									-1
	};

	private static int[] kaeshiuma_jky_base_yaya_kiainori = {
									KAESHIUMA_JKY_RIDE01,
									-1,
	};

	private static int[] kaeshiuma_jky_base_kiainori = {
									KAESHIUMA_JKY_RIDE03,
									-1,
	};

	private static int[] kaeshiuma_jky_base_yaya_irekomi = {
									KAESHIUMA_JKY_RIDE05,
									-1,
	};

	private static int[] kaeshiuma_jky_base_irekomi = {
									KAESHIUMA_JKY_RIDE04,
									-1,
	};

	/// <summary>
	/// Same group order as kaeshiuma_uma_base, indexed by the same state.
	/// </summary>
	public static int[][] kaeshiuma_jky_base = {
									kaeshiuma_jky_base_genkinashi,
									kaeshiuma_jky_base_yaya_genkinashi,
									kaeshiuma_jky_base_futsuu,
									kaeshiuma_jky_base_yaya_kiainori,
									kaeshiuma_jky_base_kiainori,
									kaeshiuma_jky_base_yaya_irekomi,
									kaeshiuma_jky_base_irekomi
	};
}
