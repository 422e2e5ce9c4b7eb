/*
 * Carries the outcome of one request: success or failure, the ConnectInformation it answered, the
 * body as bytes and text, the Set-Cookie value and, for versioned asset bundles, the bundle. The
 * constructor turns null bytes, text and cookie into empty values. On success only, it wraps the
 * body in a DeliveryData: a string wrapper when the target asked for TEXT, a byte wrapper
 * otherwise. GetCookieValueArray splits the stored cookie for callers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通信結果.
/// 結果の種類は ConnectInformation.ConnectResultType ひとつ（成功は SUCCEEDED、失敗は FAILED）。
/// 呼び出し側が使う成功の名前（Type.OK など）はその値を指す.
/// </summary>
public class ConnectResult
{
	#region 成功の別名
	/// <summary>
	/// All four nested classes hold only SUCCEEDED under other names, so comparing ResultType with
	/// any of them is the same success test.
	/// </summary>
	public static class Type
	{
		public const ConnectInformation.ConnectResultType OK = ConnectInformation.ConnectResultType.SUCCEEDED;
	}

	public static class ResultTypeEnum
	{
		public const ConnectInformation.ConnectResultType SUCCESS = ConnectInformation.ConnectResultType.SUCCEEDED;
		public const ConnectInformation.ConnectResultType EFFECTIVE_RESULT = ConnectInformation.ConnectResultType.SUCCEEDED;
	}

	public static class Results
	{
		public const ConnectInformation.ConnectResultType OK = ConnectInformation.ConnectResultType.SUCCEEDED;
	}

	public static class ResultTypeCode
	{
		public const ConnectInformation.ConnectResultType JUMP = ConnectInformation.ConnectResultType.SUCCEEDED;
	}
	#endregion

	#region Property
	// 成功か失敗か
	public ConnectInformation.ConnectResultType ResultType { get; protected set; }

	// 成功時は受信した本文、失敗時はエラー文
	public string ResultText { get; protected set; }

	// 受信データ（デシリアライズ用）
	public DeliveryData ResultData { get; protected set; }

	// 受信したバイト列
	public byte[] ResultByte { get; protected set; }

	// 版付きで取ったアセットバンドル（キャッシュからの読み込みはバイト列が無い）
	public AssetBundle ResultAssetBundle { get; set; }

	// この結果の通信情報（リトライ用）
	public ConnectInformation TargetConnectInformation { get; protected set; }

	// 応答ヘッダーの Set-Cookie
	public string Cookie { get; protected set; }
	#endregion

	public ConnectResult(ConnectInformation.ConnectResultType resultType, ConnectInformation target, byte[] bytes, string text, string cookie)
	{
		ResultType = resultType;
		TargetConnectInformation = target;
		// Null inputs become empty values, so ResultByte, ResultText and Cookie are never null
		// after construction; GetCookieValueArray splits Cookie without a null check.
		ResultByte = (bytes != null) ? bytes : new byte[0];
		ResultText = (text != null) ? text : string.Empty;
		Cookie = (cookie != null) ? cookie : string.Empty;
		// A failed result leaves ResultData null, so read it only after checking ResultType.
		if (resultType != ConnectInformation.ConnectResultType.SUCCEEDED)
		{
			ResultData = null;
		}
		else if (target != null && target.resultDataType == ConnectInformation.ResultDataType.TEXT)
		{
			ResultData = new DeliveryDataForString(ResultText);
		}
		else
		{
			ResultData = new DeliveryDataForBytes(ResultByte);
		}
	}

	/// <summary>
	/// Cookie を "キー=値" ごとに分けて返す
	/// </summary>
	public string[] GetCookieValueArray()
	{
		List<string> values = new List<string>();
		// Both separators split and empty pieces are dropped; for example "a=1; Path=/, b=2" gives
		// "a=1", "Path=/" and "b=2", so cookie attributes come back as entries too.
		foreach (string part in Cookie.Split(';', ','))
		{
			string value = part.Trim();
			if (value.Length > 0)
			{
				values.Add(value);
			}
		}
		return values.ToArray();
	}
}
