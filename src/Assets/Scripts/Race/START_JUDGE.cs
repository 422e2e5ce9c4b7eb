/// <summary>
/// スタート判定の区切り (CStart.JudgeType と比べる)
/// </summary>
static class START_JUDGE
{
	public const CStart.JudgeType ERR = CStart.JudgeType._2;	// ここまでがベストスタート (針差 BEST_START_NEED_DIF 以内)
}
