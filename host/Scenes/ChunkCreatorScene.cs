using UnityEngine;

namespace Host
{
	// The chunk editor scene. Its objects come with their job.
	public static partial class ChunkCreatorScene
	{
		public const string Name = "ChunkCreator";

		public static void Build()
		{
			BuildChunkCreator();
		}

		static partial void BuildChunkCreator();
	}
}
