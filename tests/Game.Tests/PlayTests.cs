using Xunit;

// Level 1: floors of rooms 5, 4 and 3 on rows 0 to 2, one scare point a floor, and a fixed queue:
// ghost, adult, ghost, rich guest, ghost, child, then again. A basic ghost scares the rooms beside
// it by one.
public class PlayTests
{
	static string Play(string script)
	{
		string output = Levels.PlayerOn(1).Run(Levels.Play + script, "--age", "under");
		return output.Substring(output.IndexOf("> tap MiddleCenterAnchor/LevelBriefingScreen/btnPlay"));
	}

	// Two floors cleared by taps: each visitor walks or floats into the tapped room, the queue
	// moves up, a tap on a taken room or off the board does nothing; a scared guest clears the
	// floor, the camera climbs a floor, the score and floor counter grow, the rich guest's token
	// flies to the counter.
	[Fact]
	public void TapsPlaceTheQueueAndClearTwoFloors()
	{
		string output = Play("board\nroom 0 4\nwait 1\nroom 0 4\ntapat 1800 300\nboard\nroom 0 3\nwait 6\nboard\nshow Main Camera/UI\n" +
			"room 1 4\nwait 1\nroom 1 3\nwait 6\nboard\nshow Main Camera/UI\n");

		Assert.Contains("row 0 y=904 score 0/1: 5=free 4=free 3=free\nqueue: Ghost_Basic, Guest_Adult, Ghost_Basic", Levels.After(output, "board"));
		string placed = Levels.After(output, "board", output.IndexOf("> tapat"));
		Assert.Contains("board: moves 1, free rooms 8,", placed);
		Assert.Contains("row 0 y=904 score 0/1: 5=free+1 4=Ghost_Basic 3=free+1\nqueue: Guest_Adult, Ghost_Basic, Guest_RichA", placed);

		int first = output.IndexOf("> room 0 3");
		Assert.Contains("board: moves 2, free rooms 6, floors cleared 1, score 1250, tokens 0\nrow 2 y=1004 score 0/1: 5=free 4=free 3=free\nrow 1 y=904 ", Levels.After(output, "board", first));
		string hud = Levels.After(output, "show Main Camera/UI", first);
		Assert.Contains("ScoreBar/txtScore text=\"1,250\"", hud);
		Assert.Contains("Floors/txtCurrentFloor text=\"2\"", hud);
		Assert.Contains("MultiplierEffect/TileScore3 text=\"250\"", hud);
		Assert.Contains("MultiplierEffect/FloorScore text=\"1,000\"", hud);

		int second = output.IndexOf("> room 1 3");
		Assert.Contains("board: moves 4, free rooms 3, floors cleared 2, score 3250, tokens 1\nrow 2 y=904 ", Levels.After(output, "board", second));
		hud = Levels.After(output, "show Main Camera/UI", second);
		Assert.Contains("ScoreBar/txtScore text=\"3,250\"", hud);
		Assert.Contains("ScoreBar/Star1 sprite=hhLvlStar15_0002", hud);
		Assert.Contains("UpperRightAnchor/txtTokens text=\"1\"", hud);
		Assert.Contains("MultiplierEffect/TileScore3 text=\"1,000\"", hud);
		Assert.DoesNotContain("Exception", output);
	}

	// Scare adds up from two ghosts, a guest scares nobody, a ghost placed later scares the guest
	// already beside it; only the bottom floor clears, and a floor already over its target clears
	// as soon as it comes down to the bottom, doubling the multiplier.
	[Fact]
	public void GhostsScareTheirNeighboursAndFloorsClearFromTheBottom()
	{
		string output = Play("room 1 5\nwait 1\nroom 0 5\nwait 1\nroom 1 3\nwait 1\nroom 1 4\nwait 1\nboard\nroom 0 4\nwait 10\nboard\nshow Main Camera/UI/MultiplierEffect\n");

		string before = Levels.After(output, "board");
		Assert.Contains("row 1 y=1004 score 2/1: 5=Ghost_Basic 4=Guest_RichA+2 3=Ghost_Basic\nrow 0 y=904 score 0/1: 5=Guest_Adult 4=free 3=free\n", before);

		string after = Levels.After(output, "board", output.IndexOf("> room 0 4"));
		Assert.Contains("board: moves 5, free rooms 3, floors cleared 2, score 7250, tokens 1", after);
		Assert.Contains("row 2 y=904 score 0/1: 5=free 4=free 3=free", after);
		Assert.Contains("MultiplierBurst/txtMultiplier text=\"2×\"", output);
		Assert.Contains("MultiplierEffect/FloorScore text=\"4,000\"", output);
	}

	// With every room taken and the bottom floor (three ghosts) unable to clear, the game is over.
	[Fact]
	public void NoFreeRoomAndNoFloorToClearEndsTheGame()
	{
		string output = Play("listen GAME_OVER\nroom 0 5\nwait 1\nroom 1 5\nwait 1\nroom 0 4\nwait 1\nroom 1 4\nwait 1\nroom 0 3\nwait 1\nroom 1 3\nwait 1\n" +
			"room 2 5\nwait 1\nroom 2 4\nwait 1\nboard\nroom 2 3\nwait 1\nboard\n");

		Assert.DoesNotContain("heard GAME_OVER", output.Substring(0, output.IndexOf("> room 2 3")));
		Assert.Contains("board: moves 9, free rooms 0, floors cleared 0,", Levels.After(output, "board", output.IndexOf("> room 2 3")));
		Assert.Contains("heard GAME_OVER", output.Substring(output.IndexOf("> room 2 3")));
	}

	// Left idle, the queue lights hints on the rooms where its front visitor would scare or be
	// scared (6 s), and from level 10 places that visitor itself (10 s). Level 10 draws its queue
	// and sets no investigator frequency, so investigators come as the difficulty curve has them.
	[Fact]
	public void AnIdleQueueHintsAndFromLevel10PlacesItself()
	{
		string output = Levels.PlayerOn(10).Run(Levels.Play + "board\nwait 5\nboard\nwait 5\nboard\nwait 50\nboard\n", "--age", "under");
		output = output.Substring(output.IndexOf("> tap MiddleCenterAnchor/LevelBriefingScreen/btnPlay"));

		string start = Levels.After(output, "board");
		Assert.Contains("board: moves 0,", start);
		Assert.DoesNotContain("(hint)", start);
		string idle = Levels.After(output, "board", output.IndexOf("> wait 5"));
		Assert.Contains("board: moves 0,", idle);
		Assert.Contains("(hint)", idle);
		Assert.Contains("board: moves 1,", Levels.After(output, "board", output.LastIndexOf("> wait 5\n")));
		Assert.Contains("Investigator_Agent", Levels.After(output, "board", output.IndexOf("> wait 50")));
		Assert.DoesNotContain("Exception", output);
	}
}
