using UnityEngine;

/// <summary>
/// Offers retry, return to menu and return to level select; each acts only while the renderer is
/// shown.
/// </summary>
public class RetryButtonBehaviour : MonoBehaviour
{
	private bool isClicked = false;
	private int testCount = 0;
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is call the first time.
    /// </summary>
    void Start()
    {
		if(PlayerProfileModel.isUnderAge){
			// Under-age players get the button centred horizontally.
			gameObject.transform.localPosition = new Vector3(0, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        Messenger.AddListener("INPUT_A_BUTTON", OnAButtonPress);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("INPUT_A_BUTTON", OnAButtonPress);
    }



    void OnAButtonPress()
    {
        ReloadLevel();
    }

    private void ReloadLevel()
    {
        if (renderer && renderer.enabled)
        {
            UISoundManager.PlayButtonClick();

            FlurryAnalyticsManager.Instance.levelRestarting();

            Messenger.Broadcast(Messages.HANDLE_RESET, MessengerMode.DONT_REQUIRE_LISTENER);
            Messenger.Broadcast(Messages.RELOAD_SCENE, MessengerMode.DONT_REQUIRE_LISTENER);

            Messenger<bool,string,bool>.Broadcast(SceneUtilsEvent.SHOW_LOADING,true,"Game",true, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
	
	private void ReturnToTalismanScreen(){
		if(renderer && renderer.enabled){
			//now you just reload the level
			
			Messenger.Broadcast(Messages.HANDLE_RESET, MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger.Broadcast(Messages.RELOAD_SCENE, MessengerMode.DONT_REQUIRE_LISTENER);
			
			Resources.UnloadUnusedAssets();
			Application.LoadLevelAsync("MainMenu");
		}
	}

	private void ReturnToLevelSelectScreen()
    {
        // isClicked is never reset, so level select can start only once per instance.
        if (renderer && renderer.enabled && !isClicked)
        {
			Offers.deactivateOffersUI();
			Time.timeScale = 1f;

            UISoundManager.PlayButtonClick();
			
			Messenger.Broadcast(Messages.HANDLE_RESET, MessengerMode.DONT_REQUIRE_LISTENER);

            SessionModel.Instance.CurrentScene = "Game";
            Messenger<bool,string,bool>.Broadcast(SceneUtilsEvent.SHOW_LOADING,true,"Empty",true, MessengerMode.DONT_REQUIRE_LISTENER);

			isClicked = true;
        }
	}

    private void handleGameOver()
    {
        
    }

}
