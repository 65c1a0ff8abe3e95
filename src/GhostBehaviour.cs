/*
 * Drives one ghost placed in a hotel room: its sprite clips, poof and glow effects, sounds, and a
 * run along the hallway after it is shocked. Assigning row and column works out the span of rooms,
 * and once both are set it starts ENTER_ROOM; when the poof finishes, the ghost visits the room
 * and settles into IDLE or WALK. SHOCK leads to CHASE, which moves the ghost to the hallway,
 * starts a one-second lifetime in Update and alternates RunToMaxX and RunToMinX as tweens finish.
 * DISAPPEAR plays the poof and broadcasts removal, while STOP freezes the ghost and blocks any
 * later state change.
 */
using System;
using UnityEngine;
using Rotorz.Tile;

public class GhostBehaviour : MonoBehaviour
{
    /// <summary>
    /// States passed to SetState. SHOCK ends in CHASE, while SHOCK_NORUN only reports that the
    /// shock finished; STOP locks out every later state.
    /// </summary>
    public enum STATE
    {
        NONE,
        IDLE,
        ENTER_ROOM,
        SHOCK,
        CHASE,
        DISAPPEAR,
        SHOCK_NORUN,
        WALK,
        STOP
    }

    public string assetNamePrefix;
    public bool hasWalk;
    public bool partOfChunk;

    /// <summary>
    /// Set before the switch in SetState runs, so it always holds the last state that was accepted.
    /// </summary>
    private GhostBehaviour.STATE _currentState;
    /// <summary>
    /// Once STOP sets this, SetState returns at once for the rest of the object's life, so nothing
    /// clears it.
    /// </summary>
    private bool ignoreStateChange;
    /// <summary>
    /// Set by either shock state. If the shock arrives before the appear poof completes, the
    /// completion handler then skips visiting the room and entering IDLE or WALK.
    /// </summary>
    private bool vacate = false;
    /// <summary>
    /// -1 means not yet assigned. The row and column setters start ENTER_ROOM only when the other
    /// value is no longer -1.
    /// </summary>
    private int _row = -1;
    private int _column = -1;

    private int startColumn = 0;
    private float maxX;
    private float minX;
    private float maxXRotation = 180;
    private float minXRotation = 0;
    /// <summary>
    /// Seconds of tween time per room crossed, so a larger value means a slower run; it is the
    /// guest figure plus 0.02.
    /// </summary>
    public float runSpeedPerRoom = GuestBehaviour.runSpeedPerRoom + 0.02f;
    /// <summary>
    /// Local Y the ghost and its poof are moved to when the chase begins.
    /// </summary>
    private float hallwayLocalY = -115.53f;
    /// <summary>
    /// Rooms in the contiguous span around the ghost, itself included; numberOfRoomsRight counts
    /// only those at lower column indices.
    /// </summary>
    private int numberOfRooms = 0;
	private int numberOfRoomsRight = 0;
    private bool ranRight = false;
    private int timesRunHalls = 0;
    /// <summary>
    /// Limit on timesRunHalls, which both run methods increase, so it bounds half-passes rather
    /// than full laps.
    /// </summary>
    private int numTimesToRunHalls = 2;

    //lifetime
    private bool startLifeCountdown = false;
    /// <summary>
    /// Seconds from the first Update after the chase starts until DISAPPEAR; -1 in startTime marks
    /// the countdown as not yet begun.
    /// </summary>
    private float timeToLive = 1f;
    private float startTime = -1f;

    private int myI = -1;

    private GameObject poofEffect;
    private GameObject glowEffect;

