// Stands in for the Offers plug-in (the offers wall and its button; Offers and its enums). Not the
// real SDK: the button shows in a corner while the game activates it; a tap on it (the host's
// `offers` command) releases the offers wall over the game and the wall's close closes it, each told
// to the object and method the game registered, by SendMessage as the plug-in would. The button's
// and the wall's state are readable for the host.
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

	/// <summary>
	/// Whether the offers wall is open over the game.
	/// </summary>
	public static bool IsWallOpen { get; private set; }

	static Offers()
	{
		Reset();
	}

	/// <summary>
	/// No callbacks registered, no session, button and wall hidden.
	/// </summary>
	public static void Reset()
	{
		callbacks = new Dictionary<OffersCallbackIdentifier, string[]>();
		sessionStarted = false;
		IsUIActive = false;
		IsWallOpen = false;
		UICorner = OffersCornerToDisplayFrom.BOTTOM_RIGHT;
	}

	public static void registerForOffersNotification(OffersCallbackIdentifier identifier, string objectName, string methodName)
	{
		callbacks[identifier] = new string[] { objectName, methodName };
	}

	public static void initialiseOffersSession(string deviceType, OffersInterfaceOrientationMask orientations, OffersAndroidStoreType storeType)
	{
		sessionStarted = true;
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

	/// <summary>
	/// The player taps the offers button: the wall opens (ON_OFFERS_RELEASED). False when the
	/// button is not on screen or the wall is already open.
	/// </summary>
	public static bool TapButton()
	{
		if(!IsUIActive || IsWallOpen)
		{
			return false;
		}
		IsWallOpen = true;
		Send(OffersCallbackIdentifier.ON_OFFERS_RELEASED);
		return true;
	}

	/// <summary>
	/// The player closes the wall (ON_OFFERS_CLOSED). False when it is not open.
	/// </summary>
	public static bool CloseWall()
	{
		if(!IsWallOpen)
		{
			return false;
		}
		IsWallOpen = false;
		Send(OffersCallbackIdentifier.ON_OFFERS_CLOSED);
		return true;
	}

	static void Send(OffersCallbackIdentifier identifier)
	{
		string[] target;
		if(callbacks.TryGetValue(identifier, out target))
		{
			Terms.SendToObject(target[0], target[1], identifier.ToString());
		}
	}
}
