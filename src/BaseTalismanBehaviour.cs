/*
 * Activating a talisman first logs an analytics event and broadcasts an achievement popup for its
 * tier. It then hands off to doActivate, which subclasses override along with Deactivate and the
 * animation hooks, all empty here.
 */
using UnityEngine;

public class BaseTalismanBehaviour : MonoBehaviour
{
	public bool activated;	
	
	
	void Start()
	{
	}

	void Update()
	{
	}		

	/// <summary>
	/// Callers go through here rather than doActivate, so the logging runs before the effect.
	/// </summary>
	public void Activate(TalismanVO.TIER effectTier = TalismanVO.TIER.TIER_1)
	{
		updateAchievementsAndAnalytics(effectTier);
		doActivate(effectTier);
	}
	
	private void updateAchievementsAndAnalytics(TalismanVO.TIER effectTier = TalismanVO.TIER.TIER_1)
	{
		// A tier outside the three cases keeps these defaults: tier "0" and the first-steps
		// achievement.
		string effectTierToPrint = "0";
		string monsterName;
		SocialMediaConstants.ACHIEVEMENTS achievement = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_FIRST_STEPS;
		
		//analytics
		monsterName = GameModel.Instance.talismanType.ToString().ToLower();
		
		switch (effectTier)
		{
			case TalismanVO.TIER.TIER_1:
				effectTierToPrint = "1";
				achievement = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_1ST_TIER_TALISMANS;
				break;
			
			case TalismanVO.TIER.TIER_2:
				effectTierToPrint = "2";
				achievement = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_2ND_TIER_TALISMANS;
				break;
			
			case TalismanVO.TIER.TIER_3:
				effectTierToPrint = "3";
				achievement = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_3RD_TIER_TALISMANS;
				break;
		}
		
		// With tier 2 and a LIGHTNING talisman the event is "talisman_2_lightning". The "###,##0"
		// format turns level 1234 into "1,234". The popup that follows looks up the achievement in
		// the profile's list by the enum's integer value.
		FlurryAnalyticsManager.Instance.FlurryLog("talisman_" + effectTierToPrint + "_" + monsterName,"level",PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("###,##0"));
		
		// display achievement in-game popup
		Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[(int)achievement].achievementName, MessengerMode.DONT_REQUIRE_LISTENER);	
	}
	
	// Do the activation of the monster 
	protected virtual void doActivate(TalismanVO.TIER effectTier)
	{
	}
	
	// Called when the level is over to disable the talisman behaviour
	public virtual void Deactivate()
	{
	}
	
	// Play an animation
	protected virtual void PlayAnimation(TalismanVO.TIER effectTier = TalismanVO.TIER.TIER_1)
	{
	}
	
	// Stop the animation
	protected virtual void StopAnimation()
	{
	}
}
