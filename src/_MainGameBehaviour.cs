#define UNITY_EDITOR
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one level: applies the selected level and talisman, loads level data, starts the floor
/// lights and shows the win or lose window when "GAME_OVER" arrives.
/// </summary>
public class _MainGameBehaviour : MonoBehaviour
{
	/// <summary>
	/// These names are compared with the top of openedWindowsToClose in Update, so they must match
	/// the names Unity gives the instantiated win and lose prefabs, including the "(Clone)" suffix.
	/// </summary>
	private static string LEVEL_WIN_WINDOW_NAME	= "RetryWindowContainer(Clone)";
	private static string LEVEL_LOSE_WINDOW_NAME = "LoseWindowContainer(Clone)";
	
	public const string TILE_SYSTEM_CONTAINER_NAME = "TileSystemContainer";
	
	private GameObject _tileSystemContainer;
	
	public StoreBehaviour store;
	
	public GameObject middleAnchor;
	public BrushRecordScriptable brushRecords;
	public HotelSpriteCollectionManagerScriptable hotelCollections;
	public GameObject retryWindowPrefab;
	public GameObject loseWindowPrefab;
	public GameObject slotMachineWindowPrefab;
	public GameObject optionsMenu;
	
	private GameObject _winWindow;
	private GameObject _loseWindow;
	private bool gameOver;
	private bool backButtonEnabled = true;
	
	private float backButtonBuffer = 1.0f;
	private bool stopAndroidBtns;
	private GameObject _slotMachineWindow;
	private SceneManager _sceneManger;
	
	/// <summary>
	/// A value other than -1 overrides the profile's selected level, so a scene can be opened
	/// straight onto one level.
	/// </summary>
	public int levelNumber = -1;
	
	void Awake()
	{	
		// clear the stack of windows that could be open from the level
		SessionModel.Instance.openedWindowsToClose.Clear();
		// Closes the store and broadcasts "RESUME_GAME" before any level state exists.
		HideStore();
		
		// set the SceneManager
		_sceneManger = new SceneManager();		

		// get a reference to the player profile model
		PlayerProfileModel model = PlayerProfileModel.Instance;
		
		// if we came into the scene with a specific level
		if (levelNumber != -1) // set the model's selected level to it
		{
			model.selectedLevel = levelNumber;
		}
		
		// set the level number in GameModel
		GameModel.Instance.levelNumber = model.selectedLevel; // this is the level to load/play
		
		// select the first talisman on level number 2
		if (GameModel.Instance.levelNumber == 2)
		{
			// Level 2 always forces the first talisman in the profile list, overriding the
			// player's own choice.
			TalismanInfo info = PlayerProfileModel.Instance.talismans.talismans[0];
			PlayerProfileModel.Instance.selectedTalisman = info.id;
			// set the talisman type
			SessionModel.Instance.talismanType = (Talisman.TYPE)info.id;
			GameModel.Instance.talismanType = SessionModel.Instance.talismanType;
		}
		
		// set the brushRecords file
		brushRecords.GetBrushDictionary();
		MappingModel.Instance.brushRecords = brushRecords;
		
		MappingModel.Instance.hotelSpriteCollectionRecords = hotelCollections;
		
		// get reference to game object that is the root tilesystem node
		_tileSystemContainer = GameObject.Find(TILE_SYSTEM_CONTAINER_NAME);
		
		// add the talisman behaviour for the selected talisman type
		GameObject talismanContainer = GameObject.Find("TalismanEffectContainer");
		
		// Any talisman type other than lightning or possession falls through to the giant monster
		// behaviour.
		switch(GameModel.Instance.talismanType)
		{
			case Talisman.TYPE.LIGHTNING:
			{
				talismanContainer.AddComponent<TalismanLightning>();
				GameModel.Instance.talismanBehaviour = talismanContainer.GetComponent<TalismanLightning>();
				break;
			}
		
			case Talisman.TYPE.POSESSION:
			{
				talismanContainer.AddComponent<TalismanPossession>();
				GameModel.Instance.talismanBehaviour = talismanContainer.GetComponent<TalismanPossession>();
				break;
			}
			
			default:
			{
				talismanContainer.AddComponent<TalismanGiantMonster>();
				GameModel.Instance.talismanBehaviour = talismanContainer.GetComponent<TalismanGiantMonster>();
				break;
			}
		}
				
		// Register debug commands.
		DebugConsole.RegisterCommand("ClearFloor", DebugClearFloor);
		DebugConsole.RegisterCommand("AddToken", GameModel.Instance.ConsoleAddToken);
		
		LevelTileSystemManager.Instance.mainCamera = Camera.mainCamera;
		
		// Register to be told when the game is over..	
		Messenger.AddListener("GAME_OVER", LevelComplete);
		Messenger.AddListener("SHOW_LEVEL_END_SCREEN", ShowLevelEndScreen);
		Messenger.AddListener("SHOW_STORE", ShowStore);
		Messenger.AddListener("HIDE_STORE", HideStore);
		Messenger<bool>.AddListener("ENABLE_BACK_BUTTON", onBackBtnEnabled);
	}

