using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A race to its result, as a player runs it through the host: the Race scene runs the field to the finish,
// the result screens, race.php's result, and the one-day roulette after a win.
public class JobRaceTests : HostTest
{
	readonly StringWriter log = new StringWriter();

	public JobRaceTests() { Engine.Log = log; }

	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }
	static GameInfo Game { get { return CommonObject.Instance.GameInformation; } }

	static void NewPlayerAtHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\nwait 5\n");
		Assert.Equal("HomeScreen", Application.loadedLevelName);
	}

	[Fact]
	public void TheTutorialIsPlayedThroughItsScreensAndRacesWithEachScreensDialog()
	{
		NewPlayerAtHome();
		string dialogs = Run("tap OnPush @次へ\ntap OnPush @次へ\ntap OnPush @はい\ntap OnPush @閉じる\nwait 1\ntap NextRaceMenu\nwait 2\nshow\ntap OnPush @閉じる\n"
			+ "tap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)#2\nwait 2\nshow\ntap OnPush @閉じる\ntap GoRece\nwait 3\nshow\ntap OnPush @閉じる\n");
		Assert.Contains("歴史レースを選びましょう。", dialogs);		// the race menu
		Assert.Contains("最初のレースを選びましょう。", dialogs);		// the history list
		Assert.Contains("出走する馬を確かめてレースを始めましょう。", dialogs);		// Candidacy
		// the first race, its result and ride grade, back to the list
		Run("tap SetProcessRace\n");
		dialogs = Play(300, "HiRaceList") + Play(5);
		Assert.Equal(2, Regex.Matches(log.ToString(), "connect:.*/race.php").Count);		// the start and the tutorial's won result
		Assert.Equal(1, Game.Racenum);
		Assert.Equal(new[] { "タイミングよくタップしてスタートします。", "メーターが赤の時にタップしましょう。", "馬の位置取りを決めましょう。",
			"レースの結果です（完走）。", "次は勝てるように騎乗しましょう。", "評価は馬の成長につながります。", "クリアしたら次のレースへ進めます。" },
			dialogs.Split('\n').Distinct().Where(d => d.Length > 0).ToArray());
		// the second race: Candidacy, the friend's ability (AbilityFriend), the race preparation (WhipSelect)
		dialogs = Run("tap GoRece\nwait 3\nshow\ntap OnPush @閉じる\ntap SetProcessRace\nwait 3\nshow\ntap OnPush @閉じる\ntap NextWhipSelect\nwait 3\ngui レースへ\n")
			+ Play(300, "HiRaceList") + Play(5);
		Assert.Contains("もう一度出走しましょう。", dialogs);
		Assert.Contains("フレンドの能力を選びましょう。", dialogs);
		Assert.Contains("馬の特殊能力が発動しました。", dialogs);
		Assert.Contains("次の歴史レースへ進みましょう。", dialogs);
		Assert.Equal(2, Game.Racenum);
		Assert.True(TutorialController.CheckTutorialProgression(TutorialController.HISTORY_CANDIDACY_2));
	}

	// the debug race (debug build): race 1 at Tokyo with a field of 12, run to the finish and the first result screens
	static string DebugRaceToItsRideGrade()
	{
		string shown = Run("gui Debug\ngui Tutorial\ngui Tutorial Complete\ngui DRace\ngui Race Start\nwait 20\nshow\nwait 100\nshow\n");
		return shown + Run("tap SetRaceRideGrade\nwait 15\nshow\n");
	}

	[Fact]
	public void DebugRaceRunsItsFieldToTheFinishThroughTheResultScreensAndALostRaceIsRetired()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		string shown = DebugRaceToItsRideGrade();
		Assert.Contains("scene: Race", shown);
		Assert.Contains("InRaceUI(Clone)/distLable: ", shown);
		Assert.Contains("ResultRankAll(Clone)/resultManager/ResultCardController12/HorseNameLabel: ", shown);
		Assert.Contains("RideGrade(Clone)/gradeContent/ContentLabel0: ", shown);
		CRsRaceInitData init = CRsRaceInitData.Instance();
		Assert.InRange(init.GetResultRank(init.GetPlayerID()), 0, 11);

		shown = Run("tap SetRaceLevelup\nwait 3\nshow\n");
		Assert.Contains("PlayerLevelup(Clone)/CurrentLevelLabel: 1 → ", shown);
		Game.bDebugRace = false;     // as a race from the lists: a lost race offers the retry, here refused and retired
		shown = Run("tap Close\nwait 3\nshow\ntap OnClickNo\nwait 1\ntap OnClickRetire\nwait 5\nshow\n");
		Assert.Contains("RetryDialog(Clone)/messageLabel: ハートを使ってリトライしますか？", shown);
		Assert.Contains("ShowRetryReconfirmationDialog", log.ToString());
		Assert.Contains("scene: RaceMenu", shown);
		Assert.Equal(User.StaminaMax, User.Stamina);     // no heart spent on a retire
	}

	[Fact]
	public void ALostRaceRefusedForWantOfHeartsOpensTheRaceShopWhereAStockHeartBoughtRetriesIt()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		// the welcome gift's 5 coins from the present box
		Run("tap NextItemBox\nwait 2\ntap ItemAllReceive\nwait 2\ntap OnPush @閉じる\nwait 2\ntap BackButtom\nwait 3\n");
		DebugRaceToItsRideGrade();
		Run("tap SetRaceLevelup\nwait 3\n");
		Game.bDebugRace = false;     // as a race from the lists: a lost race offers the retry
		User.RaceEntryStamina(User.Stamina);
		string shown = Run("tap Close\nwait 3\nshow\n");
		Assert.Contains("RetryDialog(Clone)/messageLabel: ハートが足りません。", shown);

		shown = Run("tap OnClickYes\nwait 3\ntap OnPushStamina\nwait 1\ntap OnPush @はい\nwait 3\nshow\n");
		Assert.Contains("RaceShop(Clone)/shop/Possession: ハートストック：1/99個", shown);
		Assert.Contains("RaceShop(Clone)/shop/PossessionCoin: GRコイン：4枚", shown);
		Assert.Contains("buy.php", log.ToString());

		shown = Run("tap OnPushBackButtom\nwait 2\nshow\n");
		Assert.Contains("RetryDialog(Clone)/messageLabel: ハートのストックを使ってリトライしますか？", shown);
		shown = Run("tap OnClickYes\nwait 3\nshow\n");
		Assert.Contains("scene: Candidacy", shown);
		Assert.Equal(0, User.Item_Stamina);
		Assert.Equal(1, Game.RetryCounter);
	}

	// a request to the host's server stand-in in this player's session, answered in JSON
	static string Post(string php, string form)
	{
		using (var client = new System.Net.Http.HttpClient())
		{
			var body = new System.Net.Http.StringContent("e=j&s=" + Game.SessionKey + "&" + form, System.Text.Encoding.ASCII, "application/x-www-form-urlencoded");
			return client.PostAsync(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + php, body).Result.Content.ReadAsStringAsync().Result;
		}
	}

	[Fact]
	public void RacePhpStoresThePlaceTheClientCountsFromZeroSoASecondPlaceIsNoWin()
	{
		NewPlayerAtHome();
		// seen in the WIN5 record (winfive.php): a WIN5 race (racemode 4) on horse 1 of the first race
		Post("race.php", "m=1&n=0&u=1&c=-1&racemode=4");
		Post("race.php", "m=2&j=1&r=0&x=0");
		Assert.Contains("\"r1g\":\"2.0.", Post("winfive.php", "m=result"));
	}

	// a won race (RaceResult 1) goes on to the roulette while a bonus of the day is left to hit
	static string WonRaceToTheRoulette()
	{
		Game.SetRaceResult(1);
		Assert.True(OneDayRouletteMain.GoToOneDayRoulette(false));
		return Run("wait 5\ntap OnPush @閉じる\nwait 2\ntap OnPushStart\nwait 10\nshow\nwait 10\ntap OnPush @閉じる\nwait 5\nshow\n");
	}

	[Fact]
	public void AWonRaceGoesToTheRouletteWhichSpinsPaysItsBonusAndKeepsTheRanksOnTheServer()
	{
		NewPlayerAtHome();
		TutorialController.SetTutorialSkipCompletion();
		Assert.True(User.IsExistTodaysRoulette());
		string shown = WonRaceToTheRoulette();
		Assert.Contains("roulette.php", log.ToString());
		Bonus hit = Assert.Single(User.RouletteBonusList.GetValidBonus());
		Assert.Equal(1, hit.EffectRank);
		Assert.Contains("GetBonusDialogController(Clone)/contextLabel: ", shown);
		Assert.Contains("scene: RaceMenu", shown);

		// the second spin: the server answers the ranks it kept, the first hit's among them
		WonRaceToTheRoulette();
		int ranks = 0;
		foreach (Bonus b in User.RouletteBonusList.GetBonusList()) ranks += b.EffectRank;
		Assert.Equal(2, ranks);
	}
}
