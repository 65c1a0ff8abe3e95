/// <summary>
/// A level's saved record, kept as JSON under the "Level{N}" preference.
/// </summary>
public class LevelStatsVO
{
	public int score;
	public int stars;
	public int time;
	public int turns;
}
