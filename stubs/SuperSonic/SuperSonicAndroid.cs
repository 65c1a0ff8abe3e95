// Stands in for the SuperSonic ads plug-in's BrandConnect video ads on Android (SuperSonicAndroid,
// SuperSonicAndroidManager). Not the real SDK: it offers as many ads as its setting says, and each ad
// shown gives the credits its setting says. Events are raised from the calls, at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SuperSonicAndroid
{
	// Settings: the ads on offer at initialisation and the credits an ad watched to the end gives.
	// Reset (run by the static constructor) sets them to 3 and 50; the host neither sets them nor
	// calls Reset, so those defaults hold.
	public static int AdsOffered;
	public static int CreditsPerAd;

	static bool initialised;
	static int adsLeft;

	static SuperSonicAndroid()
	{
		Reset();
	}

	/// <summary>
	/// Default settings (3 ads of 50 credits), not initialised.
	/// </summary>
	public static void Reset()
	{
		AdsOffered = 3;
		CreditsPerAd = 50;
		initialised = false;
		adsLeft = 0;
	}

	public static void applicationPaused()
	{
	}

	public static void applicationStopped()
	{
	}

	public static void applicationResumed()
	{
	}

	public static void applicationRestarted()
	{
	}

	public static void initializeBrandConnect(string applicationKey, string userId, bool debugMode, Dictionary<string, object> parameters)
	{
		if(string.IsNullOrEmpty(applicationKey))
		{
			SuperSonicAndroidManager.OnInitFail(new Dictionary<string, object> { { "errorMessage", "No application key." } });
			return;
		}
		initialised = true;
		adsLeft = AdsOffered;
		SuperSonicAndroidManager.OnInitSuccess(new Dictionary<string, object> { { "availableAds", adsLeft } });
	}

	/// <summary>
	/// Plays one ad to the end when one is left.
	/// </summary>
	public static void showBrandConnect()
	{
		if(!initialised || adsLeft <= 0)
		{
			Debug.Log("SuperSonic: no ad to show");
			return;
		}
		adsLeft--;
		Debug.Log("SuperSonic: ad played, " + adsLeft + " left");
		SuperSonicAndroidManager.OnAdFinished(new Dictionary<string, object> { { "receivedCredits", CreditsPerAd } });
	}
}

public static class SuperSonicAndroidManager
{
	public static event Action<Dictionary<string, object>> onAdFinishedEvent;
	public static event Action<Dictionary<string, object>> onInitSuccessEvent;
	public static event Action<Dictionary<string, object>> onInitFailEvent;

	internal static void OnAdFinished(Dictionary<string, object> info)
	{
		if(onAdFinishedEvent != null)
		{
			onAdFinishedEvent(info);
		}
	}

	internal static void OnInitSuccess(Dictionary<string, object> info)
	{
		if(onInitSuccessEvent != null)
		{
			onInitSuccessEvent(info);
		}
	}

	internal static void OnInitFail(Dictionary<string, object> info)
	{
		if(onInitFailEvent != null)
		{
			onInitFailEvent(info);
		}
	}
}
