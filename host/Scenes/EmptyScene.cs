using UnityEngine;

namespace Host
{
	// The scene passed through between MainMenu and Game: its script asks the loading screen for
	// whichever of the two it did not come from.
	public static partial class EmptyScene
	{
		public const string Name = "Empty";

		public static void Build()
		{
			Shared.MainCamera();
			Make.Obj("_EmptyScene").AddComponent<_EmptySceneBehaviour>();
			Shared.LoadingScreen();
		}
	}
}
