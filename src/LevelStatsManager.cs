/*
 * Keeps each level's score, stars, time and turns as a JSON string in EncryptedPlayerPrefs under
 * "Level" plus the level number. It mirrors them in PlayerProfileModel.levelStats, where level n
 * sits at index n-1. InitializeLevel stores zeroed stats, appends them and sets highestLevel,
 * while PopulateLevelStats reloads levels 1 through highestLevel.
 */
using JsonFx.Json;
public class LevelStatsManager
{
	
	private static LevelStatsManager instance;
	
	public LevelStatsManager()	
	{
		
	}
	
	public static LevelStatsManager Instance
	{
		get
		{
			if(instance == null) 
			{
				instance = new LevelStatsManager();
			}
		
			return instance;
		}
	}
	
	private JsonReader reader;
	
	public void InitializeLevel(int levelNumber) {
		EncryptedPlayerPrefs.SetString("Level"+levelNumber, "{\"score\": " + 0 + ",\"stars\": " + 0 + ",\"time\": " + 0+ ",\"turns\": " + 0 +"}");
		// For levelNumber 3, the key Level3 holds all four fields as 0, and that same string is
		// parsed into the appended entry.
		reader = new JsonReader(EncryptedPlayerPrefs.GetString("Level"+levelNumber)); 		
		
		PlayerProfileModel.Instance.levelStats.Add(reader.Deserialize(typeof(LevelStatsVO)) as LevelStatsVO);
		PlayerProfileModel.Instance.highestLevel = levelNumber;
		PlayerProfileModel.Instance.SaveToPlayerPrefs();
	}
	
	public void PopulateLevelStats(){ 
		// Entries are appended without clearing, so indices match level numbers only when the list
		// starts empty.
		for (int i = 1; i <= PlayerProfileModel.Instance.highestLevel; i++) {
			reader = new JsonReader(EncryptedPlayerPrefs.GetString("Level"+i)); 
			PlayerProfileModel.Instance.levelStats.Add(reader.Deserialize(typeof(LevelStatsVO)) as LevelStatsVO);
        }
	}
	
	public void ChangeStat(int levelNumber){
		// Entry levelNumber-1 must already exist in levelStats.
		EncryptedPlayerPrefs.SetString("Level"+levelNumber, "{\"score\": " + PlayerProfileModel.Instance.levelStats[levelNumber-1].score + ",\"stars\": " + PlayerProfileModel.Instance.levelStats[levelNumber-1].stars + ",\"time\": " + PlayerProfileModel.Instance.levelStats[levelNumber-1].time+ ",\"turns\": " + PlayerProfileModel.Instance.levelStats[levelNumber-1].turns +"}");	
	}
}
