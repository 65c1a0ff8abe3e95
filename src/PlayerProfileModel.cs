/*
 * Keeps one shared profile of the player's saved game data: money, best records, hotel,
 * character-pack and talisman inventories, sound and tutorial options, level progress and a set of
 * one-time flags. The first read of Instance builds the object, which reads every saved key from
 * EncryptedPlayerPrefs and falls back to defaults for keys that are missing. SaveToPlayerPrefs
 * writes the whole set back, and SaveGameOptions and SaveMoney write smaller subsets. Money and
 * talisman changes save at once and broadcast Messenger events, while most other setters change
 * memory only. Inventories and completed levels are stored as JSON text through JsonFx.
 */
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System;
using JsonFx.Json;

using UnityEngine;


public class PlayerProfileModel
{
    /// <summary>
    /// These strings are the storage keys. Reads check HasKey first, so renaming one makes earlier
    /// saved values invisible and the field falls back to its default.
    /// </summary>
    private const string PREF_MONEY = "money", 
                   PREF_HIGHSCORE = "highestScore", 
				   PREF_HIGHEST_ROW = "highestRowCompleted", 
				   PREF_HIGHEST_TOKEN = "highestTokensRecieved",
				   PREF_HIGHEST_ROOMS_CLEARED = "highestNumberOfRoomsCleared",
				   PREF_HIGHEST_MOVES = "highestNumberOfMoves",
				   PREF_LOWEST_MOVES = "lowestNumberOfMoves",
				   PREF_HOTEL_PACK_INVENTORY = "hotelInventory",
				   PREF_CHARACTER_PACK_INVENTORY = "characterPackInventory", 
				   PREF_TALISMAN_INVENTORY = "talismanInventory",
				   PREF_SOUND_ENABLED = "soundEnabled",
				   PREF_MUSIC_ENABLED = "musicEnabled",
				   PREF_TUTORIALS_ENABLED = "tutorialEnabled",
				   PREF_LEVELS_COMPLETED = "levelsCompleted",
				   PREF_SELECTED_LEVEL = "selectedLevel",
				   PREF_HIGHEST_LEVEL = "highestLevel",
				   PREF_UNLOCK_LEVEL = "unlockLevel",
				   PREF_SELECTED_TALISMAN  = "selectedTalisman",
				   PREF_MONSTER_UNLOCKED = "monsterUnlocked",
				   PREF_LIGHTNING_UNLOCKED = "lightningUnlocked",
				   PREF_USER_HAS_BOUGHT_SOMETHING = "PREF_USER_HAS_BOUGHT_SOMETHING",
				   PREF_SESSION_NUMBERS = "PREF_SESSION_NUMBERS",
				   PREF_START_TIME = "PREF_START_TIME",
				   PREF_LEVEL_FAILS = "PREF_LEVEL_FAILS",
				   PREF_USER_USED_FIRST_TALISMAN = "PREF_USER_USED_FIRST_TALISMAN",
		           PREF_ADS_DISABLED = "PREF_ADS_DISABLED";


    public static int STAR_MONEY_VALUE = 1000;

	public static bool offersVisible;

	public static bool isUnderAge;
	
    /// <summary>
    /// Persisted as the text "True" or "False" and read back with Convert.ToBoolean. It is false
    /// when the key is absent.
    /// </summary>
    public bool adsDisabled {get; set;}
	/// <summary>
	/// Holds the lowercase hex MD5 of SystemInfo.deviceUniqueIdentifier, set in the constructor, so
	/// it is always 32 characters.
	/// </summary>
	public string deviceId { get; set; }
	
	
	//MAIN MENU INFORMATION
	private _MainMenuBehaviour.STATE _currentMainMenuState;
	
    //private variables
    private int _money,
				_highestScore,
				_highestRowCompleted,
				_highestTokensRecieved,
				_highestNumberOfRoomsCleared,
				_highestNumberOfMoves,
				_lowestNumberOfMoves = -1,
				_selectedLevel = 1,
				_selectedCharacterPack = 3,
				_selectedTalisman = 1;
    /// <summary>
    /// Stays null when no saved key exists and nothing assigns it. Both JSON inventories are
    /// replaced whole on load, not merged.
    /// </summary>
    private HotelInventoryVO[] _hotelInventory;
    private CharacterPackInventoryVO[] _characterPackInventory;
	/// <summary>
	/// Keyed by the talisman id written as decimal text, for example id 2 under "2".
	/// ReadFromPlayerPrefs replaces this instance when a saved inventory exists.
	/// </summary>
	private Dictionary<string, TalismanInventoryVO> _talismanInventory = new Dictionary<string, TalismanInventoryVO>();
	/// <summary>
	/// Kept in memory only; no save or read in this class touches it.
	/// </summary>
	private Dictionary<string, int> _numOfReplays = new Dictionary<string, int>();
	/// <summary>
	/// Sound, music and tutorials start enabled for a profile that has none of these keys saved.
	/// </summary>
	private bool _soundEnabled = true,
				 _musicEnabled = true,
				 _tutorialEnabled = true,
				 _monsterUnlocked,
				 _lightningUnlocked;
	
	
	//private variables for level data
	private List<LevelStatsVO> _levelStats = new List<LevelStatsVO>();
	/// <summary>
	/// A set, so completing the same level again adds nothing. It is saved as a JSON array and
	/// parsed back by hand.
	/// </summary>
	private HashSet<int> _levelsCompleted = new HashSet<int>();
	/// <summary>
	/// _highestLevel is kept between 1 and 100 by the read and by its setter.
	/// </summary>
	private int _sessionNumber, _levelFails, _highestLevel;
	private bool _unlockLevel;
	/// <summary>
	/// Saved as DateTime.ToBinary text so FromBinary can restore both ticks and Kind.
	/// </summary>
	private DateTime _startTime;
	private LevelVO _currentLevel;
	private ObjectivesVO _objectives;
	private TalismanVO _talismans;
	private LevelInfoVO _levels;
	private AchievementsVO _achievements;
	private StoreVO _storeItems;
	private bool _userHasBoughtSomething;
	
