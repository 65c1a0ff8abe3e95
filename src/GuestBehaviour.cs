/*
 * Drives one hotel guest sprite on a tile grid. Once both its row and column are assigned, it
 * walks in from the hallway to its room and reacts to scare levels with sprite clips; when shocked
 * it runs back and forth along the hallway and then asks to be removed. Setting the row measures
 * the run of adjoining room or empty tiles around the guest through GetMinMaxX, and those counts
 * and x bounds size the hallway tweens. Movement is chained through tween completion callbacks and
 * sprite-animation completion delegates, with SetState starting each phase. Other objects learn of
 * progress only through Messenger broadcasts keyed by row and column.
 */
using UnityEngine;
using Rotorz.Tile;


public class GuestBehaviour : MonoBehaviour {
    public enum STATE
    {
        NONE,
        IDLE,
        WALK,
        FEAR_1,
        FEAR_2,
        SHOCK,
        RUN,
        ENTER_ROOM,
        SHOCK_NORUN,
        STOP,
        PLAY_WALK
    }
    
    /// <summary>
    /// Tween duration per room crossed, multiplied by a room count for each leg. For example, three
    /// rooms give 3 * 0.12 = 0.36 seconds.
    /// </summary>
    public static float runSpeedPerRoom = 0.12f;

    /// <summary>
    /// Prefix joined to suffixes such as "_Normal" or "_Shock" to pick sprite clips, and compared
    /// against four fixed values to choose male or female sounds.
    /// </summary>
    public string assetNamePrefix;

    /// <summary>
    /// Both row and column start at -1, and the setters use that value to tell whether the other
    /// coordinate has been assigned yet.
    /// </summary>
    private int _row = -1;
    private int _column = -1;

    public bool partOfChunk = false;

    /// <summary>
    /// When false, the guest appears in its room at once rather than walking in, and GetMinMaxX and
    /// EnterRoom apply a 28-unit x offset for that case.
    /// </summary>
    public bool _animateIn = false;

    private int _currentScareValue = -1;

    private STATE _currentState = STATE.NONE;

    /// <summary>
    /// Set only by STOP, after which SetState ignores every later request, so STOP is final.
    /// </summary>
    private bool ignoreStateChange = false;

    private float startX;
    private float startY;
    /// <summary>
    /// Hallway bounds in world x, filled by GetMinMaxX: maxX comes from the lower-index side of the
    /// grid and minX from the higher-index side.
    /// </summary>
    private float leftMostX = -1;
    private float maxX = -1;
    private float minX = -1;
    private bool ranRight = true;
    /// <summary>
    /// Local y the guest takes while walking in or running the hallway; startY restores the in-room
    /// height.
    /// </summary>
    float hallwayLocalY = -115.53f;

    /// <summary>
    /// Set by SHOCK or SHOCK_NORUN. If this happens during the walk in, OnWalkToRoomComplete sends
    /// the guest straight into SHOCK instead of settling.
    /// </summary>
    private bool leavingRoom;
    private bool inRoom;

    private int startColumn;

    /// <summary>
    /// Tile counts from GetMinMaxX: the total includes the guest's own column, and the left and
    /// right counts exclude it.
    /// </summary>
    private int numberOfRooms;
    private int numberOfRoomsRight;
    private int numberOfRoomsLeft;

    private bool ranLeft=false;

    /// <summary>
    /// Counts RunToMinX calls; the run ends when it reaches numTimesToRunHalls.
    /// </summary>
    private int timesRunHalls=0;
    private int numTimesToRunHalls=2;

    /// <summary>
    /// Grid column index whose tile x matches the guest's x, or -1 when none matched.
    /// </summary>
    private int myI = -1;
	
	// Use this for initialization
	void Awake () {
        // Shows the first frame of the normal clip without playing it, until a state is set.
        tk2dAnimatedSprite sprite = this.GetComponent<tk2dAnimatedSprite>();
        sprite.clipId = sprite.GetClipIdByName(assetNamePrefix + "_Normal");
        sprite.Stop();
	}
    void Update() {
    }

