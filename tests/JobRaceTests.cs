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
	/// <summary>
	/// Collects everything the engine logs in this test, so the race.php, roulette.php and
	/// tutorial.php checks can count requests.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Each test instance attaches its own writer, so request counts start from zero in every test.
	/// </summary>
	public JobRaceTests() { Engine.Log = log; }

	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }
	static GameInfo Game { get { return CommonObject.Instance.GameInformation; } }

	/// <summary>
	/// Boots at Title, agrees, names the player Alice and waits on home; the test stops here unless
	/// HomeScreen is loaded.
	/// </summary>
	static void NewPlayerAtHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\nwait 5\n");
		Assert.Equal("HomeScreen", Application.loadedLevelName);
	}

	// (a debug build, whose list asks 強制勝利にしますか？ first: いいえ in the tutorial, はい for the wins after it)
	[Fact]
	public void TheTutorialIsPlayedThroughItsScreensAndRacesWithEachScreensDialogToItsEnd()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		string dialogs = Run("tap OnPush @次へ\ntap OnPush @次へ\ntap OnPush @はい\ntap OnPush @閉じる\nwait 1\ntap NextRaceMenu\nwait 2\nshow\ntap OnPush @閉じる\n"
			+ "tap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)#2\nwait 2\nshow\ntap OnPush @閉じる\ntap GoRece\nwait 1\ntap OnPush @いいえ\nwait 3\nshow\ntap OnPush @閉じる\n");
		Assert.Contains("歴史レースを選びましょう。", dialogs);		// the race menu
		Assert.Contains("最初のレースを選びましょう。", dialogs);		// the history list
		Assert.Contains("出走する馬を確かめてレースを始めましょう。", dialogs);		// Candidacy
		// the first race, its result and ride grade, back to the list
		Run("tap SetProcessRace\n");
		dialogs = Play(300, "HiRaceList") + Play(15);
		// Counts every connect line to race.php in the log so far, so a start or a result sent
		// twice shows up here.
		Assert.Equal(2, Regex.Matches(log.ToString(), "connect:.*/race.php").Count);		// the start and the tutorial's won result
		Assert.Equal(1, Game.Racenum);
		// Repeats and empty lines are dropped and the texts stay in first-seen order, so a dialog
		// out of place fails the check.
		Assert.Equal(new[] { "これから走るレースです。", "タイミングよくタップしてスタートします。", "メーターが赤の時にタップしましょう。", "馬の位置取りを決めましょう。",
			"レースの結果です（完走）。", "次は勝てるように騎乗しましょう。", "評価は馬の成長につながります。", "クリアしたら次のレースへ進めます。" },
			dialogs.Split('\n').Distinct().Where(d => d.Length > 0).ToArray());
		// the second race: Candidacy, the friend's ability (AbilityFriend), the race preparation (WhipSelect)
		// (the highlighted ability's detail, then a friend's row chosen)
		dialogs = Run("tap GoRece\nwait 1\ntap OnPush @いいえ\nwait 3\nshow\ntap OnPush @閉じる\ntap SetProcessRace\nwait 3\nshow\ntap OnPush @閉じる\ntap TutorialAbilityTouch\n") + Play(3)
			+ Run("tap OnClick @Ren\nwait 1\ntap NextWhipSelect\nwait 3\ngui レースへ\n") + Play(300, "HiRaceList") + Play(5);
		Assert.Contains("もう一度出走しましょう。", dialogs);
		Assert.Contains("フレンドの能力を選びましょう。", dialogs);
		Assert.Contains("選んだ能力でレースに出ます。", dialogs);
		Assert.Matches("race.php m=1: ability [0-9]+ of [0-9]+", log.ToString());		// Ren's ability went with the race
		Assert.Contains("馬の特殊能力が発動しました。", dialogs);
		Assert.Contains("次の歴史レースへ進みましょう。", dialogs);
		Assert.Equal(2, Game.Racenum);
		// the third race through WhipSelect, its result, the one-day roulette's spin, the list's step clear
		dialogs = Run("tap GoRece\nwait 1\ntap OnPush @いいえ\nwait 3\n") + Play(3) + Run("tap SetProcessRace\nwait 3\ntap NextWhipSelect\nwait 3\ngui レースへ\n")
			+ Play(100, null, "scene: OneDayRoulette") + Play(5) + Run("tap OnPushStart\n") + Play(60, "HiRaceList") + Play(10);
		Assert.Contains("フレンドの能力を借りて出走できます。", dialogs);
		Assert.Contains("3レース目の結果です（完走）。", dialogs);
		Assert.Contains("1日1回ルーレットを回せます。", dialogs);
		Assert.Contains("roulette.php", log.ToString());
		Assert.Contains("歴史レースをクリアしました。", dialogs);
		Assert.Equal(3, Game.Racenum);
		// strengthening: the race menu, home's category box, the tutorial horse's card, its card menu, the materials
		dialogs = Run("tap ClearOrfailOnPush\nwait 3\n") + Play(3) + Run("tap NextHomeScreen\nwait 3\n") + Play(3) + Run("tap nextClassic\nwait 3\n") + Play(3)
			+ Run("tap OnClick @DrawHorseCard/oya/copy(Clone)#2\nwait 3\n") + Play(3) + Run("tap DrawNextDialod\nwait 1\ntap OnPush @強化\nwait 3\n") + Play(3)
			+ Run("tap MaterialSelection\nwait 3\n") + Play(3) + Run("tap NextPage\nwait 3\n") + Play(5) + Run("tap Strengtheningl\n") + Play(60, "Strengthening4") + Play(30);
		// Lines starting with "> " are left out and repeats are kept, so each strengthening note
		// must show exactly once and in this order.
		Assert.Equal(new[] { "馬を強化しましょう。", "強化ボタンを押しましょう。", "強化する馬を選びましょう。", "ここから強化へ進めます。", "素材にする馬を選びましょう。",
			"素材の馬を選びました。決定しましょう。", "レベルが上がると能力も上がります。", "ここで素材を選びます。", "強化ボタンで決定します。", "最大レベルになると進化できます。" },
			dialogs.Split('\n').Where(d => d.Length > 0 && !d.StartsWith("> ")).ToArray());
		Assert.Equal(3, User.CardList.Count);		// the three cards that the races dropped were the materials
		// evolution: the card menu's 進化, HorseEvolution1, the evolution scenes, the horse's data, home's last pages
		log.GetStringBuilder().Clear();
		dialogs = Run("tap closesBottum\nwait 5\n") + Play(3) + Run("tap DrawNextDialod\nwait 1\ntap OnPush @進化\nwait 2\n") + Play(3)
			+ Run("tap Evolution\n") + Play(60, "Evolution2DScene") + Play(15) + Run("tap OnClick @OK\nwait 2\n") + Play(3) + Run("tap NextHomeScreen\nwait 3\n") + Play(15);
		// The fourth card comes in tutorial.php's answer, which can arrive after the scenes have
		// moved on.
		WaitUntil(() => User.CardList.Count == 4);		// tutorial.php's answer
		Assert.Contains("進化ボタンを押しましょう。", dialogs);
		Assert.Contains("馬が進化しました。", dialogs);
		Assert.Contains("馬の成績を確かめられます。", dialogs);
		Assert.Contains("ディープインパクトでレースに出ました。", dialogs);
		Assert.Contains("これでチュートリアルは終わりです。", dialogs);
		Assert.Contains("tutorial.php", log.ToString());
		Assert.True(TutorialController.CheckTutorialComplete());
		// the tutorial horse evolved (card 1 -> 21), and the tutorial's card 1 arrived
		Assert.Equal(new[] { 23, 21, 2, 1 }, User.CardList.Select(c => c.CardID).ToArray());
		// the menu bar opens the card box again (MainMove.cs:70)
		Run("tap NextHorseBox\nwait 2\n");
		Assert.Equal("HorseBoxList", Application.loadedLevelName);

		// the one-day race, closed: the race menu hides its button. Won races (forced) spin the roulette until bonuses 1-6
		// are hit (the tutorial's spin hit 1), each run given up at the list; once open it stays open after a spin more
		Assert.Contains("nothing in the scene answers NextOneDay", Run("tap NextRaceMenu\nwait 2\ntap NextOneDay\n"));
		// One forced win from the history list: the roulette is spun, then the run is given up at
		// the list and the race menu shown again.
		Action wonRaceSpun = () =>
		{
			Run("tap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 1\ntap GoRece\nwait 1\ntap OnPush @はい\n");
			WaitForScene("OneDayRoulette");
			Play(5);
			Run("tap OnPushStart\nwait 20\n");
			Play(30, "HiRaceList");
			Run("tap PushTweenStart\ntap OnPush @はい\nwait 1\ntap ClearOrfailOnPush\nwait 3\n");
		};
		int spins = 0;
		// Bounded at 30 runs, so a roulette that never opens the one-day race ends the loop and
		// fails on the asserts below. spins counts the runs made.
		for (; spins < 30 && !User.RouletteBonusList.IsOpenOneDayRace(); spins++) wonRaceSpun();
		// One more win after the race opened, to show it stays open after a further spin.
		wonRaceSpun();
		Assert.Equal("RaceMenu", Application.loadedLevelName);
		string shown = Run("gui Debug\ngui RaceTime\ngui Debug\ntap NextOneDay\nwait 3\nshow\n");
		Assert.Contains("TitleRaceObject/TitleLabel: 日替わりレース", shown);
		Assert.Contains("CopyObj(Clone)/label: 期間限定 皐月賞", shown);
		shown = Run("tap OnPush @閉じる\ntap PushSetDataId @期間限定 皐月賞\ntap NextPage\nwait 2\nshow\n");
		Assert.Contains("TiRaceListObject/TitleLabel: 期間限定 皐月賞", shown);
		Assert.Contains("oya/copy(Clone)/RaceName: 皐月賞", shown);
		// its race starts too: with the tutorial's three, more than ten starts in the day, each taken as the client's hearts allow
		Run("tap Uma_Box\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 2\ntap GoRace\nwait 1\ntap OnPush @いいえ\nwait 3\ntap SetProcessRace\nwait 5\ntap NextWhipSelect\nwait 3\ngui レースへ\nwait 5\n");
		// The tutorial's three starts, the loop's runs, the extra run and the one-day race. With
		// spins 6: 3 + 6 + 2 = 11.
		Assert.True(3 + spins + 2 > 10);
		// The log was cleared before evolution, so only the loop's runs, the extra run and the
		// one-day race are counted here, not the tutorial's races.
		Assert.Equal(spins + 2, Regex.Matches(log.ToString(), "race.php m=1: ability").Count);
		Assert.DoesNotContain("通信に失敗しました。", log.ToString());
	}

	// the debug race (debug build): race 1 at Tokyo with a field of 12, run to the finish and the first result screens
	static string DebugRaceToItsRideGrade()
	{
		// Waits 20 seconds, then 100 more, so the field reaches the finish before the result
		// screens are shown.
		string shown = Run("gui Debug\ngui Tutorial\ngui Tutorial Complete\ngui DRace\ngui Race Start\nwait 20\nshow\nwait 100\nshow\n");
		return shown + Run("tap SetRaceRideGrade\nwait 15\nshow\n");
	}

	[Fact]
	public void DebugRaceRunsItsFieldToTheFinishThroughTheResultScreens()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		string shown = DebugRaceToItsRideGrade();
		Assert.Contains("scene: Race", shown);
		Assert.Contains("InRaceUI(Clone)/distLable: ", shown);
		Assert.Contains("ResultRankAll(Clone)/resultManager/ResultCardController12/HorseNameLabel: ", shown);
		Assert.Contains("RideGrade(Clone)/gradeContent/ContentLabel0: ", shown);
		CRsRaceInitData init = CRsRaceInitData.Instance();
		// Places are counted from zero, so in a field of 12 the player's place lies in 0-11.
		Assert.InRange(init.GetResultRank(init.GetPlayerID()), 0, 11);
		// the debug menu's Race item switches the finished race's models back, with the other horses gone from the field
		shown = Run("gui Race\ngui Model : Race\nwait 0.1\nshow\n");
		Assert.Contains("gui button: [Model : Event]", shown);
		Assert.DoesNotContain("NullReferenceException", log.ToString());

		shown = Run("tap SetRaceLevelup\nwait 3\nshow\n");
		Assert.Contains("PlayerLevelup(Clone)/CurrentLevelLabel: 1 → ", shown);
	}

	// a player past the tutorial (skipped at home: いいえ, はい) with the welcome gift's 5 coins from the present box
	static void PastTheTutorial()
	{
		NewPlayerAtHome();
		Run("tap OnPush @次へ\nwait 1\ntap OnPush @次へ\nwait 1\ntap OnPush @いいえ\nwait 1\ntap OnPush @はい\nwait 3\ntap OnPush @閉じる\nwait 1\n"
			+ "tap NextItemBox\nwait 2\ntap ItemAllReceive\nwait 2\ntap OnPush @閉じる\nwait 2\ntap BackButtom\nwait 3\n");
	}

	// the history list of the first horse, whose step starts with 皐月賞 at Nakayama
	const string ToTheHistoryList = "tap NextRaceMenu\nwait 2\ntap NextHistory\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 1\nshow\n";

	// from the list's entry: Candidacy, AbilityFriend, the WhipSelect hub's レースへ, the race and its result screens
	// (until: a text that shows in the race's first result screen)
	static string ListRace(string enter = "tap GoRece\nwait 3\n", bool startOnTime = false, string ability = "", string until = null)
	{
		// Every list race goes Candidacy, AbilityFriend, then WhipSelect; ability holds the taps
		// made at AbilityFriend, empty for none.
		string shown = Run(enter + "tap SetProcessRace\nwait 5\n" + ability + "tap NextWhipSelect\nwait 3\nshow\ngui レースへ\n");
		if (startOnTime) StartOnTime();
		// Plays up to 160 seconds, stopping early once until shows, so the first result screen can
		// be caught before the fixed wait below.
		if (until != null) shown += Play(160, null, until);
		return shown + Run("wait 160\nshow\ntap SetRaceRideGrade\nwait 15\ntap SetRaceLevelup\nwait 3\nshow\ntap Close\nwait 3\nshow\n");
	}

	// a tap as the start's count-down shows 2: the player's horse starts on time
	static void StartOnTime()
	{
		// Polls every 0.1 s for up to 300 polls (30 s). The touch is made even if 2 never showed.
		for (int i = 0; i < 300 && !Run("wait 0.1\nshow\n").Contains("countDownLabel: 2"); i++) { }
		Run("touch 480 320\n");
	}

	// the friend's ability slot of the player's entry in the last race
	static HorseTable.ABI FriendAbilityInTheRace()
	{
		CRsRaceInitData init = CRsRaceInitData.Instance();
		// Reads the slot at index Define.RACE_OWN_ABI_NUM of the player's entry. -1 there means no
		// friend's ability.
		return init.GetAbiID(init.GetPlayerID(), Define.RACE_OWN_ABI_NUM);
	}

	/// <summary>
	/// Counts over the whole log, so each expected value includes every race.php request since the
	/// test began.
	/// </summary>
	int RacePhpSent { get { return System.Text.RegularExpressions.Regex.Matches(log.ToString(), "connect:.*/race.php").Count; } }

	[Fact]
	public void PastTheTutorialAListRaceRunsThroughWhipSelectAndALostOneIsRetriedWithAHeartThenRetired()
	{
		PastTheTutorial();
		string shown = Run(ToTheHistoryList);
		// each row of the step keeps its race; the first is entered
		Assert.Contains("oya/copy(Clone)/ReceName: 日本ダービー", shown);
		Assert.Contains("oya/copy(Clone)/ReceName: 皐月賞", shown);
		// Read from the list before the race, to compare with the field's strengths logged in the
		// race.
		Match strengths = Regex.Match(shown, @"HorseInfo: レース力 (\d+) / 相手 (\d+)");
		shown = ListRace();
		// the field's strengths in the race: the entered card's (the list's レース力) at its gate, 1 in 皐月賞's row,
		// the table's computer horses up to the list's 相手
		int[] field = Regex.Matches(log.ToString(), @"freeHandy\[ \d+ \] : (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.Equal(int.Parse(strengths.Groups[1].Value), field[0]);
		Assert.Equal(int.Parse(strengths.Groups[2].Value), field.Skip(1).Max());
		// the player's result card shows the list's レース力, the card's own for this course with no retry yet, also
		// below 101 (this horse short of its best distance or ground)
		Match own = Regex.Match(shown, @"ResultCardController(\d+)/HorseNameLabel: オルフェーヴル\n(?:.*\n)*?.*ResultCardController\1/StrengthLabel: (\d+)");
		Assert.InRange(int.Parse(strengths.Groups[1].Value), 10, 100);
		Assert.Equal(strengths.Groups[1].Value, own.Groups[2].Value);
		Assert.Contains("PathData m_sFileName = Stage_nky/path/path_nky", log.ToString());
		Assert.DoesNotContain("not found:Stage_nky", log.ToString());
		Assert.Contains("scene: WhipSelect", shown);
		Assert.Contains("gui button: [レースへ]", shown);
		Assert.Contains("ResultCardController8/HorseNameLabel: ", shown);
		Assert.Contains("PlayerLevelup(Clone)/NextLevelLabel: 2", shown);
		Assert.Contains("RetryDialog(Clone)/messageLabel: ハートを使ってリトライしますか？", shown);
		Assert.Equal(2, RacePhpSent);     // the start and the result
		Assert.Equal(-1, (int)FriendAbilityInTheRace());     // no friend's ability chosen

		// the retry's tutorial note closed; Sora's ability (ﾛｹｯﾄｽﾀｰﾄ, 2) rented at AbilityFriend stands in the player's entry
		shown = ListRace("tap OnPush @閉じる\nwait 1\ntap OnClickYes\nwait 3\n", false, "tap OnClick @Sora\n");
		Assert.Equal(2, (int)FriendAbilityInTheRace());
		Assert.Equal(1, Game.RetryCounter);
		Assert.Contains("RetryDialog(Clone)/messageLabel: ", shown);
		shown = Run("tap OnClickNo\nwait 1\ntap OnClickRetire\nwait 5\nshow\n");
		Assert.Contains("scene: HiRaceList", shown);
		Assert.Equal(4, RacePhpSent);     // no retire (m=3) after a sent result
		// the game started again: home sends the player back to the list, with its horse and rows
		shown = Restart("wait 8\nshow\n");
		Assert.Contains("scene: HiRaceList", shown);
		Assert.Contains("HorseDataInfo/HorseName: オルフェーヴル", shown);
		Assert.Contains("oya/copy(Clone)/ReceName: 皐月賞", shown);
		// the list's own retire gives up the run: race.php m=3 is answered
		shown = Run("tap PushTweenStart\ntap OnPush @はい\nwait 3\nshow\n");
		Assert.Equal(5, RacePhpSent);
		Assert.DoesNotContain("通信に失敗", shown);
	}

	// a finger in the debug race reaches RaceInputCatcher (UICamera.fallThrough), as the debug item RaceInput shows
	[Fact]
	public void TouchesInARaceReachItsInputAndATapAtTheCountdownStopsTheStartNeedles()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		Run("gui Debug\ngui Tutorial\ngui Tutorial Complete\ngui DRace\ngui Race Start\n");
		WaitForScene("Race");
		string shown = Run("gui RaceInput\n");
		StartOnTime();
		shown = Run("show\n");
		Assert.Contains("gui label: InputType:TAP Distance:0", shown);
		Assert.Contains("sound se: RC_START_STOP_", shown);     // the start is the player's, before the count ends
		Assert.Contains("InputType:PRESS Distance:0 DistanceOnRelease:0", Run("touch 480 320 1\nshow\n"));
		Assert.Contains("InputType:UP Distance:150 DistanceOnRelease:150", Run("touch 480 200 0 150\nshow\n"));
	}

	[Fact]
	public void ALostRaceRefusedForWantOfHeartsOpensTheRaceShopWhereAStockHeartBoughtRetriesIt()
	{
		PastTheTutorial();
		// a WIN5 race first, through WhipSelect too: its level-up refills the hearts, the next race's does not
		string shown = ListRace("tap NextRaceMenu\nwait 2\ntap NextEvent\nwait 3\ntap PushRidingButton\nwait 3\ntap OnClickPlate @plateArray0\nwait 3\ntap OnClickPlate @plateArray7\nwait 3\ntap PushDecideButton\nwait 5\n");
		Assert.Contains("scene: WhipSelect", shown);
		Assert.Contains("WinFiveScore(Clone)/totalPointLabel: ", shown);
		// all hearts but one spent on the WIN5 list's plates, the history race takes the last
		Run("wait 10\ntap Close\nwait 5\n" + string.Concat(System.Linq.Enumerable.Repeat("tap OnClickPlate @plateArray0\nwait 3\ntap PushBackButton\nwait 3\n", User.Stamina - 1)) + ToTheHistoryList);
		Assert.Equal(1, User.Stamina);
		shown = ListRace();
		Assert.Contains("RetryDialog(Clone)/messageLabel: ハートが足りません。", shown);

		shown = Run("tap OnClickYes\nwait 3\ntap OnPushStamina\nwait 1\ntap OnPush @はい\nwait 3\nshow\n");
		Assert.Contains("RaceShop(Clone)/shop/Possession: ハートストック：1/99個", shown);
		// The welcome gift's 5 coins less the one spent on the stock heart.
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
			// e=j asks for a JSON answer; the session key is the logged-in player's. The form is
			// sent as ASCII, so its values must be ASCII.
			var body = new System.Net.Http.StringContent("e=j&s=" + Game.SessionKey + "&" + form, System.Text.Encoding.ASCII, "application/x-www-form-urlencoded");
			// Blocks on the request and its body. The server's address comes from GAME_SERVER_URL.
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

	// a won race goes on to the roulette while a bonus of the day is left to hit: the first horse wins the races of
	// the title ダービーへの道 (a debug build, not forcing the win)
	static string WonRaceToTheRoulette(string enter = "tap GoRace\nwait 1\ntap OnPush @いいえ\nwait 3\n", string until = null)
	{
		// Starts on time every time, so the first horse's wins need no forcing.
		string race = ListRace(enter, true, until: until);
		WaitForScene("OneDayRoulette");
		return race + Run("wait 10\ntap OnPush @閉じる\nwait 5\ntap OnPushStart\nwait 20\nshow\nwait 10\ntap OnPush @閉じる\nwait 5\nshow\n");
	}

	[Fact]
	public void AWonRaceGoesToTheRouletteWhichSpinsPaysItsBonusAndKeepsTheRanksOnTheServer()
	{
		Engine.DebugBuild = true;
		PastTheTutorial();
		Assert.True(User.IsExistTodaysRoulette());
		// The missions are cleared first so the title list opens, then ダービーへの道's first race is
		// entered.
		string shown = WonRaceToTheRoulette(MissionsCleared + "tap NextRaceMenu\nwait 2\ntap NextTitle\nwait 2\ntap PushSetDataId @ダービーへの道\ntap NextPage\nwait 2\ntap Uma_Box\nwait 2\ntap OnClick @DrawHorseCard/oya/copy(Clone)\nwait 2\ntap GoRace\nwait 1\ntap OnPush @いいえ\nwait 3\n");
		Assert.Contains("roulette.php", log.ToString());
		// After one spin exactly one bonus is valid, and it is of rank 1.
		Bonus hit = Assert.Single(User.RouletteBonusList.GetValidBonus());
		Assert.Equal(1, hit.EffectRank);
		Assert.Contains("GetBonusDialogController(Clone)/contextLabel: ", shown);
		Assert.Contains("scene: TiRaceList", shown);

		// the title's second and last race won: its clear panel, then its plate with the title's name; a second spin:
		// the server answers the ranks it kept, the first hit's among them
		Assert.Contains("Result(Clone)/PlateRoot/PlateText: ダービーへの道", WonRaceToTheRoulette(until: "PlateText: "));
		Assert.DoesNotContain("NullReferenceException", log.ToString());
		int ranks = 0;
		foreach (Bonus b in User.RouletteBonusList.GetBonusList()) ranks += b.EffectRank;
		// After the second spin the ranks the server answered add up to 2.
		Assert.Equal(2, ranks);
	}

	// step 0's クラシック cleared by play (both races won, forced, each through the roulette); then a dream step after the
	// first (DreamUserLevel 1 once missions 1-3 are cleared) starts with no category cleared: the same category's shield
	// opens the step's list (DreamManager row 13, チャレンジレース クラシック) and its first race runs to the result
	[Fact]
	public void ADreamStepAfterTheFirstOpensItsListAndRunsItsRaceToTheResult()
	{
		Engine.DebugBuild = true;
		NewPlayerAtHome();
		// One forced win from the dream list: the race's note closed, the roulette spun and its
		// dialog closed.
		const string wonThroughTheRoulette = "tap NextRace\nwait 1\ntap OnPush @はい\nwait 15\ntap OnPush @閉じる\nwait 5\ntap OnPushStart\nwait 30\ntap OnPush @閉じる\nwait 5\n";
		string cleared = Run(TutorialSkipped + "tap NextRaceMenu\nwait 2\ntap NextDream\nwait 2\ntap OnPush @閉じる\nwait 1\ntap NextScene @クラシック\nwait 2\n"
			+ wonThroughTheRoulette + wonThroughTheRoulette + "tap ClearOrfailOnPush\nwait 5\nshow\ntap OnPush @OK\nwait 2\ntap OnPush @閉じる\nwait 2\n");
		Assert.Contains("LabelContext: 「ルーキーチャレンジ クラシック」をクリアしました！", cleared);
		Assert.True(User.GetDreamClearCategoryFlag(6));
		// Cleared so the assertion check covers only opening the second step's list.
		log.GetStringBuilder().Clear();
		string list = Run(MissionsCleared + "tap NextRaceMenu\nwait 2\ntap NextDream\nwait 2\ntap NextScene @クラシック\nwait 2\nshow\n");
		Assert.DoesNotContain("Assertion failed", log.ToString());
		Assert.Contains("DrRaceList/SubTitle: チャレンジレース クラシック", list);
		Assert.Contains("oya/copy(Clone)/RaceName: 日本ダービー", list);
		Assert.Equal(1, User.DreamRaceStep);
		// After the first category cleared, the list opens at step 1; its first race runs with no
		// forced win.
		string race = ListRace("tap NextRace\nwait 1\ntap OnPush @いいえ\nwait 3\n");
		Assert.Equal(1, Game.GetDataID());		// row 13's first race: DreamSettings 1, 日本ダービー
		Assert.Contains("ResultCardController8/HorseNameLabel: ", race);
		Assert.Contains("PlayerLevelup(Clone)/GetExpLabel: ", race);
		Assert.Equal(2, RacePhpSent);

		// retired to the list; both races won (forced), each through the roulette; back at DreamRace the medal moves
		// onto the shield and its clear dialog shows (before: DreamRace.cs Start Exception, no dialog)
		Run("tap OnPush @閉じる\nwait 1\ntap OnClickNo\nwait 1\ntap OnClickRetire\nwait 5\n" + wonThroughTheRoulette + wonThroughTheRoulette);
		cleared = Run("tap ClearOrfailOnPush\nwait 5\nshow\n");
		Assert.DoesNotContain("Start Exception", log.ToString());
		Assert.Contains("LabelContext: 「チャレンジレース クラシック」をクリアしました！", cleared);
		Run("tap OnPush @OK\nwait 2\ntap OnPush @閉じる\nwait 2\n");
		Assert.True(User.GetDreamClearCategoryFlag(6));
	}
}
