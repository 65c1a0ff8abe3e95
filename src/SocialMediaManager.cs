/*
 * Lazily created singleton that syncs granted achievements and the highest level reached to
 * Facebook and Play Games services. The private constructor subscribes to Messenger events, so its
 * handlers exist only once Instance has been read, and it never unsubscribes. Each achievement is
 * recorded in EncryptedPlayerPrefs under its own name. SendAchievements uses that record to skip
 * ones already granted, and CheckInSync uses it to resend granted ones after a service
 * initializes. Under-age players skip the Play Games calls on most paths and get HIDE_FACEBOOK
 * instead of a login.
 */
using UnityEngine;

public class SocialMediaManager{
	
	private bool _isLoggedInFB = false;
	private bool _isLoggedInGC = false;
	private int highScore = 0; 
	public bool isUnderAge = false;
	
	static SocialMediaManager instance = null;
	private object achievementLock = new object(); // to make sure achievmenets dont get shown twice
	
	private SocialMediaManager(){
		Messenger.AddListener("FACEBOOK_INITIALIZED", FacebookIsInit);
		Messenger.AddListener("GAMECENTER_INIT", GameCenterIsInit); // This is what we raise when we initlaize the game center 
		Messenger.AddListener("GPGS_INITIALIZED", GameCenterIsInit); // This is what we raise when we initlaize the game center
		Messenger.AddListener("HIGHSOCRE",SendScore );
		Messenger<int,int>.AddListener("SHARE_SCORE",ShareScoreToWall );
		Messenger<string>.AddListener("ACHIEVEMENT_RECIEVED",SendAchievements);
		// Sync at creation runs only for players not under age, going by the static flag on
		// PlayerProfileModel.
		if(!PlayerProfileModel.isUnderAge)
			CheckInSync();
	}
	
	public static SocialMediaManager Instance {
		get {
			if (instance == null) {
				instance = new SocialMediaManager();
			}
			return instance;
		}
	}
	
	private void FacebookIsInit(){
		// Facebook achievements are resent only when the controller asks for a sync, and the login
		// flag is set either way.
		if(FacebookController.Instance.NeedsAchSync)
			CheckInSync(true);
		_isLoggedInFB = true;
	}
	
	private void GameCenterIsInit(){
		Debug.Log("--------------------GAME CENTER IS INIT CHECKING ACHIEVEMENTS");
		 CheckInSync();
	}
	
	public bool IsLoggedInFB{
		get{
			return this._isLoggedInFB;
		}
		set{
			this._isLoggedInFB = value;
		}
	}
	
	public bool IsLoggedInGC{
		get{
			return this._isLoggedInGC;
		}
		set{
			this._isLoggedInGC = value;
		}
	}
	
	/// <summary>
	/// Resends each achievement name that has a stored key, then posts highestLevel as the score.
	/// Facebook is included only when checkFB is true.
	/// </summary>
	private void CheckInSync(bool checkFB = false){
		//check achievments
			for (int i =0; i < PlayerProfileModel.Instance.achievements.achievements.Count; i++){
				lock(achievementLock){
					if (EncryptedPlayerPrefs.HasKey(PlayerProfileModel.Instance.achievements.achievements[i].achievementName)){
						if (checkFB)
							FacebookController.Instance.GetAchievement(PlayerProfileModel.Instance.achievements.achievements[i].achievementName);
						
						PlayGamesServicesManager.Instance.GetAchievement(PlayerProfileModel.Instance.achievements.achievements[i].achievementName);
					}	
				}
			}
		
		// Unlike SendScore, this score is not capped at 100.
		int score = PlayerProfileModel.Instance.highestLevel;
		if(checkFB)
			FacebookController.Instance.PostScore(score);
		PlayGamesServicesManager.Instance.PostScore(score);	
	}
	
	/// <summary>
	/// Sums the score of every level stats entry; 0 when there are none.
	/// </summary>
	public int getTotalScore(){
		int total = 0;
		foreach(LevelStatsVO level in PlayerProfileModel.Instance.levelStats)
		{
			total += level.score;
		}
		return total;
	}

	public void SendAchievements(string ach){
		// The key check under the lock sends each achievement name at most once per device. The
		// key is written only after both services are called.
		lock(achievementLock){
			if(EncryptedPlayerPrefs.HasKey(ach))
				return;
			
			SoundEffectManager.Instance.playSoundByName("achievement_get");
			FacebookController.Instance.GetAchievement(ach);
			if(!PlayerProfileModel.isUnderAge)
				PlayGamesServicesManager.Instance.GetAchievement(ach);
			
			EncryptedPlayerPrefs.SetString(ach,ach);
		}
	}
	
	public void SendScore(){
		int score = PlayerProfileModel.Instance.highestLevel;
		// Capped at 100. Example: highestLevel 120 posts 100.
		if (score > 100) { score = 100; }
		FacebookController.Instance.PostScore(score);
		if(!PlayerProfileModel.isUnderAge)
			PlayGamesServicesManager.Instance.PostScore(score);	
		}
	
	public void ShareScoreToWall(int score, int level){
		FacebookController.Instance.ShareLevelScore(score,level);
	}
	
	public void LoginToFacebook(){
		highScore = getTotalScore();
		if(!PlayerProfileModel.isUnderAge){
			Debug.Log("----------------------  INIT FACEBOOK");
			FacebookController.Instance.init();
		}else{
			Messenger.Broadcast("HIDE_FACEBOOK" );
		}
	}
	
	public void LoginToGameCenter(){
		highScore = getTotalScore();
		if(!PlayerProfileModel.isUnderAge){
			// Play Games is initialized only when not already logged in.
			if(!PlayGamesServicesManager.Instance.loggedIn){
				Debug.Log("----------------------  INIT GAMECENTER");
				PlayGamesServicesManager.Instance.Init();
			}
		}else{
			Messenger.Broadcast("HIDE_FACEBOOK");
		}
	}
	
	public void ShowGameCenter(){
		Debug.Log("IS LOG IN TO GAME CENTER: " + PlayGamesServicesManager.Instance.loggedIn);
		// When logged in the dialog is requested by event; otherwise the service's full interface
		// is shown.
		if(PlayGamesServicesManager.Instance.loggedIn){
			Messenger.Broadcast("SHOW_GPGS_DIALOG" );
		}else{
			PlayGamesServicesManager.Instance.ShowGameCenterFull();
		}
	}
}
