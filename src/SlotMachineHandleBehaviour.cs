/*
 * Watches for a press on the slot handle. A hit spends a token, plays the pull, and blocks further
 * pulls until SLOT_MACHINE_READY arrives.
 */
using UnityEngine;

public class SlotMachineHandleBehaviour : MonoBehaviour
{
	
	public SlotMachineHandleBehaviour() {}
	
	void Awake()
	{		
	}
	
	bool playedAnimation = false;
	
	void Update()
	{
		if(!playedAnimation) {
			// Polls the held button every frame, so holding it down keeps raycasting until a pull
			// succeeds.
			if(Input.GetMouseButton(0))
			{
				OnTouchDown();
			} 
		}
	}
		
	void OnTouchDown() {
		RaycastHit hit;
		Ray theRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Casts from the main camera through the pointer, up to 3000 units.
		bool rayResult = Physics.Raycast(theRay, out hit, 3000.0f);
		if(rayResult) {
			if(hit.transform.gameObject.GetComponent<SlotMachineHandleBehaviour>() != null) {
				// Subscribes on every pull; OnSlotMachineReady unsubscribes.
				Messenger.AddListener("SLOT_MACHINE_READY",OnSlotMachineReady);
				playedAnimation = true;
				SoundEffectManager.Instance.playSoundByName("slothandlepull");
				Messenger.Broadcast("HANDLE_MOVE",MessengerMode.DONT_REQUIRE_LISTENER);
				GameModel.Instance.tokens--;
				animation.Play();
			}
		}
	}
	
	void StartReels() {
		// Tells the controller, the reels and the cabinet lights to start a spin.
		Messenger.Broadcast("START_REELS",MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	void OnSlotMachineReady() {
		Messenger.RemoveListener("SLOT_MACHINE_READY",OnSlotMachineReady);
		playedAnimation = false;
	}
}
