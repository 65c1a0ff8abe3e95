/*
 * Shows or hides leaderboard player entries depending on Facebook init and score messages.
 * Listeners added in Awake set noConnection and scoresLoaded, and SetUsersEnabled turns those
 * flags into the visibility of the loading screen, the no-connection text and each player.
 * StartFlurry listens for both init outcomes and removes itself on the first one, so analytics
 * starts once.
 */
using UnityEngine;

//--------------------------------------------
//
// 		LeaderBoardBehaviour
//
//--------------------------------------------

public class LeaderBoardBehaviour : MonoBehaviour
{
	public GameObject[] Players;
	public GameObject loadingScreen;
	
	
	public GameObject noConnectionText;
	bool scoresLoaded = false;
	bool noConnection = false;
	
	private void fbInitSuccess()
	{
		noConnection = false;
	}
	
	private void fbInitFailed()
	{
		noConnection = true;
		// activeSelf ignores parents, so an object under an inactive parent still updates here.
		if (gameObject.activeSelf)
		{
			SetUsersEnabled(false);
		}
	}
	
	private void scoresRetrieved()
	{
		scoresLoaded = true;
		if (gameObject.activeSelf)
		{
			SetUsersEnabled(true);
		}
	}

	
	
	// Use this for initialization
	void Awake()
	{
		
		Messenger.AddListener("FACEBOOK_INITIALIZED", fbInitSuccess);
		Messenger.AddListener("FB_INIT_FAILED", fbInitFailed);
		Messenger.AddListener("FB_SCORES_RETRIEVED", scoresRetrieved);
		
		Messenger.AddListener("FACEBOOK_INITIALIZED", StartFlurry);
		Messenger.AddListener("FB_INIT_FAILED", StartFlurry);
	}
	
	
	void StartFlurry()
	{
		Messenger.RemoveListener("FACEBOOK_INITIALIZED", StartFlurry);
		Messenger.RemoveListener("FB_INIT_FAILED", StartFlurry);
		FlurryAnalyticsManager.Instance.StartFlurryAnalytics();
	}
	
	
	void OnEnable()
	{
		
		// The display is rebuilt from the flags on every enable, because messages received while
		// disabled only set them.
		if(noConnection)
		{
			SetUsersEnabled(false);
		}
		else
		{
			SetUsersEnabled(true);
		}
		
	}
	
	void OnDisable () 
	{
	}
	
	private void OnDestroy()
	{
		Messenger.RemoveListener("FACEBOOK_INITIALIZED", fbInitSuccess);
		Messenger.RemoveListener("FB_INIT_FAILED", fbInitFailed);
		Messenger.RemoveListener("FB_SCORES_RETRIEVED", scoresRetrieved);
		Messenger.RemoveListener("FACEBOOK_INITIALIZED", StartFlurry);
		Messenger.RemoveListener("FB_INIT_FAILED", StartFlurry);
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Example states: with no connection, only the text shows. When connected before scores
	/// arrive, the loading screen stays and every player is hidden. After scores arrive, each
	/// player shows only if its FacebookUserBehaviour has a user, so every Players entry needs that
	/// component.
	/// </summary>
	private void SetUsersEnabled(bool hasConnection = true)
	{
		// Hidden first, so only the no-connection branch turns it back on.
		noConnectionText.SetActive(false);
		
		if (scoresLoaded || !hasConnection)
		{
			loadingScreen.SetActive(false);
		}
		
		if (!hasConnection)
		{
			noConnectionText.SetActive(true);
		}
		else
		{
			foreach (var x in Players) {
				if (scoresLoaded)
				{
					var user = x.GetComponent<FacebookUserBehaviour>();
					
					x.SetActive(user.HasUser);
					loadingScreen.SetActive(false);
				}
				else
				{
					x.SetActive(false);
				}
			}
		}
	}
	
	
	public void FacebookLogin ()
	{
		FacebookCombo.login ();
	}
}
