using System;
using Rotorz.Tile;

/// <summary>
/// This class determines what guests come into the game and their frequency
/// Contains enumerations of possible guest types
/// </summary>
public class VisitorManager
{
	public enum GENERATE_TYPE {
		RANDOM,
		RANDOM_VISITOR,
		RANDOM_GHOST,
		RANDOM_INVESTIGATOR
	}

	public const string GUEST = "GUEST";
	public const string GHOST = "GHOST";
	public const string INVESTIGATOR = "INVESTIGATOR";
	public const string SPECIAL = "SPECIAL";
	public const string NONE = "NONE";
	
	public enum EFFECT_DIRECTIONS{
		UP_LEFT,
		UP,
		UP_RIGHT,
		LEFT,
		MIDDLE,
		RIGHT,
		DOWN_LEFT,
		DOWN,
		DOWN_RIGHT
	}
	
	private int queueIndex = 0;
	private float guestFrequency = 0.35f;
	private float ghostFrequency = 0.45f;
	private float investigatorFrequency = 0.20f;
	private string lastVisitorType = "none";
	private int lastTypeCount = 0;
	private DifficultyCurve _difficultyCurves;
	/// <summary>
	/// checkGuestToken compares a draw in [0,1] to this, so no token guest comes until enough
	/// UPDATE_SCORE steps make it positive. From -0.8, nine steps of 0.09 give 0.01. After a token
	/// guest it falls to -0.25, and three steps give 0.02.
	/// </summary>
	private float tokenGuestProbability = -0.8f; //starts off high, drops after token guest
	private float baseTokenGuestProbability = -0.25f; //probability that follows after token guest drop
	private float tokenGuestProbabilityIncrement = 0.09f; //I'm increasing tokenGuestProbability every time there's a point earned.
	private int[] richGuestIndicies = {1,2};
	private int lastTypeThreshold = 3;
	
	public VisitorManager()
	{
		Messenger.AddListener("UPDATE_SCORE", updateTokenGuestFrequency);
	}
	
	//call when we need a specific visitor type, hardcode the probability of each type with these:
	public int generateVisitor(int genType){
		int type = 0;
		
		// A level queue overrides the random draw and repeats from its start after the last entry.
		if(PlayerProfileModel.Instance.currentLevel.queueOrder != null){
			type = PlayerProfileModel.Instance.currentLevel.queueOrder[queueIndex];
			queueIndex += 1;
			if(queueIndex >= PlayerProfileModel.Instance.currentLevel.queueOrder.Length)
			{
				queueIndex = 0;
			}
			return type;
		}
		
		updateInvestigatorFrequency(); //must be updated before request
		
		float f = UnityEngine.Random.Range(0.0f, 1.0f);
		// Ghost is rolled first, and investigators get a second, independent roll. With ghost 0.45
		// and investigator 0.2, about 0.55 * 0.2 = 0.11 of draws are investigators, outside the
		// streak limits.
		if(f <= PlayerProfileModel.Instance.currentLevel.ghostFrequency)
		{
			// A run of one type is capped at four: counts 0 to 3 pass and the fifth falls through.
			if(lastVisitorType != VisitorManager.GHOST || (lastVisitorType == VisitorManager.GHOST && lastTypeCount < lastTypeThreshold))
			{
				if(lastVisitorType == VisitorManager.GHOST)
				{
					lastTypeCount += 1;
				}
				else
				{
					lastTypeCount = 0;
				}
				lastVisitorType = VisitorManager.GHOST;
				type = generateVisitorIdByType(VisitorManager.GHOST);
				return type;
			}
		}
		f = UnityEngine.Random.Range(0.0f, 1.0f);
		if(f < investigatorFrequency)
		{
			if(lastVisitorType != VisitorManager.INVESTIGATOR || (lastVisitorType == VisitorManager.INVESTIGATOR && lastTypeCount < lastTypeThreshold))
			{
				if(lastVisitorType == VisitorManager.INVESTIGATOR)
				{
					lastTypeCount += 1;
				}
				else
				{
					lastTypeCount = 0;
				}
				lastVisitorType = VisitorManager.INVESTIGATOR;
				type = generateVisitorIdByType(VisitorManager.INVESTIGATOR);
				return type;
			}
		}

		if(lastVisitorType != VisitorManager.GUEST || (lastVisitorType == VisitorManager.GUEST && lastTypeCount < lastTypeThreshold))
		{
			if(lastVisitorType == VisitorManager.GUEST)
			{
				lastTypeCount += 1;
			}
			else
			{
				lastTypeCount = 0;
			}
			lastVisitorType = VisitorManager.GUEST;
			if(checkGuestToken()){
				// Integer Random.Range excludes its upper bound, so either entry can be picked.
				type = richGuestIndicies[UnityEngine.Random.Range(0, richGuestIndicies.Length)];
				tokenGuestProbability = baseTokenGuestProbability;
			}else{ 
				type = generateVisitorIdByType(VisitorManager.GUEST);
			}
		}
		else
		{
			// After four guests in a row a ghost is forced and starts a ghost streak.
			type = generateVisitorIdByType(VisitorManager.GHOST);
			lastTypeCount = 0;
			lastVisitorType = VisitorManager.GHOST;
		}
		return type;
	}
	
	private void updateInvestigatorFrequency(){
		investigatorFrequency = _difficultyCurves.GetInvestigatorFrequency(GameModel.Instance.numMoves);
		if(GameModel.Instance.infamy > 0){
			// Example: infamy 15 adds 0.15.
			investigatorFrequency += (GameModel.Instance.infamy/100f);
		}
	}
	
	private void updateTokenGuestFrequency(){
		if(tokenGuestProbability < 1.0f){
			tokenGuestProbability += tokenGuestProbabilityIncrement;
		}
	}
	
	private bool checkGuestToken () {
		bool tokenGuestFlag = false;
		float f = UnityEngine.Random.Range(0.0f, 1.0f);
		if(f < tokenGuestProbability){
			tokenGuestFlag = true;
		}
		return tokenGuestFlag;
	}
	
	private int generateVisitorIdByType(string visitorType){
		Visitor[] possibleVisitors = MappingModel.Instance.visitorsVO.getAllVisitorsOfType(visitorType);
		float f = UnityEngine.Random.Range(0.0f, 1.0f);
		int vIndex = -1;
		float floor = 0;
		// Cumulative walk over baseProbability. Example: with 0.5, 0.3, 0.2 and f = 0.6 it picks
		// the second, and with f = 0 the first. A sum below the draw runs past the array end.
		while(vIndex < 0 || floor < f){
			vIndex += 1;
			floor += possibleVisitors[vIndex].baseProbability;
		}
		return possibleVisitors[vIndex].id;
	}
	#region Getter/Setters
	public DifficultyCurve difficultyCurves{get{return _difficultyCurves;}set{_difficultyCurves = value;}}
	#endregion
}
