// Stands in for the Prime31 Facebook plug-in's event hub (FacebookManager). Not the real SDK: the
// stand-in FacebookAndroid raises these events from the calls it gets.
using System;
using Prime31;

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<P31Error> loginFailedEvent;

	internal static void OnSessionOpened()
	{
		if(sessionOpenedEvent != null)
		{
			sessionOpenedEvent();
		}
	}

	internal static void OnReauthorizationSucceeded()
	{
		if(reauthorizationSucceededEvent != null)
		{
			reauthorizationSucceededEvent();
		}
	}

	internal static void OnLoginFailed(P31Error error)
	{
		if(loginFailedEvent != null)
		{
			loginFailedEvent(error);
		}
	}
}
