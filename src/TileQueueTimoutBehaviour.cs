/*
 * From level 10 on, PlaceTimer counts placeVTime down from delayTime while placement is allowed.
 * With 30% of the delay left it starts shakeVistor, which lifts and rocks the front queue tile
 * and, when time runs out, calls TimeOut to place that visitor in an empty room on a random
 * visible row. SuggestTimer runs regardless of level and, after suggestionTime seconds, highlights
 * rooms that suit the front visitor, row by row. Messenger events pause both timers for floor
 * clears, talismans and tutorials, and a placement by the user resets them. Floor clear and
 * talisman pauses are tracked separately, and the timer resumes only when both have ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;

public class TileQueueTimoutBehaviour : MonoBehaviour {

    /// <summary>
    /// Criteria that SearchRooms applies to the rooms of one row.
    /// </summary>
    private enum SEARCH_TYPES {
        EMPTY,
        HAS_FEAR,
        BESIDE_GUEST,
        HAS_SUGGESTION
    };

    /// <summary>
    /// Seconds of idle time before an automatic placement; pauses raise placeVTime to delayTime +
    /// 1.
    /// </summary>
    public float delayTime = 1.0f;
    public float amountToShake = 10.0f;
    /// <summary>
    /// Pause between highlighted rows in StartSuggestedRoomAnim.
    /// </summary>
    public float suggestAnimFloorDelay = 0.2f;
    /// <summary>
    /// Seconds without a placement before rooms are suggested.
    /// </summary>
    public float suggestionTime = 6.0f;

    /// <summary>
    /// Rows still worth trying during one getRndEmptyTile search.
    /// </summary>
    private List<int> rowsAvailable;
    private TileQueueBehaviour _tileQueue;

    private const float DELAY_TIME = 1.0f;
    private const float AMOUNT_TO_SHAKE = 10.0f;
    /// <summary>
    /// Fraction of delayTime left when the shake starts; with delayTime 1.0 the shake begins at 0.3
    /// s remaining.
    /// </summary>
    private const float PERCENT_FOR_ANIM = 0.3f;
    /// <summary>
    /// Level from which automatic placement is armed; placeVisitor also subtracts this value from
    /// infamy.
    /// </summary>
    private const int LEVEL_TO_START_TIMEOUT = 10;


    /// <summary>
    /// Set when TimeOut fires while placement is blocked, so resuming gives a fresh delay instead
    /// of placing at once.
    /// </summary>
    private bool placementHold = false;
    /// <summary>
    /// True while getRndEmptyTile recurses, which stops it refilling rowsAvailable.
    /// </summary>
    private bool checkAgain = false;
    /// <summary>
    /// Loop condition of shakeVistor; clearing it ends the shake after its current wait.
    /// </summary>
    private bool shaking = false;

    /// <summary>
    /// Floor clear in progress; talismanEnd does not resume while this is set, and talismanWait
    /// plays the same role for floorClearEnd.
    /// </summary>
    private bool floorClearWait = false;
    private bool talismanWait = false;

    /// <summary>
    /// Set once a shake has started for the current countdown, so PlaceTimer does not start
    /// another.
    /// </summary>
    private bool waitForAnim = false;
    /// <summary>
    /// False freezes the countdown in PlaceTimer and makes TimeOut hold the placement.
    /// </summary>
    private bool canPlace = true;
    private RoomBehaviour _chosenRoom;
    private float placeVTime;
    /// <summary>
    /// Computed once in Awake from delayTime.
    /// </summary>
    private float timeToAnimate; //0.3 = 30%
    private float suggestTimer;

    /// <summary>
    /// Set by PAUSE_QUEUE_TIMEOUT; keeps Start and pauseTimeout(false) from restarting the timers.
    /// </summary>
    private bool tutorialPaused;
    /// <summary>
    /// Checked by StartSuggestedRoomAnim before each row; the animation resets it to false when it
    /// starts.
    /// </summary>
    private bool cancelAnimation = false;


    private Vector3 currentVisitorPosition;
    /// <summary>
    /// Where the front tile was before it was lifted. talismanStart moves it back there, treating a
    /// y of 0 as no recorded position.
    /// </summary>
    private Vector3 currentVisitorOriginalPosition; 

    /// <summary>
    /// Counters SearchRooms uses to drop suggestion rows crowded with ghosts.
    /// </summary>
    private int numOfGhosts;
    private int numOfRooms;

    /// <summary>
    /// Set after a suggestion, so SuggestTimer shows only one until clearSuggestions resets it.
    /// </summary>
    private bool suggestionMade = false;

    void Awake() {
        Messenger.AddListener("GAME_OVER", killTimeout);
        Messenger.AddListener("FLOOR_CLEAR_START", floorClearStart);
        Messenger.AddListener("FLOOR_CLEAR_END", floorClearEnd);
	    Messenger.AddListener("VISTOR_PLACED_BY_USER", resetTimer);
        Messenger.AddListener("VISITOR_ADDED", OnVisitorAdded);
	    Messenger.AddListener("TALISMAN_EVENT_START", talismanStart);
	    Messenger.AddListener("TALISMAN_EVENT_END", talismanEnd);
        Messenger.AddListener("PAUSE_QUEUE_TIMEOUT", OnPauseQueueTimeout);
        Messenger.AddListener("UNPAUSE_QUEUE_TIMEOUT", OnUnPauseQueueTimeout);

	    rowsAvailable = new List<int>();
        // The queue component must sit on the same GameObject.
        _tileQueue = gameObject.GetComponent<TileQueueBehaviour>();
        placeVTime = delayTime;
        suggestTimer = suggestionTime;
        // With the default 1.0 s delay, timeToAnimate is 0.3 s.
        timeToAnimate = placeVTime * PERCENT_FOR_ANIM;
    }

    void OnDestroy() {
        Messenger.RemoveListener("GAME_OVER", killTimeout);
        Messenger.RemoveListener("FLOOR_CLEAR_START", floorClearStart);
        Messenger.RemoveListener("FLOOR_CLEAR_END", floorClearEnd);
		Messenger.RemoveListener("VISTOR_PLACED_BY_USER", resetTimer);
		Messenger.RemoveListener("TALISMAN_EVENT_START", talismanStart);
        Messenger.RemoveListener( "VISITOR_ADDED", OnVisitorAdded );
		Messenger.RemoveListener("TALISMAN_EVENT_END", talismanEnd);
        Messenger.RemoveListener("PAUSE_QUEUE_TIMEOUT", OnPauseQueueTimeout);
        Messenger.RemoveListener("UNPAUSE_QUEUE_TIMEOUT", OnUnPauseQueueTimeout);
    }

    void Start() {

        // tutorialPaused can be set by PAUSE_QUEUE_TIMEOUT before Start runs; if so,
        // OnUnPauseQueueTimeout starts the timers later.
        if( !tutorialPaused ) {
            // Automatic placement starts at level 10, while suggestions run at any level.
            if( PlayerProfileModel.Instance.currentLevel.levelNumber >= LEVEL_TO_START_TIMEOUT ) {
                StartCoroutine("PlaceTimer");
            }
            // Started by name so that StopCoroutine("SuggestTimer") elsewhere can stop it.
            StartCoroutine( "SuggestTimer", suggestTimer );
        }
    }

	void Update () {
	}


    /*
     * Event Listener Handlers
     */
    private void killTimeout() {
        // Ends automatic placement at game over; SuggestTimer keeps running.
        StopCoroutine("PlaceTimer");
    }

    private void floorClearStart() {
        clearSuggestions();
        floorClearWait = true;
        pauseTimeout(true);
    }

    private void resetTimer(){
        // A user placement stops any running suggestion animation, removes highlights and restarts
        // both countdowns from full. PlaceTimer itself keeps running, and clearing shaking ends an
        // active shake loop.
        cancelAnimation = true;
        clearSuggestions();
        suggestTimer = suggestionTime;
        waitForAnim = false;
        shaking = false;
        placeVTime = delayTime;
    }

    private void floorClearEnd() {
        floorClearWait = false;
        // Both pause sources must end: if a talisman began during the floor clear, resuming waits
        // for talismanEnd.
        if(!talismanWait) {
            pauseTimeout(false);
        }
    }

    private void talismanStart() {
        cancelAnimation = true;
        clearSuggestions();
        talismanWait = true;
        pauseTimeout(true);
        // getAccessToFirstVisitor peeks and throws on an empty display, hence the length check.
        if( _tileQueue.getDisplayQueueLength() > 0 ) {
            iTween.Stop( _tileQueue.getAccessToFirstVisitor() );
            // Drops the lifted tile back to where the shake found it; the rotation is then reset
            // to zero.
            if( currentVisitorOriginalPosition.y != 0 ) {
                _tileQueue.getAccessToFirstVisitor().MoveTo(currentVisitorOriginalPosition, 0.5f, iTween.EaseType.easeInExpo);
            }
            shaking = false;
            StopCoroutine("shakeVistor");
            _tileQueue.getAccessToFirstVisitor().transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }

    private void talismanEnd() {
        talismanWait = false;
        if(!floorClearWait) {
            pauseTimeout(false);
        }
    }

    private void OnVisitorAdded() {
    }


    private void clearSuggestions() {
        // Visible rows run from BottomRow up to BottomRow + onScreenRows - 1.
        int numOfRows = LevelTileSystemManager.Instance.tileSystemConfig.onScreenRows;
        int rowBtm = LevelTileSystemManager.Instance.BottomRow;
        int rowTop = rowBtm + numOfRows;

        for(int i = rowBtm; i < rowTop; i++) {
            List<RoomBehaviour> rooms = SearchRooms(i, SEARCH_TYPES.HAS_SUGGESTION);
            foreach(RoomBehaviour rm in rooms) {
                rm.ShowSuggestedRoom(false);
            }
        }
        // Also restarts the suggestion countdown and allows the next suggestion.
        suggestTimer = suggestionTime;
        suggestionMade = false;
    }

    private void OnPauseQueueTimeout() {
        tutorialPaused = true;
        // Both coroutines were started by name, so they can be stopped by name here.
        StopCoroutine( "PlaceTimer" );
        StopCoroutine( "SuggestTimer" );
    }

    private void OnUnPauseQueueTimeout() {
        tutorialPaused = false;
        if( PlayerProfileModel.Instance.currentLevel.levelNumber >= LEVEL_TO_START_TIMEOUT ) {
            StartCoroutine( "PlaceTimer" );
        }
        // Passes the remaining suggestTimer so the suggestion countdown continues where the pause
        // left it.
        StartCoroutine( "SuggestTimer", suggestTimer );
    }

    private void pauseTimeout(bool isPaused) {
        
        if(isPaused){
            // While paused, the countdown is frozen at delayTime + 1, which is 2.0 s with the
            // default delay.
            canPlace = false;
            placeVTime = delayTime + 1;
            StopCoroutine("SuggestTimer");
        }else{
            canPlace = true;
            waitForAnim = false;
            shaking = false;
            // A placement held back during the pause is not done at once; the visitor gets
            // delayTime + 1 seconds again.
            if(placementHold) {
                placeVTime = delayTime + 1;
            }
            // A tutorial pause keeps suggestions stopped even after the other pauses end.
            if( !tutorialPaused ) {
                StartCoroutine( "SuggestTimer", suggestTimer );
            }
        }
    }

    private void TimeOut() {
        // Placement happens only while not paused; otherwise the hold is remembered for
        // pauseTimeout.
        if( canPlace ) {
            placeVisitor();
            placementHold = false;
        } else {
            placementHold = true;
        }
    }

    /// <summary>
    /// Runs until stopped. The zero check and the call to TimeOut happen in shakeVistor, not here.
    /// </summary>
    private IEnumerator PlaceTimer() {
        placeVTime = delayTime;
        waitForAnim = false;
        shaking = false;

        while(true) {
            if( canPlace ) {
                placeVTime -= Time.deltaTime;
            }
            // Example: delayTime 1.0 gives timeToAnimate 0.3, so the shake starts after about 0.7
            // s of counting.
            if( placeVTime < timeToAnimate && !waitForAnim  && canPlace) {
                waitForAnim = true;
                shaking = true;
                if( _tileQueue.getAccessToFirstVisitor() != null ) {
					StartCoroutine(shakeVistor());
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Counts t down; at zero it makes one suggestion and starts counting from t again.
    /// </summary>
    private IEnumerator SuggestTimer( float t ) {
        suggestTimer = t;
        while( true ) {
            suggestTimer -= Time.deltaTime;
            if( suggestTimer <= 0.0f ) {
                if( !suggestionMade ) {
                    // null means nothing to suggest for this visitor. suggestionMade is still set,
                    // so there is no retry until clearSuggestions.
                    List<RoomBehaviour> rooms = GetSuggestedRooms();
                    if( rooms != null ) {
                        StartCoroutine( "StartSuggestedRoomAnim", rooms );
                    }

                    suggestionMade = true;
                }

                // Restarts from t, the value passed when the coroutine was started.
                suggestTimer = t;
            }


            yield return new WaitForSeconds( 0.01f );
        }
    }

    /// <summary>
    /// Highlights the suggested rooms from the top visible row down, waiting suggestAnimFloorDelay
    /// after each row that had one. Example: BottomRow 4 with 5 on-screen rows goes through rows 8
    /// to 4.
    /// </summary>
    private IEnumerator StartSuggestedRoomAnim( List<RoomBehaviour> rooms ) {
        int numOfRows = LevelTileSystemManager.Instance.tileSystemConfig.onScreenRows;
        int rowsCap = LevelTileSystemManager.Instance.tileSystemConfig.onScreenRows;
        int rowBtm = LevelTileSystemManager.Instance.BottomRow;
        int rowTop = rowBtm + rowsCap;

        bool hasSuRooms = false;
        cancelAnimation = false;
        for(int i = rowTop - 1; i >= rowBtm; i--) {

            // Stops partway when a placement, a talisman or resetTimer sets cancelAnimation; rooms
            // already highlighted stay lit until clearSuggestions.
            if(cancelAnimation) {
                break;
            }

            foreach( RoomBehaviour rm in rooms ) {
                if( rm.tileVO.row == i ) {
                    rm.ShowSuggestedRoom( true );
                    hasSuRooms = true;
                }
            }

            if( hasSuRooms ) {
                hasSuRooms = false;
                yield return new WaitForSeconds( suggestAnimFloorDelay );
            }

        }

        // Empties the list GetSuggestedRooms built.
        rooms.Clear();

    }

	private void placeVisitor() {
		// Cleared so that a failed search leaves it null.
		_chosenRoom = null;

		// A room is looked for first; when no empty room is found the visitor stays in the queue.
		getRndEmptyTile();

        // With no empty room, the visitor stays queued and the shake restarts on the next
        // countdown.
        if( _chosenRoom != null ) {
		    Visitor visitor = _tileQueue.pop();
		    GameModel.Instance.numMoves++;
		    GameModel.Instance.numFreeTiles--;
            cancelAnimation = true;
            // Removes highlights, since the front visitor has changed.
            clearSuggestions();

            LevelTileSystemManager.Instance.addVisitor(_chosenRoom.tileVO, visitor, true);
            Messenger<Visitor>.Broadcast("CHECK_CHAR_PLACED_ACHIEVEMENT", visitor, MessengerMode.DONT_REQUIRE_LISTENER);

            // Infamy drops by 10 for the automatic placement and is clamped at zero.
            GameModel.Instance.infamy -= LEVEL_TO_START_TIMEOUT;

            if(GameModel.Instance.infamy < 0) {
                GameModel.Instance.infamy = 0;
            }
        }
    }

    /// <summary>
    /// Picks a random visible row and takes its first empty active room. When a row fails, the row
    /// is struck from rowsAvailable and the method recurses. checkAgain keeps the list from being
    /// refilled during that recursion, and _chosenRoom stays null if every row fails; the next
    /// search then starts with every row again.
    /// </summary>
    private void getRndEmptyTile() {
        RoomBehaviour emptyTile = null;
        int tryCount = 0;

        // Without a tile system config, the search returns with no room chosen.
        if( LevelTileSystemManager.Instance.tileSystemConfig == null ) {
            return;
        }

        int numOfRows = LevelTileSystemManager.Instance.tileSystemConfig.onScreenRows;

        int rowBtm = LevelTileSystemManager.Instance.BottomRow;
        int rowTop = rowBtm + numOfRows; 

        // The list is filled only on the outermost call.
        if(!checkAgain) {
            for(int i = rowBtm;i < rowTop; i++) {
                rowsAvailable.Add(i);
            }
        }

        // Random.Range with ints excludes the upper bound, so rows rowBtm to rowTop - 1 are drawn.
        int rndRow = Random.Range(rowBtm,rowTop);

        // Rows without rooms are struck as they are drawn. If the list empties, the loop stops and
        // the last drawn row is still searched below.
        while(!LevelTileSystemManager.Instance.NextRowHasRooms(rndRow) || !rowsAvailable.Contains(rndRow)) {
            if(rowsAvailable.Contains(rndRow)) {
                rowsAvailable.Remove(rndRow);
            }
            rndRow = Random.Range(rowBtm,rowTop);
            if(rowsAvailable.Count == 0) {
                break;
            }
        }

        // Takes the first empty active room in the row, the lowest column, not a random one.
        List<RoomBehaviour> rooms = SearchRooms(rndRow, SEARCH_TYPES.EMPTY);

        if(rooms.Count > 0) {
            emptyTile = rooms[0];
        }

        if(emptyTile == null) {
			// Each recursion removes one row, so the depth is at most the number of visible rows.
			checkAgain = true;
			rowsAvailable.Remove (rndRow);
			if(rowsAvailable.Count > 0){
				getRndEmptyTile();
			} else {
				checkAgain = false;
			}
        } else {
            checkAgain = false;
            rowsAvailable.Clear();
            _chosenRoom = emptyTile;
        }
    }


    /// <summary>
    /// Suggestions for the front visitor. For GUEST: empty active rooms with a positive totalEffect
    /// on the visible rows. For GHOST or SPECIAL: empty rooms from which the visitor's area of
    /// effect reaches a room holding a GUEST. For other types, or when no guest room exists, it
    /// returns null.
    /// </summary>
    private List<RoomBehaviour> GetSuggestedRooms() {

        if( LevelTileSystemManager.Instance.tileSystemConfig == null ) {
            return null;
        }

        int numOfRows = LevelTileSystemManager.Instance.tileSystemConfig.onScreenRows;
        int rowBtm = LevelTileSystemManager.Instance.BottomRow;
        int rowTop = rowBtm + numOfRows;

		// Needs a tile in the display; Peek throws when it is empty.
		GameObject firstVisitor = _tileQueue.getAccessToFirstVisitor();
		TilePaternBehaviour tp = firstVisitor.GetComponent<TilePaternBehaviour>();
		Visitor visitor = tp.visitor;

        List<RoomBehaviour> beside  = new List<RoomBehaviour>();
        List<RoomBehaviour> empty = new List<RoomBehaviour>();


        for( int i = rowBtm; i < rowTop; i++ ) {


            if( visitor.type == "GUEST" ) {

                empty.AddRange( SearchRooms( i, SEARCH_TYPES.HAS_FEAR, false ).ToArray() );


            } else if( visitor.type == "GHOST" || visitor.type == "SPECIAL" ) {

                beside.AddRange( SearchRooms( i, SEARCH_TYPES.BESIDE_GUEST, false ).ToArray() );
                // Suggestion searches may empty a row crowded with ghosts; see SearchRooms.
                empty.AddRange( SearchRooms(i, SEARCH_TYPES.EMPTY, true).ToArray() );
            }

        }

        if( visitor.type == "GUEST" ) {
            return empty;
        } else if( visitor.type == "GHOST" || visitor.type == "SPECIAL" ) {
            if( beside.Count > 0 ) {

                List<RoomBehaviour> roomsInEffectRange = new List<RoomBehaviour>();

                // An empty room is added once for each guest room it reaches, so it can appear
                // more than once.
                foreach( RoomBehaviour e in empty ) {
                    foreach( RoomBehaviour b in beside ) {
                        if( CheckIfInEffectRange(visitor, e, b) ) {
                            roomsInEffectRange.Add(e);
                        }
                    }
                }
                return roomsInEffectRange;
            } else {
                return null;
            }
        } else {
            return null;
        }
    }

    /// <summary>
    /// True when some direction of the visitor's area of effect, with a multiplier above zero,
    /// points from the empty room to the guest room within extends tiles. Diagonals need equal row
    /// and column distances. Example: extends 2, room at row 3 column 4, guest at row 5 column 4:
    /// same column, guest row higher, rowDiff 2, so UP matches.
    /// </summary>
    private bool CheckIfInEffectRange( Visitor vstr, RoomBehaviour emptyRm, RoomBehaviour guestRm ) {
        int[] guestPos = new int[2] { guestRm.tileVO.row, guestRm.tileVO.column };
        int[] emptyRmPos = new int[2] { emptyRm.tileVO.row, emptyRm.tileVO.column };

        int rowDiff = Mathf.Abs( guestPos[0] - emptyRmPos[0] );
        int colDiff = Mathf.Abs( guestPos[1] - emptyRmPos[1] );

        foreach( VisitorManager.EFFECT_DIRECTIONS eD in System.Enum.GetValues(typeof(VisitorManager.EFFECT_DIRECTIONS)) ) {
            // areaOfEffects is indexed by the direction's enum value.
            AreaOfEffect aOfE = vstr.areaOfEffects[(int)eD];

            if( aOfE.multiplier > 0 ) {

                int extends = aOfE.extends;

                switch ( eD ) {
                    
                    case VisitorManager.EFFECT_DIRECTIONS.UP_LEFT:

                        if( rowDiff == colDiff && guestPos[1] > emptyRmPos[1] && guestPos[0] > emptyRmPos[0] && rowDiff <= extends) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.UP:
                        if( guestPos[1] == emptyRmPos[1] && guestPos[0] > emptyRmPos[0] && rowDiff <= extends) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.UP_RIGHT:
                        if( rowDiff == colDiff && guestPos[1] < emptyRmPos[1] && guestPos[0] > emptyRmPos[0] && rowDiff <= extends) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.LEFT:
                        if( guestPos[0] == emptyRmPos[0] && guestPos[1] > emptyRmPos[1] && colDiff <= extends ) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.RIGHT:
                        if( guestPos[0] == emptyRmPos[0] && guestPos[1] < emptyRmPos[1] && colDiff <= extends ) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.DOWN_LEFT:
                        if( rowDiff == colDiff && guestPos[1] > emptyRmPos[1] && guestPos[0] < emptyRmPos[0] && rowDiff <= extends) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.DOWN:
                        if( guestPos[1] == emptyRmPos[1] && guestPos[0] < emptyRmPos[0] && rowDiff <= extends) {
                            return true;
                        }
                        break;

                    case VisitorManager.EFFECT_DIRECTIONS.DOWN_RIGHT:
                        if( rowDiff == colDiff && guestPos[1] < emptyRmPos[1] && guestPos[0] < emptyRmPos[0] && rowDiff <= extends) {
                            return true;
                        }
                        break;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Collects the rooms of one row's RoomLayer tile system that meet the search type, reading
    /// tile (0, j) of each column that has a RoomBehaviour. numOfRooms grows in EMPTY searches
    /// whether or not they are for suggestions, but the counters are reset only for suggestion
    /// searches.
    /// </summary>
    private List<RoomBehaviour> SearchRooms(int rndRow, SEARCH_TYPES st, bool isForSuggestion = false) {
        SEARCH_TYPES searchType = st;
        TileSystem ts = LevelTileSystemManager.Instance.GetTileSystem(rndRow, "RoomLayer");

        List<RoomBehaviour> rmsFound = new List<RoomBehaviour>();

        if(isForSuggestion) {
            numOfGhosts = 0;
            numOfRooms = 0;
        }
        for(var j = 0; j < ts.columns; j++) {

            if( LevelTileSystemManager.RoomBehaviourExists( ts, j )) {
                TileData td = ts.GetTile( 0, j );
                RoomBehaviour rm = td.gameObject.GetComponent<RoomBehaviour>();

                switch( searchType ) {

                    case SEARCH_TYPES.EMPTY:
                        numOfRooms++;
                        if(isForSuggestion) {
                            if(rm.tileVO.occupantType == "GHOST" || rm.tileVO.occupantType == "SPECIAL") {
                                numOfGhosts++;
                            }
                        }
                        // EMPTY keeps active rooms whose occupied value is -1; BESIDE_GUEST and
                        // HAS_FEAR test the same value.
                        if(rm.tileVO.occupied == -1 && rm.roomActive) {
                            rmsFound.Add( rm );
                        }

                        break;
                    case SEARCH_TYPES.BESIDE_GUEST:
                        if( rm.tileVO.occupied != -1 && rm.roomActive && 
                            rm.tileVO.occupantType == "GUEST" ) {
                            rmsFound.Add( rm );
                        }
                        break;

                    case SEARCH_TYPES.HAS_FEAR:

                        // HAS_FEAR keeps unoccupied active rooms whose totalEffect is above zero.
                        if( rm.tileVO.totalEffect > 0 && rm.tileVO.occupied == -1 && rm.roomActive ) {
                            rmsFound.Add( rm );
                        }
                        break;

                    case SEARCH_TYPES.HAS_SUGGESTION:
                        if( rm.hasSuggestedRoom ) {
                            rmsFound.Add( rm );
                        }
                        break;
                }



            }
        }
        // A suggestion row where ghosts fill all rooms but at most one yields nothing. Example: 4
        // rooms with 3 holding GHOST or SPECIAL gives 3 >= 3, so the row's empty room is dropped.
        if(isForSuggestion && numOfGhosts >= numOfRooms-1) {
            rmsFound.Clear();
        }
        return rmsFound;
    }


    
	/// <summary>
	/// Lifts the front tile 80 units over 3 s and rocks it every 0.05 s between plus and minus 5 /
	/// placeVTime degrees, capped at 5. With the defaults the shake starts below 0.3 s remaining,
	/// and 5 / 0.3 is about 16.7, so the cap holds; during a pause placeVTime is 2.0, giving 2.5
	/// degrees.
	/// </summary>
	private IEnumerator shakeVistor() {

		Vector3 startPosition = _tileQueue.getAccessToFirstVisitor().transform.localPosition;

        float time = 0.05f;
        bool left = false;

        // Saved so that talismanStart can drop the tile back.
        currentVisitorOriginalPosition = _tileQueue.getAccessToFirstVisitor().transform.localPosition;
        currentVisitorPosition = _tileQueue.getAccessToFirstVisitor().transform.localPosition;
        currentVisitorPosition.y += 80;

        _tileQueue.getAccessToFirstVisitor().MoveTo(currentVisitorPosition, 3 ,iTween.EaseType.easeInExpo);
		while(shaking) {
			float rotation = 5 / placeVTime;

		    if(rotation > 5) {
		        rotation = 5;
		    }

		    if(left) {
		        rotation = -rotation;
                left = false;
		    } else{
		        left = true;
		    }

            _tileQueue.getAccessToFirstVisitor().RotateTo(new Vector3(0.0f, 0.0f, rotation), time, 0.0f, iTween.EaseType.easeInOutSine);
		    // When the countdown passes zero, it restores the full delay and clears the flags, so
		    // this loop ends after its wait and PlaceTimer can shake again. It then calls TimeOut.
		    if(placeVTime < 0.0f) {
		        placeVTime = delayTime;
		        waitForAnim = false;
		        shaking = false;
		        TimeOut();
		    }
		    yield return new WaitForSeconds(time);
		}
    }
}