	/// <summary>
	/// Extra talisman uses that are never saved. They are spent before owned stock and added to
	/// every count that is shown.
	/// </summary>
	private int _temporaryTalismans = 0;
	private bool _userUsedFirstTalisman = false;
    /**
     * A singleton class shared by all levels.  It represents persistent
     * game data that is stored between game instances.
     */
    
    private static PlayerProfileModel instance;

    /// <summary>
    /// Private, so the object is only built through Instance. The order matters: the key list, then
    /// deviceId, then the read, then the console commands.
    /// </summary>
    private PlayerProfileModel()
    {


		// Assigned before ReadFromPlayerPrefs so the first EncryptedPlayerPrefs access already has
		// the key list in place.
		EncryptedPlayerPrefs.keys = new string[]
		{
			"KEY_PLACEHOLDER_0", "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4",
			"KEY_PLACEHOLDER_5", "KEY_PLACEHOLDER_6", "KEY_PLACEHOLDER_7", "KEY_PLACEHOLDER_8", "KEY_PLACEHOLDER_9"
		};
        
        // CreateMD5Hash
		deviceId = CreateMD5Hash(SystemInfo.deviceUniqueIdentifier);
        
        // Overlays saved values onto the field initializers. Missing keys keep those defaults, or
        // the explicit fallbacks the read sets.
        ReadFromPlayerPrefs();
        
		// Debug commands
		DebugConsole.RegisterCommand("GetPlayerProfileData", ConsoleGetPlayerProfileData);
		// Each command is bound to this instance's methods, so console calls act on the singleton.
		DebugConsole.RegisterCommand("ClearProfileData", ConsoleClearProfileData);
		DebugConsole.RegisterCommand("ClearAchievements", ConsoleClearAchievements);
		DebugConsole.RegisterCommand("UnlockAllLevels", UnlockAllLevels);
		DebugConsole.RegisterCommand("FreeTalismans", ConsoleFreeTalismans);
		DebugConsole.RegisterCommand("BigSpender", ConsoleGiveMoney);
    }
	
	
	
	
	/// <summary>
	/// Changes memory only. The flag reaches storage on the next SaveToPlayerPrefs.
	/// </summary>
	public void UserHasBoughtSomething()
	{
		_userHasBoughtSomething = true;
	}

	
	public bool HasUserBoughtSomething()
	{
		return _userHasBoughtSomething;
	}

