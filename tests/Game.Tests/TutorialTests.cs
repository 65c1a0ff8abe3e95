/*
 * Plays the in-level tutorials: tutorial 1 on level 1 stepped through by taps, skipped, or
 * switched off in options, and tutorial 2 on level 2 lending a talisman through the scare meter.
 * Each script reaches the level's intro with ToIntro, then taps tutorial screens and reads state
 * with show, board and room. Output is split on "> show " so shown[n] holds the result of the n-th
 * show. Every run passes --age under.
 */
using System.Collections.Generic;
using Xunit;

public class TutorialTests
{
	const string Container = "Main Camera/UI/MiddleRightAnchor/TutorialContainer";
	const string Tutorial1 = Container + "/Tutorial1(Clone)";
	const string Tutorial2 = Container + "/Tutorial2(Clone)";
	// From the start of the run to the level's intro, which ends about 3.5 s after Play.
	const string ToIntro = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\ntap MiddleCenterAnchor/LevelBriefingScreen/btnPlay\n";

	// A new player (tutorials on) plays level 1, whose data names tutorial 1.
	[Fact]
	public void Level1TutorialFollowsTheIntroStepsByTapsAndThenPlayGoesOn()
	{
		// The first show comes 2 s after Play, before the intro ends, so no tutorial is up yet.
		// The last part leaves the tutorial and plays a move in room 1.
		string output = new HostSession().Run(ToIntro + "wait 2\nshow " + Container + "\nwait 2\nshow " + Tutorial1 + "\n"
			+ "tap " + Tutorial1 + "/Welcome\nshow " + Tutorial1 + "\n"
			+ "tap " + Tutorial1 + "/Ghosts\nwait 1\nshow " + Tutorial1 + "\n"
			+ "tap " + Tutorial1 + "/PlaceGuests/Spot1\nwait 1\nshow " + Tutorial1 + "\n"
			+ "tap " + Tutorial1 + "/PlaceGuests/Spot2\nwait 2\nboard\nshow " + Tutorial1 + "\n"
			+ "tap " + Tutorial1 + "/GoodLuck\nwait 1\nshow " + Container + "\nroom 1 4\nwait 2\nboard\n", "--age", "under");

		// shown[0] is everything before the first show.
		string[] shown = output.Split("> show ");
		Assert.DoesNotContain("Tutorial1", shown[1]);
		Assert.Contains(Tutorial1 + "/Welcome/txtInfo text=\"Welcome to the hotel!", shown[2]);
		Assert.Contains(Tutorial1 + "/btnSkip", shown[2]);
		Assert.Contains(Tutorial1 + "/Ghosts/txtInfo", shown[3]);
		Assert.DoesNotContain("/Welcome", shown[3]);
		// The two spots are 100 px apart on one row, x 864 and 964.
		Assert.Contains(Tutorial1 + "/PlaceGuests/Spot1 sprite=TutorialSpot rect=(864,854,100,100)", shown[4]);
		Assert.Contains(Tutorial1 + "/PlaceGuests/Spot2 sprite=TutorialSpot rect=(964,854,100,100)", shown[4]);
		Assert.DoesNotContain("Spot1", shown[5]);
		Assert.Contains("Spot2", shown[5]);
		// With both spots tapped, row 0 holds a ghost and a guest and scores 1 of 1.
		Assert.Contains("row 0 y=904 score 1/1 cleared: 5=free(dark) 4=Ghost_Basic(dark) 3=Guest_Adult(dark)", Levels.After(output, "board"));
		Assert.Contains(Tutorial1 + "/GoodLuck/txtInfo", shown[6]);
		Assert.DoesNotContain("PlaceGuests", shown[6]);
		Assert.DoesNotContain("Tutorial1", shown[7]);
		Assert.Contains("Flurry: tutorial_viewed_level_1_new screen=4", output);
		Assert.Contains("board: moves 3,", output.Substring(output.LastIndexOf("> board")));
	}

