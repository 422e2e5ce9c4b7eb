/*
 * Encodes a string-keyed dictionary as MessagePack with the same resolver options the deserializer
 * uses, and hands the bytes back as an out DeliveryData.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Resolvers;

/// <summary>
/// 辞書を MessagePack にする
/// </summary>
public class MsgPackSerializer
{
	protected static readonly MessagePackSerializerOptions options = MessagePackSerializerOptions.Standard.WithResolver(StandardResolver.Instance);

	public void Serialize(Dictionary<string, object> dictionary, out DeliveryData data)
	{
		data = new DeliveryDataForBytes(MessagePackSerializer.Serialize<object>(dictionary, options));
	}
}
