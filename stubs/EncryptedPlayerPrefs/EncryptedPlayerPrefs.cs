// Stands in for the "EncryptedPlayerPrefs" helper, which wraps UnityEngine.PlayerPrefs. Values are
// kept plainly in PlayerPrefs under their own keys, so a saved profile reads back; `keys` is
// accepted and not used.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static string GetString(string key, string defaultValue = "")
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
}
