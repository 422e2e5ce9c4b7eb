using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start as a player runs it: a new player through Title and the download to home with the
// three start horses; the same player coming back, recovering lost data and taking data over, against a
// server stand-in started on its own; the tables that the game reads come from the downloaded bundle.
public class JobStartTests : HostTest
{
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// A server per test instance, so each test starts with empty accounts.
	/// </summary>
	GameServer.Server server;

	public JobStartTests()
	{
		// Each device's save folder lives under saveDir.
		Directory.CreateDirectory(saveDir);
		Engine.Log = log;
		StartServer(Path.Combine(Repo, "Resources"));
	}

	/// <summary>
	/// The log is detached first so teardown writes nothing to it. Asset bundles are cleared so a
	/// bundle loaded here is not held into the next test. The server stops last.
	/// </summary>
	public override void Dispose()
	{
		Engine.Log = null;
		base.Dispose();
		ResourceLoader.ClearAllAssetBundle();
		server.Dispose();
	}

	void StartServer(string resources)
	{
		// Port 0 lets the system pick a free loopback port. The probe is stopped so the server can
		// bind it.
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer.Server(port, resources);
		server.Start();
		// Set before ResetBaseURL so the connectors take this server's address.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		ConnectorBase.ResetBaseURL();
	}

	// a player's device: its save folder, booted at Title
	string Boot(string device)
	{
		// Each device name gets its own save folder, so "a" boots again into the same save and "b"
		// into none.
		string dir = Path.Combine(saveDir, device);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		// Reset drops the engine's log, so the same writer is attached again to keep one log
		// across boots.
		Engine.Reset();
		Engine.Log = log;
		ConnectorBase.ResetBaseURL();
		Host.Program.Boot("Title");
		return dir;
	}

	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }

	string NewPlayer(string device, string name)
	{
		string dir = Boot(device);
		// a name field submitted empty is an empty name
		string shown = Run("tap OnAgree\nwait 1\ntap OnSubmitName\ntap OnDecideName\nshow\n");
		Assert.Contains("名前を入力してください", shown);
		Assert.Contains("InvitationLabel: 招待コード", shown);
		Assert.DoesNotContain("AgreementLabel", shown);		// the agreement's text went with its dialog
		Assert.DoesNotContain("Exception", log.ToString());
		Run("tap OnSubmitName " + name + "\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		// One more second at home, so the start's requests finish before the test checks the
		// player.
		Host.Program.Wait(1f);
		return dir;
	}

	[Fact]
	public void NewPlayerOwnsTheThreeStartHorsesAndKeepsTheAccountWhenComingBack()
	{
		NewPlayer("a", "Alice");
		Assert.Equal(new[] { "オルフェーヴル", "ディープインパクト", "ナリタブライアン" },
			User.CardList.Select(c => HorseTable.GetHorseName((uint)c.HorseDataTableID)).ToArray());
		Assert.Contains("label HomeScreen/CardNum: 3頭", Run("show\n"));
		string code = User.InviteCode;

		Boot("a");
		log.GetStringBuilder().Clear();
		Run("tap OnTapStart\n");
		WaitForScene("HomeScreen");
		Assert.Equal(code, User.InviteCode);
		Assert.Equal(3, User.CardList.Count);
		// the WinFive record comes back as saved, not added to
		Assert.Equal(12, User.Record.monthList.Count);
		Assert.Single(User.Record.yearList);
		// every session key of the start was for the known account: none made anew (1) or under a new id (2)
		string[] answers = log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("result:") && l.Length <= 8).ToArray();
		Assert.NotEmpty(answers);
		Assert.All(answers, a => Assert.Equal("result:0", a));
	}

	// the app newer than the server's version (under review): the name dialog, shown once the server's status
	// is in, has no invitation field, and a code typed anyway is dropped
	[Fact]
	public void APendingVersionHidesTheInvitationCode()
	{
		// The server's version one below the app's makes the app the newer one.
		server.Game.AppVersion = ApplicationSettings.ApplicationVersion - 1;
		Boot("a");
		Assert.DoesNotContain("InvitationLabel", Run("tap OnAgree\nwait 1\nshow\n"));
		Run("tap OnSubmitName Alice\ntap OnSubmitInvitationCode 123456\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Assert.Equal(string.Empty, User.TargetInviteCode);
	}

	[Fact]
	public void NewPlayerSkipsTheTutorialAndFindsTheTutorialCardInTheBox()
	{
		NewPlayer("a", "Bob");
		Run("tap OnPush @次へ\ntap OnPush @次へ\ntap OnPush @いいえ\ntap OnPush @はい\nwait 2\n");
		Assert.Contains("チュートリアルの馬をプレゼントしました。", Run("show\n"));
		Run("tap OnPush @閉じる\n");
		Assert.True(TutorialController.CheckTutorialComplete());
		var saved = new UserInfo();
		Assert.True(saved.Load());
		Assert.Equal(new[] { 23, 1, 2, 2 }, saved.CardList.Select(c => c.CardID).ToArray());
	}

	[Fact]
	public void RecoveryBringsBackTheServersCardsAndTutorialWithTheSecretOnly()
	{
		// Set for the forced win; the finally clears it so later tests don't boot as debug builds.
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", "1");		// a race won forced, for a level
		try
		{
			string dir = NewPlayer("a", "Bob");
			string code = User.InviteCode;
			Run("tap OnPush @次へ\ntap OnPush @次へ\ntap OnPush @いいえ\ntap OnPush @はい\nwait 2\ntap OnPush @閉じる\n"
				// the welcome coins, a heart bought with one, a history race won through the roulette and the run given up
				+ "tap NextItemBox\nwait 2\ntap ItemAllReceive\nwait 2\ntap OnPush @閉じる\ntap NextShop\nwait 3\ntap OnPushStaminaToggle\nwait 2\n"
				+ "tap PurchaseButtom\ntap OnPush @はい\nwait 2\ntap OnPush @閉じる\ntap NextRaceMenu\nwait 2\ntap NextHistory\nwait 2\n"
				+ "tap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 1\ntap GoRece\nwait 1\ntap OnPush @はい\nwait 8\ntap OnPush @閉じる\nwait 1\n"
				+ "tap OnPushStart\nwait 20\ntap OnPush @閉じる\nwait 1\ntap PushTweenStart\ntap OnPush @はい\nwait 1\n");
			// the level with its heart maximum and card box
			int[] held = { User.Level, User.GRCoin, User.Item_Stamina, User.StaminaMax, User.CardListSize };
			// On failure the message lists the five values held.
			Assert.True(held[0] > 1 && held[1] > 0 && held[2] > 0 && held[3] > UserInfo.STAMINA_DEFAULT && held[4] > 30, string.Join(",", held));
			// a recovery with the save still there keeps the heart maximum
			Boot("a");
			Run("tap OnRecovery\n");
			WaitForScene("HomeScreen");
			Assert.Equal(held[3], User.StaminaMax);
			// With the save gone, the recovery must take everything from the server.
			File.Delete(Path.Combine(dir, "UserInfo.dat"));

			Boot("a");
			Run("tap OnRecovery\n");
			WaitForScene("HomeScreen");
			Assert.Equal(code, User.InviteCode);
			Assert.Equal(new[] { 1, 2, 2, 23 }, User.CardList.Select(c => c.CardID).OrderBy(c => c).ToArray());
			Assert.True(TutorialController.CheckTutorialComplete());
			Assert.Equal(held, new[] { User.Level, User.GRCoin, User.Item_Stamina, User.StaminaMax, User.CardListSize });

			// another secret than the one that the account's client holds: refused, nothing downloaded
			File.Delete(Path.Combine(dir, "UserInfo.dat"));
			Boot("a");
			// Set after Boot so the recovery sends this secret instead of the account's.
			PlayerPrefs.SetString("SecretCode", "not-the-secret");
			Run("tap OnRecovery\nwait 2\n");
			Assert.Equal("Title", Application.loadedLevelName);
			Assert.Contains("recovery: 1", Run("show\n"));
			Assert.False(File.Exists(Path.Combine(dir, "UserInfo.dat")));
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", null);
		}
	}

	[Fact]
	public void TheDebugCardItemGivesCardsToThePlayerOfTheMoment()
	{
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", "1");
		try
		{
			NewPlayer("a", "Dev");
			Run("gui Debug\ngui Card\ngui All Card Get\nwait 1\n");
			// the start horses, then every card of the profile table but card 0
			Assert.Equal(3 + CommonObject.Instance.GameInformation.GetCardProfileTable().GetLength() - 1, User.CardList.Count);
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", null);
		}
	}

	[Fact]
	public void TakeOverWithAWrongCodeLeavesTheSaveBehindTheErrorDialog()
	{
		NewPlayer("a", "Alice");
		User.AddGRCoin(7);
		User.AddFriendPoint(30);
		CommonObject.Save();

		Boot("a");
		Run("tap OnDataTakeOver 000000nothing\n");
		Host.Program.Wait(2f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Contains("引き継ぎコードが正しくありません。", Run("show\n"));
		Run("tap OnPush @閉じる\nwait 1\n");
		Assert.Equal("title", Application.loadedLevelName);
		var saved = new UserInfo();
		Assert.True(saved.Load());
		// Coins, friend points, level and card count, all as saved before the failed take-over.
		Assert.Equal(new[] { 7, 30, 1, 3 }, new[] { saved.GRCoin, saved.FriendPoint, saved.Level, saved.CardList.Count });
	}

	[Fact]
	public void TakeOverWithTheGoodCodeMakesTheNewDeviceThatPlayer()
	{
		NewPlayer("a", "Alice");
		string code = User.InviteCode;
		// the player issues a take-over code (the options screen that calls this is not in the first commit)
		new DataTakeOverConnector().SendDataTakeOver(null);
		// Polls for up to 200 engine steps for the code.
		for (int i = 0; i < 200 && string.IsNullOrEmpty(User.OutputPassword); i++) Host.Program.Wait(Engine.StepSeconds);
		string password = User.OutputPassword;
		Assert.False(string.IsNullOrEmpty(password));

		Boot("b");
		Run("tap OnDataTakeOver " + password + "\n");
		WaitForScene("HomeScreen");
		Assert.Equal(code, User.InviteCode);
		Assert.Equal(new[] { 1, 2, 23 }, User.CardList.Select(c => c.CardID).OrderBy(c => c).ToArray());
		Assert.Equal(0, User.Item_Stamina);		// the heart stock that the take-over sent, not the server's hearts
		// the cards are made from the card tables: their exp to the next level is the table's
		Assert.All(User.CardList, c => Assert.Equal(CommonObject.Instance.GameInformation.InitCardData(c.CardID).NextLevelPoint, c.NextLevelPoint));
	}

	[Fact]
	public void TheGameReadsTheTablesOfTheDownloadedBundle()
	{
		// the server's bundle holds a renamed first horse; the client's own Resources hold no download tables
		string serverResources = Path.Combine(saveDir, "server");
		// The server's bundle is served from this copy, so the edit below never touches the
		// repository's table.
		CopyDirectory(Path.Combine(Repo, "Resources"), serverResources);
		string horse = Path.Combine(serverResources, "Table", "Download", "Horse.bytes");
		File.WriteAllBytes(horse, RenameFirstHorse(File.ReadAllBytes(horse), "テストホース"));
		// The server is restarted on the copy; StartServer also points the client at the new
		// address.
		server.Dispose();
		StartServer(serverResources);
		string clientResources = Path.Combine(saveDir, "client");
		CopyDirectory(Path.Combine(Repo, "Resources"), clientResources);
		// Without the client's own download tables, the horse name can only come from the bundle.
		Directory.Delete(Path.Combine(clientResources, "Table", "Download"), true);
		Engine.ResourcesRoot = clientResources;

		NewPlayer("a", "Alice");
		Assert.Equal("テストホース", HorseTable.GetHorseName((uint)User.CardList[0].HorseDataTableID));
		Assert.DoesNotContain("not found", log.ToString());
	}

	/// <summary>
	/// Decodes the table as MessagePack, renames the first row of the Horse record and encodes it
	/// back with the same options.
	/// </summary>
	static byte[] RenameFirstHorse(byte[] table, string name)
	{
		var options = MessagePack.Resolvers.ContractlessStandardResolver.Options;
		var root = (System.Collections.Generic.Dictionary<object, object>)MessagePack.MessagePackSerializer.Deserialize<object>(table, options);
		var rows = (object[])((System.Collections.Generic.Dictionary<object, object>)root["Horse"])["record"];
		((System.Collections.Generic.Dictionary<object, object>)rows[0])["HorseName"] = name;
		return MessagePack.MessagePackSerializer.Serialize<object>(root, options);
	}

	static void CopyDirectory(string from, string to)
	{
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			// The relative path keeps the subfolders under the target.
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
	}
}
