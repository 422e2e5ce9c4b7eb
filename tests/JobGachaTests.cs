using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

// The present box, the gacha and the shop as a new player runs them through the host, with the server
// stand-in that the host starts itself.
public class JobGachaTests : HostTest
{
	/// <summary>
	/// Reads CommonObject.Instance on every access, so it always gives the player of the current
	/// boot.
	/// </summary>
	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }

	static void WaitForScene(string scene) { HostTest.WaitForScene(scene, 1f); }

	static void NewPlayerAtHome()
	{
		Host.Program.Boot("Title");
		Run("tap OnAgree\ntap OnDecideName\ntap OnSubmitName Alice\ntap OnDecideName\n");
		WaitForScene("HomeScreen");
	}

	// the welcome presents taken: 5 coins and 100 friend points
	static void NewPlayerWithPresents()
	{
		NewPlayerAtHome();
		Run("tap NextItemBox\nwait 2\ntap ItemAllReceive\nwait 2\ntap OnPush @閉じる\nwait 2\ntap BackButtom\n");
		WaitForScene("HomeScreen");
	}

	// the server stand-in's test switches, for this player's session
	static void Control(string query)
	{
		// The form starts with this session's key and appends the query as given, with no URL
		// encoding, so pass ASCII pairs such as "monthly=4900". Result blocks until the answer is
		// in, and EnsureSuccessStatusCode throws on a non-success status, which fails the test at
		// once.
		using (var client = new HttpClient())
		{
			var form = new StringContent("s=" + CommonObject.Instance.GameInformation.SessionKey + "&" + query, Encoding.ASCII, "application/x-www-form-urlencoded");
			client.PostAsync(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "_control.php", form).Result.EnsureSuccessStatusCode();
		}
	}

	[Fact]
	public void PresentBoxGivesOneGiftThenTheRestThenSaysAllAreTaken()
	{
		NewPlayerAtHome();
		string shown = Run("tap NextItemBox\nwait 2\nshow\n");
		Assert.Contains("NameLabel: GRコイン5枚", shown);
		Assert.Contains("NameLabel: フレンドポイント100PT", shown);

		// Taking only the coin gift gives 5 coins and leaves friend points at 0, so a single
		// receive takes one gift.
		Run("tap ItemReceive @GRコイン5枚\nwait 2\n");
		Assert.Equal((5, 0), (User.GRCoin, User.FriendPoint));

		// Receive-all then takes just the one gift still left, which is why the dialog counts 1件
		// and friend points reach 100.
		shown = Run("tap OnPush @閉じる\nwait 1\ntap ItemAllReceive\nwait 2\nshow\n");
		Assert.Contains("1件\n受け取りました。", shown);
		Assert.Equal((5, 100), (User.GRCoin, User.FriendPoint));

		// A third receive finds nothing: the box lists no NameLabel and the totals stay at 5 and
		// 100.
		shown = Run("tap OnPush @閉じる\nwait 2\ntap ItemAllReceive\nwait 1\nshow\n");
		Assert.Contains("全て受け取り済みです。", shown);
		Assert.DoesNotContain("NameLabel:", shown);
		Assert.Equal((5, 100), (User.GRCoin, User.FriendPoint));
	}

	[Fact]
	public void GachaDrawsPlayTheProductionPutTheCardsInTheBoxAndShortOfCoinsLeadToTheShop()
	{
		NewPlayerWithPresents();
		Run("tap NextGatsha\n");
		WaitForScene("Gatsha");

		// The friend-point draw comes first; from the totals checked below, it costs 10 points
		// (100 to 90) and the GR draw 5 coins (5 to 0).
		Run("tap ActionFriendGatshaOne\ntap OnPush @はい\n");
		WaitForScene("GatshaProduction");
		Assert.Contains("PageLabel: 1 / 1", Run("wait 2\ntap OnTap\nwait 2\nshow\n"));
		Run("tap OnTap\n");
		WaitForScene("Gatsha");
		Run("tap ActionGRGatshaOne\ntap OnPush @はい\n");
		WaitForScene("GatshaProduction");
		Assert.Equal(GatshaProduction.RareType.RareBlue, GatshaProduction.GachaRareType);
		Run("wait 2\ntap OnTap\nwait 2\ntap OnTap\n");
		WaitForScene("Gatsha");

		Assert.Null(GameObject.Find("GatshaProduction"));
		Assert.Equal(5, User.CardList.Count);   // the three start horses and the two drawn
		// Skip(3) passes over the start horses. The range 3 to 19 is looser than the card list in
		// the comment, so it also admits 11, 12 and 16.
		Assert.All(User.CardList.Skip(3), card => Assert.InRange(card.CardID, 3, 19));   // GachaCardList: cards 3-10, 13-15, 17-19
		Assert.Equal((0, 90), (User.GRCoin, User.FriendPoint));

		// With 0 coins the GR draw opens the shortage dialog, whose ショップ button leads to the Shop
		// scene without a card being added.
		Assert.Contains("GRコインが\n足りません。", Run("tap ActionGRGatshaOne\nshow\n"));
		Run("tap OnPush @ショップ\n");
		WaitForScene("Shop");
		Assert.Equal(5, User.CardList.Count);
	}

	[Fact]
	public void ShopSellsAHeartAndCardSlotsRefusesThemWithoutCoinsAndTheStoreDoesNotPay()
	{
		NewPlayerWithPresents();
		Run("tap NextShop\n");
		WaitForScene("Shop");

		// A heart costs one coin here: coins go from 5 to 4 and Item_Stamina to 1.
		Run("tap OnPushStaminaToggle\nwait 2\ntap PurchaseButtom\ntap OnPush @はい\nwait 2\ntap OnPush @閉じる\n");
		Assert.Equal((1, 4), (User.Item_Stamina, User.GRCoin));

		string buySlots = "tap PurchaseButtom\ntap OnPush @はい\nwait 2\ntap OnPush @閉じる\n";
		// Two slot purchases spend the remaining 4 coins, 2 each, and raise CardListSize to 40.
		Run("tap OnPushBackButtom\nwait 2\ntap OnPushCardSizeToggle\nwait 2\n" + buySlots + buySlots);
		Assert.Equal((40, 0), (User.CardListSize, User.GRCoin));
		Assert.Contains("GRコインが足りません。", Run("tap PurchaseButtom\nshow\n"));
		Assert.Equal(40, User.CardListSize);

		string shown = Run("tap OnPush @閉じる\ntap OnPushBackButtom\nwait 2\ntap OnPushCoin\nwait 2\nshow\n");
		Assert.Contains("CoinNum: 50枚", shown);
		Assert.Contains("Money: ￥5000", shown);
		// The coin pack purchase fails, and the coin count stays 0.
		Assert.Contains("購入することができませんでした。", Run("tap OnPush5Coin\ntap OnPush @はい\nwait 2\nshow\n"));
		Assert.Equal(0, User.GRCoin);
	}

	[Fact]
	public void ABirthdayUnderTheAgeLimitStopsACoinPurchaseOverTheMonthsLimit()
	{
		NewPlayerAtHome();
		Control("monthly=4900");
		Run("tap NextShop\n");
		WaitForScene("Shop");

		Run("tap OnPushCoin\nwait 2\ntap OnPush5Coin\nwait 1\n");
		// A birthday of April 1 twelve years back: the player is 12 from April 1 of this year and
		// 11 before it.
		int year = DateTime.Now.Year - 12;
		string shown = Run("tap OnSubmit " + year + " @inputYear\ntap OnSubmit 4 @inputMonth\ntap OnSubmit 1 @inputDay\ntap OnPushSetBirthdayDialog\nshow\n");
		Assert.Contains("あなたの生年月日は\n" + year + "年4月1日", shown);
		shown = Run("tap OnPush @はい\nwait 1\nshow\n");
		// The birthday is stored as year/month/day with no zero padding, for example "2013/4/1".
		Assert.Equal(year + "/4/1", User.Birthday);
		// The birthday dialog stays active and no purchase confirmation follows, so the purchase
		// stops at the birthday check.
		Assert.True(Engine.AllObjects.First(go => go.name == "SetBirthdayObj").activeSelf);
		Assert.DoesNotContain("GRコイン購入確認", shown);
	}
}

