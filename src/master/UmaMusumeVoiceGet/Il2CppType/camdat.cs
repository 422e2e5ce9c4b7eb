/*
 * Holds fixed camera scripts as static data, with no logic of its own. Each CAM_DAT array is a
 * short run of steps built by CAM_DAT factory calls and closed by a C_DAT_END entry. Each
 * CAM_CONTE array chains scripts through CAM_CALL entries, and the CAM_CALL numbers match
 * positions in camdat_table, so a script is reached by its position, not its name. camconte_table
 * collects the contes in an order of its own. Every field is built by a static initializer, and
 * these run top to bottom, so the two tables must stay below the arrays they list.
 */
using UnityEngine;

internal partial class camdat
{
	/// <summary>
	/// Entry 0 of camdat_table, reached by CAM_CALL(0) in camconte_middle_jky. C_PRJ_EQL and
	/// C_DAT_END both carry 60; camdat_middle_start repeats every value with 90 in those two
	/// places.
	/// </summary>
	public static CAM_DAT[] camdat_middle_jky = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.7f, -4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.6f, 2.3f),
		CAM_DAT.C_PRJ_EQL(-1f, 600f, 60),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 1, called by camconte_low_jky. It has the same shape as entry 0 but uses C_PRJ_DEC;
	/// camdat_low_start matches it except for a C_MOV_DEC z of 0.1 in place of 0.5 and 90 in place
	/// of 60.
	/// </summary>
	public static CAM_DAT[] camdat_low_jky = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 1.5f, 0.5f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 2.5f, 10f),
		CAM_DAT.C_PRJ_DEC(-1f, 800f, 60),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 2, called by camconte_far_jky; camdat_far_start differs only in carrying 90 where this
	/// carries 60.
	/// </summary>
	public static CAM_DAT[] camdat_far_jky = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 7.8f, -12.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 0.6f, 2.3f),
		CAM_DAT.C_PRJ_DEC(-1f, 600f, 60),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 3, called by camconte_middle_start after its CAM_CLEAR; the numbers are those of entry
	/// 0 with 90 in place of 60.
	/// </summary>
	public static CAM_DAT[] camdat_middle_start = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.7f, -4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.6f, 2.3f),
		CAM_DAT.C_PRJ_EQL(-1f, 600f, 90),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 4, called by camconte_low_start.
	/// </summary>
	public static CAM_DAT[] camdat_low_start = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 1.5f, 0.1f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 2.5f, 10f),
		CAM_DAT.C_PRJ_DEC(-1f, 800f, 90),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 5, called by camconte_far_start; the camera point (0, 7.8, -12.4) is the same as in
	/// entry 2.
	/// </summary>
	public static CAM_DAT[] camdat_far_start = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 7.8f, -12.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 0.6f, 2.3f),
		CAM_DAT.C_PRJ_DEC(-1f, 600f, 90),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 6, called by camconte_jky_sikake. That conte sits at position 11 of camconte_table, so
	/// the two tables do not share an order.
	/// </summary>
	public static CAM_DAT[] camdat_jky_sikake = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.6f, -4.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.7f, 2.3f),
		CAM_DAT.C_PRJ_EQL(-1f, 520f, 80),
		CAM_DAT.C_DAT_END(80)
	};

	/// <summary>
	/// Entry 7, called by camconte_jky_sikake_rfunsya, which is position 12 of camconte_table. The
	/// 120 in C_PRJ_EQL equals the C_DAT_END value.
	/// </summary>
	public static CAM_DAT[] camdat_jky_sikake_rfunsya = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.1f, -4.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.7f, 3.5f),
		CAM_DAT.C_PRJ_EQL(-1f, 640f, 120),
		CAM_DAT.C_DAT_END(120)
	};

	/// <summary>
	/// Entry 8, the first of the two scripts camconte_jky_rev runs. Its C_BLR_EQL goes from 20 to
	/// 88 with 60 as the last argument, while C_PRJ_EQL and C_DAT_END carry 120.
	/// </summary>
	public static CAM_DAT[] camdat_jky_rev = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 1.8f, -3.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.5f, 1.3f),
		CAM_DAT.C_BLR_EQL(20f, 88f, 60),
		CAM_DAT.C_PRJ_EQL(-1f, 500f, 120),
		CAM_DAT.C_DAT_END(120)
	};

	/// <summary>
	/// Entry 9, run second by camconte_jky_rev. Its C_BLR_EQL starts at 88, where entry 8's
	/// C_BLR_EQL ends, and ends at 52, where entries 10 and 11 start. The values are separate
	/// literals, so changing one end does not move the others.
	/// </summary>
	public static CAM_DAT[] camdat_blr_stop = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 1.8f, -3.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.5f, 1.3f),
		CAM_DAT.C_BLR_EQL(88f, 52f, 60),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 10, the only script of camconte_rev_blr_stop. C_BLR_EQL goes from 52 to 12; 12 is also
	/// both values in camdat_race_end and the start value of camdat_abi_blr.
	/// </summary>
	public static CAM_DAT[] camdat_revo_blr_stop = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.1f, -3.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.5f, 1.3f),
		CAM_DAT.C_PRJ_EQL(-1f, 800f, 60),
		CAM_DAT.C_BLR_EQL(52f, 12f, 60),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 11, called by camconte_revo_race_end. It has the same C_BLR_EQL pair as entry 10 but
	/// carries 180 throughout, has a farther C_MOV_DEC point and has no C_PRJ step.
	/// </summary>
	public static CAM_DAT[] camdat_revo_race_end = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.8f, -6.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.5f, 1.3f),
		CAM_DAT.C_BLR_EQL(52f, 12f, 180),
		CAM_DAT.C_DAT_END(180)
	};

	/// <summary>
	/// Entry 12, called by camconte_race_end; its C_BLR_EQL holds 12 at both ends with 180.
	/// </summary>
	public static CAM_DAT[] camdat_race_end = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.6f, -5.4f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1.5f, 1.3f),
		CAM_DAT.C_BLR_EQL(12f, 12f, 180),
		CAM_DAT.C_DAT_END(180)
	};

	/// <summary>
	/// Entry 13, the first half of camconte_abi_blr. It has only a C_BLR_EQL step, carrying 30,
	/// while its C_DAT_END carries 0, and it has no MOV or PRJ step.
	/// </summary>
	public static CAM_DAT[] camdat_abi_blr = new CAM_DAT[]
	{
		CAM_DAT.C_BLR_EQL(12f, 68.4f, 30),
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 14, the second half of camconte_abi_blr. It reverses entry 13, running C_BLR_EQL from
	/// 68.4 back to 12.
	/// </summary>
	public static CAM_DAT[] camdat_abi_blr_stop = new CAM_DAT[]
	{
		CAM_DAT.C_BLR_EQL(68.4f, 12f, 30),
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 15, the last filled slot before the nulls at 16 to 66; called by camconte_race_back.
	/// It opens with C_SET_VAL and T_SET_VAL rather than the MOV steps of the entries above, and
	/// C_PRJ_EQL holds 950 with 40.
	/// </summary>
	public static CAM_DAT[] camdat_race_back = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 0, 0.3f, 1.7f, 2.3f),
		CAM_DAT.T_SET_VAL(0, 0, 0.2f, 1f, -10f),
		CAM_DAT.C_PRJ_EQL(950f, 950f, 40),
		CAM_DAT.C_DAT_END(40)
	};

	/// <summary>
	/// Entry 67, the first of the three scripts camconte_title calls in order 67, 68, 69. C_PRJ_EQL
	/// carries 40 but C_DAT_END only 5.
	/// </summary>
	public static CAM_DAT[] camdat_race_title1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(1, 0, 0.6f, 10f, 10f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 0.3f, 1f),
		CAM_DAT.C_PRJ_EQL(800f, 800f, 40),
		CAM_DAT.C_DAT_END(5)
	};

	/// <summary>
	/// Entry 68. Its SET steps repeat entry 67's. Its C_MOV_EQL target (-3.141592, 6, 2.3) is the
	/// point camdat_title_g1_1 starts from with C_SET_VAL. It has no C_PRJ step and ends with 360.
	/// </summary>
	public static CAM_DAT[] camdat_race_title2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(1, 0, 0.6f, 10f, 10f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 0.3f, 1f),
		CAM_DAT.C_MOV_EQL(1, 0, -3.141592f, 6f, 2.3f),
		CAM_DAT.T_MOV_EQL(0, 0, 0f, 1.3f, 1f),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 69, the last of camconte_title. Its C_MOV_EQL and T_MOV_EQL points reappear as the DEC
	/// move points of camdat_title_g1_1.
	/// </summary>
	public static CAM_DAT[] camdat_race_title3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 0, 0f, 2.2f, -3.1f),
		CAM_DAT.T_MOV_EQL(0, 0, 0f, 1f, 3f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 70, the single script of camconte_title_g1. Its SET values equal entry 68's MOV
	/// targets and its DEC move points equal entry 69's. It ends with 30, where entry 69 ends with
	/// 60.
	/// </summary>
	public static CAM_DAT[] camdat_title_g1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(1, 0, -3.141592f, 6f, 2.3f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 1.3f, 1f),
		CAM_DAT.C_MOV_DEC(0, 0, 0f, 2.2f, -3.1f),
		CAM_DAT.T_MOV_DEC(0, 0, 0f, 1f, 3f),
		CAM_DAT.C_PRJ_EQL(800f, 800f, 40),
		CAM_DAT.C_DAT_END(30)
	};

	/// <summary>
	/// Entry 71, called by camconte_gate. C_PRJ_EQL carries 40 and C_DAT_END carries 50.
	/// </summary>
	public static CAM_DAT[] camdat_gate = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 0, 0f, 2f, -2.1f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 1f, 2f),
		CAM_DAT.C_PRJ_EQL(800f, 800f, 40),
		CAM_DAT.C_DAT_END(50)
	};

	/// <summary>
	/// Entry 72, called by camconte_kaeshiuma01. The five kaeshiuma arrays differ only in the
	/// C_SET_VAL height and z, here 2 and 3. Each uses 10 as the second int and 1 in both C_PRJ_EQL
	/// and C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_kaeshiuma01 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, -6f, 2f, 3f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0.7f, 0f),
		CAM_DAT.C_PRJ_EQL(1300f, 1300f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 73; it differs from entry 72 only in a C_SET_VAL z of 4.
	/// </summary>
	public static CAM_DAT[] camdat_kaeshiuma02 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, -6f, 2f, 4f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0.7f, 0f),
		CAM_DAT.C_PRJ_EQL(1300f, 1300f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 74; its C_SET_VAL height is 3 and z is 2.
	/// </summary>
	public static CAM_DAT[] camdat_kaeshiuma03 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, -6f, 3f, 2f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0.7f, 0f),
		CAM_DAT.C_PRJ_EQL(1300f, 1300f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 75; its C_SET_VAL height is 3 and z is -2, the lowest z of the five.
	/// </summary>
	public static CAM_DAT[] camdat_kaeshiuma04 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, -6f, 3f, -2f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0.7f, 0f),
		CAM_DAT.C_PRJ_EQL(1300f, 1300f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 76; its C_SET_VAL height is 2 and z is -1.
	/// </summary>
	public static CAM_DAT[] camdat_kaeshiuma05 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, -6f, 2f, -1f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0.7f, 0f),
		CAM_DAT.C_PRJ_EQL(1300f, 1300f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 77, called by camconte_goal_replay1 after CAM_CLEAR. It holds only a T_SET_VAL and a
	/// C_PAN_VAL, both with 1 as the second int, and ends with 1.
	/// </summary>
	public static CAM_DAT[] camdat_goal_replay1 = new CAM_DAT[]
	{
		CAM_DAT.T_SET_VAL(0, 1, 0f, 1.6f, 1f),
		CAM_DAT.C_PAN_VAL(2, 1, 0f, 3.5f, 8f),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 78, called by camconte_patrol, which opens with CAM_EFF_CLEAR instead of CAM_CLEAR.
	/// Its T_SET_VAL point is all zeros and C_PRJ_EQL holds 874 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_patrol = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, 0f, 7.1f, 22.5f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0f, 0f),
		CAM_DAT.C_PRJ_EQL(874f, 874f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 79, called by camconte_patrol_side. The 22.5 that sits in entry 78's z slot sits here
	/// in the x slot, at the same height of 7.1.
	/// </summary>
	public static CAM_DAT[] camdat_patrol_side = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, 22.5f, 7.1f, -1.5f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 0f, -1.5f),
		CAM_DAT.C_PRJ_EQL(874f, 874f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 80, called by camconte_goalshot. Both SET steps use 2 and 3 as their ints; C_PRJ_EQL
	/// carries 1 but C_DAT_END carries 500.
	/// </summary>
	public static CAM_DAT[] camdat_goalshot = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 3, 20f, 2.5f, 0f),
		CAM_DAT.T_SET_VAL(2, 3, 0f, 1f, 0f),
		CAM_DAT.C_PRJ_EQL(1050f, 1050f, 1),
		CAM_DAT.C_DAT_END(500)
	};

	/// <summary>
	/// Entry 81, the first script of camconte_win_disp. T_SET_VAL comes before C_SET_VAL here, the
	/// reverse of most arrays, and there is no T_MOV step. C_PRJ_EQL goes from 780 to 700 with 180,
	/// the same as C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_win_disp_1 = new CAM_DAT[]
	{
		CAM_DAT.T_SET_VAL(0, 0, 0f, 1.3f, 0.4f),
		CAM_DAT.C_SET_VAL(0, 0, -3.2f, 1.1f, -1f),
		CAM_DAT.C_MOV_EQL(0, 0, -2f, 1.6f, 1.5f),
		CAM_DAT.C_PRJ_EQL(780f, 700f, 180),
		CAM_DAT.C_DAT_END(180)
	};

	/// <summary>
	/// Entry 82, the second script of camconte_win_disp. C_PRJ_EQL reverses entry 81's pair to 700
	/// then 780 and carries 600 like C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_win_disp_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 0, 3.5f, 2.3f, 2f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 0.9f, 1.2f),
		CAM_DAT.C_MOV_EQL(0, 0, -4f, 1.2f, 3.2f),
		CAM_DAT.T_MOV_EQL(0, 0, 0f, 1.5f, -0.6f),
		CAM_DAT.C_PRJ_EQL(700f, 780f, 600),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 83, called by camconte_lose_disp. It has the layout of entry 81 (T_SET_VAL first, no
	/// target move) and carries 420 in C_PRJ_EQL and C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_lose_disp = new CAM_DAT[]
	{
		CAM_DAT.T_SET_VAL(0, 0, -0.4f, 1.3f, 0f),
		CAM_DAT.C_SET_VAL(0, 0, 5.2f, 1.1f, 1f),
		CAM_DAT.C_MOV_EQL(0, 0, 4f, 1.6f, -1.5f),
		CAM_DAT.C_PRJ_EQL(780f, 700f, 420),
		CAM_DAT.C_DAT_END(420)
	};

	/// <summary>
	/// Entry 84, the first of the three scripts camconte_race_result runs. Every step uses 2 as its
	/// second int, as do the per-course result arrays below, and the array ends with 3600.
	/// </summary>
	public static CAM_DAT[] camdat_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 2, 0f, 20f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 30f, 18f, 10f),
		CAM_DAT.C_MOV_EQL(0, 2, 0f, 30f, 2f),
		CAM_DAT.T_MOV_EQL(0, 2, 30f, 18f, 10f),
		CAM_DAT.C_DAT_END(3600)
	};

	/// <summary>
	/// Entry 85; every value equals entry 84, but it is a separate array, so an edit to one leaves
	/// the other unchanged.
	/// </summary>
	public static CAM_DAT[] camdat_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 2, 0f, 20f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 30f, 18f, 10f),
		CAM_DAT.C_MOV_EQL(0, 2, 0f, 30f, 2f),
		CAM_DAT.T_MOV_EQL(0, 2, 30f, 18f, 10f),
		CAM_DAT.C_DAT_END(3600)
	};

	/// <summary>
	/// Entry 86, identical in value to entries 84 and 85.
	/// </summary>
	public static CAM_DAT[] camdat_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 2, 0f, 20f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 30f, 18f, 10f),
		CAM_DAT.C_MOV_EQL(0, 2, 0f, 30f, 2f),
		CAM_DAT.T_MOV_EQL(0, 2, 30f, 18f, 10f),
		CAM_DAT.C_DAT_END(3600)
	};

	/// <summary>
	/// Entry 87, the first of four scripts camconte_result_tokyo calls as 87 to 90. C_PRJ_EQL comes
	/// first, as in most per-course result arrays; here it goes from 770 to 1000 with 760, against
	/// 700 at C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_tok_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 1000f, 760),
		CAM_DAT.C_SET_VAL(0, 2, -427.2f, 42f, -664.5f),
		CAM_DAT.T_SET_VAL(0, 2, -217f, 14.3f, -484.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -475.4f, 39f, -559.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -217f, 29f, -357.9f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 88. The same values appear in camdat_ura_result_2, camdat_asa_result_2,
	/// camdat_moo_result_2 and camdat_ord_result_2 as separate literals, so a change here does not
	/// carry over to them.
	/// </summary>
	public static CAM_DAT[] camdat_tok_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.8f, 0.2f, -4.3f),
		CAM_DAT.T_SET_VAL(0, 2, 6.2f, 1.6f, -2.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 11.4f, 2.6f, 5.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 5.8f, 2.8f, 3.3f),
		CAM_DAT.C_DAT_END(430)
	};

	/// <summary>
	/// Entry 89. camdat_moo_result_3 starts from the same C_SET_VAL point (-120.9, 17.3, -90) and
	/// shares the C_MOV_EQL z of 60.8, but its other values differ.
	/// </summary>
	public static CAM_DAT[] camdat_tok_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -120.9f, 17.3f, -90f),
		CAM_DAT.T_SET_VAL(0, 2, -116f, 18f, -93.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -85.8f, 17.3f, 60.8f),
		CAM_DAT.T_MOV_EQL(0, 2, -80.9f, 18f, 57.4f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 90, the last of the tokyo set. Every step uses 2 and 2 as its ints. x and height stay
	/// at 20 and 5, the target z stays 0, and only the camera z changes, from 1245 to 1370.
	/// </summary>
	public static CAM_DAT[] camdat_tok_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 20f, 5f, 1245f),
		CAM_DAT.T_SET_VAL(2, 2, 20f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 20f, 5f, 1370f),
		CAM_DAT.T_MOV_EQL(2, 2, 20f, 5f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 91, the first of camconte_result_nakayama's four calls, 91 to 94.
	/// </summary>
	public static CAM_DAT[] camdat_nak_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(870f, 870f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -212.5f, 31.8f, 96.4f),
		CAM_DAT.T_SET_VAL(0, 2, 89.8f, 7.4f, 96.2f),
		CAM_DAT.C_MOV_EQL(0, 2, -213.1f, 31.8f, 217.9f),
		CAM_DAT.T_MOV_EQL(0, 2, 89.8f, 7.4f, 188.9f),
		CAM_DAT.C_DAT_END(1020)
	};

	/// <summary>
	/// Entry 92, run second by the nakayama conte. C_PRJ_EQL holds 768 with 1, while C_DAT_END
	/// carries 590.
	/// </summary>
	public static CAM_DAT[] camdat_nak_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -18.4f, 5f, -9.6f),
		CAM_DAT.T_SET_VAL(0, 2, -23.2f, 4.4f, -6.1f),
		CAM_DAT.C_MOV_EQL(0, 2, 7.2f, 3.8f, -5.5f),
		CAM_DAT.T_MOV_EQL(0, 2, 1.8f, 3.3f, -3.1f),
		CAM_DAT.C_DAT_END(590)
	};

	/// <summary>
	/// Entry 93. C_SET_VAL and C_MOV_EQL share x and z (23.4, 289.1) and differ only in height, 0.3
	/// against 12.
	/// </summary>
	public static CAM_DAT[] camdat_nak_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 23.4f, 0.3f, 289.1f),
		CAM_DAT.T_SET_VAL(0, 2, 25.8f, 1f, 283.7f),
		CAM_DAT.C_MOV_EQL(0, 2, 23.4f, 12f, 289.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 25.6f, 12.3f, 283.6f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 94, the last of the nakayama set. It follows the all-2 pattern of entry 90, with the
	/// camera z going from 1300 to 1320.
	/// </summary>
	public static CAM_DAT[] camdat_nak_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 10f, 5f, 1300f),
		CAM_DAT.T_SET_VAL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 1320f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 95, the first of camconte_result_hanshin's five calls, 95 to 99.
	/// camdat_shinhan_result_1 to _5 at 269 to 273 repeat entries 95 to 99 value for value as
	/// separate arrays.
	/// </summary>
	public static CAM_DAT[] camdat_han_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(690f, 690f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -320.7f, 18.5f, -88.1f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 3.5f, 81.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -355.4f, 21.6f, -19.2f),
		CAM_DAT.T_MOV_EQL(0, 2, 0f, 3.5f, 81.3f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 96. Its C_MOV_DEC and T_MOV_DEC points are exactly the EQL points of entry 97, which
	/// the conte calls next.
	/// </summary>
	public static CAM_DAT[] camdat_han_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(670f, 670f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -8.6f, 9.3f, -8.5f),
		CAM_DAT.T_SET_VAL(0, 2, -5.7f, 9.7f, -6.3f),
		CAM_DAT.C_MOV_DEC(0, 2, -8.6f, 2.2f, -8.5f),
		CAM_DAT.T_MOV_DEC(0, 2, -5.7f, 2.7f, -6.3f),
		CAM_DAT.C_DAT_END(710)
	};

	/// <summary>
	/// Entry 97: only the move pair copied from entry 96's end points, closed with 60 and with no
	/// PRJ step.
	/// </summary>
	public static CAM_DAT[] camdat_han_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -8.6f, 2.2f, -8.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -5.7f, 2.7f, -6.3f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 98; it ends with 1100, the largest end value of the hanshin set.
	/// </summary>
	public static CAM_DAT[] camdat_han_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -33.5f, 16.7f, 126.5f),
		CAM_DAT.T_SET_VAL(0, 2, -37.4f, 15.9f, 131.1f),
		CAM_DAT.C_MOV_EQL(0, 2, -39.7f, 15.2f, 91.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -43.5f, 14.4f, 96.2f),
		CAM_DAT.C_DAT_END(1100)
	};

	/// <summary>
	/// Entry 99, the last of the hanshin set. The camera z goes from 1130 to 1250 while x, height
	/// and the target stay fixed.
	/// </summary>
	public static CAM_DAT[] camdat_han_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 10f, 5f, 1130f),
		CAM_DAT.T_SET_VAL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 1250f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 100, the first of camconte_result_kyoto's calls, 100 to 104. camdat_mei_result_1 to _5
	/// at 278 to 282 copy these five arrays value for value.
	/// </summary>
	public static CAM_DAT[] camdat_kyo_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -124.8f, 21.4f, -267.7f),
		CAM_DAT.T_SET_VAL(0, 2, -119.1f, 20.9f, -262.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -124.8f, 21f, -269.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -124f, 21.2f, -263.6f),
		CAM_DAT.C_DAT_END(840)
	};

	/// <summary>
	/// Entry 101; its DEC move points are repeated in entry 102.
	/// </summary>
	public static CAM_DAT[] camdat_kyo_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(870f, 870f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -18f, 2.7f, 2.7f),
		CAM_DAT.T_SET_VAL(0, 2, -23.6f, 2.8f, 0.6f),
		CAM_DAT.C_MOV_DEC(0, 2, 8.1f, 2.7f, 3.4f),
		CAM_DAT.T_MOV_DEC(0, 2, 2.4f, 2.5f, 1.9f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 102. It repeats entry 101's end points but keeps the DEC steps, where the matching
	/// follow-up arrays of most other courses switch to EQL.
	/// </summary>
	public static CAM_DAT[] camdat_kyo_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 2, 8.1f, 2.7f, 3.4f),
		CAM_DAT.T_MOV_DEC(0, 2, 2.4f, 2.5f, 1.9f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 103. The camera-to-target offset is (5, -0.5, -3.1) at both start and end, because
	/// camera and target each shift by +61.7 in x and +100.6 in z.
	/// </summary>
	public static CAM_DAT[] camdat_kyo_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -227.1f, 21.8f, 89.7f),
		CAM_DAT.T_SET_VAL(0, 2, -222.1f, 21.3f, 86.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -165.4f, 21.8f, 190.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -160.4f, 21.3f, 187.2f),
		CAM_DAT.C_DAT_END(840)
	};

	/// <summary>
	/// Entry 104, the last of the kyoto set. T_SET_VAL starts the target at x -130 and T_MOV_EQL
	/// ends it at 10, a change of 140, while the target z stays 0.
	/// </summary>
	public static CAM_DAT[] camdat_kyo_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 20f, 5f, 1100f),
		CAM_DAT.T_SET_VAL(2, 2, -130f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 1220f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 105. camdat_table lists this same field again at 274. camconte_result_chukyo calls 105
	/// to 108 and camconte_result_shinchukyo calls 274 to 277, so both contes reach this one array
	/// and an edit here changes both.
	/// </summary>
	public static CAM_DAT[] camdat_chu_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -70.3f, 6.4f, 222f),
		CAM_DAT.T_SET_VAL(0, 2, -64.4f, 6.8f, 220.5f),
		CAM_DAT.C_MOV_DEC(0, 2, -70.3f, 6.4f, 222f),
		CAM_DAT.T_MOV_DEC(0, 2, -66.3f, 6.8f, 217f),
		CAM_DAT.C_DAT_END(690)
	};

	/// <summary>
	/// Entries 106 and 276. C_PRJ_EQL goes from 750 to 690 with 690, equal to the C_DAT_END value.
	/// </summary>
	public static CAM_DAT[] camdat_chu_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(750f, 690f, 690),
		CAM_DAT.C_SET_VAL(0, 2, 7.4f, 17.3f, 7.7f),
		CAM_DAT.T_SET_VAL(0, 2, 3.2f, 16.2f, 3.5f),
		CAM_DAT.C_MOV_DEC(0, 2, 7.4f, 2f, 7.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 3.2f, 2.1f, 3.5f),
		CAM_DAT.C_DAT_END(690)
	};

	/// <summary>
	/// Entries 107 and 276: entry 106's end points as EQL steps, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_chu_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 7.4f, 2f, 7.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 3.2f, 2.1f, 3.5f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entries 108 and 277, the last of the chukyo set, ending with 860.
	/// </summary>
	public static CAM_DAT[] camdat_chu_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(690f, 690f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 17.7f, 9.2f, -90.4f),
		CAM_DAT.T_SET_VAL(0, 2, 21.2f, 8.9f, -81.9f),
		CAM_DAT.C_MOV_EQL(0, 2, 12.2f, 1.2f, -163.3f),
		CAM_DAT.T_MOV_EQL(0, 2, 15.3f, 2.4f, -158.1f),
		CAM_DAT.C_DAT_END(860)
	};

	/// <summary>
	/// Entry 109, the first of camconte_result_niigata's calls, 109 to 112; C_PRJ_EQL holds 980.
	/// </summary>
	public static CAM_DAT[] camdat_nig_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(980f, 980f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -137.6f, 28.2f, -852.9f),
		CAM_DAT.T_SET_VAL(0, 2, -104.7f, 25.8f, -827.9f),
		CAM_DAT.C_MOV_DEC(0, 2, -120.1f, 23.2f, -858.4f),
		CAM_DAT.T_MOV_DEC(0, 2, -102.4f, 22.4f, -808.7f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 110; its DEC move points repeat in entry 111.
	/// </summary>
	public static CAM_DAT[] camdat_nig_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(670f, 670f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -7.5f, 7.1f, -9.6f),
		CAM_DAT.T_SET_VAL(0, 2, -2.9f, 8.7f, -5.6f),
		CAM_DAT.C_MOV_DEC(0, 2, -7.5f, 1.1f, -9.6f),
		CAM_DAT.T_MOV_DEC(0, 2, -2.9f, 2.7f, -5.6f),
		CAM_DAT.C_DAT_END(470)
	};

	/// <summary>
	/// Entry 111, holding entry 110's end points, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_nig_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -7.5f, 1.1f, -9.6f),
		CAM_DAT.T_MOV_EQL(0, 2, -2.9f, 2.7f, -5.6f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 112, the last of the niigata set; C_PRJ_EQL holds 650 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_nig_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(650f, 650f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -21.3f, 1.8f, 160.4f),
		CAM_DAT.T_SET_VAL(0, 2, -18.6f, 3f, 155.2f),
		CAM_DAT.C_MOV_EQL(0, 2, -116f, 22.8f, 231.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -112.8f, 23.2f, 226.4f),
		CAM_DAT.C_DAT_END(710)
	};

	/// <summary>
	/// Entry 113, the first of camconte_result_kokura's three calls, 113 to 115; all three use 768
	/// in C_PRJ_EQL.
	/// </summary>
	public static CAM_DAT[] camdat_kok_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -122f, 6.4f, 331.4f),
		CAM_DAT.T_SET_VAL(0, 2, -118.1f, 6.7f, 326.9f),
		CAM_DAT.C_MOV_EQL(0, 2, -173.4f, 6.4f, 275.1f),
		CAM_DAT.T_MOV_EQL(0, 2, -168.6f, 6.7f, 271.5f),
		CAM_DAT.C_DAT_END(810)
	};

	/// <summary>
	/// Entry 114. Camera and target keep their x and z and drop only in height, 12.9 to 3.5 and
	/// 12.1 to 2.8.
	/// </summary>
	public static CAM_DAT[] camdat_kok_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 8.1f, 12.9f, -2.6f),
		CAM_DAT.T_SET_VAL(0, 2, 2.6f, 12.1f, -0.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 8.1f, 3.5f, -2.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 2.6f, 2.8f, -0.3f),
		CAM_DAT.C_DAT_END(560)
	};

	/// <summary>
	/// Entry 115, the last of the kokura set, ending with 720.
	/// </summary>
	public static CAM_DAT[] camdat_kok_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 46.6f, 28.5f, 196.1f),
		CAM_DAT.T_SET_VAL(0, 2, 50.2f, 29.6f, 191.4f),
		CAM_DAT.C_MOV_EQL(0, 2, 9.6f, 3f, 286.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 12.3f, 4.1f, 281.4f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 116, the first of camconte_result_fukushima's calls, 116 to 118; it ends with 1100.
	/// </summary>
	public static CAM_DAT[] camdat_fuk_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(620f, 620f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -182.1f, 4.1f, 311.1f),
		CAM_DAT.T_SET_VAL(0, 2, -177.3f, 4.7f, 307.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -80.4f, 6.3f, 372.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -76.8f, 7.1f, 368.3f),
		CAM_DAT.C_DAT_END(1100)
	};

	/// <summary>
	/// Entry 117. The camera z crosses from 8.6 to -5.1 while x changes by only 1.1.
	/// </summary>
	public static CAM_DAT[] camdat_fuk_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(675f, 675f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 8.2f, 1.1f, 8.6f),
		CAM_DAT.T_SET_VAL(0, 2, 3.1f, 2f, 5.5f),
		CAM_DAT.C_MOV_EQL(0, 2, 7.1f, 0.9f, -5.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 1.7f, 1.9f, -3.1f),
		CAM_DAT.C_DAT_END(520)
	};

	/// <summary>
	/// Entry 118. C_PRJ_EQL goes from 500 to 480 with 300, well short of the 980 at C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_fuk_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(500f, 480f, 300),
		CAM_DAT.C_SET_VAL(0, 2, 19f, 1.1f, 136.6f),
		CAM_DAT.T_SET_VAL(0, 2, 23.7f, 3.2f, 140.1f),
		CAM_DAT.C_MOV_EQL(0, 2, 12.8f, 13.5f, 25.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 16.1f, 13.8f, 30f),
		CAM_DAT.C_DAT_END(980)
	};

	/// <summary>
	/// Entry 119, the first of camconte_result_sapporo's calls, 119 to 122; its DEC end points are
	/// copied into entry 120.
	/// </summary>
	public static CAM_DAT[] camdat_sap_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -22.9f, 20.5f, 219.7f),
		CAM_DAT.T_SET_VAL(0, 2, -26.3f, 18.5f, 215f),
		CAM_DAT.C_MOV_DEC(0, 2, -22.9f, 8.9f, 219.7f),
		CAM_DAT.T_MOV_DEC(0, 2, -26.3f, 7.5f, 215f),
		CAM_DAT.C_DAT_END(710)
	};

	/// <summary>
	/// Entry 120: entry 119's end points as EQL steps, closed with 60 and with no PRJ step of its
	/// own.
	/// </summary>
	public static CAM_DAT[] camdat_sap_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -22.9f, 8.9f, 219.7f),
		CAM_DAT.T_MOV_EQL(0, 2, -26.3f, 7.5f, 215f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 121. Camera and target keep their x and height and shift z from 78.3 to 47.3 together.
	/// </summary>
	public static CAM_DAT[] camdat_sap_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -312f, 9f, 78.3f),
		CAM_DAT.T_SET_VAL(0, 2, -149.3f, 10f, 78.3f),
		CAM_DAT.C_MOV_DEC(0, 2, -312f, 9f, 47.3f),
		CAM_DAT.T_MOV_DEC(0, 2, -149.3f, 10f, 47.3f),
		CAM_DAT.C_DAT_END(620)
	};

	/// <summary>
	/// Entry 122, the last of the sapporo set.
	/// </summary>
	public static CAM_DAT[] camdat_sap_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -33.8f, 5.4f, 317f),
		CAM_DAT.T_SET_VAL(0, 2, -28.8f, 5.5f, 313.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -85.2f, 1.3f, 390.7f),
		CAM_DAT.T_MOV_EQL(0, 2, -81.5f, 1.7f, 386.1f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 123, the first of camconte_result_hakodate's five calls, 123 to 127. Only the camera z
	/// moves, from -183 to -231.3; the target stays at (0, 20.8, -82.1).
	/// </summary>
	public static CAM_DAT[] camdat_hak_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -89.2f, 5.5f, -183f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 20.8f, -82.1f),
		CAM_DAT.C_MOV_EQL(0, 2, -89.2f, 5.5f, -231.3f),
		CAM_DAT.T_MOV_EQL(0, 2, 0f, 20.8f, -82.1f),
		CAM_DAT.C_DAT_END(860)
	};

	/// <summary>
	/// Entry 124; its DEC end points repeat in entry 125.
	/// </summary>
	public static CAM_DAT[] camdat_hak_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(750f, 750f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 9.3f, 7.6f, -2.7f),
		CAM_DAT.T_SET_VAL(0, 2, 3.8f, 7.7f, -0.5f),
		CAM_DAT.C_MOV_DEC(0, 2, 9.3f, 2.1f, -2.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 3.8f, 2.8f, -0.5f),
		CAM_DAT.C_DAT_END(460)
	};

	/// <summary>
	/// Entry 125, closing entry 124's move with 60.
	/// </summary>
	public static CAM_DAT[] camdat_hak_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 9.3f, 2.1f, -2.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 3.8f, 2.8f, -0.5f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 126; its DEC end points repeat in entry 127.
	/// </summary>
	public static CAM_DAT[] camdat_hak_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(750f, 750f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 7.2f, 16.2f, -55.4f),
		CAM_DAT.T_SET_VAL(0, 2, 11.1f, 15.4f, -50.9f),
		CAM_DAT.C_MOV_DEC(0, 2, 26.8f, 6.1f, -32.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 30.7f, 6.5f, -28.2f),
		CAM_DAT.C_DAT_END(640)
	};

	/// <summary>
	/// Entry 127, the last of the hakodate set, holding entry 126's end points with 60.
	/// </summary>
	public static CAM_DAT[] camdat_hak_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 26.8f, 6.1f, -32.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 30.7f, 6.5f, -28.2f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 128, the first of camconte_result_ohi's calls, 128 to 130; only the target z and the
	/// camera's height and z change.
	/// </summary>
	public static CAM_DAT[] camdat_ohi_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(850f, 850f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -250.7f, 34.7f, 259.5f),
		CAM_DAT.T_SET_VAL(0, 2, -29.6f, 17.9f, 128.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -250.7f, 40f, 141.6f),
		CAM_DAT.T_MOV_EQL(0, 2, -29.6f, 19.9f, 92.3f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 129, called second by the ohi conte.
	/// </summary>
	public static CAM_DAT[] camdat_ohi_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 5.5f, 6.4f, 107.5f),
		CAM_DAT.T_SET_VAL(0, 2, -0.1f, 5.9f, 109.7f),
		CAM_DAT.C_MOV_EQL(0, 2, -6.1f, 6.4f, 76.6f),
		CAM_DAT.T_MOV_EQL(0, 2, -11.8f, 5.9f, 78.8f),
		CAM_DAT.C_DAT_END(620)
	};

	/// <summary>
	/// Entry 130. Camera and target hold x and z and drop in height, from 22.8 and 21.9 to 8.9 and
	/// 8.1.
	/// </summary>
	public static CAM_DAT[] camdat_ohi_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 26f, 22.8f, 3.6f),
		CAM_DAT.T_SET_VAL(0, 2, 19.9f, 21.9f, 3.8f),
		CAM_DAT.C_MOV_EQL(0, 2, 26f, 8.9f, 3.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 19.9f, 8.1f, 3.8f),
		CAM_DAT.C_DAT_END(500)
	};

	/// <summary>
	/// Entry 131, the first of camconte_result_ohi_n's calls, 131 to 133.
	/// </summary>
	public static CAM_DAT[] camdat_noi_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(850f, 850f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -218.4f, 15.4f, 171.1f),
		CAM_DAT.T_SET_VAL(0, 2, -16.3f, 18f, 210.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -199.1f, 30.3f, 125.1f),
		CAM_DAT.T_MOV_EQL(0, 2, -16.3f, 24.4f, 68.7f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 132; camera and target each move about 20 to 40 along z at fixed heights of 4 and 4.5.
	/// </summary>
	public static CAM_DAT[] camdat_noi_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -4.2f, 4f, 160f),
		CAM_DAT.T_SET_VAL(0, 2, -10f, 4.5f, 170f),
		CAM_DAT.C_MOV_EQL(0, 2, -3.8f, 4f, 140f),
		CAM_DAT.T_MOV_EQL(0, 2, -9.6f, 4.5f, 130f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 133. The camera stays at (-19.6, 11.5, 28) and only the target moves, its x going from
	/// -16.9 to -21.9.
	/// </summary>
	public static CAM_DAT[] camdat_noi_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -19.6f, 11.5f, 28f),
		CAM_DAT.T_SET_VAL(0, 2, -16.9f, 10.6f, 33f),
		CAM_DAT.C_MOV_EQL(0, 2, -19.6f, 11.5f, 28f),
		CAM_DAT.T_MOV_EQL(0, 2, -21.9f, 10.6f, 33.2f),
		CAM_DAT.C_DAT_END(830)
	};

	/// <summary>
	/// Entry 134, the first of camconte_result_kawasaki's calls, 134 to 137.
	/// </summary>
	public static CAM_DAT[] camdat_kaw_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(630f, 630f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -150.3f, 14.2f, -344f),
		CAM_DAT.T_SET_VAL(0, 2, -119.1f, 17.3f, -309.7f),
		CAM_DAT.C_MOV_EQL(0, 2, -150.3f, 14.2f, -325.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -119.1f, 13.7f, -294.3f),
		CAM_DAT.C_DAT_END(820)
	};

	/// <summary>
	/// Entry 135; its DEC end points repeat in entry 136.
	/// </summary>
	public static CAM_DAT[] camdat_kaw_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(950f, 950f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 7.4f, 6.3f, -86.1f),
		CAM_DAT.T_SET_VAL(0, 2, 4f, 5.9f, -90.2f),
		CAM_DAT.C_MOV_DEC(0, 2, 7.4f, 1.4f, -86.1f),
		CAM_DAT.T_MOV_DEC(0, 2, 4f, 1.7f, -90.2f),
		CAM_DAT.C_DAT_END(530)
	};

	/// <summary>
	/// Entry 136, closing entry 135's move with 30 rather than the 60 most such follow-ups use.
	/// </summary>
	public static CAM_DAT[] camdat_kaw_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 7.4f, 1.4f, -86.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 4f, 1.7f, -90.2f),
		CAM_DAT.C_DAT_END(30)
	};

	/// <summary>
	/// Entry 137, the last of the kawasaki set, ending with 410.
	/// </summary>
	public static CAM_DAT[] camdat_kaw_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(690f, 690f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 9.8f, 12.1f, -165f),
		CAM_DAT.T_SET_VAL(0, 2, 12.1f, 12.4f, -159.6f),
		CAM_DAT.C_MOV_EQL(0, 2, 13f, 9.1f, -162.5f),
		CAM_DAT.T_MOV_EQL(0, 2, 15.9f, 9f, -157.2f),
		CAM_DAT.C_DAT_END(410)
	};

	/// <summary>
	/// Entry 138, the first of camconte_result_kawasaki_n's calls, 138 to 141. Camera and target
	/// rise from heights of about 4.5 and 5 to about 32 and 31, with little change in x and z.
	/// </summary>
	public static CAM_DAT[] camdat_nka_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(650f, 650f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -113.6f, 4.5f, -267.2f),
		CAM_DAT.T_SET_VAL(0, 2, -109.4f, 5f, -263.2f),
		CAM_DAT.C_MOV_EQL(0, 2, -113.3f, 32.3f, -260.1f),
		CAM_DAT.T_MOV_EQL(0, 2, -108.9f, 31.2f, -256.2f),
		CAM_DAT.C_DAT_END(830)
	};

	/// <summary>
	/// Entry 139. camdat_krj_result_2 at 240 repeats these values as its own array.
	/// </summary>
	public static CAM_DAT[] camdat_nka_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(910f, 910f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 14.5f, 15.7f, -3.7f),
		CAM_DAT.T_SET_VAL(0, 2, 9f, 15.4f, -1.6f),
		CAM_DAT.C_MOV_DEC(0, 2, 14.5f, 3.7f, -3.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 9f, 3.4f, -1.6f),
		CAM_DAT.C_DAT_END(510)
	};

	/// <summary>
	/// Entry 140: entry 139's end points as EQL steps, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_nka_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 14.5f, 3.7f, -3.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 9f, 3.4f, -1.6f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 141, the last of the kawasaki_n set.
	/// </summary>
	public static CAM_DAT[] camdat_nka_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(800f, 800f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -130.8f, 3.5f, 167.7f),
		CAM_DAT.T_SET_VAL(0, 2, -125.9f, 3.8f, 164.5f),
		CAM_DAT.C_MOV_EQL(0, 2, -150.9f, 3.5f, 129.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -145.6f, 3.8f, 126.6f),
		CAM_DAT.C_DAT_END(580)
	};

	/// <summary>
	/// Entry 142, the first of camconte_result_morioka's calls, 142 to 144.
	/// </summary>
	public static CAM_DAT[] camdat_mor_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(750f, 750f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -145.1f, 29.5f, -271.4f),
		CAM_DAT.T_SET_VAL(0, 2, -40.6f, 16.7f, -143.1f),
		CAM_DAT.C_MOV_EQL(0, 2, -67f, 23.1f, -353.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -2.6f, 16.7f, -157.9f),
		CAM_DAT.C_DAT_END(640)
	};

	/// <summary>
	/// Entry 143, called second by the morioka conte.
	/// </summary>
	public static CAM_DAT[] camdat_mor_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(730f, 730f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 38.2f, 8.4f, 42.8f),
		CAM_DAT.T_SET_VAL(0, 2, 43.7f, 7.8f, 44.8f),
		CAM_DAT.C_MOV_EQL(0, 2, 44.4f, 11.1f, 31.8f),
		CAM_DAT.T_MOV_EQL(0, 2, 49.2f, 10.2f, 37.7f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 144. The camera x crosses from -9.8 to 9.6 while its height stays near 3.
	/// </summary>
	public static CAM_DAT[] camdat_mor_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -9.8f, 3f, 10.9f),
		CAM_DAT.T_SET_VAL(0, 2, -7.2f, 2.9f, 5.7f),
		CAM_DAT.C_MOV_EQL(0, 2, 9.6f, 2.6f, 5.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 4.1f, 2.5f, 3.7f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 145, the first of camconte_result_nagoya's calls, 145 to 148. Only the target's height
	/// changes, 13.5 to 14.3.
	/// </summary>
	public static CAM_DAT[] camdat_nag_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(850f, 850f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -157.9f, 14.2f, 285f),
		CAM_DAT.T_SET_VAL(0, 2, -146.4f, 13.5f, 273.8f),
		CAM_DAT.C_MOV_DEC(0, 2, -154.2f, 14.6f, 286.3f),
		CAM_DAT.T_MOV_DEC(0, 2, -146.4f, 14.3f, 273.8f),
		CAM_DAT.C_DAT_END(620)
	};

	/// <summary>
	/// Entry 146; its DEC end points repeat in entry 147.
	/// </summary>
	public static CAM_DAT[] camdat_nag_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(600f, 600f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 1.1f, 17.2f, 61.3f),
		CAM_DAT.T_SET_VAL(0, 2, -2.6f, 14.4f, 65.9f),
		CAM_DAT.C_MOV_DEC(0, 2, 1.1f, 8.2f, 61.3f),
		CAM_DAT.T_MOV_DEC(0, 2, -2.6f, 7f, 65.9f),
		CAM_DAT.C_DAT_END(480)
	};

	/// <summary>
	/// Entry 147, closing entry 146 with 60.
	/// </summary>
	public static CAM_DAT[] camdat_nag_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 1.1f, 8.2f, 61.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -2.6f, 7f, 65.9f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 148, the last of the nagoya set.
	/// </summary>
	public static CAM_DAT[] camdat_nag_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 22.2f, 8.7f, 19.2f),
		CAM_DAT.T_SET_VAL(0, 2, 17.1f, 7.8f, 16.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 10f, 2.1f, 6.3f),
		CAM_DAT.T_MOV_EQL(0, 2, 5f, 2.3f, 3.3f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 149, the first of camconte_result_funabashi's calls, 149 to 152. C_PRJ_EQL goes from
	/// 850 to 770 with 570, against 720 at C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_fun_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(850f, 770f, 570),
		CAM_DAT.C_SET_VAL(0, 2, -141.4f, 6.8f, 91.2f),
		CAM_DAT.T_SET_VAL(0, 2, -101.2f, 10.2f, 43.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -141.4f, 9.7f, 134.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -101.2f, 9.5f, 79.3f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 150; its DEC end points repeat in entry 151.
	/// </summary>
	public static CAM_DAT[] camdat_fun_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -52.2f, 9f, -74.8f),
		CAM_DAT.T_SET_VAL(0, 2, -51.4f, 9f, -68.9f),
		CAM_DAT.C_MOV_DEC(0, 2, -52.2f, 7.1f, -74.8f),
		CAM_DAT.T_MOV_DEC(0, 2, -54.8f, 7.1f, -69.5f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 151, closing entry 150 with 40.
	/// </summary>
	public static CAM_DAT[] camdat_fun_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -52.2f, 7.1f, -74.8f),
		CAM_DAT.T_MOV_EQL(0, 2, -54.8f, 7.1f, -69.5f),
		CAM_DAT.C_DAT_END(40)
	};

	/// <summary>
	/// Entry 152. Camera and target shift by the same (-0.5, 0, +25), so their offset is unchanged.
	/// </summary>
	public static CAM_DAT[] camdat_fun_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -4.2f, 8.3f, -121.8f),
		CAM_DAT.T_SET_VAL(0, 2, -10.3f, 6.8f, -121.9f),
		CAM_DAT.C_MOV_EQL(0, 2, -4.7f, 8.3f, -96.8f),
		CAM_DAT.T_MOV_EQL(0, 2, -10.8f, 6.8f, -96.9f),
		CAM_DAT.C_DAT_END(570)
	};

	/// <summary>
	/// Entry 153, the first of camconte_result_longchanp's five calls, 153 to 157. The target stays
	/// at (50, 20, 80) and only the camera x moves, from -30 to -10.
	/// </summary>
	public static CAM_DAT[] camdat_lon_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(720f, 720f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -30f, 2f, 80f),
		CAM_DAT.T_SET_VAL(0, 2, 50f, 20f, 80f),
		CAM_DAT.C_MOV_DEC(0, 2, -10f, 2f, 80f),
		CAM_DAT.T_MOV_DEC(0, 2, 50f, 20f, 80f),
		CAM_DAT.C_DAT_END(690)
	};

	/// <summary>
	/// Entry 154; its DEC end points repeat in entry 155.
	/// </summary>
	public static CAM_DAT[] camdat_lon_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(990f, 990f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -46.4f, 16f, -228.1f),
		CAM_DAT.T_SET_VAL(0, 2, -50.2f, 15.5f, -232.7f),
		CAM_DAT.C_MOV_DEC(0, 2, -52.7f, 2.9f, -224.3f),
		CAM_DAT.T_MOV_DEC(0, 2, -55.3f, 4.1f, -229.6f),
		CAM_DAT.C_DAT_END(690)
	};

	/// <summary>
	/// Entry 155, closing entry 154 with 60.
	/// </summary>
	public static CAM_DAT[] camdat_lon_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -52.7f, 2.9f, -224.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -55.3f, 4.1f, -229.6f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 156; C_PRJ_EQL holds 1090 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_lon_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1090f, 1090f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10.7f, 3.5f, 12.2f),
		CAM_DAT.T_SET_VAL(0, 2, 5.9f, 2.8f, 8f),
		CAM_DAT.C_MOV_EQL(0, 2, 8.2f, 0.8f, -10.4f),
		CAM_DAT.T_MOV_EQL(0, 2, 4.1f, 1.5f, -6.1f),
		CAM_DAT.C_DAT_END(730)
	};

	/// <summary>
	/// Entry 157, the last of the longchanp set, closing with 60.
	/// </summary>
	public static CAM_DAT[] camdat_lon_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 8.2f, 0.8f, -10.41f),
		CAM_DAT.T_MOV_EQL(0, 2, 4.1f, 1.5f, -6.1f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 158, the first of camconte_result_longchanp_s's five calls, 158 to 162; its DEC end
	/// points repeat in entry 159.
	/// </summary>
	public static CAM_DAT[] camdat_los_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1280f, 1280f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.2f, 2.1f, 8.7f),
		CAM_DAT.T_SET_VAL(0, 2, 6.5f, 2.1f, 5.2f),
		CAM_DAT.C_MOV_DEC(0, 2, 37.5f, 2.8f, 15.1f),
		CAM_DAT.T_MOV_DEC(0, 2, 32.3f, 2.9f, 12.4f),
		CAM_DAT.C_DAT_END(750)
	};

	/// <summary>
	/// Entry 159: entry 158's end points, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_los_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 37.5f, 2.8f, 15.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 32.3f, 2.9f, 12.4f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 160; C_PRJ_EQL holds 768.
	/// </summary>
	public static CAM_DAT[] camdat_los_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 9.4f, 5.7f, 105.9f),
		CAM_DAT.T_SET_VAL(0, 2, 4.6f, 5.7f, 102.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -42.6f, 6.1f, 154f),
		CAM_DAT.T_MOV_EQL(0, 2, -46.9f, 6.1f, 150.2f),
		CAM_DAT.C_DAT_END(850)
	};

	/// <summary>
	/// Entry 161; its DEC end points repeat in entry 162.
	/// </summary>
	public static CAM_DAT[] camdat_los_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(950f, 950f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -223.4f, 1.8f, 147.2f),
		CAM_DAT.T_SET_VAL(0, 2, -221.2f, 2.5f, 152.7f),
		CAM_DAT.C_MOV_DEC(0, 2, -250.8f, 1.7f, 136.2f),
		CAM_DAT.T_MOV_DEC(0, 2, -247.5f, 2.3f, 141.1f),
		CAM_DAT.C_DAT_END(690)
	};

	/// <summary>
	/// Entry 162, the last of the longchanp_s set, closing entry 161 with 60.
	/// </summary>
	public static CAM_DAT[] camdat_los_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -250.8f, 1.7f, 136.2f),
		CAM_DAT.T_MOV_EQL(0, 2, -247.5f, 2.3f, 141.1f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 163, the first of camconte_result_deauville's calls, 163 to 167. The target is held at
	/// (17, 0, 0) while the camera drops from height 24 to 4 at a fixed z of 1642.
	/// </summary>
	public static CAM_DAT[] camdat_dea_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 17f, 24f, 1642f),
		CAM_DAT.T_SET_VAL(0, 2, 17f, 0f, 0f),
		CAM_DAT.C_MOV_DEC(0, 2, 17f, 4f, 1642f),
		CAM_DAT.T_MOV_DEC(0, 2, 17f, 0f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 164: entry 163's end points, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_dea_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 17f, 4f, 1642f),
		CAM_DAT.T_MOV_EQL(0, 2, 17f, 0f, 0f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 165; C_PRJ_EQL holds 1200 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_dea_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1200f, 1200f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -118.9f, 12.9f, 761.4f),
		CAM_DAT.T_SET_VAL(0, 2, -114.1f, 12.5f, 761.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -83.7f, 7.8f, 785f),
		CAM_DAT.T_MOV_EQL(0, 2, -77.7f, 7f, 784.3f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 166; its DEC end points repeat in entry 167.
	/// </summary>
	public static CAM_DAT[] camdat_dea_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -22.5f, 2.8f, -1.8f),
		CAM_DAT.T_SET_VAL(0, 2, -16.7f, 2.9f, -0.6f),
		CAM_DAT.C_MOV_DEC(0, 2, -18.1f, 2.8f, -12.7f),
		CAM_DAT.T_MOV_DEC(0, 2, -12.9f, 2.3f, -9.6f),
		CAM_DAT.C_DAT_END(480)
	};

	/// <summary>
	/// Entry 167, the last of the deauville set.
	/// </summary>
	public static CAM_DAT[] camdat_dea_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -18.1f, 2.8f, -12.7f),
		CAM_DAT.T_MOV_EQL(0, 2, -12.9f, 2.3f, -9.6f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 168, the first of camconte_result_saintcloud's calls, 168 to 171. It only sets a start
	/// point, with no MOV step, and ends with 100.
	/// </summary>
	public static CAM_DAT[] camdat_san_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(760f, 760f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 53.3f, 2.5f, 0.1f),
		CAM_DAT.T_SET_VAL(0, 2, 48.6f, 3.1f, 0.1f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 169. It starts where entry 168 does, then raises the camera by 11.5 and the target by
	/// 10.3 in height.
	/// </summary>
	public static CAM_DAT[] camdat_san_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(760f, 760f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 53.3f, 2.5f, 0.1f),
		CAM_DAT.T_SET_VAL(0, 2, 48.6f, 3.1f, 0.1f),
		CAM_DAT.C_MOV_EQL(0, 2, 53.3f, 14f, 0.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 48.6f, 13.4f, 0.1f),
		CAM_DAT.C_DAT_END(650)
	};

	/// <summary>
	/// Entry 170; C_PRJ_EQL holds 768.
	/// </summary>
	public static CAM_DAT[] camdat_san_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -0.6f, 11.5f, -180.3f),
		CAM_DAT.T_SET_VAL(0, 2, 3.1f, 11.2f, -177.1f),
		CAM_DAT.C_MOV_EQL(0, 2, -16.2f, 11.5f, -88f),
		CAM_DAT.T_MOV_EQL(0, 2, -12.4f, 11.2f, -84.8f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 171, the last of the saintcloud set. Camera and target both move 34.5 along z, from
	/// -50 to -15.5.
	/// </summary>
	public static CAM_DAT[] camdat_san_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(590f, 590f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10.2f, 5.8f, -50f),
		CAM_DAT.T_SET_VAL(0, 2, 4.7f, 4.3f, -50f),
		CAM_DAT.C_MOV_EQL(0, 2, 9.9f, 5.8f, -15.5f),
		CAM_DAT.T_MOV_EQL(0, 2, 4.3f, 4.3f, -15.5f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 172, the first of camconte_result_chantilly's calls, 172 to 174. C_PRJ_EQL keeps 770
	/// at both ends but carries 800, equal to C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_cha_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 800),
		CAM_DAT.C_SET_VAL(0, 2, -80.3f, 2f, 724.5f),
		CAM_DAT.T_SET_VAL(0, 2, -88.7f, 41.7f, 1000f),
		CAM_DAT.C_MOV_EQL(0, 2, -136.7f, 27.2f, 724.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -135.2f, 8.4f, 1000f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 173. The camera stays at (-317.9, 11.9, 275.9) while only the target moves.
	/// </summary>
	public static CAM_DAT[] camdat_cha_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(670f, 670f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -317.9f, 11.9f, 275.9f),
		CAM_DAT.T_SET_VAL(0, 2, -321.3f, 13.3f, 281.7f),
		CAM_DAT.C_MOV_EQL(0, 2, -317.9f, 11.9f, 275.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -317.4f, 13.3f, 282.8f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 174, the last of the chantilly set; C_PRJ_EQL goes from 650 to 740 with 1.
	/// </summary>
	public static CAM_DAT[] camdat_cha_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(650f, 740f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -63.4f, 21.8f, 162.2f),
		CAM_DAT.T_SET_VAL(0, 2, -59.2f, 22.3f, 158.2f),
		CAM_DAT.C_MOV_EQL(0, 2, -63.4f, 10.2f, 162.2f),
		CAM_DAT.T_MOV_EQL(0, 2, -59.2f, 11.3f, 158.2f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 175, the first of camconte_result_newmarket_j's five calls, 175 to 179. C_PRJ_EQL
	/// holds 1500 and only the camera z changes, from 800 to 500.
	/// </summary>
	public static CAM_DAT[] camdat_nwj_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1500f, 1500f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10f, 1.2f, 800f),
		CAM_DAT.T_SET_VAL(0, 2, 10f, 10f, 0f),
		CAM_DAT.C_MOV_DEC(0, 2, 10f, 1.2f, 500f),
		CAM_DAT.T_MOV_DEC(0, 2, 10f, 10f, 0f),
		CAM_DAT.C_DAT_END(650)
	};

	/// <summary>
	/// Entry 176; its EQL end points repeat in entry 177.
	/// </summary>
	public static CAM_DAT[] camdat_nwj_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 34.4f, 36.7f, 163.6f),
		CAM_DAT.T_SET_VAL(0, 2, 32.6f, 36.9f, 159.9f),
		CAM_DAT.C_MOV_EQL(0, 2, 34.4f, 2.9f, 163.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 32.6f, 3.1f, 159.9f),
		CAM_DAT.C_DAT_END(590)
	};

	/// <summary>
	/// Entry 177: entry 176's end points, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_nwj_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 34.4f, 2.9f, 163.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 32.6f, 3.1f, 159.9f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 178; its EQL end points are reused as SET values by entry 179.
	/// </summary>
	public static CAM_DAT[] camdat_nwj_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -91.1f, 33f, 1095.4f),
		CAM_DAT.T_SET_VAL(0, 2, -91.1f, 31.9f, 1089.5f),
		CAM_DAT.C_MOV_EQL(0, 2, -135.1f, 33f, 1095.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -135.5f, 31.9f, 1089.4f),
		CAM_DAT.C_DAT_END(480)
	};

	/// <summary>
	/// Entry 179, the last of the newmarket_j set. Unlike most follow-ups, it uses SET steps rather
	/// than MOV steps for entry 178's end points.
	/// </summary>
	public static CAM_DAT[] camdat_nwj_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 2, -135.1f, 33f, 1095.3f),
		CAM_DAT.T_SET_VAL(0, 2, -135.5f, 31.9f, 1089.4f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 180, the first of camconte_result_newmarket_r's calls, 180 to 182.
	/// </summary>
	public static CAM_DAT[] camdat_nwr_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 8.4f, 5.5f, -110.8f),
		CAM_DAT.T_SET_VAL(0, 2, 7.1f, 4.8f, -105.1f),
		CAM_DAT.C_MOV_EQL(0, 2, -7.5f, 15.5f, -112.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -6.3f, 15.1f, -107.2f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 181; C_PRJ_EQL holds 970.
	/// </summary>
	public static CAM_DAT[] camdat_nwr_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(970f, 970f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -14.9f, 15.7f, 73.4f),
		CAM_DAT.T_SET_VAL(0, 2, -11.6f, 15.7f, 68.5f),
		CAM_DAT.C_MOV_EQL(0, 2, 8f, 1.3f, 121.9f),
		CAM_DAT.T_MOV_EQL(0, 2, 10.3f, 2.3f, 116.5f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 182. Camera and target drop from heights of 28.3 and 29.1 to 5 and 5.5 at fixed x and
	/// z.
	/// </summary>
	public static CAM_DAT[] camdat_nwr_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 65.8f, 28.3f, 1726.7f),
		CAM_DAT.T_SET_VAL(0, 2, 66.4f, 29.1f, 1721f),
		CAM_DAT.C_MOV_EQL(0, 2, 65.8f, 5f, 1726.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 66.4f, 5.5f, 1721f),
		CAM_DAT.C_DAT_END(530)
	};

	/// <summary>
	/// Entry 183, the first of camconte_result_ascot's calls, 183 to 186. Entry 184 repeats its EQL
	/// end x and z values as SET values, with heights of 6.1 and 6.6 instead of 5.6 and 7.3.
	/// </summary>
	public static CAM_DAT[] camdat_asc_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1100f, 1100f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -731.1f, 5.4f, 528.5f),
		CAM_DAT.T_SET_VAL(0, 2, -704.3f, 7.5f, 515.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -722.1f, 5.6f, 557.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -704.3f, 7.3f, 543.3f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 184: two SET steps closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_asc_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 2, -722.1f, 6.1f, 557.4f),
		CAM_DAT.T_SET_VAL(0, 2, -704.3f, 6.6f, 543.3f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 185; C_PRJ_EQL holds 1830 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_asc_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1830f, 1830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 14.1f, 25.4f, -41f),
		CAM_DAT.T_SET_VAL(0, 2, 17f, 25.8f, -35.8f),
		CAM_DAT.C_MOV_EQL(0, 2, 13.1f, 25.4f, 30.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 15.9f, 25.8f, 35.8f),
		CAM_DAT.C_DAT_END(420)
	};

	/// <summary>
	/// Entry 186, the last of the ascot set.
	/// </summary>
	public static CAM_DAT[] camdat_asc_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(990f, 990f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 12f, 21.7f, 19.5f),
		CAM_DAT.T_SET_VAL(0, 2, 8.7f, 21.7f, 14.6f),
		CAM_DAT.C_MOV_DEC(0, 2, 1.5f, 22.4f, 7.8f),
		CAM_DAT.T_MOV_DEC(0, 2, -1.9f, 22.5f, 3f),
		CAM_DAT.C_DAT_END(540)
	};

	/// <summary>
	/// Entry 187, the first of camconte_result_epsom's calls, 187 to 190. C_PRJ_EQL goes from 1770
	/// to 1190 with 720, and only the camera moves.
	/// </summary>
	public static CAM_DAT[] camdat_eps_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1770f, 1190f, 720),
		CAM_DAT.C_SET_VAL(0, 2, 11.4f, 9.9f, -388.3f),
		CAM_DAT.T_SET_VAL(0, 2, 17f, 11f, -318.6f),
		CAM_DAT.C_MOV_EQL(0, 2, 28.7f, 14.7f, -383.4f),
		CAM_DAT.T_MOV_EQL(0, 2, 17f, 11f, -318.6f),
		CAM_DAT.C_DAT_END(620)
	};

	/// <summary>
	/// Entry 188. Its DEC end points repeat in entry 189; C_PRJ_EQL goes from 770 to 830 with 500.
	/// </summary>
	public static CAM_DAT[] camdat_eps_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 830f, 500),
		CAM_DAT.C_SET_VAL(0, 2, 10.5f, 7f, -11.8f),
		CAM_DAT.T_SET_VAL(0, 2, 6f, 5.4f, -8f),
		CAM_DAT.C_MOV_DEC(0, 2, 6.2f, 1f, 8.3f),
		CAM_DAT.T_MOV_DEC(0, 2, 2f, 2f, 4.2f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 189: entry 188's end points, closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_eps_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 6.2f, 1f, 8.3f),
		CAM_DAT.T_MOV_EQL(0, 2, 2f, 2f, 4.2f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 190, the last of the epsom set, ending with 360.
	/// </summary>
	public static CAM_DAT[] camdat_eps_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1000f, 1000f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 8f, 14f, 70f),
		CAM_DAT.T_SET_VAL(0, 2, 11.2f, 14f, 67.4f),
		CAM_DAT.C_MOV_EQL(0, 2, 28.8f, 5.5f, 77.2f),
		CAM_DAT.T_MOV_EQL(0, 2, 32f, 6.2f, 72.3f),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 191, the first of camconte_result_curragh's calls, 191 to 194.
	/// </summary>
	public static CAM_DAT[] camdat_cur_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(970f, 970f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -30.8f, 8.4f, 338.5f),
		CAM_DAT.T_SET_VAL(0, 2, 36.7f, 11.7f, 191.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -38.6f, 29f, 285.8f),
		CAM_DAT.T_MOV_EQL(0, 2, 36.7f, 8.8f, 166.1f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 192; its DEC end points repeat in entry 193.
	/// </summary>
	public static CAM_DAT[] camdat_cur_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 22.7f, 8.3f, 28.4f),
		CAM_DAT.T_SET_VAL(0, 2, 17.4f, 7.6f, 31.5f),
		CAM_DAT.C_MOV_DEC(0, 2, 15.9f, 6f, -8.2f),
		CAM_DAT.T_MOV_DEC(0, 2, 10.7f, 5.3f, -5.1f),
		CAM_DAT.C_DAT_END(450)
	};

	/// <summary>
	/// Entry 193, closing entry 192 with 60.
	/// </summary>
	public static CAM_DAT[] camdat_cur_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 15.9f, 6f, -8.2f),
		CAM_DAT.T_MOV_EQL(0, 2, 10.7f, 5.3f, -5.1f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 194. Camera and target keep x and z and lower their height, from 16.2 to 3 and 3.4.
	/// </summary>
	public static CAM_DAT[] camdat_cur_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -849.5f, 16.2f, 373.9f),
		CAM_DAT.T_SET_VAL(0, 2, -850.8f, 16.2f, 369.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -849.5f, 3f, 373.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -850.8f, 3.4f, 369.4f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 195, the first of camconte_result_arlington's calls, 195 to 198.
	/// </summary>
	public static CAM_DAT[] camdat_arl_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(860f, 860f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -369.3f, 34.3f, 447.3f),
		CAM_DAT.T_SET_VAL(0, 2, 128.8f, 60.8f, 2.9f),
		CAM_DAT.C_MOV_EQL(0, 2, -349.3f, 66.9f, 358.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -67.3f, 6.1f, 2.4f),
		CAM_DAT.C_DAT_END(660)
	};

	/// <summary>
	/// Entry 196; its DEC end points repeat in entry 197.
	/// </summary>
	public static CAM_DAT[] camdat_arl_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 9.7f, 1.9f, 25.7f),
		CAM_DAT.T_SET_VAL(0, 2, 9.7f, 2.1f, 19.8f),
		CAM_DAT.C_MOV_DEC(0, 2, -10.9f, 2.3f, 11.7f),
		CAM_DAT.T_MOV_DEC(0, 2, -7.3f, 2.6f, 7f),
		CAM_DAT.C_DAT_END(960)
	};

	/// <summary>
	/// Entry 197, closing entry 196 with 60.
	/// </summary>
	public static CAM_DAT[] camdat_arl_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -10.9f, 2.3f, 11.7f),
		CAM_DAT.T_MOV_EQL(0, 2, -7.3f, 2.6f, 7f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 198, the last of the arlington set.
	/// </summary>
	public static CAM_DAT[] camdat_arl_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10f, 2.7f, 77f),
		CAM_DAT.T_SET_VAL(0, 2, 4f, 2.3f, 74.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -20f, 8.2f, 59.1f),
		CAM_DAT.T_MOV_EQL(0, 2, -24.8f, 8f, 53.4f),
		CAM_DAT.C_DAT_END(610)
	};

	/// <summary>
	/// Entry 199, the first of camconte_result_belmont's calls, 199 to 201.
	/// </summary>
	public static CAM_DAT[] camdat_bel_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(780f, 780f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -191.2f, 2.4f, -371.7f),
		CAM_DAT.T_SET_VAL(0, 2, 70.2f, 42.7f, -51.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -187.2f, 13.3f, -347.5f),
		CAM_DAT.T_MOV_EQL(0, 2, 85.8f, 12.1f, -267.1f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 200; C_PRJ_EQL holds 1200 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_bel_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1200f, 1200f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -27.1f, 1.6f, -460.9f),
		CAM_DAT.T_SET_VAL(0, 2, -24.6f, 2.2f, -455.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -69.7f, 3.1f, -527.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -67.5f, 3.7f, -521.8f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 201, the last of the belmont set.
	/// </summary>
	public static CAM_DAT[] camdat_bel_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 17.5f, 4.5f, 9.9f),
		CAM_DAT.T_SET_VAL(0, 2, 12f, 3.9f, 8f),
		CAM_DAT.C_MOV_EQL(0, 2, 10.8f, 2.7f, -1.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 6.8f, 2.1f, -4.8f),
		CAM_DAT.C_DAT_END(520)
	};

	/// <summary>
	/// Entry 202, the first of camconte_result_churchill's calls, 202 to 205. Every point has z
	/// -50, and C_PRJ_EQL goes from 780 to 500 with 920, like C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_chd_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(780f, 500f, 920),
		CAM_DAT.C_SET_VAL(0, 2, 17f, 2.5f, -50f),
		CAM_DAT.T_SET_VAL(0, 2, 11f, 3.7f, -50f),
		CAM_DAT.C_MOV_EQL(0, 2, 36.7f, 33.6f, -50f),
		CAM_DAT.T_MOV_EQL(0, 2, 11f, 23.2f, -50f),
		CAM_DAT.C_DAT_END(920)
	};

	/// <summary>
	/// Entry 203; its DEC end points are reused as SET values by entry 204.
	/// </summary>
	public static CAM_DAT[] camdat_chd_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -17.8f, 16.6f, -8.7f),
		CAM_DAT.T_SET_VAL(0, 2, -14.2f, 16.8f, -13.4f),
		CAM_DAT.C_MOV_DEC(0, 2, 7.2f, 2.7f, 18.2f),
		CAM_DAT.T_MOV_DEC(0, 2, 10f, 3f, 13f),
		CAM_DAT.C_DAT_END(590)
	};

	/// <summary>
	/// Entry 204: two SET steps closed with 60.
	/// </summary>
	public static CAM_DAT[] camdat_chd_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 2, 7.2f, 2.7f, 18.2f),
		CAM_DAT.T_SET_VAL(0, 2, 10f, 3f, 13f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 205, the last of the churchill set.
	/// </summary>
	public static CAM_DAT[] camdat_chd_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -225.9f, 3.5f, -355.6f),
		CAM_DAT.T_SET_VAL(0, 2, -229.3f, 3.7f, -350.7f),
		CAM_DAT.C_MOV_DEC(0, 2, -237.4f, 3.5f, -352.6f),
		CAM_DAT.T_MOV_DEC(0, 2, -235.1f, 3.7f, -346.5f),
		CAM_DAT.C_DAT_END(570)
	};

	/// <summary>
	/// Entry 206, the first of camconte_result_pimlico's calls, 206 to 209.
	/// </summary>
	public static CAM_DAT[] camdat_pim_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(610f, 610f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -285.5f, 17.3f, -234.7f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 14.4f, -14.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -277.9f, 30.3f, -234.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 0f, 14.4f, -121.4f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 207; its DEC end points repeat in entry 208.
	/// </summary>
	public static CAM_DAT[] camdat_pim_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1160f, 1160f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 25.2f, 2.4f, -32.9f),
		CAM_DAT.T_SET_VAL(0, 2, 19.3f, 2.5f, -32.5f),
		CAM_DAT.C_MOV_DEC(0, 2, 19f, 2.4f, 1.9f),
		CAM_DAT.T_MOV_DEC(0, 2, 13.3f, 2.5f, 0.4f),
		CAM_DAT.C_DAT_END(900)
	};

	/// <summary>
	/// Entry 208, closing entry 207 with 60.
	/// </summary>
	public static CAM_DAT[] camdat_pim_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 19f, 2.4f, 1.9f),
		CAM_DAT.T_MOV_EQL(0, 2, 13.3f, 2.5f, 0.4f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 209. Camera and target keep x and z and lower their height, 9.6 to 1.1 and 9.9 to 1.8.
	/// </summary>
	public static CAM_DAT[] camdat_pim_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(850f, 850f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10.6f, 9.6f, 78.1f),
		CAM_DAT.T_SET_VAL(0, 2, 11.1f, 9.9f, 72.2f),
		CAM_DAT.C_MOV_EQL(0, 2, 10.6f, 1.1f, 78.1f),
		CAM_DAT.T_MOV_EQL(0, 2, 11.1f, 1.8f, 72.2f),
		CAM_DAT.C_DAT_END(520)
	};

	/// <summary>
	/// Entry 210, the first of camconte_result_nadalsheba's calls, 210 to 213. Its start values
	/// match entry 211, and it has no MOV step.
	/// </summary>
	public static CAM_DAT[] camdat_uae_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 17.4f, 3.5f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 5.4f, 0f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 211. It starts where entry 210 does, then moves the camera x from 17.4 to 39.5 with
	/// the target held at x 0.
	/// </summary>
	public static CAM_DAT[] camdat_uae_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 17.4f, 3.5f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 5.4f, 0f),
		CAM_DAT.C_MOV_DEC(0, 2, 39.5f, 6.3f, 0f),
		CAM_DAT.T_MOV_DEC(0, 2, 0f, 8.9f, 0f),
		CAM_DAT.C_DAT_END(840)
	};

	/// <summary>
	/// Entry 212; C_PRJ_EQL holds 900.
	/// </summary>
	public static CAM_DAT[] camdat_uae_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(900f, 900f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 0f, 5.3f, 109f),
		CAM_DAT.T_SET_VAL(0, 2, 5f, 6.2f, 105.7f),
		CAM_DAT.C_MOV_EQL(0, 2, 1.5f, 3.5f, 43.5f),
		CAM_DAT.T_MOV_EQL(0, 2, 6.5f, 4.1f, 40.2f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 213, the last of the nadalsheba set, ending with 1100.
	/// </summary>
	public static CAM_DAT[] camdat_uae_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(760f, 760f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -209.2f, 8.7f, 179.8f),
		CAM_DAT.T_SET_VAL(0, 2, -203.8f, 8.4f, 177.5f),
		CAM_DAT.C_MOV_EQL(0, 2, -251.6f, 7.3f, 79f),
		CAM_DAT.T_MOV_EQL(0, 2, -246.1f, 7f, 76.7f),
		CAM_DAT.C_DAT_END(1100)
	};

	/// <summary>
	/// Entry 214, the first of camconte_result_shatin's calls, 214 to 217. C_PRJ_EQL holds 700 with
	/// 900, like C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_sha_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(700f, 700f, 900),
		CAM_DAT.C_SET_VAL(0, 2, -262.8f, 27.4f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 50f, 130f),
		CAM_DAT.C_MOV_EQL(0, 2, -250.6f, 27.4f, 22.4f),
		CAM_DAT.T_MOV_EQL(0, 2, 0f, 50f, 367f),
		CAM_DAT.C_DAT_END(900)
	};

	/// <summary>
	/// Entry 215; its DEC end points repeat in entry 216.
	/// </summary>
	public static CAM_DAT[] camdat_sha_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 46.7f, 5.5f, 32.8f),
		CAM_DAT.T_SET_VAL(0, 2, 43.3f, 5.8f, 37.6f),
		CAM_DAT.C_MOV_DEC(0, 2, 35.4f, 5f, -15.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 30.2f, 5f, -12.9f),
		CAM_DAT.C_DAT_END(960)
	};

	/// <summary>
	/// Entry 216, closing entry 215 with 40.
	/// </summary>
	public static CAM_DAT[] camdat_sha_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, 35.4f, 5f, -15.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 30.2f, 5f, -12.9f),
		CAM_DAT.C_DAT_END(40)
	};

	/// <summary>
	/// Entry 217, the last of the shatin set.
	/// </summary>
	public static CAM_DAT[] camdat_sha_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -3f, 2.6f, -155.7f),
		CAM_DAT.T_SET_VAL(0, 2, -8.2f, 2.5f, -156.8f),
		CAM_DAT.C_MOV_EQL(0, 2, 26.9f, 9f, -149.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 22.7f, 8.9f, -146.4f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 218, the first of the six calls (218 to 223) in camconte_result_gallop. It sets the
	/// same start as entry 219 with no MOV step and ends with 50.
	/// </summary>
	public static CAM_DAT[] camdat_gal_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(720f, 720f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 6.4f, 5.7f, -271.4f),
		CAM_DAT.T_SET_VAL(0, 2, 176.3f, 31.5f, -71.8f),
		CAM_DAT.C_DAT_END(50)
	};

	/// <summary>
	/// Entry 219. The target stays at (176.3, 31.5, -71.8) while the camera z moves from -271.4 to
	/// -188.9.
	/// </summary>
	public static CAM_DAT[] camdat_gal_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(720f, 720f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 6.4f, 5.7f, -271.4f),
		CAM_DAT.T_SET_VAL(0, 2, 176.3f, 31.5f, -71.8f),
		CAM_DAT.C_MOV_EQL(0, 2, 9f, 6.1f, -188.9f),
		CAM_DAT.T_MOV_EQL(0, 2, 176.3f, 31.5f, -71.8f),
		CAM_DAT.C_DAT_END(860)
	};

	/// <summary>
	/// Entry 220; its DEC end points repeat in entry 221.
	/// </summary>
	public static CAM_DAT[] camdat_gal_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(880f, 880f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -24.8f, 5.8f, -2.4f),
		CAM_DAT.T_SET_VAL(0, 2, -29.7f, 5.6f, -5.7f),
		CAM_DAT.C_MOV_DEC(0, 2, -27.2f, 1.5f, 6.3f),
		CAM_DAT.T_MOV_DEC(0, 2, -31.7f, 2.4f, 2.5f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 221, closing entry 220 with 90.
	/// </summary>
	public static CAM_DAT[] camdat_gal_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -27.2f, 1.5f, 6.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -31.7f, 2.4f, 2.5f),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 222; its DEC end points repeat in entry 223.
	/// </summary>
	public static CAM_DAT[] camdat_gal_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -983.4f, 3.9f, 266.9f),
		CAM_DAT.T_SET_VAL(0, 2, -989.3f, 3.7f, 266.3f),
		CAM_DAT.C_MOV_DEC(0, 2, -909.5f, 17f, 234.4f),
		CAM_DAT.T_MOV_DEC(0, 2, -913.6f, 16.3f, 238.7f),
		CAM_DAT.C_DAT_END(730)
	};

	/// <summary>
	/// Entry 223, the last of the gallop set, closing entry 222 with 30.
	/// </summary>
	public static CAM_DAT[] camdat_gal_result_6 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -909.5f, 17f, 234.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -913.6f, 16.3f, 238.7f),
		CAM_DAT.C_DAT_END(30)
	};

	/// <summary>
	/// Entry 224, the first of camconte_result_santaanita's calls, 224 to 226. It is the only
	/// per-course result array here that uses C_MOV_ACL and T_MOV_ACL.
	/// </summary>
	public static CAM_DAT[] camdat_ani_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(820f, 820f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -303f, 20.3f, 305.8f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 38.1f, 0f),
		CAM_DAT.C_MOV_ACL(0, 2, -304.7f, 12.1f, 275.4f),
		CAM_DAT.T_MOV_ACL(0, 2, 0f, 17.3f, 0f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 225; C_PRJ_EQL holds 1059 at both ends.
	/// </summary>
	public static CAM_DAT[] camdat_ani_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1059f, 1059f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -26.2f, 1.8f, 14f),
		CAM_DAT.T_SET_VAL(0, 2, -20.2f, 2.4f, 11.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -24.8f, 1.8f, -6.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -20.3f, 2.4f, -4.1f),
		CAM_DAT.C_DAT_END(580)
	};

	/// <summary>
	/// Entry 226, the last of the santaanita set.
	/// </summary>
	public static CAM_DAT[] camdat_ani_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -121.2f, 8.3f, 141.1f),
		CAM_DAT.T_SET_VAL(0, 2, -121.1f, 8f, 135.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -121.4f, 21f, 157.1f),
		CAM_DAT.T_MOV_EQL(0, 2, -121.3f, 20.1f, 151.4f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 227, the first of camconte_result_hollywood's calls, 227 to 229.
	/// </summary>
	public static CAM_DAT[] camdat_hol_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(800f, 800f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -245.2f, 43.5f, -333.6f),
		CAM_DAT.T_SET_VAL(0, 2, 63.5f, 41.4f, -63.7f),
		CAM_DAT.C_MOV_DEC(0, 2, -244.8f, 13.5f, -293.1f),
		CAM_DAT.T_MOV_DEC(0, 2, 63.5f, 22f, -7.5f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 228; C_PRJ_EQL holds 768.
	/// </summary>
	public static CAM_DAT[] camdat_hol_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 59f, 23.3f, 27f),
		CAM_DAT.T_SET_VAL(0, 2, 53.1f, 22.7f, 23.9f),
		CAM_DAT.C_MOV_EQL(0, 2, 56.8f, 23.3f, 38.9f),
		CAM_DAT.T_MOV_EQL(0, 2, 51f, 22.7f, 39.5f),
		CAM_DAT.C_DAT_END(580)
	};

	/// <summary>
	/// Entry 229. Camera and target shift by the same (14.8, 0, 171.2), so their offset is
	/// unchanged.
	/// </summary>
	public static CAM_DAT[] camdat_hol_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1058f, 1058f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -85.6f, 5.7f, 133.4f),
		CAM_DAT.T_SET_VAL(0, 2, -81.8f, 6.1f, 129f),
		CAM_DAT.C_MOV_EQL(0, 2, -70.8f, 5.7f, 304.6f),
		CAM_DAT.T_MOV_EQL(0, 2, -67f, 6.1f, 300.2f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 230, the first of camconte_result_urawa's calls, 230 to 232.
	/// </summary>
	public static CAM_DAT[] camdat_ura_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -124.3f, 19f, 4.5f),
		CAM_DAT.T_SET_VAL(0, 2, -116f, 18.7f, -0.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -85.8f, 18.5f, 56f),
		CAM_DAT.T_MOV_EQL(0, 2, -80.9f, 18f, 53.4f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 231; same values as camdat_tok_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_ura_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.8f, 0.2f, -4.3f),
		CAM_DAT.T_SET_VAL(0, 2, 6.2f, 1.6f, -2.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 11.4f, 2.6f, 5.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 5.8f, 2.8f, 3.3f),
		CAM_DAT.C_DAT_END(430)
	};

	/// <summary>
	/// Entry 232, the last of the urawa set, ending with 930.
	/// </summary>
	public static CAM_DAT[] camdat_ura_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -140f, 4.3f, -280.8f),
		CAM_DAT.T_SET_VAL(0, 2, -135.5f, 2.5f, -271.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -144f, 12.6f, -292.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -138.3f, 9.5f, -282f),
		CAM_DAT.C_DAT_END(930)
	};

	/// <summary>
	/// Entry 233, the first of camconte_result_asahikawa's calls, 233 to 235. The target x is
	/// written -0f, which compares equal to 0 as a float.
	/// </summary>
	public static CAM_DAT[] camdat_asa_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -161.4f, 25f, -174.9f),
		CAM_DAT.T_SET_VAL(0, 2, -0f, 25f, -26.3f),
		CAM_DAT.C_MOV_DEC(0, 2, -143.2f, 24.3f, -88.5f),
		CAM_DAT.T_MOV_DEC(0, 2, -0f, 18.2f, -26.3f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 234; same values as camdat_tok_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_asa_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.8f, 0.2f, -4.3f),
		CAM_DAT.T_SET_VAL(0, 2, 6.2f, 1.6f, -2.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 11.4f, 2.6f, 5.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 5.8f, 2.8f, 3.3f),
		CAM_DAT.C_DAT_END(430)
	};

	/// <summary>
	/// Entry 235. Camera and target rise by about 14.6 in height at fixed x and z.
	/// </summary>
	public static CAM_DAT[] camdat_asa_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -41.1f, 6f, 268.7f),
		CAM_DAT.T_SET_VAL(0, 2, -39.2f, 6f, 263f),
		CAM_DAT.C_MOV_EQL(0, 2, -41.1f, 20.6f, 268.7f),
		CAM_DAT.T_MOV_EQL(0, 2, -39.2f, 20.7f, 263f),
		CAM_DAT.C_DAT_END(590)
	};

	/// <summary>
	/// Entry 236, the first of camconte_result_moonee_valley's calls, 236 to 238.
	/// </summary>
	public static CAM_DAT[] camdat_moo_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -561.3f, 7.9f, 100.8f),
		CAM_DAT.T_SET_VAL(0, 2, -555.7f, 7.7f, 99.2f),
		CAM_DAT.C_MOV_EQL(0, 2, -569.1f, 5.6f, 71.6f),
		CAM_DAT.T_MOV_EQL(0, 2, -561.4f, 5.7f, 68.9f),
		CAM_DAT.C_DAT_END(830)
	};

	/// <summary>
	/// Entry 237; same values as camdat_tok_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_moo_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.8f, 0.2f, -4.3f),
		CAM_DAT.T_SET_VAL(0, 2, 6.2f, 1.6f, -2.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 11.4f, 2.6f, 5.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 5.8f, 2.8f, 3.3f),
		CAM_DAT.C_DAT_END(430)
	};

	/// <summary>
	/// Entry 238. It shares its C_SET_VAL point and C_MOV_EQL z with camdat_tok_result_3 but ends
	/// with 900.
	/// </summary>
	public static CAM_DAT[] camdat_moo_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -120.9f, 17.3f, -90f),
		CAM_DAT.T_SET_VAL(0, 2, -113f, 17.6f, -92f),
		CAM_DAT.C_MOV_EQL(0, 2, -79f, 17.3f, 60.8f),
		CAM_DAT.T_MOV_EQL(0, 2, -75.5f, 17.6f, 57.4f),
		CAM_DAT.C_DAT_END(900)
	};

	/// <summary>
	/// Entry 239, the first of camconte_result_kranji's calls, 239 to 241; C_PRJ_EQL holds 1500.
	/// </summary>
	public static CAM_DAT[] camdat_krj_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(1500f, 1500f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -237.5f, 2.5f, -521.8f),
		CAM_DAT.T_SET_VAL(0, 2, 72.3f, 45.1f, -2.7f),
		CAM_DAT.C_MOV_EQL(0, 2, -241.8f, 3.7f, -447.2f),
		CAM_DAT.T_MOV_EQL(0, 2, 73.3f, -0.8f, -2.7f),
		CAM_DAT.C_DAT_END(980)
	};

	/// <summary>
	/// Entry 240; same values as camdat_nka_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_krj_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(910f, 910f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 14.5f, 15.7f, -3.7f),
		CAM_DAT.T_SET_VAL(0, 2, 9f, 15.4f, -1.6f),
		CAM_DAT.C_MOV_DEC(0, 2, 14.5f, 3.7f, -3.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 9f, 3.4f, -1.6f),
		CAM_DAT.C_DAT_END(510)
	};

	/// <summary>
	/// Entry 241; camera and target move about 67 along z at fixed heights.
	/// </summary>
	public static CAM_DAT[] camdat_krj_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -16f, 12.1f, -222f),
		CAM_DAT.T_SET_VAL(0, 2, -19.1f, 11.9f, -217f),
		CAM_DAT.C_MOV_EQL(0, 2, -3.8f, 12.1f, -155.1f),
		CAM_DAT.T_MOV_EQL(0, 2, -6.9f, 11.9f, -150.2f),
		CAM_DAT.C_DAT_END(590)
	};

	/// <summary>
	/// Entry 242, the first of camconte_result_original_turf's calls, 242 to 244; the camera starts
	/// at height 118.3.
	/// </summary>
	public static CAM_DAT[] camdat_ort_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 0f, 118.3f, -846.9f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 22f, 0f),
		CAM_DAT.C_MOV_EQL(0, 2, -246.1f, 78.5f, -761.8f),
		CAM_DAT.T_MOV_EQL(0, 2, 162.5f, 22f, 4f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 243. The camera stays at (-39, 1, -60) and only the target x moves, from -64.8 to -18.
	/// </summary>
	public static CAM_DAT[] camdat_ort_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -39f, 1f, -60f),
		CAM_DAT.T_SET_VAL(0, 2, -64.8f, 5f, -20.7f),
		CAM_DAT.C_MOV_EQL(0, 2, -39f, 1f, -60f),
		CAM_DAT.T_MOV_EQL(0, 2, -18f, 5f, -20.7f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 244; every height in it is negative, from -0.3 to -2.1.
	/// </summary>
	public static CAM_DAT[] camdat_ort_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -17.6f, -0.6f, -250.2f),
		CAM_DAT.T_SET_VAL(0, 2, -11.7f, -0.3f, -250.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -18.8f, -2.1f, -327.2f),
		CAM_DAT.T_MOV_EQL(0, 2, -12.9f, -1.8f, -327.3f),
		CAM_DAT.C_DAT_END(930)
	};

	/// <summary>
	/// Entry 245, the first of camconte_result_original_dirt's calls, 245 to 247.
	/// </summary>
	public static CAM_DAT[] camdat_ord_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(700f, 700f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10f, 6f, -427.7f),
		CAM_DAT.T_SET_VAL(0, 2, 10f, 37f, 0f),
		CAM_DAT.C_MOV_DEC(0, 2, 10f, 22.3f, -427.7f),
		CAM_DAT.T_MOV_DEC(0, 2, 10f, 20f, 0f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 246; same values as camdat_tok_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_ord_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.8f, 0.2f, -4.3f),
		CAM_DAT.T_SET_VAL(0, 2, 6.2f, 1.6f, -2.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 11.4f, 2.6f, 5.6f),
		CAM_DAT.T_MOV_EQL(0, 2, 5.8f, 2.8f, 3.3f),
		CAM_DAT.C_DAT_END(430)
	};

	/// <summary>
	/// Entry 247, the last of the original_dirt set.
	/// </summary>
	public static CAM_DAT[] camdat_ord_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -14.1f, 5.2f, 31.9f),
		CAM_DAT.T_SET_VAL(0, 2, -11.6f, 5.6f, 26.7f),
		CAM_DAT.C_MOV_EQL(0, 2, 4.8f, 5.2f, 40.9f),
		CAM_DAT.T_MOV_EQL(0, 2, 8.1f, 5.8f, 36.1f),
		CAM_DAT.C_DAT_END(830)
	};

	/// <summary>
	/// Entry 248, the first of camconte_result_old_tokyo's calls, 248 to 250.
	/// </summary>
	public static CAM_DAT[] camdat_otk_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -438.6f, 30f, 235f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 27f, 0f),
		CAM_DAT.C_MOV_EQL(0, 2, -394f, 37f, 224f),
		CAM_DAT.T_MOV_EQL(0, 2, -83.2f, 27f, -13f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 249; C_PRJ_EQL holds 830.
	/// </summary>
	public static CAM_DAT[] camdat_otk_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -186.8f, 10.8f, -572f),
		CAM_DAT.T_SET_VAL(0, 2, -183.4f, 11.8f, -562.4f),
		CAM_DAT.C_MOV_EQL(0, 2, -181.8f, 19.5f, -557.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -177.3f, 18f, -548f),
		CAM_DAT.C_DAT_END(530)
	};

	/// <summary>
	/// Entry 250. Its C_PRJ_EQL arguments (770, 1000, 760) are the same as in camdat_tok_result_1
	/// and camdat_kan_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_otk_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 1000f, 760),
		CAM_DAT.C_SET_VAL(0, 2, 10f, 9.5f, -2f),
		CAM_DAT.T_SET_VAL(0, 2, 4.8f, 9.3f, -1.8f),
		CAM_DAT.C_MOV_EQL(0, 2, 10f, 2.8f, -2f),
		CAM_DAT.T_MOV_EQL(0, 2, 4.8f, 2.3f, -1.8f),
		CAM_DAT.C_DAT_END(930)
	};

	/// <summary>
	/// Entry 251, the first of camconte_result_kanazawa's calls, 251 to 253.
	/// </summary>
	public static CAM_DAT[] camdat_kan_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -214.7f, 3.3f, -44.5f),
		CAM_DAT.T_SET_VAL(0, 2, -204.4f, 3.8f, -42.5f),
		CAM_DAT.C_MOV_EQL(0, 2, -202.6f, 8.2f, -36.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -196.7f, 8.5f, -34f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 252; C_PRJ_EQL goes from 770 to 1000 with 760.
	/// </summary>
	public static CAM_DAT[] camdat_kan_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 1000f, 760),
		CAM_DAT.C_SET_VAL(0, 2, 10.4f, 6.5f, 0f),
		CAM_DAT.T_SET_VAL(0, 2, 5.2f, 6.3f, 0.3f),
		CAM_DAT.C_MOV_EQL(0, 2, 11.4f, 3f, 5f),
		CAM_DAT.T_MOV_EQL(0, 2, 6.3f, 2.6f, 5.8f),
		CAM_DAT.C_DAT_END(730)
	};

	/// <summary>
	/// Entry 253. The camera stays at (-6.5, 3, 220) and only the target moves.
	/// </summary>
	public static CAM_DAT[] camdat_kan_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -6.5f, 3f, 220f),
		CAM_DAT.T_SET_VAL(0, 2, -3.5f, 3.2f, 214f),
		CAM_DAT.C_MOV_EQL(0, 2, -6.5f, 3f, 220f),
		CAM_DAT.T_MOV_EQL(0, 2, -7.5f, 3.2f, 212.8f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 254, the first of camconte_result_kasamatsu's calls, 254 to 256.
	/// </summary>
	public static CAM_DAT[] camdat_kas_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 11.8f, 2.8f, -16.8f),
		CAM_DAT.T_SET_VAL(0, 2, 8.3f, 3.2f, -13.2f),
		CAM_DAT.C_MOV_EQL(0, 2, 12.8f, 2.8f, 6.5f),
		CAM_DAT.T_MOV_EQL(0, 2, 9.2f, 3.2f, 10f),
		CAM_DAT.C_DAT_END(850)
	};

	/// <summary>
	/// Entry 255; C_PRJ_EQL holds 830.
	/// </summary>
	public static CAM_DAT[] camdat_kas_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -122.5f, 5.7f, 356f),
		CAM_DAT.T_SET_VAL(0, 2, -276.5f, 10.6f, 519.2f),
		CAM_DAT.C_MOV_EQL(0, 2, -138.8f, 5.3f, 370.2f),
		CAM_DAT.T_MOV_EQL(0, 2, -332.4f, 19.4f, 486.9f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 256. The camera stays fixed; C_PRJ_EQL keeps 768 but carries 760, against 680 at
	/// C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_kas_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 760),
		CAM_DAT.C_SET_VAL(0, 2, -20.8f, 3.8f, 208.2f),
		CAM_DAT.T_SET_VAL(0, 2, -16.6f, 3.7f, 205.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -20.8f, 3.8f, 208.2f),
		CAM_DAT.T_MOV_EQL(0, 2, -17.7f, 3.7f, 204.2f),
		CAM_DAT.C_DAT_END(680)
	};

	/// <summary>
	/// Entry 257, the first of camconte_result_lonestar's calls, 257 to 259; the target stays at
	/// (0, 21.1, 0).
	/// </summary>
	public static CAM_DAT[] camdat_lst_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(930f, 930f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -289.4f, 6.2f, 100.7f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 21.1f, 0f),
		CAM_DAT.C_MOV_EQL(0, 2, -274.4f, 10.8f, 177.7f),
		CAM_DAT.T_MOV_EQL(0, 2, 0f, 21.1f, 0f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 258; C_PRJ_EQL holds 900.
	/// </summary>
	public static CAM_DAT[] camdat_lst_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(900f, 900f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -161.1f, 7.6f, -308.1f),
		CAM_DAT.T_SET_VAL(0, 2, -160.7f, 7.9f, -297.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -161.1f, 14.7f, -320f),
		CAM_DAT.T_MOV_EQL(0, 2, -160.7f, 14f, -309.7f),
		CAM_DAT.C_DAT_END(580)
	};

	/// <summary>
	/// Entry 259, the last of the lonestar set.
	/// </summary>
	public static CAM_DAT[] camdat_lst_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(800f, 800f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -9.4f, 8.6f, 2.8f),
		CAM_DAT.T_SET_VAL(0, 2, -13.4f, 8.1f, -0.5f),
		CAM_DAT.C_MOV_EQL(0, 2, -7f, 8.6f, 14f),
		CAM_DAT.T_MOV_EQL(0, 2, -10.7f, 8.1f, 12.6f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 260, the first of camconte_result_york's calls, 260 to 262.
	/// </summary>
	public static CAM_DAT[] camdat_yor_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -185f, 17.7f, -123f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 26.3f, 0f),
		CAM_DAT.C_MOV_EQL(0, 2, -197f, 18.7f, -78.4f),
		CAM_DAT.T_MOV_EQL(0, 2, -6.4f, 29.4f, -58.5f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 261; C_PRJ_EQL holds 768.
	/// </summary>
	public static CAM_DAT[] camdat_yor_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -9.8f, 5.2f, 114.8f),
		CAM_DAT.T_SET_VAL(0, 2, -2.3f, 6.1f, 110.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -11.7f, 5.2f, 108.9f),
		CAM_DAT.T_MOV_EQL(0, 2, -6.3f, 6.1f, 102f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 262. Camera and target drop 2.2 in height at fixed x and z.
	/// </summary>
	public static CAM_DAT[] camdat_yor_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -5.2f, 4.5f, 172.8f),
		CAM_DAT.T_SET_VAL(0, 2, -5.3f, 4.7f, 167.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -5.2f, 2.3f, 172.8f),
		CAM_DAT.T_MOV_EQL(0, 2, -5.3f, 2.5f, 167.6f),
		CAM_DAT.C_DAT_END(730)
	};

	/// <summary>
	/// Entry 263, the first of camconte_result_nightride_t's calls, 263 to 265. The camera heights
	/// are negative, -28.2 and -17.5.
	/// </summary>
	public static CAM_DAT[] camdat_mdt_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 700f, 720),
		CAM_DAT.C_SET_VAL(0, 2, 722.6f, -28.2f, 75.5f),
		CAM_DAT.T_SET_VAL(0, 2, -52.8f, 106.2f, 359.5f),
		CAM_DAT.C_MOV_DEC(0, 2, 722.6f, -17.5f, 76.5f),
		CAM_DAT.T_MOV_DEC(0, 2, -52.8f, 40.7f, 359.5f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 264. It has the all-2 layout of camdat_tok_result_4, but the camera z decreases, from
	/// 325 to 150.
	/// </summary>
	public static CAM_DAT[] camdat_mdt_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 10f, 5f, 325f),
		CAM_DAT.T_SET_VAL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 150f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 265; same values as camdat_mdd_result_3, kept as a separate array.
	/// </summary>
	public static CAM_DAT[] camdat_mdt_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10f, 2f, 140f),
		CAM_DAT.T_SET_VAL(0, 2, -100f, 30f, 0f),
		CAM_DAT.C_MOV_EQL(0, 2, 10f, 2f, 30f),
		CAM_DAT.T_MOV_EQL(0, 2, -30f, 15f, 0f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 266, the first of camconte_result_nightride_d's calls, 266 to 268.
	/// </summary>
	public static CAM_DAT[] camdat_mdd_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 720),
		CAM_DAT.C_SET_VAL(0, 2, 32.3f, 0.8f, 244.2f),
		CAM_DAT.T_SET_VAL(0, 2, -104f, 44f, 0f),
		CAM_DAT.C_MOV_DEC(0, 2, 73.1f, 16.3f, 244.2f),
		CAM_DAT.T_MOV_DEC(0, 2, -91.1f, 44f, -4.8f),
		CAM_DAT.C_DAT_END(720)
	};

	/// <summary>
	/// Entry 267; all-2 layout with the camera z going from 270 to 100.
	/// </summary>
	public static CAM_DAT[] camdat_mdd_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 10f, 5f, 270f),
		CAM_DAT.T_SET_VAL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 100f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(630)
	};

	/// <summary>
	/// Entry 268; identical in value to camdat_mdt_result_3.
	/// </summary>
	public static CAM_DAT[] camdat_mdd_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(710f, 710f, 1),
		CAM_DAT.C_SET_VAL(0, 2, 10f, 2f, 140f),
		CAM_DAT.T_SET_VAL(0, 2, -100f, 30f, 0f),
		CAM_DAT.C_MOV_EQL(0, 2, 10f, 2f, 30f),
		CAM_DAT.T_MOV_EQL(0, 2, -30f, 15f, 0f),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 269, the first of camconte_result_shinhanshin's five calls, 269 to 273; same values as
	/// camdat_han_result_1.
	/// </summary>
	public static CAM_DAT[] camdat_shinhan_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(690f, 690f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -320.7f, 18.5f, -88.1f),
		CAM_DAT.T_SET_VAL(0, 2, 0f, 3.5f, 81.3f),
		CAM_DAT.C_MOV_EQL(0, 2, -355.4f, 21.6f, -19.2f),
		CAM_DAT.T_MOV_EQL(0, 2, 0f, 3.5f, 81.3f),
		CAM_DAT.C_DAT_END(780)
	};

	/// <summary>
	/// Entry 270; same values as camdat_han_result_2, and its DEC end points repeat in entry 271.
	/// </summary>
	public static CAM_DAT[] camdat_shinhan_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(670f, 670f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -8.6f, 9.3f, -8.5f),
		CAM_DAT.T_SET_VAL(0, 2, -5.7f, 9.7f, -6.3f),
		CAM_DAT.C_MOV_DEC(0, 2, -8.6f, 2.2f, -8.5f),
		CAM_DAT.T_MOV_DEC(0, 2, -5.7f, 2.7f, -6.3f),
		CAM_DAT.C_DAT_END(710)
	};

	/// <summary>
	/// Entry 271; same as camdat_han_result_3.
	/// </summary>
	public static CAM_DAT[] camdat_shinhan_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_EQL(0, 2, -8.6f, 2.2f, -8.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -5.7f, 2.7f, -6.3f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 272; same as camdat_han_result_4.
	/// </summary>
	public static CAM_DAT[] camdat_shinhan_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -33.5f, 16.7f, 126.5f),
		CAM_DAT.T_SET_VAL(0, 2, -37.4f, 15.9f, 131.1f),
		CAM_DAT.C_MOV_EQL(0, 2, -39.7f, 15.2f, 91.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -43.5f, 14.4f, 96.2f),
		CAM_DAT.C_DAT_END(1100)
	};

	/// <summary>
	/// Entry 273; same as camdat_han_result_5.
	/// </summary>
	public static CAM_DAT[] camdat_shinhan_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 10f, 5f, 1130f),
		CAM_DAT.T_SET_VAL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 1250f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 278, the first of camconte_result_meydan's calls, 278 to 282; same values as
	/// camdat_kyo_result_1. Entries 274 to 277 sit between the shinhan and mei arrays and hold the
	/// second listing of the chu_result fields.
	/// </summary>
	public static CAM_DAT[] camdat_mei_result_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -124.8f, 21.4f, -267.7f),
		CAM_DAT.T_SET_VAL(0, 2, -119.1f, 20.9f, -262.8f),
		CAM_DAT.C_MOV_EQL(0, 2, -124.8f, 21f, -269.5f),
		CAM_DAT.T_MOV_EQL(0, 2, -124f, 21.2f, -263.6f),
		CAM_DAT.C_DAT_END(840)
	};

	/// <summary>
	/// Entry 279; same as camdat_kyo_result_2.
	/// </summary>
	public static CAM_DAT[] camdat_mei_result_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(870f, 870f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -18f, 2.7f, 2.7f),
		CAM_DAT.T_SET_VAL(0, 2, -23.6f, 2.8f, 0.6f),
		CAM_DAT.C_MOV_DEC(0, 2, 8.1f, 2.7f, 3.4f),
		CAM_DAT.T_MOV_DEC(0, 2, 2.4f, 2.5f, 1.9f),
		CAM_DAT.C_DAT_END(700)
	};

	/// <summary>
	/// Entry 280; same as camdat_kyo_result_3, keeping the DEC steps.
	/// </summary>
	public static CAM_DAT[] camdat_mei_result_3 = new CAM_DAT[]
	{
		CAM_DAT.C_MOV_DEC(0, 2, 8.1f, 2.7f, 3.4f),
		CAM_DAT.T_MOV_DEC(0, 2, 2.4f, 2.5f, 1.9f),
		CAM_DAT.C_DAT_END(60)
	};

	/// <summary>
	/// Entry 281; same as camdat_kyo_result_4.
	/// </summary>
	public static CAM_DAT[] camdat_mei_result_4 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(770f, 770f, 1),
		CAM_DAT.C_SET_VAL(0, 2, -227.1f, 21.8f, 89.7f),
		CAM_DAT.T_SET_VAL(0, 2, -222.1f, 21.3f, 86.6f),
		CAM_DAT.C_MOV_EQL(0, 2, -165.4f, 21.8f, 190.3f),
		CAM_DAT.T_MOV_EQL(0, 2, -160.4f, 21.3f, 187.2f),
		CAM_DAT.C_DAT_END(840)
	};

	/// <summary>
	/// Entry 282; same as camdat_kyo_result_5.
	/// </summary>
	public static CAM_DAT[] camdat_mei_result_5 = new CAM_DAT[]
	{
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_SET_VAL(2, 2, 20f, 5f, 1100f),
		CAM_DAT.T_SET_VAL(2, 2, -130f, 5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 2, 10f, 5f, 1220f),
		CAM_DAT.T_MOV_EQL(2, 2, 10f, 5f, 0f),
		CAM_DAT.C_DAT_END(600)
	};

	/// <summary>
	/// Entry 283, called first by camconte_replay_start1_r; camconte_replay_start1_k skips it and
	/// calls only 284. Its C_SET_VAL point (23, 20, 7) is entry 284's C_PAN_VAL point.
	/// </summary>
	public static CAM_DAT[] camdat_replay_start1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 8, 23f, 20f, 7f),
		CAM_DAT.T_SET_VAL(2, 8, 7f, -2f, 0f),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 284. C_PAN_VAL and T_SET_VAL repeat entry 283's values, then a T_MOV_DEC step takes
	/// the target to (7, 1.5, 4).
	/// </summary>
	public static CAM_DAT[] camdat_replay_start1_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 8, 23f, 20f, 7f),
		CAM_DAT.T_SET_VAL(2, 8, 7f, -2f, 0f),
		CAM_DAT.T_MOV_DEC(2, 8, 7f, 1.5f, 4f),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 285, run only by camconte_replay_start2_r, before entry 286.
	/// </summary>
	public static CAM_DAT[] camdat_replay_start2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 8, 6f, 0.5f, 20f),
		CAM_DAT.T_SET_VAL(2, 8, 6f, 0.8f, 0f),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 286, shared by start2_r and start2_k; it adds a T_MOV_EQL to entry 285's two steps.
	/// </summary>
	public static CAM_DAT[] camdat_replay_start2_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 8, 6f, 0.5f, 20f),
		CAM_DAT.T_SET_VAL(2, 8, 6f, 0.8f, 0f),
		CAM_DAT.T_MOV_EQL(2, 8, 6f, 0.5f, 5f),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 287, run only by camconte_replay_start3_r, before entry 288. Its two SET steps equal
	/// those of camdat_replay_nakayama2_1.
	/// </summary>
	public static CAM_DAT[] camdat_replay_start3_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 0, 0f, 2f, -2f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 1.2f, 0f),
		CAM_DAT.C_PRJ_EQL(700f, 700f, 270),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 288, shared by start3_r and start3_k. It moves with C_MOV_ACL and T_MOV_ACL, while
	/// C_PRJ_EQL goes from 700 to 1300 with 180, below the 270 at C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_replay_start3_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 0, 0f, 2f, -2f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 1.2f, 0f),
		CAM_DAT.C_MOV_ACL(0, 0, 0f, 4f, -20f),
		CAM_DAT.T_MOV_ACL(0, 0, 0f, 3f, 0f),
		CAM_DAT.C_PRJ_EQL(700f, 1300f, 180),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 289, called by camconte_replay_orijinal1. C_QUK_SET takes two floats and two ints
	/// (here 60 and 180) and appears only in replay arrays. camdat_replay_orijinal10_1 has the same
	/// layout with different C_PAN_VAL and T_PAN_VAL x values.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, -0.7f, 0.3f, 30f),
		CAM_DAT.T_PAN_VAL(2, 7, 6f, 2f, 20f),
		CAM_DAT.C_PRJ_EQL(1000f, 1000f, 220),
		CAM_DAT.C_QUK_SET(0.003f, 0.004f, 60, 180),
		CAM_DAT.C_DAT_END(220)
	};

	/// <summary>
	/// Entry 290. It is the only array here with a C_ROL_EQL step, going from -0.1 to 0.2 with 300,
	/// like its C_PRJ_EQL and C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 1.5f, 3.5f, 12f),
		CAM_DAT.T_SET_VAL(2, 7, 2f, 2f, 0f),
		CAM_DAT.C_ROL_EQL(-0.1f, 0.2f, 300),
		CAM_DAT.C_PRJ_EQL(1000f, 1600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 291, called by camconte_replay_orijinal3 after CAM_FIXRANK_SET. The 300 in C_PRJ_EQL
	/// is below the 360 end value.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal3_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, 1.7f, 0.6f, -3f),
		CAM_DAT.T_SET_VAL(0, 10, -1.6f, 0.6f, 0.4f),
		CAM_DAT.C_MOV_DEC(0, 10, 1.6f, 1.5f, 3f),
		CAM_DAT.T_MOV_DEC(0, 10, -1.7f, 1.5f, -1.6f),
		CAM_DAT.C_PRJ_EQL(600f, 700f, 300),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 292, called after CAM_RANK_SET in camconte_replay_orijinal4; C_PRJ_EQL shrinks from
	/// 1800 to 1200.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal4_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 10f, 1.4f, 10f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1.5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 10, 14f, 4f, 5f),
		CAM_DAT.T_MOV_EQL(2, 10, 0f, 2.5f, 0f),
		CAM_DAT.C_PRJ_EQL(1800f, 1200f, 330),
		CAM_DAT.C_DAT_END(330)
	};

	/// <summary>
	/// Entry 293, also called after CAM_RANK_SET; C_PRJ_EQL holds 3000 with 460, like C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal5_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 10, -4.5f, 1.5f, 110f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1.2f, 0f),
		CAM_DAT.C_PRJ_EQL(3000f, 3000f, 460),
		CAM_DAT.C_DAT_END(460)
	};

	/// <summary>
	/// Entry 294, called after CAM_FIXRANK_SET. The camera x crosses from 1.4 to -1.5 and the
	/// target x from -1 to 0.9.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal6_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 1.4f, 2f, 3f),
		CAM_DAT.T_SET_VAL(2, 10, -1f, 0.8f, 0f),
		CAM_DAT.C_MOV_DEC(2, 10, -1.5f, 1.4f, 3f),
		CAM_DAT.T_MOV_DEC(2, 10, 0.9f, 0.8f, 0f),
		CAM_DAT.C_PRJ_EQL(768f, 768f, 1),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 295, called after CAM_FIXRANK_SET; it has no C_PRJ step.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal7_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, -4f, 3f, 0f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1.4f, 0f),
		CAM_DAT.C_MOV_DEC(2, 10, -16f, 3f, 0f),
		CAM_DAT.T_MOV_DEC(2, 10, 0f, 3f, 0f),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 296. Its T_MOV_EQL uses 8 as the second int, while the other steps use 7.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal8_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 12f, 3f, 80f),
		CAM_DAT.T_SET_VAL(2, 7, 2f, 1f, 0f),
		CAM_DAT.T_MOV_EQL(2, 8, 2f, 0.8f, 0f),
		CAM_DAT.C_PRJ_EQL(6000f, 3000f, 480),
		CAM_DAT.C_DAT_END(480)
	};

	/// <summary>
	/// Entry 297; C_PRJ_EQL goes from 3200 to 2000 with 330.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal9_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4.5f, 3f, -40f),
		CAM_DAT.T_SET_VAL(2, 7, 2.5f, -0.5f, 0f),
		CAM_DAT.C_PRJ_EQL(3200f, 2000f, 330),
		CAM_DAT.C_DAT_END(330)
	};

	/// <summary>
	/// Entry 298; it matches entry 289's layout, including the C_QUK_SET ints 60 and 180.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal10_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 3f, 0.3f, 30f),
		CAM_DAT.T_PAN_VAL(2, 7, 3f, 2f, 20f),
		CAM_DAT.C_PRJ_EQL(1000f, 1000f, 220),
		CAM_DAT.C_QUK_SET(0.003f, 0.004f, 60, 180),
		CAM_DAT.C_DAT_END(220)
	};

	/// <summary>
	/// Entry 299, called by camconte_replay_tokyo1. The C_SET_VAL second int is 3 while the
	/// T_SET_VAL one is 7, and C_PRJ_EQL holds 4000; camdat_replay_old_tokyo1_1 follows the same
	/// pattern with other numbers.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tokyo1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 3, -138f, 7f, -370f),
		CAM_DAT.T_SET_VAL(2, 7, 0f, -2.5f, 0f),
		CAM_DAT.C_PRJ_EQL(4000f, 4000f, 270),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 300, called after CAM_RANK_SET; same values as camdat_replay_old_tokyo2_1 at 385.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tokyo2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, -3.5f, 2.5f, 5f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 0.7f, -1f),
		CAM_DAT.C_DAT_END(180)
	};

	/// <summary>
	/// Entry 301; C_PRJ_EQL carries 200, while C_DAT_END carries 280.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nakayama1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 2f, 0.3f, 205f),
		CAM_DAT.T_PAN_VAL(2, 7, 2f, 0f, 0f),
		CAM_DAT.C_PRJ_EQL(4000f, 4000f, 200),
		CAM_DAT.C_DAT_END(280)
	};

	/// <summary>
	/// Entry 302: two SET steps and an end of 240.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nakayama2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 0, 0f, 2f, -2f),
		CAM_DAT.T_SET_VAL(0, 0, 0f, 1.2f, 0f),
		CAM_DAT.C_DAT_END(240)
	};

	/// <summary>
	/// Entry 303, called by both camconte_replay_hanshin1 and camconte_replay_shinhanshin1. It is
	/// one of two arrays with C_PRJ_ACL; camdat_replay_shinhanshin1_1 holds the same values.
	/// </summary>
	public static CAM_DAT[] camdat_replay_hanshin1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 2f, 0.51f, 70f),
		CAM_DAT.T_PAN_VAL(2, 7, 6f, 0f, 4f),
		CAM_DAT.C_PRJ_ACL(800f, 800f, 270),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 304, called by both camconte_replay_hanshin2 and camconte_replay_shinhanshin2. It
	/// holds only a C_DAT_END(0), the single-entry form used by many course replay slots below.
	/// </summary>
	public static CAM_DAT[] camdat_replay_hanshin2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 305. Its T_SET_VAL second int is 8 while C_PAN_VAL uses 7; C_PRJ_EQL goes from 2000 to
	/// 1300.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kyoto1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 30f, 0.3f, 33f),
		CAM_DAT.T_SET_VAL(2, 8, 0f, 3f, 0f),
		CAM_DAT.C_PRJ_EQL(2000f, 1300f, 360),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 306, called by camconte_replay_kyoto2; it holds only the end entry.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kyoto2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 307, called by camconte_replay_chukyo1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_chukyo1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 308, called by camconte_replay_chukyo2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_chukyo2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 309, called by camconte_replay_niigata1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_niigata1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 310, called by camconte_replay_niigata2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_niigata2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 311, called by camconte_replay_kokura1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kokura1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 312, called by camconte_replay_kokura2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kokura2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 313, called by camconte_replay_fukushima1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_fukushima1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 314, called by camconte_replay_fukushima2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_fukushima2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 315, called by camconte_replay_sapporo1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_sapporo1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 316, called by camconte_replay_sapporo2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_sapporo2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 317, called by camconte_replay_hakodate1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_hakodate1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 318, called by camconte_replay_hakodate2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_hakodate2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 319, called by camconte_replay_ohi1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_ohi1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 320, called by camconte_replay_ohi2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_ohi2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 321, called by camconte_replay_ohi_n1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_ohi_n1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 322, called by camconte_replay_ohi_n2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_ohi_n2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 323, called by camconte_replay_kawasaki1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kawasaki1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 324, reached by CAM_CALL(324) in both camconte_replay_kawasaki2 and
	/// camconte_replay_kawasaki_n2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kawasaki2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 325, called by camconte_replay_kawasaki_n1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kawasaki_n1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 326; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kawasaki_n2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 327, called by camconte_replay_morioka1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_morioka1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 328, called by camconte_replay_morioka2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_morioka2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 329, called by camconte_replay_nagoya1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nagoya1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 330, called by camconte_replay_nagoya2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nagoya2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 331, called by camconte_replay_funabashi1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_funabashi1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 332, called by camconte_replay_funabashi2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_funabashi2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 333. Its T_SET_VAL second int is 9 while C_PAN_VAL uses 7; C_PRJ_EQL grows from 3000
	/// to 3600 with 400.
	/// </summary>
	public static CAM_DAT[] camdat_replay_longchanp1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 8f, 2.3f, 120f),
		CAM_DAT.T_SET_VAL(2, 9, 3f, 1.4f, 0f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 400),
		CAM_DAT.C_DAT_END(400)
	};

	/// <summary>
	/// Entry 334, called after CAM_FIXRANK_SET. camdat_replay_longchanp_s1_1 at 335 repeats every
	/// value except its end.
	/// </summary>
	public static CAM_DAT[] camdat_replay_longchanp2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 5f, 1.4f, -0.3f),
		CAM_DAT.T_SET_VAL(2, 10, 4f, 1.4f, -0.2f),
		CAM_DAT.C_PRJ_EQL(1800f, 1800f, 280),
		CAM_DAT.C_DAT_END(280)
	};

	/// <summary>
	/// Entry 335. C_PRJ_EQL still carries 280, while C_DAT_END carries 580 instead of entry 334's
	/// 280.
	/// </summary>
	public static CAM_DAT[] camdat_replay_longchanp_s1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 5f, 1.4f, -0.3f),
		CAM_DAT.T_SET_VAL(2, 10, 4f, 1.4f, -0.2f),
		CAM_DAT.C_PRJ_EQL(1800f, 1800f, 280),
		CAM_DAT.C_DAT_END(580)
	};

	/// <summary>
	/// Entry 336, called by camconte_replay_longchanp_s2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_longchanp_s2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 337, called by camconte_replay_deauville1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_deauville1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 338, called by camconte_replay_deauville2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_deauville2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 339, called by camconte_replay_saintcloud1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_saintcloud1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 340, called by camconte_replay_saintcloud2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_saintcloud2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 341, called by camconte_replay_chantilly1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_chantilly1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 342, called by camconte_replay_chantilly2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_chantilly2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 343. camdat_replay_newmarket_r1_1 at 345 holds the same values as a separate array.
	/// </summary>
	public static CAM_DAT[] camdat_replay_newmarket_i1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 2.5f, 20f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 0f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 344, called by camconte_replay_newmarket_i2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_newmarket_i2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 345, with the same values as entry 343. camdat_replay_curragh1_1 differs from both
	/// only in a target height of 1.5 instead of 0.
	/// </summary>
	public static CAM_DAT[] camdat_replay_newmarket_r1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 2.5f, 20f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 0f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 346, called by camconte_replay_newmarket_r2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_newmarket_r2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 347. Its C_PAN_VAL has z 0, and C_PRJ_EQL grows from 1400 to 2600 with 280.
	/// </summary>
	public static CAM_DAT[] camdat_replay_ascot1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 20f, 10f, 0f),
		CAM_DAT.T_SET_VAL(2, 7, 5f, 0f, -2f),
		CAM_DAT.C_PRJ_EQL(1400f, 2600f, 280),
		CAM_DAT.C_DAT_END(280)
	};

	/// <summary>
	/// Entry 348; C_PRJ_EQL carries 300, while C_DAT_END carries 360.
	/// </summary>
	public static CAM_DAT[] camdat_replay_ascot2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 5f, 1.3f, 100f),
		CAM_DAT.T_PAN_VAL(2, 7, 5f, 1.7f, 0f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 349. C_PRJ_EQL carries 480, more than the 360 at C_DAT_END; C_QUK_SET's ints are 60
	/// and 360.
	/// </summary>
	public static CAM_DAT[] camdat_replay_epsom1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 3f, 0.3f, 150f),
		CAM_DAT.T_SET_VAL(2, 7, 3f, 1.5f, 0f),
		CAM_DAT.C_PRJ_EQL(3000f, 3000f, 480),
		CAM_DAT.C_QUK_SET(0.01f, 0.013f, 60, 360),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 350, called by camconte_replay_epsom2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_epsom2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 351; camdat_replay_york2_1 at 393 holds the same values.
	/// </summary>
	public static CAM_DAT[] camdat_replay_curragh1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 2.5f, 20f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 1.5f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 352, called by camconte_replay_curragh2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_curragh2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 353, called by camconte_replay_arlingtonpark1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_arlingtonpark1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 354, called by camconte_replay_arlingtonpark2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_arlingtonpark2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 355, called by camconte_replay_belmontpark1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_belmontpark1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 356, called by camconte_replay_belmontpark2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_belmontpark2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 357, the first of camconte_replay_churchilldowns1's two calls. Its C_MOV_ACL and
	/// T_MOV_ACL end points are the SET points of entry 358.
	/// </summary>
	public static CAM_DAT[] camdat_replay_churchilldowns1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, -7f, 2.8f, -10f),
		CAM_DAT.T_SET_VAL(2, 7, 2f, 4f, -3f),
		CAM_DAT.C_MOV_ACL(2, 7, -5f, 2f, 5f),
		CAM_DAT.T_MOV_ACL(2, 7, 2f, 3f, -3f),
		CAM_DAT.C_PRJ_EQL(800f, 800f, 280),
		CAM_DAT.C_DAT_END(280)
	};

	/// <summary>
	/// Entry 358, run second. It starts where entry 357's ACL steps end and has no MOV step; its
	/// C_PRJ_EQL carries 280 against an end of 90.
	/// </summary>
	public static CAM_DAT[] camdat_replay_churchilldowns1_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, -5f, 2f, 5f),
		CAM_DAT.T_SET_VAL(2, 7, 2f, 3f, -3f),
		CAM_DAT.C_PRJ_EQL(800f, 800f, 280),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 359, called by camconte_replay_churchilldowns2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_churchilldowns2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 360, called by camconte_replay_pimlico1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_pimlico1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 361, called by camconte_replay_pimlico2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_pimlico2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 362, called by camconte_replay_nadalsheba1; its first four entries match entry 363.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nadalsheba1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 0.5f, 16f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 1.5f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300),
		CAM_DAT.C_DAT_END(420)
	};

	/// <summary>
	/// Entry 363. camdat_replay_gallop1_1 and _2 at 366 and 367 repeat these values as separate
	/// arrays.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nadalsheba2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 0.5f, 16f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 1.5f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 364, called by camconte_replay_shatin1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_shatin1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 365, called by camconte_replay_shatin2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_shatin2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 366; same values as entry 363.
	/// </summary>
	public static CAM_DAT[] camdat_replay_gallop1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 0.5f, 16f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 1.5f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 367; same values as entry 366.
	/// </summary>
	public static CAM_DAT[] camdat_replay_gallop2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 0.5f, 16f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 1.5f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 368, called by camconte_replay_santaanitapark1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_santaanitapark1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 369, called by camconte_replay_santaanitapark2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_santaanitapark2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 370, called by camconte_replay_hollywoodpark1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_hollywoodpark1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 371, called by camconte_replay_hollywoodpark2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_hollywoodpark2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 372, called by camconte_replay_urawa1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_urawa1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 373, called by camconte_replay_urawa2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_urawa2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 374, called by camconte_replay_asahikawa1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_asahikawa1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 375, called by camconte_replay_asahikawa2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_asahikawa2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 376, called by camconte_replay_mooneevalley1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_mooneevalley1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 377, called by camconte_replay_mooneevalley2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_mooneevalley2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 378, called by camconte_replay_kranji1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kranji1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 379, called by camconte_replay_kranji2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kranji2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 380. T_SET_VAL starts the target at z -10 and T_MOV_ACL carries it to z 80, while
	/// C_PRJ_EQL goes from 1024 to 2000 with 320.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal_t1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 22f, 4f, 25f),
		CAM_DAT.T_SET_VAL(2, 7, 0f, 0f, -10f),
		CAM_DAT.T_MOV_ACL(2, 7, 0f, 1.5f, 80f),
		CAM_DAT.C_PRJ_EQL(1024f, 2000f, 320),
		CAM_DAT.C_DAT_END(320)
	};

	/// <summary>
	/// Entry 381. camdat_replay_orijinal_d1_1 at 382 uses the same numbers with DEC steps, and
	/// camdat_replay_york1_1 at 392 repeats these EQL steps exactly.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal_t2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 3.5f, -10f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 0f, 0f),
		CAM_DAT.C_MOV_EQL(2, 7, 4f, 3.2f, -25f),
		CAM_DAT.T_MOV_EQL(2, 7, 4f, 3f, 0f),
		CAM_DAT.C_PRJ_EQL(1500f, 1500f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 382, the DEC form of entry 381.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal_d1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 3.5f, -10f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 0f, 0f),
		CAM_DAT.C_MOV_DEC(2, 7, 4f, 3.2f, -25f),
		CAM_DAT.T_MOV_DEC(2, 7, 4f, 3f, 0f),
		CAM_DAT.C_PRJ_EQL(1500f, 1500f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 383: two SET steps and an end of 240.
	/// </summary>
	public static CAM_DAT[] camdat_replay_orijinal_d2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, -15f, 3.5f, 0f),
		CAM_DAT.T_SET_VAL(2, 7, 0f, 1.5f, 0f),
		CAM_DAT.C_DAT_END(240)
	};

	/// <summary>
	/// Entry 384. Like entry 299, its camera SET uses 3 as the second int and its target SET uses
	/// 7, with C_PRJ_EQL at 4000.
	/// </summary>
	public static CAM_DAT[] camdat_replay_old_tokyo1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 3, -117.8f, 14.2f, -289.2f),
		CAM_DAT.T_SET_VAL(2, 7, 0f, -4.9f, -10.5f),
		CAM_DAT.C_PRJ_EQL(4000f, 4000f, 270),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 385, called after CAM_RANK_SET; same values as entry 300.
	/// </summary>
	public static CAM_DAT[] camdat_replay_old_tokyo2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, -3.5f, 2.5f, 5f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 0.7f, -1f),
		CAM_DAT.C_DAT_END(180)
	};

	/// <summary>
	/// Entry 386, called by camconte_replay_kanazawa1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kanazawa1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 387, called by camconte_replay_kanazawa2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kanazawa2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 388, called by camconte_replay_kasamatsu1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kasamatsu1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 389, called by camconte_replay_kasamatsu2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_kasamatsu2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 390, called by camconte_replay_lonestar1; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_lonestar1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 391, called by camconte_replay_lonestar2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_lonestar2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 392; same values as entry 381.
	/// </summary>
	public static CAM_DAT[] camdat_replay_york1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 3.5f, -10f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 0f, 0f),
		CAM_DAT.C_MOV_EQL(2, 7, 4f, 3.2f, -25f),
		CAM_DAT.T_MOV_EQL(2, 7, 4f, 3f, 0f),
		CAM_DAT.C_PRJ_EQL(1500f, 1500f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 393; same values as entry 351.
	/// </summary>
	public static CAM_DAT[] camdat_replay_york2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 4f, 2.5f, 20f),
		CAM_DAT.T_SET_VAL(2, 7, 4f, 1.5f, -5f),
		CAM_DAT.C_PRJ_EQL(3000f, 3600f, 300),
		CAM_DAT.C_DAT_END(300)
	};

	/// <summary>
	/// Entry 394, the first of camconte_replay_nightride_t1's two calls. Its camera end point (20,
	/// 3, 0) is entry 395's C_PAN_VAL point, and its target end point (3, 0.5, 0) is entry 395's
	/// T_SET_VAL.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nightride_t1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 3f, 5f, 7f),
		CAM_DAT.T_SET_VAL(2, 7, 3f, 1.5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 7, 20f, 3f, 0f),
		CAM_DAT.T_MOV_EQL(2, 7, 3f, 0.5f, 0f),
		CAM_DAT.C_DAT_END(400)
	};

	/// <summary>
	/// Entry 395. It picks up entry 394's end points and then lowers the target to height -2.5.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nightride_t1_2 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 20f, 3f, 0f),
		CAM_DAT.T_SET_VAL(2, 7, 3f, 0.5f, 0f),
		CAM_DAT.T_MOV_EQL(2, 7, 3f, -2.5f, 0f),
		CAM_DAT.C_DAT_END(240)
	};

	/// <summary>
	/// Entry 396, called by camconte_replay_nightride_t2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nightride_t2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 397, called after CAM_UMABAN_SET in camconte_replay_nightride_d1. C_PRJ_EQL carries 1,
	/// while C_DAT_END carries 540.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nightride_d1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 7f, 10f, 50f),
		CAM_DAT.T_SET_VAL(2, 7, 7f, -1.5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 7, 20f, 10f, -30f),
		CAM_DAT.T_MOV_EQL(2, 7, 7f, 3f, 30f),
		CAM_DAT.C_PRJ_EQL(830f, 830f, 1),
		CAM_DAT.C_DAT_END(540)
	};

	/// <summary>
	/// Entry 398, called by camconte_replay_nightride_d2; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_nightride_d2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 399; same values as entry 303.
	/// </summary>
	public static CAM_DAT[] camdat_replay_shinhanshin1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 7, 2f, 0.51f, 70f),
		CAM_DAT.T_PAN_VAL(2, 7, 6f, 0f, 4f),
		CAM_DAT.C_PRJ_ACL(800f, 800f, 270),
		CAM_DAT.C_DAT_END(270)
	};

	/// <summary>
	/// Entry 400; end entry only.
	/// </summary>
	public static CAM_DAT[] camdat_replay_shinhanshin2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_DAT_END(0)
	};

	/// <summary>
	/// Entry 401, the first of four calls (401 to 404) in camconte_replay_straight1, which runs
	/// after CAM_FIXRANK_SET; it ends with 90.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 0f, 2.3f, -5f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1.2f, 3f),
		CAM_DAT.C_PRJ_EQL(1200f, 1200f, 1),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 402. Its move end points (15, 3, 0) and (0, -0.5, 0) are the SET points of entry 403.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight1_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 0f, 2.5f, -7f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1.4f, 3f),
		CAM_DAT.C_MOV_EQL(2, 10, 15f, 3f, 0f),
		CAM_DAT.T_MOV_EQL(2, 10, 0f, -0.5f, 0f),
		CAM_DAT.C_PRJ_EQL(1200f, 1200f, 120),
		CAM_DAT.C_DAT_END(120)
	};

	/// <summary>
	/// Entry 403. The target rises from height -0.5 to 1.5, which is entry 404's SET target, and
	/// C_PRJ_EQL goes from 1200 to 1600, entry 404's value. Its C_QUK_SET has 0 as the first int
	/// and 360 as the second, like C_DAT_END.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight1_3 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 15f, 3f, 0f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, -0.5f, 0f),
		CAM_DAT.C_MOV_EQL(2, 10, 15f, 3f, 0f),
		CAM_DAT.T_MOV_EQL(2, 10, 0f, 1.5f, 0f),
		CAM_DAT.C_PRJ_EQL(1200f, 1600f, 300),
		CAM_DAT.C_QUK_SET(0.01f, 0.012f, 0, 360),
		CAM_DAT.C_DAT_END(360)
	};

	/// <summary>
	/// Entry 404, the last of the straight1 calls; the second int of its C_QUK_SET, 1500, equals
	/// its C_DAT_END value.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight1_4 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 15f, 3f, 0f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1.5f, 0f),
		CAM_DAT.C_PRJ_EQL(1600f, 1600f, 1),
		CAM_DAT.C_QUK_SET(0.01f, 0.012f, 0, 1500),
		CAM_DAT.C_DAT_END(1500)
	};

	/// <summary>
	/// Entry 405, the first of camconte_replay_straight2's calls, 405 to 407; it ends with 15.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 0, 0.4f, 1.8f, 4.7f),
		CAM_DAT.T_SET_VAL(2, 0, 0.4f, 1.2f, 0f),
		CAM_DAT.C_PRJ_EQL(1700f, 1700f, 1),
		CAM_DAT.C_DAT_END(15)
	};

	/// <summary>
	/// Entry 406. The camera move uses 3 as its second int while the other steps use 0. Its end
	/// point (30, 8, 7) is entry 407's C_PAN_VAL point, and C_PRJ_DEC goes from 2200 to 1400.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight2_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 0, 0.4f, 1.8f, 4.7f),
		CAM_DAT.T_SET_VAL(2, 0, 0f, 1.2f, 0f),
		CAM_DAT.C_MOV_DEC(2, 3, 30f, 8f, 7f),
		CAM_DAT.T_MOV_DEC(2, 0, 0f, 0f, -4f),
		CAM_DAT.C_PRJ_DEC(2200f, 1400f, 90),
		CAM_DAT.C_DAT_END(90)
	};

	/// <summary>
	/// Entry 407. Its T_SET_VAL z of -4 is entry 406's target end, and C_PRJ_DEC starts at 1400,
	/// where entry 406 stopped.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight2_3 = new CAM_DAT[]
	{
		CAM_DAT.C_PAN_VAL(2, 3, 30f, 8f, 7f),
		CAM_DAT.T_SET_VAL(2, 0, 0f, 0f, -4f),
		CAM_DAT.T_MOV_EQL(2, 0, 0f, 0f, -2f),
		CAM_DAT.C_PRJ_DEC(1400f, 1800f, 150),
		CAM_DAT.C_DAT_END(150)
	};

	/// <summary>
	/// Entry 408, the first of camconte_replay_straight3's two calls; its DEC end points become
	/// entry 409's SET points.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight3_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 15f, 5f, -2.5f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, -1.5f, -15f),
		CAM_DAT.C_MOV_DEC(2, 10, 15f, 3f, -2.5f),
		CAM_DAT.T_MOV_DEC(2, 10, 0f, 1f, -2f),
		CAM_DAT.C_PRJ_EQL(1000f, 1000f, 200),
		CAM_DAT.C_DAT_END(200)
	};

	/// <summary>
	/// Entry 409. It holds entry 408's end points with C_PRJ_EQL at 1000 and an end of 800.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight3_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 10, 15f, 3f, -2.5f),
		CAM_DAT.T_SET_VAL(2, 10, 0f, 1f, -2f),
		CAM_DAT.C_PRJ_EQL(1000f, 1000f, 800),
		CAM_DAT.C_DAT_END(800)
	};

	/// <summary>
	/// Entry 410, the single call of camconte_replay_straight4.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight4_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 6f, 1.8f, 7f),
		CAM_DAT.T_SET_VAL(2, 7, 6f, 1f, 0f),
		CAM_DAT.C_PRJ_EQL(700f, 700f, 120),
		CAM_DAT.C_DAT_END(120)
	};

	/// <summary>
	/// Entry 411, called by camconte_replay_straight5; C_PRJ_EQL holds 2500.
	/// </summary>
	public static CAM_DAT[] camdat_replay_straight5_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 25f, 2.5f, 0.3f),
		CAM_DAT.T_SET_VAL(2, 7, 0f, 0.2f, 0.3f),
		CAM_DAT.C_PRJ_EQL(2500f, 2500f, 120),
		CAM_DAT.C_DAT_END(120)
	};

	/// <summary>
	/// Entry 412, called by camconte_replay_tyukei_start1, whose CAM_END carries 0, while the other
	/// tyukei contes end with 1.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tyukei_start1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 8, 0f, 1f, 0f),
		CAM_DAT.T_SET_VAL(2, 8, 7f, 0f, 0f),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 413; it differs from entry 412 only in a camera second int of 7 instead of 8.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tyukei_start2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 0f, 1f, 0f),
		CAM_DAT.T_SET_VAL(2, 8, 7f, 0f, 0f),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 414; camera and target share the point (0, 1, 0) with second int 7.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tyukei_itidori1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 0f, 1f, 0f),
		CAM_DAT.T_SET_VAL(2, 7, 0f, 1f, 0f),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 415, called by camconte_replay_tyukei_itidori2.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tyukei_itidori2_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 0f, 1f, 0f),
		CAM_DAT.T_SET_VAL(2, 7, 7f, 0f, -2f),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 416, called after CAM_RANK_SET; C_PRJ_EQL holds 1400.
	/// </summary>
	public static CAM_DAT[] camdat_replay_tyukei_straight1_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(2, 7, 0f, 1f, 0f),
		CAM_DAT.T_SET_VAL(2, 7, 6f, 0f, -2f),
		CAM_DAT.C_PRJ_EQL(1400f, 1400f, 1),
		CAM_DAT.C_DAT_END(1)
	};

	/// <summary>
	/// Entry 417, called by camconte_replay_spot_1 after CAM_UMABAN_SET. All eighteen spot arrays
	/// put the camera at (3, 2.3, 1) and end with 100. The second int rises by one per array, from
	/// 10 here to 27 in spot_18, and the target shifts slightly.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_1 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 10, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 10, 0f, 1f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 418, second int 11, called by camconte_replay_spot_2.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_2 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 11, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 11, 0f, 0.9f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 419, second int 12, called by camconte_replay_spot_3.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_3 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 12, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 12, 0f, 1f, 0.5f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 420, second int 13, called by camconte_replay_spot_4.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_4 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 13, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 13, 0.1f, 1f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 421, second int 14, called by camconte_replay_spot_5.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_5 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 14, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 14, 0f, 0.9f, 0.5f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 422, second int 15, called by camconte_replay_spot_6.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_6 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 15, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 15, -0.1f, 1f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 423, second int 16, called by camconte_replay_spot_7.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_7 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 16, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 16, 0.1f, 1.1f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 424, second int 17, called by camconte_replay_spot_8.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_8 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 17, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 17, -0.1f, 1f, 0.5f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 425, second int 18, called by camconte_replay_spot_9.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_9 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 18, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 18, 0.1f, 0.9f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 426, second int 19, called by camconte_replay_spot_10.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_10 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 19, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 19, 0.1f, 1f, 0.3f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 427, second int 20, called by camconte_replay_spot_11.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_11 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 20, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 20, 0.1f, 1f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 428, second int 21, called by camconte_replay_spot_12.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_12 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 21, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 21, 0f, 1f, 0.5f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 429, second int 22, called by camconte_replay_spot_13.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_13 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 22, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 22, 0f, 1f, 0.3f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 430, second int 23, called by camconte_replay_spot_14.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_14 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 23, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 23, 0f, 1.1f, 0.5f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 431, second int 24, called by camconte_replay_spot_15.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_15 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 24, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 24, 0.1f, 1.1f, 0.3f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 432, second int 25, called by camconte_replay_spot_16.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_16 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 25, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 25, -0.1f, 0.9f, 0.4f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 433, second int 26, called by camconte_replay_spot_17.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_17 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 26, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 26, 0f, 0.9f, 0.3f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Entry 434, second int 27, the last entry of camdat_table, called by camconte_replay_spot_18.
	/// </summary>
	public static CAM_DAT[] camdat_replay_spot_18 = new CAM_DAT[]
	{
		CAM_DAT.C_SET_VAL(0, 27, 3f, 2.3f, 1f),
		CAM_DAT.T_SET_VAL(0, 27, -0.1f, 1.1f, 0.3f),
		CAM_DAT.C_DAT_END(100)
	};

	/// <summary>
	/// Position 0 of camconte_table. CAM_CLEAR comes first, then CAM_CALL(0) reaches camdat_table
	/// entry 0, camdat_middle_jky. It closes with CAM_END(0); the result contes and four tyukei
	/// contes close with CAM_END(1) instead.
	/// </summary>
	public static CAM_CONTE[] camconte_middle_jky = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(0),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 1; unlike position 0 it has no CAM_CLEAR before calling entry 1.
	/// </summary>
	public static CAM_CONTE[] camconte_low_jky = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(1),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 2; it calls entry 2 with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_far_jky = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(2),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 3; CAM_CLEAR, then entry 3.
	/// </summary>
	public static CAM_CONTE[] camconte_middle_start = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(3),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 4; it calls entry 4 with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_low_start = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(4),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 5; it calls entry 5 with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_far_start = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(5),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 6, although the first script it runs is camdat_table entry 8. It runs entry 8 and
	/// then entry 9, and it has no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_jky_rev = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(8),
		CAM_CONTE.CAM_CALL(9),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 7. It calls entry 10, camdat_revo_blr_stop, not entry 9, camdat_blr_stop.
	/// </summary>
	public static CAM_CONTE[] camconte_rev_blr_stop = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(10),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 8; it calls entry 11.
	/// </summary>
	public static CAM_CONTE[] camconte_revo_race_end = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(11),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 9; it calls entry 12.
	/// </summary>
	public static CAM_CONTE[] camconte_race_end = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(12),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 10. It calls entry 13 and then entry 14, taking C_BLR_EQL from 12 up to 68.4 and
	/// back to 12.
	/// </summary>
	public static CAM_CONTE[] camconte_abi_blr = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(13),
		CAM_CONTE.CAM_CALL(14),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 11; it calls entry 6.
	/// </summary>
	public static CAM_CONTE[] camconte_jky_sikake = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(6),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 12; it calls entry 7.
	/// </summary>
	public static CAM_CONTE[] camconte_jky_sikake_rfunsya = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(7),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Position 13, the last filled slot before camconte_table's nulls; CAM_CLEAR, then entry 15.
	/// </summary>
	public static CAM_CONTE[] camconte_race_back = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(15),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// After CAM_CLEAR it runs CAM_UMABAN_SET before any call, then entries 67, 68 and 69 in that
	/// order.
	/// </summary>
	public static CAM_CONTE[] camconte_title = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(67),
		CAM_CONTE.CAM_CALL(68),
		CAM_CONTE.CAM_CALL(69),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a single call to entry 70, camdat_title_g1_1.
	/// </summary>
	public static CAM_CONTE[] camconte_title_g1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(70),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 71.
	/// </summary>
	public static CAM_CONTE[] camconte_gate = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(71),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 72 with no CAM_CLEAR; the five kaeshiuma contes map one to one onto entries
	/// 72 to 76.
	/// </summary>
	public static CAM_CONTE[] camconte_kaeshiuma01 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(72),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 73, with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_kaeshiuma02 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(73),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 74, with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_kaeshiuma03 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(74),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 75, with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_kaeshiuma04 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(75),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 76, with no CAM_CLEAR.
	/// </summary>
	public static CAM_CONTE[] camconte_kaeshiuma05 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CALL(76),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 77.
	/// </summary>
	public static CAM_CONTE[] camconte_goal_replay1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(77),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It uses CAM_EFF_CLEAR rather than CAM_CLEAR before calling entry 78.
	/// </summary>
	public static CAM_CONTE[] camconte_patrol = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_EFF_CLEAR(),
		CAM_CONTE.CAM_CALL(78),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It has the same form as camconte_patrol but calls entry 79.
	/// </summary>
	public static CAM_CONTE[] camconte_patrol_side = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_EFF_CLEAR(),
		CAM_CONTE.CAM_CALL(79),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 80.
	/// </summary>
	public static CAM_CONTE[] camconte_goalshot = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(80),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It runs entry 81 and then entry 82, whose C_PRJ_EQL pairs, 780 to 700 and 700 to 780,
	/// reverse each other.
	/// </summary>
	public static CAM_CONTE[] camconte_win_disp = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(81),
		CAM_CONTE.CAM_CALL(82),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 83.
	/// </summary>
	public static CAM_CONTE[] camconte_lose_disp = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(83),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It runs the three identical result arrays, entries 84 to 86, and closes with CAM_END(1), the
	/// form every result conte here uses.
	/// </summary>
	public static CAM_CONTE[] camconte_race_result = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(84),
		CAM_CONTE.CAM_CALL(85),
		CAM_CONTE.CAM_CALL(86),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 87 to 90 in order. Each per-course result conte calls a consecutive run of
	/// camdat_table entries, so inserting an array into that table shifts every later number these
	/// contes use.
	/// </summary>
	public static CAM_CONTE[] camconte_result_tokyo = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(87),
		CAM_CONTE.CAM_CALL(88),
		CAM_CONTE.CAM_CALL(89),
		CAM_CONTE.CAM_CALL(90),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 91 to 94, the nak_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_nakayama = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(91),
		CAM_CONTE.CAM_CALL(92),
		CAM_CONTE.CAM_CALL(93),
		CAM_CONTE.CAM_CALL(94),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 95 to 99; entry 97 repeats entry 96's end points.
	/// </summary>
	public static CAM_CONTE[] camconte_result_hanshin = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(95),
		CAM_CONTE.CAM_CALL(96),
		CAM_CONTE.CAM_CALL(97),
		CAM_CONTE.CAM_CALL(98),
		CAM_CONTE.CAM_CALL(99),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 100 to 104, the kyo_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kyoto = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(100),
		CAM_CONTE.CAM_CALL(101),
		CAM_CONTE.CAM_CALL(102),
		CAM_CONTE.CAM_CALL(103),
		CAM_CONTE.CAM_CALL(104),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 105 to 108, the same arrays camconte_result_shinchukyo reaches at 274 to
	/// 277.
	/// </summary>
	public static CAM_CONTE[] camconte_result_chukyo = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(105),
		CAM_CONTE.CAM_CALL(106),
		CAM_CONTE.CAM_CALL(107),
		CAM_CONTE.CAM_CALL(108),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 109 to 112, the nig_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_niigata = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(109),
		CAM_CONTE.CAM_CALL(110),
		CAM_CONTE.CAM_CALL(111),
		CAM_CONTE.CAM_CALL(112),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 113 to 115, the kok_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kokura = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(113),
		CAM_CONTE.CAM_CALL(114),
		CAM_CONTE.CAM_CALL(115),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 116 to 118, the fuk_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_fukushima = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(116),
		CAM_CONTE.CAM_CALL(117),
		CAM_CONTE.CAM_CALL(118),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 119 to 122, the sap_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_sapporo = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(119),
		CAM_CONTE.CAM_CALL(120),
		CAM_CONTE.CAM_CALL(121),
		CAM_CONTE.CAM_CALL(122),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 123 to 127, the hak_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_hakodate = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(123),
		CAM_CONTE.CAM_CALL(124),
		CAM_CONTE.CAM_CALL(125),
		CAM_CONTE.CAM_CALL(126),
		CAM_CONTE.CAM_CALL(127),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 128 to 130, the ohi_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_ohi = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(128),
		CAM_CONTE.CAM_CALL(129),
		CAM_CONTE.CAM_CALL(130),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 131 to 133, the noi_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_ohi_n = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(131),
		CAM_CONTE.CAM_CALL(132),
		CAM_CONTE.CAM_CALL(133),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 134 to 137, the kaw_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kawasaki = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(134),
		CAM_CONTE.CAM_CALL(135),
		CAM_CONTE.CAM_CALL(136),
		CAM_CONTE.CAM_CALL(137),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 138 to 141, the nka_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kawasaki_n = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(138),
		CAM_CONTE.CAM_CALL(139),
		CAM_CONTE.CAM_CALL(140),
		CAM_CONTE.CAM_CALL(141),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 142 to 144, the mor_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_morioka = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(142),
		CAM_CONTE.CAM_CALL(143),
		CAM_CONTE.CAM_CALL(144),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 145 to 148, the nag_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_nagoya = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(145),
		CAM_CONTE.CAM_CALL(146),
		CAM_CONTE.CAM_CALL(147),
		CAM_CONTE.CAM_CALL(148),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 149 to 152, the fun_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_funabashi = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(149),
		CAM_CONTE.CAM_CALL(150),
		CAM_CONTE.CAM_CALL(151),
		CAM_CONTE.CAM_CALL(152),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 153 to 157, the lon_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_longchanp = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(153),
		CAM_CONTE.CAM_CALL(154),
		CAM_CONTE.CAM_CALL(155),
		CAM_CONTE.CAM_CALL(156),
		CAM_CONTE.CAM_CALL(157),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 158 to 162, the los_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_longchanp_s = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(158),
		CAM_CONTE.CAM_CALL(159),
		CAM_CONTE.CAM_CALL(160),
		CAM_CONTE.CAM_CALL(161),
		CAM_CONTE.CAM_CALL(162),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 163 to 167, the dea_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_deauville = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(163),
		CAM_CONTE.CAM_CALL(164),
		CAM_CONTE.CAM_CALL(165),
		CAM_CONTE.CAM_CALL(166),
		CAM_CONTE.CAM_CALL(167),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 168 to 171, the san_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_saintcloud = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(168),
		CAM_CONTE.CAM_CALL(169),
		CAM_CONTE.CAM_CALL(170),
		CAM_CONTE.CAM_CALL(171),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 172 to 174, the cha_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_chantilly = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(172),
		CAM_CONTE.CAM_CALL(173),
		CAM_CONTE.CAM_CALL(174),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 175 to 179, the nwj_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_newmarket_j = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(175),
		CAM_CONTE.CAM_CALL(176),
		CAM_CONTE.CAM_CALL(177),
		CAM_CONTE.CAM_CALL(178),
		CAM_CONTE.CAM_CALL(179),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 180 to 182, the nwr_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_newmarket_r = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(180),
		CAM_CONTE.CAM_CALL(181),
		CAM_CONTE.CAM_CALL(182),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 183 to 186, the asc_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_ascot = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(183),
		CAM_CONTE.CAM_CALL(184),
		CAM_CONTE.CAM_CALL(185),
		CAM_CONTE.CAM_CALL(186),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 187 to 190, the eps_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_epsom = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(187),
		CAM_CONTE.CAM_CALL(188),
		CAM_CONTE.CAM_CALL(189),
		CAM_CONTE.CAM_CALL(190),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 191 to 194, the cur_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_curragh = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(191),
		CAM_CONTE.CAM_CALL(192),
		CAM_CONTE.CAM_CALL(193),
		CAM_CONTE.CAM_CALL(194),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 195 to 198, the arl_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_arlington = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(195),
		CAM_CONTE.CAM_CALL(196),
		CAM_CONTE.CAM_CALL(197),
		CAM_CONTE.CAM_CALL(198),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 199 to 201, the bel_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_belmont = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(199),
		CAM_CONTE.CAM_CALL(200),
		CAM_CONTE.CAM_CALL(201),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 202 to 205, the chd_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_churchill = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(202),
		CAM_CONTE.CAM_CALL(203),
		CAM_CONTE.CAM_CALL(204),
		CAM_CONTE.CAM_CALL(205),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 206 to 209, the pim_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_pimlico = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(206),
		CAM_CONTE.CAM_CALL(207),
		CAM_CONTE.CAM_CALL(208),
		CAM_CONTE.CAM_CALL(209),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 210 to 213, the uae_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_nadalsheba = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(210),
		CAM_CONTE.CAM_CALL(211),
		CAM_CONTE.CAM_CALL(212),
		CAM_CONTE.CAM_CALL(213),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 214 to 217, the sha_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_shatin = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(214),
		CAM_CONTE.CAM_CALL(215),
		CAM_CONTE.CAM_CALL(216),
		CAM_CONTE.CAM_CALL(217),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 218 to 223, the six gal_result arrays, the most calls of any conte here.
	/// </summary>
	public static CAM_CONTE[] camconte_result_gallop = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(218),
		CAM_CONTE.CAM_CALL(219),
		CAM_CONTE.CAM_CALL(220),
		CAM_CONTE.CAM_CALL(221),
		CAM_CONTE.CAM_CALL(222),
		CAM_CONTE.CAM_CALL(223),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 224 to 226, the ani_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_santaanita = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(224),
		CAM_CONTE.CAM_CALL(225),
		CAM_CONTE.CAM_CALL(226),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 227 to 229, the hol_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_hollywood = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(227),
		CAM_CONTE.CAM_CALL(228),
		CAM_CONTE.CAM_CALL(229),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 230 to 232, the ura_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_urawa = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(230),
		CAM_CONTE.CAM_CALL(231),
		CAM_CONTE.CAM_CALL(232),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 233 to 235, the asa_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_asahikawa = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(233),
		CAM_CONTE.CAM_CALL(234),
		CAM_CONTE.CAM_CALL(235),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 236 to 238, the moo_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_moonee_valley = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(236),
		CAM_CONTE.CAM_CALL(237),
		CAM_CONTE.CAM_CALL(238),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 239 to 241, the krj_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kranji = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(239),
		CAM_CONTE.CAM_CALL(240),
		CAM_CONTE.CAM_CALL(241),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 242 to 244, the ort_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_original_turf = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(242),
		CAM_CONTE.CAM_CALL(243),
		CAM_CONTE.CAM_CALL(244),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 245 to 247, the ord_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_original_dirt = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(245),
		CAM_CONTE.CAM_CALL(246),
		CAM_CONTE.CAM_CALL(247),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 248 to 250, the otk_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_old_tokyo = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(248),
		CAM_CONTE.CAM_CALL(249),
		CAM_CONTE.CAM_CALL(250),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 251 to 253, the kan_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kanazawa = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(251),
		CAM_CONTE.CAM_CALL(252),
		CAM_CONTE.CAM_CALL(253),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 254 to 256, the kas_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_kasamatsu = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(254),
		CAM_CONTE.CAM_CALL(255),
		CAM_CONTE.CAM_CALL(256),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 257 to 259, the lst_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_lonestar = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(257),
		CAM_CONTE.CAM_CALL(258),
		CAM_CONTE.CAM_CALL(259),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 260 to 262, the yor_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_york = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(260),
		CAM_CONTE.CAM_CALL(261),
		CAM_CONTE.CAM_CALL(262),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 263 to 265, the mdt_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_nightride_t = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(263),
		CAM_CONTE.CAM_CALL(264),
		CAM_CONTE.CAM_CALL(265),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 266 to 268, the mdd_result arrays.
	/// </summary>
	public static CAM_CONTE[] camconte_result_nightride_d = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(266),
		CAM_CONTE.CAM_CALL(267),
		CAM_CONTE.CAM_CALL(268),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 269 to 273, the shinhan_result arrays, which copy the han_result values.
	/// </summary>
	public static CAM_CONTE[] camconte_result_shinhanshin = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(269),
		CAM_CONTE.CAM_CALL(270),
		CAM_CONTE.CAM_CALL(271),
		CAM_CONTE.CAM_CALL(272),
		CAM_CONTE.CAM_CALL(273),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 274 to 277, the second listing of the chu_result arrays, so it shows the
	/// same data as camconte_result_chukyo.
	/// </summary>
	public static CAM_CONTE[] camconte_result_shinchukyo = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(274),
		CAM_CONTE.CAM_CALL(275),
		CAM_CONTE.CAM_CALL(276),
		CAM_CONTE.CAM_CALL(277),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 278 to 282, the mei_result arrays, which copy the kyo_result values.
	/// </summary>
	public static CAM_CONTE[] camconte_result_meydan = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(278),
		CAM_CONTE.CAM_CALL(279),
		CAM_CONTE.CAM_CALL(280),
		CAM_CONTE.CAM_CALL(281),
		CAM_CONTE.CAM_CALL(282),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It runs entries 283 and 284; the _k form below calls only 284.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_start1_r = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(283),
		CAM_CONTE.CAM_CALL(284),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It runs entries 285 and 286; the _k form calls only 286.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_start2_r = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(285),
		CAM_CONTE.CAM_CALL(286),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It runs entries 287 and 288; the _k form calls only 288.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_start3_r = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(287),
		CAM_CONTE.CAM_CALL(288),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls only entry 284, skipping entry 283, which the _r form runs first.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_start1_k = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(284),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls only entry 286, skipping entry 285.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_start2_k = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(286),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls only entry 288, skipping entry 287.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_start3_k = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(288),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 289.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(289),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 290.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(290),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET runs after CAM_CLEAR and before the call to entry 291, as it does in
	/// orijinal6, orijinal7, longchanp2 and the straight contes.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal3 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(291),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_RANK_SET runs before the call to entry 292. orijinal5, replay_tokyo2, replay_old_tokyo2
	/// and tyukei_straight use CAM_RANK_SET too; the FIXRANK contes use the other form.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal4 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_RANK_SET(),
		CAM_CONTE.CAM_CALL(292),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_RANK_SET, then a call to entry 293.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal5 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_RANK_SET(),
		CAM_CONTE.CAM_CALL(293),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then a call to entry 294.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal6 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(294),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then a call to entry 295.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal7 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(295),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 296.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal8 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(296),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 297.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal9 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(297),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 298.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal10 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(298),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_CLEAR, then a call to entry 299.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tokyo1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(299),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_RANK_SET, then a call to entry 300.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tokyo2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_RANK_SET(),
		CAM_CONTE.CAM_CALL(300),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 301.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nakayama1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(301),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 302.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nakayama2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(302),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 303, the same entry camconte_replay_shinhanshin1 calls.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_hanshin1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(303),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 304, which holds only an end entry; camconte_replay_shinhanshin2 calls it
	/// too.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_hanshin2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(304),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 305.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kyoto1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(305),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 306, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kyoto2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(306),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 307, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_chukyo1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(307),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 308, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_chukyo2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(308),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 309, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_niigata1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(309),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 310, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_niigata2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(310),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 311, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kokura1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(311),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 312, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kokura2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(312),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 313, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_fukushima1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(313),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 314, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_fukushima2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(314),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 315, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_sapporo1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(315),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 316, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_sapporo2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(316),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 317, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_hakodate1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(317),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 318, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_hakodate2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(318),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 319, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_ohi1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(319),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 320, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_ohi2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(320),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 321, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_ohi_n1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(321),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 322, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_ohi_n2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(322),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 323, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kawasaki1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(323),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 324, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kawasaki2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(324),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 325, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kawasaki_n1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(325),
		CAM_CONTE.CAM_END(0)
	};

	public static CAM_CONTE[] camconte_replay_kawasaki_n2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(324),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 327, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_morioka1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(327),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 328, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_morioka2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(328),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 329, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nagoya1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(329),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 330, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nagoya2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(330),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 331, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_funabashi1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(331),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 332, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_funabashi2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(332),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 333.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_longchanp1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(333),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then a call to entry 334.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_longchanp2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(334),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 335, which matches entry 334 except for its longer end value.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_longchanp_s1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(335),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 336, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_longchanp_s2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(336),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 337, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_deauville1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(337),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 338, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_deauville2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(338),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 339, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_saintcloud1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(339),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 340, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_saintcloud2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(340),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 341, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_chantilly1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(341),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 342, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_chantilly2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(342),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 343.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_newmarket_i1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(343),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 344, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_newmarket_i2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(344),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 345, which holds the same values as entry 343.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_newmarket_r1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(345),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 346, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_newmarket_r2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(346),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 347.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_ascot1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(347),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 348.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_ascot2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(348),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 349.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_epsom1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(349),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 350, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_epsom2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(350),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 351.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_curragh1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(351),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 352, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_curragh2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(352),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 353, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_arlingtonpark1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(353),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 354, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_arlingtonpark2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(354),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 355, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_belmontpark1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(355),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 356, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_belmontpark2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(356),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It runs entry 357 and then entry 358, which starts from entry 357's end points.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_churchilldowns1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(357),
		CAM_CONTE.CAM_CALL(358),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 359, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_churchilldowns2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(359),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 360, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_pimlico1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(360),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 361, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_pimlico2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(361),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 362.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nadalsheba1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(362),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 363.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nadalsheba2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(363),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 364, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_shatin1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(364),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 365, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_shatin2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(365),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 366, which has the same values as entry 363.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_gallop1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(366),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 367, which has the same values as entry 363.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_gallop2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(367),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 368, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_santaanitapark1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(368),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 369, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_santaanitapark2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(369),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 370, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_hollywoodpark1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(370),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 371, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_hollywoodpark2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(371),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 372, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_urawa1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(372),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 373, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_urawa2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(373),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 374, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_asahikawa1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(374),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 375, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_asahikawa2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(375),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 376, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_mooneevalley1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(376),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 377, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_mooneevalley2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(377),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 378, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kranji1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(378),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 379, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kranji2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(379),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 380.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal_t1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(380),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 381.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal_t2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(381),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 382, the DEC form of entry 381.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal_d1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(382),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 383.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_orijinal_d2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(383),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 384.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_old_tokyo1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(384),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_RANK_SET, then a call to entry 385.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_old_tokyo2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_RANK_SET(),
		CAM_CONTE.CAM_CALL(385),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 386, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kanazawa1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(386),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 387, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kanazawa2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(387),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 388, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kasamatsu1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(388),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 389, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_kasamatsu2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(389),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 390, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_lonestar1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(390),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 391, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_lonestar2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(391),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 392, which has the same values as entry 381.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_york1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(392),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 393, which has the same values as entry 351.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_york2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(393),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It runs entry 394 and then entry 395, which starts from entry 394's end points.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nightride_t1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(394),
		CAM_CONTE.CAM_CALL(395),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 396, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nightride_t2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(396),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET runs before the call to entry 397, as it does in camconte_title and the spot
	/// contes.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nightride_d1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(397),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 398, which holds only an end entry.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_nightride_d2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(398),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 303, the same entry camconte_replay_hanshin1 uses.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_shinhanshin1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(303),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 304, the same entry camconte_replay_hanshin2 uses.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_shinhanshin2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(304),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then entries 401 to 404 in order. Each script starts from the end points of
	/// the one before.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_straight1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(401),
		CAM_CONTE.CAM_CALL(402),
		CAM_CONTE.CAM_CALL(403),
		CAM_CONTE.CAM_CALL(404),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then entries 405 to 407; entry 407's PAN point is entry 406's camera end
	/// point.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_straight2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(405),
		CAM_CONTE.CAM_CALL(406),
		CAM_CONTE.CAM_CALL(407),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then entry 408 and then entry 409, which holds entry 408's end points.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_straight3 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(408),
		CAM_CONTE.CAM_CALL(409),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then a call to entry 410.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_straight4 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(410),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_FIXRANK_SET, then a call to entry 411.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_straight5 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_FIXRANK_SET(),
		CAM_CONTE.CAM_CALL(411),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 412 and, unlike the other tyukei contes, closes with CAM_END(0).
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tyukei_start1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(412),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// It calls entry 413 and closes with CAM_END(1).
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tyukei_start2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(413),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It calls entry 414 and closes with CAM_END(1).
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tyukei_itidori1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(414),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// It calls entry 415 and closes with CAM_END(1).
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tyukei_itidori2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_CALL(415),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// CAM_RANK_SET, then entry 416, closing with CAM_END(1).
	/// </summary>
	public static CAM_CONTE[] camconte_replay_tyukei_straight = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_RANK_SET(),
		CAM_CONTE.CAM_CALL(416),
		CAM_CONTE.CAM_END(1)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 417. Each spot conte n calls entry 416 + n, so spot_18 reaches
	/// entry 434.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_1 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(417),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 418.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_2 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(418),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 419.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_3 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(419),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 420.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_4 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(420),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 421.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_5 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(421),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 422.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_6 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(422),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 423.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_7 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(423),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 424.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_8 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(424),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 425.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_9 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(425),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 426.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_10 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(426),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 427.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_11 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(427),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 428.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_12 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(428),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 429.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_13 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(429),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 430.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_14 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(430),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 431.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_15 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(431),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 432.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_16 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(432),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 433.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_17 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(433),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// CAM_UMABAN_SET, then entry 434, the last entry of camdat_table.
	/// </summary>
	public static CAM_CONTE[] camconte_replay_spot_18 = new CAM_CONTE[]
	{
		CAM_CONTE.CAM_CLEAR(),
		CAM_CONTE.CAM_UMABAN_SET(),
		CAM_CONTE.CAM_CALL(434),
		CAM_CONTE.CAM_END(0)
	};

	/// <summary>
	/// Positions here are the numbers CAM_CALL uses, counting from camdat_middle_jky at 0. For
	/// example, CAM_CALL(87) in camconte_result_tokyo lands on entry 87, camdat_tok_result_1.
	/// Entries 16 to 66 are null. The chu_result fields are listed twice, at 105 to 108 and 274 to
	/// 277, as the same references. Inserting or removing an entry shifts every later CAM_CALL
	/// number. Static initializers run in textual order, so this field must stay below every array
	/// it lists, or those slots would be captured as null.
	/// </summary>
	public static CAM_DAT[][] camdat_table = new CAM_DAT[][]
	{
		camdat.camdat_middle_jky,
		camdat.camdat_low_jky,
		camdat.camdat_far_jky,
		camdat.camdat_middle_start,
		camdat.camdat_low_start,
		camdat.camdat_far_start,
		camdat.camdat_jky_sikake,
		camdat.camdat_jky_sikake_rfunsya,
		camdat.camdat_jky_rev,
		camdat.camdat_blr_stop,
		camdat.camdat_revo_blr_stop,
		camdat.camdat_revo_race_end,
		camdat.camdat_race_end,
		camdat.camdat_abi_blr,
		camdat.camdat_abi_blr_stop,
		camdat.camdat_race_back,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		camdat.camdat_race_title1,
		camdat.camdat_race_title2,
		camdat.camdat_race_title3,
		camdat.camdat_title_g1_1,
		camdat.camdat_gate,
		camdat.camdat_kaeshiuma01,
		camdat.camdat_kaeshiuma02,
		camdat.camdat_kaeshiuma03,
		camdat.camdat_kaeshiuma04,
		camdat.camdat_kaeshiuma05,
		camdat.camdat_goal_replay1,
		camdat.camdat_patrol,
		camdat.camdat_patrol_side,
		camdat.camdat_goalshot,
		camdat.camdat_win_disp_1,
		camdat.camdat_win_disp_2,
		camdat.camdat_lose_disp,
		camdat.camdat_result_1,
		camdat.camdat_result_2,
		camdat.camdat_result_3,
		camdat.camdat_tok_result_1,
		camdat.camdat_tok_result_2,
		camdat.camdat_tok_result_3,
		camdat.camdat_tok_result_4,
		camdat.camdat_nak_result_1,
		camdat.camdat_nak_result_2,
		camdat.camdat_nak_result_3,
		camdat.camdat_nak_result_4,
		camdat.camdat_han_result_1,
		camdat.camdat_han_result_2,
		camdat.camdat_han_result_3,
		camdat.camdat_han_result_4,
		camdat.camdat_han_result_5,
		camdat.camdat_kyo_result_1,
		camdat.camdat_kyo_result_2,
		camdat.camdat_kyo_result_3,
		camdat.camdat_kyo_result_4,
		camdat.camdat_kyo_result_5,
		camdat.camdat_chu_result_1,
		camdat.camdat_chu_result_2,
		camdat.camdat_chu_result_3,
		camdat.camdat_chu_result_4,
		camdat.camdat_nig_result_1,
		camdat.camdat_nig_result_2,
		camdat.camdat_nig_result_3,
		camdat.camdat_nig_result_4,
		camdat.camdat_kok_result_1,
		camdat.camdat_kok_result_2,
		camdat.camdat_kok_result_3,
		camdat.camdat_fuk_result_1,
		camdat.camdat_fuk_result_2,
		camdat.camdat_fuk_result_3,
		camdat.camdat_sap_result_1,
		camdat.camdat_sap_result_2,
		camdat.camdat_sap_result_3,
		camdat.camdat_sap_result_4,
		camdat.camdat_hak_result_1,
		camdat.camdat_hak_result_2,
		camdat.camdat_hak_result_3,
		camdat.camdat_hak_result_4,
		camdat.camdat_hak_result_5,
		camdat.camdat_ohi_result_1,
		camdat.camdat_ohi_result_2,
		camdat.camdat_ohi_result_3,
		camdat.camdat_noi_result_1,
		camdat.camdat_noi_result_2,
		camdat.camdat_noi_result_3,
		camdat.camdat_kaw_result_1,
		camdat.camdat_kaw_result_2,
		camdat.camdat_kaw_result_3,
		camdat.camdat_kaw_result_4,
		camdat.camdat_nka_result_1,
		camdat.camdat_nka_result_2,
		camdat.camdat_nka_result_3,
		camdat.camdat_nka_result_4,
		camdat.camdat_mor_result_1,
		camdat.camdat_mor_result_2,
		camdat.camdat_mor_result_3,
		camdat.camdat_nag_result_1,
		camdat.camdat_nag_result_2,
		camdat.camdat_nag_result_3,
		camdat.camdat_nag_result_4,
		camdat.camdat_fun_result_1,
		camdat.camdat_fun_result_2,
		camdat.camdat_fun_result_3,
		camdat.camdat_fun_result_4,
		camdat.camdat_lon_result_1,
		camdat.camdat_lon_result_2,
		camdat.camdat_lon_result_3,
		camdat.camdat_lon_result_4,
		camdat.camdat_lon_result_5,
		camdat.camdat_los_result_1,
		camdat.camdat_los_result_2,
		camdat.camdat_los_result_3,
		camdat.camdat_los_result_4,
		camdat.camdat_los_result_5,
		camdat.camdat_dea_result_1,
		camdat.camdat_dea_result_2,
		camdat.camdat_dea_result_3,
		camdat.camdat_dea_result_4,
		camdat.camdat_dea_result_5,
		camdat.camdat_san_result_1,
		camdat.camdat_san_result_2,
		camdat.camdat_san_result_3,
		camdat.camdat_san_result_4,
		camdat.camdat_cha_result_1,
		camdat.camdat_cha_result_2,
		camdat.camdat_cha_result_3,
		camdat.camdat_nwj_result_1,
		camdat.camdat_nwj_result_2,
		camdat.camdat_nwj_result_3,
		camdat.camdat_nwj_result_4,
		camdat.camdat_nwj_result_5,
		camdat.camdat_nwr_result_1,
		camdat.camdat_nwr_result_2,
		camdat.camdat_nwr_result_3,
		camdat.camdat_asc_result_1,
		camdat.camdat_asc_result_2,
		camdat.camdat_asc_result_3,
		camdat.camdat_asc_result_4,
		camdat.camdat_eps_result_1,
		camdat.camdat_eps_result_2,
		camdat.camdat_eps_result_3,
		camdat.camdat_eps_result_4,
		camdat.camdat_cur_result_1,
		camdat.camdat_cur_result_2,
		camdat.camdat_cur_result_3,
		camdat.camdat_cur_result_4,
		camdat.camdat_arl_result_1,
		camdat.camdat_arl_result_2,
		camdat.camdat_arl_result_3,
		camdat.camdat_arl_result_4,
		camdat.camdat_bel_result_1,
		camdat.camdat_bel_result_2,
		camdat.camdat_bel_result_3,
		camdat.camdat_chd_result_1,
		camdat.camdat_chd_result_2,
		camdat.camdat_chd_result_3,
		camdat.camdat_chd_result_4,
		camdat.camdat_pim_result_1,
		camdat.camdat_pim_result_2,
		camdat.camdat_pim_result_3,
		camdat.camdat_pim_result_4,
		camdat.camdat_uae_result_1,
		camdat.camdat_uae_result_2,
		camdat.camdat_uae_result_3,
		camdat.camdat_uae_result_4,
		camdat.camdat_sha_result_1,
		camdat.camdat_sha_result_2,
		camdat.camdat_sha_result_3,
		camdat.camdat_sha_result_4,
		camdat.camdat_gal_result_1,
		camdat.camdat_gal_result_2,
		camdat.camdat_gal_result_3,
		camdat.camdat_gal_result_4,
		camdat.camdat_gal_result_5,
		camdat.camdat_gal_result_6,
		camdat.camdat_ani_result_1,
		camdat.camdat_ani_result_2,
		camdat.camdat_ani_result_3,
		camdat.camdat_hol_result_1,
		camdat.camdat_hol_result_2,
		camdat.camdat_hol_result_3,
		camdat.camdat_ura_result_1,
		camdat.camdat_ura_result_2,
		camdat.camdat_ura_result_3,
		camdat.camdat_asa_result_1,
		camdat.camdat_asa_result_2,
		camdat.camdat_asa_result_3,
		camdat.camdat_moo_result_1,
		camdat.camdat_moo_result_2,
		camdat.camdat_moo_result_3,
		camdat.camdat_krj_result_1,
		camdat.camdat_krj_result_2,
		camdat.camdat_krj_result_3,
		camdat.camdat_ort_result_1,
		camdat.camdat_ort_result_2,
		camdat.camdat_ort_result_3,
		camdat.camdat_ord_result_1,
		camdat.camdat_ord_result_2,
		camdat.camdat_ord_result_3,
		camdat.camdat_otk_result_1,
		camdat.camdat_otk_result_2,
		camdat.camdat_otk_result_3,
		camdat.camdat_kan_result_1,
		camdat.camdat_kan_result_2,
		camdat.camdat_kan_result_3,
		camdat.camdat_kas_result_1,
		camdat.camdat_kas_result_2,
		camdat.camdat_kas_result_3,
		camdat.camdat_lst_result_1,
		camdat.camdat_lst_result_2,
		camdat.camdat_lst_result_3,
		camdat.camdat_yor_result_1,
		camdat.camdat_yor_result_2,
		camdat.camdat_yor_result_3,
		camdat.camdat_mdt_result_1,
		camdat.camdat_mdt_result_2,
		camdat.camdat_mdt_result_3,
		camdat.camdat_mdd_result_1,
		camdat.camdat_mdd_result_2,
		camdat.camdat_mdd_result_3,
		camdat.camdat_shinhan_result_1,
		camdat.camdat_shinhan_result_2,
		camdat.camdat_shinhan_result_3,
		camdat.camdat_shinhan_result_4,
		camdat.camdat_shinhan_result_5,
		camdat.camdat_chu_result_1,
		camdat.camdat_chu_result_2,
		camdat.camdat_chu_result_3,
		camdat.camdat_chu_result_4,
		camdat.camdat_mei_result_1,
		camdat.camdat_mei_result_2,
		camdat.camdat_mei_result_3,
		camdat.camdat_mei_result_4,
		camdat.camdat_mei_result_5,
		camdat.camdat_replay_start1_1,
		camdat.camdat_replay_start1_2,
		camdat.camdat_replay_start2_1,
		camdat.camdat_replay_start2_2,
		camdat.camdat_replay_start3_1,
		camdat.camdat_replay_start3_2,
		camdat.camdat_replay_orijinal1_1,
		camdat.camdat_replay_orijinal2_1,
		camdat.camdat_replay_orijinal3_1,
		camdat.camdat_replay_orijinal4_1,
		camdat.camdat_replay_orijinal5_1,
		camdat.camdat_replay_orijinal6_1,
		camdat.camdat_replay_orijinal7_1,
		camdat.camdat_replay_orijinal8_1,
		camdat.camdat_replay_orijinal9_1,
		camdat.camdat_replay_orijinal10_1,
		camdat.camdat_replay_tokyo1_1,
		camdat.camdat_replay_tokyo2_1,
		camdat.camdat_replay_nakayama1_1,
		camdat.camdat_replay_nakayama2_1,
		camdat.camdat_replay_hanshin1_1,
		camdat.camdat_replay_hanshin2_1,
		camdat.camdat_replay_kyoto1_1,
		camdat.camdat_replay_kyoto2_1,
		camdat.camdat_replay_chukyo1_1,
		camdat.camdat_replay_chukyo2_1,
		camdat.camdat_replay_niigata1_1,
		camdat.camdat_replay_niigata2_1,
		camdat.camdat_replay_kokura1_1,
		camdat.camdat_replay_kokura2_1,
		camdat.camdat_replay_fukushima1_1,
		camdat.camdat_replay_fukushima2_1,
		camdat.camdat_replay_sapporo1_1,
		camdat.camdat_replay_sapporo2_1,
		camdat.camdat_replay_hakodate1_1,
		camdat.camdat_replay_hakodate2_1,
		camdat.camdat_replay_ohi1_1,
		camdat.camdat_replay_ohi2_1,
		camdat.camdat_replay_ohi_n1_1,
		camdat.camdat_replay_ohi_n2_1,
		camdat.camdat_replay_kawasaki1_1,
		camdat.camdat_replay_kawasaki2_1,
		camdat.camdat_replay_kawasaki_n1_1,
		camdat.camdat_replay_kawasaki_n2_1,
		camdat.camdat_replay_morioka1_1,
		camdat.camdat_replay_morioka2_1,
		camdat.camdat_replay_nagoya1_1,
		camdat.camdat_replay_nagoya2_1,
		camdat.camdat_replay_funabashi1_1,
		camdat.camdat_replay_funabashi2_1,
		camdat.camdat_replay_longchanp1_1,
		camdat.camdat_replay_longchanp2_1,
		camdat.camdat_replay_longchanp_s1_1,
		camdat.camdat_replay_longchanp_s2_1,
		camdat.camdat_replay_deauville1_1,
		camdat.camdat_replay_deauville2_1,
		camdat.camdat_replay_saintcloud1_1,
		camdat.camdat_replay_saintcloud2_1,
		camdat.camdat_replay_chantilly1_1,
		camdat.camdat_replay_chantilly2_1,
		camdat.camdat_replay_newmarket_i1_1,
		camdat.camdat_replay_newmarket_i2_1,
		camdat.camdat_replay_newmarket_r1_1,
		camdat.camdat_replay_newmarket_r2_1,
		camdat.camdat_replay_ascot1_1,
		camdat.camdat_replay_ascot2_1,
		camdat.camdat_replay_epsom1_1,
		camdat.camdat_replay_epsom2_1,
		camdat.camdat_replay_curragh1_1,
		camdat.camdat_replay_curragh2_1,
		camdat.camdat_replay_arlingtonpark1_1,
		camdat.camdat_replay_arlingtonpark2_1,
		camdat.camdat_replay_belmontpark1_1,
		camdat.camdat_replay_belmontpark2_1,
		camdat.camdat_replay_churchilldowns1_1,
		camdat.camdat_replay_churchilldowns1_2,
		camdat.camdat_replay_churchilldowns2_1,
		camdat.camdat_replay_pimlico1_1,
		camdat.camdat_replay_pimlico2_1,
		camdat.camdat_replay_nadalsheba1_1,
		camdat.camdat_replay_nadalsheba2_1,
		camdat.camdat_replay_shatin1_1,
		camdat.camdat_replay_shatin2_1,
		camdat.camdat_replay_gallop1_1,
		camdat.camdat_replay_gallop2_1,
		camdat.camdat_replay_santaanitapark1_1,
		camdat.camdat_replay_santaanitapark2_1,
		camdat.camdat_replay_hollywoodpark1_1,
		camdat.camdat_replay_hollywoodpark2_1,
		camdat.camdat_replay_urawa1_1,
		camdat.camdat_replay_urawa2_1,
		camdat.camdat_replay_asahikawa1_1,
		camdat.camdat_replay_asahikawa2_1,
		camdat.camdat_replay_mooneevalley1_1,
		camdat.camdat_replay_mooneevalley2_1,
		camdat.camdat_replay_kranji1_1,
		camdat.camdat_replay_kranji2_1,
		camdat.camdat_replay_orijinal_t1_1,
		camdat.camdat_replay_orijinal_t2_1,
		camdat.camdat_replay_orijinal_d1_1,
		camdat.camdat_replay_orijinal_d2_1,
		camdat.camdat_replay_old_tokyo1_1,
		camdat.camdat_replay_old_tokyo2_1,
		camdat.camdat_replay_kanazawa1_1,
		camdat.camdat_replay_kanazawa2_1,
		camdat.camdat_replay_kasamatsu1_1,
		camdat.camdat_replay_kasamatsu2_1,
		camdat.camdat_replay_lonestar1_1,
		camdat.camdat_replay_lonestar2_1,
		camdat.camdat_replay_york1_1,
		camdat.camdat_replay_york2_1,
		camdat.camdat_replay_nightride_t1_1,
		camdat.camdat_replay_nightride_t1_2,
		camdat.camdat_replay_nightride_t2_1,
		camdat.camdat_replay_nightride_d1_1,
		camdat.camdat_replay_nightride_d2_1,
		camdat.camdat_replay_shinhanshin1_1,
		camdat.camdat_replay_shinhanshin2_1,
		camdat.camdat_replay_straight1_1,
		camdat.camdat_replay_straight1_2,
		camdat.camdat_replay_straight1_3,
		camdat.camdat_replay_straight1_4,
		camdat.camdat_replay_straight2_1,
		camdat.camdat_replay_straight2_2,
		camdat.camdat_replay_straight2_3,
		camdat.camdat_replay_straight3_1,
		camdat.camdat_replay_straight3_2,
		camdat.camdat_replay_straight4_1,
		camdat.camdat_replay_straight5_1,
		camdat.camdat_replay_tyukei_start1_1,
		camdat.camdat_replay_tyukei_start2_1,
		camdat.camdat_replay_tyukei_itidori1_1,
		camdat.camdat_replay_tyukei_itidori2_1,
		camdat.camdat_replay_tyukei_straight1_1,
		camdat.camdat_replay_spot_1,
		camdat.camdat_replay_spot_2,
		camdat.camdat_replay_spot_3,
		camdat.camdat_replay_spot_4,
		camdat.camdat_replay_spot_5,
		camdat.camdat_replay_spot_6,
		camdat.camdat_replay_spot_7,
		camdat.camdat_replay_spot_8,
		camdat.camdat_replay_spot_9,
		camdat.camdat_replay_spot_10,
		camdat.camdat_replay_spot_11,
		camdat.camdat_replay_spot_12,
		camdat.camdat_replay_spot_13,
		camdat.camdat_replay_spot_14,
		camdat.camdat_replay_spot_15,
		camdat.camdat_replay_spot_16,
		camdat.camdat_replay_spot_17,
		camdat.camdat_replay_spot_18
	};

	/// <summary>
	/// Holds the CAM_CONTE arrays in an order of its own: camconte_jky_rev is at position 6 here,
	/// although its first script is camdat_table entry 8. The first fourteen slots are filled, a
	/// run of nulls follows, and the rest runs from camconte_title to camconte_replay_spot_18. It
	/// stores references, so a change inside a listed array shows through this table, but a new
	/// array assigned to a field later would not. It too must stay below the fields it names.
	/// </summary>
	public static CAM_CONTE[][] camconte_table = new CAM_CONTE[][]
	{
		camdat.camconte_middle_jky,
		camdat.camconte_low_jky,
		camdat.camconte_far_jky,
		camdat.camconte_middle_start,
		camdat.camconte_low_start,
		camdat.camconte_far_start,
		camdat.camconte_jky_rev,
		camdat.camconte_rev_blr_stop,
		camdat.camconte_revo_race_end,
		camdat.camconte_race_end,
		camdat.camconte_abi_blr,
		camdat.camconte_jky_sikake,
		camdat.camconte_jky_sikake_rfunsya,
		camdat.camconte_race_back,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		camdat.camconte_title,
		camdat.camconte_title_g1,
		camdat.camconte_gate,
		camdat.camconte_kaeshiuma01,
		camdat.camconte_kaeshiuma02,
		camdat.camconte_kaeshiuma03,
		camdat.camconte_kaeshiuma04,
		camdat.camconte_kaeshiuma05,
		camdat.camconte_goal_replay1,
		camdat.camconte_patrol,
		camdat.camconte_patrol_side,
		camdat.camconte_goalshot,
		camdat.camconte_win_disp,
		camdat.camconte_lose_disp,
		camdat.camconte_race_result,
		camdat.camconte_result_tokyo,
		camdat.camconte_result_nakayama,
		camdat.camconte_result_hanshin,
		camdat.camconte_result_kyoto,
		camdat.camconte_result_chukyo,
		camdat.camconte_result_niigata,
		camdat.camconte_result_kokura,
		camdat.camconte_result_fukushima,
		camdat.camconte_result_sapporo,
		camdat.camconte_result_hakodate,
		camdat.camconte_result_ohi,
		camdat.camconte_result_ohi_n,
		camdat.camconte_result_kawasaki,
		camdat.camconte_result_kawasaki_n,
		camdat.camconte_result_morioka,
		camdat.camconte_result_nagoya,
		camdat.camconte_result_funabashi,
		camdat.camconte_result_longchanp,
		camdat.camconte_result_longchanp_s,
		camdat.camconte_result_deauville,
		camdat.camconte_result_saintcloud,
		camdat.camconte_result_chantilly,
		camdat.camconte_result_newmarket_j,
		camdat.camconte_result_newmarket_r,
		camdat.camconte_result_ascot,
		camdat.camconte_result_epsom,
		camdat.camconte_result_curragh,
		camdat.camconte_result_arlington,
		camdat.camconte_result_belmont,
		camdat.camconte_result_churchill,
		camdat.camconte_result_pimlico,
		camdat.camconte_result_nadalsheba,
		camdat.camconte_result_shatin,
		camdat.camconte_result_gallop,
		camdat.camconte_result_santaanita,
		camdat.camconte_result_hollywood,
		camdat.camconte_result_urawa,
		camdat.camconte_result_asahikawa,
		camdat.camconte_result_moonee_valley,
		camdat.camconte_result_kranji,
		camdat.camconte_result_original_turf,
		camdat.camconte_result_original_dirt,
		camdat.camconte_result_old_tokyo,
		camdat.camconte_result_kanazawa,
		camdat.camconte_result_kasamatsu,
		camdat.camconte_result_lonestar,
		camdat.camconte_result_york,
		camdat.camconte_result_nightride_t,
		camdat.camconte_result_nightride_d,
		camdat.camconte_result_shinhanshin,
		camdat.camconte_result_shinchukyo,
		camdat.camconte_result_meydan,
		camdat.camconte_replay_start1_r,
		camdat.camconte_replay_start2_r,
		camdat.camconte_replay_start3_r,
		camdat.camconte_replay_start1_k,
		camdat.camconte_replay_start2_k,
		camdat.camconte_replay_start3_k,
		camdat.camconte_replay_orijinal1,
		camdat.camconte_replay_orijinal2,
		camdat.camconte_replay_orijinal3,
		camdat.camconte_replay_orijinal4,
		camdat.camconte_replay_orijinal5,
		camdat.camconte_replay_orijinal6,
		camdat.camconte_replay_orijinal7,
		camdat.camconte_replay_orijinal8,
		camdat.camconte_replay_orijinal9,
		camdat.camconte_replay_orijinal10,
		camdat.camconte_replay_tokyo1,
		camdat.camconte_replay_tokyo2,
		camdat.camconte_replay_nakayama1,
		camdat.camconte_replay_nakayama2,
		camdat.camconte_replay_hanshin1,
		camdat.camconte_replay_hanshin2,
		camdat.camconte_replay_kyoto1,
		camdat.camconte_replay_kyoto2,
		camdat.camconte_replay_chukyo1,
		camdat.camconte_replay_chukyo2,
		camdat.camconte_replay_niigata1,
		camdat.camconte_replay_niigata2,
		camdat.camconte_replay_kokura1,
		camdat.camconte_replay_kokura2,
		camdat.camconte_replay_fukushima1,
		camdat.camconte_replay_fukushima2,
		camdat.camconte_replay_sapporo1,
		camdat.camconte_replay_sapporo2,
		camdat.camconte_replay_hakodate1,
		camdat.camconte_replay_hakodate2,
		camdat.camconte_replay_ohi1,
		camdat.camconte_replay_ohi2,
		camdat.camconte_replay_ohi_n1,
		camdat.camconte_replay_ohi_n2,
		camdat.camconte_replay_kawasaki1,
		camdat.camconte_replay_kawasaki2,
		camdat.camconte_replay_kawasaki_n1,
		camdat.camconte_replay_kawasaki_n2,
		camdat.camconte_replay_morioka1,
		camdat.camconte_replay_morioka2,
		camdat.camconte_replay_nagoya1,
		camdat.camconte_replay_nagoya2,
		camdat.camconte_replay_funabashi1,
		camdat.camconte_replay_funabashi2,
		camdat.camconte_replay_longchanp1,
		camdat.camconte_replay_longchanp2,
		camdat.camconte_replay_longchanp_s1,
		camdat.camconte_replay_longchanp_s2,
		camdat.camconte_replay_deauville1,
		camdat.camconte_replay_deauville2,
		camdat.camconte_replay_saintcloud1,
		camdat.camconte_replay_saintcloud2,
		camdat.camconte_replay_chantilly1,
		camdat.camconte_replay_chantilly2,
		camdat.camconte_replay_newmarket_i1,
		camdat.camconte_replay_newmarket_i2,
		camdat.camconte_replay_newmarket_r1,
		camdat.camconte_replay_newmarket_r2,
		camdat.camconte_replay_ascot1,
		camdat.camconte_replay_ascot2,
		camdat.camconte_replay_epsom1,
		camdat.camconte_replay_epsom2,
		camdat.camconte_replay_curragh1,
		camdat.camconte_replay_curragh2,
		camdat.camconte_replay_arlingtonpark1,
		camdat.camconte_replay_arlingtonpark2,
		camdat.camconte_replay_belmontpark1,
		camdat.camconte_replay_belmontpark2,
		camdat.camconte_replay_churchilldowns1,
		camdat.camconte_replay_churchilldowns2,
		camdat.camconte_replay_pimlico1,
		camdat.camconte_replay_pimlico2,
		camdat.camconte_replay_nadalsheba1,
		camdat.camconte_replay_nadalsheba2,
		camdat.camconte_replay_shatin1,
		camdat.camconte_replay_shatin2,
		camdat.camconte_replay_gallop1,
		camdat.camconte_replay_gallop2,
		camdat.camconte_replay_santaanitapark1,
		camdat.camconte_replay_santaanitapark2,
		camdat.camconte_replay_hollywoodpark1,
		camdat.camconte_replay_hollywoodpark2,
		camdat.camconte_replay_urawa1,
		camdat.camconte_replay_urawa2,
		camdat.camconte_replay_asahikawa1,
		camdat.camconte_replay_asahikawa2,
		camdat.camconte_replay_mooneevalley1,
		camdat.camconte_replay_mooneevalley2,
		camdat.camconte_replay_kranji1,
		camdat.camconte_replay_kranji2,
		camdat.camconte_replay_orijinal_t1,
		camdat.camconte_replay_orijinal_t2,
		camdat.camconte_replay_orijinal_d1,
		camdat.camconte_replay_orijinal_d2,
		camdat.camconte_replay_old_tokyo1,
		camdat.camconte_replay_old_tokyo2,
		camdat.camconte_replay_kanazawa1,
		camdat.camconte_replay_kanazawa2,
		camdat.camconte_replay_kasamatsu1,
		camdat.camconte_replay_kasamatsu2,
		camdat.camconte_replay_lonestar1,
		camdat.camconte_replay_lonestar2,
		camdat.camconte_replay_york1,
		camdat.camconte_replay_york2,
		camdat.camconte_replay_nightride_t1,
		camdat.camconte_replay_nightride_t2,
		camdat.camconte_replay_nightride_d1,
		camdat.camconte_replay_nightride_d2,
		camdat.camconte_replay_shinhanshin1,
		camdat.camconte_replay_shinhanshin2,
		camdat.camconte_replay_straight1,
		camdat.camconte_replay_straight2,
		camdat.camconte_replay_straight3,
		camdat.camconte_replay_straight4,
		camdat.camconte_replay_straight5,
		camdat.camconte_replay_tyukei_start1,
		camdat.camconte_replay_tyukei_start2,
		camdat.camconte_replay_tyukei_itidori1,
		camdat.camconte_replay_tyukei_itidori2,
		camdat.camconte_replay_tyukei_straight,
		camdat.camconte_replay_spot_1,
		camdat.camconte_replay_spot_2,
		camdat.camconte_replay_spot_3,
		camdat.camconte_replay_spot_4,
		camdat.camconte_replay_spot_5,
		camdat.camconte_replay_spot_6,
		camdat.camconte_replay_spot_7,
		camdat.camconte_replay_spot_8,
		camdat.camconte_replay_spot_9,
		camdat.camconte_replay_spot_10,
		camdat.camconte_replay_spot_11,
		camdat.camconte_replay_spot_12,
		camdat.camconte_replay_spot_13,
		camdat.camconte_replay_spot_14,
		camdat.camconte_replay_spot_15,
		camdat.camconte_replay_spot_16,
		camdat.camconte_replay_spot_17,
		camdat.camconte_replay_spot_18
	};
}
