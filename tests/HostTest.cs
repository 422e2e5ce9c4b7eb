using System;
using System.IO;
using UnityEngine;
using Xunit;

// What every host-driven test shares: a fresh engine reading the repository's Resources, a player's save
// folder of its own, the server stand-in that the host starts itself, and the host's typed commands.
public abstract class HostTest : IDisposable
{
	/// <summary>
	/// The repository root, two directory levels above this source file.
	/// </summary>
	protected static readonly string Repo = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
	/// <summary>
	/// Not created here: Dispose deletes it only if the game made it.
	/// </summary>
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

	// at home after the name: the tutorial skipped (いいえ, はい) and its dialog closed
	protected const string TutorialSkipped = "wait 5\ntap OnPush @次へ\ntap OnPush @次へ\ntap OnPush @いいえ\ntap OnPush @はい\nwait 3\ntap OnPush @閉じる\n";

	// a debug build's MISSION item clears the first three missions, which open the title and team races
	protected const string MissionsCleared = "gui Debug\ngui MISSION\ngui mission1 Set\ngui mission2 Set\ngui mission3 Set\ngui Debug\n";

	// waits for the scene, then the seconds given for its screen to settle
	// What a player taps when a screen waits for them (once each while it shows): the start guide, the
	// ability's detail, the result screens.
	static readonly string[][] Taps =
	{
		new[] { "RaceStartScene\\(Clone\\)/startGuideLabel0:", "tap Close @RaceStartScene(Clone)/startGuideLabel0\n" },
		new[] { "objects: .*UIAbilityInfo\\(Clone\\)", "tap OnClose\n" },
		new[] { "ResultRankAll\\(Clone\\)/resultManager", "tap SetRaceRideGrade\n" },
		new[] { "RideGrade\\(Clone\\)/gradeContent", "wait 12\ntap SetRaceLevelup\n" },
		new[] { "PlayerLevelup\\(Clone\\)/pushButton", "wait 2\ntap Close\n" },
	};

	// Plays on for some seconds, until the scene or a text shows, closing each tutorial dialog; returns the
	// dialogs' texts.
	protected static string Play(int seconds, string scene = null, string until = null)
	{
		string dialogs = string.Empty;
		var tapped = new System.Collections.Generic.HashSet<string[]>();
		// Stops once the scene is reached or the seconds run out; scene null never ends the loop
		// early.
		for (int i = 0; i < seconds && Application.loadedLevelName != scene; i++)
		{
			string shown = Run("wait 1\nshow\n");
			if (until != null && shown.Contains(until))
			{
				return dialogs + shown;
			}
			// A tutorial dialog comes first: it is closed and nothing else is tapped that second.
			var button = System.Text.RegularExpressions.Regex.Match(shown, @"TutorialDialogController\(Clone\)/Button Parent/.*ButtonLabel: (.*)");
			if (button.Success)
			{
				dialogs += System.Text.RegularExpressions.Regex.Match(shown, @"TutorialDialogController\(Clone\)/LabelContext: (.*)").Groups[1].Value + "\n";
				Run("tap OnPush @" + button.Groups[1].Value.Trim() + "\n");
				continue;
			}
			// Entries whose pattern no longer shows are dropped, so a screen that returns is
			// tapped again.
			tapped.RemoveWhere(t => !System.Text.RegularExpressions.Regex.IsMatch(shown, t[0]));
			foreach (string[] t in Taps)
			{
				if (System.Text.RegularExpressions.Regex.IsMatch(shown, t[0]) && tapped.Add(t))
				{
					Run(t[1]);
					// One tap a second at most, letting the screen change before the next.
					break;
				}
			}
		}
		// With no scene given this always holds; with one, it fails when the scene was not
		// reached.
		Assert.Equal(scene ?? Application.loadedLevelName, Application.loadedLevelName);
		return dialogs;
	}

	// the same player starts the game again: the save folder and the server stay
	protected static string Restart(string commands)
	{
		// Only the engine is reset: the save folder and the server survive, so the same player
		// comes back.
		Engine.Reset();
		ConnectorBase.ResetBaseURL();
		Host.Program.Boot("Title");
		return Run("tap OnTapStart\n" + commands);
	}

	protected static void WaitUntil(Func<bool> done)
	{
		// At most 900 engine steps before failing.
		for (int i = 0; i < 900 && !done(); i++) Host.Program.Wait(Engine.StepSeconds);
		Assert.True(done(), "timed out");
	}

	protected static void WaitForScene(string scene, float settle = 0f)
	{
		// At most 600 engine steps before failing.
		for (int i = 0; i < 600 && Application.loadedLevelName != scene; i++) Host.Program.Wait(Engine.StepSeconds);
		Assert.Equal(scene, Application.loadedLevelName);
		if (settle > 0f) Host.Program.Wait(settle);
	}
}
