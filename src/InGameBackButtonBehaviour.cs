/*
 * Handles the in-game back click: hides the offers UI, plays the click sound, sets Time.timeScale
 * to 1, broadcasts HANDLE_RESET, records "Game" as the current scene and asks for the loading
 * screen with "Empty".
 */
using UnityEngine;

public class InGameBackButtonBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ButtonClick(){

		Offers.deactivateOffersUI();
		UISoundManager.PlayButtonClick();

		Time.timeScale = 1f;

		Messenger.Broadcast(Messages.HANDLE_RESET, MessengerMode.DONT_REQUIRE_LISTENER);
		
		SessionModel.Instance.CurrentScene = "Game";
		Messenger<bool,string,bool>.Broadcast(SceneUtilsEvent.SHOW_LOADING,true,"Empty",true, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
