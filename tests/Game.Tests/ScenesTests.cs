using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class ScenesTests
{
	const string Grid = "Main Camera/ControllerGrid/chunk_0_0/";
	const string Editor = "ChunkCreator/VisitorEditor/VisitorPatternEditor/";

	// In level 1 (floors of rooms 5, 4, 3 on rows 0 to 2; a ghost first in the queue): the pad's
	// stick moves the cursor a cell at a time (left on the stick is left on screen, down is down),
	// A asks for a placement at the chosen cell's room as a world point, and places the queue's
	// front visitor there when the cell is over a free room (the top rows in view have none).
	[Fact]
	public void PadMovesTheCursorAndPlacesAVisitorAtItsCell()
	{
		string output = Levels.PlayerOn(1).Run(Levels.Play + "listen INPUT_CELL_SELECTED Vector3 bool\npad a\npad left\npad down\npad a\nshow Main Camera/ControllerGrid\nboard\n" +
			"wait 0.3\npad left\npad down\nwait 0.3\npad left\npad down\nwait 0.3\npad down\npad a\nwait 1\nboard\n", "--age", "under");
		Assert.Contains(Grid + "Cell1_2 sprite=GridSelect", output);
		Assert.Single(Regex.Matches(output, "sprite=GridSelect"));
		MatchCollection heard = Regex.Matches(output, @"heard INPUT_CELL_SELECTED \(([-\d.]+),([-\d.]+),[-\d.]+\) False");
		Assert.Equal(3, heard.Count);
		Assert.True(Number(heard[1], 1) < Number(heard[0], 1));
		Assert.True(Number(heard[1], 2) < Number(heard[0], 2));
		Assert.Contains("board: moves 0,", Levels.After(output, "board"));
		Assert.Contains("board: moves 1,", Levels.After(output, "board", output.IndexOf("> wait 1")));
		Assert.Contains("row 0 y=904 score 0/1: 5=free+1 4=Ghost_Basic 3=free+1", output);
	}

	// A level left by its back button before its end leaves no cursor behind: in the level started
	// next, the stick moves only the new cursor and one A sends one cell.
	[Fact]
	public void PadReachesOnlyTheLevelInPlayAfterOneWasLeft()
	{
		string output = Levels.PlayerOn(4).Run(Levels.Play + "tap Main Camera/UI/UpperLeftAnchor/btnBack\nwait 4\n" + Levels.Play.Substring("wait 8\n".Length)
			+ "listen INPUT_CELL_SELECTED Vector3 bool\npad left\npad a\n", "--age", "under");
		string pad = output.Substring(output.IndexOf("> pad left"));
		Assert.DoesNotContain("Exception", pad);
		Assert.Single(Regex.Matches(pad, "heard INPUT_CELL_SELECTED"));
	}

	// Started on their own: Main goes on to Game after its wait; in ChunkCreator a palette button
	// takes the overlay, and a section tap reports the palette choice with the section.
	[Fact]
	public void MainGoesToGameAndChunkCreatorUsesPaletteSections()
	{
		string main = new HostSession().Run("wait 1\nshow\nwait 1.5\nshow\n", "--scene", "Main");
		Assert.Matches("(?s)scene: Main.*scene: Game", main);

		string editor = new HostSession().Run("listen UPDATE_PATTERN int int\nwait 0.1\ntap " + Editor + "PatternContainer/Section0\ntap " + Editor + "Pallette/Button3\ntap " + Editor + "PatternContainer/Section7\nwhere " + Editor + "Pallette/Overlay\nwhere " + Editor + "Pallette/Button3\n", "--scene", "ChunkCreator");
		Assert.Contains("heard UPDATE_PATTERN 0 0", editor);
		Assert.Contains("heard UPDATE_PATTERN 3 7", editor);
		string at = Regex.Match(editor, "Button3 at (.*)").Groups[1].Value;
		Assert.Contains("Overlay at " + at, editor);
	}

	static float Number(Match m, int group)
	{
		return float.Parse(m.Groups[group].Value, CultureInfo.InvariantCulture);
	}
}
