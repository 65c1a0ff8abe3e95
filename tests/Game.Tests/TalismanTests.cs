using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public class TalismanTests
{
	const string Meter = "Main Camera/UI/MiddleRightAnchor/SpookMeter";
	const string Queue = "Main Camera/UI/LowerLeftAnchor/TileQueueContainer";
	const string Effects = "TalismanEffectContainer";
	// From the menu through the level brief's Play to the end of the level intro.
	const string PlayLevel = "wait 8\ntap MiddleCenterAnchor/MainMenuScreen/MenuBar/btnStart\nwait 3\ntap MiddleCenterAnchor/LevelBriefingScreen/btnPlay\n";

	// The saved profile of a player on level 7 (classic, with the scare meter) with every talisman
	// unlocked, five of each, the given one picked and the given Boo Bucks.
	static HostSession PlayerOnLevel7(int selectedTalisman, int money)
	{
		return Levels.PlayerOnLevel7(new Dictionary<int, int> { { 0, 5 }, { 1, 5 }, { 2, 5 } }, selectedTalisman, money, new Dictionary<string, object> { { "monsterUnlocked", "True" } });
	}

	[Fact]
	public void AFullTierSpendsAPossessionThatSwapsTheFrontVisitorAndEmptiesTheMeter()
	{
		HostSession session = PlayerOnLevel7(0, 0);
		string output = session.Run(PlayLevel + "wait 5\nshow " + Queue + "\n" +
			"console AddScare 25000\nwait 1\nshow " + Meter + "\n" +
			"tap " + Meter + "/TalismanRank2\nwait 0.5\nshow " + Effects + "\nshow Main Camera/UI/TransparentCollider\n" +
			"wait 2\nshow " + Meter + "\nshow " + Queue + "\nshow " + Effects + "\n", "--age", "under");

		string full = Levels.After(output, "show " + Meter);
		Assert.Contains(Meter + "/TalismanIcon/Icon sprite=POSESSION", full);
		Assert.Contains(Meter + "/TalismanIcon/txtQty text=\"5\"", full);
		Assert.Contains(Meter + "/Tier2Bar sprite=TerrometerBar2\n", full);
		Assert.Contains(Meter + "/Tier3Bar sprite=TerrometerBar3 hidden", full);
		Assert.Contains(Meter + "/TalismanRank1/GreenGlow", full);
		Assert.Contains(Meter + "/TalismanRank2/GreenGlow", full);
		Assert.Contains(Meter + "/TalismanRank3/MoneyLabel/txtValue text=\"17,500\"", full);

		Assert.Contains("Sound: 33_soul_swap_2", Levels.After(output, "tap " + Meter + "/TalismanRank2"));
		Assert.Contains(Effects + "/PossessionEffects(Clone)/SoulSwirl", Levels.After(output, "show " + Effects));
		Assert.Contains("TransparentCollider rect=(0,0,2048,1536)", Levels.After(output, "show Main Camera/UI/TransparentCollider"));

		int spent = output.IndexOf("> wait 2\n");
		string used = Levels.After(output, "show " + Meter, spent);
		Assert.Contains(Meter + "/TalismanIcon/txtQty text=\"4\"", used);
		Assert.Contains(Meter + "/Tier2Bar sprite=TerrometerBar2 hidden", used);
		Assert.Contains(Meter + "/TalismanRank1/MoneyLabel/txtValue text=\"10,000\"", used);
		Assert.Contains(Meter + "/TalismanRank2/MoneyLabel/txtValue text=\"15,000\"", used);
		Assert.DoesNotContain("GreenGlow", used);

		// The front visitor became the level's visitor 12 (the Red Imp of its monster pack),
		// boosted; the others stay in line.
		string[] before = Cards(Levels.After(output, "show " + Queue));
		string after = Levels.After(output, "show " + Queue, spent);
		Assert.Equal(new[] { "Monster_RedImp", before[1], before[2] }, Cards(after));
		Assert.Matches(@"TalismanEffectOverlay sprite=TalismanEffectOverlay\n[^\n]*Monster_RedImp_Queue", after);
		Assert.Equal(Effects + "\n", Levels.After(output, "show " + Effects, spent).Replace("scene: Game\n", ""));
		Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("btnPlay")));
		Assert.Equal(4, Owned(session, 0));
	}

	// The giant monster's tiers need 12,000, 30,000 and 50,000 scare: a skull lights only at its
	// threshold, the meter stops at the last, taps are not taken during the level intro, and a tier
	// not reached, short of its Boo Bucks, opens the Boo Bucks store.
	[Fact]
	public void ASkullLightsAtItsTiersThresholdAndAnUnreachedTierShortOfMoneyOpensTheStore()
	{
		HostSession session = PlayerOnLevel7(2, 17499);
		string output = session.Run(PlayLevel + "wait 1\ntap " + Meter + "/TalismanRank1\nwait 4\n" +
			"console AddScare 11999\nwait 1\nshow " + Meter + "\n" +
			"console AddScare 1\nwait 1\nshow " + Meter + "\n" +
			"console AddScare 17999\nwait 1\nshow " + Meter + "\n" +
			"console AddScare 1\nwait 1\nshow " + Meter + "\n" +
			"console AddScare 40000\nwait 1\nshow " + Meter + "\nwhere " + Meter + "/Tier3Bar\n" +
			"console AddScare -1\nwait 1\nshow " + Meter + "\n" +
			"listen STORE_OPEN string bool string\ntap " + Meter + "/TalismanRank3\nwait 0.5\nshow Main Camera/UI/MiddleCenterAnchor/StoreOverlay/Container/BooBucks\n", "--age", "under");

		string[] meters = output.Split("> show " + Meter + "\n");
		Assert.DoesNotContain("scaremeter_buy-out_cash_register", output);
		Assert.Equal(new[] { false, false, false }, Lit(meters[1]));
		Assert.Equal(new[] { true, false, false }, Lit(meters[2]));
		Assert.Equal(new[] { true, false, false }, Lit(meters[3]));
		Assert.Equal(new[] { true, true, false }, Lit(meters[4]));
		Assert.Equal(new[] { true, true, true }, Lit(meters[5]));
		Assert.Contains(Meter + "/Tier3Bar at (1888,968)", output);
		Assert.Equal(new[] { true, true, false }, Lit(meters[6]));

		Assert.Contains("heard STORE_OPEN BOOBUCKS True \n", output);
		Assert.Contains("BooBucks/txtBooBucks text=\"17,499\"", output);
		Assert.Equal(5, Owned(session, 2));
	}

	// Boo Bucks buy a tier at 10,000, 15,000 and 17,500 (42,500 buys all three and leaves none):
	// each fills the meter to it and lights its skull, and a bought tier is then used like an
	// earned one.
	[Fact]
	public void BooBucksBuyEachTierAtItsPriceAndTheBoughtTierIsThenUsed()
	{
		HostSession session = PlayerOnLevel7(1, 42500);
		string output = session.Run(PlayLevel + "wait 5\n" +
			"tap " + Meter + "/TalismanRank1\nwait 1\nshow " + Meter + "\n" +
			"tap " + Meter + "/TalismanRank2\nwait 1\nshow " + Meter + "\n" +
			"tap " + Meter + "/TalismanRank3\nwait 1.5\nshow " + Meter + "\n" +
			"tap " + Meter + "/TalismanRank3\nwait 2\nshow " + Meter + "\n", "--age", "under");

		string[] meters = output.Split("> show " + Meter + "\n");
		Assert.Equal(new[] { true, false, false }, Lit(meters[1]));
		Assert.Equal(new[] { true, true, false }, Lit(meters[2]));
		Assert.Equal(new[] { true, true, true }, Lit(meters[3]));
		Assert.Equal(3, Regex.Matches(output, "Sound: scaremeter_buy-out_cash_register").Count);

		Assert.Contains("Sound: 30_rainloop3", Levels.After(output, "tap " + Meter + "/TalismanRank3", output.IndexOf("> wait 1.5\n")));
		Assert.Equal(new[] { false, false, false }, Lit(meters[4]));
		Assert.Equal(4, Owned(session, 1));
		Assert.Contains("\"money\": 0", File.ReadAllText(session.PrefsFile));
	}

	// The giant monster's tile effects mark the five floors in play top floor first: its first
	// tier adds 1 to each room of the bottom floor only; once the monster has passed (about 8 s),
	// its second adds 1 more to the bottom three.
	[Fact]
	public void TheGiantMonstersTiersRaiseTheRoomsOfTheBottomFloors()
	{
		string output = Floors(PlayerOnLevel7(2, 0).Run(PlayLevel + "wait 5\nconsole AddScare 12000\nwait 1\ntap " + Meter + "/TalismanRank1\nboard\n"
			+ "wait 8\nconsole AddScare 30000\nwait 1\ntap " + Meter + "/TalismanRank2\nboard\n", "--age", "under"));
		Assert.Contains("row 2 score 0/2: 5=free 4=free 3=free 2=free\nrow 1 score 0/2: 5=free 4=free 3=free\nrow 0 score 0/2: 5=free+1 4=free+1 3=free+1 2=free+1\n", Levels.After(output, "board"));
		Assert.Contains("row 3 score 0/2: 5=free 4=free 3=free 2=free\nrow 2 score 0/2: 5=free+1 4=free+1 3=free+1 2=free+1\nrow 1 score 0/2: 5=free+1 4=free+1 3=free+1\nrow 0 score 0/2: 5=free+2 4=free+2 3=free+2 2=free+2\n", Levels.After(output, "board", output.IndexOf("> console AddScare 30000")));
	}

	// The board's floors without their heights on screen.
	static string Floors(string output)
	{
		return Regex.Replace(output, @"(row \d+) y=-?\d+", "$1");
	}

	// Whether each tier's skull is lit (its green glow shown).
	static bool[] Lit(string meter)
	{
		return Enumerable.Range(1, 3).Select(tier => meter.Contains(Meter + "/TalismanRank" + tier + "/GreenGlow")).ToArray();
	}

	// The visitors of the queue's cards, front first.
	static string[] Cards(string queue)
	{
		return Regex.Matches(queue, @"/([A-Za-z]+_[A-Za-z]+)_Queue\(Clone\)").Select(m => m.Groups[1].Value).ToArray();
	}

	// How many of a talisman the saved profile owns.
	static int Owned(HostSession session, int id)
	{
		JsonDocument prefs = JsonDocument.Parse(File.ReadAllText(session.PrefsFile));
		JsonDocument inventory = JsonDocument.Parse(prefs.RootElement.GetProperty("talismanInventory").GetString());
		return inventory.RootElement.GetProperty(id.ToString()).GetProperty("amountOwned").GetInt32();
	}
}
