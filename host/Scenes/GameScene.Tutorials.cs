using UnityEngine;

namespace Host
{
	// The level's tutorial: TutorialContainer (TutorialContainerBehaviour) loads the prefab the level
	// names (Assets.Tutorials.cs) into itself and shows it when the level intro ends. It stands in
	// the middle of the screen, in front of the HUD.
	public static partial class GameScene
	{
		// Its place in the world, from the camera's -1000 and the HUD layer's +500.
		public const float TutorialContainerZ = -600;

		static partial void BuildTutorials()
		{
			Make.Obj("TutorialContainer", MiddleCenter, 0, 0, TutorialContainerZ + 500).AddComponent<TutorialContainerBehaviour>();
		}
	}
}
