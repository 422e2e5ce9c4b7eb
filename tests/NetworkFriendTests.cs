/*
 * One chain of three requests: a recommended-player search, a friend request to the second player
 * found, then the catalog. Each is waited on with FramesUntil before the next starts, because each
 * uses the previous result. Afterwards the friend list is still empty and the request appears only
 * among those sent.
 */
using System.Collections.Generic;
using Xunit;

[Collection("GameServer")]
public class NetworkFriendTests : NetworkTestBase
{
	public NetworkFriendTests(GameServerFixture server) : base(server) { }

	[Fact]
	public void FriendRequestToARecommendedPlayerWaitsForTheirApproval()
	{
		GetSessionKey();
		GameInfo game = Common.GameInformation;
		List<FriendUserData> found = null;
		new FriendConnector().SendFriendRecommendSearchStart(game, (r, list) => found = list);
		FramesUntil(() => found != null);
		Assert.Equal(new[] { "Aoi", "Ren", "Sora" }, found.ConvertAll(f => f.UserName).GetRange(0, 3).ToArray());

		int sent = -100;
		// found[1] is the second recommended player, Ren; -100 marks that no answer has arrived
		// yet.
		new FriendConnector().SendFriendRequestStart(game, found[1].FriendId, (r, list) => sent = r);
		FramesUntil(() => sent != -100);
		Assert.Equal(0, sent);

		List<FriendUserData> friends = null, pending = null;
		new FriendConnector().SendFriendCatalogStart(game, (r, users, sentList, waiting) => { friends = users; pending = sentList; });
		FramesUntil(() => friends != null);
		Assert.Empty(friends);
		Assert.Equal("Ren", Assert.Single(pending).UserName);
	}
}
