/*
 * Reads the bytes as an untyped MessagePack tree using the standard resolver. Convert then
 * rebuilds maps as string-keyed Dictionary and arrays as List, so callers get the same shape
 * JsonDeserializer produces.
 */
using System.Collections;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Resolvers;

/// <summary>
/// MessagePack を辞書に戻す
/// マップは Dictionary&lt;string, object&gt;、配列は List&lt;object&gt;、整数はそのままの型で入る
/// </summary>
public class MsgPackDeserializer : Deserializer
{
	protected static readonly MessagePackSerializerOptions options = MessagePackSerializerOptions.Standard.WithResolver(StandardResolver.Instance);

	public override IDictionary Deserialize(DeliveryData data)
	{
		object root = MessagePackSerializer.Deserialize<object>(data.bytes, options);
		return Convert(root) as IDictionary;
	}

	protected static object Convert(object value)
	{
		IDictionary map = value as IDictionary;
		if (map != null)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			foreach (DictionaryEntry entry in map)
			{
				// Keys of any type are turned into strings with the invariant culture, so an
				// integer key 1 becomes "1". Keys that turn into the same string collapse into one
				// entry, and the last one wins.
				dictionary[System.Convert.ToString(entry.Key, System.Globalization.CultureInfo.InvariantCulture)] = Convert(entry.Value);
			}
			return dictionary;
		}
		object[] array = value as object[];
		if (array != null)
		{
			List<object> list = new List<object>(array.Length);
			foreach (object element in array)
			{
				list.Add(Convert(element));
			}
			return list;
		}
		// Scalars such as numbers, strings, booleans and null are returned unchanged.
		return value;
	}
}
