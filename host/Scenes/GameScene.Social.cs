using UnityEngine;

namespace Host
{
	// Facebook and Play Games in play: the Facebook prompt (a share while logged out asks to
	// connect; a failed share says so) and the Play Games dialogs (the options' sign-in), in front
	// of the level's windows, on the HUD (UI), which moves with the camera. The won level's share
	// button sits in the win window.
	public static partial class GameScene
	{
		static partial void BuildSocial()
		{
			GameObject middle = Shared.Anchor("SocialAnchor", ScaledTk2dCameraAnchor.Anchor.MiddleCenter, Camera, UI);
			SocialWindows.LoginPopup(middle, -400);
			SocialWindows.PlayServices(middle, -450);
		}
	}
}