    /// <summary>
    /// Stores the scare value and only acts on it while the guest is in its room. Levels 3 and up
    /// show FEAR_2 and levels 1 to 2 show FEAR_1, while 0 or less returns to WALK only for guests
    /// that animated in. Before arrival, OnWalkToRoomComplete applies the stored value.
    /// </summary>
    public void SetScare(int scare)
    {
        this._currentScareValue = scare;
        if (this.inRoom)
        {
            if (scare >= 3)
            {
                this.SetState(STATE.FEAR_2);
            }
            else if (scare <= 0)
            {
                if (this._animateIn)
                {
                    this.SetState(STATE.WALK);
                }
            }
            else
            {
                this.SetState(STATE.FEAR_1);
            }
        }
    }
	
	public void SetState(STATE state)
	{
		tk2dAnimatedSprite sprite = this.GetComponent<tk2dAnimatedSprite>();
		
		// Requesting the current state again does nothing, so re-entering ENTER_ROOM through the
		// setters cannot restart the walk.
		if(this._currentState == state)
			return;
		
		if(ignoreStateChange)
			return;
		
		this._currentState = state;
		
		switch(_currentState)
		{
			case STATE.NONE:
                sprite.animationCompleteDelegate = null;
                sprite.clipId = sprite.GetClipIdByName(assetNamePrefix + "_Normal");
                sprite.Stop();
                break;
			case STATE.IDLE:
                sprite.animationCompleteDelegate = null;
				sprite.Play(assetNamePrefix+"_Normal");
				break;
			case STATE.WALK:
                // WALK drives the legacy Animation component rather than a sprite clip, so the
                // fear and shock states stop it to avoid two motions at once.
                if (this.animation.clip != this.animation.GetClip(assetNamePrefix + "GuestWalkAnimation"))
                    this.animation.clip = this.animation.GetClip(assetNamePrefix + "GuestWalkAnimation");

                if (!this.animation.isPlaying)
                    this.animation.Play();
					
				break;
			case STATE.FEAR_1:
				sprite.Play(assetNamePrefix+"_Fear1");
				
				if(this.animation.isPlaying)
					this.animation.Stop();
					
				break;
			case STATE.FEAR_2:
                sprite.animationCompleteDelegate = null;
				sprite.Play(assetNamePrefix+"_Fear2");
				
				if(this.animation.isPlaying)
					this.animation.Stop();
				
				break;
			case STATE.SHOCK:
                this.leavingRoom = true;
                // When the shock clip finishes, the delegate moves the guest to RUN. SHOCK_NORUN
                // instead only broadcasts completion and leaves the guest in place.
                sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.ShockAnimationCompleteDelegate);
				// Faces left before the shock clip plays.
				this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				sprite.Play(assetNamePrefix+"_Shock");
				
				if(this.animation.isPlaying)
					this.animation.Stop();
				
				break;
			case STATE.SHOCK_NORUN:
                this.leavingRoom = true;
                sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.ShockNoRunAnimationCompleteDelegate);
				this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				sprite.Play(assetNamePrefix+"_Shock");
				
				if(this.animation.isPlaying)
					this.animation.Stop();
				
				break;
			case STATE.RUN:
                sprite.animationCompleteDelegate = null;
                sprite.Play(assetNamePrefix+"_Run");
                
                if(this.animation.isPlaying)
					this.animation.Stop();
				
				// Starts the hallway run; RunAway and the RunToMinX/RunToMaxX callbacks drive the
				// rest.
				this.RunAway();
				break;
			case STATE.ENTER_ROOM:
                sprite.animationCompleteDelegate = null;
                if (this._animateIn)
                {
                    sprite.Play(assetNamePrefix + "_Walk");
                }
                else
                {
                    sprite.clipId = sprite.GetClipIdByName(assetNamePrefix + "_Normal");
                    sprite.Stop();
                }
				this.EnterRoom();
				break;
			case STATE.STOP:
                sprite.animationCompleteDelegate = null;
                sprite.clipId = sprite.GetClipIdByName(assetNamePrefix + "_Normal");
                sprite.Stop();
                // Cancels any hallway or walk-in tween so no completion callback fires after STOP.
                iTween.Stop(this.gameObject);
				this.animation.Stop();
				this.ignoreStateChange = true;
				