	/// <summary>
	/// Like the purchase flag, this is written only by a later full save.
	/// </summary>
	public void UserUsedFirstTalisman()
	{
		_userUsedFirstTalisman = true;
	}

	
	public bool hasUsedFirstTalisman()
	{
		return _userUsedFirstTalisman;
	}
    /**
     * Saves the current models data to PlayerPrefs.  Should only really be called once since its an expensive operation.  Use
     * SetXXX functions for intermediate modification of preferences.
     */
    public void SaveToPlayerPrefs()
    {
        // Writes every persisted field. Most booleans go out as "True"/"False" strings, but sound,
        // music and tutorial go out as ints 1/0. ReadFromPlayerPrefs decodes each key the same
        // way, so changing one key's type means changing both sides. Character pack, replay
        // counts, temporary talismans and menu state are not written.
        EncryptedPlayerPrefs.SetInt(PREF_MONEY, _money);
        EncryptedPlayerPrefs.SetInt(PREF_HIGHSCORE, _highestScore);
		EncryptedPlayerPrefs.SetInt(PREF_HIGHEST_ROW, _highestRowCompleted);
		EncryptedPlayerPrefs.SetInt(PREF_HIGHEST_TOKEN, _highestTokensRecieved);
		EncryptedPlayerPrefs.SetInt(PREF_HIGHEST_ROOMS_CLEARED, _highestNumberOfRoomsCleared);
		EncryptedPlayerPrefs.SetInt(PREF_HIGHEST_MOVES, _highestNumberOfMoves);
		EncryptedPlayerPrefs.SetInt(PREF_LOWEST_MOVES, _lowestNumberOfMoves);
        // Each inventory is stored as one JSON string under a single key.
        EncryptedPlayerPrefs.SetString(PREF_HOTEL_PACK_INVENTORY, HotelInventoryToJSON());
        EncryptedPlayerPrefs.SetString(PREF_CHARACTER_PACK_INVENTORY, CharacterPackInventorToJSON());
		EncryptedPlayerPrefs.SetString(PREF_TALISMAN_INVENTORY,TalismanInventoryToJSON());
		
		EncryptedPlayerPrefs.SetInt(PREF_SOUND_ENABLED,Convert.ToInt32(_soundEnabled));
		EncryptedPlayerPrefs.SetInt(PREF_MUSIC_ENABLED,Convert.ToInt32(_musicEnabled));
		EncryptedPlayerPrefs.SetInt(PREF_TUTORIALS_ENABLED,Convert.ToInt32(_tutorialEnabled));
		
		EncryptedPlayerPrefs.SetString(PREF_LEVELS_COMPLETED, LevelsCompletedToJSON());
		EncryptedPlayerPrefs.SetInt(PREF_HIGHEST_LEVEL, _highestLevel);
		EncryptedPlayerPrefs.SetInt(PREF_SELECTED_LEVEL, _selectedLevel);		
		EncryptedPlayerPrefs.SetString(PREF_UNLOCK_LEVEL, Convert.ToString(_unlockLevel));		

		EncryptedPlayerPrefs.SetInt(PREF_SELECTED_TALISMAN, _selectedTalisman);
        
        EncryptedPlayerPrefs.SetString(PREF_MONSTER_UNLOCKED, Convert.ToString(_monsterUnlocked));
        EncryptedPlayerPrefs.SetString(PREF_LIGHTNING_UNLOCKED, Convert.ToString(_lightningUnlocked));

        EncryptedPlayerPrefs.SetString(PREF_USER_HAS_BOUGHT_SOMETHING, Convert.ToString(_userHasBoughtSomething));

		EncryptedPlayerPrefs.SetInt(PREF_SESSION_NUMBERS, _sessionNumber);
		EncryptedPlayerPrefs.SetInt(PREF_LEVEL_FAILS, _levelFails);
		// Stored as a string because the value is a 64-bit long.
		EncryptedPlayerPrefs.SetString(PREF_START_TIME, _startTime.ToBinary().ToString());
		EncryptedPlayerPrefs.SetString(PREF_USER_USED_FIRST_TALISMAN, Convert.ToString(_userUsedFirstTalisman));
		EncryptedPlayerPrefs.SetString(PREF_ADS_DISABLED, Convert.ToString(adsDisabled));
	}
	
	
	/// <summary>
	/// Writes only the three option keys, with the same 1/0 encoding. The music, sound and tutorial
	/// setters do not save, so this call is what keeps option changes.
	/// </summary>
	public void SaveGameOptions()
	{
		EncryptedPlayerPrefs.SetInt(PREF_SOUND_ENABLED,Convert.ToInt32(_soundEnabled));
		EncryptedPlayerPrefs.SetInt(PREF_MUSIC_ENABLED,Convert.ToInt32(_musicEnabled));
		EncryptedPlayerPrefs.SetInt(PREF_TUTORIALS_ENABLED,Convert.ToInt32(_tutorialEnabled));		

	}

