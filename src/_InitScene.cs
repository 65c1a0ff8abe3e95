/*
 * Sets up the app at launch: keeps the screen awake, initialises the advertising and social SDKs,
 * and keeps itself across scene loads. When HIDE_SPLASH arrives it registers the Terms and Offers
 * callbacks before starting their sessions. The age verification result records whether the player
 * is under age and loads MainMenu, while a pending terms dialog holds back the scene change until
 * a result arrives. Offers release and close are rebroadcast as OffersEvent ENABLED and DISABLED.
 */
using UnityEngine;


public class _InitScene : MonoBehaviour {
	
	private SceneManager sceneManger;
	private bool ageCriteriaMet= false;
	private bool termsOpen = false;
	private bool splashScreenDisplayed;
	
	void Awake(){
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SuperSonicAdsManager.Instance.InitBrandConnect( );
		
	}
	
	// Use this for initialization
	void Start () {
	
		Input.multiTouchEnabled = false;
		
		Messenger.AddListener("HIDE_SPLASH", OnHideSplash);
		
		// Keeps this object through the load of MainMenu in ChangeScene, so the HIDE_SPLASH
		// listener and the SDK callbacks stay registered.
		DontDestroyOnLoad(this);
		
		FacebookController.Instance.init(true);
		
		FuseAdsManager.Instance.init();
		
	}
	
	void OnDestroy() {
		Messenger.RemoveListener("HIDE_SPLASH", OnHideSplash);
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Callbacks are registered before InitCrystalSDK starts the sessions.
	/// </summary>
	private void OnHideSplash() {
		InitTerms();
		InitOffers();
		InitCrystalSDK();
	}
	
	private void ChangeScene() {
		
		// Does nothing while the terms dialog is open; each age verification callback clears
		// termsOpen before calling here.
		if(termsOpen) {
			return;
		}
		
		CancelInvoke("delayedSplashScreen");
		if(!splashScreenDisplayed) {
			Messenger.Broadcast("SHOW_GAME_SPLASH", MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		Application.LoadLevel("MainMenu");
		
	}
	
	private void InitTerms() {
		
		// Each callback is named by the "_InitScene" string and a method name, which must match
		// the public methods of this class.
		Terms.registerForTermsNotification(Terms.AgeVerificationCallbackIdentifier.ON_AGE_VERIFICATION_PENDING_DIALOG_DISPLAY, "_InitScene", "OnAgeVerificationPendingDialogDisplay"); 
		Terms.registerForTermsNotification(Terms.AgeVerificationCallbackIdentifier.ON_AGE_VERIFICATION_CRITERIA_MET, 		"_InitScene", "OnAgeVerificationCriteriaMet"); 
		Terms.registerForTermsNotification(Terms.AgeVerificationCallbackIdentifier.ON_AGE_VERIFICATION_CRITERIA_NOT_MET, 	"_InitScene", "OnAgeVerificationCriteriaNotMet"); 
		
	}
	
	private void InitOffers() {
		
		Offers.registerForOffersNotification( Offers.OffersCallbackIdentifier.ON_DRAWING_PAUSED, 		"_InitScene", "OnPauseDrawing"); 
		Offers.registerForOffersNotification( Offers.OffersCallbackIdentifier.ON_DRAWING_RESTARTED, 	"_InitScene", "OnRestartDrawing"); 
		Offers.registerForOffersNotification( Offers.OffersCallbackIdentifier.ON_OFFERS_RELEASED, 		"_InitScene", "OnOffersReleased"); 
		Offers.registerForOffersNotification( Offers.OffersCallbackIdentifier.ON_OFFERS_CLOSED, 		"_InitScene", "OnOffersClosed"); 
		
	}
	
	private void InitCrystalSDK() {
		
		bool debugEnabled = false;
		
		Terms.initialiseTermsSession(false, debugEnabled, Terms.ComplianceLevel.NO_PP10);
		Offers.initialiseOffersSession ( "universal", Offers.OffersInterfaceOrientationMask.OffersInterfaceOrientationMaskLandscape, Offers.OffersAndroidStoreType.ALL);
		
	}
	
	private void delayedSplashScreen() {
		splashScreenDisplayed = true;
		Messenger.Broadcast("SHOW_GAME_SPLASH", MessengerMode.DONT_REQUIRE_LISTENER);
		
	}
	
	// AGE VERIFICATION DELEGATES
	

	public void OnAgeVerificationCriteriaMet(string message) 
	{
		PlayerProfileModel.isUnderAge = false;
		termsOpen = false;
		
		ChangeScene();
	} 
	
	
	public void OnAgeVerificationCriteriaNotMet(string message) 
	{
		PlayerProfileModel.isUnderAge = true;
		termsOpen = false;
		
		ChangeScene();
		
	} 
	
	public void OnAgeVerificationPendingDialogDisplay (string message) {
		
		// The terms UI is shown first; termsOpen then blocks ChangeScene until a criteria callback
		// clears it.
		Terms.showTermsUI();
		
		Invoke("delayedSplashScreen", 2);
		
		// Once the delayed splash showed, ChangeScene does not broadcast it again; a scene change
		// before then cancels it.
		termsOpen = true;
		
	}
	
	// OFFERS DELEGATES
	
	public void OnOffersReleased( string message ) 
	{
		Messenger.Broadcast(OffersEvent.ENABLED, MessengerMode.DONT_REQUIRE_LISTENER);
	} 
	
	
	public void OnOffersClosed( string message ) 
	{
		Messenger.Broadcast(OffersEvent.DISABLED, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	
}
