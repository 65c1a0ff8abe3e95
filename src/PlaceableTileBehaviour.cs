/*
 * Holds the visitor placed on a guest-layer tile and forwards placement and state changes to
 * whichever of GuestBehaviour, GhostBehaviour or InvestigatorBehaviour sits on its sprite child.
 * Assigning visitor locates that child, so it has to come before row, column or animateIn.
 * ApplyEffect spreads the visitor's 3x3 area of effect over room tiles by adding multipliers to
 * their totalEffect, then rescores every row from the bottom row up and broadcasts SCORES_CHECKED.
 * RowComplete and RemoveVisitor count each leaving visitor in visitorsToRemove and start its exit
 * or shock, and GAME_OVER stops whichever sprite is present.
 */
using UnityEngine;
using Rotorz.Tile;

public class PlaceableTileBehaviour : MonoBehaviour {

	private Visitor _visitor;
	private GameObject _animatedSprite;
	private int _row;
	private int _column;
	private bool _animateIn = true;
	
	void Awake() {

		// Paired with the removal in OnDestroy.
		Messenger.AddListener("GAME_OVER", OnGameOver);
		
	}
	
	void OnDestroy() {

		Messenger.RemoveListener("GAME_OVER", OnGameOver);

	}
	
	public Visitor visitor {
		get { return _visitor; }
		set { 
			
			_visitor = value;
			// Guests and investigators keep their sprite directly under this tile, ghosts and
			// specials under GhostContainer; any other type leaves _animatedSprite as it was.
			if(_visitor.type == "GUEST" || _visitor.type == "INVESTIGATOR") {
				_animatedSprite = transform.FindChild("AnimatedSprite").gameObject;
			}
			else if(_visitor.type == "GHOST" || _visitor.type == "SPECIAL") {
				_animatedSprite = transform.FindChild("GhostContainer/AnimatedSprite").gameObject;
			}
			
		}
	}
	
	public GameObject animatedSprite {
		get { return _animatedSprite; }
		set { _animatedSprite = value; }
	}
	
	/// <summary>
	/// partOfChunk is copied before column, so it is in place when the component's own setter runs;
	/// for an investigator that setter can start the walk in. Nothing is forwarded when no sprite
	/// child was found.
	/// </summary>
	public int column {
		get { return _column; }
		set { 
			_column = value;
			if(_animatedSprite) {
				if(_animatedSprite.GetComponent<GuestBehaviour>() != null) {
					_animatedSprite.GetComponent<GuestBehaviour>().partOfChunk = _visitor.partOfChunk;
					_animatedSprite.GetComponent<GuestBehaviour>().column = _column;
				}
				else if(_animatedSprite.GetComponent<GhostBehaviour>() != null) {
					_animatedSprite.GetComponent<GhostBehaviour>().partOfChunk = _visitor.partOfChunk;
					_animatedSprite.GetComponent<GhostBehaviour>().column = _column;
				}
				else if(_animatedSprite.GetComponent<InvestigatorBehaviour>() != null) {		
					_animatedSprite.GetComponent<InvestigatorBehaviour>().partOfChunk = _visitor.partOfChunk;
					_animatedSprite.GetComponent<InvestigatorBehaviour>().column = _column;
				}
			}
		}
	}
	
	/// <summary>
	/// Same forwarding as column; for InvestigatorBehaviour, whichever of row or column arrives
	/// second starts the entry.
	/// </summary>
	public int row {
		get { return _row; }
		set { 
			_row = value;
			if(_animatedSprite) {
				if(_animatedSprite.GetComponent<GuestBehaviour>() != null) {
					_animatedSprite.GetComponent<GuestBehaviour>().partOfChunk = _visitor.partOfChunk;
					_animatedSprite.GetComponent<GuestBehaviour>().row = _row;
				}
				else if(_animatedSprite.GetComponent<GhostBehaviour>() != null) {
					_animatedSprite.GetComponent<GhostBehaviour>().partOfChunk = _visitor.partOfChunk;
					_animatedSprite.GetComponent<GhostBehaviour>().row = _row;
				}
				else if(_animatedSprite.GetComponent<InvestigatorBehaviour>() != null) {	
					_animatedSprite.GetComponent<InvestigatorBehaviour>().partOfChunk = _visitor.partOfChunk;
					_animatedSprite.GetComponent<InvestigatorBehaviour>().row = _row;
				}
			}
		}
	}
	
	/// <summary>
	/// Only GuestBehaviour receives this, and _animatedSprite is read without a check, so visitor
	/// must be set first.
	/// </summary>
	public bool animateIn {
		get { return _animateIn; }
		set { 
			_animateIn = value;
			if(_animatedSprite.GetComponent<GuestBehaviour>() != null) {
				_animatedSprite.GetComponent<GuestBehaviour>().animateIn = _animateIn;
			}
			
		}
	}
	
