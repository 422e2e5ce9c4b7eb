/*
 * Parses the delivered bytes with System.Text.Json, then Convert walks the tree recursively and
 * copies it into plain .NET collections. Strings and numbers are copied out as new values, so the
 * result is still usable after the JsonDocument is disposed at the end of the using block.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// JSON を辞書に戻す
/// オブジェクトは Dictionary&lt;string, object&gt;、配列は List&lt;object&gt;、数値は int / long / double で入る
/// </summary>
public class JsonDeserializer : Deserializer
{
	public override IDictionary Deserialize(DeliveryData data)
	{
		using (JsonDocument document = JsonDocument.Parse(data.bytes))
		{
			// A root that is not a JSON object, such as an array or a number, does not throw here;
			// the `as` cast simply returns null.
			return Convert(document.RootElement) as IDictionary;
		}
	}

	protected static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					// If a key appears twice in the same object, the indexer keeps the later
					// value.
					dictionary[property.Name] = Convert(property.Value);
				}
				return dictionary;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement child in element.EnumerateArray())
				{
					list.Add(Convert(child));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				int intValue;
				// Tries the narrowest type first. For example, 7 becomes an int, 3000000000 (above
				// int.MaxValue) becomes a long, and 2.5 becomes a double.
				if (element.TryGetInt32(out intValue))
				{
					return intValue;
				}
				long longValue;
				if (element.TryGetInt64(out longValue))
				{
					return longValue;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
		}
		// JSON null, and any kind not handled above, becomes null.
		return null;
	}
}
