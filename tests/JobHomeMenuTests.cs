using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Home and the menu bar, as a new player uses them through the host: one dialog button at a time, the
// news ticker and the counts, each menu-bar and home button to its scene and the menu bar back home.
public class JobHomeMenuTests : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "home-menu-tests-" + Guid.NewGuid().ToString("N"));

	public JobHomeMenuTests()
	{
		Engine.Reset();
		Engine.ResourcesRoot = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourceFile())), "Resources");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		ConnectorBase.ResetBaseURL();
		TelopData.Delete();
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
		for (int i = 0; i < 300 && Application.loadedLevelName != scene; i++) Host.Program.Wait(Engine.StepSeconds);
		Assert.Equal(scene, Application.loadedLevelName);
		Host.Program.Wait(1f);
	}

	static T Find<T>() where T : Component
	{
		return Engine.AllObjects.SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
	}

	[Fact]
	public void NewPlayerSkipsTheTutorialByOneButtonAndTheMenuBarGoesToEachScreenAndBackHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Assert.Equal("ようこそ Player" + CommonObject.Instance.TargetUserInfo.InviteCode + " さん", Find<TelopData>().Telop.text);
		Assert.Equal("2", Find<UserInfoDraw>().ItemBox.text);
		Assert.Equal("GSP_HOME", SoundPlayer.Instance.BGM.clip.name);
		Assert.Null(Find<MainMove>().ShopData);

		// いいえ alone asks to skip; はい alone then skips (both at once would start the tutorial too)
		Run("tap OnPush @次へ\nwait 1\ntap OnPush @次へ\nwait 1\ntap OnPush @いいえ\nwait 1\ntap OnPush @はい\nwait 3\ntap OnPush @閉じる\nwait 1\n");
		Assert.True(TutorialController.CheckTutorialComplete());

		foreach (var pair in new[] { ("NextRaceMenu", "RaceMenu"), ("NextHorseBox", "HorseBoxList"), ("NextGatsha", "Gatsha"),
			("NextShop", "Shop"), ("NextFriend", "Friend"), ("NextItemBox", "ItemBox"), ("nextSprint", "HorseBoxList"), ("nextPictorialBook", "MyBestHorse"), ("DreamRaceChange", "DreamRace") })
		{
			Assert.DoesNotContain("nothing in the scene answers", Run("tap " + pair.Item1 + "\n"));
			WaitForScene(pair.Item2);
			if (pair.Item2 == "Shop") Assert.Same(Find<Shop>(), Find<MainMove>().ShopData);
			Run("tap NextHomeScreen\n");
			WaitForScene("HomeScreen");
		}
	}

	[Fact]
	public void ThePlayerIsAReleaseBuildUnlessTheSettingSaysDebug()
	{
		Host.Program.Boot("Title");
		Assert.Null(CommonObject.Instance.DebugWindow);

		Engine.Reset();
		Engine.DebugBuild = true;
		Host.Program.Boot("Title");
		Assert.NotNull(CommonObject.Instance.DebugWindow);
	}
}
