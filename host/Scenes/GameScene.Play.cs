using UnityEngine;

namespace Host
{
	// Playing the level: the input that places the queue's front visitor in a tapped room
	// (GameInputBehaviour: a released pointer, or the gamepad's INPUT_CELL_SELECTED, cast as a ray
	// onto the rooms' colliders).
	public static partial class GameScene
	{
		static void BuildPlay()
		{
			Make.Obj("GameInput").AddComponent<GameInputBehaviour>();
		}
	}
}
