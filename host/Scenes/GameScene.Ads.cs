using UnityEngine;

namespace Host
{
	// Ads in play: the rewarded-video button at the bottom right (SuperSonicButtonBehaviour: hidden
	// until the level ends or the store opens, hidden again when the store's close button closes
	// it or no video is left) and the offers wall's tap blocker, on the HUD (UI), which moves with
	// the camera, in front of the level's windows.
	public static partial class GameScene
	{
		static partial void BuildAds()
		{
			GameObject corner = Shared.Anchor("AdsAnchor", ScaledTk2dCameraAnchor.Anchor.LowerRight, Camera, UI);
			GameObject video = Make.Obj("btnFreeBooBucks", corner, -200, 120, -300);
			video.AddComponent<SuperSonicButtonBehaviour>();
			Make.Button(video, "btnFreeBooBucks", 300, 140, video, "ButtonClick");
			Make.Text("Label", video, "FREE BOO BUCKS", 0, 0, -1);

			AdsWindows.OffersBlocker(Shared.Anchor("OffersAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera, UI), -480);
		}
	}
}