	private void OnGameOver() {

		if(_animatedSprite) {
			if(_animatedSprite.GetComponent<GuestBehaviour>() != null) {
				_animatedSprite.GetComponent<GuestBehaviour>().SetState(GuestBehaviour.STATE.STOP);
			}
			else if(_animatedSprite.GetComponent<GhostBehaviour>() != null) {
				_animatedSprite.GetComponent<GhostBehaviour>().SetState(GhostBehaviour.STATE.STOP);
			}
			else if(_animatedSprite.GetComponent<InvestigatorBehaviour>() != null) {
				_animatedSprite.GetComponent<InvestigatorBehaviour>().SetState(InvestigatorBehaviour.STATE.STOP);
			}
		}
		
	}
	
	/**
	 * Apply the AOE effect of the current Visitor to the intervals of tiles
	 * Sum the multiplier with the current value  
	 */
	public void ApplyEffect(int row, int column) {
		// areaOfEffects is read as a 3x3 grid in row-major order: 0 to 2 the upper row, 3 and 5
		// the sides, 6 to 8 the lower row; index 4, the centre, is not read.
		TileSystem roomLayer = LevelTileSystemManager.Instance.GetTileSystem( row, "RoomLayer");
		
		// for readability purpose
		AreaOfEffect left 		= visitor.areaOfEffects[3];
		AreaOfEffect right 		= visitor.areaOfEffects[5];
		AreaOfEffect up 		= visitor.areaOfEffects[1];
		AreaOfEffect down 		= visitor.areaOfEffects[7];
		AreaOfEffect leftUp 	= visitor.areaOfEffects[0];
		AreaOfEffect rightUp	= visitor.areaOfEffects[2];
		AreaOfEffect leftDown 	= visitor.areaOfEffects[6];
		AreaOfEffect rightDown 	= visitor.areaOfEffects[8];
		
		// Scores are checked only after all three passes have added their multipliers.
		checkEffectLeftRight(roomLayer, row, column, left, right);
		checkEffectUpDown(roomLayer, row, column, up, down);
		checkEffectDiagonal(roomLayer, row, column, leftUp, rightUp, leftDown, rightDown);
		
		checkAllScores();
	}
	
	public void SetScare(int scare) {
		// Only guests take a scare value.
		if(_animatedSprite && _animatedSprite.GetComponent<GuestBehaviour>() != null) {
			_animatedSprite.GetComponent<GuestBehaviour>().SetScare(scare);
		}
	}
	
	/////////// RESOLVE
	public void RowComplete() {
		// Each visitor type counts once toward visitorsToRemove; guests and ghosts go into SHOCK,
		// while an investigator walks out with EXIT_ROOM.
		if(_animatedSprite) {
			
			if(_animatedSprite.GetComponent<GuestBehaviour>() != null) {
				LevelTileSystemManager.Instance.visitorsToRemove++;
				_animatedSprite.GetComponent<GuestBehaviour>().SetState(GuestBehaviour.STATE.SHOCK);
			}
			else if(_animatedSprite.GetComponent<GhostBehaviour>() != null) {
				LevelTileSystemManager.Instance.visitorsToRemove++;
				_animatedSprite.GetComponent<GhostBehaviour>().SetState(GhostBehaviour.STATE.SHOCK);
			}
			else if(_animatedSprite.GetComponent<InvestigatorBehaviour>() != null) {
				
				LevelTileSystemManager.Instance.visitorsToRemove++;
				
				_animatedSprite.GetComponent<InvestigatorBehaviour>().SetState(InvestigatorBehaviour.STATE.EXIT_ROOM);
			}
			
		}
	}
	
	/// <summary>
	/// walkOut picks SHOCK_NORUN over the full shock, except that an investigator otherwise walks
	/// out with EXIT_ROOM.
	/// </summary>
	public void RemoveVisitor(bool walkOut = false) {
		
		if(_animatedSprite) {
			if(_animatedSprite.GetComponent<GuestBehaviour>() != null) {
				
				LevelTileSystemManager.Instance.visitorsToRemove++;
				
				if(walkOut) {
					_animatedSprite.GetComponent<GuestBehaviour>().SetState(GuestBehaviour.STATE.SHOCK_NORUN);
				}
				else {
					_animatedSprite.GetComponent<GuestBehaviour>().SetState(GuestBehaviour.STATE.SHOCK);
				}
			}
			else if(_animatedSprite.GetComponent<GhostBehaviour>() != null) {
				
				LevelTileSystemManager.Instance.visitorsToRemove++;
				
				if(walkOut) {
					_animatedSprite.GetComponent<GhostBehaviour>().SetState(GhostBehaviour.STATE.SHOCK_NORUN);
				}
				else {
					_animatedSprite.GetComponent<GhostBehaviour>().SetState(GhostBehaviour.STATE.SHOCK);
				}
			}
			else if(_animatedSprite.GetComponent<InvestigatorBehaviour>() != null) {
			
				LevelTileSystemManager.Instance.visitorsToRemove++;
				
				if(walkOut) {
					_animatedSprite.GetComponent<InvestigatorBehaviour>().SetState(InvestigatorBehaviour.STATE.SHOCK_NORUN);
				}
				else {
					_animatedSprite.GetComponent<InvestigatorBehaviour>().SetState(InvestigatorBehaviour.STATE.EXIT_ROOM);
				}
			}
		}
		// The fields are cleared directly, bypassing the setters, so nothing is forwarded;
		// _animatedSprite is kept.
		_visitor = null;
		_row = -1;
		_column = -1;		
	}
	
