/*
 * Scrolls a horizontal strip of level tiles by moving this object's x position between limits
 * taken from leftBound and rightBound, then centres one tile at the anchor. Drags move the strip
 * directly. A release either starts the Inertia coroutine or the MoveToAnchor snap. The
 * "TILE_WIDTH_SET" message supplies the tiles and tile width, and it must arrive before any tile
 * lookup. findItemAtCenter turns the strip position into a tile index, and setSelectedLevel marks
 * that tile and publishes its level id in CurrentLevel. The navigation buttons jump to chapter
 * boundaries or the highest unlocked level, slide in on drag and slide out after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level select scroll behaviour.
/// </summary>
public class LevelSelectScrollBehaviour : MonoBehaviour
{
    /// <summary>
    /// Turns the release inertia into the Inertia start speed in OnMouseUp.
    /// </summary>
    const int INERTIA_SPEED = 40;
    const int GRID_DRAG_SPEED = 40;
    /// <summary>
    /// Also scales the screen drag delta into inertia in OnDrag, and seeds lockSnapSpeed.
    /// </summary>
    const float LOCK_SNAP_SPEED = 5.0f;
    /// <summary>
    /// Slide-out duration of the nav buttons; sliding in uses 0.48 s instead.
    /// </summary>
    const float BUTTON_ANIM_TIME = 1.2f;
    /// <summary>
    /// Delay before btnAnimDone slides the nav buttons out after a release, a navigation or the end
    /// of inertia.
    /// </summary>
    const float BUTTON_DISABLE_DELAY = 2.0f;
    /// <summary>
    /// Only an initial value; Start replaces inertiaThreshold with a dpi-based one.
    /// </summary>
    const int INERTIA_START = 15;

    /// <summary>
    /// Their local x positions give the scroll limits leftX and rightX and the centre anchor in
    /// setAnchorPos.
    /// </summary>
    public GameObject leftBound;
    public GameObject rightBound;

    /// <summary>
    /// Set when a mouse-down raycast hits this object; drags and inertia launches only act while it
    /// is true.
    /// </summary>
    bool isTouchTiles = false;
    /// <summary>
    /// Signed drag velocity from the last drag step; zero makes Inertia advance its countdown
    /// without moving the strip.
    /// </summary>
    float inertia = 0;
    float endDragSpeed = 0;

    /// <summary>
    /// When true, scrolling ends by snapping a tile to the centre, and setAnchorPos overwrites both
    /// paddings with centerAnchorX.
    /// </summary>
    public bool isLockOnStop = false;
    public bool hasInertia = false;
    /// <summary>
    /// Written by checkOutOfBounds on each drag or inertia step; at most one of the two is true at
    /// a time.
    /// </summary>
    bool isCollideLeft = false;
    bool isCollideRight = false;
    public float paddingLeft;
    public float paddingRight;

    private LevelSelectBehaviour _selectedLevel;
    private LevelSelectBehaviour _previousLevel;
    /// <summary>
    /// Index shared by _tileSystemItems and _tileSysComps; findItemAtCenter and findLevelToMoveTo
    /// write it, and the nav button greying reads it.
    /// </summary>
    private int _selectedIndex;
    /// <summary>
    /// Width of the strip's collider, set in setProperties and used as the distance from the right
    /// edge (posX) to the left edge.
    /// </summary>
    private float width;
    private float leftX;
    private float rightX;
    /// <summary>
    /// Half of rightBound's local x; OnDown recomputes it while it is negative.
    /// </summary>
    private float centerAnchorX;
    private float _changeInScreenW;
    private float tileWidth;
    /// <summary>
    /// Parallel lists: entry i of _tileSysComps is the LevelInfo of tile i.
    /// </summary>
    private List<GameObject> _tileSystemItems;
    private List<LevelInfo> _tileSysComps;
    /// <summary>
    /// Ends the Inertia loop; a new touch, drag or navigation sets it.
    /// </summary>
    private bool isStopped = false;
    /// <summary>
    /// Ends the MoveToAnchor loop, so setting it from a drag or navigation cuts a running snap
    /// short.
    /// </summary>
    private bool centerReached = false;
    /// <summary>
    /// Drag steps with a horizontal delta below this reselect the tile under the centre while
    /// dragging.
    /// </summary>
    private float inertiaThreshold = INERTIA_START;

    public float lockSnapSpeed = LOCK_SNAP_SPEED;

    /// <summary>
    /// The navigate left button.
    /// </summary>
    public tk2dButton navLeft;

    /// <summary>
    /// The navigate right button.
    /// </summary>
    public tk2dButton navRight;

    /// <summary>
    /// The start button.
    /// </summary>
    public tk2dButton startButton;

    /// <summary>
    /// Whether the nav buttons are slid in, so a drag triggers the slide-in only once.
    /// </summary>
    bool navButtonState = false;
    bool btnAnimComplete = false;
    public Camera camera;

    /// <summary>
    /// Stays true from Awake until InvokeLock's first jump, which makes that first lock an instant
    /// ZapTo instead of an animated snap.
    /// </summary>
    bool isInit = false;
    /// <summary>
    /// True from a nav button press until a snap finishes; while set, drags and releases are
    /// ignored.
    /// </summary>
    bool isBtnNav = false;
    int currentChapter = 0;

    //constants
    public static int CurrentLevel = 0;

    /// <summary>
    /// Scratch vector shared by drag, snap, inertia and ZapTo to build the next position.
    /// </summary>
    Vector3 newPos = new Vector3(0, 0, 0);
    /// <summary>
    /// World x of the pointer at the last down or drag step; drag distance is measured from it.
    /// </summary>
    float pastPointerX, delta;

    void Awake(){
        // Starts with the nav buttons sliding to their off-screen positions.
        SetNavButtonsEnabled(false);
        btnAnimComplete = true;
        isInit = true;
        _tileSysComps = new List<LevelInfo>();
    }

    void OnEnable() {
        // Each subscription here is undone in OnDisable, so a disabled strip ignores gestures,
        // buttons and tile messages.
        Messenger<float, List<GameObject>>.AddListener("TILE_WIDTH_SET", this.setProperties);
        Gesture.onDraggingE += OnDrag;
        Gesture.onUpE += OnUp;
        Gesture.onDownE += OnDown;
        navLeft.ButtonUpEvent += OnNavigate;
        navRight.ButtonUpEvent += OnNavigate;
        navLeft.ButtonDownEvent += OnNavBtnDown;
        navRight.ButtonDownEvent += OnNavBtnDown;
    }

    void OnDisable() {
        Messenger<float, List<GameObject>>.RemoveListener("TILE_WIDTH_SET", this.setProperties);
        Gesture.onDraggingE -= OnDrag;
        Gesture.onUpE -= OnUp;
        Gesture.onDownE -= OnDown;
        navLeft.ButtonUpEvent -= OnNavigate;
        navRight.ButtonUpEvent -= OnNavigate;
        navLeft.ButtonDownEvent -= OnNavBtnDown;
        navRight.ButtonDownEvent -= OnNavBtnDown;
    }

    void Start() {
        // Scales the threshold with pixel density, e.g. 320 dpi gives 32.
        inertiaThreshold = UnityEngine.Screen.dpi * 0.1f;
        setAnchorPos();
    }

    void OnDown(Vector2 e) {
        pastPointerX = camera.ScreenToWorldPoint(e).x;
        inertia = 0;

        // A negative anchor means the bounds were not placed when Start ran, so they are read
        // again.
        if (centerAnchorX < 0) {
            setAnchorPos();
        }
    }

    void Update(){
        //Helper for Touch up
        if(Input.GetMouseButtonDown(0)){
            CheckTouchTalismans(Input.mousePosition);
        }
    }

    void CheckTouchTalismans(Vector3 e){
        RaycastHit hit;
        var ray = Camera.main.ScreenPointToRay(e);
        // Casts from the main camera up to 3000 units; only a hit on this object counts as
        // touching the tiles.
        var raycast = Physics.Raycast(ray, out hit, 3000);

        if(raycast && hit.transform.gameObject == this.gameObject){
            isTouchTiles = true;

            // Cancels pending btnAnimDone and InvokeLock calls so the buttons stay visible and no
            // snap fires under the finger.
            CancelInvoke();

            // Ends a running Inertia loop and clears the fling velocity.
            isStopped = true;
            inertia = 0;
        }
    }


    void OnMouseUp(){
        // A release during button navigation is ignored. A fling with |inertia| above 10 that
        // began on the tiles continues in Inertia, which locks on its own when it ends; any other
        // release snaps at once when isLockOnStop is set. Every path except the fling schedules
        // the button slide-out here.
        if (!isBtnNav) {
            if(hasInertia) {
                if(Math.Abs(inertia) > 10 && isTouchTiles) {
                    // Example: inertia 20 at a deltaTime of 0.016 gives 40 * 20 * 0.016 = 12.8
                    // units per step.
                    endDragSpeed = INERTIA_SPEED * inertia * Time.deltaTime;
                    StartCoroutine(Inertia(endDragSpeed));
                } else {
                    if(isLockOnStop) {
                        LockOnStop();
                    }

                    Invoke("btnAnimDone", BUTTON_DISABLE_DELAY);
                }
            } else {
                if(isLockOnStop) {
                    LockOnStop();
                }

                Invoke("btnAnimDone", BUTTON_DISABLE_DELAY);
            }
        }

        isTouchTiles = false;
    }

    /// <summary>
    /// Subscribed but empty; releases are handled in OnMouseUp.
    /// </summary>
    void OnUp(Vector2 e){}

    /// <summary>
    /// Moves the strip by the pointer's world travel, scaled by GRID_DRAG_SPEED and deltaTime, then
    /// clamps it to the bounds.
    /// </summary>
    void OnDrag(DragInfo e){
        if(isTouchTiles && !isBtnNav) {
            isStopped = true;
            centerReached = true;

            // Slow drags keep the selected tile in step with the centre.
            if(Math.Abs(e.delta.x) < inertiaThreshold) {
                setSelectedLevel(findItemAtCenter());
            }

            if(!navButtonState) {
                SetNavButtonsEnabled(true);
            }

            float posX = this.transform.position.x;
            inertia = 1;

            // Moves only when the drag is not pushing into a bound already hit: positive deltas
            // push toward the left limit, negative ones toward the right.
            if((e.delta.x > 0 && !isCollideLeft) || (e.delta.x < 0 && !isCollideRight)) {
                Vector3 newStartPos = camera.ScreenToWorldPoint(e.pos);
                // Magnitude comes from world travel and sign from the screen delta. Example: 0.5
                // units of travel with delta.x -3 gives -0.5, so posX shifts by 40 * -0.5 *
                // deltaTime.
                delta = Math.Abs(newStartPos.x - pastPointerX);

                if(e.delta.x <= 0) {
                    delta *= -1;
                }

                posX += GRID_DRAG_SPEED * delta * Time.deltaTime;
                pastPointerX = camera.ScreenToWorldPoint(e.pos).x;
                // Kept for OnMouseUp to decide whether the release becomes a fling.
                inertia = e.delta.x * LOCK_SNAP_SPEED;
            }

            // On a hit the strip is pinned: on the left, the left edge (posX - width) sits at
            // leftX; on the right, posX sits at rightX.
            checkOutOfBounds(posX);

            if(isCollideLeft) {
                posX = leftX + width;
            }

            if(isCollideRight) {
                posX = rightX;
            }

            newPos.Set(posX, this.transform.position.y, this.transform.position.z);
            this.transform.position = newPos;
        }
    }

    /// <summary>
    /// Handler for "TILE_WIDTH_SET". It stores the tiles and appends each tile's LevelInfo in the
    /// same order, then selects the profile's selectedLevel, which is 1-based. If the anchor is
    /// already known it may jump there at once; otherwise InvokeLock runs through Invoke with zero
    /// delay.
    /// </summary>
    private void setProperties(float newWidth, List<GameObject> items){
        width = this.gameObject.collider.bounds.size.x;

        tileWidth = newWidth;
        _tileSystemItems = items;
         foreach (GameObject item in items) {
                _tileSysComps.Add(item.GetComponentInChildren<LevelContainerBehaviour>().levelInfo);
         }

        // Example: selectedLevel 3 gives index 2.
        _selectedIndex = PlayerProfileModel.Instance.selectedLevel - 1;
        setSelectedLevel(_tileSystemItems[PlayerProfileModel.Instance.selectedLevel - 1]);

        if(centerAnchorX > 0) {
            if(isLockOnStop) {
                ZapTo(_selectedLevel.gameObject);
            }
        isInit = false;
        } else {
            Invoke("InvokeLock", 0);
        }
    }

    /// <summary>
    /// Button-up handler. It clears pending hides and locks, stops a running snap and reschedules
    /// the slide-out. It then reads the index under the centre, because findLevelToMoveTo starts
    /// from _selectedIndex, and snaps to the tile it finds.
    /// </summary>
    void OnNavigate(tk2dButton src){
        centerReached = true;
        isStopped = true;
        CancelInvoke();
        // Stopping by name works because LockOnStop starts MoveToAnchor by name.
        StopCoroutine("MoveToAnchor");

        Invoke("btnAnimDone", BUTTON_DISABLE_DELAY);

        setSelectedLevel(findItemAtCenter());

        GameObject levelToMoveTo;

        if(src == navLeft) {
            levelToMoveTo = findLevelToMoveTo("left");
            LockOnStop(levelToMoveTo);
        } else if(src == navRight) {
            levelToMoveTo = findLevelToMoveTo("right");
            LockOnStop(levelToMoveTo);
        }
    }

    /// <summary>
    /// On press, disables Start and raises isBtnNav so drags and releases are ignored until the
    /// snap ends, and keeps the buttons from sliding out.
    /// </summary>
    void OnNavBtnDown(tk2dButton src) {
        startButton.enabled = false;
        isBtnNav = true;
        CancelInvoke("btnAnimDone");
    }

    /// <summary>
    /// Slides the nav buttons back out of view.
    /// </summary>
    void btnAnimDone(){
        btnAnimComplete = true;
        SetNavButtonsEnabled(false);
    }

    /// <summary>
    /// Walks from _selectedIndex toward direction and stops at the first match. It checks the
    /// highest unlocked tile (not at either end, and not when already selected), then, going right,
    /// the first tile of another chapter, or, going left, the first tile of a chapter other than
    /// the current one. Otherwise the list end wins. Example: chapters [1,1,1,2,2] with selection 1
    /// going right gives index 3. It stores the result in _selectedIndex.
    /// </summary>
    private GameObject findLevelToMoveTo(string direction){
        int currentChapter = _tileSysComps[_selectedIndex].chapter;
        int highestLevelIndex = PlayerProfileModel.Instance.highestLevel - 1;
        int max = _tileSystemItems.Count - 1;
        int candidate = -1;

        int iter = _selectedIndex;
        bool isRecursing = false;

        while (!isRecursing){
            if(_tileSystemItems[iter] == _tileSystemItems[highestLevelIndex] && iter < max && iter > 0) {
                if(_selectedIndex != highestLevelIndex){
                    candidate = iter;
                }
            } else if(direction == "right" && currentChapter != _tileSysComps[iter].chapter) {
                candidate = iter;
            } else if(direction == "left" && iter > 0 && (_tileSysComps[iter].chapter != _tileSysComps[iter - 1].chapter)  && _selectedIndex != iter) {
                candidate = iter;
            }
            if(direction == "left"){

                if(iter == 0){
                    candidate = 0;
                }

                iter--;
            }else if(direction == "right"){

                if(iter == max){
                    candidate = max;
                }

                iter ++;
            }
            // From an in-range start, both directions reach an end of the list and set a
            // candidate, so null is returned only for any other direction string.
            if(candidate >= 0) {
                _selectedIndex = candidate;
                return _tileSystemItems[candidate];
            }
            if(iter < 0 || iter > max) {
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the center anchor position.
    /// </summary>
    private void setAnchorPos(){
        // Example: leftBound at 0 and rightBound at 1000 with isLockOnStop give anchor 500, leftX
        // 500 and rightX 500.
        centerAnchorX = rightBound.transform.localPosition.x/2;

        if(isLockOnStop) {
            paddingLeft =  centerAnchorX;
            paddingRight = centerAnchorX;
        }

        leftX = leftBound.transform.localPosition.x + paddingLeft;
        rightX = rightBound.transform.localPosition.x - paddingRight;
    }

    /// <summary>
    /// Checks for collision with boundaries.
    /// </summary>
    private void checkOutOfBounds(float posX){
        // posX is the strip's right edge. Left collision means its left edge has passed right of
        // leftX; right collision means its right edge is left of rightX; the else keeps the flags
        // exclusive.
        float checkLeft = posX - width;
        float checkRight = posX;
        isCollideLeft = false;
        isCollideRight = false;

        if(checkLeft > leftX) {
            isCollideLeft = true;
        } else if(checkRight < rightX) {
            isCollideRight = true;
        }
    }

    /// <summary>
    /// Gets the distance from center.
    /// </summary>
    /// <returns>The distance from center.</returns>
    /// <param name="obj">Object.</param>
    private float GetDistanceFromCenter(GameObject obj){
        float posX = obj.transform.position.x;
        // Unsigned distance; LockOnStop and ZapTo add the sign.
        float distance = Math.Abs(posX - centerAnchorX);
        return distance;
    }

    /// <summary>
    /// Locks on stop, to move back to the middle of the window.
    /// </summary>
    /// <param name="targetGO">Target GO.</param>
    private void LockOnStop(GameObject targetGO = null){
        startButton.enabled = false;
        GameObject itemAtCenter;
        float distanceFromCenter = 0;

        if(targetGO != null) {
            itemAtCenter = targetGO;
            distanceFromCenter = GetDistanceFromCenter(itemAtCenter);
        } else {
            itemAtCenter = findItemAtCenter(out distanceFromCenter);
        }

        float itemPosX = itemAtCenter.transform.position.x;
        if(itemPosX > centerAnchorX) {
            distanceFromCenter *= -1;
        }
        if (distanceFromCenter > 8000 || distanceFromCenter < -8000) {
            SoundEffectManager.Instance.playSoundByName("03_hotel_swipe");
        }
        else if (distanceFromCenter > 400 || distanceFromCenter < -400) {
            SoundEffectManager.Instance.playSoundByName("03_hotel_swipe_fast");
        }
        // Started by name so OnNavigate can stop it with StopCoroutine.
        StartCoroutine("MoveToAnchor", distanceFromCenter);
        setSelectedLevel(itemAtCenter);
    }

    /// <summary>
    /// Imediates go to where the target game object is on the map.
    /// </summary>
    /// <param name="targetGO">Target GO.</param>
    private void ZapTo(GameObject targetGO = null){ 
        GameObject itemAtCenter;
        float distanceFromCenter = 0;

        if(targetGO != null) {
            itemAtCenter = targetGO;
            distanceFromCenter = GetDistanceFromCenter(itemAtCenter);
        } else {
            itemAtCenter = findItemAtCenter(out distanceFromCenter);
        }

        float itemPosX = itemAtCenter.transform.position.x;
        if(itemPosX > centerAnchorX) {
            distanceFromCenter *= -1;
        }

        // Example: a tile at 700 with anchor 500 gives -200, moving the strip 200 left.
        newPos.Set(this.transform.position.x + distanceFromCenter, this.transform.position.y, this.transform.position.z);
        this.transform.position = newPos;
        setSelectedLevel(itemAtCenter);
    }

    /// <summary>
    /// The touch tiles flag.
    /// </summary>
    public bool IsTouchTiles {
        get {
            return isTouchTiles;
        }
    }

    /// <summary>
    /// The currently selected level.
    /// </summary>
    public LevelSelectBehaviour selectedLevel {
        get {
            return _selectedLevel;
        }
    }

    /// <summary>
    /// Sets the selected level.
    /// </summary>
    /// <param name="go">Go.</param>
    private void setSelectedLevel(GameObject go){
        _previousLevel = _selectedLevel;
        _selectedLevel = go.GetComponentInChildren<LevelSelectBehaviour>();
        CurrentLevel = _selectedLevel.levelInfo.levelID;

        if(_selectedLevel != _previousLevel) {
            if(_previousLevel != null) {
                _previousLevel.IsSelected = false;
            }

            _selectedLevel.IsSelected = true;
            currentChapter = _selectedLevel.levelInfo.chapter;
        }

        setNavButtonsEnabledIndiv();
    }

    /// <summary>
    /// Steps the strip toward the anchor about every 0.01 s at a constant speed of lockSnapSpeed *
    /// distance * deltaTime, capped at 500. On overshoot the negative remainder is applied back, so
    /// it lands exactly. Example: 25 units at speed 10 moves 10, 10, 10, then returns 5. It then
    /// enables Start if the level is unlocked and broadcasts "MOVE_TO_LEVEL_COMPLETE".
    /// </summary>
    private IEnumerator MoveToAnchor(float distance) {
        float tileSystemPosX = this.transform.position.x;
        bool isReverse = (distance < 0) ? true : false;
        centerReached = false;
        distance = Math.Abs(distance);

        float speed = lockSnapSpeed * distance * Time.deltaTime;
        float deceleration = speed * 0.01f;

        if(speed > 500) {
            speed = 500;
        }

        while(!centerReached) {
            // Recomputes a zero step; a zero distance still ends on the first pass because
            // distance <= 0 holds.
            if(speed <= 0 ) {
                speed = lockSnapSpeed * distance * Time.deltaTime;
            }

            tileSystemPosX = isReverse ? tileSystemPosX - speed : tileSystemPosX + speed;
            newPos.Set(tileSystemPosX, this.transform.position.y, this.transform.position.z);
            distance -= speed;

            if(distance <= 0) {
                if(_selectedLevel.levelInfo.levelID <= PlayerProfileModel.Instance.highestLevel) {
                    startButton.enabled = true;
                }

                tileSystemPosX = isReverse ? tileSystemPosX - (distance) : tileSystemPosX + (distance);
                newPos.Set(tileSystemPosX, this.transform.position.y, this.transform.position.z);
                isBtnNav = false;
                this.transform.position = newPos;

                centerReached = true;
                yield return null;
            } else {
                this.transform.position = newPos;
            }

            yield return new WaitForSeconds(.01f);
        }

        findItemAtCenter();

        Messenger.Broadcast("MOVE_TO_LEVEL_COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Moves the strip by iSpeed about every 0.01 s while iSpeed drops by drag each step.
    /// distanceToStop falls by |drag| per step, so a run lasts about 1 / (1.5 * deltaTime) steps,
    /// e.g. 34 at 0.02. It ends early at a bound, then schedules a lock when isLockOnStop is set,
    /// and schedules the button slide-out.
    /// </summary>
    private IEnumerator Inertia(float startSpeed){
        isStopped = false;
        float drag = Time.deltaTime * startSpeed * 1.5f;
        float iSpeed = startSpeed;
        float distanceToStop = Math.Abs(startSpeed);

        while(!isStopped) {
            float posX = this.transform.position.x;

            if(isCollideLeft || isCollideRight || distanceToStop <= 0) {
                isStopped = true;

                if(isLockOnStop) {
                    Invoke("InvokeLock", 0.1f);
                }

                Invoke("btnAnimDone", BUTTON_DISABLE_DELAY);
                yield return null;
            } else {
                // Once inertia has been zeroed, for example by OnDown, the strip holds still while
                // the countdown continues.
                if(inertia > 0 || inertia < 0) {
                    posX += iSpeed;
                }

                distanceToStop -= Math.Abs(drag);
                iSpeed -= drag;

                checkOutOfBounds(posX);

                if(isCollideLeft) {
                    posX = leftX + width;
                }

                if(isCollideRight) {
                    posX = rightX;
                }

                newPos.Set(posX, this.transform.position.y, this.transform.position.z);
                this.transform.position = newPos;

                setSelectedLevel(findItemAtCenter());
                yield return new WaitForSeconds(.01f);
            }
        }
    }

    /// <summary>
    /// While isInit is still true and a tile is selected, bounds are read again and the strip jumps
    /// without animation; any later call snaps to the tile under the centre.
    /// </summary>
    private void InvokeLock(){
        if(_selectedLevel != null && isInit) {
            isInit = false;
            setAnchorPos();
            ZapTo(_selectedLevel.gameObject);
        } else {
            LockOnStop();
        }
    }

    /// <summary>
    /// Sets the navigate buttons enabled individually - or disable only navigation buttons whenever they're at the end of either far right or far left bounds.
    /// </summary>
    private void setNavButtonsEnabledIndiv(){
        // Both buttons are reset to white and enabled first; then Right is greyed and disabled at
        // the last index, and Left at index 0.
        navRight.GetComponent<tk2dSprite>().color = Color.white;
        navLeft.GetComponent<tk2dSprite>().color = Color.white;
        navLeft.enabled = true;
        navRight.enabled = true;

        navLeft.gameObject.SetActive(true);

        if(_tileSystemItems != null && _selectedIndex == _tileSystemItems.Count - 1) {
            navRight.GetComponent<tk2dSprite>().color = Color.gray;
            navRight.enabled = false;
        }

        if(_selectedIndex == 0) {
            navLeft.GetComponent<tk2dSprite>().color = Color.gray;
            navLeft.enabled = false;
        }
    }

    /// <summary>
    /// Sets the navigation buttons enabled.
    /// </summary>
    /// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
    private void SetNavButtonsEnabled(bool isEnabled){
        // Slides both buttons with easeOutBack at z -300. Hidden puts Left at x -250 and Right at
        // 250 over 1.2 s; shown swaps the signs and takes 0.48 s.
        btnAnimComplete = false;
        navButtonState = isEnabled;

        Vector3 newPos = new Vector3(0, 0, -300);

        float navLposX = -250;
        float navRposX = 250;
        float time = BUTTON_ANIM_TIME;

        if(isEnabled) {
            navLposX *= -1;
            navRposX *= -1;
            time = 0.48f;
        }

        newPos.Set(navLposX, newPos.y, newPos.z);
        navLeft.gameObject.MoveTo(newPos, time, iTween.EaseType.easeOutBack, true);
        newPos.Set(navRposX, newPos.y, newPos.z);
        navRight.gameObject.MoveTo(newPos, time, iTween.EaseType.easeOutBack, true);
    }

    /// <summary>
    /// Finds the item at center.
    /// </summary>
    /// <returns>The item at center.</returns>
    private GameObject findItemAtCenter(out float distance){
        // The index is floor(|centerAnchorX - collider min x| / tileWidth), clamped to the last
        // tile, and it is stored in _selectedIndex. Example: anchor 500, min x -1300 and tileWidth
        // 400 give 1800 / 400 = 4.5, so index 4.
        float posX = this.gameObject.collider.bounds.min.x;
        int index = (int)Math.Floor(Math.Abs(centerAnchorX - posX) / tileWidth);

        GameObject retVal;
        if(index < _tileSystemItems.Count) {
            _selectedIndex = index;
            retVal = _tileSystemItems[index];
        } else {
            _selectedIndex = _tileSystemItems.Count - 1;
            retVal = _tileSystemItems[_tileSystemItems.Count - 1];
        }

        distance = GetDistanceFromCenter(retVal);

        return retVal;
    }

    /// <summary>
    /// Same lookup, with the distance discarded.
    /// </summary>
    private GameObject findItemAtCenter(){
        float distance = 0;
        return findItemAtCenter(out distance);
    }

    /// <summary>
    /// levelNumber is used as a 0-based index into the tiles, and the move is the animated snap.
    /// </summary>
    public void MoveToLevel(int levelNumber) {
        LockOnStop(_tileSystemItems[levelNumber]);
    }
    
    /// <summary>
    /// Only writes a log line.
    /// </summary>
    private void BlockCollider() {
        Debug.Log("LEVEL SELECT SCROLL BEHAVIOUR - BlockCollider");
    }
    
    private void UnblockCollider() {
        Debug.Log("LEVEL SELECT SCROLL BEHAVIOUR - UnblockUI");
    }
    
}