    private float glowYOffset;
    private float poofYOffset;
    private void Awake()
    {
        // The poof is a sibling named "Poof" and must exist, since later states use it without a
        // null check; the glow child is optional.
        poofEffect = transform.parent.FindChild("Poof").gameObject;
        Transform childGlow = transform.FindChild("Glow");
        if(childGlow != null)
        {
            glowEffect = childGlow.gameObject;
        }

        // Initial local heights are kept so the poof and glow can be placed relative to the ghost
        // after it moves.
        poofYOffset = poofEffect.transform.localPosition.y;
        if(glowEffect != null)
        {
            glowYOffset = glowEffect.transform.localPosition.y;
        }
        
    }

    private void Update()
    {
        if(startLifeCountdown)
        {
            // The first frame only records the start time, so the one-second count begins on the
            // frame after Chase.
            if(startTime == -1)
            {
                startTime = Time.time;
            }

            else
            {
                if(Time.time - startTime >= timeToLive)
                {
                    startLifeCountdown = false;
                    SetState(STATE.DISAPPEAR);
                }
            }
        }
    }

    public void SetState(STATE state)
    {
        if (ignoreStateChange) {
            return;
        }

        // Every state reconfigures the same sprite's delegates. The previous state's callbacks
        // persist unless a case overwrites or clears them.
        tk2dAnimatedSprite animSprite = GetComponent<tk2dAnimatedSprite>();
        _currentState = state;

        switch (_currentState)
        {
            case STATE.NONE:
                animSprite.animationCompleteDelegate = null;
                animSprite.clipId = animSprite.GetClipIdByName(assetNamePrefix + "_Normal");
                animSprite.Stop();
                break;
            case STATE.IDLE:
                poofEffect.renderer.enabled = false;
                animSprite.animationCompleteDelegate = null;
                animSprite.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(IdleAnimationEventDelegate);
                animSprite.Play(assetNamePrefix + "_Normal");
                break;

            case STATE.WALK:
                poofEffect.renderer.enabled = false;
                animSprite.animationCompleteDelegate = null;
                // The sprite switches to its _Walk clip only when the legacy Animation is already
                // running; the clip and playback are then set so the walk animation runs.
                if(animation.isPlaying)
                {
                    animSprite.Play(assetNamePrefix + "_Walk");
                }
                if(animation.clip != animation.GetClip("GhostWalkAnimation"))
                {
                    animation.clip = animation.GetClip("GhostWalkAnimation");
                }
                if(!animation.isPlaying)
                {
                    animation.Play();
                }
                break;

            case STATE.ENTER_ROOM:

                // The appear handlers go on the shared poof sprite; the completion handler clears
                // itself, so a later disappear poof does not repeat them.
                poofEffect.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(PoofAppearAnimationCompleteDelegate);
                poofEffect.GetComponent<tk2dAnimatedSprite>().animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(PoofAppearAnimationEventDelegate);
                poofEffect.renderer.enabled = true;
                poofEffect.GetComponent<tk2dAnimatedSprite>().Play();

                // The sound depends on whether the grandparent object's name contains "Ghost_".
                if(transform.parent.parent.gameObject.name.Contains("Ghost_"))
                {
                    SoundEffectManager.Instance.playSoundByName("15_generic_ghost_placement");
                }
                else
                {
                    SoundEffectManager.Instance.playSoundByName("16_generic_monster_placement");
                }

                if(hasWalk)
                {
                    animSprite.animationCompleteDelegate = null;
                    animSprite.Play(assetNamePrefix + "_Normal");
                }
                break;

            case STATE.SHOCK:
                if (hasWalk) {
                    if (animation.isPlaying) {
                        animation.Stop();
                    }
                }
                // Both shock states differ only in the completion handler: SHOCK chases,
                // SHOCK_NORUN only broadcasts.
                vacate = true;
                animSprite.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(ShockAnimationEventDelegate);
                animSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(ShockAnimationCompleteDelegate);
                animSprite.Play(assetNamePrefix + "_Shock");
                break;

            case STATE.SHOCK_NORUN:
                if (hasWalk) {
                    if (animation.isPlaying) {
                        animation.Stop();
                    }
                }
                vacate = true;
                animSprite.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(ShockAnimationEventDelegate);
                animSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(ShockNoRunAnimationCompleteDelegate);
                animSprite.Play(assetNamePrefix + "_Shock");
                break;

            case STATE.CHASE:
                if (hasWalk) {
                    if (animation.isPlaying) {
                        animation.Stop();
                    }
                }
                poofEffect.renderer.enabled = false;
                animSprite.animationCompleteDelegate = null;
                animSprite.Play(assetNamePrefix + "_Chase");
                Chase();
                break;

            case STATE.DISAPPEAR:
                // The poof is moved to where the ghost is now, which may be partway down the
                // hallway, and is lifted by its original offset.
                Vector3 pos = transform.position;
                pos.y += poofYOffset;
                poofEffect.transform.position = pos;
                animSprite.animationEventDelegate = null;
                // Running tweens are stopped first so the ghost's run completion cannot start
                // another leg after it has vanished.
                iTween.Stop(this.gameObject);
                if(glowEffect != null)
                {
                    iTween.Stop(glowEffect);
                    glowEffect.renderer.enabled = false;
                }
                poofEffect.renderer.enabled = true;
                renderer.enabled = false;
                poofEffect.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(PoofDisappearAnimationCompleteDelegate);
                poofEffect.GetComponent<tk2dAnimatedSprite>().Play();
                break;
            case STATE.STOP:
                animSprite.animationCompleteDelegate = null;
                animSprite.clipId = animSprite.GetClipIdByName(assetNamePrefix + "_Normal");
                animSprite.Stop();
                iTween.Stop(this.gameObject);
                if(glowEffect != null && glowEffect.gameObject != null)
                {
                    iTween.Stop(glowEffect.gameObject);
                }
                if (hasWalk) {
                    if (animation.isPlaying) {
                        animation.Stop();
                    }
                }
                // This makes STOP final: later SetState calls, including those from animation
                // callbacks, do nothing.
                ignoreStateChange = true;
                break;
        }
    }


