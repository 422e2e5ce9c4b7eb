/*
 * Replays several features one after another in a debug build. The constructor sets
 * UNITY_DEBUG_BUILD and gives a freshly reset engine a string log, and Dispose clears both. Each
 * test then checks the player's card list or present flags after the debug menu, a recovery or a
 * collection reward.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Faults found by running the landed jobs one after another, as a player does.
public class JobQaTests : HostTest
{
	public JobQaTests()
	{
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", "1");
		Engine.Reset();
		Engine.Log = new StringWriter();
	}

	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", null);
		Engine.Log = null;
		base.Dispose();
	}

	static void NewPlayer(string name)
	{
		Run("tap OnAgree\ntap OnSubmitName " + name + "\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
	}

	[Fact]
	public void DebugCardItemGivesTheCardToTheNewPlayerAfterAReset()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		// The Card category is opened before the reset, so Bob presses the Card item that Alice's
		// session already had open.
		Run("gui Debug\ngui Card\nwait 0.1\ngui Common\ngui reset all data\nwait 1\n");
		NewPlayer("Bob");
		UserInfo bob = CommonObject.Instance.TargetUserInfo;
		int cards = bob.CardList.Count;
		Run("gui Card\ngui CardId Set\nwait 0.1\n");
		Assert.Equal(cards + 1, bob.CardList.Count);
	}

	[Fact]
	public void RecoveredCardsAreMadeFromTheCardTables()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		// Deleting the save file and resetting the engine makes the next boot start without local
		// data, so OnRecovery must rebuild the cards.
		File.Delete(UserInfo.GetSaveFilePath());
		Engine.Reset();
		Host.Program.Boot("Title");		// a new start of the app: no table read yet
		Run("tap OnRecovery\n");
		// Waits at most 600 engine steps for HomeScreen.
		for (int i = 0; i < 600 && Application.loadedLevelName != "HomeScreen"; i++) Host.Program.Wait(Engine.StepSeconds);
		GameInfo game = CommonObject.Instance.GameInformation;
		foreach (UserHorseCard card in CommonObject.Instance.TargetUserInfo.CardList)
		{
			Assert.Equal(game.InitCardData(card.CardID).NextLevelPoint, card.NextLevelPoint);
			Assert.Equal(game.InitCardData(card.CardID).HorseDataTableID, card.HorseDataTableID);
		}
		Assert.Equal(3, CommonObject.Instance.TargetUserInfo.CardList.Count);
	}

	[Fact]
	public void TheTenthCardBringsTheCollectionPresentOnce()
	{
		Host.Program.Boot("Title");
		NewPlayer("Alice");
		Run("gui Debug\ngui Tutorial\ngui Tutorial Complete\ngui Card\n");
		Run("gui > ID+1\nwait 0.2\ngui > ID+1\nwait 0.2\n");
		// The two presses above reach card 3; each pass adds one card and moves on, so seven
		// passes add cards 3 to 9 to the three start horses.
		for (int i = 0; i < 7; i++) Run("gui CardId Set\nwait 0.2\ngui > ID+1\nwait 0.2\n");		// cards 3 to 9: ten horses
		string box = Run("gui Debug\ntap NextGatsha\nwait 3\ntap NextItemBox\nwait 3\nshow\ntap NextGatsha\nwait 3\ntap NextItemBox\nwait 3\nshow\n");
		Assert.Equal(10, CommonObject.Instance.TargetUserInfo.CardList.Count);
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(box, "DescriptionLabel: 所持カード10頭").Count);		// one present, shown twice
		Assert.Equal('1', CommonObject.Instance.GameInformation.PresentData[GiftItem.PRESENT_HORSE_COMPLETE_01]);
	}
}
