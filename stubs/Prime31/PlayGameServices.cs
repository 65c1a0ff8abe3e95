// Stands in for the Prime31 Google Play Games plug-in (PlayGameServices, GPGManager and their
// enums). Not the real SDK: authenticate signs in the local player; scores and achievements are kept
// for the session and shown by printing. Events are raised from the calls, at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
	AllTime
}

public enum GPGToastPlacement
{
	Top
}

public static class PlayGameServices
{
	// Setting (the host fills it from its options): the player signed in on this device. Empty
	// means no account, and authenticate fails.
	public static string LocalPlayerName;

	static bool signedIn;
	static Dictionary<string, long> bestScores;
	static List<string> achievements;

	static PlayGameServices()
	{
		Reset();
	}

	/// <summary>
	/// Default settings, signed out, nothing kept.
	/// </summary>
	public static void Reset()
	{
		LocalPlayerName = "Local Player";
		signedIn = false;
		bestScores = new Dictionary<string, long>();
		achievements = new List<string>();
	}

	public static void enableDebugLog(bool shouldEnable)
	{
	}

	public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset)
	{
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void authenticate()
	{
		if(string.IsNullOrEmpty(LocalPlayerName))
		{
			GPGManager.OnAuthenticationFailed("No Google account on this device.");
			return;
		}
		signedIn = true;
		GPGManager.OnAuthenticationSucceeded(LocalPlayerName);
	}

	public static void signOut()
	{
		signedIn = false;
	}

	/// <summary>
	/// Keeps the best score per leaderboard.
	/// </summary>
	public static void submitScore(string leaderboardId, long score)
	{
		if(!signedIn)
		{
			GPGManager.OnSubmitScoreFailed(leaderboardId, "Not signed in.");
			return;
		}
		long best;
		if(!bestScores.TryGetValue(leaderboardId, out best) || score > best)
		{
			bestScores[leaderboardId] = score;
		}
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if(!signedIn || string.IsNullOrEmpty(achievementId))
		{
			GPGManager.OnUnlockAchievementFailed(achievementId, signedIn ? "Unknown achievement." : "Not signed in.");
			return;
		}
		bool newlyUnlocked = !achievements.Contains(achievementId);
		if(newlyUnlocked)
		{
			achievements.Add(achievementId);
			if(showsCompletionNotification)
			{
				Debug.Log("Play Games: achievement unlocked: " + achievementId);
			}
		}
		GPGManager.OnUnlockAchievementSucceeded(achievementId, newlyUnlocked);
	}

	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		long best;
		string shown = bestScores.TryGetValue(leaderboardId, out best) ? LocalPlayerName + " " + best : "no scores";
		Debug.Log("Play Games: leaderboard " + leaderboardId + " (" + timeScope + "): " + shown);
	}

	public static void showAchievements()
	{
		string shown = achievements.Count > 0 ? string.Join(", ", achievements) : "none unlocked";
		Debug.Log("Play Games: achievements of " + LocalPlayerName + ": " + shown);
	}
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;

	internal static void OnAuthenticationSucceeded(string playerName)
	{
		if(authenticationSucceededEvent != null)
		{
			authenticationSucceededEvent(playerName);
		}
	}

	internal static void OnAuthenticationFailed(string error)
	{
		if(authenticationFailedEvent != null)
		{
			authenticationFailedEvent(error);
		}
	}

	internal static void OnSubmitScoreFailed(string leaderboardId, string error)
	{
		if(submitScoreFailedEvent != null)
		{
			submitScoreFailedEvent(leaderboardId, error);
		}
	}

	internal static void OnUnlockAchievementSucceeded(string achievementId, bool newlyUnlocked)
	{
		if(unlockAchievementSucceededEvent != null)
		{
			unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
		}
	}

	internal static void OnUnlockAchievementFailed(string achievementId, string error)
	{
		if(unlockAchievementFailedEvent != null)
		{
			unlockAchievementFailedEvent(achievementId, error);
		}
	}
}
