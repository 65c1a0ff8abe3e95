/*
 * Scene names used for loading, plus an enum that GetScene maps to the main menu and game scene
 * names.
 */
using UnityEngine;

public class SceneConstants 
{
	public enum Scene {
		MainMenu = 0,
		Game = 1
	}
	
	public const string SCENE_MAIN = "Main";
	public const string SCENE_MAIN_MENU = "MainMenu";
	public const string SCENE_GAME = "Game";
	public const string SCENE_GAME_RELOAD = "GameReload";
	public const string SCENE_CHUNK_CREATOR = "ChunkCreator";
	public const string EMPTY = "Empty";
	
	public static string GetScene(Scene scene) {
		// Any value outside the two named cases, such as an integer 5 cast to Scene, maps to the
		// main menu name.
		switch(scene) {
			
		case Scene.MainMenu:
			return SCENE_MAIN_MENU;
			
		case Scene.Game:
			return SCENE_GAME;
			
		default:
			return SCENE_MAIN_MENU;
		}
	}
}
