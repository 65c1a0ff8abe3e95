/*
 * Drives the options window from the main menu and from a level. It checks that a toggle is kept
 * only through OK and is still set after a restart, and that the social button labels follow
 * connect and disconnect. In play, it checks that the button and window stay inside the screen
 * after the camera moves and that time stands still until OK. OnScreen reads the first printed
 * rect, and TimeScale reads the stub's Time.timeScale by reflection.
 */
using System.Text.RegularExpressions;
using Xunit;

public class OptionsTests
{
	const string Window = "MiddleCenterAnchor/OptionsMenuScreen";
	const string Open = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/btnOptions\nwait 1\n";

	[Fact]
	public void SwitchedOptionIsSavedByOkAndKeptAfterRestart()
	{
		HostSession first = new HostSession();
		string output = first.Run(Open + "tap " + Window + "/SoundButton\ntap " + Window + "/btnOK\nwait 1\nshow MiddleCenterAnchor\n");
		string ok = "> tap " + Window + "/btnOK\n";
		// Skips past the echoed OK tap, so only the closing output is checked: it must have no
		// sound line and no window left.
		string closing = output.Substring(output.IndexOf(ok) + ok.Length);
		Assert.DoesNotContain("Sound: ", closing);
		Assert.DoesNotContain(Window, closing);

		// A new session on the first session's prefs file stands for a restart.
		string again = new HostSession(first.PrefsFile).Run(Open + "show " + Window + "\n"
			+ "tap " + Window + "/btnAbout\nshow " + Window + "/About/VersionNumber\ntap " + Window + "/About/btnEULA\n");
		Assert.Contains(Window + "/MusicButton/On", again);
		Assert.Contains(Window + "/SoundButton sprite", again);
		Assert.DoesNotContain(Window + "/SoundButton/On", again);
		Assert.Contains(Window + "/About/VersionNumber text=\"1.0.0\"", again);
		Assert.Contains("OpenURL: http://www.game-site.example/eula.html", again);
	}

	[Fact]
	public void SocialButtonLabelsFollowConnectAndDisconnect()
	{
		string facebook = Window + "/btnFacebook";
		string output = new HostSession().Run(Open
			+ "tap " + facebook + "\nshow " + facebook + "\n"
			+ "tap MiddleCenterAnchor/FacebookLoginPopup/btnConnect\nwait 1\nshow " + facebook + "\n"
			+ "tap " + facebook + "\nshow " + facebook + "\n"
			+ "tap " + Window + "/btnGPGS\nshow " + Window + "/btnGPGS\n");
		// Splitting on the echoed show gives shows[1] to shows[4] as the output after each show,
		// in order; shows[0] is what came before the first show.
		string[] shows = output.Split("> show ");
		Assert.Contains("btnFacebook/Label text=\"DISCONNECT\"", shows[1]);
		Assert.Contains("btnFacebook/Label text=\"DISCONNECT\"", shows[2]);
		Assert.Contains("btnFacebook/Label text=\"CONNECT\"", shows[3]);
		Assert.Contains("btnGPGS/Label text=\"DISCONNECT\"", shows[4]);
	}

	// In play, after a cleared floor has moved the camera up, the HUD's options button and the
	// window it opens are still on screen, and the loading screen in its middle; the window
	// pauses the level until its OK.
	[Fact]
	public void InPlayOptionsStayOnScreenAsTheCameraClimbsAndPauseTheGameUntilOk()
	{
		const string button = "Main Camera/UI/UpperRightAnchor/btnOptions";
		const string window = "Main Camera/UI/MiddleCenterAnchor/OptionsMenu";
		const string loading = "Main Camera/UI/MiddleCenterAnchor/LoadingScreen";
		HostSession paused = Levels.PlayerOn(1);
		string output = paused.Run(Levels.Play + "room 0 4\nwait 1\nroom 0 3\nwait 6\nboard\nshow " + button + "\n"
			+ "tap " + button + "\nwait 1\nshow " + window + "/btnOK\nwhere " + loading + "\n", "--age", "under");
		// Before the screen checks, the board printout must count one cleared floor.
		Assert.Contains("floors cleared 1,", Levels.After(output, "board"));
		Assert.True(OnScreen(Levels.After(output, "show " + button)), output);
		Assert.True(OnScreen(Levels.After(output, "show " + window + "/btnOK")), output);
		// (1024,768) is the middle of the 2048 x 1536 screen.
		Assert.Contains(loading + " at (1024,768)", output);
		Assert.Equal(0f, TimeScale(paused));
		// Under age the window hides its service buttons, whose labels it still sets on opening.
		Assert.DoesNotContain("Exception", output);

		HostSession resumed = new HostSession();
		// "--scene" "Game" starts straight in the level, without the age argument; after OK the
		// time scale must be back to 1.
		output = resumed.Run("wait 1\ntap " + button + "\nwait 1\ntap " + window + "/btnOK\nwait 1\nshow\n", "--scene", "Game");
		Assert.DoesNotContain(window, Levels.After(output, "show"));
		Assert.Equal(1f, TimeScale(resumed));
	}

	// Whether the first collider `show` printed lies wholly on the 2048 x 1536 screen.
	static bool OnScreen(string shown)
	{
		// Only the first rect is parsed; x and y may be negative, but width and height may not.
		Match rect = Regex.Match(shown, @"rect=\((-?\d+),(-?\d+),(\d+),(\d+)\)");
		Assert.True(rect.Success, shown);
		int[] r = new int[4];
		for(int i = 0; i < 4; i++)
		{
			r[i] = int.Parse(rect.Groups[i + 1].Value);
		}
		// For rect=(512,420,1000,800): 512+1000 = 1512 is within 2048 and 420+800 = 1220 is within
		// 1536, so the rect counts as on screen.
		return r[0] >= 0 && r[1] >= 0 && r[0] + r[2] <= 2048 && r[1] + r[3] <= 1536;
	}

	static float TimeScale(HostSession session)
	{
		// The static property is read from the Stubs assembly with a null target.
		return (float)session.Type("Stubs", "UnityEngine.Time").GetProperty("timeScale").GetValue(null);
	}
}
