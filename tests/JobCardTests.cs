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

	// A player with the cards 10 (ハヤブサオー), 13, 14, 18 (スナアラシ) and 19 (ハナミチクイーン), at home.
	static UserInfo PlayerWithCards()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		TutorialController.SetTutorialSkipCompletion();
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		foreach (int id in new[] { 10, 13, 14, 18, 19 }) user.SetCardData(CommonObject.Instance.GameInformation.InitCardData(id), true);
		return user;
	}

	[Fact]
	public void Scratch2()
	{
		var logs = new StringWriter();
		Engine.Log = logs;
		UserInfo user = PlayerWithCards();
		user.CardList[0].Level = user.CardList[0].MaxLevel;
		logs.GetStringBuilder().Clear();
		log.WriteLine(Run("wait 1\ntap NextHorseBox\nwait 2\ntap OnClick @copy(Clone)\nwait 2\ntap DrawNextDialod\ntap OnPush @進化\nwait 2\nshow\ntap Evolution\nwait 3\nshow\nwait 8\nshow\nwait 10\nshow\ntap Close\nwait 2\nshow\n"));
		log.WriteLine(Application.loadedLevelName + " " + user.CardList.Count + " " + user.CardList[0].CardID + " " + user.CardList[0].Level + " " + user.CardList[0].Rera);
		log.WriteLine(logs.ToString());
	}

	[Fact]
	public void Scratch()
	{
		var logs = new StringWriter();
		Engine.Log = logs;
		UserInfo user = PlayerWithCards();
		logs.GetStringBuilder().Clear();
		log.WriteLine("complete " + TutorialController.CheckTutorialComplete() + " " + CommonObject.Instance.GameInformation.TutorialProgression);
		log.WriteLine(Run("wait 1\ntap NextHorseBox\nwait 2\nshow\ntap OnClick @copy(Clone)\nwait 2\nshow\ntap DrawNextDialod\nshow\ntap OnPush @強化\nwait 2\nshow\ntap Strengtheningl\nshow\ntap OnPush @OK\ntap MaterialSelection\nwait 2\nshow\ntap OnClick @copy(Clone)#3\ntap OnClick @copy(Clone)#4\ntap NextPage\nwait 2\nshow\ntap Strengtheningl\ntap OnPush @はい\nwait 3\nshow\nwait 5\nshow\n"));
		log.WriteLine(Application.loadedLevelName + " " + user.CardList.Count + " " + user.CardList[0].Level + " " + user.CardList[0].CurrentExp);
		log.WriteLine(logs.ToString());
	}
}
