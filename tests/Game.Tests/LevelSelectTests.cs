using System.IO;
using Xunit;

public class LevelSelectTests
{
	const string Bar = "MiddleCenterAnchor/MainMenuScreen/MenuBar";
	// The strip names its tiles by column, filled from the last column: level n is "Level (10 - n)".
	const string Tiles = "MiddleCenterAnchor/MainMenuScreen/LevelSelect/LevelSelectScroll/chunk_0_0/";
	const string Arrows = "MiddleCenterAnchor/MainMenuScreen/";

	// A saved profile: levels 1 and 2 open, level 1 won with three stars and level 2 with one.
	static HostSession Profile(string selected, string unlock)
	{
		HostSession session = new HostSession();
		File.WriteAllText(session.PrefsFile, "{\"highestLevel\": 2, \"selectedLevel\": " + selected + ", \"unlockLevel\": \"" + unlock + "\","
			+ " \"Level1\": \"{\\\"score\\\": 5200,\\\"stars\\\": 3,\\\"time\\\": 0,\\\"turns\\\": 0}\","
			+ " \"Level2\": \"{\\\"score\\\": 1800,\\\"stars\\\": 1,\\\"time\\\": 0,\\\"turns\\\": 0}\"}");
		return session;
	}

	// What the n-th `show` of a run printed.
	static string Shown(string output, int n)
	{
		string[] parts = output.Split("> show");
		string part = parts[n + 1];
		int end = part.IndexOf("\n> ");
		return end < 0 ? part : part.Substring(0, end);
	}

	[Fact]
	public void BrowsingByDragAndArrowsShowsEachLevelsNumberStarsLockAndObjective()
	{
		string output = Profile("1", "False").Run(
			"wait 8\nshow " + Bar + "\n"
			+ "drag -100 0 1024 900\nwait 1.5\nshow " + Bar + "\n"
			+ "drag -100 0 1024 900\nwait 1.5\nshow " + Bar + "\nshow " + Tiles + "Level 7\n"
			+ "tap " + Bar + "/btnStart\nshow MiddleCenterAnchor/LevelBriefingScreen\n"
			+ "tap " + Arrows + "NavRightEdge/btnNavRight\nwait 1\nshow " + Bar + "\n"
			+ "tap " + Arrows + "NavRightEdge/btnNavRight\nwait 1\nshow " + Bar + "\n"
			+ "tap " + Arrows + "NavLeftEdge/btnNavLeft\nwait 1\nshow " + Bar + "\n"
			+ "tap " + Arrows + "NavLeftEdge/btnNavLeft\nwait 1\nshow " + Bar + "\n"
			+ "tap " + Arrows + "NavLeftEdge/btnNavLeft\nwait 1\nshow " + Bar + "\n");
		Assert.DoesNotContain("Exception", output);

		string level1 = Shown(output, 0);
		Assert.Contains("txtLevel text=\"LEVEL 1\"", level1);
		Assert.Contains("txtStart text=\"START\"", level1);
		Assert.Contains("ObjectiveIcon sprite=NORMAL", level1);
		Assert.Contains("Star3 sprite=LevelStar\n", level1);

		// Dragged one level on: its one star.
		string level2 = Shown(output, 1);
		Assert.Contains("txtLevel text=\"LEVEL 2\"", level2);
		Assert.Contains("Star1 sprite=LevelStar\n", level2);
		Assert.Contains("Star2 sprite=LevelStar hidden", level2);

		// Level 3 is locked: its tile has the lock and Start does nothing.
		string level3 = Shown(output, 2);
		Assert.Contains("txtLevel text=\"LEVEL 3\"", level3);
		Assert.Contains("txtStart text=\"LOCKED\"", level3);
		Assert.Contains("ObjectiveIcon sprite=TIMED", level3);
		Assert.Contains("Level 7/LevelLock(Clone)", Shown(output, 3));
		Assert.Contains("error: show: no active object MiddleCenterAnchor/LevelBriefingScreen", output);

		// Arrows: right to the next chapter's first level, then the end; left back to the
		// chapter's edge, the highest open level, then the first.
		string[] levels = { "6", "10", "6", "2", "1" };
		for(int i = 0; i < levels.Length; i++)
		{
			Assert.Contains("txtLevel text=\"LEVEL " + levels[i] + "\"", Shown(output, 5 + i));
		}
		Assert.Contains("ObjectiveIcon sprite=ONE_GHOST", Shown(output, 5));
		Assert.Contains("txtStart text=\"START\"", Shown(output, 8));
	}

	[Fact]
	public void AWonLevelIsUnlockedOnTheMenuAndStaysOpen()
	{
		HostSession first = Profile("2", "True");
		string output = first.Run("wait 10\nshow " + Bar + "\nshow " + Tiles + "Level 7\n");
		Assert.Contains("Sound: 06_level_unlock", output);
		Assert.Contains("txtLevel text=\"LEVEL 3\"", Shown(output, 0));
		Assert.Contains("txtStart text=\"START\"", Shown(output, 0));
		Assert.DoesNotContain("LevelLock", Shown(output, 1));
		string prefs = File.ReadAllText(first.PrefsFile);
		Assert.Contains("\"highestLevel\": 3", prefs);
		Assert.Contains("\"unlockLevel\": \"False\"", prefs);
		Assert.Contains("\"Level3\"", prefs);

		// A restart keeps level 3 open and plays no unlock again.
		string again = new HostSession(first.PrefsFile).Run("wait 10\nshow " + Bar + "\nshow " + Tiles + "Level 7\n");
		Assert.DoesNotContain("06_level_unlock", again);
		Assert.Contains("txtStart text=\"START\"", Shown(again, 0));
		Assert.DoesNotContain("LevelLock", Shown(again, 1));
	}
}
