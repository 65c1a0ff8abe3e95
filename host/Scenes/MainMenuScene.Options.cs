using UnityEngine;

namespace Host
{
	// The options window (OptionsMenuBehaviour) with its credits and about windows, built into the
	// menu's OptionsMenuScreen, which _MainMenuBehaviour shows on CHANGE_SCREEN OPTIONS; the Game
	// scene builds the same window (GameScene.Options.cs).
	public static partial class MainMenuScene
	{
		static partial void BuildOptions()
		{
			BuildOptionsWindow(OptionsMenuScreen);

			// The menu's Options button (MainMenuScreenBehaviour.Options), unless the menu's
			// buttons already hold it.
			if(MainMenuScreen.transform.Find("btnOptions") == null)
			{
				Make.Button("btnOptions", MainMenuScreen, "btnOptions", 200, 120, MainMenuScreen, "Options", -850, -650, -10);
			}
		}

		// Fills `window` (the object shown and hidden as the options) as the scene held it: it slides
		// in when shown and out on OPTIONS_OK (TweenInOutBehaviour), the back key works its OK
		// button (BackBtnCloseBehaviour). Inside: the two platform backgrounds, the music, sound
		// and tutorial switches, Credits and About, the Google Play Games and Facebook buttons with
		// their labels, OK, the chunk editor button (development mode only), and the credits and
		// about windows.
		public static void BuildOptionsWindow(GameObject window)
		{
			GameObject background = Make.Obj("Background", window, 0, 0, 10);
			background.AddComponent<HideableChildrenBehaviour>();
			GameObject androidBG = Make.Sprite("AndroidBG", background, "OptionsBackdropAndroid").gameObject;
			GameObject iOSBG = Make.Sprite("iOSBG", background, "OptionsBackdropIOS").gameObject;
			OptionsLabel("Title", window, "OPTIONS_TITLE", 0, 580);

			OptionsRadioButton music = OptionsSwitch("MusicButton", window, OPTIONS_RADIO_BTNS.MUSIC_ON, "OPTIONS_MUSIC", 380);
			OptionsRadioButton sound = OptionsSwitch("SoundButton", window, OPTIONS_RADIO_BTNS.SOUND_ON, "OPTIONS_SOUND", 240);
			OptionsRadioButton tutorial = OptionsSwitch("TutorialButton", window, OPTIONS_RADIO_BTNS.TUTORIAL_ON, "OPTIONS_TUTORIALS", 100);

			GameObject credits = BuildOptionsCredits(window);
			GameObject about = BuildOptionsAbout(window);

			tk2dButton creditsButton = Make.Button("btnCredits", window, "btnOptionsWide", 320, 110, window, "ShowCredits", -250, -60, -1);
			OptionsLabel("Label", creditsButton.gameObject, "OPTIONS_CREDITS", 0, 0);
			
			GameObject aboutButton = Make.Obj("btnAbout", window, 250, -60, -1);
			aboutButton.AddComponent<OptionsButtonBehaviour>().optionsMenuGameObject = about;
			Make.Button(aboutButton, "btnOptionsWide", 320, 110, aboutButton, "ShowOptionsMenu");
			OptionsLabel("Label", aboutButton, "OPTIONS_ABOUT", 0, 0);

			// The services' buttons show their logos; their labels read connect or disconnect.
			tk2dButton gpgs = Make.Button("btnGPGS", window, "btnOptionsGPGS", 480, 110, null, "", 0, -220, -1);
			Make.Text("Label", gpgs.gameObject, "", 0, 0, -1);
			tk2dButton facebook = Make.Button("btnFacebook", window, "btnOptionsFacebook", 480, 110, null, "", 0, -360, -1);
			Make.Text("Label", facebook.gameObject, "", 0, 0, -1);

			GameObject ok = Make.Obj("btnOK", window, 0, -560, -1);
			ok.AddComponent<OptionsOkButtonBehaviour>();
			Make.Button(ok, "btnOptionsOk", 300, 120, ok, "ButtonClick");
			OptionsLabel("Label", ok, "OPTIONS_OK", 0, 0);

			GameObject chunkEdit = Make.Obj("btnChunkEdit", window, 620, -560, -1);
			chunkEdit.AddComponent<OptionsChunkEditButtonBehaviour>();
			Make.Button(chunkEdit, "btnChunkEdit", 200, 100, chunkEdit, "ButtonClick");

			TweenInOutBehaviour tween = Make.Tween(window, new Vector3(0, Shared.ResolutionHeight, 0), 0.5f, iTween.EaseType.easeOutBack);
			tween.isOptions = true;
			Make.BackKey(window, ok, "ButtonClick");

			OptionsMenuBehaviour options = window.AddComponent<OptionsMenuBehaviour>();
			options.musicEnabledButton = music;
			options.soundEnabledButton = sound;
			options.tutorialEnabledButton = tutorial;
			options.credits = credits;
			options.about = about;
			options.androidBG = androidBG;
			options.iOSBG = iOSBG;
			options.btnGPGS = gpgs;
			options.btnFacebook = facebook;
		}

