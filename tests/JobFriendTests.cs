using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Friends between two players on one server stand-in: each plays through the host from Title (own save
// folder), and FriendConnector's public calls go out as that player.
public class JobFriendTests : HostTest
{
	static GameInfo Game { get { return CommonObject.Instance.GameInformation; } }
	static UserInfo User { get { return CommonObject.Instance.TargetUserInfo; } }

	// The player whose save data is in that folder comes to the home screen: a new one (tutorial skipped) when a name is given.
	string Play(string folder, string newName = null)
	{
		// Everything of the previous player is dropped before the save folder changes, so one
		// process can play both players in turn.
		Engine.Reset();
		// The folder is set before Boot, so the title reads this player's save data.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(saveDir, folder));
		ConnectorBase.ResetBaseURL();
		Host.Program.Boot("Title");
		// A new player agrees, names itself and skips the tutorial; a saved player only taps
		// start.
		Run(newName != null ? "tap OnAgree\ntap OnDecideName\ntap OnSubmitName " + newName + "\ntap OnDecideName\n" + TutorialSkipped : "tap OnTapStart\n");
		WaitUntil(() => Application.loadedLevelName == "HomeScreen");
		Host.Program.Wait(3);
		// The invite code is the id that other players search for and send requests to.
		return User.InviteCode;
	}

	// the first friend's data over the friend screen
	const string OpenFriendData = "tap NextFriend\nwait 2\ntap OnClick @FriendListBar\ntap FriendData\nwait 1\nshow\n";

	// One FriendConnector call as the player: its result and list once the answer is in.
	static int Send(Action<FriendConnector, FriendConnector.Notify> send, out List<FriendUserData> list)
	{
		// -100 means no answer yet. The results checked here are 0, 1 and 2, so the wait ends on
		// the first answer.
		int result = -100;
		List<FriendUserData> got = null;
		send(new FriendConnector(), (r, l) => { result = r; got = l; });
		WaitUntil(() => result != -100);
		list = got;
		return result;
	}

	static int Send(Action<FriendConnector, FriendConnector.Notify> send)
	{
		List<FriendUserData> list;
		return Send(send, out list);
	}

	// The friend list, the pending (sent) and the unapproved (received) requests, by id.
	static List<string>[] Catalog()
	{
		// Stays null until the answer comes, which WaitUntil waits for.
		List<string>[] lists = null;
		new FriendConnector().SendFriendCatalogStart(Game, (r, friends, pending, unapproved) =>
			lists = new[] { friends.ConvertAll(f => f.FriendId), pending.ConvertAll(f => f.FriendId), unapproved.ConvertAll(f => f.FriendId) });
		WaitUntil(() => lists != null);
		return lists;
	}

	[Fact]
	public void TwoPlayersBecomeFriendsOnTheFriendScreenThroughFriendConnectorThenWhipAndPart()
	{
		// Bob is made first so he exists when Alice searches. Alice is made last so the calls
		// below go out as her.
		string bob = Play("b", "Bob");
		string alice = Play("a", "Alice");

		// A finds B by id and by name and asks (and takes it back once); an unknown id is refused
		List<FriendUserData> found;
		Assert.Equal(0, Send((c, n) => c.SendFriendIdSearchStart(Game, bob, n), out found));
		Assert.Equal(bob, Assert.Single(found).FriendId);
		// B is found under "Player" and his invite code, the name the friend screens show, not the
		// name typed in.
		Assert.Equal(0, Send((c, n) => c.SendFriendNameSearchStart(Game, "Player" + bob, n), out found));
		Assert.Equal(bob, Assert.Single(found).FriendId);
		// An unknown id answers 2 to a search but 1 to a request.
		Assert.Equal(2, Send((c, n) => c.SendFriendIdSearchStart(Game, "000000", n)));
		Assert.Equal(0, Send((c, n) => c.SendFriendRequestStart(Game, bob, n)));
		Assert.Equal(0, Send((c, n) => c.SendFriendRequestCancelStart(Game, bob, n)));
		// Asked again after the cancel, so exactly one request is pending.
		Assert.Equal(0, Send((c, n) => c.SendFriendRequestStart(Game, bob, n)));
		Assert.Equal(1, Send((c, n) => c.SendFriendRequestStart(Game, "000000", n)));

		// A's friend screen: A's own info, the three tabs, B in the pending tab
		string shown = Run("tap NextFriend\nwait 2\ntap PendingButton\nshow\n");
		Assert.Contains("Friend/InfoPanel/UserNameLabel: Alice", shown);
		Assert.Contains("Friend/FriendListLabel: フレンドリスト", shown);
		Assert.Contains("Friend/PendingLabel: 申請中(1)", shown);
		Assert.Contains("Friend/UnapprovedLabel: 未承認(0)", shown);
		Assert.Contains("Friend/PendingList/PendingListBar/UserNameLabel: Player" + bob, shown);

		// B sees A in the unapproved tab and approves; B's friend list then holds A
		Play("b");
		Assert.Contains("Friend/UnapprovedList/UnapprovedListBar/UserNameLabel: Player" + alice, Run("tap NextFriend\nwait 2\ntap UnapprovedButton\nshow\n"));
		Assert.Equal(0, Send((c, n) => c.SendFriendRequestApprovalStart(Game, alice, "1", n)));
		Assert.Equal(new[] { alice }, Catalog()[0]);

		// A's friend list shows B; A opens B's data over the friend screen and B's best horses (friend.php m=seven):
		// the start horses in their categories, the other rows empty
		Play("a");
		shown = Run(OpenFriendData);
		Assert.Contains("Friend/FriendList/FriendListBar/UserNameLabel: Player" + bob, shown);
		Assert.Contains("Friend, MainMove, FriendData", shown);
		Assert.Contains("FriendData/friendData/UserNameLabel: Player" + bob, shown);
		// From the start, row 6 holds ディープインパクト and row 0 is empty; the later checks watch these
		// rows.
		Assert.Contains("friendHorseList/horseBarArray6/HorseName: ディープインパクト", shown);
		Assert.DoesNotContain("horseBarArray0/HorseName", shown);
		// the empty 申請中 tab shows no row, the friend list's row hidden with its list
		Assert.DoesNotContain("ListBar/UserNameLabel", Run("tap backScene\nwait 1\ntap PendingButton\nshow\n"));
		// the request was answered: cancelling it is refused; no friend points for more friend slots
		Assert.Equal(2, Send((c, n) => c.SendFriendRequestCancelStart(Game, bob, n)));
		// Extending is refused with 2, and the limit stays at 20.
		Assert.Equal(2, Send((c, n) => c.SendFriendExtend(Game, User, n)));
		Assert.Equal(20, User.FriendMax);

		// B chooses オルフェーヴル for クラシック by hand on MyBestHorse: the server has it from B's next start
		Play("b");
		Run("tap nextPictorialBook\nwait 2\ntap GoHorseList @Classic\nwait 2\ntap OnClick @copy(Clone)\nwait 2\n");
		// B plays again, since the server has the choice only from his next start.
		Play("b");
		Play("a");
		Assert.Contains("friendHorseList/horseBarArray6/HorseName: オルフェーヴル", Run(OpenFriendData));
		// B strengthens ディープインパクト with オルフェーヴル: its two categories (classic, distance) are empty for A too
		Play("b");
		Run("tap NextHorseBox\nwait 2\ntap OnClick @copy(Clone)#2\nwait 1\ntap DrawNextDialod\ntap OnPush @強化\nwait 1\n");
		Run("tap MaterialSelection\nwait 1\ntap OnClick @copy(Clone)#1\ntap NextPage\nwait 1\ntap Strengtheningl\ntap OnPush @はい\nwait 8\n");
		Play("a");
		shown = Run(OpenFriendData);
		Assert.DoesNotContain("horseBarArray6/HorseName", shown);
		Assert.DoesNotContain("horseBarArray3/HorseName", shown);
		Assert.Contains("friendHorseList/horseBarArray4/HorseName: ナリタブライアン", shown);

		// A whips B (once a day) and deletes B; a whip to a player who is no friend is refused
		int sendNo = User.SendNo;
		// A whip counts SendNo up by one. A second whip the same day answers 2, and a whip after
		// the delete answers 1.
		Assert.Equal(0, Send((c, n) => c.SendFriendWhipStart(Game, User, bob, n)));
		Assert.Equal(sendNo + 1, User.SendNo);
		Assert.Equal(2, Send((c, n) => c.SendFriendWhipStart(Game, User, bob, n)));
		Assert.Equal(new[] { bob }, Catalog()[0]);
		Assert.Equal(0, Send((c, n) => c.SendFriendDeleteStart(Game, bob, n)));
		Assert.Empty(Catalog()[0]);
		Assert.Equal(1, Send((c, n) => c.SendFriendWhipStart(Game, User, bob, n)));
	}
}
