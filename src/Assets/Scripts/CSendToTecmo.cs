/// <summary>
/// 表示側 (旧 Tecmo DLL) へ送るデータ。中身は CSendToBelnelin と同じもので、
/// CSendToTecmo.RaceInitData は CSendToBelnelin.RaceInitData そのもの。
/// </summary>
public class CSendToTecmo : CSendToBelnelin
{
}
