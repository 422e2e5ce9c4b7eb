/*
 * Loads a text asset by path and decodes it into a DictionaryAccesser, using MsgPack for binary
 * data and JSON for text. The result is passed to Store, which subclasses override to fill their
 * own records. Every load path returns Store's result, and returns false when the asset is
 * missing.
 */
using UnityEngine;

public class BaseTable
{
	public static string NameRecord = "record";

	public virtual bool Load(string path, bool isBinary)
	{
		return Load(path, isBinary, false);
	}

	public virtual bool Load(string path, bool isBinary, bool ignoreNotFound)
	{
		// ignoreNotFound is passed to the loader unchanged.
		TextAsset textAsset = ResourceLoader.LoadText(path, ignoreNotFound);
		if (textAsset != null)
		{
			if (isBinary)
			{
				return LoadFromByte(textAsset.bytes);
			}
			return LoadFromString(textAsset.text);
		}
		return false;
	}

	public virtual bool LoadFromByte(byte[] binary)
	{
		DeliveryData deliveryData = new DeliveryDataForBytes(binary);
		return LoadFromByte(deliveryData);
	}

	public virtual bool LoadFromByte(DeliveryData deliveryData)
	{
		MsgPackDeserializer deserializer = new MsgPackDeserializer();
		return LoadFromData(deliveryData, deserializer);
	}

	public virtual bool LoadFromString(string text)
	{
		DeliveryData deliveryData = new DeliveryDataForString(text);
		return LoadFromString(deliveryData);
	}

	public virtual bool LoadFromString(DeliveryData deliveryData)
	{
		JsonDeserializer deserializer = new JsonDeserializer();
		return LoadFromData(deliveryData, deserializer);
	}

	protected bool LoadFromData(DeliveryData deliveryData, Deserializer deserializer)
	{
		DictionaryAccesser accesser = new DictionaryAccesser(deserializer.Deserialize(deliveryData));
		return Store(accesser);
	}

	protected virtual bool Store(DictionaryAccesser accesser)
	{
		// Tables that do not override Store always report a failed load.
		return false;
	}
}
