/*
 * Drives one investigator sprite: once both row and column are assigned it walks in along the
 * hallway to its room, applies the visitor's effect, investigates, and on request walks out and
 * reports its removal. The row setter measures the run of hotel-room tiles around the sprite with
 * GetMinMaxX, and whichever of row or column is set second starts ENTER_ROOM. SetState is the one
 * switch for tk2d sprite clips, the Unity Animation walk clip and MoveTo moves, and the MoveTo
 * completion callbacks OnWalkToRoomComplete and OnWalkToExitComplete feed back into it. STOP
 * latches ignoreStateChange, so no later state takes effect.
 */
using UnityEngine;
using Rotorz.Tile;

public class InvestigatorBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Prefix for every clip name this component plays; a prefix P gives sprite clips such as
	/// "P_Walk" and the Animation clip "PInvestigatorWalkAnimation".
	/// </summary>
	public string assetNamePrefix;
	/// <summary>
	/// When true the investigator plays its investigate clip while moving, instead of switching
	/// between walking and standing to investigate.
	/// </summary>
	public bool walkingInvestigate;
	/// <summary>
	/// When true, arriving in the room does not broadcast VISITOR_ADDED.
	/// </summary>
	public bool partOfChunk;
	
	/// <summary>
	/// States handled by SetState; SHOCK has no case there, so setting it only records
	/// _currentState.
	/// </summary>
	public enum STATE {
		NONE,
		IDLE,
		WALK,
		INVESTIGATE,
		INVESTIGATE_AND_WALK,
		ENTER_ROOM,
		EXIT_ROOM,
		SHOCK_NORUN,
		SHOCK,
		STOP
	}
	
	private STATE _currentState;
	/// <summary>
	/// Set by STOP and never cleared in this class, which makes STOP final.
	/// </summary>
	private bool ignoreStateChange;
	
	/// <summary>
	/// -1 means not yet assigned; the row and column setters test for it to decide when to enter
	/// the room.
	/// </summary>
	private int _row = -1;
	private int _column = -1;
	
	/// <summary>
	/// World x of the farthest room tiles that GetMinMaxX finds on each side; minX is the exit
	/// target.
	/// </summary>
	private float maxX = -1;
	private float minX = -1;
	
	private int numberOfRooms;
	private int numberOfRoomsRight;
	private int numberOfRoomsLeft;
	
	private bool inRoom;
	
	/// <summary>
	/// Set once EXIT_ROOM is requested; it makes DecideWhatToDo do nothing and sends an arriving
	/// sprite straight back out.
	/// </summary>
	private bool vacating;
	
	private bool investigating;
	private float investigateStartTime;
	/// <summary>
	/// Seconds a standing INVESTIGATE lasts before Update switches to WALK.
	/// </summary>
	private float timeToInvestigate = 1.5f;
	
	private float startX;
	private float startY;
	
	/// <summary>
	/// Copied from GuestBehaviour when the component is created and multiplied by room counts to
	/// give move durations.
	/// </summary>
	private float runSpeedPerRoom = GuestBehaviour.runSpeedPerRoom;
	/// <summary>
	/// Local y used while walking in the hallway; startY restores the room height on arrival.
	/// </summary>
	private float hallwayLocalY = -115.53f;
	
	private int startColumn = 0;
	
	private int myI = -1;
	
	private bool playedOnce = false;

	private float myX = 0;

	// Use this for initialization
	void Start () {	
		
	}

	
	// Update is called once per frame
	void Update () {
		
		// Polls the timer started by the INVESTIGATE case; WALK is entered only after the full 1.5
		// seconds.
		if(investigating) {
			if( (Time.time - investigateStartTime) >= timeToInvestigate) {
				investigating = false;
				SetState(STATE.WALK);
			}
		}	
		
	}
	
	/// <summary>
	/// Picks the next action after a walk; once vacating, it does nothing, so the exit walk is not
	/// interrupted.
	/// </summary>
	void DecideWhatToDo() {
		
		if(!vacating) {
			
			if(!walkingInvestigate) {
				// Integer Random.Range leaves out the upper bound, so this is 0 or 1, an even
				// split between WALK and INVESTIGATE.
				int goOrInvestigate = Random.Range(0,2);
				
				if(goOrInvestigate == 1) {
					SetState(STATE.WALK);
				}
				else {
					SetState(STATE.INVESTIGATE);
				}
			}
			else {
				SetState(STATE.INVESTIGATE_AND_WALK);
			}
		}
	}
	
	/// <summary>
	/// Finds this sprite's column in row 0 of the RoomLayer by comparing truncated world x values,
	/// then counts contiguous tiles on each side that are empty or named "HotelRoom(Clone)",
	/// stopping at the first other tile. Empty tiles add to the counts but do not move maxX or
	/// minX.
	/// </summary>
	public void GetMinMaxX() {
		
		TileSystem roomLayer = LevelTileSystemManager.Instance.GetTileSystem(_row, "RoomLayer");
		
		myX = this.gameObject.transform.position.x;
		
		maxX = myX;
		minX = myX;
		
		myI = -1;
		
		// Keeps the last matching column; if none matches, myI stays -1, the lower scan does not
		// run and the upper scan starts at column 0.
		for(var i = 0; i < roomLayer.columns; i++) {
			
			if(roomLayer.GetTile(0, i) != null) {
				
				if((int)myX == (int)roomLayer.GetTile(0, i).gameObject.transform.position.x) {
					myI = i;
				}
			}
		}
		
		numberOfRooms = 1;
		numberOfRoomsLeft = 0;
		numberOfRoomsRight = 0;
		
		// Lower indices are tallied in numberOfRoomsRight and set maxX. Example: myI 3, columns 2
		// and 1 hotel rooms, column 0 some other tile gives numberOfRoomsRight 2, numberOfRooms 3
		// and maxX from column 1.
		for(int i = myI - 1; i >= 0; i--) {
			if(roomLayer.GetTile(0, i) == null || roomLayer.GetTile(0, i).Name == "HotelRoom(Clone)") {
				
				if(roomLayer.GetTile(0, i) != null) {
					maxX = roomLayer.GetTile(0, i).gameObject.transform.position.x;
				}
					
				numberOfRooms++;
				numberOfRoomsRight++;
			}
			else {
				break;	
			}
		}
		
		// Higher indices are tallied in numberOfRoomsLeft and set minX; EnterRoom uses
		// numberOfRoomsLeft for its start point and duration.
		for(int i = myI + 1; i < roomLayer.columns; i++) {
			if(roomLayer.GetTile(0, i) == null || roomLayer.GetTile(0, i).Name == "HotelRoom(Clone)") {
				
				if(roomLayer.GetTile(0, i) != null) {
					minX = roomLayer.GetTile(0, i).gameObject.transform.position.x;
				}
					
				numberOfRooms++;
				numberOfRoomsLeft++;
			}
			else {
				break;	
			}	
		}
		
	}
	
	/// <summary>
	/// Counts the first contiguous run of columns holding a RoomBehaviour and stores its first
	/// column in startColumn; numberOfRooms is incremented from its current value, not reset.
	/// </summary>
	public void GetMinMaxX_old() {
		
		TileSystem roomLayer = LevelTileSystemManager.Instance.GetTileSystem(_row, "RoomLayer");
		
		bool setStart = false;
		
		for(var i = 0; i < roomLayer.columns; i++) {
			
			if(LevelTileSystemManager.RoomBehaviourExists(roomLayer,i)) {
				if(!setStart) {
					startColumn = i;
					setStart = true;
				}
				numberOfRooms++;
			}
			else if(setStart) {
				break;
			}
			
		}
		
	}
	
	/// <summary>
	/// Puts the sprite in the hallway one tile beyond the counted rooms, turns it 180 degrees and
	/// moves it back to startX. Example: numberOfRoomsLeft 2 gives local x of minus 3 tile widths
	/// and a duration of 3 times runSpeedPerRoom. startX must already be recorded by the column
	/// setter.
	/// </summary>
	void EnterRoom() {
		
		Vector3 localPosition = this.transform.localPosition;

		localPosition.y = hallwayLocalY;
		localPosition.x = (numberOfRoomsLeft + 1) * LevelTileSystemManager.Instance.TileWidth;
		localPosition.x = -localPosition.x;
		this.transform.localPosition = localPosition;
		this.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
		
		Vector3 toPosition = this.transform.localPosition;
		toPosition.x = startX;
		// The string names OnWalkToRoomComplete as the method to call when the move ends.
		this.gameObject.MoveTo(toPosition,  (numberOfRoomsLeft + 1) * runSpeedPerRoom, iTween.EaseType.linear, "OnWalkToRoomComplete", true);
		
		SoundEffectManager.Instance.playSoundByName("17_generic_investigator_placement");
		
	}
	
	/// <summary>
	/// On arrival the room is visited and the guest-layer tile at the same row and column applies
	/// this visitor's area effect, then the sprite faces forward at room height. inRoom must be
	/// true before SetState, so that an EXIT_ROOM requested during the walk, recorded in vacating,
	/// can now run.
	/// </summary>
	void OnWalkToRoomComplete() {
		
		SoundEffectManager.Instance.stopSoundByName("17_generic_investigator_placement");
		
		TileSystem roomLayer = LevelTileSystemManager.Instance.GetTileSystem( row, "RoomLayer");
		TileSystem guestLayer = LevelTileSystemManager.Instance.GetTileSystem( row, "GuestLayer");
		
		roomLayer.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().Visit();
		guestLayer.GetTile(0, column).gameObject.GetComponent<PlaceableTileBehaviour>().ApplyEffect(row, column);
		
		this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		
		SoundEffectManager.Instance.playSoundByName("GuestAdd");
		
		Vector3 localPosition = this.transform.localPosition;
		localPosition.y = startY;
		this.transform.localPosition = localPosition;
		
		inRoom = true;
		
		if(!vacating) {
			
			if(!walkingInvestigate) {
				SetState(STATE.INVESTIGATE);
			}
			else {
				SetState(STATE.INVESTIGATE_AND_WALK);
			}
			
		}
		else {
			
			SetState(STATE.EXIT_ROOM);
						
		}
		
		if(!partOfChunk)
			Messenger.Broadcast("VISITOR_ADDED", MessengerMode.DONT_REQUIRE_LISTENER);
		
	}
	
	/// <summary>
	/// Walks to 20 units past minX over a duration covering every counted room; unlike EnterRoom
	/// this uses world rather than local position.
	/// </summary>
	void ExitRoom() {
		
		this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		
		Vector3 toPosition = this.transform.position;
		
		toPosition.x = minX - 20f;

		this.gameObject.MoveTo(toPosition,  runSpeedPerRoom * numberOfRooms, iTween.EaseType.linear, "OnWalkToExitComplete");
		
	}
	
	/// <summary>
	/// Sends both REMOVE_VISITOR and SHOCK_ANIMATION_COMPLETE with the stored row and column.
	/// </summary>
	void OnWalkToExitComplete() {
		
		Messenger<int,int>.Broadcast("REMOVE_VISITOR", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger<int,int>.Broadcast("SHOCK_ANIMATION_COMPLETE", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);
		
	}
	
	/// <summary>
	/// Example: column 5 with startColumn 3 gives 3; startColumn is set only by GetMinMaxX_old.
	/// </summary>
	private int AdjustedColumnNumber() {
	
		return (column - startColumn + 1);
		
	}
	
	/// <summary>
	/// Returns at once after STOP. The sprite component is fetched on every call, so the object
	/// must carry a tk2dAnimatedSprite.
	/// </summary>
	public void SetState(STATE state) {
		
		if(ignoreStateChange)
			return;
		
		tk2dAnimatedSprite animatedSprite = this.GetComponent<tk2dAnimatedSprite>();
		
		_currentState = state;
		
		switch(_currentState) {
			
		case STATE.NONE:
			animatedSprite.animationCompleteDelegate = null;
			animatedSprite.clipId = animatedSprite.GetClipIdByName(assetNamePrefix + "_Normal");
		
			animatedSprite.Stop();
		break;
		
		case STATE.IDLE:
			animatedSprite.animationCompleteDelegate = null;
			animatedSprite.Play(assetNamePrefix + "_Normal");
		break;
		
		case STATE.WALK:
		
			animatedSprite.animationCompleteDelegate = null;
			animatedSprite.Play(assetNamePrefix + "_Walk");
		
			// The clip is swapped only when it differs and started only when idle, so repeated
			// WALK calls do not restart the motion.
			if(animation.clip != animation.GetClip(assetNamePrefix + "InvestigatorWalkAnimation")) {
				animation.clip = animation.GetClip(assetNamePrefix + "InvestigatorWalkAnimation");
			}
			
			if(!animation.isPlaying)
				animation.Play();

			
			break;
		
		case STATE.INVESTIGATE_AND_WALK:
		
			animatedSprite.animationCompleteDelegate = null;
			animatedSprite.animationEventDelegate = IdleAnimationEventDelegate;
			animatedSprite.Play(assetNamePrefix + "_Investigate");			
		
			if(animation.clip != animation.GetClip(assetNamePrefix + "InvestigatorWalkAnimation")) {
				animation.clip = animation.GetClip(assetNamePrefix + "InvestigatorWalkAnimation");
			}
			
			if(!animation.isPlaying)
				animation.Play();		
		
			break;
		
		case STATE.INVESTIGATE:
		
			animatedSprite.animationEventDelegate = IdleAnimationEventDelegate;
			// Starts the timer Update checks; stopping the Animation keeps the sprite in place
			// while it investigates.
			investigateStartTime = Time.time;
			investigating = true;

			animatedSprite.animationCompleteDelegate = null;
			animatedSprite.Play(assetNamePrefix + "_Investigate");
			
			if(animation.isPlaying)
				animation.Stop();
			
			break;
		
		case STATE.ENTER_ROOM:
		
			animatedSprite.animationCompleteDelegate = null;
			
			animatedSprite.Play(assetNamePrefix + "_Walk");
			
			EnterRoom();
			break;
		
		case STATE.SHOCK_NORUN:
		
			// No animation plays here; completion is reported at once.
			Messenger<int,int>.Broadcast("SHOCK_ANIMATION_COMPLETE", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);
		
		break;
		
		case STATE.EXIT_ROOM:

			// vacating is set even before arrival; OnWalkToRoomComplete then calls EXIT_ROOM again
			// once inRoom is true.
			vacating = true;
		
			if(inRoom) {
				
				if(animation.isPlaying)
					animation.Stop();
				
				investigating=false;
				animatedSprite.animationCompleteDelegate = null;
				animatedSprite.Stop();
				
				// Without both a row and a column nothing moves, though vacating stays set.
				if(_row != -1 && _column != -1) {
						
					if(!walkingInvestigate) {
						animatedSprite.Play(assetNamePrefix + "_Walk");
					}
					else {
						animatedSprite.Play(assetNamePrefix + "_Investigate");						
					}
						
					ExitRoom();

				}
				
			}
			
			break;
		
		case STATE.STOP:
			animatedSprite.animationCompleteDelegate = null;
			animatedSprite.clipId = animatedSprite.GetClipIdByName(assetNamePrefix + "_Normal");
		
			animatedSprite.Stop();
			
			iTween.Stop(this.gameObject);
			animation.Stop();
			
			// Set last so the stop itself runs; every later SetState call returns early.
			ignoreStateChange = true;
		
		break;
			
		}
		
	}
	
	/// <summary>
	/// Plays a sound only for the first frame event this instance receives, since playedOnce is
	/// never reset here; "Pray" and "crystalball" map to fixed sounds and any other event text is
	/// used as the sound name.
	/// </summary>
	void IdleAnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
		
		if(frame.eventInfo == "Pray" && !playedOnce) {
			SoundEffectManager.Instance.playSoundByName("Preist1");
			playedOnce = true;
		}
		else if(frame.eventInfo == "crystalball" && !playedOnce) {
			SoundEffectManager.Instance.playSoundByName("Medium1");
			playedOnce = true;
		}
		else if(!playedOnce) {
			SoundEffectManager.Instance.playSoundByName(frame.eventInfo);
			playedOnce = true;
		}
		
	}
	
	
	void ShockNoRunAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {

		Messenger<int,int>.Broadcast("SHOCK_ANIMATION_COMPLETE", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);		
		
	}
	
	public void WalkStop() {
		SetState(STATE.IDLE);
	}

	/// <summary>
	/// Chooses the walking variant that matches walkingInvestigate, the same choice
	/// OnWalkToRoomComplete and DecideWhatToDo make.
	/// </summary>
	public void WalkMove() {
		
		if(!walkingInvestigate) {
			SetState(STATE.WALK);
		}
		else {
			SetState(STATE.INVESTIGATE_AND_WALK);
		}
		
	}
	
	public void WalkComplete() {
		DecideWhatToDo();
	}
	
	/// <summary>
	/// The 180 degree turn matches the facing EnterRoom uses for the walk in.
	/// </summary>
	public void FaceRight() {
		this.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
	}
	
	public void FaceLeft(){
		this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
	}
	
	/// <summary>
	/// Recording startX here fixes where EnterRoom walks back to; if row is already set, this
	/// assignment starts the entry.
	/// </summary>
	public int column {
		get { return _column; }
		set {
			_column = value;
			startX = this.transform.localPosition.x;
			
			if(_row != -1)
				SetState(STATE.ENTER_ROOM);
		}
	}
	
	/// <summary>
	/// startY and the room counts are taken before the column check, so EnterRoom sees fresh
	/// values; setting row again after column starts the entry again.
	/// </summary>
	public int row {
		get { return _row; }
		set {
			_row = value;
			startY = this.transform.localPosition.y;
			GetMinMaxX();
			
			if(_column != -1)
				SetState(STATE.ENTER_ROOM);
		}
	}

}
