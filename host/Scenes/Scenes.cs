using UnityEngine;

namespace Host
{
	// Every scene the engine can load, by the name the scripts load it by.
	public static class Scenes
	{
		public static void RegisterAll()
		{
			EngineHost.RegisterScene(InitScene.Name, InitScene.Build);
			EngineHost.RegisterScene(MainMenuScene.Name, MainMenuScene.Build);
			EngineHost.RegisterScene(EmptyScene.Name, EmptyScene.Build);
			EngineHost.RegisterScene(GameReloadScene.Name, GameReloadScene.Build);
			EngineHost.RegisterScene(GameScene.Name, GameScene.Build);
			EngineHost.RegisterScene(MainScene.Name, MainScene.Build);
			EngineHost.RegisterScene(ChunkCreatorScene.Name, ChunkCreatorScene.Build);
		}
	}
}
