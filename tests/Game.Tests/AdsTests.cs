/*
 * Scripts whole game sessions through HostSession.Run, then searches the text output and the saved
 * prefs file for ad and offer behaviour: rewarded videos add credits until none are left, the
 * intro bundle appears on the sixth session only, a booster bundle follows a fifth loss, and the
 * offers wall holds input. The counters these offers depend on are seeded by writing the prefs
 * file before a run. A new HostSession given the same file carries that saved state into the next
 * session.
 */
using System;
using System.IO;
using Xunit;

public class AdsTests
{
	const string Menu = "MiddleCenterAnchor/MainMenuScreen";
	const string Video = Menu + "/btnFreeBooBucks";
	const string Money = "UpperCenterAnchor/BooBucksButton/txtBooBucks";
	const string Blocker = "MiddleCenterAnchor/OffersClickBlocker";
	const string Store = "MiddleCenterAnchor/StoreOverlay/Container";

	[Fact]
	public void RewardedVideosAddTheirCreditsAndTheButtonGoesWhenNoneAreLeft()
	{
		// Worked numbers: the first video leaves the money at 50 with two videos left, and two
		// more videos reach 0 left and 150, so each video adds 50 and three are available in all.
		string output = new HostSession().Run("wait 8\n"
			+ "tap " + Video + "\nwait 1\nshow " + Money + "\n"
			+ "tap " + Video + "\ntap " + Video + "\nwait 1\nshow " + Menu + "\nshow " + Money + "\n", "--age", "under");
		Assert.Contains("SuperSonic: ad played, 2 left", output);
		Assert.Contains(Money + " text=\"50\"", output);
		Assert.Contains("SuperSonic: ad played, 0 left", output);
		Assert.Contains(Money + " text=\"150\"", output);
		// Only the output after the last echoed show of the menu is searched, because the earlier
		// tap lines echo the video button's path too.
		Assert.DoesNotContain(Video, output.Substring(output.LastIndexOf("> show " + Menu, StringComparison.Ordinal)));
	}

	[Fact]
	public void TheSixthSessionOffersTheIntroBundleOnce()
	{
		HostSession session = new HostSession();
		// A stored count of 5 written before the run makes this the sixth session, which opens the
		// store on the intro bundle.
		File.WriteAllText(session.PrefsFile, "{ \"PREF_SESSION_NUMBERS\": 5 }");
		string sixth = session.Run("listen STORE_OPEN string bool string\nwait 8\nshow MiddleCenterAnchor/StoreOverlay/Container/BundleStore/txtTitle\n", "--age", "under");
		Assert.Contains("heard STORE_OPEN INTRO_BUNDLE True POSESSION", sixth);
		Assert.Contains("BundleStore/txtTitle text=\"WELCOME BUNDLE\"", sixth);

		// This run uses the same prefs file, so it is the seventh session, and no store opening
		// may be heard.
		string seventh = new HostSession(session.PrefsFile).Run("listen STORE_OPEN string bool string\nwait 8\n", "--age", "under");
		Assert.DoesNotContain("heard STORE_OPEN", seventh);
	}

	// Level 3 is timed (3:00): left alone, it is lost.
	const string LoseLevel3 = Levels.Play + "wait 185\n";

	const string Lose = "Main Camera/UI/MiddleCenterAnchor/LoseWindowContainer(Clone)";

