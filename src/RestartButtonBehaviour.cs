using UnityEngine;

/// <summary>
/// Restarts the level by reloading the scene with time resumed.
/// </summary>
public class RestartButtonBehaviour : MonoBehaviour
{

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is call the first time.
    /// </summary>
    void Start()
    {
	
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
	
    }

    public void ButtonClick()
    {
		Offers.deactivateOffersUI();
        UISoundManager.PlayButtonClick();

        FlurryAnalyticsManager.Instance.levelRestarting();
		
		Time.timeScale = 1f;
       
		Messenger.Broadcast(Messages.HANDLE_RESET, MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger.Broadcast(Messages.RELOAD_SCENE, MessengerMode.DONT_REQUIRE_LISTENER);
		
		
		// Clicks stay blocked during the reload.
		GameState.Instance.setClicksBlockedState(true);//clicks are blocked when you relaod teh level
    }


}
