using System.Collections.Generic;

/// <summary>
/// The achievements, indexed by SocialMediaConstants.ACHIEVEMENTS. gpgsAjagAchievements holds, at
/// the same index, the name Play Games knows the achievement by.
/// </summary>
public class AchievementsVO
{
	public List<AchievementInfo> achievements;
	public List<AchievementInfo> gpgsAjagAchievements;
}
