using UnityEngine;

namespace Host
{
	// The scene a level restart passes through: its script asks the loading screen for Game.
	public static partial class GameReloadScene
	{
		public const string Name = "GameReload";

		public static void Build()
		{
			Shared.MainCamera();
			Make.Obj("_GameReloader").AddComponent<_GameReloaderBehaviour>();
			Shared.LoadingScreen();
		}
	}
}
