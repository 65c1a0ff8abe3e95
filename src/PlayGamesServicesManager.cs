/*
 * Wraps Google Play Games services for sign-in, leaderboard score posting and achievement
 * unlocking. The private constructor subscribes to the plugin's events once, when Instance first
 * creates the manager. Sign-in success, whether from the authentication event or found already in
 * Init, broadcasts GPGS_INITIALIZED, sets SessionModel.gpgsLoginDisabled and marks the manager
 * logged in; failure broadcasts GPGS_INIT_FAILED.
 */
using UnityEngine;

public class PlayGamesServicesManager {
	private const string LEADER_BOARD_ID = "YOUR_LEADERBOARD_ID";
	
	static PlayGamesServicesManager instance;
	bool _achievementsRequested = false;
	private bool _isLoggedIn = false;
	
	private PlayGamesServicesManager()
	{
		GPGManager.authenticationSucceededEvent += authenticateSucceeded;
		GPGManager.authenticationFailedEvent += authenticateFailed;
		GPGManager.submitScoreFailedEvent += submitScoreFailed;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSuccess;
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailed;
	}
	
	public static PlayGamesServicesManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new PlayGamesServicesManager();
			}
			return instance;
		}
	}
	
	private void authenticateSucceeded( string result )
    {
		Messenger.Broadcast("GPGS_INITIALIZED", MessengerMode.DONT_REQUIRE_LISTENER);
		SessionModel.Instance.gpgsLoginDisabled = true;
		_isLoggedIn = true;
    }
    
    private void authenticateFailed( string err )
    {
        Messenger.Broadcast("GPGS_INIT_FAILED", MessengerMode.DONT_REQUIRE_LISTENER);
		_isLoggedIn = false;
    }
	
	private void submitScoreFailed( string res1, string res2 )
    {
    }
    
    
    private void unlockAchievementSuccess( string res, bool res2 )
    {
    }
    
    
    private void unlockAchievementFailed( string res, string res2 )
    {
    }
	
	
	/// <summary>
	/// Maps a game achievement name to the service's name by position: achievements and
	/// gpgsAjagAchievements are read as parallel lists, so entry i of one pairs with entry i of the
	/// other. Returns string.Empty when no name matches.
	/// </summary>
	private string matchGPWithConstant(string ach){
		string matchedAchievement = string.Empty;
		AchievementsVO achievementsVO = PlayerProfileModel.Instance.achievements;
		for(int i = 0; i < achievementsVO.achievements.Count; i++){
			if(achievementsVO.achievements[i].achievementName == ach){
				matchedAchievement = achievementsVO.gpgsAjagAchievements[i].achievementName;
				break;
			}
		}
		
		return matchedAchievement;
	}
	
	
	
	//EXTERNAL METHODS

	public void PostScore(int highscore){
		PlayGameServices.submitScore(LEADER_BOARD_ID, highscore );


	}
	
	public void LogOut(){
		PlayGameServices.signOut();
	}
	
	public bool loggedIn{
		get{
			return _isLoggedIn;	
		}
		set{
			_isLoggedIn = value;
		}
	}
	
	public bool achievementsRequested {
		get {
			return _achievementsRequested;
		}
		set {
			_achievementsRequested = value;
		}
	}
	
	/// <summary>
	/// Only starts authentication; it opens no leaderboard or achievement screen.
	/// </summary>
	public void ShowGameCenterFull()
	{
		PlayGameServices.authenticate();
	}
	
	public void Show(bool showLeaderboard = false){
		if(showLeaderboard){
			PlayGameServices.showLeaderboard(LEADER_BOARD_ID, GPGLeaderboardTimeScope.AllTime);
		}else{
			PlayGameServices.showAchievements();
		}
	}

	/// <summary>
	/// Takes the game's own achievement name, not the service's identifier; the translation happens
	/// before unlocking.
	/// </summary>
	public void GetAchievement(string achievement){
		//find matching achievement to show - match GP achievement to constant string
		string match = matchGPWithConstant(achievement);

		PlayGameServices.unlockAchievement(match, true);
	}
	
	/// <summary>
	/// Enables the plugin's debug log and toast settings, then treats an existing session as a
	/// completed sign-in without calling authenticate.
	/// </summary>
	public void Init(){

		PlayGameServices.enableDebugLog(true);
		PlayGameServices.setWelcomeBackToastSettings(default(GPGToastPlacement), 50 );

		if(PlayGameServices.isSignedIn())
		{
			Messenger.Broadcast("GPGS_INITIALIZED", MessengerMode.DONT_REQUIRE_LISTENER);
			SessionModel.Instance.gpgsLoginDisabled = true;
			_isLoggedIn = true;
		}
	}
	
	public void Authenticate(){
		PlayGameServices.authenticate();
	}
}
