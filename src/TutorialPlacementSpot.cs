using UnityEngine;
using Rotorz.Tile;

/// <summary>
/// A tappable marker that reports its id, row and column to the active tutorial screen.
/// </summary>
public class TutorialPlacementSpot : MonoBehaviour {

	public int id;
	public int row;
	public int column = 1;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUpAsButton() {
		Messenger<int, int, int>.Broadcast(TutorialEvent.TOUCH_PLACEMENT_SPOT, id, row, column, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
