// Stands in for the Offers plug-in (the offers wall and its button; Offers and its enums). Not the
// real SDK: a session releases the offers through the object and method the game registered, by
// SendMessage as the plug-in would; the button's shown state and corner are readable for the host.
using System.Collections.Generic;
using UnityEngine;

public static class Offers
{
	public enum OffersCallbackIdentifier
	{
		ON_DRAWING_PAUSED,
		ON_DRAWING_RESTARTED,
		ON_OFFERS_RELEASED,
		ON_OFFERS_CLOSED
	}

	public enum OffersInterfaceOrientationMask
	{
		OffersInterfaceOrientationMaskLandscape
	}

	public enum OffersAndroidStoreType
	{
		ALL
	}

	public enum OffersCornerToDisplayFrom
	{
		BOTTOM_RIGHT,
		TOP_LEFT
	}

	static Dictionary<OffersCallbackIdentifier, string[]> callbacks;
	static bool sessionStarted;

	/// <summary>
	/// Whether the offers button is on screen, and in which corner.
	/// </summary>
	public static bool IsUIActive { get; private set; }
	public static OffersCornerToDisplayFrom UICorner { get; private set; }

	static Offers()
	{
		Reset();
	}

	/// <summary>
	/// No callbacks registered, no session, button hidden.
	/// </summary>
	public static void Reset()
	{
		callbacks = new Dictionary<OffersCallbackIdentifier, string[]>();
		sessionStarted = false;
		IsUIActive = false;
		UICorner = OffersCornerToDisplayFrom.BOTTOM_RIGHT;
	}

	public static void registerForOffersNotification(OffersCallbackIdentifier identifier, string objectName, string methodName)
	{
		callbacks[identifier] = new string[] { objectName, methodName };
	}

	public static void initialiseOffersSession(string deviceType, OffersInterfaceOrientationMask orientations, OffersAndroidStoreType storeType)
	{
		sessionStarted = true;
		string[] target;
		if(callbacks.TryGetValue(OffersCallbackIdentifier.ON_OFFERS_RELEASED, out target))
		{
			Terms.SendToObject(target[0], target[1], OffersCallbackIdentifier.ON_OFFERS_RELEASED.ToString());
		}
	}

	/// <summary>
	/// Shows the offers button in that corner; without a session there are no offers to show.
	/// </summary>
	public static void activateOffersUI(OffersCornerToDisplayFrom corner = OffersCornerToDisplayFrom.BOTTOM_RIGHT)
	{
		if(!sessionStarted)
		{
			return;
		}
		IsUIActive = true;
		UICorner = corner;
	}

	public static void deactivateOffersUI()
	{
		IsUIActive = false;
	}
}
