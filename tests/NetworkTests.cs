/*
 * Builds a local game server once per test run, starts it on a free loopback port and points the
 * connectors at it through the GAME_SERVER_URL environment variable. Every class tagged with the
 * "GameServer" collection shares that one fixture. NetworkTestBase resets the engine before each
 * test and gives it a new WWWObject, an empty session and an inactive dialog template. Tests start
 * a connector, pump frames with FramesUntil until a callback sets a sentinel variable, and then
 * check what the game state stored. Control and Post let a test switch server modes or act as
 * another player's client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in is global state (Engine, CommonObject.Instance, PlayerPrefs): the test
// collections that drive it ("Engine", "GameServer") must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game-server stand-in (stubs/GameServer) as a process on a free 127.0.0.1 port, built once.
public sealed class GameServerFixture : IDisposable
{
	/// <summary>
	/// The server is started with --exit-on-stdin-close, so its standard input is kept open here
	/// until Dispose closes it.
	/// </summary>
	readonly Process process;
	/// <summary>
	/// The build directory is unique to the current test process id, and its sibling "-obj"
	/// directory holds the intermediates; Dispose deletes both.
	/// </summary>
	readonly string output;
	public readonly string Url;
	public readonly string Root;     // the repository

	public GameServerFixture()
	{
		// Root is two levels above this source file's path, e.g. /repo/tests/NetworkTests.cs gives
		// /repo/tests and then /repo.
		string root = Root = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
		output = Path.Combine(Path.GetTempPath(), "net-tests-gameserver-" + Process.GetCurrentProcess().Id);
		// Run asserts a zero exit code, so a failed build makes the fixture constructor throw and
		// fails every test in the collection.
		Run("dotnet", "build \"" + Path.Combine(root, "stubs", "GameServer", "GameServer.csproj") + "\" -nologo -v q -o \"" + output + "\" --artifacts-path \"" + output + "-obj\"");

		// Binding to port 0 makes the OS choose a free port; the listener is stopped again so the
		// server can bind that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(output, "GameServer.dll") + "\" " + port + " --exit-on-stdin-close")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, WorkingDirectory = root,
		};
		process = Process.Start(info);
		// ReadLine blocks until the server prints its first line, which must announce the address;
		// Post and the notice test append script names directly to Url.
		string line = process.StandardOutput.ReadLine();
		Assert.StartsWith("listening on ", line);
		Url = line.Substring("listening on ".Length);
		// the address ConnectorBase starts from (GAME_SERVER_URL)
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
	}

	/// <summary>
	/// The caller-file attribute fills the default argument with this source file's build-time
	/// path, which is why it is called with no argument.
	/// </summary>
	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = null) { return path; }

	/// <summary>
	/// Output is read to the end before WaitForExit, so the child cannot stall on a full output
	/// pipe.
	/// </summary>
	static void Run(string file, string args)
	{
		using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
		{
			p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
		}
	}

	// the stand-in's test switches (maintenance, ban of a session)
	public void Control(string query, string session = null)
	{
		// The optional session picks the session that a switch applies to, as the ban test does
		// with its own key.
		Post("_control.php", query, session);
	}

	// a request as another player's client sends it; returns the session cookie it was given
	public string Post(string php, string form, string session = null)
	{
		// Without a cookie jar each call acts as an independent client, and the session is sent
		// only through the explicit Cookie header.
		using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
		{
			var req = new HttpRequestMessage(HttpMethod.Post, Url + php) { Content = new StringContent(form, System.Text.Encoding.ASCII, "application/x-www-form-urlencoded") };
			if (session != null) req.Headers.Add("Cookie", "PHPSESSID=" + session);
			// Send is synchronous here, and a non-success status throws instead of returning.
			HttpResponseMessage answer = client.Send(req).EnsureSuccessStatusCode();
			IEnumerable<string> cookies;
			// From "PHPSESSID=abc; path=/" the first Set-Cookie value gives "abc"; when there is
			// no Set-Cookie header, the session passed in is returned, which may be null.
			return answer.Headers.TryGetValues("Set-Cookie", out cookies) ? new List<string>(cookies)[0].Split(';')[0].Substring("PHPSESSID=".Length) : session;
		}
	}

	public void Dispose()
	{
		// Closing stdin asks the server to exit, it gets five seconds before it is killed, and
		// errors are swallowed so the directory cleanup still runs.
		try { process.StandardInput.Close(); process.WaitForExit(5000); if (!process.HasExited) process.Kill(); } catch { }
		try { Directory.Delete(output, true); Directory.Delete(output + "-obj", true); } catch { }
	}
}

/// <summary>
/// xUnit creates one GameServerFixture before the first test of this collection and disposes it
/// after the last.
/// </summary>
[CollectionDefinition("GameServer")]
public class GameServerCollection : ICollectionFixture<GameServerFixture> { }

// A CommonObject with a fresh WWWObject and no session, the engine log captured, and helpers.
public abstract class NetworkTestBase : IDisposable
{
	protected readonly GameServerFixture server;
	protected readonly StringWriter log = new StringWriter();

	protected NetworkTestBase(GameServerFixture server)
	{
		this.server = server;
		// Reset clears engine state left by the previous test before it is configured again;
		// Dispose resets once more.
		Engine.Reset();
		Engine.ResourcesRoot = Path.Combine(server.Root, "Resources");
		Engine.Log = log;
		// Only the WWWObject prefab can be loaded, and every other path yields null.
		Engine.PrefabLoader = path =>
		{
			if (path != "Prefab/WWWObject") return null;
			var prefab = new GameObject("WWWObject");
			prefab.AddComponent<WWWObject>();
			return prefab;
		};
		// The base address is cleared so that the first request fetches it again; the session and
		// maintenance tests check this flag afterwards.
		ConnectorBase.ResetBaseURL();
		// The CommonObject is created only when missing and so carries over between tests, which
		// is why its fields are reset below.
		if (CommonObject.Instance == null) new GameObject("CommonObject").AddComponent<CommonObject>();
		// a fresh connection object and no session for each test
		Common.WWWObject = new GameObject("WWWObject").AddComponent<WWWObject>();
		// Each test starts with no session, and tests that need one call GetSessionKey first.
		Common.GameInformation.SetSessionKey(string.Empty);
		// the asset tables were checked at the title (else every answer sends the player back there)
		Common.TargetUserInfo.LastAssetVersionCheckTime = DateTime.Now;
		// the scene's dialog anchor and the common dialog prefab (scene art the engine stand-in lacks)
		new GameObject("Anchor");
		// The template stays inactive and is named "CommonDialog", which DialogText skips, so only
		// shown dialogs are reported.
		var dialog = new GameObject("CommonDialog");
		var label = new GameObject("Context");
		label.transform.parent = dialog.transform;
		dialog.AddComponent<CommonDialogController>().LabelContext = label.AddComponent<UILabel>();
		dialog.SetActive(false);
		Common.CommonDialog = dialog;
		Engine.Frame();
	}

	public void Dispose()
	{
		Engine.Log = null;
		Engine.Reset();
	}

	protected static CommonObject Common { get { return CommonObject.Instance; } }

	// runs frames until the condition holds (the server answers from another process)
	protected static void FramesUntil(Func<bool> done, double seconds = 15)
	{
		// The condition is checked before each frame, and once the limit is reached (15 seconds by
		// default) the assertion fails with "timed out".
		var watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
			Engine.Frame();
			// The one-millisecond sleep gives the server process time between frames.
			System.Threading.Thread.Sleep(1);
		}
	}

	// the text of the common dialog that is open, else null
	protected static string DialogText()
	{
		// When several dialogs are active, the one that comes first in Engine.AllObjects is
		// returned.
		foreach (GameObject go in Engine.AllObjects)
		{
			var dialog = go.GetComponent<CommonDialogController>();
			if (dialog != null && go.activeInHierarchy && go.name != "CommonDialog") return dialog.LabelContext.text;
		}
		return null;
	}

	protected string GetSessionKey()
	{
		string result = null;
		new SessionKeyConnector().SendGetSessionKey((string r) => result = r);
		FramesUntil(() => result != null);
		return result;
	}
}

// Connectors send through the real WWWObject to the server stand-in; each test checks what the
// receiving side stored.
[Collection("GameServer")]
public class NetworkTests : NetworkTestBase
{
	public NetworkTests(GameServerFixture server) : base(server) { }

	[Fact]
	public void TestNetworkSceneReadsTheServerStatusInJsonAndMessagePack()
	{
		var main = new GameObject("TestNetwork").AddComponent<TestNetworkMain>();
		main.wwwObject = Common.WWWObject;
		foreach (string button in new[] { "connect(Json)", "connect(MsgPack)" })
		{
			// The log is cleared so that the wait for "sv0live:" sees only the answer to this
			// button.
			log.GetStringBuilder().Clear();
			Engine.PressButton(button);
			FramesUntil(() => log.ToString().Contains("sv0live:"));
			Assert.Contains("sv0ip:127.0.0.1:", log.ToString());
			Assert.Contains("sv0live:0", log.ToString());
		}
	}

	[Fact]
	public void SessionKeyComesFromTheCookieAndIsSentBackAsTheCookieHeader()
	{
		Assert.Equal("1", GetSessionKey());
		string key = Common.GameInformation.SessionKey;
		Assert.False(string.IsNullOrEmpty(key));
		Assert.True(ConnectorBase.IsAlreadySetBaseURL());
		Assert.Equal(server.Url, new ConnectorBase().GetHTTPBaseURL());

		// the cookie header now identifies the session: a connector gets its answer
		int tutorial = -100;
		var connector = new TutorialConnector();
		connector.SendTutorialCardStart(Common.GameInformation, r => tutorial = r);
		FramesUntil(() => tutorial != -100);
		Assert.Equal(ConnectorBase.RESULT_NO_ERROR, tutorial);

		// asking again: the card is already given, the server says it repaired nothing
		tutorial = -100;
		new TutorialConnector().SendTutorialSkipCardStart(Common.GameInformation, r => tutorial = r);
		FramesUntil(() => tutorial != -100);
		Assert.Equal(ConnectorBase.RESULT_REPAIR, tutorial);
	}

	[Fact]
	public void TelopTextsAreReadForTheSessionsAccount()
	{
		GetSessionKey();
		var telop = new TelopConnector();
		telop.SendTelop();
		FramesUntil(() => telop.IsReceiveComplete());
		Assert.EndsWith(" のお知らせ", telop.GetCommonTelop());
		Assert.Equal("プレゼントが 2 件あります", telop.GetTelopText((int)TelopConnector.ValueKey.Present));
	}

	[Fact]
	public void RentalPointsAreAddedToTheUsersFriendPoints()
	{
		GetSessionKey();
		int done = -100;
		// Both arrays have seven entries, one per best-horse slot.
		new UserRegistrationConnector().SendDebugBestHorseStart(new[] { 7, 7, 7, 7, 7, 7, 7 }, new[] { 1, 2, 3, 4, 5, 6, 7 });
		new UserRegistrationConnector().SendMenuChangesStart(Common.GameInformation, "Home", r => done = r);
		FramesUntil(() => done != -100);
		Assert.Equal(0, done);

		// another player races with the best horses on offer, this player's among them
		server.Post("friend.php", "e=m&m=ability&cat=0&rental=1", server.Post("GetSessionKey.php", "e=m"));

		int before = Common.TargetUserInfo.FriendPoint;
		done = -100;
		new UserRegistrationConnector().SendRentalPointStart(Common.GameInformation, r => done = r);
		FramesUntil(() => done != -100);
		Assert.Equal(0, done);
		// One rental of this player's horse by the other client must add exactly 5 friend points.
		Assert.Equal(before + 5, Common.TargetUserInfo.FriendPoint);
	}

	[Fact]
	public void AssetTableListsTheTableBundleWhichIsCachedWithTheDownloadTables()
	{
		ConnectResult got = null;
		// The callback fails the test on an error flag and otherwise publishes the result, which
		// ends the frame loop.
		AssetBundleConnector.NotifyData receive = (e, r) => { Assert.False(e); got = r; };
		new AssetBundleConnector().SendGetAssetFilePathToLocal("AssetTable.unity3d", 0, receive, ConnectorBase.CommonCheckFlag.JUMP);
		FramesUntil(() => got != null);
		Assert.EndsWith("AssetBundle/Android/AssetTable.unity3d", got.TargetConnectInformation.url);
		var table = new AssetTable("Asset");
		table.LoadFromByte(((TextAsset)AssetBundle.CreateFromMemory(got.ResultByte).assetBundle.Load("AssetTable/asset")).bytes);
		// The table must contain exactly one element, and its name and version select the bundle
		// fetched next.
		AssetTable.Element tables = Assert.Single(table.elements);

		got = null;
		new AssetBundleConnector().SendGetAssetFilePathToCache(tables.name, tables.version, receive, ConnectorBase.CommonCheckFlag.JUMP);
		FramesUntil(() => got != null);
		// The URL must be cached under the version that the asset table gave.
		Assert.True(Caching.IsVersionCached(got.TargetConnectInformation.url, tables.version));
		var ability = (TextAsset)got.ResultAssetBundle.Load("Table/Download/Ability");
		Assert.Equal(File.ReadAllBytes(Path.Combine(server.Root, "Resources", "Table", "Download", "Ability.bytes")), ability.bytes);
	}

	[Fact]
	public void NoticePageOpensOnTheServerFromTheStatusAnswer()
	{
		new WebBrowserConnector().OpenNoticeWeb();
		FramesUntil(() => log.ToString().Contains("Application.OpenURL"));
		Assert.Contains("Application.OpenURL: " + server.Url + "notice.php", log.ToString());
	}

	[Fact]
	public void ExpiredSessionIsRenewedAndTheRequestRetried()
	{
		// the server forgets every session: it answers 9, the connector fetches a key and sends again
		server.Control("expire=1");
		DataAccesser got = null;
		WinFiveResultConnector.CreateInstance().SendRequestResult(a => got = a);
		FramesUntil(() => got != null);
		// Result 0 here means that the retried request succeeded after the renewed session.
		Assert.Equal(0, got.GetInt("result", -1));
		Assert.False(string.IsNullOrEmpty(Common.GameInformation.SessionKey));
		Assert.False(string.IsNullOrEmpty(got.GetString("d1_h", string.Empty)));
	}

	[Fact]
	public void MaintenanceShowsItsDialogAndDropsTheQueuedRequest()
	{
		// finally turns maintenance off again, because later tests in the collection share the
		// same server process.
		server.Control("mainte=1");
		try
		{
			int done = -100;
			new UserRegistrationConnector().SendMenuChangesStart(Common.GameInformation, "Home", r => done = r);
			FramesUntil(() => DialogText() != null);
			Assert.Equal("サーバメンテナンス中です", DialogText());
			// The callback is never invoked, so the request is dropped rather than answered.
			Assert.Equal(-100, done);
			Assert.False(ConnectorBase.IsAlreadySetBaseURL());
		}
		finally
		{
			server.Control("mainte=0");
		}
	}

	[Fact]
	public void BannedAccountGetsTheSuspensionDialog()
	{
		GetSessionKey();
		server.Control("ban=1", Common.GameInformation.SessionKey);
		int done = -100;
		new UserRegistrationConnector().SendMenuChangesStart(Common.GameInformation, "Home", r => done = r);
		FramesUntil(() => done != -100);
		// The request still completes with 0, and the suspension shows only as a dialog.
		Assert.Equal(0, done);
		Assert.Contains("利用停止", DialogText());
	}

	[Fact]
	public void InappPurchaseSceneIsRefusedAsUnpaid()
	{
		var go = new GameObject("TestInappPurchase");
		go.AddComponent<TestInappPurchaseMain>();
		bool? paid = null;
		Engine.Frame();
		Engine.PressButton("jp.co.welvaren.id2.gallop_racer.gr_coin_01");
		// Three frames let the purchase request and its refusal pass through.
		Engine.Frames(3);
		Assert.Contains("jp.co.welvaren.id2.gallop_racer.gr_coin_01", Platform.AppStore.Requests);
		Assert.Contains("purchase not paid", log.ToString());

		// the same through the game's PaymentObject with a completion: refused, no coins
		var payment = go.GetComponent<PaymentObject>();
		payment.StartBuyProduct(new PaymentObject.PaymentElement(1, "gr_coin_01", 1, 100), (ok, coin) => paid = ok, null);
		Engine.Frames(2);
		Assert.False(paid.Value);
	}

	[Fact]
	public void PaidReceiptIsSentAndTheServerAddsTheCoins()
	{
		GetSessionKey();
		var go = new GameObject("Payment");
		go.AddComponent<ReceiptSender>();
		var payment = go.AddComponent<PaymentObject>();
		payment.SendGameObject = go;
		payment.SendMethodName = "SendReceipt";
		int coins = -1;
		Platform.AppStore.NextAnswer = Platform.PurchaseAnswer.Paid;
		// coins stays -1 until the callback runs; a refusal sets -2, and a paid purchase sets the
		// coin count.
		payment.StartBuyProduct(new PaymentObject.PaymentElement(2, "gr_coin_05", 5, 500), (ok, coin) => coins = ok ? coin : -2, null);
		FramesUntil(() => coins != -1);
		Assert.Equal(5, coins);
		// After resuming there must be no unsent receipt, so the receipt was delivered during the
		// purchase.
		payment.ResumeReceipt();
		Assert.False(payment.IsExistNoSendReceipt());
	}

	[Fact]
	public void PushRegistrationIdIsSentAndSavedWhenTheServerTakesIt()
	{
		GetSessionKey();
		var go = new GameObject("Push");
		go.AddComponent<RegistrationIDSender>();
		var push = go.AddComponent<PushNotificationObject>();
		push.TargetObject = go;
		push.TargetMethod = "SendRegistrationID";
		Common.PushNotification = push;
		bool notified = false;
		push.RegisterKey(() => notified = true);
		FramesUntil(() => notified);
		// The registration id is saved to PlayerPrefs only after the server accepts it.
		Assert.StartsWith("stand-in-", PlayerPrefs.GetString("PushNotificationObject_RegistrationID", string.Empty));
	}
}
