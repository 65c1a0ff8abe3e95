using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
	// scared (6 s), and from level 10 places that visitor itself (10 s).
	[Fact]
	public void AnIdleQueueHintsAndFromLevel10PlacesItself()
	{
		string output = Levels.PlayerOn(10).Run(Levels.Play + "board\nwait 5\nboard\nwait 5\nboard\n", "--age", "under");
		output = output.Substring(output.IndexOf("> tap MiddleCenterAnchor/LevelBriefingScreen/btnPlay"));

		string start = Levels.After(output, "board");
		Assert.Contains("board: moves 0,", start);
		Assert.DoesNotContain("(hint)", start);
		string idle = Levels.After(output, "board", output.IndexOf("> wait 5"));
		Assert.Contains("board: moves 0,", idle);
		Assert.Contains("(hint)", idle);
		Assert.Contains("board: moves 1,", Levels.After(output, "board", output.LastIndexOf("> wait 5")));
		Assert.DoesNotContain("Exception", output);
	}

	// Level 10's floors come from three chunks: chunk 5 twice (floors 0 to 13, painted at the
	// start) and chunk 6 (floors 14 to 16, four rooms, columns 5 to 2), painted as the camera climbs
	// once the bottom floor reaches the second chunk; nothing above. Its queue is random, so a
	// greedy player reads the board after each move until ten floors are cleared and floor 14 is in
	// view (floors clear from the bottom only); a game lost to the queue's luck is played again.
	[Fact]
	public void FloorsOfTheLastChunkArePaintedAsTheCameraClimbs()
	{
		string text = "";
		for(int game = 0; game < 3 && GreedyPlayer.Cleared(text) < 10; game++)
		{
			HostSession session = Levels.PlayerOn(10);
			StringWriter output = new StringWriter();
			session.Type("Host", "Host.Runner").GetMethod("Run").Invoke(null,
				new object[] { new string[] { "--prefs", session.PrefsFile, "--age", "under" }, new GreedyPlayer(output), output });
			text = output.ToString();
		}

		Assert.Matches(@"row 6 y=\d+ score \d+/2: 5=\S+ 4=\S+ 3=\S+\n", text);
		Assert.Matches(@"row 14 y=\d+ score \d+/2: 5=\S+ 4=\S+ 3=\S+ 2=\S+\n", text);
		Assert.DoesNotMatch(@"row 1[7-9] ", text);
		Assert.True(GreedyPlayer.Cleared(text) >= 10);
		Assert.Contains("Floors/txtTotalFloors text=\"17\"", text);
		Assert.DoesNotContain("Exception", text);
	}

	// Into level 10, then each move: the front visitor into the room after which the floors score
	// most, each floor weighing a quarter of the one below it: its guests' scare up to the target,
	// the best free room's scare label, its free rooms. An imp scares the rooms beside it by 1, a
	// werewolf those beside it by 2 and the two below it by 1.
	class GreedyPlayer : TextReader
	{
		readonly StringWriter output;
		bool full;
		readonly Queue<string> commands = new Queue<string>((Levels.Play + "show Main Camera/UI/UpperLeftAnchor/Floors\nboard").Split('\n'));

		public GreedyPlayer(StringWriter output)
		{
			this.output = output;
		}

		public override string ReadLine()
		{
			if(commands.Count == 0)
			{
				string text = output.ToString();
				string board = text.Substring(text.LastIndexOf("board: moves"));
				Dictionary<int, Dictionary<int, (string who, int scare)>> floors = new Dictionary<int, Dictionary<int, (string who, int scare)>>();
				foreach(Match row in Regex.Matches(board, @"^row (\d+) [^:]*:(.*)$", RegexOptions.Multiline))
				{
					floors[int.Parse(row.Groups[1].Value)] = Regex.Matches(row.Groups[2].Value, @" (\d+)=([A-Za-z_]+)([+-]\d+)?(\S*)").Where(room => !room.Groups[4].Value.Contains("dark"))
						.ToDictionary(room => int.Parse(room.Groups[1].Value), room => (room.Groups[2].Value, room.Groups[3].Success ? int.Parse(room.Groups[3].Value) : 0));
				}
				if(Cleared(board) >= 10 || (full && board.Contains("free rooms 0,")))
				{
					return null;
				}
				// No free room: the game is over, unless a floor is still clearing.
				full = board.Contains("free rooms 0,");
				if(full)
				{
					commands.Enqueue("board");
					return "wait 6";
				}
				string front = Regex.Match(board, @"queue: (\w+)").Groups[1].Value;
				double best = double.MinValue;
				string move = null;
				foreach(int row in floors.Keys)
				{
					foreach(int column in floors[row].Keys.Where(c => floors[row][c].who == "free"))
					{
						Dictionary<int, Dictionary<int, (string who, int scare)>> after = floors.ToDictionary(f => f.Key, f => new Dictionary<int, (string who, int scare)>(f.Value));
						after[row][column] = front.StartsWith("Guest") ? ("Guest", floors[row][column].scare) : ("Ghost", 0);
						if(!front.StartsWith("Guest"))
						{
							Scare(after, row, column - 1, front.Contains("Werewolf") ? 2 : 1);
							Scare(after, row, column + 1, front.Contains("Werewolf") ? 2 : 1);
							Scare(after, row - 1, column, front.Contains("Werewolf") ? 1 : 0);
							Scare(after, row - 2, column, front.Contains("Werewolf") ? 1 : 0);
						}
						double worth = after.Sum(f => (Math.Min(f.Value.Values.Where(r => r.who.StartsWith("Guest")).Sum(r => r.scare), 2) * 10
							+ Math.Min(f.Value.Values.Where(r => r.who == "free").Select(r => r.scare).DefaultIfEmpty(0).Max(), 2) * 3
							+ Math.Min(f.Value.Values.Count(r => r.who == "free"), 2)) * Math.Pow(4, floors.Keys.Min() - f.Key));
						if(worth > best)
						{
							best = worth;
							move = "room " + row + " " + column;
						}
					}
				}
				commands.Enqueue("wait 6");
				commands.Enqueue("board");
				return move;
			}
			return commands.Dequeue();
		}

		public static int Cleared(string output)
		{
			Match cleared = Regex.Match(output, @"floors cleared (\d+)", RegexOptions.RightToLeft);
			return cleared.Success ? int.Parse(cleared.Groups[1].Value) : 0;
		}

		static void Scare(Dictionary<int, Dictionary<int, (string who, int scare)>> floors, int row, int column, int by)
		{
			if(floors.ContainsKey(row) && floors[row].ContainsKey(column))
			{
				floors[row][column] = (floors[row][column].who, floors[row][column].scare + by);
			}
		}
	}
}
