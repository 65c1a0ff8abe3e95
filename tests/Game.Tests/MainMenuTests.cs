using System.Collections.Generic;
using Xunit;

public class MainMenuTests
{
	const string Menu = "MiddleCenterAnchor/MainMenuScreen";

	// The back key closes the start's Facebook prompt. Opens the credits, store and friends
	// leaderboard from the menu and comes back each time (a button, or the back key on the window
	// on top), then asks to leave with the back key: the device's back-out is cancelled, "no"
	// closes the prompt, a second back key closes it too, and "yes" quits the game.
	[Fact]
	public void MenuScreensComeBackAndTheBackKeyAsksBeforeQuitting()
	{
		List<string> steps = Steps(new HostSession().Run(
			"wait 8\nkey Escape\n" +
			"tap " + Menu + "/btnCredits\nshow\n" +
			"tap MiddleCenterAnchor/Credits/btnBack\nshow\n" +
			"tap " + Menu + "/btnStore\nshow\n" +
			"tap Store/MiddleCenterAnchor/btnBack\nshow\n" +
			"tap " + Menu + "/btnLeaderboards\nshow\n" +
			"tap MiddleCenterAnchor/Leaderboard/btnClose\nshow\n" +
			"tap " + Menu + "/btnCredits\nkey Escape\nshow\n" +
			"tap " + Menu + "/btnLeaderboards\nkey Escape\nshow\n" +
			"quit\n" +
			"key Escape\nwait 0.5\nshow\n" +
			"tap MiddleCenterAnchor/ConfirmExitScreen/btnCancel\nshow\n" +
			"key Escape\nkey Escape\nshow\n" +
			"key Escape\nwait 0.5\ntap MiddleCenterAnchor/ConfirmExitScreen/btnOkay\nwait 1\n" +
			"show\n"));

		string[] shows = steps.FindAll(s => s.StartsWith("> show")).ToArray();
		Assert.Equal(11, shows.Length);

		// Credits: in place of the menu and its logo; Back returns to both.
		Assert.Contains("MiddleCenterAnchor/Credits/Title text=\"CREDITS\"", shows[0]);
		Assert.DoesNotContain(Menu + "/btnStore", shows[0]);
		Assert.DoesNotContain("UpperCenterAnchor/GameLogo", shows[0]);
		Assert.DoesNotContain("FacebookLoginPopup", shows[0]);
		Assert.DoesNotContain("ConfirmExitScreen", shows[0]);
		AssertMenu(shows[1]);
		Assert.DoesNotContain("MiddleCenterAnchor/Credits", shows[1]);

		// Store: in place of the menu; Back returns to it.
		Assert.Contains("Store/MiddleCenterAnchor/btnBack", shows[2]);
		Assert.DoesNotContain(Menu + "/btnStore", shows[2]);
		AssertMenu(shows[3]);
		Assert.DoesNotContain("Store/MiddleCenterAnchor", shows[3]);

		// Friends leaderboard: over the menu; its close button hides it.
		Assert.Contains("MiddleCenterAnchor/Leaderboard/btnClose", shows[4]);
		AssertMenu(shows[5]);
		Assert.DoesNotContain("MiddleCenterAnchor/Leaderboard", shows[5]);

		// The back key closes the window on top.
		AssertMenu(shows[6]);
		Assert.DoesNotContain("MiddleCenterAnchor/Credits", shows[6]);
		AssertMenu(shows[7]);
		Assert.DoesNotContain("MiddleCenterAnchor/Leaderboard", shows[7]);

		// Leaving: only "yes" on the prompt quits.
		Assert.Contains("quit cancelled", steps.Find(s => s.StartsWith("> quit")));
		Assert.Contains("MiddleCenterAnchor/ConfirmExitScreen/txtMessage text=\"Do you want to leave the game?\"", shows[8]);
		Assert.DoesNotContain("ConfirmExitScreen", shows[9]);
		AssertMenu(shows[9]);
		Assert.DoesNotContain("ConfirmExitScreen", shows[10]);
		Assert.Equal("> wait 1", steps[steps.Count - 1].Trim());
	}

	static void AssertMenu(string show)
	{
		Assert.Contains(Menu + "/btnStore", show);
		Assert.Contains(Menu + "/btnCredits", show);
		Assert.Contains("UpperCenterAnchor/GameLogo", show);
	}

	// The output cut at each echoed command: "> command" and what it printed.
	static List<string> Steps(string output)
	{
		List<string> steps = new List<string>();
		foreach(string line in output.Replace("\r", "").Split('\n'))
		{
			if(line.StartsWith("> "))
			{
				steps.Add("");
			}
			if(steps.Count > 0)
			{
				steps[steps.Count - 1] += line + "\n";
			}
		}
		return steps;
	}
}
