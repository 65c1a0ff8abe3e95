/*
 * Lazily created singleton that connects the game to FuseAPI ads. init subscribes to the session,
 * ad-availability and ad-close events and then starts a session with the app key. ShowAd asks
 * FuseAPI whether an ad is available, and the availability callback shows one only when the
 * response reports it, so init must run first.
 */
using UnityEngine;

public class FuseAdsManager
{
    private const string APP_API_KEY = "YOUR_FUSE_APP_API_KEY";
    private bool isInit;
	
	private static FuseAdsManager instance;
    private FuseAdsManager()
    { }
	public static FuseAdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FuseAdsManager();
            }
            return instance;
        }
    }

    private void sessionStarted()
    {
         Debug.Log("SESSION HAS STARTED ------------------------------");
    }
 
    private void adAvailabilityResponse(int isAvailable, int hasError)
    {
        // Both flags arrive as ints where 1 means true; an error is logged only when no ad is
        // available.
        if (isAvailable == 1)
        {
            Debug.Log("AD AVAILABILITY RESPONSE -----------------------");
            FuseAPI.ShowAd();
        }
        else if (hasError == 1)
        {
            Debug.Log("AD AVAILABILITY ERROR -----------------------");
        }
    }
 
    private void adWillClose()
    {
        Debug.Log("AD WILL CLOSE -----------------------");
    }
	
	 public void init()
	 {
		// The guard stops the handlers being subscribed twice, which would show two ads per
		// response.
		if(!isInit){
	        FuseAPI.SessionStartReceived += sessionStarted;
	        FuseAPI.AdAvailabilityResponse += adAvailabilityResponse;
	        FuseAPI.AdWillClose += adWillClose;
	        FuseAPI.StartSession(APP_API_KEY);
		}
		isInit = true;
	}
	
	public void ShowAd()
	{		
        if (PlayerProfileModel.Instance.adsDisabled) {
            return;
        }		
		// The check is skipped only after a loss while SuperSonicAdsManager counts ads above zero,
		// and that skip clears hasLost so the next call checks again.
		if(SessionModel.Instance.hasLost == false || SuperSonicAdsManager.Instance.numberOfAds <= 0){
			FuseAPI.CheckAdAvailable();
		}
		else{
			SessionModel.Instance.hasLost = false;
		}
	}
}
