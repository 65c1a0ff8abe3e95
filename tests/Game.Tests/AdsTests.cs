using System;
using System.IO;
using Xunit;

public class AdsTests
{
	const string Menu = "MiddleCenterAnchor/MainMenuScreen";
	const string Video = Menu + "/btnFreeBooBucks";
	const string Money = "UpperCenterAnchor/BooBucksButton/txtBooBucks";
	const string Blocker = "MiddleCenterAnchor/OffersClickBlocker";

	[Fact]
	public void RewardedVideosAddTheirCreditsAndTheButtonGoesWhenNoneAreLeft()
	{
		string output = new HostSession().Run("wait 8\n"
			+ "tap " + Video + "\nwait 1\nshow " + Money + "\n"
			+ "tap " + Video + "\ntap " + Video + "\nwait 1\nshow " + Menu + "\nshow " + Money + "\n", "--age", "under");
		Assert.Contains("SuperSonic: ad played, 2 left", output);
		Assert.Contains(Money + " text=\"50\"", output);
		Assert.Contains("SuperSonic: ad played, 0 left", output);
		Assert.Contains(Money + " text=\"150\"", output);
		Assert.DoesNotContain(Video, output.Substring(output.LastIndexOf("> show " + Menu, StringComparison.Ordinal)));
	}

	[Fact]
	public void TheSixthSessionOffersTheIntroBundleOnce()
	{
		HostSession session = new HostSession();
		File.WriteAllText(session.PrefsFile, "{ \"PREF_SESSION_NUMBERS\": 5 }");
		string sixth = session.Run("listen STORE_OPEN string bool string\nwait 8\nshow MiddleCenterAnchor/Store/Container/BundleStore/txtTitle\n", "--age", "under");
		Assert.Contains("heard STORE_OPEN INTRO_BUNDLE True POSESSION", sixth);
		Assert.Contains("BundleStore/txtTitle text=\"WELCOME BUNDLE\"", sixth);

		string seventh = new HostSession(session.PrefsFile).Run("listen STORE_OPEN string bool string\nwait 8\n", "--age", "under");
		Assert.DoesNotContain("heard STORE_OPEN", seventh);
	}

	[Fact]
	public void TheOffersWallBlocksTapsAndTheBackKeyUntilClosedAndRemovedAdsShowNoOffers()
	{
		string output = new HostSession().Run("wait 8\n"
			+ "tap " + Menu + "/btnOffers\noffers\nshow " + Blocker + "\n"
			+ "tap " + Menu + "/btnStore\nkey Escape\nwait 1\nshow MiddleCenterAnchor\n"
			+ "offers close\nkey Escape\nwait 1\nshow MiddleCenterAnchor/ConfirmExitScreen\n", "--age", "under");
		Assert.Contains(Blocker + " rect=(0,0,2048,1536)\noffers button: shown TOP_LEFT\noffers wall: open", output);
		string blocked = Between(output, "> show MiddleCenterAnchor\n", "> offers close");
		Assert.DoesNotContain("ConfirmExitScreen", blocked);
		Assert.DoesNotContain("Store/Container", blocked);
		Assert.Contains("ConfirmExitScreen/btnOkay", Between(output, "> show MiddleCenterAnchor/ConfirmExitScreen", null));

		HostSession noAds = new HostSession();
		File.WriteAllText(noAds.PrefsFile, "{ \"PREF_ADS_DISABLED\": \"True\" }");
		string none = noAds.Run("wait 8\ntap " + Menu + "/btnOffers\nshow " + Menu + "\noffers\n", "--age", "under");
		Assert.DoesNotContain("offers button: shown", none);
		Assert.Contains("error: offers: no offers button on screen", none);
	}

	static string Between(string output, string from, string to)
	{
		int start = output.IndexOf(from, StringComparison.Ordinal);
		Assert.True(start >= 0, "missing " + from);
		int end = to == null ? -1 : output.IndexOf(to, start + from.Length, StringComparison.Ordinal);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}
}
