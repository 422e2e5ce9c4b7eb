using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class JobCardTests : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "card-tests-" + Guid.NewGuid().ToString("N"));
	readonly ITestOutputHelper log;

	public JobCardTests(ITestOutputHelper log)
	{
		this.log = log;
		Engine.Reset();
		Engine.ResourcesRoot = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourceFile())), "Resources");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		ConnectorBase.ResetBaseURL();
	}

	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = null) { return path; }

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", NoFixedServerAddress.ClosedPort);
		ConnectorBase.ResetBaseURL();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}

	static string Run(string commands)
	{
		var output = new StringWriter();
		Host.Program.Run(new StringReader(commands), output);
		return output.ToString();
	}

	static void WaitForScene(string scene)
	{
		for (int i = 0; i < 600 && Application.loadedLevelName != scene; i++) Host.Program.Wait(Engine.StepSeconds);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void Scratch()
	{
		var logs = new StringWriter();
		Engine.Log = logs;
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		GameInfo game = CommonObject.Instance.GameInformation;
		foreach (int id in new[] { 10, 13, 14, 15, 16, 18, 19, 17 }) user.SetCardData(game.InitCardData(id), true);
		logs.GetStringBuilder().Clear();
		game.FocusHorseCard = user.CardList[0];
		game.SelectingHorseCard.Add(user.CardList[5]);
		game.SelectingHorseCard.Add(user.CardList[6]);
		SceneChanger.ChangeScene("Strengthening1");
		WaitForScene("Strengthening1");
		log.WriteLine(Run("wait 1\nshow\ntap Strengtheningl\nwait 3\nshow\nwait 5\nshow\n"));
		log.WriteLine(Application.loadedLevelName + " " + user.CardList.Count + " " + user.CardList[0].Level + " " + user.CardList[0].CurrentExp);
		log.WriteLine(logs.ToString());
	}
}
