using UnityEngine;

namespace Host
{
	// The level's store: the same overlay as the menu's, on a `Store` object in the middle of the
	// screen, in front of the board.
	public static partial class GameScene
	{
		public static StoreBehaviour Store;

		static partial void BuildStore()
		{
			Store = StoreScreen.Build(Make.Obj("Store", null, Shared.ResolutionWidth / 2f, Shared.ResolutionHeight / 2f, -100));
		}
	}
}
