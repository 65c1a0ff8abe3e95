/*
 * Applies this button's talisman tier through GameModel when clicked. Its collider is switched off
 * between FLOOR_CLEAR_START and FLOOR_CLEAR_END, so it takes no clicks while a floor clears.
 */
using UnityEngine;

public class TalismanButton : MonoBehaviour 
{
	//****PUBLIC VARIABLES****
	public bool ignoreScare = false;
	public TalismanVO.TIER tier;

	//****METHODS****
	void Awake() 
	{
		Messenger.AddListener("FLOOR_CLEAR_START", OnFloorClearStart);
		Messenger.AddListener("FLOOR_CLEAR_END", OnFloorClearEnd);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("FLOOR_CLEAR_START", OnFloorClearStart);
		Messenger.RemoveListener("FLOOR_CLEAR_END", OnFloorClearEnd);
	}
	
	// Update is called once per frame
	void Update() 
	{

	}

	public void OnFloorClearStart()
	{
		collider.enabled = false;
	}

	public void OnFloorClearEnd()
	{
		collider.enabled = true;
	}
	
	public void Click() 
	{
		GameModel.Instance.ApplyTalismanEffect(ignoreScare, tier);
	}
}
