using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the main menu screens. SetState keeps a stack of earlier states so that STATE.BACK can
/// return to the previous screen.
/// </summary>
public class _MainMenuBehaviour : MonoBehaviour
{
	public enum STATE
	{
		NONE,
		MAIN_MENU,
		STORE,
		TALISMAN_SELECT,
		PLAY,
		CREDITS,
		BACK,
		OPTIONS,
		LEVEL_BRIEF,
		LEADERBOARD
	}
	
	public const int CONFIRM_YES = 1;
	public const int CONFIRM_NO = 0;
	
	public int selectedLevel = 1;
	
	private GameObject _currentScreen;
	private STATE _previousState;
	private Stack<STATE> _previousStates;
	
	private GameObject _mainMenuScreen;
	private GameObject _storeScreen;
	private GameObject _credits;
	private GameObject _talismanSelectScreen;
	private GameObject _optionsScreen;
	private GameObject _levelBriefScreen;
	private GameObject _leaderboardScreen;
	private GameObject _gameLogo;
	private GameObject _infoBox;
	private GameObject _confirmExitScreen;	
	
	private STATE _currentState = STATE.MAIN_MENU;
	private int _selectedHotelID;
	private bool behaviourStarted;
	private bool confirmedQuit = false;
	private float backBtnDelay;
	private float backButtonBuffer = 1.0f;
	private bool backButtonDisabled;
	
	void Awake ()
	{
		// Multi-touch is turned off so that only one touch at a time is read as input.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Input.multiTouchEnabled = false;
		
		// initially close all screens that were open from a previous game session
		SessionModel.Instance.openedWindowsToClose.Clear();
		
		// make sure that the strings are initialized
		Strings strings = Strings.Instance;
		
		// lists
		_previousStates = new Stack<STATE>();
		
		// screens
		_mainMenuScreen = GameObject.Find("MainMenuScreen");
		
		// logo
		_gameLogo = GameObject.Find("GameLogo");
		
		// infobox
		_infoBox = GameObject.Find("InfoBoxSlider");
		
		_storeScreen = GameObject.Find("Store");
		_credits = GameObject.Find("Credits");
		_optionsScreen = GameObject.Find("OptionsMenuScreen");
		_levelBriefScreen = GameObject.Find("LevelBriefingScreen");
		// This screen must be found while it is still active, because GameObject.Find does not
		// return inactive objects.
		_levelBriefScreen.SetActive(false);
		_leaderboardScreen = GameObject.Find("Leaderboard");
		_confirmExitScreen = GameObject.Find("ConfirmExitScreen");
		_talismanSelectScreen = GameObject.Find("TalismanChooseScreen");
		
		// set initial screen
		_currentScreen = _mainMenuScreen;
		
		// deactivate other screens
		_credits.SetActive(false);
		_optionsScreen.SetActive(false);
		_confirmExitScreen.SetActive(false);
		_talismanSelectScreen.SetActive(false);
		_storeScreen.SetActive(false);
		
		// set listeners
		Messenger<STATE>.AddListener("CHANGE_SCREEN", handleScreenChange);
		
		Messenger<int>.AddListener("CONFIRM_EXIT", ConfirmExitCheck);
		
		Messenger<bool>.AddListener("ENABLE_BACK_BUTTON", OnBackButtonEnabled);
		
		// Read and create level data
		LevelDataReaderTemp.ReadData();
		
		// initialise level1 stats
		if (EncryptedPlayerPrefs.GetString("Level1") == string.Empty)
		{
			LevelStatsManager.Instance.InitializeLevel(1);
		}
		
		// Create all the levels and their achievements based upon the levels.
		if (PlayerProfileModel.Instance.levelStats.Count == 0)
		{
			LevelStatsManager.Instance.PopulateLevelStats();
		}
		
		Time.timeScale = 1;
	}
	
	private void ConfirmExitCheck(int result)
	{
		switch (result)
		{
			//if yes was pressed
			case CONFIRM_YES:
				confirmedQuit = true;
				// confirmedQuit must be set before Quit; otherwise OnApplicationQuit would cancel
				// the quit.
				Application.Quit();
				break;
			
			//if no was pressed
			case CONFIRM_NO:
				_confirmExitScreen.SetActive(false);
				break;
		}
	}
	
