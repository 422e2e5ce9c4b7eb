/*
 * Packs a BitArray into array elements eight bits at a time, least significant bit first, and
 * unpacks it again; bit i lives in element i / 8 at position i % 8. ToUShort writes ushort
 * elements but ToBitArray reads bytes, so each element uses only its low eight bits.
 */
using System.Collections;
using System.Text;

/// <summary>
/// BitArrayと保存用の配列の相互変換. 配列の要素一つに8ビットずつ詰める.
/// </summary>
public static class BitArrayUtility
{
	/// <summary>
	/// BitArrayを8ビットずつの配列にする.
	/// </summary>
	public static ushort[] ToUShort(BitArray bits)
	{
		// The length is rounded up: 9 bits give (9 + 7) / 8 = 2 elements.
		ushort[] array = new ushort[(bits.Length + 7) / 8];
		for (int i = 0; i < bits.Length; i++)
		{
			if (bits[i])
			{
				array[i / 8] |= (ushort)(1 << (i % 8));
			}
		}
		return array;
	}

	/// <summary>
	/// 8ビットずつの配列をBitArrayに書き込む. BitArrayの長さは変えない.
	/// </summary>
	public static void ToBitArray(byte[] array, ref BitArray bits)
	{
		for (int i = 0; i < bits.Length; i++)
		{
			bits[i] = i / 8 < array.Length && (array[i / 8] & (1 << (i % 8))) != 0;
		}
	}

	/// <summary>
	/// BitArrayを"0"と"1"の文字列にする.
	/// </summary>
	public static string ToString(BitArray bits)
	{
		StringBuilder builder = new StringBuilder(bits.Length);
		for (int i = 0; i < bits.Length; i++)
		{
			builder.Append(bits[i] ? '1' : '0');
		}
		return builder.ToString();
	}
}
