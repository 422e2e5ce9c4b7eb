using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Home and the menu bar, as a new player uses them through the host: one dialog button at a time, the
// news ticker and the counts, each menu-bar and home button to its scene and the menu bar back home.
public class JobHomeMenuTests : HostTest
{
	/// <summary>
	/// Each test starts without stored ticker data, so the ticker shows the welcome line.
	/// </summary>
	public JobHomeMenuTests() { TelopData.Delete(); }

	static void WaitForScene(string scene) { HostTest.WaitForScene(scene, 1f); }

	static T Find<T>() where T : Component
	{
		// Returns the first T on any object, or null when no object has one.
		return Engine.AllObjects.SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
	}

	[Fact]
	public void NewPlayerSkipsTheTutorialByOneButtonAndTheMenuBarGoesToEachScreenAndBackHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Assert.Equal("ようこそ Player" + CommonObject.Instance.TargetUserInfo.InviteCode + " さん", Find<TelopData>().Telop.text);
		// Counts the two welcome gifts.
		Assert.Equal("2", Find<UserInfoDraw>().ItemBox.text);
		Assert.Equal("GSP_HOME", SoundPlayer.Instance.BGM.clip.name);
		// Set only once the shop scene is entered.
		Assert.Null(Find<MainMove>().ShopData);

		// いいえ alone asks to skip; はい alone then skips (both at once would start the tutorial too)
		Run("tap OnPush @次へ\nwait 1\ntap OnPush @次へ\nwait 1\ntap OnPush @いいえ\nwait 1\ntap OnPush @はい\nwait 3\ntap OnPush @閉じる\nwait 1\n");
		Assert.True(TutorialController.CheckTutorialComplete());

		foreach (var pair in new[] { ("NextRaceMenu", "RaceMenu"), ("NextHorseBox", "HorseBoxList"), ("NextGatsha", "Gatsha"),
			("NextShop", "Shop"), ("NextFriend", "Friend"), ("NextItemBox", "ItemBox"), ("nextSprint", "HorseBoxList"), ("nextPictorialBook", "MyBestHorse"), ("DreamRaceChange", "DreamRace") })
		{
			// The host answers this when no object takes the tap, so a missing button fails here
			// rather than in the wait.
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

		// The engine is reset before the build flag changes, and the title starts again.
		Engine.Reset();
		Engine.DebugBuild = true;
		Host.Program.Boot("Title");
		Assert.NotNull(CommonObject.Instance.DebugWindow);
	}
}
