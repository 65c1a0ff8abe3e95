// Stands in for the Flurry analytics plug-in on Android (GarriRen.FlurryAndroid). Not the real SDK:
// it prints the session start and each event with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GarriRen
{
	public static class FlurryAndroid
	{
		public static void onStartSession(string apiKey, bool initializeAds, bool enableAppCloud, bool enableTestAds)
		{
			Debug.Log("Flurry: session started");
		}

		public static void logEvent(string eventName, bool isTimed)
		{
			Debug.Log("Flurry: " + eventName);
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			Debug.Log("Flurry: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
