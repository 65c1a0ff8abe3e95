using UnityEngine;

namespace Host
{
	// The "Main" scene (its script loads Game after a wait). Its objects come with their job.
	public static partial class MainScene
	{
		public const string Name = "Main";

		public static void Build()
		{
			BuildMain();
		}

		static partial void BuildMain();
	}
}
