/*
 * A tutorial screen that, while enabled, waits for a placement-spot touch, then presses the first
 * talisman rank button, hides the touched spot and broadcasts NEXT_SCREEN. Start finds that button
 * by path, so the screen's great-grandparent must hold a SpookMeter child containing
 * TalismanRank1.
 */
using UnityEngine;

public class TutorialTalismanEnableScreenBehaviour : TutorialScreen {

	TerrometerSkullButton tierButton;

	public GameObject[] placementSpots;

	int currentPlacementSpot;

	// Use this for initialization
	void Start () {
		tierButton = transform.parent.parent.parent.FindChild("SpookMeter").FindChild("TalismanRank1").gameObject.GetComponent<TerrometerSkullButton>();
	}

	void OnEnable() {
		Messenger<int, int, int>.AddListener(TutorialEvent.TOUCH_PLACEMENT_SPOT, OnTouchPlacement);
	}

	void OnDisable() {
		Messenger<int, int, int>.RemoveListener(TutorialEvent.TOUCH_PLACEMENT_SPOT, OnTouchPlacement);
	}

	void OnTouchPlacement(int id, int row, int column) {

		tierButton.OnMouseUpAsButton();

		placementSpots[id].SetActive(false);

		Dismiss();
	}

	public override void Dismiss() {
		Messenger.Broadcast(TutorialEvent.NEXT_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
