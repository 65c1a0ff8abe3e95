using UnityEngine;

namespace Host
{
	// The level's tutorial: TutorialContainer (TutorialContainerBehaviour) loads the prefab the level
	// names (Assets.Tutorials.cs) into itself and shows it when the level intro ends. It hangs
	// beside the scare meter (the talisman screen finds SpookMeter/TalismanRank1 three parents up
	// from itself: screen, tutorial, container, the meter's anchor), moved from that anchor to the
	// middle of the screen, in front of the HUD.
	public static partial class GameScene
	{
		// Its place in the world, from the camera's -1000 and the HUD layer's +500.
		public const float TutorialContainerZ = -600;

		static partial void BuildTutorials()
		{
			GameObject container = Make.Obj("TutorialContainer", MiddleRight, -Shared.ResolutionWidth / 2f, 0, TutorialContainerZ + 500);
			container.AddComponent<TutorialContainerBehaviour>();
		}
	}
}
