/*
 * Keeps the queue of upcoming visitors. Generated visitor ids wait in tilesQueue until they become
 * tile objects in displayTilesQueue, which holds numVisibleItems (3) tiles stacked downward in the
 * queue container. Filling starts when TILE_SYSTEMS_CREATED arrives: the first fill generates
 * three ids and later refills generate one each. pop returns the front visitor, destroys its tile
 * and refills the display, so the queue moves up by one. An APPLY message for a queue talisman
 * multiplies a counted number of visitors that are not GUEST or INVESTIGATOR, and COMPLETE is
 * broadcast once the last modified visitor has been popped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TileQueueBehaviour : MonoBehaviour {
	public const string TILE_SYSTEM_QUEUECONTAINER_NAME = "TileQueueContainer";

    /// <summary>
    /// Size the display is kept filled to; AnimateDisplayQueuePositions and moveCompleted also rely
    /// on this count.
    /// </summary>
    private int numVisibleItems = 3;
    /// <summary>
    /// Ids generated per populateQueue call: 3 for the first fill, then set to 1 for the rest of
    /// the object's life.
    /// </summary>
    private int numItemsPerGenerate = 3;
    /// <summary>
    /// Local y of the front tile. Later tiles sit 1.5 tile heights lower each, so with a TileHeight
    /// of 100 the three tiles land at 740, 590 and 440.
    /// </summary>
    private int startPositionForQueueItems = 740;

    private GameObject _tileQueueContainer;
    private Queue<int> tilesQueue;
    private Queue<GameObject> displayTilesQueue;
    private VisitorManager visitorManager;

    /// <summary>
    /// Multipliers still to hand out; applyTalismanEffect counts it down as visitors are modified.
    /// </summary>
    private int _numItemsEffectedByTalisman = 0;
    /// <summary>
    /// Modified visitors still to leave through pop; reaching zero there broadcasts COMPLETE.
    /// </summary>
    private int _numItemsEffectedByTalismanToPlace = 0;
    /// <summary>
    /// Effect whose multiplier applyTalismanEffect uses; set by OnTalismanEffect.
    /// </summary>
    private TalismanQueueEffect _currentTalismanEffect;

	// Use this for initialization
	void Awake() {
        Messenger.AddListener("TILE_SYSTEMS_CREATED", OnTileSystemComplete);
        Messenger.AddListener("APPLY", OnTalismanEffect);

		// The container is looked up by name, and AnimateDisplayQueuePositions parents tiles under
		// it, so it has to exist in the scene.
		_tileQueueContainer = GameObject.Find("TileQueueContainer");

        // Registers this instance on GameModel so other code can reach pop and the queue state.
        GameModel.Instance.tileQueue = this;
        displayTilesQueue = new Queue<GameObject>();
        tilesQueue = new Queue<int>();
        visitorManager = new VisitorManager();

        // Needs a child named DifficultyCurves; without it, reading .gameObject throws a
        // NullReferenceException.
        visitorManager.difficultyCurves = transform.FindChild("DifficultyCurves").gameObject.GetComponent<DifficultyCurve>();

	}

    void Start() {

    }
	
	void OnEnable(){

    }

	void OnDestroy () {
        // Fresh collections drop references to old tiles and ids. The listeners are removed so
        // that later broadcasts don't call into the destroyed object.
        displayTilesQueue = new Queue<GameObject>();
        tilesQueue = new Queue<int>();
        visitorManager = new VisitorManager();
        Messenger.RemoveListener("TILE_SYSTEMS_CREATED", OnTileSystemComplete);
        Messenger.RemoveListener("APPLY", OnTalismanEffect);
	}

	void Update () {
	}

    private void OnTileSystemComplete() {
        // Restarts the count that moveCompleted raises as tiles arrive; colliders stay blocked
        // until it reaches numVisibleItems.
        GameState.Instance.guestAnimFinished = 0;
        Messenger.Broadcast( "BLOCK_COLLIDERS", MessengerMode.DONT_REQUIRE_LISTENER );
        FlurryAnalyticsManager.Instance.FlurryLog("level_started", "level", PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("###,###,##0"));
        // The first fill sets tile positions directly instead of tweening them.
        populateQueue(false);
    }

    private void populateQueue(bool animate = true) {

        // The first call enqueues three ids; from the second call on, only one.
        for (int i = 0; i < numItemsPerGenerate; i++) {
            int generatedID = visitorManager.generateVisitor(0);
            tilesQueue.Enqueue( generatedID );
        }

        UpdateQueueDisplay(animate);

        numItemsPerGenerate = 1;

    }

    private void UpdateQueueDisplay(bool animate) {
        // Tops the display up to numVisibleItems. When no ids remain, populateQueue generates more
        // and runs UpdateQueueDisplay itself, which finishes the fill, so this loop breaks instead
        // of continuing. That nested call animates even when the outer one was told not to.
        while ( displayTilesQueue.Count < numVisibleItems ) {
            if( tilesQueue.Count > 0 ) {
                int id = tilesQueue.Dequeue();
                Visitor visitor = MappingModel.Instance.visitorsVO.GetNewVisitorById(id);

                GameObject thisTilePattern = (GameObject)Instantiate(Resources.Load("UI/TilePatern"));

                TilePaternBehaviour tpb = (TilePaternBehaviour)thisTilePattern.GetComponent("TilePaternBehaviour");

                // While multipliers remain, new tiles for types other than GUEST and INVESTIGATOR
                // receive the talisman effect. This is how refilled tiles pick up a lightning
                // effect after clearQueue.
                if( _numItemsEffectedByTalisman > 0 ) {
                    if( visitor.type != "GUEST" && visitor.type != "INVESTIGATOR" ) {
                        tpb.applyTalismanEffect();
                        applyTalismanEffect( visitor );
                    }
                    
                }

                tpb.visitor = visitor;
                tpb.GenerateDisplay();

                displayTilesQueue.Enqueue(thisTilePattern);
            } else {
                populateQueue();
                break;
            }
        }

        // Tiles are laid out only once the display is full; with fewer tiles their positions are
        // left as they are.
        if( displayTilesQueue.Count >= numVisibleItems ) {
            AnimateDisplayQueuePositions(animate);
        }

    }

    private void AnimateDisplayQueuePositions( bool animate ) {
        // ToArray lists the queue front first, so index 0 is the tile pop takes next, and it sits
        // highest.
        GameObject[] displayTilesArray = displayTilesQueue.ToArray();

        for( var i = 0; i < numVisibleItems; i++ ) {
            GameObject tile = displayTilesArray[i];
            // Hack - fixing a bug when transitioning.
                if( tile.transform.parent != _tileQueueContainer.transform) {
                    // A tile not yet under the container is parented there and started 1500 below.
                    // It schedules one moveCompleted call 0.5 s later, matching the tween length.
                    tile.transform.parent = _tileQueueContainer.transform;
                    tile.transform.localPosition = new Vector3(0, -1500, tile.transform.localPosition.z );
                    Invoke( "moveCompleted", 0.5f );
                }
            if( animate ) {
                // Tweened over 0.5 s to the slot derived from startPositionForQueueItems; the else
                // branch places it at the same slot at once.
                tile.MoveTo( new Vector3( 30, startPositionForQueueItems + (-i * (LevelTileSystemManager.Instance.TileHeight * 1.5f)), tile.transform.localPosition.z ), 0.5f, iTween.EaseType.easeInOutSine );
            } else {
                tile.transform.localPosition = new Vector3( 30, startPositionForQueueItems + (-i * (LevelTileSystemManager.Instance.TileHeight * 1.5f)), tile.transform.localPosition.z );
            }
            
        }
    }

    private void moveCompleted(){
        // Counts arrivals. At level start three fresh tiles each schedule a call, so the third
        // call unblocks clicks and colliders.
        GameState.Instance.guestAnimFinished++;
        if( GameState.Instance.guestAnimFinished >= numVisibleItems ) {
            GameState.Instance.setClicksBlockedState( false );
            Messenger.Broadcast( "UNBLOCK_COLLIDERS", MessengerMode.DONT_REQUIRE_LISTENER );
        }
    }

    public Visitor pop() {
        // The display must hold at least one tile, since Queue.Dequeue throws
        // InvalidOperationException when empty.
        Messenger.Broadcast( "QUEUE_MOVING", MessengerMode.DONT_REQUIRE_LISTENER );
        GameObject tile = displayTilesQueue.Dequeue();
        TilePaternBehaviour tpb = tile.GetComponent<TilePaternBehaviour>();
        Visitor visitor = tpb.visitor;
        // Only the tile object is destroyed; the visitor read from it is what the caller gets.
        Destroy( tile );
        UpdateQueueDisplay(true);
        Messenger.Broadcast( "QUEUE_MOVED", MessengerMode.DONT_REQUIRE_LISTENER );

        // Only visitors flagged modified count toward the talisman's remaining placements.
        // COMPLETE fires when that count drops from 1 to 0.
        if( visitor.modified && _numItemsEffectedByTalismanToPlace > 0 ) {
            _numItemsEffectedByTalismanToPlace--;
            if( _numItemsEffectedByTalismanToPlace == 0 ) {
                Messenger.Broadcast("COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        return visitor;
    }

    // Used for debugging.
    public object DebugPopQueue( params string[] args ) {
        // Pops the front visitor and returns its name in a message string.
        return "Popping: " + pop().name;
    }

	/// <summary>
	/// Rebuilds the queue with the replace id in front. Pending ids are discarded, the displayed
	/// visitors behind the front one are queued after it, and the displayed tiles are destroyed and
	/// rebuilt without tweening. Example: display A, B, C with D pending becomes R, B, C with
	/// nothing pending. The destroy loop expects numVisibleItems tiles on display.
	/// </summary>
	public void PossessionEffect(int replace) {
		tilesQueue.Clear();
		tilesQueue.Enqueue(replace);
		GameObject[] displayTilesArray = displayTilesQueue.ToArray();
		for (int i = 1; i < displayTilesArray.Length; i++) {
			tilesQueue.Enqueue(displayTilesArray[i].GetComponent<TilePaternBehaviour>().visitor.id);
		}
		for (int i = 0; i < numVisibleItems; i++) {
			GameObject tile = displayTilesQueue.Dequeue();
			TilePaternBehaviour tpb = (TilePaternBehaviour)tile.GetComponent("TilePaternBehaviour");
			Visitor visitor = tpb.visitor;
			Destroy(tile);
		}
		UpdateQueueDisplay(false);

        // Counts are set after the rebuild, so applyTalismanEffectOnCurrentQueue multiplies one
        // tile: the front-most one that is not GUEST or INVESTIGATOR.
        _numItemsEffectedByTalisman = 1;
        _numItemsEffectedByTalismanToPlace = 1;

        applyTalismanEffectOnCurrentQueue();

	}

    private void OnTileScaled() {
    }

    private void OnTalismanEffect() {
        // The talisman is looked up by GameModel.talismanType, and only queue-type effects act
        // here.
        TalismanInfo ti = SessionModel.Instance.talismanVO.GetTalismanInfoById((int)GameModel.Instance.talismanType);
        if( ti.effectType == "queue" ) {
            _currentTalismanEffect = SessionModel.Instance.talismanVO.GetTalismanQueueEffectById( ti.effectId );

            if( ti.displayName == "TAL_LIGHTNING_NAME" ) {

                // For the lightning talisman, the effect's numEffectedItems sets both counters.
                // With clearfirst, the whole display is popped so that refilled tiles take the
                // multiplier as they are built; otherwise the displayed tiles are modified in
                // place.
                _numItemsEffectedByTalisman = _currentTalismanEffect.numEffectedItems;
                _numItemsEffectedByTalismanToPlace = _numItemsEffectedByTalisman;
                if( _currentTalismanEffect.clearfirst ) {
                    clearQueue();
                } else {
                    applyTalismanEffectOnCurrentQueue();
                }

            } else if( ti.displayName == "TAL_POSESSION_NAME" ) {

                //POSSESSION EFFECT
                PossessionEffect( _currentTalismanEffect.queueEffectType );

            }
        }
    }

    private void applyTalismanEffectOnCurrentQueue() {
        GameObject[] displayTilesArray = displayTilesQueue.ToArray();

        // Walks the display front to back; once the multiplier count reaches zero, the remaining
        // tiles are skipped.
        for( var i = 0; i < displayTilesArray.Length; i++ ) {
            if( _numItemsEffectedByTalisman > 0 ) {
                TilePaternBehaviour tpb = (TilePaternBehaviour)displayTilesArray[i].GetComponent("TilePaternBehaviour");
                if( tpb.visitor.type != "GUEST" && tpb.visitor.type != "INVESTIGATOR" ) {
                    tpb.applyTalismanEffect();
                    applyTalismanEffect( tpb.visitor );
                }
            }
        }
    }

    private void applyTalismanEffect( Visitor visitorToEffect ) {
        if( _numItemsEffectedByTalisman > 0 ) {
            // Uses the multiplier of _currentTalismanEffect and spends one of the remaining count.
            visitorToEffect.multiplyEffect(_currentTalismanEffect.multiplier);
            _numItemsEffectedByTalisman--;
        }
    }

    public int GetNumVisibleItems() {
        return numVisibleItems;
    }

    private void clearQueue() {
        // Pops numVisibleItems times. Each pop refills, so the display ends full of newly built
        // tiles and the popped visitors are dropped.
        for(var i = 0; i < numVisibleItems; i++ ) {
            pop();
        }
    }

	public GameObject getAccessToFirstVisitor() {
		// Peek throws when the display is empty, so call this only while getDisplayQueueLength is
		// above zero.
		return displayTilesQueue.Peek();
	}

    public int getDisplayQueueLength() {
        return displayTilesQueue.Count;
    }
}
