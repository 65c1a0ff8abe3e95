/*
 * A tutorial screen where the player places guests on marked spots. The first spot is hidden in
 * Awake and shown after waitTime seconds; touching a spot hides it and broadcasts
 * INPUT_CELL_SELECTED with the tile's world position, z flattened to 0. After each VISITOR_ADDED,
 * once every spot is inactive the screen dismisses itself, sending NEXT_SCREEN only once.
 */
using UnityEngine;
using System.Collections;
using Rotorz.Tile;

public class TutorialPlaceGuestsScreenBehaviour : TutorialScreen {

	bool complete;

	public GameObject[] placementSpots;

	TileSystem tileSystem;

	public float waitTime;

	// Use this for initialization
	void Awake () {
		Messenger<int, int, int>.AddListener(TutorialEvent.TOUCH_PLACEMENT_SPOT, OnTouchPlacementSpot);
		Messenger.AddListener(GameEvent.VISITOR_ADDED, OnVisitorAdded);

		placementSpots[0].SetActive(false);

		Debug.Log("wait time: " + waitTime);
	}

	void OnDestroy() {
		Messenger<int, int, int>.RemoveListener(TutorialEvent.TOUCH_PLACEMENT_SPOT, OnTouchPlacementSpot);
		Messenger.RemoveListener(GameEvent.VISITOR_ADDED,OnVisitorAdded);
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(ShowFirstIndicator());
	}

	IEnumerator ShowFirstIndicator(){
		yield return new WaitForSeconds(waitTime);
		placementSpots[0].SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUpAsButton() {
	}

	void OnVisitorAdded() {

		bool all_placed = true;
		if(placementSpots!=null){
			for(int i=0; i<placementSpots.Length; i++){
				//spot still exists so you havent used it all
				if(placementSpots[i].activeSelf){
					all_placed = false;
				}
			}
		}

		if(all_placed)
			Dismiss();
	}

	void OnTouchPlacementSpot(int id, int row, int column) {
		tileSystem =LevelTileSystemManager.Instance.GetTileSystem(row, "RoomLayer");
		if(tileSystem == null){
			Debug.LogError("TILE SYSTEM NULL YO");
		}
		// Reads the tile at (0, column) of the RoomLayer tile system looked up for the touched
		// row.
		Vector3 position = tileSystem.GetTile(0, column).gameObject.transform.position;
		position.z = 0;

		placementSpots[id].SetActive(false);

		Messenger<Vector3,bool>.Broadcast(GameEvent.INPUT_CELL_SELECTED,position,false,MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public override void Dismiss() {
		if(!complete) {
			complete = true;
			Messenger.Broadcast(TutorialEvent.NEXT_SCREEN,MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
}