    /// <summary>
    /// Finds the room column under the ghost (a tile whose centre lies within 50 units of its x),
    /// then walks outward while tiles are empty or named "HotelRoom(Clone)". Empty columns are
    /// counted but do not move a bound. Example: columns [Room, empty, Room(ghost), Room, Lobby]
    /// give myI 2, maxX at column 0, minX at column 3, numberOfRooms 4 and numberOfRoomsRight 2. If
    /// no tile matches, myI stays -1, the left walk never runs and the right walk starts at column
    /// 0.
    /// </summary>
    public void GetMinMaxX()
    {
        TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(_row, "RoomLayer");
        float posX = gameObject.transform.position.x;
        float roomPosX = 0;
        maxX = posX;
        minX = posX;
        myI = -1;
        for(int i = 0; i < tileSystem.columns; i++)
        {
            if(tileSystem.GetTile(0, i) == null)
            {
                continue;
            }
            roomPosX = tileSystem.GetTile(0, i).gameObject.transform.position.x;
            
            if(roomPosX - 50 <= posX && posX <= roomPosX + 50)
            {
                myI = i;
                break;
            }
        }
        numberOfRooms = 1;
        numberOfRoomsRight = 0;
        int j = myI - 1;
        while(j >= 0 && (tileSystem.GetTile(0, j) == null || tileSystem.GetTile(0, j).Name == "HotelRoom(Clone)"))
        {
            if(tileSystem.GetTile(0, j) != null)
            {
                maxX = tileSystem.GetTile(0, j).gameObject.transform.position.x;
            }
            j--;
            numberOfRooms += 1;
            numberOfRoomsRight += 1;
        }

        j = myI + 1;
        while(j < tileSystem.columns && (tileSystem.GetTile(0, j) == null || tileSystem.GetTile(0, j).Name == "HotelRoom(Clone)"))
        {
            if(tileSystem.GetTile(0, j) != null)
            {
                minX = tileSystem.GetTile(0, j).gameObject.transform.position.x;
            }
            j += 1;
            numberOfRooms += 1;
        }

    }

