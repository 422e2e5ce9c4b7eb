/// <summary>
/// ポップアップダイアログ。レースで使うのはリザルトのゼッケン情報だけ。
/// </summary>
public class PopupDialog
{
	/// <summary>
	/// プレイヤーのゼッケン (リザルト用)
	/// </summary>
	public class PlayerSaddlePopupExclusive_RaceResult
	{
		/// <summary>
		/// ゼッケンの色番号 (RaceUtil.GetClothAndFontColor の値)
		/// </summary>
		public class SaddleData
		{
			protected int clothColor;

			public SaddleData(int color)
			{
				clothColor = color;
			}

			public static implicit operator int(SaddleData data)
			{
				return data.clothColor;
			}

			public static implicit operator SaddleData(int color)
			{
				return new SaddleData(color);
			}
		}
	}
}
