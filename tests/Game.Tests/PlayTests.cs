using Xunit;

public class PlayTests
{
	// Level 1's queue is fixed: ghost, adult, ghost, adult, ghost, child. Its floors are rooms
	// 5, 4 and 3 of rows 0 to 2, one scare point a floor.
	[Fact]
	public void TappedRoomsTakeTheQueuesVisitorsAndAGhostScaresItsNeighbours()
	{
		string output = Levels.PlayerOn(1).Run(Levels.Play + "board\nroom 0 4\nwait 2\nboard\n", "--age", "under");

		Assert.Contains("row 0 score 0/1: 5=free 4=free 3=free\nqueue: Ghost_Basic, Guest_Adult, Ghost_Basic", Levels.After(output, "board"));
		string placed = Levels.After(output, "board", output.IndexOf("> room 0 4"));
		Assert.Contains("board: moves 1, free rooms 8,", placed);
		Assert.Contains("row 0 score 0/1: 5=free+1 4=Ghost_Basic 3=free+1", placed);
		Assert.Contains("queue: Guest_Adult, Ghost_Basic, Guest_Adult", placed);
		Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("btnPlay")));
	}
}
