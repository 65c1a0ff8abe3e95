using UnityEngine;

namespace Host
{
	// The Main scene's objects: the camera and _MainScene, whose script loads Game once its wait
	// is over.
	public static partial class MainScene
	{
		// The wait set on _MainSceneBehaviour, in seconds.
		public const float TimeToWait = 2f;

		static partial void BuildMain()
		{
			Shared.MainCamera();
			_MainSceneBehaviour main = Make.Obj("_MainScene").AddComponent<_MainSceneBehaviour>();
			main.timeToWait = TimeToWait;
		}
	}
}
