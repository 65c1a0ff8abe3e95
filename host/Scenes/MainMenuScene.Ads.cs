using UnityEngine;

namespace Host
{
	// Ads on the menu: the rewarded-video button (SuperSonicButtonBehaviour: plays a video for Boo
	// Bucks; on the menu screen, so it goes with it while the store or another screen is shown,
	// and it hides once no video is on offer) and the offers wall's tap blocker. The terms and
	// offers buttons are the menu's (MainMenuScene.Menu.cs); the Fuse ad comes with the loading
	// screen on the way back to the menu.
	public static partial class MainMenuScene
	{
		static partial void BuildAds()
		{
			GameObject video = Make.Obj("btnFreeBooBucks", MainMenuScreen, -880, 70, -10);
			video.AddComponent<SuperSonicButtonBehaviour>();
			Make.Button(video, "btnFreeBooBucks", 240, 120, video, "ButtonClick");
			Make.Text("Label", video, "FREE BOO BUCKS", 0, 0, -1);

			AdsWindows.OffersBlocker(MiddleCenter, -850);
		}
	}

	// What MainMenu and Game both hold for the ads.
	public static class AdsWindows
	{
		// A collider over the whole screen, at depth z, in front of the scene's windows: off until
		// the offers wall opens (OffersEvent.ENABLED, from _InitScene's offers callback), then it
		// takes the taps meant for the game beneath the wall until the wall closes.
		public static GameObject OffersBlocker(GameObject parent, float z)
		{
			GameObject blocker = Make.Obj("OffersClickBlocker", parent, 0, 0, z);
			Make.Box(blocker, Shared.ResolutionWidth, Shared.ResolutionHeight);
			blocker.AddComponent<OffersColliderClickBlockBehaviour>();
			return blocker;
		}
	}
}