    /// <summary>
    /// Writes just the money key. The money setter already runs a full save.
    /// </summary>
    public void SaveMoney()
    {
        EncryptedPlayerPrefs.SetInt(PREF_MONEY, _money);
    }
    /**
     * Reads from the player preferences and populates this object with the saved data.
     */
    public void ReadFromPlayerPrefs()
    {
        // Every scalar read is guarded, so a missing key leaves the initializer value; for example
        // _lowestNumberOfMoves stays -1.
        if(EncryptedPlayerPrefs.HasKey(PREF_MONEY))
            _money = EncryptedPlayerPrefs.GetInt(PREF_MONEY);
        if (EncryptedPlayerPrefs.HasKey(PREF_HIGHSCORE))
            _highestScore = EncryptedPlayerPrefs.GetInt(PREF_HIGHSCORE);
		if (EncryptedPlayerPrefs.HasKey(PREF_HIGHEST_ROW))
            _highestRowCompleted = EncryptedPlayerPrefs.GetInt(PREF_HIGHEST_ROW);
		if (EncryptedPlayerPrefs.HasKey(PREF_HIGHEST_TOKEN))
            _highestTokensRecieved = EncryptedPlayerPrefs.GetInt(PREF_HIGHEST_TOKEN);	
		if (EncryptedPlayerPrefs.HasKey(PREF_HIGHEST_ROOMS_CLEARED))
            _highestNumberOfRoomsCleared = EncryptedPlayerPrefs.GetInt(PREF_HIGHEST_ROOMS_CLEARED);	
		if (EncryptedPlayerPrefs.HasKey(PREF_HIGHEST_MOVES))
            _highestNumberOfMoves = EncryptedPlayerPrefs.GetInt(PREF_HIGHEST_MOVES);
		if (EncryptedPlayerPrefs.HasKey(PREF_LOWEST_MOVES))
            _lowestNumberOfMoves = EncryptedPlayerPrefs.GetInt(PREF_LOWEST_MOVES);		
			
        if(EncryptedPlayerPrefs.HasKey(PREF_HOTEL_PACK_INVENTORY))
        {
            JsonReader jsonReader = new JsonReader(EncryptedPlayerPrefs.GetString(PREF_HOTEL_PACK_INVENTORY));
            // Deserializes to the declared array type and replaces any current array.
            _hotelInventory = (HotelInventoryVO[])jsonReader.Deserialize(typeof(HotelInventoryVO[]));
        }
        if(EncryptedPlayerPrefs.HasKey(PREF_CHARACTER_PACK_INVENTORY))
        {
            JsonReader jsonReader = new JsonReader(EncryptedPlayerPrefs.GetString(PREF_CHARACTER_PACK_INVENTORY));
            _characterPackInventory = (CharacterPackInventoryVO[])jsonReader.Deserialize(typeof(CharacterPackInventoryVO[]));
        }
		
		if(EncryptedPlayerPrefs.HasKey(PREF_TALISMAN_INVENTORY))
        {
            JsonReader jsonReader = new JsonReader(EncryptedPlayerPrefs.GetString(PREF_TALISMAN_INVENTORY));
            // Replaces the dictionary built by the field initializer, so the starter entry below
            // exists only when nothing was saved.
            _talismanInventory = (Dictionary<string, TalismanInventoryVO> )jsonReader.Deserialize(typeof(Dictionary<string, TalismanInventoryVO>));
	
        }
		else {
			// A profile with no saved talisman inventory starts with 5 of id 0. This entry reaches
			// storage on the next full save.
			_talismanInventory["0"] = new TalismanInventoryVO();
			_talismanInventory["0"].id = 0;
			_talismanInventory["0"].amountOwned = 5;
		}
		
		
		
        // Only a stored 1 means enabled; any other integer reads as false.
        if(EncryptedPlayerPrefs.HasKey(PREF_SOUND_ENABLED))
            _soundEnabled = EncryptedPlayerPrefs.GetInt(PREF_SOUND_ENABLED) == 1 ? true : false;
        if(EncryptedPlayerPrefs.HasKey(PREF_MUSIC_ENABLED))
            _musicEnabled = EncryptedPlayerPrefs.GetInt(PREF_MUSIC_ENABLED) == 1 ? true : false;
        if(EncryptedPlayerPrefs.HasKey(PREF_TUTORIALS_ENABLED))
            _tutorialEnabled = EncryptedPlayerPrefs.GetInt(PREF_TUTORIALS_ENABLED) == 1 ? true : false;		
		if(EncryptedPlayerPrefs.HasKey(PREF_LEVELS_COMPLETED))
		{
			string levelsCompleted = EncryptedPlayerPrefs.GetString(PREF_LEVELS_COMPLETED);
			// The stored text looks like "[3,7,12]". Any length of 2 or less, such as "[]", is
			// skipped. Substring drops the brackets, leaving "3,7,12", which is split and
			// converted to 3, 7 and 12. Values are added to the existing set, not swapped in.
			if(levelsCompleted.Length>2) {
				levelsCompleted = levelsCompleted.Substring(1,levelsCompleted.Length-2);
				string[] levels = levelsCompleted.Split(',');
			    foreach(string level in levels) {
			      _levelsCompleted.Add(Convert.ToInt32(level));
			    }
			}
			
		}
		if(EncryptedPlayerPrefs.HasKey(PREF_HIGHEST_LEVEL))
		{
			_highestLevel = EncryptedPlayerPrefs.GetInt(PREF_HIGHEST_LEVEL);
			// Only an upper cap is applied here. Without the key, the highest level defaults to 1.
			if ( _highestLevel > 100 )
			{
			    _highestLevel = 100;
			}
		}
		else {
			_highestLevel = 1;
		}
		// Read after _highestLevel so the cap uses the loaded value. With highest 12 and a saved
		// selection of 20, the selection becomes 12.
		if(EncryptedPlayerPrefs.HasKey(PREF_SELECTED_LEVEL))
		{
			_selectedLevel = EncryptedPlayerPrefs.GetInt(PREF_SELECTED_LEVEL);
			if ( _selectedLevel > _highestLevel )
			{
			    _selectedLevel = _highestLevel;
			}	
		}
		else {
			_selectedLevel = 1;
		}
		if(EncryptedPlayerPrefs.HasKey(PREF_UNLOCK_LEVEL))
		{
			// Convert.ToBoolean accepts "True"/"False" in any case and throws FormatException on
			// any other text.
			_unlockLevel = Convert.ToBoolean(EncryptedPlayerPrefs.GetString(PREF_UNLOCK_LEVEL));	
		}
		else {
			_unlockLevel = false;
		}
		if (EncryptedPlayerPrefs.HasKey(PREF_SELECTED_TALISMAN)) {
			_selectedTalisman = EncryptedPlayerPrefs.GetInt(PREF_SELECTED_TALISMAN);	
		} else {
			// A profile with no saved choice starts on the extra-replay talisman.
			_selectedTalisman = (int)SocialMediaConstants.TALISMANS.EXTRA_REPLAY;
		}
		
		
		if(EncryptedPlayerPrefs.HasKey(PREF_MONSTER_UNLOCKED))
		{
			_monsterUnlocked = Convert.ToBoolean(EncryptedPlayerPrefs.GetString(PREF_MONSTER_UNLOCKED));
		}
		
		if(EncryptedPlayerPrefs.HasKey(PREF_LIGHTNING_UNLOCKED))
		{
			_lightningUnlocked = Convert.ToBoolean(EncryptedPlayerPrefs.GetString(PREF_LIGHTNING_UNLOCKED));
		}
		
		if(EncryptedPlayerPrefs.HasKey(PREF_USER_HAS_BOUGHT_SOMETHING))
		{
			_userHasBoughtSomething = Convert.ToBoolean(EncryptedPlayerPrefs.GetString(PREF_USER_HAS_BOUGHT_SOMETHING));
		}

		
		if(EncryptedPlayerPrefs.HasKey(PREF_SESSION_NUMBERS))
		{
			_sessionNumber = EncryptedPlayerPrefs.GetInt(PREF_SESSION_NUMBERS);
		}
		if(EncryptedPlayerPrefs.HasKey(PREF_LEVEL_FAILS))
		{
			_levelFails = EncryptedPlayerPrefs.GetInt(PREF_LEVEL_FAILS);
		}
		if(EncryptedPlayerPrefs.HasKey(PREF_START_TIME))
		{
			// Parses the saved long and restores the DateTime. On first launch the start time
			// becomes now, and it is stored at the next full save.
			_startTime = DateTime.FromBinary(Convert.ToInt64(EncryptedPlayerPrefs.GetString(PREF_START_TIME)));
		}
		else 
		{
			_startTime = DateTime.Now;	
		}
		
		
        if(EncryptedPlayerPrefs.HasKey(PREF_USER_USED_FIRST_TALISMAN))
        {
           _userUsedFirstTalisman = Convert.ToBoolean(EncryptedPlayerPrefs.GetString(PREF_USER_USED_FIRST_TALISMAN));
        }
		
		if (EncryptedPlayerPrefs.HasKey(PREF_ADS_DISABLED))
		{
           adsDisabled = Convert.ToBoolean(EncryptedPlayerPrefs.GetString(PREF_ADS_DISABLED));
       	}
		else
		{
			adsDisabled = false;
		}
		
	}

