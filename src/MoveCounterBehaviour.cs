/*
 * Counts down a turn limit on a label. DISPLAY_TURN_COUNTER stores the limit in GameModel and
 * subscribes to VISITOR_ADDED, and each visitor takes one turn. At zero, OUT_OF_TURNS is broadcast
 * at once or, while a floor is clearing, on FLOOR_CLEAR_END. Listeners are tied to Awake and
 * OnDestroy rather than to enable state.
 */
using UnityEngine;

public class MoveCounterBehaviour : MonoBehaviour 
{
	private const string LABEL_PREFIX = "TURNS LEFT: ";

	private tk2dTextMesh label;
	public tk2dSprite icon;
	private bool initialized;
	
	void Awake()
	{
		Messenger<int>.AddListener("DISPLAY_TURN_COUNTER", Init);
		Messenger.AddListener("FLOOR_CLEAR_END", OnFloorClearEnd);
		label = GetComponent<tk2dTextMesh>();
		label.text = string.Empty;
		label.Commit();
	}

	void Init(int turnLimit)
	{
		// The flag records that VISITOR_ADDED was subscribed, so OnDestroy removes it only in that
		// case.
		initialized = true;
		Messenger.AddListener("VISITOR_ADDED", OnPlayerTurn);
		GameModel.Instance.turnsRemaining = turnLimit;
		label.text = GameModel.Instance.turnsRemaining.ToString();
		label.Commit();
	}

	void OnEnable()
	{

	}
	
	void OnDestroy()
	{
		if(initialized){
			Messenger.RemoveListener("VISITOR_ADDED", OnPlayerTurn);
		}

		Messenger<int>.RemoveListener("DISPLAY_TURN_COUNTER", Init);
		Messenger.RemoveListener("FLOOR_CLEAR_END", OnFloorClearEnd);
	}
	
	void OnPlayerTurn()
	{
		GameModel.Instance.turnsRemaining -= 1;
		// The count is clamped so extra visitors keep showing 0. At 5 or fewer turns the icon and
		// this object play their animations.
		if(GameModel.Instance.turnsRemaining < 0) GameModel.Instance.turnsRemaining = 0;

		if(GameModel.Instance.turnsRemaining <= 5) 
		{
			icon.animation.Play();
			animation.Play();
		}
		
		label.text = GameModel.Instance.turnsRemaining.ToString();
		label.Commit();
		
		// While a floor is clearing the broadcast is held back, and OnFloorClearEnd sends it once
		// clearing ends with zero turns.
		if(GameModel.Instance.turnsRemaining == 0 && !GameModel.Instance.floorClearing)
		{
            Messenger.Broadcast("OUT_OF_TURNS");
		}
	}
	
	void OnOffsetMoveCounter(int offsetAmount)
	{
		GameModel.Instance.turnsRemaining += offsetAmount;
		label.text = GameModel.Instance.turnsRemaining.ToString();
		label.Commit();
	}

	void OnFloorClearEnd()
	{
		if(initialized && GameModel.Instance.turnsRemaining == 0) 
		{
            Messenger.Broadcast("OUT_OF_TURNS");
		}
	}


}
