/*
 * Plays the click sound, clears the show-talisman-after-BooBucks flag and broadcasts STORE_CLOSE.
 */
using UnityEngine;

public class StoreCloseButton : MonoBehaviour
{
	private void CloseStore()
	{
		UISoundManager.PlayButtonClick();
		StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;
		Messenger.Broadcast(StoreEvent.STORE_CLOSE,MessengerMode.DONT_REQUIRE_LISTENER);

	}
}
