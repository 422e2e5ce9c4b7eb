/// <summary>
/// 表示側 (旧 Tecmo DLL) が受け取るレース情報。RACESYSTEM が持つ BelnelinData そのもの。
/// </summary>
public class TecmoData : BelnelinData
{
}
