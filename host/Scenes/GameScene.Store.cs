using UnityEngine;

namespace Host
{
	// The level's store: the same overlay as the menu's, on a `Store` object under the HUD's
	// MiddleCenterAnchor (so it stays on screen while the camera climbs), in front of the HUD.
	public static partial class GameScene
	{
		public static StoreBehaviour Store;

		static partial void BuildStore()
		{
			Store = StoreScreen.Build(Make.Obj("Store", MiddleCenter, 0, 0, -100));
		}
	}
}
