/*
 * Shows or hides the ad button in the "Game" scene by listening for game over and for the store
 * opening or closing. Whenever the button is enabled with no ads left, it hides itself again. A
 * click shows an ad through SuperSonicAdsManager and hides the button once the count reaches zero.
 */
using UnityEngine;

public class SuperSonicButtonBehaviour : MonoBehaviour 
{
	void Awake() 
	{
		// Listeners are registered only in the "Game" scene, and OnDestroy removes them under the
		// same check.
		if(Application.loadedLevelName == "Game")
		{
			gameObject.SetActive(false);
			Messenger.AddListener("GAME_OVER", OnGameOver);
			Messenger<string, bool, string>.AddListener("STORE_OPEN", OnStoreOpened);
			Messenger.AddListener("STORE_CLOSE", OnStoreClosed);
		}
	}

	void OnDestroy()
	{
		if(Application.loadedLevelName == "Game")
		{
			Messenger.RemoveListener("GAME_OVER", OnGameOver);
			Messenger<string, bool, string>.RemoveListener("STORE_OPEN", OnStoreOpened);
			Messenger.RemoveListener("STORE_CLOSE", OnStoreClosed);
		}
	}
	
	// Start is called once before the first execution of Update after the MonoBehaviour is created
	void Start() 
	{
		
	}
	
	public void ButtonClick()
	{
		SuperSonicAdsManager.Instance.Show();
		if(SuperSonicAdsManager.Instance.numberOfAds <= 0)
		gameObject.SetActive(false);
	}

	public void OnStoreOpened(string type, bool _realMoney, string subtype)
	{
		// With numberOfAds at 0 this activates the object, but OnEnable then runs and deactivates
		// it again.
		if(SuperSonicAdsManager.Instance.numberOfAds >= 0)
		{
			gameObject.SetActive(true);
		}
	}

	void OnStoreClosed()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		if(SuperSonicAdsManager.Instance.numberOfAds <= 0)
		gameObject.SetActive(false);
	}

	void OnApplicationPause(bool pauseStatus)
		{
			SuperSonicAdsManager.Instance.OnAppPaused(pauseStatus);
		}

	void OnGameOver()
	{
		if(SuperSonicAdsManager.Instance.numberOfAds >= 0)
		{
			gameObject.SetActive(true);
		}
	}
}
