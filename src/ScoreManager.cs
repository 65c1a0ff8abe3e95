/*
 * Scores each row of the grid by summing the scare effects of guest-occupied rooms, drives the row
 * meter's warning flashes and room lights, and clears the bottom row once its scare reaches the
 * target. Start subscribes two handlers to the Messenger bus and OnDestroy removes them.
 * CheckAllScores walks rows from BottomRow upward through CheckScore. For the bottom row at
 * target, CheckScore calls ClearFloor, which scores each column with ScoreTile, applies
 * GameModel's shared scoreMultiplier, fills scoreAnimations and broadcasts UPDATE_SCORE and
 * CLEAR_FLOOR. All scoring state is static or lives in GameModel, so every instance of this
 * component shares it.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour {
	/// <summary>
	/// Thresholds on the number of empty rooms in a row that is below target: 2 or fewer gives the
	/// first flash, 1 or fewer the stronger one.
	/// </summary>
	public static int FLOOR_WARNING_COUNT_LEVEL_1 = 2;
	public static int FLOOR_WARNING_COUNT_LEVEL_2 = 1;
	public static int GHOSTS_FOR_WARNING = 3;
	public static int SCORE_FLOOR_CLEARED = 1000;
	public static int SCORE_GUEST_REGULAR = 250;
	public static int SCORE_INVESTIGATOR = 500;
	public static int SCORE_GHOST = 0;
	public static int SCORE_GUEST_RICH = 1000;
	/// <summary>
	/// Per-column tile scores from the latest ClearFloor, in column order. It is emptied at the
	/// start of each ClearFloor, so it only ever holds the last cleared floor.
	/// </summary>
	public static ArrayList scoreAnimations = new ArrayList();
	/// <summary>
	/// Room-label bonus of the last cleared floor, reset to 0 at the start of each ClearFloor.
	/// </summary>
	public static int FloorScore = 0;
	public static string SCORE_TURN_LIMIT_FAIL = "SCORE_TURN_LIMIT_FAIL";
	
	public void Start () {
		// OnDestroy removes these same two delegates, so the handler pairs must stay in step.
		Messenger.AddListener(SCORE_TURN_LIMIT_FAIL, checkTurnLimitFail);
		Messenger.AddListener("SCORES_CHECKED", OnScoresChecked);
	}
	
	public void OnDestroy(){
		Messenger.RemoveListener(SCORE_TURN_LIMIT_FAIL, checkTurnLimitFail);
		Messenger.RemoveListener("SCORES_CHECKED", OnScoresChecked);
	}
	
	/// <summary>
	/// Returns the shared list itself, so callers see later Clear and Add calls made by ClearFloor.
	/// </summary>
	public static ArrayList GetScoreAnimations() {
		return scoreAnimations;
	}
	
	static void checkTurnLimitFail() {
		if(turnLimitFails()) {
			Messenger.Broadcast("GAME_OVER", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	/// <summary>
	/// True only when the objective type's name is TURN_LIMIT, no turns remain, and at least one
	/// floor is below its base value. The objective type is compared by its string name.
	/// </summary>
	public static bool turnLimitFails() {
		if(ObjectivesManager.Instance.currentType.ToString() == "TURN_LIMIT" && GameModel.Instance.turnsRemaining == 0) {
			return checkRemainingFloorsForFail();
		}
		return false;		
	}
	
	/// <summary>
	/// Counts only rows that are non-null and have a score meter. With no such rows both counts are
	/// 0 and the result is false. Example: 3 counted floors with 2 at or above baseFloorValue gives
	/// 2 != 3, so true.
	/// </summary>
	public static bool checkRemainingFloorsForFail() {
		int successCount= 0;
		int totalFloorCount = 0;
		foreach (RowVO row in GameModel.Instance.rows) {
			if(row != null && row.rowScoreMeter != null) {
				totalFloorCount++;
				if (row.rowScoreMeter.GetComponent<RowScoreMeter>().currentScoreValue >= PlayerProfileModel.Instance.currentLevel.baseFloorValue) {
					successCount++;	
				}
			}
		}
		if (successCount != totalFloorCount) {
			return true;	
		}
		return false;
	}

	public static void CheckAllScores() {
		// Starts at BottomRow, so rows below it, already cleared, are skipped.
		for (int i = LevelTileSystemManager.Instance.BottomRow; i < GameModel.Instance.rows.Count; i++)
		{
	    	CheckScore(GameModel.Instance.rows[i]);
		}
	}
	
	
	public static void CheckScore(RowVO rowVO) {
		// Completed rows are skipped, so a floor is never scored or cleared twice.
		if (!rowVO.completed) {
	    	Rotorz.Tile.TileSystem roomTileSystem =  LevelTileSystemManager.Instance.GetTileSystem(rowVO.index, "RoomLayer");
	    	Rotorz.Tile.TileSystem placeableTileSystem =  LevelTileSystemManager.Instance.GetTileSystem(rowVO.index, "GuestLayer");
		
			if(roomTileSystem != null) {
		    	// rowScare sums totalEffect over guest-occupied rooms only; ghost-occupied rooms
		    	// lower the empty count but add no scare.
		    	int rowScare = 0;
		    	int numGuests = 0;
		    	int numGhosts = 0;
		    
		    	int numRooms = 0;
		    	int roomsNOTOccupied = 0;
		   		for (int j = 0; j < roomTileSystem.columns; j++)
		    	{	
		    		if(LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, j)) {
		    			// Both counters go up for every room, and occupied rooms are taken off
		    			// roomsNOTOccupied below. roomsNOTOccupied ends as the number of empty
		    			// rooms, and numRooms as the number of rooms.
		    			numRooms++;
		    			roomsNOTOccupied++;
			    		TileVO roomTileVO = roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour>().tileVO;
		    			// An occupied value of -1 is treated as an empty room; any other value
		    			// counts as occupied by the stated occupant type.
		    			if(roomTileVO.occupied != -1 
		    				&& roomTileVO.occupantType == "GUEST") {
							rowScare += roomTileVO.totalEffect;
				    		numGuests++;
				    		roomsNOTOccupied--;
						}else if(roomTileVO.occupied != -1) {
							numGhosts++;
							roomsNOTOccupied--;
						}
						
		    			// passing scare values to placeable tiles
			    		if(LevelTileSystemManager.PlaceableTileBehaviourExists(placeableTileSystem, j)) {
			    			// Every room with a placeable tile gets its room's totalEffect,
			    			// whether or not that room added to rowScare.
			    			placeableTileSystem.GetTile(0, j).gameObject.GetComponent<PlaceableTileBehaviour>().SetScare(roomTileVO.totalEffect);
			    		}
		    		}
		    	}
		    	
		    	// Example with target 1000 and rowScare 600: one empty room gives
		    	// AnimateScoreFlash2, two give AnimateScoreFlash1, three stop the flash. Reaching
		    	// the target always stops it.
		    	if(rowScare < rowVO.targetScore && roomsNOTOccupied <= ScoreManager.FLOOR_WARNING_COUNT_LEVEL_1) {
		    		if(roomsNOTOccupied <= ScoreManager.FLOOR_WARNING_COUNT_LEVEL_2){
			    		rowVO.rowScoreMeter.AnimateScoreFlash2();
		    		}else if(roomsNOTOccupied <= ScoreManager.FLOOR_WARNING_COUNT_LEVEL_1) {
			    		rowVO.rowScoreMeter.AnimateScoreFlash1();
		    		}
		    	} else {
		    		rowVO.rowScoreMeter.StopScoreFlash();
		    	}
		    	// The meter shows the raw sum, which can exceed the target.
		    	rowVO.rowScoreMeter.SetScore(rowScare);		    	
		
		    	// Lights are only set on rows below target: occupied rooms lit, empty rooms dark.
		    	// Rows at target keep their current lights.
		    	if(rowScare < rowVO.targetScore) {
			    	for (int j = 0; j < roomTileSystem.columns; j++)
			    	{	
				    	if (roomTileSystem.GetTile(0,j) != null) {
				    		if(roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour>() != null) {
					    		if(roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour>().tileVO.occupied != -1 ){
				    				roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour> ().LightsOn();
				    			}else{
					    			roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour> ().LightsOut();
					    		}
					    	}
				    	}
			    	}
			    }
		    
		    	// Only the bottom row can clear. An upper row that meets its target waits until it
		    	// becomes the bottom row. Each consecutive clear raises the multiplier, and the
		    	// first clear of a chain, where it becomes 1, starts floor-clearing mode.
		    	if(rowScare >= rowVO.targetScore && LevelTileSystemManager.Instance.BottomRow == rowVO.index) {
				   	GameModel.Instance.scoreMultiplier++;
				   	if(GameModel.Instance.scoreMultiplier == 1) {
					   	Messenger.Broadcast("FLOOR_CLEAR_START", MessengerMode.DONT_REQUIRE_LISTENER);
					   	GameModel.Instance.floorClearing = true;
				   	}
 				   	// The turn-limit check runs before ClearFloor marks the row completed and sets
 				   	// moveToNextRow.
 				   	checkTurnLimitFail();
			    	ClearFloor(rowVO, rowScare);
			    } else if(LevelTileSystemManager.Instance.BottomRow == rowVO.index && GameModel.Instance.floorClearing) {
				    GameModel.Instance.floorClearing = false;
				    Messenger.Broadcast("FLOOR_CLEAR_END", MessengerMode.DONT_REQUIRE_LISTENER);
				    GameModel.Instance.scoreMultiplier = 0;
			    }
		    } else {
		    	Debug.Log("!!!!Room layer is null!!!!");
		    }
		}
	}
	
	/// <summary>
	/// Marks the row completed first, so later CheckScore calls skip it.
	/// </summary>
	public static void ClearFloor(RowVO rowVO, int rowScare) {
		Rotorz.Tile.TileSystem roomTileSystem =  LevelTileSystemManager.Instance.GetTileSystem(rowVO.index, "RoomLayer");
	    Rotorz.Tile.TileSystem guestTileSystem =  LevelTileSystemManager.Instance.GetTileSystem(rowVO.index, "GuestLayer");
	    Rotorz.Tile.TileSystem ghostTileSystem =  LevelTileSystemManager.Instance.GetTileSystem(rowVO.index, "GhostLayer");
    	
    	rowVO.completed = true;
		scoreAnimations.Clear ();
    	int tileScore;
    	int guestScore = 0;
    	FloorScore = 0;
    	GameModel.Instance.numRowsCleared++;
    	// overScare gains the scare above target and infamy ten times that. Example: rowScare 1300
    	// with target 1000 adds 300 and 3000.
    	GameModel.Instance.overScare += (rowScare - rowVO.targetScore);   
    	GameModel.Instance.infamy += (rowScare - rowVO.targetScore) * 10;   
    	GameModel.Instance.moveToNextRow = true;
    	int numTokensDropped = 0;
    	for (int j = 0; j < roomTileSystem.columns; j++) {
    		tileScore = ScoreTile(guestTileSystem.GetTile(0,j), ghostTileSystem.GetTile(0,j));
    		// The multiplier is capped at 10 for tile scores. Example: a regular guest worth 250
    		// at multiplier 3 gives 750; at multiplier 12 it gives 2500.
    		tileScore = tileScore * Mathf.Min(10, GameModel.Instance.scoreMultiplier);
    		guestScore += tileScore;
	    	
	    	// One entry per column, zeros included, so list index matches column.
	    	scoreAnimations.Add(tileScore);
	    	
	    	if (LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, j)) {
	    		roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour>().CancelInvoke();
	    		roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour>().FlickerLights(false, false);
	    		GameModel.Instance.numRoomsCleared += 1;
	    	}
	    	if(LevelTileSystemManager.PlaceableTileBehaviourExists(guestTileSystem, j)) {
	    		guestTileSystem.GetTile(0,j).gameObject.GetComponent<PlaceableTileBehaviour>().RowComplete();
	    		
	    		if(guestTileSystem.GetTile(0,j).gameObject.GetComponent<PlaceableTileBehaviour>().visitor != null) {
			    	Transform go =  roomTileSystem.GetTile(0,j).gameObject.transform.FindChild("RoomValueLabel");
		
			    	if (go != null) {
				    	string t = go.GetComponent<tk2dTextMesh>().text;
				    	if(t.Length > 0) {
					    	// Empty label text adds nothing. Example: label "2" at multiplier 3
					    	// adds 2 × 1000 × 3 = 6000. This bonus uses the multiplier without the
					    	// cap of 10.
					    	FloorScore += int.Parse(t) * ScoreManager.SCORE_FLOOR_CLEARED * GameModel.Instance.scoreMultiplier;
				    	}
			    	}
			    	if(guestTileSystem.GetTile(0,j).gameObject.GetComponent<PlaceableTileBehaviour>().visitor.dropsToken) {
				    	GameObject token = (GameObject) Instantiate(Resources.Load("Token"));
				    	SoundEffectManager.Instance.playSoundByName("Token");
				    	token.transform.position = new Vector3( guestTileSystem.GetTile(0,j).gameObject.transform.position.x,  
				    												guestTileSystem.GetTile(0,j).gameObject.transform.position.y,
				    												token.transform.position.z);
			    		numTokensDropped++;
			    		// numTokensDropped is local to this floor. The first token sends
			    		// achievement 3, and every token from the second on sends achievement 4.
			    		if(numTokensDropped == 1 && PlayerProfileModel.Instance.achievements != null) {
							Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[3].achievementName);
			    		}
			    		if(numTokensDropped >= 2 && PlayerProfileModel.Instance.achievements != null) {
							Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[4].achievementName);
						}
			    	}
		    	}
	    	}
	    	if(LevelTileSystemManager.PlaceableTileBehaviourExists(ghostTileSystem, j)) {
	    		ghostTileSystem.GetTile(0,j).gameObject.GetComponent<PlaceableTileBehaviour>().RowComplete();
	    	}
    	}
    	// The floor total is the capped tile scores plus the label bonus, added to both scarePower
    	// and levelScore.
    	guestScore += FloorScore;
    	GameModel.Instance.scarePower += guestScore;
    	
    	GameModel.Instance.levelScore += guestScore;
    	
    	
    	Messenger.Broadcast ("UPDATE_SCORE", MessengerMode.DONT_REQUIRE_LISTENER);
    	// Achievement by multiplier after this clear: 1 sends index 0, 2 to 4 send index 1, 5
    	// sends index 2, and above 5 sends none. SocialMediaManager's listener drops names it has
    	// already recorded.
    	if(GameModel.Instance.scoreMultiplier == 1 && PlayerProfileModel.Instance.achievements != null) {
			Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[0].achievementName);
    	}
    	if(GameModel.Instance.scoreMultiplier >= 2 && GameModel.Instance.scoreMultiplier <= 4 && PlayerProfileModel.Instance.achievements != null) {
			Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[1].achievementName);
    	}
    	if(GameModel.Instance.scoreMultiplier == 5 && PlayerProfileModel.Instance.achievements != null) {
			Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[2].achievementName);
    	}
		Messenger.Broadcast("CLEAR_FLOOR", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	/// <summary>
	/// Later checks override earlier ones. A token-dropping guest scores 1000 over an
	/// investigator's 500, which beats a "Guest_" name's 250. A guest tile always takes precedence
	/// over a ghost tile; one whose visitor is already removed scores nothing.
	/// </summary>
	private static int ScoreTile(Rotorz.Tile.TileData guest, Rotorz.Tile.TileData ghost) {
		int tileScore = 0;
		if (guest != null) {
			if(guest.gameObject.GetComponent<PlaceableTileBehaviour>() != null && guest.gameObject.GetComponent<PlaceableTileBehaviour>().visitor != null) {
				if((guest.gameObject).name.Contains("Guest_")) {
					tileScore = SCORE_GUEST_REGULAR;
				}
				if(guest.gameObject.GetComponent<PlaceableTileBehaviour>().visitor.type == "INVESTIGATOR") {
					tileScore = SCORE_INVESTIGATOR;
				}
				if(guest.gameObject.GetComponent<PlaceableTileBehaviour>().visitor.dropsToken) {
					tileScore = SCORE_GUEST_RICH;
				}
			}
		} else if (ghost != null) {
			// SCORE_GHOST is 0, so a ghost-only column adds nothing to the floor.
			tileScore = SCORE_GHOST;
		}		
		return tileScore;
	}
	
	/// <summary>
	/// Counts guest-occupied rooms in each row from BottomRow up and only logs the count; it
	/// changes no state.
	/// </summary>
	private void OnScoresChecked() {
		int count = 0;
		Rotorz.Tile.TileSystem roomTileSystem, guestTileSystem;
		for (int i = LevelTileSystemManager.Instance.BottomRow; i < GameModel.Instance.rows.Count; i++) {
			count = 0;
			roomTileSystem = LevelTileSystemManager.Instance.GetTileSystem(GameModel.Instance.rows[i].index, "RoomLayer");
	    	guestTileSystem = LevelTileSystemManager.Instance.GetTileSystem(GameModel.Instance.rows[i].index, "GuestLayer");
	    	
  			TileVO tileVO;
	    	
	    	for (int j = 0; j < roomTileSystem.columns; j++)
	    	{
	    		if (!LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, j)) continue;
	    		tileVO = roomTileSystem.GetTile(0,j).gameObject.GetComponent<RoomBehaviour>().tileVO;
	    		if (tileVO.occupied != -1 
		    		&& tileVO.occupantType == "GUEST") {
		    		count++;
		    	}
	    	}
	    	
	    	if(count == 0) {
	    		Debug.Log("Guest count is 0");		
	    	} else {
	    		Debug.Log("Guest count is NOT 0 it IS " + count);		
	    	}
	    	
		}
	
	
	}
}
