using UnityEngine;

namespace Host
{
	// The first scene: the _InitScene object (the game's first script, kept across loads), the
	// splash and the loading screen. The splash shows its first image for 2 s, then plays its
	// clip, whose last event, SplashAnimationComplete, sends HIDE_SPLASH; _InitScene then starts the
	// age check, whose answer loads MainMenu.
	public static partial class InitScene
	{
		public const string Name = "Init";

		// Length of the splash clip; its end event is SplashAnimationComplete.
		public const float SplashClipLength = 2.0f;

		// SplashScreenBehaviour shows image 4 first and image 5 on SHOW_GAME_SPLASH.
		const int SplashImages = 6;

		public static void Build()
		{
			Shared.MainCamera();

			GameObject init = Make.Obj("_InitScene");
			init.AddComponent<_InitScene>();

			GameObject splash = Make.Obj("SplashScreen", null, Shared.ResolutionWidth / 2f, Shared.ResolutionHeight / 2f, 0);
			// The splash's own sprite: the renderer OnShowGameSplash switches off.
			Make.Sprite(splash, "SplashScreen");
			Make.Anim(splash, Make.Clip("SplashAnimation", SplashClipLength, SplashClipLength, "SplashAnimationComplete"));
			SplashScreenBehaviour behaviour = splash.AddComponent<SplashScreenBehaviour>();
			behaviour.splashImages = new Texture2D[SplashImages];
			for(int i = 0; i < SplashImages; i++)
			{
				behaviour.splashImages[i] = Make.Texture("Splash" + i);
			}

			Shared.LoadingScreen();
		}
	}
}
