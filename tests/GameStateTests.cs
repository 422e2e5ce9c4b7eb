/*
 * Boots CommonObject in a fresh engine world with its own temporary save folder, then checks
 * saving and reloading, flushing on Update, data take-over, tutorial steps, card slots and levels,
 * and each category of the debug window. The constructor and Dispose reset the shared static
 * engine and environment around every test, which is why the collection runs them one at a time.
 * Debug drives the window only through button presses and frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: these tests run alone.
[CollectionDefinition("GameState", DisableParallelization = true)]
public class GameStateCollection { }

// CommonObject booted through the engine stand-in, the save data and the debug menu items it registers.
[Collection("GameState")]
public class GameStateTests : IDisposable
{
	/// <summary>
	/// A new GUID per test instance keeps each test's save files apart; Dispose deletes the folder.
	/// </summary>
	readonly string saveDir;

	public GameStateTests()
	{
		Engine.Reset();
		Engine.DebugBuild = true;
		ConnectorBase.ResetBaseURL();
		// SourceFile is this file's compile-time path; two GetDirectoryName calls climb from it to
		// the folder above tests, whose Resources folder is read.
		Engine.ResourcesRoot = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourceFile())), "Resources");
		saveDir = Path.Combine(Path.GetTempPath(), "gamestate-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(saveDir);
		// Dispose clears this variable again, so no later test inherits the folder.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		// Each prefab path yields a new empty GameObject named after it; only Prefab/WWWObject
		// also gets a WWWObject component.
		Engine.PrefabLoader = path =>
		{
			var prefab = new GameObject(path);
			if (path == "Prefab/WWWObject") prefab.AddComponent<WWWObject>();
			return prefab;
		};
		// Every scene load reports success.
		Engine.SceneLoader = name => true;
	}

	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = null) { return path; }

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Directory.Delete(saveDir, true);
	}

	/// <summary>
	/// Adding the component to a new GameObject makes CommonObject.Instance available; the tables
	/// are then loaded, a user named tester is created, and one frame runs before the caller looks.
	/// </summary>
	static CommonObject Boot()
	{
		new GameObject("CommonObject").AddComponent<CommonObject>();
		CommonObject common = CommonObject.Instance;
		common.GameInformation.LoadBinary();
		common.CreateUser("tester", "sid", "hcd", string.Empty);
		Engine.Frame();
		return common;
	}

	// Opens the debug window at a category and presses each button in turn; the item's Update applies it.
	static void Debug(string category, params string[] buttons)
	{
		// The open button is pressed only when the category is not already listed, so a second
		// call within a test reuses the window that is open.
		if (!Engine.GuiButtons.Contains(category))
		{
			Engine.PressButton(DebugWindow.OpenButtonName);
			Engine.Frame();
		}
		Engine.PressButton(category);
		Engine.Frame();
		foreach (string button in buttons)
		{
			// On failure the message lists every button currently shown.
			Assert.True(Engine.GuiButtons.Contains(button), button + " not in " + string.Join("|", Engine.GuiButtons));
			Engine.PressButton(button);
			Engine.Frames(2);
		}
	}

	[Fact]
	public void BootedCommonObjectHoldsTheStateAndTheWindows()
	{
		CommonObject common = Boot();
		Assert.NotNull(common.GameInformation);
		Assert.NotNull(common.TargetUserInfo);
		Assert.NotNull(common.ApplicationTime);
		Assert.NotNull(common.WWWObject);
		Assert.Same(common.transform, common.WWWObject.transform.parent);
		Assert.NotNull(common.DebugWindow);
		Assert.NotNull(common.AssertWindow);

		// The twelve categories below appear as buttons once the window has been opened and drawn
		// for a frame.
		Engine.PressButton(DebugWindow.OpenButtonName);
		Engine.Frame();
		foreach (string category in new[] { "UserInfo", "GameInfo", "Connect", "SaveData", "Card", "DRace", "Common", "Tutorial", "RaceTime", "MISSION", "Sound", "Present" })
		{
			Assert.Contains(category, Engine.GuiButtons);
		}
	}

	[Fact]
	public void SavingAndLoadingKeepsThePlayersValues()
	{
		string saveFile;
		// A fresh folder has no save file and Load reports false.
		Assert.False(UserInfo.IsExistSaveData(out saveFile));
		Assert.False(new UserInfo().Load());

		CommonObject common = Boot();
		UserInfo user = common.TargetUserInfo;
		user.AddGRCoin(30);
		user.AddFriendPoint(200);
		user.StaminaMedicineAdd(3);
		// Stamina and the next recovery time depend on when this runs, so they are compared with
		// the live user rather than fixed numbers.
		user.RaceEntryStamina(4);
		user.AddWhip(CommonDefine.WhipType.LOVE, 2);
		user.MissionFlagSet((int)GameInfo.ACTIVEMISSION.MISSION_2);
		user.SetCardData(common.GameInformation.InitCardData(1));
		common.GameInformation.SetTutorialProgression(TutorialController.HOME_0);
		TutorialController.SetTutorialHelpCompletion(TutorialController.GACHA_0);
		// Both UserInfo and GameInfo are read back from this save into fresh objects below.
		CommonObject.Save();
		Assert.True(UserInfo.IsExistSaveData(out saveFile));

		var loaded = new UserInfo();
		Assert.True(loaded.Load());
		Assert.True(loaded.IsExistUser);
		Assert.Equal("tester", loaded.UserName);
		Assert.Equal(30, loaded.GRCoin);
		Assert.Equal(200, loaded.FriendPoint);
		Assert.Equal(3, loaded.Item_Stamina);
		Assert.Equal(user.Stamina, loaded.Stamina);
		Assert.Equal(user.NextStaminaRecoverDateTime, loaded.NextStaminaRecoverDateTime);
		Assert.Equal(2, loaded.GetWhip(CommonDefine.WhipType.LOVE));
		Assert.True(loaded.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_2));
		Assert.False(loaded.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_1));
		Assert.Single(loaded.CardList);
		Assert.Equal(user.CardList[0].ToString(), loaded.CardList[0].ToString());

		var game = new GameInfo();
		game.Load();
		// The test expects RACE_MENU_0 back, not the HOME_0 that was set.
		Assert.Equal(TutorialController.RACE_MENU_0, game.TutorialProgression);
		Assert.Equal(common.GameInformation.TutorialHelp, game.TutorialHelp);
	}

	[Fact]
	public void UpdateFlushesChangesWithoutAnExplicitSave()
	{
		CommonObject common = Boot();
		common.TargetUserInfo.AddGRCoin(5);
		// The change marks the user as needing a flush; the next frame writes it out and clears
		// the mark, as the reload of 5 coins shows.
		Assert.True(common.TargetUserInfo.IsNeedFlush);
		Engine.Frame();
		Assert.False(common.TargetUserInfo.IsNeedFlush);
		var loaded = new UserInfo();
		loaded.Load();
		Assert.Equal(5, loaded.GRCoin);
	}

	[Fact]
	public void DataTakeOverAnswerOverwritesThePlayer()
	{
		CommonObject common = Boot();
		// Level is an int and the rest are strings; the readers convert either.
		var answer = new System.Collections.Generic.Dictionary<string, object>
		{
			{ "AppGRCoin", "50" }, { "Level", 2 }, { "MissionFlag", "0101" }, { "WhipLove", "4" },
			{ "TutorialProgression", "3" }, { "PresentData", "010" },
		};
		common.TargetUserInfo.LoadDataTakeOver(new DictionaryAccesser(answer));
		common.GameInformation.LoadDataTakeOver(new DictionaryAccesser(answer));
		Assert.Equal(50, common.TargetUserInfo.GRCoin);
		Assert.Equal(2, common.TargetUserInfo.Level);
		// In "0101" flag n is the character at index n: index 1 is '1' and index 2 is '0'.
		Assert.True(common.TargetUserInfo.MissionFlagCheck(1));
		Assert.False(common.TargetUserInfo.MissionFlagCheck(2));
		Assert.Equal(4, common.TargetUserInfo.GetWhip(CommonDefine.WhipType.LOVE));
		Assert.Equal(3, common.GameInformation.TutorialProgression);
		common.GameInformation.SetPresentData(2);
		// SetPresentData(2) sets the character at index 2, so "010" becomes "011".
		Assert.Equal("011", common.GameInformation.PresentData);
	}

	[Fact]
	public void TutorialStepsAreDoneInOrderAndHelpShowsOnce()
	{
		GameInfo game = Boot().GameInformation;
		Assert.True(TutorialController.SetTutorialCompletion(TutorialController.HOME_0));
		// Completing a step reports true only the first time.
		Assert.False(TutorialController.SetTutorialCompletion(TutorialController.HOME_0));
		// a step is shown while it is not done yet (screens narrow it by Racenum and the like)
		Assert.False(TutorialController.CheckTutorialProgression(TutorialController.HOME_0));
		Assert.True(TutorialController.CheckTutorialProgression(TutorialController.HORSE_STRENGTH_0));
		Assert.True(TutorialController.CheckTutorialProgression(TutorialController.HOME_1, TutorialController.HOME_0));

		// an interrupted tutorial resumes after the recorded step, never going back
		TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.RACE_WHIP_2);
		Assert.True(TutorialController.CheckTutorialSuspension());
		Assert.True(TutorialController.CheckTutorialProgression(TutorialController.RACE_RESULT_0));
		// a screen passing an earlier step (HiRaceList's dialog after it set a later one) does not go back
		game.SetTutorialProgression(TutorialController.RACE_MENU_0);
		Assert.True(TutorialController.CheckTutorialSuspension());
		Assert.False(TutorialController.CheckTutorialProgression(TutorialController.RACE_WHIP_2));

		game.SetTutorialProgression(TutorialController.HOME_1);
		// Reaching HOME_1 is not completion; completing the TUTORIAL step is.
		Assert.False(TutorialController.CheckTutorialComplete());
		Assert.True(TutorialController.SetTutorialCompletion(TutorialController.TUTORIAL));
		Assert.True(TutorialController.CheckTutorialComplete());

		Assert.True(TutorialController.CheckTutorialHelp(TutorialController.FRIEND_0));
		TutorialController.SetTutorialHelpCompletion(TutorialController.FRIEND_0);
		// Marking one help as shown leaves the others still to show.
		Assert.False(TutorialController.CheckTutorialHelp(TutorialController.FRIEND_0));
		Assert.True(TutorialController.CheckTutorialHelp(TutorialController.GACHA_0));

		// the dialog pages of a step come from Resources/Tutorial/TutorialText; past the last page there is none
		Assert.NotEqual(string.Empty, TutorialController.GetTutorialTitle(TutorialController.HOME_0, 5));
		// HOME_0's last page is 5; page 6 gives an empty title.
		Assert.Equal(string.Empty, TutorialController.GetTutorialTitle(TutorialController.HOME_0, 6));
		Assert.Equal(1, TutorialController.GetTutorialTextLine(TutorialController.HOME_0, 0));
	}

	[Fact]
	public void CardsStopAtTheSlotsAndExpGoesBackALevel()
	{
		CommonObject common = Boot();
		UserInfo user = common.TargetUserInfo;
		user.SetCardListSize(1);
		Assert.NotNull(user.SetCardData(common.GameInformation.InitCardData(1)));
		// With one slot the second card is refused with null, and it is not marked as got in the
		// directory either.
		Assert.Null(user.SetCardData(common.GameInformation.InitCardData(2)));
		Assert.Single(user.CardList);
		Assert.Equal(HorseCardBase.CHECK_GET, user.GetDirectoryCard(1).CheckGetCard);
		Assert.Equal(HorseCardBase.CHECK_NONE, user.GetDirectoryCard(2).CheckGetCard);

		// With a need of N, adding N+10 reaches level 2 with 10 left; taking 20 goes back to level
		// 1 with N-10, for example 90 when N is 100.
		user.AddCurrentExp(user.NextLvUpExp + 10);
		Assert.Equal(2, user.Level);
		user.AddCurrentExp(-20);
		Assert.Equal(1, user.Level);
		Assert.Equal(user.NextLvUpExp - 10, user.CurrentExp);

		// Stamina equal to the amount asked passes; one more fails.
		Assert.True(user.StaminaCheck(user.Stamina));
		Assert.False(user.StaminaCheck(user.Stamina + 1));
	}

	[Fact]
	public void UserInfoItemAddsExpCoinsFriendPointsStaminaAndSlots()
	{
		UserInfo user = Boot().TargetUserInfo;
		int stamina = user.Stamina, slots = user.CardListSize;
		// Each button is pressed once: +10 coins, +1000 friend points, one stamina less and one
		// slot more.
		Debug("UserInfo", "GR +10", "FP +1000", "-1", "+1");
		Assert.Equal(10, user.GRCoin);
		Assert.Equal(1000, user.FriendPoint);
		Assert.Equal(stamina - 1, user.Stamina);
		Assert.Equal(slots + 1, user.CardListSize);

		// Level 1 needs 100 (Table/Share/PlayerLevel): the level goes up and the rest is kept.
		int need = user.NextLvUpExp;
		Debug("UserInfo", "+100");
		Assert.Equal(2, user.Level);
		// With a need of 100 the leftover is 0.
		Assert.Equal(100 - need, user.CurrentExp);

		Debug("UserInfo", "GR -1");
		Assert.Equal(9, user.GRCoin);
	}

	[Fact]
	public void GameInfoItemSetsTheGradePointAndTheTimeCorrection()
	{
		GameInfo game = Boot().GameInformation;
		// "> +10" and "> +1" build 11 before "Set" applies it; "> time+10" then "Time Set" applies
		// a correction of 10 and turns on the debug flag.
		Debug("GameInfo", "> +10", "> +1", "Set", "> time+10", "Time Set");
		Assert.Equal(11, game.GradePoint);
		Assert.Equal(10, game.TimeCorrection);
		Assert.True(game.isDebugTimeCorrection);
	}

	[Fact]
	public void ConnectItemForcesTheNextDataUpdate()
	{
		Boot();
		Assert.False(DebugItemForConnect.IsNextForceUpdate);
		Debug("Connect", ":");
		Assert.True(DebugItemForConnect.IsNextForceUpdate);
		// A second press turns it off again, so ':' toggles it.
		Debug("Connect", ":");
		Assert.False(DebugItemForConnect.IsNextForceUpdate);
	}

	[Fact]
	public void SaveDataItemSwitchesTheSaveVersion()
	{
		Boot();
		int version = UserInfo.GetSaveDataVersion();
		Debug("SaveData", "> +1", "Version Set");
		Assert.Equal(version + 1, UserInfo.GetSaveDataVersion());
	}

	[Fact]
	public void CardItemGetsTheChosenCard()
	{
		CommonObject common = Boot();
		// The chosen id starts at 1, so one "> ID+1" gives card 2, the only card the booted user
		// holds.
		Debug("Card", "> ID+1", "CardId Set");
		Assert.Single(common.TargetUserInfo.CardList);
		Assert.Equal(2, common.TargetUserInfo.CardList[0].CardID);
	}

	[Fact]
	public void DebugRaceItemStartsTheChosenRaceOnceTheTutorialIsDone()
	{
		CommonObject common = Boot();
		Debug("DRace");
		// Before the tutorial is done the DRace page has no Race Start button.
		Assert.DoesNotContain("Race Start", Engine.GuiButtons);

		TutorialController.SetTutorialSkipCompletion();
		Debug("DRace", "Race Start");
		// Race 1, horse number 1 and SKIP_ALL are what the item sets when no other choice is made.
		Assert.Equal(1, common.GameInformation.GetRaceID());
		Assert.Equal(1, common.GameInformation.GetSelectUmaban());
		Assert.Equal((int)GameInfo.RACE_SCENE.SKIP_ALL, common.GameInformation.GetSceneCheck());
	}

	[Fact]
	public void CommonItemReturnsHomeAndToTitle()
	{
		Boot();
		Debug("Common", "force return Home");
		Assert.Equal("HomeScreen", Application.loadedLevelName);
		Debug("Common", "force return Title");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialItemCompletesAndResetsTheTutorial()
	{
		Boot();
		Debug("Tutorial", "Tutorial Complete");
		Assert.True(TutorialController.CheckTutorialComplete());
		Debug("Tutorial", "Tutorial Reset");
		// After a reset the first step, HOME_0, shows again.
		Assert.True(TutorialController.CheckTutorialProgression(TutorialController.HOME_0));
	}

	[Fact]
	public void RaceTimeItemSetsTheDebugRaceTime()
	{
		GameInfo game = Boot().GameInformation;
		Debug("RaceTime", ":", "年+1", "SET");
		Assert.True(game.bDebugRaceTime);
		// "年+1" moves the year one past the server's current year before SET applies it.
		Assert.Equal(game.BaseTime.ServerNow.Year + 1, game.DebugRaceTimeData.Year);
	}

	[Fact]
	public void MissionItemSetsTheMissionFlags()
	{
		UserInfo user = Boot().TargetUserInfo;
		Debug("MISSION", "mission2 Set");
		Assert.True(user.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_2));
		// Setting mission 2 leaves the other flags, such as the clear flag, unset.
		Assert.False(user.MissionFlagCheck((int)GameInfo.ACTIVEMISSION.MISSION_C_CLEAR));
	}

	[Fact]
	public void SoundItemStepsThroughTheBgm()
	{
		Boot();
		Debug("Sound", ">");
		// One ">" press shows GSP_HOME's name as a label.
		Assert.Contains(GRSPSoundPlayer.BGM.GSP_HOME.ToString(), Engine.GuiLabels);
	}

	[Fact]
	public void PresentItemSendsTheGiftWithTheNextSendNo()
	{
		UserInfo user = Boot().TargetUserInfo;
		int sendNo = user.SendNo;
		Debug("Present", "Send");
		// Each send raises SendNo by one.
		Assert.Equal(sendNo + 1, user.SendNo);
	}
}
