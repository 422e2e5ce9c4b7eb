using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start, as a player runs it: the host boots CommonObject and Title, with the server stand-in that it
// starts itself on 127.0.0.1.
public class HostTests : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid().ToString("N"));

	public HostTests()
	{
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
	public void NewPlayerReachesHomeThroughTitleAndDownloadAndComesBackAsAReturningPlayer()
	{
		Host.Program.Boot("Title");
		string shown = Run("tap OnAgree\ntap OnDecideName\nshow\n");
		Assert.Contains("scene: Title", shown);
		Assert.Contains("名前を入力してください", shown);

		Run("tap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Assert.Equal("Alice", CommonObject.Instance.TargetUserInfo.UserName);
		Assert.False(string.IsNullOrEmpty(CommonObject.Instance.GameInformation.SessionKey));

		Engine.Reset();
		Host.Program.Boot("Title");
		Assert.Contains("objects: CommonObject, GRSPSoundPlayer, Title", Run("show\n"));
		Run("tap OnTapStart\n");
		WaitForScene("HomeScreen");
		Assert.Equal("Alice", CommonObject.Instance.TargetUserInfo.UserName);
	}
}