    /// <summary>
    /// Alternative span search: takes the first run of columns that have a room behaviour, sets
    /// startColumn to where it begins, and adds to numberOfRooms without resetting it.
    /// </summary>
    public void GetMinMaxX_Old()
    {
        TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(_row, "RoomLayer");
		bool foundFirstRoom = false;

        for (int i = 0; i < tileSystem.columns; i++)
        {
            if (LevelTileSystemManager.RoomBehaviourExists(tileSystem, i))
            {
                if (!foundFirstRoom)
                {
                    this.startColumn = i;
					foundFirstRoom = true;
					maxX = tileSystem.GetTile(0, i).gameObject.transform.position.x;
                }
                minX = tileSystem.GetTile(0, i).gameObject.transform.position.x;
                this.numberOfRooms += 1;
            }
            else if (foundFirstRoom)
            {
				break;
            }
        }

    }

    /// <summary>
    /// Moves the ghost and poof down to the hallway, starts the lifetime countdown, then begins the
    /// first run.
    /// </summary>
    private void Chase()
    {
        Vector3 localPos = transform.localPosition;
        localPos.y = hallwayLocalY;
        transform.localPosition = localPos;
        Vector3 poofPos = poofEffect.transform.localPosition;
        poofPos.y = hallwayLocalY + poofYOffset;
        poofEffect.transform.localPosition = poofPos;

        startLifeCountdown = true;
        RunToMaxX();
    }

    private void RunToMaxX()
    {
        // Each call, including the first from Chase, increases the counter before the check, so
        // with a limit of 2 at most two calls here reach the tween.
        timesRunHalls++;
        if (timesRunHalls <= numTimesToRunHalls)
        {
            Vector3 localPos = transform.localPosition;
            Vector3 pos = transform.position;
            // A Y angle of 180 (as in FaceRight) points the ghost toward maxX.
            transform.localRotation = Quaternion.Euler(new Vector3(0, maxXRotation, 0));
            int adjustedRunRooms = numberOfRooms;
            if (timesRunHalls == 0)
            {
                adjustedRunRooms = numberOfRooms - (numberOfRooms - AdjustedColumnNumber());
                localPos.y = hallwayLocalY;
            }
            // With a single room there is nowhere to run toward maxX, so control passes straight
            // to the run toward minX.
            if (adjustedRunRooms > 1)
            {
                pos.x = maxX;
                if (glowEffect != null)
                {
                    Vector3 glowPos = glowEffect.transform.localPosition;
                    // A 180-degree turn about Y reverses local z, so the glow's z is flipped with
                    // the heading to keep it on the same side in depth.
                    glowPos.z = -13;
                    glowEffect.transform.localPosition = glowPos;
                }

                //Adjust ghost chasing based on part of chunk or not.
				float runTime = runSpeedPerRoom * ((ranRight) ? numberOfRooms : numberOfRoomsRight);
                // The method name passed last is the one the run continues with once the tween
                // completes, which makes the two methods alternate.
                iTweenExtensions.MoveTo(this.gameObject, pos, runTime , iTween.EaseType.linear, "RunToMinX");
                ranRight = true;
            }
            else
            {
                RunToMinX();
            }
        }
    }

