/*
 * Lazily created singleton around the SuperSonicAndroid Brand Connect video ads. The first read of
 * Instance runs Init, which sets the app and user ids and subscribes handlers for init success,
 * init failure and ad finished. InitBrandConnect passes those ids to the SDK. The success handler
 * stores the available ad count, Show spends one per call, and the finished handler credits the
 * reported amount to the player's money. OnAppPaused forwards app pause and resume to the SDK.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperSonicAdsManager{

	string appId;
	string userId;
	bool hasAds = false;
	/// <summary>
	/// Stays at -1 until the init-success event reports a count.
	/// </summary>
	public int numberOfAds=-1;
	public bool adsCalled=false;
	
	private static SuperSonicAdsManager instance;
	
	
	public static SuperSonicAdsManager Instance{
	get {
			if(instance == null)
			{
				instance = new SuperSonicAdsManager();	
				instance.Init();
			}
			return instance;
		}
	}
		
	public void Init()
	{
		appId = "YOUR_APP_ID"; // put your app id here
		userId = PlayerProfileModel.Instance.deviceId; // put your unique user id here
		this.AddEvents();
		Debug.Log ("INITING ADS");
	}

	public void OnAppPaused (bool pauseStatus)
	{
		Debug.Log ("OnApplicationPause:" + pauseStatus);

		// Pausing reports both paused and stopped, and resuming reports resumed and restarted, the
		// same pair InitBrandConnect sends.
		if (pauseStatus) {
			SuperSonicAndroid.applicationPaused();
			SuperSonicAndroid.applicationStopped();
		} else {
			SuperSonicAndroid.applicationResumed();
			SuperSonicAndroid.applicationRestarted();
		}
	}

	
	public void InitBrandConnect () 
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		//calling applicationResumed & applicationRestarted
		SuperSonicAndroid.applicationResumed();
		SuperSonicAndroid.applicationRestarted();
		//init BrandConnect
		SuperSonicAndroid.initializeBrandConnect(appId, userId, false, parameters);
		Debug.Log ("INITING BRAND");
	}
	
	/************* Brand Connect API *************/
	public void Show()
	{
		// The first call always shows an ad, even if the count is -1 or 0. After that it shows
		// only while numberOfAds is positive. Example: count 2 gives two shows, then stops.
		if(numberOfAds > 0 || !adsCalled){
			SuperSonicAndroid.showBrandConnect();
			numberOfAds--;
			SessionModel.Instance.hasLost = true;
			adsCalled = true;
		}
	}

	private void AddEvents()
	{
		Debug.Log (" ADDING ANDROID EVENTS");
		SuperSonicAndroidManager.onAdFinishedEvent += this.brandConnectDidFinishAdEvent;
		SuperSonicAndroidManager.onInitSuccessEvent += this.brandConnectDidInitWithCampaignInfoEvent;
		SuperSonicAndroidManager.onInitFailEvent += this.brandConnectDidFailInitWithErrorEvent;
	}

	/// <summary>
	/// Unsubscribes exactly the three handlers AddEvents added.
	/// </summary>
	private void RemoveEvents()
	{
		Debug.Log (" REMOVEING ANDROID EVENTS");
		SuperSonicAndroidManager.onAdFinishedEvent -= this.brandConnectDidFinishAdEvent;
		SuperSonicAndroidManager.onInitSuccessEvent -= this.brandConnectDidInitWithCampaignInfoEvent;
		SuperSonicAndroidManager.onInitFailEvent -= this.brandConnectDidFailInitWithErrorEvent;
	}

	private void logDictionary(Dictionary<string, object> dict)
	{
		foreach(KeyValuePair<string, object> kvp in dict)
		{
			Debug.Log(kvp.Key + ": " + kvp.Value);
		}
	}

	private void offerWallDidCloseEvent()
	{
		Debug.Log("offerWallDidCloseEvent");
	}

	private void brandConnectDidInitWithCampaignInfoEvent(Dictionary<string, object> dict)
	{
		hasAds = true;
		// The count is parsed from the string form of availableAds; a missing key or a non-number
		// throws.
		numberOfAds = int.Parse(dict["availableAds"].ToString ());
		Debug.Log("brandConnectDidInitWithCampaignInfoEvent NUMBER OF ADS = "+numberOfAds);
		logDictionary(dict);
	}

	private void brandConnectDidFailInitWithErrorEvent(Dictionary<string, object> dict)
	{
		hasAds = false;
		Debug.Log("brandConnectDidFailInitWithErrorEvent");
		logDictionary(dict);
	}

	private void brandConnectWindowWillOpenEvent()
	{
		Debug.Log("brandConnectWindowWillOpenEvent");
	}

	private void brandConnectWindowDidCloseEvent()
	{
		Debug.Log("brandConnectWindowDidCloseEvent");
	}

	private void brandConnectDidFinishAdEvent(Dictionary<string, object> dict)
	{
		string status = "receivedCredits";

		Debug.Log ("brandConnectDidFinishAdEvent");
		logDictionary(dict);
		// Credits come from the receivedCredits entry and are added to money before
		// SUPERSONIC_AD_SHOWING is broadcast with false.
		int amount = int.Parse(dict[status].ToString());
		PlayerProfileModel.Instance.money+=amount;
		Messenger<bool>.Broadcast("SUPERSONIC_AD_SHOWING",false);
	}

	private void brandConnectNoMoreOffersEvent()
	{
		Debug.Log("brandConnectNoMoreOffersEvent");
	}
}
