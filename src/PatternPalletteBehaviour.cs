/*
 * Moves palletteOverlay onto the clicked palette button by copying that button's local x and y,
 * keeping the overlay's own z.
 */
using UnityEngine;

public class PatternPalletteBehaviour : MonoBehaviour {

	public GameObject[] palletteButtons;
	public GameObject palletteOverlay;

	// Use this for initialization
	void Awake () {
		Messenger<int>.AddListener(PatternEditorEvent.PALLETTE_BUTTON_CLICK, PalletteButtonClick);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void PalletteButtonClick(int id) {
		Vector3 position = palletteOverlay.transform.localPosition;
		// The broadcast id is used as an index, so effect ids must match positions in
		// palletteButtons.
		position.x = palletteButtons[id].transform.localPosition.x;
		position.y = palletteButtons[id].transform.localPosition.y;

		palletteOverlay.transform.localPosition = position;
	}
}
