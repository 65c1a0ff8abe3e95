/*
 * Drives the menus, level briefing, leaderboard, options and win window through scripted taps to
 * test the social features. These are Facebook login with friends and achievements, Play Games
 * sign-in with scores and achievements, sharing a won level, and hiding all of it from under-age
 * players. Each test runs a script in a HostSession and asserts on the printed scene text. Extra
 * arguments such as --facebook, --playgames and --age set up the session, and "none" makes the
 * login fail. The constants are the scene paths that the scripts tap and show.
 */
using System;
using Xunit;

public class SocialTests
{
	const string Menu = "MiddleCenterAnchor/MainMenuScreen";
	const string Popup = "MiddleCenterAnchor/FacebookLoginPopup";
	const string Options = "MiddleCenterAnchor/OptionsMenuScreen";
	const string Dialogs = "MiddleCenterAnchor/PlayServices";
	const string Board = "MiddleCenterAnchor/Leaderboard";

	[Fact]
	public void FacebookLoginShowsTheFriendAnEarlierRunStoredSendsAchievementsLogsOutAndBackIn()
	{
		HostSession ann = new HostSession();
		// The first session only logs in with the given account, so that the second session, on
		// the same prefs file, starts with that login stored.
		ann.Run("wait 8\ntap " + Popup + "/btnConnect\nwait 2\n", "--facebook", "2000:Ann");

		// The brief is closed while its friends still load; opened again, it loads them afresh.
		string output = new HostSession(ann.PrefsFile).Run("wait 8\n"
			+ "tap " + Popup + "/btnConnect\nwait 2\n"
			+ "tap " + Menu + "/MenuBar/btnStart\nwait 0.2\ntap MiddleCenterAnchor/LevelBriefingScreen/btnClose\nwait 1\n"
			+ "tap " + Menu + "/MenuBar/btnStart\nwait 3\n"
			+ "show MiddleCenterAnchor/LevelBriefingScreen/FriendsPanel\n"
			+ "console BigSpender\n"
			+ "tap MiddleCenterAnchor/LevelBriefingScreen/btnClose\nwait 1\n"
			+ "tap " + Menu + "/btnOptions\nwait 1\ntap " + Options + "/btnFacebook\n"
			+ "tap " + Options + "/btnOK\nwait 1\n"
			+ "tap " + Menu + "/btnLeaderboards\nwait 1\nshow " + Board + "\n"
			+ "tap " + Board + "/NoConnection/btnLogin\nwait 2\ntap " + Board + "/btnClose\nwait 1\n"
			+ "tap " + Menu + "/btnLeaderboards\nwait 1\nshow " + Board + "\n");
		// Exactly one friend is listed for the level, with its picture and a second line of 1; no
		// Friend2 row may exist.
		string brief = Levels.After(output, "show MiddleCenterAnchor/LevelBriefingScreen/FriendsPanel");
		Assert.Contains("FriendsPanel/txtStatus text=\"FRIENDS ON THIS LEVEL\"", brief);
		Assert.Contains("FriendsPanel/Users/Friend1/Picture texture=\"picture of Ann\"", brief);
		Assert.Contains("FriendsPanel/Users/Friend1/txtName text=\"Ann\n1\"", brief);
		Assert.DoesNotContain("Friend2", brief);
		// BigSpender, run while logged in, earns the achievement, and it is posted to Facebook.
		Assert.Contains("Facebook: Local Player gained the achievement http://www.game-site.example/achievements/ACHIEVEMENT_ROLLING_IN_THE_DOUGH.html", output);
		// After the options screen logs out, the first leaderboard view offers a login button and
		// lists no friends.
		string board = Levels.After(output, "show " + Board);
		Assert.Contains("Leaderboard/NoConnection/btnLogin", board);
		Assert.DoesNotContain("Friend1", board);
		// Logged in again, the reopened leaderboard shows the friend and no connection notice.
		string relogged = output.Substring(output.LastIndexOf("> show " + Board, StringComparison.Ordinal));
		Assert.Contains("Leaderboard/Friends/Users/Friend1/Picture texture=\"picture of Ann\"", relogged);
		Assert.DoesNotContain("NoConnection", relogged);
	}

	[Fact]
	public void PlayGamesSignInSubmitsTheScoreAndEarnedAchievementsShowsThemAndSignsOut()
	{
		// BigSpender runs before sign-in, so the earned achievement must be submitted once
		// btnConnect succeeds, as the first assertion checks.
		string output = new HostSession().Run("wait 8\n"
			+ "tap " + Popup + "/btnClose\nwait 1\n"
			+ "console BigSpender\n"
			+ "tap " + Menu + "/MenuBar/btnSignIn\nwait 1\n"
			+ "tap " + Dialogs + "/PlayServicesDialog/btnConnect\nwait 1\n"
			+ "tap " + Menu + "/MenuBar/btnLeaderBoard\nwait 1\n"
			+ "tap " + Dialogs + "/LeaderAchievementsDialog/btnLeaderboards\n"
			+ "tap " + Menu + "/MenuBar/btnLeaderBoard\nwait 1\n"
			+ "tap " + Dialogs + "/LeaderAchievementsDialog/btnAchievements\n"
			+ "tap " + Menu + "/btnOptions\nwait 1\ntap " + Options + "/btnGPGS\n"
			+ "tap " + Options + "/btnOK\nwait 1\nshow " + Menu + "/MenuBar\n");
		// Searching only after the connect tap proves the unlock comes from signing in.
		Assert.Contains("Play Games: achievement unlocked: GPGS_ACHIEVEMENT_ROLLING_IN_THE_DOUGH", Levels.After(output, "tap " + Dialogs + "/PlayServicesDialog/btnConnect"));
		Assert.Contains("Play Games: leaderboard YOUR_LEADERBOARD_ID (AllTime): Local Player 1", output);
		Assert.Contains("Play Games: achievements of Local Player: GPGS_ACHIEVEMENT_ROLLING_IN_THE_DOUGH", output);
		// After sign-out from the options screen, the bar offers sign-in again and drops the
		// leaderboard button.
		string bar = Levels.After(output, "show " + Menu + "/MenuBar");
		Assert.Contains("MenuBar/btnSignIn", bar);
		Assert.DoesNotContain("MenuBar/btnLeaderBoard", bar);
	}

