/*
 * Drives the options screen. On enable it loads the music, sound and tutorial flags into the radio
 * buttons, pauses sound, freezes time in the Game scene and subscribes to radio, OK and
 * social-service messages; OnDisable undoes the subscriptions. Radio clicks write straight into
 * the profile, and OPTIONS_OK restores time and saves. The Play Games and Facebook buttons log out
 * when connected or broadcast a connect request, then flip their label between connect and
 * disconnect.
 */
using UnityEngine;

public class OptionsMenuBehaviour : MonoBehaviour
{
	public OptionsRadioButton musicEnabledButton;
	public OptionsRadioButton soundEnabledButton;
	public OptionsRadioButton tutorialEnabledButton;
	
	public GameObject credits;
	public GameObject androidBG;
	public GameObject iOSBG;
	public GameObject about;
	public GameObject areyousure;
	public tk2dButton btnGPGS;
	public tk2dButton btnFacebook;

	void Awake() 
	{
		// An under-age profile gets the non-Android layout, which hides the Play Games button and
		// shows the iOS background.
		if (PlayerProfileModel.isUnderAge){
			SetPlatformSpecificOptions(false);
		} else {
			SetPlatformSpecificOptions(true);
		}

	}
	void OnEnable() 
	{
		// The button is only hidden here and never shown again in this class.
		if (PlayerProfileModel.isUnderAge){
			btnFacebook.gameObject.SetActive(false);
		}

		Messenger<int, bool>.AddListener("OPTIONS_RADIO_CLICK", OnRadioButtonClicked);
		Messenger.AddListener("OPTIONS_OK", OnOptionsOk);
		// Both the clicked flag and the sprite are set, so each button matches the profile every
		// time the screen opens.
		musicEnabledButton.clicked = PlayerProfileModel.Instance.musicEnabled;
		musicEnabledButton.SetSprite(PlayerProfileModel.Instance.musicEnabled);
		
		soundEnabledButton.clicked = PlayerProfileModel.Instance.soundEnabled;
		soundEnabledButton.SetSprite(PlayerProfileModel.Instance.soundEnabled);

		tutorialEnabledButton.clicked = PlayerProfileModel.Instance.tutorialEnabled;
		tutorialEnabledButton.SetSprite(PlayerProfileModel.Instance.tutorialEnabled);

		Messenger.Broadcast("PAUSE_SOUND", MessengerMode.DONT_REQUIRE_LISTENER);

		about.SetActive(false);
		if(Application.loadedLevelName == "MainMenu")
		{
			credits.SetActive(false);
		}

		// Time is frozen only in the Game scene, pausing play behind the menu; OnOptionsOk sets it
		// back to 1.
		if(Application.loadedLevelName == "Game")
		{
			Time.timeScale = 0;
		}

		// Subscriptions happen only when both buttons are assigned, and OnDisable tests the same
		// condition so each add has a matching remove.
		if(btnGPGS != null && btnFacebook != null)
		{
			btnGPGS.ButtonPressedEvent += SocialMediaConnect;
			btnFacebook.ButtonPressedEvent += SocialMediaConnect;
            Messenger.AddListener("FACEBOOK_INITIALIZED", EnableFacebookBtn);
            Messenger.AddListener("FB_INIT_FAILED", DisableFacebookBtn);
            Messenger.AddListener("GPGS_INITIALIZED", EnableGPGSBtn);
            Messenger.AddListener("GPGS_INIT_FAILED", DisableGPGSBtn);
		}

		// Labels are set from the current login state right away, so they are correct even without
		// a later INITIALIZED or FAILED message.
		SocialMediaBtnState(btnGPGS, PlayGamesServicesManager.Instance.loggedIn);
		SocialMediaBtnState(btnFacebook, FacebookController.Instance.isFBInit);


	}
		
	void OnDisable()
	{
		Messenger<int, bool>.RemoveListener("OPTIONS_RADIO_CLICK", OnRadioButtonClicked);
		Messenger.RemoveListener("OPTIONS_OK", OnOptionsOk);

		if(btnGPGS != null && btnFacebook != null)
		{
			btnGPGS.ButtonPressedEvent -= SocialMediaConnect;
			btnFacebook.ButtonPressedEvent -= SocialMediaConnect;
            Messenger.RemoveListener("FACEBOOK_INITIALIZED", EnableFacebookBtn);
            Messenger.RemoveListener("FB_INIT_FAILED", DisableFacebookBtn);
            Messenger.RemoveListener("GPGS_INITIALIZED", EnableGPGSBtn);
            Messenger.RemoveListener("GPGS_INIT_FAILED", DisableGPGSBtn);
		}
	}
	
	void OnDestroy()
	{
	}

	void Update()
	{
	}



