using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The debug menu and the test scenes, run as a player runs them in a debug build (UNITY_DEBUG_BUILD=1):
// the host boots the game with its own server stand-in, and the commands press the OnGUI buttons.
public class JobDebugMenuTests : HostTest
{
	readonly StringWriter log = new StringWriter();

	public JobDebugMenuTests()
	{
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", "1");
		Engine.Reset();
		Engine.Log = log;
		ForgetPresentStatics();
	}

	// The Present item sends once per send number and only from the first item that read the table
	// (static fields that outlive a test's CommonObject): each test starts as a new process would.
	static void ForgetPresentStatics()
	{
		const System.Reflection.BindingFlags statics = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		typeof(GiftItem).GetField("RecordSendNo", statics).SetValue(null, -1L);
		typeof(DebugMenuItemForPresentBox).GetField("MAX_INDEX", statics).SetValue(null, 0);
	}

	public override void Dispose()
	{
		ForgetPresentStatics();
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", null);
		Engine.Log = null;
		base.Dispose();
	}

	// Opens the category of the open debug menu and presses its buttons, a frame apart.
	static void Item(string category, params string[] buttons)
	{
		Run("gui " + category + "\n" + string.Concat(buttons.Select(b => "gui " + b + "\nwait 0.1\n")));
	}

	static void NewPlayer(string name)
	{
		Run("tap OnAgree\ntap OnSubmitName " + name + "\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
	}

	[Fact]
	public void EachDebugItemChangesWhatItNames()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		CommonObject common = CommonObject.Instance;
		UserInfo user = common.TargetUserInfo;
		GameInfo game = common.GameInformation;
		int coins = user.GRCoin, sendNo = user.SendNo, version = UserInfo.GetSaveDataVersion();
		Run("gui Debug\n");

		int slots = user.CardListSize;
		Item("UserInfo", "GR +10", "+100#2");	// the second +100: CardSlot's, not Exp's
		Assert.Equal(coins + 10, user.GRCoin);
		Assert.Equal(slots + 100, user.CardListSize);
		Item("GameInfo", "> +1", "Set");
		Assert.Equal(1, game.GradePoint);
		Item("GameInfo", ":");	// force trophy performance ticked
		Assert.True(game.bTrophyPerformance);
		Item("Connect", ":");
		Assert.True(DebugItemForConnect.IsNextForceUpdate);
		Item("Connect", ":");
		Item("SaveData", "> +1", "Version Set");
		Assert.Equal(version + 1, UserInfo.GetSaveDataVersion());
		Item("Tutorial", "Tutorial Complete");
		Assert.True(TutorialController.CheckTutorialComplete());
		int cards = user.CardList.Count;
		Item("Card", "> ID+1", "CardId Set");
		Item("RaceTime", ":", "年+1", "SET");
		Assert.True(game.bDebugRaceTime);
		Item("MISSION", "mission2 Set");
		Assert.True(user.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_2));
		Item("Present", "Send");
		Assert.Equal(sendNo + 2, user.SendNo);	// once at the send, once at the server's answer
		Item("Sound", ">", ">", "Play BGM", ">#2", "Play SE");
		Assert.Equal(GRSPSoundPlayer.BGM.GSP_DREAMRACE.ToString(), SoundPlayer.Instance.BGM.clip.name);
		Assert.Equal(GRSPSoundPlayer.SE.GSP_GACHA_GREEN_START.ToString(), SoundPlayer.Instance.SEList.Last().clip.name);
		Item("Common", "force return Home");
		WaitForScene("HomeScreen");
		Assert.Equal(cards + 1, CommonObject.Instance.TargetUserInfo.CardList.Count);	// the player's box, kept past the scene

		// a scene's own category: Friend adds its present switch while it is open
		Run("tap NextFriend\nwait 3\n");
		Item("Friend", "OFF");
		Assert.False(Friend.PresentLimit);
		Item("Friend", "ON");
		Assert.True(Friend.PresentLimit);

