using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Level 1 won through play (see PlayTests): the rich guest on the second floor drops a token, the
// debug console's AddToken adds more. With tokens, the level ends on the slot machine; the end
// window follows when they are gone.
public class SlotMachineTests
{
	const string Window = "Main Camera/UI/MiddleCenterAnchor/SlotMachineWindow(Clone)";
	const string Money = "Main Camera/UI/UpperRightAnchor/Money/txtMoney";
	const string End = "Main Camera/UI/MiddleCenterAnchor/RetryWindowContainer(Clone)";

	static string WinLevel1(int tokensAdded)
	{
		string script = Levels.Play + "room 0 4\nwait 1\nroom 0 3\nwait 6\nroom 1 4\nwait 1\nroom 1 3\nwait 6\n";
		for(int i = 0; i < tokensAdded; i++)
		{
			script += "console AddToken\n";
		}
		return script + "room 2 4\nwait 1\nroom 2 3\nwait 8\nshow Main Camera/UI/MiddleCenterAnchor\n";
	}

	// Each pull spends a token and, when the reels stop, pays what the line shows: three alike Boo
	// Bucks pay their amount, three talismans a talisman, anything else nothing.
	[Fact]
	public void PullsSpendTheTokensPayTheLineAndEndOnTheEndWindow()
	{
		HostSession session = Levels.PlayerOn(1, new Dictionary<string, object> { { "talismanInventory", "{\"0\":{\"id\":0,\"amountOwned\":2}}" } });
		string pull = "show " + Money + "\ntap " + Window + "/HandleWindow/Handle\nwait 4\nshow " + Window + "\nshow " + Money + "\n";
		string output = session.Run(WinLevel1(1) + pull + pull + "wait 2\nshow Main Camera/UI/MiddleCenterAnchor\nboard\n", "--age", "under");

		string ended = Levels.After(output, "show Main Camera/UI/MiddleCenterAnchor");
		Assert.Contains(Window + "/HandleWindow/Handle sprite=SlotHandle rect=", ended);
		Assert.DoesNotContain("RetryWindowContainer", ended);
		int talismans = 0;
		int at = 0;
		for(int spin = 0; spin < 2; spin++)
		{
			at = output.IndexOf("> tap " + Window + "/HandleWindow/Handle", at + 1);
			int before = int.Parse(Levels.After(output, "show " + Money, output.LastIndexOf("> show " + Money, at)).Split('"')[1].Replace(",", ""));
			string reels = Levels.After(output, "show " + Window, at);
			int after = int.Parse(Levels.After(output, "show " + Money, at).Split('"')[1].Replace(",", ""));
			List<string> line = new List<string>();
			for(int reel = 1; reel <= 3; reel++)
			{
				Match face = Regex.Match(reels, "/Reel" + reel + "/Talisman3 sprite=(\\w+)(\n.*/Reel" + reel + "/Talisman3/Label text=\"(\\d+)\")?");
				line.Add(face.Groups[1].Value + face.Groups[3].Value);
			}
			bool alike = line[0] == line[1] && line[1] == line[2];
			Assert.Equal(alike && line[0].StartsWith("BooBucks") ? int.Parse(line[0].Substring(8)) : 0, after - before);
			talismans += alike && line[0] == "hh_talstorm01" ? 1 : 0;
			// The lights, lit by the spin, go off when the handle is ready again, not after the last token.
			Assert.Contains(Window + "/Lights/Light1 sprite=" + (spin == 0 ? "hhSlotLightOff" : "hhSlotLightOn"), reels);
		}
		string end = Levels.After(output, "show Main Camera/UI/MiddleCenterAnchor", output.IndexOf("> wait 2\n", at));
		Assert.Contains(End + "/txtLevel text=\"LEVEL 1\"", end);
		Assert.DoesNotContain(Window, end);
		Assert.Contains("tokens 0", Levels.After(output, "board"));
		Assert.Contains("amountOwned\\\":" + (2 + talismans) + "}", File.ReadAllText(session.PrefsFile));
		Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("btnPlay")));
	}

	// Cash-out turns three tokens into 15,000 Boo Bucks; with none left the end window follows.
	[Fact]
	public void CashOutTurnsThreeTokensInto15000AndEndsOnTheEndWindow()
	{
		HostSession session = Levels.PlayerOn(1);
		string output = session.Run(WinLevel1(2) + "show Main Camera/UI/UpperRightAnchor/txtTokens\ntap " + Window + "/HandleWindow/btnCashout\nwait 1\nshow " + Money + "\n"
			+ "wait 1.5\nshow " + End + "/txtBooBucks\nboard\n", "--age", "under");

		Assert.Contains("txtTokens text=\"3\"", Levels.After(output, "show Main Camera/UI/UpperRightAnchor/txtTokens"));
		Assert.Contains("txtMoney text=\"15,000\"", Levels.After(output, "show " + Money));
		Assert.Contains(End + "/txtBooBucks text=\"2,500\"", Levels.After(output, "show " + End + "/txtBooBucks"));
		Assert.Contains("tokens 0", Levels.After(output, "board"));
		Assert.Contains("\"money\": 17500,", File.ReadAllText(session.PrefsFile));
		Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("btnPlay")));
	}

	// Level 3 (timed, four floors) won with tokens (a floor's visitor may drop more): the machine
	// stops the clock and takes the taps meant for the HUD's back and restart and for the rooms;
	// when the tokens are spent the win window shows, and the pad's A retries from it.
	[Fact]
	public void TheMachineHoldsTheLevelAsItEndedUntilTheEndWindow()
	{
		string script = Levels.Play + "console AddToken\nconsole AddToken\n";
		for(int floor = 0; floor < 4; floor++)
		{
			script += "room " + floor + " 4\nwait 1\nconsole ClearFloor\nwait 5\n";
		}
		script += "show Main Camera/UI/UpperCenterAnchor/Timer/txtTime\nboard\nwait 200\nshow Main Camera/UI/UpperCenterAnchor/Timer/txtTime\n"
			+ "tap Main Camera/UI/UpperLeftAnchor/btnBack\ntap Main Camera/UI/UpperLeftAnchor/btnRestart\nroom 3 3\nwait 1\nboard\n";
		for(int pull = 0; pull < 6; pull++)
		{
			script += "tap " + Window + "/HandleWindow/Handle\nwait 6\n";
		}
		string output = Levels.PlayerOn(3).Run(script + "show Main Camera/UI/MiddleCenterAnchor\npad a\nwait 3\n", "--age", "under");
		string[] clock = Regex.Matches(output, "txtTime text=\"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(clock[0], clock[1]);
		string[] boards = Regex.Matches(output, "board: .*").Select(m => m.Value).ToArray();
		Assert.Contains("floors cleared 4", boards[0]);
		Assert.Equal(boards[0], boards[1]);
		Assert.Single(Regex.Matches(output, "Flurry: level_completed level=3"));
		string end = Levels.After(output, "show Main Camera/UI/MiddleCenterAnchor");
		Assert.Contains(End + "/txtLevel text=\"LEVEL 3\"", end);
		Assert.DoesNotContain("LoseWindow", end);
		Assert.DoesNotContain("SlotMachineWindow", end);
		Assert.Contains("Flurry: level_replay level=3", output.Substring(output.IndexOf("> pad a")));
	}
}