	/// <summary>
	/// IDs are matched against OPTIONS_RADIO_BTNS cast to int, and unmatched IDs are ignored.
	/// Changes reach the profile at once but are written out only by SaveGameOptions.
	/// </summary>
	void OnRadioButtonClicked(int buttonID, bool state)
	{
		switch(buttonID)
		{
			case (int) OPTIONS_RADIO_BTNS.MUSIC_ON:
				PlayerProfileModel.Instance.musicEnabled = state;
				break;
			case (int) OPTIONS_RADIO_BTNS.SOUND_ON:
				PlayerProfileModel.Instance.soundEnabled = state;
				break;
			case (int) OPTIONS_RADIO_BTNS.TUTORIAL_ON:
				PlayerProfileModel.Instance.tutorialEnabled = state;
				break;
		}
	}

	// Called by the OPTIONSOK tag (OPTIONS_OK)
	void OnOptionsOk()
	{	
		Time.timeScale = 1;
		PlayerProfileModel.Instance.SaveGameOptions();
		about.SetActive(false);
		
		// Go back to the main menu if we're on that scene
		if(Application.loadedLevelName == "MainMenu")
		{
			credits.SetActive(false);
			Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
		}

	}

	void MenuBack()
	{
		Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void SocialMediaBtnState(tk2dButton src, bool isEnabled)
	{
		if(src != null)
		{
			// This takes the first tk2dTextMesh among the children, inactive ones included, so
			// each button needs at least one.
			tk2dTextMesh label = src.gameObject.GetComponentsInChildren<tk2dTextMesh>(true)[0];
			// isEnabled means connected, so a connected service shows the disconnect label and
			// otherwise the connect label, upper-cased.
			if(isEnabled)
			{
				label.text = Strings.Instance.GetString(StringKeys.LABELS[(int)LABELS.SETTING_DISCONNECT]).ToUpper();
			}
			else
			{
				label.text = Strings.Instance.GetString(StringKeys.LABELS[(int)LABELS.SETTING_CONNECT]).ToUpper();
			}
			label.Commit();
		}
	}

	void SocialMediaConnect(tk2dButton src)
	{
		// btnIsEnabled is the opposite of the current login state, the state expected after this
		// press. A logged-in Play Games press logs out and switches to the connect label.
		bool btnIsEnabled = false;
		if(src == btnGPGS)
		{
			btnIsEnabled = (PlayGamesServicesManager.Instance.loggedIn) ? false : true;
			if(PlayGamesServicesManager.Instance.loggedIn)
			{
                PlayGamesServicesManager.Instance.LogOut();
				PlayGamesServicesManager.Instance.loggedIn = false;

				// This broadcast also reaches DisableGPGSBtn on this screen, which sets the same
				// connect label.
				Messenger.Broadcast("GPGS_INIT_FAILED", MessengerMode.DONT_REQUIRE_LISTENER);
			}
			else
			{
				Messenger.Broadcast("SHOW_GPGS_CONNECT", MessengerMode.DONT_REQUIRE_LISTENER);
			}
		}
		else if(src == btnFacebook)
		{
			btnIsEnabled = (FacebookController.Instance.isFBInit) ? false : true;
			if(FacebookController.Instance.isFBInit)
			{
				FacebookController.Instance.LogOut();
			}
			else
			{
				// The label flips to disconnect now; FACEBOOK_INITIALIZED or FB_INIT_FAILED set it
				// again when they arrive.
				Messenger.Broadcast("CONNECT_TO_FACEBOOK", MessengerMode.DONT_REQUIRE_LISTENER);
			}
		}
		SocialMediaBtnState(src, btnIsEnabled);
	}

	void ShowCredits()
	{
		credits.SetActive(true);
	}
	
	void HideCredits()
	{
		credits.SetActive(false);
	}

	void EnableGPGSBtn()
	{
		SocialMediaBtnState(btnGPGS, true);
	}

	void DisableGPGSBtn()
	{
		SocialMediaBtnState(btnGPGS, false);
	}

	void EnableFacebookBtn()
	{
		SocialMediaBtnState(btnFacebook, true);
	}

	void DisableFacebookBtn()
	{
		SocialMediaBtnState(btnFacebook, false);
	}

	/// <summary>
	/// Nothing happens when btnGPGS is unassigned. When it is assigned, androidBG and iOSBG must be
	/// assigned too.
	/// </summary>
	void SetPlatformSpecificOptions(bool isAndroid)
	{
		if(btnGPGS != null)
		{
			if(isAndroid)
			{
				btnGPGS.gameObject.SetActive(true);
				androidBG.SetActive(true);
				iOSBG.SetActive(false);
			}
			else
			{
				btnGPGS.gameObject.SetActive(false);
				androidBG.SetActive(false);
				iOSBG.SetActive(true);
			}
		}
	}
}
