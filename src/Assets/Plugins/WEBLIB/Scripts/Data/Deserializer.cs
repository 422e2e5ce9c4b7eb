/*
 * Base for turning serialized delivery data back into a dictionary.
 */
using System.Collections;

/// <summary>
/// 受け渡しデータを辞書に戻す
/// </summary>
public abstract class Deserializer
{
	public abstract IDictionary Deserialize(DeliveryData data);
}
