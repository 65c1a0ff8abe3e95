using UnityEngine;
using Rotorz.Tile;

/// <summary>
/// Loads the game's assets from Resources by path, e.g. "JSONAssets/LevelInfo". A path with no
/// asset gives null, except LoadGameObject, which has nothing to copy then.
/// </summary>
public class AssetLoaderUtil {

	public static TextAsset LoadTextAsset(string path) {
		return (TextAsset)Resources.Load(path, typeof(TextAsset));
	}

	/// <summary>
	/// Every text asset in the folder, in the order Resources gives them.
	/// </summary>
	public static object[] LoadTextAssetFolder(string path) {
		return Resources.LoadAll(path, typeof(TextAsset));
	}

	/// <summary>
	/// A new copy of the prefab at path, placed in the scene.
	/// </summary>
	public static GameObject LoadGameObject(string path) {
		return (GameObject)GameObject.Instantiate(Resources.Load(path));
	}

	public static Brush LoadTileBrush(string path) {
		return (Brush)Resources.Load(path, typeof(Brush));
	}

	/// <summary>
	/// A brush by its name in the brush records the game scene hands to MappingModel.
	/// </summary>
	public static Brush GetTileBrush(string brushName) {
		return MappingModel.Instance.brushRecords.BrushDictionary[brushName];
	}
}
