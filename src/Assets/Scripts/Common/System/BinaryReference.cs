/// <summary>
/// バイナリデータを4バイト整数単位で読む
/// レコード位置（RecordSeek で進め、Restore で戻る位置）と読み出し位置（Seek で進む）を持つ
/// </summary>
public class BinaryReference
{
    protected BinaryData data;
    protected int recordPosition;
    protected int position;

    public BinaryReference(int[] values)
    {
        data = new BinaryData(values);
    }

    public BinaryReference(byte[] bytes, BinaryData.Endian endian)
    {
        data = new BinaryData(bytes, endian);
    }

    /// <summary>
    /// 読み出し位置から index 番目の値
    /// </summary>
    public int GetValue(int index)
    {
        return data.values[position + index];
    }

    /// <summary>
    /// レコード位置を進めて、読み出し位置をそこへ合わせる
    /// </summary>
    public void RecordSeek(int offset)
    {
        recordPosition += offset;
        position = recordPosition;
    }

    /// <summary>
    /// 読み出し位置を進める
    /// </summary>
    public void Seek(int offset)
    {
        position += offset;
    }

    /// <summary>
    /// 読み出し位置をレコード位置へ戻す
    /// </summary>
    public void Restore()
    {
        position = recordPosition;
    }

    /// <summary>
    /// 先頭へ戻す
    /// </summary>
    public void Reset()
    {
        recordPosition = 0;
        position = 0;
    }
}
