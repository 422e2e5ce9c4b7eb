/*
 * Loads each listed table from the repository's Resources folder and checks sample lookups against
 * its rows. The constructor points resource loading at that folder, which it finds by walking up
 * from this source file. The theory creates each table type from its name and requires Load to
 * succeed on its path. The facts then check the gacha, course, venue, jockey, card, gift and
 * rank-point getters against known values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class TableTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the resource root is set before every one of
	/// them.
	/// </summary>
	public TableTests()
	{
		UseRepoResources();
	}

	/// <summary>Points Resources.Load at the repo's Resources/ folder, found from this source file's folder.</summary>
	internal static void UseRepoResources()
	{
		// Walks up from this file's directory to the first ancestor that holds Resources/Table. If
		// none has one, the root is left as it was.
		for (var d = new FileInfo(SourcePath()).Directory; d != null; d = d.Parent)
		{
			if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Table")))
			{
				Engine.ResourcesRoot = Path.Combine(d.FullName, "Resources");
				break;
			}
		}
	}

	/// <summary>
	/// CallerFilePath makes the compiler supply the caller's source path, here this file's path at
	/// build time, so the search does not depend on the working directory.
	/// </summary>
	static string SourcePath([CallerFilePath] string path = null)
	{
		return path;
	}

	/// <summary>
	/// Each case carries the type's simple name and a resource path. HorseTable appears twice, once
	/// for the Horse file and once for the WIN5Horse file.
	/// </summary>
	public static IEnumerable<object[]> Tables()
	{
		foreach (var t in new (Type, string)[]
		{
			(typeof(AbilityTable), "Table/Download/Ability"), (typeof(AbilityDescriptionTable), "Table/Download/AbilityDescription"),
			(typeof(CardProfileCommentTable), "Table/Download/CardProfileComment"), (typeof(CommonTable), "Table/Download/Common"),
			(typeof(CourseTable), "Table/Download/Course"), (typeof(DreamManagerTable), "Table/Download/DreamManager"),
			(typeof(GatshaFriendDetailTable), "Table/Download/GachaFriendDetail"), (typeof(HistoryManagerTable), "Table/Download/HistoryManager"),
			(typeof(JockeyTable), "Table/Download/Jockey"), (typeof(JockeyTitleTable), "Table/Download/JockeyTitle"),
			(typeof(KeibajyoTable), "Table/Download/Keibajo"), (typeof(OneDayRouletteMessageTable), "Table/Download/OneDayRouletteMessage"),
			(typeof(RoleTable), "Table/Download/Role"), (typeof(SerialInputTable), "Table/Download/SerialInput"),
			(typeof(ShopCardSizeComentTable), "Table/Download/ShopCardSizeComent"), (typeof(ShopHaertStockComentTable), "Table/Download/ShopHaertStockComent"),
			(typeof(ShopItemCommentTable), "Table/Download/ShopItemComment"), (typeof(TeamManagerTable), "Table/Download/TeamManager"),
			(typeof(TeamManagerLimitedTimeTable), "Table/Download/TeamManagerLimitedTime"), (typeof(TitleManagerTable), "Table/Download/TitleManager"),
			(typeof(TitleManagerLimitedTimeTable), "Table/Download/TitleManagerLimitedTime"), (typeof(TutorialStartCardTable), "Table/Download/TutorialStartCard"),
			(typeof(WinFiveCommonTable), "Table/Download/WinFiveCommon"), (typeof(WinFiveMessageTable), "Table/Download/WinFiveMessage"),
			(typeof(WinFiveRankPointTable), "Table/Download/WinFiveRankPoint"), (typeof(WinFiveTrophyRewardTable), "Table/Download/WinFiveTrophyReward"),
			(typeof(CardExtraTable), "Table/Download/CardExtra"), (typeof(BannerTable), "Table/Download/AndroidBanner"),
			(typeof(CardEvolutionTable), "Table/Share/CardEvolution"), (typeof(CardExpTable), "Table/Share/CardExp"),
			(typeof(CardProfileTable), "Table/Share/CardProfile"), (typeof(GatshaEventPriceTable), "Table/Share/GachaEventPrice"),
			(typeof(GatshaPriceTable), "Table/Share/GachaPrice"), (typeof(GiftItemTable), "Table/Share/GiftItem"),
			(typeof(TitleScheduleTable), "Table/Share/TitleSchedule"), (typeof(TeamScheduleTable), "Table/Share/TeamSchedule"),
			(typeof(UserAgreementTable), "Table/Application/AndroidUserAgreement"),
			(typeof(BaseExpTable), "Table/Download/BaseExp"), (typeof(CardBaseFHTable), "Table/Download/CardBaseFH"),
			(typeof(ComGroupATable), "Table/Download/COMGroupA"), (typeof(ComGroupBTable), "Table/Download/COMGroupB"),
			(typeof(ComGroupCTable), "Table/Download/COMGroupC"), (typeof(ComGroupDTable), "Table/Download/COMGroupD"),
			(typeof(ComGroupETable), "Table/Download/COMGroupE"), (typeof(DreamSettingsTable), "Table/Download/DreamSettings"),
			(typeof(HistorySettingsTable), "Table/Download/HistorySettings"), (typeof(TeamSettingsTable), "Table/Download/TeamSettings"),
			(typeof(TitleSettingsTable), "Table/Download/TitleSettings"), (typeof(WinFiveSettingsTable), "Table/Download/WinFiveSettings"),
			(typeof(HorseTable), "Table/Download/Horse"), (typeof(HorseTable), "Table/Download/WIN5Horse"),
			(typeof(RaceTable), "Table/Download/Race"), (typeof(RaceCommentTable), "Table/Download/RaceComment"),
			(typeof(LightingTable), "Table/Download/LightingTR"), (typeof(LightingRGBAmbientTable), "Table/Download/LightingRGBAmbient"),
			(typeof(PlayerLevelTable), "Table/Share/PlayerLevel"), (typeof(OneDayRouletteBonusRankTable), "Table/Share/OneDayRouletteBonusRank"),
			(typeof(OneDayRouletteBonusSelectTable), "Table/Share/OneDayRouletteBonusSelect"), (typeof(OneDayRouletteGroupTable), "Table/Share/OneDayRouletteGroup"),
			(typeof(WinFiveScheduleTable), "Table/Share/WinFiveSchedule"),
		})
		{
			yield return new object[] { t.Item1.Name, t.Item2 };
		}
	}

	[Theory]
	[MemberData(nameof(Tables))]
	public void EachTableLoadsItsShippedRows(string tableName, string path)
	{
		// GetType resolves a full name in BaseTable's assembly. A table type placed in a namespace
		// or in another assembly therefore comes back null, and CreateInstance throws. The true
		// argument allows a non-public parameterless constructor.
		var table = (BaseTable)Activator.CreateInstance(typeof(BaseTable).Assembly.GetType(tableName), true);
		// The table name is the failure message, so it names the file that did not load.
		Assert.True(table.Load(path, true), tableName);
	}

	[Fact]
	public void GachaTablesLoadTheirNormalAndEventFiles()
	{
		// An event-type card list read from the event file must list the normal horse IDs 9 down
		// to 5, in that order.
		var cards = new GatshaCardListTable(GatshaCardListTable.GatshaType.Event);
		Assert.True(cards.Load("Table/Download/GachaEventCardList", true));
		Assert.Equal(new[] { 9, 8, 7, 6, 5 }, cards.GetNormalHorseIDs());
		Assert.True(new GatshaPayDetailTable(GatshaPayDetailTable.GatshaType.Normal).Load("Table/Download/GachaPayDetail", true));
		// A normal-type pay detail table given the event detail file must report failure from
		// Load.
		Assert.False(new GatshaPayDetailTable(GatshaPayDetailTable.GatshaType.Normal).Load("Table/Download/GachaEventDetail", true));

		var price = new GatshaPriceTable();
		price.Load("Table/Share/GachaPrice", true);
		int count, point;
		// The rare price row yields a count of 1 and 5 points.
		price.GetCountAndPoint(GatshaPriceTable.Kind.Rare, out count, out point, true);
		Assert.Equal((1, 5), (count, point));
	}

	[Fact]
	public void CourseAndVenueGettersAnswerFromTheShippedRows()
	{
		CourseTable.ResetInstance();
		Assert.Equal(2400, CourseTable.GET_CD_DIST(1));
		Assert.Equal(2000, CourseData.GetDist(0));
		Assert.True(CourseData.IsDirtCourse(2));
		Assert.False(CourseData.isStraight(0));
		Assert.Equal(1, CourseData.GetCourseTrackId(0));
		// Assert.Equal on floats compares exactly, so the parsed slope must round to the same
		// float as 0.022f.
		Assert.Equal(0.022f, CourseData.GetMaxSlope(0));
		Assert.Equal(1.0f, CourseData.GetMaxCurve(99));		// no such course: straight

		// The venue name is looked up by the track ID that course 0 reports, which is 1, so this
		// ties the course and venue tables together.
		Assert.Equal("中山", KeibajyoTable.GetInstance().GetString(CourseData.GetCourseTrackId(0), KeibajyoTable.ValueStrKey.KeibajoName));
		Assert.Equal("横川", JockeyTable.GetInstance().GetString(1, JockeyTable.ValueStrKey.InGameJockeyName));
	}

	[Fact]
	public void CardAndItemGettersAnswerFromTheShippedRows()
	{
		var profile = new CardProfileTable();
		profile.Load("Table/Share/CardProfile", true);
		// Card 17 is both the card whose usefulness is the extra constant and the card with an
		// extra rate of 0.5 below.
		Assert.Equal(CardProfileTable.Usefulness_Extra, profile.GetInt(17, CardProfileTable.ValueIntKey.Usefulness));
		Assert.Equal(3, profile.GetInt(1, CardProfileTable.ValueIntKey.Rarity));

		var extra = new CardExtraTable();
		extra.Load("Table/Download/CardExtra", true);
		Assert.Equal(0.5f, extra.GetRate(17));
		Assert.Equal(0f, extra.GetRate(0));

		var gift = new GiftItemTable();
		gift.Load("Table/Share/GiftItem", true);
		Assert.Equal("ようこそプレゼント", gift.GetTitle(66));
		Assert.Equal(-1, gift.GetItemTypeID(99));

		var rank = new WinFiveRankPointTable();
		rank.Load("Table/Download/WinFiveRankPoint", true);
		Assert.Equal(100, rank.GetPoint(0));
		Assert.Equal(0, rank.GetPoint(5));
	}
}