	void Start()
	{
		// Listen for the data being parsed
		Messenger.AddListener("DATA_PARSED", OnDataParsed);
		
		// assign list
		LevelTileSystemManager.Instance.GameChunks = new List<Dictionary<string, Rotorz.Tile.TileSystem>>();
		
		// initiate the level data reader
		LevelDataReader.ReadData();
		
		// disable the offers UI
		Offers.deactivateOffersUI();
		
		// Needs currentLevel to be set already; a null currentLevel throws here.
		FlurryAnalyticsManager.Instance.levelRestarted(PlayerProfileModel.Instance.currentLevel.levelNumber);
	}
	
	
	// Debug commands
	public object DebugClearFloor(params string[] args)
	{
		// Check we have at least one argument
		int scare = 4;
		// args[0] is taken as the command name, so the scare value is the second argument; a
		// non-numeric value makes int.Parse throw.
		if (args.Length > 1) scare = int.Parse(args[1]);
			
		// Get the bottom row
		RowVO row = GameModel.Instance.rows[LevelTileSystemManager.Instance.BottomRow];
		
		// Clear the score
		ScoreManager.ClearFloor(row, scare);
		
		return "Clearing bottom floor with scare value: " + scare;
	}
	
	void OnEnable()
	{		
	}
	
	// Unregister from notifications
	void OnDisable()
	{
		// Stops the repeating light flash so that it does not keep running against the level's
		// rows after this object is disabled.
		CancelInvoke("StartLights");

		// remove listeners	
		Messenger.RemoveListener("GAME_OVER", LevelComplete);
		Messenger.RemoveListener("SHOW_LEVEL_END_SCREEN", ShowLevelEndScreen);
		Messenger.RemoveListener("SHOW_STORE", ShowStore);
		Messenger.RemoveListener("HIDE_STORE", HideStore);
		Messenger<bool>.RemoveListener("ENABLE_BACK_BUTTON", onBackBtnEnabled);
		
		// destroy the scenemanager
		_sceneManger.Destroy();
		// OnDisable destroys the SceneManager that Awake creates, so re-enabling this object
		// without a new Awake would call Destroy on null.
		_sceneManger = null;
	}
	
	/// <summary>
	/// Runs once, since it removes its own listener; the tile systems can only be set up after the
	/// level data has been parsed.
	/// </summary>
	private void OnDataParsed()
	{
		// Remove the listener
		Messenger.RemoveListener("DATA_PARSED", OnDataParsed);
		
		LevelTileSystemManager.Instance.Init(_tileSystemContainer);
		
		StartCoroutine("DelayedStart");
	}
	
	// Wait for a short while before we kick everything off
	private IEnumerator DelayedStart()
	{
		// Show the item loading screen
		Messenger<bool, string, bool>.Broadcast("SHOW_LOADING", false, null, true);
	
		// Wait
		yield return new WaitForSeconds(0.5f);

		// Pauses the game clock so nothing moves while the level intro is shown.
		Time.timeScale = 0;
		
		Messenger.Broadcast("SHOW_LEVEL_INTRO", MessengerMode.DONT_REQUIRE_LISTENER);
		
		// InvokeRepeating runs on scaled time, so with timeScale at 0 the flashing only begins
		// after something restores the time scale.
		StartLightSequence();
	}
	
	private void onBackBtnEnabled(bool isEnabled)
	{
		backButtonEnabled = isEnabled;
	}
	
