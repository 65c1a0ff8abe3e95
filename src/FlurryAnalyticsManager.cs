/*
 * Sends analytics events to Flurry on Android through a lazily created singleton. Purchases,
 * first-time payers, the store channel and level replays each map to a named event. Every event
 * goes through FlurryLog with at most one parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using GarriRen;

public class FlurryAnalyticsManager
{
	private FlurryAnalyticsManager(){}

	public static FlurryAnalyticsManager Instance{

		get{
            if (instance == null)
            {
                instance = new FlurryAnalyticsManager();
            }

            return instance;
        }
	}

	private static string FLURRY_ANALYTICS_ANDROID_KEY = "YOUR_FLURRY_ANDROID_API_KEY";
    private static string FLURRY_ANALYTICS_IOS_KEY = "YOUR_FLURRY_IOS_API_KEY";

	private static bool FLURRY_INITIALIZE_ADS = false;
	private static bool FLURRY_INITIALIZE_APP_CLOUD_MODULE = false;
	private static bool FLURRY_ENABLE_TEST_ADS = false;

	private static FlurryAnalyticsManager instance;

	private static bool levelRestart = false;


	/// <summary>
	/// Item ids are normalized by turning spaces into underscores and lowering the case, so "Extra
	/// Turns" is logged as extra_turns.
	/// </summary>
	public void BooBucksPurchase(string id)
	{
		FlurryLog("bought_ingame", "item", id.Replace(" ", "_").ToLower());
	}

	public void CashPurchase(string id)
	{
		MadeFirstPurchase();
		FlurryLog("bought_iap", "iap", id.Replace(" ", "_").ToLower());
	}

	/// <summary>
	/// Logs uniquePayingUser only for the first cash purchase, because the profile flag set here
	/// blocks later calls.
	/// </summary>
	private void MadeFirstPurchase(){
		if(PlayerProfileModel.Instance.HasUserBoughtSomething()){
			return;
		}
		PlayerProfileModel.Instance.UserHasBoughtSomething();
		FlurryLog("uniquePayingUser");
	}

	public void ReportChannel(){
		FlurryLog("Channel", "Channel", "Google Play");
	}

	/// <summary>
	/// Arms a static flag that the next levelRestarted call consumes, so one replay event is logged
	/// per restart.
	/// </summary>
	public void levelRestarting(){
		levelRestart = true;
	}

	/// <summary>
	/// The level argument is not read; the logged number comes from currentLevel.
	/// </summary>
	public void levelRestarted(int level){
		if(levelRestart){
			levelRestart = false;
			Instance.FlurryLog("level_replay", "level", PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("###,##0"));
		}
	}

	public void StartFlurryAnalytics()
	{	
		ReportChannel();
		FlurryAndroid.onStartSession(FLURRY_ANALYTICS_ANDROID_KEY, FLURRY_INITIALIZE_ADS, FLURRY_INITIALIZE_APP_CLOUD_MODULE, FLURRY_ENABLE_TEST_ADS);
	}

	 public void FlurryLog(string name, string parameter = null, string val = null)
    {
        if(parameter != null)
        {
            var parameters = new Dictionary<string, string>
                {
                    {parameter, val}
                };
            FlurryAndroid.logEvent(name, parameters, false);
        }
        else
        {
            FlurryAndroid.logEvent(name, false);
        }
    }
}
