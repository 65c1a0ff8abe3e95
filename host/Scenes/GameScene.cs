using UnityEngine;

namespace Host
{
	// The level being played: the camera, each part's objects (the board part's _MainGame object
	// first, which the later parts wire into), then the loading screen (under the
	// HUD's MiddleCenterAnchor, so it covers the screen wherever the camera has climbed).
	public static partial class GameScene
	{
		public const string Name = "Game";

		public static Camera Camera;
		public static LoadScreenBehaviour LoadingScreen;

		public static void Build()
		{
			Camera = Shared.MainCamera();
			BuildBoard();
			BuildLevelStart();
			BuildLevelEnd();
			BuildTalismans();
			BuildStore();
			BuildOptions();
			BuildTutorials();
			BuildSlotMachine();
			BuildSocial();
			BuildAds();
			BuildGamepad();
			LoadingScreen = Shared.LoadingScreen(MiddleCenter);
		}

		// Job parts: a job adds GameScene.<Part>.cs with `static partial void Build<Part>()`
		// (shared objects it makes go in public static fields here, for the other parts).
		static partial void BuildBoard();        // the board, queue and visitors
		static partial void BuildLevelStart();   // the level intro
		static partial void BuildLevelEnd();     // objectives, win and lose windows
		static partial void BuildTalismans();    // the scare meter and talismans
		static partial void BuildStore();        // the store
		static partial void BuildOptions();      // the options popup, pause
		static partial void BuildTutorials();    // tutorials
		static partial void BuildSlotMachine();  // the slot machine bonus
		static partial void BuildSocial();       // Facebook and Play Games
		static partial void BuildAds();          // ads and offers
		static partial void BuildGamepad();      // the gamepad cursor
	}
}
