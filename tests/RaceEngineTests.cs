/*
 * The constructor builds a fresh Engine and GameInfo for every test. StartRace then sets up a
 * race, and RunUntil steps it by alternating Engine.Frame and RACESYSTEM.Process until a condition
 * holds. The engine's parts are read through their singletons, such as CHorseMove, CPace,
 * CDisturbance and COdds. Some tests write private fields by reflection or place horses directly,
 * so they can set up a case without running the race to it. Dispose destroys any system still
 * running, resets Engine and deletes the temporary save folder, so no state carries over into the
 * next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The race engine (RACESYSTEM → CRaceMain and its C* classes) run without the screens:
// a whole race, and the pace, blocking and odds rules that it rests on.
[Collection("Engine")]
public class RaceEngineTests : IDisposable
{
	/// <summary>
	/// Course length in metres for every race here; the pace judge distance is derived from it.
	/// </summary>
	const int Distance = 1600;
	/// <summary>
	/// Per-test temporary folder used as the persistent data path; the Guid in its name keeps tests
	/// from sharing saves.
	/// </summary>
	readonly string saveDir;
	/// <summary>
	/// The race under test, kept so that Dispose can destroy it when a test fails before finishing.
	/// </summary>
	RACESYSTEM system;

	public RaceEngineTests()
	{
		// Engine is global, so it is reset before anything else is created.
		Engine.Reset();
		// Resources sits next to the tests folder: two directory levels up from this source file,
		// then Resources.
		Engine.ResourcesRoot = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(SourceFile())), "Resources");
		Engine.Log = TextWriter.Null;
		saveDir = Path.Combine(Path.GetTempPath(), "race-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(saveDir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		// CommonObject must exist, and one frame is run before CommonObject.Instance is read.
		new GameObject("CommonObject").AddComponent<CommonObject>();
		Engine.Frame();
		GameInfo info = CommonObject.Instance.GameInformation;
		// Tables are loaded and the game is set up as a title race on race 0 before any RACESYSTEM
		// is built.
		info.LoadBinary();
		info.SetSceneCheck((int)GameInfo.SCENE_CHECK.TITLE_RACE);
		info.SetRaceID(0);
		info.SetRaceIDFromDebugRace();
	}

	public void Dispose()
	{
		// A test may fail mid-race; this destroys the system it left behind.
		if (system != null) system.OnDestroy();
		Engine.Reset();
		// The variable is unset before the folder it names is deleted.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		Directory.Delete(saveDir, true);
	}

	/// <summary>
	/// The compiler fills in this file's path, which lets Resources be located without a fixed
	/// path.
	/// </summary>
	static string SourceFile([CallerFilePath] string path = null) { return path; }

	// A horse's race free handicap, as the server would have computed it.
	static FreeHandy Handicap(int raceFH)
	{
		// FreeHandy is created without running a constructor; only raceFH is set, through its
		// property by reflection, and every other field keeps its default.
		var fh = (FreeHandy)RuntimeHelpers.GetUninitializedObject(typeof(FreeHandy));
		typeof(FreeHandy).GetProperty("raceFH").SetValue(fh, raceFH);
		return fh;
	}

	// Sets up a race of `horses` computer horses (horse 0 holds the player's slot) and opens the gates.
	RACESYSTEM StartRace(int horses, int seed, params HorseTable.ABI[] abilityOfHorse)
	{
		// Seeds the engine's random source with the seed cast to char, so the same seed gives the
		// same race.
		Define.RandomInit((char)seed);
		var data = new CSendToBelnelin.RaceInitData();
		data.ID = 0;
		data.stRaceInfo.usDistance = Distance;
		for (int i = 0; i < data.stEntryPlayer.Length; i++)
		{
			CRaceInitData.RacePlayerData p = data.stEntryPlayer[i];
			// Slots at or above horses are left empty (NONE); each filled slot is a computer horse
			// whose gate and horse ID equal its index.
			if (i >= horses) { p.eEntryAttribute = RaceEnum.EntryAttribute.NONE; continue; }
			p.eEntryAttribute = RaceEnum.EntryAttribute.COM;
			p.iGateNo = i;
			p.umaID = i;
			// The optional abilities go into the first ability slot of the horses in order, one
			// per horse.
			if (i < abilityOfHorse.Length) p.eAbiIndex[0] = (int)abilityOfHorse[i];
			// Even horses lean to the front (head 99) and odd ones to following (precede 99).
			// Speed rises by 5 per index, tenacity falls by 5 and the handicap rises by 300; horse
			// 2, for example, has speed 60, tenacity 70 and handicap 6600.
			bool front = i % 2 == 0;
			p.stHorseAttribute = new HorseAttribute(new HorseAttribute.InitData {
				freeHandy = Handicap(6000 + i * 300), name = "horse" + i, sex = 0,
				speed = 50 + i * 5, tenacity = 80 - i * 5, dash = 60, accel = 60, power = 60, fight = 50, harmony = 50,
				patience = 50, stability = 50, toughness = 50,
				head = front ? 99 : 20, precede = front ? 40 : 99, behind = 10, tail = 0,
				turf = 99, dirt = 50, minDist = 1000, bestDist = 1600, maxDist = 2400 });
		}
		system = new RACESYSTEM();
		system.SetRaceInitData(data);
		// Init runs in the TITLE state; the start counter is then zeroed and the state switched to
		// RACE, so the first Process call runs race frames.
		system.SetCurrentState(Define.RaceState.TITLE);
		system.Init();
		system.GetStartData().iCount = 0;
		system.SetCurrentState(Define.RaceState.RACE);
		return system;
	}

	// Runs frames until the predicate holds (or the race is over); false if it never did.
	bool RunUntil(Func<bool> done, int maxFrames = 60 * 300)
	{
		// Checks first, then steps one Engine frame and one Process; the default bound is 60 * 300
		// = 18000 frames.
		for (int f = 0; f < maxFrames; f++)
		{
			if (done()) return true;
			Engine.Frame();
			system.Process(0f);
		}
		// A last check after the final frame, so a condition met on that frame still counts.
		return done();
	}

	/// <summary>
	/// Race states are ordered, so any state at or after FINISHED counts as finished.
	/// </summary>
	bool Finished() { return Define.RaceState.FINISHED <= system.GetCurrentState(); }

	(int[] rank, float[] time) RunWholeRace(int horses, int seed)
	{
		StartRace(horses, seed);
		Assert.True(RunUntil(Finished), "the race never finished");
		// Rank and goal time are read per horse from the engine singletons before OnDestroy tears
		// them down; system is then nulled so Dispose does not destroy it a second time.
		CRsRaceInitData init = CRsRaceInitData.Instance();
		var result = (Enumerable.Range(0, horses).Select(init.GetResultRank).ToArray(),
			Enumerable.Range(0, horses).Select(h => CProcessUnit.Instance().GetGoalTime(h)).ToArray());
		system.OnDestroy();
		system = null;
		return result;
	}

	[Fact]
	public void AWholeRaceRunsToAFinishOrderByCrossingTimeAndRepeatsWithTheSameSeed()
	{
		var first = RunWholeRace(8, 7);

		Assert.All(first.time, t => Assert.True(0f < t, "a horse never crossed the line"));
		// Ranks must be a permutation of 0 to 7. Sorting horses by rank must also give
		// non-decreasing crossing times: ranks {2, 0, 1, …} put horse 1 first, then horse 2, then
		// horse 0.
		Assert.Equal(Enumerable.Range(0, 8), first.rank.OrderBy(r => r));
		int[] byRank = Enumerable.Range(0, 8).OrderBy(h => first.rank[h]).ToArray();
		for (int r = 1; r < byRank.Length; r++)
		{
			Assert.True(first.time[byRank[r - 1]] <= first.time[byRank[r]], "rank " + r + " crossed before rank " + (r - 1));
		}

		// StartRace reseeds the random source, so a second run with seed 7 must match the first
		// exactly in ranks and times.
		var again = RunWholeRace(8, 7);
		Assert.Equal(first.rank, again.rank);
		Assert.Equal(first.time, again.time);
	}

	[Fact]
	public void PaceIsJudgedWhenTheLeaderPasses600mAndEachHorseWhenItDoes()
	{
		StartRace(6, 3);
		CPace pace = CPace.Instance();
		CHorseMove move = CHorseMove.Instance();
		// Before the race starts, the judge distance is the course length less JUDGE_END_DIST.
		Assert.Equal(Distance - CPace.JUDGE_END_DIST, pace.GetJudgeDist());

		// Stops on the frame where the leader first reaches JUDGE_END_DIST. At that point the
		// race's pace details are already set, while the per-horse judgment and GetPace still read
		// NON until the next Process.
		Assert.True(RunUntil(() => CPace.JUDGE_END_DIST <= Enumerable.Range(0, 6).Max(move.GetDist)));
		Assert.Equal(CPace.PaceDetails.NON, pace.GetPaceDetails());
		Assert.Equal(RaceEnum.PACE.NON, pace.GetPace());
		Assert.NotEqual(CPace.PaceDetails.NON, pace.GetRacePaceDetails());

		// One more Process judges the leader, and its details become the race's pace.
		system.Process(0f);
		int leader = Enumerable.Range(0, 6).OrderByDescending(move.GetDist).First();
		CPace.PaceDetails race = pace.GetPaceDetails();
		Assert.Equal(pace.GetPaceDetails(leader), race);
		Assert.Equal(race, pace.GetRacePaceDetails());
		Assert.InRange(race, CPace.PaceDetails.SSLOW, CPace.PaceDetails.SHIGH);
		// Maps the fine details to the coarse pace: up to SLOW gives SLOW, up to MHIGH gives
		// NORMAL, anything above gives HIGH.
		RaceEnum.PACE coarse = race <= CPace.PaceDetails.SLOW ? RaceEnum.PACE.SLOW
			: race <= CPace.PaceDetails.MHIGH ? RaceEnum.PACE.NORMAL : RaceEnum.PACE.HIGH;
		Assert.Equal(coarse, pace.GetPace());

		// Once every horse has passed the point, one more Process gives each horse its own
		// judgment, while the race pace stays the leader's.
		Assert.True(RunUntil(() => Enumerable.Range(0, 6).All(h => CPace.JUDGE_END_DIST < move.GetDist(h))));
		system.Process(0f);
		Assert.All(Enumerable.Range(0, 6), h => Assert.NotEqual(CPace.PaceDetails.NON, pace.GetPaceDetails(h)));
		Assert.Equal(race, pace.GetPaceDetails());
	}

	[Fact]
	public void PaceAbilitiesFireOnlyOnTheirPaceOnceItIsJudged()
	{
		CommonObject.Instance.GameInformation.Racenum = 1;	// past the tutorial race
		// Horse 0 gets HIGH_MARU and horse 1 gets SLOW_MARU.
		StartRace(6, 5, HorseTable.ABI.HIGH_MARU, HorseTable.ABI.SLOW_MARU);
		CAbility ability = CAbility.Instance();
		// An ability counts as fired if it is going now or has already gone.
		Func<int, HorseTable.ABI, bool> fired = (h, id) => ability.isAbiGo(h, id) || ability.isGone(h, id);

		// At 300 m no pace has been judged yet, so neither ability may have fired.
		Assert.True(RunUntil(() => 300f < CHorseMove.Instance().GetDist(0)));
		Assert.Equal(RaceEnum.PACE.NON, CPace.Instance().GetPace());
		Assert.False(fired(0, HorseTable.ABI.HIGH_MARU));
		Assert.False(fired(1, HorseTable.ABI.SLOW_MARU));

		// the pace is judged high
		typeof(CPace).GetField("m_eRacePace", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(CPace.Instance(), CPace.PaceDetails.HIGH);
		// Setting the private race pace to HIGH skips running to the judge point; one Process must
		// then fire only the HIGH ability.
		system.Process(0f);
		Assert.True(fired(0, HorseTable.ABI.HIGH_MARU));
		Assert.False(fired(1, HorseTable.ABI.SLOW_MARU));
	}

	[Fact]
	public void StaminaDrainsAsAHorseRunsAndAnEmptyHorseFallsBack()
	{
		StartRace(4, 2);
		CHorseTegotae stamina = CHorseTegotae.Instance();
		CHorseMove move = CHorseMove.Instance();
		int full = stamina.GetTegotae(1);
		Assert.True(RunUntil(() => 400f < move.GetDist(1)));
		Assert.True(stamina.GetTegotae(1) < full);
		// An empty distance of -1 means horse 1 has not yet run out of Tegotae.
		Assert.Equal(-1f, stamina.GetEmptyDist(1));

		// With Tegotae forced to 0 at about 400 m, the recorded empty distance must fall between
		// 400 and 700 m. Over that span horse 3 must also gain more than 5 m on horse 1.
		stamina.SetTegotae(1, 0);
		float gap = move.GetDist(3) - move.GetDist(1);
		Assert.True(RunUntil(() => 700f < move.GetDist(3)));
		Assert.InRange(stamina.GetEmptyDist(1), 400f, 700f);
		Assert.Equal(0, stamina.GetTegotae(1));
		Assert.True(gap + 5f < move.GetDist(3) - move.GetDist(1), "the empty horse kept up");
	}

	[Fact]
	public void JockeysWhipOnlyInTheLastSpurtAndEachWhipIsCounted()
	{
		StartRace(6, 4);
		CHorseCondition condition = CHorseCondition.Instance();
		CHorseMove move = CHorseMove.Instance();
		// Whips at the start are excluded, so any count before 800 m would have come from the race
		// itself.
		Func<int> whips = () => Enumerable.Range(0, 6).Sum(condition.GetWhipCntExcStart);

		// Waits until even the last horse is past 800 m.
		Assert.True(RunUntil(() => 800f < Enumerable.Range(0, 6).Min(move.GetDist)));
		Assert.Equal(0, whips());
		Assert.True(RunUntil(Finished));
		Assert.True(0 < whips(), "nobody whipped in the straight");
	}

	static void SetRunSpeed(int horse, float speed)
	{
		// m_fRunSpd is private; the array obtained by reflection is written directly, so the
		// engine reads the new speed.
		var run = (float[])typeof(CHorseSpeed).GetField("m_fRunSpd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CHorseSpeed.Instance());
		run[horse] = speed;
	}

	/// <summary>
	/// Sets a horse's distance and X_far directly, without running frames.
	/// </summary>
	void Place(int horse, float dist, float x)
	{
		CHorseMove.Instance().SetDist(horse, dist);
		CHorseMove.Instance().SetX_far(horse, x);
	}

	[Fact]
	public void ASlowerHorseWithinALengthInTheSameLaneBlocksTheOneBehind()
	{
		StartRace(3, 1);
		CDisturbance disturbance = CDisturbance.Instance();
		Place(0, 100f, 2f);
		Place(1, 101f, 2.1f);
		Place(2, 130f, 5f);
		SetRunSpeed(0, 6000f);
		SetRunSpeed(1, 5800f);
		SetRunSpeed(2, 5000f);
		// Horse 1 is 1 m ahead, 0.1 to the side and slower (5800 against 6000), so it blocks horse
		// 0. isSlowdownDisturb returns the blocker's index; horse 2, 30 m ahead, is out of reach.
		Assert.Equal(1, disturbance.isSlowdownDisturb(0));

		SetRunSpeed(1, 6100f);		// pulling away
		// -1 means no horse blocks.
		Assert.Equal(-1, disturbance.isSlowdownDisturb(0));
		SetRunSpeed(1, 5800f);
		Place(1, 103f, 2.1f);		// more than a length ahead
		Assert.Equal(-1, disturbance.isSlowdownDisturb(0));
		Place(1, 101f, 3f);			// another lane
		Assert.Equal(-1, disturbance.isSlowdownDisturb(0));
	}

	[Fact]
	public void MovingSidewaysIntoTheLaneOfAHorseAlongsideIsStoppedAndToldToThePlayer()
	{
		StartRace(3, 1);
		CDisturbance disturbance = CDisturbance.Instance();
		Place(0, 100f, 2f);
		Place(1, 100.5f, 2.5f);
		Place(2, 120f, 1f);

		Assert.True(disturbance.isLR_MoveDisturb(0, 0.1f, 1f));			// into horse 1's lane
		Assert.True(disturbance.isMoveStop(CDisturbance.MOVE_STOP_DIR.RIGHT));	// left-handed course: outward is right
		Assert.False(disturbance.isMoveStop(CDisturbance.MOVE_STOP_DIR.LEFT));
		Assert.False(disturbance.isLR_MoveDisturb(0, -0.1f, -1f));		// away from it
		Place(1, 95f, 2.5f);												// five metres behind: room to move over
		Assert.False(disturbance.isLR_MoveDisturb(0, 0.1f, 1f));

		// One MainOnFrame clears the stop flag that the last check set.
		disturbance.MainOnFrame();
		Assert.False(disturbance.isMoveStop(CDisturbance.MOVE_STOP_DIR.RIGHT));
	}

	[Fact]
	public void OddsAndPopularityFollowTheHandicapUntilTheServersOrderIsSet()
	{
		StartRace(5, 1);
		// Handicaps 6000, 6100, … 6400 replace those from StartRace before the odds are built.
		for (int h = 0; h < 5; h++) CRsRaceInitData.Instance().getHorseAtt(h).freeHandy.SetRaceFH(6000 + h * 100);
		COdds odds = COdds.Instance();
		// Init, then InitPopularity, derive odds and popularity from these handicaps.
		odds.Init();
		odds.InitPopularity();
		// horse 4 has the highest handicap, horse 0 the lowest
		Assert.Equal(new[] { 4, 3, 2, 1, 0 }, Enumerable.Range(0, 5).Select(odds.GetPopularity));
		float[] win = Enumerable.Range(0, 5).Select(odds.GetOddsWin).ToArray();
		Assert.True(win[4] < win[3] && win[3] < win[0]);
		Assert.True(win[4] < odds.GetOddsExacta(4, 3));
		Assert.True(odds.GetOddsExacta(4, 3) < odds.GetOddsTrifecta(4, 3, 2));
		Assert.True(odds.GetOddsQuinella(4, 3) <= odds.GetOddsExacta(4, 3));
		Assert.True(odds.GetOddsShow(0, 4, 3, 2) <= win[4]);
		// Popularity is 0-based; its text adds one.
		Assert.Equal("1番人気", COdds.GetPopularityText(0));

		// Once the popularity order is set explicitly, the odds follow it: horse 0 takes the win
		// odds the top horse had, and horse 4 those of the last.
		odds.SetPopularity(new[] { 0, 1, 2, 3, 4 });
		Assert.Equal(0, odds.GetPopularity(0));
		Assert.Equal(win[4], odds.GetOddsWin(0));
		Assert.Equal(win[0], odds.GetOddsWin(4));
	}
}
