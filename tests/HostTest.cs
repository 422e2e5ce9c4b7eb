using System;
using System.IO;
using UnityEngine;
using Xunit;

// What every host-driven test shares: a fresh engine reading the repository's Resources, a player's save
// folder of its own, the server stand-in that the host starts itself, and the host's typed commands.
public abstract class HostTest : IDisposable
{
	protected static readonly string Repo = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));

	protected HostTest()
	{
		Engine.Reset();
		Engine.ResourcesRoot = Path.Combine(Repo, "Resources");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		ConnectorBase.ResetBaseURL();
	}

	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = null) { return path; }

	public virtual void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", NoFixedServerAddress.ClosedPort);
		ConnectorBase.ResetBaseURL();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}

	protected static string Run(string commands)
	{
		var output = new StringWriter();
		Host.Program.Run(new StringReader(commands), output);
		return output.ToString();
	}

	// waits for the scene, then the seconds given for its screen to settle
	protected static void WaitForScene(string scene, float settle = 0f)
	{
		for (int i = 0; i < 600 && Application.loadedLevelName != scene; i++) Host.Program.Wait(Engine.StepSeconds);
		Assert.Equal(scene, Application.loadedLevelName);
		if (settle > 0f) Host.Program.Wait(settle);
	}
}
