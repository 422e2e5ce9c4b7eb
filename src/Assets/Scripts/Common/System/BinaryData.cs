/// <summary>
/// バイナリデータ（4バイト整数の並び）
/// </summary>
public class BinaryData
{
    public enum Endian
    {
        Little,
        Big,
    }

    /// <summary>
    /// Replaceable only from this class or subclasses, and shares the array passed to the int[]
    /// constructor.
    /// </summary>
    public int[] values { get; protected set; }

    public BinaryData(int[] data)
    {
        values = data;
    }

    public BinaryData(byte[] data, Endian endian)
    {
        // Only whole 4-byte groups are converted, so trailing bytes are dropped; 10 bytes give 2
        // values.
        values = new int[data.Length / 4];
        for (int i = 0; i < values.Length; ++i)
        {
            int p = i * 4;
            if (endian == Endian.Little)
            {
                // Little endian puts the first byte lowest, so bytes 01 02 03 04 give 0x04030201.
                values[i] = data[p] | (data[p + 1] << 8) | (data[p + 2] << 16) | (data[p + 3] << 24);
            }
            else
            {
                values[i] = (data[p] << 24) | (data[p + 1] << 16) | (data[p + 2] << 8) | data[p + 3];
            }
        }
    }
}
