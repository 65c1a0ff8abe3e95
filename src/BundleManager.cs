/*
 * Counts sessions and level failures in the player profile. When a count reaches its threshold, it
 * broadcasts STORE_OPEN to offer a bundle, then resets and saves that count. The Add methods
 * increment and save at once, and the Check methods compare against the thresholds. Access is
 * through a lazily created singleton.
 */
using UnityEngine;
using System;
using GarriRen;


public class BundleManager
{
	private static BundleManager instance;

	private BundleManager(){}

	public static BundleManager Instance{

		get{
			
			if(instance == null){
				instance = new BundleManager();
			}

			return instance;
		}
	}

	public void AddSessions()
	{
		PlayerProfileModel.Instance.sessionNumber++;
		PlayerProfileModel.Instance.SaveToPlayerPrefs();
	}
	public void AddFails()
	{
		PlayerProfileModel.Instance.levelFails++;
		PlayerProfileModel.Instance.SaveToPlayerPrefs();
	}
	/// <summary>
	/// The Clear methods set the count to zero without calling SaveToPlayerPrefs, so the reset is
	/// stored only by a later save.
	/// </summary>
	public void ClearSessions()
	{
		PlayerProfileModel.Instance.sessionNumber = 0;
	}
	public void ClearFails()
	{
		PlayerProfileModel.Instance.levelFails = 0;
	}
	public void CheckSessions()
	{
		if(PlayerProfileModel.Instance.sessionNumber >= 6 )
		{
			Messenger<string, bool, string>.Broadcast("STORE_OPEN", StoreBehaviour.INTRO_BUNDLE , true, ((Talisman.TYPE)PlayerProfileModel.Instance.selectedTalisman).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
			PlayerProfileModel.Instance.sessionNumber = 0;
			PlayerProfileModel.Instance.SaveToPlayerPrefs();
		}
	}
	public void CheckFails()
	{
		if(PlayerProfileModel.Instance.levelFails >= 4 )
		{
			string spec = String.Empty;

			// The bundle follows the highest level reached: at most 17 gives bundle 1, at most 34
			// gives bundle 2, and at least 35 gives bundle 3. For example, highestLevel 20 selects
			// BOOSTER_BUNDLE_2.
			if((PlayerProfileModel.Instance.highestLevel) <= 17){
				spec = StoreBehaviour.BOOSTER_BUNDLE_1;
			}
			else if((PlayerProfileModel.Instance.highestLevel) <= 34){
				spec = StoreBehaviour.BOOSTER_BUNDLE_2;
			}
			else if((PlayerProfileModel.Instance.highestLevel) >= 35){
				spec = StoreBehaviour.BOOSTER_BUNDLE_3;
			}

			Messenger<string, bool, string>.Broadcast("STORE_OPEN", spec , true, ((Talisman.TYPE)PlayerProfileModel.Instance.selectedTalisman).ToString(), MessengerMode.DONT_REQUIRE_LISTENER);
			PlayerProfileModel.Instance.levelFails = 0;
			PlayerProfileModel.Instance.SaveToPlayerPrefs();
		}
	}

	public void CheckTime(){
		var timeSinceInstall = DateTime.Now.Subtract(PlayerProfileModel.Instance.startTime);
		
		if( timeSinceInstall.Minutes > 24 )
		{
		}
	}
}