	[Fact]
	public void DecliningThePromptClosesItAndAFailedSignInSaysSo()
	{
		// Closing the login popup must deactivate it, so the later show fails with "no active
		// object". With --playgames none the connect attempt fails and shows the failure text.
		string output = new HostSession().Run("wait 8\n"
			+ "tap " + Popup + "/btnClose\nwait 1\nshow " + Popup + "\n"
			+ "tap " + Menu + "/MenuBar/btnSignIn\nwait 1\n"
			+ "tap " + Dialogs + "/PlayServicesDialog/btnConnect\nwait 1\nshow " + Dialogs + "\n", "--playgames", "none");
		Assert.Contains("error: show: no active object " + Popup, output);
		Assert.Contains(Dialogs + "/PlayServicesFailed/txtFailure text=\"Could not connect to PLAY GAME SERVICES\"", output);
	}

	/// <summary>
	/// In the level the win window is a clone under the game camera's UI, and its login popup sits
	/// under a separate SocialAnchor.
	/// </summary>
	const string Win = "Main Camera/UI/MiddleCenterAnchor/RetryWindowContainer(Clone)";
	const string GamePopup = "Main Camera/UI/SocialAnchor/FacebookLoginPopup";
	/// <summary>
	/// Shared script: tap Share, show the button while it waits, then connect through the in-game
	/// popup.
	/// </summary>
	const string Share = "tap " + Win + "/btnShare\nwait 1\nshow " + Win + "/btnShare\ntap " + GamePopup + "/btnConnect\nwait 2\n";

	[Fact]
	public void AWonLevelIsSharedAfterLoggingInWithDotsWhileWaitingAndAFailedLoginSaysSo()
	{
		// After sharing, the button is tapped once more to check that a sent share cannot repeat.
		string output = Levels.PlayerOn(4).Run(Levels.Play + Levels.WinLevel4 + Share
			+ "show " + Win + "/btnShare\ntap " + Win + "/btnShare\nwait 1\nshow " + Win + "\n");
		string waiting = Levels.After(output, "show " + Win + "/btnShare");
		Assert.Contains(Win + "/btnShare/txtLoading text=\"...\"", waiting);
		Assert.DoesNotContain("txtShare", waiting);
		Assert.Contains("Facebook: Local Player posted to the feed: {\"message\":\"\",\"link\":\"http://www.game-site.example/share\"", output);
		Assert.Contains("\"caption\":\"I just reached level 4! Can you scare more guests than me?\"", output);
		// The start index makes this read the second show of the button, the one after the feed
		// post.
		string shared = Levels.After(output, "show " + Win + "/btnShare", output.IndexOf("posted to the feed"));
		Assert.Contains(Win + "/btnShare/txtShared text=\"SHARED\"", shared);
		Assert.DoesNotContain("txtShare text", shared);
		// Once sent the button is off: a tap shares no more.
		Assert.DoesNotContain("txtLoading", Levels.After(output, "show " + Win));

		// With --facebook none the connect fails: nothing is posted, the popup explains, and the
		// button returns to SHARE.
		string failed = Levels.PlayerOn(4).Run(Levels.Play + Levels.WinLevel4 + Share + "show " + GamePopup + "\nshow " + Win + "/btnShare\n", "--facebook", "none");
		Assert.DoesNotContain("posted to the feed", failed);
		Assert.Contains(GamePopup + "/txtMessage text=\"Sharing failed. Connect to Facebook and try again\"", failed);
		// Starting after the popup show picks the button's state once the failure is handled.
		string notShared = Levels.After(failed, "show " + Win + "/btnShare", failed.IndexOf("show " + GamePopup + "\n"));
		Assert.Contains(Win + "/btnShare/txtShare text=\"SHARE\"", notShared);
		Assert.DoesNotContain("txtShared", notShared);
	}

	[Fact]
	public void UnderAgePlayerSeesNoSocialButton()
	{
		// An under-age player's whole scene is dumped at the menu, the briefing, the options
		// screen and the win window. Levels.Play loses its leading wait because the menu is
		// already up.
		string output = Levels.PlayerOn(4).Run("wait 8\nshow\n"
			+ "tap " + Menu + "/MenuBar/btnStart\nwait 2\nshow MiddleCenterAnchor/LevelBriefingScreen\n"
			+ "tap MiddleCenterAnchor/LevelBriefingScreen/btnClose\nwait 1\n"
			+ "tap " + Menu + "/btnOptions\nwait 1\nshow " + Options + "\ntap " + Options + "/btnOK\nwait 1\n"
			+ Levels.Play.Substring("wait 8\n".Length) + Levels.WinLevel4 + "show\n", "--age", "under");
		Assert.Contains("/MenuBar/btnStart", output);
		Assert.Contains(Options + "/btnOK", output);
		Assert.Contains(Win + "/btnNext", output);
		// The leading slash matches only an object path segment, so each social element must be
		// absent from every dump.
		foreach(string button in new[] { "btnSignIn", "btnLeaderBoard", "FacebookLoginPopup", "btnConnect", "btnLogin", "btnGPGS", "btnFacebook", "PlayServicesDialog", "btnShare" })
		{
			Assert.DoesNotContain("/" + button, output);
		}
	}
}
