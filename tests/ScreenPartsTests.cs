using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Screen parts that carry a rule of the screens: confirmation dialogs, the card-get window, the
// friend bar's last login and the trophy performance.
public class ScreenPartsTests : IDisposable
{
	public ScreenPartsTests()
	{
		Engine.Reset();
		// Each prefab is an empty object named after the last path segment, carrying only the
		// component its screen needs. The lookup of "GetCardWindow(Clone)" relies on that name.
		Engine.PrefabLoader = path =>
		{
			var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			if (path == "Prefab/GameUI/Dialog/RaceUseConfirmationDialog") prefab.AddComponent<RaceUseConfirmationDialog>();
			if (path == "Prefab/GameUI/Dialog/GetCardWindow")
			{
				var window = prefab.AddComponent<GetCardWindowController>();
				var count = new GameObject("Count");
				count.transform.parent = prefab.transform;
				// The window writes its "n/total" count into this label.
				window.CountLabel = count.AddComponent<UILabel>();
			}
			if (path == "Prefab/WinFive/TrophyPerformance") prefab.AddComponent<TrophyPerformanceController>();
			return prefab;
		};
	}

	/// <summary>
	/// Clears the prefab loader and the objects made here, so they do not reach other tests.
	/// </summary>
	public void Dispose() { Engine.Reset(); }

	// Wired as the race lists wire it: each button closes the dialog, and the close reports that button.
	[Fact]
	public void ConfirmationDialogReportsTheButtonThatClosedIt()
	{
		var dialog = GameObjectUtility.InstantiateWithComponent<RaceUseConfirmationDialog>("Prefab/GameUI/Dialog/RaceUseConfirmationDialog");
		var closed = new List<RaceUseConfirmationDialog.ButtonID>();
		int opened = 0;
		dialog.onClickYesButtonDelegate += () => dialog.Show(false);
		dialog.onClickNoButtonDelegate += () => dialog.Show(false);
		dialog.onFinishOpenDialogDelegate += () => opened++;
		dialog.onFinishCloseDialogDelegate += id => closed.Add(id);
		// The dialog comes up inactive and opens only through Show(true).
		Assert.False(dialog.gameObject.activeSelf);

		dialog.Show(true);
		Assert.True(dialog.gameObject.activeSelf);
		dialog.OnClickYes();
		dialog.OnClickYes();	// closed: no second press
		dialog.Show(true);
		dialog.OnClickNo();
		dialog.Show(true);
		dialog.Show(false);	// closed from outside (heart effect): counts as No
		dialog.Show(false);	// already closed: nothing

		// One open for each Show(true) that found the dialog closed.
		Assert.Equal(3, opened);
		Assert.Equal(new[] { RaceUseConfirmationDialog.ButtonID.Yes, RaceUseConfirmationDialog.ButtonID.No, RaceUseConfirmationDialog.ButtonID.No }, closed);
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void CardWindowShowsEachCardThenClosesOnce()
	{
		int closed = 0;
		GetCardWindowController.OpenGetCardWindow(new List<UserHorseCard>(), () => closed++);
		Assert.Equal(1, closed);	// nothing to show: the result flow goes on at once

		GetCardWindowController.OpenGetCardWindow(new List<UserHorseCard> { new UserHorseCard(), new UserHorseCard() }, () => closed++);
		var window = GameObject.Find("GetCardWindow(Clone)").GetComponent<GetCardWindowController>();
		Assert.Equal("1/2", window.CountLabel.text);
		window.OnClickNext();
		Assert.Equal("2/2", window.CountLabel.text);
		Assert.Equal(1, closed);
		// The press after the last card closes the window; the press after that must not report a
		// second close.
		window.OnClickNext();
		window.OnClickNext();
		// Destruction takes effect only at the end of the frame.
		Engine.Frame();
		Assert.Equal(2, closed);
		// Unity's == is true for a destroyed object, but Assert.Null would still see the live
		// reference.
		Assert.True(window == null);
	}

	static FriendUserData FriendLastLogin(string lastLogin)
	{
		var friend = new FriendUserData();
		friend.Deserialize(new DictionaryAccesser(new Dictionary<string, object> { { "LastLogin", lastLogin } }));
		return friend;
	}

	// The friend list passes the server time and when it was fetched: the bar counts from the server's now.
	[Fact]
	public void FriendBarShowsLastLoginAsTimeSinceOnTheServerClock()
	{
		var bar = new GameObject("bar").AddComponent<FriendDataBar>();
		bar.LastLoginLabel = new GameObject("last").AddComponent<UILabel>();
		DateTime server = new DateTime(2026, 1, 10, 12, 0, 0);
		// The bar's now is the server time plus the hour since the fetch, 13:00. So 12:50 shows 10
		// minutes, 10:30 shows 2 hours, and the 8th at 12:30 shows 2 days: units are truncated.
		DateTime fetched = DateTime.Now.AddHours(-1);

		bar.SetFriendUserData(FriendLastLogin("2026/01/08 12:30:00"), Friend.FRIEND_SCENE.FRIEND_MAIN, server, fetched);
		Assert.Equal("2日前", bar.LastLoginLabel.text);
		bar.SetFriendUserData(FriendLastLogin("2026/01/10 10:30:00"), Friend.FRIEND_SCENE.FRIEND_MAIN, server, fetched);
		Assert.Equal("2時間前", bar.LastLoginLabel.text);
		bar.SetFriendUserData(FriendLastLogin("2026/01/10 12:50:00"), Friend.FRIEND_SCENE.FRIEND_MAIN, server, fetched);
		Assert.Equal("10分前", bar.LastLoginLabel.text);
		// Text that does not parse as a date is shown as it is.
		bar.SetFriendUserData(FriendLastLogin("unknown"), Friend.FRIEND_SCENE.FRIEND_MAIN, server, fetched);
		Assert.Equal("unknown", bar.LastLoginLabel.text);
	}

	// EventRace forgets the performance once GetInstance is null, after the close callback ran.
	[Fact]
	public void TrophyPerformanceCallsBackAndGoesAwayWhenClosed()
	{
		int closed = 0;
		var performance = TrophyPerformanceController.CreateInstance(TrophyPerformanceController.TrophyPerformanceType.GOLD);
		performance.SetCallback(() => closed++);
		Assert.Same(performance, TrophyPerformanceController.GetInstance());

		performance.OnClickClose();
		// The controller is destroyed at frame end; GetInstance returns null only after that.
		Engine.Frame();
		Assert.Equal(1, closed);
		Assert.Null(TrophyPerformanceController.GetInstance());
	}
}
