using System.Collections.Generic;
using System.IO;
using System.Text.Json;

// Into a level as a player gets there: a saved profile that has reached the level (written into
// the prefs file), then the menu's Start, the level brief's Play and the level's intro.
public static class Levels
{
	// From the start of the run to the level in play, its intro over (about 20 s of game time).
	public const string Play = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\ntap MiddleCenterAnchor/LevelBriefingScreen/btnPlay\nwait 6\n";

	// Level 4 (turn limit, 8 moves, two scare points a floor) has a fixed queue: ghost, adult,
	// adult, chef ghost, adult, adult, ghost, adult, adult. A ghost in the middle room of a floor
	// and an adult either side clear it (7,500 points over three floors: one star): a win.
	public const string WinLevel4 = "room 0 4\nwait 1\nroom 0 5\nwait 1\nroom 0 3\nwait 5\n"
		+ "room 1 4\nwait 1\nroom 1 5\nwait 1\nroom 1 3\nwait 5\n"
		+ "room 2 4\nwait 1\nroom 2 5\nwait 1\nroom 2 3\nwait 8\n";

	// A session whose player has reached `level` and has it picked, tutorials off; run it with
	// `--age under` (no Facebook popup over the menu).
	public static HostSession PlayerOn(int level, Dictionary<string, object> more = null)
	{
		Dictionary<string, object> prefs = new Dictionary<string, object>
		{
			{ "highestLevel", level }, { "selectedLevel", level }, { "tutorialEnabled", 0 },
		};
		for(int l = 1; l <= level; l++)
		{
			prefs["Level" + l] = "{\"score\": 0,\"stars\": 0,\"time\": 0,\"turns\": 0}";
		}
		if(more != null)
		{
			foreach(KeyValuePair<string, object> pair in more)
			{
				prefs[pair.Key] = pair.Value;
			}
		}
		HostSession session = new HostSession();
		File.WriteAllText(session.PrefsFile, JsonSerializer.Serialize(prefs));
		return session;
	}

	// A player on level 7 (classic, with the scare meter) with the lightning talisman unlocked, who
	// owns the given talismans (id, count), has the given one picked and the given Boo Bucks.
	public static HostSession PlayerOnLevel7(Dictionary<int, int> owned, int selectedTalisman, int money, Dictionary<string, object> more = null)
	{
		Dictionary<string, object> inventory = new Dictionary<string, object>();
		foreach(KeyValuePair<int, int> talisman in owned)
		{
			inventory[talisman.Key.ToString()] = new { id = talisman.Key, amountOwned = talisman.Value };
		}
		Dictionary<string, object> prefs = new Dictionary<string, object>
		{
			{ "money", money }, { "lightningUnlocked", "True" }, { "selectedTalisman", selectedTalisman },
			{ "talismanInventory", JsonSerializer.Serialize(inventory) },
		};
		if(more != null)
		{
			foreach(KeyValuePair<string, object> pair in more)
			{
				prefs[pair.Key] = pair.Value;
			}
		}
		return PlayerOn(7, prefs);
	}

	// What a command printed: from its echo to the next command's.
	public static string After(string output, string command, int from = 0)
	{
		int start = output.IndexOf("> " + command + "\n", from) + command.Length + 3;
		int end = output.IndexOf("\n> ", start);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}
}
