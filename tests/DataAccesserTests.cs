/*
 * Round-trips maps through MessagePack and reads JSON text, then checks that DictionaryAccesser
 * gives the same values, child counts and defaults over both, including conversions between
 * numbers and text.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class DataAccesserTests
{
	/// <summary>
	/// Serialises the source to MessagePack bytes and reads them back, so each test sees what the
	/// deserializer makes of the wire form rather than the original objects.
	/// </summary>
	static DataAccesser RoundTrip(Dictionary<string, object> source)
	{
		DeliveryData data;
		new MsgPackSerializer().Serialize(source, out data);
		return new DictionaryAccesser(new MsgPackDeserializer().Deserialize(new DeliveryDataForBytes(data.bytes)));
	}

	[Fact]
	public void MessagePackRoundTripKeepsMapsArraysAndValues()
	{
		// 5000000000 does not fit in 32 bits, so it must come back as a long; the text is
		// non-ASCII.
		var source = new Dictionary<string, object>
		{
			{ "int", 7 }, { "long", 5000000000L }, { "text", "馬" }, { "float", 1.5f },
			{ "child", new Dictionary<string, string> { { "version", "3" } } },
			{ "record", new object[] { new Dictionary<string, object> { { "Id", 4 } }, new Dictionary<string, object> { { "Id", 9 } } } },
		};
		DataAccesser accesser = RoundTrip(source);

		Assert.Equal(7, accesser.GetInt("int", 0));
		Assert.Equal(5000000000L, accesser.GetLong("long", 0));
		Assert.Equal("馬", accesser.GetString("text", null));
		Assert.Equal(1.5f, accesser.GetFloat("float", 0));
		Assert.Equal("3", accesser.GetAccesser("child").GetString("version", null));

		DataAccesser record = accesser.GetAccesser("record");
		Assert.Equal(2, record.GetChildCount());
		// An array of maps is read by row index and key; row 1 is the second map, whose Id is 9.
		Assert.Equal(9, record.GetInt(1, "Id", 0));

		// maps come back as Dictionary<string, object> (AssetDownloadController reads them so)
		DeliveryData data;
		new MsgPackSerializer().Serialize(source, out data);
		var root = new MsgPackDeserializer().Deserialize(new DeliveryDataForBytes(data.bytes)) as Dictionary<string, object>;
		Assert.Equal("3", (root["child"] as Dictionary<string, object>)["version"] as string);
	}

	[Fact]
	public void JsonGivesTheSameShapesAsMessagePack()
	{
		IDictionary root = new JsonDeserializer().Deserialize(new DeliveryDataForString("{ \"T\": { \"record\": [ { \"A\": 3, \"B\": \"x\", \"C\": 0.25 } ] } }"));
		// JSON nests the same way: T holds a map whose record is an array of rows.
		DataAccesser record = new DictionaryAccesser(root).GetAccesser("T").GetAccesser("record");

		Assert.Equal(1, record.GetChildCount());
		Assert.Equal(3, record.GetInt(0, "A", -1));
		Assert.Equal("x", record.GetString(0, "B", null));
		Assert.Equal(0.25f, record.GetFloat(0, "C", 0));
	}

	[Fact]
	public void MissingKeysRowsAndIndexesGiveTheDefault()
	{
		DataAccesser accesser = RoundTrip(new Dictionary<string, object>
		{
			{ "record", new object[] { new Dictionary<string, object> { { "Id", 4 } } } },
			{ "list", new object[] { 10, 20 } },
		});
		DataAccesser record = accesser.GetAccesser("record");

		Assert.Equal(-1, accesser.GetInt("none", -1));
		Assert.Equal("def", accesser.GetString("none", "def"));
		Assert.Null(accesser.GetAccesser("none"));

		// Row 1 does not exist and -1 is below range; both give the supplied default, and the
		// overloads without one give 0 or an empty string.
		Assert.Equal(-1, record.GetInt(1, "Id", -1));
		Assert.Equal(-1, record.GetInt(-1, "Id", -1));
		Assert.Equal(0, record.GetInt(5, "Id"));
		Assert.Equal(string.Empty, record.GetString(5, "Id"));
		Assert.Equal(2.5f, record.GetFloat(0, "None", 2.5f));

		DataAccesser list = accesser.GetAccesser("list");
		// An array of plain values is read by index alone; index 2 is past its two elements.
		Assert.Equal(20, list.GetInt(1, 0));
		Assert.Equal("def", list.GetObject(2, "def"));
	}

	[Fact]
	public void NumbersAndStringsConvertBothWays()
	{
		DataAccesser accesser = RoundTrip(new Dictionary<string, object>
		{
			{ "intText", "12" }, { "floatText", "1.5" }, { "word", "abc" }, { "number", 42 }, { "real", 2.75 }, { "longText", "5000000000" },
		});

		Assert.Equal(12, accesser.GetInt("intText", 0));
		Assert.Equal(1.5f, accesser.GetFloat("floatText", 0));
		// "1.5" read as an int gives 1 and 2.75 gives 2, so fractions are dropped rather than
		// rounded.
		Assert.Equal(1, accesser.GetInt("floatText", 0));
		Assert.Equal(5000000000L, accesser.GetLong("longText", 0));
		Assert.Equal(-1, accesser.GetInt("word", -1));
		Assert.Equal("42", accesser.GetString("number", null));
		Assert.Equal("2.75", accesser.GetString("real", null));
		Assert.Equal(2, accesser.GetInt("real", 0));
		Assert.Equal(42f, accesser.GetFloat("number", 0));
	}
}