	/// <summary>
	/// The back-button buffer drops by a fixed 0.03 per frame, not per second, so about 34 frames
	/// pass before the back button is enabled again, whatever the frame rate.
	/// </summary>
	void Update()
	{
		if (!backButtonEnabled) {
			backButtonBuffer-= 0.03f;
		}
		
		
		// check if the victory screens are present - have to disable android hardware buttons so that the user doesn't click and cause the next level to load
		// before the server can receive a response
		if (SessionModel.Instance.openedWindowsToClose.Count > 0) {
			// While the win or lose window is on top of the stack, the hardware buttons are
			// ignored. The flag keeps its last value once the stack is empty.
			if (SessionModel.Instance.openedWindowsToClose.Peek().name == _MainGameBehaviour.LEVEL_WIN_WINDOW_NAME ||
				SessionModel.Instance.openedWindowsToClose.Peek().name == _MainGameBehaviour.LEVEL_LOSE_WINDOW_NAME)
			{
				stopAndroidBtns = true;
			}
			else {
				stopAndroidBtns = false;
			}
		}
		
		if (!LoadScreenBehaviour.isLoadScreenVisible && !stopAndroidBtns && !PlayerProfileModel.offersVisible)
		{
			if (Input.GetMouseButton(0))
			{
				// Any touch held down disables the back button until the buffer runs out.
				backButtonEnabled = false;
			}
			
			if (backButtonBuffer <= 0)
			{
				backButtonEnabled = true;
				backButtonBuffer = 1.0f;
			}
			
			// check for Android back button press
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (!gameOver)
				{
					// An empty window stack opens the options menu, but only after the level has
					// started.
					if (SessionModel.Instance.openedWindowsToClose.Count <= 0)
					{
						// get reference to options window and show it
						if (GameModel.Instance.gameStarted)
							optionsMenu.SetActive(true);
						
					}
					else if (!SessionModel.Instance.openedWindowsToClose.Peek().GetComponent<BackBtnCloseBehaviour>().isTweening && backButtonEnabled)
					{
						// otherwise close the open window
						SessionModel.Instance.openedWindowsToClose.Pop().GetComponent<BackBtnCloseBehaviour>().CloseMe();
					}
				}	
			}
			// open or close the options menu with the menu button
			else if (Input.GetKeyDown(KeyCode.Menu))
			{
				// check if the options menu is open
				if (optionsMenu.activeInHierarchy)
				{
					// close the menu through the option window close button
					if (!SessionModel.Instance.openedWindowsToClose.Peek().GetComponent<BackBtnCloseBehaviour>().isTweening)
						SessionModel.Instance.openedWindowsToClose.Pop().GetComponent<BackBtnCloseBehaviour>().CloseMe();
				}
				else{
					// otherwise open the menu
					optionsMenu.SetActive(true);
				}
			}
		}
	}
	
	private void LevelComplete()
	{
		// Setting gameOver stops the back button from doing anything for the rest of the level.
		gameOver = true;
		
		// the tokens collected go on one slot machine first, with a timed level's clock stopped; it sends SHOW_LEVEL_END_SCREEN when they are gone
		if (GameModel.Instance.tokens > 0)
		{
			if (_slotMachineWindow == null)
			{
				LevelTimerBehaviour clock = (LevelTimerBehaviour)FindObjectOfType(typeof(LevelTimerBehaviour));
				if (clock != null) clock.CancelInvoke("Countdown");
				_slotMachineWindow = (GameObject)Instantiate(slotMachineWindowPrefab);
				_slotMachineWindow.transform.parent = middleAnchor.transform;
				_slotMachineWindow.GetComponent<SlotMachineControllerBehaviour>().SetLocalPosition();
			}
			return;
		}
		
		// check if we won
		if (ObjectivesManager.Instance.objectivesMet)
		{		
			FlurryAnalyticsManager.Instance.FlurryLog("level_completed","level",PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("###,##0"));
			
			ShowLevelWinScreen();
			
			// save out the level of the game completed
			if (GameModel.Instance.levelNumber == PlayerProfileModel.Instance.highestLevel && GameModel.Instance.levelNumber < PlayerProfileModel.Instance.levels.levelInfo.Length)
			{
				// Only a win on the highest unlocked level, with a level after it, sets
				// unlockLevel; the main menu reads it to start the unlock sequence.
				PlayerProfileModel.Instance.unlockLevel = true;
				PlayerProfileModel.Instance.SaveToPlayerPrefs();
			}
			
			SoundEffectManager.Instance.stopSoundByName("MinimalTilesSound");
			
			// restart the level fails counter
			PlayerProfileModel.Instance.levelFails = 0;
		}
		else // we lost
		{
			FlurryAnalyticsManager.Instance.FlurryLog("level_failed","level",PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("###,##0"));
			
			ShowLevelLoseScreen();
			
			// update the fails counter
			BundleManager.Instance.AddFails();
			
			// set the objectives loss in game model
			GameModel.Instance.objectiveLoss = true;
		}
	}
	
	private void ShowLevelEndScreen()
	{
		Destroy(_slotMachineWindow);
		LevelComplete();
	}
	
	/// <summary>
	/// Only one win window is created per level; later calls do nothing.
	/// </summary>
	private void ShowLevelWinScreen()
	{
		// check if the window already exists for some reason
		if (_winWindow == null)
		{
			_winWindow = (GameObject)Instantiate(retryWindowPrefab);
			// The window stays inactive while it is re-parented and positioned, so it never shows
			// for a frame in the wrong place.
			_winWindow.SetActive(false);
			_winWindow.transform.parent = middleAnchor.transform;
			_winWindow.GetComponent<LevelCompleteWindowBehaviour>().SetLocalPosition();			
			_winWindow.SetActive(true);
			
			Messenger.Broadcast("WIN_SCREEN_DISPLAYED", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	private void ShowLevelLoseScreen()
	{
		// check if the window already exists for some reason
		if (_loseWindow == null)
		{
			// Clicks stay blocked from the moment the lose window appears, and nothing in this
			// class unblocks them.
			GameState.Instance.setClicksBlockedState(true);
			_loseWindow = (GameObject)Instantiate(loseWindowPrefab);
			_loseWindow.SetActive(false);
			_loseWindow.transform.parent = middleAnchor.transform;
			_loseWindow.GetComponent<LevelLostWindowBehaviour>().SetLocalPosition();
			_loseWindow.SetActive(true);
			
			// give 100 coins
			PlayerProfileModel.Instance.money += 100;
		}
	}

	private void ShowStore()
	{
		Messenger.Broadcast("PAUSE_GAME", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void HideStore()
	{
		Messenger.Broadcast("RESUME_GAME", MessengerMode.DONT_REQUIRE_LISTENER);
		store.CloseStore();
	}
	
	// Starts the lights on the floors flashing
	void StartLightSequence()
	{
		// Start the flashing lights
		InvokeRepeating("StartLights",1f,2f);
	}
	
	void StartLights()
	{
		StartCoroutine(FlickerLights());
	}
	
	private IEnumerator FlickerLights()
	{
		SetFloorLights(true);
		
		yield return new WaitForSeconds(1f);

		SetFloorLights(false);
	}
	
	// Sets/unsets the lights of the completed floors above the bottom row
	void SetFloorLights(bool lightsOn)
	{
		// Add 1 so that we don't actually flash the lights in the current bottom row
		int row = LevelTileSystemManager.Instance.BottomRow + 1;
		
		for (; row < GameModel.Instance.rows.Count; row++)
		{
			RowVO rowVO = GameModel.Instance.rows[row];
			
			// Only do the row if it is complete
			if (rowVO.targetScore > rowVO.rowScoreMeter.currentFieldValue)
			{
				continue;
			}
			
			Rotorz.Tile.TileSystem tileSystem = LevelTileSystemManager.Instance.GetTileSystem(rowVO.index, "RoomLayer");
		
			for (int col = 0; col < tileSystem.columns; col++)
			{
				// Only the tiles in row 0 of each floor's RoomLayer are checked for rooms.
				Rotorz.Tile.TileData tileData = tileSystem.GetTile(0, col);
				
				
				if (tileData != null && tileData.gameObject.GetComponent<RoomBehaviour>() != null)
				{
					tileData.gameObject.GetComponent<RoomBehaviour>().OnFlashRoom(lightsOn);
				}
			}
			
		}
	}
}
