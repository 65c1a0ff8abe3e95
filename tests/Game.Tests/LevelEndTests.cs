using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class LevelEndTests
{
	const string Hud = "Main Camera/UI/UpperCenterAnchor/";
	const string Win = "Main Camera/UI/MiddleCenterAnchor/RetryWindowContainer(Clone)";
	const string Lose = "Main Camera/UI/MiddleCenterAnchor/LoseWindowContainer(Clone)";
	const string Bar = "MiddleCenterAnchor/MainMenuScreen/MenuBar";
	const string Options = "Main Camera/UI/MiddleCenterAnchor";

	// Level 4 won through its fixed queue (Levels.WinLevel4): the star is counted, paid and saved,
	// level 5 unlocks, and a new run finds the star and the best score.
	[Fact]
	public void WinningCountsTheStarsPaysForThemSavesThemAndUnlocksTheNextLevel()
	{
		HostSession session = Levels.PlayerOn(4);
		string output = session.Run(Levels.Play + "show " + Hud + "MoveCounter\n" + Levels.WinLevel4
			+ "show " + Hud + "MoveCounter\nshow " + Win + "\n"
			+ "tap " + Win + "/btnNext\nwait 8\nshow " + Bar + "\nshow UpperCenterAnchor/BooBucksButton/txtBooBucks\n", "--age", "under");

		Assert.Contains("MoveCounter/txtMoves text=\"8\"", Levels.After(output, "show " + Hud + "MoveCounter"));
		// The guest that completes a floor is shocked before it lands, so it takes no move.
		Assert.Contains("MoveCounter/txtMoves text=\"2\"", Levels.After(output, "show " + Hud + "MoveCounter", output.IndexOf("room 2 3")));
		string window = Levels.After(output, "show " + Win);
		Assert.Contains(Win + "/txtLevel text=\"LEVEL 4\"", window);
		Assert.Contains(Win + "/txtScore text=\"7,500 PTS\"", window);
		Assert.Contains(Win + "/txtBooBucks text=\"1,000\"", window);
		Assert.Contains(Win + "/Star1 sprite=hhLvlStar_0002", window);
		Assert.Contains(Win + "/StarScore1 text=\"1,000\"", window);
		Assert.Contains(Win + "/Star2 sprite=hhLvlStar_0001", window);
		Assert.Contains(Win + "/btnNext sprite=btnLevelEnd rect=", window);
		string menu = Levels.After(output, "show " + Bar);
		Assert.Contains("scene: MainMenu", menu);
		Assert.Contains(Bar + "/txtLevel text=\"LEVEL 5\"", menu);
		Assert.Contains(Bar + "/btnStart/txtStart text=\"START\"", menu);
		Assert.Contains("txtBooBucks text=\"1,000\"", Levels.After(output, "show UpperCenterAnchor/BooBucksButton/txtBooBucks"));

		// A new run finds the star and the best score.
		output = new HostSession(session.PrefsFile).Run("wait 8\ndrag 100 0 1024 900\nwait 1.5\nshow " + Bar + "\n"
			+ "tap " + Bar + "/btnStart\nwait 3\nshow MiddleCenterAnchor/LevelBriefingScreen\n", "--age", "under");
		string bar = Levels.After(output, "show " + Bar);
		Assert.Contains(Bar + "/txtLevel text=\"LEVEL 4\"", bar);
		Assert.Contains(Bar + "/Star1 sprite=LevelStar\n", bar);
		Assert.Contains(Bar + "/Star2 sprite=LevelStar hidden", bar);
		Assert.Contains("LevelBriefingScreen/txtScore text=\"7,500\"", Levels.After(output, "show MiddleCenterAnchor/LevelBriefingScreen"));
	}

	// Each visitor that lands takes a move. A ghost in the corner scares only its neighbour, so
	// no floor clears: the eighth move ends the level with a room still free, and retry starts the
	// count again.
	[Fact]
	public void RunningOutOfMovesLosesPays100AndRetryStartsTheCountAgain()
	{
		HostSession session = Levels.PlayerOn(4);
		const string info = "MiddleCenterAnchor/LevelBriefingScreen/txtObjectiveInfo";
		string script = Levels.Play.Replace("tap MiddleCenterAnchor/LevelBriefingScreen/btnPlay", "show " + info + "\ntap MiddleCenterAnchor/LevelBriefingScreen/btnPlay");
		for(int move = 0; move < 8; move++)
		{
			script += "room " + move / 3 + " " + (5 - move % 3) + "\nwait 1\n";
		}
		string output = session.Run(script + "wait 2\nshow " + Hud + "MoveCounter\nboard\nshow " + Lose + "\n"
			+ "tap " + Lose + "/btnRetry\nwait 7\nshow " + Hud + "MoveCounter\n", "--age", "under");

		// The brief's goal names no count of moves, which it would show as a time (values under 1000).
		Assert.Contains(info + " text=\"SCARE 3 FLOORS BEFORE YOUR MOVES RUN OUT\"", output);
		Assert.Contains("MoveCounter/txtMoves text=\"0\"", Levels.After(output, "show " + Hud + "MoveCounter"));
		Assert.Contains("board: moves 8, free rooms 1, floors cleared 0,", Levels.After(output, "board"));
		string window = Levels.After(output, "show " + Lose);
		Assert.Contains(Lose + "/txtLevel text=\"LEVEL 4\"", window);
		Assert.Contains(Lose + "/txtMessage text=\"YOU RAN OUT OF MOVES!\"", window);
		Assert.Contains("MoveCounter/txtMoves text=\"8\"", Levels.After(output, "show " + Hud + "MoveCounter", output.IndexOf("btnRetry")));
		Assert.Contains("\"money\": 100,", File.ReadAllText(session.PrefsFile));
	}

	// Level 3 is timed: 3:00, and each cleared floor gives three seconds back.
	[Fact]
	public void RunningOutOfTimeLosesPays100AndRetryStartsTheClockAgain()
	{
		HostSession session = Levels.PlayerOn(3);
		const string info = "MiddleCenterAnchor/LevelBriefingScreen/txtObjectiveInfo";
		string play = Levels.Play.Replace("tap MiddleCenterAnchor/LevelBriefingScreen/btnPlay", "show " + info + "\ntap MiddleCenterAnchor/LevelBriefingScreen/btnPlay");
		string output = session.Run(play + "show " + Hud + "Timer\nroom 0 5\nwait 1\nconsole ClearFloor\nshow " + Hud + "Timer\n"
			+ "wait 185\nshow " + Lose + "\nkey Escape\nwait 1\nshow " + Lose + "/txtMessage\n"
			+ "tap " + Lose + "/btnRetry\nwait 7\nshow " + Hud + "Timer\nboard\n", "--age", "under");

		// The brief gives the time limit (under 1000) as minutes and seconds.
		Assert.Contains(info + " text=\"SCARE 4 FLOORS IN 3:00\"", output);
		Assert.Contains("Timer/txtTime text=\"2:58\"", Levels.After(output, "show " + Hud + "Timer"));
		Assert.Contains("Timer/txtTime text=\"3:00\"", Levels.After(output, "show " + Hud + "Timer", output.IndexOf("console ClearFloor")));
		string window = Levels.After(output, "show " + Lose);
		Assert.Contains(Lose + "/txtLevel text=\"LEVEL 3\"", window);
		Assert.Contains(Lose + "/txtMessage text=\"TIME RAN OUT!\"", window);
		// The back key does nothing while the window is up.
		Assert.Contains(Lose + "/txtMessage", Levels.After(output, "show " + Lose + "/txtMessage"));
		Assert.Contains("Timer/txtTime text=\"2:5", Levels.After(output, "show " + Hud + "Timer", output.IndexOf("btnRetry")));
		Assert.Contains("board: moves 0, free rooms 14, floors cleared 0, score 0", Levels.After(output, "board"));
		string prefs = File.ReadAllText(session.PrefsFile);
		Assert.Contains("\"money\": 100,", prefs);
		Assert.Contains("\"Level3\": \"{\\\"score\\\": 0,\\\"stars\\\": 0", prefs);
		Assert.Contains("\"highestLevel\": 3,", prefs);
	}

	// A replay below the best: the best score and stars stay, no star is new so nothing is paid
	// (the money line goes), and below the highest level nothing unlocks.
	[Fact]
	public void OnlyNewStarsArePaidAndTheBestScoreStays()
	{
		HostSession session = Levels.PlayerOn(5, new Dictionary<string, object>
		{
			{ "selectedLevel", 4 }, { "Level4", "{\"score\": 9000,\"stars\": 1,\"time\": 0,\"turns\": 0}" },
		});
		string output = session.Run(Levels.Play + Levels.WinLevel4 + "show " + Win + "\ntap " + Win + "/btnNext\nwait 8\nshow " + Bar + "\n", "--age", "under");

		string window = Levels.After(output, "show " + Win);
		Assert.Contains(Win + "/Star1 sprite=hhLvlStar_0002", window);
		Assert.Contains(Win + "/StarScore1 text=\"\"", window);
		Assert.Contains(Win + "/txtScore text=\"7,500 PTS\"", window);
		Assert.DoesNotContain("txtBooBucks", window);
		Assert.Contains(Bar + "/txtLevel text=\"LEVEL 4\"", Levels.After(output, "show " + Bar));
		string prefs = File.ReadAllText(session.PrefsFile);
		Assert.Contains("\"Level4\": \"{\\\"score\\\": 9000,\\\"stars\\\": 1", prefs);
		Assert.Contains("\"highestLevel\": 5,", prefs);
		Assert.Contains("\"money\": 0,", prefs);
	}

	// Level 5 asks for 5,000 points over its four floors: floors cleared (here by the debug
	// console, each with one visitor in it) for fewer points lose, and the level is not recorded
	// as completed. The lose window's Menu leaves for the main menu, and the level is played
	// afresh from there.
	[Fact]
	public void ClearingEveryFloorShortOfTheTargetScoreLoses()
	{
		HostSession session = Levels.PlayerOn(5);
		string script = Levels.Play + "show " + Hud + "TargetScore\n";
		for(int row = 0; row < 4; row++)
		{
			// Two columns apart from the floor below, out of reach of any ghost placed there.
			script += "room " + row + " " + (row % 2 == 0 ? 5 : 3) + "\nwait 1\nconsole ClearFloor\nwait 4\n";
		}
		string output = session.Run(script + "show " + Lose + "/txtMessage\ntap " + Lose + "/btnMenu\nwait 4\n"
			+ "show UpperCenterAnchor/BooBucksButton/txtBooBucks\n" + Levels.Play.Substring("wait 8\n".Length) + "board\n", "--age", "under");

		Assert.Contains("TargetScore/txtTarget text=\"5,000\"", Levels.After(output, "show " + Hud + "TargetScore"));
		Assert.Contains("txtMessage text=\"YOU NEEDED 5,000 POINTS!\"", Levels.After(output, "show " + Lose + "/txtMessage"));
		Assert.Contains("scene: MainMenu\nUpperCenterAnchor/BooBucksButton/txtBooBucks text=\"100\"", Levels.After(output, "show UpperCenterAnchor/BooBucksButton/txtBooBucks"));
		Assert.Contains("board: moves 0, free rooms 14, floors cleared 0, score 0", Levels.After(output, "board"));
		string prefs = File.ReadAllText(session.PrefsFile);
		Assert.Contains("\"levelsCompleted\": \"[]\"", prefs);
		Assert.Contains("\"money\": 100,", prefs);
	}

	// In play: the back key opens the options and closes the top window, the menu key opens and
	// closes them; restart plays the level afresh, back leaves it for the menu.
	[Fact]
	public void InGameKeysAndButtons()
	{
		string output = Levels.PlayerOn(1).Run(Levels.Play + "room 0 4\nwait 1\n"
			+ "key Escape\nwait 1\nshow " + Options + "\nkey Escape\nwait 1\nshow " + Options + "\n"
			+ "key Menu\nwait 1\nshow " + Options + "\nkey Menu\nwait 1\nshow " + Options + "\n"
			+ "board\ntap Main Camera/UI/UpperLeftAnchor/btnRestart\nwait 7\nboard\n"
			+ "tap Main Camera/UI/UpperLeftAnchor/btnBack\nwait 4\nshow " + Bar + "/txtLevel\n", "--age", "under");

		string[] shows = output.Split("> show " + Options + "\n");
		Assert.Contains(Options + "/OptionsMenu/btnOK", shows[1]);
		Assert.DoesNotContain("OptionsMenu", shows[2].Substring(0, shows[2].IndexOf("> ")));
		Assert.Contains(Options + "/OptionsMenu/btnOK", shows[3]);
		Assert.DoesNotContain("OptionsMenu", shows[4].Substring(0, shows[4].IndexOf("> ")));
		Assert.Contains("board: moves 1,", Levels.After(output, "board"));
		Assert.Contains("board: moves 0, free rooms 9,", Levels.After(output, "board", output.IndexOf("btnRestart")));
		Assert.Contains("scene: MainMenu\n" + Bar + "/txtLevel text=\"LEVEL 1\"", Levels.After(output, "show " + Bar + "/txtLevel"));
	}

	// Level 10, the last of the data, climbed and won as the highest level (each floor with a
	// visitor cleared by the debug console's ClearFloor). Its 17 floors come from three chunks:
	// chunk 5 twice (floors 0 to 13) and chunk 6 (floors 14 to 16, four rooms, columns 5 to 2),
	// painted as the camera climbs; nothing above. Back on the menu the strip still browses both
	// ways, and no level's record is reset.
	[Fact]
	public void ClimbingTheLastLevelPaintsItsLastChunkAndWinningItLeavesTheMenuAndTheRecordsAsTheyWere()
	{
		Dictionary<string, object> records = new Dictionary<string, object>();
		for(int level = 1; level <= 10; level++)
		{
			records["Level" + level] = "{\"score\": 100,\"stars\": 1,\"time\": 0,\"turns\": 0}";
		}
		string script = Levels.Play + "show Main Camera/UI/UpperLeftAnchor/Floors\n";
		for(int floor = 0; floor < 17; floor++)
		{
			// Floors 0 and 7 start with an imp, 2 and 9 with a guest; the rest get the queue's front.
			script += (floor < 14 && (floor % 7 == 0 || floor % 7 == 2) ? "" : "room " + floor + " 3\nwait 1\n") + "console ClearFloor\nwait 4\nboard\n";
		}
		for(int pull = 0; pull < 6; pull++)
		{
			script += "tap Main Camera/UI/MiddleCenterAnchor/SlotMachineWindow(Clone)/HandleWindow/Handle\nwait 6\n";
		}
		HostSession session = Levels.PlayerOn(10, records);
		string output = session.Run(script + "wait 3\ntap " + Win + "/btnNext\nwait 10\nshow " + Bar + "/txtLevel\n"
			+ "drag -300 0 1024 900\nwait 3\ndrag 300 0 1024 900\nwait 3\nshow " + Bar + "/txtLevel\n", "--age", "under");
		Assert.Contains("Floors/txtTotalFloors text=\"17\"", output);
		Assert.Matches(@"row 6 y=\d+ score \d+/2: 5=\S+ 4=\S+ 3=\S+\n", output);
		Assert.DoesNotContain("row 14 ", output.Substring(0, output.IndexOf("floors cleared 10,")));
		Assert.Matches(@"floors cleared 10,.*\nrow 14 y=1304 score \d+/2: 5=\S+ 4=\S+ 3=\S+ 2=\S+\n", output);
		Assert.Matches(@"floors cleared 12,.*\nrow 16 y=1304 ", output);
		Assert.DoesNotMatch(@"row 1[7-9] ", output);
		Assert.Contains("Flurry: level_completed level=10", output);
		Assert.Contains(Bar + "/txtLevel text=\"LEVEL 10\"", Levels.After(output, "show " + Bar + "/txtLevel"));
		Assert.DoesNotContain(Bar + "/txtLevel text=\"LEVEL 10\"", Levels.After(output, "show " + Bar + "/txtLevel", output.IndexOf("drag 300")));
		Assert.DoesNotContain("Exception", output);
		string prefs = File.ReadAllText(session.PrefsFile);
		Assert.Equal(10, Regex.Matches(prefs, Regex.Escape("score\\\": 100,")).Count);
	}
}
