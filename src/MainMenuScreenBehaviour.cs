using UnityEngine;

/// <summary>
/// Main menu screen behaviour.
/// Handle wind and bats animations, activate level select and show the leaderboards.
/// </summary>
public class MainMenuScreenBehaviour : MonoBehaviour {

    public GameObject leaderBoard;
    const float BATS_RND_RANGE_MIN = 120.0f;
    const float BATS_RND_RANGE_MAX = 180.0f;

    /// <summary>
    /// The wind animation delay.
    /// </summary>
    private float windAnimationTime = 10f;

    private float swipeDelay;
    private int swipeCount;
    private bool isReverse;
    private float pastSwipe;
    private bool delayCheck = false;

    /// <summary>
    /// The wind Objects to animate.
    /// </summary>
    public GameObject[] windObjects;

    public GameObject backgroundCharacterParent;
    public GameObject backgroundCharacter;
    public GameObject backgroundCharacter2;

    /// <summary>
    /// The bats object to animate
    /// </summary>
    public GameObject bats;

    void Awake() {

    }

    void OnEnable() {
        Gesture.onDraggingE += OnSwipe;
        // Connecting to Facebook postpones the session check; an init failure releases it and runs
        // it.
        Messenger.AddListener("CONNECT_TO_FACEBOOK", DelayCheckSessionNumber);
        Messenger.AddListener("FB_INIT_FAILED", DelayedCheckSessionNumber);
    }

    void OnDisable() {
        Gesture.onDraggingE -= OnSwipe;
        Messenger.RemoveListener("CONNECT_TO_FACEBOOK", DelayCheckSessionNumber);
        Messenger.RemoveListener("FB_INIT_FAILED", DelayedCheckSessionNumber);
    }

    void OnSwipe(DragInfo e){
    }

    // Use this for initialization
    void Start () {
        HideLeaderBoards();
        CheckSessionNumber();
        BundleManager.Instance.CheckTime();

        InvokeRepeating("PlayWindObjects", windAnimationTime, windAnimationTime);
        // Bats play at a random interval of 120 to 180 seconds, rescheduled after each play.
        Invoke("PlayBats", Random.Range(BATS_RND_RANGE_MIN, BATS_RND_RANGE_MAX));
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Starts the game and activates the Talisman Select Screen.
    /// </summary>
    void Play(){
        Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.TALISMAN_SELECT, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Activates the level select screen.
    /// </summary>
    void SelectLevel(){
      Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.LEVEL_BRIEF, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Activates the store screen.
    /// </summary>
    void Store(){
        Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.STORE, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Activates the credits screen.
    /// </summary>
    void Credits(){
        Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.CREDITS, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Activates the Options Screen.
    /// </summary>
    void Options()
    {
            Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.OPTIONS, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Activates the leaderboard Screen.
    /// </summary>
    void ShowLeaderBoards()
    {
            Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.LEADERBOARD, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Closes the leaderboards screen and display the main menu.
    /// </summary>
    void CloseButtonHideLeaderBoards(){
        UISoundManager.PlayButtonClick();
        HideLeaderBoards();
    }

    /// <summary>
    /// Closes the leaderboards and returns to the main menu.
    /// </summary>
    void HideLeaderBoards(){
        Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Shows leaderboards from game center.
    /// </summary>
    void ShowGameCenter () {
        SocialMediaManager.Instance.ShowGameCenter();
    }

    /// <summary>
    /// Signs into GPGS.
    /// </summary>
    void GPGSSignIn(){
        Messenger.Broadcast("SHOW_GPGS_CONNECT", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Checks the session number & whether to show the Facebook login notification.
    /// </summary>
    private void CheckSessionNumber() {
        if(!delayCheck) {
            BundleManager.Instance.CheckSessions();
        }
    }

    private void DelayCheckSessionNumber() {
        delayCheck = true;
    }

    private void DelayedCheckSessionNumber() {
        delayCheck = false;
        CheckSessionNumber();
    }

    /// <summary>
    /// Initiliazes the icons shown on the buttons to travel to Manor house and Hotel level select.
    /// </summary>
    void InitHotelButtons() {
    }

    /// <summary>
    /// Plays the bats animation.
    /// </summary>
    void PlayBats(){
        // Each play schedules the next, so a single Invoke keeps this running with a new random
        // delay each time.
        bats.animation.Play();
        Invoke("PlayBats", Random.Range(BATS_RND_RANGE_MIN, BATS_RND_RANGE_MAX));
    }

    /// <summary>
    /// Plays the wind objects animation.
    /// </summary>
    void PlayWindObjects(){
        // CurrentLevel is 1-based and is a static value set by the level picker; before any level
        // is selected it is 0 and no wind plays. Skin ids outside 0 to 2 play no wind.
        if(LevelSelectScrollBehaviour.CurrentLevel < 1) return;
        switch(PlayerProfileModel.Instance.levels.levelInfo[LevelSelectScrollBehaviour.CurrentLevel - 1].skinId) {
            case 1:
            windObjects[0].animation.Play();
            break;
            case 0:
            windObjects[1].animation.Play();
            break;
            case 2:
            windObjects[2].animation.Play();
            break;
        }
    }

}
