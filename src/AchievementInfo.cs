/// <summary>
/// One achievement of AchievementsVO.
/// </summary>
public class AchievementInfo
{
	public string achievementName;
}
