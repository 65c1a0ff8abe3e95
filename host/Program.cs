using System;

namespace Host
{
	// The start: does the engine's part for the game's scripts (see README).
	public static class Program
	{
		public const string Usage = "usage: dotnet run --project host -- [--prefs FILE] [--age over|under] [--scene NAME] [SCRIPT]";

		public static int Main(string[] args)
		{
			Console.WriteLine(Usage);
			return 0;
		}
	}
}