	/// <summary>
	/// Adds amount as given, with no range check. An existing entry's count grows; otherwise a new
	/// entry is created. An entry that drops to zero here stays in the dictionary. Each call then
	/// runs a full save and broadcasts UPDATE_TALISMAN.
	/// </summary>
	public void AddTalismanToInventory(int id, int amount)
	{
		if(talismanInventory.ContainsKey(id.ToString()))
		{
			talismanInventory[id.ToString()].amountOwned +=amount;
		}
		else 
		{
			TalismanInventoryVO talisman = new TalismanInventoryVO();
			talisman.amountOwned = amount;
			talisman.id = id;
			talismanInventory.Add(id.ToString(),talisman);	
		}
		SaveToPlayerPrefs();
		Messenger.Broadcast("UPDATE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
		
	}
	
	
	/// <summary>
	/// Temporary talismans are spent first, whatever the id, and nothing is saved because they are
	/// not persisted. Example: with 2 temporary and 1 owned, the first two calls use temporaries,
	/// the third removes the entry at 0 and saves, and the fourth logs a warning and returns false.
	/// </summary>
	public bool removeTalismanFromInventory(int id)
	{
		if ( temporaryTalismans != 0)
		{
			temporaryTalismans--;
			Messenger.Broadcast("UPDATE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
			return true;
		}
	
		if(talismanInventory.ContainsKey(id.ToString()))
		{
			talismanInventory[id.ToString()].amountOwned--;
			if(talismanInventory[id.ToString()].amountOwned <=0)
			{
				talismanInventory.Remove(id.ToString());
			}
			SaveToPlayerPrefs();
			Messenger.Broadcast("UPDATE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
			return true;			
		} 
		else 
		{
			Debug.LogWarning("Talisman does not exist in player inventory");	
			return false;
		}
	}
	
	/// <summary>
	/// Returns text for display. Temporaries are added only when the key exists: 3 owned and 2
	/// temporary gives "5", and a missing key gives "0" whatever the temporaries.
	/// </summary>
	public string CountTalismanInventory(string talisman) {
		Dictionary<string, TalismanInventoryVO> inventory = _talismanInventory;
		if( inventory.ContainsKey(talisman)) {
			return (inventory[talisman].amountOwned+_temporaryTalismans).ToString();
		}
		return "0";
	}
	
	/// <summary>
	/// Compares against the enum names. Only the giant monster and lightning types are gated; every
	/// other name counts as unlocked.
	/// </summary>
	public bool IsTalismanUnlocked(string talisman)
	{
		
		if(talisman == Talisman.TYPE.GIANT_MONSTER.ToString())
		{
			return _monsterUnlocked;
		}
		else if (talisman == Talisman.TYPE.LIGHTNING.ToString())
		{
			return _lightningUnlocked;
		}
		
		return true;
	}
	
	/// <summary>
	/// Names other than the two gated types change nothing but still trigger a full save.
	/// </summary>
	public void UnlockTalisman( string talisman)
	{
		if(talisman == Talisman.TYPE.GIANT_MONSTER.ToString())
		{
			_monsterUnlocked = true;
		}
		else if (talisman == Talisman.TYPE.LIGHTNING.ToString())
		{
			_lightningUnlocked = true;
		}
		SaveToPlayerPrefs();
	}
	
	/// <summary>
	/// Adds to the set without saving. Only levels 31, 62 and 100 lead on, and only once
	/// achievements are loaded.
	/// </summary>
	public void RecordLevelCompleted(int level) {
		_levelsCompleted.Add(level);
		if(level==31 ||
		   level==62 ||
		   level==100   ) {
			if(Instance.achievements!=null) {
				
				// FIRST_STEPS is a starting marker. Level 62, for example, replaces it with
				// COMPLETED_LEVELS_2, and that value indexes the achievements array to get the
				// name to broadcast.
				int achievementNumber = (int)SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_FIRST_STEPS;
				if(level==31)
				{
					achievementNumber=(int)(SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_COMPLETED_LEVELS_1);
				}
				else if (level==62)
				{
					achievementNumber=(int)(SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_COMPLETED_LEVELS_2);
				}
				else if  (level==100)
				{
					achievementNumber=(int)(SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_COMPLETED_LEVELS_3);
				}
				
				if(achievementNumber!=(int)SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_FIRST_STEPS)
				{
					Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", Instance.achievements.achievements[achievementNumber].achievementName, MessengerMode.DONT_REQUIRE_LISTENER);
				}
			}
		}
		
	}
	
	
	// Debug console commands
	#region ConsoleCommands
	public object ConsoleGetPlayerProfileData(params string[] args) 
	{
		return "Money: " + _money + 
			   "\nHighest Score: " + _highestScore + 
			   "\nHighest Row Completed: " + _highestRowCompleted + 
			   "\nHighest Tokens Recieve: " + _highestTokensRecieved;
	}
	
	public object ConsoleClearProfileData(params string[]args)
	{
		// Only storage is cleared. In-memory fields keep their values, and any later full save,
		// such as a money change, writes them back.
		EncryptedPlayerPrefs.DeleteAll();
		return "Wiped Profile! Please restart the game.";
	}
	
	public object ConsoleClearAchievements(params string[] args)
	{
		return "Wiped achievements.";
	}
	
	public object ConsoleFreeTalismans(params string[] args)
	{		
		// Goes through AddTalismanToInventory, so this command saves and broadcasts three times.
		AddTalismanToInventory((int)SocialMediaConstants.TALISMANS.EXTRA_REPLAY,20);	
		AddTalismanToInventory((int)SocialMediaConstants.TALISMANS.FEWER_MOVES,20);
		AddTalismanToInventory((int)SocialMediaConstants.TALISMANS.FREE_ROOMS,20);
		return "You get a talisman! You get a talisman! Everyone gets a talisman!";		
	}
	
	public object ConsoleGiveMoney(params string[] args)
	{
		// Uses the money setter, so the change is saved, broadcast and checked for the money
		// achievement.
		Instance.money += 1000000;
		return "You're rolling in it now Uncle Scrooge!";
	}
	
	public object UnlockAllLevels(params string[] args)
	{	
		// Needs levels to be assigned first, and levels are numbered from 1. The highestLevel
		// setter rejects values over 100, so with more entries it ends at 100.
		for(int i=0;i<_levels.levelInfo.Length;i++){
			LevelStatsManager.Instance.InitializeLevel(i+1);
			_levelsCompleted.Add(i+1);
			Instance.highestLevel = i+1;
		}
		LevelStatsManager.Instance.PopulateLevelStats();	
		SaveToPlayerPrefs();
		return "UNLOCKED ALL LEVELS RESTART GAME";
	}
	
	#endregion
	
	//----------------------------------------------------------------
	//-------------------------Getter Setter--------------------------
	//----------------------------------------------------------------
	#region Getters/Setters
	private string CharacterPackInventorToJSON()
    {
        // Used by the full save; the read side turns the same text back into the array type.
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.Write(_characterPackInventory);
        return sb.ToString();
    }
	
	public CharacterPackInventoryVO[] characterPackInventory
    {
        get
        {
            return _characterPackInventory;
        }
        set
        {
            _characterPackInventory = value;
        }
    }
    private string HotelInventoryToJSON()
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.Write(_hotelInventory);
        return sb.ToString();
    }
	
	private string TalismanInventoryToJSON()
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.Write(_talismanInventory);
        return sb.ToString();
    }
	
	/// <summary>
	/// Replacing the dictionary here does not save it; the next full save writes the new one.
	/// </summary>
	public Dictionary<string, TalismanInventoryVO> talismanInventory
    {
        get
        {
            return _talismanInventory;
        }
        set
        {
            _talismanInventory = value;
        }
    }
	

    /// <summary>
    /// Must produce bracketed, comma-separated integers, because ReadFromPlayerPrefs parses that
    /// layout by hand instead of through JsonReader.
    /// </summary>
    private string LevelsCompletedToJSON()
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.Write(_levelsCompleted);
        return sb.ToString();
    }