	// Skip ends the tutorial at any screen and play goes on; switched off in the options window, no
	// tutorial shows.
	[Fact]
	public void SkipEndsTheTutorialAndSwitchedOffNoneShows()
	{
		// After the tutorial ends, play must go on: a move in room 0 is made and the board
		// printed.
		string play = "show " + Container + "\nroom 0 4\nwait 2\nboard\n";
		// Skip is tapped on the second screen, Ghosts, after Welcome is tapped away.
		string skipped = new HostSession().Run(ToIntro + "wait 4\ntap " + Tutorial1 + "/Welcome\ntap " + Tutorial1 + "/btnSkip\nwait 1\n" + play, "--age", "under");
		Assert.Contains("Flurry: tutorial_skipped_level_1_new screen=1", skipped);
		Assert.DoesNotContain("Tutorial1", Levels.After(skipped, "show " + Container));
		Assert.Contains("board: moves 1,", skipped);

		const string Window = "MiddleCenterAnchor/OptionsMenuScreen";
		// TutorialButton is tapped to switch tutorials off. ToIntro then loses its leading wait
		// because the menu is already up.
		string off = new HostSession().Run("wait 8\ntap MiddleCenterAnchor/MainMenuScreen/btnOptions\nwait 1\ntap " + Window + "/TutorialButton\ntap " + Window + "/btnOK\nwait 1\n"
			+ ToIntro.Substring("wait 8\n".Length) + "wait 4\n" + play, "--age", "under");
		Assert.DoesNotContain("Tutorial1", Levels.After(off, "show " + Container));
		Assert.Contains("board: moves 1,", off);
	}

	// Level 2, the first with the scare meter, names tutorial 2: it lends a talisman (its first
	// tier filled) and has it used through the lit skull, spending the lent one, not the player's.
	[Fact]
	public void Level2TutorialLendsATalismanAndUsesItThroughTheLitSkull()
	{
		// A player on level 2 with tutorials switched on in the stored profile.
		HostSession session = Levels.PlayerOn(2, new Dictionary<string, object> { { "tutorialEnabled", 1 } });
		const string Icon = "Main Camera/UI/MiddleRightAnchor/SpookMeter/TalismanIcon/txtQty";
		const string Skull = "Main Camera/UI/MiddleRightAnchor/SpookMeter/TalismanRank1";
		string output = session.Run(ToIntro + "wait 4\nshow " + Icon + "\ntap " + Tutorial2 + "/ScareMeter\ntap " + Tutorial2 + "/FreeTalisman\nwait 1\n"
			+ "show " + Tutorial2 + "\nshow " + Skull + "\nshow " + Icon + "\n"
			+ "tap " + Tutorial2 + "/UseTalisman/Spot1\nwait 2\nshow " + Container + "\nshow " + Skull + "\nshow " + Icon + "\n", "--age", "under");

		string[] shown = output.Split("> show ");
		// The player owns 5 before the tutorial lends one.
		Assert.Contains("txtQty text=\"5\"", shown[1]);
		Assert.Contains(Tutorial2 + "/UseTalisman/Spot1 sprite=TutorialSpot rect=(1698,618,100,100)", shown[2]);
		// The 120 px skull at (1688,608) has the 100 px spot at (1698,618), 10 px inside each
		// edge, so the spot sits on the skull.
		Assert.Contains(Skull + " rect=(1688,608,120,120)", shown[3]);
		Assert.Contains(Skull + "/GreenGlow", shown[3]);
		// The lent talisman raises the shown count from 5 to 6.
		Assert.Contains("txtQty text=\"6\"", shown[4]);
		Assert.Contains("Flurry: talisman_1_posession level=2", output);
		Assert.DoesNotContain("Tutorial2", shown[5]);
		Assert.Contains(Skull + "/PurpleGlow", shown[6]);
		// Using it brings the count back to 5, so the lent one was spent.
		Assert.Contains("txtQty text=\"5\"", shown[7]);
		// Spaces and backslashes are removed so the saved JSON matches however it is spaced or
		// escaped. The player's own count for talisman 0 is still 5.
		Assert.Contains("\"0\":{\"id\":0,\"amountOwned\":5}", System.IO.File.ReadAllText(session.PrefsFile).Replace(" ", "").Replace("\\", ""));
	}
}