				break;
            case STATE.PLAY_WALK:
                sprite.animationCompleteDelegate = null;
				sprite.Play(assetNamePrefix+"_Walk");
				break;
		}
	}
	
	/// <summary>
	/// Finds the column whose tile x (truncated to int) equals the guest's x, then scans outward in
	/// both directions. It counts consecutive tiles that are empty or named "HotelRoom(Clone)" and
	/// stops at the first other tile. An empty tile adds to the counts but does not move the bound.
	/// If no column matches, myI stays -1 and only the upward scan runs, starting from column 0.
	/// </summary>
	public void GetMinMaxX()
	{
		TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(_row,"RoomLayer");
		
		numberOfRooms = 0;
		numberOfRoomsLeft = 0;
		numberOfRoomsRight = 0;
		
		leftMostX = 0;
		
        float start = gameObject.transform.position.x;
        if (!_animateIn)
        {
            // Undoes the 28-unit offset that EnterRoom gives a guest placed without animation, so
            // the match is made against the room tile's own x.
            start -= 28;
        }

		float rightMost = 0;

        maxX = start;
        minX = start;

        myI = -1;

        for (int i = 0; i < tileSystem.columns; i++)
        {
            if (tileSystem.GetTile(0, i) != null)
                if ((int)start == (int)tileSystem.GetTile(0, i).gameObject.transform.position.x)
                {
                    myI = i;
                }
        }

        numberOfRooms = 1;


        // Lower indices update maxX and count as rooms to the right.
        for (int i = myI - 1; i >= 0; i--)
        {
            if ((tileSystem.GetTile(0, i) != null && tileSystem.GetTile(0, i).Name == "HotelRoom(Clone)") || tileSystem.GetTile(0, i) == null)
            {
                if (tileSystem.GetTile(0, i) != null)
                    maxX = tileSystem.GetTile(0, i).gameObject.transform.position.x;

                numberOfRooms++;
                numberOfRoomsRight++;
            }
            else
                break;

        }

        // Higher indices update minX and count as rooms to the left.
        for (int i = myI + 1; i < tileSystem.columns; i++)
        {
            if ((tileSystem.GetTile(0, i) != null && tileSystem.GetTile(0, i).Name == "HotelRoom(Clone)") || tileSystem.GetTile(0, i) == null)
            {
                if (tileSystem.GetTile(0, i) != null)
                    minX = tileSystem.GetTile(0, i).gameObject.transform.position.x;

                numberOfRooms++;
                numberOfRoomsLeft++;
            }
            else
                break;

        }

	}

    /// <summary>
    /// Places the guest in the hallway, facing right, one tile beyond its left-side rooms. The x is
    /// -(numberOfRoomsLeft + 1) * TileWidth in local space. The guest then tweens back to its
    /// recorded startX. With two rooms to the left, the walk lasts (2 + 1) * 0.12 = 0.36 seconds.
    /// </summary>
    private void EnterRoom()
    {
        Vector3 tileSystemBase = this.transform.localPosition;

        int guestOffset = (6 - myI) ;

        this.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));

        tileSystemBase.x = (numberOfRoomsLeft + 1) * LevelTileSystemManager.Instance.TileWidth;

        tileSystemBase.y = hallwayLocalY;
        tileSystemBase.x = -tileSystemBase.x;

        this.transform.localPosition = tileSystemBase;

        Vector3 local = this.transform.localPosition;

        local.x = this.startX;

        if (this._animateIn)
        {
            iTweenExtensions.MoveTo(this.gameObject, local, ((numberOfRoomsLeft + 1) * GuestBehaviour.runSpeedPerRoom), iTween.EaseType.linear, "OnWalkToRoomComplete", true);

            if (this.assetNamePrefix == "Adult" || this.assetNamePrefix == "ChildA" || this.assetNamePrefix == "ElderlyA" || this.assetNamePrefix == "RichA")
                SoundEffectManager.Instance.playSoundByName("11_male_guest_placement");
            else
                SoundEffectManager.Instance.playSoundByName("13_female_guest_placement");
        }
        else
        {
            // A guest placed without animation visits the room at once and is put at startX + 28,
            // startY. A zero-length tween still routes it through OnWalkToRoomComplete.
            TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(this.row, "RoomLayer");
            tileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().Visit();
			
			this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			
			local.x = this.startX + 28;
            local.y = this.startY;

            this.transform.localPosition = local;
            iTweenExtensions.MoveTo(this.gameObject, local, 0, iTween.EaseType.linear, "OnWalkToRoomComplete", true);
        }
    }
	
	/// <summary>
	/// Runs on arrival. It stops the placement sound, visits the room and applies the guest-layer
	/// tile's effect for this cell, then marks the guest as in its room. Finally it either settles
	/// the guest or, if a shock arrived during the walk, starts SHOCK. It ends by measuring the
	/// hallway again from the final position.
	/// </summary>
	private void OnWalkToRoomComplete()
	{
        if (this._animateIn)
        {
            if (this.assetNamePrefix == "Adult" || this.assetNamePrefix == "ChildA" || this.assetNamePrefix == "ElderlyA" || this.assetNamePrefix == "RichA")
                SoundEffectManager.Instance.stopSoundByName("11_male_guest_placement");
            else
                SoundEffectManager.Instance.stopSoundByName("13_female_guest_placement");
        }

        TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(this.row, "RoomLayer");
        TileSystem guestTileSystem = LevelTileSystemManager.Instance.GetTileSystem(this.row, "GuestLayer");

        tileSystem.GetTile(0, this.column).gameObject.GetComponent<RoomBehaviour>().Visit();
        guestTileSystem.GetTile(0, this.column).gameObject.GetComponent<PlaceableTileBehaviour>().ApplyEffect(this.row, this.column);

        this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        this.inRoom = true;
		
		Vector3 local = this.transform.localPosition;
        local.y = this.startY;
        this.transform.localPosition = local;

        if (!this.leavingRoom)
        {
            if (!this.partOfChunk)
            {
                // Guests that are part of a chunk arrive without announcing VISITOR_ADDED.
                Messenger.Broadcast("VISITOR_ADDED", MessengerMode.DONT_REQUIRE_LISTENER);
            }

            if (this._animateIn)
            {
                this.SetScare(this._currentScareValue);
            }
            else
            {
                tk2dAnimatedSprite sprite = this.GetComponent<tk2dAnimatedSprite>();
                sprite.clipId = sprite.GetClipIdByName(this.assetNamePrefix + "_Normal");
                sprite.Stop();
            }
            

        }
        else
        {
            // In the tutorial, a guest that is leaving is still announced before the shock plays.
            if (GameModel.Instance.tutorialActive)
            {
                Messenger.Broadcast("VISITOR_ADDED", MessengerMode.DONT_REQUIRE_LISTENER);
            }

            this.SetState(global::GuestBehaviour.STATE.SHOCK);
        }

        this.GetMinMaxX();
    }

    /// <summary>
    /// Starts the looping footstep and voice sounds, drops the guest to hallway height and begins
    /// the first leg toward minX.
    /// </summary>
    private void RunAway()
    {
        if(this.assetNamePrefix == "Adult" || this.assetNamePrefix == "ChildA" || this.assetNamePrefix == "ElderlyA" || this.assetNamePrefix == "RichA")
        {
            SoundEffectManager.Instance.playSoundByName("male_guest_floor_clear_clack_clack");
            SoundEffectManager.Instance.playSoundByName("12_male_guest_floor_clear");
        }
        else
        {
            SoundEffectManager.Instance.playSoundByName("female_guest_floor_clear_clack_clack");
            SoundEffectManager.Instance.playSoundByName("14_female_guest_floor_clear");
        }

        Vector3 local = this.transform.localPosition;

        local.y = hallwayLocalY;

        this.transform.localPosition = local;

        this.RunToMinX();
    }

    /// <summary>
    /// Second half of the back-and-forth loop, called when the RunToMinX tween completes. While
    /// passes remain, it runs to maxX; ranRight starts true, so this leg is timed by numberOfRooms.
    /// A single-room hallway skips the move. When passes are used up, it stops the footsteps and
    /// removes the guest; in a single-room hallway it first hides the sprite and waits 0.5 seconds.
    /// </summary>
    private void RunToMaxX()
    {
        if (timesRunHalls < numTimesToRunHalls)
        {
            Vector3 pos;
            Vector3 world;
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            pos = this.transform.localPosition;
            world = this.transform.position;

            int numRooms = this.numberOfRooms;

            if (timesRunHalls == 0)
                pos.y = hallwayLocalY;

            if (numRooms > 1)
            {
                world.x = this.maxX;

                iTweenExtensions.MoveTo(this.gameObject, world, GuestBehaviour.runSpeedPerRoom * ((this.ranRight) ? this.numberOfRooms : this.numberOfRoomsRight), iTween.EaseType.linear, "RunToMinX");

                ranRight = true;
            }
            else
            {
                RunToMinX();
            }
        }
        else
        {
            if (this.assetNamePrefix == "Adult" || this.assetNamePrefix == "ChildA" || this.assetNamePrefix == "ElderlyA" || this.assetNamePrefix == "RichA")
                SoundEffectManager.Instance.stopSoundByName("male_guest_floor_clear_clack_clack");
            else
                SoundEffectManager.Instance.stopSoundByName("female_guest_floor_clear_clack_clack");

            if (this.numberOfRooms > 1)
            {
                this.RemoveGuest();
            }
            else
            {
                this.renderer.enabled = false;
                this.Invoke("RemoveGuest", 0.5f);
            }
        }
    }

    /// <summary>
    /// Each call uses up one pass. The first leg is timed by numberOfRoomsLeft because the guest
    /// starts at its own room; later legs are timed by the full numberOfRooms. With 4 rooms and 1
    /// to the left, the legs last 0.12, then 0.48, then 0.48 seconds.
    /// </summary>
    private void RunToMinX()
    {
        this.timesRunHalls++;
        this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        Vector3 world = this.transform.position;
        int numRooms = this.numberOfRooms;
        world.x = minX;

        // On the final pass the guest stops half a tile beyond minX, past the end of the room run.
        if (timesRunHalls == this.numTimesToRunHalls)
            world.x -= LevelTileSystemManager.Instance.TileWidth / 2;

        iTweenExtensions.MoveTo(this.gameObject, world, GuestBehaviour.runSpeedPerRoom * ((this.ranLeft) ? numberOfRooms : numberOfRoomsLeft), iTween.EaseType.linear, "RunToMaxX");
        ranLeft = true;
    }

    /// <summary>
    /// Broadcasts removal and shock completion for this cell, in that order.
    /// </summary>
    private void RemoveGuest()
    {
        Messenger<int, int>.Broadcast("REMOVE_VISITOR", this._row, this._column, MessengerMode.DONT_REQUIRE_LISTENER);
        Messenger<int, int>.Broadcast("SHOCK_ANIMATION_COMPLETE", this._row, this._column, MessengerMode.DONT_REQUIRE_LISTENER);
    }
    int AdjustedColumnNumber()
    {
		// Column relative to startColumn, counting from 1: column 5 with startColumn 3 gives 3.
		return this.column-this.startColumn + 1;
    }

    void ShockAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        this.SetState(GuestBehaviour.STATE.RUN);
    }

    /// <summary>
    /// Reports shock completion for this cell without running or removing the guest.
    /// </summary>
    void ShockNoRunAnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        Messenger<int, int>.Broadcast("SHOCK_ANIMATION_COMPLETE", this._row, this._column, MessengerMode.DONT_REQUIRE_LISTENER);
    }
	
	public void StartWalk()
	{
		this.SetState(STATE.PLAY_WALK);
	}

    public void EndWalk()
    {
        this.SetState(GuestBehaviour.STATE.IDLE);
    }
	
	public void FaceRight()
	{
		this.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
	}
	
	public void FaceLeft()
	{
		this.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
	}
	
	public int column
	{
		get
		{
			return this._column;
		}
		set
		{
			this._column = value;
			// Records the current local x as the room position that EnterRoom walks back to, so
			// the transform must already be at the room when column is set.
			this.startX = this.transform.localPosition.x;
			
			// Whichever of row and column is set second triggers the walk in.
			if(_row != -1)
			{
				this.SetState(GuestBehaviour.STATE.ENTER_ROOM);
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
			// Records the in-room height and measures the hallway before any walk-in can begin.
			this.startY = this.transform.localPosition.y;
			
			this.GetMinMaxX();
			
			if(_column != -1)
			{
				this.SetState(GuestBehaviour.STATE.ENTER_ROOM);
			}
			
		}
	}

    public bool animateIn
    {
        get { return this._animateIn; }
        set { this._animateIn = value; }
    }

    public int currentScareValue
    {
        get {
            return this._currentScareValue;
        }
        set {
            this._currentScareValue = value;
        }
    }
	
}