	public bool tutorialEnabled
	{
		get
		{
			return _tutorialEnabled;
		}
		set
		{
			_tutorialEnabled = value;
		}
	}
	
    public int highestScore
    {
        get
        {
            return _highestScore;
        }
        set
        {
            // Only ever raises the record. Lower values are dropped without notice, and nothing is
            // saved.
            if (value > _highestScore)
                _highestScore = value;
        }
    }


	public int highestRowCompleted
    {
        get
        {
            return _highestRowCompleted;
        }
        set
        {
            if (value > _highestRowCompleted)
                _highestRowCompleted = value;
        }
    }

	public int highestTokensRecieved
	{
		get
		{
			return _highestTokensRecieved;
		}
		set
		{
			if (value > _highestTokensRecieved)
				_highestTokensRecieved = value;
		}
	}
	
	public HotelInventoryVO[] hotelInventory
    {
        get
        {
            return _hotelInventory;
        }
        set
        {
            _hotelInventory = value;
        }
    }
    
    
    /// <summary>
    /// Every assignment runs a full save and broadcasts UPDATE_MONEY. While achievements is set,
    /// any resulting balance at or above the limit broadcasts the achievement again, not only the
    /// first time the limit is crossed.
    /// </summary>
    public int money
    {
        get
        {
            return _money;
        }
        set
        {
            _money = value;
            SaveToPlayerPrefs();
			Messenger.Broadcast("UPDATE_MONEY", MessengerMode.DONT_REQUIRE_LISTENER);
			if(achievements!=null) {
				if(money >= SocialMediaConstants.ACHIEVEMENT_ROLLING_IN_THE_DOUGH_LIMIT)
				{
			        Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED",achievements.achievements[(int)SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_ROLLING_IN_THE_DOUGH].achievementName, MessengerMode.DONT_REQUIRE_LISTENER);		
				
				} 
			}
		}
    }

