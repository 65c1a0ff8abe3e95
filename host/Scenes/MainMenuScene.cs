using UnityEngine;

namespace Host
{
	// The main menu scene: what _MainMenuBehaviour and MainMenuScreenBehaviour find and start
	// with (the screens by name, the logo, the info box, the camera, the loading screen). Each
	// screen's contents come with its job: a job adds a file MainMenuScene.<Part>.cs with
	// `static partial void Build<Part>()` filling the objects below (the fields of this class hold
	// them while the scene builds).
	public static partial class MainMenuScene
	{
		public const string Name = "MainMenu";

		public static Camera Camera;
		public static GameObject Menu;            // _MainMenuBehaviour
		public static GameObject UpperCenter;     // anchors, pinned to the screen by ScaledTk2dCameraAnchor
		public static GameObject MiddleCenter;
		public static GameObject LowerCenter;
		public static GameObject MainMenuScreen;  // MainMenuScreenBehaviour
		public static GameObject GameLogo;
		public static GameObject InfoBoxSlider;
		public static GameObject Store;
		public static GameObject StoreOverlayObject;
		public static GameObject Credits;
		public static GameObject OptionsMenuScreen;
		public static GameObject LevelBriefingScreen;
		public static GameObject Leaderboard;
		public static GameObject ConfirmExitScreen;
		public static GameObject FacebookLoginPopup;
		public static LoadScreenBehaviour LoadingScreen;

		public static void Build()
		{
			Camera = Shared.MainCamera();
			UpperCenter = Shared.Anchor("UpperCenterAnchor", ScaledTk2dCameraAnchor.Anchor.UpperCenter, Camera);
			MiddleCenter = Shared.Anchor("MiddleCenterAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera);
			LowerCenter = Shared.Anchor("LowerCenterAnchor", ScaledTk2dCameraAnchor.Anchor.LowerCenter, Camera);

			GameLogo = Make.Sprite("GameLogo", UpperCenter, "GameLogo", 0, -260, 0).gameObject;

			// The info box slides down from the top (clip events animStart / animEnd).
			InfoBoxSlider = Make.Obj("InfoBoxSlider", UpperCenter, 0, -600, -10);
			Make.Sprite(InfoBoxSlider, "MenuInfoBox");
			Make.Anim(InfoBoxSlider, Make.Clip("MenuInfoBoxSlideAnimation", 0.5f, 0f, "animStart", 0.5f, "animEnd"));
			InfoBoxSlider.AddComponent<InfoBoxSliderBehaviour>();

			MainMenuScreen = Make.Obj("MainMenuScreen", MiddleCenter);
			// The store overlay wakes (and closes itself, STORE_CLOSED) before the screens listen.
			StoreOverlayObject = Make.Obj("StoreOverlay", MiddleCenter, 0, 0, -350);
			Store = Make.Obj("Store", null, 0, 0, -50);
			Credits = Make.Obj("Credits", MiddleCenter, 0, 0, -100);
			OptionsMenuScreen = Make.Obj("OptionsMenuScreen", MiddleCenter, 0, 0, -200);
			LevelBriefingScreen = Make.Obj("LevelBriefingScreen", MiddleCenter, 0, 0, -200);
			Leaderboard = Make.Obj("Leaderboard", MiddleCenter, 0, 0, -100);
			ConfirmExitScreen = Make.Obj("ConfirmExitScreen", MiddleCenter, 0, 0, -300);
			BuildMainMenuScreen();
			BuildFacebookLoginPopup();

			BuildMenuScreens();
			BuildScenery();
			BuildLevelSelect();
			BuildLevelBrief();
			BuildTalismanChoose();
			BuildStore();
			BuildOptions();
			BuildSocial();
			BuildAds();
			FinishLevelBrief();

			// Built last, so every object it finds by name is there before Awake.
			Menu = Make.Obj("_MainMenu");
			Menu.AddComponent<_MainMenuBehaviour>();

			LoadingScreen = Shared.LoadingScreen();
		}

		// The menu screen's component with the scenery it animates: three wind objects (one per
		// level skin) and the bats.
		static void BuildMainMenuScreen()
		{
			GameObject[] wind = new GameObject[3];
			for(int i = 0; i < wind.Length; i++)
			{
				wind[i] = Make.Obj("WindObject" + (i + 1), MainMenuScreen, -600 + 600 * i, 300, 50);
				Make.Sprite(wind[i], "MenuWind" + (i + 1));
				Make.Anim(wind[i], Make.Clip("MenuWindAnimation", 3f));
			}
			GameObject bats = Make.Obj("Bats", MainMenuScreen, 0, 500, 40);
			Make.Sprite(bats, "MenuBats");
			Make.Anim(bats, Make.Clip("MenuBatsAnimation", 4f));

			MainMenuScreenBehaviour screen = MainMenuScreen.AddComponent<MainMenuScreenBehaviour>();
			screen.leaderBoard = Leaderboard;
			screen.windObjects = wind;
			screen.bats = bats;
		}

		// The Facebook prompt (SocialWindows.LoginPopup), in front of the menu's screens.
		static void BuildFacebookLoginPopup()
		{
			FacebookLoginPopup = SocialWindows.LoginPopup(MiddleCenter, -400);
		}

		// Job parts (see the class comment), one per part so that each job has its own file.
		static partial void BuildMenuScreens();     // the menu's buttons, back key, exit prompt, info box
		static partial void BuildScenery();         // the menu's moving scenery
		static partial void BuildLevelSelect();     // level strip, level bar, unlock
		static partial void BuildLevelBrief();      // the level brief and starting a level
		static partial void BuildTalismanChoose();  // the talisman choose screen
		static partial void BuildStore();           // the store
		static partial void BuildOptions();         // options, about, credits
		static partial void BuildSocial();          // Facebook and Play Games (leaderboard)
		static partial void BuildAds();             // ads, offers, bundles
	}
}
