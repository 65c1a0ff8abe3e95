/*
 * Places one HUD element for the level's objective and decides whether it is visible. Awake
 * subscribes to the objective messages that match MyType and works out centre, left and right
 * positions from Offset. If no message has arrived by the first Update, the element is centred,
 * and every type other than LEVEL_NUMBER is hidden. When a message arrives, objective widgets move
 * right and level-number widgets move left. Only the large variant stays visible for TARGET_SCORE,
 * and only the normal one for other objectives.
 */
using UnityEngine;

public class LevelObjectivesUIBehaviour : MonoBehaviour {

	public enum TYPE
	{
		LEVEL_NUMBER,
		LEVEL_TIMER,
		LEVEL_MOVES_LEFT,
		TARGET_SCORE,
        LEVEL_NUMBER_LARGE,
	}

	public const float SIDE_OFFSET_X = 310;
	/// <summary>
	/// Set by the first Update or by any objective message, so the setup block in Update runs at
	/// most once.
	/// </summary>
	private bool objectivesSet;
	private bool chosenObjective;
	private Vector3 centerPosition;
	private Vector3 leftPosition;
	private Vector3 rightPosition;
	private ObjectivesManager.TYPES currentObjective;

	public TYPE MyType;
	public tk2dTextMesh MyText;
	/// <summary>
	/// Only read in Awake, so changing it later does not move the stored positions.
	/// </summary>
	public float Offset = SIDE_OFFSET_X;




	private void Awake()
	{
		switch(MyType)
		{
			case TYPE.LEVEL_MOVES_LEFT:
				Messenger<int>.AddListener("DISPLAY_TURN_COUNTER", OnObjectivesSet);
			break;
			case TYPE.LEVEL_TIMER:
				Messenger<int>.AddListener("START_TIMER",OnObjectivesSet);
			break;
			case TYPE.TARGET_SCORE:
				Messenger<int>.AddListener("DISPLAY_TARGET_SCORE", OnObjectivesSet);
			break;
		}

		if(MyType == TYPE.LEVEL_NUMBER || MyType == TYPE.LEVEL_NUMBER_LARGE)
		{
			Messenger<int>.AddListener("DISPLAY_TURN_COUNTER", OnObjectivesSet);
			Messenger<int>.AddListener("START_TIMER",OnObjectivesSet);
			Messenger<int>.AddListener("DISPLAY_TARGET_SCORE", OnObjectivesSet);
		}

		// y and z come from the position at Awake. A default Offset of 310 puts the right position
		// at x 310 and the left at x -310.
		centerPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		rightPosition = new Vector3(Offset, transform.localPosition.y, transform.localPosition.z);
		leftPosition = new Vector3(Offset * -1, transform.localPosition.y, transform.localPosition.z);
		
	}

	private void OnEnable()
	{
    }

	/// <summary>
	/// Listeners are added in Awake and removed only here, so they stay active while the object is
	/// disabled.
	/// </summary>
	private void OnDestroy()
	{
		switch(MyType)
		{
			case TYPE.LEVEL_MOVES_LEFT:
				Messenger<int>.RemoveListener("DISPLAY_TURN_COUNTER", OnObjectivesSet);
			break;
			case TYPE.LEVEL_TIMER:
				Messenger<int>.RemoveListener("START_TIMER",OnObjectivesSet);
			break;
			case TYPE.TARGET_SCORE:
				Messenger<int>.RemoveListener("DISPLAY_TARGET_SCORE", OnObjectivesSet);
			break;
		}
		
		if(MyType == TYPE.LEVEL_NUMBER || MyType == TYPE.LEVEL_NUMBER_LARGE)
		{
			Messenger<int>.RemoveListener("DISPLAY_TURN_COUNTER", OnObjectivesSet);
			Messenger<int>.RemoveListener("START_TIMER",OnObjectivesSet);
			Messenger<int>.RemoveListener("DISPLAY_TARGET_SCORE", OnObjectivesSet);
		}
        
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// This block is skipped if an objective message arrived before the first frame.
		// LEVEL_NUMBER_LARGE is hidden here like the objective widgets.
		if(!objectivesSet)
		{
			if(MyType != TYPE.LEVEL_NUMBER)
			{
				gameObject.SetActive(false);
			}
			gameObject.transform.localPosition = centerPosition;
			objectivesSet = true;
		    
		    if (MyText != null)
		    {
                MyText.text = PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("#0");
		        MyText.Commit();
		    }
		}
	
	}

	/// <summary>
	/// The int argument is ignored; the objective comes from the profile's current level name, and
	/// parsing throws if it is not a TYPES member.
	/// </summary>
	private void OnObjectivesSet(int n)
	{
		objectivesSet = true;
		currentObjective = (ObjectivesManager.TYPES) System.Enum.Parse(typeof(ObjectivesManager.TYPES), PlayerProfileModel.Instance.currentLevel.objective);
		if(MyType != TYPE.LEVEL_NUMBER && MyType != TYPE.LEVEL_NUMBER_LARGE)
		{
			gameObject.transform.localPosition = rightPosition;
		}
		else
		{
            // Each level-number variant deactivates itself when it is not the one wanted for this
            // objective.
            if(currentObjective ==  ObjectivesManager.TYPES.TARGET_SCORE)
            {
                if (MyType != TYPE.LEVEL_NUMBER_LARGE)
                    gameObject.SetActive(false);
            }
            else
            {
                if (MyType != TYPE.LEVEL_NUMBER)    //if not the level number, hide
                    gameObject.SetActive(false);
            }
            
		    
		    if (MyText != null)
		    {
		        MyText.text = PlayerProfileModel.Instance.currentLevel.levelNumber.ToString("#0");
		        MyText.Commit();
		    }
		    
			gameObject.transform.localPosition = leftPosition;
		}


	}
}
