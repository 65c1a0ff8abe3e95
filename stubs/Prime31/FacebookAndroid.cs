// Stands in for the Prime31 Facebook plug-in's Android calls (FacebookAndroid, FacebookCombo) and
// their option enums. Not the real SDK: a login opens a session for Prime31.Facebook's local player,
// publish permissions are granted on asking; the events come on the next ServiceStandIns.Pump().
using Prime31;

public enum FacebookSessionDefaultAudience
{
	EVERYONE
}

public enum FacebookSessionLoginBehavior
{
	SUPPRESS_SSO
}

public static class FacebookAndroid
{
	public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior)
	{
	}

	public static bool isSessionValid()
	{
		return Facebook.SessionOpen;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		if(string.IsNullOrEmpty(Facebook.LocalPlayerId))
		{
			ServiceStandIns.Later(() => FacebookManager.OnLoginFailed(new P31Error("No Facebook account on this device.")));
			return;
		}
		ServiceStandIns.Later(() =>
		{
			Facebook.OpenSession(permissions);
			FacebookManager.OnSessionOpened();
		});
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		if(!Facebook.SessionOpen)
		{
			UnityEngine.Debug.Log("Facebook: no session to reauthorize");
			return;
		}
		ServiceStandIns.Later(() =>
		{
			Facebook.GrantPermissions(permissions);
			FacebookManager.OnReauthorizationSucceeded();
		});
	}

	public static System.Collections.Generic.List<string> getSessionPermissions()
	{
		return Facebook.Permissions;
	}

	public static void logout()
	{
		Facebook.CloseSession();
	}
}

public static class FacebookCombo
{
	public static void login()
	{
		FacebookAndroid.loginWithReadPermissions(new string[0]);
	}
}
