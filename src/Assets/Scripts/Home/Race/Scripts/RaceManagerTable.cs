/// <summary>
/// レースマネージャー：テーブル
/// </summary>
public class RaceManagerTable : BaseTable
{
	public const int	DIFFICULTY_BEGINNER	= 0;							// 初級
	public const int	DIFFICULTY_MIDDLE	= 1;							// 中級
	public const int	DIFFICULTY_HIGH		= 2;							// 上級
	public const int	DIFFICULTY_SUPER	= 3;							// スーパー
	public const int	DIFFICULTY_HELL		= 4;							// ヘル


	/// <summary>
	/// 難易度
	/// </summary>
	public virtual int GetDifficulty( int elementsNo )
	{
		return DIFFICULTY_BEGINNER;
	}
	
	/// <summary>
	/// 配列の数
	/// </summary>
	public virtual int GetLength()
	{
		return 0;
	}
	
	/// <summary>
	/// 難易度
	/// </summary>
	protected int GetDifficultyFromFH( int nFH )
	{
		// Thresholds are inclusive and checked from the highest down. For example, 6800 fails 7500
		// and 7000 but meets 6500, giving DIFFICULTY_HIGH. Anything under 6000, negatives
		// included, is beginner.
		if( 7500 <= nFH )
		{
			return DIFFICULTY_HELL;
		}
		else if( 7000 <= nFH )
		{
			return DIFFICULTY_SUPER;
		}
		else if( 6500 <= nFH )
		{
			return DIFFICULTY_HIGH;
		}
		else if( 6000 <= nFH )
		{
			return DIFFICULTY_MIDDLE;
		}

		return DIFFICULTY_BEGINNER;
	}
}
