using UnityEngine;

namespace Host
{
	// What Resources.Load finds besides the text assets of Resources/: prefabs (made with
	// EngineHost.CreatePrefab, children under them with Make), tile brushes, sprite animations and
	// clips, registered under the path the scripts load. Each job adds a file Assets.<Part>.cs with
	// `static partial void Register<Part>()` and its call below.
	public static partial class Assets
	{
		public static void RegisterAll()
		{
			RegisterMenu();
			RegisterLevelSelect();
			RegisterBoard();
			RegisterLevelEnd();
			RegisterTalismans();
			RegisterStore();
			RegisterTutorials();
			RegisterSlotMachine();
			RegisterSocial();
			RegisterChunkCreator();
		}

		static partial void RegisterMenu();           // menu screens and scenery
		static partial void RegisterLevelSelect();    // lock, hotel and ground art, silhouettes, stars
		static partial void RegisterBoard();          // brushes, visitors, queue tiles, row meters
		static partial void RegisterLevelEnd();       // win and lose windows
		static partial void RegisterTalismans();      // talisman effects
		static partial void RegisterStore();          // store pages and items
		static partial void RegisterTutorials();      // tutorial screens
		static partial void RegisterSlotMachine();    // the slot machine
		static partial void RegisterSocial();         // Facebook and Play Games
		static partial void RegisterChunkCreator();   // the chunk editor

		// A prefab: an object outside every scene; Instantiate copies it in.
		public static GameObject Prefab(string path)
		{
			int cut = path.LastIndexOf('/');
			GameObject prefab = EngineHost.CreatePrefab(cut < 0 ? path : path.Substring(cut + 1));
			EngineHost.RegisterAsset(path, prefab);
			return prefab;
		}
	}
}
