/*
 * Toggles this object's collider to block clicks while offers are showing, and mirrors that state
 * into PlayerProfileModel.offersVisible.
 */
using UnityEngine;

public class OffersColliderClickBlockBehaviour : MonoBehaviour {



	/// <summary>
	/// Starts unblocked each time it is enabled; listeners are added here and removed in OnDisable,
	/// so repeated enabling never registers them twice.
	/// </summary>
	void OnEnable () {
		Debug.Log("OFFERS COLLIDER - OnEnable");
		collider.enabled = false;

		Messenger.AddListener(OffersEvent.DISABLED, UnblockCollider);
		Messenger.AddListener(OffersEvent.ENABLED, BlockCollider);
	}

	void OnDisable () {
		Messenger.RemoveListener(OffersEvent.DISABLED, UnblockCollider);
		Messenger.RemoveListener(OffersEvent.ENABLED, BlockCollider);
	}

	void BlockCollider(){
		PlayerProfileModel.offersVisible = true;
		collider.enabled = true;
		Debug.Log("OffersColliderClickBlockBehaviour - BlockCollider - " + PlayerProfileModel.offersVisible);
	}

	void UnblockCollider(){
		PlayerProfileModel.offersVisible = false;
		collider.enabled = false;
		Debug.Log("OffersColliderClickBlockBehaviour - UnblockCollider - " + PlayerProfileModel.offersVisible);
	}
}
