/// <summary>
/// ホーム画面でハイライトするオブジェクト.
/// </summary>
public class HightLight
{
	/// <summary>
	/// HomeScreen.HightlightObjectの番号.
	/// </summary>
	public enum HIGH
	{
		RIGHT = 0,
		HORSE_TEXTURE,
		CATEGORY_STRENGTH,
		CATEGORY_STRENGTH_BUTTON,
		RANKING,
		MYBEST,
	}
}