    private void RunToMinX()
    {
		// After one pass the counter reads 2, the limit, so the following RunToMaxX reaches 3
		// and the loop stops.
		timesRunHalls++;
        transform.localRotation = Quaternion.Euler(new Vector3(0, minXRotation, 0));
        Vector3 pos = transform.position;

        int adjustedRunRooms = numberOfRooms;
        pos.x = minX;

        //Fix Ghosts getting to end for non-chunk ghosts
        if(timesRunHalls == numTimesToRunHalls)
        {
            // On the pass that reaches the limit, the target is pushed half a tile beyond minX.
            pos.x -= LevelTileSystemManager.Instance.TileWidth / 2;
        }

        if(glowEffect != null)
        {
            Vector3 glowPos = glowEffect.transform.localPosition;
            glowPos.z = 13;
            glowEffect.transform.localPosition = glowPos;
        }

        // Positions are cut to whole units. A ghost already standing on either bound starts the
        // run toward maxX before this tween is issued.
        if((int)transform.position.x == (int)minX || (int)transform.position.x == (int)maxX)
        {
            RunToMaxX();
        }
        iTweenExtensions.MoveTo(this.gameObject, pos, runSpeedPerRoom * adjustedRunRooms, iTween.EaseType.linear, "RunToMaxX");
    }

    private int AdjustedColumnNumber()
    {
        // Example: column 3 with startColumn 0 gives 4.
        return column - startColumn + 1;
    }
    private void PoofAppearAnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (clip.name == "GhostPoof")
        {
            SoundEffectManager.Instance.playSoundByName(clip.name);
        }
    }

    private void IdleAnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if(frame.eventInfo == "WolfHowl")
        {
            SoundEffectManager.Instance.playSoundByName("WolfHowl");
        }
    }

    private void ShockAnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        // Any shock frame event is played as a sound named by its eventInfo.
        SoundEffectManager.Instance.playSoundByName(frame.eventInfo);
    }

    private void PoofAppearAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        poofEffect.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = null;
        // The placeable tile on the ghost layer at this row and column must exist; it applies its
        // effect to that cell.
        TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(row, "GhostLayer");
        PlaceableTileBehaviour placeableTileBehaviour = tileSystem.GetTile(0, column).gameObject.GetComponent<PlaceableTileBehaviour>();
        placeableTileBehaviour.ApplyEffect(row, column);

        if (!vacate)
        {
            TileSystem tempsystem = LevelTileSystemManager.Instance.GetTileSystem(row, "RoomLayer");
            RoomBehaviour roomBehaviour = tempsystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>();
            roomBehaviour.Visit();
            if (hasWalk)
            {
                SetState(STATE.WALK);
            }
            else
            {
                SetState(STATE.IDLE);
            }
        }
        // Standalone ghosts announce themselves. Chunk ghosts instead recompute the span of rooms
        // now that the level is in place.
        if (!partOfChunk)
        {
            Messenger.Broadcast("VISITOR_ADDED", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            GetMinMaxX();
        }
    }

    private void PoofDisappearAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {

        // Both messages carry the cell, so listeners can tell which ghost finished.
        Messenger<int, int>.Broadcast("REMOVE_VISITOR", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);
        Messenger<int, int>.Broadcast("SHOCK_ANIMATION_COMPLETE", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void ShockAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        SetState(STATE.CHASE);
    }

    private void ShockNoRunAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
            Messenger<int, int>.Broadcast("SHOCK_ANIMATION_COMPLETE", _row, _column, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public void StartWalk() {
        SetState(STATE.WALK);
    }

    public void EndWalk() {
        SetState(STATE.IDLE);
    }

    public void FaceRight() {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    public void FaceLeft() {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public int column
    {
        get
        {
            return this._column;
        }

        // Whichever of row and column is assigned second triggers ENTER_ROOM, and reassigning
        // either one later triggers it again.
        set
        {
            this._column = value;
            if(this._row != -1)
            {
                SetState(GhostBehaviour.STATE.ENTER_ROOM);
            }
        }
    }

    public int row
    {
        get
        {
            return this._row;
        }

        set
        {
            this._row = value;
            // The span is computed here, so the row's room layer must be available from
            // LevelTileSystemManager before row is set.
            GetMinMaxX();
            if (this._column != -1)
            {
                SetState(GhostBehaviour.STATE.ENTER_ROOM);
            }
        }
    }
}