	public void LevelIntroComplete() {

		// Turns animate-in on and reapplies the guest's own currentScareValue through SetScare.
		if(_animatedSprite && _animatedSprite.GetComponent<GuestBehaviour>() != null) {
			_animatedSprite.GetComponent<GuestBehaviour>().animateIn = true;
			_animatedSprite.GetComponent<GuestBehaviour>().SetScare(_animatedSprite.GetComponent<GuestBehaviour>().currentScareValue);
		}
		
	}
	
	/// <summary>
	/// Negative rows or columns are skipped, as are a missing RoomLayer and a column without a
	/// RoomBehaviour. A room counts when it is visible and active, or always when the visitor is
	/// part of a chunk; rooms occupied by a GHOST never change. Each hit adds the multiplier to
	/// totalEffect and refreshes that room's score.
	/// </summary>
	private void applyEffectOnTile(int row, int column, int effectMultiplier) {
		
		if(row < 0 || column < 0) {
			return;
		}

		TileSystem roomLayer = LevelTileSystemManager.Instance.GetTileSystem( row, "RoomLayer");
		
		if(roomLayer != null && LevelTileSystemManager.RoomBehaviourExists(roomLayer, column)) {
			
			if((roomLayer.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().visible && roomLayer.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().roomActive) || _visitor.partOfChunk) {
		
				if(roomLayer.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.occupantType != "GHOST") {
					roomLayer.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.totalEffect += effectMultiplier;
					roomLayer.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().SetRoomScore();
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Steps outward one ring at a time up to the largest reach, each direction stopping at its own
	/// extends. Example: extends 2, 1, 0, 0 hits row+1 col+1 and row+1 col-1, then row+2 col+2.
	/// </summary>
	private void checkEffectDiagonal(TileSystem roomLayer, int row, int column, AreaOfEffect leftUpEffect, AreaOfEffect rightUpEffect, AreaOfEffect leftDownEffect, AreaOfEffect rightDownEffect) {
		int[] extends = {leftUpEffect.extends, rightUpEffect.extends, leftDownEffect.extends, rightDownEffect.extends};
		int maxExtend = Mathf.Max(extends);
		
		for(int i=1; i<=maxExtend; i++) {
			
			if(leftUpEffect.extends >= i) {
				applyEffectOnTile(row + i, column + i, leftUpEffect.multiplier);
			}
			if(rightUpEffect.extends >= i) {
				applyEffectOnTile(row + i, column - i, rightUpEffect.multiplier);
			}
			if(leftDownEffect.extends >= i) {
				applyEffectOnTile(row - i, column + i, leftDownEffect.multiplier);
			}
			if(rightDownEffect.extends >= i) {
				applyEffectOnTile(row - i, column - i, rightDownEffect.multiplier);
			}
			
		}
		
		
	}
	
	/// <summary>
	/// The effect named right reaches lower column indices and left reaches higher ones. Example:
	/// column 4 with right extends 2 and left extends 1 touches columns 3 and 2, then 5; the own
	/// column is not touched here.
	/// </summary>
	private void checkEffectLeftRight(TileSystem roomLayer, int row, int column, AreaOfEffect leftEffect, AreaOfEffect rightEffect) {

		for(int i = column-1; i >= column - rightEffect.extends; i--) {
			applyEffectOnTile(row,i, rightEffect.multiplier);
		}

		for(int i = column+1; i <= column + leftEffect.extends ; i++) {
			applyEffectOnTile(row,i, leftEffect.multiplier);
		}
		
	}
	
	private void checkEffectUpDown(TileSystem roomLayer, int row, int column, AreaOfEffect upEffect, AreaOfEffect downEffect) {
		
		// down covers the rows from row minus its extends up to row minus one.
		for(int i = row - downEffect.extends; i < row; i++) {
			applyEffectOnTile(i, column , downEffect.multiplier);
		}
				
		// This loop starts at row itself, so the visitor's own tile takes the up multiplier.
		// Example: row 2 with up extends 1 touches rows 2 and 3.
		for(int i = row; i <= row + upEffect.extends; i++) {
			applyEffectOnTile(i, column , upEffect.multiplier);			
		}
		
	}

	private void checkAllScores() {
		
		// Rows under BottomRow are not rescored; SCORES_CHECKED is sent once after all the rest.
		for( var i = LevelTileSystemManager.Instance.BottomRow; i < GameModel.Instance.rows.Count; i++) {

			ScoreManager.CheckScore(GameModel.Instance.rows[i]);
			
		}
		
		Messenger.Broadcast("SCORES_CHECKED", MessengerMode.DONT_REQUIRE_LISTENER);	
		
	}
	
	private void OnScaleComplete() {
		// Broadcasts TILE_SCALED with no listener required.
		Messenger.Broadcast("TILE_SCALED", MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
