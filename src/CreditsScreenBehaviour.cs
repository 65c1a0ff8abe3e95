/*
 * A credits screen with a one-state machine; Back broadcasts CHANGE_SCREEN to return to the main
 * menu.
 */
using UnityEngine;

public class CreditsScreenBehaviour : MonoBehaviour
{
	public enum STATE
	{
		MAIN
	}	
	
	private STATE _currentState;
	
	private GameObject _currentScreen;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void SetState(STATE state)
	{
		// _currentState starts at MAIN, the enum's default value, so SetState(MAIN) returns here
		// even on its first call.
		if(state == _currentState)return;
		switch (state)
		{
			case STATE.MAIN:
				break;	

		}

	}

	private void Back()
	{
		Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
