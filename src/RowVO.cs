/// <summary>
/// Scoring state of one painted floor; index is its row in the level's tile systems.
/// </summary>
public class RowVO
{
	public int index;
	public int targetScore;
	public RowScoreMeter rowScoreMeter;
	public bool completed;
}
