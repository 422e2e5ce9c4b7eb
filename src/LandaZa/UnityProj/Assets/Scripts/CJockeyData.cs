/// <summary>
/// Jockey skill values; start defaults to 10 and the other three to 70.
/// </summary>
public class JOCKEYDATA_SKILL
{
	public int m_usStart = 10;
	public int m_usPositioning = 70;
	public int m_usState = 70;
	public int m_usPaceJudg = 70;
}
