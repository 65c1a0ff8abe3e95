// Stands in for the Fuse ads plug-in (FuseAPI). Not the real SDK: a session starts on asking, an ad
// is available when its setting says so, and showing one prints it and closes it. Events are raised
// from the calls, at once.
using System;
using UnityEngine;

public static class FuseAPI
{
	// Setting: whether the ad network has an ad to show. Reset (run by the static constructor) makes
	// it true; the host neither sets it nor calls Reset, so it stays true.
	public static bool AdAvailable;

	public static event Action SessionStartReceived;
	public static event Action<int, int> AdAvailabilityResponse;
	public static event Action AdWillClose;

	static bool sessionStarted;

	static FuseAPI()
	{
		Reset();
	}

	/// <summary>
	/// Default setting (an ad available), no session, no subscribers.
	/// </summary>
	public static void Reset()
	{
		AdAvailable = true;
		sessionStarted = false;
		SessionStartReceived = null;
		AdAvailabilityResponse = null;
		AdWillClose = null;
	}

	public static void StartSession(string gameId)
	{
		sessionStarted = true;
		if(SessionStartReceived != null)
		{
			SessionStartReceived();
		}
	}

	/// <summary>
	/// Answers (available 1 or 0, error 1 or 0); without a session it is an error.
	/// </summary>
	public static void CheckAdAvailable()
	{
		int available = sessionStarted && AdAvailable ? 1 : 0;
		int error = sessionStarted ? 0 : 1;
		if(AdAvailabilityResponse != null)
		{
			AdAvailabilityResponse(available, error);
		}
	}

	public static void ShowAd()
	{
		if(!sessionStarted || !AdAvailable)
		{
			Debug.Log("Fuse: no ad to show");
			return;
		}
		Debug.Log("Fuse: ad shown");
		if(AdWillClose != null)
		{
			AdWillClose();
		}
	}
}