	void OnEnable()
	{
		backButtonDisabled = true;
	}

	void OnDisable()
	{
		Messenger<int>.RemoveListener("CONFIRM_EXIT", ConfirmExitCheck);
		Messenger<STATE>.RemoveListener("CHANGE_SCREEN", handleScreenChange);
		
		Messenger<bool>.RemoveListener("ENABLE_BACK_BUTTON", OnBackButtonEnabled);
	}
	
	void Start()
	{
		// hide the leader board before the Facebook prompt can open: hiding it pops the top back-key
		// entry, which later would be the prompt's
		_leaderboardScreen.SetActive(false);
		StartCoroutine(StartMainMenu());
		
		// Log into gamecenter/facebook	
		StartCoroutine(LoginSocialMedia());
	}
	
	IEnumerator LoginSocialMedia()
	{
		if (!SessionModel.Instance.gpgsLoginDisabled)
		{
			// initiate game center
			SocialMediaManager.Instance.LoginToGameCenter();
		}
		
		// login facebook
		SocialMediaManager.Instance.LoginToFacebook();
		
		yield return null;
	}

	// Start the main menu
	IEnumerator StartMainMenu()
	{
		// show loading screen item
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", true, null, false);
	
		// return
		yield return new WaitForSeconds(1f);
		
		// deactivate leader board
		_leaderboardScreen.SetActive(false);

		// Hide the loading screen item and let the item pop in
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", false, null, true);
		
		// delay
		yield return new WaitForSeconds(0.5f);
        
        // Enable offers
    	if (!PlayerProfileModel.Instance.adsDisabled && _currentState == STATE.MAIN_MENU)
    		Offers.activateOffersUI();
		
		if (PlayerProfileModel.Instance.unlockLevel)
			Messenger.Broadcast("START_UNLOCK_SEQUENCE", MessengerMode.DONT_REQUIRE_LISTENER);
		
		// delay the start of the behaviour so that users don't go to the store turn them off
		yield return new WaitForSeconds(5);
		
		// check that we are still on the main menu
		if (_currentState == STATE.MAIN_MENU)
		{
			// enable offers
			if (!PlayerProfileModel.Instance.adsDisabled)
				Offers.activateOffersUI();
			
			behaviourStarted = true;
		}
		
	}
	
	void OnBackButtonEnabled(bool isEnabled)
	{
		// The enable message is acted on only beyond level 6; at or below level 6 the Escape
		// handler sets the flag itself.
		if (PlayerProfileModel.Instance.selectedLevel > 6) 
		{
				backButtonDisabled = isEnabled;
		}
	}
	