	/// <summary>
	/// Broadcasts MUSIC_STATE_CHANGE but does not save; SaveGameOptions persists the change.
	/// </summary>
	public bool musicEnabled
	{
		get
		{
			return _musicEnabled;	
		}
		set
		{
			_musicEnabled = value;
            Messenger.Broadcast("MUSIC_STATE_CHANGE", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	/// <summary>
	/// Broadcasts SOUND_STATE_CHANGE without saving, like musicEnabled.
	/// </summary>
	public bool soundEnabled
	{
		get 
		{
			return _soundEnabled;	
		}
		set
		{
			_soundEnabled = value;
			Messenger.Broadcast("SOUND_STATE_CHANGE", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	public int highestNumberOfMoves
	{
		get
		{
			return _highestNumberOfMoves;
		}
		set
		{
			if(value > _highestNumberOfMoves) {
				_highestNumberOfMoves = value;
			}
		}
	}
	
	public int highestNumberOfRoomsCleared
	{
		get
		{
			return _highestNumberOfRoomsCleared;
		}
		set 
		{
			if(value > _highestNumberOfRoomsCleared){
				_highestNumberOfRoomsCleared=value;
			}
		}
	}


	/// <summary>
	/// -1 means no record yet, so the first value is always taken. Starting from -1, 40 is kept, 55
	/// is ignored and 32 replaces 40.
	/// </summary>
	public int lowestNumberOfMoves
	{

		get
		{
			return _lowestNumberOfMoves;
		}
		set
		{
			if(_lowestNumberOfMoves==-1 || value < _lowestNumberOfMoves){
				_lowestNumberOfMoves=value;
			}	
		}
	}

	/// <summary>
	/// No range check here; only the load caps the selection at the highest level.
	/// </summary>
	public int selectedLevel
	{
		get
		{
			return _selectedLevel;		
		}
		set
		{
			_selectedLevel = value;	
		}
	}
	
	/// <summary>
	/// Each write broadcasts UPDATE_TALISMAN, including the decrement in
	/// removeTalismanFromInventory.
	/// </summary>
	public int temporaryTalismans {
		get {
			return _temporaryTalismans;
		}
		
		set {
			_temporaryTalismans = value;
			//tell everyone that inventory changed!
			Messenger.Broadcast("UPDATE_TALISMAN", MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
	}
	
	#endregion
	
	//-------------------------------------------------------------
	//-------MD5 STUFF TO DEAL WITH UDID DEPRECIATION--------------
	//-------------------------------------------------------------
	private string CreateMD5Hash(string input)
		{
			// Use input string to calculate MD5 hash
			MD5 md5 = System.Security.Cryptography.MD5.Create();
			// ASCII encoding turns any non-ASCII character into '?' before hashing.
			byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
			byte[] hashBytes = md5.ComputeHash(inputBytes);
			
			// Convert the byte array to hexadecimal string
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hashBytes.Length; i++)
			{
				// "x2" writes two lowercase hex digits per byte, so the 16-byte MD5 becomes 32
				// characters.
				sb.Append(hashBytes[i].ToString("x2"));
			}
			return sb.ToString();
		}
	
	//-------------------------------------------------------------
	//-------Just In Case of new user, new playerProfile-----------
	//-------------------------------------------------------------
	public static PlayerProfileModel Instance
	{
		get
		{
			// Lazy creation with no locking. The field is assigned before AddSessions runs, so any
			// reentry to Instance returns this same object.
			if (instance == null) {
				instance = new PlayerProfileModel ();
							
				// bundle manager adds new session to session # 
				BundleManager.Instance.AddSessions();
			}
			return instance;
		}
	}


	//-------------------------------------------------------------
	//-----------Main Menu States for Deep Linking # 1 :-----------
	//-------------------------------------------------------------
	public _MainMenuBehaviour.STATE currentMainMenuState {
		
		get {
			return _currentMainMenuState;
		}
		// Kept in memory only and not saved.
		set {
			_currentMainMenuState = value;
		}
		
	}

    /** 
     * tells the game which character to use LEGACY CODE
     */
    public int selectedCharacterPack
    {
        get
        {
            return _selectedCharacterPack;
        }
        // Starts at 3 and is never saved or loaded here.
        set
        {
            _selectedCharacterPack = value;
        }
    }

    /**
     * Returns the selected talisman. LEGACY CODE
     */
    public int selectedTalisman
    {
        get
        {
            return _selectedTalisman;
        }
        // Persisted by the full save and restored on load.
        set
        {
            _selectedTalisman = value;
        }
    }
	

	
    //----------------------------------------------------------------
    //-------------------------LEVEL DATA-----------------------------
    //----------------------------------------------------------------
	public int sessionNumber{
		get{
			return _sessionNumber;
		}
		// Persisted by the full save and restored on load; nothing in this class increments it.
		set{
			_sessionNumber = value;
		}
	}
	public int levelFails{
		get{
			return _levelFails;
		}
		set{
			_levelFails = value;
		}
	}
	public DateTime startTime{
		get{
			return _startTime;
		}
		set{
			_startTime = value;
		}
	}
	// Current level 1-100
	
	public int highestLevel{
		// Values above 100 are ignored, not clamped, and the value only ever rises. From 10: 12
		// sets 12, 8 is ignored, and 150 is ignored, leaving 12.
		get {
			return _highestLevel;
		}
		set {
			if (value > _highestLevel && value < 101){
				_highestLevel = value;
				if ( value > 100 )
				    _highestLevel = 100;
				
			}
		}
	}
	
	/// <summary>
	/// Saved as a "True"/"False" string and false when the key is absent.
	/// </summary>
	public bool unlockLevel{
		get{return _unlockLevel;}
		set{_unlockLevel=value;}
	}

	public LevelVO currentLevel{
		get{return _currentLevel;}
		set{ _currentLevel=value;}
	}
	public ObjectivesVO objectives{
		get{return _objectives;}
		set{_objectives=value;}
	}
	public TalismanVO talismans{
		get{return _talismans;}
		set{_talismans=value;}
	}
	/// <summary>
	/// Must be assigned before the UnlockAllLevels console command runs.
	/// </summary>
	public LevelInfoVO levels{
		get{return _levels;}
		set{_levels=value;}
	}
    //----------------------------------------------------------------
    //-------------------------ACHIEVEMENTS---------------------------
    //----------------------------------------------------------------
	public List<LevelStatsVO> levelStats{
		get {return _levelStats;}
		set {_levelStats=value;}
	}
	public AchievementsVO achievements{
		get {return _achievements;}
		// Null until assigned. While null, the money setter and RecordLevelCompleted skip their
		// achievement broadcasts.
		set {
			_achievements=value;
		}
	}
    //----------------------------------------------------------------
    //------------------------PLAYERRULES-----------------------------
    //----------------------------------------------------------------
    public bool monsterUnlocked
    {
        get
        {
            return _monsterUnlocked;
        }
        set
        {
            // Unlike UnlockTalisman, this setter does not save.
            _monsterUnlocked = value;
        }
    }

    public bool lightningUnlocked
    {
        get
        {
            return _lightningUnlocked;
        }
        set
        {
            _lightningUnlocked = value;
        }
    }
    //----------------------------------------------------------------
    //-------------------------STORE OPTIONS--------------------------
    //----------------------------------------------------------------
	public StoreVO storeItems{
		// Kept in memory only.
		get {return _storeItems;}
		set {_storeItems=value;}
	}
	
	//Keep track of all levels played/replays
	public Dictionary<string, int> numOfReplays
	{
		// There is no setter, but callers can still change the returned dictionary's entries.
		get { return _numOfReplays; }
	}
}
