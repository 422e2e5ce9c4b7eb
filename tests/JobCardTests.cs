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
		Run("wait 1\ntap NextHorseBox\nwait 1\n");
		WaitForScene("HorseBoxList");
		return user;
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
		user.CardList[0].Level = user.CardList[0].MaxLevel;
		Run("tap OnPush @はい\ntap HomeBack\nwait 1\ntap OnClick @copy(Clone)\nwait 1\ntap DrawNextDialod\ntap OnPush @進化\nwait 1\n");
		WaitForScene("HorseEvolution1");
		Assert.Contains("MaterialCardName1: アカツキロード", Run("show\n"));

		Run("tap Evolution\nwait 1\n");
		Assert.Equal("Evolution3DScene", Application.loadedLevelName);
		WaitForScene("Evolution2DScene");
		Assert.Contains("ButtonLabel: OK", Run("wait 10\nshow\n"));
		Run("tap Close\nwait 1\n");
		Assert.Equal("HorseInformation", Application.loadedLevelName);
		Assert.Equal(11, user.CardList[0].CardID);
		Assert.Equal(2, user.CardList[0].Rera);
		Assert.Equal(1, user.CardList[0].Level);
	}
}
