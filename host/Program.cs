using System;

namespace Host
{
	// The start: does the engine's part for the game's scripts (see README and Runner).
	public static class Program
	{
		public static int Main(string[] args)
		{
			return Runner.Run(args, Console.In, Console.Out);
		}
	}
}
