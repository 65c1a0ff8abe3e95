using System;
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
		string closing = After(output, "> tap " + Window + "/btnOK");
		Assert.DoesNotContain("Sound: ", closing);
		Assert.DoesNotContain(Window, closing);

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
		string[] shows = output.Split("> show ");
		Assert.Contains("btnFacebook/Label text=\"DISCONNECT\"", shows[1]);
		Assert.Contains("btnFacebook/Label text=\"DISCONNECT\"", shows[2]);
		Assert.Contains("btnFacebook/Label text=\"CONNECT\"", shows[3]);
		Assert.Contains("btnGPGS/Label text=\"DISCONNECT\"", shows[4]);
	}

	[Fact]
	public void InPlayOptionsPauseTheGameUntilOk()
	{
		const string open = "wait 1\ntap Main Camera/UI/OptionsButtonAnchor/btnOptions\nwait 1\n";
		HostSession paused = new HostSession();
		string output = paused.Run(open + "show Main Camera/UI/OptionsAnchor\n", "--scene", "Game");
		Assert.Contains("OptionsAnchor/OptionsMenu/btnOK", output);
		Assert.Equal(0f, TimeScale(paused));

		HostSession resumed = new HostSession();
		output = resumed.Run(open + "tap Main Camera/UI/OptionsAnchor/OptionsMenu/btnOK\nwait 1\nshow\n", "--scene", "Game");
		Assert.DoesNotContain("OptionsAnchor/OptionsMenu", After(output, "> show"));
		Assert.Equal(1f, TimeScale(resumed));
	}

	static float TimeScale(HostSession session)
	{
		return (float)session.Type("Stubs", "UnityEngine.Time").GetProperty("timeScale").GetValue(null);
	}

	static string After(string output, string line)
	{
		int at = output.LastIndexOf(line, StringComparison.Ordinal);
		Assert.True(at >= 0, "no line " + line);
		return output.Substring(at + line.Length);
	}
}
