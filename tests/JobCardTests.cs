using System;
using System.IO;
using UnityEngine;
using Xunit;

// Cards through the host, as a player goes: the card box, a card's details, strengthening (Strengthening1 ->
// Strengthening2 -> Strengthening4) and evolving (HorseEvolution1 -> Evolution3DScene -> Evolution2DScene).
// The player's cards are the test's own setup (UserInfo.SetCardData), as a draw or a present would give them.
public class JobCardTests : HostTest
{
	// A player at home, past the tutorial, with only the cards 10 (ハヤブサオー), 13, 14, 18 (スナアラシ) and 19 (ハナミチクイーン).
	static UserInfo PlayerWithCards()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		TutorialController.SetTutorialSkipCompletion();
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		while (user.CardList.Count > 0) user.RemoveCardList(0);		// the three start horses leave: the test's own cards only
		foreach (int id in new[] { 10, 13, 14, 18, 19 }) user.SetCardData(CommonObject.Instance.GameInformation.InitCardData(id), true);
		// One second lets the home screen settle before the box button is tapped.
		Run("wait 1\ntap NextHorseBox\nwait 1\n");
		WaitForScene("HorseBoxList");
		return user;
	}

	// A new player at home with the tutorial skipped: the three start horses and the skip's card (a second ナリタブライアン).
	static UserInfo NewPlayerAtHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Run(TutorialSkipped);
		return CommonObject.Instance.TargetUserInfo;
	}

	[Fact]
	public void TheCardBoxAndTheDetailsShowTheStrengthsAndCategoriesOfTheTables()
	{
		NewPlayerAtHome();
		Assert.Contains("CategoryHorseNum3: 2頭\nlabel HomeScreen/CategoryHorseNum4: 1頭", Run("show\n"));	// distance and dirt
		string shown = Run("tap NextHorseBox\nwait 2\ntap OnClick @copy(Clone)\nwait 1\nshow\n");
		Assert.Contains("HorseName: オルフェーヴル", shown);
		Assert.Contains("Turf: 101\nlabel HorseInformation/HorsePanel/Dirt: 72", shown);		// 6005 - (99 - 99) x 10 and 6005 - (99 - 70) x 10
	}

	[Fact]
	public void BestHorsesStartByCategoryAreChosenFromTheListAndLeaveWithTheCardUsedUp()
	{
		UserInfo user = NewPlayerAtHome();
		string best = Run("tap nextPictorialBook\nwait 2\nshow\n");
		Assert.Contains("Classic/HorseName: ディープインパクト", best);
		Assert.Contains("Distance/HorseName: オルフェーヴル", best);
		Assert.Contains("Dart/HorseName: ナリタブライアン", best);
		Assert.DoesNotContain("Sprint/HorseName", best);
		Assert.Contains("SubtitleLabel: クラシック", Run("tap GoHorseList @Classic\nwait 2\nshow\n"));
		Run("tap OnClick @copy(Clone)\nwait 2\n");
		WaitForScene("MyBestHorse");
		Assert.Contains("Classic/HorseName: オルフェーヴル", Run("show\n"));

		// the game started again; オルフェーヴル, the best horse of two categories, used up as a material for ディープインパクト
		// empties both slots, and Dirt stays on its card (renumbered from 2 to 1), not on the spare that takes number 2
		Restart("wait 3\n");
		// "#2" picks the second copy(Clone) in the list; after Restart the save gives the same
		// cards.
		Run("wait 5\ntap NextHorseBox\nwait 2\ntap OnClick @copy(Clone)#2\nwait 1\ntap DrawNextDialod\ntap OnPush @強化\nwait 1\n");
		Run("tap MaterialSelection\nwait 1\ntap OnClick @copy(Clone)#1\ntap NextPage\nwait 1\ntap Strengtheningl\ntap OnPush @はい\nwait 8\n");
		user = CommonObject.Instance.TargetUserInfo;
		Assert.Equal(3, user.CardList.Count);
		Assert.Contains("Dart/HorseName: ナリタブライアン", Run("tap NextHomeScreen\nwait 3\ntap nextPictorialBook\nwait 2\nshow\n"));
		// Seven category slots: only index 4 (Dirt) still holds a card, now numbered 2.
		Assert.Equal(new[] { -1, -1, -1, -1, 2, -1, -1 }, user.BestCardList.ConvertAll(c => c == null ? -1 : c.CardID));
		// The slot holds the very card object in the player's list.
		Assert.Same(user.CardList[1], user.BestCardList[4]);
	}

	[Fact]
	public void RecommendationProposesTheSpareCardsNotTheTeam()
	{
		NewPlayerAtHome();
		Run("tap NextHorseBox\nwait 2\ntap OnClick @copy(Clone)#3\nwait 1\ntap DrawNextDialod\ntap OnPush @強化\nwait 1\n");
		WaitForScene("Strengthening1");
		string shown = Run("tap Recommendation\nwait 1\nshow\n");
		Assert.Contains("MaterialName: ナリタブライアン", shown);		// the second card of the horse, not a team member
		Assert.Contains("GetExp: 獲得経験値\n+75", shown);
	}

	[Fact]
	public void StrengtheningACardWithTwoMaterialsRaisesItsLevelAndTakesTheMaterials()
	{
		UserInfo user = PlayerWithCards();
		Run("tap CardSortData4\n");		// by rarity: card 19 (rarity 3), 18 (2), then the rarity-1 cards
		DrawHorseCard box = System.Linq.Enumerable.First(System.Linq.Enumerable.SelectMany(Engine.AllObjects, go => go.GetComponents<DrawHorseCard>()));
		Assert.Equal(new[] { 19, 18 }, box.Duplicate.GetRange(0, 2).ConvertAll(d => d.card.CardID));
		Run("tap OnClick @copy(Clone)\nwait 1\ntap DrawNextDialod\ntap OnPush @強化\nwait 1\n");
		WaitForScene("Strengthening1");
		// Strengthening with no material shows this message; OK closes it.
		Assert.Contains("素材カードが\nセットされていません。", Run("tap Strengtheningl\nshow\n"));
		string chosen = Run("tap OnPush @OK\ntap MaterialSelection\nwait 1\ntap OnClick @copy(Clone)#3\ntap OnClick @copy(Clone)#4\ntap NextPage\nwait 1\nshow\n");
		Assert.Contains("MaterialName: スナアラシ", chosen);
		Assert.Contains("GetExp: 獲得経験値\n+390", chosen);		// (100 + 200) x (0.5 + 0.5 + 0.1 x 3)

		string after = Run("tap Strengtheningl\ntap OnPush @はい\nwait 8\nshow\n");
		Assert.Equal("Strengthening4", Application.loadedLevelName);
		Assert.Contains("AfterCardLvLabel: 4", after);
		Assert.Equal(new[] { 10, 13, 14 }, user.CardList.ConvertAll(c => c.CardID));
		Assert.Equal(4, user.CardList[0].Level);
		Assert.Equal(90, user.CardList[0].CurrentExp);
		Run("tap closesBottum\nwait 2\n");
		Assert.Equal("Strengthening1", Application.loadedLevelName);
	}

	[Fact]
	public void EvolvingACardAtItsMaxLevelWithItsRequiredCardsMakesItTheEvolvedCard()
	{
		UserInfo user = PlayerWithCards();
		Run("tap OnClick @copy(Clone)#2\nwait 1\ntap DrawNextDialod\ntap OnPush @進化\n");
		Assert.Contains("進化上限に達しています", Run("show\n"));		// card 13 evolves no further
		Run("tap OnPush @はい\ntap HomeBack\nwait 1\ntap OnClick @copy(Clone)\nwait 1\ntap DrawNextDialod\ntap OnPush @進化\nwait 1\n");
		WaitForScene("HorseEvolution1");
		string refused = Run("show\n");
		Assert.Contains("text: レベルが足りないため、進化できません", refused);
		Assert.Contains("BtnLabel: 不可", refused);	// refused, the button's collider off
		Run("tap Evolution\nwait 1\n");		// its collider off, the tap reaches nothing
		Assert.Equal("HorseEvolution1", Application.loadedLevelName);
		// Level set straight to the maximum so the card meets the evolution requirement without
		// strengthening.
		user.CardList[0].Level = user.CardList[0].MaxLevel;
		Run("tap BackPage\nwait 1\ntap DrawNextDialod\ntap OnPush @進化\nwait 1\n");
		WaitForScene("HorseEvolution1");
		Assert.Contains("MaterialCardName1: アカツキロード", Run("show\n"));

		Run("tap Evolution\nwait 1\n");
		Assert.Equal("Evolution3DScene", Application.loadedLevelName);
		WaitForScene("Evolution2DScene");
		Assert.Contains("ButtonLabel: OK", Run("wait 10\nshow\n"));
		Run("tap OnClick @OK\nwait 1\n");
		Assert.Equal("HorseInformation", Application.loadedLevelName);
		// The evolved card 11 has rarity 2 and starts again at level 1.
		Assert.Equal(11, user.CardList[0].CardID);
		Assert.Equal(2, user.CardList[0].Rera);
		Assert.Equal(1, user.CardList[0].Level);
	}
}
