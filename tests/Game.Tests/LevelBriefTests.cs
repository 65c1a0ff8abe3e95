/*
 * Opens the level briefing from the main menu for a player stored on level 7. It checks what the
 * brief shows and how a talisman picked on the brief or on the talisman choose screen reaches the
 * level and the saved prefs. It also checks which store opens when the picked talisman is not
 * owned. The owned dictionaries map talisman numbers to counts, and the asserts pair 0 with
 * POSESSION and 1 with LIGHTNING.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class LevelBriefTests
{
	const string Brief = "MiddleCenterAnchor/LevelBriefingScreen";
	/// <summary>
	/// Waits out the start, taps Start on the menu bar and gives the brief 3 seconds to open.
	/// </summary>
	const string OpenBrief = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\n";

	// A player on level 7 who scored 4,500 on it with two stars and owns the given talismans.
	static HostSession PlayerOnLevel7(Dictionary<int, int> owned, int selectedTalisman, int money)
	{
		// The Level7 entry is a JSON string, and its score of 4500 is what the brief prints as
		// "4,500".
		return Levels.PlayerOnLevel7(owned, selectedTalisman, money, new Dictionary<string, object> { { "Level7", "{\"score\": 4500,\"stars\": 2,\"time\": 0,\"turns\": 0}" } });
	}

	[Fact]
	public void BriefShowsTheLevelPicksATalismanAndPlaysIntoTheLevelIntro()
	{
		// The player owns 5 of talisman 0 and 2 of talisman 1, with 0 selected. The brief first
		// shows POSESSION with 5, shows LIGHTNING with 2 after the pick, and the saved
		// selectedTalisman ends at 1.
		HostSession session = PlayerOnLevel7(new Dictionary<int, int> { { 0, 5 }, { 1, 2 } }, 0, 0);
		string output = session.Run(OpenBrief +
			"show " + Brief + "\n" +
			"tap " + Brief + "/btnClose\nwait 1\nshow MiddleCenterAnchor\n" +
			"tap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\n" +
			"tap " + Brief + "/btnTalisman\nwait 1.5\n" +
			"tap " + Brief + "/TalismanSelect/TAL_LIGHTNING_NAME_Talisman\nwait 2\n" +
			"show " + Brief + "/btnTalisman\n" +
			"tap " + Brief + "/btnPlay\nwait 2.5\nshow\n", "--age", "under");

		string brief = Levels.After(output, "show " + Brief);
		Assert.Contains(Brief + "/txtLevel text=\"LEVEL 7\"", brief);
		Assert.Contains(Brief + "/txtObjectiveInfo text=\"SCARE 5 FLOORS OF GUESTS\"", brief);
		Assert.Contains(Brief + "/txtScore text=\"4,500\"", brief);
		Assert.Contains(Brief + "/btnTalisman/Icon sprite=POSESSION", brief);
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"5\"", brief);
		string menu = Levels.After(output, "show MiddleCenterAnchor");
		Assert.Contains("MiddleCenterAnchor/MainMenuScreen", menu);
		Assert.DoesNotContain("LevelBriefingScreen", menu);

		string picked = Levels.After(output, "show " + Brief + "/btnTalisman");
		Assert.Contains(Brief + "/btnTalisman/Icon sprite=LIGHTNING", picked);
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"2\"", picked);

		// Only output from the echoed Play tap onward is searched, so the scene and popup lines
		// come from starting the level.
		string game = output.Substring(output.IndexOf("> tap " + Brief + "/btnPlay"));
		Assert.Contains("scene: Game", game);
		Assert.Contains("Main Camera/UI/MiddleCenterAnchor/LevelStartPopup sprite=LevelStartCard rect=(512,420,1000,800)", game);
		Assert.Contains("LevelStartPopup/txtBanner text=\"LEVEL 7\"", game);
		// The popup repeats the brief's objective in sentence case, where the brief shows it in
		// capitals.
		Assert.Contains("LevelStartPopup/txtObjectiveInfo text=\"Scare 5 floors of guests\"", game);
		Assert.Contains("TileSystemContainer/RoomLayer/chunk_0_0/HotelRoom(Clone)/RoomTop", game);
		Assert.Contains("TalismanEffectContainer/LightningEffects(Clone)", game);
		Assert.DoesNotContain("Exception", game);
		Assert.Contains("\"selectedTalisman\": 1", File.ReadAllText(session.PrefsFile));
	}

	// A talisman picked on the talisman choose screen between two openings of the brief is the one
	// the brief then shows, counts and plays with.
	[Fact]
	public void ATalismanPickedOnTheChooseScreenIsTheOneTheBriefPlays()
	{
		const string Cards = "TalismanChooseScreen/MiddleCenterAnchor/TalismanTileContainer/chunk_0_0";
		// Talisman 1 is the only one owned while 0 stays selected, so the brief can show LIGHTNING
		// only if the choose screen's pick was kept.
		string output = PlayerOnLevel7(new Dictionary<int, int> { { 1, 2 } }, 0, 0).Run(OpenBrief +
			"tap " + Brief + "/btnClose\nwait 1\ntap MiddleCenterAnchor/MainMenuScreen/btnPlay\nwait 1\n" +
			"tap " + Cards + "/LIGHTNING_Talisman\ntap TalismanChooseScreen/MiddleCenterAnchor/btnBack\nwait 1\n" +
			"tap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\nshow " + Brief + "/btnTalisman\n" +
			"tap " + Brief + "/btnPlay\nwait 2.5\nshow\n", "--age", "under");

		string brief = Levels.After(output, "show " + Brief + "/btnTalisman");
		Assert.Contains(Brief + "/btnTalisman/Icon sprite=LIGHTNING", brief);
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"2\"", brief);
		Assert.Contains("TalismanEffectContainer/LightningEffects(Clone)", Levels.After(output, "show"));
	}

	[Fact]
	public void PlayWithoutThePickedTalismanOffersTheTalismanOrBundleStoreInstead()
	{
		string script = "listen STORE_OPEN string bool string\n" + OpenBrief + "tap " + Brief + "/btnPlay\nwait 1\nshow " + Brief + "/NoTalismanPopup\n" +
			"tap " + Brief + "/NoTalismanPopup/btnGetMore\nwait 0.5\nshow\n";
		// Only talisman 0 is owned while both runs select 1, so Play cannot start the level and
		// the popup's Get More opens a store instead.
		Dictionary<int, int> possessionOnly = new Dictionary<int, int> { { 0, 5 } };

		string poor = PlayerOnLevel7(possessionOnly, 1, 0).Run(script, "--age", "under");
		Assert.Contains(Brief + "/NoTalismanPopup/Icon sprite=LIGHTNING", poor);
		// With no money, the bundle store opens for LIGHTNING and the menu comes back without the
		// popup.
		Assert.Contains("heard STORE_OPEN BUNDLE True LIGHTNING", poor);
		Assert.Contains("scene: MainMenu", Levels.After(poor, "show"));
		Assert.DoesNotContain("NoTalismanPopup", Levels.After(poor, "show"));
		Assert.DoesNotContain("scene: Game", poor);

		string rich = PlayerOnLevel7(possessionOnly, 1, 3000).Run(script, "--age", "under");
		// With 3000, the talisman store opens instead, its bool is false, and no bundle store
		// opens.
		Assert.Contains("heard STORE_OPEN TALISMAN False LIGHTNING", rich);
		Assert.DoesNotContain("heard STORE_OPEN BUNDLE", rich);
		Assert.DoesNotContain("scene: Game", rich);
	}
}
