using UnityEngine;

/// <summary>
/// Opens the store on the BooBucks page and shows its background only on the main menu.
/// </summary>
public class BooBucksStoreButton : MonoBehaviour
{
	public StoreBehaviour storeScreen;
	public GameObject bgContainer;
    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
	
    }

    void OnEnable(){
		Messenger<_MainMenuBehaviour.STATE>.AddListener(MenuEvent.CHANGE_SCREEN, removeBackground);

	}
	
	void OnDisable(){
		Messenger<_MainMenuBehaviour.STATE>.RemoveListener(MenuEvent.CHANGE_SCREEN, removeBackground);
	}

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
	
	void removeBackground(_MainMenuBehaviour.STATE newState){
		bool state = newState == _MainMenuBehaviour.STATE.MAIN_MENU ? true : false;
		bgContainer.SetActive(state);
	}

    /// <summary>
    /// When player clicks on the store button
    /// </summary>
    private void Store()
    {
		// Stops the store jumping to the talisman purchase afterwards.
		StoreBehaviour.SHOW_TALISMAN_PURCHASE_AFTER_BOOBUCKS = false;
		Messenger<string,bool,string>.Broadcast(StoreEvent.STORE_OPEN,StoreBehaviour.BOOBUCKS,true,string.Empty,MessengerMode.DONT_REQUIRE_LISTENER);
    }
	
    private void HideStore()
    {
    }
}
