/// <summary>
/// String keys by group, indexed as the callers do (LABELS by the LABELS enum).
/// </summary>
public class StringKeys
{
	public static string[] LABELS =
	{
		"SETTING_CONNECT",
		"SETTING_DISCONNECT"
	};

	public static string[] FACEBOOK =
	{
		"FB_TITLE",
		"FB_LOGIN_PROMPT",
		"FB_CONNECT",
		"FB_NO_FRIENDS",
		"FB_NO_CONNECTION",
		"FB_LOADING",
		"FB_LOADED",
		"FB_SHARE_MESSAGE",
		"FB_SHARE_FAILED",
		"FB_SHARE_DESCRIPTION"
	};
}
