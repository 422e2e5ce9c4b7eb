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

	static void Patch()
	{
		foreach (var s1 in System.Linq.Enumerable.SelectMany(Engine.AllObjects, go => go.GetComponents<Strengthening1>()))
		{
			if (s1.copyobj.GetComponent<MaterialCard>() == null) Host.Scenes.Fill(s1.copyobj.AddComponent<MaterialCard>(), 1);
		}
	}

	static string Press(string label)
	{
		foreach (var l in System.Linq.Enumerable.SelectMany(Engine.AllObjects, go => go.GetComponents<UILabel>()))
		{
			if (l.text == label && l.gameObject.activeInHierarchy)
			{
				for (Transform t = l.transform; t != null; t = t.parent)
				{
					if (t.GetComponent<CommonDialogButtonController>() != null) { t.gameObject.SendMessage("OnPush", null, SendMessageOptions.DontRequireReceiver); Engine.Frame(); return "pressed " + label; }
				}
			}
		}
		return "no " + label;
	}

	[Fact]
	public void Scratch2()
	{
		var logs = new StringWriter();
		Engine.Log = logs;
		Host.Program.Boot("Title");
		Engine.SceneLoader = name => { bool ok = Host.Scenes.Load(name); Patch(); return ok; };
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		TutorialController.SetTutorialSkipCompletion();
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		GameInfo game = CommonObject.Instance.GameInformation;
		foreach (int id in new[] { 10, 13, 14, 15, 16, 18, 19, 17 }) user.SetCardData(game.InitCardData(id), true);
		user.CardList[0].Level = 10;
		logs.GetStringBuilder().Clear();
		game.FocusHorseCard = user.CardList[0];
		SceneChanger.ChangeScene("HorseEvolution1");
		WaitForScene("HorseEvolution1");
		log.WriteLine(Run("wait 1\nshow\ntap Evolution\nwait 3\nshow\nwait 8\nshow\nwait 10\nshow\n"));
		log.WriteLine(Application.loadedLevelName + " " + user.CardList.Count + " " + user.CardList[0].CardID + " " + user.CardList[0].Level + " " + user.CardList[0].Rera);
		log.WriteLine(logs.ToString());
	}

	[Fact]
	public void Scratch()
	{
		var logs = new StringWriter();
		Engine.Log = logs;
		Host.Program.Boot("Title");
		Engine.SceneLoader = name => { bool ok = Host.Scenes.Load(name); Patch(); return ok; };
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		TutorialController.SetTutorialSkipCompletion();
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		GameInfo game = CommonObject.Instance.GameInformation;
		foreach (int id in new[] { 10, 13, 14, 15, 16, 18, 19, 17 }) user.SetCardData(game.InitCardData(id), true);
		logs.GetStringBuilder().Clear();
		game.FocusHorseCard = user.CardList[0];
		game.SelectingHorseCard.Add(user.CardList[5]);
		game.SelectingHorseCard.Add(user.CardList[6]);
		SceneChanger.ChangeScene("Strengthening1");
		WaitForScene("Strengthening1");
		log.WriteLine(Run("wait 1\nshow\ntap Strengtheningl\n"));
		log.WriteLine(Press("はい"));
		log.WriteLine(Run("wait 3\nshow\nwait 5\nshow\n"));
		log.WriteLine(Application.loadedLevelName + " " + user.CardList.Count + " " + user.CardList[0].Level + " " + user.CardList[0].CurrentExp);
		log.WriteLine(logs.ToString());
	}
}
