/*
 * Reads one deserialized dictionary or list, whichever it was built with. Index lookups go to the
 * list when there is one; otherwise the index is turned into text, so index 3 reads the key "3".
 */
using System.Collections;

/// <summary>
/// デシリアライズした辞書を読む
/// 子の配列も同じクラスで読む（行番号で引く）。辞書を番号で引くときは番号の文字列をキーにする
/// </summary>
public class DictionaryAccesser : DataAccesser
{
	protected IDictionary dictionary;
	protected IList list;

	public DictionaryAccesser(IDictionary dictionary)
	{
		this.dictionary = dictionary;
	}

	protected internal DictionaryAccesser(IList list)
	{
		this.list = list;
	}

	protected override object GetValue(string key)
	{
		// A missing key gives null, which the getters turn into their default.
		if (dictionary != null && key != null && dictionary.Contains(key))
		{
			return dictionary[key];
		}
		return null;
	}

	protected override object GetValue(int index)
	{
		if (list != null)
		{
			if (index >= 0 && index < list.Count)
			{
				return list[index];
			}
			return null;
		}
		return GetValue(index.ToString());
	}

	public override int GetChildCount()
	{
		if (list != null)
		{
			return list.Count;
		}
		if (dictionary != null)
		{
			return dictionary.Count;
		}
		return 0;
	}
}
