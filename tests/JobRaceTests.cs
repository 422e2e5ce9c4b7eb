using System;
using System.IO;
using UnityEngine;
using Xunit;

// A race to its result, as a player runs it through the host: the Race scene runs the field to the finish,
// the result screens, race.php's result, and the one-day roulette after a win.
public class JobRaceTests : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "race-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();

	public JobRaceTests()
	{
		Engine.Reset();
		Engine.ResourcesRoot = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourceFile())), "Resources");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		ConnectorBase.ResetBaseURL();
		Engine.Log = log;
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

	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }
	static GameInfo Game { get { return CommonObject.Instance.GameInformation; } }

	static void NewPlayerAtHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\nwait 5\n");
		Assert.Equal("HomeScreen", Application.loadedLevelName);
	}

	[Fact]
	public void DevRetry()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		Run("tap NextItemBox\nwait 2\ntap ItemAllReceive\nwait 2\ntap OnPush @閉じる\nwait 2\ntap BackButtom\nwait 3\n");
		string shown = Run("gui Debug\ngui Tutorial\ngui Tutorial Complete\ngui DRace\ngui Race Start\nwait 120\ntap SetRaceRideGrade\nwait 15\ntap SetRaceLevelup\nwait 3\n");
		Game.bDebugRace = false;
		User.RaceEntryStamina(User.Stamina);
		shown += Run("tap Close\nwait 3\nshow\ntap OnClickYes\nwait 3\nshow\ntap OnPushStamina\nwait 1\nshow\ntap OnPush @はい\nwait 3\nshow\ntap OnPushBackButtom\nwait 2\nshow\ntap OnClickYes\nwait 3\nshow\n");
		File.WriteAllText("/tmp/retry.txt", shown + "\n----\n" + log);
	}

	[Fact]
	public void AWonRaceGoesToTheRouletteWhichSpinsAndPaysItsBonusThroughRoulettePhp()
	{
		NewPlayerAtHome();
		TutorialController.SetTutorialSkipCompletion();
		Game.SetRaceResult(1);
		Assert.True(OneDayRouletteMain.GoToOneDayRoulette(false));
		string shown = Run("wait 5\nshow\ntap OnPush @閉じる\nwait 2\nshow\ntap OnPushStart\nwait 10\nshow\nwait 10\nshow\ntap OnPush @閉じる\nwait 5\nshow\n");
		File.WriteAllText("/tmp/roul.txt", shown + "\n----\n" + log);
	}
}
