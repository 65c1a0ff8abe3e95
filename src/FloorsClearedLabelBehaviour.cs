/*
 * Shows either the floor in progress or the level's total floors on a tk2d text mesh, refreshing
 * at Start and on UPDATE_FLOORS_CLEARED while enabled.
 */
using UnityEngine;

public class FloorsClearedLabelBehaviour : MonoBehaviour 
{
	private const string SCORE_PREFIX = "Score: ";
	public bool isCurrentFloor;
	
	void OnEnable()
	{
		Messenger.AddListener("UPDATE_FLOORS_CLEARED", OnUpdateScore);
    }
	
	void Start()
	{
		OnUpdateScore();
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("UPDATE_FLOORS_CLEARED", OnUpdateScore);
	}
	
	void OnUpdateScore()
	{
		// The current floor is shown one-based and capped at the total. With 4 of 5 floors cleared
		// it shows 5, and with 5 cleared it still shows 5.
		int score = (isCurrentFloor) ? GameModel.Instance.floorsCleared : PlayerProfileModel.Instance.currentLevel.totalFloors;
		if (isCurrentFloor) score++;
		
		if(isCurrentFloor && score > PlayerProfileModel.Instance.currentLevel.totalFloors) score = PlayerProfileModel.Instance.currentLevel.totalFloors;
		
		GetComponent<tk2dTextMesh>().text = score.ToString("##0");
		GetComponent<tk2dTextMesh>().Commit();
	}
}
