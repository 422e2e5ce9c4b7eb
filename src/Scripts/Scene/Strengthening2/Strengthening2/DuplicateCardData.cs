using UnityEngine;

/// <summary>
/// 一覧に並べたカード一枚の表示オブジェクトと、並べ替えに使う値.
/// </summary>
public class DuplicateCardData
{
	/// <summary>
	/// 複製したカードの表示オブジェクト.
	/// </summary>
	public GameObject DuplicateCard { get; set; }
	/// <summary>
	/// 所持カード.
	/// </summary>
	public UserHorseCard card { get; set; }
	/// <summary>
	/// 図鑑のカード.
	/// </summary>
	public HorseCardBase Directory { get; set; }
	/// <summary>
	/// 得意距離の最小.
	/// </summary>
	public int MinDist { get; set; }
	/// <summary>
	/// 得意距離の最大.
	/// </summary>
	public int MaxDist { get; set; }
	/// <summary>
	/// 芝の適性.
	/// </summary>
	public int Turf { get; set; }
	/// <summary>
	/// ダートの適性.
	/// </summary>
	public int Dart { get; set; }
}