		// An on/off switch: the light (showClicked) shows while it is on; a tap flips it and
		// reports OPTIONS_RADIO_CLICK with its id. Its label sits to the left.
		static OptionsRadioButton OptionsSwitch(string name, GameObject window, OPTIONS_RADIO_BTNS id, string labelKey, float y)
		{
			OptionsLabel(name.Replace("Button", "Label"), window, labelKey, -250, y);
			GameObject go = Make.Obj(name, window, 250, y, -1);
			Make.Sprite(go, "hhSlotLightOff");
			GameObject on = Make.Sprite("On", go, "hhSlotLightOn", 0, 0, -1).gameObject;
			OptionsRadioButton radio = go.AddComponent<OptionsRadioButton>();
			radio.showClicked = on;
			radio.id = (int)id;
			Make.Button(go, "hhSlotLightOff", 120, 120, go, "ButtonClick");
			return radio;
		}

		// The options' credits window (OptionsMenuBehaviour.ShowCredits / HideCredits).
		static GameObject BuildOptionsCredits(GameObject window)
		{
			GameObject credits = Make.Off("OptionsCredits", window, 0, 0, -20);
			Make.Sprite(credits, "CreditsBackdrop");
			credits.AddComponent<CreditsScreenBehaviour>();
			OptionsLabel("Title", credits, "OPTIONS_CREDITS", 0, 580);
			Make.Text("Text", credits, "Thanks for playing!", 0, 200, -1);
			Make.Button("btnClose", credits, "btnClose", 100, 100, window, "HideCredits", 620, 580, -1);
			Make.BackKey(credits, window, "HideCredits");
			return credits;
		}

		// The about window: the version from its text asset and the three links
		// (AboutLinksHandler, opened through Application.OpenURL); opened by the About button
		// (OptionsButtonBehaviour), closed by its own button (CloseWindow).
		static GameObject BuildOptionsAbout(GameObject window)
		{
			GameObject about = Make.Off("About", window, 0, 0, -20);
			Make.Sprite(about, "AboutBackdrop");
			OptionsLabel("Title", about, "OPTIONS_ABOUT", 0, 580);
			tk2dTextMesh version = Make.Text("VersionNumber", about, "", 0, 440, -1);
			AboutLink("btnEULA", about, AboutLinksHandler.TYPE.EULA, "ABOUT_EULA", 300);
			AboutLink("btnPrivacy", about, AboutLinksHandler.TYPE.PRIVACY_POLICY, "ABOUT_PRIVACY", 160);
			AboutLink("btnTerms", about, AboutLinksHandler.TYPE.TERMS, "ABOUT_TOS", 20);
			Make.Button("btnClose", about, "btnClose", 100, 100, about, "CloseWindow", 620, 580, -1);

			AboutMenuBehaviour behaviour = about.AddComponent<AboutMenuBehaviour>();
			behaviour.versionNumber = version;
			behaviour.number = (TextAsset)Resources.Load("TextAssets/VersionNumber", typeof(TextAsset));
			Make.BackKey(about, about, "CloseWindow");
			return about;
		}

		static void AboutLink(string name, GameObject about, AboutLinksHandler.TYPE type, string labelKey, float y)
		{
			GameObject go = Make.Obj(name, about, 0, y, -1);
			go.AddComponent<AboutLinksHandler>().buttonType = type;
			Make.Button(go, "btnOptionsWide", 600, 110, go, "OpenLink");
			OptionsLabel("Label", go, labelKey, 0, 0);
		}

		// A label whose text is the localized string of `key` (UILabelBehaviour), sized for French
		// (UILabelSizeBehaviour).
		static void OptionsLabel(string name, GameObject parent, string key, float x, float y)
		{
			GameObject go = Make.Text(name, parent, "", x, y, -1).gameObject;
			go.AddComponent<UILabelBehaviour>().localizationKey = key;
			UILabelSizeBehaviour size = go.AddComponent<UILabelSizeBehaviour>();
			size.ObjectsToRearrange = new System.Collections.Generic.List<GameObject>();
			size.FrenchPositions = new System.Collections.Generic.List<Vector3>();
		}
	}
}
