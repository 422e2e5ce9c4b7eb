using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Race lists to the entry table, as a player runs them through the host: the race menu, a list, one of the
// player's horses chosen, a race used with hearts (or refused without), and the Candidacy table with
// RaceConnector.SendRaceStart.
public class JobRaceListTests : HostTest
{
	readonly StringWriter log = new StringWriter();

	public JobRaceListTests() { Engine.Log = log; }

	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }
	static GameInfo Game { get { return CommonObject.Instance.GameInformation; } }

	// A new player (with the start horses) at home, there the taps given, then the race menu.
	static void NewPlayerAtRaceMenu(string atHome = "")
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		Assert.Contains("scene: RaceMenu", Run(atHome + "wait 2\ntap NextRaceMenu\nwait 2\nshow\n"));
	}

	[Fact]
	public void HistoryRaceHorseChosenRaceUsedWithAHeartReachesCandidacyAndSendsTheRaceStart()
	{
		NewPlayerAtRaceMenu();
		string list = Run("tap NextHistory\nwait 2\nshow\n");
		Assert.Contains("scene: RaceHorseList", list);
		Assert.Contains("oya/copy(Clone)/number: 2", list);

		string race = Run("tap OnClick @DrawHorseCard/oya/copy(Clone)#2\nwait 1\nshow\n");
		Assert.Contains("scene: HiRaceList", race);
		Assert.Contains("HorseDataInfo/HorseName: ディープインパクト", race);
		Assert.Contains("HeartLabel: 10/10", race);

		string table = Run("tap GoRece\nwait 3\nshow\n");
		Assert.Contains("scene: Candidacy", table);
		Assert.Contains("GradeRaceNameLabel: ＧⅠ 日本ダービー", table);
		Assert.Equal(9, User.Stamina);
		Assert.Equal(1, Game.GetRaceID());
		Assert.Equal(User.CardList[1], Game.GetEntryHorseCard());

		Run("tap SetProcessRace\nwait 3\n");
		Assert.Contains("race.php", log.ToString());
	}

	[Fact]
	public void WithoutHeartsTheRaceIsRefusedAndTheListOffersToBuy()
	{
		NewPlayerAtRaceMenu();
		Run("tap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 1\n");
		User.RaceEntryStamina(User.Stamina);
		string shown = Run("tap GoRece\nwait 2\nshow\n");
		Assert.Contains("scene: HiRaceList", shown);
		Assert.Contains("ハートが足りません。ショップで購入しますか？", shown);
		Assert.Equal(-1, User.UnderAdvanceRace);
		// the heart shop, closed back into the list, which asks again
		Assert.Contains("PurchasObjectcopy(Clone)/MenuLabel: ストック追加", Run("tap OnClickYes\nwait 3\nshow\n"));
		shown = Run("tap OnPushBackButtom\nwait 2\nshow\n");
		Assert.DoesNotContain("PurchasObjectcopy(Clone)/", shown);
		Assert.Contains("ハートが足りません。ショップで購入しますか？", shown);
	}

	[Fact]
	public void TitleRaceTakesItsFieldFromTheChosenTitleAndHorse()
	{
		// the menu hides the title and team races from a new player, and shows them once the missions are cleared
		Engine.DebugBuild = true;
		NewPlayerAtRaceMenu();
		string menu = Run("tap NextTitle\ntap NextTeam\ntap NextHomeScreen\nwait 2\n" + MissionsCleared + "tap NextRaceMenu\nwait 2\n");
		Assert.Contains("nothing in the scene answers NextTitle", menu);
		Assert.Contains("nothing in the scene answers NextTeam", menu);
		string titles = Run("tap NextTitle\nwait 2\nshow\n");
		Assert.Contains("CopyObj(Clone)/label: ダービーへの道", titles);
		Run("tap PushSetDataId @ダービーへの道\ntap NextPage\nwait 2\ntap Uma_Box\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 2\n");
		Assert.Contains("scene: Candidacy", Run("tap GoRace\nwait 1\ntap OnPush @いいえ\nwait 3\nshow\n"));
		// ダービーへの道 (TitleManager row 1) starts with TitleSettings 1: 日本ダービー (race 1)
		Assert.Equal(1, Game.GetDataID());
		Assert.Equal(1, Game.GetRaceID());
		Assert.Equal(9, User.Stamina);
	}

	[Fact]
	public void DebugBuildAsksToForceTheWinBeforeCandidacy()
	{
		Engine.DebugBuild = true;
		NewPlayerAtRaceMenu();
		Run("tap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 1\n");
		Assert.Contains("強制勝利にしますか？", Run("tap GoRece\nwait 1\nshow\n"));
		Run("tap OnPush @はい\nwait 2\n");
		Assert.True(Game.IsForceVictory());
		// Candidacy, forced, sends the race start at once and goes on to the race
		Assert.Contains("force victory : Candidacy", log.ToString());
		Assert.Contains("race.php", log.ToString());
	}

	[Fact]
	public void StrengtheningCardTapFillsTheFirstFreeMaterialSlotAndEmptiesItAgain()
	{
		NewPlayerAtRaceMenu();
		var go = new GameObject("card");
		var card = go.AddComponent<CardDataReference>();
		card.Set_HorseCardData(User.CardList[1]);
		card.SetCardActionType(CardDataReference.CardActionType.Strengthening);
		Game.SelectingHorseCard.Clear();
		Game.SelectingHorseCard.AddRange(new UserHorseCard[] { User.CardList[0], null, null, null, null, null });

		go.SendMessage("OnClick");
		Assert.Equal(User.CardList[1], Game.SelectingHorseCard[1]);
		go.SendMessage("OnClick");
		Assert.Null(Game.SelectingHorseCard[1]);
		Assert.Equal(6, Game.SelectingHorseCard.Count);
	}

	[Fact]
	public void TeamRaceFillsItsSlotsWithOwnHorsesAndARentedFriendsHorse()
	{
		Engine.DebugBuild = true;
		NewPlayerAtRaceMenu(MissionsCleared);
		// the race button shows once every slot is filled
		string list = Run("tap NextTeam\nwait 2\ntap PushSetDataId @チーム戦 春\ntap NextPage\nwait 2\ntap NextRace\n");
		Assert.Contains("nothing in the scene answers NextRace", list);
		Assert.Equal("TeRaceList", Application.loadedLevelName);
		Run("tap SetInHorseInRace @RaceListDuplicate/oya/copy(Clone)#3\ntap CheckFrendHorse\ntap OnPush @フレンド馬\nwait 3\n");
		string friends = Run("show\n");
		Assert.Contains("scene: FriendListHorse", friends);
		Assert.Contains("friendHorseBar/OwnerName: Aoi", friends);
		Run("tap OnClick @FriendListHorse/copy/friendHorseBar\ntap NextPage\nwait 2\n");
		Assert.Equal("TeRaceList", Application.loadedLevelName);
		Assert.Equal("Aoi", Game.HorseRentalUser.UserName);
		Assert.NotNull(Game.SelectingHorseCard[2]);

		for (int slot = 1; slot <= 2; slot++)
		{
			Run("tap SetInHorseInRace @RaceListDuplicate/oya/copy(Clone)#" + slot + "\ntap CheckFrendHorse\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)#" + slot + "\nwait 2\n");
		}
		Assert.Equal(new[] { User.CardList[0], User.CardList[1] }, Game.SelectingHorseCard.GetRange(0, 2));
		Assert.Contains("scene: Candidacy", Run("tap NextRace\nwait 1\ntap OnPush @いいえ\nwait 3\nshow\n"));
		Assert.Equal(3, Game.EntryHorseCard.Count);
		Assert.Equal(9, User.Stamina);
	}

	[Fact]
	public void AfterTheTutorialCandidacyGoesOnToTheFriendsAbilities()
	{
		NewPlayerAtRaceMenu();
		TutorialController.SetTutorialSkipCompletion();
		Run("tap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)#2\nwait 1\ntap GoRece\nwait 3\n");
		string shown = Run("tap SetProcessRace\nwait 3\nshow\n");
		Assert.Contains("scene: AbilityFriend", shown);
		Assert.Contains("FriendListBar/UserNameLabel: Aoi", shown);
		Assert.Contains("FriendListBar/AbilityLabel: 出遅れ癖", shown);
		Assert.Contains("RaceHorseCard/HorseNameLabel: ディープインパクト", shown);
		Assert.Contains("RaceHorseCard/WeightLabel: 57.0kg", shown);	// a colt carries more than a filly's 55
		Assert.Contains("headerParent/WeatherLabel: 晴", shown);
	}
}

// friend.php m=ability: the horses to rent meet the race's limits.
[Collection("GameServer")]
public class RaceRentalServerTests : NetworkTestBase
{
	public RaceRentalServerTests(GameServerFixture server) : base(server) { }

	List<string> Owners(int sex)
	{
		List<FriendUserData> users = null;
		new FriendConnector().SendRaceUserList(Common.GameInformation, Common.TargetUserInfo, "1", -1, -1, sex, (r, list, horses, abilities) => users = list);
		FramesUntil(() => users != null);
		return users.ConvertAll(u => u.UserName);
	}

	[Fact]
	public void ASexLimitLeavesOnlyTheOwnersWhoseBestSprinterMeetsIt()
	{
		GetSessionKey();
		Assert.Equal(new[] { "Aoi", "Ren", "Sora" }, Owners(-1).ToArray());
		// sex 1: fillies only; Aoi's best sprinter is ウオッカ (card 4), Ren's シンボリルドルフ, Sora's ディープインパクト
		Assert.Equal(new[] { "Aoi" }, Owners(1).ToArray());
	}
}
