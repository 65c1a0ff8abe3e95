using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Xunit;

public class LevelBriefTests
{
	const string Brief = "MiddleCenterAnchor/LevelBriefingScreen";
	const string OpenBrief = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\n";

	// A player on level 7 who scored 4,500 on it with two stars and owns the given talismans.
	static HostSession PlayerOnLevel7(Dictionary<int, int> owned, int selectedTalisman, int money)
	{
		return Levels.PlayerOnLevel7(owned, selectedTalisman, money, new Dictionary<string, object> { { "Level7", "{\"score\": 4500,\"stars\": 2,\"time\": 0,\"turns\": 0}" } });
	}

	[Fact]
	public void BriefShowsTheLevelPicksATalismanAndPlaysIntoTheLevelIntro()
	{
		HostSession session = PlayerOnLevel7(new Dictionary<int, int> { { 0, 5 }, { 1, 2 } }, 0, 0);
		string output = session.Run(OpenBrief +
			"show " + Brief + "\n" +
			"tap " + Brief + "/btnClose\nwait 1\nshow MiddleCenterAnchor\n" +
			"tap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\n" +
			"tap " + Brief + "/btnTalisman\nwait 1.5\n" +
			"tap " + Brief + "/TalismanSelect/TAL_LIGHTNING_NAME_Talisman\nwait 2\n" +
			"show " + Brief + "/btnTalisman\n" +
			"tap " + Brief + "/btnPlay\nwait 2.5\nshow\n", "--age", "under");

		string brief = After(output, "show " + Brief);
		Assert.Contains(Brief + "/txtLevel text=\"LEVEL 7\"", brief);
		Assert.Contains(Brief + "/txtObjectiveInfo text=\"SCARE 5 FLOORS OF GUESTS\"", brief);
		Assert.Contains(Brief + "/txtScore text=\"4,500\"", brief);
		Assert.Contains(Brief + "/btnTalisman/Icon sprite=POSESSION", brief);
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"5\"", brief);
		string menu = After(output, "show MiddleCenterAnchor");
		Assert.Contains("MiddleCenterAnchor/MainMenuScreen", menu);
		Assert.DoesNotContain("LevelBriefingScreen", menu);

		string picked = After(output, "show " + Brief + "/btnTalisman");
		Assert.Contains(Brief + "/btnTalisman/Icon sprite=LIGHTNING", picked);
		Assert.Contains(Brief + "/btnTalisman/txtQty text=\"2\"", picked);

		string game = output.Substring(output.IndexOf("> tap " + Brief + "/btnPlay"));
		Assert.Contains("scene: Game", game);
		Assert.Contains("Main Camera/UI/MiddleCenterAnchor/LevelStartPopup sprite=LevelStartCard rect=(512,420,1000,800)", game);
		Assert.Contains("LevelStartPopup/txtBanner text=\"LEVEL 7\"", game);
		Assert.Contains("LevelStartPopup/txtObjectiveInfo text=\"Scare 5 floors of guests\"", game);
		Assert.Contains("TileSystemContainer/RoomLayer/chunk_0_0/HotelRoom(Clone)/RoomTop", game);
		Assert.Contains("TalismanEffectContainer/LightningEffects(Clone)", game);
		Assert.DoesNotContain("Exception", game);
		Assert.Contains("\"selectedTalisman\": 1", File.ReadAllText(session.PrefsFile));
	}

	[Fact]
	public void PlayWithoutThePickedTalismanOffersTheTalismanOrBundleStoreInstead()
	{
		string script = OpenBrief + "tap " + Brief + "/btnPlay\nwait 1\nshow " + Brief + "/NoTalismanPopup\n" +
			"tap " + Brief + "/NoTalismanPopup/btnGetMore\nwait 0.5\nshow\n";
		Dictionary<int, int> possessionOnly = new Dictionary<int, int> { { 0, 5 } };

		string poor = RunWatchingStore(PlayerOnLevel7(possessionOnly, 1, 0), script);
		Assert.Contains(Brief + "/NoTalismanPopup/Icon sprite=LIGHTNING", poor);
		Assert.Contains("heard STORE_OPEN BUNDLE True LIGHTNING", poor);
		Assert.Contains("scene: MainMenu", After(poor, "show"));
		Assert.DoesNotContain("NoTalismanPopup", After(poor, "show"));
		Assert.DoesNotContain("scene: Game", poor);

		string rich = RunWatchingStore(PlayerOnLevel7(possessionOnly, 1, 3000), script);
		Assert.Contains("heard STORE_OPEN TALISMAN False LIGHTNING", rich);
		Assert.DoesNotContain("heard STORE_OPEN BUNDLE", rich);
		Assert.DoesNotContain("scene: Game", rich);
	}

	// What a command printed: from its echo to the next command's.
	static string After(string output, string command)
	{
		int start = output.IndexOf("> " + command + "\n") + command.Length + 3;
		int end = output.IndexOf("\n> ", start);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}

	// Runs the host like HostSession.Run, and writes each STORE_OPEN message the game sends into
	// the output as `heard STORE_OPEN PAGE REALMONEY TALISMAN`.
	static string RunWatchingStore(HostSession session, string script)
	{
		StringWriter output = new StringWriter();
		Type messenger = session.Type("Stubs", "Messenger`3").MakeGenericType(typeof(string), typeof(bool), typeof(string));
		Action<string, bool, string> watch = (page, realMoney, subtype) => output.WriteLine("heard STORE_OPEN " + page + " " + realMoney + " " + subtype);
		// Listened for once the host has set the engine up (which drops every listener), before the
		// first command.
		TextReader commands = new WatchingReader(script, () => messenger.GetMethod("AddListener").Invoke(null, new object[] { "STORE_OPEN", watch }));
		string[] args = { "--prefs", session.PrefsFile, "--age", "under" };
		session.Type("Host", "Host.Runner").GetMethod("Run").Invoke(null, new object[] { args, commands, output });
		return output.ToString();
	}

	class WatchingReader : StringReader
	{
		Action first;

		public WatchingReader(string script, Action first) : base(script)
		{
			this.first = first;
		}

		public override string ReadLine()
		{
			if(first != null)
			{
				first();
				first = null;
			}
			return base.ReadLine();
		}
	}
}
