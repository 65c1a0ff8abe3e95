/// <summary>
/// JSONAssets/LevelInfo: level N is levelInfo[N-1].
/// </summary>
public class LevelInfoVO
{
	public LevelInfo[] levelInfo;
}
