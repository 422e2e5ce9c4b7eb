/// <summary>
/// テーブルの値に対応する定数
/// </summary>
public static class TableConstant
{
	/// <summary>
	/// 所持カードの所属（UmaListCard の値）
	/// </summary>
	public enum DOHAVE
	{
		TEAMMEMBER = 1,		// 正規チーム所属
	}

	/// <summary>
	/// ドリームレースの段階（DreamUserLevel の値）
	/// </summary>
	public enum DreamLevel
	{
		DREAM_SPLIT = 0,
		DREAM_SPECIAL,
		DREAM_EVOLUTION,
	}

	/// <summary>
	/// 馬房リストの分類（NextHorseBox の値）
	/// </summary>
	public enum HorseBoxCategory
	{
		BOX_SPRINT = 0,		// スプリント
		BOX_MILE,			// マイル
		BOX_SD,				// ミドル
		BOX_DISTANCE,		// ロング
		BOX_DT,				// ダート
		BOX_DISTAFF,		// ディスタフ
		BOX_CLASSIC,		// クラシック
		BOX_DREAM = 9,		// ドリームレース（7:名鑑, 8:カードリスト の次）
	}

	/// <summary>
	/// 部門（HorseTable.UD_CATEGORY_TYPE_* と同じ並び）
	/// </summary>
	public enum SystemCategory
	{
		SPRINT = 0,
		CLASSIC = 6,
		MAX_CATEGORY = 7,
	}
}
