using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start, as a player runs it: the host boots CommonObject and Title, with the server stand-in that it
// starts itself on 127.0.0.1.
public class HostTests : HostTest
{
	[Fact]
	public void NewPlayerReachesHomeThroughTitleAndDownloadAndComesBackAsAReturningPlayer()
	{
		Host.Program.Boot("Title");
		// Deciding without a name keeps the player on Title, asking for one.
		string shown = Run("tap OnAgree\ntap OnDecideName\nshow\n");
		Assert.Contains("scene: Title", shown);
		Assert.Contains("名前を入力してください", shown);

		Run("tap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Assert.Equal("Alice", CommonObject.Instance.TargetUserInfo.UserName);
		Assert.False(string.IsNullOrEmpty(CommonObject.Instance.GameInformation.SessionKey));

		// The engine is reset but the save folder is kept, so this boot is a returning player
		// going straight home.
		Engine.Reset();
		Host.Program.Boot("Title");
		Assert.Contains("objects: CommonObject, GRSPSoundPlayer, Title", Run("show\n"));
		Run("tap OnTapStart\n");
		WaitForScene("HomeScreen");
		Assert.Equal("Alice", CommonObject.Instance.TargetUserInfo.UserName);
	}
}
