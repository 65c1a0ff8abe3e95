/*
 * Two about-screen components. AboutLinksHandler picks a link string by button kind at Start and
 * opens it in OpenLink. AboutMenuBehaviour shows a text asset as the version label on each enable.
 * Its OK handler restores time, saves options, resumes sound, hides itself and returns to the main
 * menu screen in that scene.
 */
using UnityEngine;

public class AboutLinksHandler : MonoBehaviour
{
	public TYPE buttonType;
	private string url = string.Empty;

	public enum TYPE
	{
		EULA = 0,
		PRIVACY_POLICY = 1,
		TERMS = 2
	};

	/// <summary>
	/// The link is read once at Start, so a later change to buttonType has no effect. A value
	/// outside the three cases leaves url empty.
	/// </summary>
	void Start()
	{
		switch(buttonType)
		{
			case AboutLinksHandler.TYPE.EULA:
				url = Strings.Instance.GetString("ABOUT_EULA_URL_ANDROID", false);
			break;

			case AboutLinksHandler.TYPE.PRIVACY_POLICY:
				url = Strings.Instance.GetString("ABOUT_PRIVACY_URL_ANDROID", false);
			break;

			case AboutLinksHandler.TYPE.TERMS:
				url = Strings.Instance.GetString("ABOUT_TOS_URL_ANDROID", false);
			break;
		}
	}

	public void OpenLink()
	{
		Debug.Log("OPENING URL:" + url);
		Application.OpenURL(url);
	}
}



public class AboutMenuBehaviour : MonoBehaviour
{
	public tk2dTextMesh versionNumber;
	public TextAsset number;

	void Awake() 
	{
	}

	void OnEnable() 
	{
		// This runs on every enable, and both fields must be assigned in the inspector.
		versionNumber.text = number.text;
		versionNumber.Commit();
	}
		
	void OnDisable()
	{
	}

	void Update()
	{
	}

	// Called by the OPTIONSOK tag 
	void OnOptionsOk()
	{	
		// Setting time back to 1 undoes the pause that OptionsMenuBehaviour applies in the Game
		// scene.
		Time.timeScale = 1;
		PlayerProfileModel.Instance.SaveGameOptions();
		Messenger.Broadcast("RESUME_SOUND", MessengerMode.DONT_REQUIRE_LISTENER);
		gameObject.SetActive(false);
		
		// Go back to the main menu if we're on that scene
		if(Application.loadedLevelName == "MainMenu")
			Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);

	}

	void MenuBack()
	{
		Messenger<_MainMenuBehaviour.STATE>.Broadcast("CHANGE_SCREEN", _MainMenuBehaviour.STATE.MAIN_MENU, MessengerMode.DONT_REQUIRE_LISTENER);

	}

	public void CloseWindow()
	{
		gameObject.SetActive(false);
	}
}
