using System;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

// The WinFive weekly event as a new player runs it through the host, with the server stand-in that the
// host starts itself: the week's five races, a horse of the first race chosen and entered, its result
// recorded by the server and shown in the week's record; and the week after its races have closed.
public class JobWinFiveTests : HostTest
{
	static GameInfo Game { get { return CommonObject.Instance.GameInformation; } }
	static WinFiveRecord Record { get { return CommonObject.Instance.TargetUserInfo.Record; } }

	static void WaitForScene(string scene) { HostTest.WaitForScene(scene, 2f); }

	// a request to the server stand-in with this player's session (race.php as the race sends it, _control.php)
	static void Post(string php, string query)
	{
		// The Instance check comes first so Game is never read without a CommonObject; with no
		// player or no key yet the session is sent empty.
		string session = CommonObject.Instance == null || Game.SessionKey == null ? "" : Game.SessionKey;
		using (var client = new HttpClient())
		{
			// The session travels in the form field s here, not as a PHPSESSID cookie as in
			// GameServerFixture.Post.
			var form = new StringContent("e=m&s=" + session + "&" + query, Encoding.ASCII, "application/x-www-form-urlencoded");
			// Blocking on Result keeps the posts in order; a non-success status fails the test
			// instead of letting a lost result pass unseen.
			client.PostAsync(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + php, form).Result.EnsureSuccessStatusCode();
		}
	}

	/// <summary>
	/// Registers a new player and walks from the home screen to the event scene. With skipTutorial
	/// false the tutorial stays unfinished, which the last test needs for its forced win.
	/// </summary>
	static void NewPlayerAtTheEvent(bool skipTutorial = true)
	{
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
		// the tutorial skipped: いいえ asks to skip, はい skips
		if (skipTutorial) Run("tap OnPush @次へ\nwait 1\ntap OnPush @次へ\nwait 1\ntap OnPush @いいえ\nwait 1\ntap OnPush @はい\nwait 3\ntap OnPush @閉じる\nwait 1\n");
		// Checks the tutorial state right away, so a skip that did not take fails here rather than
		// in a later scene.
		Assert.Equal(skipTutorial, TutorialController.CheckTutorialComplete());
		Run("tap NextRaceMenu\n");
		WaitForScene("RaceMenu");
		Run("tap NextEvent\nwait 2\n");
		WaitForScene("EventRace");
	}

	[Fact]
	public void PlayerEntersTheFirstRaceWithAHorseOfItsFieldAndTheWeekRecordsTheResult()
	{
		Host.Program.Boot("Title");
		NewPlayerAtTheEvent();
		Assert.True(Record.IsServiceWithIn());

		string shown = Run("tap PushRidingButton\nwait 2\nshow\n");
		WaitForScene("EvRaceList");
		Assert.Contains("plateArray0/raceName: 日本ダービー", shown);
		Assert.Contains("plateArray4/raceName: フェブラリーステークス", shown);

		Run("tap OnClickPlate @plateArray0\n");
		WaitForScene("EvHorseList");
		// One heart is already spent by tapping the plate (see
		// WithoutHeartsAPlateOffersTheHeartShop).
		Assert.Equal(9, CommonObject.Instance.TargetUserInfo.Stamina);
		Assert.Contains("plateArray2/horseName: ミドリノヤイバ", Run("show\n"));

		shown = Run("tap OnClickPlate @plateArray2\nwait 2\nshow\n");
		WaitForScene("EvHorseConfirmation");
		Assert.Contains("horseNameLabel: ミドリノヤイバ", Run("show\n"));
		// Plate 2 holds horse ID 2, which runs as number 3. Number 3 is what race.php gets as u,
		// and index 2 is where the record keeps it.
		Assert.Equal((3, 2), (Game.GetSelectUmaban(), Game.GetSelectHorseID()));

		Run("tap PushDecideButton\n");
		WaitForScene("Candidacy");
		Assert.True(Game.IsWinFiveRace());

		// the race start and its result as WinFiveRaceConnector sends them: horse 3 came first for 120 points
		RaceConnector.CreateInstance().SendRaceStart(CommonObject.Instance.TargetUserInfo, Game);
		Host.Program.Wait(2f);
		Assert.True(RaceConnector.GetInstance().bConnectComplete);
		Assert.Equal(6, WinFiveRaceConnector.userPopularity);   // five horses of the field have lower odds than 12.5
		// u=3 is the horse's number and p=120 its points. The week record files them under
		// horseRecords[2], the horse ID.
		Post("race.php", "m=2&j=0&n=0&u=3&p=120&r=0&racemode=4");

		// after the race the list, then back to the event, which asks winfive.php for the week
		Game.SetWinFiveConnection(true);
		SceneChanger.ChangeScene(Game.GetRaceSceneName());
		WaitForScene("EvRaceList");
		Run("wait 2\ntap PushBackButton\n");
		WaitForScene("EventRace");
		WinFiveRecord.WeekRecord.RaceRecord first = Record.weekRecord.raceRecords[0];
		Assert.Equal((120, 1, 1), (first.horseRecords[2].Point, first.horseRecords[2].BestRank, first.WinNumber));
		// With one race ridden, the week's totals equal that race: 120 points over 1 race.
		Assert.Equal((120, 1), (Record.weekRecord.Point, Record.weekRecord.RaceNumber));
		Assert.Equal(2, first.GetTrophyType());   // silver from 100 points (WinFiveCommon)
		Assert.Equal(80, first.NextTrophyPoint);   // gold at 200
		shown = Run("tap OnClickTabWeek\nshow\n");
		Assert.Contains("weekController/pointLabel: 120P", shown);
		shown = Run("tap OnClickTabMonth\nshow\n");
		Assert.Contains("monthArray0/headerLabel: " + Game.BaseTime.ServerNow.Year + "年" + Game.BaseTime.ServerNow.Month + "月", shown);
		Assert.Contains("monthArray0/pointLabel: 120P", shown);
		Assert.Contains("monthArray0/rankLabel: 1位", shown);
	}