		// reset all data: the save file and PlayerPrefs are gone, and Title greets a new player
		Item("Common", "reset all data");
		WaitForScene("Title");
		Assert.False(File.Exists(UserInfo.GetSaveFilePath()));
		Assert.Contains("利用規約", Run("show\n"));
		NewPlayer("Bob");
		Assert.Equal("Bob", CommonObject.Instance.TargetUserInfo.UserName);
		Assert.NotEqual(user.InviteCode, CommonObject.Instance.TargetUserInfo.InviteCode);
	}

	[Fact]
	public void ChangedOrientationIsRecordedAndKept()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		CommonObject.Instance.TargetUserInfo.ChangeDisplayOrientation(ScreenOrientation.LandscapeLeft);
		Run("wait 0.1\n");
		var loaded = new UserInfo();
		Assert.True(loaded.Load());
		Assert.Equal(ScreenOrientation.LandscapeLeft, loaded.Orientation);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	// the debug race from DRace runs, and the race's scenes add their categories whose buttons act
	[Fact]
	public void DebugRaceRunsAndItsSceneMenusAct()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		Run("gui Debug\n");
		Item("Tutorial", "Tutorial Complete");
		Item("DRace", "Race Start");
		WaitForScene("Race");
		Assert.Contains("InRaceUI(Clone)/distLable", Run("wait 8\nshow\n"));
		Item("RaceUI", "Orientation : Portrait");
		var loaded = new UserInfo();
		Assert.True(loaded.Load());
		Assert.Equal(ScreenOrientation.LandscapeLeft, loaded.Orientation);
		Item("Race", "Model : Event");
		Assert.Contains("gui button: [Model : Race]", Run("show\n"));
		Item("RaceInput");
		Assert.Contains("gui label: InputType:", Run("show\n"));
		Item("Common", "force return Home");	// the race's sounds stop while the sound player lives
		WaitForScene("HomeScreen");
	}

	// the roulette's category fixes the bonus that the spin hits
	[Fact]
	public void RouletteMenuFixesTheBonusHit()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		TutorialController.SetTutorialSkipCompletion();
		CommonObject.Instance.GameInformation.SetRaceResult(1);
		Assert.True(OneDayRouletteMain.GoToOneDayRoulette(false));
		Run("wait 5\ngui Debug\n");
		Item("Roulette", "GetHeart");
		Run("tap OnPush @閉じる\nwait 2\ntap OnPushStart\nwait 10\nwait 10\ntap OnPush @閉じる\n");
		Assert.Equal(Bonus.BonusType.GetHeart, Assert.Single(CommonObject.Instance.TargetUserInfo.RouletteBonusList.GetValidBonus()).CurrentType);
		WaitForScene("RaceMenu");	// out of the roulette, whose sounds stop while the sound player lives
	}

	// A box filled to 30/30 from card presents (Present 30: a card) refuses one more; three cards thrown away
	// (すてる) leave the server's box too, and the card comes in.
	[Fact]
	public void CardsThrownAwayFromAFullBoxMakeRoomForACardPresent()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		Run(TutorialSkipped + "gui Debug\n");
		Item("Present", "> +10", "> +10", "> +10", "-1 <");
		Run(string.Concat(Enumerable.Repeat("gui Send\nwait 0.2\n", 26)) + "gui Debug\ntap NextItemBox\nwait 2\ntap ItemAllReceive\nwait 2\ntap OnPush @閉じる\n");
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		Assert.Equal(30, user.CardList.Count);
		Run("gui Debug\ngui Present\ngui Send\nwait 0.2\ngui Debug\ntap BackButtom\nwait 3\ntap NextItemBox\nwait 2\n");
		Assert.Contains("カードBOXが一杯で", Run("tap ItemReceive @シンボリルドルフのカード\nwait 2\nshow\n"));
		Run("tap OnPush @すてる\nwait 2\ntap OnClick @copy_throw(Clone)#1\ntap OnClick @copy_throw(Clone)#2\ntap OnClick @copy_throw(Clone)#3\ntap NextPage\ntap OnPush @はい\nwait 3\n");
		Assert.Contains("アイテムを受け取りました", Run("tap ItemReceive @シンボリルドルフのカード\nwait 2\nshow\n"));
		Assert.Equal(28, user.CardList.Count);
	}

	static T Find<T>() where T : Component
	{
		return Engine.AllObjects.SelectMany(go => go.GetComponents<T>()).First();
	}

	[Fact]
	public void TestScenesDoWhatTheirButtonsSay()
	{
		Host.Program.Boot("TestPaletteChangeMain");
		Run("wait 0.1\ngui set image\ngui set palette\n");
		var texture = (Texture2D)Find<ModelObject>().GetComponent<MeshRenderer>().material.mainTexture;
		Assert.Equal(64 * 64, texture.GetPixels().Length);

		SceneChanger.ChangeScene("TestUIMain");
		WaitForScene("TestUIMain");
		Run("wait 0.1\ntap OnSubmit hello\n");
		Assert.Contains("output text:hello", log.ToString());

		SceneChanger.ChangeScene("TestMotionMain");
		WaitForScene("TestMotionMain");
		Run("wait 0.1\ntype 0 rhb09_stand01\ngui play motion\n");
		Assert.True(Find<ModelObject>().GetComponent<Animation>().IsPlaying("rhb09_stand01"));

		SceneChanger.ChangeScene("TestWaiting");
		WaitForScene("TestWaiting");
		Assert.Contains("ScreenObjects1: Connecting", Run("wait 0.1\nclick\nshow\n"));

		SceneChanger.ChangeScene("TestSoundMain");
		WaitForScene("TestSoundMain");
		Assert.Contains("sound bgm: BgmClip", Run("wait 0.1\ngui play bgm\nshow\n"));

		SceneChanger.ChangeScene("UISpriteColorChanger");
		WaitForScene("UISpriteColorChanger");
		Run("wait 0.1\n");
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