// The server's rules that the gacha and the present box rest on, through the game's connectors.
[Collection("GameServer")]
public class GachaServerRuleTests : NetworkTestBase
{
	public GachaServerRuleTests(GameServerFixture server) : base(server) { }

	/// <summary>
	/// cards stays null until the connector calls back. An empty list means the server refused the
	/// draw.
	/// </summary>
	List<int> Draw(Action<GatshaConnector.Notify> send)
	{
		List<int> cards = null;
		send(list => cards = list);
		FramesUntil(() => cards != null);
		return cards;
	}

	[Fact]
	public void ADrawCostsTheGachaPriceWhateverTheClientSaysAndAFullBoxKeepsTheCoins()
	{
		GetSessionKey();
		string session = Common.GameInformation.SessionKey;
		server.Control("coin=7&csize=0", session);
		Assert.Empty(Draw(n => new GatshaConnector().SendRareGatsha(n, 0, 1)));      // the box is full

		server.Control("csize=30", session);
		List<int> cards = Draw(n => new GatshaConnector().SendRareGatsha(n, 0, 1));   // 5 of the 7 coins
		Assert.Contains(Assert.Single(cards), new[] { 3, 4, 5, 6, 7, 8, 9, 10, 13, 14, 15, 17, 18, 19 });   // GachaCardList's NormalHorse
		Assert.Empty(Draw(n => new GatshaConnector().SendRareGatsha(n, 0, 1)));      // 2 coins are not enough
	}

	[Fact]
	public void TakingAllPresentsOnAFullCardBoxAnswers2AndKeepsThem()
	{
		GetSessionKey();
		// -100 marks "no answer yet"; any real result replaces it.
		int result = -100;
		new ItemBoxConnector().SendItemPresentStart(Common.GameInformation, 0, 30, r => result = r);   // a card gift
		FramesUntil(() => result != -100);
		// csize=0 is set after the card gift is in the box, so receive-all meets a full card box.
		server.Control("csize=0", Common.GameInformation.SessionKey);

		int taken = -100;
		new ItemBoxConnector().SendItemBoxReceiveAll(Common.GameInformation, (r, n) => taken = r);
		FramesUntil(() => taken != -100);
		Assert.Equal(2, taken);
		result = -100;
		// The box count is read again after the refusal; 3 is the count once the gifts are kept
		// rather than taken.
		new ItemBoxConnector().SendItemBoxRecordNum(Common.GameInformation, r => result = r);
		FramesUntil(() => result != -100);
		Assert.Equal(3, Common.TargetUserInfo.ItemBoxUpdateNum);
	}
}