	[Fact]
	public void AfterTheWeeksRacesHaveClosedTheEventSaysSo()
	{
		Host.Program.Boot("Title");
		// This must come before NewPlayerAtTheEvent, so that the first winfive.php answer the
		// event asks for already sees the week closed.
		Post("_control.php", "now=20991231120000");   // the week's races closed at 2099/12/30 23:00
		NewPlayerAtTheEvent();
		// the record opens on the week tab, whose race rows winfive.php's answer hides out of the week
		WaitUntil(() => !Run("show\n").Contains("infomationArray0/"));
		Assert.False(Record.IsServiceWithIn());
		string shown = Run("tap PushRidingButton\nwait 2\nshow\n");
		// The riding button does not leave the event once the week is over.
		Assert.Equal("EventRace", Application.loadedLevelName);
		Assert.Contains("WIN5レースは終了しました。", shown);
		Assert.Contains("weekController/headerLabel: ", shown);
	}

	[Fact]
	public void ARaceScoresEachHorsesBestPointsAndTheMonthCountsEveryRide()
	{
		Host.Program.Boot("Title");
		NewPlayerAtTheEvent();
		// the first race ridden three times: horse 3 for 30 then 90 points, horse 5 for 50
		foreach (var ride in new[] { (3, 2, 30), (3, 0, 90), (5, 3, 50) })
		{
			Post("race.php", "m=1&n=0&u=" + ride.Item1 + "&c=-1&racemode=4");
			Post("race.php", "m=2&n=0&u=" + ride.Item1 + "&j=" + ride.Item2 + "&p=" + ride.Item3 + "&racemode=4");
		}
		DataAccesser got = null;
		WinFiveResultConnector.CreateInstance().SendRequestResult(a => got = a);
		// Bounded to 300 steps so a silent server ends in a failed assert, not a hang.
		for (int i = 0; i < 300 && got == null; i++) Host.Program.Wait(Engine.StepSeconds);
		// There is one slot per horse ID. Horse number 3 (slot 2) keeps its best of 30 and 90,
		// which is 90, not 120; number 5 (slot 4) keeps 50.
		Assert.Equal("0.0.90.0.50.0.0.0", got.GetString("r1p", ""));
		Assert.Equal("1", got.GetString("r1g", "").Split('.')[2]);
		Assert.Equal("0.3.5", got.GetString("r1", ""));
		// The race's points are the sum of each horse's best, 90 + 50 = 140, not the sum of all
		// rides (170). All 3 rides are still counted.
		Assert.EndsWith(".3.1.140.2", got.GetString("d1_1r", ""));   // 3 rides, 1 win, 140 points: silver
		Assert.Equal(140, got.GetInt("d1", 0));
		Assert.Equal("0", got.GetString("r2p", "").Split('.')[0]);
		DateTime now = Game.BaseTime.ServerNow;
		// The month repeats the race's counts: 3 rides, 1 win, 140 points.
		Assert.StartsWith("3.1.140.1.0.1.0.0", got.GetString("m" + now.Month, ""));
		// The year key is the last two digits of the server's year.
		Assert.True(got.GetString("y14", "").Length > 0 && got.GetString("y" + (now.Year % 100), "").StartsWith("3.1.140."));
	}

