/*
 * Holds the state of one game as a lazily created singleton that other code reads and writes
 * through properties. The constructor copies the talisman type and hotel id from SessionModel and
 * subscribes to HANDLE_RESET, so a reset drops the instance and the next Instance access builds a
 * fresh one. Setters for scare power, moves, tokens and floors cleared broadcast Messenger events
 * as they change. ApplyTalismanEffect spends scare power to fire the talisman, and handleGameOver
 * copies the final counters into PlayerProfileModel and saves them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameModel {

    public int numFreeTiles {
        get { return _numFreeTiles; }
        set { _numFreeTiles = value; }
    }

    private int _hotelID;
    private int _levelNumber;

    private List<RowVO> _rows;
    public TileQueueBehaviour tileQueue { get { return _tileQueue; } set { _tileQueue = value; } }
    private int _scarePower;
    private int _levelScore;
    private int _overScare;
    private int _scoreMultiplier;
    private int _floorsCleared;
    private bool _floorClearing;
    private int _tokens;
    private int _numRowsCleared;
    private int _infamy;
    private int _numMoves;
    private int _numFreeTiles;
    private int _numRoomsCleared;
    private bool _objectiveLoss;
    private bool _movingCamera;
    private BaseTalismanBehaviour _talismanBehaviour;
    private bool _nextClickIsTalismanEffect;
    private Talisman.TYPE _talismanType;

    /// <summary>
    /// Starts at -1; the turnsRemaining getter turns any negative value into 0 and stores it, so
    /// readers never see a negative count.
    /// </summary>
    private int _turnsRemaining = -1;

    private bool _talismanActive;

    private TileQueueBehaviour _tileQueue;

    public bool moveToNextRow;

    private Transform _uiTokenIcon;

    private LevelVO _currentLevel;
    private int _currentLevelRank;

    private bool _gameStarted;

    private bool _tutorialActive;

    private bool _ignoreClick;

    private static GameModel instance;

    //When Game Model is created make sure its pre-loaded with needed data
    private GameModel() {
        _rows = new List<RowVO>();

        // Paired with handleReset, which removes this listener before clearing the instance, so a
        // discarded instance stops answering later resets.
        Messenger.AddListener("HANDLE_RESET", handleReset);

        // These are copied once when the instance is created; later changes in SessionModel are
        // only picked up after a reset builds a new instance.
        _talismanType = SessionModel.Instance.talismanType;
        _hotelID = SessionModel.Instance.hotelID;
    }

	private void handleReset() {
		Messenger.RemoveListener("HANDLE_RESET", handleReset);
		instance = null;
	}

    public static GameModel Instance {
        get {
            if(instance == null) {
                instance = new GameModel();
            }
            return instance;
        }
    }

    /// <summary>
    /// TIER_1 and any tier not listed fall through to the default branch and use the level 1
    /// threshold and effect.
    /// </summary>
    public void ApplyTalismanEffect(bool ignoreScare = false, TalismanVO.TIER tierUsed = TalismanVO.TIER.TIER_1) {
        TalismanInfo talisman = SessionModel.Instance.talismanVO.GetTalismanInfoById((int)Instance.talismanType);
        int tempThreshold = 0;
        int typeId = 0;
        switch(tierUsed) {
            case TalismanVO.TIER.TIER_1:
            default:
                tempThreshold = talisman.level1Threshold;
                typeId = talisman.effectId1;
                break;
            case TalismanVO.TIER.TIER_2:
                tempThreshold = talisman.level2Threshold;
                typeId = talisman.effectId2;
                break;
            case TalismanVO.TIER.TIER_3:
                tempThreshold = talisman.level3Threshold;
                typeId = talisman.effectId3;
                break;
        }

        // The chosen effect id is written into the shared TalismanInfo before the scare check, so
        // it changes even when the talisman does not activate.
        SessionModel.Instance.talismanVO.GetTalismanInfoById((int)Instance.talismanType).effectId = typeId;

        // With 50 scare and a threshold of 40, scare drops to 10 and the talisman fires; with 30
        // it does nothing unless ignoreScare is set, and then 30 - 40 clamps to 0.
        if(ignoreScare || _scarePower >= tempThreshold) {
            // Goes through the property rather than the field so the value is clamped and
            // UPDATE_SCARE is broadcast.
            Instance.scarePower -= tempThreshold;

            //Check talisman type if twoclick do special things, if tile apply tile effect
            if(talisman.type == "twoclick") {
                _nextClickIsTalismanEffect = true;
            }
            else if(talisman.effectType == "tile") {
                LevelTileSystemManager.Instance.ApplyTalismanEffect(SessionModel.Instance.talismanVO.GetTalismanTileEffectById(typeId));
            }
            _talismanBehaviour.Activate(tierUsed);
        }
    }

    public void handleGameOver() {
        SoundEffectManager.Instance.stopSoundByName("Running");
        SoundEffectManager.Instance.stopSoundByName("LowFreeTileSound");

        PlayerProfileModel.Instance.highestScore = _levelScore;
        PlayerProfileModel.Instance.highestRowCompleted = _numRowsCleared;
        PlayerProfileModel.Instance.highestTokensRecieved = _tokens;
        PlayerProfileModel.Instance.highestNumberOfMoves = _numMoves;
        PlayerProfileModel.Instance.highestNumberOfRoomsCleared = _numRoomsCleared;
        // The same move count is written as both the highest and the lowest number of moves before
        // the profile is saved.
        PlayerProfileModel.Instance.lowestNumberOfMoves = _numMoves;
        PlayerProfileModel.Instance.SaveToPlayerPrefs();
    }

    public object ConsoleAddToken(params string[] args) {
        // Uses the property so UPDATE_TOKENS is broadcast.
        instance.tokens++;
        return "Added Token! Current Tokens: " + _tokens;
    }

    public object AddScare(params string[] args) {
        // The amount comes from args[1]; int.Parse throws on text that is not a number, and fewer
        // than two arguments throws before anything is added.
        Instance.scarePower += int.Parse(args[1]);
        return "Added " + args[1] + " scare!";
    }

    public List<RowVO> rows { get { return _rows; } set { _rows = value; } }

    public int scarePower {
        get { return _scarePower; }
        // Clamps to the range from 0 to the tier 3 threshold of the current talisman: with a
        // threshold of 100, setting 130 stores 100 and setting -5 stores 0. UPDATE_SCARE is
        // broadcast on every set, even when the value does not change.
        set {
            _scarePower = value;
            if(_scarePower < 0) {
                _scarePower = 0;
            }
            else if(_scarePower > SessionModel.Instance.GetTalismanTier3Threshold((int)talismanType)) {
                _scarePower = SessionModel.Instance.GetTalismanTier3Threshold((int)talismanType);
            }
            Messenger<int>.Broadcast("UPDATE_SCARE", _scarePower, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    public int levelScore { get { return _levelScore; } set { _levelScore = value; } }

    public int HotelID { get { return _hotelID; } set { _hotelID = value; } }

    public int levelNumber { get { return _levelNumber; } set { _levelNumber = value; } }

    public int overScare { get { return _overScare; } set { _overScare = value; } }

    public int infamy { get { return _infamy; } set { _infamy = value; } }

    /// <summary>
    /// Every assignment broadcasts PLAYER_TURN, including one that leaves the count unchanged.
    /// </summary>
    public int numMoves { get { return _numMoves; } set { _numMoves = value;Messenger.Broadcast("PLAYER_TURN", MessengerMode.DONT_REQUIRE_LISTENER); } }

    public int numRowsCleared { get { return _numRowsCleared; } set { _numRowsCleared = value; } }

    public int tokens { get { return _tokens; } set { _tokens = value; Messenger.Broadcast("UPDATE_TOKENS", MessengerMode.DONT_REQUIRE_LISTENER); } }

    public bool objectiveLoss { get { return _objectiveLoss; } set { _objectiveLoss = value; } }

    public bool movingCamera { get { return _movingCamera; } set { _movingCamera = value; } }

    public bool nextClickIsTalismanEffect { get { return _nextClickIsTalismanEffect; } set { _nextClickIsTalismanEffect = value; } }

    public BaseTalismanBehaviour talismanBehaviour { get { return _talismanBehaviour; } set { _talismanBehaviour = value; } }

    public Talisman.TYPE talismanType { get { return _talismanType; } set { _talismanType = value; } }

    /// <summary>
    /// Broadcasts UPDATE_FLOORS_CLEARED on every assignment.
    /// </summary>
    public int floorsCleared { get { return _floorsCleared; } set { _floorsCleared = value; Messenger.Broadcast("UPDATE_FLOORS_CLEARED", MessengerMode.DONT_REQUIRE_LISTENER); } }

    public bool floorClearing { get { return _floorClearing; } set { _floorClearing = value; } }

    public int numRoomsCleared { get { return _numRoomsCleared; } set { _numRoomsCleared = value; } }

    public int scoreMultiplier { get { return _scoreMultiplier; } set { _scoreMultiplier = value; } }

    public Transform uiTokenIcon { get { return _uiTokenIcon; } set { _uiTokenIcon = value; } }

    public LevelVO currentLevel { get { return _currentLevel; } set { _currentLevel = value; } }

    public int currentLevelRank { get { return _currentLevelRank; } set { _currentLevelRank = value; } }

    public int selectedCharacterPack { get { return _selectedCharacterPack; } set { _selectedCharacterPack = value; } }

    /// <summary>
    /// Defaults to 3 until something assigns another pack.
    /// </summary>
    private int _selectedCharacterPack = 3;

    public int turnsRemaining { get { if(_turnsRemaining < 0) { _turnsRemaining = 0; } return _turnsRemaining; } set { _turnsRemaining = value; } }

    public bool talismanActive { get { return _talismanActive; } set { _talismanActive = value; } }

    public bool gameStarted { get { return _gameStarted; } set { _gameStarted = value; } }

    public bool tutorialActive {  get { return _tutorialActive; } set { _tutorialActive = value; } }

    public bool ignoreClick { get { return _ignoreClick; } set { _ignoreClick = value; } }
}
