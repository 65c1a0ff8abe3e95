/*
 * Turns a click into one of three talisman messages, chosen by buttonType. The Terrometer skull
 * buttons subscribe to these messages while a confirm or purchase flow is open.
 */
using UnityEngine;

public class TerrometerConfirmationButton : MonoBehaviour
{
	public enum TYPE
	{
		CONFIRM,
		PURCHASE,
		CANCEL
	}

	public void OnMouseUpAsButton()
	{
		switch(buttonType)
		{
		case TYPE.CONFIRM:
			// Confirm is sent only when no talisman is active, and for GIANT_MONSTER only while no
			// floor is clearing.
			if(!GameModel.Instance.talismanActive && ( (GameModel.Instance.talismanType != Talisman.TYPE.GIANT_MONSTER) || (!GameModel.Instance.floorClearing && GameModel.Instance.talismanType == Talisman.TYPE.GIANT_MONSTER)))
			{
				Messenger.Broadcast("CONFIRM_USE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
			}
			break;
		case TYPE.PURCHASE:
			Messenger.Broadcast("CONFIRM_PURCHASE_TALISMAN_TIER", MessengerMode.DONT_REQUIRE_LISTENER);
			break;
		case TYPE.CANCEL:
			Messenger.Broadcast("CANCEL_USE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
			break;
		}
	}

	public TYPE buttonType;

}