	[Fact]
	public void WithoutHeartsAPlateOffersTheHeartShop()
	{
		Host.Program.Boot("Title");
		NewPlayerAtTheEvent();
		Run("tap PushRidingButton\n");
		WaitForScene("EvRaceList");
		// each plate tapped takes a heart, kept when the player backs out of the horse list
		string shown = Run(string.Concat(System.Linq.Enumerable.Repeat("tap OnClickPlate @plateArray0\nwait 3\ntap PushBackButton\nwait 3\n", CommonObject.Instance.TargetUserInfo.Stamina))
			+ "tap OnClickPlate @plateArray0\nwait 2\nshow\ntap OnClickYes\nwait 3\nshow\n");
		Assert.Contains("RaceBuyConfirmationDialog(Clone)/Message: ハートが足りません。ショップで購入しますか？", shown);
		Assert.Contains("purchaseObjectPrefab(Clone)/Possession: ハートストック：0/99個", shown);
		// the shop's back closes it into the list, which asks again
		shown = Run("tap OnPushBackButtom\nwait 2\nshow\n");
		Assert.DoesNotContain("purchaseObjectPrefab(Clone)/", shown);
		Assert.Contains("RaceBuyConfirmationDialog(Clone)/Message: ハートが足りません。ショップで購入しますか？", shown);
	}

	[Fact]
	public void TheScoreAfterARaceCountsItsPointsAndMarksANewBestForTheHorse()
	{
		Host.Program.Boot("Title");
		NewPlayerAtTheEvent();
		// a WIN5 race of the first race on horse 3 just ended: 100 rank points and 20 technique points
		Game.SetWinFiveRace(true);
		Game.Racenum = 0;
		Game.SetSelectUmaban(3);
		CommonObject.Instance.TargetUserInfo.SetRankPoint(100);
		CommonObject.Instance.TargetUserInfo.SetTechniquePoint(20);
		WinFiveScore score = GameObjectUtility.InstantiateWithComponent<WinFiveScore>("Prefab/WinFive/WinFiveScore");
		Host.Program.Wait(6f);
		// No earlier score for this horse gives 0 as current. The total is 100 rank + 20 technique
		// = 120.
		Assert.Equal(("0", "20", "100", "120"), (score.currentPointLabel.text, score.techniquePointLabel.text, score.rankPointLabel.text, score.totalPointLabel.text));
		// 120 beats the horse's empty record, so the new-best marker shows.
		Assert.True(score.updateRecordSprite.activeSelf);
	}

	[Fact]
	public void TheEnteredHorseRunsTheRaceToItsScoreAndTheWeekRecordsIt()
	{
		// the first WIN5 race of a player still in the tutorial goes from the entry table straight to the race
		Host.Program.Boot("Title");
		NewPlayerAtTheEvent(false);
		Run("tap PushRidingButton\n");
		WaitForScene("EvRaceList");
		Run("tap OnClickPlate @plateArray0\n");
		WaitForScene("EvHorseList");
		// Plate 7's horse is read back later as horseRecords[7].
		Run("tap OnClickPlate @plateArray7\n");
		WaitForScene("EvHorseConfirmation");
		Run("tap PushDecideButton\n");
		WaitForScene("Candidacy");
		// the race title's tutorial dialog (これから走るレースです。) closed first
		string shown = Run("tap SetProcessRace\n") + Play(60, null, "InRaceUI(Clone)/horseName") + Play(200, null, "WinFiveScore(Clone)/totalPointLabel") + Run("wait 3\nshow\n");
		Assert.Contains("InRaceUI(Clone)/horseName: ハルカゼライン", shown);
		UserInfo user = CommonObject.Instance.TargetUserInfo;
		// The points vary with the race, so they are read back from the player rather than fixed.
		int points = user.RankPoint + user.TechniquePoint;
		Assert.Contains("WinFiveScore(Clone)/totalPointLabel: " + points, shown);

		Run("tap Close\n");
		WaitForScene("EvRaceList");
		Run("tap PushBackButton\n");
		WaitForScene("EventRace");
		WinFiveRecord.WeekRecord.RaceRecord first = Record.weekRecord.raceRecords[0];
		// the tutorial's race counts as a win (RaceConnector.SendRaceForceVictory)
		Assert.Equal((1, 1, 1, points), (first.RaceNumber, first.WinNumber, first.horseRecords[7].BestRank, first.horseRecords[7].Point));
	}
}