	void Update()
	{
		if (!backButtonDisabled) {
			// The buffer drops by 0.13 per frame, so it runs out after about 8 frames.
			backButtonBuffer-= 0.13f;
		}
		
		// key events
		if (!LoadScreenBehaviour.isLoadScreenVisible && !PlayerProfileModel.offersVisible)
		{
			// check for Android back button press
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// The buffer is checked only on an Escape press, not every frame.
				if (Input.GetMouseButton(0))
				{
					backButtonDisabled = false;
				}
				
				if (backButtonBuffer <= 0)
				{
					backButtonDisabled = true;
					backButtonBuffer = 1.0f;
				}
				
				//handle the back button as appropriate - need to differentiate between game states for levelling window events and others like exit prompts
				if (_confirmExitScreen.activeInHierarchy)
				{
					_confirmExitScreen.SetActive(false);
				}
				else if (SessionModel.Instance.openedWindowsToClose.Count <= 0)
				{
					_confirmExitScreen.SetActive(true);
				}
				else // if the stack is not empty, close the window
				{
					if (!backButtonDisabled && PlayerProfileModel.Instance.selectedLevel <= 6)
					{
						backButtonDisabled = true;
					}
					
					if (!SessionModel.Instance.openedWindowsToClose.Peek().GetComponent<BackBtnCloseBehaviour>().isTweening && backButtonDisabled)
					{
						SessionModel.Instance.openedWindowsToClose.Pop().GetComponent<BackBtnCloseBehaviour>().CloseMe();
					}
				}
			}
		}
	}
	
	public void OnApplicationQuit()
	{
		// if we haven't confirmed the exiting of the app, cancel the quit
		if (!confirmedQuit)
		{
			// Every quit is cancelled unless the player pressed yes on the exit prompt.
			Application.CancelQuit();
		}
	}
	
	/*
	 *  State setting
	 */
	 
	public void SetState(STATE state, bool back = false)
	{
		// don't allow setting of same state
		if (state == _currentState)
		{
			return;
		}
		
		switch (state)
		{
			// main menu
			case STATE.MAIN_MENU:
				// Options and level brief are overlays, so they are left active when returning to
				// the main menu.
				if (_currentScreen != _optionsScreen && _currentScreen != _levelBriefScreen) _currentScreen.SetActive(false);
				
				_gameLogo.SetActive(true);
				_leaderboardScreen.SetActive(false);
				
				_mainMenuScreen.SetActive(true);
				_currentScreen = _mainMenuScreen;
				
				if (behaviourStarted && !PlayerProfileModel.Instance.adsDisabled)
					Offers.activateOffersUI(); // enable offers
				
				break;
			
			// credits
			case STATE.CREDITS:
				// remove current screen
				_currentScreen.SetActive(false);
				
				// switch on new screen
				_credits.SetActive(true);
				
				_gameLogo.SetActive(false);
				
				_currentScreen = _credits;
				
				if (!PlayerProfileModel.Instance.adsDisabled)
					Offers.deactivateOffersUI(); // disable offers
				
				break;
			
			// store
			case STATE.STORE:
				// remove current screen
				_currentScreen.SetActive(false);
				
				// switch on new screen
				_storeScreen.SetActive(true);
				
				_gameLogo.SetActive(false);
				
				_currentScreen = _storeScreen;
				
				if (!PlayerProfileModel.Instance.adsDisabled)
					Offers.deactivateOffersUI(); // disable offers
				
				break;
			
			// talisman select
			case STATE.TALISMAN_SELECT:
				_currentScreen.SetActive(false);
				_talismanSelectScreen.SetActive(true);
				_gameLogo.SetActive(false);
				_currentScreen = _talismanSelectScreen;
				if (!PlayerProfileModel.Instance.adsDisabled)
					Offers.deactivateOffersUI(); // disable offers
				break;
			
			// play game
			case STATE.PLAY:				
				// remove current screen
				_currentScreen.SetActive(false);
				
				_gameLogo.SetActive(false);
				
				break;
			
			// options
			case STATE.OPTIONS:
				_optionsScreen.SetActive(true);
				_currentScreen = _optionsScreen;
				break;
			
			// level briefing
			case STATE.LEVEL_BRIEF:
				// check that it's not the first level (or we're not replaying it) if it is, the screen is not shown
				if (PlayerProfileModel.Instance.selectedLevel - 1 > -1)
				{
					_levelBriefScreen.SetActive(true);
					_levelBriefScreen.GetComponent<LevelBriefBehaviour>().Initialize();
					_currentScreen = _levelBriefScreen;
					
					// disable offers on level breifing screen
					if (!PlayerProfileModel.Instance.adsDisabled)
						Offers.deactivateOffersUI();
				}
				break;
			
			//leaderboard
			case STATE.LEADERBOARD:
				_leaderboardScreen.SetActive(true);
				_currentScreen = _leaderboardScreen;
				break;
		}
		
		// Set states
		// Going back does not push anything, so the history only grows on forward moves. BACK pops
		// one entry and calls SetState again with back set to true.
		if ( (state != STATE.BACK) && (!back) )
		{			
			_previousStates.Push(_currentState);
			_previousState = _currentState;
		}
		
		_currentState = state;

		PlayerProfileModel.Instance.currentMainMenuState = _currentState;
		
		// do back button
		if (_currentState == STATE.BACK)
		{	
			// Pop throws if BACK is requested while the history stack is empty.
			SetState(_previousStates.Pop(), true);
		}
		
	}
	
	public void transition(GameObject previousState, GameObject newState, string trasitionType)
	{	
	}
	
	private void handleScreenChange(STATE newState)
	{
		SetState(newState);
	}
		
	private void setHotel(int id)
	{
		// Any positive id is forced to 0, so hotel 0 is used.
		if (id > 0)
		{
			id = 0;
		}
		
		SessionModel.Instance.hotelID = id;
	}
	
	private IEnumerator StartBubblesCountdown()
	{
		yield return new WaitForSeconds(1f);
	}
}