	[Fact]
	public void AFifthLossAfterFourOffersABoosterBundleAndTheWayBackToTheMenuShowsAFuseAd()
	{
		// Four stored fails make the timed loss in this run the fifth.
		HostSession session = Levels.PlayerOn(3, new System.Collections.Generic.Dictionary<string, object> { { "PREF_LEVEL_FAILS", 4 } });
		string output = session.Run("listen STORE_OPEN string bool string\n" + LoseLevel3
			+ "show Main Camera/UI/MiddleCenterAnchor/StoreOverlay/Container/BundleStore/txtTitle\nshow Main Camera/UI/AdsAnchor\n"
			+ "listen PURCHASE_PROGRESS string\ntap Main Camera/UI/MiddleCenterAnchor/StoreOverlay/Container/BundleStore/btnBuy\nwait 0.5\n"
			+ "tap Main Camera/UI/MiddleCenterAnchor/StoreOverlay/Container/btnClose\nwait 1\ntap " + Lose + "/btnLevelSelect\nwait 5\nshow " + Menu + "/MenuBar/txtLevel\n"
			+ "tap " + Video + "\nwait 1\n", "--age", "under");
		Assert.Contains("Flurry: level_started level=3", output);
		Assert.Contains("Flurry: level_failed level=3", output);
		Assert.Contains("heard STORE_OPEN BOOSTER_BUNDLE_1 True POSESSION", output);
		Assert.Contains("BundleStore/txtTitle text=\"LITTLE BOOSTER\"", output);
		// The bundle's buy button is tapped, but the test expects that purchase to fail before the
		// store is closed by hand.
		Assert.Contains("heard PURCHASE_PROGRESS PURCHASE FAILED", output);
		Assert.Contains("AdsAnchor/btnFreeBooBucks", Levels.After(output, "show Main Camera/UI/AdsAnchor"));
		Assert.Contains("Fuse: ad shown", Levels.After(output, "wait 5"));
		// After the fifth loss the saved fail count reads 1, not 5.
		Assert.Contains("\"PREF_LEVEL_FAILS\": 1,", File.ReadAllText(session.PrefsFile));
		// A video watched on the menu no longer reaches the lose window left behind.
		string video = Levels.After(output, "tap " + Video);
		Assert.Contains("SuperSonic: ad played", video);
		Assert.DoesNotContain("Exception", video);
	}

	// The offers wall takes the taps and the back key until closed. Ads removed in the store (paid
	// by the test), the offers button opens nothing and the way back from a level shows no Fuse ad.
	[Fact]
	public void TheOffersWallBlocksTapsAndTheBackKeyUntilClosedAndRemovedAdsShowNoOffers()
	{
		string output = new HostSession().Run("wait 8\n"
			+ "tap " + Menu + "/btnOffers\noffers\nshow " + Blocker + "\n"
			+ "tap " + Menu + "/btnStore\nkey Escape\nwait 1\nshow MiddleCenterAnchor\n"
			+ "offers close\nkey Escape\nwait 1\nshow MiddleCenterAnchor/ConfirmExitScreen\n", "--age", "under");
		// One string spanning three lines pins their order: first the blocker covering the whole
		// 2048 x 1536 screen, then the offers button, then the wall.
		Assert.Contains(Blocker + " rect=(0,0,2048,1536)\noffers button: shown TOP_LEFT\noffers wall: open", output);
		string blocked = Levels.After(output, "show MiddleCenterAnchor");
		Assert.DoesNotContain("ConfirmExitScreen", blocked);
		Assert.Contains(Menu + "/btnStore", blocked);
		Assert.Contains("ConfirmExitScreen/btnOkay", Levels.After(output, "show MiddleCenterAnchor/ConfirmExitScreen"));

		HostSession paid = Levels.PlayerOn(1);
		// GoogleIAB is reached by reflection in the Stubs assembly, with a null target because
		// MarkPaidForTest is static; the call has to come before Run.
		paid.Type("Stubs", "GoogleIAB").GetMethod("MarkPaidForTest").Invoke(null, new object[] { "disable_ads" });
		string none = paid.Run("wait 8\ntap UpperCenterAnchor/BooBucksButton\nwait 1\ntap " + Store + "/DisableAds\nwait 0.5\ntap " + Store + "/btnClose\nwait 1\n"
			+ "tap " + Menu + "/btnOffers\nshow " + Menu + "\noffers\n" + Levels.Play.Substring("wait 8\n".Length)
			+ "tap Main Camera/UI/UpperLeftAnchor/btnBack\nwait 5\nshow " + Menu + "/MenuBar/txtLevel\n", "--age", "under");
		Assert.Contains("ADS ARE NOW DISBABLED", none);
		Assert.DoesNotContain("offers button: shown", none);
		Assert.Contains("error: offers: no offers button on screen", none);
		Assert.Contains("scene: MainMenu", Levels.After(none, "show " + Menu + "/MenuBar/txtLevel"));
		Assert.DoesNotContain("Fuse: ad shown", none);
	}
}
