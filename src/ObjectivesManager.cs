/*
 * Decides the result of a level from messenger events, according to the current objective type.
 * Assigning currentType immediately broadcasts the setup message for that type, so the level data
 * in PlayerProfileModel must already be current. Time-out and out-of-turns events end the level as
 * failed only for their own type. Clearing all rows checks the target score where needed, ranks
 * the score, may announce an achievement, records completion when objectives are met and always
 * broadcasts GAME_OVER.
 */
using UnityEngine;

public class ObjectivesManager {

	public enum TYPES{NORMAL, TIMED, TURN_LIMIT, TARGET_SCORE, ONE_GHOST};

	TYPES _currentType;
	bool _objectivesMet;

	static ObjectivesManager instance;
	public static ObjectivesManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ObjectivesManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Each construction registers the three listeners again; the lazy Instance creates only one,
	/// but this constructor is public.
	/// </summary>
	public ObjectivesManager(){
		//add listener
		Messenger.AddListener("TIME_OUT", OnTimeOut);
		Messenger.AddListener("OUT_OF_TURNS", OnOutOfTurns);
		Messenger.AddListener("ALL_ROWS_CLEAR", OnAllRowsClear);
	}

	public bool IsLevelComplete(){
		return false;
	}


	/// <summary>
	/// Ignored unless the level is timed, so a timer event never ends other level types.
	/// </summary>
	void OnTimeOut(){
		if(_currentType != TYPES.TIMED){
			return;
		}else{
			_objectivesMet = false;
		}
		Messenger.Broadcast("GAME_OVER");
	}

	void OnOutOfTurns(){
		if(_currentType != TYPES.TURN_LIMIT){
			return;
		}else{
			_objectivesMet = false;
		}
		Messenger.Broadcast("GAME_OVER");
	}

	void OnAllRowsClear(){
		//only need to check score if we're in target score
		if(_currentType == TYPES.TARGET_SCORE){
			if(GameModel.Instance.levelScore >= PlayerProfileModel.Instance.currentLevel.targetScore){
				_objectivesMet = true;
			}else{
				_objectivesMet = false;
			}
		}else{
			//any other level type cleared outside time or turns left so we're g2g
			_objectivesMet = true;
		}
		//get rank
		
		if(GameModel.Instance.levelScore >= PlayerProfileModel.Instance.currentLevel.rank3Score){
			// Ranks fall through from the highest threshold down: with rank1Score 1000, rank2Score
			// 2000 and rank3Score 3000, a score of 2500 gives rank 2 and a score below 1000 gives
			// 0.
			GameModel.Instance.currentLevelRank = 3;
		}else if(GameModel.Instance.levelScore >= PlayerProfileModel.Instance.currentLevel.rank2Score){
			GameModel.Instance.currentLevelRank = 2;
		}else if(GameModel.Instance.levelScore >= PlayerProfileModel.Instance.currentLevel.rank1Score){
			GameModel.Instance.currentLevelRank = 1;
		}else{
			GameModel.Instance.currentLevelRank = 0;
		}
		
		//achievements
		if(GameModel.Instance.currentLevelRank == 3){
			// Starts as ACHIEVEMENT_FIRST_STEPS and stays so for NORMAL and TARGET_SCORE levels;
			// the broadcast below happens only when the chosen value's integer is nonzero, and
			// that integer indexes the profile's achievement list.
			SocialMediaConstants.ACHIEVEMENTS achievementEnum = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_FIRST_STEPS; 
			switch(_currentType){
				case TYPES.TURN_LIMIT:
				achievementEnum = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_PUZZLE_PRODIGY; 
				break;
			
				case TYPES.TIMED:
				achievementEnum = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_BEAT_THE_CLOCK; 
				break;
			
				case TYPES.ONE_GHOST:
				achievementEnum = SocialMediaConstants.ACHIEVEMENTS.ACHIEVEMENT_MONSTER_MASTER; 
				break;
				
				default:
					break;
			}
			
			if((int)achievementEnum != 0){
				Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", PlayerProfileModel.Instance.achievements.achievements[(int)achievementEnum].achievementName, MessengerMode.DONT_REQUIRE_LISTENER);
			}
		}
		
		//record level completed
		if(_objectivesMet) PlayerProfileModel.Instance.RecordLevelCompleted(PlayerProfileModel.Instance.currentLevel.levelNumber);
		// GAME_OVER is sent whether or not the objectives were met; the outcome is carried only by
		// objectivesMet.
		Messenger.Broadcast("GAME_OVER");
	}

	void OnSetObjectiveType(){
		switch(_currentType){
			case TYPES.NORMAL:
				//nothing
			break;
			
			case TYPES.ONE_GHOST:
				//nothing
			break;
				
			case TYPES.TIMED:
				// Timer length and limits come from the current level, read at the moment
				// currentType is assigned.
				Messenger<int>.Broadcast("START_TIMER", PlayerProfileModel.Instance.currentLevel.timeLimit, MessengerMode.DONT_REQUIRE_LISTENER);
			break;
			
			case TYPES.TURN_LIMIT:
				Messenger<int>.Broadcast("DISPLAY_TURN_COUNTER", PlayerProfileModel.Instance.currentLevel.turnLimit, MessengerMode.DONT_REQUIRE_LISTENER);
			break;
			
			case TYPES.TARGET_SCORE:
				Messenger<int>.Broadcast("DISPLAY_TARGET_SCORE", PlayerProfileModel.Instance.currentLevel.targetScore, MessengerMode.DONT_REQUIRE_LISTENER);
			break;
		}
	}

	public TYPES currentType{
		get{
			return _currentType;
		}
		set{
			_currentType = value;
			OnSetObjectiveType();
		}
	}

	public bool objectivesMet{
		get{
			return _objectivesMet;
		}	
		set{
			_objectivesMet = value;
		}
	}
	
	public bool turnLimitFailed(){
		return true;
	}
}
