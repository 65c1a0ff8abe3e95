/*
 * Hides the selected-item popup each time the store screen is enabled, and on Back broadcasts
 * CHANGE_SCREEN to return to the main menu. SetState returns at once when asked for the state it
 * already holds.
 */
using UnityEngine;

public class StoreScreenBehaviour : MonoBehaviour 
{ 
	public tk2dTextMesh			_txtBooBucks;

	private STATE				_currentState;
	private GameObject			_selectedItemPopup;
	
	// Use this for initialization
	void Awake () 
	{	
	}

	void OnEnable () 
	{
		// Found by path on every enable, so the popup must stay at
		// MiddleCenterAnchor/SelectedItemPopup under this object.
		_selectedItemPopup = this.gameObject.transform.Find("MiddleCenterAnchor/SelectedItemPopup").gameObject;
		_selectedItemPopup.SetActive(false);
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public void SetState(STATE state)
	{
		if(state == _currentState)
			return;

		switch(state)
		{
			case STATE.MAIN:
				break;
		}
	}

	private void Back()
	{
		Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	public enum STATE
	{
		MAIN
	}
}
