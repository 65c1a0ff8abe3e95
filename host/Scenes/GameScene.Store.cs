using UnityEngine;

namespace Host
{
	// The level's store: the same overlay as the menu's, on a `StoreOverlay` object under the HUD's
	// MiddleCenterAnchor (so it stays on screen while the camera climbs), in front of the HUD and of
	// the win and lose windows (z -250), whose offers open it. _MainGame closes it on waking.
	public static partial class GameScene
	{
		public static StoreBehaviour Store;

		static partial void BuildStore()
		{
			Store = StoreScreen.Build(Make.Obj("StoreOverlay", MiddleCenter, 0, 0, -350));
			MainGame.store = Store;
		}
	}
}
