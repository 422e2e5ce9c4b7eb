/*
 * Each test starts a connector request whose callback writes into a local value, then pumps frames
 * through FramesUntil until that value changes. The assertions therefore run only after the answer
 * has been parsed. Results are read from the callback's arguments and from what the connector
 * stored on Common's user and game information. Most tests call GetSessionKey first; the download
 * and notice tests do not. Being in the GameServer collection keeps xUnit from running these tests
 * in parallel with the other classes of that collection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The first-commit connector families against the server stand-in, each through the real WWWObject;
// each test checks what the receiver stored.
[Collection("GameServer")]
public class NetworkConnectorTests : NetworkTestBase
{
	/// <summary>
	/// The fixture comes from xUnit through the GameServer collection and is passed unchanged to
	/// NetworkTestBase.
	/// </summary>
	public NetworkConnectorTests(GameServerFixture server) : base(server) { }

	[Fact]
	public void DownloadSceneFetchesTheAssetTableAndItsBundles()
	{
		// Stays null until the download callback hands over the name of the scene to load next,
		// which is what FramesUntil waits on.
		string next = null;
		var download = new GameObject("Download").AddComponent<AssetDownloadController>();
		download.StartDownload(scene => next = scene, false);
		FramesUntil(() => next != null);
		Assert.Equal("HomeScreen", next);
		// The log kept by the base class must record the end of all downloads, not just the
		// callback firing.
		Assert.Contains("endalldownload", log.ToString());
		Assert.True(Caching.spaceOccupied > 0);      // the table bundle the asset table lists
	}

	[Fact]
	public void PresentCountIsStoredInTheUserInfo()
	{
		GetSessionKey();
		// -100 marks "no answer yet"; FramesUntil stops as soon as the callback overwrites it with
		// the connector's result code.
		int result = -100;
		new ItemBoxConnector().SendItemBoxRecordNum(Common.GameInformation, r => result = r);
		FramesUntil(() => result != -100);
		Assert.Equal(0, result);
		Assert.Equal(2, Common.TargetUserInfo.ItemBoxUpdateNum);   // the two welcome gifts
	}

	[Fact]
	public void GatshaStatusNamesTheGroupsAndTickets()
	{
		GetSessionKey();
		// Remains null until the callback delivers the parsed status.
		GatshaConnector.GatshaStatus status = null;
		new GatshaConnector().SendGatshaStatus(s => status = s);
		FramesUntil(() => status != null);
		Assert.Equal(1, status.friendGroupID);
		Assert.Equal(1, status.payGroupID);
		Assert.False(status.existEventGatsha);
		Assert.Equal(0, status.premiumGatshaTicket);
	}

	[Fact]
	public void ShopCatalogListsTheCoinPacks()
	{
		GetSessionKey();
		string[] products = null;
		int[] counts = null, prices = null;
		// Only the product ids, counts and prices are kept; products turning non-null signals the
		// reply. Index 1 is the second catalog entry.
		new ShopConnector().SendShopStart(Common.TargetUserInfo, Common.GameInformation, (r, monthly, p, c, pr, coment) => { products = p; counts = c; prices = pr; });
		FramesUntil(() => products != null);
		Assert.Equal("jp.co.welvaren.id2.gallop_racer.gr_coin_05", products[1]);
		Assert.Equal(5, counts[1]);
		Assert.Equal(500, prices[1]);
	}

	[Fact]
	public void NoticeDateIsKeptAsTheCheckedDate()
	{
		int result = -100;
		// Sent without a session key, with the JUMP common check flag.
		new NoticeConnector().SendNoticeDate(r => result = r, ConnectorBase.CommonCheckFlag.JUMP);
		FramesUntil(() => result != -100);
		Assert.Equal(0, result);
		// The connector must have set the title's checked date to a time within the last day.
		Assert.True(Title.NoticePageCheckDateTime > DateTime.Now.AddDays(-1));
	}

	[Fact]
	public void OneDayRouletteAnswerIsReadIntoTheReceiveInformation()
	{
		GetSessionKey();
		// A nullable bool lets FramesUntil tell "no callback yet" apart from a callback that
		// reported failure.
		bool? success = null;
		OneDayRouletteConnector.OneDayRouletteReceiveInformation got = null;
		new OneDayRouletteConnector().SendRoulette(0, false, (ok, info) => { success = ok; got = info; });
		FramesUntil(() => success != null);
		Assert.True(success.Value);
		// BanMen must be one of 4, 6, 8 or 10.
		Assert.Contains(got.BanMen, new[] { 4, 6, 8, 10 });
	}

	[Fact]
	public void RaceStartReservesTheCardTheServerDrops()
	{
		GetSessionKey();
		GameInfo game = Common.GameInformation;
		// An entry card is added before the start request, so the reply has a card to set
		// DropCardId against.
		game.EntryHorseCard.Add(game.InitCardData(3));
		RaceConnector race = RaceConnector.CreateInstance();
		race.SendRaceStart(Common.TargetUserInfo, game);
		FramesUntil(() => race.bConnectComplete);
		Assert.True(game.DropCardId > 0);
	}

	[Fact]
	public void RecoveryOfAnUnknownPlayerIsRefused()
	{
		GetSessionKey();
		string result = null;
		new RecoveryConnector().SendRecovery(r => result = r);
		FramesUntil(() => result != null);
		// "1" is the result the connector hands back when the recovery is refused.
		Assert.Equal("1", result);
	}

	[Fact]
	public void DataTakeOverKeyIsStoredAsTheOutputPassword()
	{
		GetSessionKey();
		bool done = false;
		new DataTakeOverConnector().SendDataTakeOver(() => done = true);
		FramesUntil(() => done);
		// Only checks that some key was stored, not its value.
		Assert.False(string.IsNullOrEmpty(Common.TargetUserInfo.OutputPassword));
	}
}
