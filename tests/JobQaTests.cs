using System;
using System.IO;
using UnityEngine;
using Xunit;

// Faults found by running the landed jobs one after another, as a player does.
public class JobQaTests : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "qa-tests-" + Guid.NewGuid().ToString("N"));

	public JobQaTests()
	{
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", "1");
		Engine.Reset();
		Engine.ResourcesRoot = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourceFile())), "Resources");
		Engine.Log = new StringWriter();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		ConnectorBase.ResetBaseURL();
	}

	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = null) { return path; }

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", null);
		Engine.Reset();
		Engine.Log = null;
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", NoFixedServerAddress.ClosedPort);
		ConnectorBase.ResetBaseURL();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}

	static void Run(string commands)
	{
		Host.Program.Run(new StringReader(commands), new StringWriter());
	}

	static void NewPlayer(string name)
	{
		Run("tap OnAgree\ntap OnSubmitName " + name + "\ntap OnDecideName\n");
		for (int i = 0; i < 600 && Application.loadedLevelName != "HomeScreen"; i++) Host.Program.Wait(Engine.StepSeconds);
		Assert.Equal("HomeScreen", Application.loadedLevelName);
	}

	[Fact]
	public void DebugCardItemGivesTheCardToTheNewPlayerAfterAReset()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		Run("gui Debug\ngui Card\nwait 0.1\ngui Common\ngui reset all data\nwait 1\n");
		NewPlayer("Bob");
		UserInfo bob = CommonObject.Instance.TargetUserInfo;
		int cards = bob.CardList.Count;
		Run("gui Card\ngui CardId Set\nwait 0.1\n");
		Assert.Equal(cards + 1, bob.CardList.Count);
	}

	[Fact]
	public void RecoveredCardsAreMadeFromTheCardTables()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		File.Delete(UserInfo.GetSaveFilePath());
		Engine.Reset();
		Host.Program.Boot("Title");		// a new start of the app: no table read yet
		Run("tap OnRecovery\n");
		for (int i = 0; i < 600 && Application.loadedLevelName != "HomeScreen"; i++) Host.Program.Wait(Engine.StepSeconds);
		GameInfo game = CommonObject.Instance.GameInformation;
		foreach (UserHorseCard card in CommonObject.Instance.TargetUserInfo.CardList)
		{
			Assert.Equal(game.InitCardData(card.CardID).NextLevelPoint, card.NextLevelPoint);
			Assert.Equal(game.InitCardData(card.CardID).HorseDataTableID, card.HorseDataTableID);
		}
		Assert.Equal(3, CommonObject.Instance.TargetUserInfo.CardList.Count);
	}
}
